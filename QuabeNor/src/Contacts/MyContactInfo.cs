/*
 * Shows one contact info entry as a caption, a value and a star that marks it as the default
 * entry. Label, Value and CanAction are recomputed by refresh whenever ContactInfo is set, a
 * command is set or the control loads, and each of them raises PropertyChanged for the template.
 * The star and the two-way DefaultKey work in a loop: checking the star writes this entry's Key
 * into DefaultKey, and its change callback runs updateDefaultKey to set the star from a key
 * comparison. Until OnApplyTemplate has found the star, updateDefaultKey does nothing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RaldaNo;
using DorsaLix;
using TWS_Localizing;
using TWS_Logger;

namespace QuabeNor.Contacts
{
    public class MyContactInfo : Control, INotifyPropertyChanged
    {
        /// <summary>
        /// Setting a non-null contact info refreshes the shown texts at once; setting null is
        /// ignored, so the previous Label and Value stay.
        /// </summary>
        public static readonly DependencyProperty ContactInfoProperty = DependencyProperty.RegisterAttached("ContactInfo", typeof(CContactInfo), typeof(MyContactInfo), new PropertyMetadata(null, new PropertyChangedCallback(onUpdateCContactInfo)));
        public static readonly DependencyProperty CommandActionProperty = DependencyProperty.RegisterAttached("CommandAction", typeof(ICommand), typeof(MyContactInfo), new PropertyMetadata(null, new PropertyChangedCallback(onUpdateCommandAction)));
        /// <summary>
        /// Binds two-way by default, so checking the star writes this entry's Key back to the bound
        /// source; every change re-syncs the star.
        /// </summary>
        public static readonly DependencyProperty DefaultKeyProperty = DependencyProperty.RegisterAttached("DefaultKey", typeof(string), typeof(MyContactInfo), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(onDefaultKeyChanged)));
        public static readonly DependencyProperty CanDefaultKeyProperty = DependencyProperty.RegisterAttached("CanDefaultKey", typeof(bool), typeof(MyContactInfo), new UIPropertyMetadata(false));

        /// <summary>
        /// These back plain properties rather than dependency properties, so their setters raise
        /// PropertyChanged for the template to update.
        /// </summary>
        private bool _canAction;
        private string _label;
        private string _value;
        private SolidColorBrush _myForeground;
        private MyToggleButton _myToggleStarDefaultButton;

        private static void onUpdateCContactInfo(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != default(CContactInfo))
            {
                (d as MyContactInfo).refresh((CContactInfo)e.NewValue);
            }
        }

        private static void onUpdateCommandAction(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != default(ICommand))
            {
                (d as MyContactInfo).CommandAction = (ICommand)e.NewValue;
                // Refreshing recomputes CanAction, which depends on whether a command is set.
                if ((d as MyContactInfo).ContactInfo != null)
                    (d as MyContactInfo).refresh((d as MyContactInfo).ContactInfo);
            }
        }
        #region Properties

        public CContactInfo ContactInfo
        {
            get { return (CContactInfo)GetValue(ContactInfoProperty); }
            set { SetValue(ContactInfoProperty, value); }
        }

        public ICommand CommandAction
        {
            get { return (ICommand)GetValue(CommandActionProperty); }
            set { SetValue(CommandActionProperty, value); }
        }

        public string DefaultKey
        {
            get { return (string)GetValue(DefaultKeyProperty); }
            set { SetValue(DefaultKeyProperty, value); }
        }

        public bool CanDefaultKey
        {
            get { return (bool)GetValue(CanDefaultKeyProperty); }
            set { SetValue(CanDefaultKeyProperty, value); }
        }


        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static void onDefaultKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctlr = d as MyContactInfo;
            if (ctlr is object)
            {
                ctlr.updateDefaultKey();
            }
        }

        public string Label { get => _label; set { _label = value; RaisePropertyChanged(); } }

        public string Value { get => _value; set { _value = value; RaisePropertyChanged(); } }

        public SolidColorBrush MyForeground { get => _myForeground; set { _myForeground = value; RaisePropertyChanged(); } }

        public bool CanAction { get => _canAction; set { _canAction = value; RaisePropertyChanged(); } }

        public MyContactInfo()
        {
            Loaded += new RoutedEventHandler(myCContactInfo_Loaded);
        }

        private void myCContactInfo_Loaded(object sender, RoutedEventArgs e)
        {
            // Without ContactInfo yet nothing is shown; setting it later refreshes the control.
            if (ContactInfo != null)
                refresh(ContactInfo);
        }
        private void refresh(CContactInfo contactInfo)
        {
            Label = getTranslateLabelByType(contactInfo);
            Value = contactInfo.Value;
            // True when a command is set; without one, only Immediat, Video and Document entries
            // count, so for example a Phone entry with no command cannot be acted on.
            CanAction = CommandAction != default || contactInfo.Type == EContactInfoType.Immediat || contactInfo.Type == EContactInfoType.Video || contactInfo.Type == EContactInfoType.Document;
        }
        /// <summary>
        /// Builds the caption from a type prefix plus the translated entry label; for example, a
        /// PhoneOffice entry gives the CallNumber text, a space and the lower-cased label.
        /// </summary>
        private string getTranslateLabelByType(CContactInfo contactInfo)
        {
            string label = string.Empty;
            switch (contactInfo.Type)
            {
                case EContactInfoType.Phone:
                case EContactInfoType.PhoneOffice:
                case EContactInfoType.PhonePerso:
                    label = TWS_Localizing.Languages.Language.CallNumber + " ";
                    break;
                case EContactInfoType.Immediat:
                    label = TWS_Localizing.Languages.Language.Send + " ";
                    break;
            }
            if (!string.IsNullOrEmpty(contactInfo.Label))
            {
                if (!string.IsNullOrEmpty(contactInfo.Label))
                {
                    // A GetString result equal to its input is taken to mean no translation was
                    // found, and the lookup is retried with square brackets removed, so "[Home]"
                    // is looked up as "Home".
                    var _label = LangHelper.GetString(contactInfo.Label);
                    if (_label == contactInfo.Label)
                    {
                        _label = LangHelper.GetString(contactInfo.Label.Replace("]", String.Empty).Replace("[", String.Empty));
                    }

                    if (contactInfo.Type == EContactInfoType.PhonePerso || contactInfo.Type == EContactInfoType.PhoneOffice || contactInfo.Type == EContactInfoType.Phone)
                    {
                        // For French cultures (a culture name containing "fr") and a label
                        // starting with a vowel or y, the prefix loses its last two characters,
                        // the trailing space and the letter before it, and joins the label with an
                        // apostrophe: prefix "Pre " and "Office" give "Pr'office".
                        if ((LangHelper.CurrentCulture.Name.ToLower().Contains("fr")) && (_label.ToLower().ToCharArray().First() == 'a' || _label.ToLower().ToCharArray().First() == 'e' || _label.ToLower().ToCharArray().First() == 'i' || _label.ToLower().ToCharArray().First() == 'o' || _label.ToLower().ToCharArray().First() == 'u' || _label.ToLower().ToCharArray().First() == 'y'))
                        {
                            label = label.Substring(0, label.Length - 2);
                            label = label + "'" + _label.ToLower();
                        }
                        else
                        {
                            label = label + _label.ToLower();
                        }
                    }
                    else
                    {
                        // Non-phone types keep the translation's case and get no prefix, except
                        // Immediat, which gets the Send text.
                        label = label + _label;
                    }

                }
                else if (label == TWS_Localizing.Languages.Language.CallNumber + " ")
                {
                    label = label + TWS_Localizing.Languages.Language.Phone.ToLower();
                }

            }
            return label;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must provide a MyToggleButton named starDefault. The star is synced
            // right away because DefaultKey may already be set before the template exists.
            _myToggleStarDefaultButton = (MyToggleButton)GetTemplateChild("starDefault");
            _myToggleStarDefaultButton.Checked += _myToggleStarDefaultButton_Checked;

            updateDefaultKey();
        }

        private void _myToggleStarDefaultButton_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the star on a non-default entry makes its key the default, and the change
            // callback then re-syncs the star; if the entry already is the default, the star is
            // synced directly.
            if (DefaultKey != ContactInfo.Key)
            {
                DefaultKey = ContactInfo.Key;
            }
            else
            {
                updateDefaultKey();
            }

        }

        /// <summary>
        /// Checks the star only when this entry's Key equals a non-null DefaultKey, so with no
        /// default nothing is starred; any exception, such as one from a missing ContactInfo, is
        /// logged instead of thrown.
        /// </summary>
        private void updateDefaultKey()
        {
            try
            {
                if (_myToggleStarDefaultButton != null)
                    if (ContactInfo.Key == DefaultKey && DefaultKey != null)
                    {
                        _myToggleStarDefaultButton.IsChecked = true;
                    }
                    else
                    {
                        _myToggleStarDefaultButton.IsChecked = false;
                    }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }
    }
}
