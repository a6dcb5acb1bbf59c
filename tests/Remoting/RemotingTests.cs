/*
 * Runs the remoting path end to end inside the test process. The fixture starts the server with
 * remoting offered, copies the web application's configuration, Global.asax and common assembly
 * into a temporary folder, and starts ASP.NET on it from a separate domain. WebHost accepts
 * HttpListener requests in a chain of BeginGetContext callbacks and hands each one to HttpRuntime
 * as a worker request whose body has already been read. All tests in the class share one fixture,
 * and its Dispose tears things down in the reverse order.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Channels;
using System.Web;
using System.Web.Hosting;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.Login;
using FenvaLio.SightMax.Remoting;
using SightMaxServer;
using Xunit;

namespace SightMax.Tests.Remoting
{
    /// <summary>
    /// The remoting path as deployed: the smartHttp ClientChannel posts to the ASP.NET application of 001_Common/web
    /// (ServerChannelHttpHandler, Global), which calls the stand-in server's IisToWindowsServiceBridge over tcp port 5.
    /// </summary>
    public class RemotingFixture : IDisposable
    {
        public readonly ServerHost Server = ServerHost.Start(ServerHost.FreePort(), output: TextWriter.Null);
        /// <summary>
        /// The trailing slash matters because Launch appends "SightMaxWebServices/", and an
        /// HttpListener prefix must end with a slash.
        /// </summary>
        public readonly string Url = "http://127.0.0.1:" + ServerHost.FreePort() + "/";
        /// <summary>
        /// A Guid in the folder name gives each fixture its own web root.
        /// </summary>
        readonly string web = Path.Combine(Path.GetTempPath(), "smrem-" + Guid.NewGuid());
        readonly WebHost host;
        /// <summary>
        /// The launcher domain is created with this domain's setup, so it resolves the same
        /// assemblies.
        /// </summary>
        readonly AppDomain launcher = AppDomain.CreateDomain("web launcher", null, AppDomain.CurrentDomain.SetupInformation);

        public RemotingFixture()
        {
            Server.OfferRemoting();
            // Registering the channel here means the tests' logins in this domain post through
            // ClientChannel.
            ChannelServices.RegisterChannel(new ClientChannel(), false);
            // ASP.NET's ApplicationHost hosts a copy of 001_Common/web here at /SightMaxWebServices, as the README's
            // fastcgi-mono-server4 behind nginx does, with this assembly in bin/ for WebHost.
            string source = Path.Combine(Path.GetDirectoryName(typeof(RemotingFixture).Assembly.Location), "../../../../001_Common/web");
            Directory.CreateDirectory(Path.Combine(web, "bin"));
            foreach (string file in new[] { "web.config", "Global.asax", "bin/FenvaLio.SightMax.Common.dll" })
                File.Copy(Path.Combine(source, file), Path.Combine(web, file));
            // ApplicationHost creates WebHost inside the new application's domain, which loads
            // assemblies from web/bin, so WebHost's assembly must be copied there.
            File.Copy(typeof(WebHost).Assembly.Location, Path.Combine(web, "bin", Path.GetFileName(typeof(WebHost).Assembly.Location)));
            // launched from a domain of its own: ASP.NET takes over the configuration of the domain that starts it,
            // and the GUI's tests read their client endpoints from this domain's configuration
            host = ((WebLauncher)launcher.CreateInstanceAndUnwrap(typeof(WebLauncher).Assembly.FullName, typeof(WebLauncher).FullName)).Launch(web, Url + "SightMaxWebServices/");
        }

        public void Dispose()
        {
            // The listener and the ASP.NET domain are stopped first, then the launcher domain is
            // unloaded, then the server stops and the folder is deleted.
            host.Stop();
            AppDomain.Unload(launcher);
            Server.Stop();
            Directory.Delete(web, true);
        }
    }

    public class WebLauncher : MarshalByRefObject
    {
        public WebHost Launch(string web, string prefix)
        {
            // The call returns a proxy to a WebHost living in the ASP.NET domain rooted at the
            // copied folder.
            WebHost host = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/SightMaxWebServices", web);
            host.Start(prefix);
            return host;
        }
    }

    /// <summary>Feeds the requests of an HttpListener to ASP.NET in the application's domain.</summary>
    public class WebHost : MarshalByRefObject
    {
        readonly HttpListener listener = new HttpListener();

        public void Start(string prefix)
        {
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(Next, null);
        }

        void Next(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                // The next accept is armed before this request is processed, so a slow request
                // does not block the ones behind it.
                listener.BeginGetContext(Next, null);
            }
            catch (Exception)
            {
                // EndGetContext throws once Stop has closed the listener; returning here ends the
                // chain.
                return;
            }
            HttpRuntime.ProcessRequest(new Request(context));
        }

        public void Stop()
        {
            listener.Close();
            // This unloads the ASP.NET application's domain, which is where this WebHost runs.
            HttpRuntime.UnloadAppDomain();
        }

        /// <summary>
        /// A null lease keeps the remote proxy alive for the fixture's whole lifetime.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        class Request : SimpleWorkerRequest
        {
            readonly HttpListenerContext c;
            readonly byte[] body;

            /// <summary>
            /// The page is the URL's last segment; for example, ".../SightMaxWebServices/x.rem"
            /// gives "x.rem". The query string is empty.
            /// </summary>
            public Request(HttpListenerContext c) : base(c.Request.Url.Segments[c.Request.Url.Segments.Length - 1], "", null)
            {
                this.c = c;
                // The body is read in full up front, using its Content-Length, so that
                // GetPreloadedEntityBody can serve all of it.
                body = new BinaryReader(c.Request.InputStream).ReadBytes((int)c.Request.ContentLength64);
            }

            public override string GetHttpVerbName() => c.Request.HttpMethod;
            /// <summary>
            /// Only Content-Length and Content-Type are passed on; every other known header reads
            /// as null.
            /// </summary>
            public override string GetKnownRequestHeader(int index) =>
                index == HeaderContentLength ? body.Length.ToString() : index == HeaderContentType ? c.Request.ContentType : null;
            public override byte[] GetPreloadedEntityBody() => body;
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            public override void SendStatus(int statusCode, string statusDescription) => c.Response.StatusCode = statusCode;
            /// <summary>
            /// Response headers are dropped; only the status and the body reach the client.
            /// </summary>
            public override void SendKnownResponseHeader(int index, string value) { }
            public override void SendUnknownResponseHeader(string name, string value) { }
            public override void SendResponseFromMemory(byte[] data, int length) => c.Response.OutputStream.Write(data, 0, length);
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() => c.Response.Close();
        }
    }

    public class RemotingTests : IClassFixture<RemotingFixture>
    {
        readonly RemotingFixture f;

        public RemotingTests(RemotingFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void MobileLoginLogsInASeededOperatorAndRefusesAWrongPassword()
        {
            var login = new MobileLogin(new Version(6, 0), "Demo", "operator", "operator", f.Url);
            Assert.True(login.Login());
            Assert.Equal("operator", login.SharedData.Name);
            // These IDs and counts are the seeded server's data: operator 3 on account 1, three
            // operators and two websites.
            Assert.Equal(3, login.OperatorID);
            Assert.Equal(1, login.AccountID);
            Assert.NotEqual(Guid.Empty, login.LoginID);
            Assert.Equal(3, login.InitialDataSpool.OperatorAgents.Count);
            Assert.Equal(2, login.InitialDataSpool.Websites.Count);

            // A wrong password makes Login return false rather than throw.
            Assert.False(new MobileLogin(new Version(6, 0), "Demo", "operator", "wrong", f.Url).Login());
        }
    }
}
