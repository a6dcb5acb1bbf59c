/*
 * Keeps one chat queue's live state: the survey forms keyed by ChatSurveyType, four status images,
 * and counts of the operators active in the queue who are Online, Back in five or Out for lunch.
 * AddOperator subscribes the queue's two handlers to an operator's events. Those handlers then
 * adjust the counts as the operator signs in or out of the queue or changes availability.
 * RemoveOperator unsubscribes and takes the operator's share back out of the counts. StatusImage
 * reads the counts to pick the image shown. Preview survey types sit in the same dictionary beside
 * the live ones until GetTempSurveyPersistObject hands them to PersistTempSurvey, which installs
 * them through RemoveTempSurvey, AddTempSurvey and MakeTempSurveyLive.
 */
using System;


namespace FenvaLio.SightMax
{
	public class ChatQueue
	{
		/// <summary>
		/// Selects which of the four stored images SetImage and GetImage act on; Away is also the
		/// fallback image in StatusImage.
		/// </summary>
		public enum QueueImage
		{
			Online = 0,
			Away,
			Lunch,
			BackInFive,
		}

		#region Private members
		private Site						m_Site;
		private int							m_nQueueID;
		private string						m_sQueueName;
		private string						m_sEmail;
		private ACDType						m_ACDType;
		private byte[]						m_ImageOnline;
		private byte[]						m_ImageAway;
		private byte[]						m_ImageLunch;
		private byte[]						m_ImageBackInFive;
		private string						m_sChatStyle;
		/// <summary>
		/// Number of operators active in this queue whose availability is Online. It is raised by
		/// Interlocked.Increment and lowered under lock(this), clamped at zero. The two counts
		/// below follow the same rules for Back in five and Out for lunch.
		/// </summary>
		private int							m_StatusOnlineCount;
		private int							m_StatusBackInFiveCount;
		private int							m_StatusLunchCount;
		/// <summary>
		/// Maps ChatSurveyType to SurveyForm, one form per type, live and preview types alike;
		/// every survey method except LoadSurveyForm locks its SyncRoot.
		/// </summary>
		private System.Collections.Specialized.ListDictionary m_SurveyForms;

		/// <summary>
		/// Handler delegates built once per queue, so AddOperator and RemoveOperator attach and
		/// detach the same instances.
		/// </summary>
		private Operator.OperatorAvailabilityChangedEventHandler _onOperatorAvailabilityChangedDelegate;
		private Operator.ActiveQueueStatusChangedEventHandler _onActiveQueueStatusChangedDelegate;
		#endregion

		/// <summary>
		/// Stores all four image arrays as given, without copying them; all three counts start at
		/// zero.
		/// </summary>
		public ChatQueue( Site site, int nQueueID, string sName, string sEmail, ACDType ACDType, byte[] ImageOnline, byte[] ImageAway, byte[] ImageBackIn5, byte[] ImageLunch, string sChatStyle )
		{
			m_Site						= site;
			m_nQueueID					= nQueueID;
			m_sQueueName				= sName;
			m_sEmail					= sEmail;
			m_ACDType					= ACDType;
			m_ImageOnline				= ImageOnline;
			m_ImageAway					= ImageAway;
			m_ImageLunch				= ImageLunch;
			m_ImageBackInFive			= ImageBackIn5;
			m_StatusOnlineCount			= 0;
			m_StatusBackInFiveCount		= 0;
			m_StatusLunchCount			= 0;
			m_sChatStyle				= sChatStyle;

			m_SurveyForms = new System.Collections.Specialized.ListDictionary();

			_onOperatorAvailabilityChangedDelegate = new FenvaLio.SightMax.Operator.OperatorAvailabilityChangedEventHandler( OnOperatorAvailabilityChanged );
			_onActiveQueueStatusChangedDelegate = new FenvaLio.SightMax.Operator.ActiveQueueStatusChangedEventHandler( OnActiveQueueStatusChanged );
		}


		/// <summary>
		/// Email and the four images are not set here and stay null, so GetImage and StatusImage
		/// return null until SetImage fills them.
		/// </summary>
		public ChatQueue( Site site, int nQueueID, string sName, ACDType ACDType, string sChatStyle )
		{
			m_Site						= site;
			m_nQueueID					= nQueueID;
			m_sQueueName				= sName;
			m_ACDType					= ACDType;
			m_StatusOnlineCount			= 0;
			m_StatusBackInFiveCount		= 0;
			m_StatusLunchCount			= 0;
			m_SurveyForms				= new System.Collections.Specialized.ListDictionary();

			System.Diagnostics.Trace.WriteLine( "LOADING CHAT STYLE ON QUEUE ID:" + nQueueID + "\r\n" + sChatStyle);
			m_sChatStyle				= sChatStyle;

			_onOperatorAvailabilityChangedDelegate = new FenvaLio.SightMax.Operator.OperatorAvailabilityChangedEventHandler( OnOperatorAvailabilityChanged );
			_onActiveQueueStatusChangedDelegate = new FenvaLio.SightMax.Operator.ActiveQueueStatusChangedEventHandler( OnActiveQueueStatusChanged );
		}

