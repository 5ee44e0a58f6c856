/*
 * Pie chart control deriving from LiveCharts PieChart, adding no behavior.
 */
using LiveCharts;
using LiveCharts.Wpf;

namespace BelteVel
{
    public class MyPieChart : PieChart
    {
        public MyPieChart() : base()
        {
        }
    }
}
