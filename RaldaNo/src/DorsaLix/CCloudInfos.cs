/*
 * Carries a cloud subscription's offer type, container, server names, billing code and option
 * settings as a plain property bag; each property only reads and writes its own private field,
 * with no validation.
 */
using MongoDB.Bson.Serialization.Attributes;
using RaldaNo;

namespace DorsaLix
{
    public class CCloudInfos
    {
        private string _offerType;
        private string _containerGuid;
        private string _serverCloud;
        private string _serverTWS;
        private string _billingCode;
        /// <summary>
        /// The option fields are nullable so that an option left unset stays null and can be told
        /// apart from an explicit false or 0.
        /// </summary>
        private int? _optionND;
        private bool? _optionMevo;
        private bool? _optionMob;
        private bool? _optionWebRTC;

        /// <summary>
        /// OfferType is free text here rather than an EOffer value, so any string is accepted.
        /// </summary>
        public string OfferType
        {
            get
            {
                return _offerType;
            }

            set
            {
                _offerType = value;
            }
        }

        /// <summary>
        /// Holds the container guid as text; nothing here checks that it names an existing
        /// container.
        /// </summary>
        public string ContainerGuid
        {
            get
            {
                return _containerGuid;
            }

            set
            {
                _containerGuid = value;
            }
        }

        public string ServerCloud
        {
            get
            {
                return _serverCloud;
            }

            set
            {
                _serverCloud = value;
            }
        }

        public string ServerTWS
        {
            get
            {
                return _serverTWS;
            }

            set
            {
                _serverTWS = value;
            }
        }

        public string BillingCode
        {
            get
            {
                return _billingCode;
            }

            set
            {
                _billingCode = value;
            }
        }

        /// <summary>
        /// Null means not specified; callers have to handle null before using the number.
        /// </summary>
        public int? OptionND
        {
            get
            {
                return _optionND;
            }

            set
            {
                _optionND = value;
            }
        }
        /// <summary>
        /// Tri-state: true, false, or null when not specified, as with the two flags below.
        /// </summary>
        public bool? OptionMevo
        {
            get
            {
                return _optionMevo;
            }

            set
            {
                _optionMevo = value;
            }
        }
        public bool? OptionMob
        {
            get
            {
                return _optionMob;
            }

            set
            {
                _optionMob = value;
            }
        }

        public bool? OptionWebRTC
        {
            get
            {
                return _optionWebRTC;
            }

            set
            {
                _optionWebRTC = value;
            }
        }
    }
}
