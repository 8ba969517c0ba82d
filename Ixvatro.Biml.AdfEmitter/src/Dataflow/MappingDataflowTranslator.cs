/*
 * Turns a Biml mapping dataflow into its model object and its script. GetDataflow takes the shared
 * parts from DataflowBaseTranslator and then adds the type name and the sources, sinks and
 * transformations lists. Finally it adds the scriptLines list built by GetScriptLines.
 * GetScriptLines collects script text from the parameter block and from the source, transformation
 * and sink translators into one string and splits that string into separate lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal static class MappingDataflowTranslator
    {
        internal static Model.Dataflow GetDataflow(Context context, AstAdfMappingDataflowNode mappingDataflowNode)
        {
            var dataflow = DataflowBaseTranslator.GetDataflow(context, mappingDataflowNode);
            // The type string is read from the version resources, keyed by the node's runtime
            // class name plus "_Type", for example AstAdfMappingDataflowNode_Type.
            dataflow.Properties.Type = context.VersionResource.GetString($"{mappingDataflowNode.GetType().Name}_Type");

            // The sources and sinks lists are added whenever their collections are non-null, even
            // when they are empty. The transformations list below also needs at least one entry.
            if (mappingDataflowNode.Sources != null)
            {
                var sourcesList = new TypePropertyList(dataflow.Properties.TypeProperties)
                {
                    Name = "sources"
                };

                //Add sources
                foreach (var sourceNode in mappingDataflowNode.Sources)
                {
                    // ParseDataflowSource receives both the target list and the dataflow, and the
                    // source's entry is added to the list inside that call.
                    DataflowExtensions.ParseDataflowSource(context, sourcesList, sourceNode, dataflow);
                }

                dataflow.Properties.TypeProperties.Properties.Add(sourcesList);
            }

            if (mappingDataflowNode.Sinks != null)
            {
                var sinksList = new TypePropertyList(dataflow.Properties.TypeProperties)
                {
                    Name = "sinks"
                };

                //Add sinks
                foreach (var sinkNode in mappingDataflowNode.Sinks)
                {
                    DataflowExtensions.ParseDataflowSink(context, sinksList, sinkNode, dataflow);
                }

                dataflow.Properties.TypeProperties.Properties.Add(sinksList);
            }

            if (mappingDataflowNode.Transformations != null && mappingDataflowNode.Transformations.Count > 0)
            {
                var transformationsList = new TypePropertyList(dataflow.Properties.TypeProperties)
                {
                    Name = "transformations"
                };

                //Add transformations
                foreach (var transformationNode in mappingDataflowNode.Transformations)
                {
                    // Each transformation entry here carries only its name; the full definition of
                    // the transformation appears in scriptLines.
                    var transformationProperty = new NestedTypeProperty(transformationsList);
                    transformationProperty.Properties.AddSimple(context, "name", transformationNode.Name, null, true, transformationNode?.GetType(), nameof(transformationNode.Name));
                    transformationsList.Properties.Add(transformationProperty);
                }

                dataflow.Properties.TypeProperties.Properties.Add(transformationsList);
            }

            // scriptLines is added in every case, and always after the sources, sinks and
            // transformations lists.
            var scriptLinesProperty = new TypePropertyList(dataflow.Properties.TypeProperties)
            {
                Name = "scriptLines"
            };

            // Each script line becomes its own entry, in the order parameters, sources,
            // transformations, sinks: a plain string, also where it holds "@{" (stream@{column name}),
            // which AddSimple would write as a pipeline expression.
            foreach (var value in GetScriptLines(mappingDataflowNode))
            {
                scriptLinesProperty.Properties.Add(new TypeProperty(scriptLinesProperty) { Value = value });
            }

            dataflow.Properties.TypeProperties.Properties.Add(scriptLinesProperty);

            return dataflow;
        }

        /// <summary>
        /// Builds the whole script as one text first, so the line breaks that any translator emits
        /// become split points afterwards. The string is built when the method is called, but the
        /// final Select runs lazily as the caller enumerates.
        /// </summary>
        internal static IEnumerable<string> GetScriptLines(AstAdfMappingDataflowNode mappingDataflowNode)
        {
            var script = new StringBuilder();

            //Add parameters
            if (mappingDataflowNode.Parameters.Count > 0)
            {
                // Parameters form one block, and every parameter line except the last ends with a
                // comma. For example, p1 and p2 give parameters{, then the p1 line ending in a
                // comma, then the p2 line without one, then }.
                script.AppendLine("parameters{");
                var isFirst = true;
                foreach (var parameter in mappingDataflowNode.Parameters)
                {
                    if (!isFirst)
                    {
                        script.AppendLine(",");
                    }

                    script.Append($"\t{parameter.Name} as {parameter.DataType} ({parameter.DefaultValue})");
                    isFirst = false;
                }

                // Ends the last parameter line, which Append left open, so that the closing brace
                // starts a line of its own.
                script.AppendLine();
                script.AppendLine("}");
            }

            //Add sources
            foreach (var sourceNode in mappingDataflowNode.Sources)
            {
                script.AppendLine(Sources.DataflowSourceTranslator.ConvertDataflowSource(sourceNode));
            }

            //Add transformations
            foreach (var transformationNode in mappingDataflowNode.Transformations)
            {
                script.AppendLine(TransformationBaseTranslator.GetScript(transformationNode));
            }

            //Add sinks
            foreach (var sinkNode in mappingDataflowNode.Sinks)
            {
                script.AppendLine(Sinks.DataflowSinkTranslator.ConvertDataflowSink(sinkNode));
            }

            // Tabs become two spaces, the text is split on Environment.NewLine and empty lines are
            // dropped. Where NewLine is "\r\n", a bare "\n" inside a fragment is not a split point
            // and survives the split. It is then written as the two characters backslash and n, so
            // each entry stays a single line.
            return script.ToString()
                .Replace("\t", "  ")
                .Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Replace("\n", "\\n"));
        }
    }
}
