/*
 * Holds a user's account data, as held in CContact.UserInfos: username, passwords, user type,
 * enabled and init flags, active profile, culture, IP, cloud info and a guid on an external PBX.
 * Only Password and VoiceMailPassword raise PropertyChanged. The other setters assign silently, so
 * bindings to those properties do not refresh when they change.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using RaldaNo;

namespace DorsaLix
{
    public class CUserInfos : INotifyPropertyChanged
    {
        private string _username;
        private string _password;
        private EUserType _type;
        private bool _init;
        /// <summary>
        /// A new instance starts enabled. With EmitDefaultValue = false, a serializer that honours
        /// it omits Enabled exactly when it is false, which is the opposite of this in-memory
        /// default.
        /// </summary>
        private bool _enabled = true;
        private string _activeProfileGuid;
        private string _culture;
        private string _ip;
        private string _voiceMailPassword;
        private string _cloudInfo;
        private string _guidOnExternalPbx;

        [DataMember(EmitDefaultValue = false)]
        public string Username { get { return _username; } set { _username = value; } }
        [DataMember(EmitDefaultValue = false)]
        public string Password { get { return _password; } set { _password = value; RaisePropertyChanged("Password"); } }
        [DataMember(EmitDefaultValue = false)]
        public EUserType Type { get { return _type; } set { _type = value; } }
        [DataMember(EmitDefaultValue = false)]
        public bool Init { get { return _init; } set { _init = value; } }
        [DataMember(EmitDefaultValue = false)]
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
        [DataMember(EmitDefaultValue = false)]
        public string ActiveProfileGuid { get { return _activeProfileGuid; } set { _activeProfileGuid = value; } }
        [DataMember(EmitDefaultValue = false)]
        public string Culture { get { return _culture; } set { _culture = value; } }
        [DataMember(EmitDefaultValue = false)]
        public string Ip { get { return _ip; } set { _ip = value; } }
        [DataMember(EmitDefaultValue = false)]
        public string VoiceMailPassword { get { return _voiceMailPassword; } set { _voiceMailPassword = value; RaisePropertyChanged("VoiceMailPassword"); } }
        [DataMember(EmitDefaultValue = false)]
        public string CloudInfo { get { return _cloudInfo; } set { _cloudInfo = value; } }
        [DataMember(EmitDefaultValue = false)]
        public string GuidOnExternalPbx { get { return _guidOnExternalPbx; } set { _guidOnExternalPbx = value; } }


        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
