namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Représente un item affiché dans un UserControl.
    /// </summary>
    public interface ITwsDisplay
    {
        /// <summary>
        /// Identify the TWS Display.
        /// </summary>
        string Guid { get; }

        /// <summary>
        /// Is the item selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Est-ce que la fiche est pliée.
        /// </summary>
        bool IsFold { get; set; }
    }
}
