/*
 * Reads the detail element of a WCF fault and turns two specific error numbers into
 * UnrecoverableConnectionException. Any other fault makes the method return without throwing,
 * which leaves the caller to handle the original exception.
 */
using System;
using System.ServiceModel;
using System.Xml;

namespace Jalrator.Profit.Office.Client
{
    internal static class PccExceptionHelper
    {
        private const string AppConnectorBlockedErrorNumber = "-2147194603";
        private const string AppConnectorLoginNotFound = "-2147194600";

        public static void HandleEmbeddedPccException(FaultException ex)
        {
            var messageFault = ex.CreateMessageFault();

            //Only get messages that are sent by the PCC
            if (messageFault.HasDetail)
            {

                XmlElement detail = null;

                try
                {
                    // GetDetail throws when the detail can't be read as an XmlElement. The empty
                    // catch leaves detail null, so the method just returns.
                    detail = messageFault.GetDetail<XmlElement>();

                }
                catch { }

                if (detail != null && detail.Name == "ProfitApplicationException")
                {
                    // The number is compared as text against both constants. Either match throws
                    // the same exception type, with the fault as the inner exception.
                    if (TryGetFaultErrorNumber(detail, out var errorNumber))
                    {
                        // Handle specific exceptions so that they can be separately recognised.
                        if (errorNumber.Equals(AppConnectorBlockedErrorNumber))
                        {
                            throw new UnrecoverableConnectionException(SR.CommunicationError, ex);
                        }
                        else if (errorNumber.Equals(AppConnectorLoginNotFound))
                        {
                            throw new UnrecoverableConnectionException(SR.CommunicationError, ex);
                        }
                    }
                }
            }
        }

        private static bool TryGetFaultErrorNumber(XmlElement detail, out string errorNumber)
        {
            // Only the first child is examined, and its InnerXml is returned as the number text:
            // <ErrorNumber>42</ErrorNumber> yields "42".
            if (detail.FirstChild.Name == "ErrorNumber")
            {
                errorNumber = detail.FirstChild.InnerXml;
                return true;
            }

            errorNumber = "";
            return false;
        }
    }
}
