/*
 * Builds an Azure SQL Managed Instance copy source by handing the node unchanged to the shared SQL
 * Server source translator, adding nothing else.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AzureSqlMiSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAzureSqlMiSourceNode sourceNode)
        {
            return SqlServerSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}
