using System;
using Microsoft.Deployment.WindowsInstaller;

namespace VstoCustomActions.Example
{
    // Plays Windows Installer's part: sets CAMANIFESTBASEDIR to the install folder (which holds
    // BimlFlex.xlsx), runs the custom action and prints its log and result.
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: VstoCustomActions.Example <install folder>");
                return 2;
            }
            var session = new Session(Console.Out);
            session["CAMANIFESTBASEDIR"] = System.IO.Path.GetFullPath(args[0]);
            Console.WriteLine(CustomActions.RetargetVstoManifest(session));
            return 0;
        }
    }
}
