/*
 * Reads, tags and clears one custom text property on Outlook mail items, finds the mail item a
 * command should act on, and collects its attachments, recipients and addresses for saving. Each
 * helper holds the COM objects it fetches in locals and hands them to MarshalHelper.Release in a
 * finally block or right after use. Most failures are swallowed, so callers get null, false or a
 * partial list instead of an exception. The tag written by AddUserProperty is what
 * CheckUserProperties looks for and DeleteUserProperty removes, so the three must keep the same
 * property name. GetActiveMailitem calls OutlookVersion to decide whether to look for an inline
 * reply first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Jalrator.Profit.Office.Addin.Outlook.UI;
using Microsoft.Office.Core;
using System.Windows.Forms;

namespace Jalrator.Profit.Office.Addin.Outlook
{
	class MailFunctions
	{
		/// <summary>
		/// Tags the mail by adding a text user property named PCCUserProperty and setting its value
		/// to "save"; a null mail or any COM failure leaves it untagged without telling the caller.
		/// </summary>
		internal static void AddUserProperty(Microsoft.Office.Interop.Outlook.MailItem mail)
		{
			if (mail == null)
				return;

			Microsoft.Office.Interop.Outlook.UserProperties customProperties = null;
			Microsoft.Office.Interop.Outlook.UserProperty customProperty = null;

			try
			{
				customProperties = mail.UserProperties;

				// The false argument keeps the property off the folder's field list; the property
				// is only added to this item's UserProperties.
				customProperty = customProperties.Add("PCCUserProperty", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, false, 1);

				//Email is saved in Profit
				customProperty.Value = "save";
			}
			catch (Exception)
			{
				// The finally block still releases whatever was fetched before the failure.
				return;
			}
			finally
			{
				if (customProperty != null)
					MarshalHelper.Release(customProperty);
				if (customProperties != null)
					MarshalHelper.Release(customProperties);
			}
		}

		/// <summary>
		/// Returns true only when the mail carries PCCUserProperty with the value "save"; a null
		/// mail, a missing property, any other value or a COM error all give false.
		/// </summary>
		internal static bool CheckUserProperties(Microsoft.Office.Interop.Outlook.MailItem mail)
		{
			if (mail == null) return false;

			bool returnValue = false;

			Microsoft.Office.Interop.Outlook.UserProperties customProperties = null;

			try
			{
				customProperties = mail.UserProperties;

				Microsoft.Office.Interop.Outlook.UserProperty customProperty = customProperties.Find("PCCUserProperty");

				if (customProperty != null && customProperty.Value == "save")
				{
					returnValue = true;
				}

				// The found property is released inside the try, so an exception thrown while
				// reading Value skips this release, and only the collection is released in
				// finally.
				if (customProperty != null)
					MarshalHelper.Release(customProperty);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (customProperties != null)
					MarshalHelper.Release(customProperties);
			}

			return returnValue;
		}

		/// <summary>
		/// Removes characters that XML does not allow and keeps the euro sign, which is swapped for
		/// a placeholder first and restored afterwards. A null text throws, and any literal "_euro"
		/// already in the text also comes back as a euro sign.
		/// </summary>
		internal static string CleanInvalidXmlChars(string text)
		{
			text = text.Replace("€", "_euro");

			// Everything outside tab, line feed, carriage return, the space-to-D7FF range,
			// E000–FFFD and the surrogate block D800–DFFF matches, so surrogate pairs survive. For
			// example, a form feed (0x0C) is removed while "a€b" comes back unchanged.
			string re = @"[^\x09\x0A\x0D\x20-\uD7FF\uE000-\uFFFD\uD800-\uDFFF]";
			text = Regex.Replace(text, re, "");

			text = text.Replace("_euro", "€");

			return text;
		}

		internal static void DeleteUserProperty(Microsoft.Office.Interop.Outlook.MailItem mailItem)
		{
			if (mailItem == null) return;

			// This indexer lookup runs outside the try, so an exception thrown by it reaches the
			// caller; only Delete's errors are swallowed.
			Microsoft.Office.Interop.Outlook.UserProperty customProperty = mailItem.UserProperties["PCCUserProperty"];

			try
			{
				//delete custom PCCUserProperty
				if (customProperty != null)
				{
					customProperty.Delete();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (customProperty != null)
					MarshalHelper.Release(customProperty);
			}
		}

		/// <summary>
		/// Finds the mail a ribbon button was pressed on from the control's context. An open
		/// inspector's mail comes first, then an explorer's inline reply, then the explorer
		/// selection; anything else gives null.
		/// </summary>
		internal static Microsoft.Office.Interop.Outlook.MailItem GetMailItem(Microsoft.Office.Core.IRibbonControl control)
		{
			Microsoft.Office.Interop.Outlook.Inspector inspector;
			// The as-cast yields null when the ribbon context is not an inspector, which sends
			// control to the explorer branch.
			inspector = (control.Context as Microsoft.Office.Interop.Outlook.Inspector);

			//compose a new mail (left panel)
			if (inspector != null && inspector.CurrentItem is Microsoft.Office.Interop.Outlook.MailItem)
			{
				return inspector.CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;
			}
			else
			{				
				Microsoft.Office.Interop.Outlook.Explorer activeExplorer = null;
				activeExplorer = (control.Context as Microsoft.Office.Interop.Outlook.Explorer);

				//expanded mail item
				if (activeExplorer != null)
				{
					Microsoft.Office.Interop.Outlook.MailItem mailItem = null;
					// The inline reply is read by late binding on the property name, so an
					// explorer that does not expose it throws here, and the catch lets the code
					// fall back to the selection.
					try
					{
                        // IRmItemContainerSite
						mailItem = activeExplorer.GetType().InvokeMember("ActiveInlineResponse", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, activeExplorer, null) as Microsoft.Office.Interop.Outlook.MailItem;
					}
					catch (Exception)
					{
					}

					if (mailItem != null)
					{
						return mailItem;
					}
					else
					{
						// The selection is used only when exactly one item is selected and it is a
						// mail item; zero or several selected items give null.
						Microsoft.Office.Interop.Outlook.Selection selection = activeExplorer.Selection;

						//not one item selected
						if (selection.Count != 1)
							return null;

						if (selection[1] is Microsoft.Office.Interop.Outlook.MailItem)
						{
							return selection[1] as Microsoft.Office.Interop.Outlook.MailItem;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same search as GetMailItem but driven by the application's active windows instead of a
		/// ribbon context. An active inspector wins even when its item is not a mail, in which case
		/// the result is null without checking the explorer.
		/// </summary>
		internal static Microsoft.Office.Interop.Outlook.MailItem GetActiveMailitem()
		{
			//The method returns null if the active item isn’t a MailItem.
			//For example, if the user selects an appointment or other item 
			//and then clicks your button while in the Outlook main window, 
			//the ActiveInspector method will return null.
			Microsoft.Office.Interop.Outlook.MailItem activeMailitem = null;
			Microsoft.Office.Interop.Outlook.Inspector currentInspector = Globals.ThisAddIn.Application.ActiveInspector();

			if (currentInspector != null)
			{
				object currentItem = currentInspector.CurrentItem;
				if (currentItem is Microsoft.Office.Interop.Outlook.MailItem)
				{
					activeMailitem = currentItem as Microsoft.Office.Interop.Outlook.MailItem;
				}

				// Only the inspector is released; the returned mail item stays alive for the
				// caller.
				MarshalHelper.Release(currentInspector);
				currentInspector = null;
			}
			else
			{
				Microsoft.Office.Interop.Outlook.Explorer activeExplorer = Globals.ThisAddIn.Application.ActiveExplorer();

				// The inline reply lookup is attempted only when the parsed major version is above
				// 14. An unparsable version gives -1 and skips it.
				if (OutlookVersion > 14)
				{
					try
					{
						// IRmItemContainerSite
						activeMailitem = activeExplorer.GetType().InvokeMember("ActiveInlineResponse", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, activeExplorer, null) as Microsoft.Office.Interop.Outlook.MailItem;
					}
					catch (Exception)
					{
					}
				}

				if (activeMailitem == null && activeExplorer.Selection.Count > 0)
				{
					// The first selected item is used only when it is a mail item; any other
					// selected item leaves the result null.
					activeMailitem = Globals.ThisAddIn.Application.ActiveExplorer().Selection[1] as Microsoft.Office.Interop.Outlook.MailItem;
				}

				MarshalHelper.Release(activeExplorer);
				activeExplorer = null;
			}

			return activeMailitem;
		}

		/// <summary>
		/// Gives the Exchange user's primary SMTP address when the entry resolves to one; a null
		/// entry or a non-Exchange entry returns the supplied fallback address.
		/// </summary>
		internal static string GetAddress(Microsoft.Office.Interop.Outlook.AddressEntry address, string emailaddress)
		{
			return address != null ? (address.GetExchangeUser() != null ? address.GetExchangeUser().PrimarySmtpAddress : emailaddress) : emailaddress;
		}

		/// <summary>
		/// Collects the attachments to be saved, dropping those whose MAPI property reads as 4 and
		/// every OLE attachment. Returns null for a null mail, and the list gathered so far if
		/// enumeration fails.
		/// </summary>
		internal static List<Microsoft.Office.Interop.Outlook.Attachment> GetAttachments(Microsoft.Office.Interop.Outlook.MailItem mailItem)
		{
			if (mailItem == null) return null;

			List<Microsoft.Office.Interop.Outlook.Attachment> list = new List<Microsoft.Office.Interop.Outlook.Attachment>();
			Microsoft.Office.Interop.Outlook.Attachments attachments = mailItem.Attachments;

			try			
			{
				foreach (Microsoft.Office.Interop.Outlook.Attachment attItem in mailItem.Attachments)
				{
					bool valid = false;

					//Extra in try-catch blok omdat het hieronder net fout kan gaan
					try
					{
						var prop = attItem.PropertyAccessor.GetProperty(
							"http://schemas.microsoft.com/mapi/proptag/0x37140003");

						//Als "Hidden" True is, dan is het attachement een verborgen document
                        if (!prop.Equals(4) &&
							(attItem.Type != Microsoft.Office.Interop.Outlook.OlAttachmentType.olOLE))
									valid = true;
					}
					catch (Exception)
					{
						// When the property cannot be read, the attachment is kept rather than
						// dropped.
						valid = true;
					}
					if (valid) list.Add(attItem);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (attachments != null)
					MarshalHelper.Release(attachments);
			}

			// ToList hands the caller a separate copy of the collected list.
			return list.ToList();
		}

		/// <summary>
		/// Returns the mail's recipients without Exchange or Outlook distribution lists; null for a
		/// null mail.
		/// </summary>
		internal static List<Microsoft.Office.Interop.Outlook.Recipient> GetRecipients(Microsoft.Office.Interop.Outlook.MailItem mailItem)
		{
			if (mailItem == null) return null;

			List<Microsoft.Office.Interop.Outlook.Recipient> list = new List<Microsoft.Office.Interop.Outlook.Recipient>();
			Microsoft.Office.Interop.Outlook.Recipients recipients = null;

			try
			{
				recipients = mailItem.Recipients;

				foreach (Microsoft.Office.Interop.Outlook.Recipient recipient in recipients)
				{
					try
					{
						list.Add(recipient);
					}
					catch (ArgumentNullException ex)
					{
						Jalrator.Profit.Office.Client.WriteLog.WriteErrorLog(ex);
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (recipients != null)
					MarshalHelper.Release(recipients);
			}

			// The filter runs after the Recipients collection is released and reads AddressEntry
			// on each kept recipient, outside any try, so a failure here reaches the caller.
			return list.Where(r => r.AddressEntry.AddressEntryUserType != Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeDistributionListAddressEntry &&
				r.AddressEntry.AddressEntryUserType != Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olOutlookDistributionListAddressEntry).ToList();
		}

        /// <summary>
        /// Address can be the email address, exchange id or formatted exchange id
        /// </summary>
        /// <param name="recipient">Recipient</param>
        /// <returns>Address</returns>
		internal static string GetRecipientAddress(Microsoft.Office.Interop.Outlook.Recipient recipient)
		{
			Microsoft.Office.Interop.Outlook.ExchangeUser exchangeUser = null;
			exchangeUser = recipient.AddressEntry.GetExchangeUser();

			// An Exchange recipient yields its primary SMTP address; otherwise the raw
			// Recipient.Address is returned, which may be an Exchange-style address rather than
			// SMTP.
			string returnValue = (exchangeUser != null ? exchangeUser.PrimarySmtpAddress : recipient.Address);

			if (exchangeUser != null)
				MarshalHelper.Release(exchangeUser);

			return returnValue;
		}

		/// <summary>
		/// Shows the progress form without blocking; Refresh paints it at once so it is visible
		/// before the long save starts on the same thread.
		/// </summary>
		internal static Progress ShowProgressScreen()
		{
			Progress progress = new Progress();
			try
			{
				progress.Show();
				progress.Refresh();
            }
			catch (Exception) { }
			// The caller closes it once the save is done.
			return progress;
		}

		/// <summary>
		/// Clears one bit in a late-bound numeric field of every user property on the mail,
		/// addressed by DispID because it is reached through reflection rather than a typed member.
		/// The value is read as text, parsed, masked and written back.
		/// </summary>
		internal static void SuppressUserPropertyPrinting(Microsoft.Office.Interop.Outlook.MailItem mailItem)
		{
			Microsoft.Office.Interop.Outlook.UserProperties userProperties = mailItem.UserProperties;
			try
			{
				int itemsDispID = 107;
				// Used as a bit mask: flags 13 (binary 1101) & ~4 becomes 9 (binary 1001), while
				// flags 9 stay 9.
				int textPrintingOrNotPrintingProperty = 4;
				string printingOrNotPrintingProperty = string.Format("[DispID={0}]", itemsDispID);

				Type userPropertyType;

				// This early return still passes through finally, so the collection is released.
				if (mailItem.UserProperties.Count == 0)
					return;

				foreach (Microsoft.Office.Interop.Outlook.UserProperty userProperty in userProperties.Cast<Microsoft.Office.Interop.Outlook.UserProperty>())
				{					
					if (userProperty == null) continue;

					userPropertyType = userProperty.GetType();

					//Get original flags
					long flags = long.Parse(userPropertyType.InvokeMember(printingOrNotPrintingProperty,
						System.Reflection.BindingFlags.GetProperty, null, userProperty, null).ToString());

					//Only on "DisplayFormat" position
					flags &= ~textPrintingOrNotPrintingProperty;

					//set new value
					object[] args = new object[] { flags };
					userPropertyType.InvokeMember(printingOrNotPrintingProperty,
						System.Reflection.BindingFlags.SetProperty, null, userProperty, args);

					// Each property is released once its write is done; a failure on any property
					// ends the loop silently, leaving later properties unchanged.
					MarshalHelper.Release(userProperty);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (userProperties != null)
					MarshalHelper.Release(userProperties);
			}
		}

		/// <summary>
		/// Major version number of the running Outlook, taken from the text before the first dot,
		/// e.g. "16.0.0.1234" gives 16. A version with no dot makes Substring throw, and that or a
		/// non-numeric part gives -1.
		/// </summary>
		internal static int OutlookVersion
		{
			get
			{
				string version = Globals.ThisAddIn.Application.Version;
				try
				{
					int ver;
					if (Int32.TryParse(version.Substring(0, version.IndexOf(".", System.StringComparison.Ordinal)), out ver))
						return ver;
				}
				catch
				{
				}
				return -1;
			}
		}
	}
}
