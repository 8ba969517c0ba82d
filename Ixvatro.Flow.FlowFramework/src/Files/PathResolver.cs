using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Utility.Validation
{
    public static class PathResolver
    {
        /// <summary>
        /// Resolves a file named relative to an unknown base: a rooted spec stands as given;
        /// otherwise the first existing file beside the project file, beside the assembly, or in
        /// one of the further directories wins. When none exists, the path beside the project file
        /// is returned, so the caller reports it missing. A malformed spec is reported as an error
        /// and returned unchanged.
        /// </summary>
        public static string GetAmbiguousFilePath(string callerName, string projectFilePath, Assembly assembly, IEnumerable<string> furtherDirectories, string filePathSpec, ValidationReporter validationReporter)
        {
            if (string.IsNullOrWhiteSpace(filePathSpec))
            {
                return filePathSpec;
            }

            try
            {
                if (Path.IsPathRooted(filePathSpec))
                {
                    return Path.GetFullPath(filePathSpec);
                }

                var directories = new List<string>();
                if (!string.IsNullOrWhiteSpace(projectFilePath))
                {
                    directories.Add(Path.GetDirectoryName(Path.GetFullPath(projectFilePath)));
                }

                if (assembly != null && !string.IsNullOrEmpty(assembly.Location))
                {
                    directories.Add(Path.GetDirectoryName(assembly.Location));
                }

                if (furtherDirectories != null)
                {
                    directories.AddRange(furtherDirectories);
                }

                foreach (var directory in directories)
                {
                    var candidate = Path.GetFullPath(Path.Combine(directory, filePathSpec));
                    if (File.Exists(candidate) || Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }

                return Path.GetFullPath(directories.Count > 0 ? Path.Combine(directories[0], filePathSpec) : filePathSpec);
            }
            catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException)
            {
                validationReporter.Report(projectFilePath, callerName, 0, 0, Severity.Error, e, "The path '" + filePathSpec + "' is not valid: " + e.Message);
                return filePathSpec;
            }
        }
    }
}
