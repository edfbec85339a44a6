using System;
using System.Windows.Forms;

namespace Jalrator.Profit.Office.PCC
{
    internal static class Program
    {
        /// <summary>
        /// Starts PCC: the tray icon and notifications, then a file given on the command line
        /// (.poci, .ptaxrep or .cvpdf), then the message loop until Exit.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            using (var communicationCenter = new CommunicationCenter())
            {
                communicationCenter.Start();

                if (args.Length > 0)
                {
                    communicationCenter.HandleCommandLine(args[0]);
                }

                Application.Run();
            }
        }
    }
}
