/*
 * Adds no behavior to ContentControl; only an empty constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeNor.Contacts
{
    public class MyInfocardPhones : ContentControl
    {
        public MyInfocardPhones()
        {
        }
    }
}
