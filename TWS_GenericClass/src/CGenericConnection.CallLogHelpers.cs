using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using RaldaNo;
using DorsaLix;
using TWS_Context;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Members of CGenericConnection that its call-log code calls.
    /// </summary>
    public partial class CGenericConnection : INotifyPropertyChanged
    {
        /// <summary>
        /// Run by save() without waiting: m_UserNotification while the call document is open,
        /// m_UpdateDocument once it is closed. The program that owns the connection sets them; by
        /// default they do nothing.
        /// </summary>
        [XmlIgnore] [NonSerialized] public Action m_UserNotification = () => { };
        [XmlIgnore] [NonSerialized] public Action m_UpdateDocument = () => { };

        /// <summary>
        /// Cuts the time down to a whole multiple of span, e.g. 12:00:05.870 to 12:00:05 for one
        /// second.
        /// </summary>
        public DateTime Truncate(DateTime dateTime, TimeSpan span)
        {
            if (span == TimeSpan.Zero)
                return dateTime;
            return dateTime.AddTicks(-(dateTime.Ticks % span.Ticks));
        }

        /// <summary>
        /// "callerCompany" gives "CallerCompany"; an empty text stays as it is.
        /// </summary>
        private static string ToUpperCaseFirst(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return char.ToUpper(text[0]) + text.Substring(1);
        }

        /// <summary>
        /// True when the number is one of the domain's media channel devices, that is a device of
        /// the domain attached to an application (the media server's channels) rather than to a
        /// user.
        /// </summary>
        private static bool IsDeviceNumberInMediaDevicesList(string domainGuid, string number)
        {
            if (string.IsNullOrEmpty(number))
                return false;
            return CContext.Database.Queryable<CDevice>().Any(d => d.DomainGuid == domainGuid && d.Number == number && d.Parent == EGuidType.APPLICATION);
        }

        /// <summary>
        /// A queue call document that an intercepting user joined is answered now: the queue's own
        /// call-history copy of that call (UserGuid is the queue, the document's owner) takes the
        /// document's Success, so every member reading the queue's history sees it answered.
        /// </summary>
        private static void SaveCallHistoryQueue(CDocument queueDoc)
        {
            if (queueDoc?.Call == null)
                return;
            foreach (var callHistory in CContext.Database.Queryable<CCallHistory>().Where(h => h.CallId == queueDoc.Call.Guid && h.UserGuid == queueDoc.OwnerGuid).ToList())
            {
                callHistory.Success = queueDoc.Call.Success;
                CContext.Database.Save(callHistory);
            }
        }
    }
}
