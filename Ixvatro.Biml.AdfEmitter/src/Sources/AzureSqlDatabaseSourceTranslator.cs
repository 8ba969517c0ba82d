/*
 * Builds Azure SQL Database source properties by taking the tree from the SQL Server base
 * translator and appending an isolationLevel entry read from the node.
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
    internal class AzureSqlDatabaseSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAzureSqlDatabaseSourceNode sourceNode)
        {
            NestedTypeProperty source = SqlServerSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // The entry is appended after the base properties, so it follows them in order, and
            // the node's declared default is passed along with the value.
            source.Properties.AddSimple(context, "isolationLevel", sourceNode.IsolationLevel, AstAdfAzureSqlDatabaseSourceNode.IsolationLevelDefaultValue, customType: sourceNode?.GetType(), propertyName: "IsolationLevel");
            return source;
        }
    }
}
