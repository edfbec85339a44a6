/*
 * Wraps one Outlook mail COM object and turns it into data for uploading to Profit. Create builds
 * the wrapper in a fixed order. It adds a part for the mail itself first, then one part per
 * attachment, and then fills the recipient list. That list holds every recipient when the current
 * user sent the mail or it is a draft, and otherwise the sender plus the CC recipients. Save
 * writes the body, recipients and parts into a temporary XML file, calling each part's own Save,
 * and uploads that file. Mark tags the mail with a category. Dispose releases the COM object,
 * after which every method that reads the mail fails.
 */
namespace Jalrator.Profit.Office.Addin.Outlook
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Runtime.InteropServices;
  using System.Xml.Linq;
  using Jalrator.Profit.Office.Client;

  using Environment = System.Environment;

  /// <summary>
  /// ManagedMail.
  /// </summary>
  internal class ManagedMailItem : IDisposable, IMailItem
  {
    /// <summary>
    /// CustomCategory: remembering that you are latched
    /// </summary>
    public static string CustomCategory = "Vastgelegd in Profit";

    /// <summary>
    /// MsgExtention: .msg.
    /// </summary>
    private const string MsgExtention = ".msg";
    
    /// <summary>
    /// NativeMail.
    /// </summary>
    private Microsoft.Office.Interop.Outlook.MailItem _nativeMailItem;
    
    /// <summary>
    /// Initializes a new instance of the ManagedMailItem class.
    /// </summary>
    /// <param name="nativeMailItem">nativeMailItem.</param>
    public ManagedMailItem(Microsoft.Office.Interop.Outlook.MailItem nativeMailItem)
    {
      // The wrapper holds this COM reference until Dispose releases it, so callers should dispose
      // the wrapper instead of releasing the mail themselves.
      this._nativeMailItem = nativeMailItem;
      this.SubjectList = new List<MailDossierPart>();
      this.RecipientList = new List<MailRecipient>();
    }

    /// <summary>
    /// Gets or sets the Settings.
    /// </summary>
    public EnvironmentSetting Settings { get; set; }

    /// <summary>
    /// Gets or sets the RecitipientList.
    /// </summary>
    internal List<MailRecipient> RecipientList { get; set; }

    /// <summary>
    /// Gets or sets the Subjects.
    /// </summary>
    internal List<MailDossierPart> SubjectList { get; set; }

    /// <summary>
    /// Dispose.
    /// </summary>
    /// <param name="disposing">disposing.</param>
    protected void Dispose(bool disposing)
    {
      if (disposing)
      {
        MarshalHelper.Release(this._nativeMailItem);
        this._nativeMailItem = null;
      }
    }

    /// <summary>
    /// Dispose.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);

      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Create.
    /// </summary>
    /// <param name="nativeMail">nativeMail.</param>
    /// <returns>Mail.</returns>
    public static ManagedMailItem Create(Microsoft.Office.Interop.Outlook.MailItem nativeMail)
    {
      var managedMail = new ManagedMailItem(nativeMail);

      // The mail part goes in first with index 0 and attachments are appended after it in the
      // order GetAttachments yields them, so reordering this list moves the mail part away from
      // the front.
      managedMail.SubjectList.Add(new MailDossierPart(managedMail, "E-mail", "E-mail", nativeMail.Subject ?? "E-mail", false, 0));

      // niet sorteren waarna de email op plaats 0 komt!
      MailFunctions.GetAttachments(nativeMail).Select(a =>
      {
        // An attachment part's subject is the file name without its extension, for example
        // "report.pdf" gives "report". The attachment index is kept so SaveAttachment can tell
        // apart two attachments that share a file name.
        return new MailDossierPart(managedMail, a.FileName, a.DisplayName, Path.GetFileNameWithoutExtension(a.FileName), true, a.Index);
      }).ToList().ForEach(mr => managedMail.SubjectList.Add(mr));

      // Sent mail and drafts take every recipient and return early, so the sender and CC logic
      // below only runs for received mail.
      if (IsSendByMe(nativeMail))
      {
        MailFunctions.GetRecipients(nativeMail)
            .Select(r =>
            {
              return new MailRecipient(r.Name, MailFunctions.GetRecipientAddress(r));
            }).ToList().ForEach(mr => managedMail.RecipientList.Add(mr));

        return managedMail;
      }

      string senderEmailAddress;
      // From version 14 the Sender object is available, and GetAddress gets SenderEmailAddress as
      // its second argument.
      if (MailFunctions.OutlookVersion >= 14)
      {
        // see http://slipstick.com/developer/code-samples/sender-smtp-address-outlook-2007/#Outlook2007+
        senderEmailAddress = MailFunctions.GetAddress(nativeMail.Sender, nativeMail.SenderEmailAddress);
      }
      else
      {
        senderEmailAddress = nativeMail.SenderEmailAddress;

        // for Exchange servers not containing `@`
        if (!senderEmailAddress.Contains("@"))
        {
          senderEmailAddress = string.Empty;
        }
      }

      // When the sender address is empty, the list can end up holding only CC recipients, or
      // nothing at all.
      if (!string.IsNullOrEmpty(senderEmailAddress))
      {
        managedMail.RecipientList.Add(new MailRecipient(nativeMail.SenderName, senderEmailAddress));
      }

      // Only CC recipients with a non-empty Address are added, flagged as CC. The To recipients of
      // a received mail are left out.
      foreach (var recipient in nativeMail.Recipients.Cast<Microsoft.Office.Interop.Outlook.Recipient>().Where(aan => aan.Type == (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olCC && aan.Address.Length > 0))
      {
        managedMail.RecipientList.Add(new MailRecipient(recipient.Name, MailFunctions.GetAddress(recipient.AddressEntry, recipient.Address), true));
      }

      return managedMail;
    }

    /// <summary>
    /// Returns true for an unsent item, or when the sender's SMTP address equals, ignoring case, an
    /// address found for one of the session's accounts. Any exception gives false.
    /// </summary>
    private static bool IsSendByMe(Microsoft.Office.Interop.Outlook.MailItem nativeMail)
    {
      if (nativeMail == null)
      {
        return false;
      }

      try
      {
        if (!nativeMail.Sent)
        {     // draft
          return true;
        }

        string senderSmtp = null;

        // The Exchange user's primary SMTP address is tried first. SenderEmailAddress is the
        // fallback when there is no such user or address, or when reading it throws.
        if (nativeMail.Sender != null)
        {
          try
          {
            var eu = nativeMail.Sender.GetExchangeUser();
            if (eu != null && !string.IsNullOrEmpty(eu.PrimarySmtpAddress))
            {
              senderSmtp = eu.PrimarySmtpAddress;
            }
          }
          catch { }
        }

        if (string.IsNullOrEmpty(senderSmtp))
        {
          senderSmtp = nativeMail.SenderEmailAddress;
        }

        if (string.IsNullOrEmpty(senderSmtp))
        {
          return false;
        }

        var app = nativeMail.Application;

        if (app == null)
        {
          return false;
        }

        // prüfe Session.Account*
        foreach (Microsoft.Office.Interop.Outlook.Account account in app.Session.Accounts)
        {
          string accountSmtp = null;
          // A failure while reading the account's address is swallowed, and the account is then
          // treated as having no address.
          try { accountSmtp = account.SmtpAddress; } catch { }

          if (string.IsNullOrEmpty(accountSmtp))
          {
            try
            {
              // eigene Exchange-Adresse fuer Exchange-basierte Accounts
              var cu = app.Session.CurrentUser?.AddressEntry != null ? app.Session.CurrentUser.AddressEntry.GetExchangeUser() : null;
              if (cu != null && !string.IsNullOrEmpty(cu.PrimarySmtpAddress))
              {
                accountSmtp = cu.PrimarySmtpAddress;
              }
            }
            catch { }
          }

          if (!string.IsNullOrEmpty(accountSmtp) && string.Equals(accountSmtp, senderSmtp, StringComparison.OrdinalIgnoreCase))
          {
            return true;
          }
        }
      }
      catch { }

      return false;
    }

    /// <summary>
    /// GetSubject.
    /// </summary>
    /// <returns>Subject.</returns>
    public string GetSubject()
    {
      if (this._nativeMailItem.Subject != null)
      {
        var text = this._nativeMailItem.Subject;
        // Normaliseer naar een consistente Unicode-codering
        try
        {
          // Normalize uses form C. Text it rejects with ArgumentException is kept unchanged, and
          // the XML cleanup still runs because Save writes the subject into an XML attribute.
          text = text.Normalize();
        }
        catch (ArgumentException)
        {
          // Als normalisatie faalt, verder gaan
        }

        // Verwijder ongeldige XML-karakters
        text = MailFunctions.CleanInvalidXmlChars(text);

        return text;
      }
      else
      {
        return this._nativeMailItem.Subject;
      }
    }

    /// <summary>
    /// GetBody.
    /// </summary>
    /// <returns>Body.</returns>
    public string GetBody()
    {
      if (this._nativeMailItem.Body != null)
      {
        var text = this._nativeMailItem.Body;

        try
        {
          text = text.Normalize();
        }
        catch (ArgumentException)
        {
          // Als normalisatie faalt, verder gaan
        }

        text = MailFunctions.CleanInvalidXmlChars(text);

        // When the HTML body holds "<o:p>" markers, each pair of newlines becomes one, for example
        // "a\r\n\r\nb" gives "a\r\nb". Replace works on non-overlapping pairs, so three newlines
        // in a row become two.
        if (HasParagraphs(this._nativeMailItem.HTMLBody))
        {
          text = text.Replace(Environment.NewLine + Environment.NewLine, Environment.NewLine);
        }

        return text;
      }
      else
      {
        return this._nativeMailItem.Body;
      }
    }

    /// <summary>
    /// Mark.
    /// </summary>
    public void Mark()
    {
      // The category is put in front of any existing ones, for example "Work" becomes "Vastgelegd
      // in Profit, Work". The substring check stops it being added twice.
      if (this._nativeMailItem.Categories == null)
      {
        this._nativeMailItem.Categories = CustomCategory;
      }
      else if (!this._nativeMailItem.Categories.Contains(CustomCategory))
      {
        this._nativeMailItem.Categories = CustomCategory + ", " + this._nativeMailItem.Categories;
      }

      try
      {
        // A failed Save is ignored, so the new category may stay unsaved in the store.
        this._nativeMailItem.Save();
      }
      catch (Exception)
      {
        // omdat het niet bewezen uit te gaan of dit wenselijk is hier gewoon een exception catchen:
        // nl. als in inbox wordt gesaved krijgen we waarschijnlijk MessageClass = "IPM.Note.Microsoft.Conversation" en dat kan
        // niet meer worden gesaved als IPM.Note. In principe zou get_MessageClass dan "IPM.Note" moeten geven waardoor geen
        // exception optreedt, maar dat blijkt niet waar...
      }
    }

    /// <summary>
    /// Save.
    /// </summary>
    /// <returns>RemoteInfo.</returns>
    public string Save()
    {
      if (this.Settings == null)
      {
        // When Settings is unset, the insite-only environment setting is used if it has an
        // EnvironmentId. Otherwise a message is shown and the method carries on with Settings
        // unchanged.
        if (!string.IsNullOrEmpty(SettingsManager.Instance.PccSettings.GetEnvironmentSettingInsiteOnly().EnvironmentId))
        {
          this.Settings = SettingsManager.Instance.PccSettings.GetEnvironmentSettingInsiteOnly();
        }
        else
        {
          FriendlyMessageBox.ShowFriendlyMessage(Addin.Client.SR.NoEnvironment);
        }
      }

      // A GUID without dashes makes each export file name unique.
      var tempFile = Addin.Client.FileUtil.GetTempFilePath("t" + System.Guid.NewGuid().ToString("N") + ".pccxml");

      var xmlDoc = new XDocument(new XElement("Mail", new XElement("Body", this.GetBody())));

      foreach (var recepient in this.RecipientList)
      {
        var name = recepient.Name;
        var address = recepient.Address;
        var cc = recepient.CC;

        try
        {
          // XAttribute throws on a null value, so a recipient with a null name or address is
          // logged and left out instead of stopping the export.
          xmlDoc.Element("Mail")?.Add(new XElement("Recipient", new XAttribute("Name", name), new XAttribute("Email", address), new XAttribute("CC", cc)));
        }
        catch (Exception ex)
        {
          WriteLog.WriteErrorLog("r.name " + name + " or r.Address " + address + " not valid", ex);
        }
      }

      var foundEmail = false;

      foreach (var subject in this.SubjectList)
      {
        // A part whose Save returns null or empty is left out of the XML.
        var file = subject.Save();

        if (!string.IsNullOrEmpty(file))
        {
          // Attachments use the returned file as their Path, while the mail part uses its Value. A
          // non-attachment part also adds a Msg element that holds the returned file.
          xmlDoc.Element("Mail")?.Add(new XElement("Part", new XAttribute("Path", subject.IsAttachment ? file : subject.Value), new XAttribute("FileName", subject.DisplayName), new XAttribute("Subject", subject.Subject), new XAttribute("IsAttachment", subject.IsAttachment ? "1" : "0")));
          if (subject.Value == "E-mail")
          {
            foundEmail = true;
          }

          if (!subject.IsAttachment)
          {
            xmlDoc.Element("Mail")?.Add(new XElement("Msg", file));
          }
        }
      }

      // When no "E-mail" part produced a file, a placeholder part with the current subject is
      // added so the upload still describes the mail itself.
      if (!foundEmail)
      { // could happen that _nativeMailItem is present in ManagedFile cache on PC
        xmlDoc.Element("Mail")?.Add(new XElement("Part", new XAttribute("Path", "E-mail"), new XAttribute("FileName", "E-mail"), new XAttribute("Subject", this.GetSubject()), new XAttribute("IsAttachment", 0)));
      }

      xmlDoc.Save(tempFile);

      // Returns whatever UploadFile gives back for the XML file.
      return Addin.Client.ProfitFileService.UploadFile(tempFile, this.Settings, null);
    }

    /// <summary>
    /// SaveAttachment.
    /// </summary>
    /// <param name="attachmentFileName">FileName.</param>
    /// <param name="index">Index.</param>
    /// <returns>Local file name.</returns>
    public string SaveAttachment(string attachmentFileName, int index)
    {
      var tempFilePath = Addin.Client.FileUtil.GetTempFilePath(Path.GetFileName(attachmentFileName));

      // A match needs the same file name, the same index and a size above zero. Without a match
      // nothing is saved or uploaded, and an empty string is returned.
      var attachment = MailFunctions.GetAttachments(this._nativeMailItem).Where(a => a.FileName == attachmentFileName && a.Index == index && a.Size > 0).FirstOrDefault();
      if (attachment == null)
      {
        return string.Empty;
      }

      attachment.SaveAsFile(tempFilePath);

      return Addin.Client.ProfitFileService.UploadFile(tempFilePath, this.Settings, null);
    }

    /// <summary>
    /// SaveMail.
    /// </summary>
    /// <returns>Local file name.</returns>
    public string SaveMail()
    {
      var invalidFileChars = Path.GetInvalidFileNameChars();
      var invalidPathChars = Path.GetInvalidPathChars();

      // Onderstaande tenminste probleem oplossen waarbij PC foldernaam op Profit server onderdeel
      // verkeerd gelezen wordt
      var tempFilePath = Addin.Client.FileUtil.GetTempFilePath(new string((this._nativeMailItem.Subject ?? "E-mail").Select(ch => invalidFileChars.Contains(ch) || invalidPathChars.Contains(ch) ? '_' : ch).ToArray()) + MsgExtention);
      if (tempFilePath.Length > 170)
      {
        // For paths longer than 170 characters, the extension is removed, the rest is cut to 165
        // characters and ".msg" is added again, giving 169 characters.
        tempFilePath = tempFilePath.Substring(0, tempFilePath.Length - Path.GetExtension(tempFilePath).Length).Substring(0, 165) + MsgExtention;
      }

      try
      {
        // The mail is saved as Unicode MSG. Any failure is rethrown as an ApplicationException
        // that keeps the cause.
        this._nativeMailItem.SaveAs(tempFilePath, Microsoft.Office.Interop.Outlook.OlSaveAsType.olMSGUnicode);
      }
      catch (Exception ex)
      {
        throw new ApplicationException("Failed saving email", ex);
      }

      return Addin.Client.ProfitFileService.UploadFile(tempFilePath, this.Settings, null);
    }

    /// <summary>
    /// HasParagraphs.
    /// </summary>
    /// <param name="body">Body.</param>
    /// <returns>Whether body contains paragraphs.</returns>
    private static bool HasParagraphs(string body)
    {
      // The search ignores case. A marker found only at position 0 does not count.
      return body.LastIndexOf("<o:p>", StringComparison.InvariantCultureIgnoreCase) > 0;
    }

    /// <summary>
    /// Func.for recipient list
    /// </summary>
    /// <returns>Recipient List.</returns>
    List<MailRecipient> IMailItem.GetPossibleOwnerList()
    {
      // Returns the live list rather than a copy, so changes a caller makes change what Save
      // writes.
      return this.RecipientList;
    }

    /// <summary>
    /// Func.for subject list
    /// </summary>
    /// <returns>Subject List.</returns>
    List<MailDossierPart> IMailItem.GetSubjectList()
    {
      return this.SubjectList;
    }
  }
}
