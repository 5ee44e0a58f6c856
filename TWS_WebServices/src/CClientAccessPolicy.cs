/*
 * Answers an HTTP GET for ClientAccessPolicy.xml by streaming that file from the application's
 * base directory back as a raw message with no SOAP envelope.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Xml;
using System.IO;

namespace TWS_WebServices
{
    [ServiceContract]
    public interface IClientAccessPolicy
    {
        [OperationContract]
        [WebGet(UriTemplate = "ClientAccessPolicy.xml")]
        Message ProvidePolicyFile();
    }

    public class CClientAccessPolicy : IClientAccessPolicy
    {
        public Message ProvidePolicyFile()
        {
            // The reader feeds the file into the message body.
            XmlReader reader = XmlReader.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ClientAccessPolicy.xml"));
            return Message.CreateMessage(MessageVersion.None, "", reader);
        }
    }
}
