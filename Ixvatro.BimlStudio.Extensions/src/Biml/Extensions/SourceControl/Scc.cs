/*
 * Provides shared helpers for classes that drive a source-control command-line tool: the options
 * they were built with, quoting and unquoting of paths for command lines, and launching an
 * external executable. The three RunProcess overloads each pass on to the full one, which starts
 * the program without a shell or window, can capture standard output and error, waits for exit and
 * returns the exit code, or -1 when no program name is given or the program cannot be started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Permissions;
using System.Text;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    /// <summary>
    /// Under Code Access Security, these demands require unrestricted environment permission from
    /// direct callers and from any derived class.
    /// </summary>
    [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
    [EnvironmentPermissionAttribute(SecurityAction.InheritanceDemand, Unrestricted = true)]
    public abstract class Scc
    {
        public SourceControlOptions Options { get; private set; }

        protected Scc(SourceControlOptions options)
        {
            Options = options;
        }

        /// <summary>
        /// Wraps the text in double quotes as given, e.g. C:\a b\x.biml becomes "C:\a b\x.biml", so
        /// a path with spaces stays one argument.
        /// </summary>
        protected static string EnquotePath(string path)
        {
            var sb = new StringBuilder("\"");
            sb.Append(path);
            sb.Append("\"");
            return sb.ToString();
        }

        /// <summary>
        /// Joins each quoted path with a single space and no trailing space, e.g. a and b give "a"
        /// "b"; an empty sequence gives an empty string.
        /// </summary>
        protected virtual string EnquotePaths(IEnumerable<string> paths)
        {
            string result = string.Empty;
            for (int i = 0; i < paths.Count(); i++)
            {
                var path = paths.ElementAt(i);
                result += EnquotePath(path);
                if (i < paths.Count() - 1)
                {
                    result += " ";
                }
            }

            return result;
        }

        /// <summary>
        /// Trims whitespace first, then removes one pair of surrounding quotes only when both ends
        /// have one, e.g. ` "x y" ` gives x y, while "x y stays "x y.
        /// </summary>
        protected static string UnquotePath(string path)
        {
            path = path.Trim();
            if (path.StartsWith("\"", StringComparison.OrdinalIgnoreCase) && path.EndsWith("\"", StringComparison.OrdinalIgnoreCase))
            {
                // remove "
                path = path.Remove(path.Length - 1);

                // remove "
                path = path.Remove(0, 1);
            }

            return path;
        }

        /// <summary>
        /// Nothing is redirected, so the child writes to the inherited console and only the exit
        /// code comes back.
        /// </summary>
        protected static int RunProcess(string sccName, string arguments)
        {
            string output = null;
            string error = null;
            return RunProcess(sccName, arguments, false, ref output, false, ref error);
        }

        /// <summary>
        /// With no working directory, the child starts in the current process's directory.
        /// </summary>
        protected static int RunProcess(string sccName, string arguments, bool redirectOutput, ref string output, bool redirectError, ref string error)
        {
            return RunProcess(sccName, arguments, redirectOutput, null, ref output, redirectError, ref error);
        }

        /// <summary>
        /// When a stream is not redirected its ref argument is left as passed for output, while
        /// error is set to an empty string; on a -1 return both are left untouched.
        /// </summary>
        protected static int RunProcess(string sccName, string arguments, bool redirectOutput, string workingDirectory, ref string output, bool redirectError, ref string error)
        {
            var errorStringBuilder = new StringBuilder();

            var process = new Process();

            if (string.IsNullOrEmpty(sccName))
            {
                return -1;
            }

            try
            {
                // Set before Start so the child process sees it (replacing any inherited value).
                process.StartInfo.EnvironmentVariables["TF_AUTO_SAVE_CREDENTIALS"] = "0";
                process.StartInfo.FileName = sccName;
                process.StartInfo.Arguments = arguments;
                process.StartInfo.CreateNoWindow = true;
                // Shell execution must be off for stream redirection and for the environment
                // variable set above to take effect.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = redirectOutput;
                process.StartInfo.RedirectStandardError = redirectError;
                if (!string.IsNullOrWhiteSpace(workingDirectory))
                {
                    process.StartInfo.WorkingDirectory = workingDirectory;
                }
                process.Start();

                // Error lines are appended with no separator between them, so multi-line error
                // text arrives run together. Error reading begins before standard output is read
                // to the end, so a child filling the error pipe cannot block.
                if (redirectError)
                {
                    process.ErrorDataReceived += (sender, args) => errorStringBuilder.Append(args.Data);
                    process.BeginErrorReadLine();
                }

                if (redirectOutput)
                {
                    // Blocks until the child closes its standard output, which normally happens
                    // when it exits.
                    output = process.StandardOutput.ReadToEnd();
                }

                // The parameterless wait also waits for the asynchronous error handler to finish,
                // so the error text read next is complete.
                process.WaitForExit();
                var exitCode = process.ExitCode;
                error = errorStringBuilder.ToString();
                return exitCode;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Catch the case where the application could not be found
                // at the location specified in the sccName variable.
                return -1;
            }
            finally
            {
                // Runs on both the normal and the exception path, releasing the process handle;
                // the early -1 return above happens before the try and skips it.
                process.Close();
            }
        }
    }
}
