namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Schedules the ring in selected connectivities.
    /// </summary>
    public interface IConnectivity
    {
        /// <summary>
        /// Is the network connected?
        /// </summary>
        void IsNetworkConnected();
    }
}
