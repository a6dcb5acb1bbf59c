/*
 * Loads the .NET Remoting settings from the application's configuration file when the ASP.NET
 * application starts. The other application and session event handlers are empty.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Runtime.Remoting;

namespace FenvaLio.SightMax.Remoting
{
    public class Global : System.Web.HttpApplication
    {
        public Global()
        {
        }

        protected void Application_Start(Object sender, EventArgs e)
        {
	        // Runs once at application start, so the channels and types in the config file are
	        // registered before requests are handled. The false argument is the ensureSecurity
	        // flag.
	        RemotingConfiguration.Configure(
			        AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);
        }

        protected void Session_Start(Object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {

        }

	    protected void Application_AuthenticateRequest(Object sender, EventArgs e)
	    {
	    }

        protected void Application_Error(Object sender, EventArgs e)
        {

        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

        protected void Application_End(Object sender, EventArgs e)
        {

		
        }
    }
}
