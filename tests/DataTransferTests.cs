/*
 * Tests DataTransfer against a fresh database and a private temporary folder: saving its static
 * lists and loading them back, importing the site's export files and CADEXPRT.xml, downloading
 * component and Quantum updates according to dates held in text files, and FTP upload. The
 * constructor resets the database through TestSupport and Dispose resets it again, so no test sees
 * another's data. Message boxes are answered by TestSupport.AnswerMessageBoxes, whose returned
 * list of shown messages each test checks at the end. DataTransfer's lists and TestSupport.Folder
 * are shared by every test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using QuantumPartsDesigner;
using Xunit;

namespace QuantumPartsDesigner.Tests
{
    /// <summary>DataTransfer: save and load, import, update check and FTP upload.</summary>
    public class DataTransferTests : IDisposable
    {
        /// <summary>
        /// The six files DataTransfer exports and imports; ExportFiles[5], the Belvelin sub parts,
        /// is the one held back to make a download fail.
        /// </summary>
        static readonly string[] ExportFiles = { "ExportData_BreakerParts.xml", "ExportData_ComponentParts.xml", "ExportData_ComponentTypes.xml",
            "ExportData_BelvelinBreakers.xml", "ExportData_BelvelinParts.xml", "ExportData_BelvelinSubParts.xml" };

        /// <summary>
        /// A new GUID per test instance keeps leftovers from one run out of the next.
        /// </summary>
        readonly string temp = Path.Combine(Path.GetTempPath(), "qpd-dt-" + Guid.NewGuid().ToString("N"));

        public DataTransferTests()
        {
            TestSupport.FreshDatabase();
            Directory.CreateDirectory(temp);
        }

        public void Dispose()
        {
            // Answering is stopped first, then the database is reset, and the recursive delete
            // removes the temporary folder together with the FTP root made inside it.
            TestSupport.StopAnswering();
            TestSupport.FreshDatabase();
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// Properties are sorted by name so the text does not depend on reflection order; e.g. the
        /// imported Quantum part becomes
        /// "Cadkey=KQ1|Descript=Quantum|Partcode=Q1|Price=3.5|Prodcode=12".
        /// </summary>
        static string Text(object item)
        {
            return string.Join("|", item.GetType().GetProperties().OrderBy(p => p.Name).Select(p => p.Name + "=" + p.GetValue(item, null)));
        }

        static string Texts(IEnumerable list)
        {
            // Items are joined with "; ", and an empty list gives an empty string, so cleared
            // lists still compare.
            return string.Join("; ", list.Cast<object>().Select(Text));
        }

        /// <summary>The lists PopulateDatabaseFromLists saves, as text.</summary>
        static string[] SavedLists()
        {
            // The order fixes the indexes used by the import test: 0, 1, 4, 6, 8 and 10 are the
            // non-user lists that the six export files carry, and the odd entries plus 2 are the
            // user lists.
            return new IEnumerable[] { DataTransfer.BelvelinParts, DataTransfer.BelvelinSubParts, DataTransfer.UserParts, DataTransfer.UserSubParts,
                DataTransfer.BreakerParts, DataTransfer.UserBreakerParts, DataTransfer.ComponentParts, DataTransfer.UserComponentParts,
                DataTransfer.ComponentTypes, DataTransfer.UserComponentTypes, DataTransfer.BelvelinBreakers, DataTransfer.UserBreakers }.Select(Texts).ToArray();
        }

        static void FillLists()
        {
            // Every list gets one entry, ComponentTypes two; sub parts name their parent through
            // Groupcode, and the type links point at these part codes.
            DataTransfer.BelvelinParts.Add(new Part { Partcode = "BP1", Descript = "Belvelin part", Prodcode = "12", Cadkey = "BPK", Price = 12.34m });
            DataTransfer.BelvelinSubParts.Add(new SubPart { Groupcode = "BP1", Partcode = "BS1", Descript = "Belvelin sub", Prodcode = "7", Cadkey = "BSK", Qtyused = 3, Price = 0.5m });
            DataTransfer.UserParts.Add(new Part { Partcode = "UP1", Descript = "User part", Prodcode = "13", Cadkey = "UPK", Price = 99.99m });
            DataTransfer.UserSubParts.Add(new SubPart { Groupcode = "UP1", Partcode = "US1", Descript = "User sub", Prodcode = "8", Cadkey = "USK", Qtyused = 2, Price = 1.25m });
            DataTransfer.BreakerParts.Add(new PartTypeLink { Partcode = "BR1", Type = 4 });
            DataTransfer.UserBreakerParts.Add(new PartTypeLink { Partcode = "UB1", Type = 1001 });
            DataTransfer.ComponentParts.Add(new PartTypeLink { Partcode = "BP1", Type = 3 });
            DataTransfer.UserComponentParts.Add(new PartTypeLink { Partcode = "UP1", Type = 1000 });
            DataTransfer.ComponentTypes.Add(new ComponentType { Type = 3, Description = "Enclosures", DisplayOrder = 1, HasBreakers = false, IxviroSales = true });
            DataTransfer.ComponentTypes.Add(new ComponentType { Type = 4, Description = "Breakers", DisplayOrder = 2, HasBreakers = true, IxviroSales = false });
            DataTransfer.UserComponentTypes.Add(new ComponentType { Type = 1000, Description = "Mine", DisplayOrder = 1, HasBreakers = true });
            DataTransfer.BelvelinBreakers.Add(new Breaker { Partcode = "BR1", Descript = "MCB", Prodcode = "20", Cadkey = "BRK", Price = 45.5m, BreakCap = 10, FrameSize = "A", NoPoles = "3", Rating = "100A" });
            DataTransfer.UserBreakers.Add(new Breaker { Partcode = "UB1", Descript = "User MCB", Prodcode = "21", Cadkey = "UBK", Price = 5m, BreakCap = 6, FrameSize = "B", NoPoles = "1", Rating = "16A" });
        }

        [Fact]
        public void SavedListsLoadBack()
        {
            var messages = TestSupport.AnswerMessageBoxes("OK");
            FillLists();
            string[] saved = SavedLists();

            // Saving and then loading must give the same text for all twelve lists, which compares
            // every property of every item.
            DataTransfer.PopulateDatabaseFromLists();
            DataTransfer.PopulateListsFromDatabase();

            Assert.Equal(saved, SavedLists());
            Assert.Empty(messages);
            // A save that completes must leave no Quantum.new in the data folder.
            Assert.False(File.Exists(Path.Combine(TestSupport.Folder, "Quantum.new")));
        }

        [Fact]
        public void ImportReadsNewFilesOnceAndDeletesThem()
        {
            var messages = TestSupport.AnswerMessageBoxes("OK");
            string folder = TestSupport.Folder;
            FillLists();
            DataTransfer.PopulateDatabaseFromLists();
            // The export files are written to the data folder and moved aside, so the fresh
            // database starts empty and the files can be copied back as a download would leave
            // them.
            DataTransfer.WriteDataSetXML();
            string[] exported = SavedLists();
            foreach (string name in ExportFiles)
                File.Move(Path.Combine(folder, name), Path.Combine(temp, name));
            TestSupport.FreshDatabase();

            // The first child of Cadexprts (the inline schema in the site's file) is skipped.
            string record = "<Cadexprt><line_id>{0}</line_id><groupcode>{1}</groupcode><partcode>{2}</partcode><descript>Quantum</descript>"
                + "<prodgroup>12 ABC</prodgroup><cadkey>K{2}</cadkey><qtyused>2</qtyused><price>3.5</price></Cadexprt>";
            // The first record, SKIPPED, sits where the site's inline schema would be and must be
            // dropped; Q1 has no group and so is a part, and Q2 is a sub part of Q1.
            string cadexprt = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Cadexprts>\n" + string.Format(record, 1, "", "SKIPPED") + "\n"
                + string.Format(record, 1, "", "Q1") + "\n" + string.Format(record, 2, "Q1", "Q2") + "\n</Cadexprts>\n";
            File.WriteAllText(Path.Combine(folder, "CADEXPRT.xml"), cadexprt);
            foreach (string name in ExportFiles)
                File.Copy(Path.Combine(temp, name), Path.Combine(folder, name));

            // After import the prodgroup "12 ABC" must give Prodcode 12, and only the sub part
            // keeps its quantity of 2.
            DataTransfer.PopulateDataBase();
            DataTransfer.PopulateListsFromDatabase();

            Assert.Equal("Cadkey=KQ1|Descript=Quantum|Partcode=Q1|Price=3.5|Prodcode=12", Texts(DataTransfer.QuantumParts));
            Assert.Equal("Cadkey=KQ2|Descript=Quantum|Groupcode=Q1|Partcode=Q2|Price=3.5|Prodcode=12|Qtyused=2", Texts(DataTransfer.QuantumSubParts));
            string[] imported = SavedLists();
            foreach (int i in new[] { 0, 1, 4, 6, 8, 10 })
                Assert.Equal(exported[i], imported[i]);
            // Import deletes every file it read, both the export files and CADEXPRT.xml.
            Assert.Empty(Directory.GetFiles(folder, "ExportData_*.xml"));
            Assert.False(File.Exists(Path.Combine(folder, "CADEXPRT.xml")));

            // Files older than the recorded updates are not imported, but still deleted.
            DataTransfer.BelvelinParts.Clear();
            // BelvelinParts is saved empty so that a second import of those files would show up as
            // refilled.
            DataTransfer.PopulateDatabaseFromLists();
            // Renaming Q1 to Q9 would make a second CADEXPRT import visible.
            File.WriteAllText(Path.Combine(folder, "CADEXPRT.xml"), cadexprt.Replace("Q1", "Q9"));
            foreach (string name in ExportFiles)
                File.Copy(Path.Combine(temp, name), Path.Combine(folder, name));
            // Dating the files an hour back makes them older than the updates recorded by the
            // first import.
            foreach (string name in ExportFiles.Concat(new[] { "CADEXPRT.xml" }))
                File.SetLastWriteTime(Path.Combine(folder, name), DateTime.Now.AddHours(-1));

            DataTransfer.PopulateDataBase();
            DataTransfer.PopulateListsFromDatabase();

            // Q1 is still the only Quantum part and BelvelinParts stays empty, so neither file was
            // read, yet both were deleted.
            Assert.Equal("Q1", DataTransfer.QuantumParts.Single().Partcode);
            Assert.Empty(DataTransfer.BelvelinParts);
            Assert.Empty(Directory.GetFiles(folder, "ExportData_*.xml"));
            Assert.False(File.Exists(Path.Combine(folder, "CADEXPRT.xml")));
            Assert.Empty(messages);
        }

        [Fact]
        public void ComponentUpdateDownloadsOnlyWhenTheSiteDateDiffers()
        {
            var messages = TestSupport.AnswerMessageBoxes("OK");
            string folder = TestSupport.Folder;
            // The site's date is one day after the local lu_user_comp.txt date, so an update is
            // due.
            File.WriteAllText(Path.Combine(temp, "lu_comp.txt"), "14/12/2026\r\n10:30:00\r\n");
            foreach (string name in ExportFiles)
                File.WriteAllText(Path.Combine(temp, name), name);
            // update.txt gives the site address as a file URI followed by a line break.
            File.WriteAllText(Path.Combine(folder, "update.txt"), new Uri(temp).AbsoluteUri + "\r\n");
            File.WriteAllText(Path.Combine(folder, "lu_user_comp.txt"), "13/12/2026\r\n10:30:00\r\n");

            // One message is shown, each file is copied, and the local date file then equals the
            // site's.
            Assert.True(DataTransfer.DownloadComponentUpdateFiles());
            Assert.Equal(new[] { "Downloading Component Update" }, messages);
            foreach (string name in ExportFiles)
                Assert.Equal(name, File.ReadAllText(Path.Combine(folder, name)));
            Assert.Equal(File.ReadAllText(Path.Combine(temp, "lu_comp.txt")), File.ReadAllText(Path.Combine(folder, "lu_user_comp.txt")));

            foreach (string name in ExportFiles)
                File.Delete(Path.Combine(folder, name));
            // The dates now match, so nothing is downloaded and no message is added, yet the check
            // still returns true.
            Assert.True(DataTransfer.DownloadComponentUpdateFiles());
            Assert.Single(messages);
            Assert.Empty(Directory.GetFiles(folder, "ExportData_*.xml"));

            File.WriteAllText(Path.Combine(folder, "update.txt"), new Uri(Path.Combine(temp, "missing")).AbsoluteUri);
            // An unreachable site gives false and the message shown.
            Assert.False(DataTransfer.DownloadComponentUpdateFiles());
            Assert.Equal("Unable to check for updates.", messages.Last());

            // A data file that fails to download is tried again at the next check, for both updates.
            File.WriteAllText(Path.Combine(folder, "update.txt"), new Uri(temp).AbsoluteUri + "\r\n");
            // Both site dates move on, so both kinds of update are due.
            File.WriteAllText(Path.Combine(temp, "lu_comp.txt"), "15/12/2026\r\n10:30:00\r\n");
            File.WriteAllText(Path.Combine(temp, "lu.txt"), "15/12/2026\r\n10:30:00\r\n");
            File.Move(Path.Combine(temp, ExportFiles[5]), Path.Combine(temp, "held"));
            // With one export file missing on the site, both downloads throw.
            Assert.ThrowsAny<Exception>(() => DataTransfer.DownloadComponentUpdateFiles());
            Assert.ThrowsAny<Exception>(() => DataTransfer.DownloadQuantumUpdateFiles());
            File.Move(Path.Combine(temp, "held"), Path.Combine(temp, ExportFiles[5]));
            File.WriteAllText(Path.Combine(temp, "CADEXPRT.XML"), "<Cadexprts/>");
            // Both succeed on the next check, so the failed attempts did not record the new dates
            // locally.
            Assert.True(DataTransfer.DownloadComponentUpdateFiles());
            Assert.True(DataTransfer.DownloadQuantumUpdateFiles());
            Assert.Equal(ExportFiles[5], File.ReadAllText(Path.Combine(folder, ExportFiles[5])));
            Assert.Equal("<Cadexprts/>", File.ReadAllText(Path.Combine(folder, "CADEXPRT.xml")));
        }

        [Fact]
        public void UploadSendsFilesToServerFolderAndName()
        {
            // Answering "No" declines the retry, so a failed upload prompts only once.
            var messages = TestSupport.AnswerMessageBoxes("No");
            string root = Path.Combine(temp, "ftp");
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            using (var server = new FtpServer(root))
            {
                string address = server.Address + "/";
                string first = Path.Combine(temp, "first.txt"), second = Path.Combine(temp, "second.txt");
                File.WriteAllText(first, "first");
                File.WriteAllText(second, "second");

                // The file goes to sub/remote.txt, and the last argument true deletes the local
                // copy after upload.
                DataTransfer.UploadFTPFile(first, "remote.txt", address, "sub/", "quser", "qpass", true);
                // An empty remote name keeps the local file name, and false keeps the local file.
                DataTransfer.UploadFTPFile(second, "", address, "", "quser", "qpass", false);
                Assert.Empty(messages);
                // A wrong password gives the single retry prompt and writes no file on the server.
                DataTransfer.UploadFTPFile(second, "wrong.txt", address, "", "quser", "wrong", false);

                Assert.Equal("first", FtpServer.Uploaded(Path.Combine(root, "sub", "remote.txt")));
                Assert.False(File.Exists(first));
                Assert.Equal("second", FtpServer.Uploaded(Path.Combine(root, "second.txt")));
                Assert.True(File.Exists(second));
                Assert.Equal(new[] { "Upload Error, Retry Upload ?" }, messages);
                Assert.False(File.Exists(Path.Combine(root, "wrong.txt")));
            }
        }
    }
}
