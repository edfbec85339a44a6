/*
 * Pairs an attachment value with a display name; ToString yields the display name wherever the
 * object is formatted.
 */
namespace Jalrator.Profit.Office.Client
{
	public class MailAttachment
	{
		public MailAttachment(string value, string displayname)
		{
			Value = value;
			DisplayName = displayname;
		}

		public string Value { get; set; }

		public string DisplayName { get; set; }

		public override string ToString()
		{			
			return DisplayName;
		}
	}
}
