using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using nspEasyAsuro2p0;
using Xunit;

namespace Robotics.Tests
{
    /// <summary>
    /// The robot jobs through the program's own chain, from the main window down to the robot
    /// stand-in on its terminal, selected as a user does in Options > Select Comport.
    /// </summary>
    [Collection("Program")]
    public class RobotTests : IClassFixture<RobotStandIn>
    {
        private readonly ProgramFixture fx;
        private readonly RobotStandIn rbt;

        public RobotTests(ProgramFixture fx, RobotStandIn rbt)
        {
            this.fx = fx;
            this.rbt = rbt;
            if (!Application.OpenForms.OfType<frmComPorSel>().Any())
            {
                fx.tmi("tspMaiMnuOpt", "tmiMaiOptCpt").PerformClick();
                var cbx = (ComboBox)Application.OpenForms.OfType<frmComPorSel>().Single().Controls["cbxComPorSel"];
                cbx.SelectedItem = "/dev/ttyS" + RobotStandIn.iPorNum;
            }
            rbt.vSend("unmute");
        }

        private ToolStripItem tsb(string sNam) => fx.tsi(sNam == "tsbRcs" ? "tspRbtCom" : "tspVioCmd", sNam);

        private static object oFld(Type typ, string sNam, object obj) => typ.GetField(sNam, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

        private clsRobotController rbc => (clsRobotController)oFld(typeof(frmAppSta), "_clsF51RbtCtl", fx.frmSta);

        private Form frmArr => (Form)oFld(typeof(frmF01SysCtl), "_frmComArr", fx.frmMai);

        /// <summary>The controller has taken the press and is back in Idle.</summary>
        private bool bIdle() => (enuHmiBtnSte)oFld(typeof(frmF01SysCtl), "_eHmiBtnSte", fx.frmMai) == enuHmiBtnSte.NonPressed
            && (enuSysCtlSte)oFld(typeof(frmF01SysCtl), "_eSysCtlSte", fx.frmMai) == enuSysCtlSte.Idle;

        /// <summary>
        /// Presses the button and waits for its colour and for the controller to have taken the
        /// press and be back in Idle: it sets the colour before Idle.
        /// </summary>
        private void vPressAndWaitFor(string sBtn, enuHmiBtnCol eCol)
        {
            tsb(sBtn).PerformClick();
            RobotStandIn.vWaitUntil(() => (enuHmiBtnCol)tsb(sBtn).Tag == eCol && bIdle());
        }

        /// <summary>Presses the button and waits until the press is taken and 500 ms have passed.</summary>
        private void vPressAndSettle(string sBtn)
        {
            tsb(sBtn).PerformClick();
            var sw = Stopwatch.StartNew();
            RobotStandIn.vWaitUntil(() => sw.ElapsedMilliseconds > 500 && bIdle());
        }

        [Fact]
        public void CommunicationCheckTurnsTheCommunicationButtonGreen()
        {
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            Assert.Equal(enuHmiBtnCol.Orange, tsb("tsbDld").Tag);
            Assert.Contains("received Network NetworkAliveRequest data: ", rbt.lstOut());
            // An answer makes the link good, so its loss can be signalled
            Assert.Equal(enuRbtComSte.Good, ((clsCommunicator)oFld(typeof(clsRobotController), "_com", rbc)).eRbtComSte);
            // The controller showed the answer's arrow on the UI thread
            Assert.False(frmArr.InvokeRequired);
        }

        [Fact]
        public void AnAnswerToAMessageSentPastTheControllerDoesNotPassTheNextRequest()
        {
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            fx.vPlaceStartDrivingForwardStop();
            int iRbtOut = rbt.lstOut().Count;
            // The debug button's alive request is answered while the robot controller is idle
            fx.ctl<Button>("btnDbgCbxTst001").PerformClick();
            var sw = Stopwatch.StartNew();
            RobotStandIn.vWaitUntil(() => rbt.lstOut().Skip(iRbtOut).Contains("received Network NetworkAliveRequest data: ") && sw.ElapsedMilliseconds > 300);
            rbt.vSend("mute");

            vPressAndWaitFor("tsbDld", enuHmiBtnCol.Red);
        }

        [Fact]
        public void ARequestQueuedBeforeAnotherMessageIsSentItself()
        {
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            fx.vPlaceStartDrivingForwardStop();
            Assert.True(fx.plc.bF12RunVioFlowInterpreter(true));
            int iRbtOut = rbt.lstOut().Count;

            // The main window's download, then its run request before the robot controller's next pass
            rbc.vF51TxModeIncomingDataHandler(new stuIrm { eMsgTyp = enuXrmTyp.Program, eMsgCmd = enuXrmCmd.ProgramDownloadRequest, yaMsgDta = fx.plc.yaTknLst, yMsgLen = (byte)fx.plc.yaTknLst.Length });
            rbc.vF51TxModeIncomingDataHandler(new stuIrm { eMsgTyp = enuXrmTyp.Program, eMsgCmd = enuXrmCmd.ProgramRunRequest });
            RobotStandIn.vWaitUntil(() => (enuHmiBtnCol)tsb("tsbRun").Tag == enuHmiBtnCol.Green && bIdle());

            Assert.Equal(new[] { "received Program ProgramDownloadRequest data: 80 42 0a 6b 6b 81 00", "received Program ProgramRunRequest data: " }, rbt.lstOut().Skip(iRbtOut));
        }

        [Fact]
        public void ATimeInThatComesWhileTheRequestIsSentPassesIt()
        {
            var com = new clsCommunicator(1, 2);
            // Its threads and the networker's are stopped, so this test runs its state machine
            com.vDestructorChain();
            ((System.Threading.Thread)oFld(typeof(clsCommunicator), "_thrComCtl", com)).Join();
            ((System.Threading.Thread)oFld(typeof(clsNetworker), "_thrNwrCtl", oFld(typeof(clsCommunicator), "_nwr", com))).Join();
            var lstOut = new List<stuIrm>();
            com.rxDtaOutSkt = utsIrm => lstOut.Add(utsIrm);
            com.vF61TxModeIncomingDataHandler(new stuIrm { eMsgTyp = enuXrmTyp.Program, eMsgCmd = enuXrmCmd.ProgramRunRequest });
            com.vCommunicatorStateMachine();

            // The send pumps the message loop, which brings in the networker's time-in
            fx.frmMai.BeginInvoke(new Action(() => com.vF61HandleRxModeIncomingIrmMessages(new stuIrm { eMsgTyp = enuXrmTyp.Network, eMsgCmd = enuXrmCmd.NetworkExternalMessageTimeinn })));
            com.vCommunicatorStateMachine();
            com.vCommunicatorStateMachine();

            Assert.Equal(enuXrmCmd.NetworkExternalMessageTimeinn, Assert.Single(lstOut).eMsgCmd);
        }

        [Fact]
        public void PickingTheFirstPortReportsIt()
        {
            using (var frm = new frmComPorSel())
            {
                var lstPor = new List<string>();
                frm.sktF01ComPorSel = sPor => lstPor.Add(sPor);
                frm.Show();
                var cbx = (ComboBox)frm.Controls["cbxComPorSel"];
                cbx.SelectedIndex = 0;
                Assert.Equal(new[] { (string)cbx.Items[0] }, lstPor);
            }
        }

        [Fact]
        public void DownloadSendsTheBoardsTokenProgram()
        {
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            fx.vPlaceStartDrivingForwardStop();

            vPressAndWaitFor("tsbDld", enuHmiBtnCol.Green);

            Assert.Contains("received Program ProgramDownloadRequest data: 80 42 0a 6b 6b 81 00", rbt.lstOut());
        }

        [Theory]
        [InlineData("tsbRun", "received Program ProgramRunRequest data: ")]
        [InlineData("tsbDlr", "received Program ProgramRunRequest data: 80 42 0a 6b 6b 81 00")]
        [InlineData("tsbRst", "received Program ProgramWarmResetRequest data: ")]
        public void RunDownloadAndRunAndResetPass(string sBtn, string sRbtOut)
        {
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            fx.vPlaceStartDrivingForwardStop();
            Assert.True(fx.plc.bF12RunVioFlowInterpreter(true));

            vPressAndWaitFor(sBtn, enuHmiBtnCol.Green);

            Assert.Contains(sRbtOut, rbt.lstOut());
        }

        [Fact]
        public void ARequestTheRobotDoesNotAnswerFails()
        {
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            rbt.vSend("mute");

            vPressAndWaitFor("tsbRst", enuHmiBtnCol.Red);

            Assert.Equal(enuHmiBtnCol.Red, tsb("tsbRcs").Tag);
        }

        [Fact]
        public void ButtonsSendNothingWithoutCommunicationOrWithABrokenBoard()
        {
            fx.vPlaceStartDrivingForwardStop();
            rbt.vSend("mute");
            vPressAndWaitFor("tsbRst", enuHmiBtnCol.Red);
            int iRbtOut = rbt.lstOut().Count;
            // A red button answers "no communication" and sends nothing
            vPressAndSettle("tsbDld");
            Assert.Equal(iRbtOut, rbt.lstOut().Count);

            rbt.vSend("unmute");
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            fx.vClickField(2, 0, MouseButtons.Right);
            iRbtOut = rbt.lstOut().Count;
            List<string> lstMsg = ProgramFixture.lstRunAnswering(() => vPressAndSettle("tsbDld"));
            Assert.Equal(new[] { "No next connection to selected Vio found." }, lstMsg);
            Assert.Equal(iRbtOut, rbt.lstOut().Count);
            Assert.Equal(enuHmiBtnCol.Orange, tsb("tsbDld").Tag);
        }

        [Fact]
        public void RobotsOwnMessagesReachTheMainWindowWithoutAMessageBox()
        {
            rbt.vSend("mute");
            vPressAndWaitFor("tsbRst", enuHmiBtnCol.Red);
            rbt.vSend("unmute");
            // The awake report shows a new arrow after the colour: the test ends when that arrow is
            // disposed
            Form oArr = frmArr;

            // Handled in the order sent: the awake report that turns communication good comes last
            List<string> lstMsg = ProgramFixture.lstRunAnswering(() =>
            {
                rbt.vSend("number 4");
                rbt.vSend("battery");
                rbt.vSend("awake");
                RobotStandIn.vWaitUntil(() => (enuHmiBtnCol)tsb("tsbRcs").Tag == enuHmiBtnCol.Green
                    && frmArr != oArr && frmArr.IsDisposed);
            });

            Assert.Empty(lstMsg);
            // The awake report's arrow was shown on the UI thread
            Assert.False(frmArr.InvokeRequired);
            Assert.Equal(enuHmiBtnCol.Orange, tsb("tsbDld").Tag);
        }
    }
}
