/*
 * Writes an alter-row transformation as script text: the input stream name, alterRow(, one action
 * call per row condition, the partition settings, and then the output postfix with the node's
 * name. GetAlterAction turns each Biml action name into the name of its script function.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;
    using Ixvatro.Utility.Xml;

    internal class AlterRowTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowAlterRowTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();
            sb.Append(inputSchemaName + " alterRow(");

            // isFirst puts the separator before every condition except the first, so two
            // conditions give deleteIf(a),\nupdateIf(b) with no trailing comma. An empty list
            // writes nothing here.
            var isFirst = true;
            foreach(var rowCondition in transformationNode.RowConditions)
            {
                if (!isFirst)
                {
                    sb.AppendLine(",");
                }

                var action = GetAlterAction(rowCondition.Action);
                // Each expression goes through UnencodedXml.UnescapeXml before it is placed inside
                // its action call.
                var expression = UnencodedXml.UnescapeXml(rowCondition.Expression);
                sb.Append(action + "(" + expression + ")");
                isFirst = false;
            }

            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }

        private static string GetAlterAction(string action)
        {
            // Matching is exact and case-sensitive, so an unlisted value such as delete is written
            // unchanged.
            switch (action)
            {
                case "Delete":
                    return "deleteIf";
                case "Insert":
                    return "insertIf";
                case "Update":
                    return "updateIf";
                case "Upsert":
                    return "upsertIf";
                default:
                    return action;
            }
        }
    }
}
