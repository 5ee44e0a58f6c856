namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// IsEnabled has no setter; the implementation derives it.
    /// </summary>
    public interface IMenuItem
    {
        /// <summary>
        /// Is it selected ?
        /// </summary>
        bool IsSelected { get; set; }

        bool IsEnabled { get; }

        /// <summary>
        /// Text
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Parameter
        /// </summary>
        object Parameter { get; set; }

        /// <summary>
        /// Is it visible.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Indicate if action item could be deleted
        /// </summary>
        bool Deletable { get; set; }
    }
}
