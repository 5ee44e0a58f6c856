/*
 * Base control for preference items. It holds a title, one bound parameter or a list of them, and
 * application and softphone filter values as dependency properties. A right mouse click builds a
 * tooltip once, listing the names of the bound parameters, attaches it and opens it. When that
 * tooltip closes it is detached again, so each right-click shows it anew. Errors raised while
 * doing this are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuabeNor.Behavior;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;

namespace TWS_Preferences.Components
{
    public class Pref_WrapPanelItem : UserControl
    {
        /// <summary>
        /// Value type of OnlyApps, which defaults to ALL.
        /// </summary>
        public enum EOnlyApps
        {
            ALL,
            CALLER,
            SMARTATTENDANT
        }

        #region Dependency Properties

        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached(nameof(Title), typeof(string), typeof(Pref_WrapPanelItem));

        /// <summary>
        /// Single parameter whose name appears in the right-click tooltip. Its change callback is
        /// empty.
        /// </summary>
        public static readonly DependencyProperty CheckParameterProperty = DependencyProperty.RegisterAttached(nameof(CheckParameter), typeof(IMiniParameterExt), typeof(Pref_WrapPanelItem), new UIPropertyMetadata(null, onCheckParameterChanged));

        /// <summary>
        /// Further parameters, listed in the tooltip after CheckParameter.
        /// </summary>
        public static readonly DependencyProperty CheckParametersProperty = DependencyProperty.RegisterAttached(nameof(CheckParameters), typeof(IEnumerable<IMiniParameterExt>), typeof(Pref_WrapPanelItem), new UIPropertyMetadata(null, onCheckParametersChanged));

        public static readonly DependencyProperty OnlyAppsProperty = DependencyProperty.RegisterAttached(nameof(OnlyApps), typeof(EOnlyApps), typeof(Pref_WrapPanelItem), new PropertyMetadata(EOnlyApps.ALL));

        /// <summary>
        /// Defaults to PSI.
        /// </summary>
        public static readonly DependencyProperty NeedApplicationProperty = DependencyProperty.RegisterAttached(nameof(NeedApplication), typeof(EApplications), typeof(Pref_WrapPanelItem), new PropertyMetadata(EApplications.PSI));

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty OnlySoftphoneProperty = DependencyProperty.RegisterAttached(nameof(OnlySoftphone), typeof(bool), typeof(Pref_WrapPanelItem), new PropertyMetadata(false));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public IMiniParameterExt CheckParameter
        {
            get { return (IMiniParameterExt)GetValue(CheckParameterProperty); }
            set { SetValue(CheckParameterProperty, value); }
        }

        public IEnumerable<IMiniParameterExt> CheckParameters
        {
            get { return (IEnumerable<IMiniParameterExt>)GetValue(CheckParametersProperty); }
            set { SetValue(CheckParametersProperty, value); }
        }

        private static void onCheckParametersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void onCheckParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public EOnlyApps OnlyApps
        {
            get { return (EOnlyApps)GetValue(OnlyAppsProperty); }
            set { SetValue(OnlyAppsProperty, value); }
        }

        public EApplications NeedApplication
        {
            get { return (EApplications)GetValue(NeedApplicationProperty); }
            set { SetValue(NeedApplicationProperty, value); }
        }

        public bool OnlySoftphone
        {
            get { return (bool)GetValue(OnlySoftphoneProperty); }
            set { SetValue(OnlySoftphoneProperty, value); }
        }


        #endregion Dependency Properties

        public Pref_WrapPanelItem()
        {
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Top;
            // A transparent brush, unlike no brush, makes the whole area hit-testable, so a
            // right-click anywhere on the item reaches OnMouseRightButtonUp.
            Background = Brushes.Transparent;
        }

        /// <summary>
        /// Built on the first right-click and reused afterwards. It stays null when no parameter
        /// names exist, so the build is retried on each click. Its text is fixed when it is built.
        /// </summary>
        private ToolTip _tooltip;
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);

            try
            {
                if(_tooltip==null)
                {
                    initToolTip();
                }

                // Attaches the tooltip only when no ToolTip object is currently set. A non-ToolTip
                // value, such as a plain string, is replaced.
                if(!(ToolTip is ToolTip) && _tooltip!=null)
                {
                    ToolTipService.SetToolTip(this, _tooltip);
                    ((ToolTip)ToolTip).IsOpen = true;
                }
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void initToolTip()
        {
            StringBuilder sb = new StringBuilder();

            if (CheckParameter != null)
            {
                // Names go one per line, with CheckParameter first. For example, "Volume" plus a
                // list of "A" and "B" gives "Volume", "A", "B", and Trim drops the final line
                // break.
                sb.AppendLine(CheckParameter.MiniParameter.Name);
            }
            if (CheckParameters != null)
            {
                foreach (var i in CheckParameters)
                {
                    sb.AppendLine(i.MiniParameter.Name);
                }
            }

            if (sb.Length > 0)
            {
                _tooltip = new ToolTip()
                {
                    Content=sb.ToString().Trim(),
                    StaysOpen=false,
                    HasDropShadow=true,
                };
                // Detaching the tooltip on close stops it from reappearing on hover and lets the
                // check in OnMouseRightButtonUp attach it again on the next right-click.
                _tooltip.Closed += (object s, RoutedEventArgs args) =>
                {
                    ToolTipService.SetToolTip(this, null);
                };
            }
        }
    }
}
