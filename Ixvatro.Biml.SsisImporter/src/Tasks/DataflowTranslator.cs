/*
 * Translates an SSIS data flow task into an AstDataflowTaskNode. The pipeline XML in the task's
 * object data is parsed into a Pipeline model, and its buffer and engine settings are copied onto
 * the node. Then each component is translated, paths are linked, and error handling is translated
 * for the components that produced nodes. A DataflowIdManager is placed on the context for the
 * duration of that work and cleared afterwards, and the context's current pipeline is set to this
 * one. Finally the transformations are reordered from the dataflow graph so that directly chained
 * nodes can drop their explicit input paths.
 */
using System.Xml;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using Flow.FlowFramework.Engine;
    using Utility = Ixvatro.Biml.SsisImporter.Utility;
    using Flow.FlowFramework.Engine.Binding;
    using Flow.FlowFramework.Files;
    using Flow.FlowFramework.Model;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Ixvatro.Biml.DataflowEngine.DataflowGraphs;
    using Ixvatro.Biml.DataflowEngine.DataflowRelationships;
    using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow.Transform;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow.Transform.Inputs;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow.Transform.Paths;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Dataflow.Transform;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator.Components;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Languages.Biml.Task;
    using Ixvatro.Languages.Biml.Transformation;

    /// <summary>
    /// This class translates DataflowTask objects from the IR to the BTE framework.
    /// </summary>
    static internal class DataflowTranslator
    {
        #region Methods

        /// <summary>
        /// Translates the data flow task.
        /// </summary>
        /// <param name="executable">The data flow task.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context object that contains the component reference.</param>
        /// <returns>A translated task node.</returns>
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateDataflowTask(executable, parentItem, context);
        }

        /// <summary>
        /// Translates the data flow task.
        /// </summary>
        /// <param name="executable">The data flow task.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns>A translated task node.</returns>
        public static AstDataflowTaskNode TranslateDataflowTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            AstDataflowTaskNode node = new AstDataflowTaskNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ExecutableTranslator.Translate(executable, node, context);

            // Leverage BTE to parse the pipeline object data to allow us to extract the pipeline-level dataflow properties.
            var pipelineElement = XElement.Load(XmlReader.Create(new StringReader(executable.ObjectData.Xml))).XPathSelectElement("//pipeline");
            var pipeline = new Pipeline(executable as Executable) { ForceDisableIncrementalChangeTracking = true };
            // Parses the element into the Pipeline with change tracking off and a fresh
            // UnboundReferences that is not kept, so only the parsed pipeline itself is used
            // afterwards.
            AstParser.ParseElement(pipelineElement, pipeline, null, new UnboundReferences(), new LanguageSettings(String.Empty, typeof (SsisEmitter.Model.Package)) { ForceDisableIncrementalChangeTracking = true}, false);

            // Set before components are translated and, unlike DataflowIdManager, not reset when
            // this method returns.
            context.CurrentPipeline = pipeline;

            node.DefaultBufferMaxRows = pipeline.DefaultBufferMaxRows;
            // An EngineThreads of 0 becomes 10; for example 0 gives 10 and 4 stays 4.
            node.EngineThreads = pipeline.EngineThreads == 0 ? 10 : pipeline.EngineThreads;
            node.DefaultBufferSize = pipeline.DefaultBufferSize;

            // Empty or whitespace-only storage paths are not copied, leaving the node's own value
            // in place.
            if (!String.IsNullOrWhiteSpace(pipeline.BlobTempStoragePath))
            {
                node.BlobTempStoragePath = pipeline.BlobTempStoragePath;
            }
            if (!String.IsNullOrWhiteSpace(pipeline.BufferTempStoragePath))
            {
                node.BufferTempStoragePath = pipeline.BufferTempStoragePath;
            }

            node.RunInOptimizedMode = pipeline.RunInOptimizedMode;
            node.AutoAdjustBufferSize = pipeline.AutoAdjustBufferSize;

            // ProcessPaths reads this manager through the context, and the component and error
            // handling translators receive the same context, so it is created before them and
            // cleared only after error handling.
            context.DataflowIdManager = new DataflowIdManager(pipeline, context);

            Dictionary<Component, AstTransformationNode> tempDictionary = ProcessComponents(node, context, pipeline);

            // Paths are linked only after every component has been translated, and error handling
            // runs after that.
            ProcessPaths(context, pipeline);

            foreach (var component in pipeline.components)
            {
                // Components that were not translated are skipped, because only translated
                // components are added to the dictionary.
                AstTransformationNode transformationNode;
                if (tempDictionary.TryGetValue(component, out transformationNode))
                {
                    ErrorHandlingTranslator.Translate(component, transformationNode, context);
                }
            }

            // Cleared so the next data flow task starts without this task's id mappings.
            context.DataflowIdManager = null;

            // Sorting runs last because it reads each input's OutputPath, which ProcessPaths has
            // set by this point.
            SortChildTransformations(node);

            return node;
        }

        /// <summary>
        /// Translates components in pipeline order; a null translation result is left out of both
        /// the node and the returned map, and the map is also merged into the context's master
        /// dictionary.
        /// </summary>
        private static Dictionary<Component, AstTransformationNode> ProcessComponents(AstDataflowTaskNode node, Context context, Pipeline pipeline)
        {
            Dictionary<Component, AstTransformationNode> tempDictionary = new Dictionary<Component, AstTransformationNode>();

            foreach (var component in pipeline.components)
            {
                var transformationNode = TranslateTransformation(component, node, context);

                if (transformationNode != null)
                {
                    tempDictionary.Add(component, transformationNode);

                    node.Transformations.Add(transformationNode);
                }
            }

            context.MergeToMasterDictionary(tempDictionary);

            return tempDictionary;
        }

        private static void ProcessPaths(Context context, Pipeline pipeline)
        {
            foreach (var ssisPath in pipeline.paths)
            {
                // Each path connects the output path found under StartId to the input path found
                // under EndId by setting that input's OutputPath.
                var pathNodeEnd = context.DataflowIdManager.GetInputPath(ssisPath.EndId);
                var pathNodeOut = context.DataflowIdManager.GetOutputPath(ssisPath.StartId);

                pathNodeEnd.OutputPath = pathNodeOut;
            }
        }

        private static AstTransformationNode TranslateTransformation(Component component, IFrameworkItem parentItem, Context context)
        {
            // The translator found through TranslatorManagement is tried first, and
            // ComponentDelegator is used only when that gives null.
            AstTransformationNode transformationNode = TranslatorManagement.TranslateComponent<AstTransformationNode>(component, parentItem, context);

            if (transformationNode != null)
            {
                return transformationNode;
            }

            return Components.ComponentDelegator.Translate(component, parentItem, context);
        }

        private static void SortChildTransformations(AstDataflowTaskNode node)
        {

            // An empty data flow is returned unchanged without building a graph.
            if (node.Transformations.Count == 0)
            {
                return;
            }

            TransformationDataflowGraph graph = TransformationDataflowGraph.GetDataflowGraph(node);

            IList<AstTransformationNode> transformations = null;

            try
            {
                // A failure while sorting is only written to debug output; the transformations
                // then keep their translation order.
                transformations = graph.SortToMinimizeInputPaths();
            }
            catch (Exception exception)
            {
                Debug.WriteLine("Exception when trying to sort transformations: " + exception.Message);
            }

            if (transformations == null)
            {
                return;
            }

            // The n-th sorted entry is moved to index n. For example, with the order A, B, C and
            // the sorted list C, A, B, C moves from 2 to 0, giving C, A, B, after which A and B
            // are already in place.
            AstTransformationNode previousNode = null;

            int destinationIndex = 0;

            foreach (var transformationNode in transformations)
            {
                // A null entry still takes a slot and clears previousNode, so the next node is not
                // checked against a predecessor.
                if (transformationNode == null)
                {
                    previousNode = transformationNode;
                    destinationIndex++;
                    continue;
                }

                int sourceIndex;

                // Only a node with exactly one input is checked, and its path is dropped only when
                // it comes from the node placed directly before it, through that node's preferred
                // output.
                if (previousNode != null && transformationNode.DataflowInputs.Count == 1)
                {
                    var singlePathInput = transformationNode.DataflowInputs[0];

                    if (singlePathInput != null && singlePathInput.OutputPath != null && singlePathInput.OutputPath == previousNode.PreferredOutputPath)
                    {
                        //Knocks off the input path; however, if a component has multiple inputs, BIDS puts the path from the source to the preferred input of the second node. 
                        // An input holding more than the path (columns, an identifier) stays, without the path.
                        if (singlePathInput.GetType() == typeof(AstDataflowInputPathNode))
                        {
                            singlePathInput.RemoveFromParent();
                        }
                        else
                        {
                            singlePathInput.OutputPath = null;
                        }
                    }
                }

                // The position is looked up after any change above, which touches only an input,
                // never the transformation's place in the list.
                sourceIndex = node.Transformations.IndexOf(transformationNode);

                if (sourceIndex != destinationIndex)
                {
                    node.Transformations.Move(sourceIndex, destinationIndex);
                }

                previousNode = transformationNode;
                destinationIndex++;
            }
        }

        #endregion Methods
    }
}
