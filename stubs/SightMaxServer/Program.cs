// Stands in for the SightMax chat server (not in this repository): the console program. Usage:
//   mono SightMaxServer.exe [port (8731)] [data file (SightMaxServer.xml beside the program)] [--remoting]
// It also answers, as the HTTP proxy on port + 2, the translation page the GUI fetches (see TranslationProxy.cs).
// --remoting also offers the operator service over .NET Remoting to the IIS bridge (ServerChannel, tcp port 5).
// Website visitors are simulated by the commands typed on its console; what operators send them is printed there.
using System;
using System.Linq;
using System.Threading;

namespace SightMaxServer
{
    public static class Program
    {
        const string Usage = @"commands (visitors are numbered in the order they arrive):
  arrive <website> [ip] [browser] [page] [referrer]   a visitor arrives on a page of a website
  goto <visitor> <page>                               the visitor moves to another page
  request <visitor> <queue> [name]                    the visitor requests a chat (or accepts an invitation)
  say <visitor> <text>                                the visitor says something in the chat
  decline <visitor>                                   the visitor declines an invitation
  end <visitor>                                       the visitor ends the chat (or withdraws the request)
  leave <visitor>                                     the visitor leaves the website
  list                                                shows the account, operators and visitors
  quit                                                stops the server";

        public static int Main(string[] args)
        {
            bool remoting = args.Contains("--remoting");
            args = args.Where(a => a != "--remoting").ToArray();
            int port = args.Length > 0 ? int.Parse(args[0]) : ServerHost.DefaultPort;
            var host = ServerHost.Start(port, args.Length > 1 ? args[1] : null);
            Console.WriteLine($"SightMax stand-in server: {host.BaseAddress} + Operator, AcctAdmin, SiteAdmin");
            Console.WriteLine($"translation page for http_proxy={host.ProxyAddress} (with no_proxy=127.0.0.1)");
            if (remoting)
            {
                host.OfferRemoting();
                Console.WriteLine("and tcp://localhost:5/IisToWindowsServiceBridge for OperatorAgent.smrem");
            }
            Console.WriteLine(host.Describe());
            Console.WriteLine(Usage);
            string line;
            while ((line = Console.ReadLine()) != null && Run(host, line))
            {
            }
            if (line == null)
                Thread.Sleep(Timeout.Infinite);
            host.Stop();
            return 0;
        }

        static bool Run(ServerHost host, string line)
        {
            var w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string Arg(int i) => w.Length > i ? w[i] : null;
            string Rest(int i) => w.Length > i ? string.Join(" ", w.Skip(i)) : null;
            int Num(int i) => int.Parse(Arg(i) ?? throw new ArgumentException("A number is missing."));
            try
            {
                switch (Arg(0)?.ToLowerInvariant())
                {
                    case "arrive": host.VisitorArrives(Num(1), Arg(2), Arg(3), Arg(4) ?? "/", Arg(5)); break;
                    case "goto": host.VisitorMovesTo(Num(1), Arg(2) ?? throw new ArgumentException("The page is missing.")); break;
                    case "request": host.VisitorRequestsChat(Num(1), Num(2), Rest(3)); break;
                    case "say": host.VisitorSays(Num(1), Rest(2) ?? ""); break;
                    case "decline": host.VisitorDeclinesInvite(Num(1)); break;
                    case "end": host.VisitorEndsChat(Num(1)); break;
                    case "leave": host.VisitorLeaves(Num(1)); break;
                    case "list": Console.WriteLine(host.Describe()); break;
                    case "quit": case "exit": return false;
                    default: Console.WriteLine(Usage); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException)
            {
                Console.WriteLine("! " + e.Message);
            }
            return true;
        }
    }
}
