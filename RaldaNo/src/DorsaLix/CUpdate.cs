/*
 * Records one update entry: an identifier, what it concerns, when it happened and a free-text
 * parameter, each held in a private field behind a plain property.
 */
using System;
using RaldaNo;

namespace DorsaLix
{
    public class CUpdate
    {
        private string _guid;
        private string _what;
        private DateTime _when;
        private string _parameter;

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

        public string What
        {
            get
            {
                return _what;
            }

            set
            {
                _what = value;
            }
        }

        /// <summary>
        /// A DateTime value, so it holds default(DateTime) until assigned.
        /// </summary>
        public DateTime When
        {
            get
            {
                return _when;
            }

            set
            {
                _when = value;
            }
        }

        /// <summary>
        /// Free text that is not checked here.
        /// </summary>
        public string Parameter
        {
            get
            {
                return _parameter;
            }

            set
            {
                _parameter = value;
            }
        }
    }
}
