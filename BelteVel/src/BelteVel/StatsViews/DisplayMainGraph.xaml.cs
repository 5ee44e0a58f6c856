/*
 * A user control that prints a chart area and exports the chart's column values as a
 * semicolon-separated CSV file. The print handler hides the button stack so it stays out of the
 * printed visual, prints PrintableGrid in landscape, and then shows the buttons again. The save
 * handler reads owners from chart.StatsDatas and values from the chart's column series. It builds
 * a suggested file name from the grouping, date range and type labels, then writes the text only
 * if the user confirms the save dialog.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using LiveCharts;
using LiveCharts.Wpf;
using Newtonsoft.Json;
using BelteVel.StatsManager;
using TWS_Localizing.Languages;

namespace BelteVel.StatsViews
{
    /// <summary>
    /// Logique d'interaction pour DisplayMainGraph.xaml
    /// </summary>
    public partial class DisplayMainGraph : UserControl
    {
        

        public DisplayMainGraph()
        {
            InitializeComponent();
        }

        private void myButtonPrint(object sender, RoutedEventArgs e)
        {
            stackButtons.Visibility = Visibility.Hidden;
            System.Windows.Controls.PrintDialog printDialog1 = new System.Windows.Controls.PrintDialog();
            printDialog1.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            if (printDialog1.ShowDialog() == true)
            {
                printDialog1.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
                printDialog1.PrintTicket.PageBorderless = System.Printing.PageBorderless.Borderless;
                printDialog1.PrintVisual(PrintableGrid, "");
            }
            stackButtons.Visibility = Visibility.Visible;
        }

        private void myButtonSaveDatas(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Header row: every data row has owner name, X-axis label and value, separated by
                // semicolons.
                sb.AppendLine("NAME;LABEL;VALUE");
                foreach (CStatsDatasByOwner statsDatasByOwner in chart.StatsDatas.StatsDatasByOwner)
                {
                    // Each owner is written with the column series of its name, the one the chart
                    // draws for it, so two owners and two series give two blocks of rows.
                    foreach (var series in chart.Series)
                    {
                        ColumnSeries serie = series as ColumnSeries;

                        // The as-cast gives null for any series that is not a ColumnSeries, so
                        // those series are skipped, and an owner with no series of the same title
                        // writes no rows.
                        if (serie != null && serie.Title == statsDatasByOwner.OwnerName)
                        {
                            // A direct cast: if Values is not ChartValues<int>, the cast throws,
                            // the catch logs it and no file is offered.
                            ChartValues<int> values = (ChartValues<int>)serie.Values;
                            for (int i = 0; i < values.Count; i++)
                            {
                                int value = values[i];
                                // Value i is paired with label i of the first X axis, so label
                                // count and value count are expected to line up; a missing label
                                // throws and ends in the catch.
                                string label = chart.AxisX[0].Labels[i];

                                string sName = statsDatasByOwner.OwnerName;

                                // For example, owner "Team1" with label "Mon" and value 5 gives
                                // the row "Team1;Mon;5".
                                sb.AppendLine(String.Format("{0};{1};{2}", sName, label, value));
                            }
                        }

                    }
                }
               
                string sCsv = sb.ToString();
                StringBuilder SbFileName = new StringBuilder();
                SbFileName.Append("STATS - ");
                // The date part of the name depends on GroupBy. If GroupBy matches no branch, the
                // name goes straight from "STATS - " to the type labels.
                if (chart.StatsDatas.GroupBy == SGroupBy.YEAR)
                {
                    // A range of at most 365 days gives only the year of DateFrom, even when
                    // DateTo falls in the next year; a 400-day range gives "yyyy-yyyy".
                    if ((chart.StatsDatas.DateTo - chart.StatsDatas.DateFrom).TotalDays <= 365)
                    {
                        SbFileName.Append(chart.StatsDatas.DateFrom.ToString("yyyy"));
                    }
                    else
                    {
                        SbFileName.Append(String.Format("{0:yyyy}-{1:yyyy}", chart.StatsDatas.DateFrom, chart.StatsDatas.DateTo));
                    }
                    SbFileName.Append(" -BY " + TWS_Localizing.Languages.Language.STATS_Years.ToUpper());
                }
                else if (chart.StatsDatas.GroupBy == SGroupBy.MONTH)
                {
                    SbFileName.Append(String.Format("{0:yyyyMM}-{1:yyyyMM}", chart.StatsDatas.DateFrom, chart.StatsDatas.DateTo));
                    SbFileName.Append(" -BY " + TWS_Localizing.Languages.Language.STATS_Months.ToUpper());
                }
                else if (chart.StatsDatas.GroupBy == SGroupBy.DAYOFWEEK)
                {
                    SbFileName.Append(String.Format("{0:yyyyMMdd}-{1:yyyyMMdd}", chart.StatsDatas.DateFrom, chart.StatsDatas.DateTo));
                    SbFileName.Append(" -BY " + TWS_Localizing.Languages.Language.STATS_DayOfWeek.ToUpper());
                }
                else if (chart.StatsDatas.GroupBy == SGroupBy.CALLHOUR)
                {
                    // Comparing .Date ignores time of day, so a range within one calendar day
                    // gives a single yyyyMMdd instead of a range.
                    if (chart.StatsDatas.DateFrom.Date == chart.StatsDatas.DateTo.Date)
                    {
                        SbFileName.Append(chart.StatsDatas.DateFrom.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        SbFileName.Append(String.Format("{0:yyyyMMdd}-{1:yyyyMMdd}", chart.StatsDatas.DateFrom, chart.StatsDatas.DateTo));
                    }
                    SbFileName.Append(" -BY " + TWS_Localizing.Languages.Language.STATS_Hour.ToUpper());
                }
                else if (chart.StatsDatas.GroupBy == SGroupBy.CALLDAY)
                {
                    if (chart.StatsDatas.DateFrom.Date == chart.StatsDatas.DateTo.Date)
                    {
                        SbFileName.Append(chart.StatsDatas.DateFrom.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        SbFileName.Append(String.Format("{0:yyyyMMdd}-{1:yyyyMMdd}", chart.StatsDatas.DateFrom, chart.StatsDatas.DateTo));
                    }
                    SbFileName.Append(" -BY " + TWS_Localizing.Languages.Language.STATS_Days.ToUpper());
                }
                // The three labels are upper-cased and joined with dashes after the grouping part,
                // then ".csv" is added.
                SbFileName.Append("-" + chart.StatsDatas.StatsType.Label.ToUpper());
                SbFileName.Append("-" + chart.StatsDatas.CallType.Label.ToUpper());
                SbFileName.Append("-" + chart.StatsDatas.UserType.Label.ToUpper());
                SbFileName.Append(".csv");
                string sFileName = SbFileName.ToString();

                Microsoft.Win32.SaveFileDialog saveFileDlg = new Microsoft.Win32.SaveFileDialog { FileName = sFileName, DefaultExt = ".csv" };
                // On cancel nothing is written and the built text is dropped.
                if (saveFileDlg.ShowDialog() == true)
                {
                    // Encoding.UTF8 makes WriteAllText write a byte order mark before the text.
                    System.IO.File.WriteAllText(saveFileDlg.FileName, sCsv, Encoding.UTF8);


                }
            }
            catch(Exception ex)
            {
                // Any failure while building the rows, the name or the file is only logged; the
                // user gets no message.
                TWS_Logger.CLogger.Error(ex);
            }

           
        }
    }
}