		public override string ToString()
		{
			return QueueName;
		}

		///////////////////////////////////////////////////
		// Methods for managing survey forms
		public SurveyForm GetSurveyForm(ChatSurveyType type)
		{
			// Hands back Clone() of the stored form, not the stored instance. A type with no
			// loaded form gives null from the dictionary, and the Clone call then throws
			// NullReferenceException.
			SurveyForm survey;

			lock( m_SurveyForms.SyncRoot )
			{
				survey = ((SurveyForm)m_SurveyForms[type]).Clone();
				System.Diagnostics.Trace.WriteLine( string.Format("ChatQueue.GetSurveyForm - Getter for survey type {0} with an id of {1}", type, survey.SurveyID) );
			} // lock

			return survey;
		}


		public void LoadSurveyForm(ChatSurveyType SurveyType, System.Data.DataSet dsSurvey, string sQueueEmail)
		{
			System.Diagnostics.Trace.WriteLine( "ChatQueue.LoadSurveyForm() - Loading form type: " + SurveyType.ToString() + " on site " + 
				m_Site.SiteName + ",  queue "  + m_sQueueName );

			// ListDictionary.Add throws ArgumentException when the key already exists, so the old
			// form is removed first; Remove on a missing key does nothing.
			m_SurveyForms.Remove( SurveyType );

			SurveyForm survey = new SurveyForm( SurveyType, sQueueEmail, dsSurvey );
			System.Diagnostics.Trace.WriteLine( string.Format("ChatQueue.LoadSurveyForm() - Survey id {0}", survey.SurveyID) );
			m_SurveyForms.Add( SurveyType, survey );
		}

		#region Methods dealing with sign in/out of Operators
		/////////////////////////////////////////////////////////
		// Methods to support tracking sign in/out of operators
		//
		public void AddOperator(int siteID, Operator op)
		{
			// Only subscribes; no count changes here, so the operator is counted later, when its
			// events report signing in to this queue or a change of availability.
			System.Diagnostics.Trace.WriteLine("ChatQueue.AddOperator() - Operator availability: " + op.Availability );
			op.OperatorAvailabilityChanged += _onOperatorAvailabilityChangedDelegate;
			op.ActiveQueueStatusChanged += _onActiveQueueStatusChangedDelegate;
		}


		public void RemoveOperator(int siteID, Operator op)
		{
			// Unsubscribes first, then takes the operator out of the count for its current
			// availability, but only while it is still active in this queue; Away, Offline and any
			// other availability touch no count.
			op.OperatorAvailabilityChanged -= _onOperatorAvailabilityChangedDelegate;
			op.ActiveQueueStatusChanged -= _onActiveQueueStatusChangedDelegate;

			OperatorAvailability lastAvailability = op.Availability;

			if(		op.IsActiveInQueue(siteID, m_nQueueID) )
			{
				switch( lastAvailability )
				{
					case OperatorAvailability.Online:
						DecrementStatusOnlineCount();
						break;

					case OperatorAvailability.BackInFive:
						DecrementStatusBackInFiveCount();
						break;

					case OperatorAvailability.OutForLunch:
						DecrementStatusLunchCount();
						break;
				}
			}
		}
		#endregion



		#region Methods for image support
		//////////////////////////
		// Image support methods
		//
		public void SetImage(QueueImage ci, byte[] img )
		{
			lock( this )
			{
				switch( ci )
				{
					case QueueImage.Online:
						// Copies img into a new array, so later writes to the caller's array do
						// not alter the stored image; a null img throws NullReferenceException at
						// img.Length.
						m_ImageOnline = new byte[img.Length];
						img.CopyTo( m_ImageOnline, 0 );
						break;

					case QueueImage.Away:
						m_ImageAway = new byte[img.Length];
						img.CopyTo( m_ImageAway, 0 );
						break;

					case QueueImage.Lunch:
						m_ImageLunch = new byte[img.Length];
						img.CopyTo( m_ImageLunch, 0 );
						break;

					case QueueImage.BackInFive:
						m_ImageBackInFive = new byte[img.Length];
						img.CopyTo( m_ImageBackInFive, 0 );
						break;
				}
			}
		}


