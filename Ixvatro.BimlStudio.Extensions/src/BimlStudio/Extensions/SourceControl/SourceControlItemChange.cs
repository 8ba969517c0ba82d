/*
 * Describes one changed item in a commit: its status, its path and its previous path.
 */
using Ixvatro.Biml.Extensions.SourceControl;

namespace Ixvatro.BimlStudio.Extensions.SourceControl
{
    public class SourceControlItemChange
    {
        public SourceControlStatus Status { get; set; }
        public string Path { get; set; }
        public string OldPath { get; set; }
    }
}
