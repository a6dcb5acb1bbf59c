using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using SightMaxServer;
using Xunit;

namespace SightMax.GuiTests
{
    /// <summary>
    /// What the main-window and dialog tests share: the stand-in server with the visitors a test brings and
    /// what reaches them, and driving forms (private controls by name, clicks, the modal windows a click opens).
    /// </summary>
    public abstract class GuiTest : IClassFixture<ServerFixture>, IDisposable
    {
        protected readonly ServerFixture server;
        readonly List<string> printed = new List<string>();
        readonly List<int> visitors = new List<int>();

        protected GuiTest(ServerFixture server)
        {
            this.server = server;
            // The handler can run on the server's threads, so the list is only read or written
            // under its lock.
            server.Host.State.Printed += delegate(string line) { lock (printed) printed.Add(line); };
        }

        public void Dispose()
        {
            // The fixture's server is shared by every test in the class, so visitors still present
            // at the end are made to leave here rather than carried into the next test.
            foreach (int v in visitors) server.Host.VisitorLeaves(v);
        }

        protected bool Printed(string text) { lock (printed) return printed.Any(l => l.Contains(text)); }

        protected int Arrive(string ip, int site = 1, string page = "/", string referrer = null)
        {
            // Site 1 visitors always report Firefox and any other site Opera, which the main
            // window shows in its browser column.
            int v = server.Host.VisitorArrives(site, ip, site == 1 ? "Firefox" : "Opera", page, referrer);
            visitors.Add(v);
            return v;
        }

        protected void Leave(int visitor)
        {
            server.Host.VisitorLeaves(visitor);
            // Dropped from the list so that Dispose does not make the visitor leave a second time.
            visitors.Remove(visitor);
        }

        /// <summary>A visitor who requests a chat in a queue (1 Sales, 3 General on site 2); the window waits for it in its Next menu.</summary>
        internal int Request(MainWindow w, string ip, string name, int queue = 1) { return Request(w, Arrive(ip, 3 == queue ? 2 : 1), name, queue); }

        internal int Request(MainWindow w, int v, string name, int queue = 1)
        {
            server.Host.VisitorRequestsChat(v, queue, name);
            // The name must be followed by a space, as in "Bob (Sales)", so that "Bob" is not
            // taken for an entry of "Bobby".
            w.Until(() => Links(w, "m_SpecificChatbtnCTX").Any(c => c.StartsWith(name + " ")));
            return v;
        }

        /// <summary>A visitor whose chat request the window accepts with Next; the chat is then shown in its Chat panel.</summary>
        internal int Accepted(MainWindow w, string ip, string name, int queue = 1)
        {
            int v = Request(w, ip, name, queue);
            w.Click("m_btnAcceptNextChatTB");
            return v;
        }

        /// <summary>A chat that the window accepts and the visitor ends after saying something.</summary>
        internal void EndedChat(MainWindow w, string ip, string name, string said)
        {
            int v = Accepted(w, ip, name);
            server.Host.VisitorSays(v, said);
            server.Host.VisitorEndsChat(v);
            w.Until(() => ("Ended Chat: " + name + " (Ended)") == (string)w.Row(ip)[3]);
        }

        internal static List<string> Links(MainWindow w, string popup)
        {
            return w.Get<PopupMenu>(popup).ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption).ToList();
        }

        internal static bool Enabled(MainWindow w, string item) { return w.Get<BarItem>(item).Enabled; }

        protected static T F<T>(object o, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            Type t = o.GetType();
            while (t.GetField(name, all) == null) t = t.BaseType;
            return (T)t.GetField(name, all).GetValue(o);
        }

        protected static void Type(object form, string name, string text) { F<Control>(form, name).Text = text; }

        protected static void Click(object form, string name) { Click(F<Control>(form, name)); }

        protected static void Click(Control c)
        {
            // A control the user could not reach fails the test instead of being clicked anyway.
            Assert.True(c.Enabled && c.Visible, c.Name + " cannot be clicked");
            // Control.OnClick is protected, so controls other than buttons are clicked through
            // reflection.
            if (c is Button) ((Button)c).PerformClick();
            else typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Depth first, each control before its own children; the control passed in is not
        /// included.
        /// </summary>
        protected static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k))); }

        protected static Action<Form> Reply(DialogResult result) { return f => f.DialogResult = result; }

        /// <summary>Runs the action while a timer on this thread answers each modal window it opens, in order; others are cancelled.</summary>
        protected static void Answering(Action action, params Action<Form>[] answers)
        {
            // Windows already open count as seen with MaxValue, so they are never answered, and
            // the timeout never applies because the elapsed time is negative.
            Dictionary<Form, DateTime> seen = Application.OpenForms.Cast<Form>().ToDictionary(f => f, f => DateTime.MaxValue);
            int next = 0;
            // A Windows Forms timer ticks on this thread's message loop, which a modal window
            // keeps pumping while the action blocks in it.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // Copied first because answering a window can close it and change OpenForms
                    // during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        if (!seen.ContainsKey(f))
                        {
                            seen[f] = DateTime.UtcNow;
                            timer.Stop();   // an answer that opens windows of its own answers them itself
                            (next < answers.Length ? answers[next++] : Reply(DialogResult.Cancel))(f);
                            timer.Start();
                        }
                        else if (DateTime.UtcNow - seen[f] > TimeSpan.FromSeconds(10))
                            f.DialogResult = DialogResult.Cancel;   // an answer that left its window open must not hang the test
                };
                timer.Start();
                action();
            }
            // Fails when fewer modal windows opened than answers were given.
            Assert.Equal(answers.Length, next);
        }

        /// <summary>
        /// These bind to the C library, so capturing native output needs a Unix-like system.
        /// </summary>
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int open(string path, int flags, int mode);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>What native code writes to the standard error while the action runs (the native stand-in logs sounds there).</summary>
        protected static string NativeStandardError(Action action)
        {
            string file = Path.GetTempFileName();
            // GetTempFileName already creates the file, so open needs no create flag. dup keeps
            // the original standard error to put back.
            int saved = dup(2), fd = open(file, 1 | 512, 0);   // O_WRONLY | O_TRUNC
            dup2(fd, 2);
            // Descriptor 2 now refers to the file, so the extra descriptor is no longer needed.
            close(fd);
            try { action(); }
            finally { dup2(saved, 2); close(saved); }
            string text = File.ReadAllText(file);
            File.Delete(file);
            return text;
        }
    }

    /// <summary>The stand-in server hosted in the test on a free loopback port.</summary>
    public class ServerFixture : IDisposable
    {
        /// <summary>
        /// One server per test class through IClassFixture, so the tests in a class use different
        /// visitor addresses.
        /// </summary>
        public readonly ServerHost Host = ServerHost.Start(ServerHost.FreePort());

        public string Url { get { return Host.BaseAddress; } }

        public void Dispose()
        {
            Host.Stop();
        }
    }
}