		public byte[] GetImage(QueueImage ci)
		{
			// Returns the stored array itself, not a copy, or null for an image never set.
			byte[] ret = null;
			lock( this )
			{
				switch( ci )
				{
					case QueueImage.Online:
						ret = m_ImageOnline;
						break;

					case QueueImage.Away:
						ret = m_ImageAway;
						break;

					case QueueImage.Lunch:
						ret = m_ImageLunch;
						break;

					case QueueImage.BackInFive:
						ret = m_ImageBackInFive;
						break;
				}
			}
		
			return ret;
		}

		#endregion
			

		#region Support for temporary surveys
		public bool AddTempSurvey(ChatSurveyType type, SurveyForm tempSurvey)
		{
			// Stores tempSurvey only when no form exists for type and reports whether it did; an
			// existing form is kept, so a replacement needs RemoveTempSurvey first, as
			// PersistTempSurvey does.
			bool fAdded = false;

			lock( m_SurveyForms.SyncRoot )
			{
				SurveyForm existingSurvey = (SurveyForm)m_SurveyForms[type];
				if( null == existingSurvey )
				{
					System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.AddTempSurvey() - Adding temp survey of type {0} with a survey id if {1}", type, tempSurvey.SurveyID ) );
					m_SurveyForms[type] = tempSurvey;
					fAdded = true;
				}
				else
				{
					System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.AddTempSurvey() - NOT adding temp survey of type {0} with a survey id if {1}", type, tempSurvey.SurveyID ) );
				}
			} // lock

			return fAdded;
		}


		public void RemoveTempSurvey( ChatSurveyType type )
		{
			lock( m_SurveyForms.SyncRoot )
			{
				System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.RemoveTempSurvey() - Removing chat of type {0}", type ));
				// Removing a type that is not stored does nothing.
				m_SurveyForms.Remove( type );
			} // lock
		}


		public PersistTempSurvey GetTempSurveyPersistObject( ChatSurveyType tempSurveyType, string sqlConn )
		{
			// Pairs the preview form with the SurveyID of the live form of the matching type,
			// PreChat for PreChatPreview and Offline for OfflinePreview. The live form must be
			// loaded, or reading its SurveyID throws NullReferenceException. Any other type throws
			// ArgumentOutOfRangeException.
			PersistTempSurvey persistObj = null;

			lock( m_SurveyForms.SyncRoot )
			{
				switch( tempSurveyType )
				{
					case ChatSurveyType.PreChatPreview:
					{
						SurveyForm survey			= (SurveyForm)m_SurveyForms[ChatSurveyType.PreChat];
						int originalSurveyID		= survey.SurveyID;

						SurveyForm tempSurveyToPersist = (SurveyForm)m_SurveyForms[ChatSurveyType.PreChatPreview];

						persistObj = new PersistTempSurvey( originalSurveyID, m_nQueueID, tempSurveyToPersist, ChatSurveyType.PreChatPreview, this, sqlConn );
						
						System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.GetTempSurveyPersistObject() - Current Pre-chat survey id {0}", originalSurveyID ));
						break;
					}
					
					case ChatSurveyType.OfflinePreview:
					{
						SurveyForm survey			= (SurveyForm)m_SurveyForms[ChatSurveyType.Offline];
						int originalSurveyID		= survey.SurveyID;

						SurveyForm tempSurveyToPersist = (SurveyForm)m_SurveyForms[ChatSurveyType.OfflinePreview];

						persistObj = new PersistTempSurvey( originalSurveyID, m_nQueueID, tempSurveyToPersist, ChatSurveyType.OfflinePreview, this, sqlConn );
						
						System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.GetTempSurveyPersistObject() - Current Pre-chat survey id {0}", originalSurveyID ));
						break;
					}

					default:
						throw new ArgumentOutOfRangeException( "tempSurveyType", tempSurveyType, "Invalid survey type given" );
				}
			} // lock

			return persistObj;
		}


