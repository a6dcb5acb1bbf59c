/*
 * Edits a GuiOptions object: InitializeComponent builds a row of three notification check boxes
 * for each entry of its Notifications list, plus the general settings, all seeded from the
 * options. OnOK writes the controls back into that same object before the dialog closes with OK;
 * Cancel writes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.OperatorGUIv3.Options
{
    /// <summary>Edits the operator's GuiOptions (notifications, spell check, away timeout, window, default language).</summary>
    internal class GuiOptionsDlg : Form
    {
        internal Button m_ResetLayoutButton;
        private GuiOptions m_Options;
        /// <summary>
        /// Indexed by the notification group's numeric value and by subgroup (0 Sound, 1 NotifyWnd,
        /// 2 Flash).
        /// </summary>
        private CheckBox[,] m_cbNotify = new CheckBox[13, 3];
        private CheckBox m_cbSpellChat, m_cbSpellIM, m_cbMinimize, m_cbRingback, m_cbLinger, m_cbSplash, m_cbAway;
        private NumericUpDown m_nudAway;
        private TextBox m_txtCss;
        private ComboBox m_cbLanguage;

        internal GuiOptionsDlg(ref GuiOptions options, Icon icon)
        {
            m_Options = options;
            InitializeComponent();
            if (icon != null)
                Icon = icon;
        }

        /// <summary>
        /// OnOK does not store the language; the caller sets and reads it here.
        /// </summary>
        internal SegmentTranslatedType DefaultLanguage
        {
            get { return (SegmentTranslatedType)m_cbLanguage.SelectedItem; }
            set { m_cbLanguage.SelectedItem = value; }
        }

        private void OnOK(object sender, EventArgs e)
        {
            foreach (Notification n in m_Options.Notifications)
                for (int sub = 0; sub < 3; sub++)
                    m_Options[n.Group, (NotificationOptionsSubGroup)sub] = m_cbNotify[(int)n.Group, sub].Checked;
            m_Options.SpellCheckChat = m_cbSpellChat.Checked;
            m_Options.SpellCheckIM = m_cbSpellIM.Checked;
            m_Options.MinimizeOnClose = m_cbMinimize.Checked;
            m_Options.UseRingback = m_cbRingback.Checked;
            m_Options.OnlyLingerMyEndedChats = m_cbLinger.Checked;
            m_Options.ShowSplash = m_cbSplash.Checked;
            m_Options.UsingAwayTimeout = m_cbAway.Checked;
            // The spinner value is copied even when the away timeout is turned off.
            m_Options.AwayTimeout = TimeSpan.FromSeconds((double)m_nudAway.Value);
            m_Options.CssURL = m_txtCss.Text;
        }

        private CheckBox AddCheck(Control parent, string sText, bool bChecked, int x, int y)
        {
            CheckBox cb = new CheckBox { Text = sText, Checked = bChecked, Location = new Point(x, y), AutoSize = true };
            parent.Controls.Add(cb);
            return cb;
        }

        /// <summary>
        /// A stored away timeout outside 1 to 86400 seconds is clamped into the spinner's range, so
        /// 100000 shows as 86400; with the timeout off the spinner shows 300.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            ToolTip tip = new ToolTip();
            GroupBox grpNotify = new GroupBox { Text = "Notifications", Location = new Point(8, 8), Size = new Size(420, 330) };
            string[] subNames = { "Sound", "Window", "Flash" };
            for (int sub = 0; sub < 3; sub++)
                grpNotify.Controls.Add(new Label { Text = subNames[sub], Location = new Point(220 + sub * 65, 18), AutoSize = true });
            int y = 40;
            foreach (Notification n in m_Options.Notifications)
            {
                Label lbl = new Label { Text = n.DisplayName, Location = new Point(8, y + 2), AutoSize = true };
                tip.SetToolTip(lbl, n.ToolTipText);
                grpNotify.Controls.Add(lbl);
                for (int sub = 0; sub < 3; sub++)
                    m_cbNotify[(int)n.Group, sub] = AddCheck(grpNotify, "", m_Options[n.Group, (NotificationOptionsSubGroup)sub], 235 + sub * 65, y);
                y += 22;
            }

            GroupBox grpGeneral = new GroupBox { Text = "General", Location = new Point(436, 8), Size = new Size(300, 330) };
            m_cbSpellChat = AddCheck(grpGeneral, m_Options.SpellCheckChatName, m_Options.SpellCheckChat, 10, 22);
            m_cbSpellIM = AddCheck(grpGeneral, m_Options.SpellCheckIMName, m_Options.SpellCheckIM, 10, 46);
            m_cbMinimize = AddCheck(grpGeneral, m_Options.MinimizeOnCloseName, m_Options.MinimizeOnClose, 10, 70);
            m_cbRingback = AddCheck(grpGeneral, m_Options.UseRingbackName, m_Options.UseRingback, 10, 94);
            m_cbLinger = AddCheck(grpGeneral, m_Options.OnlyLingerMyEndedChatsName, m_Options.OnlyLingerMyEndedChats, 10, 118);
            m_cbSplash = AddCheck(grpGeneral, "Show Splash Screen", m_Options.ShowSplash, 10, 142);
            m_cbAway = AddCheck(grpGeneral, m_Options.AwayTimeoutName + " (seconds)", m_Options.UsingAwayTimeout, 10, 166);
            m_nudAway = new NumericUpDown { Minimum = 1, Maximum = 86400, Location = new Point(30, 190), Width = 90 };
            m_nudAway.Value = m_Options.UsingAwayTimeout ? (decimal)Math.Max(1, Math.Min(86400, m_Options.AwayTimeout.TotalSeconds)) : 300;
            grpGeneral.Controls.Add(m_nudAway);
            grpGeneral.Controls.Add(new Label { Text = m_Options.CssURLName + ":", Location = new Point(10, 222), AutoSize = true });
            m_txtCss = new TextBox { Text = m_Options.CssURL, Location = new Point(10, 240), Width = 280 };
            grpGeneral.Controls.Add(m_txtCss);
            grpGeneral.Controls.Add(new Label { Text = "Default Language:", Location = new Point(10, 272), AutoSize = true });
            m_cbLanguage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 290), Width = 150 };
            foreach (object language in Enum.GetValues(typeof(SegmentTranslatedType)))
                m_cbLanguage.Items.Add(language);
            m_cbLanguage.SelectedIndex = 0;
            grpGeneral.Controls.Add(m_cbLanguage);

            m_ResetLayoutButton = new Button { Text = "Reset Layout", Location = new Point(8, 348), Width = 100 };
            Button btnOK = new Button { Text = "OK", Location = new Point(580, 348), DialogResult = DialogResult.OK };
            btnOK.Click += new EventHandler(OnOK);
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(661, 348), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { grpNotify, grpGeneral, m_ResetLayoutButton, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(744, 380);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            ResumeLayout(false);
        }
    }
}
