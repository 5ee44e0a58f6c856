/*
 * Runs code under the identity of a user whose domain, user name and encrypted key come from the
 * configured parameters. Creating a scope logs that user on through LogonUser, duplicates the
 * token for impersonation and starts impersonating; disposing the scope undoes it. The
 * impersonation context is held in one static field shared by every scope and every caller of the
 * static methods. Errors are logged and reported as false, not thrown.
 */
using System;
using System.Security.Principal;
using System.Net;
using System.Runtime.InteropServices;
using TWS_Context;
using TWS_Logger;

namespace Impersonation
{
    // https://stackoverflow.com/questions/408099/impersonating-another-user-in-c-sharp-app-win32

    // https://docs.microsoft.com/en-us/dotnet/api/system.security.principal.windowsimpersonationcontext.impersonate?view=netframework-4.8&viewFallbackFrom=netframework-4.7.2
    // Use the LogonUser method to retrieve a primary access token representing the specified user.

    // Call the DuplicateToken method to convert the primary token representing the specified user to an impersonation token.

    // Pass this reference to the constructor of a WindowsIdentity object.

    // Call the WindowsIdentity.Impersonate method on this WindowsIdentity object to impersonate the specified user.

    internal class ImpersonationScope : IDisposable
    {
        /// <summary>
        /// Set only when impersonation succeeds, so RevertImpersonation undoes whichever
        /// TryImpersonate call last succeeded.
        /// </summary>
        private static WindowsImpersonationContext _wic;

        [DllImport("advapi32.dll", EntryPoint = "LogonUser", CharSet = CharSet.Auto)]
        public static extern Int32 LogonUser(string userName, string domainName, string password, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", EntryPoint = "DuplicateToken", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

        // constructor
        public ImpersonationScope()
        {
            // The result is ignored, so the scope is still created when logon fails, and its code
            // then runs under the caller's own identity.
            ImpersonateConfiguredUser();
        }

        public void Dispose()
        {
            // Reverts through the shared static context, which may belong to a scope created later
            // than this one.
            RevertImpersonation();
        }

        public static bool ImpersonateConfiguredUser()
        {
            try
            {
                string ad = CContext.Controllers.Parameters.GetValue("Accesses", "Domain", null, null);
                string userName = CContext.Controllers.Parameters.GetValue("Username", Dns.GetHostName(), null, null);
                string password = CContext.Controllers.Parameters.GetValue("Key", "", null, null);
                return TryImpersonate(ad, userName, password);
            }
            catch (Exception ex) 
            {
                CLogger.Error(ex);
                return false;
            }
        }

        public static bool TryImpersonate(string DomainName, string UserName, string Password)
        {
            try
            {
                // Cleared first so that a failed attempt returns false instead of reporting a
                // context left over from an earlier call.
                _wic = null;
                IntPtr _originalToken = IntPtr.Zero;
                IntPtr _impersonatedToken = IntPtr.Zero;

                // The configured value is passed through CHelps.Uncrypt, and only that result is
                // handed to LogonUser.
                string incomePassword = CHelps.Uncrypt(Password, null);

                int returnValue = LogonUser(UserName, DomainName, incomePassword, 2, 0, ref _originalToken);

                // Both Win32 calls return nonzero on success, and impersonation starts only when
                // the logon and the duplication both succeed.
                if (returnValue != 0)
                    if (DuplicateToken(_originalToken, 2, ref _impersonatedToken) != 0)
                        _wic = new WindowsIdentity(_impersonatedToken).Impersonate();

                return _wic != null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        public static void RevertImpersonation()
        {
            try
            {
                // If no impersonation has succeeded, the field is still null and there is nothing
                // to undo.
                if (_wic != null)
                    _wic.Undo();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
