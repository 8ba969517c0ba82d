// Stand-in for Microsoft.Deployment.WindowsInstaller (Windows Installer's managed API, DTF), which
// reads properties and writes the install log through msi.dll and so can't run here. Only what the
// custom actions use: Session (property indexer, Log), CustomActionAttribute and ActionResult.
// The installer's part is played by whoever makes the Session: it sets the properties and names
// where the log goes.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class Session
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();
        private readonly TextWriter _log;

        public Session(TextWriter log)
        {
            _log = log;
        }

        // Like an installer property, one never set reads as the empty string.
        public string this[string property]
        {
            get
            {
                string value;
                return _properties.TryGetValue(property, out value) ? value : string.Empty;
            }
            set
            {
                _properties[property] = value;
            }
        }

        public void Log(string msg)
        {
            _log.WriteLine(msg);
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CustomActionAttribute : Attribute
    {
    }

    public enum ActionResult
    {
        Success,
    }
}
