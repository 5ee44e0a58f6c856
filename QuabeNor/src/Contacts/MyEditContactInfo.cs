/*
 * Edits one CContactInfo entry. On Loaded the control makes ContactInfo its DataContext, so
 * template bindings read that entry. OnApplyTemplate preselects the template's combo box with the
 * entry's label and writes later selections back to ContactInfo.Label. Every key release inside
 * the control sends the RAISE_CANSAVECONTACT message.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using ZenvoTec.Messenger;
using DaldaLia;
using DorsaLix;

namespace QuabeNor.Contacts
{
    public class MyEditContactInfo : Control
    {
        #region DependencyProperties

        /// <summary>
        /// Registered without metadata, so there is no change callback: Loaded copies ContactInfo
        /// into DataContext once, and later assignments reach neither DataContext nor the combo
        /// box.
        /// </summary>
        public static readonly DependencyProperty ContactInfoProperty = DependencyProperty.RegisterAttached("ContactInfo", typeof(DorsaLix.CContactInfo), typeof(MyEditContactInfo));

        public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.RegisterAttached("AcceptsReturn", typeof(bool), typeof(MyEditContactInfo));

        public static readonly DependencyProperty ItemsSourcesProperty = DependencyProperty.RegisterAttached("ItemsSources", typeof(ObservableCollection<string>), typeof(MyEditContactInfo));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.RegisterAttached("Label", typeof(string), typeof(MyEditContactInfo));

        public static readonly DependencyProperty CommandDeleteProperty = DependencyProperty.RegisterAttached("CommandDelete", typeof(GalaSoft.MvvmLight.Command.RelayCommand<CContactInfo>), typeof(MyEditContactInfo));

        public static readonly DependencyProperty EditCustomProperty = DependencyProperty.RegisterAttached("EditCustom", typeof(string), typeof(MyEditContactInfo));
        public static readonly DependencyProperty LabelPromptProperty = DependencyProperty.RegisterAttached("LabelPrompt", typeof(string), typeof(MyEditContactInfo));

        private static void onUpdateCContactInfo(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                ((MyEditContactInfo)d).refresh((CContactInfo)e.NewValue);
            }
        }

        #endregion

        #region Property

        public CContactInfo ContactInfo
        {
            get
            {
                return (CContactInfo)this.GetValue(ContactInfoProperty);
            }
            set
            {
                this.SetValue(ContactInfoProperty, value);
            }
        }

        public ObservableCollection<string> ItemsSources
        {
            get
            {
                return (ObservableCollection<string>)this.GetValue(ItemsSourcesProperty);
            }
            set
            {
                this.SetValue(ItemsSourcesProperty, value);
            }
        }

        public string Label
        {
            get
            {
                return (string)this.GetValue(LabelProperty);
            }
            set
            {
                this.SetValue(LabelProperty, value);
            }
        }

        public bool AcceptsReturn
        {
            get
            {
                return (bool)this.GetValue(AcceptsReturnProperty);
            }
            set
            {
                this.SetValue(AcceptsReturnProperty, value);
            }
        }

        public RelayCommand<CContactInfo> CommandDelete
        {
            get
            {
                return (RelayCommand<CContactInfo>)this.GetValue(CommandDeleteProperty);
            }
            set
            {
                this.SetValue(CommandDeleteProperty, value);
            }
        }

        public string EditCustom
        {
            get
            {
                return (string)this.GetValue(EditCustomProperty);
            }
            set
            {
                this.SetValue(EditCustomProperty, value);
            }
        }

        public string LabelPrompt
        {
            get
            {
                return (string)this.GetValue(LabelPromptProperty);
            }
            set
            {
                this.SetValue(LabelPromptProperty, value);
            }
        }

        public string Value
        {
            set
            {
            }
        }

        //mandatory for combobox
        private void refresh(CContactInfo contactInfo)
        {
            this.Value = contactInfo.Value;
        }

        #endregion

        #region Constructor
        /// <summary>
        /// KeyUp bubbles up from any element in the template, so typing in one of its text boxes
        /// also raises it here.
        /// </summary>
        public MyEditContactInfo()
        {
            Loaded += new RoutedEventHandler(MyEditContactInfo_Loaded);
            KeyUp += MyEditContactInfo_KeyUp;
        }

        /// <summary>
        /// Every key release, whatever the key, sends RAISE_CANSAVECONTACT with no payload.
        /// </summary>
        private void MyEditContactInfo_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            CMessengerManager.RAISE_CANSAVECONTACT.Send();
        }

        private void MyEditContactInfo_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = ContactInfo;
        }

        /// <summary>
        /// ContactInfo must be set before the template is applied, because its Label is read here
        /// without a null check. A template without a MyComboBox named comboBoxContactInfo skips
        /// both the preselection and the subscription.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            MyComboBox comboBox = GetTemplateChild("comboBoxContactInfo") as MyComboBox;
            if (comboBox != null)
            {
                comboBox.SelectedValue = ContactInfo.Label;
                comboBox.SelectionChanged += MyComboBox_SelectionChanged;
            }
        }

        /// <summary>
        /// A cleared selection, where SelectedValue is null, keeps the stored label; any other
        /// value replaces ContactInfo.Label with its text.
        /// </summary>
        private void MyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender != null)
            {
                MyComboBox comboBox = sender as MyComboBox;
                if (comboBox != null && comboBox.SelectedValue != null)
                {
                    ContactInfo.Label = comboBox.SelectedValue.ToString();
                }
            }
        }
        #endregion
    }
}
