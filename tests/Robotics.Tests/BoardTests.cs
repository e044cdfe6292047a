using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nspEasyAsuro2p0;
using Xunit;

namespace Robotics.Tests
{
    [Collection("Program")]
    public class BoardTests
    {
        private readonly ProgramFixture fx;

        public BoardTests(ProgramFixture fx)
        {
            this.fx = fx;
            fx.plc.vClearVioBoard();
        }

        private bool bRunInterpreter(out List<string> lstMsg)
        {
            bool bRes = false;
            lstMsg = ProgramFixture.lstRunAnswering(() => bRes = fx.plc.bF12RunVioFlowInterpreter(true));
            return bRes;
        }

        [Fact]
        public void MainWindowStartsWithItsResourcesAndEnabledRedButtons()
        {
            Assert.True(fx.frmMai.Visible);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is F03frmAppStaUppDsp);
            ToolStripItem tsbDld = fx.tsi("tspVioCmd", "tsbDld");
            Assert.True(tsbDld.Enabled);
            Assert.Equal(enuHmiBtnCol.Red, tsbDld.Tag);
            Assert.NotNull(tsbDld.Image);
            Assert.Contains("Driving", clsTokenTypes.lstGetListWithAllDifferentActorTypes());
        }

        [Fact]
        public void PlacedBlocksJoinIllegalOnesAreRefusedDragMovesAndRightClickDeletes()
        {
            fx.vClickField(0, 0);
            // On an empty board only the Start button is offered
            Assert.True(fx.tsi("tspVioTyp", "tsbVioSta").Enabled);
            Assert.False(fx.tsi("tspVioTyp", "tsbVioSto").Enabled);
            fx.lstPlace(enuVioType.STA);
            Assert.Empty(fx.lstPlace(enuVioType.THN));
            Assert.Null(fx.plc[1, 0]);
            fx.lstPlace(enuVioType.ACT);
            fx.cbx(1, 0, "Cbx000").SelectedItem = "Driving";
            fx.cbx(1, 0, "Cbx001").SelectedItem = "Forward";
            Assert.Equal("10", fx.cbx(1, 0, "Cbx002").Text);
            fx.lstPlace(enuVioType.STO);
            Assert.Equal(new System.Drawing.Point(2, 0), fx.plc[1, 0].pntNxtVio0);

            Assert.True(bRunInterpreter(out _));
            Assert.Equal(new byte[] { 0x80, 0x40 | 0x02, 10, 107, 107, 0x81, 0 }, fx.plc.yaTknLst);

            fx.vDragField(2, 0, new Point(6, 5));
            Assert.Null(fx.plc[2, 0]);
            Assert.Equal(enuVioType.STO, fx.plc[6, 5].eVioTyp);
            Assert.Null(fx.plc[1, 0].pntNxtVio0);
            // Snapped beside the Actor, then dropped on it: the Stop goes back, the Actor stays
            fx.vDragField(6, 5, new Point(2, 0), new Point(1, 0));
            Assert.Equal(enuVioType.ACT, fx.plc[1, 0].eVioTyp);
            Assert.Equal(enuVioType.STO, fx.plc[6, 5].eVioTyp);

            fx.vClickField(6, 5, MouseButtons.Right);
            Assert.Null(fx.plc[6, 5]);
        }

        [Fact]
        public void TheMarkerFindsNoFieldAtTheRightEdgeWithoutFailing()
        {
            // The marker's field (11, 1) has blocks north and west of it
            fx.vClickField(8, 1);
            fx.vPlace(enuVioType.STA, enuVioType.ACT, enuVioType.ACT);
            fx.vClickField(11, 0);
            fx.lstPlace(enuVioType.ACT);
            Assert.Equal(enuVioType.ACT, fx.plc[11, 0].eVioTyp);

            // A sensor in the corner with its Then below it has no free side left for its Else
            fx.plc.vClearVioBoard();
            fx.vClickField(9, 0);
            fx.vPlace(enuVioType.STA, enuVioType.IFF, enuVioType.SNS, enuVioType.THN);
            fx.vClickField(9, 0);
            Assert.Null(fx.plc.prpMkrVio);
        }

