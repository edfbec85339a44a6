// Stand-in for the Office host API: Outlook's mail item and what hangs off it
// (Microsoft.Office.Interop.Outlook MailItem, UserProperties, Attachments, Recipients, address
// entries), an in-memory mail that is saved, sent, shown in a window and written to a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Keeps a mail in memory, together with its user properties, attachments and recipients. Save
    /// files a new item through the session's Drafts folder, Send hands the mail to the
    /// application, and Display adds it to the inspectors. SetSender marks the mail sent and gives
    /// it an SMTP sender. Copy duplicates the content, properties, attachments and recipients, but
    /// not the folder or the sender. Save and SaveAs also write a line to the console, which
    /// Outlook does not.
    /// </summary>
    public class MailItem
    {
        internal MailItem(Application application)
        {
            Application = application;
            UserProperties = new UserProperties();
            Attachments = new Attachments();
            Recipients = new Recipients();
        }

        public Application Application { get; private set; }

        public MAPIFolder Parent { get; internal set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        private string _htmlBody;

        /// <summary>
        /// A plain-text mail gets its HTML made from the body, as Outlook does.
        /// </summary>
        public string HTMLBody
        {
            get { return _htmlBody ?? "<html><body><p>" + WebUtility.HtmlEncode(Body ?? string.Empty).Replace("\r\n", "</p><p>") + "</p></body></html>"; }
            set { _htmlBody = value; }
        }

        public string Categories { get; set; }

        public bool Sent { get; private set; }

        public AddressEntry Sender { get; private set; }

        public string SenderName { get; private set; }

        public string SenderEmailAddress { get; private set; }

        public UserProperties UserProperties { get; private set; }

        public Attachments Attachments { get; private set; }

        public Recipients Recipients { get; private set; }

        /// <summary>
        /// Saves the item in its folder; a new item goes to Drafts.
        /// </summary>
        public void Save()
        {
            if (Parent == null)
            {
                Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderDrafts).Items.Add(this);
            }

            Console.WriteLine("[Outlook] saved \"{0}\" in {1} (categories: {2})", Subject, ((Folder)Parent).Name, Categories);
        }

        /// <summary>
        /// Writes the mail to a file: the body for olTXT, else the stand-in's own message format
        /// (headers, body and the attachments in base64).
        /// </summary>
        public void SaveAs(string Path, object Type = null)
        {
            var text = new StringBuilder();
            if (!(Type is OlSaveAsType) || (OlSaveAsType)Type != OlSaveAsType.olTXT)
            {
                text.AppendLine("From: " + SenderName + " <" + SenderEmailAddress + ">");
                foreach (Recipient recipient in Recipients)
                {
                    text.AppendLine((recipient.Type == (int)OlMailRecipientType.olCC ? "Cc: " : "To: ") + recipient.Name + " <" + recipient.Address + ">");
                }

                text.AppendLine("Subject: " + Subject);
                text.AppendLine("Categories: " + Categories);
                foreach (MailAttachment attachment in Attachments)
                {
                    text.AppendLine("Attachment: " + attachment.FileName + "; " + Convert.ToBase64String(attachment.Content));
                }

                text.AppendLine();
            }

            text.Append(Body);
            File.WriteAllText(Path, text.ToString(), Encoding.UTF8);
            Console.WriteLine("[Outlook] \"{0}\" saved as {1}", Subject, System.IO.Path.GetFileName(Path));
        }

        public void Send()
        {
            Application.Send(this);
        }

        /// <summary>
        /// Opens the mail in a new inspector.
        /// </summary>
        public void Display(object Modal = null)
        {
            // Modal is ignored, so this call never blocks; in Outlook, true opens the inspector as
            // a modal window.
            Application.Inspectors.Add(this);
        }

        internal void SetSender(string name, string address)
        {
            Sent = true;
            SenderName = name;
            SenderEmailAddress = address;
            Sender = new MailAddressEntry(name, address, OlAddressEntryUserType.olSmtpAddressEntry);
        }

        internal MailItem Copy()
        {
            var copy = new MailItem(Application) { Subject = Subject, Body = Body, _htmlBody = _htmlBody, Categories = Categories };
            foreach (UserProperty property in UserProperties)
            {
                copy.UserProperties.Add(property.Name, property.Type).Value = property.Value;
            }

            foreach (MailAttachment attachment in Attachments)
            {
                copy.Attachments.Add(attachment);
            }

            foreach (Recipient recipient in Recipients)
            {
                copy.Recipients.Add(recipient.Name + " <" + recipient.Address + ">").Type = recipient.Type;
            }

            return copy;
        }
    }

    public class UserProperties : IEnumerable
    {
        private readonly List<UserProperty> _properties = new List<UserProperty>();

        public int Count
        {
            get { return _properties.Count; }
        }

        /// <summary>
        /// By name, or by position counting from 1; null when there is none.
        /// </summary>
        public UserProperty this[object Index]
        {
            get { return Index is int i ? _properties[i - 1] : Find((string)Index); }
        }

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var property = Find(Name);
            if (property == null)
            {
                property = new UserProperty(this, Name, Type);
                _properties.Add(property);
            }

            return property;
        }

        public UserProperty Find(string Name, object Custom = null)
        {
            return _properties.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return _properties.ToList().GetEnumerator();
        }

        internal void Remove(UserProperty property)
        {
            _properties.Remove(property);
        }
    }

    public class UserProperty
    {
        private readonly UserProperties _parent;

        internal UserProperty(UserProperties parent, string name, OlUserPropertyType type)
        {
            _parent = parent;
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }

        public OlUserPropertyType Type { get; private set; }

        /// <summary>
        /// A VARIANT, so callers get it late-bound.
        /// </summary>
        public dynamic Value { get; set; }

        public void Delete()
        {
            _parent.Remove(this);
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly List<MailAttachment> _attachments = new List<MailAttachment>();

        public int Count
        {
            get { return _attachments.Count; }
        }

        /// <summary>
        /// Attaches a copy of the file Source (or of an attachment).
        /// </summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            MailAttachment attachment;
            if (Source is MailAttachment other)
            {
                attachment = new MailAttachment(this, other.FileName, other.DisplayName, other.Content, other.Flags);
            }
            else
            {
                // Type and Position are ignored and the file's bytes are always copied in, whereas
                // Outlook attaches by reference or embeds an item depending on Type.
                var path = (string)Source;
                attachment = new MailAttachment(this, Path.GetFileName(path), (string)DisplayName ?? Path.GetFileName(path), File.ReadAllBytes(path), 0);
            }

            _attachments.Add(attachment);
            return attachment;
        }

        public IEnumerator GetEnumerator()
        {
            return _attachments.ToList().GetEnumerator();
        }

        internal int IndexOf(MailAttachment attachment)
        {
            return _attachments.IndexOf(attachment) + 1;
        }
    }

    public class MailAttachment : Attachment
    {
        /// <summary>
        /// PR_ATTACH_FLAGS, read through the property accessor.
        /// </summary>
        internal const string AttachFlags = "http://schemas.microsoft.com/mapi/proptag/0x37140003";

        private readonly Attachments _parent;

        internal MailAttachment(Attachments parent, string fileName, string displayName, byte[] content, int flags)
        {
            _parent = parent;
            FileName = fileName;
            DisplayName = displayName;
            Content = content;
            Flags = flags;
            // The accessor knows only the attach flags, so GetProperty throws for every other
            // schema name, where Outlook reads any MAPI property the attachment has.
            PropertyAccessor = new PropertyAccessor(new Dictionary<string, object> { { AttachFlags, flags } });
        }

        internal byte[] Content { get; private set; }

        internal int Flags { get; private set; }

        public string DisplayName { get; set; }

        public string FileName { get; private set; }

        public int Index
        {
            get { return _parent.IndexOf(this); }
        }

        public OlAttachmentType Type
        {
            get { return OlAttachmentType.olByValue; }
        }

        public PropertyAccessor PropertyAccessor { get; private set; }

        public int Size
        {
            get { return Content.Length; }
        }

        public void SaveAsFile(string Path)
        {
            File.WriteAllBytes(Path, Content);
        }
    }

    public class PropertyAccessor
    {
        private readonly Dictionary<string, object> _properties;

        internal PropertyAccessor(Dictionary<string, object> properties)
        {
            _properties = properties;
        }

        /// <summary>
        /// Throws for a property the item does not have, as Outlook does.
        /// </summary>
        public object GetProperty(string SchemaName)
        {
            object value;
            if (!_properties.TryGetValue(SchemaName, out value))
            {
                throw new System.Runtime.InteropServices.COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
            }

            return value;
        }
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> _recipients = new List<Recipient>();

        public int Count
        {
            get { return _recipients.Count; }
        }

        /// <summary>
        /// Adds "Name &lt;address&gt;" or a bare address as a To recipient.
        /// </summary>
        public Recipient Add(string Name)
        {
            var open = Name.IndexOf('<');
            var recipient = open < 0
                ? new Recipient(Name.Trim(), Name.Trim())
                : new Recipient(Name.Substring(0, open).Trim(), Name.Substring(open + 1).TrimEnd('>', ' '));
            _recipients.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator()
        {
            return _recipients.ToList().GetEnumerator();
        }
    }

    public class Recipient
    {
        internal Recipient(string name, string address)
        {
            Name = name;
            Address = address;
            Type = (int)OlMailRecipientType.olTo;
            // Every recipient gets an SMTP address entry, so GetExchangeUser always gives null for
            // it; in Outlook, a recipient resolved against Exchange has an Exchange entry.
            AddressEntry = new MailAddressEntry(name, address, OlAddressEntryUserType.olSmtpAddressEntry);
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public int Type { get; set; }

        public AddressEntry AddressEntry { get; private set; }
    }

    public class MailAddressEntry : AddressEntry
    {
        internal MailAddressEntry(string name, string address, OlAddressEntryUserType type)
        {
            Name = name;
            Address = address;
            AddressEntryUserType = type;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public OlAddressEntryUserType AddressEntryUserType { get; private set; }

        /// <summary>
        /// The directory user behind an Exchange entry, null for anything else.
        /// </summary>
        public ExchangeUser GetExchangeUser()
        {
            return AddressEntryUserType == OlAddressEntryUserType.olExchangeUserAddressEntry ? new ExchangeUser(Address) : null;
        }
    }

    public class ExchangeUser
    {
        internal ExchangeUser(string primarySmtpAddress)
        {
            PrimarySmtpAddress = primarySmtpAddress;
        }

        public string PrimarySmtpAddress { get; private set; }
    }
}
