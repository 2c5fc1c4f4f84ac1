using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HTTPWebCallApplication;
using NUnit.Framework;

namespace HTTPWebCallApplication.Tests
{
    /// <summary>
    /// Runs the main window as the program does, against the server stand-in on a free loopback
    /// port, and answers the dialogs it opens: message boxes from Replies (OK when empty), file
    /// dialogs from Files, other windows through the handlers given to OnDialog.
    /// </summary>
    public sealed class App : IDisposable
    {
        public const string User = "admin", Password = "switch";
        public readonly string Url;
        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Calls = new List<string>();
        public readonly Queue<DialogResult> Replies = new Queue<DialogResult>();
        public readonly Queue<string> Files = new Queue<string>();
        readonly Queue<Func<Form, bool>> dialogs = new Queue<Func<Form, bool>>();
        readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
        readonly HashSet<Form> answering = new HashSet<Form>();
        readonly ServerStandIn.Server server;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public App(bool login = true)
        {
            Directory.SetCurrentDirectory(TestContext.CurrentContext.TestDirectory);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server = new ServerStandIn.Server(Path.Combine(TestContext.CurrentContext.TestDirectory, "data.json"));
            server.Requested += route => { lock (Calls) Calls.Add(route); };
            server.Start(Url);

            Form = new Form1();
            Form.Show();
            SynchronizationContext.SetSynchronizationContext(new Catching(Form, e => Messages.Add("unhandled " + e.GetType().Name + ": " + e.Message)));
            timer.Tick += (s, e) => Answer();
            timer.Start();
            if (login)
                Login(Password);
        }

        public void Login(string password)
        {
            Get<TextBox>("txtUrl").Text = Url;
            Get<TextBox>("txtUsername").Text = User;
            Get<TextBox>("txtPassword").Text = password;
            Click("btnLogin");
            if (password == Password)
                WaitFor(() => new[] { "DGVProvisioning", "DGVSwitchTemplates", "DGVDevices", "DGVManagementUser" }.All(g => Grid(g).Rows.Count > 0) && Get<Button>("btnGetDevices").Enabled, "login");
        }

        /// <summary>Stops the server stand-in, as when the server goes away or the network fails.</summary>
        public void StopServer() => server.Dispose();

        public T Get<T>(string field) => (T)Field(Form, field);

        public DataGridView Grid(string field) => Get<DataGridView>(field);

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Selects the tab that holds the control, as a user must before clicking it.</summary>
        public void Show(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c is TabPage page)
                    ((TabControl)page.Parent).SelectedTab = page;
            Application.DoEvents();
        }

        public void Click(string button)
        {
            Button b = Get<Button>(button);
            Show(b);
            Assert.IsTrue(b.Enabled && b.Visible, button + " can be clicked");
            b.PerformClick();
        }

        /// <summary>Makes the row whose column holds value the selected one and returns it.</summary>
        public DataGridViewRow Select(string grid, string column, string value)
        {
            DataGridView g = Grid(grid);
            Show(g);
            DataGridViewRow row = Rows(g).First(r => Convert.ToString(r.Cells[column].Value) == value);
            g.CurrentCell = row.Cells[column];
            return row;
        }

        public static IEnumerable<DataGridViewRow> Rows(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>();

        public List<string> Column(string grid, string column) => Rows(Grid(grid)).Select(r => Convert.ToString(r.Cells[column].Value)).ToList();

        /// <summary>Queues a handler for the next window the program opens; it is called until it returns true.</summary>
        public void OnDialog(Func<Form, bool> handler) => dialogs.Enqueue(handler);

        /// <summary>
        /// A dialog handler that fills the dialog and clicks its Save button. With keepOpen the
        /// dialog must still be open once the save was answered; the test then closes it and counts
        /// that in ClosedAfterSave.
        /// </summary>
        public Func<Form, bool> Save(Action<Form> fill, bool keepOpen = false)
        {
            int answered = -1;
            return d =>
            {
                if (answered < 0)
                {
                    answered = Messages.Count;
                    fill(d);
                    ((Button)Field(d, "btnSave")).PerformClick();
                    return !keepOpen;
                }
                if (Messages.Count == answered)
                    return false;
                d.Close();
                ClosedAfterSave++;
                return true;
            };
        }

        public int ClosedAfterSave;

        public void WaitFor(Func<bool> condition, string what = "condition")
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                if (DateTime.Now > end)
                    Assert.Fail("Timed out waiting for " + what + ". Status: " + Get<ToolStripStatusLabel>("toolStripStatusLabel").Text + ". Messages: " + string.Join(" / ", Messages) + ". Calls: " + string.Join(" / ", Calls));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void WaitForMessage(string text) => WaitFor(() => Messages.Any(m => m.Contains(text)), "message " + text);

        /// <summary>
        /// Runs on the timer. What answers a window is posted to the message loop rather than run
        /// inside the tick, so a message box that the answer opens at once gets ticks of its own.
        /// </summary>
        void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == Form || !f.Visible || answering.Contains(f))
                    continue;
                if (seen.ContainsKey(f))
                {
                    if (DateTime.Now > seen[f].AddSeconds(15))
                    {
                        Messages.Add("left open: " + f.Name);
                        f.Close();
                    }
                    if (!(f.Tag is Func<Form, bool>))
                        continue;
                }
                else
                    seen[f] = DateTime.Now;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(f.Text + ": " + Field(f, "msgbox_text"));
                    f.DialogResult = Replies.Count > 0 ? Replies.Dequeue() : DialogResult.OK;
                    continue;
                }
                if (f.Tag == null)
                    f.Tag = f.GetType().Name == "DialogForm" ? ChooseFile : dialogs.Count > 0 ? dialogs.Dequeue() : (d => { Messages.Add("unexpected " + d.Name); d.Close(); return true; });
                answering.Add(f);
                f.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        if (((Func<Form, bool>)f.Tag)(f))
                            f.Tag = true;
                    }
                    finally
                    {
                        answering.Remove(f);
                    }
                }));
            }
        }

        bool ChooseFile(Form f)
        {
            FileDialog dialog = (FileDialog)Field(f, "owner");
            ((Control)Field(dialog, "fileNameComboBox")).Text = Files.Count > 0 ? Files.Dequeue() : "";
            ((Button)Field(dialog, "openSaveButton")).PerformClick();
            return true;
        }

        /// <summary>
        /// Posts to the window's message loop like the one Windows Forms installs, but records an
        /// error that escapes an async void handler, which Mono drops where Windows ends the program.
        /// </summary>
        sealed class Catching : SynchronizationContext
        {
            readonly Control control;
            readonly Action<Exception> report;

            public Catching(Control control, Action<Exception> report)
            {
                this.control = control;
                this.report = report;
            }

            public override void Post(SendOrPostCallback d, object state) => control.BeginInvoke((Action)(() =>
            {
                try
                {
                    d(state);
                }
                catch (Exception e)
                {
                    report(e);
                }
            }));

            public override void Send(SendOrPostCallback d, object state) => control.Invoke(d, state);

            public override SynchronizationContext CreateCopy() => this;
        }

        public void Dispose()
        {
            // Loads that a job started last finish here, so none reports into the next test.
            DateTime settled = DateTime.Now.AddMilliseconds(200);
            WaitFor(() => DateTime.Now > settled, "the last loads");
            timer.Dispose();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            Application.DoEvents();
            server.Dispose();
            Assert.IsEmpty(Messages.Where(m => m.StartsWith("unhandled ")), "errors that escaped a handler");
        }
    }
}
