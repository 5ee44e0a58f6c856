/*
 * Backs the login screen. At construction it fills in server, user and password from the saved
 * settings, and then takes the server name from the server manager when one exists. A login,
 * started by the command or by an automatic-connection message, hides the auth panel and calls
 * Init.Start. Error, progress and auto-connect messages come back through the messenger
 * subscriptions, and an error shows the panel again. ChooseApplication and SetDevicePassword block
 * the calling thread on one shared AutoResetEvent until the view runs the matching command.
 */
using GalaSoft.MvvmLight;
using TWS_Security;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using RaldaNo;
using TWS_Manager;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;
using BrideNor;

namespace DaldaLia.ViewModels
{
	/// <summary>
	///     This class contains properties that a View can data bind to.
	///     <para>
	///         See http://www.galasoft.ch/mvvm
	///     </para>
	/// </summary>
	public class LoginViewModel : ViewModelBase
	{
		string _servername;
		string _username;
		string _password;

		bool _isLastUse;

		bool _displayAuthPanel = true;
		bool _canFillServername = true;
		bool _useWindowsAuth;
		string _devicePassword;

		RelayCommand _commandLogin;
		RelayCommand _commandLoginMobile;
		RelayCommand _command_ChangeAutoConnect;
		RelayCommand _commandClearError;

		CSettingsLoginInfo _selectedLoginInfo;

		bool _choosingApplication;
		bool _settingDevicePassword;
		bool _displayErrorDevicePassword;
		RelayCommand _commandChooseApplication;
		RelayCommand _commandSetDevicePassword;
		EApplication _choosedApplication;    

		/// <summary>
		/// Starts unsignaled. Each Set releases one waiting caller and resets the event, so
		/// ChooseApplication and SetDevicePassword must not wait at the same time.
		/// </summary>
		AutoResetEvent autoResetEvent = new AutoResetEvent(false);

		string _messageConnection;

		public string MessageConnection
		{
			get => _messageConnection;
			set
			{
				_messageConnection = value;
				RaisePropertyChanged();
			}
		}

		#region Public Properties

		public string Servername
		{
			get => _servername;
			set
			{
				// Spaces are removed anywhere in the text, so "my server" is stored as "myserver".
				_servername = value?.Replace(" ", string.Empty);
				// Any edit clears the error. The LoginErrorMessage setter shows the auth panel
				// when the message actually changes, so editing while an error is shown brings the
				// panel back.
				LoginErrorMessage = string.Empty;
				RaisePropertyChanged();

				// canLogin reads this field, so the command's enabled state is re-evaluated here.
				CommandLogin.RaiseCanExecuteChanged();
				RaisePropertyChanged(() => CommandLogin);
			}
		}

		public string Username
		{
			get => _username;
			set
			{
				_username = value;
				LoginErrorMessage = string.Empty;
				RaisePropertyChanged();

				CommandLogin.RaiseCanExecuteChanged();
				RaisePropertyChanged(() => CommandLogin);
			}
		}

		public string Password
		{
			get => _password;
			set
			{
				_password = value;
				LoginErrorMessage = string.Empty;
				RaisePropertyChanged();

				CommandLogin.RaiseCanExecuteChanged();
				RaisePropertyChanged(() => CommandLogin);

				// A cleared password can no longer be the remembered one, so the remembered flag
				// drops.
				if (string.IsNullOrWhiteSpace(_password))
				{
					IsLastUse = false;
				}

				RaisePropertyChanged(() => CanShowPassword);
			}
		}

		public bool IsLastUse
		{
			get => _isLastUse;
			set
			{
				_isLastUse = value;
				RaisePropertyChanged();
				RaisePropertyChanged(() => CanShowPassword);
			}
		}

		/// <summary>
		/// True only for a non-blank password that was not restored from settings, so a saved
		/// password stays masked.
		/// </summary>
		public bool CanShowPassword => !string.IsNullOrWhiteSpace(Password) && !IsLastUse;

		public bool DisplayAuthPanel
		{
			get
			{
				// In the designer the panel is always visible.
				if (IsInDesignMode) return true;
				return _displayAuthPanel;
			}
			set
			{
				_displayAuthPanel = value;
				RaisePropertyChanged();
				RaisePropertyChanged(() => IsLoading);
			}
		}

		/// <summary>
		/// The loading view is the exact inverse of the auth panel.
		/// </summary>
		public bool IsLoading => !DisplayAuthPanel;

