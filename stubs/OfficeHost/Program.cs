// Stand-in for the Office host: the console Office application. OfficeHost.exe excel|word|outlook
// ADDIN.dll... starts the stand-in application with the add-ins, then reads typed commands.
using System;
using System.Linq;

namespace OfficeHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            HostForm host = args.Length >= 2 ? HostForm.Create(args[0]) : null;
            if (host == null)
            {
                Console.Error.WriteLine("usage: OfficeHost.exe excel|word|outlook ADDIN.dll...");
                return 2;
            }

            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                string message = ((Exception)e.ExceptionObject).GetBaseException().Message;
                Console.WriteLine(message.Contains("PresentationFramework")
                    ? "[host] an add-in window (WPF) cannot be shown under Mono; the add-in's log has what it would show"
                    : "[host] an add-in thread failed: " + message);
            };

            foreach (string addIn in args.Skip(1))
            {
                try
                {
                    host.StartAddIn(addIn);
                }
                catch (Exception ex)
                {
                    // Office leaves an add-in that fails to start out and goes on without it.
                    Console.WriteLine("[host] add-in " + addIn + " failed to start: " + ex.GetBaseException().GetType().Name + ": " + ex.GetBaseException().Message);
                }
            }

            Console.WriteLine("[host] " + args[0] + " is ready; type help for the commands");
            while (!host.Quitted)
            {
                if (!Console.IsInputRedirected)
                {
                    Console.Write("> ");
                }

                string line = Console.ReadLine();
                if (line == null)
                {
                    line = "quit";
                }

                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }

                host.Execute(line);
            }

            return 0;
        }
    }
}
