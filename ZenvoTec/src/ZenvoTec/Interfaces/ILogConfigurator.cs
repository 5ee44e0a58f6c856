using NLog;

namespace ZenvoTec.Interfaces
{
    /// <summary>
    /// Manages the configuration of logs.
    /// </summary>
    public interface ILogConfigurator
    {
        /// <summary>
        /// Token Guid
        /// </summary>
        string Guid { get; }

        /// <summary>
        /// Select log level.
        /// </summary>
        LogLevel Level { get; set; }

        /// <summary>
        /// Active / Inactive to trace
        /// </summary>
        bool IsActive { get; set; }
    }
}
