using System.Collections.ObjectModel;
using System.Linq;

namespace ZenvoTec.Files
{
    using GalaSoft.MvvmLight;
    using System;
    using System.IO;
    using ZenvoTec.Interfaces;
    using ZenvoTec.Tools;

    /// <summary>
    /// Class describing a DropFile.
    /// </summary>
    /// <seealso cref="ObservableObject" />
    /// <seealso cref="IDropFile" />
    public class DropFile : ObservableObject
                            , IDropFile
    {
        private string _fullFilename;

        /// <summary>
        /// Gets or sets the name of the full file.
        /// </summary>
        /// <value>
        /// The name of the full file.
        /// </value>
        public string FullFilename
        {
            get => _fullFilename;
            set
            {
                _fullFilename = value;
                RaisePropertyChanged("FullFilename");
            }
        }

        private string _filename;

        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        /// <value>
        /// The filename.
        /// </value>
        public string Filename
        {
            get => _filename;
            set
            {
                _filename = value;
                RaisePropertyChanged("Filename");
            }
        }

        private bool _isPicture;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is picture.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is picture; otherwise, <c>false</c>.
        /// </value>
        public bool IsPicture
        {
            get => _isPicture;
            set
            {
                _isPicture = value;
                RaisePropertyChanged("IsPicture");
            }
        }

        private System.IO.Stream _data;

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public System.IO.Stream Data
        {
            get => _data;
            set
            {
                _data = value;
                RaisePropertyChanged("Data");
            }
        }
        private bool _isSelectable = true;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selectable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selectable; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectable
        {
            get => _isSelectable;
            set
            {
                _isSelectable = value;
                RaisePropertyChanged("IsSelectable");
            }
        }

        private ObservableCollection<string> _tags = new ObservableCollection<string>();

        /// <summary>
        /// Gets the tags.
        /// </summary>
        /// <value>
        /// The tags.
        /// </value>
        public ObservableCollection<string> Tags => _tags;

        private string _text;

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                RaisePropertyChanged("Text");
            }
        }

        private string _mimeType;

        /// <summary>
        /// Gets the type of the MIME.
        /// </summary>
        /// <value>
        /// The type of the MIME.
        /// </value>
        public string MimeType => _mimeType;

        /// <summary>
        /// Compared against a lower-cased extension, so entries must stay lower case with the
        /// leading dot.
        /// </summary>
        private readonly string[] _pictureExtension = { ".png", ".jpg", ".bmp", ".jpeg", ".gif" };

        /// <summary>
        /// Initializes a new instance of the <see cref="DropFile" /> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public DropFile(string filename)
        {
            // The MIME type is worked out once here and has no setter, so it matches the file name
            // passed to the constructor.
            _mimeType = MimeTypes.GetContentType(filename);
            this.FullFilename = filename;
            this.Filename = Path.GetFileName(filename);
            // Lower-casing first makes the match case-insensitive; for "Photo.JPG" this gives
            // ".jpg".
            var fileExtension = Path.GetExtension(filename.ToLower());
            if (this._pictureExtension.Contains(fileExtension))
            {
                this.IsPicture = true;
                // Only pictures keep an open read stream; it is closed by Dispose(true), and the
                // finalizer path does not close it.
                this.Data = File.OpenRead(filename);
                Tags.Add("IMAGE");
            }

            if (fileExtension == ".pdf")
            {
                Tags.Add("DOCUMENT");
            }

            if (fileExtension == ".docx" || fileExtension == ".doc")
            {
                Tags.Add("DOCUMENT");
                Tags.Add("WORD");
            }

            if (fileExtension == ".xlsx" || fileExtension == ".xls")
            {
                Tags.Add("DOCUMENT");
                Tags.Add("EXCEL");
            }

            // Every extension also becomes its own tag: "report.XLSX" ends with the tags DOCUMENT,
            // EXCEL, XLSX.
            if (!string.IsNullOrWhiteSpace(fileExtension))
            {
                // Remove(0,1) drops the leading dot; Path.GetExtension returns an empty string
                // when there is no extension, so this branch is skipped.
                this.Tags.Add(fileExtension.Remove(0,1).ToUpper());
            }
        }

        private bool _disposedValue; // Pour détecter les appels redondants

        /// <summary>
        /// Finalizes an instance of the <see cref="DropFile"/> class.
        /// </summary>
        ~DropFile()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            // This guard makes a second Dispose call do nothing.
            if (!this._disposedValue)
            {
                if (disposing)
                {
                    // Managed objects are touched only when disposing is true, since during
                    // finalization the stream may already have been finalized.
                    this.Data?.Close();
                }

                this._disposedValue = true;
            }
        }
    }
}
