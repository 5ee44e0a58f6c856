/*
 * Names a user's account on an external directory server as a Type and Username pair, with value
 * equality over that pair. Collection lookups such as Contains use that equality.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class CExternalUserInfos : INotifyPropertyChanged
    {
        private EDirectoryServerType _type;
        private string _username;

        [DataMember(EmitDefaultValue = false)]
        public EDirectoryServerType Type { get { return _type; } set { _type = value; RaisePropertyChanged("Type"); } }
        [DataMember(EmitDefaultValue = false)]
        public string Username { get { return _username; } set { _username = value; RaisePropertyChanged("Username"); } }

        /// <summary>
        /// Two instances are equal when Username and Type match, two null usernames included. Null
        /// or any other type falls back to reference equality and gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var info = obj as CExternalUserInfos;
            if (info != null)
                return this.Username == info.Username && this.Type == info.Type;

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Hashes the Type name joined to Username, which matches Equals. Both parts are
            // settable, so changing them while the instance is in a HashSet leaves it under its
            // old hash.
            if (Username != null)
                return (Type.ToString() + Username.ToString()).GetHashCode();
            else
                return Type.GetHashCode();
        }




        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
