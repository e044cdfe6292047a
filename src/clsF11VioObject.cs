using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace nspEasyAsuro2p0
{
    /// <summary>
    /// One flowchart block: its panel, its type, its field position and links to the previous block
    /// and up to two following blocks. The second link is used for the else path of a sensor block.
    /// </summary>
    public class clsF11VioObject
    {
        private Panel _pnl;
        private enuVioType _eVioTyp;
        private Point _pntFld;
        private bool _bExi;

        private Point? _pntPrvVio;
        private Point? _pntNxtVio0;
        private Point? _pntNxtVio1;

        private enuVioFlowDirection _eVioFlwDir;
        private int _iNofCbx;

        /// <summary>
        /// blank constructor
        /// </summary>
        public clsF11VioObject()
        {

        }

        /// <summary>
        /// this constructor sets panel instance to vio instance, is used for generating standard vio blocks
        /// </summary>
        /// <param name="pnl"></param>
        /// <param name="eVioTyp"></param>
        public clsF11VioObject(Panel pnl, enuVioType eVioTyp)
        {
            _pnl = pnl;
            _eVioTyp = eVioTyp;
            _pntPrvVio = null;
            _pntNxtVio0 = null;
            _pntNxtVio1 = null;
            _eVioFlwDir = enuVioFlowDirection.Non;
        }

        /// <summary>
        /// this constructor sets panel instance to vio instance, is used for generating standard vio blocks
        /// </summary>
        /// <param name="pnl"></param>
        /// <param name="eVioTyp"></param>
        public clsF11VioObject(Panel pnl, enuVioType eVioTyp, Point pntFld)
        {
            _pnl = pnl;
            _eVioTyp = eVioTyp;
            _pntFld = pntFld;
            _pntPrvVio = null;
            _pntNxtVio0 = null;
            _pntNxtVio1 = null;
            _eVioFlwDir = enuVioFlowDirection.Non;
        }


        /// <summary>
        /// constructor is for copying unreferenced vio copies
        /// </summary>
        /// <param name="vio"></param>
        public clsF11VioObject(clsF11VioObject vio)
        {
            //copies all elements from one vio object to the new one
            //used for drag an drop
            _pnl = new Panel();
            _pnl.Hide();
            // Lets pending window messages run before the new panel is set up.
            Application.DoEvents();
            _pnl.Left = vio.pnl.Left;
            _pnl.Top = vio.pnl.Top;
            _pnl.Width = vio.pnl.Width;
            _pnl.Height = vio.pnl.Height;
            _pnl.BackgroundImage = vio.pnl.BackgroundImage;//can be got from resources, without problem
            _pnl.BackgroundImageLayout = vio.pnl.BackgroundImageLayout;
            _eVioTyp = vio.eVioTyp;
            _pntFld = vio.pntFld;
            _bExi = vio.bExi;
            _pntPrvVio = vio.pntPrvVio;
            _pntNxtVio0 = vio.pntNxtVio0;
            _pntNxtVio1 = vio.pntNxtVio1;
            _eVioFlwDir = vio.eVioFlwDir;
            _iNofCbx = vio.iNofCbx;
        }

        /// <summary>
        /// When bCrePnl is false the copy has no panel, and anything that reads pnl.Controls, such
        /// as the interpreter, fails on it.
        /// </summary>
        public clsF11VioObject(clsF11VioObject vio, bool bCrePnl)
        {
            //copies all elements from one vio object to the new one
            //used for drag an drop
            if (bCrePnl)
            {
                _pnl = new Panel();
                _pnl.Hide();
                Application.DoEvents();
                _pnl.Left = vio.pnl.Left;
                _pnl.Top = vio.pnl.Top;
                _pnl.Width = vio.pnl.Width;
                _pnl.Height = vio.pnl.Height;
                _pnl.BackgroundImage = vio.pnl.BackgroundImage;//can be got from resources, without problem
                _pnl.BackgroundImageLayout = vio.pnl.BackgroundImageLayout;
            }
            else
            {
                _pnl = null;
            }
            _eVioTyp = vio.eVioTyp;
            _pntFld = vio.pntFld;
            _bExi = vio.bExi;
            _pntPrvVio = vio.pntPrvVio;
            _pntNxtVio0 = vio.pntNxtVio0;
            _pntNxtVio1 = vio.pntNxtVio1;
            _eVioFlwDir = vio.eVioFlwDir;
            _iNofCbx = vio.iNofCbx;
        }

        public clsF11VioObject(enuVioType eVioTyp, enuVioFlowDirection eVioFlwDir, Point pntFld)
        {
            _eVioTyp = eVioTyp;
            _eVioFlwDir = eVioFlwDir;
            _pntFld = pntFld;
            _pntPrvVio = null;
            _pntNxtVio0 = null;
            _pntNxtVio1 = null;
        }

        public Panel pnl
        {
            get { return this._pnl; }
            set { this._pnl = value; }
        }

        public enuVioType eVioTyp
        {
            get { return this._eVioTyp; }
            set { this._eVioTyp = value; }
        }

        public Point pntFld
        {
            get { return this._pntFld; }
            set { this._pntFld = value; }
        }

        public bool bExi
        {
            get { return this._bExi; }
            set { this._bExi = value; }
        }

        public Point? pntPrvVio
        {
            get { return this._pntPrvVio; }
            set { this._pntPrvVio = value; }
        }

        public Point? pntNxtVio0
        {
            get { return this._pntNxtVio0; }
            set { this._pntNxtVio0 = value; }
        }

        public Point? pntNxtVio1
        {
            get { return this._pntNxtVio1; }
            set { this._pntNxtVio1 = value; }
        }

        public enuVioFlowDirection eVioFlwDir
        {
            get { return this._eVioFlwDir; }
            set { this._eVioFlwDir = value; }
        }

        public int iNofCbx
        {
            get { return this._iNofCbx; }
            set { this._iNofCbx = value; }
        }
    }
}
