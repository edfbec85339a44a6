using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Reads the exception a service embeds in its fault: the fault detail's first element is
    /// EmbeddedException, holding the serialized exception as Base64.
    /// </summary>
    public static class SoapExceptionHelper
    {
        public const string EmbeddedExceptionElementName = "EmbeddedException";

        /// <summary>
        /// False when the fault carries no embedded exception or it cannot be read.
        /// </summary>
        public static bool TryGetEmbeddedException(this FaultException fault, out Exception exception)
        {
            exception = null;
            try
            {
                MessageFault messageFault = fault.CreateMessageFault();
                if (!messageFault.HasDetail)
                {
                    return false;
                }

                XmlElement detail = messageFault.GetDetail<XmlElement>();
                if (detail == null || detail.LocalName != EmbeddedExceptionElementName)
                {
                    return false;
                }

                exception = SerializationHelper.DeserializeFromBytes<Exception>(Convert.FromBase64String(detail.InnerText));
                return exception != null;
            }
            catch
            {
                exception = null;
                return false;
            }
        }
    }
}
