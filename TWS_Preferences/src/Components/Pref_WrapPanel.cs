/*
 * A Grid that, on its first load, takes its XAML children out and rebuilds itself. It places a
 * header row titled from Title, then either one WrapPanel of per-item wrapper grids or one Auto
 * row per visible child. checkElementParameter decides whether each Pref_WrapPanelItem is hidden
 * or disabled, based on the app mode, the user's authorizations, softphone use and parameter
 * flags. In wrapping mode that check runs as each wrapper grid loads, and hidden items' grids are
 * removed. disableIfEmpty collapses the whole panel once only the header remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using QuabeNor;
using QuabeNor.Behavior;
using QuabeNor.Extensions;
using TWS_Logger;
using ZenvoTec.Interfaces;
using DaldaLia;

namespace TWS_Preferences.Components
{
    public class Pref_WrapPanel : Grid
    {
        /// <summary>
        /// Later changes reach the header through onTitleUpdate; the initial value is copied when
        /// buildDisplay creates the header.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached(nameof(Title), typeof(string), typeof(Pref_WrapPanel), new PropertyMetadata(null, onTitleUpdate));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }


        /// <summary>
        /// Defaults to true and is read once in buildDisplay, so changing it after the first load
        /// does not change the layout.
        /// </summary>
        public static readonly DependencyProperty IsWrappingProperty = DependencyProperty.RegisterAttached(nameof(IsWrapping), typeof(bool), typeof(Pref_WrapPanel), new PropertyMetadata(true));

        public bool IsWrapping
        {
            get { return (bool)GetValue(IsWrappingProperty); }
            set { SetValue(IsWrappingProperty, value); }
        }


        /// <summary>
        /// The children declared in XAML, in their original order, after onLoaded removes them from
        /// Children.
        /// </summary>
        private readonly List<UIElement> uIElements = new List<UIElement>();

        public Pref_WrapPanel()
        {
            Margin = new Thickness(0.0, 0.0, 0.0, 12.0);
            this.Loaded += onLoaded;
        }


        /// <summary>
        /// Before the header exists, the new value is only stored on the property, and buildDisplay
        /// picks it up later.
        /// </summary>
        private static void onTitleUpdate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Pref_WrapPanel _this = d as Pref_WrapPanel;
            if (_this != null)
            {
                if (_this._myListHeader != null)
                {
                    _this._myListHeader.Title = (string)e.NewValue;
                }
            }
        }

        private QuabeNor.MyListHeader _myListHeader;
        /// <summary>
        /// Loaded fires again each time the panel re-enters the tree; the existing header marks
        /// that the rebuild already ran, so children are not collected twice and rows are not added
        /// twice.
        /// </summary>
        private void onLoaded(object sender, RoutedEventArgs e)
        {
            if (_myListHeader != null) return;
            foreach (UIElement element in Children)
            {
                this.uIElements.Add(element);
            }
            Children.Clear();
            buildDisplay();
        }

        private void buildDisplay()
        {
            try
            {
                PreferenceDisplayBehavior.SetCanDisplay(this, true);
                RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Auto
                });

                _myListHeader = new MyListHeader() { Title = this.Title };
                Children.Add(_myListHeader);

                // In wrapping mode every item sits in row 1 inside one WrapPanel; elements that
                // are not Pref_WrapPanelItem are not put back at all.
                if (IsWrapping)
                {
                    RowDefinitions.Add(new RowDefinition()
                    {
                        Height = GridLength.Auto
                    });
                    WrapPanel wrapPanel = new WrapPanel()
                    {
                        HorizontalAlignment = HorizontalAlignment.Left
                    };
                    Grid.SetRow(wrapPanel, 1);

                    foreach (UIElement element in this.uIElements)
                    {
                        // Items are not checked here; grid_Loaded checks each one after its
                        // wrapper enters the tree.
                        if (element is Pref_WrapPanelItem)
                        {
                            Grid grid = buildGridElement(element);
                            grid.Loaded += grid_Loaded;
                            wrapPanel.Children.Add(grid);
                        }
                    }

                    Children.Add(wrapPanel);
                }
                else
                {
                    // Each child is checked now, and only visible ones get a row. For example, a
                    // header plus three children with the second hidden gives rows 0 to 2: the
                    // first child in row 1 and the third in row 2. Hidden children are not added
                    // back.
                    for (int i = 0; i < uIElements.Count; i++)
                    {
                        // Each element has its own try block, so one failing check is logged and
                        // the remaining elements are still placed.
                        try
                        {
                            if (uIElements[i] is Pref_WrapPanelItem item)
                            {
                                checkElementParameter(item);
                            }

                            if (uIElements[i].Visibility == Visibility.Visible)
                            {
                                RowDefinitions.Add(new RowDefinition()
                                {
                                    Height = GridLength.Auto
                                });
                                // Row 0 holds the header, so each visible element goes to the row
                                // just defined for it.
                                SetRow(uIElements[i], RowDefinitions.Count - 1);

                                if (uIElements[i] is FrameworkElement element)
                                {
                                    // An element can belong to only one parent panel, so it is
                                    // detached from any current parent before it is added here.
                                    if (element.Parent is FrameworkElement parent)
                                    {
                                        parent.RemoveChild(element);
                                    }

                                    if (!Children.Contains(element))
                                    {
                                        this.Children.Add(element);
                                    }
                                }
                            }
                        }
                        catch (Exception  ex)
                        {
                            CLogger.Error(ex);
                        }
                    }
                }

                // Collapses the panel when no visible child or item was added, leaving only the
                // header.
                disableIfEmpty();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Runs once per wrapper grid after it loads. If its item ends up hidden, the grid is
        /// emptied and removed from the WrapPanel at Children[1], which relies on the wrapping
        /// layout of header first and WrapPanel second.
        /// </summary>
        private void grid_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Grid grid && grid.Children.Count > 0 && grid.Children[0] is Pref_WrapPanelItem item)
            {
                checkElementParameter(item);

                if (item.Visibility != Visibility.Visible)
                {
                    grid.ColumnDefinitions.Clear();
                    grid.Margin = new Thickness();
                    grid.Children.Clear();
                    var wrap = Children[1] as WrapPanel;
                    if (wrap != null)
                    {
                        wrap.Children.Remove(grid);
                    }
                }
            }
            disableIfEmpty();
        }

        /// <summary>
        /// Collapses the panel when only the header is left, or when the second child is a
        /// WrapPanel with no items. Nothing here makes the panel visible again.
        /// </summary>
        private void disableIfEmpty()
        {
            if(Children.Count <= 1 ) this.Visibility = Visibility.Collapsed;
            else if (Children[1] is WrapPanel wrapPanel)
            {
                if (wrapPanel == null)
                {
                    this.Visibility = Visibility.Collapsed;
                }
                else if (wrapPanel.Children.Count == 0)
                {
                    this.Visibility = Visibility.Collapsed;
                }
            }
            
        }


        /// <summary>
        /// The checks run in order and stop at the first one that hides the element: app mode,
        /// authorization, softphone, then parameters. The parameter step can also set Visibility to
        /// Visible, even on an element collapsed in XAML.
        /// </summary>
        private static void checkElementParameter(Pref_WrapPanelItem element)
        {
            // ALL shows the item in every mode. Any other value must match the current mode, so a
            // CALLER item is collapsed when IsSmartAttendant is true; if neither mode flag is set,
            // no restriction applies.
            if (element.OnlyApps != Pref_WrapPanelItem.EOnlyApps.ALL)
            {
                if (ViewModelLocator.IsSmartAttendant && element.OnlyApps != Pref_WrapPanelItem.EOnlyApps.SMARTATTENDANT)
                {
                    element.Visibility = Visibility.Collapsed;
                    return;
                }
                else if (ViewModelLocator.IsCaller && element.OnlyApps != Pref_WrapPanelItem.EOnlyApps.CALLER)
                {
                    element.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            


            if (element.NeedApplication != EApplications.None)
            {
                // Finds the Authorizations property named like the enum member. A missing property
                // or a value that is not a bool leaves the element unchanged; only a false bool
                // hides it.
                PropertyInfo pInfo = ViewModelLocator.CurrentUser.Authorizations.GetType().GetProperty(element.NeedApplication.ToString());
                if (pInfo != null)
                {
                    object obj = pInfo.GetValue(ViewModelLocator.CurrentUser.Authorizations);

                    if (obj is bool b)
                    {
                        if (!b)
                        {
                            element.Visibility = Visibility.Collapsed;
                            return;
                        }
                    }
                }
            }

            if (element.OnlySoftphone)
            {
                if(!ViewModelLocator.CurrentUser.IsUsingSoftphone)
                {
                    element.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            if (element.CheckParameter != null)
            {
                // A single CheckParameter takes precedence over CheckParameters. Its editable and
                // display flags are copied straight to IsEnabled and Visibility.
                element.IsEnabled = element.CheckParameter.MiniParameter.IsEditable;
                element.Visibility = element.CheckParameter.MiniParameter.IsDisplay ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (element.CheckParameters != null)
            {
                // With several parameters, the element is enabled only if all are editable and
                // shown only if all are displayable. An empty collection makes it enabled and
                // visible, because Any on an empty sequence is false.
                element.IsEnabled = !element.CheckParameters.Any(u => !u.MiniParameter.IsEditable);
                bool visible = !element.CheckParameters.Any(u => !u.MiniParameter.IsDisplay);
                element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed; 
            }
        }

        /// <summary>
        /// Wraps one item in a transparent, left-aligned grid with a 1-pixel margin that highlights
        /// on hover. Naming the column's SharedSizeGroup after the panel lets wrappers line up
        /// their widths when an ancestor sets Grid.IsSharedSizeScope.
        /// </summary>
        private Grid buildGridElement(UIElement element)
        {
            Grid grid = new Grid() { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Background = Brushes.Transparent };
            grid.Margin = new Thickness(1);

            BrushConverter converter = new BrushConverter();
            // Each wrapper parses its own translucent hover brush, and the MouseEnter and
            // MouseLeave handlers capture it.
            Brush brush = (Brush)converter.ConvertFromString("#40C0C0C0");
            grid.MouseEnter += (s, e) => {
                grid.Background = brush;
            };
            grid.MouseLeave += (s, e) => {
                grid.Background = Brushes.Transparent;
            };
            FrameworkElement elementFrame = element as FrameworkElement;
            if (elementFrame != null)
            {
                elementFrame.HorizontalAlignment = HorizontalAlignment.Left;
                // Remove Parent on element:
                // original Parent is wrappanel of othe grid
                if (elementFrame.Parent is FrameworkElement parent)
                {
                    parent.RemoveChild(elementFrame);
                }
            }

            if (!grid.Children.Contains(element))
            {
                grid.Children.Add(element);
            }

            ColumnDefinition colDef = new ColumnDefinition() { Width = GridLength.Auto };
            if (!string.IsNullOrWhiteSpace(this.Name))
            {
                colDef.SharedSizeGroup = this.Name;
            }
            grid.ColumnDefinitions.Add(colDef);
            SetColumn(element, 0);

            grid.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            double lblWidth = grid.DesiredSize.Width;

            return grid;
        }
    }
}
