// Stand-in for the Office host: Outlook, the stand-in Outlook application (stubs/Office) with the
// commands a user types to write, receive, select, open and send mails.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
    public class OutlookHost : HostForm
    {
        private static readonly OlDefaultFolders[] MailFolders = { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderDrafts, OlDefaultFolders.olFolderSentMail };

        /// <summary>
        /// Outlook's own Application object is created without arguments and takes the user's name
        /// and address from the mail profile. This one is given them, with the address built from
        /// the user name of the process.
        /// </summary>
        private readonly Application _application = new Application(Environment.UserName, Environment.UserName + "@example.com");
        private readonly List<MailItem> _mails = new List<MailItem>();
        private bool _explorerInFront = true;

        public OutlookHost()
        {
            foreach (OlDefaultFolders folder in MailFolders)
            {
                var items = _application.Session.GetDefaultFolder(folder).Items;
                items.ItemAdd += item => Console.WriteLine("[Outlook] mail " + Number((MailItem)item) + " is in " + FolderName((MailItem)item));
            }
        }

        protected override object Application
        {
            get { return _application; }
        }

        /// <summary>
        /// The explorer, or the inspector in front: a mail being written (Compose) or read (Read).
        /// </summary>
        protected override Tuple<string, object> RibbonWindow
        {
            get
            {
                Inspector inspector = _explorerInFront ? null : _application.ActiveInspector();
                if (inspector == null)
                {
                    return Tuple.Create<string, object>("Microsoft.Outlook.Explorer", _application.ActiveExplorer());
                }

                return Tuple.Create<string, object>(((MailItem)inspector.CurrentItem).Sent ? "Microsoft.Outlook.Mail.Read" : "Microsoft.Outlook.Mail.Compose", inspector);
            }
        }

        protected override string CommandHelp
        {
            get
            {
                return string.Join(Environment.NewLine, new[]
                {
                    "  mail KEY=VALUE...       a new mail: subject=, body=, to= and cc= (\"Name <address>\", repeatable),",
                    "                          attach=FILE (repeatable); with from=\"Name <address>\" it is received in",
                    "                          the Inbox, else it is a draft",
                    "  mails                   list the mails of Inbox, Drafts and Sent Items by number",
                    "  select N                select mail N in the main window (explorer)",
                    "  open N                  open mail N in its own window (inspector)",
                    "  explorer                bring the main window to the front",
                    "  close                   close the mail window in front",
                    "  send [N]                send the mail in front, or mail N",
                    "  show N                  show mail N: sender, recipients, categories, user properties, attachments",
                });
            }
        }

        protected override bool Execute(string verb, string[] args)
        {
            switch (verb)
            {
                case "mail":
                    NewMail(args);
                    return true;
                case "mails":
                    foreach (MailItem mail in MailFolders.SelectMany(f => _application.Session.GetDefaultFolder(f).Items.Cast<MailItem>()))
                    {
                        Console.WriteLine("[Outlook] " + Number(mail) + " " + FolderName(mail) + ": \"" + mail.Subject + "\"" + (mail.Categories != null ? " [" + mail.Categories + "]" : string.Empty));
                    }

                    return true;
                case "select":
                    MailItem selected = Mail(args[0]);
                    Explorer explorer = _application.ActiveExplorer();
                    _explorerInFront = true;
                    explorer.CurrentFolder = selected.Parent;
                    explorer.ClearSelection();
                    explorer.AddToSelection(selected);
                    Console.WriteLine("[Outlook] selected mail " + args[0] + " in " + FolderName(selected));
                    return true;
                case "open":
                    _explorerInFront = false;
                    Mail(args[0]).Display();
                    Console.WriteLine("[Outlook] mail " + args[0] + " opened in its own window");
                    return true;
                case "explorer":
                    _explorerInFront = true;
                    Console.WriteLine("[Outlook] the main window is in front");
                    return true;
                case "close":
                    Inspector inspector = _application.ActiveInspector();
                    if (inspector == null)
                    {
                        Console.WriteLine("[Outlook] no mail window is open");
                        return true;
                    }

                    inspector.Close(OlInspectorClose.olSave);
                    Console.WriteLine("[Outlook] mail window closed");
                    return true;
                case "send":
                    MailItem mailToSend = args.Length > 0 ? Mail(args[0]) : (MailItem)_application.ActiveInspector()?.CurrentItem;
                    if (mailToSend == null || mailToSend.Sent)
                    {
                        Console.WriteLine("[Outlook] no mail to send: open a draft or give its number");
                        return true;
                    }

                    mailToSend.Send();
                    return true;
                case "show":
                    Show(Mail(args[0]));
                    return true;
                default:
                    return false;
            }
        }

        protected override bool QuitApplication()
        {
            while (_application.ActiveInspector() != null)
            {
                _application.ActiveInspector().Close(OlInspectorClose.olSave);
            }

            return true;
        }

        private void NewMail(string[] args)
        {
            var mail = (MailItem)_application.CreateItem(OlItemType.olMailItem);
            string from = null;
            foreach (string arg in args)
            {
                int equals = arg.IndexOf('=');
                string key = equals < 0 ? arg : arg.Substring(0, equals).ToLowerInvariant();
                string value = equals < 0 ? string.Empty : arg.Substring(equals + 1);
                switch (key)
                {
                    case "subject":
                        mail.Subject = value;
                        break;
                    case "body":
                        mail.Body = value.Replace("\\n", "\r\n");
                        break;
                    case "to":
                        mail.Recipients.Add(value);
                        break;
                    case "cc":
                        mail.Recipients.Add(value).Type = (int)OlMailRecipientType.olCC;
                        break;
                    case "attach":
                        mail.Attachments.Add(value);
                        break;
                    case "from":
                        from = value;
                        break;
                    default:
                        throw new ArgumentException("unknown mail field " + key);
                }
            }

            if (from == null)
            {
                mail.Save();
                return;
            }

            int open = from.IndexOf('<');
            // Outlook's object model has no call that receives a mail; Deliver takes the place of
            // a mail arriving from the server. The sender's name and address are split from "Name
            // <address>", and both are set to the whole text when there is no "<".
            _application.Deliver(mail, open < 0 ? from : from.Substring(0, open).Trim(), open < 0 ? from : from.Substring(open + 1).TrimEnd('>', ' '));
        }

        private void Show(MailItem mail)
        {
            Console.WriteLine("[Outlook] mail " + Number(mail) + " in " + FolderName(mail) + (mail.Sent ? string.Empty : " (not sent)"));
            Console.WriteLine("[Outlook]   from: " + mail.SenderName + " <" + mail.SenderEmailAddress + ">");
            foreach (Recipient recipient in mail.Recipients)
            {
                Console.WriteLine("[Outlook]   " + (recipient.Type == (int)OlMailRecipientType.olCC ? "cc: " : "to: ") + recipient.Name + " <" + recipient.Address + ">");
            }

            Console.WriteLine("[Outlook]   subject: " + mail.Subject);
            Console.WriteLine("[Outlook]   categories: " + mail.Categories);
            foreach (UserProperty property in mail.UserProperties)
            {
                Console.WriteLine("[Outlook]   user property " + property.Name + " = " + (object)property.Value);
            }

            foreach (Attachment attachment in mail.Attachments)
            {
                Console.WriteLine("[Outlook]   attachment " + attachment.FileName + " (" + attachment.Size + " bytes)");
            }
        }

        private MailItem Mail(string number)
        {
            return _mails[int.Parse(number) - 1];
        }

        private int Number(MailItem mail)
        {
            if (!_mails.Contains(mail))
            {
                _mails.Add(mail);
            }

            return _mails.IndexOf(mail) + 1;
        }

        private static string FolderName(MailItem mail)
        {
            return mail.Parent is Folder folder ? folder.Name : "no folder";
        }
    }
}
