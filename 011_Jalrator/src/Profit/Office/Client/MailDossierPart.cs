/*
 * Represents either a whole mail or one of its attachments as a part that can be saved through the
 * IMailItem it wraps.
 */
namespace Jalrator.Profit.Office.Client
{
	public class MailDossierPart
	{
		public MailDossierPart(IMailItem mail, string value, string displayname, string subject, bool isAttachment, int index)
		{
			Mail = mail;
			DisplayName = displayname;
            Value = value;
            Subject = subject;
            IsAttachment = isAttachment;
            Index = index;
        }

		public string DisplayName { get; set; }
		public bool IsAttachment { get; set; }
		public string Subject { get; set; }
		public string Value { get; set; }
		public int Index { get; set; }

		private IMailItem Mail { get; set; }

		public string Save()
		{
			// An attachment goes to SaveAttachment with Value and Index, anything else to
			// SaveMail, and the string those calls return is passed back.
			if (IsAttachment)
			{
				return Mail.SaveAttachment(Value, Index);
			}

			return Mail.SaveMail();
		}

		public override string ToString()
		{
			return Value;
		}
	}
}