		public bool CanFillServername
		{
			get => _canFillServername;
			set
			{
				_canFillServername = value;
				RaisePropertyChanged();
			}
		}

		public RelayCommand CommandLogin
		{
			get
			{
				if (_commandLogin == null)
				{
					_commandLogin = new RelayCommand(onLogin, canLogin);
				}

				return _commandLogin;
			}
		}

		public RelayCommand CommandLoginMobile
		{
			get
			{
				if (_commandLoginMobile == null)
				{
					_commandLoginMobile = new RelayCommand(onLoginMobile, canLogin);
				}

				return _commandLoginMobile;
			}
		}

		public bool IsAutomaticallyLogin
		{
			// Writes go straight to the settings singleton and are not saved here;
			// onChangeAutoConnect saves after toggling.
			get => CSettings.Instance.IsAutomaticallyLogin;
			set
			{
				CSettings.Instance.IsAutomaticallyLogin = value;
				RaisePropertyChanged();
			}
		}

		public bool IsRememberUsername
		{
			get => CSettings.Instance.IsRememberUsername;
			set
			{
				CSettings.Instance.IsRememberUsername = value;
				RaisePropertyChanged();
			}
		}

		public List<CSettingsLoginInfo> LoginInfos => CSettings.Instance.LoginInfos;

		string _fatalErrorMessage;

		public string FatalErrorMessage
		{
			get => _fatalErrorMessage;
			set
			{
				_fatalErrorMessage = value;
				RaisePropertyChanged();
				RaisePropertyChanged(() => DisplayFatalErrorMessage);
				RaisePropertyChanged("DisplayLoginPanel");
			}
		}

		public string LoginErrorMessage
		{
			get => _loginErrorMessage;
			set
			{
				// The body runs only on a real change. Setting the same text twice does not
				// re-show the panel, but clearing a non-empty message does.
				if (_loginErrorMessage != value)
				{
					_loginErrorMessage = value;

					DisplayAuthPanel = true;

					RaisePropertyChanged();
					RaisePropertyChanged(() => DisplayLoginErrorMessage);
				}
			}
		}

		public string LoginErrorDetail
		{
			get => _loginErrorDetail;
			private set
			{
				_loginErrorDetail = value;
				RaisePropertyChanged();
			}
		}

		public bool DisplayFatalErrorMessage => !string.IsNullOrWhiteSpace(FatalErrorMessage);
		public bool DisplayLoginErrorMessage
		{
			get
			{
				if (IsInDesignMode) return true;
				return !string.IsNullOrWhiteSpace(LoginErrorMessage);
			}
		}

		string _loginErrorMessage;
		string _loginErrorDetail;

		public CSettingsLoginInfo SelectedLoginInfo
		{
			get => _selectedLoginInfo;
			set
			{
				_selectedLoginInfo = value;

				if (_selectedLoginInfo != null)
				{
					if (_selectedLoginInfo.UserData != null)
					{
						// UserData records which list the entry was picked from. With "Username",
						// the server is replaced only if no saved entry pairs the current server
						// with the picked username. For example, if server "A" and user "bob" are
						// already saved together, the server stays "A".
						if (_selectedLoginInfo.UserData.ToString() == "Username")
						{
							if (!CSettings.Instance.LoginInfos.Any(u => 
								u.Servername == Servername
								&& u.Username == _selectedLoginInfo.Username))
							{
								Servername = _selectedLoginInfo.Servername;
							}
						}
						else if (_selectedLoginInfo.UserData.ToString() == "Servername")
						{
							// With "Servername", the entry's username is copied.
							Username = _selectedLoginInfo.Username;
						}

						// In both cases the entry's stored password is decrypted and applied.
						var password = new CCryptage().DecrypterChaine(_selectedLoginInfo.Password);

						// If decryption gives null, the password is cleared. A non-blank result is
						// marked as last-used so it stays masked.
						if (password == null)
						{
							Password = string.Empty;
						}
						else
						{
							Password = password;

							if (!string.IsNullOrWhiteSpace(Password))
							{
								IsLastUse = true;
								RaisePropertyChanged(() => CanShowPassword);
							}
						}
					}
					else
					{
						// An entry without a UserData tag only clears the password.
						Password = string.Empty;
					}
				}

				RaisePropertyChanged();
			}
		}

