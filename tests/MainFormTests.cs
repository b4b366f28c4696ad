/*
 * Starts MainForm against a temporary site folder that update.txt points to, and checks the
 * startup import, the offline message, and the switch between the user menu and the admin menu.
 * The constructor gives each test a fresh database and a new folder. Dispose stops the answering
 * timers, turns AdminMode off and restores the database, so no setting or file carries over to the
 * next test. The switch test holds Ctrl, Alt and Shift down with xdotool on the X display while a
 * menu's private double-click handler runs, then releases them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuantumPartsDesigner.Properties;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>The start and the switch between the user and the admin menu.</summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// A new GUID-named folder for each test instance, so no test sees another's site files.
        /// </summary>
        readonly string site = Path.Combine(Path.GetTempPath(), "qpd-site-" + Guid.NewGuid().ToString("N"));

        public MainFormTests()
        {
            TestSupport.FreshDatabase();
            Directory.CreateDirectory(site);
        }

        public void Dispose()
        {
            TestSupport.StopAnswering();
            // AdminMode is a persisted setting; resetting it stops an admin start from carrying
            // into the next test.
            Settings.Default.AdminMode = false;
            Directory.Delete(site, true);
            TestSupport.FreshDatabase();
        }

        void PointUpdateAt(string folder)
        {
            File.WriteAllText(Path.Combine(TestSupport.Folder, "update.txt"), new Uri(folder + "/").AbsoluteUri + "\n");
        }

        [Fact]
        public void StartImportsTheSiteFilesAndOpensTheUserMenu()
        {
            // The site's component files, as Update WEB Data writes them.
            DataTransfer.ComponentTypes.Add(new ComponentType { Type = 3, Description = "Isolators", DisplayOrder = 1, IxviroSales = true });
            // The type is saved and exported with WriteDataSetXML, the ExportData_*.xml files are
            // moved into the site, and the database is then emptied. After that, the type can only
            // come back through the startup import.
            DataTransfer.PopulateDatabaseFromLists();
            DataTransfer.WriteDataSetXML();
            foreach (string file in Directory.GetFiles(TestSupport.Folder, "ExportData_*.xml"))
                File.Move(file, Path.Combine(site, Path.GetFileName(file)));
            TestSupport.FreshDatabase();
            // The two lu files and CADEXPRT.XML complete the site. The single CADEXPRT row is the
            // part QP1 asserted below.
            File.WriteAllText(Path.Combine(site, "lu.txt"), "01/02/2026\n10:00:00\n");
            File.WriteAllText(Path.Combine(site, "lu_comp.txt"), "01/02/2026\n10:00:00\n");
            File.WriteAllText(Path.Combine(site, "CADEXPRT.XML"), "<?xml version=\"1.0\"?><Cadexprts><Header/><Cadexprt><LINE_ID>1</LINE_ID>" +
                "<PARTCODE>QP1</PARTCODE><DESCRIPT>Quantum part</DESCRIPT><PRODGROUP>12 ABC</PRODGROUP><CADKEY>QK1</CADKEY><PRICE>9.50</PRICE></Cadexprt></Cadexprts>");
            PointUpdateAt(site);
            var boxes = TestSupport.AnswerMessageBoxes("OK");

            using (var main = new MainForm())
            {
                main.Show();

                // Both download messages appear, in this order, because the site carries both a
                // Quantum and a Component update.
                Assert.Equal(new[] { "Downloading Quantum Update", "Downloading Component Update" }, boxes);
                Assert.Equal("QP1", DataTransfer.QuantumParts.Single().Partcode);
                Assert.Equal("Isolators", DataTransfer.ComponentTypes.Single().Description);
                // The import leaves no CADEXPRT.xml behind in the program folder.
                Assert.False(File.Exists(Path.Combine(TestSupport.Folder, "CADEXPRT.xml")));
                Assert.Same(main.UserMenuForm, main.MdiChildren.Single());
                Assert.Equal(FormWindowState.Maximized, main.UserMenuForm.WindowState);
                Assert.Null(main.MenuForm);
            }
        }

        [Fact]
        public void OfflineAdminStartSaysSoOnceAndOpensTheAdminMenuWithTheLocalData()
        {
            // The part is stored in the database and the list is cleared, so finding B1 in the
            // list after start proves MainForm loaded the local data.
            DataTransfer.BelvelinParts.Add(new Part { Partcode = "B1", Descript = "Local", Prodcode = "7", Cadkey = "K1", Price = 1m });
            DataTransfer.PopulateDatabaseFromLists();
            DataTransfer.BelvelinParts.Clear();
            // A folder that does not exist makes the update check fail, and the test expects
            // exactly one message about it.
            PointUpdateAt(Path.Combine(site, "missing"));
            Settings.Default.AdminMode = true;
            var boxes = TestSupport.AnswerMessageBoxes("OK");

            using (var main = new MainForm())
            {
                main.Show();

                Assert.Equal(new[] { "Unable to check for updates." }, boxes);
                Assert.Equal("B1", DataTransfer.BelvelinParts.Single().Partcode);
                Assert.Same(main.MenuForm, main.MdiChildren.Single());
                Assert.Null(main.UserMenuForm);
            }
        }

        static void Xdotool(string args)
        {
            // The process is run directly and waited for, so each key or pointer step has finished
            // before the next one starts.
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        static void Pump()
        {
            // Twenty passes of DoEvents with 20 ms sleeps, about 400 ms in all, give the X events
            // time to reach the form's message queue.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Runs the menu's double-click handler with Ctrl, Alt and Shift held down on the X display.</summary>
        static void CtrlAltShiftDoubleClick(Form menu, string handler)
        {
            // The pointer is moved onto the menu, 5 pixels in from its client corner, before the
            // keys go down.
            System.Drawing.Point point = menu.PointToScreen(new System.Drawing.Point(5, 5));
            Xdotool("mousemove " + point.X + " " + point.Y);
            Xdotool("keydown ctrl alt shift");
            Pump();
            try
            {
                TestSupport.Invoke(menu, handler);
            }
            finally
            {
                // This runs in finally so the keys are released even when the handler throws;
                // otherwise they would stay held for later tests.
                Xdotool("keyup ctrl alt shift");
                Pump();
            }
        }

        [Fact]
        public void CtrlAltShiftDoubleClickSwitchesToTheAdminMenuWithThePasswordAndBack()
        {
            PointUpdateAt(Path.Combine(site, "missing"));
            // OK closes the failed-update message; its text is not checked here.
            TestSupport.AnswerMessageBoxes("OK");
            using (var main = new MainForm())
            {
                main.Show();
                // This is set up before the double-click because the handler shows the Password
                // dialog modally.
                TestSupport.WhenShown<Password>(pw =>
                {
                    TestSupport.Field<TextBox>(pw, "txtPassword").Text = "PASSWORD_PLACEHOLDER";
                    TestSupport.Field<Button>(pw, "butOK").PerformClick();
                });
                CtrlAltShiftDoubleClick(main.UserMenuForm, "UserMainMenu_DoubleClick");

                Assert.True(Settings.Default.AdminMode);
                Assert.Null(main.UserMenuForm);
                Assert.Same(main.MenuForm, main.MdiChildren.Single());

                // No Password answer is set up for the way back, and the earlier timer stopped
                // after its one use, so this switch completes without the dialog.
                CtrlAltShiftDoubleClick(main.MenuForm, "MainMenu_DoubleClick");

                Assert.False(Settings.Default.AdminMode);
                Assert.Null(main.MenuForm);
                Assert.Same(main.UserMenuForm, main.MdiChildren.Single());
            }
        }

        [Fact]
        public void PasswordRefusesAWrongEntryAndKeepsTheDialogOpen()
        {
            var boxes = TestSupport.AnswerMessageBoxes("OK");
            DialogResult result = DialogResult.None;
            bool openAfterWrong = false;
            // The action runs inside the ShowDialog loop. A wrong entry leaves the dialog visible,
            // and the right entry then closes it with OK.
            TestSupport.WhenShown<Password>(pw =>
            {
                TextBox text = TestSupport.Field<TextBox>(pw, "txtPassword");
                text.Text = "wrong";
                TestSupport.Field<Button>(pw, "butOK").PerformClick();
                openAfterWrong = pw.Visible;
                text.Text = "PASSWORD_PLACEHOLDER";
                TestSupport.Field<Button>(pw, "butOK").PerformClick();
            });

            // ShowDialog blocks until the timer's action presses OK with the right entry.
            using (var pw = new Password())
                result = pw.ShowDialog();

            Assert.True(openAfterWrong);
            Assert.Equal(new[] { "Invalid Password!" }, boxes);
            Assert.Equal(DialogResult.OK, result);
        }
    }
}
