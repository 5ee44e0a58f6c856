/*
 * Code-behind for the caller header control. It keeps the presence text box in step with the
 * interface language and builds tooltip text when a tooltip opens. The constructor subscribes to
 * LANGUAGECHANGED, and the Unloaded handler removes that subscription so the messenger stops
 * calling this control. The two tooltip handlers read the sender's DataContext and format
 * localized "label : value" lines. They then install the text as the element's tooltip.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using static QuabeNor.WindowsHook.HookTools;
using TWS_Localizing;
using TWS_Localizing.Languages;
using ZenvoTec.Messenger;
using ZenvoTec;
using DaldaLia;
using DaldaLia.ViewModels;
using DaldaLia.ViewModels.Main;
using QuabeNor;
using System.Text;
using ZenvoTec.Enums;
using QuabeNor.Xaml;
using System.Windows.Interop;
using TWS_Logger;

namespace TWS_Caller
{
    /// <summary>
    /// Logique d'interaction pour CallerHeader.xaml
    /// </summary>
    public partial class CallerHeader : UserControl
    {
        public CallerHeader()
        {
            InitializeComponent();
            Unloaded += CallerHeader_Unloaded;
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);
        }

        private void CallerHeader_Unloaded(Object sender, RoutedEventArgs e)
        {
            CMessengerManager.LANGUAGECHANGED.Unreceive(this, onLanguageChanged);
        }

        private void onLanguageChanged(string obj)
        {
            // UpdateTarget makes the binding read its source again, so any localized text it
            // produces is rebuilt in the new language. The null-conditional turns this into a
            // no-op when Text has no binding.
            displayCurrentPresence.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
        }

        private void device_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            FrameworkElement frmkElt;
            if ((frmkElt = sender as FrameworkElement) is not null)
            {
                // The device indicator's DataContext must be a MainViewModel. Any other type makes
                // this cast throw, and this handler does not catch the exception.
                var viewmodel = (MainViewModel)frmkElt.DataContext;

                StringBuilder sb = new StringBuilder();
                sb.Append(TWS_Localizing.Languages.Language.Username + " : " + viewmodel.MyUser.User.UserInfos.Username);
                sb.AppendLine();
                sb.Append(TWS_Localizing.Languages.Language.ServerName + " : " + viewmodel.MyUser.ServerInfos.Servername);
                sb.AppendLine();
                sb.Append(TWS_Localizing.Languages.Language.MyIp + " : " + viewmodel.MyUser.ServerInfos.Ip);
                sb.AppendLine();
                // If MonitoredDevice is null, the concatenation yields the label followed by
                // nothing.
                sb.Append(TWS_Localizing.Languages.Language.SupervisedNumber + " : " + viewmodel.MyUser.MonitoredDevice?.Number);
                // The extra line appears only when the monitored number differs from the server's
                // supervised number. For example, monitored 1001 and supervised 1002 add a line
                // showing 1002. A null MonitoredDevice compares as null, so the line is added
                // unless SupervisedNumber is also null.
                if (viewmodel.MyUser.MonitoredDevice?.Number != viewmodel.MyUser.ServerInfos.SupervisedNumber)
                {
                    sb.AppendLine();
                    sb.Append(TWS_Localizing.Languages.Language.MyCurrentDevice + " : " + viewmodel.MyUser.ServerInfos.SupervisedNumber);
                }
                sb.AppendLine();
                sb.Append(TWS_Localizing.Languages.Language.EventService + " : " + LangHelper.GetString(viewmodel.MyUser.ServerInfos.EventServerInfos));
                sb.AppendLine();
                sb.Append(TWS_Localizing.Languages.Language.CTIService + " : " + LangHelper.GetString(viewmodel.MyUser.ServerInfos.SupervisionServerInfos));
                // The text is rebuilt every time the tooltip opens, so it always shows the current
                // user, server and service values.
                ToolTipService.SetToolTip(frmkElt, sb.ToString());
            }
        }

        private void profilesChoosend_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            try
            {
                FrameworkElement frmkElt;
                if ((frmkElt = sender as FrameworkElement) is not null)
                {
                    // The profile selector's DataContext is the ViewModelLocator, not
                    // MainViewModel.
                    var viewmodel = (ViewModelLocator)frmkElt.DataContext;

                    StringBuilder sb = new StringBuilder();
                    // First throws when no profile is marked active. The catch below logs the
                    // exception and leaves the previous tooltip unchanged.
                    sb.AppendLine(TWS_Localizing.Languages.Language.ActiveProfile + " : " + viewmodel.Preferences.Profiles.MyProfilesLight.First(p => p.IsActive).Name);
                    // The second line depends on whether the selector is enabled. A disabled
                    // selector shows the message that profiles cannot be changed during a
                    // communication.
                    if (frmkElt.IsEnabled)
                    {
                        sb.Append(TWS_Localizing.Languages.Language.ChooseProfile);
                    }
                    else
                    {
                        sb.Append(TWS_Localizing.Languages.Language.CannotChangeProfileDuringCommunication);
                    }
                    ToolTipService.SetToolTip(frmkElt, sb.ToString());
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

    }
}
