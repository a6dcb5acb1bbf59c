/*
 * Hosts one operator conversation in a tabbed user control: either a live visitor chat (or a
 * pending chat request) or, when built with an IM dialog, an operator-to-operator instant-message
 * exchange. Outgoing text from the message box goes through SendOutChatText. In chat mode that
 * method raises the SendingText event for the owner to deliver, and in IM mode it hands the text
 * to the data layer. Incoming content is appended as HTML to two WebBrowser panes through
 * WriteStringToWin. A timer compares the time since the last keystroke with a five-second window
 * and pushes this operator's typing status asynchronously, while chat typing events toggle the
 * typing labels. SetChatControl swaps the displayed chat, saves the previous chat's unsent text
 * and moves the typing-event subscription to the new chat.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.ServiceModel;

using C1.Win.C1Spell;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;

using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Agent;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3;
using FenvaLio.SightMax.OperatorGUIv3.Beta;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.OperatorGUIv3.Options;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{	/// <summary>
	/// XtraUserControl for the SightMax operator user interface
	/// </summary>
	public class GuiChatControl : DevExpress.XtraEditors.XtraUserControl
	{ 
		#region IMAGES
			private ImageList	m_img16x16	= new ImageList();
			/// <summary>
			/// These indexes must match the order in which InitImages adds the images: text, IM
			/// conversation, IM history, chat survey.
			/// </summary>
			const int			IMG_TEXT	= 0;

			const int			IMG_IM_CONVERSATION	= 1;
			const int			IMG_IM_HISTORY		= 2;

			const int			IMG_CHAT_SURVEY		= 3;
		#endregion

		/// <summary>
		/// Loads the four 16x16 tab icons from resources embedded in this assembly; the Add order
		/// defines the index constants above.
		/// </summary>
		private void	InitImages()
		{
			m_img16x16.ColorDepth		= ColorDepth.Depth32Bit;
			m_img16x16.ImageSize		= new Size(16, 16);
			m_img16x16.TransparentColor	= Color.Transparent;

			Assembly	assembly	= this.GetType().Assembly;

			m_img16x16.Images.Add(EmbeddedResource.GetImage("text.png", assembly));

			m_img16x16.Images.Add(EmbeddedResource.GetImage("im_conversation.png", assembly));
			m_img16x16.Images.Add(EmbeddedResource.GetImage("im_history.png", assembly));

			m_img16x16.Images.Add(EmbeddedResource.GetImage("chat_survey.png", assembly));
		}

		/// <summary>
		/// Runs on Load, after a constructor. initialized is 1 only after the IM constructor, so IM
		/// controls get the conversation and history icons and chat controls get the text and
		/// survey icons.
		/// </summary>
		private void	InitTabPages()
		{
			m_TabPages.Images	= m_img16x16;

			m_tpChatText.ImageIndex	= (initialized == 1) ? IMG_IM_CONVERSATION : IMG_TEXT;
			m_tpSurveysOrIMHistory.ImageIndex	= (initialized == 1) ? IMG_IM_HISTORY : IMG_CHAT_SURVEY;
		}

		/// <summary>
		/// Navigating both browsers to a blank page gives each one an HtmlDocument;
		/// WriteStringToWin writes nothing while a browser's Document is null.
		/// </summary>
		private void	InitBrowsers()
		{
			SurveyOrIMHistory.Navigate("about:blank");
			ChatDisplay.Navigate("about:blank");
		}

		/// <summary>
		/// The operator counts as typing while the last keystroke is no more than this old (see
		/// TimerProc).
		/// </summary>
		private TimeSpan	m_tsKeystrokeTimeout	= TimeSpan.FromSeconds(5);
		/// <summary>
		/// Restarted by each non-Enter key press; pushed past the timeout after a send or a chat
		/// switch.
		/// </summary>
		private SmartTimeSpan    m_SinceLastKeystroke  = new SmartTimeSpan();
		private C1Spell m_SpellCheck = new C1Spell();
		public GuiChatControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// These setters only change the typing labels; they send no status anywhere.
		/// </summary>
		internal void SetOperatorTyping(bool isOperatorTyping)
		{
			AnOperatorIsTyping(isOperatorTyping);					
		}
		internal void SetVisitorTyping(bool isVisitorTyping)
		{	
			VisitorIsTyping(isVisitorTyping);					
		}

		/// <summary>
		/// Sends the message box text as a private segment, whether or not this operator is a
		/// coach.
		/// </summary>
		private void m_btnSendPrivate_Click(object sender, System.EventArgs e)
		{
			try
			{
				SendOutChatText(true);
			}
			catch(Exception ex)
			{
				TraceChatControl(ex.ToString());
			}
		}
		/// <summary>
		/// Gets if the text should be translated
		/// </summary>
		/// <returns></returns>
		internal bool Translate()
		{
			//if the chat owner is the current user, return true if checkbox is checked
			if(m_Chat.ChatOwner.SharedData.DataBaseID == m_GuiData.LoggedInOperator.SharedData.DataBaseID && m_translateCE.Checked)
				return true;
			// if the chat owner is current user, and the checkbox is not checked, return false
			else if(m_Chat.ChatOwner.SharedData.DataBaseID == m_GuiData.LoggedInOperator.SharedData.DataBaseID && !m_translateCE.Checked)
				return false;

			//else the current user is not the chat owner.  
			//we have to check for existing translations created by the chat owner.
			//if there's existing translations, then this chat is translated
			else
			{
				// Used only when the logged-in operator does not own the chat. The chat counts as
				// translated if any segment has non-empty TranslatedText. For example, segments
				// with '', 'Hola', '' give true, and no segments give false.
				bool isChatTranslated = false;
				foreach(ChatSegmentSharedData segmentData in m_Chat.Segments)
				{
					isChatTranslated = isChatTranslated || (segmentData.TranslatedText != "");
				}
				return isChatTranslated;
			}
		}

		private void TraceChatControl(string s)
		{
			Trace.WriteLine("GuiChatControl - " + s);
		}

		#region Events

		private void m_btnPushUrl_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A missing chat throws here; the catch below only traces it, so the click then
				// does nothing.
				if(m_Chat == null)
				{
					throw new ApplicationException("Attempted to push a url when the chat reference was null");
				}
				// The account's URL canned responses seed the push dialog's choices.
				CannedResponseSharedData[]	cannedArray	= m_GuiData.AccountData.CannedResponses.GetUrlCannedResponses;
				
				PushURLDlg	pushUrlDlg	= new PushURLDlg(cannedArray, m_Icon,false);
				DialogResult eResult		= pushUrlDlg.ShowDialog();

				// If we want to send this to the visitor
				if(	DialogResult.OK == eResult && pushUrlDlg.FullUrl.Length	> 0)
				{
					NameCannedResponseDlg	nameUrlDlg		= null;
					string					sSendUrl		= pushUrlDlg.FullUrl;
					
					// Trim the url if necessary: we need to remove all but the
					// 'http' in 'http://yada_blah_url'
					int nStartingIndex	= pushUrlDlg.CannedResponseStartingIndex;
					// When the dialog reports a starting index, the leading part of FullUrl is cut
					// off. For example, index 4 on a 20-character URL keeps the last 16
					// characters. The trimmed string feeds only the duplicate check; FullUrl is
					// what gets named and sent.
					if(nStartingIndex > 0)
					{
						sSendUrl	= sSendUrl.Substring(nStartingIndex, sSendUrl.Length - nStartingIndex);
					}

					// Maybe we want to save it?
					bool	bAlreadyExists	= m_GuiData.AccountData.CannedResponses.AlreadyHaveCannedResponse(sSendUrl, true);
					// The operator is offered a chance to name the URL only when it is not already
					// stored; a cancelled naming dialog leaves sNewName null.
					string	sNewName		= null;
					if(	!bAlreadyExists)
					{
						nameUrlDlg	= new NameCannedResponseDlg(pushUrlDlg.FullUrl, m_Icon);
						if(DialogResult.OK == nameUrlDlg.ShowDialog())
						{
							sNewName	= nameUrlDlg.ResponseName;
						}
					}

					// The push choice reaches the data layer as 1 or 0.
					int nPush = 0;
					if(pushUrlDlg.Push)
						nPush=1;

					// The returned segment is appended to the local chat's segment list and
					// rendered into the chat pane right away.
					ChatSegmentSharedData segment	= m_GuiData.SendUrlSegment(m_Chat, sNewName, pushUrlDlg.FullUrl, nPush);
					m_Chat.Segments.Add(segment);
					AddSegmentToChat(segment);
				}
			}
			catch(Exception ex)
			{
				TraceChatControl(ex.ToString());
			}
		}

		private void m_btnSpellCheck_Click(object sender, System.EventArgs e)
		{
			m_SpellCheck.CheckControl( txtChatMessage );	
		}

		private void m_btnSend_Click(object sender, System.EventArgs e)
		{
			try
			{
				// In chat mode a coaching operator's messages are always private; the lookup by
				// this operator's database ID expects the operator to be in
				// ParticipatingOperatorAgents. In IM mode nothing is sent as private.
				bool bPrivate = (m_IMDlg == null) ? m_Chat.SharedData.ParticipatingOperatorAgents[m_GuiData.AccountData.Me.SharedData.DataBaseID].IsCoach : false;
				SendOutChatText(bPrivate);
			}
			catch(Exception ex)
			{
				TraceChatControl(ex.ToString());
			}
		}

		private void m_btnGetIMHistory_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Control.BeginInvoke queues GetIMHistory on this control's UI thread, so the
				// fetch runs after the click handler returns rather than on a worker thread. The
				// SQL minimum and maximum dates ask for the whole history with the IM partner.
				GetIMHistoryDelegate d = new GetIMHistoryDelegate(GetIMHistory);
				object[] objs = {m_IMDlg.OperatorTo.SharedData.DataBaseID, SqlConstants.MinSqlDateTime, SqlConstants.MaxSqlDateTime};			
				this.BeginInvoke(d, objs);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// True while the chat text tab, rather than the survey or history tab, is selected.
		/// </summary>
		internal bool  ChatTextTabSelected
		{
			get
			{
				return (m_TabPages.SelectedTabPage == m_tpChatText);
			}
		}

		private void GuiChatControl_Load(object sender, System.EventArgs e)
		{

			#region C1 Spell Check Settings
			// Spell checker settings are applied once on load; the main and custom dictionary
			// paths are set after the first check below.
			m_SpellCheck.AddBtnVisible = true;
			m_SpellCheck.BadWordDialog = C1.Win.C1Spell.BadWordDialogEnum.ControlInlineFix;
			m_SpellCheck.CommonWordCache = C1.Win.C1Spell.CommonWordCacheEnum.ascii;
			m_SpellCheck.CancelSpelling = false;
			m_SpellCheck.CheckWord = "";
			m_SpellCheck.CommonWordCache  = C1.Win.C1Spell.CommonWordCacheEnum.ascii;
			m_SpellCheck.CustomDictFiles = null;
			m_SpellCheck.DialogChangedWord = "";
			m_SpellCheck.DialogProp.Font = new Font("Microsoft Sans Serif", 8.25F);
			m_SpellCheck.DialogProp.Location = new System.Drawing.Point(0, 0);
			m_SpellCheck.DialogProp.Title = "Spelling Check";
			m_SpellCheck.DisplayDefaultOption = true;
			m_SpellCheck.ForceWordToCustomDict = false;
			m_SpellCheck.HasSuggestions = true;
			m_SpellCheck.HelpBtnVisible = false;
			m_SpellCheck.IgnoreAllWord = true;
			m_SpellCheck.IgnoreInMixedCase = false;
			m_SpellCheck.IgnoreInUpperCase  = false;
			m_SpellCheck.IgnoreWithNumbers = false;
			m_SpellCheck.IntegerTag = 0;
			m_SpellCheck.IsOptionSettingFixed = true;
			m_SpellCheck.MainDictFile = "";
			m_SpellCheck.MaxMenuSuggests = 5;
			m_SpellCheck.OptionBtnCaption = "";
			m_SpellCheck.OptionBtnVisible = true;
			m_SpellCheck.SelLength = (long) 0;
			m_SpellCheck.SelStart = (long)0;
			m_SpellCheck.StartPosition = 0;
			m_SpellCheck.Tag = "";
			m_SpellCheck.TypingErrorAction = C1.Win.C1Spell.TypingErrorActionEnum.IgnoreAllErrors;
			m_SpellCheck.UnderlineColor = System.Drawing.Color.Red;
			m_SpellCheck.UnderlineStyle = C1.Win.C1Spell.UnderlineStyleEnum.DoubleWaveUnderline;
			m_SpellCheck.UseFileNameInComb = false;
			m_SpellCheck.UseUIStrings = false;
			m_SpellCheck.WhichCustomDict = 1;

			// First CheckControl on the message box; any failure is ignored so the rest of Load
			// still runs.
			try
			{
				m_SpellCheck.CheckControl(txtChatMessage);
			}
			catch
			{}

			// Dictionaries are read from the application's base directory. An empty CustomDict.txt
			// is created if absent so the custom dictionary list always names an existing file.
			string DictHomePath = AppDomain.CurrentDomain.BaseDirectory;

			string mainDict = DictHomePath + @"SpellCheck.dct"; 
			
			m_SpellCheck.MainDictFile = mainDict;

			if(!File.Exists(DictHomePath + @"CustomDict.txt"))
			{
				File.Create(DictHomePath + @"CustomDict.txt").Close();
			}
			
			m_SpellCheck.CustomDictFiles = new string[]{DictHomePath + @"CustomDict.txt"};

			#endregion

			InitImages();
			InitTabPages();
			InitBrowsers();

			// Only IM controls take focus on load.
			if (m_IMDlg != null)
                txtChatMessage.Focus();
		}

		private void txtChatMessage_Enter(object sender, System.EventArgs e)
		{
			// Entering the message box starts as-you-type checking with all error actions.
			m_SpellCheck.CheckTyping( txtChatMessage, TypingErrorActionEnum.AllErrorActions );
		}

		private void txtChatMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Enter sends instead of adding a line break; marking the key handled keeps the
				// carriage return out of the multiline box. Any other character restarts the
				// keystroke timer, which TimerProc reads as typing.
				if('\r' == e.KeyChar)
				{
					e.Handled = true;
					bool bPrivate = (m_IMDlg == null) ? m_Chat.SharedData.ParticipatingOperatorAgents[m_GuiData.AccountData.Me.SharedData.DataBaseID].IsCoach : false;
					SendOutChatText(bPrivate);
				}
				else
					m_SinceLastKeystroke.ResetTimeSpan();
				
			}
			catch(Exception ex)
			{
				TraceChatControl(ex.ToString());
			}
		}

		private void GetIMHistory(int nOpWithID, DateTime dtMin, DateTime dtMax)
		{
			try
			{
				// Runs on the UI thread through BeginInvoke; the partner's segments for the date
				// range are passed to the IM dialog.
				IMSegmentSharedDataCollection collIMSharedSegs = m_GuiData.GetIMHistory(nOpWithID, dtMin, dtMax);
				m_IMDlg.AddHistoricalSegments(collIMSharedSegs);
			}

			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		// Keep the chat control up to date: this means sending out a 'typing' status
		// at 'appropriate' times
		private void TimerProc(Object sender, System.EventArgs e)
		{
			// Runs on each m_Timer tick. The designer sets no Interval, so the WinForms default of
			// 100 ms applies.
			try
			{
				// Does the operator's 'typing' status need to be updated?
				if(	null != m_Chat &&
					txtChatMessage.Enabled)
				{
					// If the last key was 3 s ago, 3 s <= 5 s gives typing; if it was 6 s ago, the
					// result is not typing. An update goes out only when this differs from the
					// status the chat already holds for this operator.
					bool bTyping = (m_SinceLastKeystroke.GetTimeSpan() > m_tsKeystrokeTimeout) ? false : true;
					if(bTyping != m_Chat.IsOperatorTyping(m_GuiData.AccountData.Me.SharedData.DataBaseID))
					{
						myDelegate dInvoker		= new myDelegate(m_GuiData.SetMyTypingStatus);
						// Only one status update is in flight at a time: a new one starts only
						// after the previous asynchronous call has completed. A change seen while
						// one is pending is picked up on a later tick if it still differs.
						if(	null == m_typingResult ||
							m_typingResult.IsCompleted)
						{
							// Delegate BeginInvoke runs SetMyTypingStatus on a thread-pool thread,
							// so the UI thread does not wait for it.
							m_typingResult		= dInvoker.BeginInvoke(m_Chat, bTyping, null, null);
						}
					}
				}
			}
			catch(Exception ex)
			{
				TraceChatControl(ex.ToString());
			}
			// Start is outside the try so the timer keeps running even when an update throws.
			m_Timer.Start();
			
		}

		private void CallingTyping(object state)
		{
			// Expects state to be an object array of chat, typing flag and GuiData, in that order.
			// A wrong type for chat or data becomes null through as, while the bool cast and the
			// indexing run outside the try and throw to the caller.
			object[] args = state as object[];
			GuiChat chat  = args[0] as GuiChat;
			bool typing      = (bool)args[1];
			GuiData data   = args[2] as GuiData;
			try	
			{
				data.SetMyTypingStatus(chat, typing);
			}
			catch(Exception ex)
			{
				TraceChatControl(ex.ToString());
			}
		}

		#endregion
	
		#region HelpFunctions
		private void EnableChatControls(bool bEnable, bool bIsCoach )
		{
			// Send, Spelling and Url follow bEnable, and Send Private is shown or hidden with it.
			m_btnSend.Enabled	= bEnable;
			m_btnSpellCheck.Enabled	= bEnable;
			m_btnPushUrl.Enabled	= bEnable;
			m_btnSendPrivate.Visible	= bEnable;

			// The typing labels are refreshed from the current chat, or cleared when there is no
			// chat.
			bool bOperatorIsTyping = false;
			bool bVisitorIsTyping  = false;
			if(m_Chat != null)
			{
				bOperatorIsTyping = m_Chat.AreOtherOperaotrsTyping(m_GuiData.AccountData.Me);
				bVisitorIsTyping  = m_Chat.SharedData.IsVisitorTyping;
			}
			AnOperatorIsTyping(bOperatorIsTyping);
			VisitorIsTyping(bVisitorIsTyping);
			
			// The Coach label shows only for an enabled coach.
			m_lblCoach.Visible = (bEnable) ? bIsCoach : false;

			if(bEnable)
			{
				// If we're enabling control, we want to see the chatting session
				txtChatMessage.Enabled		= true;

				// Maybe the 'Operator' will have cues
				txtChatMessage.BackColor	= bIsCoach ? SystemColors.WindowText : SystemColors.Window;
				// Coaches get the system window and text colours swapped, as a visual cue.
				txtChatMessage.ForeColor	= bIsCoach ? SystemColors.Window : SystemColors.WindowText;
				// Translation controls are enabled only in chat mode; an IM control keeps them
				// disabled.
				if(m_IMDlg == null)
				{
					m_translateCE.Enabled = true;
					m_languageControl.Enabled = true;
				}
				else
				{
					m_translateCE.Enabled = false;
					m_languageControl.Enabled = false;
				}
			}
			else
			{
				// If we're disabling control, don't confuse anyone: we don't want
				// to see any artifacts from the last chatting session
				txtChatMessage.Enabled		= false;
				txtChatMessage.BackColor	= SystemColors.Control;

				// Let's make sure that there's no chat history: this was gui's choice
				txtChatMessage.Text			= "";

				m_translateCE.Enabled = false;
				m_languageControl.Enabled = false;
			}
		}
		#endregion

		#region Properties
		public TextBox			ChatTxtBox
		{
			get { return txtChatMessage; }
		}
		/// <summary>
		/// -1 means nothing is shown. Otherwise it holds the chat ID or the chat request ID, which
		/// share this one property.
		/// </summary>
		private int _id = -1;
		public int ID
		{	get { return _id; } }

		internal void SetChatControl(GuiChatRequest request)
		{
			// A pending request is shown read-only: both panes are cleared, m_Chat is dropped, the
			// message box is emptied and the controls are disabled.
			ClearChat();

			m_Chat						= null;
			txtChatMessage.Text			= "";
			EnableChatControls(false, false);

			// Load up all the data: note that chat beats a pending chat request

			_id = request.SharedData.ChatRequestID;

			// Only operator-invited and operator-forced requests get a method label; other types
			// show none.
			string type; 
			if(FenvaLio.SightMax.Chat.ChatType.OperatorInvited == request.SharedData.Type)
				type = "Operator Invite";
			else if(FenvaLio.SightMax.Chat.ChatType.OperatorForced == request.SharedData.Type)
				type = "Operator Forced";
			else
				type = null;

			// false makes the header read 'Chat Request Name'; a request has no post-chat survey
			// or segment history yet.
			this.InitializeDataAndSurveys(false,
				request.SharedData.Name,
				type,
				request.SharedData.ServerCreatedTimestamp, 
				request.Session.Visitor.SharedData.HostName,
				request.Session.Visitor.SharedData.IPAddress,
				(request.SharedData.PreChatSurvey==null)?null:RenderSurvey.Html(request.SharedData.PreChatSurvey),
				null, //post chat information
				null  //chat segments
				);
		}

		internal void	SetChatControl(GuiChat chat)
		{
			// Saves the outgoing chat's unsent text and detaches its typing handler before
			// anything else changes.
			PrepareToSetChatControl();

			// A null chat resets the control to its empty, disabled state with _id -1.
			if(null == chat)
			{
				_id = -1;

				// Everything has to go: this function (where chat is null) is a default
				txtChatMessage.Text	= "";
				Helpers.ClearBrowserAndSetStyles(ChatDisplay, m_Options.CssURL);
				Helpers.ClearBrowserAndSetStyles(SurveyOrIMHistory, m_Options.CssURL);
				EnableChatControls(false, false);
				m_Chat	= null;
			}
			// If we're setting the same chat control, then we don't have to do anything
			else if(m_Chat != chat)
			{
				_id = (null == chat) ? -1 : chat.SharedData.ChatID;

				// Try different combinations: pending chats as opposed to current chats and
				// first chats as opposed to subsequent chats.

				m_Chat					= chat;

				if(null == chat)
				{
					// Everything has to go: this function (where chat is null) is a default
					txtChatMessage.Text	= "";
					Helpers.ClearBrowserAndSetStyles(ChatDisplay, m_Options.CssURL);
					Helpers.ClearBrowserAndSetStyles(SurveyOrIMHistory, m_Options.CssURL);
					EnableChatControls(false, false);
				}
				else
				{
					// Chat text has to be reset
					txtChatMessage.Text	= m_Chat.UnsentText;

					// Reset for a new or existing chat
					m_SinceLastKeystroke.ResetWithOffset((uint)(m_tsKeystrokeTimeout.TotalMilliseconds + 1));

					// The operator may type only in a chat that is not a resolved pending chat and
					// in which this operator participates; otherwise the chat is shown read-only.
					bool bParticipating		= 
						ChatState.ResolvedPendingChat != chat.SharedData.State &&
						chat.IsParticipating(m_GuiData.AccountData.Me);

					string type;
					if(FenvaLio.SightMax.Chat.ChatType.OperatorInvited == chat.SharedData.Type)
						type = "Operator Invite";
					else if(FenvaLio.SightMax.Chat.ChatType.OperatorForced == chat.SharedData.Type)
						type = "Operator Forced";
					else
						type = null;

					this.InitializeDataAndSurveys(true,
						chat.SharedData.Name,
						type,
						chat.SharedData.StartTime,
						chat.Session.Visitor.SharedData.HostName,
						chat.Session.Visitor.SharedData.IPAddress,
						(chat.SharedData.PreChatSurvey==null)?null:RenderSurvey.Html(chat.SharedData.PreChatSurvey),
						(chat.SharedData.PostChatSurvey==null)?null:RenderSurvey.Html(chat.SharedData.PostChatSurvey),
						chat.Segments);

					// Get rid of all of the internal states that could have persisted from
					// a previous chat session
					chat.ClearNewSpooledSegments();


					// Now figure out if this operator is able to chat
					EnableChatControls(bParticipating, m_Chat.IsCoach);
				}
			}
			// Always make sure to enable events for the new chat
			if (m_Chat != null)
				m_Chat.TypingStatusChanged += new GuiChat.TypingStatusChangedEventHandler(OnTypingStatusChanged);
		}

		internal GuiChat	Chat
		{
			get { return m_Chat; }
		}
		#endregion
		/// <summary>
		/// True once the operator has confirmed they understand the beta translation terms.
		/// </summary>
		private bool m_confirmedTranslationBeta = false;
		/// <summary>
		/// True once the operator has been informed of translation beta terms.
		/// </summary>
		internal bool ConfirmedBetaLang
		{
			get { return m_confirmedTranslationBeta; }
		}

		/// <summary>
		/// Chat-mode constructor: positions and sizes the control, copies the icon, prepares the
		/// chat pane and starts with input disabled. The IM history button panel is hidden and the
		/// second tab is titled Survey.
		/// </summary>
		internal GuiChatControl(GuiData guiData, GuiOptions options, int X, int Y, int H, int W, Icon icon, bool betaLangOk)
		{
			InitializeComponent();
										
			m_GuiData				= guiData;
			this.CreateControl();
			this.Location			= new System.Drawing.Point(X,Y);
			this.Size				= new System.Drawing.Size(W,H);
			this.Enabled			= true;
			this.Visible			= true;
			m_Icon					= new Icon(icon,icon.Size);
			InitChatControlDocument();
			EnableChatControls(false, false);
			//Disable the chat IM History
			panelIMHistory.Visible = false;

			m_tpSurveysOrIMHistory.Text = "Survey";

			// Options
			m_Options				= options;
			// Has the terms of 'beta' use for translation been accepted?
			m_confirmedTranslationBeta = betaLangOk;
		}

		/// <summary>
		/// Source of the logged-in operator and account data, and target of the URL, IM, history
		/// and typing calls.
		/// </summary>
		private GuiData		m_GuiData					= null;
		/// <summary>
		/// The chat on display; null while a request or nothing is shown.
		/// </summary>
		private GuiChat		m_Chat						= null;
		private ChatEventHandler h;
		/// <summary>
		/// Handle of the last asynchronous typing-status update; TimerProc checks it to keep only
		/// one update in flight.
		/// </summary>
		private IAsyncResult	m_typingResult				= null;
		/// <summary>
		/// Non-null puts the control in IM mode, which changes how sending, rendering and the
		/// translation controls behave.
		/// </summary>
		private IMDlg			m_IMDlg						= null;
		private GuiOptions		m_Options					= null;
		private Icon			m_Icon						= null;
		/// <summary>
		/// Set to 1 by the IM constructor; InitTabPages reads it to choose icons.
		/// </summary>
		private int				initialized					= 0;

		/// <summary>
		/// The custom accessors store handlers in h; OnSendingText invokes them synchronously, with
		/// this control as sender.
		/// </summary>
		internal event ChatEventHandler SendingText
		{
			add
			{
				h += value;
			}
			remove
			{
				h -= value;
			}
		}
		internal virtual void OnSendingText(ChatEventArgs e)
		{
			if(h != null)
			{
				h(this, e);
			}
		}

		/// <summary>
		/// Carries one outgoing chat message. TranslateTo holds the chosen language only when trans
		/// is true, and None otherwise.
		/// </summary>
		internal class ChatEventArgs : EventArgs
		{
			internal readonly bool Private;
			internal readonly GuiChat Chat;
			internal readonly string Message;
			internal readonly bool Translate;
			internal readonly SegmentTranslatedType TranslateTo;
			internal ChatEventArgs(string sMessage, bool bPrivate, GuiChat chat, bool trans, SegmentTranslatedType type)
			{
				Private = bPrivate;
				this.Chat = chat;
				Message = sMessage;
				if(trans)
				{
					this.TranslateTo = type;
					this.Translate = trans;
				}
				else
				{
					trans = false;
					this.TranslateTo = SegmentTranslatedType.None;
				}
			}
		}
		internal delegate void ChatEventHandler(Object sender, ChatEventArgs e);

		internal	GuiChatControl(GuiData guiData, GuiOptions options, IMDlg dlg, bool bSelectHistoryTab, Icon icon)
		{
			InitializeComponent();
			// With a dialog, the translation check box and language picker start disabled.
			if( dlg!= null)
			{
				m_translateCE.Enabled = m_languageControl.Enabled  = false;
			}
            // Marks IM mode for InitTabPages, which runs later on Load.
            initialized = 1;
                          
			m_GuiData				= guiData;
			this.CreateControl();
			this.Enabled			= true;
			this.Visible			= true;
			m_Icon					= new Icon(icon,icon.Size);
			m_tpChatText.Text		= "IM Conversation";
			m_tpSurveysOrIMHistory.Text		= "History";
			InitChatControlDocument();
			// URL pushing is hidden for IM. The Send Private button stays visible once
			// EnableChatControls runs, but its caption colour is set to transparent.
			m_btnPushUrl.Visible = false;
			m_btnSendPrivate.ForeColor = Color.Transparent;


			m_Options				= options;
			m_IMDlg					= dlg;

			// IM controls are enabled immediately, as a non-coach.
			EnableChatControls(true, false);
            
			if(!bSelectHistoryTab)
				m_TabPages.SelectedTabPage = m_tpChatText;

            
		}
		
		/// <summary>
		/// Clears the IM pane and applies the options stylesheet; called once, before the first IM
		/// line.
		/// </summary>
		internal void InitForIM()
		{
			Helpers.ClearBrowserAndSetStyles(ChatDisplay, m_Options.CssURL);
		}
		internal void InitForIMHistory()
		{
			Helpers.ClearBrowserAndSetStyles(SurveyOrIMHistory, m_Options.CssURL);
		}

		/// <summary>
		/// Inserts a string into the text box to be sent as a chat segment.
		/// </summary>
		/// <param name="sText">The text string.</param>
		internal void InsertCannedResponse(string sText)
		{
			// A chat must be set. The text is inserted only while the box is enabled and the chat
			// tab is selected; otherwise the call does nothing.
			if(m_Chat == null)
			{
				throw new ApplicationException("Error: Attempted to insert a canned response in the chat control when the control contained no chat object.");
			}

			// If this is the chat window
			if(txtChatMessage.Enabled && m_TabPages.SelectedTabPage == m_tpChatText)
			{
				// The text reaches the message box through the system clipboard: a hidden TextBox
				// copies it, and Paste inserts it at the caret, replacing any selection. The
				// clipboard's previous contents are overwritten.
				TextBox tb	= new TextBox();
				tb.Visible	= false;
				tb.Text		= sText;
				tb.SelectAll();
				tb.Copy();
				txtChatMessage.Paste();
				txtChatMessage.Focus();
			}
		}
		
		/// <summary>
		/// Re-evaluates participation in the current chat and enables or disables input to match;
		/// does nothing without a chat.
		/// </summary>
		internal void	EnableOperatorInChat()
		{
			if(null != m_Chat)
			{
				bool bParticipating		= m_Chat.IsParticipating(m_GuiData.AccountData.Me);
				EnableChatControls(bParticipating, m_Chat.IsCoach);
			}
		}
		
		/// <summary>
		/// Renders the join segment first, then opens input, with coach colours when bCoach is
		/// true.
		/// </summary>
		internal void	JoinedChat(ChatSegmentSharedData segment, bool bCoach)
		{
			AddSegmentToChat(segment);
			EnableChatControls(true, bCoach);
		}
		/// <summary>
		/// Renders the leave segment, then disables input, which also empties the message box.
		/// </summary>
		internal void	LeaveChat(ChatSegmentSharedData segment)
		{
			AddSegmentToChat(segment);
			EnableChatControls(false, false);
		}

		internal void	AddStringToIMWnd(string sText)
		{
			if(null == m_IMDlg)
			{
				throw new ApplicationException("Error writing IM segment to the chat control: The control is not in IM mode.");
			}
			// The IM pane is cleared and styled once, when the first line is written; later lines
			// append.
			if(m_bFirstIM)
			{
				InitForIM();
				m_bFirstIM	= false;
			}
			WriteStringToWin(ChatDisplay, sText, ScrollType.ScrollToBottomOfSeg);
		}

		/// <summary>
		/// The history pane gets the same one-time setup; when bScrollToBottom is false the view is
		/// left where it is.
		/// </summary>
		internal void	AddStringToIMHistory(string sHistory, bool bScrollToBottom)
		{
			if(null == m_IMDlg)
			{
				throw new ApplicationException("Error writing IM history to the chat control: The control is not in IM mode.");
			}
			if(m_bFirstIMHistory)
			{
				InitForIMHistory();
				m_bFirstIMHistory	= false;
			}
			WriteStringToWin(SurveyOrIMHistory, sHistory, 
				bScrollToBottom ? ScrollType.ScrollToBottomOfSeg : ScrollType.NoScroll);
		}
		
		internal void	AddSegmentToChat(ChatSegmentSharedData segment)
		{
			// Allowed only in chat mode with a chat set; the chat renders the segment to HTML.
			if(null != m_IMDlg || null == this.m_Chat)
			{
				throw new ApplicationException("Error writing chat segment to the chat control: The control is in IM mode or has no chat object");
			}
			string html = m_Chat.SharedData.RenderHtmlSegment(segment);
			WriteStringToWin(ChatDisplay, html, ScrollType.ScrollToBottomOfSeg);
		}

		internal void SetChatFocus()
		{
			if(!txtChatMessage.Focused)
			{
				txtChatMessage.Focus();
				// When focus moves here, the caret goes to the end of the text; if the box already
				// had focus, the caret is left alone.
				txtChatMessage.SelectionStart = txtChatMessage.Text.Length;
			}
		}
		internal void EndChat()
		{
			EnableChatControls(false, false);
		}

		private void	PrepareToSetChatControl()
		{
			// Acts only when a chat is shown. It stores the unsent text so SetChatControl can
			// restore it when this chat returns, shows whether other operators are typing, clears
			// the spooled-segment state and removes the typing handler.
			if(null != m_Chat)
			{
				m_Chat.UnsentText					= txtChatMessage.Text;

				AnOperatorIsTyping(m_Chat.AreOtherOperaotrsTyping(m_GuiData.AccountData.Me));

				m_Chat.ClearNewSpooledSegments();
				m_Chat.TypingStatusChanged	-= new GuiChat.TypingStatusChangedEventHandler(OnTypingStatusChanged);
			}
		}

		private void InitializeDataAndSurveys(
			bool bChat,
			string sName,
			string sChatRequestMethod,
			DateTime timeRequested,
			string sHostname,
			string sIp,
			string sPreChatSurvey,
			string sPostChatSurvey,
			ChatSegmentSharedDataCollection segments)
		{
			// Set the chat complete (with or without surveys)
			bool bHasPreChat	= (null != sPreChatSurvey && sPreChatSurvey.Length > 0);
			// Survey cases: both surveys are joined by a rule; pre-chat alone is shown as is;
			// post-chat alone is prefixed with a skipped note; with neither, only the note
			// appears. An empty string counts as no survey.
			bool bHasPostChat	= (null != sPostChatSurvey && sPostChatSurvey.Length > 0);
			string sBody		= null;
			if(bHasPreChat && bHasPostChat)
			{
				sBody	= String.Format("{0}<HR>{1}", sPreChatSurvey, sPostChatSurvey);
			}
			// Otherwise: there was a pre-chat survey and no post-chat survey
			else if(bHasPreChat && !bHasPostChat)
			{
				sBody	= sPreChatSurvey;
			}
			// There was a post-chat survey but no pre-chat survey
			else if(!bHasPreChat && bHasPostChat)
			{
				sBody	= "<BR>Pre-Chat Survey Skipped<BR><HR>" + sPostChatSurvey;
			}
			// Neither survey
			else
			{
				sBody	= "<BR>Pre-Chat Survey Skipped";
			}
			
			LoadSurveyDisplayHTML(sBody);
			LoadPreviousChat(bChat, sName, sChatRequestMethod, timeRequested, sHostname, sIp, segments);
		}

		private void OnTypingStatusChanged(object sender, GuiChat.TypingChangedEventAgrs e)
		{
			// Only events for the chat on display change the labels.
			if(m_Chat != null && e.SharedData.ChatID == m_Chat.SharedData.ChatID)
			{
				switch(e.Change)
				{
					case GuiChat.TypingStateChange.OperatorStartedTyping:
						AnOperatorIsTyping(true);
						break;
					case GuiChat.TypingStateChange.OperatorStoppedTyping:
						AnOperatorIsTyping(false);
						break;
					case GuiChat.TypingStateChange.VisitorStartedTyping:
						VisitorIsTyping(true);
						break;
					case GuiChat.TypingStateChange.VisitorStoppedTyping:
						VisitorIsTyping(false);
						break;
				}
			}
		}

		/// <summary>
		/// Shows or hides the Operator Typing label; it sends no status.
		/// </summary>
		public void AnOperatorIsTyping(bool bAnOperatorIsTyping)
		{
			m_lblOperatorTyping.Visible = bAnOperatorIsTyping ? true : false;

		}
		private void VisitorIsTyping(bool bVisitorIsTyping)
		{
			m_lblVisitorTyping.Visible = bVisitorIsTyping ? true : false;
		}
		//This function clears both IM chat and a live chat windows
		private void ClearChat()
		{
				// Clears both panes, then disables input, which also empties the message box.
				Helpers.ClearBrowserAndSetStyles(this.ChatDisplay, m_Options.CssURL);
				Helpers.ClearBrowserAndSetStyles(this.SurveyOrIMHistory, m_Options.CssURL);

			EnableChatControls(false, false);
		}

		private void LoadPreviousChat(
			bool bChat,
			string sName, 
			string sChatRequestMethod,
			DateTime timeRequested, 
			string sHostname,
			string sIp,
			ChatSegmentSharedDataCollection segments)
		{
			try
			{
				// The header replaces any earlier content in the chat pane.
				Helpers.ClearBrowserAndSetStyles(ChatDisplay, m_Options.CssURL);

				// Placeholders: {0} local time and date, {1} the raw timestamp labelled GMT, {2}
				// 'Request ' for pending requests, {3} encoded name, {4} request method, {5}
				// hostname, {6} IP.
				const string	s_sFormat	= 
					"<table border=\"0\" cellspacing=\"2\" >" + 
					"  <tr>" + 
					"    <td nowrap align=\"left\" valign=\"top\"><font color=\"#3A6587\" size=\"2px\"><b>Requested:</b></font></td>" + 
					"    <td nowrap><font color=\"#3A6587\" size=\"2px\"> &nbsp;{0} &nbsp; &nbsp;({1} - GMT)</font></td>" + 
					"  </tr>" + 
					"  <tr>" + 
					"    <td nowrap align=\"left\" valign=\"top\"><font color=\"#3A6587\" size=\"2px\"><b>Chat {2}Name:</b></font></td>" + 
					"    <td nowrap><font color=\"#3A6587\" size=\"2px\"> &nbsp;{3}{4}</font></td>" + 
					"  </tr>" +
					"  <tr>" + 
					"    <td nowrap align=\"left\" valign=\"top\"><font color=\"#3A6587\" size=\"2px\"><b>Hostname:</b></font></td>" + 
					"    <td nowrap><font color=\"#3A6587\" size=\"2px\"> &nbsp;{5}</font></td>" + 
					"  </tr>" +
					"  <tr>" + 
					"    <td nowrap align=\"left\" valign=\"top\"><font color=\"#3A6587\" size=\"2px\"><b>IP:</b></font></td>" + 
					"    <td nowrap><font color=\"#3A6587\" size=\"2px\"> &nbsp;{6}</font></td>" + 
					"  </tr>" +
					"</table><HR>";
				
				// Name, hostname and IP are HTML-encoded; the method label is inserted as is. For
				// a chat, {2} is empty and the label reads 'Chat Name:'; for a request it reads
				// 'Chat Request Name:'.
				string	sInfo	=
					String.Format(s_sFormat, 
					timeRequested.ToLocalTime().ToShortTimeString() + " &nbsp;on &nbsp;" + timeRequested.ToLocalTime().ToShortDateString(), 
					timeRequested.ToString(),
					bChat ? "" : "Request ", 
					System.Net.WebUtility.HtmlEncode(sName),
					(null == sChatRequestMethod) ? "" : " &nbsp;("+sChatRequestMethod+")",
					System.Net.WebUtility.HtmlEncode(sHostname), 
					System.Net.WebUtility.HtmlEncode(sIp)
					);
				WriteStringToWin(ChatDisplay, sInfo, ScrollType.ScrollToBottomOfSeg);

				// All segments are concatenated and written as one block, so the browser is
				// updated once rather than once per segment.
				if(null != segments)
				{
					sInfo	= "";
					foreach(ChatSegmentSharedData segment in segments)
					{
						sInfo	+= m_Chat.SharedData.RenderHtmlSegment(segment);
					}
					WriteStringToWin(ChatDisplay, sInfo, ScrollType.ScrollToBottomOfSeg);
				}				
			}
			catch(Exception ex)
			{
				TraceChatControl("GuiChatControl.LoadPreviousChat() - " + ex.ToString());
			}
		}

		private void WriteStringToWin(WebBrowser browser, string sText, ScrollType scroll)
		{
			// Each write appends a new div whose inner HTML is sText; a browser without a document
			// is skipped without error.
			if(null != browser && null != browser.Document)
			{
				HtmlDocument htmlDoc = browser.Document;

				HtmlElement newHtmlElement = htmlDoc.CreateElement("Div");
				newHtmlElement.InnerHtml = sText;

				HtmlElement bodyElement = htmlDoc.Body;
				bodyElement.AppendChild(newHtmlElement);

				if(ScrollType.ScrollToTopOfSeg == scroll)
				{
					newHtmlElement.ScrollIntoView(true);
				}
				else if(ScrollType.ScrollToBottomOfSeg == scroll)
				{
					// Bottom scrolling appends an empty End element after the new div and scrolls
					// it into view, so the whole segment is visible. Each such write leaves one
					// extra element in the body.
					HtmlElement endElement = htmlDoc.CreateElement("End");
					bodyElement.AppendChild(endElement);
					endElement.ScrollIntoView(true);
				}
			}
		}

		/// <summary>
		/// Tells WriteStringToWin how to position the view after appending.
		/// </summary>
		internal enum ScrollType : byte
		{
			NoScroll				= 0,
			ScrollToTopOfSeg		= 1,
			ScrollToBottomOfSeg		= 2
		}
		/// <summary>
		/// Each flag stays true until the first write to its pane, which triggers a single pane
		/// reset.
		/// </summary>
		private bool m_bFirstIM = true;
		private bool m_bFirstIMHistory = true;
		/// <summary>
		/// Gives the chat pane a blank document at construction so later writes find a Document.
		/// </summary>
		private void InitChatControlDocument()
		{
			ChatNavigate("about:blank");
		}

		/// <summary>
		/// this function loads survey information into the survey window
		/// the survey window resides right next to the chat text.
		/// </summary>
		/// <param name="sHTML"></param>
		private void LoadSurveyDisplayHTML(string sHTML)
		{
			// Setup the environment/document
			HtmlDocument htmlDoc = Helpers.ClearBrowserAndSetStyles(SurveyOrIMHistory, m_Options.CssURL);
			// Stops if the helper returns no document; otherwise the survey pane's content is
			// replaced with sHTML.
			if(null == htmlDoc) { return; }

			HtmlElement newHtmlElement = htmlDoc.CreateElement("Div");
			newHtmlElement.InnerHtml = sHTML;

			HtmlElement bodyElement = htmlDoc.Body;				
			bodyElement.AppendChild(newHtmlElement);
					
		}

		#region Web Control

		private void ChatNavigate(string sUrl)
		{
			ChatDisplay.Navigate(sUrl);
		}
		#endregion

		/// <summary>
		/// Removes only leading and trailing whitespace; for example, '  hello \r\n' becomes
		/// 'hello'.
		/// </summary>
		private string PerpareTextSegment(string sText)
		{
			string	sRet	= sText;
			sRet	= sRet.Trim();

			return sRet;
		}

		private void SendOutChatText(bool bPrivate)
		{
			// Empty text sends nothing, but the keystroke timer is still pushed past the timeout
			// at the end.
			if (txtChatMessage.Text.Length > 0)
			{
				// IM path: an optional spell check, then the trimmed text goes to SendIMSegment.
				if(null != m_IMDlg)
				{
                    if (m_Options.SpellCheckIM)
                    {
                        m_SpellCheck.CheckControl(txtChatMessage);
                    }
					string	s	= PerpareTextSegment(txtChatMessage.Text);

					SendIMSegment(s);
				}
				else
				{
					if ( m_Options.SpellCheckChat )
					{
						m_SpellCheck.CheckControl( txtChatMessage );

						// Cancelling the spell check aborts the send and leaves the text in the
						// box.
						if ( m_SpellCheck.CancelSpelling ) { return; }
					}
					string	s	= PerpareTextSegment(txtChatMessage.Text);

					// The owner receives the text through SendingText; translation follows
					// Translate() and the language picker.
					OnSendingText(new ChatEventArgs(s, bPrivate, m_Chat, Translate(), m_languageControl.Language));

					// Any text we send will stomp on the operator's typing status
					m_Chat.SetOperatorTypingStatus(m_GuiData.AccountData.Me.SharedData.DataBaseID, false);

					// Update the gui relative to this operator's typing status
					AnOperatorIsTyping(false);

					// After this operator is marked as not typing, the UI thread pauses 100 ms
					// before showing whether other operators are typing.
					System.Threading.Thread.Sleep(100);
					AnOperatorIsTyping(m_Chat.AreOtherOperaotrsTyping(m_GuiData.AccountData.Me));
				}

				txtChatMessage.Text	= "";
				SetChatFocus();
			}
			// The offset is the 5000 ms timeout plus 1, that is 5001, one millisecond past the
			// limit TimerProc compares against.
			m_SinceLastKeystroke.ResetWithOffset((uint)(m_tsKeystrokeTimeout.TotalMilliseconds + 1));
		}

		private void	SendIMSegment(string s)
		{
			// The first message, sent when the dialog has no segments, starts the conversation;
			// later ones are plain sent messages.
			bool bStart	= (0 == m_IMDlg.SegmentCount);
			IMSegmentAction Action = (bStart) ? IMSegmentAction.StartIMConversation : IMSegmentAction.IMMessageSent;
			m_GuiData.SendIMSegment(m_IMDlg, Action, s);
		}

		private void m_tpDetails_Click(object sender, System.EventArgs e)
		{
			// Brings the survey or history browser to the front of its tab when the tab is clicked
			// or entered.
			SurveyOrIMHistory.BringToFront();
		}

		private void m_tpDetails_Enter(object sender, System.EventArgs e)
		{
			SurveyOrIMHistory.BringToFront();
		}

		private void m_translateCE_CheckedChanged(object sender, System.EventArgs e)
		{
			bool enableLanguage = false;
			// Only the chat owner may turn translation on; anyone else gets a message and the box
			// is unchecked. Setting Checked to false raises this handler again, and that second
			// pass only disables the language picker.
			if(m_translateCE.Checked && m_GuiData.LoggedInOperator.SharedData.DataBaseID != this.Chat.ChatOwner.SharedData.DataBaseID)
			{
				MessageBox.Show("Only the current chat owner: " + this.Chat.ChatOwner.SharedData.Name 
					+ " can change the translation language" );
				m_translateCE.Checked = false;
				return;
			}
			else if(m_translateCE.Checked)
			{
				// The beta notice appears only until it is accepted. Accepting sets the flag so
				// later checks skip the notice, and declining unchecks the box. The flag's first
				// value comes from the constructor and is exposed through ConfirmedBetaLang.
				if(!this.m_confirmedTranslationBeta)
				{
					string msg = "SightMax Translation is a BETA feature.  This means this feature may not be available in future versions of SightMax.\r\n\r\nSightMax Translation sends all translations to an unsecured thirdparty server.  Use caution with SightMax Translation if you are sending confidential information.\r\n\r\nFenvaLio Software is not responsible for any text translations or any damages that may resultfrom use of SightMax Translation. \r\n\r\nSightMax Translation uses Google Translate for all translations.\r\nhttp://translate.google.com";
					using(BetaFeatureDlg dlg = new BetaFeatureDlg(msg))
					{
						DialogResult result =  dlg.ShowDialog();
						if(result == DialogResult.OK)
						{
							enableLanguage = true;
							this.m_confirmedTranslationBeta = true;
						}
						else
						{
							m_translateCE.Checked = false;
						}
					}
				}
				else
				{
					enableLanguage = true;
				}
			}
			// Unchecking always ends here with the language picker disabled.
			m_languageControl.Enabled = enableLanguage;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer's components container only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuiChatControl));
			this.m_TabPages = new DevExpress.XtraTab.XtraTabControl();
			this.m_tpChatText = new DevExpress.XtraTab.XtraTabPage();
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.ChatDisplay = new System.Windows.Forms.WebBrowser();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.m_lblCoach = new DevExpress.XtraEditors.LabelControl();
			this.m_btnSendPrivate = new DevExpress.XtraEditors.SimpleButton();
			this.m_lblOperatorTyping = new DevExpress.XtraEditors.LabelControl();
			this.m_lblVisitorTyping = new DevExpress.XtraEditors.LabelControl();
			this.txtChatMessage = new System.Windows.Forms.TextBox();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.m_translateCE = new DevExpress.XtraEditors.CheckEdit();
			this.m_btnSend = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnSpellCheck = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnPushUrl = new DevExpress.XtraEditors.SimpleButton();
			this.m_tpSurveysOrIMHistory = new DevExpress.XtraTab.XtraTabPage();
			this.SurveyOrIMHistory = new System.Windows.Forms.WebBrowser();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.panelIMHistory = new DevExpress.XtraEditors.PanelControl();
			this.m_btnGetIMHistory = new DevExpress.XtraEditors.SimpleButton();
			this.m_Timer = new System.Windows.Forms.Timer(this.components);
			this.m_languageControl = new FenvaLio.SightMax.OperatorGUIv3.Chat.LanguageControl();
			((System.ComponentModel.ISupportInitialize)(this.m_TabPages)).BeginInit();
			this.m_TabPages.SuspendLayout();
			this.m_tpChatText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_translateCE.Properties)).BeginInit();
			this.m_tpSurveysOrIMHistory.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelIMHistory)).BeginInit();
			this.panelIMHistory.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_TabPages
			// 
			this.m_TabPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TabPages.Location = new System.Drawing.Point(0, 0);
			this.m_TabPages.Name = "m_TabPages";
			this.m_TabPages.SelectedTabPage = this.m_tpChatText;
			this.m_TabPages.Size = new System.Drawing.Size(448, 272);
			this.m_TabPages.TabIndex = 0;
			this.m_TabPages.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_tpChatText,
            this.m_tpSurveysOrIMHistory});
			// 
			// m_tpChatText
			// 
			this.m_tpChatText.Controls.Add(this.splitContainerControl1);
			this.m_tpChatText.Controls.Add(this.panelControl1);
			this.m_tpChatText.Name = "m_tpChatText";
			this.m_tpChatText.Size = new System.Drawing.Size(439, 241);
			this.m_tpChatText.Text = "Chat Text";
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl1.Horizontal = false;
			this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			// 
			// splitContainerControl1.Panel1
			// 
			this.splitContainerControl1.Panel1.Controls.Add(this.ChatDisplay);
			this.splitContainerControl1.Panel1.Controls.Add(this.panelControl2);
			this.splitContainerControl1.Panel1.Text = "Panel1";
			// 
			// splitContainerControl1.Panel2
			// 
			this.splitContainerControl1.Panel2.Controls.Add(this.txtChatMessage);
			this.splitContainerControl1.Panel2.Text = "Panel2";
			this.splitContainerControl1.Size = new System.Drawing.Size(439, 212);
			this.splitContainerControl1.SplitterPosition = 170;
			this.splitContainerControl1.TabIndex = 5;
			this.splitContainerControl1.Text = "splitContainerControl1";
			// 
			// ChatDisplay
			// 
			this.ChatDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ChatDisplay.Location = new System.Drawing.Point(0, 0);
			this.ChatDisplay.MinimumSize = new System.Drawing.Size(20, 20);
			this.ChatDisplay.Name = "m_ChatDisplay";
			this.ChatDisplay.Size = new System.Drawing.Size(435, 138);
			this.ChatDisplay.TabIndex = 3;
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.m_lblCoach);
			this.panelControl2.Controls.Add(this.m_btnSendPrivate);
			this.panelControl2.Controls.Add(this.m_lblOperatorTyping);
			this.panelControl2.Controls.Add(this.m_lblVisitorTyping);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl2.Location = new System.Drawing.Point(0, 138);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(435, 28);
			this.panelControl2.TabIndex = 2;
			// 
			// m_lblCoach
			// 
			this.m_lblCoach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblCoach.Location = new System.Drawing.Point(322, 9);
			this.m_lblCoach.Name = "m_lblCoach";
			this.m_lblCoach.Size = new System.Drawing.Size(30, 13);
			this.m_lblCoach.TabIndex = 2;
			this.m_lblCoach.Text = "Coach";
			// 
			// m_btnSendPrivate
			// 
			this.m_btnSendPrivate.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_btnSendPrivate.Location = new System.Drawing.Point(358, 2);
			this.m_btnSendPrivate.Name = "m_btnSendPrivate";
			this.m_btnSendPrivate.Size = new System.Drawing.Size(75, 24);
			this.m_btnSendPrivate.TabIndex = 3;
			this.m_btnSendPrivate.Text = "Send Private";
			this.m_btnSendPrivate.Click += new System.EventHandler(this.m_btnSendPrivate_Click);
			// 
			// m_lblOperatorTyping
			// 
			this.m_lblOperatorTyping.Location = new System.Drawing.Point(75, 9);
			this.m_lblOperatorTyping.Name = "m_lblOperatorTyping";
			this.m_lblOperatorTyping.Size = new System.Drawing.Size(79, 13);
			this.m_lblOperatorTyping.TabIndex = 1;
			this.m_lblOperatorTyping.Text = "Operator Typing";
			// 
			// m_lblVisitorTyping
			// 
			this.m_lblVisitorTyping.Location = new System.Drawing.Point(3, 9);
			this.m_lblVisitorTyping.Name = "m_lblVisitorTyping";
			this.m_lblVisitorTyping.Size = new System.Drawing.Size(64, 13);
			this.m_lblVisitorTyping.TabIndex = 0;
			this.m_lblVisitorTyping.Text = "Visitor Typing";
			// 
			// txtChatMessage
			// 
			this.txtChatMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtChatMessage.Location = new System.Drawing.Point(0, 0);
			this.txtChatMessage.Multiline = true;
			this.txtChatMessage.Name = "txtChatMessage";
			this.txtChatMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtChatMessage.Size = new System.Drawing.Size(435, 32);
			this.txtChatMessage.TabIndex = 4;
			this.txtChatMessage.Enter += new System.EventHandler(this.txtChatMessage_Enter);
			this.txtChatMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtChatMessage_KeyPress);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.m_languageControl);
			this.panelControl1.Controls.Add(this.m_translateCE);
			this.panelControl1.Controls.Add(this.m_btnSend);
			this.panelControl1.Controls.Add(this.m_btnSpellCheck);
			this.panelControl1.Controls.Add(this.m_btnPushUrl);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl1.Location = new System.Drawing.Point(0, 212);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(439, 29);
			this.panelControl1.TabIndex = 0;
			// 
			// m_translateCE
			// 
			this.m_translateCE.Enabled = false;
			this.m_translateCE.Location = new System.Drawing.Point(129, 5);
			this.m_translateCE.Name = "m_translateCE";
			this.m_translateCE.Properties.Caption = "Translate Chat";
			this.m_translateCE.Size = new System.Drawing.Size(95, 19);
			this.m_translateCE.TabIndex = 3;
			this.m_translateCE.CheckedChanged += new System.EventHandler(this.m_translateCE_CheckedChanged);
			// 
			// m_btnSend
			// 
			this.m_btnSend.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_btnSend.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSend.Image")));
			this.m_btnSend.Location = new System.Drawing.Point(368, 2);
			this.m_btnSend.Name = "m_btnSend";
			this.m_btnSend.Size = new System.Drawing.Size(69, 25);
			this.m_btnSend.TabIndex = 2;
			this.m_btnSend.Text = "Send";
			this.m_btnSend.Click += new System.EventHandler(this.m_btnSend_Click);
			// 
			// m_btnSpellCheck
			// 
			this.m_btnSpellCheck.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_btnSpellCheck.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSpellCheck.Image")));
			this.m_btnSpellCheck.Location = new System.Drawing.Point(54, 2);
			this.m_btnSpellCheck.Name = "m_btnSpellCheck";
			this.m_btnSpellCheck.Size = new System.Drawing.Size(75, 25);
			this.m_btnSpellCheck.TabIndex = 1;
			this.m_btnSpellCheck.Text = "Spelling";
			this.m_btnSpellCheck.Click += new System.EventHandler(this.m_btnSpellCheck_Click);
			// 
			// m_btnPushUrl
			// 
			this.m_btnPushUrl.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_btnPushUrl.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPushUrl.Image")));
			this.m_btnPushUrl.Location = new System.Drawing.Point(2, 2);
			this.m_btnPushUrl.Name = "m_btnPushUrl";
			this.m_btnPushUrl.Size = new System.Drawing.Size(52, 25);
			this.m_btnPushUrl.TabIndex = 0;
			this.m_btnPushUrl.Text = "&Url";
			this.m_btnPushUrl.Click += new System.EventHandler(this.m_btnPushUrl_Click);
			// 
			// m_tpSurveysOrIMHistory
			// 
			this.m_tpSurveysOrIMHistory.Controls.Add(this.SurveyOrIMHistory);
			this.m_tpSurveysOrIMHistory.Controls.Add(this.panelControl3);
			this.m_tpSurveysOrIMHistory.Name = "m_tpSurveysOrIMHistory";
			this.m_tpSurveysOrIMHistory.Size = new System.Drawing.Size(439, 241);
			this.m_tpSurveysOrIMHistory.Text = "Survey or IM History";
			this.m_tpSurveysOrIMHistory.Click += new System.EventHandler(this.m_tpDetails_Click);
			this.m_tpSurveysOrIMHistory.Enter += new System.EventHandler(this.m_tpDetails_Enter);
			// 
			// SurveyOrIMHistory
			// 
			this.SurveyOrIMHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SurveyOrIMHistory.Location = new System.Drawing.Point(0, 0);
			this.SurveyOrIMHistory.MinimumSize = new System.Drawing.Size(20, 20);
			this.SurveyOrIMHistory.Name = "m_SurveyOrIMHistory";
			this.SurveyOrIMHistory.Size = new System.Drawing.Size(439, 206);
			this.SurveyOrIMHistory.TabIndex = 1;
			// 
			// panelControl3
			// 
			this.panelControl3.Controls.Add(this.panelIMHistory);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl3.Location = new System.Drawing.Point(0, 206);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.Size = new System.Drawing.Size(439, 35);
			this.panelControl3.TabIndex = 0;
			// 
			// panelIMHistory
			// 
			this.panelIMHistory.Controls.Add(this.m_btnGetIMHistory);
			this.panelIMHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelIMHistory.Location = new System.Drawing.Point(2, 2);
			this.panelIMHistory.Name = "m_panelIMHistory";
			this.panelIMHistory.Size = new System.Drawing.Size(435, 31);
			this.panelIMHistory.TabIndex = 1;
			// 
			// m_btnGetIMHistory
			// 
			this.m_btnGetIMHistory.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_btnGetIMHistory.Location = new System.Drawing.Point(358, 2);
			this.m_btnGetIMHistory.Name = "m_btnGetIMHistory";
			this.m_btnGetIMHistory.Size = new System.Drawing.Size(75, 27);
			this.m_btnGetIMHistory.TabIndex = 0;
			this.m_btnGetIMHistory.Text = "Get History";
			this.m_btnGetIMHistory.Click += new System.EventHandler(this.m_btnGetIMHistory_Click);
			// 
			// m_Timer
			// 
			this.m_Timer.Enabled = true;
			this.m_Timer.Tick += new System.EventHandler(this.TimerProc);
			// 
			// m_languageControl
			// 
			this.m_languageControl.Location = new System.Drawing.Point(230, 4);
			this.m_languageControl.Name = "m_languageControl";
			this.m_languageControl.Size = new System.Drawing.Size(132, 21);
			this.m_languageControl.TabIndex = 4;
			// 
			// GuiChatControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_TabPages);
			this.Name = "GuiChatControl";
			this.Size = new System.Drawing.Size(448, 272);
			this.Load += new System.EventHandler(this.GuiChatControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_TabPages)).EndInit();
			this.m_TabPages.ResumeLayout(false);
			this.m_tpChatText.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.panelControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_translateCE.Properties)).EndInit();
			this.m_tpSurveysOrIMHistory.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelIMHistory)).EndInit();
			this.panelIMHistory.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTab.XtraTabControl m_TabPages;
		private DevExpress.XtraTab.XtraTabPage m_tpChatText;
		private DevExpress.XtraTab.XtraTabPage m_tpSurveysOrIMHistory;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton m_btnSend;
		private DevExpress.XtraEditors.SimpleButton m_btnSpellCheck;
		private DevExpress.XtraEditors.SimpleButton m_btnPushUrl;
		private System.Windows.Forms.WebBrowser ChatDisplay;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.LabelControl m_lblCoach;
		private DevExpress.XtraEditors.LabelControl m_lblOperatorTyping;
		private DevExpress.XtraEditors.LabelControl m_lblVisitorTyping;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private System.Windows.Forms.WebBrowser SurveyOrIMHistory;
		private DevExpress.XtraEditors.SimpleButton m_btnGetIMHistory;
		private DevExpress.XtraEditors.SimpleButton m_btnSendPrivate;
		private System.Windows.Forms.Timer m_Timer;
		private DevExpress.XtraEditors.PanelControl panelIMHistory;
		private System.Windows.Forms.TextBox txtChatMessage;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		private DevExpress.XtraEditors.CheckEdit m_translateCE;
		private LanguageControl m_languageControl;

		/// <summary>
		/// Matches GuiData.SetMyTypingStatus so TimerProc can run it asynchronously through
		/// BeginInvoke.
		/// </summary>
		private delegate void myDelegate (GuiChat chat, bool typing);
		/// <summary>
		/// Matches GetIMHistory for the Control.BeginInvoke call in the Get History click handler.
		/// </summary>
		private delegate void GetIMHistoryDelegate(int nOpWithID, DateTime dtMin, DateTime dtMax);
	}	
}
