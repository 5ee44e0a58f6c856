/*
 * Settings for a network log target: id, IP, port, NLog level and active flag, each stored through
 * Set from the Dirty base.
 */
using System;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;
using NLog;

namespace ZenvoTec
{
    public class CNLogNetworkTarget : Dirty, ILogConfigurator
    {
        private String _guid;
        private String _ip;
        /// <summary>
        /// Kept as a string, so no numeric port range is checked here.
        /// </summary>
        private String _port;
        /// <summary>
        /// Defaults to Info, one level below the file target's Warn.
        /// </summary>
        private LogLevel _level = LogLevel.Info;

        public CNLogNetworkTarget() { }

        /// <summary>
        /// Starts false, so a new network target stays inactive until IsActive is set.
        /// </summary>
        private Boolean _isActive;

        public String Guid
        {
            get => _guid;
            set => Set(ref _guid, value);
        }

        public String Ip
        {
            get => _ip;
            set => Set(ref _ip, value);
        }

        public String Port
        {
            get => _port;
            set => Set(ref _port, value);
        }

        public LogLevel Level
        {
            get => _level;
            set => Set(ref _level, value);
        }

        public Boolean IsActive
        {
            get => _isActive;
            set => Set(ref _isActive, value);
        }
    }
}
