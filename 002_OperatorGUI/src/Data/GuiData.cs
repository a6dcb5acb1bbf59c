/*
 * Keeps the operator client's in-memory model of one account (websites, call queues, operators,
 * visitors and their sessions, chat requests, chats, rules and canned responses) inside a
 * GuiAccountData instance, and carries every call this client makes to the server over WCF channel
 * factories. Initialize builds those factories and seeds the model. LoginFinished then starts a
 * thread-pool loop that polls Sync with the last version number and raises
 * ProcessNewDataFromServer with each spool it receives. The New*Data methods merge single
 * shared-data records into the model; each returns the matching gui object and, where it has one,
 * the shared data it replaced. Operator actions open a short-lived client for each call and change
 * local state only after the call returns. Their failures go through RemotingCallExceptions, which
 * logs, shows a message box and may raise ServerSyncTimeout and stop the polling loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Operator;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Diagnostics;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.Remoting;
using FenvaLio.SightMax.Utility;
using Image = System.Drawing.Image;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM;
using FenvaLio.SightMax.Website;
using FenvaLio.SightMax.Reports;

namespace FenvaLio.SightMax.OperatorGUIv3.Data
{
  /// <summary>
  /// One instance holds a single operator's login. Public methods are called from the UI thread.
  /// The sync loop and the chat-history worker run on thread-pool threads and raise events from
  /// there.
  /// </summary>
  internal class GuiData
  {
    private Thread                    m_ServerSyncDataThread;
    /// <summary>
    /// Owns all account model state. Every lookup, merge and removal in this class reads or changes
    /// this object. It also supplies the SID that is passed on every server call.
    /// </summary>
    private GuiAccountData            m_AccountData;

    /// <summary>
    /// An int rather than a bool so it can be read and written through Interlocked (see
    /// LoggingOut). 1 means a logout is in progress and 0 means it is not.
    /// </summary>
    private int                       m_LoggingOut;
    /// <summary>
    /// Tick time of the last successful Sync reply, or of Initialize. The sync loop's error paths
    /// subtract it from the current tick count and compare the result against m_ServerTimeout to
    /// decide whether to retry or give up.
    /// </summary>
    private PointInTime               m_LastServerActivity;
    /// <summary>
    /// The constructor sets 120 seconds. Initialize replaces it with the operator timeout in
    /// seconds that it is given.
    /// </summary>
    private TimeSpan                  m_ServerTimeout;
    /// <summary>
    /// The version sent with each Sync call. It is -1 before login, set from Initialize's nVersion,
    /// and then moved to the Version of each non-null spool received.
    /// </summary>
    private int                       m_nSyncDataVersion;
    
    #region white labeling - what "white box" version (or SightMax) are we running
    /// <summary>
    /// Initialize sets this from the aboutImage it is passed. Nothing else in this class reads it.
    /// </summary>
    public Image WhiteBoxVersionImage
    {
      get { return m_WhiteBoxVersion; }
      set { m_WhiteBoxVersion = value; }
    }
    private Image                     m_WhiteBoxVersion;
    #endregion

    #region Chat Transfer
    /// <summary>
    /// TransferRequests uses this value to choose whether to count pending transfers by their
    /// initiator (FromOp) or by their recipient (ToOp).
    /// </summary>
    internal enum ChatTransferringType
    {
      /// <summary>
      /// Represents Chats that an operator is transferring
      /// </summary>
      FromOp,
      /// <summary>
      /// Represents Chats that an operator is being transfered
      /// </summary>
      ToOp
    }
    #endregion

    /// <summary>
    /// Null until Initialize creates it and calls Init with the remoting URL. AcceptChatRequest
    /// then passes it to the accept message and to UpdateInternational.
    /// </summary>
    private InternationalOp m_InternationalOp;
    public InternationalOp InternationalOp { get { return m_InternationalOp; } }

    /// <summary>
    /// Static, so the history of intervals and the previous timestamp are shared by every GuiData
    /// instance. Only TraceCallTime uses them.
    /// </summary>
    private static List<double> times = new List<double>();
    private static TimeSpan previousSpan = new TimeSpan(0);

    /// <summary>
    /// Filled once per Initialize by PopulateExcludedCookies. It holds the trimmed text of each
    /// cookie element, or a one-element fallback array when the file could not be loaded.
    /// </summary>
    private string[] m_excludedCookies;
    public string[] ExcludedCookies
    {
      get { return m_excludedCookies; }
      set { m_excludedCookies = value; } 
    }
    /// <summary>
    /// Starts in the logged-out state: no sync loop, version -1, and a 120-second timeout until
    /// Initialize supplies the real values.
    /// </summary>
    internal GuiData()
    {
      m_ServerSyncDataThread                       = null;
      m_AccountData                                = new GuiAccountData();
      m_LoggingOut = 0;
      m_LastServerActivity                         = PointInTime.TickCount;
      m_ServerTimeout                              = TimeSpan.FromSeconds(120);
      m_nSyncDataVersion                           = -1;
    }

    /// <summary>
    /// Retrieves active chats
    /// </summary>
    /// <param name="op">
    /// When null, get all that are active, otherwise get the active ones that 
    /// the operator passed in is participating in.
    /// </param>
    /// <returns></returns>
    private ArrayList GetActiveChatsOnSessions(GuiOperatorAgent op)
    {
      // Walks every session of every visitor. A chat counts as active whenever it exists and its
      // state is anything other than EndedChat, so chats with a transfer pending are included.
      ArrayList chats = new ArrayList();
      // Traverse through sessions and get the active chats
      foreach (GuiVisitorAgent visitor in m_AccountData.Visitors.Values)
      {
        foreach (GuiVisitorAgentSession session in visitor.Sessions.Values)
        {
          if (session.Chat != null && ChatState.EndedChat != session.Chat.SharedData.State)
          {
            // A null op returns every active chat (this is how TotalActiveChatCount uses it).
            // Otherwise only chats where IsParticipating(op) is true are returned. The list
            // follows dictionary enumeration order; GetActiveChats does the sorting.
            if (op == null || session.Chat.IsParticipating(op))
            {
              chats.Add(session.Chat);
            }
          }
        }
      }
      return chats;
    }

    /// <summary>
    /// If a loop is already flagged as running, it is stopped first, so each call leaves at most
    /// one polling loop started from here.
    /// </summary>
    private void StartServerSyncDataThread(int updatFrequency)
    {
      if (IsThreadRunning)
        StopServerSyncDataThread();

      // Must be set before the work item is queued. The worker tests trucking at the top of its
      // while loop and would return at once if the flag were still false.
      trucking = true;
      // The update frequency in seconds is boxed as the work-item state, and
      // ServerSyncDataThreadProc casts it back to an int.
      ThreadPool.QueueUserWorkItem(new WaitCallback(ServerSyncDataThreadProc), updatFrequency);
    }

    /// <summary>
    /// The running flag only becomes false on the clearing line below. While it is set, the method
    /// polls in 50 ms steps for up to 3 seconds, then clears trucking so the worker's loop
    /// condition fails on its next check. The worker can still be inside a Sleep or a Sync call
    /// when this method returns.
    /// </summary>
    private void StopServerSyncDataThread()
    {
      if (IsThreadRunning)
      {
        // The start tick for the 3-second wait budget. The difference of two PointInTime values is
        // compared as a TimeSpan.
        PointInTime start = PointInTime.TickCount;
        int maxSecondsToWait = 3;
        while (IsThreadRunning && (PointInTime.TickCount - start) < TimeSpan.FromSeconds(maxSecondsToWait))
          Thread.Sleep(50);
        // This is the only place trucking goes back to false. The worker does not clear it when it
        // exits on its own, so IsThreadRunning and AmLoggedIn stay true until this method runs.
        trucking = false;
      }
      m_ServerSyncDataThread = null;
    }

    /// <summary>
    /// Each pass sleeps, then asks the server for changes since m_nSyncDataVersion. On success it
    /// resets the error counters, records the activity time and version, and raises
    /// ProcessNewDataFromServer on this worker thread. Web, timeout and communication failures are
    /// retried until a counter or the server timeout says to give up. Any other exception ends the
    /// loop through the outer catches. The finally block reports the disconnect unless a logout is
    /// in progress.
    /// </summary>
    private void ServerSyncDataThreadProc(object state)
    {
      int updateFrequency = (int)state;
      // Values below one second are raised to one, so a setting of 0 or less still sleeps a full
      // second between polls.
      if (updateFrequency < 1)
        updateFrequency = 1;

      TraceGD("ServerSyncDataThreadProc() - Enter");

      // Stays Unknown unless a branch below sets Logout or Timeout. The finally block passes it to
      // ServerDisconnected, and the generic catch reads it to decide whether to show a message
      // box.
      ReasonForDisconnect reasonForDisconnect = ReasonForDisconnect.Unknown;
      // Consecutive-failure counters, one for each exception kind. All three are reset to 0 after
      // any Sync call that does not throw.
      int serverTimeoutCounter = 0;
      int timeoutExceptionCounter = 0;
      int communicationExceptionCounter = 0;
      try
      {
        while (trucking)
        {
          // The sleep comes before the call, so the first Sync happens one full interval after
          // LoginFinished.
          Thread.Sleep(TimeSpan.FromSeconds(updateFrequency));
          SyncDataSpool spool = null;
          try
          {
            // Checked before every call, so LogoutOperator stops the loop without one more round
            // trip to the server.
            if (LoggingOut)
              break;
            bool bLoggedOut = false;
            // A new client is created for every call and disposed right after it.
            // ChannelFactoryOperator must already have been built by Initialize.
            using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
            {
              // Returns the changes after m_nSyncDataVersion. bLoggedOut reports that the server
              // no longer considers this SID logged in.
              spool = client.IOperator.Sync(m_AccountData.SID, m_nSyncDataVersion, out bLoggedOut);
            }
            // A logout reported by the server, or a local logout that started during the call,
            // ends the loop with the Logout reason.
            if (bLoggedOut || LoggingOut)
            {
              reasonForDisconnect = ReasonForDisconnect.Logout;
              break;
            }
          }
          catch (Exception ex)
          {
            // While a logout is in progress, failures are expected and simply end the loop. No
            // counter or timeout logic is applied.
            if (LoggingOut)
              break;
            // check to see if we timed out, if so, show a message that informs the user
            WebException webException = ex as WebException; 
            // A WebException never reaches the TimeoutException or CommunicationException checks
            // below, because each of its branches ends in either continue or break.
            if (webException != null)
            {
              // Failures other than a timeout are retried after 250 ms until at least
              // m_ServerTimeout has passed since the last good reply. For example, with a 120 s
              // timeout, a reply 30 s ago means retry, while one 130 s ago raises
              // ServerSyncTimeout and stops. No counter is kept for this kind of failure.
              if (WebExceptionStatus.Timeout != webException.Status)
              {
                TraceGD("Web Exception status is " + webException.Status.ToString());
                Thread.Sleep(250);  // just give the connection some time to resume from a timeout
                // this could have been either because the operator logged in from
                // a different computer or if another thread is trying to log out
                if (((TimeSpan)(PointInTime.TickCount - m_LastServerActivity)).TotalSeconds >= ((TimeSpan)m_ServerTimeout).TotalSeconds)
                {
                  // A fixed text is used because no server message is fetched on this path.
                  string serverMessage = "Internal connection error. Contact your network administrator for details." ;
                  OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(serverMessage));
                  break;
                }
                // continue jumps back to the while test and the next sleep, and skips the counter
                // reset at the bottom of the loop.
                continue;
              }

              // this could have happened because of the internet connection
              // or because the server is busy, but most likely because
              // the operator logged in from the browser
              if (WebExceptionStatus.Timeout == webException.Status)
              {
                // A web timeout gets two chances while the last good reply is still within
                // m_ServerTimeout. The first increments the counter to 1 and retries; a second in
                // a row makes it 2 and ends the session.
                TraceGD("Received WebException Timeout");
                Thread.Sleep(250);  // just give the connection some time to resume from a timeout
                // this could have been either because the operator logged in from
                // a different computer or if another thread is trying to log out
                serverTimeoutCounter++;
                // Elapsed time since the last good reply. The two branches below use complementary
                // tests, so exactly one of them runs.
                TimeSpan sinceLastActivity = PointInTime.TickCount - m_LastServerActivity;
                if (sinceLastActivity <= m_ServerTimeout)
                {
                  TraceGD("LastServerActivity <= ServerTimeOut = " + (sinceLastActivity <= m_ServerTimeout).ToString());
                  string message = "There have been multiple errors attempting to communicate with the server.\r\n" +
                                   "                           The login session has terminated.";
                  // The test is for exactly 2. Because the counter resets only after a successful
                  // call, the second consecutive web timeout is the one that triggers.
                  if (serverTimeoutCounter == 2)
                  {
                    OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(message));
                    break;
                  }
                    
                  TraceGD("ServerSyncDataThreadProc() - Http Timeout. Attempting to sync again.");
                  continue;
                }
                // Once past the timeout window, the loop gives up at once and does not look at the
                // counter.
                if (sinceLastActivity > m_ServerTimeout)
                {
                  TraceGD("LastServerActivity > ServerTimeout " + (sinceLastActivity > m_ServerTimeout).ToString());
                  string timeoutMessage = "There has been no response from the server more than " +
                                       (sinceLastActivity).TotalSeconds + " seconds";

                  string serverMessage = null;
                  // Set before the server call below. If that call throws, the exception leaves
                  // this catch block and reaches the outer generic catch with the reason already
                  // Timeout, which makes that catch show a message box.
                  reasonForDisconnect = ReasonForDisconnect.Timeout;
                  // Opens a fresh client to ask the server why the session ended. Any message it
                  // returns takes precedence over the local elapsed-seconds text.
                  using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
                  {
                    client.IOperator.GetOperatorLoginSessionMessages(m_AccountData.SID, out serverMessage);
                  }
                  // With no server message, the text reports the elapsed seconds, for example
                  // "...more than 135.5 seconds".
                  if (serverMessage != null)
                    OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(serverMessage));
                  else
                    OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(timeoutMessage));
                  break;
                }
              }
            }

            // WCF-style timeouts wait 5 s before retrying and allow up to 10 in a row while within
            // m_ServerTimeout. Past the window, they end the session the same way the web-timeout
            // branch does.
            TimeoutException timeout = ex as TimeoutException;
            if (timeout != null)
            {
              TraceGD("Received System.TimeoutException");
              // This 5-second wait is added to the normal interval. With a 1-second frequency, ten
              // consecutive timeouts therefore take at least 60 s of sleeping plus the time of
              // each failed call.
              Thread.Sleep(5000);  // just give the connection some time to resume from a timeout
              // this could have been either because the operator logged in from
              // a different computer or if another thread is trying to log out
              timeoutExceptionCounter++;
              TimeSpan sinceLastActivity = PointInTime.TickCount - m_LastServerActivity;
              if (sinceLastActivity <= m_ServerTimeout)
              {
                TraceGD("LastServerActivity <= ServerTimeOut = " + (sinceLastActivity <= m_ServerTimeout).ToString());
                string message = "There have been multiple errors attempting to communicate with the server.\r\n" +
                                 "                           The login session has terminated.";
                // Exactly 10 consecutive failures of this kind end the session with the generic
                // multiple-errors message.
                if (timeoutExceptionCounter == 10)
                {
                  OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(message));
                  break;
                }

                TraceGD("ServerSyncDataThreadProc() - System.TimeoutException. Attempting to sync again.");
                continue;
              }
              // Past the timeout window: sets the Timeout reason, fetches the server's session
              // message, reports it (or the elapsed-seconds text) and stops.
              if (sinceLastActivity > m_ServerTimeout)
              {
                TraceGD("LastServerActivity > ServerTimeout " + (sinceLastActivity > m_ServerTimeout).ToString());
                string timeoutMessage = "There has been no response from the server more than " +
                                     (sinceLastActivity).TotalSeconds + " seconds";

                string serverMessage = null;
                reasonForDisconnect = ReasonForDisconnect.Timeout;
                using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
                {
                  client.IOperator.GetOperatorLoginSessionMessages(m_AccountData.SID, out serverMessage);
                }
                if (serverMessage != null)
                  OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(serverMessage));
                else
                  OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(timeoutMessage));
                break;
              }
            }

            // Communication failures follow the same rules as TimeoutException: a 5-second wait,
            // up to 10 in a row within the window, and an immediate stop past it.
            CommunicationException comException = ex as CommunicationException;
            if (comException != null)
            {
              TraceGD("Received System.ServiceModel.CommunicationException ");
              Thread.Sleep(5000);  // just give the connection some time to resume from a timeout
              // this could have been either because the operator logged in from
              // a different computer or if another thread is trying to log out
              communicationExceptionCounter++;
              TimeSpan sinceLastActivity = PointInTime.TickCount - m_LastServerActivity;
              if (sinceLastActivity <= m_ServerTimeout)
              {
                TraceGD("LastServerActivity <= ServerTimeOut = " + (sinceLastActivity <= m_ServerTimeout).ToString());
                string message = "There have been multiple errors attempting to communicate with the server.\r\n" +
                                 "                           The login session has terminated.";
                // The tenth consecutive communication failure within the window ends the session.
                if (communicationExceptionCounter == 10)
                {
                  OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(message));
                  break;
                }

                TraceGD("ServerSyncDataThreadProc() - CommunicationException. Attempting to sync again.");
                continue;
              }
              // The same give-up path as the two branches above, with the Timeout reason and a
              // fresh client to fetch the server's message.
              if (sinceLastActivity > m_ServerTimeout)
              {
                TraceGD("LastServerActivity > ServerTimeout " + (sinceLastActivity > m_ServerTimeout).ToString());
                string timeoutMessage = "There has been no response from the server more than " +
                                     (sinceLastActivity).TotalSeconds + " seconds";

                string serverMessage = null;
                reasonForDisconnect = ReasonForDisconnect.Timeout;
                using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
                {
                  client.IOperator.GetOperatorLoginSessionMessages(m_AccountData.SID, out serverMessage);
                }
                if (serverMessage != null)
                  OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(serverMessage));
                else
                  OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(timeoutMessage));
                break;
              }
            }

            // Any other exception type is traced and rethrown. It leaves the while loop and is
            // handled by the outer catches, which end the loop.
            Trace.WriteLine(ex.ToString());
            throw;
          }
          // Reached only after a Sync call that did not throw. This is what makes the counters
          // count consecutive failures.
          serverTimeoutCounter = 0;
          timeoutExceptionCounter = 0;
          communicationExceptionCounter = 0;

          // A null spool still counts as server activity, but there is nothing to process and the
          // version stays the same.
          if (spool == null)
          {
            m_LastServerActivity = PointInTime.TickCount;
            continue;
          }

          // When the spool says the operator was logged out, the loop ends with the reason left at
          // Unknown, and ServerDisconnected reports that.
          if (spool.LoggedOut)
          {
            TraceGD("Server logged out operator");
            break;
          }

          // The version is updated before the event is raised. Handlers run synchronously on this
          // worker thread, so the next sleep and Sync wait until they return.
          m_LastServerActivity = PointInTime.TickCount;
          m_nSyncDataVersion = spool.Version;
          OnProcessNewDataFromServer(new NewDataFromServerEventArgs(spool));
        }
      }
      catch (SecurityIdentifierException ex)
      {
        // These exceptions only trace which identifier problem ended the loop. The finally block
        // still raises ServerDisconnected.
        if (SecurityIdentifierException.SecurityIdentifierExceptionType.OperatorNotFound == ex.ExceptionType)
          TraceGD("ServerSyncDataThreadProc() - Operator logged out.");
        else if (SecurityIdentifierException.SecurityIdentifierExceptionType.OperatorTimedOut == ex.ExceptionType)
          TraceGD("ServerSyncDataThreadProc() - The operator was logged off of the server either by a timeout or kicked off by an admin.");
        else
          TraceGD(ex.ToString());
      }
      catch (ThreadInterruptedException )
      {
        // Interrupts and aborts are traced and treated as a normal end of the loop.
        TraceGD("ServerSyncDataThreadProc() - ThreadInterruptedException: The thread was told to stop");
      }
      catch (ThreadAbortException )
      {
        TraceGD("ServerSyncDataThreadProc() - ThreadAbortException: The thread was killed");
      }
      // This generic catch must be after all the other catches, because, the above
      // exceptions are all subclasses of ApplicationException
      catch (Exception ex)
      {
        // Unexpected errors, including a failed session-message request on a give-up path, are
        // written to the event log.
        TraceGD("Catching general exception");
        SmartEventLog.WriteEntryForOperatorGui(
          ex.ToString(),
          EventLogEntryType.Error,
          EventIdTypeForOperatorGui.ServerSynchUnhandledError);
        TraceGD(ex.ToString());
        // A message box appears only when the loop was already giving up because of a timeout. It
        // is shown from this worker thread.
        if (ReasonForDisconnect.Timeout == reasonForDisconnect)
          MessageBox.Show(ex.Message, "Server Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        // Every exit path except a local logout raises ServerDisconnected with the recorded
        // reason. That includes the exit that follows StopServerSyncDataThread being called from
        // RemotingCallExceptions.
        if (!LoggingOut)
          OnServerDisconnected(new ServerDisconnectedEventArgs(reasonForDisconnect));
      }
      TraceGD("ServerSyncDataThreadProc() - Exit");
    }

    /// <summary>
    /// Traces the running average of the intervals between calls, in seconds. For example, calls at
    /// 0 s, 2 s and 5 s record intervals of 2 and 3 and trace an average of 2.5.
    /// </summary>
    private void TraceCallTime()
    {
      TimeSpan now = new TimeSpan(DateTime.Now.Ticks);
      // previousSpan starts at zero, so the first call only records a timestamp and traces
      // nothing.
      if (previousSpan.TotalSeconds != 0)
      {
        double time = now.TotalSeconds - previousSpan.TotalSeconds;
        times.Add(time);
        time = 0;
        foreach (double t in times)
        {
          double d = (double)t;
          time += d;
        }
        // The division is safe because the list always holds at least the interval added just
        // above.
        double average = time / times.Count;
        System.Diagnostics.Trace.WriteLine("AVERAGE CALL TIME: " + average + " SECONDS");
      }
      previousSpan = now;
    }

    /// <summary>
    /// Traces the names of the operators in the queue and changes nothing. An empty queue returns
    /// without tracing.
    /// </summary>
    private void SyncNewOperatorData(SpooledOperatorAgentSharedDataQueue data)
    {
      if (0 == data.Count)
        return;

      TraceGD("SyncNewOperatorData() - For " + data.Count + " Operators:");
      foreach (OperatorAgentSharedData osd in data)
      {
        TraceGD("   OP data: " + osd.Name);
      }
    }

    /// <summary>
    /// Applies each availability change directly to the operator's shared data. Every DataBaseID
    /// must already be present in Operators, because the looked-up object is used without a null
    /// check.
    /// </summary>
    private void SyncNewOperatorData(SpooledOperatorAgentAvailabilityChangedSharedDataQueue data)
    {
      if (0 == data.Count)
        return;

      TraceGD("SyncNewOperatorData() - For " + data.Count + " Operators:");
      foreach (OperatorAgentAvailabilityChangedSharedData osd in data)
      {
        // The old availability is traced before being overwritten, for example "Ann Availability
        // changed from Away to Available".
        GuiOperatorAgent op = m_AccountData.Operators[osd.DataBaseID] as GuiOperatorAgent;
        TraceGD(string.Format("   {0} Availability changed from {1} to {2}",
                              op.SharedData.Name, op.SharedData.Availability,
                              osd.NewAvailability));
        op.SharedData.Availability = osd.NewAvailability;
      }
    }

    /// <summary>
    /// For each call-queue permission of op that is not signed in, searches every website for a
    /// queue with that ID. Permissions whose queue is not found on any website add nothing.
    /// </summary>
    internal ArrayList QueuesNotSignedInto(GuiOperatorAgent op)
    {
      ArrayList list = new ArrayList();
      foreach (CallQueuePermission cqp in op.SharedData.Permissions.CallQueuePermissions.Values)
      {
        if (!cqp.IsSignedIn)
        {
          foreach (GuiWebsite website in m_AccountData.Websites.Values)
          {
            // The direct cast is used on the lookup result. The null check below handles websites
            // that do not hold this queue.
            GuiCallQueue gcq = (GuiCallQueue)website.CallQueues[cqp.CallQueueDataBaseID];
            if (gcq != null)
              list.Add(gcq);
          }
        }
      }
      return list;
    }

    /// <summary>
    /// Returns the request with the smallest ServerCreatedTimestamp, or null when there are no
    /// requests. Null entries are skipped.
    /// </summary>
    internal GuiChatRequest GetLongestWaitingChatRequest()
    {
      GuiChatRequest longestWaitingChatRequest = null;
      foreach (GuiChatRequest gcr in m_AccountData.ChatRequests.Values)
      {
        if (null != gcr)
        {
          if (null != longestWaitingChatRequest)
          {
            DateTime longestWaiting = longestWaitingChatRequest.SharedData.ServerCreatedTimestamp;
            // Only a strictly later timestamp is skipped, so ties go to the request enumerated
            // last. For example, ticks 500, 300, 300 return the second 300.
            if (longestWaiting.Ticks < gcr.SharedData.ServerCreatedTimestamp.Ticks)
              continue;
          }
          longestWaitingChatRequest = gcr;
        }
      }
      return longestWaitingChatRequest;
    }

    /// <summary>
    /// Counts chats whose state is TransferPending and in which op is the initiator (FromOp) or the
    /// recipient (ToOp). Chats in any other state are ignored even if op is named on them.
    /// </summary>
    internal int TransferRequests(ChatTransferringType type, GuiOperatorAgent op)
    {
      int count = 0;
      foreach (GuiVisitorAgent visitor in m_AccountData.Visitors.Values)
      {
        foreach (GuiVisitorAgentSession session in visitor.Sessions.Values)
        {
          if (null != session.Chat && ChatState.TransferPending == session.Chat.SharedData.State)
          {
            // Compares the gui operator objects themselves, so op must be the same object the chat
            // resolves for its initiator or recipient.
            if(ChatTransferringType.FromOp == type && session.Chat.TransferInitiator == op)
              count++;
            else if (ChatTransferringType.ToOp == type && session.Chat.TransferRecipient == op)
              count++;
          }
        }
      }
      return count;
    }

    /// <summary>
    /// Builds the full list of active chats only to count it.
    /// </summary>
    internal int GetActiveChatCount(GuiOperatorAgent op)
    {
      return GetActiveChatsOnSessions(op).Count;
    }

    /// <summary>
    /// Insertion sort by StartTime, earliest first. A chat is inserted before the first chat with a
    /// strictly later start, so chats with equal start times keep the order in which they were
    /// found.
    /// </summary>
    internal ArrayList GetActiveChats(GuiOperatorAgent op)
    {
      ArrayList chatsSortedByStartTime = GetActiveChatsOnSessions(op);
      ArrayList chats = new ArrayList();

      for (int i = 0; i < chatsSortedByStartTime.Count; i++)
      {
        GuiChat chat = chatsSortedByStartTime[i] as GuiChat;
        bool bEnd = true;

        for (int j = 0; j < chats.Count; j++)
        {
          GuiChat temp = chats[j] as GuiChat;
          // Example: found in the order C(5), A(2), B(5). C goes first; A is inserted before it; B
          // is not earlier than A or C, so it is appended, giving A, C, B.
          if (chat.StartTime < temp.StartTime)
          {
            chats.Insert(j, chat);
            bEnd = false;
            break;
          }
        }
        // Chats found by the search also need the StartTime property for this comparison.
        if (bEnd)
          chats.Add(chat);
      }
      return chats;
    }

    internal GuiOperatorAgent GetOperator(int nOperatorID)
    {
      return m_AccountData.Operators[nOperatorID] as GuiOperatorAgent;
    }

    internal GuiWebsite GetWebsite(int nID)
    {
      return m_AccountData.Websites[nID] as GuiWebsite;
    }

    /// <summary>
    /// Queue IDs are looked up across all websites, and the first website that has the ID wins.
    /// Returns null when no website has it.
    /// </summary>
    internal GuiCallQueue GetCallQueue(int nCallQueueID)
    {
      foreach (GuiWebsite website in m_AccountData.Websites.Values)
      {
        GuiCallQueue gcq = website.CallQueues[nCallQueueID] as GuiCallQueue;
        if (null != gcq)
          return gcq;
      }
      return null;
    }

    /// <summary>
    /// Replaces the account's shared data and returns the previous data through dataOld.
    /// </summary>
    internal void NewAccountData(AccountSharedData dataNew, out AccountSharedData dataOld)
    {
      dataOld = m_AccountData.UpdateAccountSharedData(dataNew);
    }

    #region
    /// <summary>
    /// Three cases. An unknown ID adds a new GuiWebsite and leaves dataOld null. A known ID marked
    /// Deleted cascades removals and still receives the new data. A known ID that is not deleted
    /// must differ in Validated or Name, otherwise it throws. In the last case the shared data is
    /// replaced and dataOld holds the previous instance.
    /// </summary>
    internal GuiWebsite NewWebsiteData(WebsiteSharedData dataNew, out WebsiteSharedData dataOld)
    {
      dataOld = null;
      // Websites are keyed by DataBaseID. A null result means the website has not been seen
      // before.
      GuiWebsite gw           = m_AccountData.Websites[dataNew.DataBaseID] as GuiWebsite;
      if (null == gw)
      {
        gw = new GuiWebsite(dataNew, m_AccountData);
        m_AccountData.Websites.Add(gw);
        TraceGD("Added GuiWebsite: " + gw.SharedData.Name);
      }
      else
      {
        // Deletion removes, in this order: the logged-in operator's queue permissions for the
        // website, the website permission, every visitor session on the website, the visible
        // non-admin operators, and finally the website itself.
        if (dataNew.Deleted)
        {
          // remove all the permission objects for the queues on this website
          ArrayList callQueuesToDelete = new ArrayList();
          // Items to remove are collected first and removed after the loop, so the collection is
          // not changed while it is being enumerated.
          foreach (CallQueuePermission cqp in m_AccountData.Me.SharedData.Permissions.CallQueuePermissions.Values)
          {
            if (cqp.WebsiteDataBaseID == gw.SharedData.DataBaseID)
              callQueuesToDelete.Add(cqp);
          }
          foreach (CallQueuePermission cqp in callQueuesToDelete)
          {
            if (m_AccountData.Me.SharedData.Permissions.CallQueuePermissions.Contains(cqp.CallQueueDataBaseID))
              m_AccountData.Me.SharedData.Permissions.CallQueuePermissions.Remove(cqp.CallQueueDataBaseID);
          }

          // remove all the permission objects for this website
          callQueuesToDelete.Clear();
          // The same list is reused, now holding WebsitePermission objects, matched by the
          // website's DataBaseID.
          foreach (WebsitePermission wtp in m_AccountData.Me.SharedData.Permissions.WebsitePermissions.Values)
          {
            if (wtp.DataBaseID == gw.SharedData.DataBaseID)
              callQueuesToDelete.Add(wtp);
          }
          foreach (WebsitePermission wtp in callQueuesToDelete)
          {
            if (m_AccountData.Me.SharedData.Permissions.WebsitePermissions.Contains(wtp.DataBaseID))
              m_AccountData.Me.SharedData.Permissions.WebsitePermissions.Remove(wtp.DataBaseID);
          }

          // remove all the visitor sessions for this website
          ArrayList sessionsToRemove = new ArrayList();
          // Sessions are matched by their website's DataBaseID across all visitors, then each one
          // removes itself through Remove().
          foreach (GuiVisitorAgent visitor in m_AccountData.Visitors.Values)
          {
            foreach (GuiVisitorAgentSession session in visitor.Sessions.Values)
            {
              if (session.Website.SharedData.DataBaseID == gw.SharedData.DataBaseID)
                sessionsToRemove.Add(session);
            }
          }
          foreach (GuiVisitorAgentSession session in sessionsToRemove)
          {
            session.Remove();
          }

          // remove all the operator objects
          ArrayList opsToRemove = new ArrayList();
          // Removes every operator that is not an account admin and that the logged-in operator
          // can see, whichever website that operator belongs to.
          foreach (GuiOperatorAgent op in m_AccountData.Operators.Values)
          {
            if (!op.SharedData.Permissions.IsAccountAdmin && m_AccountData.Me.CanSeeOperator(op))
              opsToRemove.Add(op);
          }
          foreach (GuiOperatorAgent op in opsToRemove)
          {
            m_AccountData.Operators.Remove(op.SharedData.DataBaseID);
          }

          // remove this website
          m_AccountData.Websites.Remove(gw);

          TraceGD("Deleted GuiWebsite: " + gw.SharedData.Name);
        }
        else if (gw.SharedData.Validated == dataNew.Validated &&
                 gw.SharedData.Name == dataNew.Name)
        {
          // An update that is not a deletion but changes neither Validated nor Name is rejected
          // before anything is swapped.
          throw new System.ApplicationException("Invalid website dataNew.");
        }
        // Also runs after a deletion, so the removed website object still gets the new shared data
        // and is returned to the caller.
        TraceGD(string.Format("Changed GuiWebsite Name/Validated from: {0} / {1}  to:  {2} / {3}", gw.SharedData.Validated, dataNew.Validated, gw.SharedData.Name, dataNew.Name));
        dataOld = gw.SharedData;
        gw.SharedData = dataNew;
      }
      return gw;
    }
    #endregion

    #region
    /// <summary>
    /// Merges a call queue record into its website. The website named by WebsiteDataBaseID must
    /// already exist, because it is used without a null check. A new queue is added and dataOld
    /// stays null. An existing queue marked Deleted is removed from the website but still receives
    /// the new data and returns the old data.
    /// </summary>
    internal GuiCallQueue NewCallQueueData(CallQueueSharedData dataNew, out CallQueueSharedData dataOld)
    {
      dataOld = null;
      // find the new website, possibly indicated as having changed
      GuiWebsite gw = m_AccountData.Websites[dataNew.WebsiteDataBaseID] as GuiWebsite;
      // Queues are keyed by their own DataBaseID within the website's collection.
      GuiCallQueue gcq = gw.CallQueues[dataNew.DataBaseID] as GuiCallQueue;
      if (null == gcq)
      {
        gcq = new GuiCallQueue(dataNew, gw);
        gw.CallQueues.Add(gcq);
        TraceGD(string.Format("Added GuiCallQueue: {0} ({1}) on website {2} ({3})", gcq.SharedData.Name, gcq.SharedData.DataBaseID, gw.SharedData.Name, gw.SharedData.DataBaseID));
      }
      else
      {
        // There is no unchanged-data check here, unlike websites: any update to an existing queue
        // replaces its shared data.
        if (dataNew.Deleted)
        {
          TraceGD("Deleted GuiCallQueue: " + gcq.SharedData.Name);
          gw.CallQueues.Remove(gcq);
        }
        TraceGD(string.Format("Changed GuiCallQueue Name from: {0} to:  {1}", gcq.SharedData.Name, dataNew.Name));
        dataOld = gcq.SharedData;
        gcq.SharedData = dataNew;
      }
      return gcq;
    }
    #endregion

    /// <summary>
    /// Returns the operator and passes back the previous availability. The operator must already be
    /// in Operators. The new value is always stored; a trace is written only when it differs from
    /// the old one.
    /// </summary>
    internal GuiOperatorAgent OperatorAgentAvailabilityChanged(OperatorAgentAvailabilityChangedSharedData dataNew, out OperatorAgentAvailability prevAvail)
    {
      GuiOperatorAgent gopa = m_AccountData.Operators[dataNew.DataBaseID] as GuiOperatorAgent;
      prevAvail = gopa.SharedData.Availability;
      gopa.SharedData.Availability = dataNew.NewAvailability;
      if (dataNew.NewAvailability != prevAvail)
        TraceGD("Availablity changed for GuiOperatorAgent: " + gopa.SharedData.Name);
      return gopa;
    }

    #region
    /// <summary>
    /// An unknown ID adds an operator. A known ID marked Deleted is removed, but the removed object
    /// still gets the new data. Otherwise the data is swapped in and the change is traced. dataOld
    /// is null only for an operator that has just been added.
    /// </summary>
    internal GuiOperatorAgent NewOperatorAgentData(OperatorAgentSharedData dataNew, out OperatorAgentSharedData dataOld)
    {
      dataOld = null;
      GuiOperatorAgent goa = m_AccountData.Operators[dataNew.DataBaseID] as GuiOperatorAgent;
      if (null == goa)
      {
        // The record whose name matches the logged-in operator's name, ignoring case, is not
        // turned into a new object. The existing Me instance is added instead, so Operators and
        // LoggedInOperator share one object. Me keeps its current shared data in this case.
        if (String.Compare(dataNew.Name, m_AccountData.Me.SharedData.Name, true) == 0)
          goa = m_AccountData.Me;
        else
          goa = new GuiOperatorAgent(dataNew);
        m_AccountData.Operators.Add(goa);
        TraceGD("Added GuiOperatorAgent: " + goa.ToString());
      }
      else
      {
        // Deletion removes the operator from the collection first; the data swap below still runs
        // on the detached object.
        if (dataNew.Deleted)
        {
          TraceGD("Deleted GuiOperatorAgent: " + goa.SharedData.Name);
          m_AccountData.Operators.Remove(goa);
        }
        else if (dataNew.Permissions.IsAccountAdmin != goa.SharedData.Permissions.IsAccountAdmin)
        {
          TraceGD("Admin status changed for GuiOperatorAgent: " + goa.SharedData.Name);
        }
        else
        {
          TraceGD("Data changed for GuiOperatorAgent: " + goa.SharedData.Name);
        }
        // dataOld is the previous shared data of an existing operator, including one that was just
        // deleted.
        dataOld = goa.SharedData;
        goa.SharedData = dataNew;
      }
      return goa;
    }
    #endregion

    #region
    /// <summary>
    /// Visitors are keyed by BrowserID. A new one is added with a reference to the visitor
    /// collection. An existing one has its shared data replaced even when it has timed out. A
    /// visitor is removed from the collection only when its last session times out, in
    /// NewVisitorAgentSessionData.
    /// </summary>
    internal GuiVisitorAgent NewVisitorAgentData(VisitorAgentSharedData dataNew, out VisitorAgentSharedData dataOld)
    {
      dataOld = null;
      GuiVisitorAgent gva = m_AccountData.Visitors[dataNew.BrowserID] as GuiVisitorAgent;
      if (null == gva)
      {
        gva = new GuiVisitorAgent(dataNew, m_AccountData.Visitors);
        m_AccountData.Visitors.Add(gva.SharedData.BrowserID, gva);
        TraceGD("Added Visitor - " + gva.ToString());
      }
      else
      {
        // Timing out is only traced here; the visitor stays in Visitors.
        if (dataNew.IsTimedOut)
        {
          TraceGD("GuiVisitorAgent " + dataNew.BrowserID + " Timed out");
        }
        else
        {
          TraceGD("GuiVisitorAgent " + dataNew.BrowserID + " data changed");
        }
        dataOld = gva.SharedData;
        gva.SharedData = dataNew;
      }
      return gva;
    }
    #endregion

    #region
    /// <summary>
    /// The parent visitor must already exist, otherwise ArgumentOutOfRangeException is thrown. A
    /// new session is added to that visitor. A timed-out session is removed, and when it was the
    /// visitor's last session the visitor is removed too.
    /// </summary>
    internal GuiVisitorAgentSession NewVisitorAgentSessionData(VisitorAgentSessionSharedData dataNew, out VisitorAgentSessionSharedData dataOld)
    {
      dataOld = null;
      GuiVisitorAgent gva = m_AccountData.Visitors[dataNew.ParentVisitorBrowserID] as GuiVisitorAgent;
      // The exception carries the unknown browser ID and the session ID, so the caller can see
      // which record arrived before its visitor.
      if (null == gva)
        throw new System.ArgumentOutOfRangeException("dataNew.ParentVisitorBrowserID", dataNew.ParentVisitorBrowserID, "Unable to find visitor for session " + dataNew.SessionID);

      GuiVisitorAgentSession gvas = gva.Sessions[dataNew.SessionID] as GuiVisitorAgentSession;
      if (null == gvas)
      {
        gvas = new GuiVisitorAgentSession(gva, dataNew, m_AccountData.Websites);
        gva.Sessions.Add(gvas.SharedData.SessionID, gvas);
        TraceGD("Added Session - " + gvas.Visitor.SharedData.IPAddress);
      }
      else
      {
        // Removal happens before UpdateSharedData, so a timed-out session is detached from the
        // model but is still updated and returned.
        if (dataNew.IsTimedOut)
        {
          gva.Sessions.Remove(dataNew.SessionID);
          TraceGD("GuiVisitorAgentSession " + dataNew.SessionID + " Timed out");
          // A visitor with no sessions left is dropped from the collection.
          if (gva.Sessions.Count == 0)
          {
            m_AccountData.Visitors.Remove(gva.SharedData.BrowserID);
            TraceGD("GuiVisitorAgent " + gva.SharedData.BrowserID + " was removed");
          }
        }
        else
        {
          TraceGD("GuiVisitorAgentSession " + dataNew.SessionID + " data changed");
        }
        // UpdateSharedData returns the data it replaced, which becomes dataOld.
        dataOld = gvas.UpdateSharedData(dataNew);
      }
      return gvas;
    }
    #endregion

    #region
    /// <summary>
    /// Appends a page to a session. Returns null when the visitor is unknown. Once the visitor is
    /// found, the session named by ParentSessionID must exist, because it is used without a null
    /// check.
    /// </summary>
    internal GuiPage NewVisitorAgentPageData(PageSharedData dataNew)
    {
      GuiPage gpv = null;
      GuiVisitorAgent   gva  = m_AccountData.Visitors[dataNew.BrowserSessionID] as GuiVisitorAgent;
      if (null != gva)
      {
        GuiVisitorAgentSession gvas = gva.Sessions[dataNew.ParentSessionID] as GuiVisitorAgentSession;
        // Pages are numbered from 1 in the order they arrive. A session that already has 3 pages
        // gives the new page number 4.
        gpv = new GuiPage(gvas, dataNew, gvas.Pages.Count + 1);
        gvas.Pages.Add(gpv);
      }
      return gpv;
    }
    #endregion

    /// <summary>
    /// Asks the server for page data of one session. Returns null on any failure, after tracing
    /// only the exception message; the caller is not told why.
    /// </summary>
    internal PageSharedData[] GetMissingPageData(Guid sessionID, Guid VisitorID)
    {
      PageSharedData[] psd = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          psd = (PageSharedData[])client.IOperator.GetMissingPageData(sessionID, VisitorID, AccountData.SID);
        }
      }
      catch (Exception ex)
      {
        // No message box and no event log entry on this path.
        Trace.WriteLine(ex.Message);
      }
      return psd;
    }

    #region
    /// <summary>
    /// Finds the session by searching every visitor for SessionID and throws when none has it. An
    /// ended request is removed from ChatRequests and detached from the session; the existing
    /// request object, if there is one, is marked Ended and returned, otherwise null is returned. A
    /// request that has not ended creates a new GuiChatRequest and attaches it to the session.
    /// </summary>
    internal GuiChatRequest NewChatRequestData(ChatRequestSharedData dataNew)
    {
      GuiVisitorAgentSession gvas = null;
      // The first visitor holding the session ID wins, and the loop stops.
      foreach (GuiVisitorAgent gva in m_AccountData.Visitors.Values)
      {
        gvas = gva.Sessions[dataNew.SessionID] as GuiVisitorAgentSession;
        if (null != gvas)
          break;
      }

      if (null == gvas)
        throw new System.ApplicationException("Chat request (ID " + dataNew.ChatRequestID + ") contained an invalid visitor session: " + dataNew.SessionID);

      GuiChatRequest gcr;
      // The removal is kept even when the request is not found locally; gcr is then null and is
      // returned as null.
      if (dataNew.Ended)
      {
        gcr = m_AccountData.ChatRequests[dataNew.ChatRequestID] as GuiChatRequest;
        // Changes to ChatRequests are made under a lock on the collection. The lookup just above
        // and other readers do not take it.
        lock (m_AccountData.ChatRequests)
        {
          m_AccountData.ChatRequests.Remove(dataNew.ChatRequestID);  // never going to be shown again, signed in or not!
        }
        // Clearing the session's request happens whether or not a local request object existed.
        gvas.ChatRequest = null;
        if (null != gcr)
          gcr.SharedData.Ended = true;
      }
      else
      {
        // Normal (un-ended) Chat Request
        GuiCallQueue gcq = gvas.Website.CallQueues[dataNew.CallQueueID] as GuiCallQueue;
        gcr = new GuiChatRequest(gcq, dataNew, gvas);
        // If the ID is already present, Add throws ArgumentException and the earlier object stays
        // in the collection. The new object is still attached to the session and returned.
        try
        {
          lock (m_AccountData.ChatRequests)
          {
            m_AccountData.ChatRequests.Add(gcr.SharedData.ChatRequestID, gcr);
          }
        }
        catch (ArgumentException )
        {
          // don't worry about duplicate insertions
        }
        // The queue lookup can yield null when the website has no queue with CallQueueID; the
        // request is built with it either way.
        gvas.ChatRequest = gcr;
      }

      return gcr;
    }
    #endregion

    #region
    /// <summary>
    /// Picks a case from the chat state and whether a pending request exists. An ended chat updates
    /// the session's existing chat. A pending transfer updates it too. A chat with no pending
    /// request updates the existing chat. A chat with a pending request becomes a new GuiChat and
    /// the request is removed. If no chat resulted, an ended state throws and any other state
    /// builds a new chat on the session.
    /// </summary>
    internal GuiChat NewChatData(ChatSharedData dataNew, out ChatSharedData dataOld)
    {
      dataOld = null;
      // The request collection is indexed with the chat's ID. A match means this chat was just
      // created from that request and has not yet been converted here.
      GuiChatRequest gcr = m_AccountData.ChatRequests[dataNew.ChatID] as GuiChatRequest;
      GuiVisitorAgent gva = m_AccountData.Visitors[dataNew.VisitorAgentID] as GuiVisitorAgent;
      if (null == gva)
        throw new System.ArgumentOutOfRangeException("dataNew.VisitorAgentID", dataNew.VisitorAgentID, string.Format("Unable to find visitor for chat {0} ({1}) on session {2}", dataNew.Name, dataNew.ChatID, dataNew.VisitorAgentID));

      GuiVisitorAgentSession session = gva.Sessions[dataNew.SessionID] as GuiVisitorAgentSession;
      GuiChat chat = null;
      // For an ended chat the session may be gone already, so its absence is tolerated here. A
      // missing chat then throws further down.
      if (ChatState.EndedChat == dataNew.State)
      {
        // if the session is an actual session and the chat request is null, then we must have already got the chat newware;
        // thus, getting the chat ended now is just so the persistence happens on the operator side
        if (null != session)
        {
          chat = session.Chat;
          if (null != chat)
            dataOld = chat.UpdateSharedData(dataNew);
        }
      }
      else if (ChatState.TransferPending == dataNew.State)
      {
        // In the non-ended branches the session is used without a null check, so it must exist for
        // SessionID.
        chat = session.Chat;
        if (null != chat)
          dataOld = chat.UpdateSharedData(dataNew);
      }
      else if(null == gcr)
      {
        // this is an already accepted chat, create new gui data for the chat
        chat = session.Chat;
        if (null != chat)
          dataOld = chat.UpdateSharedData(dataNew);
      }
      else
      {
        // The chat is built on the session named by the request's SessionID and then assigned to
        // the session looked up from the chat's SessionID.
        chat = new GuiChat(dataNew, gcr, (GuiVisitorAgentSession)gva.Sessions[gcr.SharedData.SessionID]);
        session.Chat = chat;
        session.ChatRequest = null;
        lock (m_AccountData.ChatRequests)
        {
          m_AccountData.ChatRequests.Remove(gcr.SharedData.ChatRequestID);
        }
      }
      // Reached when the session had no chat. For any state other than EndedChat the chat is
      // created from the data alone, without a request.
      if (null == chat)
      {
        if (ChatState.EndedChat == dataNew.State)
          throw new System.ApplicationException(string.Format("Received chat shared data indicating chat ended but we're not able to find the chat:{0} ({1})", dataNew.Name, dataNew.ChatID));

        // Throws only for an ended chat that cannot be found; the other states recover by creating
        // the chat here.
        chat = new GuiChat(dataNew, session);
        session.Chat = chat;
      }
      return chat;
    }
    #endregion

    /// <summary>
    /// Adds a segment to the chat with a matching ChatID. Returns null and drops the segment when
    /// no session holds such a chat.
    /// </summary>
    internal GuiChat NewChatSegmentData(ChatSegmentSharedData segment)
    {
      GuiChat chat = null;
      // The break leaves only the session loop, so the remaining visitors are still scanned and a
      // later match would replace an earlier one.
      foreach (GuiVisitorAgent visitor in m_AccountData.Visitors.Values)
      {
        foreach (GuiVisitorAgentSession session in visitor.Sessions.Values)
        {
          if (null != session.Chat && session.Chat.SharedData.ChatID == segment.ChatID)
          {
            chat = session.Chat;
            break;
          }
        }
      }
      
      // The sender's typing flag is cleared before the segment is added. Segments from a visitor
      // match no participant and change no flag.
      if (null != chat)
      {
        // set the sending operator not typing, as soon as they send something this must be true
        foreach (ParticipatingOperatorAgentSharedData participant in chat.SharedData.ParticipatingOperatorAgents.Values)
        {
          if (participant.OperatorAgentID == segment.FromOperatorID)
          {
            participant.IsTyping = false;
          }
        }

        // The segment is appended in arrival order.
        chat.Segments.Add(segment);
      }
      return chat;
    }
    #region
    /// <summary>
    /// Depends on GuiRule equality for Contains and for the loop below. An existing rule is updated
    /// in place, but the new temp wrapper is what gets returned, not the object held in Rules.
    /// </summary>
    internal GuiRule NewRuleSharedData(RuleSharedData data)
    {
      GuiRule temp = new GuiRule(data);
      // When Contains is true, the loop updates the first rule that Equals temp.
      if (m_AccountData.Rules.Contains(temp))
      {

        foreach (GuiRule rule in m_AccountData.Rules)
        {
          if (rule.Equals(temp))
          {
            rule.UpdateSharedData(data);
            break;
          }
        }

      }
      else
      m_AccountData.Rules.Add(temp);
      return temp;
    }

    /// <summary>
    /// Copies ten fields onto the local rule and then sends the rule to the server. The local copy
    /// is changed before the call, so it keeps the new values even if the call throws.
    /// </summary>
    internal void ModifyRule(GuiRule rule, RuleSharedData NewData)
    {
      rule.SharedData.Action = NewData.Action;
      rule.SharedData.Level = NewData.Level;
      rule.SharedData.LevelID = NewData.LevelID;
      rule.SharedData.PredicateActionValue = NewData.PredicateActionValue;
      rule.SharedData.RuleName = NewData.RuleName;
      rule.SharedData.SubjectTriggerCondition = NewData.SubjectTriggerCondition;
      rule.SharedData.Trigger = NewData.Trigger;
      rule.SharedData.TriggerWhenNotLoggedIn = NewData.TriggerWhenNotLoggedIn;
      rule.SharedData.FireOncePerSession = NewData.FireOncePerSession;
      rule.SharedData.Enabled = NewData.Enabled;
      // Only KeyNotFoundException is caught, and it is thrown again; every other exception
      // propagates directly. None of them goes through RemotingCallExceptions.
      try
      {
        using(ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.ModifyRule(rule.SharedData, m_AccountData.SID);
        }
      }
      catch (KeyNotFoundException e)
      {
        throw e;
      }
    }

    /// <summary>
    /// The server creates the rule and returns its data. The rule is wrapped and added to Rules
    /// only when that call succeeds. Exceptions reach the caller without any message box.
    /// </summary>
    internal GuiRule AddRule(RuleSharedData data)
    {
      
      GuiRule rule = null;
      using(ClientOperator client = new ClientOperator(ChannelFactoryOperator))
      {
          rule = new GuiRule(client.IOperator.CreateNewRule(data.Level, data.RuleName,
                                                            data.PredicateActionValue,
                                                            data.SubjectTriggerCondition, data.Trigger,
                                                            data.Action, data.TriggerWhenNotLoggedIn, m_AccountData.SID,
                                                            data.LevelID, m_AccountData.SharedData.DataBaseID, data.FireOncePerSession,data.Enabled));
          // The add happens inside the using block, after the remote call has returned.
          m_AccountData.Rules.Add(rule);
      }

      return rule;
    }
    /// <summary>
    /// A KeyNotFoundException from the server is ignored, so the local removal by ID still happens.
    /// Any other exception skips the local removal and propagates.
    /// </summary>
    internal void DeleteRule(int id)
      {
          try
          {
              using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
              {
                  client.IOperator.DeleteRule(id, m_AccountData.SID);
              }
          }
          catch (KeyNotFoundException) { }
          // Removes by rule ID.
          m_AccountData.Rules.Remove(id);
      }
    #endregion

    #region
    /// <summary>
    /// Must run before LoginFinished. It refuses to run while the sync loop is flagged as running.
    /// It resets the logout flag and the version, initializes the account model, loads translation
    /// support and the cookie exclusions from the server's folder, then builds the channel
    /// factories. The order matters: LoggedInOperator is read at the end, so
    /// m_AccountData.Initialize must already have set Me.
    /// </summary>
    internal void Initialize(string sRemotingUrl, AccountSharedData accountSharedData, GuiOperatorAgent op, CannedResponseSharedDataCollection accountCannedResponses, AccountCannedResponseAssociationCollection accountCannedResponseAssociations, CannedResponseSharedDataCollection operatorCannedResponses, CannedResponseSharedDataCollection operatorCannedResponseShortcuts, int nOperatorTimeoutSeconds, int nVersion, Image aboutImage, RemotingProtocol protocolUsed)
    {
      // A second login without a logout throws, because AmLoggedIn still reports the running loop.
      if (IsThreadRunning)
        throw new System.ApplicationException("Already logged in");
      // For example, nOperatorTimeoutSeconds = 300 lets the sync loop keep retrying for five
      // minutes after the last good reply.
      m_ServerTimeout = TimeSpan.FromSeconds(nOperatorTimeoutSeconds);
      // Cleared so the new sync loop and its finally block behave as logged in.
      LoggingOut = false;
      m_nSyncDataVersion = nVersion;

      // Replaces the previous model contents with the login data; Me is available after this call.
      m_AccountData.Initialize(sRemotingUrl, accountSharedData, op,
                               accountCannedResponses,
                               accountCannedResponseAssociations,
                               operatorCannedResponses,
                               operatorCannedResponseShortcuts);
      // A new InternationalOp is created on every login.
      m_InternationalOp = new InternationalOp();
      m_InternationalOp.Init(sRemotingUrl);
      // Makes a network request; any failure leaves the fallback array in place.
      PopulateExcludedCookies(sRemotingUrl);
      m_LastServerActivity = PointInTime.TickCount;
      WhiteBoxVersionImage = aboutImage;

      string channelOperator, channelAdmin, channelSiteOwner;
      // Maps the protocol to the endpoint configuration names. Each name is also appended to the
      // remoting URL to form the endpoint address. For example, Https with the URL U gives the
      // address U + "sOperator" using the "sOperator" configuration.
      switch (protocolUsed)
      {
        case RemotingProtocol.Http:
          channelOperator   = "Operator";
          channelAdmin      = "AcctAdmin";
          channelSiteOwner  = "SiteAdmin";
          break;
        case RemotingProtocol.Https:
          channelOperator   = "sOperator";
          channelAdmin      = "sAcctAdmin";
          channelSiteOwner  = "sSiteAdmin";
          break;
        case RemotingProtocol.Ipc:
          channelOperator   = "ipcOperator";
          channelAdmin      = "ipcAcctAdmin";
          channelSiteOwner  = "ipcSiteAdmin";
          break;
        case RemotingProtocol.Tcp:
          channelOperator   = "tcpOperator";
          channelAdmin      = "tcpAcctAdmin";
          channelSiteOwner  = "tcpSiteAdmin";
          break;
        // An unlisted protocol uses the same names as Http.
        default:
          channelOperator   = "Operator";
          channelAdmin      = "AcctAdmin";
          channelSiteOwner  = "SiteAdmin";
          break;
      }

      // The factories are static, so every instance shares them and each Initialize replaces them.
      ChannelFactoryOperator = new ChannelFactory<IRemotedOperator>(channelOperator,
        new EndpointAddress(sRemotingUrl + channelOperator));

      // Only account admins get the account-admin factory. A non-admin gets the site-admin factory
      // only if at least one website permission is IsSiteAdmin. A factory that is not built here
      // keeps its previous value or stays null.
      if (this.LoggedInOperator.SharedData.Permissions.IsAccountAdmin)
      {
        ChannelFactoryAcctAdmin = new ChannelFactory<IRemotedAccountAdministrator>(channelAdmin,
          new EndpointAddress(sRemotingUrl + channelAdmin));
      }
      else
      {
        // The first site-admin permission found is enough; the factory does not depend on which
        // website it belongs to.
        foreach (WebsitePermission wp in this.LoggedInOperator.SharedData.Permissions.WebsitePermissions.Values)
        {
          if (wp.IsSiteAdmin)
          {
            ChannelFactorySiteAdmin = new ChannelFactory<IRemotedWebsiteAdministrator>(channelSiteOwner,
              new EndpointAddress(sRemotingUrl + channelSiteOwner));
            break;
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Loads the list of excluded cookies from the Cookie.xml file that sits next to the web service.
    /// When the file can not be read, a single dummy cookie is used instead.
    /// </summary>
    /// <param name="url">
    /// The remoting URL; it must start with http and end with sightmaxwebservice.svc/
    /// </param>
    private void PopulateExcludedCookies(string url)
    {
      try
      {
        XmlDocument doc = new XmlDocument();
        // No external resources are resolved, and the DTD is ignored when reading.
        doc.XmlResolver = null;

        // Throwing here lands in the catch below, so an unsupported URL simply produces the
        // fallback array.
        if (!url.ToLower().StartsWith("http")) throw new NotSupportedException();
        if (!url.ToLower().EndsWith("sightmaxwebservice.svc/")) throw new NotSupportedException();

        // Replace removes every occurrence of the suffix, not just the last one.
        url = url.ToLower().Replace("sightmaxwebservice.svc/", "");

        XmlReaderSettings settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Ignore;
        // The reader is disposed once the document is loaded; the list is built from the in-memory
        // document.
        using (XmlReader reader = XmlReader.Create(url + "Cookie.xml", settings))
        {
          doc.Load(reader);
        }

        // Collects every cookie element at any depth. A file with none gives an empty array rather
        // than the fallback.
        XmlNodeList elements = doc.GetElementsByTagName("cookie");

        string[] cookies = new string[elements.Count];

        for (int i = 0; i < elements.Count; i++)
        {
          cookies[i] = elements[i].InnerText.Trim();
        }

        m_excludedCookies = cookies;
      }
      catch (Exception ex)
      {
        // Any failure, whether the URL check, the network or XML parsing, leaves a one-element
        // array, so ExcludedCookies is never null after Initialize.
        m_excludedCookies = new string[] { "FenvaLioDummyCookie" };
        Trace.WriteLine("INFO: Optional XML not found\r\n" + ex.ToString());
      }
    }

    #region
    /// <summary>
    /// Account admins call through the account-admin channel; everyone else uses the site-admin
    /// channel, which exists only if Initialize found a site-admin permission. Errors are shown or
    /// logged by RemotingCallExceptions and then rethrown.
    /// </summary>
    internal void SetPreviewSurvey(GuiCallQueue cq, Survey survey)
    {
      try
      {
        // Both branches send the same arguments: the SID, the website and queue database IDs, and
        // the survey.
        if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
        {
          using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
          {
            client.IAccountAdmin.SetPreviewSurvey(
              m_AccountData.SID,
              cq.Website.SharedData.DataBaseID,
              cq.SharedData.DataBaseID,
              survey);
          }
        }
        else
        {
          using (ClientSiteAdmin client = new ClientSiteAdmin(ChannelFactorySiteAdmin))
          {
            client.ISiteAdmin.SetPreviewSurvey(
              m_AccountData.SID,
              cq.Website.SharedData.DataBaseID,
              cq.SharedData.DataBaseID,
              survey);
          }
        }
      }
      catch (Exception ex)
      {
        // The message names the survey type and the queue, for example "...setting up the PostChat
        // survey for Queue Sales to preview."
        RemotingCallExceptions(true, ex,
          "Error Setting Preview of Survey",
          string.Format("An error occurred while setting up the {0} survey for Queue {1} to preview.", survey.Type, cq.SharedData.Name));
        throw;
      }
    }

    /// <summary>
    /// Same channel choice as SetPreviewSurvey. Returns the server's success flag and passes back
    /// the new survey ID. Whether the old survey is deleted is the server's decision, based on the
    /// flag passed in.
    /// </summary>
    internal bool ReplaceSurvey(GuiCallQueue cq, Survey survey, bool bDeleteOldSurveyIfPossible, out int newSurveyID)
    {
      bool bSuccess;

      try
      {
        if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
        {
          using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
          {
            bSuccess = client.IAccountAdmin.ReplaceSurvey(
              m_AccountData.SID,
              cq.Website.SharedData.DataBaseID,
              cq.SharedData.DataBaseID,
              survey,
              bDeleteOldSurveyIfPossible,
              out newSurveyID);
          }
        }
        else
        {
          using (ClientSiteAdmin client = new ClientSiteAdmin(ChannelFactorySiteAdmin))
          {
            bSuccess = client.ISiteAdmin.ReplaceSurvey(
              m_AccountData.SID,
              cq.Website.SharedData.DataBaseID,
              cq.SharedData.DataBaseID,
              survey,
              bDeleteOldSurveyIfPossible,
              out newSurveyID);
          }
        }
      }
      catch (Exception ex)
      {
        RemotingCallExceptions(true, ex,
          "Error Replacing Survey",
          string.Format("An error occurred while replacing the {0} survey for Queue {1}", survey.Type, cq.SharedData.Name));
        throw;
      }
      return bSuccess;
    }

    /// <summary>
    /// Fetches the survey through the admin channel that matches the operator's rights. It then
    /// sets the Parent links of child items: check boxes and radio buttons point to their group,
    /// and individual check boxes point to the survey's item collection.
    /// </summary>
    internal Survey GetSurvey(GuiCallQueue cq, SurveyType type)
    {
      Survey survey;
      try
      {
        if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
        {
          using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
          {
            survey = client.IAccountAdmin.GetSurvey(
              m_AccountData.SID,
              cq.Website.SharedData.DataBaseID,
              cq.SharedData.DataBaseID,
              type);
          }
        }
        else
        {
          using (ClientSiteAdmin client = new ClientSiteAdmin(ChannelFactorySiteAdmin))
          {
            survey = client.ISiteAdmin.GetSurvey(
              m_AccountData.SID,
              cq.Website.SharedData.DataBaseID,
              cq.SharedData.DataBaseID,
              type);
          }
        }
        // Each item is checked against the three item types in order and handled by the first that
        // matches. Items of any other type keep whatever Parent they have.
        foreach (SurveyItemBase item in survey.SurveyItems)
        {
          if (item is SurveyItemCheckBoxGroup)
          {
            foreach (SurveyItemGroupCheckBox gcb in ((SurveyItemCheckBoxGroup)item).CheckBoxes)
            {
              gcb.Parent = (SurveyItemCheckBoxGroup)item;
            }
            continue;
          }
          if (item is SurveyItemRadioButtonGroup)
          {
            foreach (SurveyItemRadioButton rb in ((SurveyItemRadioButtonGroup)item).RadioButtons)
            {
              rb.Parent = (SurveyItemRadioButtonGroup)item;
            }
            continue;
          }
          // Individual check boxes get the whole SurveyItems collection as their parent, not a
          // group.
          if (item is SurveyItemIndividualCheckBox)
          {
            ((SurveyItemIndividualCheckBox)item).Parent = survey.SurveyItems;
          }
        }
      }
      catch (Exception ex)
      {
        RemotingCallExceptions(true, ex,
          "Error Getting Survey",
          "An error occurred while getting the survey for Queue " + cq.SharedData.Name);
        throw;
      }
      return survey;
    }

    #endregion

      #region Report
    /// <summary>
    /// Sends -1 as the site ID when obj is not a GuiWebsite, including null. A non-admin gets an
    /// InvalidOperationException, which the catch passes to RemotingCallExceptions and rethrows.
    /// That type sets no title, so it is logged to the event log without a message box.
    /// </summary>
    internal OperatorActivityReportSharedDataCollection GetOperatorActivityReport(DateTime startTime, DateTime endTime, object obj)
    {
        OperatorActivityReportSharedDataCollection report = new OperatorActivityReportSharedDataCollection();

        GuiWebsite website = obj as GuiWebsite;
        // -1 is kept unless obj is a website, in which case its DataBaseID is sent instead.
        int siteId = -1;
        if (website != null)
            siteId = website.SharedData.DataBaseID;

        try
        {
            // After this check the admin test below is always true, so the report is always
            // fetched through the account-admin channel.
            if (!m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
                throw new InvalidOperationException("Only account admin can generate a report");

            if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
            {
                using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
                {
                    report = client.IAccountAdmin.GetOperatorActivityReportData(
                        m_AccountData.SID,
                        startTime,
                        endTime,
                        m_AccountData.Me.SharedData.AccountDataBaseID,
                        siteId);
                }
            }
        }
        catch (Exception ex)
        {
            // Every failure, including the non-admin check, is logged and rethrown to the caller.
            RemotingCallExceptions(true, ex, "Error getting report", "An error occurred while getting the report");
            throw;
        }
        return report;
    }

    /// <summary>
    /// The same rules as the operator activity report: the -1 site ID, admins only, and the same
    /// error handling.
    /// </summary>
    internal VisitorActivityReportSharedDataCollection GetVisitorActivityReport(DateTime startTime, DateTime endTime, object obj)
    {
        VisitorActivityReportSharedDataCollection report = new VisitorActivityReportSharedDataCollection();

        GuiWebsite website = obj as GuiWebsite;
        int siteId = -1;
        if (website != null)
            siteId = website.SharedData.DataBaseID;

        try
        {
            if (!m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
                throw new InvalidOperationException("Only account admin can generate a report");

            if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
            {
                using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
                {
                    report = client.IAccountAdmin.GetVisitorActivityReportData(
                        m_AccountData.SID,
                        startTime,
                        endTime,
                        m_AccountData.Me.SharedData.AccountDataBaseID,
                        siteId);
                }
            }
        }
        catch (Exception ex)
        {
            RemotingCallExceptions(true, ex, "Error getting report", "An error occurred while getting the report");
            throw;
        }
        return report;
    }

    /// <summary>
    /// The same site-ID, permission and error rules as the other report methods, for website
    /// activity.
    /// </summary>
    internal WebsiteActivityReportSharedDataCollection GetWebsiteActivityReport(DateTime startTime, DateTime endTime, object obj)
    {
        WebsiteActivityReportSharedDataCollection report = new WebsiteActivityReportSharedDataCollection();

        GuiWebsite website = obj as GuiWebsite;
        int siteId = -1;
        if (website != null)
            siteId = website.SharedData.DataBaseID;

        try
        {
            if (!m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
                throw new InvalidOperationException("Only account admin can generate a report");

            if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
            {
                using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
                {
                    report = client.IAccountAdmin.GetWebsiteActivityReportData(
                        m_AccountData.SID,
                        startTime,
                        endTime,
                        m_AccountData.Me.SharedData.AccountDataBaseID,
                        siteId);
                }
            }
        }
        catch (Exception ex)
        {
            RemotingCallExceptions(true, ex, "Error getting report", "An error occurred while getting the report");
            throw;
        }
        return report;
    }

    /// <summary>
    /// The same site-ID, permission and error rules as the other report methods, for chat activity.
    /// </summary>
    internal ChatActivityReportSharedDataCollection GetChatActivityReport(DateTime startTime, DateTime endTime, object obj)
    {
        ChatActivityReportSharedDataCollection report = new ChatActivityReportSharedDataCollection();

        GuiWebsite website = obj as GuiWebsite;
        int siteId = -1;
        if (website != null)
            siteId = website.SharedData.DataBaseID;

        try
        {
            if (!m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
                throw new InvalidOperationException("Only account admin can generate a report");

            if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
            {
                using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
                {
                    report = client.IAccountAdmin.GetChatActivityReportData(
                        m_AccountData.SID,
                        startTime,
                        endTime,
                        m_AccountData.Me.SharedData.AccountDataBaseID,
                        siteId);
                }
            }
        }
        catch (Exception ex)
        {
            RemotingCallExceptions(true, ex, "Error getting report", "An error occurred while getting the report");
            throw;
        }
        return report;
    }

    /// <summary>
    /// The same site-ID, permission and error rules as the other report methods, for keyword
    /// activity.
    /// </summary>
    internal KeywordReportSharedDataCollection GetKeywordActivityReport(DateTime startTime, DateTime endTime, object obj)
    {
        KeywordReportSharedDataCollection report = new KeywordReportSharedDataCollection();

        GuiWebsite website = obj as GuiWebsite;
        int siteId = -1;
        if (website != null)
            siteId = website.SharedData.DataBaseID;

        try
        {
            if (!m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
                throw new InvalidOperationException("Only account admin can generate a report");

            if (m_AccountData.Me.SharedData.Permissions.IsAccountAdmin)
            {
                using (ClientAccountAdmin client = new ClientAccountAdmin(ChannelFactoryAcctAdmin))
                {
                    report = client.IAccountAdmin.GetKeywordActivityReportData(
                        m_AccountData.SID,
                        startTime,
                        endTime,
                        m_AccountData.Me.SharedData.AccountDataBaseID,
                        siteId);
                }
            }
        }
        catch (Exception ex)
        {
            RemotingCallExceptions(true, ex, "Error getting report", "An error occurred while getting the report");
            throw;
        }
        return report;
    }


    #endregion


    #region
    /// <summary>
    /// The passwords are passed through as byte arrays without any processing here. Failures are
    /// traced and rethrown, with no message box.
    /// </summary>
    internal void ChangePassword(byte[] currentPassword, byte[] newPassword)
    {
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.ChangePassword(m_AccountData.SID, currentPassword, newPassword);
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString());
        throw;
      }
    }

    /// <summary>
    /// Asks the server to send the session to URL. Failures are only traced, so the caller cannot
    /// tell whether the push was accepted.
    /// </summary>
    internal void PushSession(GuiVisitorAgentSession session, string URL)
    {
      // make the session push a new page
      try
      {
          using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
          {
            client.IOperator.SetForcedPushURL(m_AccountData.SID, session.Website.SharedData.DataBaseID,
                                                             session.Visitor.SharedData.BrowserID,
                                                             session.SharedData.SessionID, URL);
          }
      }
      catch (Exception ex)
      {
        // Nothing is rethrown.
        Trace.WriteLine(ex.ToString());
      }
    }

    /// <summary>
    /// Sends an invite that includes the session's count of earlier invites. Only when the server
    /// accepts it is the invite recorded on the session with the logged-in operator's ID. Failures
    /// are rethrown without a message box.
    /// </summary>
    internal bool InviteSessionToChat(GuiVisitorAgentSession session, out bool bWaitingForVisitorToGetLastInvite)
    {
      bool bInvited;
      try
      {
        using(ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          bInvited = client.IOperator.InviteSessionToChat(m_AccountData.SID, session.Website.SharedData.DataBaseID,
                                                          session.Visitor.SharedData.BrowserID,
                                                          session.SharedData.SessionID,
                                                          session.SharedData.NumberOfPreviousChatInvites,
                                                          out bWaitingForVisitorToGetLastInvite);
        }
        // The local record is updated only after a successful call.
        if (bInvited)
          session.SharedData.InviteVisitorToChat(m_AccountData.Me.SharedData.DataBaseID);
      }
      catch (Exception)
      {
        throw;
      }
      return bInvited;
    }

    /// <summary>
    /// A text-only invite that never changes the session locally. Every failure is swallowed: the
    /// method returns false and the out flag stays false, so the caller sees "not invited".
    /// </summary>
    internal bool TextInviteSessionToChat(GuiVisitorAgentSession session,
      out bool bWaitingForVisitorToGetLastInvite, string text)
    {
      // DO NOT update the session because this call is NOT allowed to invite
      // a visitor into the chat session
      bool bInvited = false;
      bWaitingForVisitorToGetLastInvite = false;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          bInvited = client.IOperator.TextInviteSessionToChat(m_AccountData.SID, session.Website.SharedData.DataBaseID,
                                                          session.Visitor.SharedData.BrowserID,
                                                          session.SharedData.SessionID,
                                                          session.SharedData.NumberOfPreviousChatInvites,
                                                          out bWaitingForVisitorToGetLastInvite,
                                                          text);
        }
      }
      catch (Exception)
      {
        // we do not display remoting errors for this method
      }
      // bInvited stays false when the call fails, because it was set before the try.
      return bInvited;
    }

    /// <summary>
    /// Bans the visitor by BrowserID. Failures are traced and not rethrown.
    /// </summary>
    internal void BanVisitor(GuiVisitorAgent visitor)
    {
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.BanVisitor(m_AccountData.SID, visitor.SharedData.BrowserID);
        }
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.ToString());
      }
    }

    /// <summary>
    /// Lifts a ban by BrowserID. As with BanVisitor, failures are only traced.
    /// </summary>
    internal void ReleaseVisitorBan(GuiVisitorAgent visitor)
    {
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.ReleaseVisitorBan(m_AccountData.SID, visitor.SharedData.BrowserID);
        }
      }
      catch (Exception e)
      {
        Trace.WriteLine(e.ToString());
      }
    }
    #endregion
    #region
    /// <summary>
    /// Toggles one account canned response between the shortcut list and the normal list. Making it
    /// a shortcut needs a free account shortcut slot. The server receives the current flag; after
    /// the call the response moves between lists, gets a sequence in its new list and has its flag
    /// flipped. Any failure, including a full shortcut list, goes through RemotingCallExceptions
    /// and is rethrown.
    /// </summary>
    internal void ChangeOperatorAccountCannedResponseShortcutStatus(CannedResponseSharedData response)
    {
      try
      {
        // Only checked when adding a shortcut. With 0 unused slots the exception is thrown before
        // any server call; RemotingCallExceptions logs it without a message box.
        if (!response.IsShortcut && 0 >= m_AccountData.CannedResponses.NumberOfAccountShortcutsUnused)
        {
          // can't exceed the maximum number of shortcuts
          throw new CannedResponseException("Error setting canned response as shortcut: The maximum number of canned response shortcuts have been used.",
                                            CannedResponseException.CannedResponseExceptionType.MaximumShortcutsUsed);
        }
        // Sends the flag before it is flipped, so the server sees the response's current state.
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.ChangeOperatorAccountCannedResponseShortcutStatus(m_AccountData.SID, response.DatabaseID, response.IsShortcut);
        }

        CannedResponseSharedDataCollection removeFrom;
        CannedResponseSharedDataCollection addTo;
        int nNewResponseSequence;
        // A shortcut moves back to the normal list and takes NextLowestResponseSequence there. A
        // normal response becomes a shortcut with NextHighestResponseSequence, placing it after
        // the existing shortcuts.
        if (response.IsShortcut)
        {
          removeFrom = m_AccountData.CannedResponses.AccountCannedResponseShortcuts;
          addTo = m_AccountData.CannedResponses.AccountCannedResponses;
          nNewResponseSequence = addTo.NextLowestResponseSequence;
        }
        else
        {
          // else we are removing the response from the new op list (a global one).
          removeFrom = m_AccountData.CannedResponses.AccountCannedResponses;
          addTo = m_AccountData.CannedResponses.AccountCannedResponseShortcuts;
          nNewResponseSequence = addTo.NextHighestResponseSequence;
        }

        // only update the data if the remoting assumption was made without exception
        removeFrom.Remove(response);
        // The response moves between lists before its flag and sequence are updated.
        addTo.Add(response);

        // and now update the certain properties that were previously set at the server
        response.IsShortcut = !response.IsShortcut;
        // The sequence was computed from the target list before the add, so the added response
        // does not affect its own number.
        response.ResponseSequence = nNewResponseSequence;
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while " + (response.IsShortcut ? "removing the canned response from the list of shortcuts." : "setting the canned response as a shortcut."));
        throw;
      }
    }

    /// <summary>
    /// The same toggle as the account version, but for the operator's own canned responses, using
    /// the operator shortcut limit and the operator lists.
    /// </summary>
    internal void ChangeOperatorCannedResponseShortcutStatus(CannedResponseSharedData response)
    {
      try
      {
        // The operator's own shortcut quota is checked, separately from the account quota.
        if (!response.IsShortcut && 0 >= m_AccountData.CannedResponses.NumberOfOperatorShortcutsUnused)
        {
          // can't exceed the maximum number of shortcuts
          throw new CannedResponseException("Error setting canned response as shortcut: The maximum number of canned response shortcuts have been used.",
                                            CannedResponseException.CannedResponseExceptionType.MaximumShortcutsUsed);
        }
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.ChangeOperatorCannedResponseShortcutStatus(m_AccountData.SID, response.DatabaseID, response.IsShortcut);
        }

        CannedResponseSharedDataCollection removeFrom;
        CannedResponseSharedDataCollection addTo;
        int nNewResponseSequence;
        // A shortcut returns to the normal list at the lowest sequence; a normal response becomes
        // a shortcut at the highest sequence.
        if (response.IsShortcut)
        {
          removeFrom = m_AccountData.CannedResponses.OperatorCannedResponseShortcuts;
          addTo = m_AccountData.CannedResponses.OperatorCannedResponses;
          nNewResponseSequence = addTo.NextLowestResponseSequence;
        }
        else
        {
          // else we are removing the response from the new op list (a global one).
          removeFrom = m_AccountData.CannedResponses.OperatorCannedResponses;
          addTo = m_AccountData.CannedResponses.OperatorCannedResponseShortcuts;
          nNewResponseSequence = addTo.NextHighestResponseSequence;
        }

        // only update the data if the remoting assumption was made without exception
        removeFrom.Remove(response);
        addTo.Add(response);

        // and now update the certain properties that were previously set at the server
        response.IsShortcut = !response.IsShortcut;
        response.ResponseSequence = nNewResponseSequence;
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while " + (response.IsShortcut ? "removing the canned response from the list of shortcuts." : "setting the canned response as a shortcut."));
        throw;
      }
    }

    /// <summary>
    /// Swaps the order of two account canned-response shortcuts. Both must be in the account
    /// shortcut list and next to each other. The server is updated first, then the two local
    /// sequence numbers are exchanged. For example, sequences 3 and 4 become 4 and 3.
    /// </summary>
    internal void SwapOperatorAccountCannedResponseSequences(CannedResponseSharedData response1, CannedResponseSharedData response2)
    {
      try
      {
        // make sure both responses are in the same list
        if (!m_AccountData.CannedResponses.AccountCannedResponseShortcuts.Contains(response1.DatabaseID) ||
          !m_AccountData.CannedResponses.AccountCannedResponseShortcuts.Contains(response2.DatabaseID))
        {
          throw new CannedResponseException(
            "Unable to change canned response sequence: Operator's list of account canned response shortcuts did not contain both canned responses.",
            CannedResponseException.CannedResponseExceptionType.InvalidSequenceSwap);
        }
        CannedResponseSharedDataCollection theResponses = m_AccountData.CannedResponses.AccountCannedResponseShortcuts;
        // Adjacency is checked locally before any server call, so an invalid swap never reaches
        // the server.
        if (!theResponses.AreResponsesNextToEachOther(response1, response2))
        {
          throw new CannedResponseException(
            "Unable to change canned response sequence: Responses are not sequenced next to each other.",
            CannedResponseException.CannedResponseExceptionType.InvalidSequenceSwap);
        }

        // now that we know the responses are sequeced next to each other in our list, call remoting to
        // change the sequence in the server
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.SwapOperatorAccountCannedResponseSequences(m_AccountData.SID, response1.DatabaseID, response2.DatabaseID);
        }

        // update our lists with the new information
        int swapSequenceNumber = response1.ResponseSequence;
        // The local swap runs only if the server call did not throw.
        response1.ResponseSequence = response2.ResponseSequence;
        response2.ResponseSequence = swapSequenceNumber;
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while changing the canned response's sequence.");
        throw;
      }
    }
    /// <summary>
    /// Swaps the order of two operator canned responses. Both must be shortcuts or both normal
    /// responses, and they must be adjacent in that list. The server gets the shortcut flag so it
    /// can pick the list.
    /// </summary>
    internal void SwapOperatorCannedResponseSequences(CannedResponseSharedData response1, CannedResponseSharedData response2)
    {
      try
      {
        // Mixed shortcut and normal responses are rejected before the adjacency check.
        if (response1.IsShortcut != response2.IsShortcut)
        {
          throw new CannedResponseException(
            "Unable to change canned response sequence: Both must be shortcuts or non-shortcuts",
            CannedResponseException.CannedResponseExceptionType.InvalidSequenceSwap);
        }
        // The list to check follows the first response's flag, which equals the second's after the
        // test above.
        CannedResponseSharedDataCollection theResponses = response1.IsShortcut ?
          m_AccountData.CannedResponses.OperatorCannedResponseShortcuts : m_AccountData.CannedResponses.OperatorCannedResponses;
        if (!theResponses.AreResponsesNextToEachOther(response1, response2))
        {
          throw new CannedResponseException(
            "Unable to change canned response sequence: Responses are not sequenced next to each other.",
            CannedResponseException.CannedResponseExceptionType.InvalidSequenceSwap);
        }
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.SwapOperatorCannedResponseSequences(m_AccountData.SID, response1.DatabaseID, response2.DatabaseID, response1.IsShortcut);
        }
        // Exchanges the sequence numbers only after the server has accepted the swap.
        int swapSequenceNumber = response1.ResponseSequence;
        response1.ResponseSequence = response2.ResponseSequence;
        response2.ResponseSequence = swapSequenceNumber;
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while changing the canned response's sequence.");
        throw;
      }
    }

    /// <summary>
    /// Sends the new values to the server, then applies them locally. A null name or text leaves
    /// that field unchanged locally. IsUrl always ends up equal to bNewIsUrl.
    /// </summary>
    internal void ModifyOperatorCannedResponse(CannedResponseSharedData response, string sNewName, string sNewText, bool bNewIsUrl)
    {
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.ModifyOperatorCannedResponse(m_AccountData.SID, response.DatabaseID, sNewName, sNewText, bNewIsUrl);
        }
        // The same null arguments are also sent to the server; this method does not decide how the
        // server treats them.
        if (null != sNewName)
          response.Name = sNewName;
        if (null != sNewText)
          response.Text = sNewText;
        if (response.IsUrl != bNewIsUrl)
          response.IsUrl = bNewIsUrl;
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while modifying the canned response.");
        throw;
      }
    }

    /// <summary>
    /// Deletes the chats by ID on the server only; no local data changes. Errors are shown and
    /// rethrown.
    /// </summary>
    internal void DeleteChats(int[] ChatIDs)
    {
      try
      {
          using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
          {
            client.IOperator.DeleteChats(m_AccountData.SID, ChatIDs);
          }
      }
      catch (Exception e)
      {
        // The plural follows the array length: one ID gives "chat.", while three give "chats.".
        RemotingCallExceptions(true, e,
          "Error Deleting Chats",
          "An error occurred while deleting the selected chat" + (ChatIDs.Length == 1 ? "" : "s") + ".");
        throw;
      }
    }

    /// <summary>
    /// Deletes on the server, then removes the response from the list that matches its shortcut
    /// flag. Nothing is removed locally if the call fails.
    /// </summary>
    internal void DeleteOperatorCannedResponse(CannedResponseSharedData response)
    {
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          // The shortcut flag is sent as well as the ID.
          client.IOperator.DeleteOperatorCannedResponse(m_AccountData.SID, response.DatabaseID, response.IsShortcut);
        }

        // since we were able to call remoting successfully, remove the response from our lists
        if (response.IsShortcut)
          m_AccountData.CannedResponses.OperatorCannedResponseShortcuts.Remove(response);
        else
          m_AccountData.CannedResponses.OperatorCannedResponses.Remove(response);
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while deleting the canned response.");
        throw;
      }
    }

    /// <summary>
    /// Changes only the tag on the server; no local data is updated.
    /// </summary>
    internal void ModifyCannedResponseTag(int databaseID, string Tag)
    {
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.ModifyCannedResponseTag(m_AccountData.SID, databaseID, Tag);
        }
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while modifying the new operator canned response tag.");
        throw;
      }
    }

    /// <summary>
    /// The server assigns the ID and other fields. The response it returns is added to the
    /// operator's normal list, never to the shortcuts.
    /// </summary>
    internal CannedResponseSharedData NewOperatorCannedResponse(string sName, string sText, bool bIsUrl)
    {
      CannedResponseSharedData response = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          response = client.IOperator.NewOperatorCannedResponse(m_AccountData.SID, sName, sText, bIsUrl);
        }
        // Runs only after the server call has returned a response.
        m_AccountData.CannedResponses.OperatorCannedResponses.Add(response);
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Modifying Canned Response",
          "An error occurred while creating the new operator canned response.");
        throw;
      }
      return response;
    }

    /// <summary>
    /// Sends a link into the chat; bPush above 0 means a push and changes the wording of the error
    /// text. When sCannedResponseName is not null, a new operator canned response with that name
    /// and URL is also added locally after the call succeeds.
    /// </summary>
    internal ChatSegmentSharedData SendUrlSegment(GuiChat chat, string sCannedResponseName, string sFullUrl, int bPush)
    {
      ChatSegmentSharedData csdRet = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          csdRet = client.IOperator.SendUrlSegment(m_AccountData.SID, chat.Session.Website.SharedData.DataBaseID,
            chat.Session.Visitor.SharedData.BrowserID, chat.SharedData.SessionID, chat.SharedData.ChatID,
            sCannedResponseName, sFullUrl, bPush);
        }
        // update our data
        if (null != sCannedResponseName)
        {
          // and add the url to the operator's canned responses
          CannedResponseSharedData newResponse = new CannedResponseSharedData(-1, true, sCannedResponseName,
            sFullUrl, false, true, -1, null);
          // Added through AddCannedResponse, which places it in the operator's canned responses.
          m_AccountData.CannedResponses.AddCannedResponse(CannedResponses.CannedResponseType.Operator, newResponse);
        }
      }
      catch (Exception e)
      {
        // The error text switches between "Pushing"/"pushing" and "Sending"/"sending" based on
        // bPush and includes the full URL.
        RemotingCallExceptions(true, e,
          "Error " + (bPush > 0 ? "Pushing Link" : "Sending Link"),
          "An error occurred while " + (bPush > 0 ? "pushing" : "sending") + " the following link:\r\n\r\n" + sFullUrl);
        throw;
      }
      return csdRet;
    }

    /// <summary>
    /// Toggles the logged-in operator's sign-in for one queue. The permission is looked up before
    /// the try, so a queue with no permission fails outside the error handling.
    /// </summary>
    internal void ChangeCallQueueSignInStatus(GuiCallQueue cq)
    {
      // The lookup uses the queue's DataBaseID as the key and is cast without a null check.
      CallQueuePermission cqp = (CallQueuePermission)m_AccountData.Me.SharedData.Permissions.CallQueuePermissions[cq.SharedData.DataBaseID];
      try
      {
        // The local flag changes only after the server accepts the change. In the catch it still
        // holds the old value, so the error text describes the attempted action.
        if (cqp.IsSignedIn)
        {
          // sign out
          using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
          {
            client.IOperator.SetCallQueueSignedInStatus(m_AccountData.SID, cq.SharedData.DataBaseID, false);
          }
          // Keeps the local permission in step with the server once the call has succeeded.
          cqp.IsSignedIn = false;  // update our shared data instance
        }
        else
        {
          // sign in
          using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
          {
            client.IOperator.SetCallQueueSignedInStatus(m_AccountData.SID, cq.SharedData.DataBaseID, true);
          }
          cqp.IsSignedIn = true;  // update our shared data instance
        }

      }
      catch (Exception e)
      {
        // Signed in means the attempt was to sign out: "Error Signing out of Queue".
        RemotingCallExceptions(true, e,
          "Error Signing " + (cqp.IsSignedIn ? "out of" : "in to") + " Queue",
          "An error occurred while singing " + (cqp.IsSignedIn ? "out of" : "in to") + " Queue " + cq.SharedData.Name);
        throw;
      }
    }

    /// <summary>
    /// Must follow Initialize, which builds the operator channel the loop uses.
    /// </summary>
    internal void LoginFinished(int updateFrequency)
    {
      StartServerSyncDataThread(updateFrequency);
    }

    /// <summary>
    /// Does nothing when the availability is unchanged. The current and new availability must not
    /// be Offline. The server is told first, then the local value. A WebException raises
    /// ServerDisconnected and is handled without logging out. Any other failure, including the
    /// Offline checks, stops the form's timer, logs out without notifying the server and rethrows.
    /// </summary>
    internal void ChangeOperatorAvailability(OperatorAgentAvailability avail, MainForm form)
    {
      try
      {

        // Returning early also means an Offline operator asking for Offline passes without an
        // error.
        if (m_AccountData.Me.SharedData.Availability == avail)
          return;
        // The exceptions thrown here are caught by the generic catch below, so they also end in
        // LogoutOperator(false).
        if (OperatorAgentAvailability.Offline == m_AccountData.Me.SharedData.Availability)
          throw new InvalidOperationException("Operator current availability is invalid  \"offline\"");
        if (OperatorAgentAvailability.Offline == avail)
          throw new InvalidOperationException("Can not set an operator's new availability to \"offline\".");
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.SetAvailability(m_AccountData.SID, avail);
        }
        // Traced before the assignment so both the old and the new value appear.
        TraceGD("Changed my availability from " + m_AccountData.Me.SharedData.Availability + " to " + avail);
        m_AccountData.Me.SharedData.Availability = avail;
      }
      catch (System.Net.WebException we)
      {
        // ServerDisconnected is raised before the error is shown. A timed-out web status
        // additionally raises ServerSyncTimeout and stops the sync loop inside
        // RemotingCallExceptions.
        OnServerDisconnected(new ServerDisconnectedEventArgs(ReasonForDisconnect.Unknown));
        RemotingCallExceptions(true, we,
          "Error Setting Availability",
          "An error occurred while changing availability.");
        TraceGD(we.ToString());
        throw;
      }
      catch (Exception e)
      {
        TraceGD(e.ToString());
        // The timer is stopped first, so nothing driven by it runs while the error box is shown
        // and the logout proceeds.
        form.GuiTimer.Stop();
        RemotingCallExceptions(true, e,
          "Error Setting Availability",
          "An error occurred while changing availability.");
        // Logs out locally only. The server is not called again, because the failure suggests it
        // cannot be reached.
        LogoutOperator(false);
        throw;
      }
    }

    /// <summary>
    /// Sets the logout flag first, so the sync loop exits without reporting a disconnect. It then
    /// optionally tells the server and stops the loop. ClearData runs in every case. A
    /// SecurityIdentifierException is logged and not rethrown; any other failure is shown and
    /// rethrown.
    /// </summary>
    internal void LogoutOperator(bool bNotifyServer)
    {
      try
      {
        // The flag stays set after this method; only Initialize clears it.
        LoggingOut = true;
        // Pass false when the server is already known to be unreachable or when it has already
        // ended the session.
        if (bNotifyServer)
        {
          using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
          {
            client.IOperator.Logout(m_AccountData.SID);
          }
        }
        // Can block for up to 3 seconds while it waits on the running flag.
        StopServerSyncDataThread();
      }
      catch (SecurityIdentifierException e)
      {
        // An identifier error means the server no longer recognises the session. It is logged, and
        // the logout finishes normally.
        TraceGD(e.ToString());
        SmartEventLog.WriteEntryForOperatorGui(
          e.Message + "\r\n\r\n" + e.ToString(),
          EventLogEntryType.Error,
          EventIdTypeForOperatorGui.LogoutServerCommunicationError);
      }
      catch (Exception e)
      {
        TraceGD(e.ToString());
        RemotingCallExceptions(true, e,
          "Error Logging Out.",
          "Error occurred while logging out");
        throw;
      }
      finally
      {
        // Runs even when the exception is rethrown, so local account data is cleared on every
        // path.
        ClearData();
      }
    }

    /// <summary>
    /// Sends the typing state, then records it locally on the chat for the logged-in operator.
    /// Failures are rethrown without a message box.
    /// </summary>
    internal void SetMyTypingStatus(GuiChat chat, bool bTyping)
    {
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          client.IOperator.SetOperatorTypingStatus(m_AccountData.SID, chat.Session.Website.SharedData.DataBaseID,
                                                 chat.Session.Visitor.SharedData.BrowserID,
                                                 chat.SharedData.SessionID, chat.SharedData.ChatID, bTyping);
        }
        // The local state changes only after the server has accepted it.
        chat.SetOperatorTypingStatus(m_AccountData.Me.SharedData.DataBaseID, bTyping);
      }
      catch (Exception)
      {
        // this method happens on a very regular basis and we don't want
        // so much bugging by displaying every error that it gets
        throw;
      }
    }

    /// <summary>
    /// Sends an instant-message segment to the dialog's operator and passes the segment the server
    /// returns to the dialog as one of its own. Failures show the recipient and a shortened copy of
    /// the text, then rethrow.
    /// </summary>
    internal void SendIMSegment(IMDlg dlg, IMSegmentAction action, string text)
    {
      try
      {
        IMSegmentSharedData segment;
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segment = client.IOperator.SendIMSegment(m_AccountData.SID,
            dlg.OperatorTo.SharedData.DataBaseID, action, text);
        }
        dlg.SegmentFromMe(segment);
      }
      catch (Exception e)
      {
        string segment;
        // Text longer than 20 characters becomes its first 17 characters plus "...", which is 20
        // in all. A 25-character message therefore shows 17 characters and the ellipsis.
        if (20 < text.Length)
          segment = text.Substring(0, 17) + "...";
        else
          segment = text;

        RemotingCallExceptions(true, e,
          "Error Sending IM Segment",
          string.Format("Error occurred while sending a segment to {0}\r\n\r\nSegment: {1}",
          dlg.OperatorTo.SharedData.Name, segment));
        throw;
      }
    }

    /// <summary>
    /// Fetches the IM history between the logged-in operator and nOpWithID within dtMin and dtMax.
    /// Errors are shown and rethrown.
    /// </summary>
    internal IMSegmentSharedDataCollection GetIMHistory(int nOpWithID, DateTime dtMin, DateTime dtMax)
    {
      IMSegmentSharedDataCollection segments;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segments = client.IOperator.GetIMHistory(m_AccountData.SID,
                                        m_AccountData.Me.SharedData.DataBaseID, nOpWithID, dtMin, dtMax);
        }
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Getting IM History",
          "Error occurred while getting the IM history from the server.");
        throw;
      }
      return segments;
    }

    #region
    /// <summary>
    /// Builds ID-to-name maps of websites, queues and operators from the local model, fetches the
    /// matching summaries from the server, and attaches the maps to the result. nChatsLeft comes
    /// from the server.
    /// </summary>
    internal ChatSummarySharedDataCollection GetEndedChatSummaries(string sSelectStatement, out int nChatsLeft, int tSiteId, int tQueueID, int tOpId)
    {
      ChatSummarySharedDataCollection summaries;
      try
      {
        Dictionary<int, string> sites = new Dictionary<int, string>();
        Dictionary<int, string> cqs = new Dictionary<int, string>();
        Dictionary<int, string> ops = new Dictionary<int, string>();
        // Only the first name seen for an ID is kept; later duplicates are skipped rather than
        // throwing.
        foreach (GuiWebsite gw in this.AccountData.Websites.Values)
        {
          if (!sites.ContainsKey(gw.SharedData.DataBaseID))
          {
            sites.Add(gw.SharedData.DataBaseID, gw.SharedData.Name);
          }
          foreach (GuiCallQueue gcq in gw.CallQueues.Values)
          {
            if (!cqs.ContainsKey(gcq.SharedData.DataBaseID))
            {
              cqs.Add(gcq.SharedData.DataBaseID, gcq.SharedData.Name);
            }
          }
        }
        foreach (GuiOperatorAgent op in this.AccountData.Operators.Values)
        {
          if (!ops.ContainsKey(op.SharedData.DataBaseID))
          {
            ops.Add(op.SharedData.DataBaseID, op.SharedData.Name);
          }
        }
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          summaries = client.IOperator.GetEndedChatSummaries(m_AccountData.SID, sSelectStatement,
              out nChatsLeft, tSiteId, tQueueID, tOpId);
        }
        // The maps reflect the local model at call time, so items removed earlier have no entry.
        summaries.Websites = sites;
        summaries.CallQueues = cqs;
        summaries.Operators = ops;
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error Getting Chat Summary Information",
          "An error occurred while getting the chat summaries from the server.");
        throw;
      }
      return summaries;
    }
    #endregion

    #region
    /// <summary>
    /// A persisted summary is fetched by DatabaseChatID and a runtime one by RuntimeChatID, with
    /// the flag telling the server which kind of ID it is.
    /// </summary>
    internal HistoricalChatSharedData GetChatFromSummary(ChatSummarySharedData summary)
    {
      HistoricalChatSharedData chat;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          chat = client.IOperator.GetHistoricalChat(m_AccountData.SID,
            summary.IsChatPersisted ? summary.DatabaseChatID : summary.RuntimeChatID,
            summary.IsChatPersisted);
        }
      }
      catch (Exception e)
      {
        // For a chat that is not persisted, the server's exception message is shown in place of
        // the default text.
        RemotingCallExceptions(true, e,
          "Error Getting Chat",
          summary.IsChatPersisted ? "An error occurred while getting the chat from this summary." : e.Message);
        throw;
      }
      return chat;
    }
    #endregion

    #region
    /// <summary>
    /// Starts loading a session's chat history off the UI thread. The results arrive later through
    /// DoneGettingHistory. The client created here belongs to the worker, which disposes it.
    /// </summary>
    internal void BeginLoadChatHistoryOnSess(GuiVisitorAgentSession session)
    {
      int[] persistedIDs;
      // Persisted chat IDs are looked up by this session's website. No dictionary, or no entry for
      // the website, gives an empty array.
      if (null == session.Visitor.SharedData.PersistedChatIDs ||
        !session.Visitor.SharedData.PersistedChatIDs.TryGetValue(session.Website.SharedData.DataBaseID, out persistedIDs))
        persistedIDs = new int[0];
      // Not disposed here. It must stay open until the worker's call finishes, and the worker's
      // finally block disposes it.
      ClientOperator client = new ClientOperator(ChannelFactoryOperator);
      // The array order is a contract with GetHistoryWorker: SID, ended runtime chat IDs,
      // persisted IDs, the delegate bound to this client's GetChatHistory, the session, the
      // client.
      ThreadPool.QueueUserWorkItem(GetHistoryWorker, new object[] { m_AccountData.SID, session.SharedData.EndedRuntimedChatIDs,
        persistedIDs, new LoadingChatHistory(client.IOperator.GetChatHistory), session, client });
    }

    /// <summary>
    /// Runs on a thread-pool thread. It unpacks the state array by position, calls the history
    /// delegate, and raises DoneGettingHistory asynchronously with the results.
    /// </summary>
    private void GetHistoryWorker(object state)
    {
      object[] data = (object[])state;
      SecurityIdentifier sid = (SecurityIdentifier)data[0];
      List<int> historyIDs =  (List<int>) data[1];
      int[] persistedIDs = (int[])data[2];
      HistoricalChatSharedDataCollection visitorsPersistedChats;
      HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn;
      LoadingChatHistory delegateMethod = (LoadingChatHistory)data[3];
      GuiVisitorAgentSession session = (GuiVisitorAgentSession)data[4];
      ClientOperator client = (ClientOperator)data[5];
      try
      {
        // A failure is traced and the method returns without raising DoneGettingHistory, so
        // listeners get no notice that this session failed.
        delegateMethod(sid, historyIDs, persistedIDs, out visitorsPersistedChats, out sessionsRuntimeEndedChatsBeforeILoggedIn);
      }
      catch (Exception ex)
      {
        TraceGD(ex.ToString());
        return;
      }
      finally
      {
        // Runs on both success and failure, closing the client created in
        // BeginLoadChatHistoryOnSess.
        client.Dispose();
      }
      LoadingChathistoryFinished f = new LoadingChathistoryFinished(LoadingChathistoryFinishedDelMeth);
      // BeginInvoke hands the event to another thread-pool thread. Handlers must not assume they
      // are on the UI thread.
      f.BeginInvoke(session, visitorsPersistedChats, sessionsRuntimeEndedChatsBeforeILoggedIn,null,null );
    }

    /// <summary>
    /// Must match the signature of the server's GetChatHistory, which BeginLoadChatHistoryOnSess
    /// binds to it.
    /// </summary>
    private delegate void LoadingChatHistory(SecurityIdentifier sid,
                                                    List<int> EndedRuntimedChatIDs,
                                                    int[] persistedChatIDs,
                                                    out HistoricalChatSharedDataCollection visitorsPersistedChats, 
                                                    out HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn);

    /// <summary>
    /// Has the same signature as LoadingChatHistory. It sets both results to null and only writes a
    /// trace line.
    /// </summary>
    private void historyDebug(SecurityIdentifier sid,
                                                    List<int> EndedRuntimedChatIDs,
                                                    int[] persistedChatIDs,
                                                    out HistoricalChatSharedDataCollection visitorsPersistedChats,
                                                    out HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn)
    {
      visitorsPersistedChats = null;
      sessionsRuntimeEndedChatsBeforeILoggedIn = null;
      Trace.WriteLine("CALLING ASYNC HISTORY");
    }

    /// <summary>
    /// Raised from a thread-pool thread with the session and the two history collections, either of
    /// which may be null.
    /// </summary>
    internal event LoadingChathistoryFinished DoneGettingHistory;

    /// <summary>
    /// The signature LoadingChathistoryFinishedDelMeth implements and DoneGettingHistory
    /// subscribers receive.
    /// </summary>
    internal delegate void LoadingChathistoryFinished(
      GuiVisitorAgentSession session,
      HistoricalChatSharedDataCollection visitorsPersistedChats,
      HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn);

    /// <summary>
    /// A completion callback for an asynchronous LoadingChatHistory call. It expects AsyncState to
    /// hold the session at index 0 and the delegate at index 1, the reverse of the worker's order.
    /// </summary>
    private void EndingGettingHistory(IAsyncResult result)
    {
      object[] objs = (object[])result.AsyncState;
      LoadingChatHistory del = (LoadingChatHistory)objs[1];
      GuiVisitorAgentSession session = (GuiVisitorAgentSession)objs[0];
      HistoricalChatSharedDataCollection visitorsPersistedChats = null;
      HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn = null;

      try
      { 
      del.EndInvoke(out visitorsPersistedChats, out sessionsRuntimeEndedChatsBeforeILoggedIn, result);
      LoadingChathistoryFinished d = new LoadingChathistoryFinished(LoadingChathistoryFinishedDelMeth);
      d.BeginInvoke(session, visitorsPersistedChats, sessionsRuntimeEndedChatsBeforeILoggedIn, null, null);
      }
      catch
      {
        // Any failure, whether in EndInvoke or in starting the follow-up, shows one generic box
        // from the callback thread.
        MessageBox.Show("Error Retrieving History");
      }
     
    }

    /// <summary>
    /// Raises DoneGettingHistory if anyone is subscribed; with no subscribers the results are
    /// dropped.
    /// </summary>
    private void LoadingChathistoryFinishedDelMeth(
      GuiVisitorAgentSession session,
      HistoricalChatSharedDataCollection visitorsPersistedChats,
      HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn)
    {
      if (null != DoneGettingHistory)
        DoneGettingHistory(session, visitorsPersistedChats, sessionsRuntimeEndedChatsBeforeILoggedIn);
    }

    /// <summary>
    /// Stores history results on the model. A null collection leaves the value already there
    /// unchanged. Persisted chats are stored on the visitor under this session's website ID, while
    /// runtime chats are stored on the session.
    /// </summary>
    internal void EndLoadChatHistoryOnSess(
      GuiVisitorAgentSession session,
      HistoricalChatSharedDataCollection visitorsPersistedChats,
      HistoricalChatSharedDataCollection sessionsRuntimeEndedChatsBeforeILoggedIn)
    {
      if (null != visitorsPersistedChats)
        session.Visitor.SetPersistedChats(session.Website.SharedData.DataBaseID, visitorsPersistedChats);

      if (null != sessionsRuntimeEndedChatsBeforeILoggedIn)
        session.RuntimeEndedChatsBeforeILoggedIn = sessionsRuntimeEndedChatsBeforeILoggedIn;
    }
    #endregion

    /// <summary>
    /// Sends a chat message. With translate set, the text is first translated from the operator's
    /// default language to translateTo, and both versions are sent. After success the segment is
    /// added to the chat and the operator's typing flag is cleared. Failures are traced and
    /// rethrown without a message box.
    /// </summary>
    internal ChatSegmentSharedData SendChatSegment(GuiChat chat, string sSegment, bool bPrivate, bool translate, SegmentTranslatedType translateTo)
    {
        ChatSegmentSharedData segment = null;
        try
        {
            string t = "";
            // The translation runs before any client is opened. If it fails, the catch below
            // handles it the same way as a send failure.
            if (translate)
                t = HelperUtility.TranslatedSegment(LoggedInOperator.SharedData.DefaultLanguage, translateTo, sSegment);
            using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
            {
            // The two overloads differ only in the extra translated text and target language.
            if (translate)
            {
                segment = client.IOperator.SendChatSegment(
                  m_AccountData.SID,
                  chat.Session.Website.SharedData.DataBaseID,
                  chat.Session.Visitor.SharedData.BrowserID,
                  chat.Session.SharedData.SessionID,
                  chat.SharedData.ChatID,
                  sSegment, bPrivate, t, translateTo);
            }
            else
            {
                segment = client.IOperator.SendChatSegment(
                  m_AccountData.SID,
                  chat.Session.Website.SharedData.DataBaseID,
                  chat.Session.Visitor.SharedData.BrowserID,
                  chat.Session.SharedData.SessionID,
                  chat.SharedData.ChatID,
                  sSegment, bPrivate);
            }
            }
            // The segment the server returns, not the local text, is what appears in the chat.
            chat.Segments.Add(segment);

            // set op is not typing after this method is a success
            chat.SetOperatorTypingStatus(m_AccountData.Me.SharedData.DataBaseID, false);
        }
        catch (Exception e)
        {
            // this method happens on a very regular basis and we don't want
            // so much bugging by displaying every error that it gets
            Trace.WriteLine(e.ToString());
            throw;
        }
        return segment;
    }

    /// <summary>
    /// Declines a transfer offered to this operator. After success the chat returns to the Default
    /// state and the initiator and recipient IDs are reset to -1.
    /// </summary>
    internal ChatSegmentSharedData RejectTransfer(GuiChat chat)
    {
      ChatSegmentSharedData segment = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segment = client.IOperator.RejectTransfer(m_AccountData.SID,
                                                    chat.Session.Website.SharedData.DataBaseID,
                                                    chat.Session.Visitor.SharedData.BrowserID,
                                                    chat.Session.SharedData.SessionID,
                                                    chat.SharedData.ChatID);
        }
        // -1 marks no initiator and no recipient, which TransferRequests treats as outside any
        // transfer because the state is no longer TransferPending.
        chat.SharedData.State = ChatState.Default;
        chat.SharedData.TransferInitiatorID = -1;
        chat.SharedData.TransferRecipientID = -1;
        chat.Segments.Add(segment);
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error in Chat Transfer",
          "An Error occurred while rejecting a transfer request of the following chat:\r\n\r\n" + chat.SharedData.Name);
        throw;
      }
      return segment;
    }

    /// <summary>
    /// Takes over a transferred chat. After success the chat is back in the Default state with no
    /// transfer IDs, and the logged-in operator is its only participant.
    /// </summary>
    internal ChatSegmentSharedData AcceptTransfer(GuiChat chat)
    {
      ChatSegmentSharedData segment = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segment = client.IOperator.AcceptTransfer(m_AccountData.SID,
                                                    chat.Session.Website.SharedData.DataBaseID,
                                                    chat.Session.Visitor.SharedData.BrowserID,
                                                    chat.Session.SharedData.SessionID,
                                                    chat.SharedData.ChatID);
        }
        chat.SharedData.State = ChatState.Default;
        chat.SharedData.TransferInitiatorID = -1;
        chat.SharedData.TransferRecipientID = -1;
        // Every earlier participant is removed, coaches included, before the new owner is added.
        chat.SharedData.ParticipatingOperatorAgents.Clear();
        // Read after the collection is cleared, so the number comes from the emptied collection.
        int newSequenceNumber = chat.SharedData.ParticipatingOperatorAgents.NextParticipantSequence;
        ParticipatingOperatorAgentSharedData pOperator =
          new ParticipatingOperatorAgentSharedData(m_AccountData.Me.SharedData.DataBaseID,
                                                   false, false, newSequenceNumber, m_AccountData.Me.SharedData.Name);
        chat.SharedData.ParticipatingOperatorAgents.Add(m_AccountData.Me.SharedData.DataBaseID, pOperator);
        chat.Segments.Add(segment);
      }
      catch (Exception e)
      {
        // The error text names the chat owner participant from the collection rather than the chat
        // name.
        RemotingCallExceptions(true, e,
          "Error in Chat Transfer",
          "An Error occurred while accepting a chat transfer request of the following chat:\r\n\r\n" + chat.SharedData.ParticipatingOperatorAgents.ChatOwnerParticipant.Name);
        throw;
      }
      return segment;
    }

    /// <summary>
    /// Offers the chat to op. After success the chat is TransferPending, with the logged-in
    /// operator as initiator and op as recipient. These are the values TransferRequests counts.
    /// </summary>
    internal ChatSegmentSharedData RequestChatTransfer(GuiChat chat, GuiOperatorAgent op)
    {
      ChatSegmentSharedData segment = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segment = client.IOperator.RequestChatTransfer(m_AccountData.SID,
                                                         chat.Session.Website.SharedData.DataBaseID,
                                                         chat.Session.Visitor.SharedData.BrowserID,
                                                         chat.Session.SharedData.SessionID,
                                                         chat.SharedData.ChatID,
                                                         op.SharedData.DataBaseID);
        }
        // Set only after the server accepts the request.
        chat.SharedData.State = ChatState.TransferPending;
        chat.SharedData.TransferInitiatorID = m_AccountData.Me.SharedData.DataBaseID;
        chat.SharedData.TransferRecipientID = op.SharedData.DataBaseID;
        chat.Segments.Add(segment);
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error in Chat Transfer",
          "An Error occurred while requesting a chat transfer of the following chat:\r\n\r\n" + chat.SharedData.Name);
        throw;
      }
      return segment;
    }

    /// <summary>
    /// Cancels this operator's pending transfer offer and resets the chat to Default, with -1 for
    /// both transfer IDs.
    /// </summary>
    internal ChatSegmentSharedData WithdrawTransferRequest(GuiChat chat)
    {
      ChatSegmentSharedData segment = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segment = client.IOperator.WithdrawTransferRequest(m_AccountData.SID,
                                                             chat.Session.Website.SharedData.DataBaseID,
                                                             chat.Session.Visitor.SharedData.BrowserID,
                                                             chat.Session.SharedData.SessionID,
                                                             chat.SharedData.ChatID);
        }
        chat.SharedData.State = ChatState.Default;
        chat.SharedData.TransferInitiatorID = -1;
        chat.SharedData.TransferRecipientID = -1;
        chat.Segments.Add(segment);
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error in Chat Transfer",
          "An Error occurred while trying to withdraw a transfer request of following chat:\r\n\r\n" + chat.SharedData.Name);
        throw;
      }
      return segment;
    }

    #region
    /// <summary>
    /// Joins the chat as a participant, or as a coach when bCoach is set. The logged-in operator is
    /// added locally with the next participant sequence once the server accepts.
    /// </summary>
    internal ChatSegmentSharedData JoinChat(GuiChat chat, bool bCoach)
    {
      ChatSegmentSharedData segment = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segment = client.IOperator.JoinChat(m_AccountData.SID,
                                              chat.Session.Website.SharedData.DataBaseID,
                                              chat.Session.Visitor.SharedData.BrowserID,
                                              chat.Session.SharedData.SessionID,
                                              chat.SharedData.ChatID,
                                              bCoach);
        }
        // Keyed by the operator's DataBaseID; the second flag passed is bCoach.
        chat.SharedData.ParticipatingOperatorAgents.Add(
          m_AccountData.Me.SharedData.DataBaseID,
          new ParticipatingOperatorAgentSharedData(
            m_AccountData.Me.SharedData.DataBaseID,
            false, bCoach,
            chat.SharedData.ParticipatingOperatorAgents.NextParticipantSequence,
            m_AccountData.Me.SharedData.Name));
        chat.Segments.Add(segment);
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error in Joining chat",
          "An Error occurred while trying to join the following chat:\r\n\r\n" + chat.SharedData.Name);
        throw;
      }
      return segment;
    }
    #endregion

    #region
    /// <summary>
    /// Leaves the chat, removes the logged-in operator from its participants, and adds the server's
    /// segment. If no participant other than a coach is left, the chat is marked ended locally.
    /// </summary>
    internal ChatSegmentSharedData LeaveChat(GuiChat chat)
    {
      ChatSegmentSharedData segment = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          segment = client.IOperator.LeaveChat(m_AccountData.SID,
                                                      chat.Session.Website.SharedData.DataBaseID,
                                                      chat.Session.Visitor.SharedData.BrowserID,
                                                      chat.Session.SharedData.SessionID,
                                                      chat.SharedData.ChatID);
        }
        // Removed by the operator's DataBaseID, the same key JoinChat and AcceptTransfer use.
        chat.SharedData.ParticipatingOperatorAgents.Remove(m_AccountData.Me.SharedData.DataBaseID);
        chat.Segments.Add(segment);
        // Example: the chat had this operator and one coach. After leaving only the coach remains,
        // so the chat becomes EndedChat with the segment's timestamp as its end time.
        if (!chat.SharedData.ParticipatingOperatorAgents.HasNonCoachParticipants)
        {
          chat.SharedData.State = ChatState.EndedChat;
          chat.SharedData.EndTime = segment.Timestamp;
          chat.SharedData.IsVisitorTyping = false;
        }
      }
      catch (Exception e)
      {
        RemotingCallExceptions(true, e,
          "Error in Leaving Chat",
          "An Error occurred while trying to leave the following chat:\r\n\r\n" + chat.SharedData.Name);
        throw;
      }
      return segment;
    }
    #endregion

    #region
    /// <summary>
    /// Accepts a waiting request on the server with a greeting built from the queue and translation
    /// settings. It then builds the chat locally, attaches it to the session, removes the request,
    /// and best-effort tells the server about the translation settings. A
    /// VisitorAgentNotFoundException removes the request locally before it is rethrown.
    /// </summary>
    internal GuiChat AcceptChatRequest(GuiChatRequest request)
    {
      GuiChat newChat = null;
      ChatSegmentSharedData loginSegment = null;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          // Only this call can throw the visitor-not-found exception that the first catch handles.
          loginSegment =
            client.IOperator.AcceptChatRequest(m_AccountData.SID, request.Session.Website.SharedData.DataBaseID,
                                               request.Session.Visitor.SharedData.BrowserID,
                                               request.Session.SharedData.SessionID,
                                               request.SharedData.ChatRequestID,
                                               m_AccountData.Me.CreateAcceptChatMessage(request.CallQueue, request, m_InternationalOp));
        }
        // update our side of it too
        m_AccountData.ChatRequests.Remove(request.SharedData.ChatRequestID);
        // The website and queue lookups need both to still exist, because they are used without
        // null checks.
        GuiWebsite gw = m_AccountData.Websites[request.Session.Website.SharedData.DataBaseID] as GuiWebsite;
        GuiCallQueue gcq = gw.CallQueues[request.SharedData.CallQueueID] as GuiCallQueue;
        ChatSharedData csd = new ChatSharedData(m_AccountData.Me.SharedData.DataBaseID,
                                                m_AccountData.Me.SharedData.Name,
                                                request.SharedData.ChatRequestID,
                                                request.SharedData.ServerCreatedTimestamp,
                                                DateTime.MinValue, request.SharedData.Type, ChatState.Default,
                                                request.SharedData.Name,
                                                request.SharedData.CallQueueID,
                                                request.SharedData.VisitorAgentID,
                                                request.Session.SharedData.SessionID,
                                                request.SharedData.PreChatSurvey, null, false);
        // Built from local data rather than from a server reply. The chat ID comes from the
        // request's ChatRequestID.
        newChat = new GuiChat(csd, request, request.Session);
        GuiVisitorAgentSession gvas = request.Session;
        gvas.Chat = newChat;
        gvas.ChatRequest = null;
        // The translation update is optional. A failure is traced, and the chat's
        // InternationalOperator stays unset.
        try
        {
          using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
          {
            client.IOperator.UpdateInternational(
              m_AccountData.SID,
              newChat.Session.Website.SharedData.DataBaseID,
              newChat.Session.Visitor.SharedData.BrowserID,
              newChat.Session.SharedData.SessionID,
              newChat.SharedData.ChatID,
              m_InternationalOp);
          }
          newChat.SharedData.InternationalOperator = m_InternationalOp;
        }
        catch
        {
          // No message box; the accept itself has already succeeded.
          Trace.WriteLine("Error Updating International Op");
        }
        // The segment returned by the accept call becomes the chat's first local segment.
        newChat.Segments.Add(loginSegment);
      }
      catch (VisitorAgentNotFoundException e)
      {
        // clear the ChatRequest regardless as it should not be shown anymore
        lock (m_AccountData.ChatRequests)
        {
          // The request is removed even though the accept failed, because its visitor no longer
          // exists.
          m_AccountData.ChatRequests.Remove(request.SharedData.ChatRequestID);
        }
        throw e;
      }
      catch (Exception e)
      {
        throw e;
      }
      return newChat;
    }
    #endregion

    /// <summary>
    /// Changes the language locally before the server call. If the call throws, the local value
    /// stays changed, and the exception goes to the caller with no handling here.
    /// </summary>
    internal void UpdateDefaultLanguage(SegmentTranslatedType type)
    {
      LoggedInOperator.SharedData.DefaultLanguage = type;
      using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
      {
        client.IOperator.ChangeDefaultLanguage(m_AccountData.SID, type);
      }
    }

    /// <summary>
    /// Returns whether the server still considers the operator logged in, and passes back its
    /// message. On failure it returns false with a fixed network-error text and writes the error to
    /// the event log.
    /// </summary>
    internal bool GetOperatorLoginSessionMessages(out string sMessage)
    {
      bool bLoggedIn = false;
      try
      {
        using (ClientOperator client = new ClientOperator(ChannelFactoryOperator))
        {
          bLoggedIn = client.IOperator.GetOperatorLoginSessionMessages(m_AccountData.SID, out sMessage);
        }
      }
      catch (Exception ex)
      {
        TraceGD(ex.ToString());
        // Replaces any server message, so callers always get a non-null text after a failure.
        sMessage = "SightMax experienced an error while communicating with the server.\r\n\r\n" +
                   "The http connection to the server has timed out.\r\n" +
                   "This could be an indication of network problems.";
        EventIdTypeForOperatorGui eventLogId = EventIdTypeForOperatorGui.ServerCommunicationErrorServerSyncData;
        SmartEventLog.WriteEntryForOperatorGui(sMessage + "\r\n\r\n\r\n" + ex.ToString(), EventLogEntryType.Error, eventLogId);
      }
      return bLoggedIn;
    }

    #region #region Accessors
    internal GuiAccountData AccountData
    {
      get { return m_AccountData; }
    }

    internal GuiOperatorAgent LoggedInOperator
    {
      get { return m_AccountData.Me; }
    }

    internal GuiWebsiteCollection Websites
    {
      get { return m_AccountData.Websites; }
    }

    internal GuiVisitorAgentCollection Visitors
    {
      get { return m_AccountData.Visitors; }
    }

    /// <summary>
    /// Sum of the sessions over all visitors, counted each time the property is read.
    /// </summary>
    internal int TotalSessionCount
    {
      get
      {
        int count = 0;
        foreach (GuiVisitorAgent visitor in m_AccountData.Visitors.Values)
        {
          count += visitor.Sessions.Count;
        }
        return count;
      }
    }
    internal int TotalChatRequestCount
    {
      get { return m_AccountData.ChatRequests.Count; }
    }

    internal int TotalActiveChatCount
    {
      get { return GetActiveChatsOnSessions(null).Count; }
    }

    /// <summary>
    /// True when at least one waiting chat request is on a queue the logged-in operator is signed
    /// into. It compares every request with every permission, so the cost grows with requests times
    /// permissions.
    /// </summary>
    internal bool AmSignedIntoCallQueueWithChatRequest
    {
      get
      {
        foreach (GuiChatRequest gcr in m_AccountData.ChatRequests.Values)
        {
          foreach (CallQueuePermission cqp in m_AccountData.Me.SharedData.Permissions.CallQueuePermissions.Values)
          {
            if (cqp.IsSignedIn)
            {
              if (cqp.CallQueueDataBaseID == gcr.SharedData.CallQueueID)
                return true;
            }
          }
        }
        return false;
      }
    }
    internal string RemotingUrl
    {
      get { return m_AccountData.RemotingUrl; }
    }

    /// <summary>
    /// Static and replaced on each Initialize, so all instances share the factories from the latest
    /// login. The admin factories may be null or left over from earlier logins when the current
    /// operator lacks those rights.
    /// </summary>
    private static ChannelFactory<IRemotedAccountAdministrator> ChannelFactoryAcctAdmin { get; set; }
    private static ChannelFactory<IRemotedOperator> ChannelFactoryOperator { get; set; }
    private static ChannelFactory<IRemotedWebsiteAdministrator> ChannelFactorySiteAdmin { get; set; }
    #endregion

    #region

    /// <summary>
    /// Clears the account model on logout. Failures are traced only, so the finally block of
    /// LogoutOperator does not throw.
    /// </summary>
    private void ClearData()
    {
      try
      {
        m_AccountData.LogoutOperator();
      }
      catch (Exception e)
      {
        TraceGD(e.ToString());
      }
    }
    #endregion

    #region Logging out accessor
    /// <summary>
    /// Backed by the int m_LoggingOut so the sync thread and the UI thread read and write it
    /// through Interlocked.
    /// </summary>
    private bool LoggingOut
    {
      // The read is done as an atomic exchange that writes the current value back, and nonzero
      // means true.
      get { return 0 != Interlocked.Exchange(ref m_LoggingOut, m_LoggingOut); }
      set
      {
        // Writes 1 for true and 0 for false, matching the getter's nonzero test.
        if (true == value)
          Interlocked.Exchange(ref m_LoggingOut, 1);
        else
          Interlocked.Exchange(ref m_LoggingOut, 0);
      }
    }
    /// <summary>
    /// Reflects the running flag of the sync loop, not a check with the server.
    /// </summary>
    internal bool AmLoggedIn
    {
      get { return IsThreadRunning; }
    }
    #endregion

    #region IsThreadRunning accessor
    private bool IsThreadRunning
    {
      get { return trucking; }
    }
    /// <summary>
    /// Set by StartServerSyncDataThread and cleared only by StopServerSyncDataThread. The sync loop
    /// runs while it is true.
    /// </summary>
    private bool trucking = false;
    #endregion

    internal CannedResponses CannedResponses
    {
      get { return m_AccountData.CannedResponses; }
    }

    #endregion

    #region ServerDisconnected Event
    /// <summary>
    /// Sent with ServerDisconnected. This class assigns Unknown, Logout and Timeout.
    /// </summary>
    internal enum ReasonForDisconnect : byte
    {
      Unknown = 0,
      Logout = 1,
      Timeout = 2,
      LoggedInFromAnotherGui = 3,
    }
    internal class ServerDisconnectedEventArgs : EventArgs
    {
      #region
      internal readonly ReasonForDisconnect Reason;
      internal ServerDisconnectedEventArgs(ReasonForDisconnect reason)
      {
        Reason = reason;
      }
      #endregion
    }

    /// <summary>
    /// Raised by the sync loop's finally block on the worker thread, and by
    /// ChangeOperatorAvailability on the caller's thread.
    /// </summary>
    internal event ServerDisconnectedEventHandler ServerDisconnected;
    internal delegate void ServerDisconnectedEventHandler(object sender, ServerDisconnectedEventArgs e);

    /// <summary>
    /// Calls the handlers on the calling thread. Nothing happens when no handler is attached.
    /// </summary>
    internal virtual void OnServerDisconnected(ServerDisconnectedEventArgs e)
    {
      if (null != ServerDisconnected)
        ServerDisconnected(this, e);
    }
    #endregion

    #region ProcessNewDataFromServer Event
    internal class NewDataFromServerEventArgs : EventArgs
    {
      #region
      internal readonly SyncDataSpool Spool;
      internal NewDataFromServerEventArgs(SyncDataSpool spool)
      {
        Spool = spool;
      }
      #endregion
    }

    internal delegate void ProcessNewDataFromServerEventHandler(object sender, NewDataFromServerEventArgs e);
    internal event ProcessNewDataFromServerEventHandler ProcessNewDataFromServer;

    /// <summary>
    /// Handlers run on the sync thread, and the next poll waits until they return.
    /// </summary>
    internal virtual void OnProcessNewDataFromServer(NewDataFromServerEventArgs e)
    {
      if (null != ProcessNewDataFromServer)
        ProcessNewDataFromServer(this, e);
    }
    #endregion

    #region ServerSyncTimeout Event
    /// <summary>
    /// Message is a public writable field; it is set from the server, from fixed texts, or from
    /// RemotingCallExceptions' handled message, which can be null.
    /// </summary>
    internal class ServerSyncTimeoutEventArgs : EventArgs
    {
      #region
      public string Message;
      internal ServerSyncTimeoutEventArgs(string message)
      {
        Message = message;
      }
      #endregion
    }

    internal delegate void ServerSyncTimeoutEventHandler(object sender, ServerSyncTimeoutEventArgs e);
    internal event ServerSyncTimeoutEventHandler ServerSyncTimeout;

    /// <summary>
    /// Raised from the sync loop when it gives up, and from RemotingCallExceptions before it stops
    /// the loop.
    /// </summary>
    internal virtual void OnServerSyncTimeout(ServerSyncTimeoutEventArgs e)
    {
      if (null != ServerSyncTimeout)
        ServerSyncTimeout(this, e);
    }
    #endregion

    #region VisitorOrSessionMissing Event
    /// <summary>
    /// Carries whichever visitor or session OnVisitorOrSessionMissing removed; either may be null.
    /// </summary>
    internal class VisitorOrSessionMissingEventArgs : EventArgs
    {
      #region
      public readonly GuiVisitorAgent Visitor;
      public readonly GuiVisitorAgentSession Session;
      public readonly string Message;
      internal VisitorOrSessionMissingEventArgs(GuiVisitorAgent visitor, GuiVisitorAgentSession session, string message)
      {
        Visitor = visitor;
        Session = session;
        Message = message;
      }
      #endregion
    }

    internal delegate void VisitorOrSessionMissingEventHandler(object sender, VisitorOrSessionMissingEventArgs e);
    internal event VisitorOrSessionMissingEventHandler VisitorOrSessionMissing;

    // really the session is always missing from there perspective, never the vistor
    // as the visitor is there own two properties separate from the session
    internal virtual void OnVisitorOrSessionMissing(Guid id, string message, bool isVisitor)
    {
      // With isVisitor set, the removal by id happens on the first pass and the loop ends at once.
      // Otherwise the loop finds the visitor whose Sessions has id, removes that session and
      // stops. The event is raised even when nothing matched.
      TraceGD(message + ": " + id.ToString());
      GuiVisitorAgent guiVisitor = null;
      GuiVisitorAgentSession guiSession = null;
      foreach (GuiVisitorAgent visitor in m_AccountData.Visitors.Values)
      {
        // Breaking right after the removal means the collection is not enumerated again after it
        // has changed.
        if (isVisitor)
        {
          m_AccountData.Visitors.Remove(id);
          guiVisitor = visitor;
          break;  // we removed the visitor, it's done!
        }

        // Only a visitor that holds the session ID is searched; the break after it ends the outer
        // loop whether or not the inner search found it.
        if (visitor.Sessions[id] != null)
        {
          foreach (GuiVisitorAgentSession session in visitor.Sessions.Values)
          {
            if (session.SharedData.SessionID == id)
            {
              visitor.Sessions.Remove(id);
              guiSession = session;
              break;
            }
          }
          break;  // this is the right visitor, break regardless
        }
      }
      // we can not recover from this state, so we shouldn't hang on to a corrupt\invalid session
      if(VisitorOrSessionMissing != null)
        VisitorOrSessionMissing(this, new VisitorOrSessionMissingEventArgs(guiVisitor, guiSession, message));
    }
    #endregion

    /// <summary>
    /// Every trace line from this class starts with "GuiData - ".
    /// </summary>
    private void TraceGD(string s)
    {
      Trace.WriteLine("GuiData - " + s);
    }

    /// <summary>
    /// Merges a rule record pushed by the server. An unknown rule is added. A known rule arriving
    /// with an empty name is removed. Any other known rule gets the new shared data on the rule
    /// whose ID matches DatabaseID.
    /// </summary>
    internal void NewRuleData(RuleSharedData data)
    {
      GuiRule temp = new GuiRule(data);

      if (!m_AccountData.Rules.Contains(temp))
      {
        m_AccountData.Rules.Add(temp);
        return;
      }

      // Contains and Remove depend on GuiRule equality, while the update loop below matches on ID.
      if (temp.Name == "")
      {
        m_AccountData.Rules.Remove(temp);
        return;
      }
      // The first rule with a matching ID is updated, and the loop stops.
      foreach (GuiRule rule in m_AccountData.Rules)
      {
        if(rule.ID == data.DatabaseID)
        {
           rule.SharedData = data;
           break;
        }
      }
    }

    // to be able to uniformly handle all the remoting exceptions, route all of them through
    // this method to display the right error messages and disconnect appropriately
    internal void RemotingCallExceptions(bool bHandleTimeout, Exception ex, string sTitle, string sDefaultMsg)
    {
      // Defaults: log with the generic event ID, show a box when a title is given, and do not
      // disconnect. The type checks below change these values.
      bool bHandleAndDisconnect = false;
      string sMsgHandled = null;
      // Starts true and no branch clears it, so every exception passed in is written to the event
      // log, even those that show no box.
      bool bLogEvent = true;
      EventIdTypeForOperatorGui logEvent = EventIdTypeForOperatorGui.OCGenericError;

      // Types are tested in this order, and only the first match applies.
      if (ex is IMException)
      {
        IMException imEx = (IMException)ex;
        sMsgHandled = sDefaultMsg + "\r\n\r\n" + imEx.Message;
        if (IMException.IMExceptionType.Unknown != imEx.ExceptionType)
        {
          logEvent = EventIdTypeForOperatorGui.OperatorError;
          bLogEvent = true;
        }
      }
      else if (ex is TransferChatException)
      {
        sMsgHandled = ex.Message;
        logEvent = EventIdTypeForOperatorGui.OperatorError;
        bLogEvent = true;
      }
      else if (ex is LoginException)
      {
        LoginException le = (LoginException)ex;
        sMsgHandled = ex.Message;
        logEvent = EventIdTypeForOperatorGui.OperatorServerCommunicationLoginError;

          if (LoginException.LoginExceptionType.InvalidRemotingAddress == le.ExceptionType ||
            LoginException.LoginExceptionType.OperatorLoginFailure == le.ExceptionType)
        {
          bLogEvent = true;
        }
      }
      // catch this only when we are not logging in
      else if (ex is WebException)
      {
        // Every WebException gets this text. Only a Timeout status adds the network hint and
        // disconnects. Any other status, such as a refused connection, shows the box and keeps the
        // session.
        sMsgHandled = "SightMax experienced an error while communicating with the server.";
        WebException webEx = (WebException)ex;
        // With bHandleTimeout true, a timed-out web call raises ServerSyncTimeout with this text
        // and stops the sync loop.
        if (WebExceptionStatus.Timeout == webEx.Status)
        {
          sMsgHandled += "\r\n\r\n" +
                         "The http connection to the server has timed out.\r\n" +
                         "This could be an indication of network problems.";
          logEvent = EventIdTypeForOperatorGui.ServerCommunicationWebExceptionTimeout;
          bLogEvent = true;
          bHandleAndDisconnect = true;
        }
      }
      else if (ex is SecurityIdentifierException)
      {
        // An identifier error always asks for a disconnect, which happens when bHandleTimeout is
        // true.
        sMsgHandled = ex.Message;
        bHandleAndDisconnect = true;
      }
      else if (ex is InviteToChatException)
      {
        sMsgHandled = ex.Message;
      }
      else if (ex is VisitorAgentNotFoundException)
      {
        VisitorAgentNotFoundException guiExceptionNoSession = (VisitorAgentNotFoundException)ex;
        // Visitor and session misses keep the title, so besides raising VisitorOrSessionMissing
        // they also show sDefaultMsg in a box.
        OnVisitorOrSessionMissing(guiExceptionNoSession.BrowserID, guiExceptionNoSession.Message, true); 
      }
      else if (ex is VisitorAgentSessionNotFoundException)
      {
        VisitorAgentSessionNotFoundException guiExceptionNoSession = (VisitorAgentSessionNotFoundException)ex;
        OnVisitorOrSessionMissing(guiExceptionNoSession.SessionID, guiExceptionNoSession.Message, false);
      }
      else if (ex is ChatEndedException)
      {
        // don't display this error on remoting calls
        sTitle = null;
      }
      else if (ex is AcceptChatException)
      {
        // don't display this error on remoting calls
        sTitle = null;
      }
      else
      {
        // don't do anything because the method will throw up
        sTitle = null;
      }
      // A null title, from the branches that hide the box, still appears in the logged text as an
      // empty line.
      if (bLogEvent)
        SmartEventLog.WriteEntryForOperatorGui(string.Format("{0}\r\n{1}\r\n\r\n{2}", sTitle, sMsgHandled, ex.ToString()), EventLogEntryType.Error, logEvent);
      // sMsgHandled wins when it is set; otherwise the caller's default message is shown.
      if(null != sTitle)
        MessageBox.Show(null == sMsgHandled? sDefaultMsg: sMsgHandled, sTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      // Both flags must be true. Every caller in this class passes true for bHandleTimeout, so in
      // practice the exception type decides.
      if (bHandleTimeout)
      {
        if (bHandleAndDisconnect)
        {
          OnServerSyncTimeout(new ServerSyncTimeoutEventArgs(sMsgHandled));
          StopServerSyncDataThread();
        }
      }
    }
  }
}
