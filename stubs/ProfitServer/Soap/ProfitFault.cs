// Stand-in for the Profit server's SOAP error answers: an error becomes a SOAP fault whose detail
// is <ProfitApplicationException><ErrorNumber>n</ErrorNumber><Message>text</Message></...>.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using System.Runtime.Serialization;

namespace Jalrator.ProfitServer
{
    internal class ProfitFault : IServiceBehavior, IErrorHandler
    {
        /// <summary>Unknown user token ("login not found").</summary>
        public const string LoginNotFound = "-2147194600";

        /// <summary>Any other error.</summary>
        public const string GeneralError = "-2147467259";

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher dispatcher in serviceHostBase.ChannelDispatchers)
            {
                dispatcher.ErrorHandlers.Add(this);
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public bool HandleError(Exception error)
        {
            Console.WriteLine("  fault: " + error.Message);
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            var document = new XmlDocument();
            var detail = document.CreateElement("ProfitApplicationException");
            detail.AppendChild(document.CreateElement("ErrorNumber")).InnerText = (error as ProfitException)?.ErrorNumber ?? GeneralError;
            detail.AppendChild(document.CreateElement("Message")).InnerText = error.Message;
            var messageFault = MessageFault.CreateFault(new FaultCode("Server"), new FaultReason(error.Message), detail, new DetailSerializer());
            fault = Message.CreateMessage(version, messageFault, null);
        }

        /// <summary>Writes the detail element as it is, without a data contract wrapper.</summary>
        private class DetailSerializer : XmlObjectSerializer
        {
            public override bool IsStartObject(XmlDictionaryReader reader) => true;

            public override object ReadObject(XmlDictionaryReader reader, bool verifyObjectName) => throw new NotSupportedException();

            public override void WriteStartObject(XmlDictionaryWriter writer, object graph)
            {
            }

            public override void WriteObjectContent(XmlDictionaryWriter writer, object graph) => ((XmlElement)graph).WriteTo(writer);

            public override void WriteEndObject(XmlDictionaryWriter writer)
            {
            }
        }
    }
}
