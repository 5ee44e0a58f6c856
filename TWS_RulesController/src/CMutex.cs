/*
 * Gets a named system mutex that other processes can share, first by opening an existing one and
 * otherwise by creating it with an access rule that grants full control to everyone. Any failure
 * is logged through CLogger with the name and thread id, and null is returned, so callers must
 * check for null. The mutex is never owned on return, so callers must wait on it themselves.
 * Before returning, the method logs which methods called it, taken from the current stack trace.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

using TWS_Logger;
using TWS_Localizing;

namespace TWS_RulesController
{
    /// <summary>
    /// Factory for access to mutex with custom access permission
    /// </summary>
    public class CMutex
    {
        /// <summary>
        /// Create or Open mutex with custom access permission
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Mutex CreateOpenMutex(string name)
        {
            Mutex mutex = null;

            try
            {
                try
                {
                    //first, try opening existing mutex first
                    mutex = Mutex.OpenExisting(name,
                                               MutexRights.ChangePermissions | MutexRights.ReadPermissions |
                                               MutexRights.Synchronize | MutexRights.Modify);
                }
                catch (WaitHandleCannotBeOpenedException ex)
                {
                    mutex = null;
                }

                if (mutex == null)
                {
                    MutexSecurity mutexSecurity = new MutexSecurity();

                    // Granting FullControl to WorldSid lets processes under any account open this
                    // mutex later with the rights requested by OpenExisting above.
                    MutexAccessRule rule = new MutexAccessRule(
                        new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                        MutexRights.FullControl,
                        AccessControlType.Allow);

                    mutexSecurity.AddAccessRule(rule);

                    try
                    {
                        bool createdNew;
                        // Passing false means the caller does not own the mutex. If another
                        // process has created it since the open attempt, this constructor opens
                        // that mutex instead, and createdNew is left unread.
                        mutex = new Mutex(false, name, out createdNew, mutexSecurity);
                    }
                    catch (System.Exception ex)
                    {
                        mutex = null;

                        CLogger.Error(Resources.GetResource("MUTEXERROR"), name,
                                                Thread.CurrentThread.ManagedThreadId.ToString(),
                                                ex.Message);
                    }
                }
            }
            catch (System.Exception ex)
            {
                CLogger.Error(Resources.GetResource("MUTEXOPENERROR"), name,
                                        Thread.CurrentThread.ManagedThreadId.ToString(),
                                        ex.Message);
                mutex = null;
            }

            //DEBUG
            string currentFunc = "";
            string callingFunc = "";
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame[] callStack = null;
            System.Diagnostics.StackFrame callFrame = null;
            System.Reflection.MethodInfo callMethodInfo = null;

            if (stackTrace != null)
            {
                // Frame 0 is this method, so frame 1 is its caller and frame 2 is that caller's
                // caller. Constructors are not MethodInfo, so they leave the name empty.
                callStack = stackTrace.GetFrames();
            }
            if ((callStack != null) && (callStack.Length > 1))
            {
                callFrame = stackTrace.GetFrames()[1];
            }
            if (callFrame != null)
            {
                callMethodInfo = callFrame.GetMethod() as System.Reflection.MethodInfo;
            }
            if (callMethodInfo != null)
            {
                currentFunc = callMethodInfo.Name;
            }
            if ((callStack != null) && (callStack.Length > 2))
            {
                callFrame = stackTrace.GetFrames()[2];
            }
            if (callFrame != null)
            {
                callMethodInfo = callFrame.GetMethod() as System.Reflection.MethodInfo;
            }
            if (callMethodInfo != null)
            {
                callingFunc = callMethodInfo.Name;
            }

            // For example, a call chain of Run calling Lock gives "DEBUG: Mutex X lockets by Run
            // => Lock". This line also runs when the mutex is null.
            CLogger.Debug("DEBUG: Mutex " + name + " lockets by " + (String.IsNullOrEmpty(callingFunc) ? "" : callingFunc + " => ") + currentFunc);

            return mutex;
        }
    }
}
