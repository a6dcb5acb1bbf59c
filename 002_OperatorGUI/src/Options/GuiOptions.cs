/*
 * Holds the operator client's GUI preferences in memory and moves them to and from the
 * FormSettings object given at construction. The constructor builds a fixed list of thirteen
 * Notification entries, each with its own Sound, NotifyWnd and Flash switches. It then calls
 * LoadOptionsFromFile, which copies the stored flags, away timeout and style sheet location into
 * this object. Callers read and change values through the properties and the group/subgroup
 * indexer, and SaveOptionsToFile writes them back and then calls Save on the settings object.
 * Positions in the notification list link these three stages, so the list's order must stay fixed.
 */
using System;
using System.Collections;
using System.Diagnostics;


namespace FenvaLio.SightMax.OperatorGUIv3.Options
{
	internal class GuiOptions
	{
		/// <summary>
		/// Label strings for individual options; TraceOptions prints several of them in front of
		/// the current values.
		/// </summary>
		internal readonly string SpellCheckChatName		= "Spell Check Chat Segments";
		private bool m_bSpellCheckChat = true;

		internal readonly string SpellCheckIMName	    = "Spell Check IM Segments";
		private bool m_bSpellCheckIM = true;

		internal readonly string MinimizeOnCloseName	= "Minimize On Close";
		private bool m_bMinimizeOnClose = true;

		internal readonly string UseRingbackName		= "Use Ringback On Unaccepted Chats";
		private bool m_bUseRingback = true;

        internal readonly string OnlyLingerMyEndedChatsName = "Only Linger My Ended Chats";
        private bool m_bOnlyLingerMyEndedChats = false;

		/// <summary>
		/// The away timeout has two parts, a switch and a span, which start as on and 300 seconds
		/// until loading replaces them.
		/// </summary>
		internal readonly string AwayTimeoutName		= "Away Timeout";
		private bool m_bUsingAwayTimeout = true;
		private TimeSpan m_tsAwayTimeout = TimeSpan.FromSeconds(300);

        internal readonly string CssURLName = "Css URL";
        /// <summary>
        /// Style sheet location, filled by LoadOptionsFromFile, which supplies a default file in
        /// the application base directory when the stored value is empty.
        /// </summary>
        private string m_CssURL;
        
		/// <summary>
		/// Notification entries in the order set by the constructor. A list position doubles as the
		/// key used by the indexer, by GetNotificationName and by the numbered copies in the load
		/// and save helpers.
		/// </summary>
		private ArrayList m_arNotifications = new ArrayList();

        //temp store for mysettings object
        private FormSettings m_mySettings;

        /// <summary>
        /// Filled from the settings' Color value during LoadOptionsFromFile.
        /// </summary>
        private string m_console_color;

        /// <summary>
        /// Loaded from ShowSplashScreen and written back to it by SaveOptionsToFile.
        /// </summary>
        public bool ShowSplash
        {
            get { return m_showsplash; }
            set { m_showsplash = value; }
        }

        /// <summary>
        /// Loaded from the settings' DockingEnabled value.
        /// </summary>
        public bool DockingEnabled
        {
            get { return m_DockingEnabled; }
            set { m_DockingEnabled = value; }
        }


        public string Console_color
        {
            get { return m_console_color; }
            set { m_console_color = value; }
        }

        private bool m_DockingEnabled;
        private bool m_showsplash;

