/*
 * Adds command buttons to a ToolStrip and enables them by type. Each button stores its
 * enuCommandButtonType in Tag, and enabling scans the strip for buttons whose Tag matches.
 */
using System.Drawing;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    internal class clsCommandButtonController
    {
        public delegate void dgtCommandButtonMouseUp(enuCommandButtonType eCmdBtnTyp);

        private readonly ToolStrip _tsp;

        public clsCommandButtonController(ToolStrip tsp, Size sizTspBtnPix)
        {
            _tsp = tsp;
            _tsp.Size = sizTspBtnPix;
            _tsp.GripStyle = ToolStripGripStyle.Hidden;
        }

        public void vAddToolButtonTypeXToToolbarStrip(enuCommandButtonType eBtnTyp, Size sizTspBtnPix)
        {
            // Only the run-interpreter type gets an image. AutoSize is off, so the given Size
            // holds.
            var tbnTmp = new ToolStripButton { AutoSize = false, Image = eBtnTyp==enuCommandButtonType.eRunInterpreter?Properties.Resources.Vio__Sta__32x32__color:null, Size = sizTspBtnPix, ImageScaling = ToolStripItemImageScaling.SizeToFit, TextImageRelation = TextImageRelation.Overlay };
            _tsp.Items.Add(tbnTmp);

            tbnTmp.Tag = eBtnTyp;
        }

        public void vEnableButtonTypeX(enuCommandButtonType eBtnTyp)
        {
            // The foreach casts every item to ToolStripButton, so the strip must hold only
            // buttons. Every match is enabled, and nothing is disabled.
            foreach (ToolStripButton btn in _tsp.Items)
            {
                if ((btn.Tag != null) && ((enuCommandButtonType)btn.Tag == eBtnTyp))
                {
                    btn.Enabled = true;
                }
            }
        }
    }
}
