/*
 * Runs an SSIS import as a compiler phase and writes the imported items out as Biml files. Execute
 * returns the incoming IR unchanged on every path. It only does work when the phase is enabled,
 * its condition holds, ImportSsis is a boolean true and ImportSsisOptionsPath names an existing
 * file. Build then reads JSON import options from that file and passes them to Importer.Import
 * with a fresh root node. It reports the import's errors into the phase's reporter and writes the
 * valid imported nodes either to one consolidated file or to one file per node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Compilers.Biml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Engine.ResourceProvider;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility;
using Formatting = Newtonsoft.Json.Formatting;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.IO;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using System.Runtime.CompilerServices;
using Ixvatro.Languages.Biml.Package;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.PrecedenceConstraint;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Logging;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Components;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Data;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces;
using System.Data;
using Microsoft.Data.SqlClient;
using Ixvatro.Biml.Extensions;

namespace Ixvatro.Biml.SsisImporter
{
    [PhaseFriendlyName("SsisImporterPhase")]
    public class SsisImporterPhase : BasicPhase
    {
        public SsisImporterPhase(string workflowUniqueName, RunnableContext runnableContext): this(workflowUniqueName, runnableContext, null)
        {
        }

        public SsisImporterPhase(string workflowUniqueName, RunnableContext runnableContext, string condition) : base(workflowUniqueName, runnableContext, condition)
        {
            _configurationsToEmit = new Dictionary<string, HashSet<string>>();
        }

        private readonly Dictionary<string, HashSet<string>> _configurationsToEmit;

        /// <summary>
        /// Loads an XSLT from an embedded assembly resource. If the resource is not found, the
        /// transform is returned with no stylesheet loaded.
        /// </summary>
        private XslCompiledTransform LoadXslCompiledTransform(string resourcePath)
        {
            var xslCompiledTransform = new XslCompiledTransform();
            Stream resource = GetType().Assembly.GetManifestResourceStream(resourcePath);
            if (resource != null)
                xslCompiledTransform.Load(XmlReader.Create(resource));

            return xslCompiledTransform;
        }
        

        public override string Name
        {
            get { return "SsisImporterPhase"; }
        }

        public override Type InputIRType
        {
            get { return typeof(AstIR); }
        }

        public override IIR Execute(IIR predecessorIR)
        {
            // Disabled phases and false conditions pass the IR through before any settings are
            // read.
            if (!this.EvaluateCondition(predecessorIR) || this.IsPhaseDisabled(predecessorIR.CompilerSettings))
            {
                return predecessorIR;
            }

            // The setting must be present and hold a boxed bool equal to true. A missing value, a
            // string such as "true", or false all skip the import without a warning.
            if (!predecessorIR.CompilerSettings.TryGetValue("ImportSsis", out object o) || !(o is bool) || !(bool)o)
            {
                return predecessorIR;
            }

            // A missing path is reported as a warning and nothing is imported.
            if (!predecessorIR.CompilerSettings.ContainsKey("ImportSsisOptionsPath"))
            {
                RunnableContext.ValidationReporter.Report(null, Severity.Warning, ValidationCode.Configuration, "Could not find required compiler setting ImportSsisOptionsPath.", "Supply a valid path to the import options file.");
                return predecessorIR;
            }

            // The as cast yields null for a non-string value, which the check below reports like a
            // blank path.
            string settingsFile = predecessorIR.CompilerSettings["ImportSsisOptionsPath"] as string;
            // A blank path or a file that does not exist is reported, and nothing is imported.
            if (string.IsNullOrWhiteSpace(settingsFile) || !File.Exists(settingsFile))
            {
                RunnableContext.ValidationReporter.Report(null, Severity.Warning, ValidationCode.Configuration, "Could not find the file path specified in ImportSsisOptionsPath.", "Supply a valid path to the import options file.");
                return predecessorIR;
            }

            // The import only writes files and reports validation items; the IR returned below is
            // the one that was received.
            Build(RunnableContext.ValidationReporter, settingsFile);

            return predecessorIR;
        }


        private void Build(ValidationReporter validationReporter, string importSsisSettingsPath)
        {
            // Get the file and populate the object contained in it
            var importOptions = ParseSettingsFile(importSsisSettingsPath);
            if (importOptions == null)
            {
                validationReporter.Report(null, Severity.Error, ValidationCode.Configuration, "The import options file " + importSsisSettingsPath + " holds no options.", "Supply a valid path to the import options file.");
                return;
            }

            // Initialize the root node for the import process
            importOptions.AstRootNode = new AstRootNode(null);

            // The errors that stopped a file or a project are only in the status (which also
            // copies the results' own errors, reported below).
            var status = new ImportStatus();
            SsisImportResults results = Importer.Import(importOptions, status);
            // Except drops status errors whose text matches a message already in the results'
            // reporter, which is reported in full below. It also returns each remaining error only
            // once.
            foreach (var error in status.Errors.Except(results.ValidationReporter.ValidationItemsList.Select(i => i.Message)))
            {
                validationReporter.Report(null, Severity.Error, ValidationCode.Configuration, error, "Check that the file is an SSIS package or project.");
            }

            if (results.ValidationReporter.ValidationItemsList.Count > 0)
            {
                validationReporter.Report(results.ValidationReporter);
            }

            // Union keeps only the first occurrence of a repeated entry, so the output order is
            // package projects, connections, packages, file formats, then script projects. The
            // options' IsValid then filters out any node it rejects.
            var nodesToEmit = results.PackageProjects.OfType<AstNamedNode>()
                                     .Union(results.Connections)
                                     .Union(results.Packages)
                                     .Union(results.FileFormats)
                                     .Union(results.ScriptProjects)
                                     .Where(importOptions.IsValid)
                                     .ToList();

            // When nothing survives the filter, no file or directory is written.
            if (nodesToEmit.Count > 0)
            {
                // In single-file mode BimlOutputPath is used as a file path; otherwise it is
                // treated as a directory.
                if (importOptions.ImportAsSingleBimlFile)
                {
                    var bimlString = XmlEmitter.GetConsolidatedBimlFile(importOptions.AstRootNode, "http://schemas.ixvatro.com/biml.xsd", nodesToEmit);
                    File.WriteAllText(importOptions.BimlOutputPath, bimlString);
                }
                else
                {
                    foreach (var astNamedNode in nodesToEmit)
                    {
                        // The node's ScopedName becomes the file name.
                        var astNamedNodeName = astNamedNode.ScopedName;
                        string path;
                        if (importOptions.UseOutputSubDirectoryByType)
                        {
                            // With UseOutputSubDirectoryByType on, each node goes into a subfolder
                            // named after its root collection.
                            var collectionName = importOptions.AstRootNode.GetRootCollectionName(astNamedNode);
                            path = Path.Combine(importOptions.BimlOutputPath, collectionName);
                        }
                        else
                        {
                            path = importOptions.BimlOutputPath;
                        }
                        // CreateDirectory also creates missing parent folders and does nothing if
                        // the folder already exists.
                        Directory.CreateDirectory(path);
                        //validate unique file path
                        var uniqueFilePath = GetUniqueFilePath(path, astNamedNodeName);
                        var bimlString = XmlEmitter.GetConsolidatedBimlFile(importOptions.AstRootNode, "http://schemas.ixvatro.com/biml.xsd", astNamedNode);
                        // The path chosen above did not exist when it was checked, so earlier
                        // output is not overwritten by a later node with the same name.
                        File.WriteAllText(uniqueFilePath, bimlString);
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the base path w\ filename does not exist and if so increments the filename til the next avaialable number is identified
        /// </summary>
        private static string GetUniqueFilePath(string basePath, string itemName)
        {
            // For example, with Orders.biml and Orders_1.biml present, the loop returns
            // Orders_2.biml; the suffix starts at 1 and follows an underscore.
            var path = Path.Combine(basePath, itemName + ".biml");
            int i = 1;
            while (File.Exists(path))
            {
                path = Path.Combine(basePath, itemName + "_" + i.ToString() + ".biml");
                i++;
            }

            return path;
        }

        /// <summary>
        /// Reads the whole file and deserializes it with Newtonsoft.Json. Text that is not valid
        /// JSON throws, and neither this method, Build nor Execute catches the exception.
        /// </summary>
        private EnhancedSsisImportOptions ParseSettingsFile(string filePath)
        {
            // A JSON body of "null" makes this return null, which Build reports.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedSsisImportOptions>(File.ReadAllText(filePath));
        }
    }
}
