using System;
using System.Linq;
using System.Net.Mail;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_ActionsController
{
	/// <summary>
	/// Mails sent for users over SMTP. The SMTP server is the SmtpServer parameter (of the user,
	/// else of the install), written "host" or "host:port" (port 25 by default).
	/// </summary>
	public class CActionsController : IActionsController
	{
		private const int DEFAULT_SMTP_PORT = 25;

		public CActionsController()
		{
		}

		public EError SendEmail(string userGuid, string emailFrom, string contactNameFrom, string emailTo, string contactNameTo, string subject, string text, string fileAttachmentPath = "", bool isHTML = false)
		{
			try
			{
				string server = CContext.Controllers.Parameters.GetValue("SmtpServer", "", userGuid, null);
				if (string.IsNullOrWhiteSpace(server))
				{
					CLogger.Warn("SendEmail: no SmtpServer parameter");
					return EError.sendEmailException;
				}
				string[] hostAndPort = server.Trim().Split(':');
				int port = hostAndPort.Length > 1 ? int.Parse(hostAndPort[1]) : DEFAULT_SMTP_PORT;
				using (MailMessage message = new MailMessage(new MailAddress(emailFrom, contactNameFrom), new MailAddress(emailTo, contactNameTo)))
				using (SmtpClient client = new SmtpClient(hostAndPort[0], port))
				{
					message.Subject = subject;
					message.Body = text;
					message.IsBodyHtml = isHTML;
					if (!string.IsNullOrEmpty(fileAttachmentPath))
					{
						message.Attachments.Add(new Attachment(fileAttachmentPath));
					}
					client.Send(message);
				}
				return EError.ok;
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				return EError.sendEmailException;
			}
		}

		public EError SendEmailAndFileForApplication(string appShortName, string userGuid, EActionEmailType emailType, string remoteNumber, DateTime dateStart, int mediaDuration, string mediaFilePath)
		{
			throw new NotImplementedException();
		}

		public EError SendEmailForNoAnswerCall(string userGuid, string remotePersonGuid, string remoteInfoDisplay, string remoteNumber, DateTime dateStart)
		{
			CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
			if (user == null)
			{
				return EError.contactNotFound;
			}
			CContactInfo email = user.Emails != null ? user.Emails.FirstOrDefault(e => !string.IsNullOrEmpty(e.Value)) : null;
			if (email == null)
			{
				return EError.sendEmailException;
			}
			// Sender and subject come from the mail configuration of the user's domain for the
			// rules application; without one the mail goes from the user to himself.
			CEmailConfiguration configuration = CContext.Database.Queryable<CEmailConfiguration>().FirstOrDefault(c => c.DomainGuid == user.DomainGuid && c.ApplicationGuid == CTwsApplicationsGuids.RUL);
			string from = configuration != null && !string.IsNullOrEmpty(configuration.From) ? configuration.From : email.Value;
			string caller = string.IsNullOrWhiteSpace(remoteInfoDisplay) ? remoteNumber : remoteInfoDisplay + " (" + remoteNumber + ")";
			string subject = configuration != null && !string.IsNullOrEmpty(configuration.Subject) ? configuration.Subject : "Missed call";
			string text = "Missed call from " + caller + " on " + dateStart.ToString("g");
			string name = (user.Firstname + " " + user.Lastname).Trim();
			return SendEmail(userGuid, from, null, email.Value, name, subject, text);
		}

		public CResult<CDocument> SendSms(string tokenGuid, string guidContact, string documentGuid, string phoneNbr, string subject, string message, EActionPublicStatus publicStatus)
		{
			throw new NotImplementedException();
		}

		public void ReceiveSms(string apikey, string sender, DateTime receiveTime, string msgid, string text)
		{
			throw new NotImplementedException();
		}

		public CResult GetUnreadSMS(string domainGuid, bool noAutoAnswer = false)
		{
			throw new NotImplementedException();
		}

		public int SendSmsTest(string phoneNbr, string subject, string message)
		{
			throw new NotImplementedException();
		}
	}
}
