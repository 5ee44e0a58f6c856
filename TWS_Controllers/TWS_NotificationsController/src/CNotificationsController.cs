using System;
using System.Collections.Generic;
using System.Linq;
using RaldaNo;
using TWS_Context;
using DorsaLix;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_NotificationsController
{
	/// <summary>
	/// Notifications stored in the database. The users a notification is addressed to are in its
	/// Acls; a user acknowledging it leaves its Acls, and the notification goes once nobody is
	/// left in them.
	/// </summary>
	public class CNotificationsController : INotificationsController
	{
		public CNotificationsController()
		{
		}

		public CResult SendNotification(CNotification notification, bool includeOwner)
		{
			if (notification.Acls == null)
			{
				notification.Acls = new List<string>();
			}
			if (!string.IsNullOrEmpty(notification.ToGuid) && !notification.Acls.Contains(notification.ToGuid))
			{
				notification.Acls.Add(notification.ToGuid);
			}
			if (includeOwner && !string.IsNullOrEmpty(notification.OwnerGuid) && !notification.Acls.Contains(notification.OwnerGuid))
			{
				notification.Acls.Add(notification.OwnerGuid);
			}
			if (notification.CreatedAt == DateTime.MinValue)
			{
				notification.CreatedAt = DateTime.Now;
			}
			// Saved under its NotifGuid, so sending it again (a counter notification) replaces it.
			return CContext.Database.Save(notification);
		}

		public CNotification[] GetNotifications(string guidUser)
		{
			return CContext.Database.Queryable<CNotification>().Where(n => n.OwnerGuid == guidUser || n.ToGuid == guidUser || n.Acls.Contains(guidUser)).ToArray()
				.OrderByDescending(n => n.CreatedAt).ToArray();
		}

		public CNotification[] GetNotificationViews(string guidUser)
		{
			// The notifications still waiting for the user's acknowledgement.
			return CContext.Database.Queryable<CNotification>().Where(n => n.Acls.Contains(guidUser)).ToArray()
				.OrderByDescending(n => n.CreatedAt).ToArray();
		}

		public CDocument[] GetNewDocuments(string guidUser)
		{
			// The documents of the notifications the user has not acknowledged yet.
			string[] guidsDocuments = GetNotificationViews(guidUser).Select(n => n.RootDoc).Where(g => !string.IsNullOrEmpty(g)).Distinct().ToArray();
			return CContext.Database.Queryable<CDocument>().Where(d => guidsDocuments.Contains(d.Guid)).ToArray();
		}

		public CNotification CreateNotificationFromDocument(CDocument doc, string rootGuid)
		{
			return new CNotification
			{
				NotifGuid = Guid.NewGuid().ToString(),
				ActionType = doc.ActionType,
				OwnerGuid = doc.OwnerGuid,
				ToGuid = doc.ToGuid,
				RootDoc = rootGuid ?? doc.RootGuid ?? doc.Guid,
				Summary = doc.Subject ?? doc.Text,
				CreatedAt = DateTime.Now,
				Acls = doc.Acls != null ? new List<string>(doc.Acls) : new List<string>()
			};
		}

		public CResult AcknowledgeNotifications(string guidUser, string[] guidsNotifications)
		{
			CResult result = new CResult();
			try
			{
				foreach (CNotification notification in CContext.Database.Queryable<CNotification>().Where(n => guidsNotifications.Contains(n.NotifGuid)).ToArray())
				{
					if (notification.Acls == null || !notification.Acls.Remove(guidUser))
					{
						continue;
					}
					CResult done = notification.Acls.Count == 0
						? CContext.Database.Delete<CNotification>(notification.NotifGuid)
						: CContext.Database.Save(notification);
					done.ThrowIfError();
					result.AffectedDocuments++;
				}
			}
			catch (Exception ex)
			{
				result.ErrorMessage = ex.Message;
				CLogger.Error(ex);
			}
			return result;
		}
	}
}
