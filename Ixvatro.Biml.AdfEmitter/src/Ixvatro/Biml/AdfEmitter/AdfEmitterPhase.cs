/*
 * Emits the data factories of the bound AST as JSON on disk. It takes only factories from Regular
 * Biml files, reads the version, build mode, BimlFlex switch and target path from the compiler
 * settings, and emits each factory once per requested output. Each emission translates integration
 * runtimes, linked services, datasets, dataflows, pipelines and triggers, in that order, into one
 * DataFactoryManager, which then writes separate JSON files or an ARM template. The phase always
 * returns its input IR unchanged and reports problems through the validation reporter. Read-only
 * framework items are writable for the whole loop, and the previous setting is restored even when
 * an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Translators.Dataflow;
using Ixvatro.Biml.AdfEmitter.Translators.Datasets;
using Ixvatro.Biml.AdfEmitter.Translators.IntegrationRuntimes;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Biml.AdfEmitter.Translators.Triggers;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Utility.ComponentModel;

namespace Ixvatro.Biml.AdfEmitter
{
    /// <summary>
    /// Emits every data factory of the regular documents as Data Factory JSON: one file per entity
    /// (MultipleJsonFiles), an ARM template (ArmTemplate), or, for Fabric, the pipelines in the
    /// Fabric Git layout. Each factory and mode gets a fresh Context and DataFactoryManager, because
    /// the ARM mode changes the emitted names and registers parameters while translating.
    /// </summary>
    [PhaseFriendlyName("AdfEmitterPhase")]
    public class AdfEmitterPhase : BasicPhase
    {
        public AdfEmitterPhase(string workflowUniqueName, RunnableContext runnableContext)
            : this(workflowUniqueName, runnableContext, null)
        {
        }

        public AdfEmitterPhase(string workflowUniqueName, RunnableContext runnableContext, string condition)
            : base(workflowUniqueName, runnableContext, condition)
        {
        }

        public override string Name
        {
            get { return "AdfEmitterPhase"; }
        }

        public override Type InputIRType
        {
            get { return typeof(AstIR); }
        }

        public override IIR Execute(IIR predecessorIR)
        {
            // A false condition or a disabled phase passes the IR through untouched, so later
            // phases still receive it.
            if (!EvaluateCondition(predecessorIR) || IsPhaseDisabled(predecessorIR.CompilerSettings)) return predecessorIR;

            AstIR astIR = predecessorIR as AstIR;
            // Any other IR kind, or a root that is not an AstRootNode, leaves nothing to emit.
            AstRootNode root = astIR == null ? null : astIR.RootItem as AstRootNode;
            if (root == null)
            {
                return predecessorIR;
            }

            // Only factories that have a BimlFile and are emitted as Regular are kept; factories
            // without a file are skipped instead of failing on the null.
            var dataFactories = root.DataFactories.Where(item => item.BimlFile != null && item.BimlFile.EmitType == XmlIRDocumentType.Regular).ToList();

            // Nothing to emit, or an AST the earlier phases found faulty (unbound references).
            if (dataFactories.Count == 0 || RunnableContext.ValidationReporter.Errors.Count > 0)
            {
                return predecessorIR;
            }

            var settings = astIR.CompilerSettings;
            // A missing or wrongly typed setting falls back to a default: Native for the version
            // and MultipleJsonFiles for the build mode.
            var adfVersion = settings.TryGetValue("AdfVersion", out object version) && version is AdfVersion ? (AdfVersion)version : AdfVersion.Native;
            var buildMode = settings.TryGetValue("AdfBuildMode", out object mode) && mode is AdfBuildMode ? (AdfBuildMode)mode : AdfBuildMode.MultipleJsonFiles;
            // A present value goes through Convert.ToBoolean, so a value such as the string "true"
            // also switches it on; an absent key means false.
            var enableBimlFlex = settings.TryGetValue("EnableBimlFlex", out object bimlFlex) && Convert.ToBoolean(bimlFlex);
            // The version-specific path wins: FabricTargetPath for Fabric, otherwise
            // AdfTargetPath. TargetPath is used only when that key is missing, null or blank.
            var targetPath = GetSetting(settings, adfVersion == AdfVersion.Fabric ? "FabricTargetPath" : "AdfTargetPath") ?? GetSetting(settings, "TargetPath");

            if (string.IsNullOrWhiteSpace(targetPath))
            {
                // Reported as fatal, and the phase returns before any translation or file writing.
                RunnableContext.ValidationReporter.Report(null, Severity.FatalError, ValidationCode.ConfigurationInformation, "Could not find required compiler setting TargetPath.", "Supply either a TargetPath or " + (adfVersion == AdfVersion.Fabric ? "FabricTargetPath" : "AdfTargetPath") + " setting value.");
                return predecessorIR;
            }

            // The current global value is remembered so that the finally block restores whatever
            // the caller had, rather than forcing it back to false.
            bool originalValue = VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems;
            VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = true;
            try
            {
                // The build mode is tested with HasFlag, so a mode carrying both flags emits a
                // non-Fabric factory twice: once as files and once as a template, each with its
                // own Context and manager.
                foreach (var dataFactory in dataFactories)
                {
                    // Fabric has no ARM templates: its pipelines are always written as files.
                    if (buildMode.HasFlag(AdfBuildMode.MultipleJsonFiles) || adfVersion == AdfVersion.Fabric)
                    {
                        Emit(dataFactory, targetPath, adfVersion, false, enableBimlFlex);
                    }

                    if (buildMode.HasFlag(AdfBuildMode.ArmTemplate) && adfVersion != AdfVersion.Fabric)
                    {
                        Emit(dataFactory, targetPath, adfVersion, true, enableBimlFlex);
                    }
                }
            }
            finally
            {
                VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = originalValue;
            }

            return predecessorIR;
        }

        /// <summary>
        /// Translates one factory into a fresh manager and writes the result below targetPath, in a
        /// folder named after the factory. The manager is attached to the context before the first
        /// Translate call, so every translator reaches the same manager through the context.
        /// </summary>
        private void Emit(AstAdfDataFactoryNode dataFactory, string targetPath, AdfVersion adfVersion, bool emitArmTemplate, bool enableBimlFlex)
        {
            var context = new Context(RunnableContext, targetPath, adfVersion, emitArmTemplate, enableBimlFlex);
            var manager = new DataFactoryManager(dataFactory);
            context.DataFactoryManager = manager;
            try
            {
                foreach (var node in dataFactory.IntegrationRuntimes)
                {
                    manager.Register(IntegrationRuntimeBaseTranslator.Translate(context, node));
                }

                foreach (var node in dataFactory.LinkedServices)
                {
                    manager.Register(LinkedServiceBaseTranslator.Translate(context, node));
                }

                foreach (var node in dataFactory.Datasets)
                {
                    manager.Register(DatasetBaseTranslator.Translate(context, node));
                }

                foreach (var node in dataFactory.Dataflows)
                {
                    manager.Register(DataflowBaseTranslator.Translate(context, node));
                }

                foreach (var node in dataFactory.Pipelines)
                {
                    manager.Register(PipelineTranslator.Translate(context, node));
                }

                foreach (var node in dataFactory.Triggers)
                {
                    manager.Register(TriggerBaseTranslator.Translate(context, node));
                }
            }
            catch (Exception e) when (e is NotSupportedException || e is ArgumentException)
            {
                // Only NotSupportedException and ArgumentException become an error for this
                // factory; nothing is written for it and the loop moves on. Other exceptions
                // propagate out of the phase.
                RunnableContext.ValidationReporter.Report(dataFactory, Severity.Error, "Data factory " + dataFactory.Name + ": " + e.Message, string.Empty);
                return;
            }

            // Example: a factory named Sales with targetPath out writes its files under out/Sales
            // and its templates under out/Sales/ArmTemplate.
            var path = Path.Combine(targetPath, dataFactory.Name);
            if (!emitArmTemplate)
            {
                manager.WriteMultipleJsonFiles(path, adfVersion);
            }
            else if (!string.IsNullOrWhiteSpace(dataFactory.GetTag("AzureDeploymentAccountName")) && !string.IsNullOrWhiteSpace(dataFactory.GetTag("AzureDeploymentContainer")))
            {
                // Linked templates are deployed from a storage container: only then is the
                // template split into parts called from a master.
                manager.WriteMultipartArmTemplate(context, Path.Combine(path, "ArmTemplate"));
            }
            else
            {
                // Without both deployment tags, the template is written whole rather than as
                // linked parts.
                manager.WriteArmTemplate(context, Path.Combine(path, "ArmTemplate"));
            }
        }

        /// <summary>
        /// Returns the setting's ToString text, or null when the key is missing, the value is null
        /// or the text is whitespace. Returning null lets callers chain fallbacks with ??.
        /// </summary>
        private static string GetSetting(IDictionary<string, object> settings, string key)
        {
            return settings.TryGetValue(key, out object value) && value != null && !string.IsNullOrWhiteSpace(value.ToString()) ? value.ToString() : null;
        }
    }
}
