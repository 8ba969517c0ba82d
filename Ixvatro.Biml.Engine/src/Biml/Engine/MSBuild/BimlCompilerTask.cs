/*
 * Implements an MSBuild task that turns its task parameters into a BimlCompilerOptions object and
 * then runs the Biml engine through BimlRunner. Execute copies scalar settings, parses the mode
 * and version strings, resolves each item group (bundles, bundle settings, schema graph profiles,
 * templates, includes, sources) to full paths, and applies a license key. It then initializes the
 * global build settings before starting the run. Messages and failures go to one
 * ValidationReporter wrapped in a RunnableContext. The task succeeds only when the reporter's
 * error count, plus its warning count when warnings are treated as errors, is zero.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.LicenseKeys;
using Ixvatro.Utility.Validation;

namespace Ixvatro.Biml.Engine.MSBuild
{
    /// <summary>
    /// Each public property is an MSBuild task parameter; Execute reads them once per run, and
    /// unset strings or null item arrays leave the matching compiler option at its own default.
    /// </summary>
    public class BimlCompilerTask : Task
    {
        #region Properties

        /// <summary>
        /// Required by MSBuild, but Execute still skips it when it is blank, so TargetPath is then
        /// left unassigned.
        /// </summary>
        [Required]
        public string OutputPath { get; set; }
        public string AdfOutputPath { get; set; }
        public string SsisOutputPath { get; set; }
        public string FabricOutputPath { get; set; }
        public string SsasMultidimensionalOutputPath { get; set; }
        public string SsasTabularOutputPath { get; set; }
        public string TempPath { get; set; }
        public string WorkflowPath { get; set; }
        /// <summary>
        /// When true, this is copied to the options together with the BuildOnly list; the BuildOnly
        /// entries are added as raw strings, without path resolution.
        /// </summary>
        public bool BuildOnlyWithDependencies { get; set; }
        public string[] BuildOnly { get; set; }
        /// <summary>
        /// Required by MSBuild; each item spec is resolved to a full path before it is added to
        /// SourceFiles.
        /// </summary>
        [Required]
        public ITaskItem[] Sources { get; set; }
        public ITaskItem[] Includes { get; set; }
        public ITaskItem[] Templates { get; set; }
        public ITaskItem[] BimlDocSchemaGraphProfiles { get; set; }
        public ITaskItem[] Bundles { get; set; }
        public ITaskItem[] BundleSettings { get; set; }
        public string SsisDeploymentModel { get; set; }
        public string SqlVersion { get; set; }
        public string SsasVersion { get; set; }
        public string SsasTabularVersion { get; set; }
        public string AdfVersion { get; set; }
        public string SsisVersion { get; set; }
        public string AdfBuildMode { get; set; }
        public string DdlBuildMode { get; set; }
        /// <summary>
        /// Defaults to true in the constructor, so by default any warning makes Execute return
        /// false.
        /// </summary>
        public bool WarnAsError { get; set; }
        /// <summary>
        /// Copied to the options and then used as the reporter's WarningLevel; the constructor sets
        /// it to 4.
        /// </summary>
        public int Warn { get; set; }
        public bool BuildDocumentation { get; set; }
        public string DocumentationOutputPath { get; set; }
        public string DocumentationSettings { get; set; }
        public string DocumentationTemplate { get; set; }
        public bool CleanOutputFolder { get; set; }
        public string PackageConfigurationPath { get; set; }
        public string SsisEncryptionPassword { get; set; }
        /// <summary>
        /// int.MinValue is a sentinel meaning "not supplied", which leaves the compiler option's
        /// own timeout in place.
        /// </summary>
        public int SsisExternalColumnsQueryTimeout { get; set; }
        public string BimlFrameworkBundleFilePath { get; set; }
        public string BimlFrameworkFilePath { get; set; }
        public string TransformationScriptSettings { get; set; }
        public string TransformationScriptResourceAssembly { get; set; }
        public string TransformationScriptBundle { get; set; }
        public bool ImportSsis { get; set; }
        public string ImportSsisOptionsPath { get; set; }
        /// <summary>
        /// Takes precedence over a "LicenseKey" entry in the options dictionary; see the key
        /// handling in Execute.
        /// </summary>
        public string LicenseKey { get; set; }
        public string TargetBimlScriptPrecompiledAssemblyPackagePath { get; set; }
        /// <summary>
        /// A single string parsed by BimlCompilerOptions.ParseOptionsList into the options
        /// dictionary just before the run starts.
        /// </summary>
        public string Options { get; set; }
        public bool EnableBimlFlex { get; set; }
        public bool DisableAuthTokenCache { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Sets the defaults MSBuild leaves alone when a parameter is not given in the project
        /// file.
        /// </summary>
        public BimlCompilerTask()
        {
            // Switches the process-wide licensed feature manager into the "BimlStudio" product
            // mode before any compilation happens.
            LicensedFeatureManager.GetInstance().SetProductMode("BimlStudio");

            Warn = 4;
            WarnAsError = true;
            CleanOutputFolder = true;
            BuildDocumentation = false;
            // Sentinel value; Execute copies the timeout only when it differs from int.MinValue.
            SsisExternalColumnsQueryTimeout = int.MinValue;
            DisableAuthTokenCache = false;
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the compiler options from the task parameters, runs the engine, and turns the
        /// reported errors and warnings into MSBuild's boolean result. Exceptions are caught and
        /// reported, so the method itself returns false instead of throwing.
        /// </summary>
        public override bool Execute()
        {
            //Redirect Assembly Load attempts to the local exe bin folder
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;

            // All later diagnostics, including path resolution, licensing and the run itself, go
            // to this one reporter, and its counts decide the return value.
            // MSBuildErrorTracer(this) is given the task instance.
            var rc = new RunnableContext(new ValidationReporter(new MSBuildErrorTracer(this), true));

            try
            {
                // Settings are copied in a fixed order. The string-parsing calls and the item
                // resolution all need rc.ValidationReporter, which is created above.
                var co = new BimlCompilerOptions();

                co.BuildOnlyWithDependencies = BuildOnlyWithDependencies;
                co.CleanOutputFolder = CleanOutputFolder;
                co.EnableBimlFlex = EnableBimlFlex;

                // Example: if the project sets no timeout, the property stays at int.MinValue and
                // this block is skipped; a value of 120 is copied through.
                if (SsisExternalColumnsQueryTimeout != int.MinValue)
                {
                    co.SsisExternalColumnsQueryTimeout = SsisExternalColumnsQueryTimeout;
                }

                co.Warn = Warn;

                co.BuildDocumentation = BuildDocumentation;

                if (!string.IsNullOrWhiteSpace(DocumentationOutputPath))
                {
                    co.DocumentationOutputPath = DocumentationOutputPath;
                }
                if (!string.IsNullOrWhiteSpace(DocumentationSettings))
                {
                    co.DocumentationSettings = DocumentationSettings;
                }
                if (!string.IsNullOrWhiteSpace(DocumentationTemplate))
                {
                    co.DocumentationTemplate=DocumentationTemplate;
                }

                // Each output or temp directory is turned into an absolute path and given two
                // trailing separator characters. For example, "out" with current directory C:\proj
                // becomes "C:\proj\out\\" on Windows.
                if (!string.IsNullOrWhiteSpace(OutputPath))
                {
                    co.TargetPath = Path.GetFullPath(OutputPath) + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrWhiteSpace(AdfOutputPath))
                {
                    co.AdfTargetPath = Path.GetFullPath(AdfOutputPath) + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrWhiteSpace(SsisOutputPath))
                {
                    co.SsisTargetPath = Path.GetFullPath(SsisOutputPath) + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrWhiteSpace(FabricOutputPath))
                {
                    co.FabricTargetPath = Path.GetFullPath(FabricOutputPath) + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrWhiteSpace(SsasMultidimensionalOutputPath))
                {
                    co.SsasMultidimensionalTargetPath = Path.GetFullPath(SsasMultidimensionalOutputPath) + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrWhiteSpace(SsasTabularOutputPath))
                {
                    co.SsasTabularTargetPath = Path.GetFullPath(SsasTabularOutputPath) + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrWhiteSpace(TempPath))
                {
                    co.TempPath = Path.GetFullPath(TempPath) + Path.DirectorySeparatorChar + Path.DirectorySeparatorChar;
                }
                if (!string.IsNullOrWhiteSpace(PackageConfigurationPath))
                {
                    co.PackageConfigurationPath = PackageConfigurationPath;
                }
                
                if (!string.IsNullOrWhiteSpace(SsisEncryptionPassword))
                {
                    co.SsisEncryptionPassword = SsisEncryptionPassword;
                }
                // The mode strings are handed to Parse* methods on the options object instead of
                // being stored raw; blank strings skip parsing entirely.
                if (!string.IsNullOrWhiteSpace(SsisDeploymentModel))
                {
                    co.ParseSsisDeploymentModelString(SsisDeploymentModel);
                }
                if (!string.IsNullOrWhiteSpace(AdfBuildMode))
                {
                    co.ParseAdfBuildModeString(AdfBuildMode);
                }
                if (!string.IsNullOrWhiteSpace(DdlBuildMode))
                {
                    co.ParseDdlBuildModeString(DdlBuildMode);
                }
                // SQL, SSAS, SSAS Tabular, ADF and SSIS version strings all go through the same
                // ParseVersionString call, in this order.
                if (!string.IsNullOrWhiteSpace(SqlVersion))
                {
                    co.ParseVersionString(SqlVersion);
                }
                if (!string.IsNullOrWhiteSpace(SsasVersion))
                {
                    co.ParseVersionString(SsasVersion);
                }
                if (!string.IsNullOrWhiteSpace(SsasTabularVersion))
                {
                    co.ParseVersionString(SsasTabularVersion);

                }
                if (!string.IsNullOrWhiteSpace(AdfVersion))
                {
                    co.ParseVersionString(AdfVersion);
                }
                if (!string.IsNullOrWhiteSpace(SsisVersion))
                {
                    co.ParseVersionString(SsisVersion);
                }
                if (!string.IsNullOrWhiteSpace(TransformationScriptResourceAssembly))
                {
                    co.TransformationScriptResourceAssembly = TransformationScriptResourceAssembly;
                }

                if (!string.IsNullOrWhiteSpace(TransformationScriptBundle))
                {
                    co.TransformationScriptBundle = TransformationScriptBundle;
                }

                // The older BimlFramework paths act as fallbacks. They are written back into the
                // task's own properties, but only when the newer TransformationScript setting is
                // blank, so an explicit setting always wins.
                if (!string.IsNullOrWhiteSpace(BimlFrameworkFilePath) && String.IsNullOrWhiteSpace(TransformationScriptSettings))
                {
                    TransformationScriptSettings = BimlFrameworkFilePath;
                }

                if (!string.IsNullOrWhiteSpace(BimlFrameworkBundleFilePath) && String.IsNullOrWhiteSpace(TransformationScriptBundle))
                {
                    TransformationScriptBundle = BimlFrameworkBundleFilePath;
                }

                // After the fallback above, the inner branch runs only when both
                // TransformationScriptSettings and BimlFrameworkFilePath are blank. In that case
                // TransformationScriptSettings is left unset on the options.
                if (string.IsNullOrWhiteSpace(TransformationScriptSettings))
                {
                    if (!string.IsNullOrWhiteSpace(BimlFrameworkFilePath))
                    {
                        co.TransformationScriptSettings = BimlFrameworkFilePath;
                    }
                    
                }
                else
                {
                    co.TransformationScriptSettings = TransformationScriptSettings;
                }

                // This assignment is unconditional, so it also carries the
                // BimlFrameworkBundleFilePath value filled in by the fallback above.
                co.TransformationScriptBundle = TransformationScriptBundle;

                co.ImportSsis = ImportSsis;

                if (!string.IsNullOrWhiteSpace(ImportSsisOptionsPath))
                {
                    co.ImportSsisOptionsPath = ImportSsisOptionsPath;
                }

                co.DisableAuthTokenCache = DisableAuthTokenCache;

                if (BuildOnly != null)
                {
                    foreach (string importFile in BuildOnly)
                    {
                        co.BuildOnly.Add(importFile);
                    }
                } 

                // Each item spec is resolved against the project file of the calling task node and
                // the executing assembly, with rc.ValidationReporter passed along; the resolved
                // path is what the options receive. The same pattern repeats for every item group
                // below.
                if (Bundles != null)
                {
                    foreach (var bundle in Bundles)
                    {
                        string importFile = bundle.ItemSpec;
                        var fullPath = PathResolver.GetAmbiguousFilePath(
                            "BimlCompilerMsBuildTask", 
                            BuildEngine.ProjectFileOfTaskNode, 
                            Assembly.GetExecutingAssembly(), 
                            null, 
                            importFile, 
                            rc.ValidationReporter);

                        co.BundleFiles.Add(fullPath);
                    }
                }

                if (BundleSettings != null)
                {
                    foreach (var bundle in BundleSettings)
                    {
                        string importFile = bundle.ItemSpec;
                        var fullPath = PathResolver.GetAmbiguousFilePath(
                            "BimlCompilerMsBuildTask",
                            BuildEngine.ProjectFileOfTaskNode,
                            Assembly.GetExecutingAssembly(),
                            null,
                            importFile,
                            rc.ValidationReporter);

                        co.BundleSettings.Add(fullPath);
                    }
                }
                // Schema graph profiles are resolved like bundles and passed to the runner in
                // co.BimlDocSchemaGraphProfiles.
                if (BimlDocSchemaGraphProfiles != null)
                {
                    foreach (var profile in BimlDocSchemaGraphProfiles)
                    {
                        string importFile = profile.ItemSpec;
                        var fullPath = PathResolver.GetAmbiguousFilePath(
                            "BimlCompilerMsBuildTask",
                            BuildEngine.ProjectFileOfTaskNode,
                            Assembly.GetExecutingAssembly(),
                            null,
                            importFile,
                            rc.ValidationReporter);

                        co.BimlDocSchemaGraphProfiles.Add(fullPath);
                    }
                }

                // passedLicenseKey stays null unless a key is found; it is also passed to RunBiml
                // at the end.
                string passedLicenseKey = null;
                // The LicenseKey task parameter is checked first. Only when it is blank does the
                // code look for a non-blank "LicenseKey" string in co.Options. In both cases the
                // key is registered with the LicenseManager singleton and stored on the options.
                if (!string.IsNullOrWhiteSpace(LicenseKey))
                {
                    passedLicenseKey = LicenseKey;
                    LicenseManager.GetInstance().SetNewLicenseKey(passedLicenseKey, rc.ValidationReporter, "Ixvatro.Biml.Engine");
                    co.LicenseKey = passedLicenseKey;
                }
                else
                {
                    // The entry is read with "as string", so a non-string value gives null and is
                    // skipped by the blank check below.
                    if (co.Options.ContainsKey("LicenseKey"))
                    {
                        passedLicenseKey = co.Options["LicenseKey"] as string;

                        if (!string.IsNullOrWhiteSpace(passedLicenseKey))
                        {
                            LicenseManager.GetInstance().SetNewLicenseKey(passedLicenseKey, rc.ValidationReporter, "Ixvatro.Biml.Engine");
                            co.LicenseKey = passedLicenseKey;
                        }
                    }
                }
                // A single path rather than an item group, but it is resolved the same way as the
                // item specs.
                if (!string.IsNullOrWhiteSpace(TargetBimlScriptPrecompiledAssemblyPackagePath))
                {
                    var fullPath = PathResolver.GetAmbiguousFilePath(
                            "BimlCompilerMsBuildTask",
                            BuildEngine.ProjectFileOfTaskNode,
                            Assembly.GetExecutingAssembly(),
                            null,
                            TargetBimlScriptPrecompiledAssemblyPackagePath, 
                            rc.ValidationReporter);
                    
                    co.TargetBimlScriptPrecompiledAssemblyPackagePath = fullPath;
                }

                if (Templates != null)
                {
                    foreach (ITaskItem templateFile in Templates)
                    {
                        string importFile = templateFile.ItemSpec;
                        var fullPath = PathResolver.GetAmbiguousFilePath(
                            "BimlCompilerMsBuildTask", 
                            BuildEngine.ProjectFileOfTaskNode, 
                            Assembly.GetExecutingAssembly(), 
                            null, 
                            importFile, 
                            rc.ValidationReporter);

                        co.TemplateFiles.Add(fullPath);
                    }
                }
                if (Includes != null)
                {
                    foreach (var includeFile in Includes)
                    {
                        string importFile = includeFile.ItemSpec;
                        var fullPath = PathResolver.GetAmbiguousFilePath(
                            "BimlCompilerMsBuildTask", 
                            BuildEngine.ProjectFileOfTaskNode, 
                            Assembly.GetExecutingAssembly(), 
                            null, 
                            importFile, 
                            rc.ValidationReporter);

                        co.IncludeFiles.Add(fullPath);
                    }
                }

                // Sources is checked for null even though it is required, so an empty or missing
                // list simply adds no source files.
                if (Sources != null)
                {
                    foreach (var sourceFile in Sources)
                    {
                        string importFile = sourceFile.ItemSpec;
                        var fullPath = PathResolver.GetAmbiguousFilePath(
                            "BimlCompilerMsBuildTask", 
                            BuildEngine.ProjectFileOfTaskNode, 
                            Assembly.GetExecutingAssembly(), 
                            null, 
                            importFile, 
                            rc.ValidationReporter);

                        co.SourceFiles.Add(fullPath);
                    }
                }

                // Options are parsed into co.Options here; the dictionary is later passed to both
                // GlobalBuildSettings.Initialize and BimlRunner.
                if (!string.IsNullOrWhiteSpace(Options))
                {
                    BimlCompilerOptions.ParseOptionsList(Options, co.Options);
                }

                // Logs the start message with the executing assembly's version; the
                // null-conditional leaves only the message and a trailing space when the version
                // is null.
                rc.ValidationReporter.Report(Severity.Info, Properties.Resources.BimlCompilerStart + " " +
                    Assembly.GetExecutingAssembly().GetName().Version?.ToString());

                rc.ValidationReporter.Report(Severity.Info, "Options:" + co);
                // The reporter's warning level is set only now, so messages reported earlier in
                // Execute were raised before this level applied.
                rc.ValidationReporter.WarningLevel = co.Warn;

                // Global build settings must be initialized before the runner is created. The
                // final argument is true only when the parsed SSIS deployment model is
                // ProjectDeploymentModel.
                AstRootNode.GlobalBuildSettings.Initialize(co.Options, co.SqlVersion, co.SsasVersion, co.SsasTabularVersion, co.AdfVersion, co.SsisVersion, co.AdfBuildMode, co.DdlBuildMode, co.SsisDeploymentModel == Ixvatro.Languages.Biml.SsisDeploymentModel.ProjectDeploymentModel);

                // WorkflowPath is passed as given, without resolving it to a full path like the
                // file lists.
                var runner = new BimlRunner(
                    rc, 
                    WorkflowPath,
                    co.BundleFiles,
                    co.BundleSettings,
                    co.SourceFiles, 
                    co.IncludeFiles, 
                    co.TemplateFiles, 
                    co.BimlDocSchemaGraphProfiles,
                    co.EnableBimlFlex,
                    co.Options);

                // Run the Biml Engine
                runner.RunBiml(passedLicenseKey);
            }
            catch (Exception ex)
            {
                // Any exception from option building or the run is reported at error severity,
                // with the exception object attached and its full text in the message, instead of
                // reaching MSBuild.
                rc.ValidationReporter.Report(null, null, -1, -1, Severity.Error, ex, "One or more fatal errors were encountered:" + ex, null);
            }

            // Example: 0 errors and 2 warnings gives 2 when WarnAsError is true, so the task
            // fails; with WarnAsError false it stays 0 and the task succeeds.
            var exitCode = rc.ValidationReporter.Errors.Count;

            // This is used to check for builds that have ONLY warnings
            if (this.WarnAsError)
            {
                exitCode += rc.ValidationReporter.Warnings.Count;
            }
            return (exitCode == 0);
        }

        /// <summary>
        /// Maps a BimlCompilerOptions property name to the task parameter name used in project
        /// files. For example, "TargetPath" gives "OutputPath" and "SourceFiles" gives "Sources";
        /// names without a mapping, such as "TempPath", are returned unchanged.
        /// </summary>
        public static string ConvertBimlCompilerPropertyNameToBimlTaskName(string bimlCompilerPropertyName)
        {
            if (bimlCompilerPropertyName == "TargetPath")
            {
                return "OutputPath";
            }
            if (bimlCompilerPropertyName == "AdfTargetPath")
            {
                return "AdfOutputPath";
            }
            if (bimlCompilerPropertyName == "SsisTargetPath")
            {
                return "SsisOutputPath";

            }
            if (bimlCompilerPropertyName == "FabricTargetPath")
            {
                return "FabricOutputPath";

            }
            if (bimlCompilerPropertyName == "SsasMultidimensionalTargetPath")
            {
                return "SsasMultidimensionalOutputPath";

            }
            if (bimlCompilerPropertyName == "SsasTabularTargetPath")
            {
                return "SsasTabularOutputPath";

            }
            if (bimlCompilerPropertyName == "IncludeFiles")
            {
                return "Includes";

            }
            if (bimlCompilerPropertyName == "SourceFiles")
            {
                return "Sources";

            }
            if (bimlCompilerPropertyName == "TemplateFiles")
            {
                return "Templates";

            }
            if (bimlCompilerPropertyName == "BundleFiles")
            {
                return "Bundles";
            }
            // This name is the same on both sides, so this branch gives the same result as the
            // fallthrough below.
            if (bimlCompilerPropertyName == "BundleSettings")
            {
                return "BundleSettings";

            }
            return bimlCompilerPropertyName;

        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Handles AssemblyResolve by loading "&lt;simple name&gt;.dll" from this task's own
        /// directory. Returning null on any failure lets the runtime go on with its normal failure
        /// for that load.
        /// </summary>
        private static Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                var assemblyName = new AssemblyName(args.Name);
                // LoadFrom throws when the file is missing or unreadable; the catch below swallows
                // that so the handler returns null instead of throwing inside assembly resolution.
                Assembly asm = Assembly.LoadFrom(Path.Combine(GetBinarySourceLocation(), assemblyName.Name + ".dll"));
                return asm;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the directory that holds the executing assembly, as a local file system path.
        /// </summary>
        private static string GetBinarySourceLocation()
        {
            var codebase = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            // GetDirectoryName strips the file name, so the example above gives "C:\tools".
            var binarySourceLocation = Path.GetDirectoryName(codebase.LocalPath);
            return binarySourceLocation;
        }

        #endregion
    }
}
