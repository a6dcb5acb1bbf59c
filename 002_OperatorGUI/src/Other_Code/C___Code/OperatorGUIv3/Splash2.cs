using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    /// <summary>Splash window shown while the main window starts; it closes itself a few seconds after it appears.</summary>
    public class Splash2 : Form
    {
        private Timer m_CloseTimer;

        public Splash2()
        {
            InitializeComponent();
        }

        private void OnCloseTimer(object sender, EventArgs e)
        {
            m_CloseTimer.Stop();
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Label lblTitle = new Label { Text = "SightMax Operator Console", Font = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold), ForeColor = Color.White, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Label lblLoading = new Label { Text = "Loading...", ForeColor = Color.White, Dock = DockStyle.Bottom, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(lblTitle);
            Controls.Add(lblLoading);
            BackColor = Color.SteelBlue;
            ClientSize = new Size(420, 180);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            m_CloseTimer = new Timer { Interval = 3000 };
            m_CloseTimer.Tick += new EventHandler(OnCloseTimer);
            Shown += delegate { m_CloseTimer.Start(); };
            lblTitle.Click += new EventHandler(OnCloseTimer);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_CloseTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
