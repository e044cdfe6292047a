using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Presses the button and waits for its colour and for the controller thread to be back in
        /// Idle: it sets the colour before Idle, and a press in between would be overwritten.
        /// </summary>
        private void vPressAndWaitFor(string sBtn, enuHmiBtnCol eCol)
        {
            tsb(sBtn).PerformClick();
            FieldInfo fiSte = typeof(frmF01SysCtl).GetField("_eSysCtlSte", BindingFlags.NonPublic | BindingFlags.Instance);
            RobotStandIn.vWaitUntil(() => (enuHmiBtnCol)tsb(sBtn).Tag == eCol && (enuSysCtlSte)fiSte.GetValue(fx.frmMai) == enuSysCtlSte.Idle);
        }

        [Fact]
        public void CommunicationCheckTurnsTheCommunicationButtonGreen()
        {
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            Assert.Equal(enuHmiBtnCol.Orange, tsb("tsbDld").Tag);
            Assert.Contains("received Network NetworkAliveRequest data: ", rbt.lstOut());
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
            tsb("tsbDld").PerformClick();
            System.Threading.Thread.Sleep(500);
            Assert.Equal(iRbtOut, rbt.lstOut().Count);

            rbt.vSend("unmute");
            vPressAndWaitFor("tsbRcs", enuHmiBtnCol.Green);
            fx.vClickField(2, 0, MouseButtons.Right);
            iRbtOut = rbt.lstOut().Count;
            List<string> lstMsg = ProgramFixture.lstRunAnswering(() => tsb("tsbDld").PerformClick());
            System.Threading.Thread.Sleep(500);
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
            // The awake report shows a new arrow on the robot controller's thread after the colour,
            // and the next test's press shows one too: the test ends when that arrow is disposed
            FieldInfo fiArr = typeof(frmF01SysCtl).GetField("_frmComArr", BindingFlags.NonPublic | BindingFlags.Instance);
            object oArr = fiArr.GetValue(fx.frmMai);

            // Handled in the order sent: the awake report that turns communication good comes last
            List<string> lstMsg = ProgramFixture.lstRunAnswering(() =>
            {
                rbt.vSend("number 4");
                rbt.vSend("battery");
                rbt.vSend("awake");
                RobotStandIn.vWaitUntil(() => (enuHmiBtnCol)tsb("tsbRcs").Tag == enuHmiBtnCol.Green
                    && fiArr.GetValue(fx.frmMai) is Form frmArr && frmArr != oArr && frmArr.IsDisposed);
            });

            Assert.Empty(lstMsg);
            Assert.Equal(enuHmiBtnCol.Orange, tsb("tsbDld").Tag);
        }
    }
}