        [Fact]
        public void BlocksLinkedHeadToHeadTailToTailOrInARingAreHandled()
        {
            // Between the starts of two chains an Actor links head to head with (2, 0), between
            // their ends tail to tail; either is deleted, and a click on the chain still works
            foreach (bool bHead in new[] { true, false })
            {
                // A Stop placed before a chain of Actors and removed leaves the chain running back
                int xBck = bHead ? 1 : 4;
                fx.vClickField(xBck, 0);
                fx.vPlace(enuVioType.ACT, enuVioType.ACT);
                fx.vClickField(xBck - 1, 0);
                fx.vPlace(enuVioType.STO);
                fx.vClickField(xBck - 1, 0, MouseButtons.Right);
                fx.vClickField(bHead ? 4 : 1, 0);
                fx.vPlace(enuVioType.ACT, enuVioType.ACT);
                fx.vClickField(3, 0);
                fx.vPlace(enuVioType.ACT);
                Func<Point?> pntLnk = () => bHead ? fx.plc[2, 0].pntPrvVio : fx.plc[2, 0].pntNxtVio0;
                Assert.Equal(new Point(3, 0), pntLnk());
                fx.vClickField(3, 0, MouseButtons.Right);
                Assert.Null(pntLnk());
                fx.vClickField(1, 0);
                fx.plc.vClearVioBoard();
            }

            // Eight Actors closed into a ring
            foreach (Point pnt in new[] { new Point(0, 0), new Point(1, 0), new Point(2, 0), new Point(2, 1), new Point(2, 2), new Point(0, 1), new Point(0, 2), new Point(1, 2) })
            {
                fx.vClickField(pnt.X, pnt.Y);
                fx.lstPlace(enuVioType.ACT);
            }
            Assert.Equal(new Point(2, 2), fx.plc[1, 2].pntPrvVio);
            Assert.Equal(new Point(0, 2), fx.plc[1, 2].pntNxtVio0);
        }

        [Fact]
        public void TwoGotosJumpToTheirOwnLabelsPastSensorAndElse()
        {
            fx.vClickField(0, 0);
            fx.vPlace(enuVioType.STA, enuVioType.LBL, enuVioType.IFF, enuVioType.SNS, enuVioType.THN, enuVioType.LBL, enuVioType.GTO);
            // Clicking the sensor puts the marker on its free Else side
            fx.vClickField(3, 0);
            fx.vPlace(enuVioType.ELS, enuVioType.GTO);
            fx.vNameLabel(1, 0, "a");
            fx.vNameLabel(5, 0, "b");
            fx.cbx(6, 0, "Cbx000").SelectedItem = "a";
            fx.cbx(3, 2, "Cbx000").SelectedItem = "b";

            Assert.True(bRunInterpreter(out _));
            // STA, sensor Line/Equal 100, else address 6, GTO to label a's address 1, GTO to b's 4, no switch
            Assert.Equal(new byte[] { 0x80, 0x20, 100, 6, 0x86, 1, 0x86, 4, 0 }, fx.plc.yaTknLst);
        }

        [Fact]
        public void SwitchRoutineWithASensorKeepsItsAddress()
        {
            fx.vClickField(0, 0);
            fx.vPlace(enuVioType.STA, enuVioType.ACT, enuVioType.STO);
            fx.vClickField(0, 2);
            fx.vPlace(enuVioType.SWI, enuVioType.IFF, enuVioType.SNS, enuVioType.THN, enuVioType.RTI);
            fx.vClickField(2, 2);
            fx.vPlace(enuVioType.ELS, enuVioType.RTI);

            Assert.True(bRunInterpreter(out _));
            // The start chain, then SWI at index 4 with its sensor; the last byte is the SWI's index
            Assert.Equal(new byte[] { 0x80, 0x4A, 10, 0x81, 0x8D, 0x20, 100, 9, 0x8E, 0x8E, 4 }, fx.plc.yaTknLst);
        }

        [Fact]
        public void SpeedDeltaSpeedAndDelayValuesAreConverted()
        {
            fx.vClickField(0, 0);
            fx.vPlace(enuVioType.STA, enuVioType.SPD);
            fx.cbx(1, 0, "Cbx001").SelectedItem = "0";
            fx.lstPlace(enuVioType.DSP);
            fx.cbx(2, 0, "Cbx000").SelectedItem = "+5";
            fx.cbx(2, 0, "Cbx001").SelectedItem = "-5";
            fx.lstPlace(enuVioType.DLY);
            fx.cbx(3, 0, "Cbx000").SelectedItem = "137";
            fx.lstPlace(enuVioType.STO);

            Assert.True(bRunInterpreter(out _));
            // 10 cm/s is an odometer cycle of 1000 / (10 * 5) ms, 0 stays 0; a delta is negated;
            // a delay keeps its value, also the one that equals a token (137)
            Assert.Equal(new byte[] { 0x80, 0x8B, 20, 0, 0x8C, 251, 5, 0x88, 137, 0x81, 0 }, fx.plc.yaTknLst);
        }

