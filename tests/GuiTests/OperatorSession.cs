using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Agent.Operator.IM;
using FenvaLio.SightMax.Agent.Visitor;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using FenvaLio.SightMax.Remoting;
using FenvaLio.SightMax.Utility;
using FenvaLio.SightMax.Website;
using SightMaxServer;
using Telerik.WinControls.UI;

namespace SightMax.GuiTests
{
    /// <summary>
    /// The stand-in server hosted in the test on a free loopback port.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly ServerHost Host = ServerHost.Start(ServerHost.FreePort());

        public string Url { get { return Host.BaseAddress; } }

        public void Dispose()
        {
            Host.Stop();
        }
    }

    /// <summary>
    /// An operator logged in through GuiData as the program does it: the login dialog's
    /// IRemotedOperator.Login, GuiData.Initialize, the initial spool applied, then LoginFinished.
    /// Each spool GuiData's sync thread raises is applied in ProcessNewDataFromServerV2's order.
    /// </summary>
    internal class OperatorSession : IDisposable
    {
        internal readonly GuiData Data = new GuiData();
        internal readonly List<SyncDataSpool> Spools = new List<SyncDataSpool>();

        internal OperatorSession(string url, string login, string password)
        {
            SyncDataSpool spool;
            SecurityIdentifier sid;
            Version serverVersion;
            CannedResponseSharedDataCollection accountResponses, operatorResponses, operatorShortcuts;
            AccountCannedResponseAssociationCollection associations;
            int timeoutSeconds;
            bool previouslyLoggedIn, whitebox;
            OperatorAgentSharedData me;
            ChannelFactory<IRemotedOperator> factory = new ChannelFactory<IRemotedOperator>("Operator", new EndpointAddress(url + "Operator"));
            using (ClientOperator client = new ClientOperator(factory))
            {
                me = client.IOperator.Login(new Version(6, 0), login, Encryption.Encrypt(password), "Demo", out spool, out sid,
                    out serverVersion, out accountResponses, out associations, out operatorResponses, out operatorShortcuts,
                    out timeoutSeconds, out previouslyLoggedIn, out whitebox);
            }
            GuiOperatorAgent op = new GuiOperatorAgent(password, sid.AgentLoginID, me);
            Data.Initialize(url, spool.Accounts.Dequeue(), op, accountResponses, associations, operatorResponses, operatorShortcuts,
                timeoutSeconds, spool.Version, null, RemotingProtocol.Http);
            Apply(spool, op);
            Data.ProcessNewDataFromServer += delegate(object sender, GuiData.NewDataFromServerEventArgs e)
            {
                lock (Spools) { Spools.Add(e.Spool); Monitor.PulseAll(Spools); }
            };
            Data.LoginFinished(1);
        }

        /// <summary>Applies the spools that arrive until the condition holds (or fails after 20 s).</summary>
        internal void SyncUntil(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                SyncDataSpool spool = null;
                lock (Spools)
                {
                    if (0 == Spools.Count && !Monitor.Wait(Spools, end - DateTime.UtcNow))
                        throw new TimeoutException("nothing arrived through Sync");
                    spool = Spools[0];
                    Spools.RemoveAt(0);
                }
                Apply(spool, null);
            }
        }

        private void Apply(SyncDataSpool spool, GuiOperatorAgent meLoggingIn)
        {
            AccountSharedData oldAccount;
            WebsiteSharedData oldSite;
            CallQueueSharedData oldQueue;
            OperatorAgentSharedData oldOp;
            OperatorAgentAvailability oldAvailability;
            VisitorAgentSharedData oldVisitor;
            VisitorAgentSessionSharedData oldSession;
            ChatSharedData oldChat;
            foreach (AccountSharedData a in spool.Accounts) Data.NewAccountData(a, out oldAccount);
            foreach (WebsiteSharedData w in spool.Websites) Data.NewWebsiteData(w, out oldSite);
            foreach (CallQueueSharedData q in spool.CallQueues) Data.NewCallQueueData(q, out oldQueue);
            foreach (OperatorAgentSharedData o in spool.OperatorAgents) Data.NewOperatorAgentData(o, out oldOp);
            if (null != meLoggingIn) Data.NewOperatorAgentData(meLoggingIn.SharedData, out oldOp);
            foreach (OperatorAgentAvailabilityChangedSharedData c in spool.OperatorAvailabilityChanges) Data.OperatorAgentAvailabilityChanged(c, out oldAvailability);
            foreach (VisitorAgentSharedData v in spool.VisitorAgents) Data.NewVisitorAgentData(v, out oldVisitor);
            foreach (VisitorAgentSessionSharedData s in spool.VisitorAgentsSessions) Data.NewVisitorAgentSessionData(s, out oldSession);
            foreach (PageSharedData p in spool.VisitorAgentPages) Data.NewVisitorAgentPageData(p);
            foreach (ChatRequestSharedData r in spool.ChatRequests)
            {
                GuiChatRequest request = Data.NewChatRequestData(r);
                if (!r.Ended) request.Node = new RadTreeNode(r.Name);   // MainForm gives each waiting request its tree node
            }
            foreach (ChatSharedData c in spool.Chats) Data.NewChatData(c, out oldChat);
            foreach (ChatSegmentSharedData s in spool.ChatSegments) Data.NewChatSegmentData(s);
            foreach (RuleSharedData r in spool.Rules) Data.NewRuleData(r);
            lock (IMs) foreach (IMSegmentSharedData m in spool.IMSegments) IMs.Add(m);
        }

        internal readonly List<IMSegmentSharedData> IMs = new List<IMSegmentSharedData>();

        public void Dispose()
        {
            if (Data.AmLoggedIn)
                Data.LogoutOperator(true);
        }
    }
}
