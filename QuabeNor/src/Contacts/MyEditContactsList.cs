/*
 * Edit view control whose template application fetches the comboBoxContactInfo part, cast to
 * MyComboBox.
 */
using System.Windows.Controls;

namespace QuabeNor.Contacts
{
    public class MyEditContactsList : Control
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var combobox = (MyComboBox)GetTemplateChild("comboBoxContactInfo");

        }
    }
}
