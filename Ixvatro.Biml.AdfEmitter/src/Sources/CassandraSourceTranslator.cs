/*
 * Builds Cassandra source properties from the tabular base translator and adds a consistencyLevel
 * entry read from the node.
 */
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.DataTransformationModel;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class CassandraSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfCassandraSourceNode sourceNode)
        {
            NestedTypeProperty source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // The entry goes into the top-level source properties, not into a nested settings
            // object, next to whatever the base emitted; the node's declared default travels with
            // the value.
            source.Properties.AddSimple(context, "consistencyLevel", sourceNode.ConsistencyLevel, AstAdfCassandraSourceNode.ConsistencyLevelDefaultValue, customType: sourceNode?.GetType(), propertyName: "ConsistencyLevel");
            return source;
        }
    }
}
