/*
 * Content control with no members beyond its empty constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor.Contacts
{
    public class MyInfocardInternet : ContentControl
    {
        public MyInfocardInternet()
        {
        }
    }
}
