/*
 * Shows one statistic as a large value above a localized caption, inside a fixed 140 by 60 rounded
 * box. The constructor builds the visual tree once and subscribes to the language-changed message,
 * so the caption is re-read when the language switches. Setting either StatsDatas or ValueType
 * runs setValue. setValue reads, from the first stats entry, the property whose name matches the
 * ValueType member. Counts are written as they are and the time types are formatted as durations.
 * A null or empty collection shows 0.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using QuabeNor;
using TWS_Localizing.Languages;
using ZenvoTec.Messenger;
using ObbeLia;

namespace BelteVel
{
    public class MyValueDisplayBox : ContentControl
    {
        /// <summary>
        /// Both are created by build in the constructor, so they already exist when a property
        /// change callback later calls setValue.
        /// </summary>
        private MyTextBlock _txtValue, _txtTitle;

        public StatsManager.CStatsDatasByOwner StatsDatas
        {
            get { return (StatsManager.CStatsDatasByOwner)GetValue(StatsDatasProperty); }
            set { SetValue(StatsDatasProperty, value); }
        }

        public static readonly DependencyProperty StatsDatasProperty = DependencyProperty.RegisterAttached("StatsDatas", typeof(StatsManager.CStatsDatasByOwner), typeof(MyValueDisplayBox), new PropertyMetadata(null, onDatasChanged));

        public ResumeBoxType ValueType
        {
            get { return (ResumeBoxType)GetValue(ValueTypeProperty); }
            set { SetValue(ValueTypeProperty, value); }
        }

        /// <summary>
        /// Defaults to N, and its change callback is onDatasChanged as well, so switching the type
        /// re-reads both the value and the title.
        /// </summary>
        public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.RegisterAttached("ValueType", typeof(ResumeBoxType), typeof(MyValueDisplayBox), new PropertyMetadata(ResumeBoxType.N, onDatasChanged));

        public enum ResumeBoxType
        {
            N,
            Success,
            UnSuccess,
            TotalSpeakingTime,
            TotalCallTime,
            TotalPickupTime,
            AvgCallTime,
            AvgPickupTime
        }
        private static void onDatasChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyValueDisplayBox it = d as MyValueDisplayBox;

            if (it != null)
                it.setValue();
        }
        private static void onValueTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MyValueDisplayBox it = d as MyValueDisplayBox;

            if (it != null)
                it.setValue();
        }

        public MyValueDisplayBox()
        {
            build();

            // The handler ignores the language string it receives and refreshes only the title,
            // since the value text does not depend on the language.
            CMessengerManager.LANGUAGECHANGED.Receive(this, onLanguageChanged);

        }

        private void onLanguageChanged(string obj)
        {
            _txtTitle.Text = getTitle();
        }

        private void MyValueDisplayBox_Loaded(object sender, RoutedEventArgs e)
        {
            build();
        }

        private void build()
        {

            // FindResource throws when a key is missing, and during construction the control has
            // no parent yet, so FontBook and FontLight must resolve from application or theme
            // resources.
            _txtValue = new MyTextBlock()
            {
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                FontSize = 24,
                Foreground = Brushes.Black,
                BlendingMode = false,
                FontFamily = (FontFamily)this.FindResource("FontBook")
            };

            _txtTitle = new MyTextBlock()
            {
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(10, 0, 10, 2),
                Foreground = Brushes.Black,
                BlendingMode = false,
                FontFamily = (FontFamily)this.FindResource("FontLight"),
                Text = "title"
            };

            // DownOnly lets a long translated title shrink to fit the box, while a short title
            // keeps its natural size.
            Viewbox vWTitle = new Viewbox()
            {
                Child = _txtTitle,
                StretchDirection = StretchDirection.DownOnly
            };


            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            // The value fills the star row and the title gets a fixed 18-pixel bottom row, so the
            // caption height stays constant whatever the value font size.
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(18) });

            Grid.SetRow(vWTitle, 1);

            grid.Children.Add(_txtValue);
            grid.Children.Add(vWTitle);


            Border b = new Border()
            {

                CornerRadius = new CornerRadius(5),
                Opacity = 0.25
            };

            // The nearest ContentControl above the border is this box, so the border repeats the
            // box's Background at 25% opacity as a tinted panel behind the text, while the
            // container itself stays transparent.
            Binding bindingBackGround = new Binding("Background");
            bindingBackGround.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ContentControl), 1);
            BindingOperations.SetBinding(b, Border.BackgroundProperty, bindingBackGround);

            Grid container = new Grid()
            {
                Width = 140,
                Height = 60,
                Background = Brushes.Transparent
            };

            container.Children.Add(b);
            container.Children.Add(grid);

            this.Content = container;
        }

        private void setValue()
        {

            // Only the first entry of the collection is displayed, and any later entries are not
            // read.
            if (StatsDatas != null && StatsDatas.Count > 0)
            {
                // The reflection lookup below depends on the entry's type having a property named
                // exactly like each ResumeBoxType member, for example N or AvgCallTime.
                var stats = StatsDatas.First();

                // On recupere la propriété de CStatsData correspondant à la value
                var prop = stats.GetType().GetProperty(ValueType.ToString());

                if (_txtValue != null)
                {
                    // On recupere stat = stats.ValueType si Value == N ou Succes ou Unsuccess
                    if (ValueType == ResumeBoxType.N ||
                        ValueType == ResumeBoxType.Success ||
                        ValueType == ResumeBoxType.UnSuccess)
                        _txtValue.Text = prop.GetValue(stats).ToString();
                    else // sinon on recupere sa valeur en heures/minutes
                        _txtValue.Text = calculTime(float.Parse(prop.GetValue(stats).ToString()));
                }
            }
            else
            {
                // This branch covers a null or empty collection, and the title is still refreshed
                // below.
                _txtValue.Text = "0";
            }

            if (_txtTitle != null)
            {
                _txtTitle.Text = getTitle();
            }

        }

        /// <summary>
        /// TimeSpan splits the seconds and only the largest units are kept: 45 gives 45s, 754 gives
        /// 12 min with the 34 seconds dropped, and 3900 gives 1h05 with the minutes padded to two
        /// digits.
        /// </summary>
        private string calculTime(float timeInSeconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(timeInSeconds);
            string result;
            if (time.Hours == 0 && time.Minutes == 0)
            {
                result = string.Format("{0}s", time.Seconds);
            }
            else if (time.Hours == 0)
            {
                result = string.Format("{0} min", time.Minutes);
            }
            else
            {
                result = string.Format("{0}h{1}", time.Hours, time.Minutes.ToString().PadLeft(2, '0'));
            }

            return result;
        }

        /// <summary>
        /// Only five types have a caption here, so TotalCallTime, TotalPickupTime and AvgPickupTime
        /// fall through to the Unknown text.
        /// </summary>
        private string getTitle()
        {
            string result = string.Empty;

            switch (ValueType)
            {
                case ResumeBoxType.N:
                    result = TWS_Localizing.Languages.Language.STATS_NumberOfCalls;
                    break;
                case ResumeBoxType.Success:
                    result = TWS_Localizing.Languages.Language.STATS_SuccessfulCalls;
                    break;
                case ResumeBoxType.UnSuccess:
                    result = TWS_Localizing.Languages.Language.STATS_LostCalls;
                    break;
                case ResumeBoxType.TotalSpeakingTime:
                    result = TWS_Localizing.Languages.Language.STATS_SpeakingTime;
                    break;
                case ResumeBoxType.AvgCallTime:
                    result = TWS_Localizing.Languages.Language.STATS_AverageDuration;
                    break;
                default:
                    result = TWS_Localizing.Languages.Language.Unknown;
                    break;
            }

            return result;
        }
    }
}
