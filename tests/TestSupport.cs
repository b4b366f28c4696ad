using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuantumPartsDesigner;
using Xunit;

// The lists are [ThreadStatic] and every test shares Quantum.mdb beside the exe: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuantumPartsDesigner.Tests
{
    /// <summary>
    /// What the tests share: a fresh database, answers to the program's dialogs and message boxes,
    /// and calls of the forms' private handlers.
    /// </summary>
    static class TestSupport
    {
        static readonly string[] LeftOver = { "Quantum.new", "CADEXPRT.xml", "lu_user_quantum.txt", "lu_user_quantum.tmp",
            "lu_user_comp.txt", "lu_user_comp.tmp", "update.txt" };

        public static string Folder { get { return DataTransfer.GetFolder(); } }

        /// <summary>Puts the empty Quantum.mdb of the build back, removes what tests leave, and loads the lists.</summary>
        public static void FreshDatabase()
        {
            string pristine = Path.Combine(Folder, "Quantum.mdb.pristine");
            if (!File.Exists(pristine))
                File.Copy(Path.Combine(Folder, "Quantum.mdb"), pristine);
            File.Copy(pristine, Path.Combine(Folder, "Quantum.mdb"), true);
            foreach (string name in LeftOver.Concat(Directory.GetFiles(Folder, "ExportData_*.xml").Select(Path.GetFileName)))
                File.Delete(Path.Combine(Folder, name));
            DataTransfer.PopulateListsFromDatabase();
        }

        /// <summary>Runs act on the first shown form of type T, once, from the message loop (for ShowDialog).</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            WhenShown(f => f is T && f.Visible, f => act((T)f));
        }

        /// <summary>
        /// Answers every message box shown from now until the returned list is read (Stop), with the
        /// button whose text is given (e.g. "OK", "Yes", "No"), or the first where it has none such;
        /// the list collects their texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(string button)
        {
            var texts = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible || f.Tag as string == "answered")
                        continue;
                    f.Tag = "answered";
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    var buttons = f.Controls.OfType<Button>().ToList();
                    (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == button) ?? buttons.First()).PerformClick();
                }
            };
            timer.Start();
            Timers.Add(timer);
            return texts;
        }

        /// <summary>Picks path in the next open-file dialog (Mono's own dialog form) and presses Open.</summary>
        public static void AnswerFileDialog(string path)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
            Type form = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
            WhenShown(f => form.IsInstanceOfType(f) && f.Visible, f =>
            {
                object dialog = form.GetField("owner", any).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", any).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", any).GetValue(dialog)).PerformClick();
            });
        }

        static readonly List<Timer> Timers = new List<Timer>();

        static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (f == null)
                    return;
                timer.Stop();
                act(f);
            };
            timer.Start();
            Timers.Add(timer);
        }

        /// <summary>Stops every answering timer; call at the end of a test that started some.</summary>
        public static void StopAnswering()
        {
            foreach (Timer t in Timers)
                t.Dispose();
            Timers.Clear();
        }

        /// <summary>Calls a private handler of a form or of its base form, e.g. Invoke(form, "butAdd_Click").</summary>
        public static void Invoke(object target, string method, EventArgs e = null)
        {
            MethodInfo m = null;
            for (Type type = target.GetType(); m == null; type = type.BaseType)
                m = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            m.Invoke(target, new object[] { target, e ?? EventArgs.Empty });
        }

        /// <summary>A private field of a form, e.g. Field&lt;GridView&gt;(form, "gvParts").</summary>
        public static T Field<T>(object target, string name)
        {
            FieldInfo f = null;
            for (Type type = target.GetType(); f == null; type = type.BaseType)
                f = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            return (T)f.GetValue(target);
        }
    }
}

namespace QuantumPartsDesigner.Tests
{
    /// <summary>Debian's pyftpdlib on 127.0.0.1 and a free port, user quser / qpass, serving root.</summary>
    sealed class FtpServer : IDisposable
    {
        readonly System.Diagnostics.Process server;

        public string Address { get; private set; }

        public FtpServer(string root)
        {
            int port = FreePort();
            Address = "127.0.0.1:" + port;
            server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d \"" + root + "\" -u quser -P qpass") { UseShellExecute = false, RedirectStandardError = true });
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            for (int i = 0; i < 100 && !Accepts(port); i++)
                System.Threading.Thread.Sleep(100);
        }

        /// <summary>A port on 127.0.0.1 where nothing listens.</summary>
        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static bool Accepts(int port)
        {
            try
            {
                using (var client = new System.Net.Sockets.TcpClient())
                    client.Connect(System.Net.IPAddress.Loopback, port);
                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        /// <summary>An uploaded file's text, once the server has written it.</summary>
        public static string Uploaded(string path)
        {
            for (int i = 0; i < 50 && !(File.Exists(path) && new FileInfo(path).Length > 0); i++)
                System.Threading.Thread.Sleep(100);
            return File.ReadAllText(path);
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }
}
