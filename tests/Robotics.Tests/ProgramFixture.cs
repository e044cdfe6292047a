using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using nspEasyAsuro2p0;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Robotics.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does (frmAppSta: splash, robot controller, main window),
    /// in src/bin/Debug as the start command does, with the debug switch file present, and closes
    /// the main window when the tests are done.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        private const string sDbgFil = ".\\hvw.dbg";
        public readonly frmAppSta frmSta;
        public readonly frmF01SysCtl frmMai;

        /// <summary>The top folder of the project.</summary>
        public static readonly string sTopDir = sFindTopDir();

        private static string sFindTopDir()
        {
            string sDir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(sDir, "stubs", "robot.py"))) sDir = Path.GetDirectoryName(sDir);
            return sDir;
        }

        public ProgramFixture()
        {
            Environment.CurrentDirectory = Path.Combine(sTopDir, "src", "bin", "Debug");
            File.WriteAllText(sDbgFil, "");
            frmSta = new frmAppSta();
            frmMai = Application.OpenForms.OfType<frmF01SysCtl>().Single();
        }

        public clsF12VioPlacer plc => frmMai.prpClsF12VioPlc;

        public void Dispose()
        {
            // The controller thread's pass runs on this thread: it is pumped until the thread ends
            var thrSysCtl = (System.Threading.Thread)typeof(frmF01SysCtl).GetField("_thrSysCtl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frmMai);
            frmMai.Close();
            RobotStandIn.vWaitUntil(() => !thrSysCtl.IsAlive);
            File.Delete(sDbgFil);
        }

        public T ctl<T>(string sNam) where T : Control => (T)frmMai.Controls.Find(sNam, true)[0];

        public ToolStripItem tsi(string sStp, string sNam) => ctl<ToolStrip>(sStp).Items[sNam];

        public ToolStripItem tmi(string sMnu, string sNam) => ((ToolStripMenuItem)tsi("mnuStp", sMnu)).DropDownItems[sNam];

        public ComboBox cbx(int x, int y, string sNam) => (ComboBox)plc[x, y].pnl.Controls[sNam];

        /// <summary>A cleared board with Start, Actor (Driving, Forward, 10), Stop from field (0, 0).</summary>
        public void vPlaceStartDrivingForwardStop()
        {
            plc.vClearVioBoard();
            vClickField(0, 0);
            lstPlace(enuVioType.STA);
            lstPlace(enuVioType.ACT);
            cbx(1, 0, "Cbx000").SelectedItem = "Driving";
            cbx(1, 0, "Cbx001").SelectedItem = "Forward";
            lstPlace(enuVioType.STO);
        }

        /// <summary>Presses the block buttons one after another, each with the marker where it is.</summary>
        public void vPlace(params enuVioType[] eaVioTyp)
        {
            foreach (enuVioType eVioTyp in eaVioTyp) lstPlace(eVioTyp);
        }

        /// <summary>Presses a block button with the marker where it is; returns the messages shown.</summary>
        public List<string> lstPlace(enuVioType eVioTyp) => lstRunAnswering(() => plc.vHandleVioPlacementOnMarkerVioFieldLocation(eVioTyp, new List<string>()));

        private void vMoveMouseToField(int x, int y)
        {
            Control pnlBrd = ctl<Panel>("pnlVioGrd");
            Cursor.Position = pnlBrd.PointToScreen(new Point(x * pnlBrd.Width / 12 + 5, y * pnlBrd.Height / 10 + 5));
        }

        private static void vRaise(Control c, string sEvt, EventArgs ea) =>
            typeof(Control).GetMethod(sEvt, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { ea });

        /// <summary>A user types the name into the label block on field (x, y) and leaves it.</summary>
        public void vNameLabel(int x, int y, string sNam)
        {
            ComboBox cbxLbl = cbx(x, y, "Cbx000");
            cbxLbl.Text = sNam;
            vRaise(cbxLbl, "OnLeave", EventArgs.Empty);
        }

        /// <summary>
        /// A user's click on board field (x, y): the mouse is moved there and pressed and released
        /// on the board, or on the block that sits there.
        /// </summary>
        public void vClickField(int x, int y, MouseButtons eBtn = MouseButtons.Left)
        {
            vMoveMouseToField(x, y);
            var mea = new MouseEventArgs(eBtn, 1, 5, 5, 0);
            if (plc[x, y] == null)
            {
                plc.evtVioBoardMouseDown(ctl<Panel>("pnlVioGrd"), mea);
                return;
            }
            Panel pnl = plc[x, y].pnl;
            vRaise(pnl, "OnMouseDown", mea);
            vRaise(pnl, "OnMouseUp", mea);
        }

        /// <summary>A user drags the block on field (x, y) over the fields pntaTo and drops it on the last.</summary>
        public void vDragField(int x, int y, params Point[] pntaTo)
        {
            vMoveMouseToField(x, y);
            var mea = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Panel pnl = plc[x, y].pnl;
            vRaise(pnl, "OnMouseDown", mea);
            foreach (Point pntTo in pntaTo)
            {
                vMoveMouseToField(pntTo.X, pntTo.Y);
                plc.evtVioObjectMouseMove(pnl, mea);
            }
            plc.evtVioObjectMouseUp(pnl, mea);
        }

        /// <summary>
        /// Runs the action while a WinForms timer answers every modal form it opens (message boxes,
        /// file dialogs) once with answer, or closes it; returns the texts of the forms it met.
        /// </summary>
        public static List<string> lstRunAnswering(Action act, Action<Form> answer = null)
        {
            var lstTxt = new List<string>();
            var lstMet = new List<Form>();
            var frmsBefore = Application.OpenForms.Cast<Form>().ToList();
            var tmr = new Timer { Interval = 100 };
            tmr.Tick += (s, e) =>
            {
                foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !frmsBefore.Contains(f)).ToList())
                {
                    // A form still open after its answer is closed
                    if (lstMet.Contains(frm)) { frm.Close(); continue; }
                    lstMet.Add(frm);
                    FieldInfo fiTxt = frm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lstTxt.Add(fiTxt != null ? (string)fiTxt.GetValue(frm) : frm.Text);
                    // Answered after the tick: Mono fires no tick while one runs, so a form the
                    // answer opens would otherwise wait for ever
                    if (answer != null) frm.BeginInvoke(new Action(() => answer(frm))); else frm.Close();
                }
            };
            tmr.Start();
            try { act(); } finally { tmr.Stop(); tmr.Dispose(); }
            return lstTxt;
        }

        /// <summary>Answers a save or open file dialog with the file path sPth; closes any other form.</summary>
        public static Action<Form> answerFileDialog(string sPth) => frm =>
        {
            ComboBox cbxNam = frm.Controls.OfType<ComboBox>().SingleOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            if (cbxNam == null) { frm.Close(); return; }
            cbxNam.Text = sPth;
            frm.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        };
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
}
