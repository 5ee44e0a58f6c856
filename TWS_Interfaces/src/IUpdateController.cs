/*
 * Declares a subscribe-and-signal hub keyed by EUpdateWhat: Subscribe registers an Action<string>,
 * and the SignalUpdate overloads pass none, one or several string parameters.
 */
using System;
using RaldaNo;
using DorsaLix;

namespace TWS_Interfaces
{
    public interface IUpdateController
    {
        void Subscribe(EUpdateWhat what, Action<string> action);
        void SignalUpdate(EUpdateWhat what);
        /// <summary>
        /// trigger defaults to true, so callers pass false only to change that.
        /// </summary>
        void SignalUpdate(EUpdateWhat what, string parameter, bool trigger = true);
        void SignalUpdate(EUpdateWhat what, string[] parameters);
    }
}
