/*
 * Shows a borderless, centred steel-blue window with a bold title filling the middle and a
 * 30-pixel loading line docked at the bottom. It stays out of the taskbar and does nothing beyond
 * this layout.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    /// <summary>Splash window shown while the main window starts (MainForm.Initialize fades it in and closes it).</summary>
    public class Splash2 : Form
    {
        public Splash2()
        {
            Controls.Add(new Label { Text = "SightMax Operator Console", Font = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold), ForeColor = Color.White, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(new Label { Text = "Loading...", ForeColor = Color.White, Dock = DockStyle.Bottom, Height = 30, TextAlign = ContentAlignment.MiddleCenter });
            BackColor = Color.SteelBlue;
            ClientSize = new Size(420, 180);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
