/*
 * Lists the applications licensed to one user guid, with a HasChanged flag for tracking edits.
 */
using System;
using System.Collections.Generic;

namespace DorsaLix
{
    public class CUserLicence
    {
        private string _guid;
        private List<string> _applications;
        private bool _hasChanged;

        public string Guid
        {
            get
            {
                return _guid;
            }

            set
            {
                _guid = value;
            }
        }

        /// <summary>
        /// Null until assigned; the getter returns the stored list itself, so callers can edit it
        /// in place.
        /// </summary>
        public List<string> Applications
        {
            get
            {
                return _applications;
            }

            set
            {
                _applications = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the flag out of XML output, so after an XML round trip it reads false.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool HasChanged
        {
            get
            {
                return _hasChanged;
            }

            set
            {
                _hasChanged = value;
            }
        }
    }
}
