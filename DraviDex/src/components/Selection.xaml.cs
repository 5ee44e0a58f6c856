/*
 * A user control whose width is fixed at construction; Settings builds it with the narrow 250
 * width for the Selection display mode.
 */
using System.Windows;
using System.Windows.Controls;
using ZenvoTec;
using ZenvoTec.Enums;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using DaldaLia.ViewModels.Contacts;
using DaldaLia.ViewModels.Main;

namespace DraviDex.components
{
  /// <summary>
  /// Logique d'interaction pour Selection.xaml
  /// </summary>
  public partial class Selection : UserControl
  {
    public Selection(double width)
    {
      InitializeComponent();
      this.Width = width;
    }
  }
}
