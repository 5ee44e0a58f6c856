/*
 * Gauge control showing UnSuccess as a whole percentage of N, on a 0 to 100 scale, for the bound
 * CStatsDatasExt. Only the first item of the first owner group is read. A newly assigned object
 * redraws through the property callback, and while loaded a StatsDatasByOwner change on it redraws
 * through the PropertyChanged subscription made on Loaded and removed on Unloaded.
 */
using GalaSoft.MvvmLight;
using LiveCharts.Wpf;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using QuabeNor.Xaml;
using TWS_Logger;
using BelteVel.StatsManager;
using ObbeLia;

namespace BelteVel
{
    public class MyGauge : Gauge
    {


        /// <summary>
        /// Runs for any new CStatsDatasExt, loaded or not, but does not subscribe to it; a null
        /// value leaves the gauge as it is.
        /// </summary>
        private static void onDatasChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d as MyGauge) is MyGauge gauge)
            {
                if (e.NewValue is CStatsDatasExt statsDatasExt)
                {
                    gauge.setDatas(statsDatasExt.StatsDatasByOwner);
                }
            }
        }

        #region Gauge type

        public enum EGaugeType { MissedCall }

        #endregion Gauge type

        #region properties

        public CStatsDatasExt StatsDatas
        {
            get { return (CStatsDatasExt)GetValue(StatsDatasProperty); }
            set { SetValue(StatsDatasProperty, value); }
        }

        public EGaugeType GaugeType
        {
            get { return (EGaugeType)GetValue(GaugeTypeProperty); }
            set { SetValue(GaugeTypeProperty, value); }
        }

        public static readonly DependencyProperty StatsDatasProperty = DependencyProperty.RegisterAttached("StatsDatas", typeof(CStatsDatasExt), typeof(MyGauge), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(onDatasChange)));
        public static readonly DependencyProperty GaugeTypeProperty = DependencyProperty.RegisterAttached("GaugeType", typeof(EGaugeType), typeof(MyGauge), new FrameworkPropertyMetadata(EGaugeType.MissedCall));

        #endregion properties

        #region set datas

        private void setDatas(CStatsData statsData)
        {
            if (GaugeType == EGaugeType.MissedCall)
            {
                From = 0;
                To = 100;
                // The percentage is truncated: UnSuccess 1 of N 3 gives 33.33, shown as 33; N of 0
                // shows 0.
                Value = statsData.N > 0 ? ((int)((double)statsData.UnSuccess / (double)statsData.N * 100)) : 0;
            }
            else
            {
                To = 0;
            }
        }

        private void resetDatas()
        {
            From = 0;
            To = 100;
            Value = 0;
        }

        /// <summary>
        /// A null collection or no first group leaves the gauge unchanged, while a first group with
        /// no first item resets it to 0 of 100.
        /// </summary>
        private void setDatas(ObservableCollection<CStatsDatasByOwner> statsDatas)
        {
            if (statsDatas != null)
            {
                var stats = statsDatas.FirstOrDefault();

                if (stats != null)
                {
                    var statsData = stats.FirstOrDefault();

                    if (statsData != null)
                    {
                        setDatas(statsData);
                    }
                    else
                    {
                        resetDatas();
                    }
                }
            }
        }

        #endregion set datas

        #region --- Constructor ---
        public MyGauge() : base()
        {
            LabelsVisibility = Visibility.Collapsed;
            // Values are formatted with a percent sign, though the labels start collapsed.
            LabelFormatter = l => string.Format("{0}%", l);

            Loaded += myGauge_Loaded;
            Unloaded += myGauge_Unloaded;
        }
        #endregion --- Constructor ---

        #region --- Unloaded & Loaded ---

        private void myGauge_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (StatsDatas != null)
            {
                StatsDatas.PropertyChanged -= statsDatas_PropertyChanged;
            }
        }

        private void myGauge_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (StatsDatas != null)
            {
                StatsDatas.PropertyChanged += statsDatas_PropertyChanged;
            }

            var x = XamlTools.FindVisualChildren<TextBlock>(this);
        }

        private void statsDatas_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof here yields StatsDatasByOwner, the same name the chart control listens for.
            if (e.PropertyName == nameof(StatsDatas.StatsDatasByOwner))
            {
                if (StatsDatas != null)
                {
                    this.setDatas(StatsDatas.StatsDatasByOwner);
                }
            }
        }

        #endregion --- Unloaded & Loaded ---

    }
}
