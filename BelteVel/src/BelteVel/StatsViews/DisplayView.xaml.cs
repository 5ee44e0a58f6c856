/*
 * A host view that pages between a dashboard view and a graph view through bookTransition. Back
 * and forward buttons and a tab menu all drive that paging. A preferences panel, gridPref, slides
 * open and shut by animating its width between 0 and 250 over 150 ms.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DaldaLia;

namespace BelteVel.StatsViews
{
    /// <summary>
    /// Logique d'interaction pour DisplayView.xaml
    /// </summary>
    public partial class DisplayView : UserControl
    {
        public DisplayView()
        {
            InitializeComponent();

            // Tab indices go straight to ShowPage, and CurrentPosition is copied back into
            // SelectedIndex. The tab order and the order of this list therefore share one index
            // space: index 0 is the dashboard and index 1 is the graph.
            List<Type> typeList = new List<Type>
            {
                 typeof(DisplayMainDashboard),
                 typeof(DisplayMainGraph)
            };

            bookTransition.ItemsControls = typeList;
            bookTransition.TransitionType = WpfPageTransitions.PageTransitionType.RightReplace;

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            bookTransition.PreviousPage();

        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            bookTransition.NextPage();


        }

        private void systemButtonNoTopMost_Click(object sender, RoutedEventArgs e)
        {
            // While the panel is open or closing, Width is not exactly 0, so clicks are ignored.
            // It can reopen only after closePreferences has brought Width back to 0.
            if (gridPref.Width == 0.0)
            {
                openPreferences();
            }

        }
        private void openPreferences()
        {
            DoubleAnimation Anim = new DoubleAnimation();
            Anim.Duration = new Duration(TimeSpan.FromMilliseconds(150));
            // From is fixed rather than read from the current width, so each open starts from a
            // fully closed panel.
            Anim.From = 0.0;
            Anim.To = 250.0;
            gridPref.BeginAnimation(Grid.WidthProperty, Anim);
        }
        private void closePreferences()
        {
            DoubleAnimation Anim = new DoubleAnimation();
            Anim.Duration = new Duration(TimeSpan.FromMilliseconds(150));
            Anim.From = 250.0;
            Anim.To = 0.0;
            gridPref.BeginAnimation(Grid.WidthProperty, Anim);
        }
        private void myIconButton_Click(object sender, RoutedEventArgs e)
        {
            closePreferences();
        }
        private void MyTwsTabMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The as-cast gives null for any other sender type, and the event is then ignored.
            QuabeNor.MyTwsTabMenu tabmenu = sender as QuabeNor.MyTwsTabMenu;
            if(tabmenu != null)
            {
                // An index of -1 means nothing is selected. Instead of paging, the selection is
                // restored to the page already shown. The null check covers the event firing while
                // InitializeComponent is still building the tree.
                if(tabmenu.SelectedIndex == -1 && bookTransition != null)
                {
                    tabmenu.SelectedIndex = bookTransition.CurrentPosition;
                }
                else
                {
                    bookTransition?.ShowPage(tabmenu.SelectedIndex);
                }
            }
        }
    }
    

    

}
