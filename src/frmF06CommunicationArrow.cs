/*
 * Borderless arrow form; all its content comes from InitializeComponent.
 */
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    public partial class frmF06CommunicationArrow : Form
    {
        public frmF06CommunicationArrow()
        {
            InitializeComponent();
        }
    }
}