		public bool UseWindowsAuth
		{
			get => _useWindowsAuth;
			set
			{
				_useWindowsAuth = value;
				RaisePropertyChanged();

				CommandLogin.RaiseCanExecuteChanged();
			}
		}

		public RelayCommand Command_ChangeAutoConnect
		{
			get
			{
				if (_command_ChangeAutoConnect == null)
				{
					_command_ChangeAutoConnect = new RelayCommand(onChangeAutoConnect);
				}

				return _command_ChangeAutoConnect;
			}
			set => _command_ChangeAutoConnect = value;
		}

		void onChangeAutoConnect()
		{
			// Flips the flag and saves the settings at once.
			if (IsAutomaticallyLogin)
			{
				IsAutomaticallyLogin = false;
			}
			else
			{
				IsAutomaticallyLogin = true;
			}

			CSettings.Instance.Save();
		}

		public RelayCommand CommandClearError
		{
			get
			{
				if (_commandClearError == null)
				{
					// Going through the setter also re-shows the auth panel when an error was
					// present.
					_commandClearError = new RelayCommand(() => LoginErrorMessage = null);
				}

				return _commandClearError;
			}
		}

		public bool ChoosingApplication
		{
			get => _choosingApplication;
			set
			{
				_choosingApplication = value;
				RaisePropertyChanged();
			}
		}

		public RelayCommand CommandChooseApplication
		{
			get
			{
				if (_commandChooseApplication == null)
				{
					_commandChooseApplication = new RelayCommand(onChooseApplication);
				}

				return _commandChooseApplication;
			}
		}

		public EApplication ChoosedApplication
		{
			get => _choosedApplication;
			set
			{
				_choosedApplication = value;
				// Every assignment saves the settings, including the ones made inside
				// ChooseApplication.
				CSettings.Instance.ChoosedApplication = value;
				CSettings.Instance.Save();
				RaisePropertyChanged();
			}
		}

		public bool RememberChoosedApplication
		{
			// With no current user this reads true.
			get => ViewModelLocator.CurrentUser == null 
				|| ViewModelLocator.CurrentUser.LocalSettings.RememberChoosedApplication;
			set
			{
				ViewModelLocator.CurrentUser.LocalSettings.RememberChoosedApplication = value;
				CSettings.Instance.IsRememberChoosedApplication = value;
				CSettings.Instance.Save();

				RaisePropertyChanged();
			}
		}

		public RelayCommand CommandSetDevicePassword
		{
			get
			{
				if (_commandSetDevicePassword == null)
				{
					_commandSetDevicePassword = new RelayCommand(onSetDevicePassword);
				}

				return _commandSetDevicePassword;
			}
		}

		public bool SettingDevicePassword
		{
			get => _settingDevicePassword;
			set
			{
				_settingDevicePassword = value;
				RaisePropertyChanged();
			}
		}

		public string DevicePassword
		{
			get => _devicePassword;
			set
			{
				_devicePassword = value;
				RaisePropertyChanged();
			}
		}

		public bool DisplayErrorDevicePassword
		{
			get => _displayErrorDevicePassword;
			set
			{
				_displayErrorDevicePassword = value;
				RaisePropertyChanged();
			}
		}
		#endregion Public Properties

		public LoginViewModel()
		{
			setSettingsLogin();

			// Routes messenger traffic to the handlers below. The fatal-error handler does
			// nothing.
			CMessengerManager.LOGIN_ERRORMESSAGE.Receive(this, onReceiveErrorMessage);
			CMessengerManager.LOGIN_FATALERRORMESSAGE.Receive(this, onReceiveFatalErrorMessage);
			CMessengerManager.MESSAGE_LOADING_CONNECTION.Receive(this, onReceivLoadingMessage);
			CMessengerManager.AUTOMATICAL_CONNECTION.Receive(this, onAutomaticalConnect);

			// The server manager's name overrides the one restored by setSettingsLogin. When it
			// fills the name automatically, the field is locked.
			if (CTwsManager.ServerManager != null)
			{
				CanFillServername = !CTwsManager.ServerManager.ServernameFillAuto;
				Servername = CTwsManager.ServerManager.Servername;
			}
		}

