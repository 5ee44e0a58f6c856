/*
 * Backs the contacts-list detail panel. It lets the user replace the list's picture from a JPEG or
 * PNG file and puts the cursor in the name box after an icon button is pressed. The picture path
 * runs only when RootGrid's DataContext is a CEditContactsList in edit mode with a non-null
 * GroupCollabExt. The file's bytes, name, full path and three-letter extension then go into a
 * CContactPictureExt passed to Command_SetContactPicture.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using System.Windows.Controls;



using System.IO;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Interfaces;
using Microsoft.Win32;
using TWS_Logger;
using DaldaLia;
using TWS_Localizing;
using ZenvoTec;
using System.Windows.Resources;
using DaldaLia.ViewModels.Contacts;
using System.Xaml;
using System.Windows.Markup;

namespace DraviDex.components
{
    public partial class ListDetail : UserControl
    {
        /// <summary>
        /// XAML uses this parameterless constructor, which supplies a default width of 500.
        /// </summary>
        public ListDetail() : this(500D) { }
        public ListDetail(double width)
        {
            InitializeComponent();
            Width = width;          
        }

        private void MyDisplayPicture_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A null DataContext or one of another type fails the pattern match, so the click does
            // nothing.
            if(RootGrid.DataContext is CEditContactsList context)
            {
                if(!context.IsInEditMode
                    || context.GroupCollabExt == null)
                    return;

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png";

                if(openFileDialog.ShowDialog() == true)
                {
                    // Unlike the handlers in CreateContact, this one also fills Fullpath with the
                    // chosen file's full path.
                    CContactPictureExt Picture = new CContactPictureExt()
                    {
                        Fullpath = openFileDialog.FileName
                    };
                    Picture.Data = File.ReadAllBytes(openFileDialog.FileName);
                    Picture.DirectoryName = "Upload";
                    // The last three characters give the format, so "logo.png" yields "png".
                    Picture.ImageFormat = openFileDialog.SafeFileName.Substring(openFileDialog.SafeFileName.Length - 3, 3);
                    Picture.Name = openFileDialog.SafeFileName;

                    context.Command_SetContactPicture.Execute(Picture);

                }
            }
        }

        private void MyIconButton_Click(object sender, RoutedEventArgs e)
        {
            // The box is made focusable first, since WPF ignores Focus on an element that is not
            // focusable.
            txtBoxName.Focusable = true;
            // The continuation runs 250 ms later on a thread-pool thread, so it must go through
            // the Dispatcher to touch the text box.
            Task.Delay(250).ContinueWith((t) =>
            {
                Dispatcher.Invoke(() =>
                {
                    txtBoxName.Focus();
                });
            });

        }
    }
}
