/*
 * Holds a mail recipient's name, address and CC flag; CC is false under the two-argument
 * constructor.
 */
namespace Jalrator.Profit.Office.Client
{
	public class MailRecipient
	{
		public string Address { get; private set; }

		public bool CC { get; private set; }

		public string DisplayName
		{
			get
			{
				return ToString();
			}
		}

		public string Name { get; private set; }

		public MailRecipient(string name, string address)
		{
			Name = name;
			Address = address;
			CC = false;
		}

		public MailRecipient(string name, string address, bool cc)
		{
			Name = name;
			Address = address;
			CC = cc;
		}

		public override string ToString()
		{
			// Also backs DisplayName: Name "Sales" and Address "s1" give "Sales (s1)".
			return string.Format("{0} ({1})", Name, Address);
		}
    }
}
