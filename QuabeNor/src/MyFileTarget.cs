/*
 * A templated control that adds two buttons to the log configuration view: one runs a bound
 * command to open the trace folder, the other copies the non-zip files in CNLog.PathFile into a
 * temporary subfolder, zips that subfolder into one archive beside the traces, deletes the
 * subfolder and opens a mail popup with the archive attached. OnApplyTemplate must run before any
 * click, because it finds both buttons and attaches their handlers.
 */
using System;
using System.Net.Mail;
using System.Windows;
using System.Windows.Input;
using QuabeNor.Components;
using QuabeNor.Tools;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Interfaces;

namespace QuabeNor
{
    public class MyFileTarget : MyLogConfiguration
    {
        #region ATTACHED PROPERTIES
        //------------------------------------------------------------CommandOpenFolderTrace
        public static readonly DependencyProperty CommandOpenFolderTraceProperty = DependencyProperty.RegisterAttached("CommandOpenFolderTrace", typeof(ICommand), typeof(MyFileTarget), new FrameworkPropertyMetadata());
        public ICommand CommandOpenFolderTrace
        {
            get { return (ICommand)GetValue(CommandOpenFolderTraceProperty); }
            set { SetValue(CommandOpenFolderTraceProperty, value); }
        }

        //------------------------------------------------------------FilePathParameter
        public static readonly DependencyProperty FilePathParameterProperty = DependencyProperty.RegisterAttached("FilePathParameter", typeof(IMiniParameterExt<string>), typeof(MyFileTarget), new FrameworkPropertyMetadata());
        public IMiniParameterExt<string>FilePathParameter
        {
            get { return (IMiniParameterExt<string>)GetValue(FilePathParameterProperty); }
            set { SetValue(FilePathParameterProperty, value); }
        }
        #endregion

        #region VARIABLES

        public MyButton ButtonOpenFolder;
        public MyButton ButtonZipAndSend;

        #endregion

        #region FUNCTIONS
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain MyButton parts named btnOpenFolder and btnZipAndSend, or
            // the cast or the handler hookup throws.
            ButtonOpenFolder = (MyButton)this.GetTemplateChild("btnOpenFolder");
            ButtonOpenFolder.Click += ButtonOpenFolder_Click;

            ButtonZipAndSend = (MyButton)this.GetTemplateChild("btnZipAndSend");
            ButtonZipAndSend.Click += ButtonZipAndSendTrace_Click;
        }

        private void ButtonZipAndSendTrace_Click(object sender, RoutedEventArgs e)
        {
            // The staging folder sits inside the trace folder, so every path here depends on
            // CNLog.PathFile.
            string tempTracesPath = System.IO.Path.Combine(CNLog.PathFile, "tempTraces");
            string zip2Send = System.IO.Path.Combine(CNLog.PathFile, "traces_tws.zip");

            // Create temp dir
            System.IO.Directory.CreateDirectory(tempTracesPath);

            // Copy traces files to temp dir
            string[] filesToCopy = System.IO.Directory.GetFiles(CNLog.PathFile);
            // GetFiles lists only top-level files, so the tempTraces folder is not copied into
            // itself.
            foreach (string file in filesToCopy)
            {
                string fileDestPath = System.IO.Path.Combine(tempTracesPath, System.IO.Path.GetFileName(file));
                // Skips any destination path containing ".zip", so an earlier traces_tws.zip, for
                // example, is left out while "app.log" is copied.
                if (!fileDestPath.Contains(".zip"))
                {
                    // Overwrite is on, so files left in tempTraces by an interrupted earlier run
                    // do not make Copy throw.
                    System.IO.File.Copy(file, fileDestPath, true);
                }
            }

            // Delete zip if exists
            if (System.IO.File.Exists(zip2Send))
            {
                // CreateFromDirectory throws if the target archive already exists, so the old one
                // is removed first.
                System.IO.File.Delete(zip2Send);
            }

            // Zip temp dir
            System.IO.Compression.ZipFile.CreateFromDirectory(tempTracesPath, zip2Send);

            // Delete temp dir
            System.IO.Directory.Delete(System.IO.Path.Combine(CNLog.PathFile, "tempTraces"), true);

            // Popup to send mail with zip
            CSendFileTo email = new CSendFileTo();
            email.AddAttachment(zip2Send);
            email.AddRecipientTo("support.tws@vendor.example");
            email.SendMailPopup(TWS_Localizing.Languages.Language.TWSLogs, TWS_Localizing.Languages.Language.IssueDescription);
        }

        private void ButtonOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            // Throws if no command has been bound to CommandOpenFolderTrace.
            CommandOpenFolderTrace.Execute(null);
        }
        #endregion
    }
}
