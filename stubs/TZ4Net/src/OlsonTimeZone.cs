// Stand-in for the outside TZ4Net library, written from its caller (030 Zimbra presence reader):
// an Olson (IANA) time zone found in the system's time-zone database, and local time to UTC.
using System;

namespace TZ4Net
{
    public class OlsonTimeZone
    {
        private readonly TimeZoneInfo _zone;

        private OlsonTimeZone(TimeZoneInfo zone)
        {
            _zone = zone;
        }

        public string Name { get { return _zone.Id; } }

        /// <summary>
        /// The zone of an Olson name such as "Europe/Paris"; throws when the system does not know it.
        /// </summary>
        public static OlsonTimeZone GetInstanceFromOlsonName(string name)
        {
            return new OlsonTimeZone(TimeZoneInfo.FindSystemTimeZoneById(name));
        }

        /// <summary>
        /// A wall-clock time of this zone as UTC.
        /// </summary>
        public DateTime ToUniversalTime(DateTime localDateTime)
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(localDateTime, DateTimeKind.Unspecified), _zone);
        }
    }
}
