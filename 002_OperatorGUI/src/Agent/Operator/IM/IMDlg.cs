/*
 * An instant-message window between the local operator and one other operator. Incoming segments,
 * system notices and the operator's own segments are formatted and added to a hosted chat control,
 * and past segments go to its history view. When the other side starts the session, the window
 * opens minimized and keeps formatted text in m_sInitialSegments until the first resize out of the
 * minimized state shows it. Closing the window removes the session from the account's IM table
 * and, if any segment was kept and the peer is online, sends a notice that this operator left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.Skins;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.Agent.Operator.IM;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM {
	public class IMDlg : XtraForm {
		private IContainer components = null;
		/// <summary>
		/// Null means text goes straight to the chat control. Any non-null value, even empty, means
		/// text is held here until the window is first restored.
		/// </summary>
		private string m_sInitialSegments = null;
		private GuiChatControl m_ChatCtrl = null;
		private GuiData m_GuiData = null;
		/// <summary>
		/// Segments kept for this session. Closing sends a leave notice only when this count is
		/// above zero.
		/// </summary>
		private IMSegmentSharedDataCollection m_Segments = null;
		private GuiOperatorAgent m_OpTo = null;

		/// <summary>
		/// Called to flash the title bar when a segment arrives while the window lacks focus.
		/// </summary>
		[DllImport("User32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		private static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

        #region Component Designer generated code
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            // 
            // IMDlg
            // 
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 471);
            this.Name = "IMDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Instant Messages";
            this.Resize += new System.EventHandler(this.IMDlg_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IMDlg_FormClosing);
            this.ResumeLayout(false);

		}
		#endregion

		public IMDlg() {
            DevExpress.Skins.SkinManager.EnableFormSkins();
			InitializeComponent();
        }

		internal IMDlg(GuiData guiData, GuiOptions options, GuiOperatorAgent opTo, bool initiatedByMe, bool showHistoryTab, Icon icon) {
            DevExpress.Skins.SkinManager.EnableFormSkins();
			m_GuiData = guiData;
			m_ChatCtrl = null;
			m_Segments = new IMSegmentSharedDataCollection();
			m_OpTo = opTo;

			InitializeComponent();

			Icon = new Icon(icon, icon.Size);

			Text = String.Format("{0} IM Session - Started at {1}", m_OpTo.SharedData.Name, System.DateTime.Now.ToShortTimeString());
			m_ChatCtrl = new GuiChatControl(m_GuiData, options, this, showHistoryTab, Icon);
			m_ChatCtrl.Dock = DockStyle.Fill;
			Controls.Add(m_ChatCtrl);

			// An empty string rather than null turns on buffering for sessions the peer started,
			// so the minimized window collects text unseen.
			if (initiatedByMe) {
				m_sInitialSegments = null;
			} else {
				m_sInitialSegments = "";
				WindowState = FormWindowState.Minimized;
			}
		}

		internal void SegmentFromOperator(IMSegmentSharedData segment) {
			GuiOperatorAgent fromOperator = m_GuiData.AccountData.Operators[segment.FromOperatorID];

			// Typing notices only drive the typing indicator below. They are neither kept nor
			// shown.
			if (IMSegmentAction.AnOperatorTyped != segment.ActionType &&
				IMSegmentAction.AnOperatorStoppedTyping != segment.ActionType) {
				string sSegment = null;
				
				m_Segments.Add(segment);

				// A last-left notice clears the kept segments, so a later close sends no leave
				// notice. For example, two messages and then the notice take the count to 1, 2, 3
				// and then 0.
				if (IMSegmentAction.LastOperatorLeft == segment.ActionType) {
					sSegment = FormatChatSegment.System(segment.Text);
					m_Segments.Clear();
				} else {
					sSegment = FormatChatSegment.Segment(fromOperator.SharedData.Name, segment.Text, FenvaLio.SightMax.Utility.SegmentFormat.Visitor, segment.ServerTimestamp, "");
				}

				if (null == m_sInitialSegments) {
					m_ChatCtrl.AddStringToIMWnd(sSegment);
				} else {
					m_sInitialSegments += sSegment;
				}
			}

			// Every action other than AnOperatorTyped, including normal messages, turns the
			// indicator off.
			m_ChatCtrl.AnOperatorIsTyping((IMSegmentAction.AnOperatorTyped == segment.ActionType));

			// Passing true flashes the window once per incoming segment while the form is
			// unfocused.
			if (!Focused)
				FlashWindow(Handle, true);
		}

		internal void MessageFromSystem(string sMsg) {
			if (null != m_sInitialSegments)
				m_sInitialSegments += FormatChatSegment.System(sMsg);
			else
				m_ChatCtrl.AddStringToIMWnd(FormatChatSegment.System(sMsg));
			m_ChatCtrl.AnOperatorIsTyping(false);
		}

		internal void SegmentFromMe(IMSegmentSharedData segment) {
			// Own segments skip the startup buffer and use Operator styling.
			string sSegment = FormatChatSegment.Segment(m_GuiData.AccountData.Me.SharedData.Name, segment.Text, FenvaLio.SightMax.Utility.SegmentFormat.Operator, segment.ServerTimestamp, "");
			m_ChatCtrl.AddStringToIMWnd(sSegment);
			m_Segments.Add(segment);
		}

		internal void AddHistoricalSegments(IMSegmentSharedDataCollection segments) {
			bool first = true;
			int iMyOperatorID = m_GuiData.AccountData.Me.SharedData.DataBaseID;

			foreach (IMSegmentSharedData segment in segments) {
				string sSegment = null;

				if (IMSegmentAction.NormalMessage == segment.ActionType) {
					GuiOperatorAgent fromOperator = m_GuiData.AccountData.Operators[segment.FromOperatorID];
					string fromOperatorName = (null == fromOperator) ? "Unknown Operator" : fromOperator.SharedData.Name;

					// Messages this operator sent or received use Operator styling. Messages
					// between two other operators use Visitor styling.
					if (segment.FromOperatorID == iMyOperatorID || segment.ToOperatorID == iMyOperatorID) {
						sSegment = FormatChatSegment.Segment(fromOperatorName, segment.Text, FenvaLio.SightMax.Utility.SegmentFormat.Operator, segment.ServerTimestamp, "");
					} else {
						sSegment = FormatChatSegment.Segment(fromOperatorName, segment.Text, FenvaLio.SightMax.Utility.SegmentFormat.Visitor, segment.ServerTimestamp, "");
					}
				} else if (IMSegmentAction.Connect == segment.ActionType) {
					GuiOperatorAgent fromOperator = m_GuiData.AccountData.Operators[segment.FromOperatorID];
					string fromOperatorName = (null == fromOperator) ? "Unknown Operator" : fromOperator.SharedData.Name;

					sSegment = FormatChatSegment.System(String.Format("{0} Started an IM session at {1} (GMT)", fromOperatorName, segment.ServerTimestamp.ToString()));
					if (segment.FromOperatorID == iMyOperatorID) {
						sSegment += FormatChatSegment.Segment(fromOperatorName, segment.Text, FenvaLio.SightMax.Utility.SegmentFormat.Operator, segment.ServerTimestamp, "");
					} else {
						sSegment += FormatChatSegment.Segment(fromOperatorName, segment.Text, FenvaLio.SightMax.Utility.SegmentFormat.Visitor, segment.ServerTimestamp, "");
					}

					// Each Connect after the first in the batch starts with a horizontal rule, so
					// three sessions give two separators.
					if (first) {
						first = false;
					} else {
						sSegment = "<HR>" + sSegment;
					}
				} else {
					// Any other action type is shown as plain system text.
					sSegment = FormatChatSegment.System(segment.Text);
				}

				m_ChatCtrl.AddStringToIMHistory(sSegment, false);
			}
		}

		internal GuiOperatorAgent OperatorTo { get { return m_OpTo; } }
		internal int SegmentCount { get { return m_Segments.Count; } }

		/// <summary>
		/// Skips a disposed form, then moves focus to the chat input after showing.
		/// </summary>
		internal void Show() {
			if (!this.IsDisposed) {
				base.Show();
				m_ChatCtrl.SetChatFocus();
			}
		}

		private void IMDlg_FormClosing(object sender, FormClosingEventArgs e) {
			// Errors while closing are only traced, so the window still closes.
			try {
				m_GuiData.AccountData.IMs.Remove(m_OpTo.SharedData.DataBaseID);

				if (0 < m_Segments.Count && m_OpTo.Online) {
					m_GuiData.SendIMSegment(this, IMSegmentAction.LastOperatorLeft, m_GuiData.AccountData.Me.SharedData.Name + " left the IM session.");
				}
			} catch(Exception ex) {
				Trace.WriteLine(ex.ToString());
			}
		}

		private void IMDlg_Resize(object sender, EventArgs e) {
			// Runs once, on the first restore of a buffered window. Setting the buffer to null
			// afterwards sends all later text straight to the control.
			if (FormWindowState.Minimized != WindowState && null != m_sInitialSegments) {
				m_ChatCtrl.AddStringToIMWnd(m_sInitialSegments);
				m_ChatCtrl.SetChatFocus();
				m_sInitialSegments = null;
			}
		}

	}
}
