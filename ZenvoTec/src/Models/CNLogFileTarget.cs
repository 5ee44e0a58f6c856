/*
 * Settings for a file log target: id, path, NLog level and active flag, each stored through Set
 * from the Dirty base.
 */
using System;
using ZenvoTec.Interfaces;
using ZenvoTec.Tools;
using NLog;

namespace ZenvoTec
{
    public class CNLogFileTarget : Dirty, ILogConfigurator
    {
        private String _guid;
        private String _path;
        /// <summary>
        /// Defaults to Warn, one level above the network target's Info.
        /// </summary>
        private LogLevel _level = LogLevel.Warn;
        /// <summary>
        /// Active by default, whereas a new network target starts inactive.
        /// </summary>
        private Boolean _isActive = true;

        public CNLogFileTarget() { }

        public String Guid
        {
            get => _guid;
            set => Set(ref _guid, value);
        }

        public String Path
        {
            get => _path;
            set => Set(ref _path, value);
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
