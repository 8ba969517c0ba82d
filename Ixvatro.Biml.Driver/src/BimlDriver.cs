/*
 * Implements the command-line entry point that turns arguments and response files into one
 * BimlCompilerOptions instance, sets up licensing and global build settings from it, and hands the
 * inputs to a BimlRunner. GetOptions builds an OptionSet whose handlers write straight into the
 * options instance it is given. Main calls it once for the command line, once per response-file
 * line, and once more inside RemoveDuplicateListItems. Response-file values are merged into the
 * command-line options line by line. The command line is then applied again and string lists are
 * deduplicated before the build settings are initialized. Diagnostics go to one
 * ValidationReporter, also handed to the runner, whose error and warning counts become the
 * negative exit code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixvatro.Biml.Driver.Properties;
using Ixvatro.Biml.Engine;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.LicenseKeys;
using Ixvatro.Utility.Options;

namespace Ixvatro.Biml.Driver
{
    /// <summary>
    /// The BimlDriver is implemented in the Driver project to execute Biml
    /// transformations for either direct use or via an MSBuild adapter.
    /// 
    /// If Biml uses external DLLs that are not automatically included in 
    /// &ltArtifacts>\net45\minimal\*.dll, these must also be deployed to the 
    /// Driver directory in order to be used during Biml resolution.
    /// </summary>
    public static class BimlDriver
    {
        /// <summary>
        /// Returns 0 on a clean run and -1 when help is shown or a command line or response-file
        /// line fails to parse. Otherwise it returns minus the number of errors, plus warnings
        /// under --warnAsError. The steps run in a fixed order: assembly resolver and product mode,
        /// parse, help check, response-file merge, command-line reapply with deduplication, default
        /// target path, license key, warning level, global build settings, then the run.
        /// </summary>
        public static int Main(string[] args)
        {
            // Add dynamic loading for downstream builds.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;

            // Runs after the resolver is hooked up and before any options are parsed, so the
            // product mode is already set when a license key is applied further down.
            LicensedFeatureManager.GetInstance().SetProductMode("BimlStudio");

            // This single reporter serves the whole run: parse errors, response-file problems and
            // the fatal-exception handler report into it, and the runner's context is built around
            // it. Its Warnings and Errors counts are read at the end for the summary and the exit
            // code.
            var validationReporter = new ValidationReporter(new ConsoleTracer(), true);
            // GetOptions fills this instance in place and returns it. The assignment inside the
            // try block therefore normally refers to the same object, and it is never used after
            // an early help or parse-failure return.
            var options = new BimlCompilerOptions();

            // Logs, at Info severity, the version of the assembly that defines XmlIR before any
            // argument is parsed.
            validationReporter.Report(
                Severity.Info,
                Resources.BimlStart,
                Assembly.GetAssembly(typeof(XmlIR)).GetName().Version);

            // Item1 is the same options instance, or null if OptionSet.Parse threw; Item2 is the
            // OptionSet, kept so its descriptions can be printed as help.
            var result = GetOptions(args, validationReporter, options);

            // A null Item1 (parse failure) and --help both make CheckAndDisplayHelpMenu print
            // usage and return -1. Main then exits before any response file is read or anything is
            // compiled.
            int err = CheckAndDisplayHelpMenu(result.Item1, result.Item2);
            if (err != 0)
            {
                return err;
            }

            // Everything from the response-file merge to the run is guarded, so an exception
            // anywhere is reported and Main still prints the summary and computes an exit code.
            try
            {
                // We need to expand response files first as there's no guarantee
                // these will be expanded by the compiler.            
                options = result.Item1;

                // Response files are expanded in command-line order, and each file line by line.
                // For paths and scalar settings, a later line or file therefore overrides an
                // earlier one.
                foreach (string responseFile in options.ResponseFiles)
                {
                    // A missing or unreadable file is reported as an error but does not stop the
                    // loop; the remaining files are still merged and the build still runs.
                    if (File.Exists(responseFile))
                    {
                        // Every line is handled as its own command line. It is split by
                        // StringHelper.SplitAndRemoveQualifiers with a space separator and a
                        // double-quote qualifier, then parsed into a fresh BimlCompilerOptions, so
                        // only what this line sets differs from the defaults.
                        foreach (string argLine in File.ReadAllLines(responseFile))
                        {
                            // Blank and whitespace-only lines are skipped without parsing, so they
                            // cannot trigger the help check below.
                            if (string.IsNullOrWhiteSpace(argLine))
                            {
                                continue;
                            }

                            // Extract the new arguments in the response file
                            var tempResult = GetOptions(
                                StringHelper.SplitAndRemoveQualifiers(argLine, " ", "\""),
                                validationReporter, new BimlCompilerOptions());

                            // A line that fails to parse or asks for help aborts the whole run
                            // with -1, even though earlier lines were already merged into options.
                            err = CheckAndDisplayHelpMenu(tempResult.Item1, tempResult.Item2);
                            if (err != 0)
                            {
                                return err;
                            }

                            var tempOptions = tempResult.Item1;

                            // Target paths are overwritten only when this line gives a non-blank
                            // value. A line without --targetPath keeps the value from the command
                            // line or an earlier line, and the last line that sets it wins.
                            if (!string.IsNullOrWhiteSpace(tempOptions.TargetPath))
                            {
                                options.TargetPath = tempOptions.TargetPath;
                            }

                            if (!string.IsNullOrWhiteSpace(tempOptions.AdfTargetPath))
                            {
                                options.AdfTargetPath = tempOptions.AdfTargetPath;
                            }

                            if (!string.IsNullOrWhiteSpace(tempOptions.SsisTargetPath))
                            {
                                options.SsisTargetPath = tempOptions.SsisTargetPath;
                            }

                            if (!string.IsNullOrWhiteSpace(tempOptions.FabricTargetPath))
                            {
                                options.FabricTargetPath = tempOptions.FabricTargetPath;
                            }

                            if (!string.IsNullOrWhiteSpace(tempOptions.SsasMultidimensionalTargetPath))
                            {
                                options.SsasMultidimensionalTargetPath = tempOptions.SsasMultidimensionalTargetPath;
                            }

                            if (!string.IsNullOrWhiteSpace(tempOptions.SsasTabularTargetPath))
                            {
                                options.SsasTabularTargetPath = tempOptions.SsasTabularTargetPath;
                            }

                            // Unlike the path checks around it, this uses IsNullOrEmpty, so a
                            // whitespace-only workflow path on a line does replace the current
                            // one.
                            if (!string.IsNullOrEmpty(tempOptions.WorkflowPath))
                            {
                                options.WorkflowPath = tempOptions.WorkflowPath;
                            }

                            if (!string.IsNullOrWhiteSpace(tempOptions.TargetBimlScriptPrecompiledAssemblyPackagePath))
                            {
                                options.TargetBimlScriptPrecompiledAssemblyPackagePath =
                                    tempOptions.TargetBimlScriptPrecompiledAssemblyPackagePath;
                            }

                            // List options are appended, never replaced. Bundles, bundle settings,
                            // sources, includes, templates, profiles and buildOnly entries
                            // accumulate across the command line and every line. Repeats are not
                            // filtered here; RemoveDuplicateListItems later deduplicates the
                            // IList<string> values it finds in options.Options.
                            foreach (string bundle in tempOptions.BundleFiles)
                            {
                                options.BundleFiles.Add(bundle);
                            }

                            foreach (string bundleSettings in tempOptions.BundleSettings)
                            {
                                options.BundleSettings.Add(bundleSettings);
                            }

                            // Source files from a line are added to those already collected, so
                            // inputs can be spread over many lines and files.
                            foreach (string file in tempOptions.SourceFiles)
                            {
                                options.SourceFiles.Add(file);
                            }

                            foreach (string file in tempOptions.IncludeFiles)
                            {
                                options.IncludeFiles.Add(file);
                            }

                            foreach (string file in tempOptions.TemplateFiles)
                            {
                                options.TemplateFiles.Add(file);
                            }

                            foreach (var file in tempOptions.BimlDocSchemaGraphProfiles)
                            {
                                options.BimlDocSchemaGraphProfiles.Add(file);
                            }

                            foreach (string bo in tempOptions.BuildOnly)
                            {
                                options.BuildOnly.Add(bo);
                            }

                            // From here on, scalar settings are copied from a fresh
                            // BimlCompilerOptions parsed for this line alone, but only when the
                            // line's value differs from the default, so values from earlier lines
                            // are kept when this line does not mention them.
                            var defaultOptions = new BimlCompilerOptions();
                            // Example: if the command line passes --buildDocumentation and a later
                            // line omits it, the line's value equals
                            // defaultOptions.BuildDocumentation, so PickLineValue returns the
                            // current value. A line that explicitly gives the default value cannot
                            // override an earlier non-default one.
                            options.BuildDocumentation = PickLineValue(options.BuildDocumentation, tempOptions.BuildDocumentation, defaultOptions.BuildDocumentation);
                            options.DocumentationOutputPath = PickLineValue(options.DocumentationOutputPath, tempOptions.DocumentationOutputPath, defaultOptions.DocumentationOutputPath);
                            options.DocumentationSettings = PickLineValue(options.DocumentationSettings, tempOptions.DocumentationSettings, defaultOptions.DocumentationSettings);
                            options.DocumentationTemplate = PickLineValue(options.DocumentationTemplate, tempOptions.DocumentationTemplate, defaultOptions.DocumentationTemplate);
                            // Product versions follow the same rule, so a line that does not
                            // mention a version leaves the one chosen by --version on the command
                            // line or an earlier line.
                            options.SqlVersion = PickLineValue(options.SqlVersion, tempOptions.SqlVersion, defaultOptions.SqlVersion);
                            options.AdfVersion = PickLineValue(options.AdfVersion, tempOptions.AdfVersion, defaultOptions.AdfVersion);
                            options.SsisVersion = PickLineValue(options.SsisVersion, tempOptions.SsisVersion, defaultOptions.SsisVersion);
                            options.SsasVersion = PickLineValue(options.SsasVersion, tempOptions.SsasVersion, defaultOptions.SsasVersion);
                            options.SsasTabularVersion = PickLineValue(options.SsasTabularVersion, tempOptions.SsasTabularVersion, defaultOptions.SsasTabularVersion);
                            options.SsisDeploymentModel = PickLineValue(options.SsisDeploymentModel, tempOptions.SsisDeploymentModel, defaultOptions.SsisDeploymentModel);
                            options.CleanOutputFolder = PickLineValue(options.CleanOutputFolder, tempOptions.CleanOutputFolder, defaultOptions.CleanOutputFolder);
                            options.WarnAsError = PickLineValue(options.WarnAsError, tempOptions.WarnAsError, defaultOptions.WarnAsError);
                            options.Warn = PickLineValue(options.Warn, tempOptions.Warn, defaultOptions.Warn);
                            options.PackageConfigurationPath = PickLineValue(options.PackageConfigurationPath, tempOptions.PackageConfigurationPath, defaultOptions.PackageConfigurationPath);
                            options.BuildOnlyWithDependencies = PickLineValue(options.BuildOnlyWithDependencies, tempOptions.BuildOnlyWithDependencies, defaultOptions.BuildOnlyWithDependencies);
                            options.TransformationScriptSettings = PickLineValue(options.TransformationScriptSettings, tempOptions.TransformationScriptSettings, defaultOptions.TransformationScriptSettings);
                            options.TransformationScriptResourceAssembly = PickLineValue(options.TransformationScriptResourceAssembly, tempOptions.TransformationScriptResourceAssembly, defaultOptions.TransformationScriptResourceAssembly);
                            options.TransformationScriptBundle = PickLineValue(options.TransformationScriptBundle, tempOptions.TransformationScriptBundle, defaultOptions.TransformationScriptBundle);
                            options.SsisEncryptionPassword = PickLineValue(options.SsisEncryptionPassword, tempOptions.SsisEncryptionPassword, defaultOptions.SsisEncryptionPassword);
                            options.SsisExternalColumnsQueryTimeout = PickLineValue(options.SsisExternalColumnsQueryTimeout, tempOptions.SsisExternalColumnsQueryTimeout, defaultOptions.SsisExternalColumnsQueryTimeout);
                            options.ImportSsis = PickLineValue(options.ImportSsis, tempOptions.ImportSsis, defaultOptions.ImportSsis);
                            options.EnableBimlFlex = PickLineValue(options.EnableBimlFlex, tempOptions.EnableBimlFlex, defaultOptions.EnableBimlFlex);
                            options.DisableAuthTokenCache = PickLineValue(options.DisableAuthTokenCache, tempOptions.DisableAuthTokenCache, defaultOptions.DisableAuthTokenCache);

                            // Like the target paths, and unlike the scalar settings above, the
                            // import options path is copied only when this line gives a non-blank
                            // value.
                            if (!string.IsNullOrWhiteSpace(tempOptions.ImportSsisOptionsPath))
                            {
                                options.ImportSsisOptionsPath = tempOptions.ImportSsisOptionsPath;
                            }

                            // Copy any options not specified in the OptionSet through to the main option bundle
                            foreach (var option in tempOptions.Options)
                            {
                                // The loop visits every entry in the line's Options. A null value
                                // is not treated as a collection, so it passes on to the checks
                                // below. It is skipped only when defaultOptions.Options holds the
                                // same key with a null value; otherwise it overwrites the earlier
                                // value.
                                if (option.Value != null &&
                                    typeof(System.Collections.ICollection).IsAssignableFrom(option.Value.GetType()))
                                {
                                    // Collections were already added above if defined in the parent RSP - don't
                                    // overwrite any defined in the parent and continue to loop.
                                    continue;
                                }

                                // WarnAsError is handled explicitly above, do not overwrite
                                // any defined in the parent and continue to loop.
                                if (option.Key == "WarnAsError")
                                {
                                    continue;
                                }

                                // A blank string (a path this line did not give) keeps the value of
                                // an earlier line, as the path checks above intend.
                                if (option.Value is string text && string.IsNullOrWhiteSpace(text) && options.Options.ContainsKey(option.Key))
                                {
                                    // A blank string for a key that options does not yet hold
                                    // falls through to the default check below rather than being
                                    // skipped here.
                                    continue;
                                }

                                // A setting this line left at its default keeps the value of an
                                // earlier line, as the scalar settings above do.
                                if (defaultOptions.Options.ContainsKey(option.Key) && Equals(option.Value, defaultOptions.Options[option.Key]))
                                {
                                    // Equals here is the static object.Equals, so two nulls match
                                    // and boxed values compare with their own Equals. Keys that
                                    // defaultOptions.Options lacks never take this branch and are
                                    // always copied.
                                    continue;
                                }

                                // Whatever remains is written by key. When two lines both give a
                                // non-default value for the same key, the later line's value
                                // replaces the earlier one.
                                options.Options[option.Key] = option.Value;
                            }
                        }
                    }
                    else
                    {
                        validationReporter.Report(
                            null,
                            Severity.Error,
                            "Could not access response file: " + responseFile,
                            "Specify a valid response file path to which you have access.");
                    }
                }

                // Validate that file paths stored in lists did not come in multiple times
                RemoveDuplicateListItems(validationReporter, args, options);

                // Runs after RemoveDuplicateListItems has applied the command line again, so a
                // --targetPath given there wins over response files. When no target path was given
                // anywhere, the full path of the current working directory is used.
                options.TargetPath = options.TargetPath.IsNullOrWhiteSpace() ? Path.GetFullPath(".") : options.TargetPath;

                // The key comes from the command line or the last response-file line that set it,
                // and is handed to the license manager only when non-blank. A blank key is not set
                // here but is still passed to RunBiml below.
                if (!string.IsNullOrWhiteSpace(options.LicenseKey))
                {
                    var manager = LicenseManager.GetInstance();
                    manager.SetNewLicenseKey(
                        options.LicenseKey,
                        validationReporter,
                        "Ixvatro.Biml.Driver");
                }

                // The warning level comes from --warn, which ParseInteger reads with bounds 0 and
                // 4. It is applied only now, so messages reported while parsing and merging use
                // the reporter's initial level.
                validationReporter.WarningLevel = options.Warn;

                // Global build settings are initialized once from the merged options, before the
                // runner is built. The deployment model enum is reduced to a bool that is true
                // only for ProjectDeployment.
                AstRootNode.GlobalBuildSettings.Initialize(
                    options.Options,
                    options.SqlVersion,
                    options.SsasVersion,
                    options.SsasTabularVersion,
                    options.AdfVersion,
                    options.SsisVersion,
                    options.AdfBuildMode,
                    options.DdlBuildMode,
                    options.SsisDeploymentModel == SsisDeploymentModel.ProjectDeployment);

                // The runner receives the merged lists and the full Options dictionary, and its
                // context is created around the same validationReporter whose counts drive the
                // summary and exit code.
                var runner = new BimlRunner(
                    new RunnableContext(validationReporter),
                    options.WorkflowPath,
                    options.BundleFiles,
                    options.BundleSettings,
                    options.SourceFiles,
                    options.IncludeFiles,
                    options.TemplateFiles,
                    options.BimlDocSchemaGraphProfiles,
                    options.EnableBimlFlex,
                    options.Options);
                    
                // RunBiml is the last step in the try block; anything it throws is caught below
                // instead of ending the process.
                runner.RunBiml(options.LicenseKey);
            }
            catch (Exception e)
            {
                // File and text arguments are null and the line and column are -1, as the failure
                // has no source location. The message appends the exception's ToString, which
                // includes its stack trace.
                validationReporter.Report(
                    null,
                    null,
                    -1,
                    -1,
                    Severity.Error,
                    e,
                    "One or more fatal errors were encountered:" + e,
                    null);
            }

            // Example: 2 warnings and 1 error give -3 with --warnAsError and -1 without, and a
            // clean run gives 0. The value is computed before the summary and the machine-code
            // step, so a failure to read the machine code does not change it.
            err = options.WarnAsError
                ? (validationReporter.Warnings.Count + validationReporter.Errors.Count) * -1
                : validationReporter.Errors.Count * -1;

            // The summary is printed on every path that reaches this point, including after a
            // fatal exception. It is not printed when Main returned early for help or a parse
            // error.
            validationReporter.Report(
                new ValidationItem
                {
                    Severity = Severity.Info,
                    Message = string.Format(
                        CultureInfo.InvariantCulture,
                        "Biml compilation complete.{2}\tWarnings:{0}{2}\tErrors:{1}",
                        validationReporter.Warnings.Count,
                        validationReporter.Errors.Count,
                        Environment.NewLine)
                });
            // --displayMachineCode is honoured only after the build attempt. A failure to read the
            // code is caught and reported at Error severity without rethrowing.
            if (options.DisplayMachineCode)
            {
                try
                {
                    validationReporter.Report(new ValidationItem
                        {
                            Severity = Severity.Info,
                            Message = "Machine Code: " + LicenseManager.GetInstance().LicenseKey.GetMachineCode()
                        }
                    );
                }
                catch (Exception)
                {
                    validationReporter.Report(new ValidationItem
                        {
                            Severity = Severity.Error,
                            Message = "Unable to display machine code"
                        }
                    );
                }
            }
            return err;
        }

        private static T PickLineValue<T>(T current, T lineValue, T defaultValue)
        {
            return EqualityComparer<T>.Default.Equals(lineValue, defaultValue) ? current : lineValue;
        }

        /// <summary>
        /// Parses the original args again into mainOptions. Values given on the command line
        /// therefore overwrite what response files set, and command-line list entries are appended
        /// a second time. A parse error here is reported, but its result is ignored and the build
        /// continues. Response files are not expanded again, because the expansion loop has already
        /// run.
        /// </summary>
        private static void RemoveDuplicateListItems(
            ValidationReporter validationReporter, string[] args, BimlCompilerOptions mainOptions)
        {
            // Replacements are collected first and written after the loop, so mainOptions.Options
            // is not modified while it is being enumerated.
            var cleanupResults = new List<KeyValuePair<string, object>>();
            // Apply the primary parameters so that the staged option wins
            GetOptions(args, validationReporter, mainOptions);
            foreach (var option in mainOptions.Options)
            {
                // The as-cast matches only values that implement IList<string>; values of any
                // other type, including other collection types, are left unchanged.
                var list = option.Value as IList<string>;
                if (list != null)
                {
                    // Keeps each first occurrence in order, so [a.biml, b.biml, a.biml] becomes
                    // [a.biml, b.biml]. Distinct uses the default string comparison, so paths that
                    // differ only in case, or in relative versus full form, are both kept.
                    var newList = list.Distinct().ToList();
                    cleanupResults.Add(new KeyValuePair<string, object>(option.Key, newList));
                }
            }
            foreach (var res in cleanupResults)
            {
                mainOptions.Options[res.Key] = res.Value;
            }
        }

        /// <summary>
        /// Returns -1 and writes usage to the console when options is null, which is how GetOptions
        /// signals a parse failure, or when --help was given; otherwise it returns 0. The usage
        /// line starts with the AppDomain friendly name, followed by the OptionSet's own option
        /// descriptions.
        /// </summary>
        private static int CheckAndDisplayHelpMenu(BimlCompilerOptions options, OptionSet optionSet)
        {
            if (options == null || options.GetHelp)
            {
                Console.WriteLine("{0} [filenames] <Options>", AppDomain.CurrentDomain.FriendlyName);
                optionSet.WriteOptionDescriptions(Console.Out);

                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Builds the full OptionSet on every call. Each handler closes over the options argument,
        /// so parsing mutates that caller-supplied instance and the same instance is returned.
        /// Flags without '=' map a present switch to true through v != null, and per the help texts
        /// a trailing '-' disables them. Names joined by '|' are aliases, and '&lt;&gt;' receives
        /// bare arguments, which go to ProcessSourceFiles.
        /// </summary>
        public static Ixvatro.Utility.Tuples.Tuple<BimlCompilerOptions, OptionSet> GetOptions(
            IEnumerable<string> args, ValidationReporter validationReporter, BimlCompilerOptions options)
        {
            //OptionSet as seen by the console.
            var set =
                new OptionSet()
                    .Add("licenseKey=",
                        "Provide the license key provided by Ixvatro to activate the Biml Compiler.  You only need to run Biml Compiler with this option once per user login.",
                        v => options.LicenseKey = v)
                    .Add("licenceKey=",
                        "Provide the license key provided by Ixvatro to activate the Biml Compiler.  You only need to run Biml Compiler with this option once per user login. This is for the alternate spelling of license.",
                        v => options.LicenseKey = v)
                    .Add(
                        "displayMachineCode",
                        "Display the machine code for this machine.  This code can be provided to Ixvatro to generate an offline product key for use behind firewalls or in other scenarios where this machine will be disconnected from the internet for prolonged periods of time.",
                        v => options.DisplayMachineCode = v != null)
                    .Add("buildDocumentation",
                        "Attempt to build documentation for the solution. To disable use --buildDocumentation-",
                        v => options.BuildDocumentation = v != null)
                    .Add("docOutputPath=",
                        "Specify the path at which the documentation will be generated. The default is 'documentation.'",
                        v => options.DocumentationOutputPath = v)
                    .Add("docSettings=",
                        "Specify a settings.bimldoc file that will determine how fields are rendered in the generated documentation.",
                        v => options.DocumentationSettings = v)
                    .Add("docTemplate=",
                        "Specify a template.bimldoc file that will determine the style of the generated documentation.",
                        v => options.DocumentationTemplate = v)
                    .Add("cleanOutputFolder",
                        "Attempt to delete all files in the output folder for each project before emitting new package. To disable use --cleanOutputFolder-",
                        v => options.CleanOutputFolder = v != null)
                    .Add("transformationScriptSettings=",
                        "Advanced Feature: Specify a custom Transformer BimlScript settings file with additional BimlScript files to run during build. Can be either a file path or a filename within a custom resource assembly. Path is relative to the Biml Compiler installation directory. Default: CustomTransformations.xml",
                        v => options.TransformationScriptSettings = v)
                    .Add("transformationScriptResourceAssembly=",
                        "Advanced Feature: Specify a custom resource assembly with additional Transformer BimlScript files to run during build. Path is relative to the Biml Compiler installation directory. Default: CustomTransformations.dll",
                        v => options.TransformationScriptResourceAssembly = v)
                    .Add("transformationScriptBundle=",
                        "Advanced Feature: Specify a Biml bundle with additional Transformer BimlScript files to run during build. Path is relative to the Biml Compiler installation directory.",
                        v => options.TransformationScriptBundle = v)
                    .Add("warnAsError",
                        "Warnings will fail compilation.",
                        v => options.WarnAsError = v != null)
                    .Add("warn=",
                        "Specifies the level of warnings that will be displayed. 0 will cause all warnings to be suppressed.",
                        v
                            => options.Warn = options.ParseInteger("warn", v, 0, 4))
                    .Add("t|targetPath=",
                        "Specifies the target path for the generated packages and files.",
                        v => options.TargetPath = v)
                    .Add("adfTargetPath=",
                        "Specifies the target path for the generated ADF files. This setting will override the targetPath setting for ADF files only.",
                        v => options.AdfTargetPath = v)
                    .Add("ssisTargetPath=",
                        "Specifies the target path for the generated SSIS files. This setting will override the targetPath setting for SSIS files only.",
                        v => options.SsisTargetPath = v)
                    .Add("fabricTargetPath=",
                        "Specifies the target path for the generated Microsoft Fabric files. This setting will override the targetPath setting for Microsoft Fabric files only.",
                        v => options.FabricTargetPath = v)
                    .Add("ssasMultidimensionalTargetPath=",
                        "Specifies the target path for the generated SSAS multidimensional files. This setting will override the targetPath setting for SSAS multidimensional files only.",
                        v => options.SsasMultidimensionalTargetPath = v)
                    .Add("ssasTabularTargetPath=",
                        "Specifies the target path for the generated SSAS tabular files. This setting will override the targetPath setting for SSAS tabular files only.",
                        v => options.SsasTabularTargetPath = v)
                    .Add("tempPath=",
                        "Specifies the temp path that will be used for intermediate assets during the build process.",
                        v => options.TempPath = v)
                    .Add("w|workflowPath=",
                        "The directory which includes your Biml Compiler Workflow Files.",
                        v => options.WorkflowPath = v)
                    .Add("v|version=", "The version for each product. Valid Values are 2005, 2008, 2008R2, 2012, 2014, 2016, and 2017. Versions may also be prefixed with Ssis/Ssas/Sql for Integration Services, Analysis Services, or SQL Server respectively. ADF Versions can be specified as AdfNative or AdfFabric. Example: --version=2008 --version Ssas2005",
                        v => options.ParseVersionString(v))
                    .Add("adfBuildMode=",
                        "The method or methods that should be used to emit the JSON code for Azure Data Factory (ADF) objects defined in the project. Options include None, ArmTemplate, and MultipleJsonFiles. Multiple values can be specified separated by commas.",
                        v => options.ParseAdfBuildModeString(v))
                    .Add("ddlBuildMode=",
                        "The method or methods that should be used to emit the DDL for relational objects defined in the project. Options include None, SsisPackages, SingleSqlFile, and MultipleSqlFiles. Multiple values can be specified separated by commas.",
                        v => options.ParseDdlBuildModeString(v))
                    .Add("i|include=",
                        "The XML files or directories which need to be included to process the source XML file. To include more than one file or directory, include a separate --include option for each file or directory.",
                        v => options.IncludeFiles.Add(v))
                    .Add("p|template=",
                        "The XML files or directories which need to be included to process the template  XML file. To include more than one file or directory, include a separate --template option for each file or directory.",
                        v => options.TemplateFiles.Add(v))
                    .Add("sgp|bimlDocSchemaGraphProfile=", "The Biml files that will be used to compute JSON that is supplied to the documentation schema graph functionality. These files enable the user to customize the way projects are rendered in the schema graph. To include more than one file, include a separate --bimlDocSchemaGraphProfile option for each file or directory.",
                        v => options.BimlDocSchemaGraphProfiles.Add(v))
                    .Add("b|buildOnly=",
                        "Advanced Feature: When used, only the object in with the specific scoped name will be emitted. Since multiple items of different types (such as Tables or Packages) can share a scoped name, you can optionally pass a :<AssemblyQualifiedName> after this parameter. Otherwise all items with this scoped name will be built. All other Biml nodes will be treated as Includes. To build more than one item, include a separate --buildOnly option for each item. Option is useful for scenarios where you are using a Response File or MSBuild script but only want to compile a single file. Example --buildOnly=MyPackageName",
                        v => options.BuildOnly.Add(v))
                    .Add("buildOnlyWithDependencies=",
                        "Advanced Feature: When --buildOnlyWithDependencies is set, the Biml Compiler will inspect the object for any dependencies (such as Table References or other packages called in ExecutePackage) and compile them as well. To disable use --buildOnlyWithDependencies-. Default is (False)",
                        v => options.BuildOnlyWithDependencies = v != null)
                    .Add("bundle=",
                        "A Biml bundle to include in the compilation.",
                        v => options.BundleFiles.Add(v))
                    .Add("bundleSetting=",
                        "A Biml bundle setting file to apply to the corresponding Biml bundle file.",
                        v => options.BundleSettings.Add(v))
                    .Add("s|source=",
                        "The Biml and BSPCAP files to compile. Equivalent to specifying the files without an option. Example: -i i.biml s1.biml s2.biml is equivalent to -i i.biml -s s1.biml -s s2.biml",
                        v => options.SourceFiles.Add(v))
                    .Add("@|r|responseFiles=",
                        "Response files for automatic compilation.",
                        v => options.ResponseFiles.Add(v))
                    .Add("packageConfigurationPath=",
                        "The path where SSIS Xml Package Configuration files will be eventually located. Default: C:\\PackageConfigurations",
                        v => options.PackageConfigurationPath = v)
                    .Add("ssisEncryptionPassword=",
                        "A global setting for the password that should be used for all password-based encryption in generated SSIS packages and projects.",
                        v => options.SsisEncryptionPassword = v)
                    .Add("ssisDeploymentModel=",
                        "The deployment model used by SSIS 2012 and later versions - either Package deployment or Project deployment.",
                        v => options.ParseSsisDeploymentModelString(v))
                    .Add("ssisExternalColumnsQueryTimeout=",
                        "A global setting for the time out in seconds that should be used when connecting to external data sources to extract external column metadata for SSIS data flows.  Specifying zero indicates no time out.  Specifying no value will result in using the time out specified in the connection string (or the default for the database provider if none is specified).",
                        v => options.SsisExternalColumnsQueryTimeout = BimlCompilerOptions.ParseInt(v))
                    .Add("importSsis",
                        "Import SSIS assets and write them to Biml files using the options specified in the JSON file residing at the importSsisOptionsPath location. To disable, use --importSsis-",
                        v => options.ImportSsis = v != null)
                    .Add("importSsisOptionsPath=",
                        "Location of the JSON file that specifies all options for an SSIS import.",
                        v => options.ImportSsisOptionsPath = v)
                    .Add("targetBimlScriptPrecompiledAssemblyPackagePath=",
                        "The file path where a BimlScript PreCompiled Assembly Package (BSPCAP) for the BimlScript files specified in this build will be written.",
                        v => options.TargetBimlScriptPrecompiledAssemblyPackagePath = v)
                    .Add("enableBimlFlex",
                        "Include the BimlFlex bundle in this build. To disable use --enableBimlFlex-",
                        v => options.EnableBimlFlex = v != null)
                    .Add("disableAuthTokenCache",
                        "Force the multi-factor authentication prompts to be issued for every build rather than attempting to use the system access token cache. To disable (and use the access token cache) use --disableAuthTokenCache-",
                        v => options.DisableAuthTokenCache = v != null)
                    .Add("o|option=",
                        "Additional compiler options which can be passed through to templates. Advanced Feature. Use single quote (') to quote values if necessary.",
                        v => BimlCompilerOptions.ParseOptionsList(v, options.Options))
                    .Add("<>",
                        "The Biml files to compile. Equivalent to specifying the files without an option, e.g. -i i.biml s1.biml s2.biml is equivalent to -i i.biml -s s1.biml -s s2.biml",
                        v => options.ProcessSourceFiles(v))
                    .Add("?|h|help",
                        "Show help.",
                        v => options.GetHelp = v != null);

            try
            {
                // Repeatable options such as include, template, bundle, bundleSetting, source and
                // buildOnly add an entry for each occurrence. Scalar options overwrite, so when an
                // option appears twice, the handler that runs last determines the value.
                set.Parse(args);
            }
            catch (Exception e)
            {
                // The parse error has no file or position, so empty strings and zeros are passed
                // for them, and the exception is attached to the report.
                validationReporter.Report(
                    string.Empty,
                    string.Empty,
                    0,
                    0,
                    Severity.Error,
                    e,
                    "Exception processing command line parameters",
                    string.Empty);

                // A null Item1 is the failure signal that CheckAndDisplayHelpMenu checks. The
                // OptionSet is still returned so the help text can be printed, and any values set
                // before the exception stay on the caller's instance.
                return new Ixvatro.Utility.Tuples.Tuple<BimlCompilerOptions, OptionSet>(null, set);
            }

            return new Ixvatro.Utility.Tuples.Tuple<BimlCompilerOptions, OptionSet>(options, set);
        }

        /// <summary>
        /// Called when the runtime cannot resolve an assembly. The requested display name is
        /// reduced to its simple name, and '&lt;name&gt;.dll' is loaded from the directory of the
        /// executing assembly; version, culture and public key token are not checked. Any
        /// exception, such as a missing file, is swallowed and null is returned, leaving the load
        /// failure to the runtime.
        /// </summary>
        private static Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                var assemblyName = new AssemblyName(args.Name);
                return Assembly.LoadFrom(Path.Combine(GetBinarySourceLocation(), (assemblyName.Name + ".dll")));
            }
            catch (Exception)
            {
                // Swallow these for now.
            }

            return null;
        }
        
        /// <summary>
        /// Converts the executing assembly's CodeBase, a file URI, to a local path with
        /// Uri.LocalPath, which decodes escaped characters such as %20, and returns the directory
        /// part.
        /// </summary>
        private static string GetBinarySourceLocation()
        {
            var uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(uri.LocalPath);
        }
    }
}
