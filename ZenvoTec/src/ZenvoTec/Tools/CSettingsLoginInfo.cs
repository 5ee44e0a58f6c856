/*
 * Describes one remembered login: server, user, encrypted password, chosen application, user and
 * token guids, update address and last-use time. Every setter goes through the inherited Set.
 * Password and UserData are marked JsonIgnore and DirtyIgnore, so JSON output carries
 * CryptedPassword but not the plain Password.
 */
using Newtonsoft.Json;
using System;
using RaldaNo;
using ZenvoTec.Interfaces;
using TWS_Security;

namespace ZenvoTec.Tools
{
    public class CSettingsLoginInfo : Dirty
    {
		public CSettingsLoginInfo() { }

        string _servername;		
		public string Servername
		{
			get => _servername;
			set
			{
				Set(ref _servername, value, nameof(Servername));
			}
		}

        string _username;
		public string Username
		{
			get => _username;
			set
			{
				Set(ref _username, value, nameof(Username));
			}
		}

        string _password;
		[DirtyIgnore]
		[JsonIgnore]
		public string Password
		{
			get => _password;
			set
			{
				Set(ref _password, value, nameof(Password));
			}
		}

        string _cryptedPassword;

		public string CryptedPassword
		{
			get => _cryptedPassword;
			set
			{
				Set(ref _cryptedPassword, value, nameof(CryptedPassword));
			}
		}

		bool _lastUse;

		/// <summary>
		/// This flag is separate from DateLastUse; CSettings.LastLoginInfo ignores it and orders by
		/// date only.
		/// </summary>
		public bool LastUse
		{
			get => _lastUse;
			set
			{
				Set(ref _lastUse, value, nameof(LastUse));
			}
		}

		EApplication _choosedApplication;

		public EApplication ChoosedApplication
		{
			get => _choosedApplication;
			set
			{
				Set(ref _choosedApplication, value, nameof(ChoosedApplication));
			}
		}

		DateTime _dateLastUse;

		/// <summary>
		/// CSettings.LastLoginInfo chooses the entry with the largest value here, so this field
		/// decides which login counts as the most recent.
		/// </summary>
		public DateTime DateLastUse
		{
			get => _dateLastUse;
			set
			{
				Set(ref _dateLastUse, value, nameof(DateLastUse));
			}
		}

        string _userGuid;

		public string UserGuid
		{
			get => _userGuid;
			set
			{
				Set(ref _userGuid, value, nameof(UserGuid));
			}
		}
        string _tokenGuid;

		public string TokenGuid
		{
			get => _tokenGuid;
			set
			{
				Set(ref _tokenGuid, value, nameof(TokenGuid));
			}
		}

        ICryptage _cryptage;

		string _serverUpdateURL;
		public string ServerUpdateURL { 
			get => _serverUpdateURL; 
			set { 
				Set(ref _serverUpdateURL, value, nameof(ServerUpdateURL)); 
			}
		}

		/// <summary>
		/// Holds any runtime object and is not serialised to JSON.
		/// </summary>
		[DirtyIgnore]
		[JsonIgnore]
		public object UserData { get; set; }
    }
}
