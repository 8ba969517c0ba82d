/*
 * Holds the settings used by source-control wrappers: executable location, credentials, commit
 * signature and behaviour flags. Only IsCmd is computed, from ExeLocation; every other member is a
 * plain settable value.
 */
namespace Ixvatro.Biml.Extensions.SourceControl
{
    public class SourceControlOptions
    {
        public string ExeLocation { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string SignatureName { get; set; }
        public string SignatureEmail { get; set; }
        public bool LockOnCheckout { get; set; }
        public bool TortoiseCloseWindowOnEnd { get; set; }

        public bool IsCmd
        {
            get
            {
                // The blank check comes first so ToLower is never called on null; e.g.
                // C:\tools\run.CMD gives true, an empty location gives false.
                return !string.IsNullOrWhiteSpace(ExeLocation) && ExeLocation.ToLower().EndsWith("cmd");
            }
        }

        public bool IsVso { get; set; }
    }
}
