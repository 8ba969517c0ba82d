namespace Ixvatro.Biml.Extensions.SourceControl
{
    public class SourceControlProviderSelector
    {
        /// <summary>
        /// Probes run in a fixed order and the first match wins, so a file several systems
        /// recognise goes to the earliest. Returns null when none claims the file.
        /// </summary>
        public static IScc GetSourceControlProvider(SourceControlOptions options, string filePath)
        {
            // Knowing that Tortoise doesn't have an SCC provider we have no way to access, we can only check
            // if a file is currently under Tortoise source control.
            if (Tortoise.IsStatusValid(filePath))
            {
                return new Tortoise(options);
            }
            if (Tf.IsStatusValid(options, filePath))
            {
                return new Tf(options);
            }
            if (Svn.IsStatusValid(filePath))
            {
                return new Svn(options);
            }
            if (Git.IsStatusValid(filePath))
            {
                return new Git(options);
            }
            return null;
        }
    }
}
