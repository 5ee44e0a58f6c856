/*
 * Keeps a per-screen list of monitor entries in step with the connected displays and with a stored
 * screen-border parameter, and exposes an automatic-login setting. The list is built at
 * construction and rebuilt each time a screens-changed message arrives, from the screens returned
 * by the registered dispatcher helper. Each entry owns a left and a right border value. Choosing
 * one through the command marks it on its monitor, resets the others to -1 and stores it as the
 * border parameter. The rebuild and the current-position lookup then read that parameter back.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System.Collections.ObjectModel;
using System.Linq;
using TWS_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Display;
using ZenvoTec.Extensions;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Tools;

namespace DaldaLia.ViewModels.Preferences
{

    public class CGeneralParameter : ViewModelBase
    {
        public CGeneralParameter()
        {
            // Registering here means the monitor list is rebuilt, and the border values
            // renumbered, whenever displays are added or removed.
            CMessengerManager.WINDOWS_SCREENS_CHANGED.Receive(this, onScreensChanged);

            InitScreenPosition();
        }

        private void onScreensChanged(string obj)
        {
            InitScreenPosition();
        }

        #region properties

        public bool IsAutomaticallyLogin
        {
            get
            {
                return CSettings.Instance.IsAutomaticallyLogin;
            }
            set
            {
                CSettings.Instance.IsAutomaticallyLogin = value;
                // The settings are saved on every change, so the value persists without a separate
                // save step.
                CSettings.Instance.Save();
                RaisePropertyChanged("IsAutomaticallyLogin");
            }
        }

        public ObservableCollection<CDisplayMonitor> DisplayMonitors
        {
            get
            {
                if (_displayMonitors == null)
                    _displayMonitors = new ObservableCollection<CDisplayMonitor>();
                return _displayMonitors;
            }
        }

        private ObservableCollection<CDisplayMonitor> _displayMonitors = null;

        #region command

        public RelayCommand<int> Command_ChangeScreenBorder
        {
            get
            {
                if (_command_ChangeScreenBorder == null)
                    _command_ChangeScreenBorder = new RelayCommand<int>(onChangeScreenBorder, false);

                return _command_ChangeScreenBorder;
            }
        }

        private RelayCommand<int> _command_ChangeScreenBorder = null;

        #endregion

        #endregion

        #region methods

        private void onChangeScreenBorder(int screenBorder)
        {
            // A monitor whose left or right value equals the chosen border takes it as Value;
            // every other one is reset to -1, which clears both IsLeft and IsRight on it.
            DisplayMonitors.ForEach(u => 
            {
                if (u.LeftValue == screenBorder || u.RightValue == screenBorder)
                {
                    u.Value = screenBorder;
                }
                else
                {
                    u.Value = -1;
                }
            });

            // The border is stored after the monitors are updated; InitScreenPosition and
            // GetCurrentBorderPosition read it back.
            ViewModelLocator.Parameters.ScreenBorder.TypedValue = screenBorder;
        }

        public void InitScreenPosition()
        {
            // The list is cleared first so that entries for removed screens do not survive a
            // rebuild; new entries start with Value -1.
            DisplayMonitors.Clear();

            CDisplayInfoCollection Screens = SimpleIoc.Default.GetInstance<IDispatcherHelper>().GetScreens();

            int screenBorder = ViewModelLocator.Parameters.ScreenBorder.TypedValue;

            // idx and displayCount hand out numbers to screens whose Availability is not "1". With
            // screens B, A, C where only A is "1", B gets 2 and 3 with count 2, A gets 0 and 1
            // with count 1, and C gets 4 and 5 with count 3.
            int idx = 1;
            int displayCount = 1;

            foreach (var screen in Screens)
            {
                CDisplayMonitor displayMonitor = new CDisplayMonitor(screen);
                if (screen.Availability == "1")
                {
                    displayMonitor.LeftValue = 0;
                    displayMonitor.RightValue = 1;
                    displayMonitor.DisplayCount = 1;
                }
                else
                {
                    displayMonitor.LeftValue = ++idx;
                    displayMonitor.RightValue = ++idx;
                    displayMonitor.DisplayCount = ++displayCount;
                }

                // If the stored border matches no pair, for instance after a screen was removed,
                // every entry keeps -1.
                if (screenBorder == displayMonitor.LeftValue || screenBorder == displayMonitor.RightValue)
                {
                    displayMonitor.Value = screenBorder;
                }

                DisplayMonitors.Add(displayMonitor);
            }
        }

        public CDisplayMonitor GetCurrentBorderPosition()
        {
            int screenBorder = ViewModelLocator.Parameters.ScreenBorder.TypedValue;

            // When the stored border matches no entry, this falls back to the first screen whose
            // Availability is "1"; First throws if the list holds no such screen.
            CDisplayMonitor res = DisplayMonitors.FirstOrDefault(u => (u.LeftValue == screenBorder || u.RightValue == screenBorder));
            if (res == null)
                res = DisplayMonitors.First(u => u.DisplayInfo.Availability == "1");


            return res;
        }

        #endregion

    }

    /// <summary>
    /// LeftValue and RightValue are the two border numbers assigned to one screen, and Value holds
    /// whichever of them is selected, or -1 when neither is.
    /// </summary>
    public class CDisplayMonitor : ViewModelBase
    {
        public int LeftValue
        {
            get 
            { 
                return _leftValue; 
            }
            set 
            { 
                _leftValue = value;
                RaisePropertyChanged("LeftValue");
            }
        }

        public int RightValue
        {
            get 
            { 
                return _rightValue;
            }
            set 
            { 
                _rightValue = value; 
                RaisePropertyChanged("RightValue");
            }
        }

        private int _value = -1;
        public int Value
        {
            get 
            { 
                return _value; 
            }
            set 
            { 
                _value = value; 
                RaisePropertyChanged("Value");
                // IsRight and IsLeft are computed from Value, so their change notifications are
                // raised here as well.
                RaisePropertyChanged("IsRight");
                RaisePropertyChanged("IsLeft");
            }
        }

        public int DisplayCount
        {
            get
            {
                return _displayCount;
            }
            set
            {
                _displayCount = value;
                RaisePropertyChanged("DisplayCount");
            }
        }

        /// <summary>
        /// droite
        /// </summary>
        public bool IsRight
        {
            get { return _rightValue == Value; }
        }

        /// <summary>
        /// gauche
        /// </summary>
        public bool IsLeft
        {
            get { return _leftValue == Value; }
        }

        public CDisplayInfo DisplayInfo
        {
            get;
            private set;
        }

        public CDisplayMonitor(CDisplayInfo displayInfo)
        {
            DisplayInfo = displayInfo;
        }

        #region fields

        private int _displayCount;
        private int _leftValue;
        private int _rightValue;

        #endregion

    }
}
