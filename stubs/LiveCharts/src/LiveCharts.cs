// Stand-in for LiveCharts / LiveCharts.Wpf 0.9 (not served here): the chart types and members
// that 023's charts use. The controls keep their series, axes and values; they draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts.Definitions.Series;

namespace LiveCharts
{
    /// <summary>The values of a series.</summary>
    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
        public ChartValues() { }
        public ChartValues(IEnumerable<T> collection) : base(collection) { }
    }

    /// <summary>A drawn point: Key is its index in the series' values.</summary>
    public class ChartPoint
    {
        public int Key { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public object Instance { get; set; }
        public ISeriesView SeriesView { get; set; }
        public double Participation { get; set; }
    }

    public delegate void DataClickHandler(object sender, ChartPoint chartPoint);

    public enum LegendLocation { None, Top, Bottom, Left, Right }

    public enum StackMode { Values, Percentage }

    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }
}

namespace LiveCharts.Definitions.Series
{
    public interface ISeriesView
    {
        string Title { get; set; }
        IChartValues Values { get; set; }
        bool DataLabels { get; set; }
    }
}

namespace LiveCharts.Wpf
{
    public abstract class Series : FrameworkElement, ISeriesView
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(Series));
        public static readonly DependencyProperty ValuesProperty = DependencyProperty.Register("Values", typeof(IChartValues), typeof(Series));
        public static readonly DependencyProperty DataLabelsProperty = DependencyProperty.Register("DataLabels", typeof(bool), typeof(Series));
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Series));
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Series));
        public static readonly DependencyProperty FontWeightProperty = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(Series));
        public static readonly DependencyProperty LabelPointProperty = DependencyProperty.Register("LabelPoint", typeof(Func<ChartPoint, string>), typeof(Series));

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public IChartValues Values { get => (IChartValues)GetValue(ValuesProperty); set => SetValue(ValuesProperty, value); }
        public bool DataLabels { get => (bool)GetValue(DataLabelsProperty); set => SetValue(DataLabelsProperty, value); }
        public Brush Fill { get => (Brush)GetValue(FillProperty); set => SetValue(FillProperty, value); }
        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public FontWeight FontWeight { get => (FontWeight)GetValue(FontWeightProperty); set => SetValue(FontWeightProperty, value); }
        public Func<ChartPoint, string> LabelPoint { get => (Func<ChartPoint, string>)GetValue(LabelPointProperty); set => SetValue(LabelPointProperty, value); }
    }

    public class ColumnSeries : Series { }

    public class StackedColumnSeries : Series
    {
        public StackMode StackMode { get; set; }
    }

    public class PieSeries : Series
    {
        public Visibility LabelsVisibility { get; set; }
    }

    public class Separator : FrameworkElement
    {
        public bool IsEnabled { get; set; }
        public double Step { get; set; } = double.NaN;
        public Brush Stroke { get; set; }
    }

    public class Axis : FrameworkElement
    {
        public string Title { get; set; }
        public IList<string> Labels { get; set; }
        public bool ShowLabels { get; set; } = true;
        public Separator Separator { get; set; } = new Separator();
        public double MinValue { get; set; } = double.NaN;
        public double MaxValue { get; set; } = double.NaN;
        public bool IsMerged { get; set; }
        public Func<double, string> LabelFormatter { get; set; }
        public Brush Foreground { get; set; }
        public double FontSize { get; set; }
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }

    /// <summary>The legend control of a chart.</summary>
    public class DefaultLegend : UserControl
    {
    }

    public abstract class Chart : UserControl
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register("Series", typeof(SeriesCollection), typeof(Chart));
        public static readonly DependencyProperty ChartLegendProperty = DependencyProperty.Register("ChartLegend", typeof(UserControl), typeof(Chart));
        public static readonly DependencyProperty LegendLocationProperty = DependencyProperty.Register("LegendLocation", typeof(LegendLocation), typeof(Chart));
        public static readonly DependencyProperty DisableAnimationsProperty = DependencyProperty.Register("DisableAnimations", typeof(bool), typeof(Chart));

        protected Chart()
        {
            Series = new SeriesCollection();
            ChartLegend = new DefaultLegend();
        }

        /// <summary>Raised when a point is clicked: never here, as nothing is drawn.</summary>
        public event DataClickHandler DataClick;

        public SeriesCollection Series { get => (SeriesCollection)GetValue(SeriesProperty); set => SetValue(SeriesProperty, value); }
        public UserControl ChartLegend { get => (UserControl)GetValue(ChartLegendProperty); set => SetValue(ChartLegendProperty, value); }
        public LegendLocation LegendLocation { get => (LegendLocation)GetValue(LegendLocationProperty); set => SetValue(LegendLocationProperty, value); }
        public bool DisableAnimations { get => (bool)GetValue(DisableAnimationsProperty); set => SetValue(DisableAnimationsProperty, value); }

        protected void OnDataClick(ChartPoint point) => DataClick?.Invoke(this, point);
    }

    public class CartesianChart : Chart
    {
        public AxesCollection AxisX { get; set; } = new AxesCollection();
        public AxesCollection AxisY { get; set; } = new AxesCollection();
    }

    public class PieChart : Chart
    {
        public double InnerRadius { get; set; }
        public double HoverPushOut { get; set; }
        public Brush Stroke { get; set; }
    }

    public class Gauge : UserControl
    {
        public double From { get; set; }
        public double To { get; set; } = 1;
        public double? Value { get; set; }
        public Visibility LabelsVisibility { get; set; }
        public Func<double, string> LabelFormatter { get; set; }
    }
}
