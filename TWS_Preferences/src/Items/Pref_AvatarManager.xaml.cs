/*
 * Turns a webcam capture or a user-chosen image file into a CContactPictureExt and sends it over
 * the messenger's SEND_CContactPictureExt channel. The two handlers differ only in where the
 * bytes, name, directory and format come from.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using QuabeNor.Xaml;
using IxlaTec;
using ZenvoTec;
using ZenvoTec.Interfaces;
using ZenvoTec.Messenger;
using ZenvoTec.Structs;
using TWS_Preferences.Components;
using DaldaLia;
using CMessengerManager = ZenvoTec.Messenger.CMessengerManager;

namespace TWS_Preferences.Items
{
    public partial class Pref_AvatarManager
    {
        public Pref_AvatarManager()
        {
            InitializeComponent();
        }

        #region EventHandler
        private void onTakePicture(object sender, PhotomatonEventArgs e)
        {
            Pref_Photomaton Control = sender as Pref_Photomaton;

            if (Control != null)
            {
                // The photomaton's hosting window is cast to MyPopup and closed before the
                // captured picture is sent.
                MyPopup element = (System.Windows.Window.GetWindow(Control) as MyPopup);
                element.Close();

                // The name is the current tick count, so successive captures get different names;
                // webcam shots are always tagged "Webcam" and "jpg".
                CContactPictureExt picture = new CContactPictureExt
                {
                    Data = e.Bytes,
                    DirectoryName = "Webcam",
                    ImageFormat = "jpg",
                    IsCustom = true,
                    Name = DateTime.Now.Ticks.ToString()
                };

                CMessengerManager.SEND_CContactPictureExt.Send(picture);
            }
        }

        private void onLoadPhoto_Click(object sender, RoutedEventArgs e)
        {
            // Only .jpg and .png files can be picked, so the format read from the name below
            // matches one of these.
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png"
            };

            if (dialog.ShowDialog() == true)
            {
                // ImageFormat is the last three characters of the file name, e.g. "photo.png"
                // gives "png"; uploads go under "Upload" and keep their original file name.
                CContactPictureExt picture = new CContactPictureExt
                {
                    Data = File.ReadAllBytes(dialog.FileName),
                    DirectoryName = "Upload",
                    ImageFormat = dialog.SafeFileName.Substring(dialog.SafeFileName.Length - 3, 3),
                    Name = dialog.SafeFileName,
                    IsCustom = true
                };

                CMessengerManager.SEND_CContactPictureExt.Send(picture);
            }
        }
        #endregion
    }
}
