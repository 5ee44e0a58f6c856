/*
 * Plain content control with only an empty constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor.Contacts
{
    public class MyInfocardInformation : ContentControl
    {
        public MyInfocardInformation()
        {
        }
    }
}
