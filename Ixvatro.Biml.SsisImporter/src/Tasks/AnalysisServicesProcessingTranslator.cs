/*
 * Converts an imported SSIS Analysis Services processing task into a Biml AST task node. The
 * task's object-data XML must hold an ASProcessingData element. Its ProcessingCommands attribute
 * carries a second XML document in the Analysis Services engine namespace. That document is parsed
 * for transaction and parallel settings, one processing configuration per recognised Process
 * element, and an optional error configuration. Translate is the mapped entry point and only
 * forwards to TranslateAnalysisServicesProcessingTask. That method builds the node, runs the
 * shared executable translation on it, reads the commands, and resolves the connection reference
 * last.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using System;
    using System.Xml.Linq;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Task;
    using Ixvatro.Languages.Biml.Cube;

    internal static class AnalysisServicesProcessingTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Returns the specific node type through the AstNode signature; a null result from the
            // worker passes straight through.
            return TranslateAnalysisServicesProcessingTask(executable, parentItem, context);
        }

        public static AstAnalysisServicesProcessingTaskNode TranslateAnalysisServicesProcessingTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // The out value of GetObjectDataElement is discarded; only the returned element is
            // searched for ASProcessingData.
            var xmlInfo = executable.ObjectData.Xml.GetObjectDataElement(out _);
            var data = xmlInfo.Element("ASProcessingData");
            // Without ASProcessingData no node is built and null is returned at the end, so
            // callers must handle a null AST node.
            if (data != null)
            {
                // Every AST node created in this method copies
                // Utility.ForceDisableIncrementalChangeTracking, so the task and its child
                // configurations carry the same setting.
                var asTask = new AstAnalysisServicesProcessingTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // The shared executable translation runs on the new node before any task-specific
                // property is set.
                ExecutableTranslator.Translate(executable, asTask, context);

                var commands = data.GetAttributeValue<string>("ProcessingCommands");
                // The commands are stored as XML text inside an attribute, so they need their own
                // parse. Text that is not well-formed makes XDocument.Parse throw an XmlException,
                // and then no node is returned.
                var xml = XDocument.Parse(commands);
                var root = xml.Root;
                if (root != null)
                {
                    // This is an expanded-name prefix in braces. Concatenating it with a local
                    // name such as Parallel yields an XName in the engine namespace, so elements
                    // outside that namespace are not matched.
                    const string xmlns = "{http://schemas.microsoft.com/analysisservices/2003/engine}";

                    var parentNode = root;
                    // Both attributes are read on the root. Transaction falls back to the true
                    // passed here, while ProcessAffectedObjects uses the helper's plain bool read.
                    asTask.UseSingleTransaction = parentNode.GetAttributeValue("Transaction", true);
                    asTask.ProcessAffectedObjects = parentNode.GetAttributeValue<bool>("ProcessAffectedObjects");

                    // translate Parallel
                    var parallel = root.Element(xmlns + "Parallel");
                    if (parallel != null)
                    {
                        asTask.ParallelTasks = parallel.GetAttributeValue<int>("MaxParallel");

                        // When a Parallel wrapper exists, Process elements are searched only
                        // inside it, so Process elements placed directly under the root are then
                        // not read.
                        parentNode = parallel;
                    }

                    // translate Proccessing stuff
                    if (parentNode != null)
                    {
                        // Each Process element adds at most one configuration, in document order.
                        foreach (var process in parentNode.Elements(xmlns + "Process"))
                        {
                            // This is assigned on every pass, so with several Process elements the
                            // task keeps the WriteBackTableCreation value of the last one.
                            asTask.WritebackTable = process.GetElementValue<WritebackTableOption>(xmlns + "WriteBackTableCreation");

                            var obj = process.Element(xmlns + "Object");
                            if (obj != null)
                            {
                                // Each ID falls back to null when its element is absent, and the
                                // set of IDs present picks the configuration type below.
                                var databaseId = obj.GetElementValue<string>((XName)(xmlns + "DatabaseID"), null);
                                var dimensionId = obj.GetElementValue<string>((XName)(xmlns + "DimensionID"), null);
                                var cubeId = obj.GetElementValue<string>((XName)(xmlns + "CubeID"), null);
                                var miningStructureId = obj.GetElementValue<string>((XName)(xmlns + "MiningStructureID"), null);
                                var miningModelId = obj.GetElementValue<string>((XName)(xmlns + "MiningModelID"), null);
                                var measureGroupId = obj.GetElementValue<string>((XName)(xmlns + "MeasureGroupID"), null);
                                var partitionId = obj.GetElementValue<string>((XName)(xmlns + "PartitionID"), null);

                                AstProcessingConfigurationNode config = null;

                                // Without a DatabaseID, config stays null and the Process element
                                // adds nothing. Otherwise the checks run in the order dimension,
                                // cube, mining structure, then database. For example, DatabaseID
                                // plus CubeID plus MeasureGroupID without PartitionID yields a
                                // measure-group configuration. A DimensionID present alongside a
                                // CubeID still yields a dimension configuration.
                                if (databaseId != null)
                                {
                                    if (dimensionId != null)
                                    {
                                        // Each configuration kind parses the Process element's
                                        // Type into the option enum used for that kind.
                                        config = new AstDimensionProcessingConfigurationNode(asTask)
                                        {
                                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                            DatabaseId = databaseId,
                                            DimensionId = dimensionId,
                                            ProcessingOption = process.GetElementValue<DimensionProcessingOption>(xmlns + "Type")
                                        };
                                    }
                                    else if (cubeId != null)
                                    {
                                        if (measureGroupId != null)
                                        {
                                            // A PartitionID only counts beneath a measure group; a
                                            // PartitionID without a MeasureGroupID falls through
                                            // to a cube configuration.
                                            if (partitionId != null)
                                            {
                                                config = new AstPartitionProcessingConfigurationNode(asTask)
                                                {
                                                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                                    DatabaseId = databaseId,
                                                    CubeId = cubeId,
                                                    MeasureGroupId = measureGroupId,
                                                    PartitionId = partitionId,
                                                    ProcessingOption = process.GetElementValue<MeasureGroupProcessingOption>(xmlns + "Type")
                                                };
                                            }
                                            else
                                            {
                                                config = new AstMeasureGroupProcessingConfigurationNode(asTask)
                                                {
                                                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                                    DatabaseId = databaseId,
                                                    CubeId = cubeId,
                                                    MeasureGroupId = measureGroupId,
                                                    ProcessingOption = process.GetElementValue<MeasureGroupProcessingOption>(xmlns + "Type")
                                                };
                                            }
                                        }
                                        else
                                        {
                                            config = new AstCubeProcessingConfigurationNode(asTask)
                                            {
                                                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                                DatabaseId = databaseId,
                                                CubeId = cubeId,
                                                ProcessingOption = process.GetElementValue<CubeProcessingOption>(xmlns + "Type")
                                            };
                                        }
                                    }
                                    else if (miningStructureId != null)
                                    {
                                        // A MiningModelID only counts with a MiningStructureID. On
                                        // its own it is ignored, and if no other ID is present a
                                        // database configuration results.
                                        if (miningModelId != null)
                                        {
                                            config = new AstMiningModelProcessingConfigurationNode(asTask)
                                            {
                                                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                                DatabaseId = databaseId,
                                                MiningStructureId = miningStructureId,
                                                MiningModelId = miningModelId,
                                                ProcessingOption = process.GetElementValue<DatabaseProcessingOption>(xmlns + "Type")
                                            };
                                        }
                                        else
                                        {
                                            config = new AstMiningStructureProcessingConfigurationNode(asTask)
                                            {
                                                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                                DatabaseId = databaseId,
                                                MiningStructureId = miningStructureId,
                                                ProcessingOption = process.GetElementValue<MiningStructureProcessingOption>(xmlns + "Type")
                                            };
                                        }
                                    }
                                    else
                                    {
                                        // This is the fallback when DatabaseID is the only
                                        // recognised ID.
                                        config = new AstDatabaseProcessingConfigurationNode(asTask)
                                        {
                                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                            DatabaseId = databaseId,
                                            ProcessingOption = process.GetElementValue<DatabaseProcessingOption>(xmlns + "Type")
                                        };
                                    }
                                }

                                // A null config, meaning no DatabaseID was found, is skipped
                                // rather than added.
                                if (config != null)
                                {
                                    asTask.ProcessingConfigurations.Add(config);
                                }
                            }
                        }
                    }

                    // translate ErrorConfiguration
                    var errorConfiguration = root.Element(xmlns + "ErrorConfiguration");
                    if (errorConfiguration != null)
                    {
                        // The error configuration node is created only when the element exists;
                        // otherwise ErrorConfiguration is left unassigned here.
                        asTask.ErrorConfiguration = new AstErrorConfigurationNode(asTask) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                        // Each child element goes through the helper's typed conversion: the limit
                        // as long, the log file as text, and the remaining settings as their
                        // enums.
                        asTask.ErrorConfiguration.KeyErrorLimit = errorConfiguration.GetElementValue<long>(xmlns + "KeyErrorLimit");
                        asTask.ErrorConfiguration.KeyErrorLogFile = errorConfiguration.GetElementValue<string>(xmlns + "KeyErrorLogFile");
                        asTask.ErrorConfiguration.KeyErrorAction = errorConfiguration.GetElementValue<ErrorConfigurationKeyErrorAction>(xmlns + "KeyErrorAction");
                        asTask.ErrorConfiguration.KeyErrorLimitAction = errorConfiguration.GetElementValue<ErrorConfigurationKeyErrorLimitAction>(xmlns + "KeyErrorLimitAction");
                        asTask.ErrorConfiguration.KeyNotFound = errorConfiguration.GetElementValue<ErrorConfigurationKeyNotFound>(xmlns + "KeyNotFound");
                        asTask.ErrorConfiguration.KeyDuplicate = errorConfiguration.GetElementValue<ErrorConfigurationKeyDuplicate>(xmlns + "KeyDuplicate");
                        asTask.ErrorConfiguration.NullKeyConvertedToUnknown = errorConfiguration.GetElementValue<ErrorConfigurationNullKeyConvertedToUnknown>(xmlns + "NullKeyConvertedToUnknown");
                        asTask.ErrorConfiguration.NullKeyNotAllowed = errorConfiguration.GetElementValue<ErrorConfigurationNullKeyNotAllowed>(xmlns + "NullKeyNotAllowed");
                    }
                }

                var connectionNode = data.GetAttributeValue<string>("ConnectionName");

                // The ConnectionName reference is resolved through the shared connection
                // translator, called here without the property-name argument the other task
                // translators pass. The as cast leaves Connection null if the result is not an
                // Analysis Services connection node.
                asTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connectionNode, asTask) as AstAnalysisServicesConnectionNode;

                return asTask;
            }

            return null;
        }
    }
}
