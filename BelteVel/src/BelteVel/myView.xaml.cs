/*
 * Code-behind of the statistics window, which loads its XAML and applies a default 1024 by 768
 * placement.
 */
using System.Windows;
using System.Windows.Controls;
using LiveCharts.Wpf;
using QuabeNor;
using QuabeNor.Xaml;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Messenger;
using BelteVel.StatsManager;

namespace BelteVel
{
    /// <summary>
    /// Logique d'interaction pour MyView.xaml
    /// </summary>
    public partial class MyView :WindowBase
    {
        private Rect _defaultPosition = new Rect(double.NaN, double.NaN, 1024, 768);

        #region --- Contructor & Destructor ---

        public MyView() : base(true)
        {
            this.InitializeComponent();

            this.Loaded += this.MyView_Loaded;

            // Placement is applied in the constructor, after InitializeComponent, so it is set
            // before the window is first shown.
            this.ApplyPosition(this._defaultPosition);
        }




        private void MyView_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion --- Contructor & Destructor ---
    }
}
