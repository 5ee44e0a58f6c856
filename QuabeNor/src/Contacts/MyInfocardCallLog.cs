/*
 * Content control that adds nothing beyond an empty constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor.Contacts
{
    public class MyInfocardCallLog : ContentControl
    {
        public MyInfocardCallLog()
        {
        }
    }
}
