/*
 * Lets the user pick a JPEG or PNG file from disk as a contact's picture, and closes the hosting
 * window with or without saving. All four picture handlers follow the same path. Each opens a file
 * dialog, packs the file's bytes and name into a CContactPictureExt, and hands it to
 * Command_SetContactPicture on the CEditContact in rootGrid's DataContext. Only the
 * display-picture handler also stores the chosen full path on ContactExt.CurrentPicture first.
 * Saving goes through the EditContact held by ViewModelLocator, not through the DataContext, and
 * both closing paths end in Close.
 */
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
    public partial class CreateContact : UserControl
    {
        /// <summary>
        /// XAML needs this parameterless constructor, which forwards a default width of 500.
        /// </summary>
        public CreateContact() : this(500D) { }
        public CreateContact(double width = 500)
        {
            InitializeComponent();
            // Width is set after InitializeComponent, so it overrides any width given in the
            // markup.
            Width = width;          
        }

        private void IconContact_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Filter entries are label|pattern pairs, so the dialog offers two choices: *.jpg and
            // *.png.
            openFileDialog.Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png";

            // ShowDialog returns a nullable bool, and only an explicit true, meaning the user
            // confirmed a file, goes on. Cancelling does nothing.
            if(openFileDialog.ShowDialog() == true)
            {
                CContactPictureExt Picture = new CContactPictureExt();
                // The whole file is read into memory on the UI thread before the command runs.
                Picture.Data = File.ReadAllBytes(openFileDialog.FileName);
                Picture.DirectoryName = "Upload";
                // The format comes from the last three characters of the file name, so "photo.png"
                // gives "png" and "me.jpg" gives "jpg".
                Picture.ImageFormat = openFileDialog.SafeFileName.Substring(openFileDialog.SafeFileName.Length - 3, 3);
                Picture.Name = openFileDialog.SafeFileName;

                // With no DataContext, the file is still read, but the picture is dropped.
                if(rootGrid.DataContext != null)
                {
                    (rootGrid.DataContext as CEditContact).Command_SetContactPicture.Execute(Picture);
                }
            }
        }

        private void MyHyperlinkButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png";

            if(openFileDialog.ShowDialog() == true)
            {
                CContactPictureExt Picture = new CContactPictureExt();
                Picture.Data = File.ReadAllBytes(openFileDialog.FileName);
                Picture.DirectoryName = "Upload";
                Picture.ImageFormat = openFileDialog.SafeFileName.Substring(openFileDialog.SafeFileName.Length - 3, 3);
                Picture.Name = openFileDialog.SafeFileName;

                if(rootGrid.DataContext != null)
                {
                    (rootGrid.DataContext as CEditContact).Command_SetContactPicture.Execute(Picture);
                }
            }
        }

        private void MyHyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png";

            if(openFileDialog.ShowDialog() == true)
            {
                CContactPictureExt Picture = new CContactPictureExt();
                Picture.Data = File.ReadAllBytes(openFileDialog.FileName);
                Picture.DirectoryName = "Upload";
                Picture.ImageFormat = openFileDialog.SafeFileName.Substring(openFileDialog.SafeFileName.Length - 3, 3);
                Picture.Name = openFileDialog.SafeFileName;

                if(rootGrid.DataContext != null)
                {
                    (rootGrid.DataContext as CEditContact).Command_SetContactPicture.Execute(Picture);
                }
            }
        }

        private void MyDisplayPicture_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png";

            if(openFileDialog.ShowDialog() == true)
            {
                CContactPictureExt Picture = new CContactPictureExt();
                Picture.Data = File.ReadAllBytes(openFileDialog.FileName);
                Picture.DirectoryName = "Upload";
                Picture.ImageFormat = openFileDialog.SafeFileName.Substring(openFileDialog.SafeFileName.Length - 3, 3);
                Picture.Name = openFileDialog.SafeFileName;

                if(rootGrid.DataContext != null)
                {
                    CEditContact context = rootGrid.DataContext as CEditContact;
                    // The chosen full path is stored on the contact before the command runs. The
                    // other three handlers skip this step.
                    context.ContactExt.CurrentPicture = openFileDialog.FileName;
                    context.Command_SetContactPicture.Execute(Picture);
                }
            }
        }

        /// <summary>
        /// Closes the window without saving anything.
        /// </summary>
        private void MyConfirmationButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SaveAndClose(object sender, RoutedEventArgs e)
        {
            // The save command is taken from the shared locator's EditContact and run with no
            // parameter.
            ViewModelLocator.Instance
                .ContactsManager
                .ContactsManager
                .EditContact.Command_SaveContact.Execute(null);
            // The window closes only after Execute has returned.
            Close();
        }

        void Close()
        {
            // Closes whichever Window hosts this control, not just the control itself.
            Window.GetWindow(this).Close();
        }
    }
}
