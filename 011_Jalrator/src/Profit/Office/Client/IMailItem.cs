/*
 * Describes a mail message offering its body, owner and subject lists, marking, and saving of mail
 * or attachments.
 */
using System.Collections.Generic;
namespace Jalrator.Profit.Office.Client
{
    public interface IMailItem
    {
        string GetBody();
        List<MailRecipient> GetPossibleOwnerList();
        List<MailDossierPart> GetSubjectList();
        void Mark();
        string SaveAttachment(string attachmentFileName, int index);
        string SaveMail();
    }
}
