/*
 * Pairs an offer's guid and EOffer type with the maximum number of users it allows.
 */
using System;
using System.Xml.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class COffer
    {
        public string Guid { get; set; }
        public EOffer OfferType { get; set; }
        public int MaxUserCount { get; set; }
    }
}
