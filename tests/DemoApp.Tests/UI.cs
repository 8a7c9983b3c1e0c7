using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using csExWB;
using Xunit;

// The tests share GlobalData and drive forms on their own thread, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DemoApp.Tests
{
    /// <summary>
    /// What the tests share: the stand-in server's account (as .ci/run starts it), finding a
    /// form's controls by name, waiting while the form's thread pumps its messages, and
    /// answering a modal dialog from inside its own message loop.
    /// </summary>
    internal static class UI
    {
        public const string User = "demo@example.com";
        public const string Password = "secret1";
        public const int HttpPort = 8080;

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)All(root).Single(c => c.Name == name);
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public static void Click(Control root, string buttonName)
        {
            Find<Button>(root, buttonName).PerformClick();
        }

        /// <summary>Types into a grid's cell as a user does: the cell's own editor, then Enter.</summary>
        public static void TypeInto(DataGridView grid, DataGridViewCell cell, string text)
        {
            grid.CurrentCell = cell;
            grid.BeginEdit(true);
            Assert.NotNull(grid.EditingControl);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Once a form of the given type is open, runs act on it; to be called just before the
        /// step that opens it modally.
        /// </summary>
        public static void OnDialog(string typeName, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName);
                if (dialog != null)
                {
                    timer.Dispose();
                    act(dialog);
                }
            };
            timer.Start();
        }

        public static void AnswerMessageBox(string buttonText)
        {
            OnDialog("MessageBoxForm", box => box.Controls.OfType<Button>().Single(b => b.Text == buttonText).PerformClick());
        }

        /// <summary>The recorded steps, as frmMain would leave them.</summary>
        public static void Record(params string[] urls)
        {
            GlobalData.getInstance().FilteredURLs.Clear();
            foreach (string url in urls)
            {
                GlobalData.getInstance().FilteredURLs.Add(new URLData { URL = url });
            }
        }

        public static void SignInToAppManager()
        {
            Assert.True(GeneralUtils.getInstance().isCredentialsValid(new System.Collections.Hashtable {
                { "userName", User }, { "password", Password }, { "hostName", "localhost" }, { "portNo", HttpPort }, { "useHttps", false } }));
        }

        public static void SignInToEvsavo()
        {
            GlobalData.getInstance().HostName = "localhost";
            GlobalData.getInstance().PortNo = 443;
            Assert.True(GeneralUtils.getInstance().GetAndStoreAPIKey(User, Password));
        }

        /// <summary>The seqinfo XML that the stand-in server holds for a transaction.</summary>
        public static System.Xml.XmlDocument StoredTransaction(string name)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.LoadXml(new WebClient().DownloadString("https://localhost/stub/transactions?name=" + Uri.EscapeDataString(name)));
            return xml;
        }

        public static string[] StoredAddresses(string name)
        {
            return StoredTransaction(name).GetElementsByTagName("Url").Cast<System.Xml.XmlElement>().Select(e => e.GetAttribute("address")).ToArray();
        }

        public static string NewName(string prefix)
        {
            return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }
}
