// Stand-in for the Profit server: ProfitServer.exe <port> <dataFolder>. Serves on 127.0.0.1 (the
// notification hub on <port>+1) until "quit" is read from standard input (or the process is ended).
using System;
using System.Collections.Generic;
using System.Threading;
using Jalrator.NotificationHub.Models;

namespace Jalrator.ProfitServer
{
    public static class Program
    {
        /// <summary>Commands read from standard input, by name; arguments are the rest of the line.</summary>
        public static readonly Dictionary<string, Action<Server, string>> Commands = new Dictionary<string, Action<Server, string>>(StringComparer.OrdinalIgnoreCase);

        public static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: ProfitServer.exe <port> <dataFolder>");
                return 2;
            }

            var exit = new ManualResetEvent(false);
            Commands["quit"] = (s, a) => exit.Set();
            // The hub keeps its address across restarts, as a real server's does: the next port.
            using (var server = new Server(port, args[1], port + 1))
            {
                server.Start();

                // notify <user> <body>: the hub sends a notification (body as PCC reads it) to the user.
                Commands["notify"] = (s, a) =>
                {
                    var parts = a.Split(new[] { ' ' }, 2);
                    var sent = s.Hub.NotifyUser(parts[0], new Notification { Id = Guid.NewGuid(), Body = parts[1] });
                    Console.WriteLine("sent to {0} connection(s)", sent);
                };

                Console.WriteLine("Profit server stand-in at {0} (SOAP), {1} (REST), {2} (InSite), {3} (notification hub), data {4}",
                    server.Store.BaseUrl, server.Store.RestUrl, server.Store.InsiteUrl, server.Store.HubEndpointUrl, server.Store.Folder);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; exit.Set(); };
                new Thread(() => ReadCommands(server)) { IsBackground = true }.Start();
                exit.WaitOne();
            }

            return 0;
        }

        private static void ReadCommands(Server server)
        {
            string line;
            // At the end of the input (none given) the server keeps serving.
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(new[] { ' ' }, 2);
                if (parts[0].Length == 0)
                {
                    continue;
                }

                if (Commands.TryGetValue(parts[0], out var command))
                {
                    try
                    {
                        command(server, parts.Length > 1 ? parts[1] : "");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("error: " + ex.Message);
                    }
                }
                else
                {
                    Console.WriteLine("unknown command; known: " + string.Join(", ", Commands.Keys));
                }
            }
        }
    }
}
