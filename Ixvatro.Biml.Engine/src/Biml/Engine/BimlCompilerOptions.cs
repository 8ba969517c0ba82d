/*
 * Holds the Biml compiler's settings in one case-insensitive string-keyed dictionary. Every typed
 * property reads and writes an entry of that dictionary, so changes made through a property show
 * up in Options, ToString and IsDefaultValue. The constructor seeds every key before any getter
 * runs. The Parse methods turn command-line text into typed values, keeping the current value when
 * the text does not parse. PrecompileBimlScript is derived from ImportSsis and the precompiled
 * package path, and a copy of it is stored in the dictionary whenever either of those two is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Extensions;

namespace Ixvatro.Biml.Engine
{
    /// <summary>
    /// Property bag whose state lives only in Options; the typed properties are views over its
    /// entries.
    /// </summary>
    public class BimlCompilerOptions
    {
        /// <summary>
        /// Seeds every key the getters read, because each getter indexes Options directly and a
        /// missing key makes it throw KeyNotFoundException.
        /// </summary>
        public BimlCompilerOptions()
        {
            // OrdinalIgnoreCase means "licensekey" and "LicenseKey" address the same entry, so
            // text written into Options by ParseOptionsList reaches the typed properties whatever
            // its casing.
            Options = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            // Must come before ImportSsis is assigned: both this setter and the ImportSsis setter
            // compute PrecompileBimlScript, which reads this key. When this line runs,
            // "ImportSsis" does not exist yet, which the ContainsKey check in the ImportSsis
            // getter allows for.
            TargetBimlScriptPrecompiledAssemblyPackagePath = string.Empty;
            LicenseKey = string.Empty;
            DisplayMachineCode = false;

            TransformationScriptSettings = string.Empty;
            TransformationScriptResourceAssembly = string.Empty;
            TransformationScriptBundle = string.Empty;

            // A fixed absolute Windows path is the starting value; a caller overrides it through
            // the property.
            PackageConfigurationPath = "C:\\PackageConfigurations";

            DocumentationOutputPath = "documentation";
            DocumentationSettings = string.Empty;
            DocumentationTemplate = string.Empty;

            BuildDocumentation = false;
            CleanOutputFolder = true;
            WarnAsError = false;
            // Default warning level 4. It is stored as a boxed int, and the getter converts
            // whatever is stored.
            Warn = 4;

            TargetPath = string.Empty;
            AdfTargetPath = string.Empty;
            SsisTargetPath = string.Empty;
            FabricTargetPath = string.Empty;
            SsasMultidimensionalTargetPath = string.Empty;
            SsasTabularTargetPath = string.Empty;
            TempPath = string.Empty;
            WorkflowPath = string.Empty;

            // BuildOnly starts empty, so this flag only matters once names are added to that list.
            BuildOnlyWithDependencies = true;
            // Each list is created once here. Their setters are private, so callers add to these
            // same instances, and the lists stored in Options are the ones ToString and
            // IsDefaultValue inspect.
            BuildOnly = new List<string>();
            SourceFiles = new List<string>();
            IncludeFiles = new List<string>();
            TemplateFiles = new List<string>();
            BimlDocSchemaGraphProfiles = new List<string>();

            BundleFiles = new List<string>();
            BundleSettings = new List<string>();
            ResponseFiles = new List<string>();

            // DDL Options
            SsisDeploymentModel = SsisDeploymentModel.Project;
            SsasVersion = SsasVersion.V2012;
            SsasTabularVersion = SsasTabularVersion.V1400;
            AdfVersion = AdfVersion.V2;
            SsisVersion = SsisVersion.V2012;
            SqlVersion = SqlServerVersion.V2012;
            // Flag combination. ParseAdfBuildModeString replaces it as a whole and does not add to
            // it.
            AdfBuildMode = AdfBuildMode.Simple | AdfBuildMode.Trace;
            DdlBuildMode = DdlBuildMode.Silent;
            SsisEncryptionPassword = String.Empty;
            // A null int? boxes to a null entry. This is the one default that is null, which
            // ToString prints as "$Key = " and IsDefaultValue treats as a null default.
            SsisExternalColumnsQueryTimeout = null;

            // Import Settings
            ImportSsis = false;
            // ImportSsis was assigned just before this, and its setter stored PrecompileBimlScript
            // as false because ImportSsis is false and the package path is empty.
            ImportSsisOptionsPath = string.Empty;
            GetHelp = false;
            EnableBimlFlex = false;
            DisableAuthTokenCache = false;
        }

        /// <summary>
        /// Gets or sets the license key. A comma separated value
        /// where the first value is the product code followed
        /// by an ampersand and then the license key.
        /// Multiple license keys are separated by commas.
        /// </summary>
        /// <value>
        /// The license key.
        /// </value>        
        public string LicenseKey
        {
            // String getters call ToString on the stored object. A value written straight into
            // Options, such as an int, comes back as its text, and a null entry would throw.
            get { return this.Options["LicenseKey"].ToString(); }
            set { this.Options["LicenseKey"] = value; }
        }


        /// <summary>
        /// Gets or sets the display machine code.
        /// </summary>
        /// <value>
        /// The display machine code.
        /// </value>        
        public bool DisplayMachineCode
        {
            // Convert.ToBoolean accepts both a stored bool and the text "true"/"false", so boolean
            // options written as strings into Options still read correctly.
            get { return Convert.ToBoolean(this.Options["DisplayMachineCode"], CultureInfo.InvariantCulture); }
            set { this.Options["DisplayMachineCode"] = value; }
        }

        public string TransformationScriptSettings
        {
            get { return this.Options["TransformationScriptSettings"].ToString(); }
            set { this.Options["TransformationScriptSettings"] = value; }
        }

        public string TransformationScriptResourceAssembly
        {
            get { return this.Options["TransformationScriptResourceAssembly"].ToString(); }
            set { this.Options["TransformationScriptResourceAssembly"] = value; }
        }

        public string TransformationScriptBundle
        {
            get { return this.Options["TransformationScriptBundle"].ToString(); }
            set { this.Options["TransformationScriptBundle"] = value; }
        }

        public string PackageConfigurationPath
        {
            get { return this.Options["PackageConfigurationPath"].ToString(); }
            set { this.Options["PackageConfigurationPath"] = value; }
        }

        public SsisDeploymentModel SsisDeploymentModel
        {
            // Enum getters unbox directly, so the entry must hold a boxed SsisDeploymentModel; a
            // string stored under this key throws InvalidCastException.
            get { return (SsisDeploymentModel)this.Options["SsisDeploymentModel"]; }
            set { this.Options["SsisDeploymentModel"] = value; }
        }

        public bool BuildDocumentation
        {
            get { return Convert.ToBoolean(this.Options["BuildDocumentation"], CultureInfo.InvariantCulture); }
            set { this.Options["BuildDocumentation"] = value; }
        }

        public string DocumentationOutputPath
        {
            get { return this.Options["DocumentationOutputPath"].ToString(); }
            set { this.Options["DocumentationOutputPath"] = value; }
        }

        public string DocumentationSettings
        {
            get { return this.Options["DocumentationSettings"].ToString(); }
            set { this.Options["DocumentationSettings"] = value; }
        }

        public string DocumentationTemplate
        {
            get { return this.Options["DocumentationTemplate"].ToString(); }
            set { this.Options["DocumentationTemplate"] = value; }
        }
        
        public bool CleanOutputFolder
        {
            get { return Convert.ToBoolean(this.Options["CleanOutputFolder"], CultureInfo.InvariantCulture); }
            set { this.Options["CleanOutputFolder"] = value; }
        }

        public bool GetHelp
        {
            get { return Convert.ToBoolean(this.Options["GetHelp"], CultureInfo.InvariantCulture); }
            set { this.Options["GetHelp"] = value; }
        }

        public bool BuildOnlyWithDependencies
        {
            get { return Convert.ToBoolean(this.Options["BuildOnlyWithDependencies"], CultureInfo.InvariantCulture); }
            set { this.Options["BuildOnlyWithDependencies"] = value; }
        }

        public IList<string> BuildOnly
        {
            // The cast needs an IList<string> in the entry. Callers change contents through the
            // returned list, not by replacing it.
            get { return (IList<string>)this.Options["BuildOnly"]; }
            private set { this.Options["BuildOnly"] = value;}
        }

        public IList<string> BundleFiles
        {
            get { return (IList<string>)this.Options["BundleFiles"]; }
            private set { this.Options["BundleFiles"] = value; }
        }
        
        public IList<string> BundleSettings
        {
            get { return (IList<string>)this.Options["BundleSettings"]; }
            private set { this.Options["BundleSettings"] = value; }
        }

        public IList<string> IncludeFiles
        {
            get { return (IList<string>)this.Options["IncludeFiles"]; }
            private set { this.Options["IncludeFiles"] = value; }
        }

        /// <summary>
        /// Shared backing store for every property. It is exposed so that options can be set,
        /// enumerated and dumped by key name.
        /// </summary>
        public IDictionary<string, object> Options
        {
            get;
            private set;
        }

        public IList<string> ResponseFiles
        {
            get { return (IList<string>)this.Options["ResponseFiles"]; }
            private set { this.Options["ResponseFiles"] = value; }
        }
          
        public IList<string> SourceFiles
        {
            get { return (IList<string>)this.Options["SourceFiles"]; }
            private set { this.Options["SourceFiles"] = value; }
        }

        public IList<string> TemplateFiles
        {
            get { return (IList<string>)this.Options["TemplateFiles"]; }
            private set { this.Options["TemplateFiles"] = value; }
        }

        public IList<string> BimlDocSchemaGraphProfiles
        {
            get { return (IList<string>)this.Options["BimlDocSchemaGraphProfiles"]; }
            private set { this.Options["BimlDocSchemaGraphProfiles"] = value; }
        }

        public AdfBuildMode AdfBuildMode
        {
            get { return (AdfBuildMode)this.Options["AdfBuildMode"]; }
            set { this.Options["AdfBuildMode"] = value; }
        }

        public DdlBuildMode DdlBuildMode
        {
            get { return (DdlBuildMode)this.Options["DdlBuildMode"]; }
            set { this.Options["DdlBuildMode"] = value; }
        }

        public SqlServerVersion SqlVersion
        {
            get { return (SqlServerVersion) this.Options["SqlVersion"]; }
            set { this.Options["SqlVersion"] = value; }
        }

        public SsasVersion SsasVersion
        {
            get { return (SsasVersion) this.Options["SsasVersion"]; }
            set { this.Options["SsasVersion"] = value; }
        }

        public SsasTabularVersion SsasTabularVersion
        {
            get { return (SsasTabularVersion) this.Options["SsasTabularVersion"]; }
            set { this.Options["SsasTabularVersion"] = value; }
        }

        public AdfVersion AdfVersion
        {
            get { return (AdfVersion) this.Options["AdfVersion"]; }
            set { this.Options["AdfVersion"] = value; }
        }

        public SsisVersion SsisVersion
        {
            get { return (SsisVersion) this.Options["SsisVersion"]; }
            set { this.Options["SsisVersion"] = value; }
        }

        public string TargetPath
        {
            get { return this.Options["TargetPath"].ToString(); }
            set { this.Options["TargetPath"] = value; }
        }

        public string AdfTargetPath
        {
            get { return this.Options["AdfTargetPath"].ToString(); }
            set { this.Options["AdfTargetPath"] = value; }
        }

        public string SsisTargetPath
        {
            get { return this.Options["SsisTargetPath"].ToString(); }
            set { this.Options["SsisTargetPath"] = value; }
        }

        public string FabricTargetPath
        {
            get { return this.Options["FabricTargetPath"].ToString(); }
            set {this.Options["FabricTargetPath"] = value;}
        }

        public string SsasMultidimensionalTargetPath
        {
            get { return this.Options["SsasMultidimensionalTargetPath"].ToString(); }
            set { this.Options["SsasMultidimensionalTargetPath"] = value; }
        }

        public string SsasTabularTargetPath
        {
            get { return this.Options["SsasTabularTargetPath"].ToString(); }
            set { this.Options["SsasTabularTargetPath"] = value; }
        }

        public string TempPath
        {
            get { return this.Options["TempPath"].ToString(); }
            set { this.Options["TempPath"] = value; }
        }

        public int Warn
        {
            // Convert.ToInt32 with InvariantCulture accepts a boxed int or numeric text, for
            // example "3" becomes 3.
            get { return Convert.ToInt32(this.Options["Warn"], CultureInfo.InvariantCulture); }
            set { this.Options["Warn"] = value; }
        }

        public bool WarnAsError
        {
            get { return Convert.ToBoolean(this.Options["WarnAsError"], CultureInfo.InvariantCulture); }
            set { this.Options["WarnAsError"] = value; }
        }

        public string WorkflowPath
        {
            get { return this.Options["WorkflowPath"].ToString(); }
            set { this.Options["WorkflowPath"] = value; }
        }

        public string SsisEncryptionPassword
        {
            get { return this.Options["SsisEncryptionPassword"].ToString(); }
            set { this.Options["SsisEncryptionPassword"] = value; }
        }

        public int? SsisExternalColumnsQueryTimeout
        {
            // The cast to int? returns null when the entry holds null and the value when it holds
            // a boxed int.
            get { return ((int?) this.Options["SsisExternalColumnsQueryTimeout"]); }
            set { this.Options["SsisExternalColumnsQueryTimeout"] = value; }
        }

        public bool ImportSsis
        {
            // The ContainsKey guard returns false while the constructor has not yet added
            // "ImportSsis". That is the state seen when the precompiled package path setter first
            // computes PrecompileBimlScript.
            get { return (this.Options.ContainsKey("ImportSsis") && (Convert.ToBoolean(this.Options["ImportSsis"], CultureInfo.InvariantCulture))); }
            // Stores a snapshot of the derived flag under "PrecompileBimlScript". The snapshot
            // changes only when this setter or the precompiled package path setter runs.
            set { this.Options["ImportSsis"] = value; this.Options["PrecompileBimlScript"] = this.PrecompileBimlScript; }
        }

        public string ImportSsisOptionsPath
        {
            get { return this.Options["ImportSsisOptionsPath"].ToString(); }
            set { this.Options["ImportSsisOptionsPath"] = value; }
        }

        public string TargetBimlScriptPrecompiledAssemblyPackagePath
        {
            get { return this.Options["TargetBimlScriptPrecompiledAssemblyPackagePath"].ToString(); }
            // The path is assigned first so that PrecompileBimlScript reads the new path. For
            // example, "pkg.zip" with ImportSsis false stores true, and setting ImportSsis to true
            // afterwards stores false.
            set { this.Options["TargetBimlScriptPrecompiledAssemblyPackagePath"] = value; this.Options["PrecompileBimlScript"] = this.PrecompileBimlScript; }
        }

        /// <summary>
        /// True only when no SSIS import is requested and the package path holds non-whitespace
        /// text.
        /// </summary>
        public bool PrecompileBimlScript
        {
            // imports do not compile scripts
            get { return !this.ImportSsis && !String.IsNullOrWhiteSpace(this.TargetBimlScriptPrecompiledAssemblyPackagePath); }
        }

        public bool EnableBimlFlex
        {
            get { return Convert.ToBoolean(this.Options["EnableBimlFlex"], CultureInfo.InvariantCulture); }
            set { this.Options["EnableBimlFlex"] = value; }
        }
        
        public bool DisableAuthTokenCache
        {
            get { return Convert.ToBoolean(this.Options["DisableAuthTokenCache"], CultureInfo.InvariantCulture); }
            set { this.Options["DisableAuthTokenCache"] = value; }
        }

        /// <summary>
        /// Leaves the current deployment model unchanged when the text does not parse to an
        /// SsisDeploymentModel.
        /// </summary>
        public void ParseSsisDeploymentModelString(string ssisDeploymentModelSetting)
        {
            SsisDeploymentModel parsedSsisDeploymentModel;
            if (EnumChecker.TryParse(ssisDeploymentModelSetting, true, out parsedSsisDeploymentModel))
            {
                this.SsisDeploymentModel = parsedSsisDeploymentModel;
            }
        }

        /// <summary>
        /// minimum and maximum only shape the wording of the error message. A value that parses is
        /// returned as is. For example, ("warn", "x", 0, 4) throws "'x' is an invalid value for the
        /// 'warn' command line argument. Please specify an integer value between 0 and 4."
        /// </summary>
        public int ParseInteger(string argumentName, string input, int? minimum, int? maximum)
        {
            int parsed;
            if (!int.TryParse(input, out parsed))
            {
                // A null input is printed as an empty string in the message.
                string error = String.Format("'{0}' is an invalid value for the '{1}' command line argument. Please specify an integer value", input ?? String.Empty, argumentName);
                if (minimum.HasValue)
                {
                    if (maximum.HasValue)
                    {
                        error += String.Format(CultureInfo.InvariantCulture, " between {0} and {1}.", minimum.Value, maximum.Value);
                    }
                    else
                    {
                        error += String.Format(CultureInfo.InvariantCulture, " greater than {0}.", minimum.Value);
                    }
                }
                else if (maximum.HasValue)
                {
                    error += String.Format(CultureInfo.InvariantCulture, " less than {0}.", maximum.Value);
                }
                else
                {
                    // With no bounds, the message simply ends after "integer value".
                    error += ".";
                }

                // Unlike ParseInt, bad input is reported as an ArgumentException that carries the
                // argument name.
                throw new ArgumentException(error);
            }

            return parsed;
        }

        /// <summary>
        /// First tries the raw text against each of the five version enums and sets each one that
        /// parses. The exact year literals below then overwrite four of them; AdfVersion is set
        /// only by the enum parse. Text that matches nothing leaves every version unchanged.
        /// </summary>
        public void ParseVersionString(string versionSetting)
        {
            SqlServerVersion parsedSqlVersion;
            if (EnumChecker.TryParse(versionSetting, true, out parsedSqlVersion))
            {
                this.SqlVersion = parsedSqlVersion;
            }

            AdfVersion parsedAdfVersion;
            if (EnumChecker.TryParse(versionSetting, true, out parsedAdfVersion))
            {
                this.AdfVersion = parsedAdfVersion;
            }

            SsisVersion parsedSsisVersion;
            if (EnumChecker.TryParse(versionSetting, true, out parsedSsisVersion))
            {
                this.SsisVersion = parsedSsisVersion;
            }

            SsasVersion parsedSsasVersion;
            if(EnumChecker.TryParse(versionSetting, true, out parsedSsasVersion))
            {
                this.SsasVersion = parsedSsasVersion;
            }

            SsasTabularVersion parsedSsasTabularVersion;
            if (EnumChecker.TryParse(versionSetting, true, out parsedSsasTabularVersion))
            {
                this.SsasTabularVersion = parsedSsasTabularVersion;
            }

            // The year checks are exact, case-sensitive string comparisons, and they run after the
            // enum parses, so their values win. At most one of them can match.
            if (versionSetting == "2005")
            {
                this.SsisVersion = SsisVersion.V2005;
                this.SqlVersion = SqlServerVersion.V2005;
                this.SsasVersion = SsasVersion.V2005;
                // The tabular version is pinned to V1400 for every year up to 2016.
                this.SsasTabularVersion = SsasTabularVersion.V1400;
            }

            if (versionSetting == "2008")
            {
                this.SsisVersion = SsisVersion.V2008;
                this.SqlVersion = SqlServerVersion.V2008;
                this.SsasVersion = SsasVersion.V2008;
                this.SsasTabularVersion = SsasTabularVersion.V1400;
            }

            if (versionSetting == "2008R2")
            {
                this.SsisVersion = SsisVersion.V2008R2;
                this.SqlVersion = SqlServerVersion.V2008R2;
                this.SsasVersion = SsasVersion.V2008R2;
                this.SsasTabularVersion = SsasTabularVersion.V1400;
            }

            if (versionSetting == "2012")
            {
                this.SsisVersion = SsisVersion.V2012;
                this.SqlVersion = SqlServerVersion.V2012;
                this.SsasVersion = SsasVersion.V2012;
                this.SsasTabularVersion = SsasTabularVersion.V1400;
            }

            if (versionSetting == "2014")
            {
                this.SsisVersion = SsisVersion.V2014;
                this.SqlVersion = SqlServerVersion.V2014;
                this.SsasVersion = SsasVersion.V2014;
                this.SsasTabularVersion = SsasTabularVersion.V1400;
            }

            if (versionSetting == "2016")
            {
                this.SsisVersion = SsisVersion.V2016;
                this.SqlVersion = SqlServerVersion.V2016;
                this.SsasVersion = SsasVersion.V2016;
                this.SsasTabularVersion = SsasTabularVersion.V1400;
            }

            if (versionSetting == "2017")
            {
                this.SsisVersion = SsisVersion.V2017;
                this.SqlVersion = SqlServerVersion.V2017;
                this.SsasVersion = SsasVersion.V2017;
                // Tabular level by year: 2017 gives V1470, 2019 gives V1500 and 2022 gives V1600.
                this.SsasTabularVersion = SsasTabularVersion.V1470;
            }

            if (versionSetting == "2019")
            {
                this.SsisVersion = SsisVersion.V2019;
                this.SqlVersion = SqlServerVersion.V2019;
                this.SsasVersion = SsasVersion.V2019;
                this.SsasTabularVersion = SsasTabularVersion.V1500;
            }

            if (versionSetting == "2022")
            {
                this.SsisVersion = SsisVersion.V2022;
                this.SqlVersion = SqlServerVersion.V2022;
                this.SsasVersion = SsasVersion.V2022;
                this.SsasTabularVersion = SsasTabularVersion.V1600;
            }
        }

        /// <summary>
        /// Null or whitespace keeps the current flags, which by default are Simple | Trace. Any
        /// other text rebuilds the flags from None.
        /// </summary>
        public void ParseAdfBuildModeString(string adfBuildModeSettings)
        {
            if (string.IsNullOrWhiteSpace(adfBuildModeSettings))
            {
                return;
            }

            AdfBuildMode adfBuildMode = AdfBuildMode.None;
            // Tokens are comma-separated and trimmed. Empty tokens from ",," are dropped, and
            // tokens that do not parse are skipped.
            foreach (var adfBuildModeSetting in adfBuildModeSettings.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries))
            {
                AdfBuildMode parsedAdfBuildMode;
                if (EnumChecker.TryParse(adfBuildModeSetting.Trim(), true, out parsedAdfBuildMode))
                {
                    adfBuildMode |= parsedAdfBuildMode;
                }
            }

            // For example, "Simple, Trace" gives Simple | Trace, while "bogus" gives None and
            // replaces the default.
            this.AdfBuildMode = adfBuildMode;
        }

        /// <summary>
        /// Works the same way as ParseAdfBuildModeString for DdlBuildMode. Non-blank text with no
        /// parseable token leaves None in place of the Silent default.
        /// </summary>
        public void ParseDdlBuildModeString(string ddlBuildModeSettings)
        {
            if (string.IsNullOrWhiteSpace(ddlBuildModeSettings))
            {
                return;
            }

            DdlBuildMode ddlBuildMode = DdlBuildMode.None;
            foreach (var ddlBuildModeSetting in ddlBuildModeSettings.Split(new[]{","}, StringSplitOptions.RemoveEmptyEntries))
            {
                DdlBuildMode parsedDdlBuildMode;
                if (EnumChecker.TryParse(ddlBuildModeSetting.Trim(), true, out parsedDdlBuildMode))
                {
                    ddlBuildMode |= parsedDdlBuildMode;
                }
            }

            this.DdlBuildMode = ddlBuildMode;
        }

        /// <summary>
        /// Dumps the bimlc options to a string.
        /// </summary>
        /// <returns>Bimlc options.</returns>
        public override string ToString()
        {
            // Each entry starts with "\n", so the result begins with a newline. Entries follow the
            // dictionary's enumeration order.
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> option in this.Options)
            {
                // A null value prints as "$Key = " with nothing after the equals sign.
                if (option.Value == null)
                {
                    sb.AppendFormat("\n${0} = ", option.Key);
                    continue;
                }

                // Lists print as "@Key:" followed by one tab-indented line per item. Strings are
                // not ICollection, so they take the scalar branch below.
                if (typeof(ICollection).IsAssignableFrom(option.Value.GetType()))
                {
                    sb.AppendFormat("\n@{0}:", option.Key);
                    foreach (object value in (ICollection)option.Value)
                    {
                        sb.AppendFormat("\n\t{0}", value);
                    }

                    continue;
                }

                sb.AppendFormat("\n${0} = {1}", option.Key, option.Value);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Check to see if the supplied value is the default value for the supplied property.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <param name="propertyValue">The value to test.</param>
        /// <returns>Whether or not the supplied value is the default value for the property.</returns>
        public static bool IsDefaultValue(string propertyName, object propertyValue)
        {
            // Builds a fresh instance so the constructor's seeded values serve as the defaults for
            // comparison.
            BimlCompilerOptions defaultOptions = new BimlCompilerOptions();
            foreach (KeyValuePair<string, object> option in defaultOptions.Options)
            {
                // Key comparison is exact and case-sensitive here, unlike lookups into the
                // dictionary. A name that matches no key falls through to false.
                if (option.Key == propertyName)
                {
                    // default may be null
                    if (option.Value != null)
                    {
                        // value may be null
                        var list1 = propertyValue as ICollection;
                        // Any collection passed in is treated as default when it is empty,
                        // regardless of the default's contents; all list defaults are empty.
                        if (list1 != null)
                        {
                            return (list1.Count == 0);
                        }

                        // Compares the boxed values with Equals, so the type must match. For
                        // example, ("Warn", 4) returns true but ("Warn", "4") returns false, and
                        // an enum option needs a value of the same enum type.
                        return option.Value.Equals(propertyValue);
                    }

                    // Only a null default reaches this line, so the result is true just when the
                    // supplied value is also null.
                    return propertyValue == null;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the integer value. If it's not an integer value it returns null.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The integer or null.</returns>
        public static int? ParseInt(string text)
        {
            // int.TryParse returns false for null, empty or non-numeric text, so those inputs
            // yield null instead of throwing.
            int values;
            if (int.TryParse(text, out values))
            {
                return values;
            }

            return null;
        }

        /// <summary>
        /// Parses a string of options of the format prop1=val1;prop2=val2
        /// </summary>
        /// <param name="text">The text to parse</param>
        /// <param name="optionsDictionary">The dictionary to update</param>
        public static void ParseOptionsList(string text, IDictionary<string, object> optionsDictionary)
        {
            // Entries are split on ';' and then on '='. Single quotes serve as the qualifier, so a
            // quoted value can contain those separators.
            var optionsList = StringHelper.SplitAndRemoveQualifiers(text, ";", "'");

            foreach (var options in optionsList)
            {
                var keyValue = StringHelper.SplitAndRemoveQualifiers(options, "=", "'");

                // For example, "mode=fast;verbose" sets mode to "fast" and verbose to an empty
                // string. Later duplicates overwrite earlier ones, and an existing key in the
                // target dictionary is replaced.
                switch (keyValue.Length)
                {
                    case 1:
                        optionsDictionary[keyValue[0]] = string.Empty;
                        break;
                    case 2:
                        optionsDictionary[keyValue[0]] = keyValue[1];
                        break;
                    // Pieces that split into zero or more than two parts are ignored without any
                    // error.
                    default:
                        break;
                }
            }
        }

        public void ProcessSourceFiles(string v)
        {
            if (!string.IsNullOrEmpty(v) && v.StartsWith("@"))
            {
                ResponseFiles.Add(v.Substring(1));
            }
            else
            {
                SourceFiles.Add(v);
            }
        }
    }
}
