/*
 * Describes one alert content entry as read from or written to JSON. The content type travels as a
 * string. The enum behind it, the removal flag and the defaulted boolean views are kept out of
 * serialization.
 */
using Newtonsoft.Json;
using System;
using ZenvoTec.Enums;

namespace ZenvoTec
{
    public class CAlerterContent
    {
        public string Title { get; set; }
        public string Display { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Serialized form of InfoType: reading gives the enum name, and writing sets InfoType when
        /// the text parses as an EAlerterContentType, case-sensitively.
        /// </summary>
        public string Type
        {
            get => InfoType.ToString();
            set
            {
                if (Enum.TryParse(value, out EAlerterContentType result))
                    InfoType = result;
                else
                    result = EAlerterContentType.TEXT;
            }
        }
        public string Directory { get; set; }
        public bool? EmptyIsNoMatch { get; set; }
        public bool? AcceptReturn { get; set; } 


        [JsonIgnore]
        public EAlerterContentType InfoType { get; set; }
        [JsonIgnore]
        public bool BeRemoved { get; set; }
        [JsonIgnore]
        public bool IsEmptyIsNoMatch
        {
            get
            {
                return EmptyIsNoMatch??true;
            }
        }

        [JsonIgnore]
        public bool IsAcceptReturn
        {
            get
            {
                return AcceptReturn ?? false;
            }
        }
    }
}
