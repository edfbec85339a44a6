// Stand-in for the Office host API: Outlook's Application, session, explorer, inspectors and
// folders (Microsoft.Office.Interop.Outlook), an in-memory Outlook with an Inbox, Drafts and Sent
// Items folder, one explorer with a selection, inspectors that open and close, and the events
// Outlook raises for them. It writes what it does to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderDrafts = 16
    }

    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2
    }

    public enum OlMailRecipientType
    {
        olOriginator = 0,
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }

    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0,
        olExchangeDistributionListAddressEntry = 1,
        olOutlookContactAddressEntry = 10,
        olOutlookDistributionListAddressEntry = 11,
        olSmtpAddressEntry = 30
    }

    /// <summary>
    /// One Outlook instance with one mail account.
    /// </summary>
    public class Application
    {
        private readonly Explorer _explorer;

        public Application(string userName, string smtpAddress)
        {
            // A fixed value in this stub, whereas Outlook reports the version of the installed
            // program.
            Version = "16.0.0.0";
            Session = new NameSpace(this, userName, smtpAddress);
            Inspectors = new Inspectors(this);
            _explorer = new Explorer(Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
        }

        /// <summary>
        /// Raised before a mail is sent; setting Cancel keeps it from being sent.
        /// </summary>
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        public string Version { get; private set; }

        public NameSpace Session { get; private set; }

        public Inspectors Inspectors { get; private set; }

        public Explorer ActiveExplorer()
        {
            return _explorer;
        }

        /// <summary>
        /// The inspector activated last that is still open, or null.
        /// </summary>
        public Inspector ActiveInspector()
        {
            return Inspectors.Active;
        }

        public object CreateItem(OlItemType ItemType)
        {
            // Unlike Outlook, which creates appointments, contacts, tasks and other items for the
            // other OlItemType values, this stub throws for every type but olMailItem.
            if (ItemType != OlItemType.olMailItem)
            {
                throw new NotSupportedException("The stand-in Outlook makes mail items only.");
            }

            return new MailItem(this);
        }

        /// <summary>
        /// Delivers a mail from someone else into the Inbox (the stand-in's way of receiving mail).
        /// </summary>
        public void Deliver(MailItem mail, string senderName, string senderAddress)
        {
            mail.SetSender(senderName, senderAddress);
            Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(mail);
            Console.WriteLine("[Outlook] received \"{0}\" from {1}", mail.Subject, senderAddress);
        }

        internal void Send(MailItem mail)
        {
            var cancel = false;
            ItemSend?.Invoke(mail, ref cancel);
            if (cancel)
            {
                Console.WriteLine("[Outlook] sending \"{0}\" cancelled", mail.Subject);
                return;
            }

            Inspectors.CloseAll(mail);
            mail.Parent?.Items.Remove(mail);
            var account = Session.Accounts.Cast<Account>().First();
            Console.WriteLine("[Outlook] sent \"{0}\" to {1}", mail.Subject, string.Join("; ", mail.Recipients.Cast<Recipient>().Select(r => r.Address)));
            // The transport leaves a new item in Sent Items, as Outlook does.
            var sent = mail.Copy();
            sent.SetSender(account.DisplayName, account.SmtpAddress);
            Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items.Add(sent);
        }
    }

    public class NameSpace
    {
        private readonly Dictionary<OlDefaultFolders, Folder> _folders = new Dictionary<OlDefaultFolders, Folder>();

        internal NameSpace(Application application, string userName, string smtpAddress)
        {
            Accounts = new Accounts(new Account(userName, smtpAddress));
            CurrentUser = new Recipient(userName, smtpAddress);
            _folders[OlDefaultFolders.olFolderInbox] = new Folder("Inbox", OlItemType.olMailItem);
            _folders[OlDefaultFolders.olFolderDrafts] = new Folder("Drafts", OlItemType.olMailItem);
            _folders[OlDefaultFolders.olFolderSentMail] = new Folder("Sent Items", OlItemType.olMailItem);
            _folders[OlDefaultFolders.olFolderCalendar] = new Folder("Calendar", OlItemType.olAppointmentItem);
        }

        public Accounts Accounts { get; private set; }

        public Recipient CurrentUser { get; private set; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            // Only Inbox, Drafts, Sent Items and Calendar exist here, so other types such as
            // olFolderDeletedItems or olFolderOutbox throw KeyNotFoundException from the
            // dictionary, whereas Outlook returns those folders of the store.
            return _folders[FolderType];
        }
    }

    public class Accounts : IEnumerable
    {
        private readonly List<Account> _accounts;

        internal Accounts(params Account[] accounts)
        {
            _accounts = accounts.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return _accounts.GetEnumerator();
        }
    }

    public class Account
    {
        internal Account(string displayName, string smtpAddress)
        {
            DisplayName = displayName;
            SmtpAddress = smtpAddress;
        }

        public string DisplayName { get; private set; }

        public string SmtpAddress { get; private set; }
    }

    /// <summary>
    /// A folder holding items of one kind.
    /// </summary>
    public class Folder : MAPIFolder
    {
        internal Folder(string name, OlItemType defaultItemType)
        {
            Name = name;
            DefaultItemType = defaultItemType;
            Items = new Items(this);
        }

        public string Name { get; private set; }

        public OlItemType DefaultItemType { get; private set; }

        public Items Items { get; private set; }
    }

    public class Items : IEnumerable
    {
        private readonly List<object> _items = new List<object>();
        private readonly Folder _folder;

        internal Items(Folder folder)
        {
            _folder = folder;
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Counts from 1, as Outlook collections do.
        /// </summary>
        public dynamic this[object Index]
        {
            // Only a number works in this stub: a string index fails the int cast, whereas
            // Outlook's Items also takes a value matched against the items' default property.
            get { return _items[(int)Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        internal void Add(MailItem item)
        {
            item.Parent = _folder;
            _items.Add(item);
            ItemAdd?.Invoke(item);
        }

        internal void Remove(MailItem item)
        {
            _items.Remove(item);
            item.Parent = null;
        }
    }

    /// <summary>
    /// The main window: a current folder and the items selected in it.
    /// </summary>
    public class Explorer
    {
        private readonly List<object> _selected = new List<object>();

        internal Explorer(MAPIFolder folder)
        {
            CurrentFolder = folder;
            Selection = new Selection(_selected);
        }

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

        public MAPIFolder CurrentFolder { get; set; }

        public Selection Selection { get; private set; }

        public void ClearSelection()
        {
            _selected.Clear();
            SelectionChange?.Invoke();
        }

        public void AddToSelection(object Item)
        {
            _selected.Add(Item);
            SelectionChange?.Invoke();
        }
    }

    public class Selection : IEnumerable
    {
        private readonly List<object> _items;

        internal Selection(List<object> items)
        {
            _items = items;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Counts from 1. A VARIANT result, so callers get it late-bound.
        /// </summary>
        public dynamic this[object Index]
        {
            get { return _items[(int)Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Inspectors : IEnumerable
    {
        private readonly List<Inspector> _inspectors = new List<Inspector>();
        private readonly Application _application;

        internal Inspectors(Application application)
        {
            _application = application;
        }

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        public int Count
        {
            get { return _inspectors.Count; }
        }

        internal Inspector Active { get; set; }

        /// <summary>
        /// Opens a window on the item and activates it.
        /// </summary>
        public Inspector Add(object Item)
        {
            var inspector = new Inspector(this, Item);
            _inspectors.Add(inspector);
            NewInspector?.Invoke(inspector);
            inspector.Activate();
            return inspector;
        }

        public IEnumerator GetEnumerator()
        {
            return _inspectors.GetEnumerator();
        }

        internal void Remove(Inspector inspector)
        {
            _inspectors.Remove(inspector);
            if (Active == inspector)
            {
                Active = _inspectors.LastOrDefault();
            }
        }

        internal void CloseAll(object item)
        {
            foreach (var inspector in _inspectors.Where(i => i.CurrentItem == item).ToList())
            {
                inspector.Close(OlInspectorClose.olDiscard);
            }
        }
    }

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_ActivateEventHandler Activate;

        event InspectorEvents_10_CloseEventHandler Close;
    }

    /// <summary>
    /// A window showing one item.
    /// </summary>
    public class Inspector : InspectorEvents_10_Event
    {
        private readonly Inspectors _inspectors;
        private InspectorEvents_10_ActivateEventHandler _activate;
        private InspectorEvents_10_CloseEventHandler _close;

        internal Inspector(Inspectors inspectors, object item)
        {
            _inspectors = inspectors;
            CurrentItem = item;
        }

        event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate
        {
            add { _activate += value; }
            remove { _activate -= value; }
        }

        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close
        {
            add { _close += value; }
            remove { _close -= value; }
        }

        public object CurrentItem { get; private set; }

        public void Activate()
        {
            _inspectors.Active = this;
            _activate?.Invoke();
        }

        public void Close(OlInspectorClose SaveMode)
        {
            // SaveMode is ignored in this stub: the item is neither saved nor prompted for,
            // whereas Outlook saves it with olSave and asks with olPromptForSave.
            _close?.Invoke();
            _inspectors.Remove(this);
        }
    }
}