		#region Public instance constructors
		/// <summary>
		/// Builds the notification list before loading, because InitialSetNotificationOptions
		/// addresses entries 0 to 12 by position and would throw on a shorter list. Every entry
		/// starts with all three channels on, and the load then replaces those values with stored
		/// ones.
		/// </summary>
		internal GuiOptions(FormSettings  mySettings)
		{
            m_mySettings = mySettings;

			ArrayList arSubGroups = new ArrayList();

			// Insertion order fixes each entry's index: NewVisitor is 0 and CallQueueStatus is 12,
			// which are the numbers the load and save helpers use.
			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.NewVisitor,
				"New Visitor",
				"A new visitor is browsing a web site."));

			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.NewChatRequest,
				"New Chat Request",
				"A visitor requested a chat.\r\nOnly notifies you if you are signed into the chat's queue."));

			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.ChatRequestAccepted,
				"Chat Request Accepted",
				"A chat request has beed accepted by an operator.\r\nOnly notifies you if you are signed into the chat's queue."));

			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.ChatSegments,
				"Chat Segments",
                "A chat you are participating in received a new segment\r\nfrom the visitor or another operator participating in the chat."));


			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.OperatorJoinChat,
				"Operator Join Chat",
				"Notify operators participating in the chat that another\r\noperator has joined the chat."));
            m_arNotifications.Add(new Notification(
                NotificationOptionsGroup.CoachJoinChat,
                "Coach Join Chat",
                "Notify operators participating in the chat that another\r\noperator has joined the chat as coach."));
			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.OperatorLeavesChat,
				"Operator Leaves Chat",
				"Notify operators participating in the chat that another\r\noperator participant has left the chat."));

			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.ChatEnded,
				"Chat Ended",				
				"A chat has ended.\r\nOnly notifies you if you are signed into the chat's queue."));

			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.ChatTransfersToOrFromMe,
				"Chat Transfer - To or From Me",
				"Notification for chat transfer activity.\r\nWill only notify you if you are transferring a chat\r\nor a chat is being transferred to you.\r\nOnly notifies you if you are signed into the chat's queue."));
			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.ChatTransfersToOrFromOthers,
				"Chat Transfer - To or From Others",
				"Notification for chat transfer activity.\r\nWill notify you of transfer activity for other chats.\r\nnOnly notifies you if you are signed into the chat's queue."));

			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.OperatorStatus,
				"Operator Status",				
				"An operator's status changed."));

			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.OperatorIM,
				"Operator IM",				
				"You received an IM message."));
		
			m_arNotifications.Add(new Notification(
				NotificationOptionsGroup.CallQueueStatus,
				"Queue Status",
				"The Queue's status (ability to take chats) changed."));

			// Runs last, so stored values override the defaults set above and in the field
			// initialisers.
			LoadOptionsFromFile();
		}
		#endregion

		#region Public instance indexers
        /// <summary>
        /// Returns a fresh ArrayList holding the same Notification objects. Adding or removing
        /// items on the result leaves the internal list alone, but changing an entry through it
        /// changes the live options.
        /// </summary>
        internal ArrayList Notifications
        {
            get
            {
                ArrayList result = new ArrayList();
                foreach (Notification notification in m_arNotifications)
                {
                    result.Add(notification);
                }
                return result;
            }
        }

		/// <summary>
		/// Looks up the entry by using the group's numeric value as a list position, so it works
		/// only while NotificationOptionsGroup values follow the constructor's insertion order; a
		/// value of 13 or more throws ArgumentOutOfRangeException. The subgroup is then resolved by
		/// the entry's own indexer.
		/// </summary>
		internal bool this[NotificationOptionsGroup group, NotificationOptionsSubGroup sub]
		{
			get
			{
				Notification notification = m_arNotifications[(int)group] as Notification;
				return notification[sub];
			}
			set
			{
				Notification notification = m_arNotifications[(int)group] as Notification;
				notification.SetNotification(sub, value);
			}
		}
		#endregion

		#region Public instance properties
		/// <summary>
		/// Plain accessors; their values reach the settings object only when SaveOptionsToFile
		/// runs.
		/// </summary>
		internal bool SpellCheckChat
		{
			get { return m_bSpellCheckChat; }
			set { m_bSpellCheckChat = value; }
		}

		internal bool SpellCheckIM
		{
			get { return m_bSpellCheckIM; }
			set { m_bSpellCheckIM = value; }
		}

		internal bool MinimizeOnClose
		{
			get { return m_bMinimizeOnClose; }
			set { m_bMinimizeOnClose = value; }
		}

		internal bool UseRingback
		{
			get { return m_bUseRingback; }
			set { m_bUseRingback = value; }
		}

        internal bool OnlyLingerMyEndedChats
        {
            get { return m_bOnlyLingerMyEndedChats; }
            set { m_bOnlyLingerMyEndedChats = value; }
        }

		internal bool UsingAwayTimeout
		{
			get { return m_bUsingAwayTimeout; }
			set { m_bUsingAwayTimeout = value; }
		}

		/// <summary>
		/// Holds TimeSpan.MinValue after a load that switched the timeout off, so check
		/// UsingAwayTimeout before using the span.
		/// </summary>
		internal TimeSpan AwayTimeout
		{
			get { return m_tsAwayTimeout; }
			set { m_tsAwayTimeout = value; }
		}
        /// <summary>
        /// Saved as is by SaveOptionsToFile; an empty value is replaced by the default path on the
        /// next load.
        /// </summary>
        public string CssURL
        {
            get { return m_CssURL; }
            set { m_CssURL = value; }
        }
		#endregion

		#region Public instance methods
		/// <summary>
		/// Uses the same positional lookup as the indexer, with the same range rule.
		/// </summary>
		internal string GetNotificationName(NotificationOptionsGroup group)
		{
			Notification notification = m_arNotifications[(int)group] as Notification;
			return notification.DisplayName;
		}

		/// <summary>
		/// Loads the notification flags first, then the simple flags, then the away timeout and the
		/// style sheet path.
		/// </summary>
		internal void LoadOptionsFromFile()
		{
			InitialSetNotificationOptions();
	
			SpellCheckChat = m_mySettings.SpellCheckChatSegments;
			SpellCheckIM = m_mySettings.SpellCheckIMSegments;
			MinimizeOnClose = m_mySettings.MinimizeOnClose;
			UseRingback = m_mySettings.UseRingbackOnUnacceptedChats;
            OnlyLingerMyEndedChats = m_mySettings.OnlyLingerMyEndedChats;
            Console_color = m_mySettings.Color;
            DockingEnabled = m_mySettings.DockingEnabled;
            ShowSplash = m_mySettings.ShowSplashScreen;
            

			string awayTimeout = m_mySettings.AwayTimeout;

            // The default is written into the settings object itself, and the file name is
            // appended directly to the base directory string.
            if ( ( m_mySettings.CSSUrl == null ) || ( m_mySettings.CSSUrl == "" ) )
            {
                m_mySettings.CSSUrl = AppDomain.CurrentDomain.BaseDirectory + "chatWindow_style.css";
            }


			// A null or empty stored value leaves both away-timeout fields as they were: the
			// 300-second default on the first load, or the previous values on a reload.
			if (awayTimeout != null && awayTimeout.Length > 0)
			{
				// The text NO switches the timeout off and parks the span at its minimum.
				if (awayTimeout == "NO")
				{
					UsingAwayTimeout = false;
					AwayTimeout = TimeSpan.MinValue;
				}
				else
				{
					try
					{
						// Only whole seconds are accepted: "120" gives two minutes, while "0",
						// "-5", "90.5" or non-numeric text end in the catch and switch the timeout
						// off. A valid number sets only the span and leaves UsingAwayTimeout as it
						// was.
						int seconds = int.Parse(awayTimeout);
						if (seconds < 1)
							throw new ApplicationException("Less than 1 away timeout string");

						AwayTimeout = TimeSpan.FromSeconds(seconds);
					}
					catch(Exception)
					{
						UsingAwayTimeout = false;
						AwayTimeout = TimeSpan.MinValue;
					}
				}
			}

            // Read back from the settings after the default step above.
            m_CssURL = m_mySettings.CSSUrl;
		}

		/// <summary>
		/// Writes the notifications first, then the flags, away timeout and style sheet path, and
		/// calls Save on the settings object only after every value is assigned.
		/// </summary>
		internal void SaveOptionsToFile()
		{
			SaveUpdatedNotifications();

			m_mySettings.SpellCheckChatSegments = this.SpellCheckChat;
			m_mySettings.SpellCheckIMSegments = this.SpellCheckIM;
			m_mySettings.MinimizeOnClose = this.MinimizeOnClose;
			m_mySettings.UseRingbackOnUnacceptedChats = this.UseRingback;
            m_mySettings.OnlyLingerMyEndedChats = this.OnlyLingerMyEndedChats;
            m_mySettings.ShowSplashScreen = this.ShowSplash;

			string awayTimeout;

			// Off is stored as NO; otherwise TotalSeconds is stored as text, so 300 seconds
			// becomes "300". Only whole seconds survive a reload, since LoadOptionsFromFile reads
			// the value with int.Parse.
			if (UsingAwayTimeout == false)
				awayTimeout = "NO";
			else
				awayTimeout = this.AwayTimeout.TotalSeconds.ToString();

			m_mySettings.AwayTimeout = awayTimeout;

            m_mySettings.CSSUrl = m_CssURL;

			m_mySettings.Save();
		}
		/// <summary>
		/// Copies each entry's three flags to its named settings by fixed position 0 to 12,
		/// mirroring InitialSetNotificationOptions. A reordered constructor list would store flags
		/// under the wrong names.
		/// </summary>
		private void SaveUpdatedNotifications()
		{
			m_mySettings.NewVisitorSound = ((Notification)m_arNotifications[0])[NotificationOptionsSubGroup.Sound];
			m_mySettings.NewVisitorWindow = ((Notification)m_arNotifications[0])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.NewVisitorFlash = ((Notification)m_arNotifications[0])[NotificationOptionsSubGroup.Flash];

			m_mySettings.NewChatReqSound = ((Notification)m_arNotifications[1])[NotificationOptionsSubGroup.Sound];
			m_mySettings.NewChatReqWindow = ((Notification)m_arNotifications[1])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.NewChatReqFlash = ((Notification)m_arNotifications[1])[NotificationOptionsSubGroup.Flash];

			m_mySettings.ChatReqAccptSound = ((Notification)m_arNotifications[2])[NotificationOptionsSubGroup.Sound];
			m_mySettings.ChatReqAccptWnd = ((Notification)m_arNotifications[2])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.ChatReqAccptFlash = ((Notification)m_arNotifications[2])[NotificationOptionsSubGroup.Flash];

			m_mySettings.ChatSegmentSound = ((Notification)m_arNotifications[3])[NotificationOptionsSubGroup.Sound];
			m_mySettings.ChatSegmentWnd = ((Notification)m_arNotifications[3])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.ChatSegmentFlash = ((Notification)m_arNotifications[3])[NotificationOptionsSubGroup.Flash];

            m_mySettings.OperatorJoinSound = ((Notification)m_arNotifications[4])[NotificationOptionsSubGroup.Sound];
            m_mySettings.OperatorJoinWnd = ((Notification)m_arNotifications[4])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.OperatorJoinFlash = ((Notification)m_arNotifications[4])[NotificationOptionsSubGroup.Flash];

            m_mySettings.CoachJoinChatSound = ((Notification)m_arNotifications[5])[NotificationOptionsSubGroup.Sound];
            m_mySettings.CoachJoinChatWnd = ((Notification)m_arNotifications[5])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.CoachJoinChatFlash = ((Notification)m_arNotifications[5])[NotificationOptionsSubGroup.Flash];

            m_mySettings.OperatorLeavesChatSound = ((Notification)m_arNotifications[6])[NotificationOptionsSubGroup.Sound];
            m_mySettings.OperatorLeavesChatWnd = ((Notification)m_arNotifications[6])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.OperatorLeavesChatFlash = ((Notification)m_arNotifications[6])[NotificationOptionsSubGroup.Flash];

			m_mySettings.ChatEndedSound = ((Notification)m_arNotifications[7])[NotificationOptionsSubGroup.Sound];
			m_mySettings.ChatEndedWnd = ((Notification)m_arNotifications[7])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.ChatEndedFlash = ((Notification)m_arNotifications[7])[NotificationOptionsSubGroup.Flash];

			m_mySettings.ChatTransferToOrFromMeSound = ((Notification)m_arNotifications[8])[NotificationOptionsSubGroup.Sound];
			m_mySettings.ChatTransferToOrFromMeWnd = ((Notification)m_arNotifications[8])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.ChatTransferToOrFromMeFlash = ((Notification)m_arNotifications[8])[NotificationOptionsSubGroup.Flash];

			m_mySettings.ChatTransferToOrFromOthersSound = ((Notification)m_arNotifications[9])[NotificationOptionsSubGroup.Sound];
			m_mySettings.ChatTransferToOrFromOthersWnd = ((Notification)m_arNotifications[9])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.ChatTransferToOrFromOthersFlash = ((Notification)m_arNotifications[9])[NotificationOptionsSubGroup.Flash];

			m_mySettings.OperatorStatusSound = ((Notification)m_arNotifications[10])[NotificationOptionsSubGroup.Sound];
			m_mySettings.OperatorStatusWnd = ((Notification)m_arNotifications[10])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.OperatorStatusFlash = ((Notification)m_arNotifications[10])[NotificationOptionsSubGroup.Flash];

			m_mySettings.OperatorIMSound = ((Notification)m_arNotifications[11])[NotificationOptionsSubGroup.Sound];
			m_mySettings.OperatorIMWnd = ((Notification)m_arNotifications[11])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.OperatorIMFlash = ((Notification)m_arNotifications[11])[NotificationOptionsSubGroup.Flash];

			m_mySettings.QueueStatusSound = ((Notification)m_arNotifications[12])[NotificationOptionsSubGroup.Sound];
			m_mySettings.QueueStatusWnd = ((Notification)m_arNotifications[12])[NotificationOptionsSubGroup.NotifyWnd];
            m_mySettings.QueueStatusFlash = ((Notification)m_arNotifications[12])[NotificationOptionsSubGroup.Flash];


		}
		/// <summary>
		/// Writes the current options to the trace listeners, with one line per notification
		/// showing its Sound, NotifyWnd and Flash flags as 1 or 0.
		/// </summary>
		internal void TraceOptions()
		{
			Trace.WriteLine("Options settings:\r\n");
			Trace.WriteLine(SpellCheckChatName + " -\t" + this.SpellCheckChat);
			Trace.WriteLine(SpellCheckIMName + " -\t" + this.SpellCheckIM);
			Trace.WriteLine(MinimizeOnCloseName + " -\t" + this.MinimizeOnClose);
			// When the timeout is off, this prints TimeSpan.MinValue in seconds, which is a large
			// negative number.
			Trace.WriteLine(AwayTimeoutName + " -\t" + this.UsingAwayTimeout + ": " + this.AwayTimeout.TotalSeconds);

			Trace.WriteLine("Notifications: Sound, NotifyWnd, Flash");
			foreach (Notification  notification in m_arNotifications)
			{
				string displayName = String.Format("\t{0} ({1})", notification.DisplayName, notification.Group.ToString());
				// Padding to 40 characters lines up the flag columns, so a tab plus "New Visitor
				// (NewVisitor)" is followed by, say, "1 1 0"; names longer than 40 characters push
				// their flags to the right.
				displayName = displayName.PadRight(40, ' ');
				Trace.WriteLine(String.Format("{0}{1} {2} {3}",
					displayName,
                    notification[NotificationOptionsSubGroup.Sound] ? "1" : "0",
                    notification[NotificationOptionsSubGroup.NotifyWnd] ? "1" : "0",
                    notification[NotificationOptionsSubGroup.Flash] ? "1" : "0"));
			}
			Trace.WriteLine("");
		}
		#endregion

		#region Private instance methods
		/// <summary>
		/// Does the reverse of SaveUpdatedNotifications: it pushes each stored Sound, window and
		/// Flash flag into the entry at the same fixed position, overwriting the all-on defaults
		/// from the Notification constructor.
		/// </summary>
		private void InitialSetNotificationOptions()
		{
			((Notification)m_arNotifications[0]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.NewVisitorSound);
			((Notification)m_arNotifications[0]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.NewVisitorWindow);
			((Notification)m_arNotifications[0]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.NewVisitorFlash);

			((Notification)m_arNotifications[1]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.NewChatReqSound);
			((Notification)m_arNotifications[1]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.NewChatReqWindow);
			((Notification)m_arNotifications[1]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.NewChatReqFlash);

			((Notification)m_arNotifications[2]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.ChatReqAccptSound);
			((Notification)m_arNotifications[2]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.ChatReqAccptWnd);
			((Notification)m_arNotifications[2]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.ChatReqAccptFlash);

			((Notification)m_arNotifications[3]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.ChatSegmentSound);
			((Notification)m_arNotifications[3]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.ChatSegmentWnd);
			((Notification)m_arNotifications[3]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.ChatSegmentFlash);

			((Notification)m_arNotifications[4]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.OperatorJoinSound);
			((Notification)m_arNotifications[4]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.OperatorJoinWnd);
            ((Notification)m_arNotifications[4]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.OperatorJoinFlash);

            ((Notification)m_arNotifications[5]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.CoachJoinChatSound);
			((Notification)m_arNotifications[5]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.CoachJoinChatWnd);
            ((Notification)m_arNotifications[5]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.CoachJoinChatFlash);
			
            ((Notification)m_arNotifications[6]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.OperatorLeavesChatSound);
			((Notification)m_arNotifications[6]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.OperatorLeavesChatWnd);
            ((Notification)m_arNotifications[6]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.OperatorLeavesChatFlash);

			((Notification)m_arNotifications[7]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.ChatEndedSound);
			((Notification)m_arNotifications[7]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.ChatEndedWnd);
            ((Notification)m_arNotifications[7]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.ChatEndedFlash);

			((Notification)m_arNotifications[8]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.ChatTransferToOrFromMeSound);
			((Notification)m_arNotifications[8]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.ChatTransferToOrFromMeWnd);
            ((Notification)m_arNotifications[8]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.ChatTransferToOrFromMeFlash);

			((Notification)m_arNotifications[9]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.ChatTransferToOrFromOthersSound);
			((Notification)m_arNotifications[9]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.ChatTransferToOrFromOthersWnd);
            ((Notification)m_arNotifications[9]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.ChatTransferToOrFromOthersFlash);

			((Notification)m_arNotifications[10]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.OperatorStatusSound);
			((Notification)m_arNotifications[10]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.OperatorStatusWnd);
            ((Notification)m_arNotifications[10]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.OperatorStatusFlash);

			((Notification)m_arNotifications[11]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.OperatorIMSound);
			((Notification)m_arNotifications[11]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.OperatorIMWnd);
            ((Notification)m_arNotifications[11]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.OperatorIMFlash);

			((Notification)m_arNotifications[12]).SetNotification(NotificationOptionsSubGroup.Sound, m_mySettings.QueueStatusSound);
			((Notification)m_arNotifications[12]).SetNotification(NotificationOptionsSubGroup.NotifyWnd, m_mySettings.QueueStatusWnd);
            ((Notification)m_arNotifications[12]).SetNotification(NotificationOptionsSubGroup.Flash, m_mySettings.QueueStatusFlash);

		}
		#endregion
	}
}
