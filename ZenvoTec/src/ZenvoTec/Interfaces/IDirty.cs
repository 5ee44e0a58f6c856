namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Usefull to detect dirty object (when one of the properties changes).
    /// </summary>
    public interface IDirty
    {
        /// <summary>
        /// The overload with autoReset can clear the flag in the same call. Reset clears it without
        /// a query.
        /// </summary>
        bool IsDirty();

        bool IsDirty(bool autoReset);

        void Reset();
    }
}
