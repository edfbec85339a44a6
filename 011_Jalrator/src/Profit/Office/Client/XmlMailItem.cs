/*
 * Provides IMailItem over an XML file that is loaded once in the constructor, reading the body,
 * recipients, parts and message text from child elements of a root Mail element. Mark and Cleanup
 * do nothing, and SaveAttachment returns the given file name unchanged.
 */
namespace Jalrator.Profit.Office.Client
{
    using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

    public class XmlMailItem : IMailItem
    {
        XDocument _doc;

        public XmlMailItem(string fileName)
        {
            _doc = XDocument.Load(fileName);
        }

        public void Cleanup()
        {
            ;
        }

        public string GetBody()
        {
            return _doc.Element("Mail").Element("Body").Value;
        }

        public List<MailRecipient> GetPossibleOwnerList()
        {
            // Each Recipient element needs both Name and Email attributes; if one is missing, the
            // read of .Value throws a NullReferenceException.
            return _doc.Element("Mail").Elements("Recipient")
                       .Select(e => new MailRecipient(
                           e.Attribute("Name").Value,
                           e.Attribute("Email").Value)).ToList();
        }

        public List<MailDossierPart> GetSubjectList()
        {
            // The index is the part's zero-based position among the Part elements. IsAttachment is
            // true only for the exact text "1", so a value such as "true" is read as false.
            return _doc.Element("Mail").Elements("Part")
                       .Select((e, index) => new MailDossierPart(
                           this,
                           e.Attribute("Path").Value,
                           e.Attribute("FileName").Value,
                           e.Attribute("Subject").Value,
                           e.Attribute("IsAttachment").Value == "1",
                           index))
                       .ToList();
        }

        public void Mark()
        {
            ;
        }

        public string SaveAttachment(string attachmentFileName, int index)
        {
            return attachmentFileName;
        }

        public string SaveMail()
        {
            return _doc.Element("Mail").Element("Msg").Value;
        }
    }
}
