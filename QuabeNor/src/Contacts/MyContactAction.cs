/*
 * Turns a button press in a contact view into a contact-action message. When loaded, the control
 * finds its contact in one of two ways: the DataContext itself if it is a contact, or else the
 * first property of that exact type on the DataContext, which then becomes the new DataContext;
 * with neither it collapses. Its one command reads the stored contact, builds an action from the
 * command parameter (a keyword string, a menu item or a contact info) and sends it on the
 * CONTACT_ACTION channel. The command relies on Loaded having run first, because it reads the
 * contact's Guid before looking at the parameter.
 */
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using DorsaLix;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Messenger;

namespace QuabeNor.Contacts
{
    public class MyContactAction : Control
    {
        /// <summary>
        /// Registered as attached with a null default; the constructor sets it to this control's
        /// own command, so a template can bind its buttons to CommandAction and reach
        /// onCommandAction.
        /// </summary>
        public static readonly DependencyProperty CommandActionProperty = DependencyProperty.RegisterAttached("CommandAction", typeof(ICommand), typeof(MyContactAction), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Contact resolved in onLoaded; it stays null until then, and also when the matching
        /// DataContext property holds null.
        /// </summary>
        private CContactExt _contact;
        #region Property Command

        public ICommand CommandAction
        {
            get { return (ICommand)GetValue(CommandActionProperty); }
            set { SetValue(CommandActionProperty, value); }
        }

        #endregion

        public MyContactAction()
        {
            Loaded += new RoutedEventHandler(onLoaded);
            CommandAction = new RelayCommand<object>(onCommandAction);

        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is CContactExt)
            {
                _contact = (CContactExt)DataContext;
            }
            else
            {
                if (DataContext is object)
                {
                    // Only a property whose declared type is exactly CContactExt matches, not a
                    // base or derived type; with several, the first one returned by reflection
                    // wins.
                    var propInfo = DataContext.GetType().GetProperties().FirstOrDefault(u => u.PropertyType == typeof(CContactExt));
                    if (propInfo != default(PropertyInfo))
                    {
                        _contact = propInfo.GetValue(DataContext) as CContactExt;
                        // Replacing DataContext makes the template and any children that inherit
                        // it bind straight to the contact.
                        DataContext = _contact;
                    }
                    else
                        Visibility = Visibility.Collapsed;
                }
                else
                    Visibility = Visibility.Collapsed;
            }
        }

        private void onCommandAction(object parameter)
        {
            // Every message carries the contact's Guid; the other fields depend on the parameter.
            var act = new CContactAction
            {
                ContactGuid = _contact.Contact.Guid,
            };
            var stringAction = parameter as string;
            if (stringAction != null)
            {
                switch (stringAction)
                {
                    case "CHAT":
                        act.ContactAction = EContactAction.Chat;
                        act.Data = _contact;
                        break;
                    case "VIDEO":
                        act.ContactAction = EContactAction.Video;
                        act.Data = _contact;
                        break;
                    case "DOCUMENT":
                        act.ContactAction = EContactAction.Document;
                        act.Data = _contact;
                        break;
                    default:
                        // Any other string, an empty one included, means a call to the default
                        // number: Immediat when the supervision state is ONLINE, else Call; Value
                        // is null if there is no default number.
                        if (_contact.CurrentSupervisionState?.State == ESupervisionsStates.ONLINE)
                        {
                            act.ContactAction = EContactAction.Immediat;
                            act.Value = _contact.CurrentDefaultNumber?.Value;
                        }
                        else
                        {
                            act.ContactAction = EContactAction.Call;
                            act.Value = _contact.CurrentDefaultNumber?.Value;
                        }
                        break;
                }
            }
            else
            {
                CMenuItem menuItem = parameter as CMenuItem;
                if (menuItem != null)
                {
                    act.Data = menuItem.UserData;
                    act.Value = menuItem.Text;
                    if(menuItem.Parameter.ToString()== "DIVERT")
                    {
                        act.ContactAction = EContactAction.DivertTo;
                    }
                    else if (menuItem.Parameter.ToString() == "TRANSFER")
                    {
                        act.ContactAction = EContactAction.TransferTo;
                    }
                }
                else
                {
                    CContactInfo contactInfo = parameter as CContactInfo;
                    if (contactInfo != null)
                    {
                        act.ContactAction = EContactAction.Call;
                        act.Value = contactInfo.Value;
                    }
                }
            }
            CMessengerManager.CONTACT_ACTION.Send(act);
        }
    }
}
