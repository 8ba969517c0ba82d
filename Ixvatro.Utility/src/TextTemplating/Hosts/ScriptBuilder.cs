namespace Ixvatro.Utility.TextTemplating.Hosts
{
    public static class ScriptBuilder
    {
        /// <summary>
        /// The folder under which template (BimlScript) temp files are written, in place of the
        /// system temp folder; null when not overridden (--tempPath sets it).
        /// </summary>
        public static string OverriddenBaseTempDirectory { get; set; }
    }
}
