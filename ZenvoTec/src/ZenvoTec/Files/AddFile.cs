namespace ZenvoTec.Files
{
    using GalaSoft.MvvmLight;
    using ZenvoTec.Interfaces;

    /// <summary>
    /// Class describing a AddFile.
    /// </summary>
    /// <seealso cref="ObservableObject" />
    /// <seealso cref="IDropFile" />
    public class AddFile : ObservableObject, IDropFile
    {
        #region IDropFile implementation

        /// <summary>
        /// Gets or sets the name of the full file.
        /// </summary>
        /// <value>
        /// The name of the full file.
        /// </value>
        public string FullFilename { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selectable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selectable; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectable { get; set; }

        #endregion

        #region IDispose impementation
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
