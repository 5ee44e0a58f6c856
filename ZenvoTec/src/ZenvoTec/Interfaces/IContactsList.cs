namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Contract for a contacts list that can be public.
    /// </summary>
    public interface IContactsList
    {
        /// <summary>
        /// Indicate if the list is public
        /// </summary>
        bool IsPublic { get; set; }
    }
}
