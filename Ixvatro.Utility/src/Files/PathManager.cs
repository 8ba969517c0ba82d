using System;
using System.IO;
using Ixvatro.Utility.TextTemplating.Hosts;

namespace Ixvatro.Utility.Files
{
    public static class PathManager
    {
        /// <summary>Template temp files older than this are removed at the start of a build.</summary>
        private static readonly TimeSpan TemplateTempFileLifetime = TimeSpan.FromDays(1);

        /// <summary>
        /// The folder for template temp files: under the overridden base temp folder when one is
        /// set, else under the system temp folder.
        /// </summary>
        public static string TemplateTempDirectory
        {
            get
            {
                var baseDirectory = string.IsNullOrWhiteSpace(ScriptBuilder.OverriddenBaseTempDirectory) ? Path.GetTempPath() : ScriptBuilder.OverriddenBaseTempDirectory;
                return Path.Combine(baseDirectory, "Ixvatro", "TemplateTemp");
            }
        }

        /// <summary>Deletes template temp files left by earlier builds; files in use are skipped.</summary>
        public static void CleanOldTemplateTempFile()
        {
            var directory = new DirectoryInfo(TemplateTempDirectory);
            if (!directory.Exists)
            {
                return;
            }

            foreach (var file in directory.GetFiles("*", SearchOption.AllDirectories))
            {
                if (DateTime.UtcNow - file.LastWriteTimeUtc > TemplateTempFileLifetime)
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (IOException)
                    {
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            }
        }

        public static string AddSubpath(string path, string subpath)
        {
            return Path.Combine(path, subpath);
        }
    }
}
