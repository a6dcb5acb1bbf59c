using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Grid;
using FenvaLio.SightMax.Login;
using FenvaLio.SightMax.OperatorGUIv3;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using Telerik.WinControls.UI;

namespace SightMax.GuiTests
{
    /// <summary>
    /// MainForm shown as the program shows it: its Load runs Login, whose LoginForm a timer fills and clicks
    /// (the welcome window after it is dismissed). The WinForms message loop is pumped while waiting.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal readonly MainForm Form;
        readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 100 };

        static MainWindow()
        {
            // the program's application base ends with a separator (MainForm cuts one off and appends file names);
            // the test host's does not
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", Any).GetValue(AppDomain.CurrentDomain, null);
            if (!setup.ApplicationBase.EndsWith("/")) setup.ApplicationBase += "/";
            // Mono: the first use of System.Web's HttpUtility (the GUI's referrer details) puts ASP.NET's configuration
            // system in place of the domain's, which in a test domain no longer finds the client endpoints of later
            // logins: let that happen now and put the domain's back
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object own = system.GetValue(null);
            HttpUtility.UrlEncode("a b");
            system.SetValue(null, own);
        }

        internal MainWindow(string url, string login, string password = null)
        {
            // Controls created from here on install no WindowsFormsSynchronizationContext on this
            // thread, so nothing posted from the tests waits for a message loop that only runs
            // inside Until or a dialog.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            dialogs.Tick += delegate
            {
                // Copied first, because clicking OK or setting DialogResult closes a form and
                // changes Application.OpenForms while it is being walked; hidden forms are skipped
                // so they are not filled again.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                    if (f is LoginForm)
                    {
                        if (Form == null || Data.AmLoggedIn) continue;   // another window's login
                        f.Controls["m_txtAccount"].Text = "Demo";
                        f.Controls["m_txtOperator"].Text = login;
                        // With no password given, the login name is used as the password too.
                        f.Controls["m_txtPassword"].Text = password ?? login;
                        f.Controls["m_txtUrl"].Text = url;
                        ((Button)f.Controls["m_btnOK"]).PerformClick();
                    }
                    else if (f is ChangeNotificationWnd)
                        f.DialogResult = DialogResult.Cancel;
            };
            // Started before the form exists: the login dialog opens from the form's Load during
            // Show, and its own message loop dispatches these ticks while it waits.
            dialogs.Start();
            Form = new MainForm();
            FormSettings settings = Get<FormSettings>("mySettings");
            settings.UpdateFrequency = 1;   // sync every second
            settings.AwayTimeout = "NO";    // nobody touches the keyboard under Xvfb: no away timeout unless a test sets one
            Form.Show();
        }

        /// <summary>A private field or property of the form, by name.</summary>
        internal T Get<T>(string name)
        {
            FieldInfo f = typeof(MainForm).GetField(name, Any);
            // A field wins over a property of the same name; a name that matches neither ends in a
            // NullReferenceException.
            return (T)(f != null ? f.GetValue(Form) : typeof(MainForm).GetProperty(name, Any).GetValue(Form, null));
        }

        internal object Call(string method, params object[] args)
        {
            // Methods are told apart only by name and parameter count; none or several matches
            // throw InvalidOperationException.
            try { return typeof(MainForm).GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(Form, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Clicks a ribbon or menu item of the form (through its ItemClick wiring; nothing happens when disabled).</summary>
        internal void Click(string item) { Click(Get<object>(item)); }

        internal static void Click(object item)
        {
            (item.GetType().GetMethod("PerformClick", Any) ?? item.GetType().GetMethod("OnClick", Any)).Invoke(item, null);   // a bar item, a menu item
        }

        /// <summary>A key pressed in the window, as WinForms hands it to the form's command keys (menu shortcuts).</summary>
        internal void Press(Keys keys)
        {
            // wParam carries only the key code and keyData the whole combination: Ctrl+S gives
            // wParam 0x53 and keyData Control|S.
            object[] args = { Message.Create(Form.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero), keys };   // WM_KEYDOWN
            typeof(Form).GetMethod("ProcessCmdKey", Any).Invoke(Form, args);
        }

        /// <summary>Pumps the message loop (sync spool timer, GUI timer) until the condition holds, or fails after 20 s.</summary>
        internal void Until(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                // The condition is checked before any waiting, so one that already holds returns
                // without pumping.
                if (DateTime.UtcNow > end) throw new TimeoutException("the main window did not get there");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Clicks the tab of a tabbed dock panel.</summary>
        internal void ShowTab(string panel)
        {
            DockPanel p = Get<DockPanel>(panel);
            p.ParentPanel.ActiveChild = p;
        }

        /// <summary>Clicks the visitor grid's row for this IP address.</summary>
        internal void Select(string ip)
        {
            GridView grid = Get<GridView>("m_VisitorGridView");
            // GetRowHandle maps a data-source index to the grid's handle, so the grid's own
            // sorting does not change which row is focused.
            grid.FocusedRowHandle = grid.GetRowHandle(Sessions.Rows.IndexOf(Row(ip)));
            // Focusing the row alone does not run the form's handler, so it is called directly.
            Call("m_VisitorGridView_MouseUp", grid, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>Right-clicks the visitor grid's row for this IP address: the grid's context menu is built for it.</summary>
        internal void RightClickRow(string ip)
        {
            Select(ip);
            GridView grid = Get<GridView>("m_VisitorGridView");
            DataGridView rows = (DataGridView)typeof(DevExpress.XtraGrid.Views.Base.ColumnView).GetProperty("Dgv", Any).GetValue(grid, null);
            Rectangle r = rows.GetRowDisplayRectangle(grid.FocusedRowHandle, false);
            // The point is 2 px inside the row's rectangle, in that grid control's own
            // coordinates.
            typeof(Control).GetMethod("OnMouseUp", Any).Invoke(rows, new object[] { new MouseEventArgs(MouseButtons.Right, 1, r.X + 2, r.Y + 2, 0) });
        }

        internal DataTable Sessions { get { return Get<DataTable>("m_SessionsDT"); } }

        /// <summary>The visitor grid's row for the visitor with this IP address (null if none).</summary>
        internal DataRow Row(string ip)
        {
            return Sessions.Rows.Cast<DataRow>().FirstOrDefault(r => ((string)r[1]).Contains(ip));
        }

        /// <summary>The chat of this name among the visitors' sessions the window knows (null if none).</summary>
        internal GuiChat Chat(string name)
        {
            return Data.AccountData.Visitors.Values.Cast<GuiVisitorAgent>().SelectMany(v => v.Sessions.Values.Cast<GuiVisitorAgentSession>())
                .Select(s => s.Chat).FirstOrDefault(c => c != null && c.SharedData.Name == name);
        }

        internal GuiData Data { get { return Get<GuiData>("m_GuiData"); } }

        internal GuiOperatorAgent Me { get { return Data.AccountData.Me; } }

        /// <summary>The first node of the tree view that matches, at any depth (null if none).</summary>
        internal RadTreeNode Node(string treeView, Func<RadTreeNode, bool> which) { return Nodes(Get<RadTreeView>(treeView).Nodes).FirstOrDefault(which); }

        /// <summary>
        /// Depth first, each parent before its children.
        /// </summary>
        static IEnumerable<RadTreeNode> Nodes(IEnumerable nodes) { return nodes.Cast<RadTreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes))); }

        /// <summary>Right-clicks the tree view's first node that matches, through the form's MouseUp handler of that tree.</summary>
        internal void RightClick(string treeView, string handler, Func<RadTreeNode, bool> which)
        {
            RadTreeNode node = Node(treeView, which);
            Call(handler, Get<RadTreeView>(treeView), new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
        }

        /// <summary>The control that a click in the middle of this one reaches: what the window shows on top there.</summary>
        internal Control Hit(Control target)
        {
            Point p = target.PointToScreen(new Point(target.Width / 2, target.Height / 2));
            Control c = Form;
            // Each level takes client coordinates of its own, so the screen point is converted
            // again at every step, down to the deepest visible child.
            for (Control k; null != (k = c.GetChildAtPoint(c.PointToClient(p), GetChildAtPointSkip.Invisible)); ) c = k;
            return c;
        }

        /// <summary>A tree view's nodes as text: "node[child,child],node".</summary>
        internal string Tree(string treeView) { return Tree(Get<RadTreeView>(treeView).Nodes); }

        static string Tree(IEnumerable nodes)
        {
            // A with children B and C, then D, gives "A[B,C],D".
            return string.Join(",", nodes.Cast<RadTreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "[" + Tree(n.Nodes) + "]" : "")));
        }

        public void Dispose()
        {
            dialogs.Dispose();
            // A test may already have closed the form.
            if (!Form.IsDisposed) Form.Dispose();
        }
    }
}
