/*
 * Tests send the app's upload paths to a local FtpServer whose files sit in a temp folder made for
 * each test. Each test queues answers for message boxes and collects the box texts. It registers a
 * Fill callback for the FTPUpload dialog and then calls a private click handler on a form. The
 * constructor and Dispose reset the database and settings, so no test sees another's rows or saved
 * FTP values.
 */
using System;
using System.IO;
using System.Linq;
using QuantumPartsDesigner.Properties;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>What goes to the FTP server: Update WEB Data and the breakers' Create Drawing.</summary>
    public class UploadTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own root folder and the
        /// recursive delete in Dispose touches only that folder.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "qpd-ftp-" + Guid.NewGuid().ToString("N"));

        public UploadTests()
        {
            TestSupport.FreshDatabase();
            // The data and components subfolders are the targets the tests type into the dialog's
            // folder box.
            Directory.CreateDirectory(Path.Combine(root, "data"));
            Directory.CreateDirectory(Path.Combine(root, "components"));
        }

        public void Dispose()
        {
            TestSupport.StopAnswering();
            // Reload re-reads settings so that values assigned during a test, such as FTPAddress,
            // don't carry into the next test.
            Settings.Default.Reload();
            Directory.Delete(root, true);
            TestSupport.FreshDatabase();
        }

        /// <summary>
        /// This must be registered through WhenShown before the handler that opens the dialog is
        /// invoked; it fills all four fields and then accepts.
        /// </summary>
        static void Fill(FTPUpload dialog, string server, string folder)
        {
            dialog.txtServer.EditValue = server;
            dialog.txtFolder.EditValue = folder;
            dialog.txtUser.EditValue = "quser";
            dialog.txtPass.EditValue = "qpass";
            dialog.AcceptButton.PerformClick();
        }

        [Fact]
        public void UpdateWebDataUploadsTheSixExportFilesThenTheDateAsLuComp()
        {
            DataTransfer.ComponentTypes.Add(new ComponentType { Type = 5, Description = "Meters", DisplayOrder = 2 });
            var boxes = TestSupport.AnswerMessageBoxes("OK");
            // Local time is set to the afternoon, where a 12-hour clock would write the hour wrong.
            string tz = Environment.GetEnvironmentVariable("TZ");
            // Picks an offset that makes local time 15:00-ish. If the UTC hour is 9, hours =
            // (15-9+24)%24 = 6; if it is 0, hours = 15, which folds to -9.
            int hours = (15 - DateTime.UtcNow.Hour + 24) % 24;
            hours = hours > 14 ? hours - 24 : hours;
            // Etc zone names invert the sign, so Etc/GMT-6 means UTC+6. The fold keeps offsets
            // within the -12..+14 range those zones allow.
            Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (hours > 0 ? "-" : "+") + Math.Abs(hours));
            // Without clearing the cache, DateTime.Now would keep using the previously loaded
            // local zone.
            TimeZoneInfo.ClearCachedData();
            try
            {
                using (var server = new FtpServer(root))
                using (var menu = new MainMenu())
                {
                    menu.Show();
                    TestSupport.WhenShown<FTPUpload>(d => Fill(d, server.Address, "data"));
                    TestSupport.Invoke(menu, "butUpdateWEB_Click");

                    Assert.Equal(new[] { "Data Updated!" }, boxes);
                    // lu_comp.txt holds the date on its first line and the time on its second.
                    string[] stamp = FtpServer.Uploaded(Path.Combine(root, "data", "lu_comp.txt")).Split('\n');
                    Assert.Equal(DateTime.Now.ToString("dd/MM/yyyy"), stamp[0].Trim());
                    // A 12-hour time such as 03:05 read against 15:05 gives about 720 minutes and
                    // fails this one-minute range.
                    Assert.InRange((DateTime.Now.TimeOfDay - TimeSpan.Parse(stamp[1].Trim())).TotalMinutes, 0, 1);
                    Assert.Contains("Meters", FtpServer.Uploaded(Path.Combine(root, "data", "ExportData_ComponentTypes.xml")));
                    Assert.Equal(6, Directory.GetFiles(Path.Combine(root, "data"), "ExportData_*.xml").Length);
                    // The export files must not be left in the local working folder after upload.
                    Assert.Empty(Directory.GetFiles(TestSupport.Folder, "ExportData_*.xml"));
                    Assert.Equal(server.Address, Settings.Default.FTPAddress);
                }
            }
            finally
            {
                // Restores TZ even when an assertion fails, so later tests run in the real zone.
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void RowAddedAfterARefusedUpdateWebDataSurvivesTheNextStart()
        {
            // Nothing listens on the port: the upload is refused, and each retry is answered No.
            string address = "127.0.0.1:" + FtpServer.FreePort();
            // Every retry prompt is answered No, which ends the upload attempt.
            var boxes = TestSupport.AnswerMessageBoxes("No");
            using (var menu = new MainMenu())
            {
                menu.Show();
                TestSupport.WhenShown<FTPUpload>(d => Fill(d, address, "data"));
                TestSupport.Invoke(menu, "butUpdateWEB_Click");
            }
            Assert.Contains("Upload Error, Retry Upload ?", boxes);

            DataTransfer.BelvelinBreakers.Add(new Breaker { Partcode = "BK32", Cadkey = "MCB32", Descript = "", Prodcode = "", Rating = "", NoPoles = "", FrameSize = "" });
            // Writing the lists and reading them back stands in for the next start.
            DataTransfer.PopulateDatabaseFromLists();
            DataTransfer.PopulateDataBase();
            DataTransfer.PopulateListsFromDatabase();

            Assert.Contains(DataTransfer.BelvelinBreakers, b => b.Partcode == "BK32");
        }

        [Fact]
        public void BreakerDrawingIsUploadedLeftAndRightToTheComponentsFolder()
        {
            string dwg = Path.Combine(root, "breaker.dwg");
            File.WriteAllText(dwg, "LINE 0 1 Continuous 0 0 10 0\nLINE 0 1 Continuous 0 0 0 4\n");
            // Makes sure the LocalApplicationData folder exists before the form runs; the
            // assertion below checks that no UT-UPL-L.xml remains there.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            DataTransfer.BelvelinBreakers.Add(new Breaker { Partcode = "BB2", Cadkey = "UT-UPL", Descript = "Breaker", Prodcode = "", Rating = "", NoPoles = "", FrameSize = "" });
            var boxes = TestSupport.AnswerMessageBoxes("OK");
            using (var server = new FtpServer(root))
            using (var form = new BreakerItems())
            {
                form.Show();
                TestSupport.AnswerFileDialog(dwg);
                TestSupport.WhenShown<FTPUpload>(d => Fill(d, server.Address, "components"));
                TestSupport.Invoke(form, "butCreateDrawing_Click");

                Assert.Equal(new[] { "Component Uploaded!" }, boxes);
                // The uploaded names come from the breaker's Cadkey with -L and -R suffixes.
                Assert.Contains("<Entities>", FtpServer.Uploaded(Path.Combine(root, "components", "UT-UPL-L.xml")));
                Assert.Contains("<Entities>", FtpServer.Uploaded(Path.Combine(root, "components", "UT-UPL-R.xml")));
                Assert.False(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UT-UPL-L.xml")));
                // The folder typed into the dialog is kept in settings.
                Assert.Equal("components", Settings.Default.FTPComponentsFolder);
            }
        }
    }
}
