/*
 * On each template application, if DataContext is a CContactExt, AlerterBuilder builds an
 * Alerter-type panel for that contact, which is added to the AlerterPanelRoot grid. A null panel
 * is skipped. A DataContext set after the template is applied builds no panel.
 */
using System.Windows;
using System.Windows.Controls;
using QuabeNor.Xaml;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Enums;
using DaldaLia;
using DaldaLia.ViewModels.Conversation;

namespace QuabeNor.Contacts
{
    public class MyInfocardVisitCard : ContentControl
    {
        private const string __alerterPanelRootName__ = "AlerterPanelRoot";
        Grid _alerterPanelRoot;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _alerterPanelRoot = GetTemplateChild(__alerterPanelRootName__) as Grid;

            var mainViewModel = DataContext as CContactExt;
            if (mainViewModel != null)
            {
                Grid alerterPanel = AlerterBuilder.BuildAlerterPanel(new CAlerterInformation(EAlerterCallType.Alerter)
                {
                    Contact = mainViewModel
                });
                if (alerterPanel != null)
                {
                    _alerterPanelRoot.Children.Add(alerterPanel);
                }
            }
        }

        public MyInfocardVisitCard()
        {
        }
    }
}
