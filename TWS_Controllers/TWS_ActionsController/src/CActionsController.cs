using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;
using BelneVel.SMS;

namespace TWS_ActionsController
{
	/// <summary>
	/// Mails sent for users over SMTP. The SMTP server is the SmtpServer parameter (of the user,
	/// else of the install), written "host" or "host:port" (port 25 by default). SMS go through the
	/// SMS provider of the user's domain (026's ecoSMS or SMSEagle gateway) and are kept as SMS documents.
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

		/// <summary>
		/// The SMS gateway of a provider (026): SMSEagle when its SystemType says so, else ecoSMS.
		/// </summary>
		private static CSMSController gatewayOf(CSmsProvider provider)
		{
			return string.Equals(provider.SystemType, "SMSEagle", StringComparison.OrdinalIgnoreCase) ? new CSMSEagle() : (CSMSController)new CEcoSMS();
		}

		/// <summary>
		/// The gateway's address ("host[:port]"), login and password for an SMS to the numbers.
		/// </summary>
		private static SMSData dataOf(CSmsProvider provider, params string[] numbers)
		{
			return new SMSData { host = provider.Port > 0 ? provider.Host + ":" + provider.Port : provider.Host, username = provider.Username, password = provider.Password, mobileNumbers = numbers };
		}

		/// <summary>
		/// Sends the message through the first SMS provider of the domain (any domain when null).
		/// </summary>
		private static CResult send(string domainGuid, string phoneNbr, string message)
		{
			CSmsProvider provider = CContext.Database.Queryable<CSmsProvider>().FirstOrDefault(p => domainGuid == null || p.DomainGuid == domainGuid);
			if (provider == null)
			{
				return new CResult { ErrorMessage = "No SMS provider" };
			}
			SMSData sms = dataOf(provider, phoneNbr);
			sms.textContent = message;
			return gatewayOf(provider).SendSMS(sms);
		}

		/// <summary>
		/// A received SMS, stored as an incoming SMS document of the provider's domain from the sender's
		/// number (its discussion unknown). Its id comes from the provider and the gateway's SMS id, so an
		/// SMS read twice is stored once.
		/// </summary>
		private static void saveReceived(CSmsProvider provider, string sender, DateTime receiveTime, string msgid, string text)
		{
			CDocument document = new CDocument
			{
				Guid = provider.Guid + "-" + msgid,
				ActionType = EActionType.SMS,
				CreateOn = receiveTime,
				UpdateOn = receiveTime,
				ToGuid = ESMSConstant.UNKNOWN_OWNER_GUID,
				ToPhone = sender,
				Text = text,
				Sms = new CSms { direction = ESMSDirectionType.IN },
				Acls = new List<string> { provider.DomainGuid }
			};
			CContext.Database.Save(document).ThrowIfError();
		}

		/// <summary>
		/// Sends an SMS for the token's user through his domain's provider and stores it as his SMS
		/// document to the contact (a follow-up of documentGuid when given), private to him or shared
		/// with his domain.
		/// </summary>
		public CResult<CDocument> SendSms(string tokenGuid, string guidContact, string documentGuid, string phoneNbr, string subject, string message, EActionPublicStatus publicStatus)
		{
			CResult<CDocument> result = new CResult<CDocument>();
			try
			{
				CContact user = CContext.Controllers.Tokens.GetUserByToken(tokenGuid);
				if (user == null)
				{
					result.ErrorMessage = "Unknown token";
					return result;
				}
				send(user.DomainGuid, phoneNbr, message).ThrowIfError();
				CDocument document = new CDocument
				{
					RootGuid = documentGuid,
					ActionType = EActionType.SMS,
					CreateOn = DateTime.Now,
					UpdateOn = DateTime.Now,
					OwnerGuid = user.Guid,
					OwnerFirstName = user.Firstname,
					OwnerLastName = user.Lastname,
					ToGuid = guidContact,
					ToPhone = phoneNbr,
					Subject = subject,
					Text = message,
					Sms = new CSms { direction = ESMSDirectionType.OUT },
					Acls = new List<string> { publicStatus == EActionPublicStatus.PRIVATE ? user.Guid : user.DomainGuid }
				};
				result = CContext.Database.Save(document);
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// An SMS pushed by the gateway whose provider holds the API key.
		/// </summary>
		public void ReceiveSms(string apikey, string sender, DateTime receiveTime, string msgid, string text)
		{
			CSmsProvider provider = CContext.Database.Queryable<CSmsProvider>().FirstOrDefault(p => p.API == apikey);
			if (provider == null)
			{
				throw new ArgumentException("Unknown API key");
			}
			saveReceived(provider, sender, receiveTime, msgid, text);
		}

		/// <summary>
		/// Reads the SMS waiting on the domain's gateways that keep them (SMSEagle) and stores them as
		/// received SMS documents. No answer is sent back.
		/// </summary>
		public CResult GetUnreadSMS(string domainGuid, bool noAutoAnswer = false)
		{
			CResult result = new CResult();
			try
			{
				foreach (CSmsProvider provider in CContext.Database.Queryable<CSmsProvider>().Where(p => p.DomainGuid == domainGuid).ToArray())
				{
					CSMSController gateway = gatewayOf(provider);
					if (gateway is CSMSEagle)
					{
						CResult<SMSData[]> unread = gateway.GetUnreadSMS(dataOf(provider));
						unread.ThrowIfError();
						foreach (SMSData sms in unread.Result ?? new SMSData[0])
						{
							saveReceived(provider, sms.mobileNumbers[0], sms.sendAt, sms.smsid, sms.textContent);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Sends a test SMS through the first provider stored; EError.ok when the gateway took it.
		/// </summary>
		public int SendSmsTest(string phoneNbr, string subject, string message)
		{
			return (int)(send(null, phoneNbr, message).Ok ? EError.ok : EError.actionFailed);
		}
	}
}
