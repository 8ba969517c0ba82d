/*
 * Loads a Biml build from lists of file paths and runs it through a phase workflow. RunBiml sets
 * the product mode and checks the license, then fills one XmlIR in a fixed order: bundles, the
 * installed BimlFlex.bimlb bundle when needed, bundle settings, sources, includes, templates,
 * schema graph profiles, then compiler settings. A missing file is reported as a Fail item on
 * RunnableContext.ValidationReporter and skipped, so the run goes on with the rest. Finally a
 * PhaseWorkflowLoader, read from WorkflowPath or an embedded resource, runs its default workflow
 * over the filled XmlIR.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using Ixvatro.Biml.Engine.Properties;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.Authentication;
using Ixvatro.Utility.Files;
using Ixvatro.Utility.LicenseKeys;
using Ixvatro.Utility.TextTemplating.Hosts;

namespace Ixvatro.Biml.Engine
{
	public class BimlRunner
	{
		/// <summary>
		/// Stores the inputs unchanged and checks no path, so missing files only surface in
		/// RunBiml. RunBiml enumerates every sequence and the settings dictionary, so none of them
		/// may be null.
		/// </summary>
		public BimlRunner(
			RunnableContext runnableContext,
			string workflowPath,
			IEnumerable<string> bundles,
			IEnumerable<string> bundleSettings,
			IEnumerable<string> sources,
			IEnumerable<string> includes,
			IEnumerable<string> templates,
			IEnumerable<string> bimlDocSchemaGraphProfiles,
			bool useBimlFlex,
			IDictionary<string, object> compilerSettings)
		{
			RunnableContext = runnableContext;
			WorkflowPath = workflowPath;
			Bundles = bundles;
			BundleSettings = bundleSettings;
			Sources = sources;
			Includes = includes;
			Templates = templates;
			BimlDocSchemaGraphProfiles = bimlDocSchemaGraphProfiles;
			UseBimlFlex = useBimlFlex;

			CompilerSettings = compilerSettings;
		}

		#region	Properties

		/// <summary>
		/// Copied key by key into the XmlIR. RunBiml also reads the keys DebugBundles, temppath and
		/// DisableAuthTokenCache itself.
		/// </summary>
		public IDictionary<string, object> CompilerSettings { get; private set; }
		public IEnumerable<string> Bundles { get; private set; }
		public IEnumerable<string> BundleSettings { get; private set; }
		public IEnumerable<string> Includes { get; private set; }
		public IEnumerable<string> Sources { get; private set; }
		public IEnumerable<string> Templates { get; private set; }
		public IEnumerable<string> BimlDocSchemaGraphProfiles { get; private set; }
		public RunnableContext RunnableContext { get; private set; }
		public string WorkflowPath { get; private set; }
		public bool UseBimlFlex { get; private set; }

		#endregion	Properties

		#region	Methods

		public void RunBiml(string overiddenLicenseKey)
		{
			LicensedFeatureManager.GetInstance().SetProductMode("BimlStudio");

			// A true result from CheckLicense ends the run here, before temp files are cleaned or
			// any file is loaded. The check reports to the same ValidationReporter used for file
			// errors.
			if (LicenseManager.GetInstance().CheckLicense(RunnableContext.ValidationReporter, true, true, "BimlStart", overiddenLicenseKey))
			{
				return;
			}

			PathManager.CleanOldTemplateTempFile();

			// The Biml schema comes from a resource in the assembly that holds AstNode.
			// CacheDocuments is false, and every AddXml call below passes that value on.
			var irXml = new XmlIR(RunnableContext, typeof(AstNode).Assembly.GetManifestResourceStream("Ixvatro.Languages.Biml.Biml.xsd"))
			{
				CacheDocuments = false,
			};

			// Read the semicolon-delimited list of bundles to debug
			object debugBundleValue;
			string[] debugBundles = null;
			// For example, "A.bimlb;;B.bimlb" yields two names because empty entries are dropped.
			// A missing, blank or non-string value leaves debugBundles null, so no bundle is
			// debugged.
			if (CompilerSettings.TryGetValue("DebugBundles", out debugBundleValue))
			{
				string debugBundleString = debugBundleValue as String;
				if (!String.IsNullOrWhiteSpace(debugBundleString))
				{
					// Break the string into bundles
					debugBundles = debugBundleString.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
				}
			}

			bool isBimlFlexBundleActive = false;
			// The installed copy sits beside the executing assembly, and it is the one loaded for
			// BimlFlex whatever path the project names.
			var bimlFlexBundleFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "BimlFlex.bimlb");
			foreach (var bundlePath in this.Bundles)
			{
				if (string.IsNullOrWhiteSpace(bundlePath))
				{
					continue;
				}

				if (!File.Exists(bundlePath))
				{
					var fileNotFoundException = new FileNotFoundException("Could not find bundle file", bundlePath);
					var exceptionMessage = string.Format(CultureInfo.InvariantCulture, Resources.FileNotFound, bundlePath);
					RunnableContext.ValidationReporter.Report(string.Empty, string.Empty, -1, -1, Severity.Fail, fileNotFoundException, exceptionMessage);
					continue;
				}

				var fullBundlePath = Path.GetFullPath(bundlePath);

				var bundleFileName = Path.GetFileName(bundlePath);
				// Matching uses the bare file name and is case-sensitive, so a debug entry holding
				// a full path or different casing does not match here.
				var isThisRunDebugged = debugBundles is not null && debugBundles.Contains(bundleFileName);
				var activateBundleFileName = Path.GetFileName(fullBundlePath);

				// A BimlFlex.bimlb bundle that is not debugged is only flagged here and added
				// later from bimlFlexBundleFilePath. A debugged one falls through and is added
				// from the project's path with debugging on.
				if (!isThisRunDebugged && string.Equals(activateBundleFileName, "BimlFlex.bimlb", StringComparison.OrdinalIgnoreCase)) // Bundle is BimlFlex.bimlb
				{
					isBimlFlexBundleActive = true;

					// object.Equals on two strings compares them ordinally, so a path that differs
					// only in letter case still triggers the warning.
					if (!object.Equals(fullBundlePath, bimlFlexBundleFilePath))
					{
						RunnableContext.ValidationReporter.Report(
							Severity.Warning,
							"BimlFlex Bundle: Using installed version instead of version referenced in project." // UXSTRING
						);
					}

					continue;
				}

				var bundleFile = irXml.AddBundle(fullBundlePath, isThisRunDebugged);
				RunnableContext.ValidationReporter.Report(Severity.Information, "Bundle Version: " + bundleFile.Version); //UXSTRING
			}

			if (isBimlFlexBundleActive || UseBimlFlex)
			{
				// Unlike the loop above, this accepts any debug entry ending in BimlFlex.bimlb,
				// ignoring case; "MyBimlFlex.bimlb" counts too. When it matches, the installed
				// copy is not added.
				var isBimlFlexDebugged = debugBundles is not null ? debugBundles.Any(i => i != null && i.EndsWith("BimlFlex.bimlb", StringComparison.OrdinalIgnoreCase)) : false;

				if (!isBimlFlexDebugged) // BimlFlex bundle is not being debugged
				{
					// Check whether support for BimlFlex bundle is enabled
					try
					{
						// A disabled feature mode returns from RunBiml itself, so settings,
						// sources and the workflow are all skipped for this run.
						if (LicensedFeatureManager.GetInstance().LicenseKey.BimlFlexFeatureMode == BundleFeatureMode.DISABLED)
						{
							RunnableContext.ValidationReporter.Report(
								Severity.Error,
								"The current product key does not have support for BimlFlex enabled. If you believe this to be in error, please contact support@vendor.example."
							);

							// Don't add BimlFlex bundle
							return;
						}

						// Any exception from the license lookup or from AddBundle is swallowed by
						// the catch below. The run then goes on without the installed bundle and
						// without any report.
						var bimlFlexBundleFile = irXml.AddBundle(bimlFlexBundleFilePath, false);
						RunnableContext.ValidationReporter.Report(Severity.Information, "BimlFlex Bundle Version: " + bimlFlexBundleFile.Version); //UXSTRING
					}
					catch (Exception)
					{
						// Ignore if BimlFlex bundle doesn't exist
					}
				}
			}

			foreach (var bundleSettingsPath in this.BundleSettings)
			{
				if (string.IsNullOrWhiteSpace(bundleSettingsPath))
				{
					continue;
				}

				if (!File.Exists(bundleSettingsPath))
				{
					var fileNotFoundException = new FileNotFoundException("Could not find bundle override file", bundleSettingsPath);
					var exceptionMessage = string.Format(CultureInfo.InvariantCulture, Resources.FileNotFound, bundleSettingsPath);
					RunnableContext.ValidationReporter.Report(string.Empty, string.Empty, -1, -1, Severity.Fail, fileNotFoundException, exceptionMessage);
					continue;
				}

				// Each settings file is applied to the first loaded bundle, so with several files
				// the same bundle is re-pointed and restored once per file. With no bundle loaded,
				// the file is ignored.
				var bundleFile = irXml.BundleFiles.FirstOrDefault();

				if (bundleFile != null)
				{
					bundleFile.SettingsFilePath = bundleSettingsPath;
					bundleFile.RestoreSettings();
				}
			}

			foreach (var sourcePath in this.Sources)
			{
				if (string.IsNullOrWhiteSpace(sourcePath))
				{
					continue;
				}

				if (!File.Exists(sourcePath))
				{
					var fileNotFoundException = new FileNotFoundException("Could not find source file", sourcePath);
					var exceptionMessage = string.Format(CultureInfo.InvariantCulture, Resources.FileNotFound, sourcePath);
					RunnableContext.ValidationReporter.Report(string.Empty, string.Empty, -1, -1, Severity.Fail, fileNotFoundException, exceptionMessage);
					continue;
				}

				// A .bspcap source, matched by extension ignoring case, is added as a root by full
				// path instead of as model XML.
				if (string.Equals(Path.GetExtension(sourcePath), ".bspcap", StringComparison.OrdinalIgnoreCase))
				{
					irXml.AddBspcapRoot(Path.GetFullPath(sourcePath));
					continue;
				}

				irXml.AddXml(Path.GetFullPath(sourcePath), XmlIRDocumentType.ModelFile, irXml.CacheDocuments);
			}

			foreach (var includePath in this.Includes)
			{
				if (string.IsNullOrWhiteSpace(includePath))
				{
					continue;
				}

				if (!File.Exists(includePath))
				{
					var fileNotFoundException = new FileNotFoundException("Could not find include file", includePath);
					var exceptionMessage = string.Format(CultureInfo.InvariantCulture, Resources.FileNotFound, includePath);
					// Includes, templates and profiles report line and offset 0, where bundles and
					// sources use -1. MSBuildErrorTracer turns both into 0.
					RunnableContext.ValidationReporter.Report(string.Empty, string.Empty, 0, 0, Severity.Fail, fileNotFoundException, exceptionMessage);
					continue;
				}

				irXml.AddXml(Path.GetFullPath(includePath), XmlIRDocumentType.ModelInclude, irXml.CacheDocuments);
			}

			foreach (var templatePath in this.Templates)
			{
				if (string.IsNullOrWhiteSpace(templatePath))
				{
					continue;
				}

				if (!File.Exists(templatePath))
				{
					var fileNotFoundException = new FileNotFoundException("Could not find template file", templatePath);
					var exceptionMessage = string.Format(CultureInfo.InvariantCulture, Resources.FileNotFound, templatePath);
					RunnableContext.ValidationReporter.Report(string.Empty, string.Empty, 0, 0, Severity.Fail, fileNotFoundException, exceptionMessage);
					continue;
				}

				irXml.AddXml(Path.GetFullPath(templatePath), XmlIRDocumentType.TemplateFile, irXml.CacheDocuments);
			}

			foreach (var bimlDocSchemaGraphProfilePath in BimlDocSchemaGraphProfiles)
			{
				if (string.IsNullOrWhiteSpace(bimlDocSchemaGraphProfilePath))
				{
					continue;
				}

				if (!File.Exists(bimlDocSchemaGraphProfilePath))
				{
					var fileNotFoundException = new FileNotFoundException("Could not find schema graph profile file", bimlDocSchemaGraphProfilePath);
					var exceptionMessage = string.Format(CultureInfo.InvariantCulture, Resources.FileNotFound, bimlDocSchemaGraphProfilePath);
					RunnableContext.ValidationReporter.Report(string.Empty, string.Empty, 0, 0, Severity.Fail, fileNotFoundException, exceptionMessage);
					continue;
				}

				irXml.AddBimlDocSchemaGraphProfile(Path.GetFullPath(bimlDocSchemaGraphProfilePath), irXml.CacheDocuments);
			}

			foreach (var kvp in CompilerSettings)
			{
				// Every setting is copied before the workflow runs, including the ones handled
				// below.
				irXml.CompilerSettings[kvp.Key] = kvp.Value;

				if (string.Equals(kvp.Key, "temppath", StringComparison.OrdinalIgnoreCase))
				{
					var tempDirValue = kvp.Value.ToString();

					if (!string.IsNullOrWhiteSpace(tempDirValue))
					{
						// This sets a static on ScriptBuilder, so it stays for later runs in the
						// same process. A blank value leaves the previous directory in place.
						ScriptBuilder.OverriddenBaseTempDirectory = tempDirValue;
					}
				}

				if (string.Equals(kvp.Key, "DisableAuthTokenCache", StringComparison.OrdinalIgnoreCase))
				{
					// The value must be a boxed bool or this cast throws. Only true is written, so
					// false never clears the static flag once it is set.
					var disableAuthTokenCache = (bool)kvp.Value;

					if (disableAuthTokenCache)
					{
						AzureSqlAuthenticator.DisableAuthTokenCache = disableAuthTokenCache;
					}
				}
			}

			// A blank WorkflowPath falls back to the workflow XML embedded in the assembly that
			// holds BimlResourcesRoot.
			var phaseWorkflowLoader = !string.IsNullOrWhiteSpace(this.WorkflowPath)
				? new PhaseWorkflowLoader(Path.GetFullPath(this.WorkflowPath), this.RunnableContext)
				: new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", compilerSettings: null, runnableContext: this.RunnableContext);

			// Everything added to irXml above is processed here, in the phases that the default
			// workflow defines.
			phaseWorkflowLoader.PhaseWorkflowsByName[phaseWorkflowLoader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
		}

		#endregion	Methods
	}
}
