using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    /// <summary>
    /// Start form: it stays hidden itself, shows the splash, then creates the robot controller and
    /// the main window and plugs their sockets together. Application.Run keeps it alive until the
    /// main window ends the program.
    /// </summary>
    public class frmAppSta : Form
    {
        // Network addresses of the computer and of the robot
        private const byte yComNwa = 1;
        private const byte yRbtNwa = 2;
        // Baud rate of the robot's infrared transceiver
        private const int iIrmBauRat = 2400;

        private readonly clsRobotController _clsF51RbtCtl;
        private readonly frmF01SysCtl _frmF01SysCtl;

        public frmAppSta()
        {
            this.ShowInTaskbar = false;
            this.Opacity = 0;

            new F03frmAppStaUppDsp().ShowDialog();

            _clsF51RbtCtl = new clsRobotController(yComNwa, yRbtNwa);
            _frmF01SysCtl = new frmF01SysCtl();

            // Messages down to the robot and back up to the main window
            _frmF01SysCtl.sktF01RxDtaOut = new dgtInternalRobotMessage(_clsF51RbtCtl.vF51TxModeIncomingDataHandler);
            _clsF51RbtCtl.rxDtaOutSkt = new dgtInternalRobotMessage(_frmF01SysCtl.vF01TxModeIncomingDataHandler);
            // Closing the main window stops every controller thread
            _frmF01SysCtl.sktGenSgnOutSkt = new frmF01SysCtl.dgtGeneralSignal(_clsF51RbtCtl.vDestructorChain);
            _frmF01SysCtl.sktFrmCptSelOpnReq = new dgtFormComportSelectOpenRequest(vOpenComportSelectionForm);

            _frmF01SysCtl.Show();
            // Nothing else enables the command buttons; they stay red until communication passes
            _frmF01SysCtl.vHmiButtonIndicatorHandler(enuHmiBtnInd.AllEnabled);
        }

        // The start form itself hides as soon as Application.Run shows it (a form that is never
        // shown keeps Mono's message loop spinning)
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.Hide();
        }

        private void vOpenComportSelectionForm()
        {
            frmComPorSel frmCptSel = new frmComPorSel();
            frmCptSel.sktF01ComPorSel = new dgtComportSelection(vSendComportSettings);
            frmCptSel.vSetFormPosition(_frmF01SysCtl.Left + _frmF01SysCtl.Width / 2, _frmF01SysCtl.Top + 120);
            frmCptSel.Show(_frmF01SysCtl);
        }

        /// <summary>
        /// Sends the settings of the chosen port down the chain in the seven bytes that the packer
        /// reads: port number (the digits of the name), baud rate low and high byte, data bits,
        /// stop bits, parity and handshake.
        /// </summary>
        private void vSendComportSettings(string sPorNam)
        {
            stuIrm utsIrm = clsIrm.utsIrm(enuXrmTyp.System, enuXrmCmd.SystemComportSettingsRequest);
            byte yPorNum = Convert.ToByte(new string(Array.FindAll(sPorNam.ToCharArray(), Char.IsDigit)));
            utsIrm.yaMsgDta = new byte[] { yPorNum, iIrmBauRat & 0xFF, iIrmBauRat >> 8, 8, (byte)StopBits.One, (byte)Parity.None, (byte)Handshake.None };
            utsIrm.yMsgLen = (byte)utsIrm.yaMsgDta.Length;
            _clsF51RbtCtl.vF51TxModeIncomingDataHandler(utsIrm);
        }
    }
}
