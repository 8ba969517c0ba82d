/*
 * Produces the copy-source properties for an Azure SQL Data Warehouse source node entirely through
 * the shared SQL Server base translator, so any change there changes this output too.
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
    internal class AzureSqlDataWarehouseSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAzureSqlDataWarehouseSourceNode sourceNode)
        {
            return SqlServerSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}
