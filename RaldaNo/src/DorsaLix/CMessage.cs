/*
 * Holds one message with its author's guid, names and picture, a timestamp and the text, and
 * derives two display strings from them. Its setters assign fields and raise no PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DorsaLix
{
    public class CMessage : INotifyPropertyChanged
    {
        private string _userGuid;
        private string _lastname;
        private string _firstname;
        private string _picture;
        private DateTime _dateTime;
        private string _message;

        public string Guid { get; set; }
        public string UserGuid
        {
            get
            {
                return _userGuid;
            }

            set
            {
                _userGuid = value;
            }
        }

        public string Lastname
        {
            get
            {
                return _lastname;
            }

            set
            {
                _lastname = value;
            }
        }

        public string Firstname
        {
            get
            {
                return _firstname;
            }

            set
            {
                _firstname = value;
            }
        }

        public string Picture
        {
            get
            {
                return _picture;
            }

            set
            {
                _picture = value;
            }
        }

        public DateTime DateTime
        {
            get
            {
                return _dateTime;
            }

            set
            {
                _dateTime = value;
            }
        }

        public string Message
        {
            get
            {
                return _message;
            }

            set
            {
                _message = value;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) 
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// DateTime.ToString() with no format uses the current culture's short date and long time
        /// pattern. The text therefore changes with the thread culture.
        /// </summary>
        public string DisplayDateTime => DateTime.ToString();

        /// <summary>
        /// Plain concatenation: a null Firstname leaves a leading space, and two nulls give a
        /// single space. CContact.GetFullName differs, because it drops empty parts.
        /// </summary>
        public string DisplayName => Firstname + " " + Lastname;
    }
}
