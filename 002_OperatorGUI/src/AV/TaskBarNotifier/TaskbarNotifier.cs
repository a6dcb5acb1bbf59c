/*
 * Shows a borderless, topmost window that does not take focus, at the bottom-right of the primary
 * screen's working area and raised by Offset so several can stack. Show sets the text, places and
 * shows the window, and starts one timer for the summed durations. When the timer ticks, or the
 * close area is clicked, Finish stops the timer, hides the window and raises Finished. Mouse
 * tracking repaints title and content in hover colours, and a mouse-up raises the matching click
 * event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenvaLio.SightMax.OperatorGUIv3.AV.TaskBarNotifier
{
    /// <summary>A small borderless always-on-top toast above the tray corner that shows a title and a message for a while and raises click events.</summary>
    public class TaskbarNotifier : Form
    {
        public Color NormalTitleColor = SystemColors.ControlText, HoverTitleColor = SystemColors.HotTrack;
        public Color NormalContentColor = SystemColors.ControlText, HoverContentColor = SystemColors.HotTrack;
        public bool CenterContentText;
        public Rectangle TitleRectangle, ContentRectangle;
        /// <summary>
        /// Offset lifts the window that many pixels above the bottom of the working area. Index is
        /// not read in this class.
        /// </summary>
        public int Index, Offset;

        public event EventHandler CloseClick, TitleClick, ContentClick, Finished;

        private string m_sTitle = "", m_sContent = "";
        private Bitmap m_Background, m_CloseBitmap;
        private Point m_CloseLocation;
        private bool m_bOverTitle, m_bOverContent;
        private Timer m_Timer;

        /// <summary>
        /// Any handler may be null, which leaves that event unhandled. Without a title or content
        /// handler, hovering that area keeps the default cursor.
        /// </summary>
        public TaskbarNotifier(EventHandler closeClick, EventHandler titleClick, EventHandler contentClick, EventHandler finished, Icon icon)
        {
            CloseClick += closeClick;
            TitleClick += titleClick;
            ContentClick += contentClick;
            Finished += finished;
            if (icon != null)
                Icon = icon;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            DoubleBuffered = true;
            // Default layout for when no background bitmap is set; SetBackgroundBitmap resizes the
            // window to the bitmap.
            Size = new Size(250, 110);
            TitleRectangle = new Rectangle(8, 8, 214, 20);
            ContentRectangle = new Rectangle(8, 32, 234, 70);
            m_Timer = new Timer();
            m_Timer.Tick += new EventHandler(OnTimer);
        }

        /// <summary>
        /// Makes Show display the window without taking focus from the window the operator is
        /// using.
        /// </summary>
        protected override bool ShowWithoutActivation { get { return true; } }

        public void SetBackgroundBitmap(Image image, Color transparencyColor)
        {
            // Works on a copy so MakeTransparent leaves the caller's image unchanged; Dispose
            // releases the copy.
            m_Background = new Bitmap(image);
            m_Background.MakeTransparent(transparencyColor);
            Size = m_Background.Size;
        }

        public void SetCloseBitmap(Image image, Color transparencyColor, Point position)
        {
            m_CloseBitmap = new Bitmap(image);
            m_CloseBitmap.MakeTransparent(transparencyColor);
            // Client coordinates of the close bitmap's top-left corner, which also place the close
            // hit area.
            m_CloseLocation = position;
        }

        // shows the notification above the tray corner (stacked by Offset) for timeToShow + timeToStay + timeToHide milliseconds
        public void Show(string sTitle, string sContent, int nTimeToShow, int nTimeToStay, int nTimeToHide)
        {
            m_sTitle = sTitle ?? "";
            m_sContent = sContent ?? "";
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // For example, a 250 by 110 window with Offset 0 on a 1920 by 1040 working area at the
            // origin is placed at (1669, 929).
            Location = new Point(area.Right - Width - 1, area.Bottom - Height - 1 - Offset);
            Show();
            Invalidate();
            // The three phases are only summed, with no animation; for example, 500, 3000 and 500
            // give one tick after 4000 ms. A total of 0 or less starts no timer, so the window
            // stays until closed.
            int nTotal = nTimeToShow + nTimeToStay + nTimeToHide;
            if (nTotal > 0)
            {
                m_Timer.Interval = nTotal;
                m_Timer.Start();
            }
        }

        private void Finish()
        {
            // Stopped first so the timer cannot call Finish again for the same showing.
            m_Timer.Stop();
            Hide();
            if (Finished != null)
                Finished(this, EventArgs.Empty);
        }

        private void OnTimer(object sender, EventArgs e)
        {
            Finish();
        }

        private Rectangle CloseRectangle
        {
            // Without a close bitmap, the hit area is a 14 by 14 square inset 18 pixels from the
            // right edge; for example, width 250 puts it at x 232 to 246.
            get { return m_CloseBitmap == null ? new Rectangle(Width - 18, 4, 14, 14) : new Rectangle(m_CloseLocation, m_CloseBitmap.Size); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (m_Background != null)
                g.DrawImage(m_Background, 0, 0, m_Background.Width, m_Background.Height);
            else
                g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            if (m_CloseBitmap != null)
                g.DrawImage(m_CloseBitmap, m_CloseLocation);
            else
                g.DrawString("x", Font, SystemBrushes.ControlText, CloseRectangle.Location);

            using (Font titleFont = new Font(Font, FontStyle.Bold))
            using (Brush titleBrush = new SolidBrush(m_bOverTitle ? HoverTitleColor : NormalTitleColor))
            using (Brush contentBrush = new SolidBrush(m_bOverContent ? HoverContentColor : NormalContentColor))
            using (StringFormat format = new StringFormat())
            {
                format.Trimming = StringTrimming.EllipsisWord;
                g.DrawString(m_sTitle, titleFont, titleBrush, TitleRectangle, format);
                if (CenterContentText)
                    format.Alignment = format.LineAlignment = StringAlignment.Center;
                g.DrawString(m_sContent, Font, contentBrush, ContentRectangle, format);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool bOverTitle = TitleRectangle.Contains(e.Location), bOverContent = ContentRectangle.Contains(e.Location);
            // The hand cursor always shows over the close area, but over title or content only
            // when a handler is attached.
            Cursor = (bOverTitle && TitleClick != null) || (bOverContent && ContentClick != null) || CloseRectangle.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
            if (bOverTitle != m_bOverTitle || bOverContent != m_bOverContent)
            {
                m_bOverTitle = bOverTitle;
                m_bOverContent = bOverContent;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_bOverTitle = m_bOverContent = false;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The close area is tested first, so where it overlaps the title or content rectangle,
            // a click closes instead of raising the other event.
            if (CloseRectangle.Contains(e.Location))
            {
                if (CloseClick != null)
                    CloseClick(this, EventArgs.Empty);
                // Finish raises Finished, so a close click raises CloseClick and then Finished.
                Finish();
            }
            else if (TitleRectangle.Contains(e.Location) && TitleClick != null)
                TitleClick(this, EventArgs.Empty);
            else if (ContentRectangle.Contains(e.Location) && ContentClick != null)
                ContentClick(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Timer.Dispose();
                if (m_Background != null)
                    m_Background.Dispose();
                if (m_CloseBitmap != null)
                    m_CloseBitmap.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
