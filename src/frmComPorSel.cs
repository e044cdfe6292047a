using System;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    public partial class frmComPorSel : Form
    {
        private string[] _saAvlSerPor;
        private dgtComportSelection _sktF02ComPorSel;

        public frmComPorSel()
        {
            InitializeComponent();

            // GetPortNames can return an empty array, which leaves the list empty so no selection
            // event ever fires.
            _saAvlSerPor = System.IO.Ports.SerialPort.GetPortNames();     // Fill the Combobox with all serial Ports
            // Sort before binding, because the combobox shows the array in its bound order.
            Array.Sort(_saAvlSerPor);
            this.cbxComPorSel.DataSource = _saAvlSerPor;
            // Binding selects the first port; nothing is selected until the user picks one, so
            // picking the first port raises the selection event too.
            this.cbxComPorSel.SelectedIndex = -1;

        }

        /// <summary>
        /// Write-only: the caller sets the callback that receives the chosen port name.
        /// </summary>
        public dgtComportSelection sktF01ComPorSel
        {
            set
            {
                _sktF02ComPorSel = value;
            }
        }

        private void cbxComPorSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Binding DataSource in the constructor can raise this event before any callback is
            // set, so null must be skipped.
            if (_sktF02ComPorSel != null)
            {
                _sktF02ComPorSel(this.cbxComPorSel.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Takes screen coordinates; this is honoured because StartPosition is Manual.
        /// </summary>
        public void vSetFormPosition(int iXps, int iYps)
        {
            this.Left = iXps;
            this.Top = iYps;
        }
    }
}
