/*
 * Wraps the latest server snapshot of one chat (ChatSharedData) together with GUI-side state: the
 * call queue, the owning visitor session, the tree node it is shown under, the operator's unsent
 * draft text and a segment collection. UpdateSharedData is the single path by which a new snapshot
 * replaces the old one; before the swap it records whether the signed-in operator has ever been a
 * participant and raises TypingStatusChanged for operator and visitor typing transitions. The
 * transfer and participation queries read only the current snapshot, comparing operator identities
 * by DataBaseID. Both constructors end by passing their own snapshot to UpdateSharedData, which
 * therefore fires no typing event but does set the participation flag.
 */
using System;
using System.Collections;
using System.Diagnostics;

using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Operator;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.Utility;

using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;


namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    internal class GuiChat
    {
        /// <summary>
        /// Replaced wholesale on every UpdateSharedData call; SetOperatorTypingStatus is the only
        /// method here that edits it in place.
        /// </summary>
        private ChatSharedData m_sharedData;
        private ChatSegmentSharedDataCollection m_Segments;
        private GuiCallQueue m_callQueue;
        private GuiVisitorAgentSession m_Session;
        /// <summary>
        /// Starts as an empty string, not null, so callers can read Length without a null check.
        /// </summary>
        private string m_sUnsentText;
        /// <summary>
        /// Both constructors build this from zero milliseconds; Compare and TimeSinceStart read it
        /// back through GetTimeSpan.
        /// </summary>
        private SmartTimeSpan m_TimeSinceStart;
        /// <summary>
        /// Null for chats built without a request until SetChatNode is called; when set, the node's
        /// Tag points back to this chat.
        /// </summary>
        private RadTreeNode m_Node;
        /// <summary>
        /// Sticky: UpdateSharedData can set it to true but nothing here ever sets it back to false.
        /// </summary>
        private bool m_bDidIParticipate;

        #region Events
        internal delegate void TypingStatusChangedEventHandler(object sender, TypingChangedEventAgrs e);
        internal event TypingStatusChangedEventHandler TypingStatusChanged;
        /// <summary>
        /// With no subscribers the event is null and nothing is raised.
        /// </summary>
        protected virtual void OnTypingStatusChanged(TypingChangedEventAgrs e)
        {
            if (TypingStatusChanged != null)
                TypingStatusChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Takes the call queue and tree node from the chat request and sets the node's Tag back to
        /// this chat, so a tree node can be mapped to its GuiChat.
        /// </summary>
        internal GuiChat(ChatSharedData sharedData, GuiChatRequest request, GuiVisitorAgentSession session)
        {
            long lTicksSinceStart = 0;
            m_sharedData = sharedData;
            m_Segments = new ChatSegmentSharedDataCollection();

            m_callQueue = request.CallQueue;
            m_Session = session;

            m_sUnsentText = "";
            // (uint)(0 / TimeSpan.TicksPerMillisecond) is 0, so the elapsed time starts at zero
            // milliseconds.
            m_TimeSinceStart = new SmartTimeSpan( (uint)(lTicksSinceStart / TimeSpan.TicksPerMillisecond));

            m_Node = request.Node;
            m_Node.Tag = this;
            m_bDidIParticipate = false;
            // Must run last: UpdateSharedData reads m_callQueue.Website and m_Session, so both
            // have to be assigned first.
            UpdateSharedData(sharedData);
        }


        /// <summary>
        /// Looks the call queue up in the session's website by the snapshot's CallQueueID and
        /// leaves the node null for SetChatNode to fill in later.
        /// </summary>
        internal GuiChat(ChatSharedData sharedData, GuiVisitorAgentSession session)
        {
            long lTicksSinceStart = 0;
            m_sharedData = sharedData;
            m_Segments = new ChatSegmentSharedDataCollection();
            m_callQueue = session.Website.CallQueues[sharedData.CallQueueID];

            m_Session = session;
            m_sUnsentText = "";
            m_TimeSinceStart = new SmartTimeSpan((uint)(lTicksSinceStart / TimeSpan.TicksPerMillisecond));

            m_Node = null;
            m_bDidIParticipate = false;
            UpdateSharedData(sharedData);
        }


        #region Public methods

        /// <summary>
        /// Returns true as soon as any participant other than op is typing; op is matched by
        /// DataBaseID, and an empty participant list gives false.
        /// </summary>
        internal bool AreOtherOperaotrsTyping(GuiOperatorAgent /* myself */op)
        {
            foreach (ParticipatingOperatorAgentSharedData operatorData in m_sharedData.ParticipatingOperatorAgents.Values)
            {
                if (operatorData.IsTyping && op.SharedData.DataBaseID != operatorData.OperatorAgentID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the chat owner may withdraw, and only while the chat waits for an operator to act
        /// on a transfer.
        /// </summary>
        internal bool CanWithdrawTransferRequest(GuiOperatorAgent op)
        {
            return ((byte)ChatState.WaitingForOperatorAction == (byte)m_sharedData.State &&
                m_sharedData.ParticipatingOperatorAgents.ChatOwnerParticipant.OperatorAgentID == op.SharedData.DataBaseID);
        }

        /// <summary>
        /// All four must hold: the chat waits for transfer action, op is not already a participant,
        /// op has permissions on this chat's queue, and op is the named transfer recipient.
        /// </summary>
        internal bool CanAcceptTransferRequest(GuiOperatorAgent op)
        {
            return ((byte)ChatState.WaitingForOperatorAction == (byte)m_sharedData.State &&
                !m_sharedData.ParticipatingOperatorAgents.ContainsKey(op.SharedData.DataBaseID) &&
                op.HasCallQueuePermissions(m_callQueue) &&
                m_sharedData.TransferRecipientID == op.SharedData.DataBaseID);
        }

        /// <summary>
        /// This method returns an array of operators who are eligible to take a chat's transfer
        /// This will be based on the call queue rules, op's current availability, existing chat participants, maximum load, and type of chat
        /// </summary>
        /// <returns></returns>
        internal GuiOperatorAgent[] OperatorWhoCanAcceptTransfer(GuiOperatorAgent op)
        {
            // Returns an empty array, never null, unless the chat is waiting for the visitor, has
            // exactly one participant, and that participant is the owner and is op.
            if ((byte)ChatState.WaitingForVisitor != (byte)m_sharedData.State ||
                m_sharedData.ParticipatingOperatorAgents.Count != 1 ||
                m_sharedData.ParticipatingOperatorAgents.ChatOwnerParticipant.OperatorAgentID != op.SharedData.DataBaseID)
            {
                return new GuiOperatorAgent[0];
            }

            GuiCallQueue queue = m_Session.Website.CallQueues[m_sharedData.CallQueueID];
            ArrayList list = new ArrayList();
            // The filter applied is: not op itself, Online availability, and signed in to this
            // chat's call queue.
            foreach (GuiOperatorAgent gop in m_Session.Website.AccountData.Operators.Values)
            {
                if (op != gop && (OperatorAgentAvailability.Online == gop.SharedData.Availability))
                {
                    CallQueuePermission perm = gop.SharedData.Permissions.CallQueuePermissions[m_sharedData.CallQueueID];
                    // A missing permission entry for the queue comes back as null and excludes
                    // that operator.
                    if (perm != null && perm.IsSignedIn)
                    {
                        list.Add(gop);
                    }
                }
            }
            // Sorting uses the operators' own comparison; if it throws, the exception is traced
            // and the list is still returned, in whatever order it then has.
            try
            {
                list.Sort();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            GuiOperatorAgent[] ret = new GuiOperatorAgent[list.Count];
            list.CopyTo(0, ret, 0, list.Count);
            return ret;
        }

        /// <summary>
        /// Accepts null to detach the chat from any node; the Tag back-reference is set only for a
        /// non-null node.
        /// </summary>
        internal void SetChatNode(RadTreeNode tn)
        {
            m_Node = tn;
            if (tn != null)
            {
                m_Node.Tag = this;
            }
        }

        /// <summary>
        /// Edits the participant record inside the current snapshot directly and raises no
        /// TypingStatusChanged event; an ID that is not a participant throws ApplicationException.
        /// </summary>
        internal void SetOperatorTypingStatus(int nOperatorID, bool bTyping)
        {
            foreach (ParticipatingOperatorAgentSharedData data in m_sharedData.ParticipatingOperatorAgents.Values)
            {
                if (data.OperatorAgentID == nOperatorID)
                {
                    if (data.IsTyping != bTyping)
                    {
                        data.IsTyping = bTyping;
                    }
                    return;
                }
            }
            throw new ApplicationException("Unable to set typing status of operator ID " + nOperatorID.ToString() + ": Operator is not participating in this chat");
        }

        /// <summary>
        /// Unlike SetOperatorTypingStatus, a non-participant ID returns false instead of throwing.
        /// </summary>
        internal bool IsOperatorTyping(int nOperatorID)
        {
            foreach (ParticipatingOperatorAgentSharedData data in m_sharedData.ParticipatingOperatorAgents.Values)
            {
                if (data.OperatorAgentID == nOperatorID)
                {
                    return data.IsTyping;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the snapshot being replaced so the caller can compare old and new.
        /// </summary>
        internal ChatSharedData UpdateSharedData(ChatSharedData dataNew)
        {
            ChatSharedData oldData = m_sharedData;

            foreach (ParticipatingOperatorAgentSharedData data in dataNew.ParticipatingOperatorAgents.Values)
            {
                // Each participant is resolved to an operator object and compared by reference
                // with the signed-in operator (Me).
                GuiOperatorAgent op = m_callQueue.Website.AccountData.Operators[data.OperatorAgentID];
                if (false == m_bDidIParticipate && m_Session.Website.AccountData.Me == op)
                {
                    m_bDidIParticipate = true;
                }
            }
            // Operator typing is judged as "anyone typing" on each side, so if operator A stops
            // while B starts in the same update, both sides are true and no operator event fires.
            TypingStateChange oldState = DidOperatorTypingStatusChange(dataNew);
            if (TypingStateChange.NoChange != oldState)
            {
                TypingChangedEventAgrs args = new TypingChangedEventAgrs(oldState, dataNew);
                OnTypingStatusChanged(args);
            }

            // Visitor transitions are checked separately, so one update can raise up to two
            // events, operator first then visitor; handlers still see the old snapshot through
            // SharedData and the new one in the event args, because the swap happens after.
            if (m_sharedData.IsVisitorTyping != dataNew.IsVisitorTyping)
            {
                oldState = (m_sharedData.IsVisitorTyping) ? TypingStateChange.VisitorStoppedTyping : TypingStateChange.VisitorStartedTyping;
                TypingChangedEventAgrs args = new TypingChangedEventAgrs(oldState, dataNew);
                OnTypingStatusChanged(args);

            }
            m_sharedData = dataNew;
            return oldData;
        }



        /// <summary>
        /// Sorts longer-running chats first: with 5000 ms here and 2000 ms on the other chat the
        /// result is -1, so this chat comes before it; equal times give 0.
        /// </summary>
        internal int Compare(GuiChat chat)
        {
            double dThisTicksSinch = 0, dArgTicksSinch;
            TimeSpan tsSinceStart = m_TimeSinceStart.GetTimeSpan();

            dThisTicksSinch = tsSinceStart.TotalMilliseconds;
            dArgTicksSinch = chat.TimeSinceStart.TotalMilliseconds;
            if (dThisTicksSinch > dArgTicksSinch)
                return -1;
            else if (dThisTicksSinch < dArgTicksSinch)
                return 1;
            else
                return 0;
        }

        internal void ClearNewSpooledSegments()
        {
            
        }

        /// <summary>
        /// The participant collection is keyed by operator DataBaseID.
        /// </summary>
        internal bool IsParticipating(GuiOperatorAgent op)
        {
            return m_sharedData.ParticipatingOperatorAgents.ContainsKey(op.SharedData.DataBaseID);
        }

        #endregion

        #region Private CHAT methods

        /// <summary>
        /// Collapses each snapshot to "is any operator typing" and reports only a change in that
        /// flag: false to true is OperatorStartedTyping, true to false is OperatorStoppedTyping.
        /// </summary>
        private TypingStateChange DidOperatorTypingStatusChange(ChatSharedData dataNew)
        {
            bool bOld = false;
            bool bNew = false;

            foreach (ParticipatingOperatorAgentSharedData data in m_sharedData.ParticipatingOperatorAgents.Values)
            {
                if (data.IsTyping)
                {
                    bOld = true;
                    break;
                }
            }
            foreach (ParticipatingOperatorAgentSharedData data in dataNew.ParticipatingOperatorAgents.Values)
            {
                if (data.IsTyping)
                {
                    bNew = true;
                    break;
                }
            }


            if (bOld == bNew)
                return TypingStateChange.NoChange;
            else if (!bOld)
                return TypingStateChange.OperatorStartedTyping;
            else
                return TypingStateChange.OperatorStoppedTyping;
        }

        #endregion


        #region Public Properties                

        /// <summary>
        /// Counts every participant, the signed-in operator included, unlike
        /// AreOtherOperaotrsTyping.
        /// </summary>
        internal bool IsAnOperatorTyping2
        {
            get
            {
                foreach (ParticipatingOperatorAgentSharedData data in m_sharedData.ParticipatingOperatorAgents.Values)
                {
                    if (data.IsTyping)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Null when the snapshot has no owner participant.
        /// </summary>
        internal GuiOperatorAgent ChatOwner
        {
            get
            {
                ParticipatingOperatorAgentSharedData data = m_sharedData.ParticipatingOperatorAgents.ChatOwnerParticipant;
                if (data != null)
                {
                    return Session.Website.AccountData.Operators[data.OperatorAgentID];
                }
                return null;
            }
        }

        internal GuiVisitorAgentSession Session
        {
            get
            {
                return m_Session;
            }
        }

        internal bool DidIParticipate
        {
            get
            {
                return m_bDidIParticipate;
            }
        }


        internal RadTreeNode Node
        {
            get
            {
                return m_Node;
            }
        }



        /// <summary>
        /// Replacing the queue changes which website the operator lookups in UpdateSharedData,
        /// TransferInitiator and TransferRecipient use, and which queue CanAcceptTransferRequest
        /// checks permissions against.
        /// </summary>
        internal GuiCallQueue CallQueue
        {
            get
            {
                return m_callQueue;
            }
            set
            {
                m_callQueue = value;
            }
        }

        /// <summary>
        /// Reports the coach flag of the signed-in operator's participant record; false if that
        /// operator is not participating.
        /// </summary>
        internal bool IsCoach
        {
            get
            {
                int nOperatorID = m_Session.Website.AccountData.Me.SharedData.DataBaseID;
                foreach (ParticipatingOperatorAgentSharedData operatorData in m_sharedData.ParticipatingOperatorAgents.Values)
                {
                    if (nOperatorID == operatorData.OperatorAgentID)
                    {
                        return operatorData.IsCoach;
                    }
                }
                return false;
            }
        }


        internal string UnsentText
        {
            get
            {
                return m_sUnsentText;
            }
            set
            {
                m_sUnsentText = value;
            }
        }

        internal ChatSharedData SharedData
        {
            get
            {
                return m_sharedData;
            }
        }

        internal ChatSegmentSharedDataCollection Segments
        {
            get
            {
                return m_Segments;
            }
        }

        /// <summary>
        /// Recomputed from the SmartTimeSpan on every read.
        /// </summary>
        internal TimeSpan TimeSinceStart
        {
            get
            {
                return m_TimeSinceStart.GetTimeSpan();
            }
        }

        public DateTime StartTime
        {
            get
            {
                return SharedData.StartTime;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return SharedData.EndTime;
            }
        }

        public string ChatName
        {
            get
            {
                return SharedData.Name;
            }
        }

        public int CallQueueID
        {
            get
            {
                return this.SharedData.CallQueueID;
            }
        }

        /// <summary>
        /// A closed chat reads "Name (Ended)"; otherwise participants are joined in sequence order,
        /// so a chat named "Chat 7" with Op1 and Op2 reads "Chat 7 (Op1, Op2)", and with no
        /// participants just "Chat 7".
        /// </summary>
        internal string FullyFormattedName
        {
            get
            {
                if ((byte)ChatState.Closed == (byte)m_sharedData.State)
                {
                    return string.Format("{0} (Ended)", m_sharedData.Name);
                }
                else
                {
                    string sParticipatingNames = "";
                    foreach (ParticipatingOperatorAgentSharedData data in m_sharedData.ParticipatingOperatorAgents.SequencedParticipants)
                    {
                        if (sParticipatingNames.Length == 0)
                        {
                            sParticipatingNames = data.Name;
                        }
                        else
                        {
                            sParticipatingNames = sParticipatingNames + ", " + data.Name;
                        }
                    }
                    if (sParticipatingNames.Length > 0)
                    {
                        return string.Format("{0} ({1})", m_sharedData.Name, sParticipatingNames);
                    }
                    else
                    {
                        return m_sharedData.Name;
                    }
                }

            }
        }

        /// <summary>
        /// Resolved only while the chat waits for transfer action; in any other state this returns
        /// null.
        /// </summary>
        internal GuiOperatorAgent TransferInitiator
        {
            get
            {
                if ((byte)ChatState.WaitingForOperatorAction == (byte)m_sharedData.State)
                {
                    return m_callQueue.Website.AccountData.Operators[m_sharedData.TransferInitiatorID];
                }
                return null;
            }
        }

        /// <summary>
        /// Same state rule as TransferInitiator, using TransferRecipientID.
        /// </summary>
        internal GuiOperatorAgent TransferRecipient
        {
            get
            {
                if ((byte)ChatState.WaitingForOperatorAction == (byte)m_sharedData.State)
                {
                    return m_callQueue.Website.AccountData.Operators[m_sharedData.TransferRecipientID];
                }
                return null;
            }
        }
        #endregion


        #region Notifications

        /// <summary>
        /// Byte-backed, with values 0 to 4 in declaration order.
        /// </summary>
        internal enum TypingStateChange: byte
        {
            NoChange = 0,
            OperatorStartedTyping,
            OperatorStoppedTyping,
            VisitorStartedTyping,
            VisitorStoppedTyping
        }
        /// <summary>
        /// Carries the kind of change and the new snapshot, which handlers receive before the
        /// chat's own SharedData is replaced.
        /// </summary>
        internal class TypingChangedEventAgrs : System.EventArgs
        {

            internal readonly TypingStateChange Change;
            internal readonly ChatSharedData SharedData;
            internal TypingChangedEventAgrs(TypingStateChange change, ChatSharedData data)
            {
                Change = change;
                SharedData = data;
            }
        }

        #endregion
    }

}
