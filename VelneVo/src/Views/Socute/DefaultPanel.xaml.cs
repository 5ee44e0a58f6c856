/*
 * Code-behind for a group panel user control. It exposes a PrattleGroup dependency property and
 * tints a drop-target grid gray during a drag and white on leave or drop. Clicking the display
 * picture lets the user choose a jpg or png, which is uploaded as the picture of the view model's
 * current group. The group-name icon button switches the name text block into edit mode.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuabeNor;
using QuabeNor.Contacts;
using ZenvoTec;
using VelneVo.PrattleManager;
using DaldaLia;
using DaldaLia.ViewModels;
using DaldaLia.ViewModels.Conversation;

namespace VelneVo.Views.Socute
{
    /// <summary>
    /// Interaction logic for DefaultPanel.xaml
    /// </summary>
    public partial class DefaultPanel : UserControl
    {
        /// <summary>
        /// Registered as attached with owner DefaultPanel, but it is read and written through the
        /// instance wrapper below.
        /// </summary>
        public static readonly DependencyProperty GroupProperty = DependencyProperty.RegisterAttached("PrattleGroup", typeof(CPrattleCollabGroup), typeof(DefaultPanel));
        public CPrattleCollabGroup PrattleGroup
        {
            get { return (CPrattleCollabGroup)GetValue(GroupProperty); }
            set { SetValue(GroupProperty, value); }
        }

        private QuabeNor.WindowBase VideoWindow;

        public DefaultPanel()
        {
            InitializeComponent();
        }

        private async void Video_Click(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// The drag handlers expect the sender to be a MyGrid.
        /// </summary>
        private void Border_DragEnter(object sender, DragEventArgs e)
        {
            (sender as MyGrid).Background = new SolidColorBrush(Colors.Gray);
        }

        private void Border_DragLeave(object sender, DragEventArgs e)
        {
            (sender as MyGrid).Background = new SolidColorBrush(Colors.White);
        }

        private void Border_Drop(object sender, DragEventArgs e)
        {
            // The drag-leave handler is reused to restore the white background after a drop.
            Border_DragLeave(sender as MyGrid, e);

            (e.Data.GetData(DataFormats.FileDrop) as string[])?.ToList().Any();
        }

        private void layoutRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        private async void MyDisplayPicture_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog fd = new()
            {
                Filter = "jpeg file (*.jpg)|*.jpg|png file (*.png)|*.png",
            };

            if (fd.ShowDialog() == true)
            {
                // The whole file is read into memory. ImageFormat is the last three characters of
                // the name, for example "photo.png" gives "png".
                var p = new CContactPictureExt()
                {
                    Data = File.ReadAllBytes(fd.FileName),
                    DirectoryName = "Upload",
                    ImageFormat = fd.SafeFileName.Substring(fd.SafeFileName.Length - 3, 3),
                    Name = fd.SafeFileName,
                };

                // The upload runs only when the sender is a MyDisplayPicture whose DataContext is
                // a CPrattleViewModel; otherwise the file is read and dropped.
                if (sender is MyDisplayPicture mdp)
                {
                    if (mdp.DataContext is CPrattleViewModel vm)
                    {
                        // The target group comes from vm.CurrentGroup, not from the PrattleGroup
                        // property.
                        await vm.PrattleManageGroup.UpdatePicture(vm.CurrentGroup.Guid, p);
                    }
                }
            }
        }

        private void CollabGroupNameIconButton_Click(object sender, RoutedEventArgs e)
        {
            CollabGroupNameTextBlock.ActiveEditMode(true);
        }
    }
}
