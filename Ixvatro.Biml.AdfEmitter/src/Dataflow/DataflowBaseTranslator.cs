/*
 * Builds the model object for a data factory dataflow from its Biml node. Translate is the entry
 * point. It sends mapping dataflows to MappingDataflowTranslator, which calls back into
 * GetDataflow for the parts every dataflow shares: names, description, raw JSON, folder and
 * annotations. It then adds its own type-specific properties. Any other node type is rejected with
 * an exception.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal static class DataflowBaseTranslator
    {
        /// <summary>
        /// Fills only the shared properties and leaves Type and the typeProperties content to the
        /// caller. Each child object is constructed with its parent passed in, so Properties must
        /// exist before its members are set and TypeProperties before anything is added to it.
        /// </summary>
        internal static Model.Dataflow GetDataflow(Context context, AstAdfDataflowBaseNode dataflowBaseNode)
        {
            // When emitting an ARM template, Name is the node's ArmTemplateName; otherwise it is
            // the name with trailing whitespace trimmed. RawName is the trimmed name in both
            // cases.
            var dataflow = new Model.Dataflow(null)
            {
                Name = context.EmitArmTemplate ? dataflowBaseNode.ArmTemplateName : dataflowBaseNode.Name.TrimEnd(),
                RawName = dataflowBaseNode.Name.TrimEnd(),
            };
            dataflow.Properties = new DataflowProperties(dataflow);
            dataflow.Properties.RawJsonProperties = dataflowBaseNode.RawJsonProperties;
            dataflow.Properties.RawJsonTypeProperties = dataflowBaseNode.RawJsonTypeProperties;
            dataflow.Properties.TypeProperties = new TypeProperties(dataflow.Properties);
            dataflow.Properties.Description = dataflowBaseNode.Description;

            // The folder object is created only for a non-blank value, so a null, empty or
            // whitespace-only AdfFolder leaves Folder unset.
            if (!string.IsNullOrWhiteSpace(dataflowBaseNode.AdfFolder))
            {
                dataflow.Properties.Folder = new NestedTypeProperty(dataflow.Properties) { Name = "folder" };
                dataflow.Properties.Folder.Properties.AddSimple(context, "name", dataflowBaseNode.AdfFolder, null, true, dataflowBaseNode?.GetType(), nameof(dataflowBaseNode.AdfFolder));
            }

            // Add any Annotations
            foreach (var annotation in dataflowBaseNode.AdfAnnotations)
            {
                var annotationProp = new TypeProperty(dataflow.Properties)
                {
                    Value = annotation
                };
                dataflow.Properties.Annotations.Add(annotationProp);
            }

            return dataflow;
        }

        internal static Model.Dataflow Translate(Context context, AstAdfDataflowBaseNode dataflowNode)
        {
            if (dataflowNode is AstAdfMappingDataflowNode mappingDataflowNode)
            {
                return MappingDataflowTranslator.GetDataflow(context, mappingDataflowNode);
            }

            // A null node fails the type test above and so reaches this ArgumentException. A
            // non-null node of any other type gets a NotSupportedException naming its runtime
            // type.
            if (dataflowNode == null)
            {
                throw new System.ArgumentException("Cannot be null", nameof(dataflowNode));
            }

            throw new System.NotSupportedException($"There is no translator for the dataflow type: {dataflowNode.GetType().Name}");
        }
    }
}
