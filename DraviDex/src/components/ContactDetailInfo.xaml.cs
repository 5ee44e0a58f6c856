using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DraviDex.components
{
    /// <summary>
    /// This control display short information about a contact
    /// </summary>
    public partial class ContactDetailInfo : UserControl
    {
        public ContactDetailInfo()
        {
            // InitializeComponent loads the XAML and assigns layoutRoot; that field stays null
            // until it runs.
            this.InitializeComponent();
        }
    }
}
