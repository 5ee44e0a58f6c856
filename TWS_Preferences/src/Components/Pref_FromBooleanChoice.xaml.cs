/*
 * Code-behind for a preference item that offers two boolean checkboxes. Their captions come from
 * TitleCkbx1 and TitleCkbx2, and the tooltip and filter properties are inherited from
 * Pref_WrapPanelItem.
 */
using System.Windows;
using System.Windows.Automation;
using TWS_Logger;

namespace TWS_Preferences.Components
{
    /// <summary>
    /// Logique d'interaction pour Pref_FromBooleanTwoChoices.xaml
    /// </summary>
    public partial class Pref_FromBooleanTwoChoices : Pref_WrapPanelItem
    {
        #region Dependency

        public string TitleCkbx1
        {
            get { return (string)GetValue(TitleCkbx1Property); }
            set { SetValue(TitleCkbx1Property, value); }
        }

        /// <summary>
        /// Caption of the first checkbox.
        /// </summary>
        public static readonly DependencyProperty TitleCkbx1Property = DependencyProperty.RegisterAttached(nameof(TitleCkbx1), typeof(string), typeof(Pref_FromBooleanTwoChoices));

        public string TitleCkbx2
        {
            get { return (string)GetValue(TitleCkbx2Property); }
            set { SetValue(TitleCkbx2Property, value); }
        }

        /// <summary>
        /// Caption of the second checkbox.
        /// </summary>
        public static readonly DependencyProperty TitleCkbx2Property = DependencyProperty.RegisterAttached(nameof(TitleCkbx2), typeof(string), typeof(Pref_FromBooleanTwoChoices));

        #endregion Dependency

        public Pref_FromBooleanTwoChoices()
        {
            InitializeComponent();
        }
    }
}
