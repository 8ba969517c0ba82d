// Stand-in for WindowsImpersonationContext and WindowsIdentity.Impersonate(), which .NET (Core) removed.
// Compiled into Ixvatro.Utility (see its csproj) so that Security/Impersonator builds unchanged.
// On Windows it impersonates the identity's token on the calling thread (ImpersonateLoggedOnUser) and
// Undo reverts it (RevertToSelf); Linux has no Windows logon, so there the Impersonator cannot run.
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace System.Security.Principal
{
    internal sealed class WindowsImpersonationContext : IDisposable
    {
        private bool _undone;

        internal WindowsImpersonationContext(WindowsIdentity identity)
        {
            if (!ImpersonateLoggedOnUser(identity.AccessToken.DangerousGetHandle()))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        public void Undo()
        {
            if (!_undone)
            {
                _undone = true;
                RevertToSelf();
            }
        }

        public void Dispose()
        {
            Undo();
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ImpersonateLoggedOnUser(IntPtr hToken);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool RevertToSelf();
    }

    internal static class WindowsIdentityImpersonation
    {
        public static WindowsImpersonationContext Impersonate(this WindowsIdentity identity)
        {
            return new WindowsImpersonationContext(identity);
        }
    }
}