        [Fact]
        public void OpenChainEndsAndAMissingStartAreRefused()
        {
            fx.vClickField(0, 0);
            fx.vPlace(enuVioType.STA, enuVioType.ACT);
            Assert.False(bRunInterpreter(out List<string> lstMsg));
            Assert.Equal(new[] { "No next connection to selected Vio found." }, lstMsg);

            fx.plc.vClearVioBoard();
            fx.vClickField(0, 0);
            fx.vPlace(enuVioType.LBL, enuVioType.STO);
            Assert.False(bRunInterpreter(out lstMsg));
            Assert.Equal(new[] { "No start Vio object found" }, lstMsg);
        }

        [Fact]
        public void SavedBoardLoadsBackToTheSameProgramFromTheVioFilesFolderInHome()
        {
            string sPth = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Vio files", "board.vio");
            fx.vClickField(0, 0);
            fx.vPlace(enuVioType.STA, enuVioType.LBL, enuVioType.DLY, enuVioType.LBL, enuVioType.GTO);
            fx.cbx(2, 0, "Cbx000").SelectedItem = "25";
            fx.vNameLabel(1, 0, "a");
            fx.vNameLabel(3, 0, "b");
            fx.cbx(4, 0, "Cbx000").SelectedItem = "b";
            // A second Goto, so two saved Gotos each hold every label name
            fx.vClickField(0, 2);
            fx.vPlace(enuVioType.LBL, enuVioType.GTO);
            fx.vNameLabel(0, 2, "c");
            fx.cbx(1, 2, "Cbx000").SelectedItem = "a";
            Assert.True(bRunInterpreter(out _));
            byte[] yaTkn = fx.plc.yaTknLst;

            // The second round saves the loaded board, whose Goto is a drop-down list
            for (int i = 0; i < 2; i++)
            {
                // A bare file name is saved in the folder the dialog opens in
                File.Delete(sPth);
                ProgramFixture.lstRunAnswering(() => fx.tmi("tspMaiMnuFil", "tmiMaiFilSav").PerformClick(), ProgramFixture.answerFileDialog("board.vio"));
                Assert.True(File.Exists(sPth));
                fx.plc.vClearVioBoard();
                ProgramFixture.lstRunAnswering(() => fx.tmi("tspMaiMnuFil", "tmiMaiFilLoa").PerformClick(), ProgramFixture.answerFileDialog(sPth));
            }

            Assert.Equal("25", fx.cbx(2, 0, "Cbx000").Text);
            Assert.Equal("b", fx.cbx(4, 0, "Cbx000").Text);
            Assert.Equal("a", fx.cbx(1, 2, "Cbx000").Text);
            Assert.Equal(new[] { "a", "b", "c" }, fx.cbx(4, 0, "Cbx000").Items.Cast<string>());
            Assert.True(bRunInterpreter(out _));
            Assert.Equal(new byte[] { 0x80, 0x88, 25, 0x86, 3, 0 }, yaTkn);
            Assert.Equal(yaTkn, fx.plc.yaTknLst);

            // Cancel loads nothing, though the dialog offers the last saved file
            fx.plc.vClearVioBoard();
            ProgramFixture.lstRunAnswering(() => fx.tmi("tspMaiMnuFil", "tmiMaiFilLoa").PerformClick());
            Assert.Null(fx.plc[0, 0]);
            File.Delete(sPth);
        }

        [Fact]
        public void DebugPanelListsTheTokenProgramAndSavesTheBoard()
        {
            fx.vPlaceStartDrivingForwardStop();
            Assert.True(fx.ctl<Panel>("pnlDbgBtn").Visible);

            fx.ctl<Button>("btnStaVioItp").PerformClick();

            string[] saLst = fx.ctl<ListBox>("lbxVioLst").Items.Cast<string>().ToArray();
            Assert.Equal("00: 80, FF= 80, Start", saLst[1]);
            Assert.Equal("01: 42, FF= 42, Do: Driving,Forward", saLst[2]);

            string sPth = Path.Combine(Path.GetTempPath(), "debug.vio");
            File.Delete(sPth);
            ProgramFixture.lstRunAnswering(() => fx.ctl<Button>("btnSavVioTooFil").PerformClick(), ProgramFixture.answerFileDialog(sPth));
            Assert.Contains("<VioType>STO</VioType>", File.ReadAllText(sPth));
        }
    }
}
