/*
 * Declares a WCF service contract for email and SMS operations, each exposed to remote callers
 * through its OperationContract attribute. The interface holds no state and imposes no call order
 * of its own.
 */
using System;
using System.ServiceModel;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    [ServiceContract]
    public interface IActionsController
    {
        /// <summary>
        /// The defaults on fileAttachmentPath and isHTML apply only to callers compiled against
        /// this interface, because operation metadata carries no C# default values.
        /// </summary>
        [OperationContract]
        EError SendEmail(string userGuid, string emailFrom, string contactNameFrom, string emailTo, string contactNameTo, string subject, string text, string fileAttachmentPath = "", bool isHTML = false);

        [OperationContract]
        EError SendEmailAndFileForApplication(string appShortName, string userGuid, EActionEmailType emailType, string remoteNumber, DateTime dateStart, int mediaDuration, string mediaFilePath);

        [OperationContract]
        EError SendEmailForNoAnswerCall(string userGuid, string remotePersonGuid, string remoteInfoDisplay, string remoteNumber, DateTime dateStart);

        [OperationContract]
        CResult<CDocument> SendSms(string tokenGuid, string guidContact, string documentGuid, string phoneNbr, string subject, string message, EActionPublicStatus publicStatus);

        /// <summary>
        /// This operation is void but not marked IsOneWay, so the caller still waits for the reply
        /// and sees any fault.
        /// </summary>
        [OperationContract]
        void ReceiveSms(string apikey, string sender, DateTime receiveTime, string msgid, string text);

        [OperationContract]
        CResult GetUnreadSMS(string domainGuid, bool noAutoAnswer = false);

        [OperationContract]
        int SendSmsTest(string phoneNbr, string subject, string message);
    }
}