		public void MakeTempSurveyLive( ChatSurveyType tempSurveyType )
		{
			// Promotes a preview form by retyping it to the live type, storing it over the live
			// entry and dropping the preview key, all under one lock. Example: a PreChatPreview
			// form with SurveyID 42 becomes the PreChat form with SurveyID 42, and the
			// PreChatPreview key disappears.
			lock( m_SurveyForms.SyncRoot )
			{
				switch( tempSurveyType )
				{
					case ChatSurveyType.PreChatPreview:
					{
						SurveyForm tempSurvey = (SurveyForm)m_SurveyForms[ tempSurveyType ];
						if( null == tempSurvey )
							throw new System.InvalidOperationException( "No temp Pre-Chat survey found" );

						tempSurvey.SurveyType = ChatSurveyType.PreChat;

						m_SurveyForms[ChatSurveyType.PreChat] = tempSurvey;
						m_SurveyForms.Remove(ChatSurveyType.PreChatPreview);
						System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.MakeTempSurveyLive() - Making PreChatPreview Live with a survey id of {0}", tempSurvey.SurveyID) );
						break;
					}

					case ChatSurveyType.OfflinePreview:
					{
						SurveyForm tempSurvey = (SurveyForm)m_SurveyForms[ tempSurveyType ];
						if( null == tempSurvey )
							throw new System.InvalidOperationException( "No temp Offline survey found" );

						tempSurvey.SurveyType = ChatSurveyType.Offline;

						m_SurveyForms[ChatSurveyType.Offline] = tempSurvey;
						m_SurveyForms.Remove(ChatSurveyType.OfflinePreview);
						System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.MakeTempSurveyLive() - Making OfflinePreview Live with a survey id of {0}", tempSurvey.SurveyID) );
						break;
					}

					default:
						throw new ArgumentOutOfRangeException( "tempSurveyType", tempSurveyType, "Invalid survey type given" );
				}
			} // lock
		}
		#endregion


		#region Atrributes
		/////////////////////
		// Attributes
		//
		public int SiteID
		{
			// Read from the site on each call rather than stored in the queue.
			get{ return m_Site.SiteID; }
		}


		public int QueueID
		{
			get{ return m_nQueueID; }
		}

		
		public string QueueName
		{
			get{ string sRet;  lock(m_sQueueName){ sRet = m_sQueueName; }  return sRet; }
		}
		
		public string Email
		{
			get{ string s;  lock(this){ s = m_sEmail; } return s; }
			set{ lock(this){ m_sEmail = value; } }
		}

		public string ChatStyle
		{
			get{ string s;  lock(this){ s = m_sChatStyle; } return s; }
			set{ lock(this){ m_sChatStyle = value; } }
		}
		

		public ACDType ACD
		{
			get{ return m_ACDType; }
			set{ m_ACDType = value; }
		}

		/// <summary>
		/// Read without a lock.
		/// </summary>
		public int OperatorsOnline
		{
			get{ return m_StatusOnlineCount; }
		}


		public byte[] StatusImage
		{
			get
			{
				byte[] ret;

				// Picks by priority: an unvalidated site shows Away; otherwise Online if any
				// operator is online, then Back in five, then Lunch, else Away. Example: counts
				// Online 0, BackInFive 2, Lunch 1 give the Back in five image.
				lock( m_Site )
				{
					if( !m_Site.Validated )
					{
						ret = m_ImageAway;
					}
					else
					{
						if( 0 < m_StatusOnlineCount )
						{
							ret = m_ImageOnline;
						}
						else if( 0 < m_StatusBackInFiveCount )
						{
							System.Diagnostics.Trace.WriteLine("ChatQueue retreiving image m_ImageBackInFive");
							ret = m_ImageBackInFive;
						}
						else if( 0 < m_StatusLunchCount )
						{
							System.Diagnostics.Trace.WriteLine("ChatQueue retreiving image m_StatusLunchCount");
							ret = m_ImageLunch;
						}
						else
						{
							ret = m_ImageAway;
						}
					}
				} // lock

				return ret;
			}
		}

		#endregion



		#region Private methods
		//////////////////////
		// PRIVATE

		private void TempTrace()
		{
			// Writes the queue's three counts to the trace after each change.
			System.Diagnostics.Trace.WriteLine( 
				string.Format( "   ChatQueue {0} ({1}) - Online count: {2},  Back in five count: {3},  Lunch count {4}",
				m_sQueueName, m_nQueueID, m_StatusOnlineCount, m_StatusBackInFiveCount, m_StatusLunchCount )
				);
		}

		private void IncrementStatusOnlineCount()
		{
			// Interlocked.Increment makes the add atomic without taking lock(this).
			System.Threading.Interlocked.Increment( ref m_StatusOnlineCount );
			TempTrace();
		}

		
		private void DecrementStatusOnlineCount()
		{
			// Subtracts one and clamps at zero, so a decrement from 0 leaves 0 rather than -1.
			lock(this)
			{
				if( ( m_StatusOnlineCount = m_StatusOnlineCount - 1) < 0)
					m_StatusOnlineCount = 0;
			}

			TempTrace();
		}


