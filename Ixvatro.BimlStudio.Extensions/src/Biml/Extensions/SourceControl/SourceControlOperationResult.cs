/*
 * Carries the outcome of a source-control operation: success flag, error text and the related
 * commit.
 */
namespace Ixvatro.Biml.Extensions.SourceControl
{
    public class SourceControlOperationResult
    {
        public bool Succeeded { get; set; }

        public string ErrorMessage { get; set; }

        public Ixvatro.BimlStudio.Extensions.SourceControl.SourceControlCommit Commit { get; set; }
    }
}