		internal EApplication ChooseApplication(CAuthorizations authorizations)
		{
			// Refreshed here because it depends on CurrentUser, which may have changed since
			// construction.
			RaisePropertyChanged(() => RememberChoosedApplication);

			// Without a registered dispatcher helper, the current ChoosedApplication is returned
			// unchanged.
			if (SimpleIoc.Default.IsRegistered<IDispatcherHelper>())
			{
				ChoosedApplication = ViewModelLocator.UserLocalSettings.ChoosedApplication;

				// A stored None or Common counts as undecided. A remembered choice takes the
				// user's current application. If both TWS_CAL and TWS_SMT are authorized, the
				// chooser is shown and this thread blocks until CommandChooseApplication fires.
				// Whatever ChoosedApplication holds at that point is kept.
				if (ChoosedApplication == EApplication.None || ChoosedApplication == EApplication.Common)
				{
					if (RememberChoosedApplication)
					{
						ChoosedApplication = ViewModelLocator.CurrentUser.CurrentApplication;
					}
					else if (authorizations.TWS_CAL && authorizations.TWS_SMT)
					{
						ChoosingApplication = true;
						autoResetEvent.WaitOne();
					}

					// TWS_SMT without TWS_CAL always ends as Common, even over a remembered
					// choice.
					if(!authorizations.TWS_CAL && authorizations.TWS_SMT)
					{
						ChoosedApplication = EApplication.Common;
					}

					ChoosingApplication = false;
				}
			}

			return ChoosedApplication;
		}

		void onChooseApplication()
		{
			autoResetEvent.Set();
		}

		internal string SetDevicePassword(bool isFirst)
		{
			// A first call shows no error. Later calls show one, so a repeat prompt tells the user
			// the earlier password was refused.
			DisplayErrorDevicePassword = isFirst == false;
			SettingDevicePassword = true;
			// Blocks until CommandSetDevicePassword fires, then returns DevicePassword as bound at
			// that moment.
			autoResetEvent.WaitOne();
			SettingDevicePassword = false;
			return DevicePassword;
		}

		void onSetDevicePassword()
		{
			autoResetEvent.Set();
		}

		void onAutomaticalConnect(string obj)
		{
			// Uses the same path as the login button but does not check canLogin first.
			onLogin();
		}

		void onReceiveFatalErrorMessage(NotificationMessage<string> obj)
		{
		}

		void onReceiveErrorMessage(NotificationMessage<string> obj)
		{
			// The content must contain '|'. For example, "Login failed|Bad password" gives the
			// message "Login failed" and the detail "Bad password".
			LoginErrorMessage = obj.Content.Split('|')[0];
			LoginErrorDetail = obj.Content.Split('|')[1];

			// Showing the panel ends the loading state and lets canLogin return true again.
			DisplayAuthPanel = true;
		}

		void onLogin()
		{
			// Hiding the panel switches to the loading view and makes canLogin false, which blocks
			// a second login until an error message shows the panel again.
			DisplayAuthPanel = false;
			Init.Start(Servername, Username, Password, false);
		}

		void onLoginMobile()
		{
			// Only switches to the loading view; no connection is started here.
			DisplayAuthPanel = false;
		}

		void onReceivLoadingMessage(NotificationMessage<string> obj)
		{
			MessageConnection = obj.Content;
		}

		/// <summary>
		/// Checks run in order: a server name is required; Windows auth on the server manager is
		/// enough on its own; otherwise a username is needed unless UseWindowsAuth is set; finally,
		/// login is allowed only while the panel is shown. The password is never checked.
		/// </summary>
		bool canLogin()
		{
			if (string.IsNullOrWhiteSpace(Servername))
			{
				return false;
			}

			if (CTwsManager.ServerManager != null)
			{
				if (CTwsManager.ServerManager.Auth_WINDOWSSECURITY
					|| CTwsManager.ServerManager.Auth_WINDOWS)
				{
					return true;
				}
			}

			if (string.IsNullOrWhiteSpace(Username) && !UseWindowsAuth)
			{
				return false;
			}

			return DisplayAuthPanel;
		}

		void setSettingsLogin()
		{
			// Restores the last login only when remembering the username is enabled.
			if (IsRememberUsername)
			{
				var settingsLoginInfo = CSettings.Instance.LastLoginInfo;
				if (settingsLoginInfo != null)
				{
					Username = settingsLoginInfo.Username;
					Password = new CCryptage().DecrypterChaine(settingsLoginInfo.Password);
					Servername = settingsLoginInfo.Servername;
					// Set last, after the Password setter, so the flag holds even if the restored
					// password is blank.
					IsLastUse = true;
				}
			}
		}
	}
}