		private void IncrementStatusBackInFiveCount()
		{
			System.Threading.Interlocked.Increment( ref m_StatusBackInFiveCount );
			TempTrace();
		}

		
		private void DecrementStatusBackInFiveCount()
		{
			lock(this)
			{
				if( ( m_StatusBackInFiveCount = m_StatusBackInFiveCount - 1) < 0)
					m_StatusBackInFiveCount = 0;
			}

			TempTrace();
		}


		private void IncrementStatusLunchCount()
		{
			System.Threading.Interlocked.Increment( ref m_StatusLunchCount );
			TempTrace();
		}

		
		private void DecrementStatusLunchCount()
		{
			lock(this)
			{
				if( ( m_StatusLunchCount = m_StatusLunchCount - 1) < 0)
					m_StatusLunchCount = 0;
			}

			TempTrace();
		}


		private void OnActiveQueueStatusChanged(object sender, FenvaLio.SightMax.Operator.ActiveQueueStatusChangedEventArgs args)
		{
			// Events about other queues are ignored. Signing in adds the operator to the count for
			// its current availability, and signing out removes it; Away and Offline change no
			// count.
			if( QueueID == args.QueueID )
			{
				Operator op = sender as Operator;
				if( args.SigningIn )
				{
					switch( op.Availability )
					{
						case OperatorAvailability.Online:
							IncrementStatusOnlineCount();
							break;

						case OperatorAvailability.BackInFive:
							IncrementStatusBackInFiveCount();
							break;

						case OperatorAvailability.OutForLunch:
							IncrementStatusLunchCount();
							break;
					}
				}
				else
				{
					switch( op.Availability )
					{
						case OperatorAvailability.Online:
							DecrementStatusOnlineCount();
							break;

						case OperatorAvailability.BackInFive:
							DecrementStatusBackInFiveCount();
							break;

						case OperatorAvailability.OutForLunch:
							DecrementStatusLunchCount();
							break;
					}
				}
			}
		}


		private void OnOperatorAvailabilityChanged(object sender, System.EventArgs args)
		{
			// Skips the update when the operator is not active in this queue, when availability
			// did not change, or when it moved between Away and Offline, since neither state is
			// counted. Otherwise the new state's count rises by one and the previous state's count
			// falls by one. Example: Online to OutForLunch raises Lunch and lowers Online; Online
			// to Away only lowers Online.
			Operator op = sender as Operator;
			bool fContainsQueue = op.ActiveQueueIDs.Contains(QueueID);
			if(		!fContainsQueue
				||	op.Availability == op.PrevAvailability 
				||	OperatorAvailability.Away == op.Availability && OperatorAvailability.Offline == op.PrevAvailability
				||	OperatorAvailability.Offline == op.Availability && OperatorAvailability.Away == op.PrevAvailability
				)
			{
				System.Diagnostics.Trace.WriteLine(string.Format( "ChatQueue.OnOperatorAvailabilityChanged() - Not changing. Contains Queue ID: {0},  Availability: {1},  Prev Availability: {2}", fContainsQueue, op.Availability, op.PrevAvailability ));
			}
			else
			{
				switch( op.Availability )
				{
					case OperatorAvailability.Online:
						IncrementStatusOnlineCount();
						break;

					case OperatorAvailability.BackInFive:
						IncrementStatusBackInFiveCount();
						break;

					case OperatorAvailability.OutForLunch:
						IncrementStatusLunchCount();
						break;
				}

				switch( op.PrevAvailability )
				{
					case OperatorAvailability.Online:
						DecrementStatusOnlineCount();
						break;

					case OperatorAvailability.BackInFive:
						DecrementStatusBackInFiveCount();
						break;

					case OperatorAvailability.OutForLunch:
						DecrementStatusLunchCount();
						break;
				}
			}
		}
		#endregion


		public System.Data.DataSet this[ChatSurveyType type]
		{
			get
			{
				// Returns a DataSet.Copy of the form's items, so the caller's changes stay out of
				// the stored form, or null when no form exists for type.
				System.Data.DataSet ret = null;

				lock( m_SurveyForms.SyncRoot )
				{
					SurveyForm theForm = m_SurveyForms[type] as SurveyForm;
					if( null != theForm )
					{
						System.Diagnostics.Trace.WriteLine( string.Format( "ChatQueue.[ChatSurveyType] - returning copy of dataset for survey id {0}", theForm.SurveyID ) );
						ret = theForm.SurveyItemsDataSet.Copy();
					}
				} // lock

				return ret;
			}
		}
	}
}
