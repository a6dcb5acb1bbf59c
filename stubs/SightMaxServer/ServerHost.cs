// Stands in for the SightMax chat server (not in this repository): hosts its WCF services on 127.0.0.1 and serves
// Cookie.xml and CustomLang.xml beside them, with the translation stand-in on port + 2; the visitor simulation is
// public so that tests can drive it in-process.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading;
using System.Xml;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Remoting;

namespace SightMaxServer
{
    public class ServerHost : IDisposable
    {
        public const int DefaultPort = 8731;
        static readonly string Folder = Path.GetDirectoryName(typeof(ServerHost).Assembly.Location);
        public static string DefaultDataFile => Path.Combine(Folder, "SightMaxServer.xml");

        public SightMaxState State { get; }
        public SightMaxService Service { get; }
        public int Port { get; }
        public string BaseAddress { get; }
        public string ProxyAddress => $"http://127.0.0.1:{Port + 2}/";   // the translation stand-in, for http_proxy
        readonly ServiceHost host;
        readonly Timer expiry;
        HttpListener files;
        TranslationProxy translation;

        public static ServerHost Start(int port = DefaultPort, string dataFile = null, TextWriter output = null)
        {
            var state = new SightMaxState(dataFile ?? DefaultDataFile);
            state.Output = output ?? Console.Out;
            return new ServerHost(port, state);
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static BasicHttpBinding Binding() => new BasicHttpBinding
        {
            MaxReceivedMessageSize = 64 << 20,
            MaxBufferSize = 64 << 20,
            ReaderQuotas = XmlDictionaryReaderQuotas.Max,
            HostNameComparisonMode = HostNameComparisonMode.Exact,
            SendTimeout = TimeSpan.FromMinutes(1),
        };

        ServerHost(int port, SightMaxState state)
        {
            State = state;
            Port = port;
            BaseAddress = $"http://127.0.0.1:{port}/SightMaxWebService.svc/";
            Service = new SightMaxService(state);
            host = new ServiceHost(Service, new Uri(BaseAddress));
            // the help page would listen on every address (and, under Mono, keep the exact 127.0.0.1 endpoints from binding)
            host.Description.Behaviors.Find<ServiceDebugBehavior>().HttpHelpPageEnabled = false;
            host.AddServiceEndpoint(typeof(IRemotedOperator), Binding(), "Operator").Name = "Operator";
            host.AddServiceEndpoint(typeof(IRemotedAccountAdministrator), Binding(), "AcctAdmin").Name = "AcctAdmin";
            host.AddServiceEndpoint(typeof(IRemotedWebsiteAdministrator), Binding(), "SiteAdmin").Name = "SiteAdmin";
            host.Open();
            ServeFiles();
            try
            {
                translation = new TranslationProxy(Port + 2);
            }
            catch (SocketException e)
            {
                State.Print("The translation page is not served: " + e.Message);
            }
            expiry = new Timer(_ => state.ExpireLogins(TimeSpan.FromSeconds(SightMaxService.TimeoutSeconds)), null, 10000, 10000);
        }

        // The .NET Remoting path (once per process): the IIS bridge's ServerChannel on port 5 (the port that
        // ServerChannelHttpHandler calls) offers the operator service as OperatorAgent.smrem.
        public void OfferRemoting()
        {
            new ServerChannel(new Hashtable { { "port", "5" } }, null);
            RemotingServices.Marshal(Service, "OperatorAgent.smrem", typeof(IRemotedOperator));
        }

        void ServeFiles()
        {
            try
            {
                files = new HttpListener();
                files.Prefixes.Add($"http://127.0.0.1:{Port}/");
                files.Start();
                files.BeginGetContext(OnFile, null);
            }
            catch (Exception e)
            {
                files = null;
                State.Print("Cookie.xml and CustomLang.xml are not served: " + e.Message);
            }
        }

        void OnFile(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = files.EndGetContext(ar);
                files.BeginGetContext(OnFile, null);
            }
            catch (Exception)
            {
                return;
            }
            string name = new[] { "Cookie.xml", "CustomLang.xml" }.FirstOrDefault(n => n.Equals(Path.GetFileName(context.Request.Url.AbsolutePath), StringComparison.OrdinalIgnoreCase));
            var response = context.Response;
            if (name != null && File.Exists(Path.Combine(Folder, name)))
            {
                byte[] bytes = File.ReadAllBytes(Path.Combine(Folder, name));
                response.ContentType = "text/xml";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else
                response.StatusCode = 404;
            response.Close();
        }

        public void Stop()
        {
            expiry.Dispose();
            try
            {
                files?.Close();
                translation?.Stop();
                host.Close();
            }
            catch (Exception)
            {
                host.Abort();
            }
        }

        public void Dispose() => Stop();

        T Locked<T>(Func<T> work)
        {
            lock (State.Lock)
                return work();
        }

        void Locked(Action work) => Locked(() => { work(); return 0; });

        // ---- the simulated visitors; visitors are numbered 1, 2, 3 ... in the order they arrive ----
        public int VisitorArrives(int site, string ip = null, string browser = null, string page = "/", string referrer = null) =>
            Locked(() => State.VisitorArrives(site, ip, browser, page, referrer));
        public void VisitorMovesTo(int visitor, string page) => Locked(() => State.VisitorMovesTo(visitor, page));
        public int VisitorRequestsChat(int visitor, int queue, string name) => Locked(() => State.VisitorRequestsChat(visitor, queue, name));
        public void VisitorSays(int visitor, string text) => Locked(() => State.VisitorSays(visitor, text));
        public void VisitorEndsChat(int visitor) => Locked(() => State.VisitorEndsChat(visitor));
        public void VisitorDeclinesInvite(int visitor) => Locked(() => State.VisitorDeclinesInvite(visitor));
        public void VisitorLeaves(int visitor) => Locked(() => State.VisitorLeaves(visitor));

        public string Describe() => Locked(() =>
        {
            var s = State;
            var text = new StringBuilder($"account {s.Account.DataBaseID} '{s.Account.Name}'\n");
            foreach (var w in s.Sites)
                text.Append($"  website {w.DataBaseID} {w.Name}: ").AppendLine(string.Join(", ",
                    s.Queues.Values.Where(q => q.WebsiteDataBaseID == w.DataBaseID).Select(q => $"queue {q.DataBaseID} {q.Name} ({(q.State == CallQueueState.Online ? "online" : "away")})")));
            foreach (var o in s.Ops)
                text.AppendLine($"  operator {o.Id} {o.Name}: {SightMaxState.Name(o.Data.Availability)}" + (o.IsAdmin ? ", account admin" : "")
                    + string.Concat(o.Data.Permissions.WebsitePermissions.Values.Where(p => p.IsSiteAdmin && !o.IsAdmin).Select(p => $", site admin of {p.DataBaseID}"))
                    + ", queues " + string.Join(" ", o.Data.Permissions.CallQueuePermissions.Values.Select(p => p.CallQueueDataBaseID + (p.IsSignedIn ? "+" : "-"))));
            foreach (var v in s.Visitors.Where(v => v.Current != null))
            {
                var c = v.Current.Chat;
                text.AppendLine($"  visitor {v.Number} on website {v.Current.Site} at {v.Current.Pages.Last().Data.Target}"
                    + (c == null ? "" : c.Data == null ? $", requests chat {c.Id}" : $", in chat {c.Id} with {c.Data.ParticipatingOperatorAgents.ChatOwnerParticipant?.Name}"));
            }
            return text.Append($"  {s.Chats.Count(c => c.IsEnded)} ended chats").ToString();
        });
    }
}
