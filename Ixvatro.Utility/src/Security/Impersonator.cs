/*
 * Makes the current thread act under another Windows account for as long as an instance lives. The
 * constructor first reverts any existing impersonation, then logs the account on, duplicates its
 * token at impersonation level and starts impersonating with it. Dispose undoes the impersonation,
 * so instances belong in a using block. If any Win32 step fails, it throws Win32Exception with the
 * last error code, and the token handles are closed on every path.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Security.Principal;
using System.Runtime.InteropServices;

#endregion Using directives

namespace Ixvatro.Utility.Security
{
    #region Class Definition

    /// <summary>
    /// Provides impersonation support for no-prompt-credentials Windows Sharepoint Services authentication
    /// using the passed in user account credentials.
    /// 
    /// It is designed to ease the usability of domain username/password
    /// impersonation and use the impersonation to perform commands using the
    /// impersonation.
    /// </summary>
    public class Impersonator : IDisposable
    {
        /// <summary>
        /// The logon type passed to LogonUser. With new credentials, the given account is used for
        /// outbound network access while local checks keep the caller's identity.
        /// </summary>
        private const int LogonNewCredentials = 9;
        /// <summary>
        /// The impersonation level passed to DuplicateToken.
        /// </summary>
        private const int SecurityImpersonation = 2;

        /// <summary>
        /// Set only when impersonation succeeds; UndoImpersonation relies on it being null
        /// otherwise.
        /// </summary>
        WindowsImpersonationContext _impersonationContext;

        /// <summary>
        /// Constructs the Impersonator object using the passed in user account credentials.
        /// </summary>
        /// <param name="userName">The user account.</param>
        /// <param name="domainName">The user account domain name.</param>
        /// <param name="password">The user account password.</param>
        public Impersonator(string userName, string domainName, string password)
        {
            ImpersonateValidUser(userName, domainName, password);
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the Imporsonator instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the Imporsonator instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Undoes only on explicit disposal; this class declares no finalizer.
            if (disposing)
            {
                UndoImpersonation();
            }
        }

        #endregion // IDisposable Members

        #region Member Functions

        /// <summary>
        /// Does the actual impersonation.
        /// </summary>
        /// <param name="userName">The user account to be used for impersonation.</param>
        /// <param name="password">The user account password.</param>
        /// <param name="domain">The user account domain name.</param>
        void ImpersonateValidUser(string userName, string domain, string password)
        {
            IntPtr tokenHandle = IntPtr.Zero;
            IntPtr duplicateTokenHandle = IntPtr.Zero;

            try
            {
                // Drops any impersonation already on the thread first, so logon and duplication
                // run under the process identity.
                if (NativeMethods.RevertToSelf())
                {
                    // Provider 0 asks for the default logon provider; a return value of zero means
                    // the logon failed.
                    if (NativeMethods.LogonUser(userName, domain, password, LogonNewCredentials, 0, ref tokenHandle) != 0)
                    {
                        if (NativeMethods.DuplicateToken(tokenHandle, SecurityImpersonation, ref duplicateTokenHandle) != 0)
                        {
                            // Impersonate returns a context whose Undo restores the thread's
                            // previous identity.
                            WindowsIdentity identity = new WindowsIdentity(duplicateTokenHandle);
                            _impersonationContext = identity.Impersonate();
                        }
                        else
                        {
                            throw new Win32Exception(Marshal.GetLastWin32Error());
                        }
                    }
                    else
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                else
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // Runs after success as well, closing both handles once the context exists.
                if (tokenHandle != IntPtr.Zero)
                    NativeMethods.CloseHandle(tokenHandle);

                if (duplicateTokenHandle != IntPtr.Zero)
                    NativeMethods.CloseHandle(duplicateTokenHandle);
            }
        }

        /// <summary>
        /// Reverts the impersonation.
        /// </summary>
        void UndoImpersonation()
        {
            if (_impersonationContext != null)
                _impersonationContext.Undo();
        }

        #endregion // Member Functions
    }

    #endregion // Class Definition
}
