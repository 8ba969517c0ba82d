/*
 * Builds the source property from the dataset base translator and then, if the node has any
 * additional columns, adds a list of name and value pairs. Each pair is its own nested property,
 * parented to the list, and the list is parented to the source.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    class WebTableSourceTranslator
    {
        internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfWebTableSourceNode sourceNode)
        {
            // Here the base is the dataset translator, not the tabular one that most sibling
            // source translators use.
            var source = DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // A null or empty column collection skips the block, so no empty "additionalColumns"
            // list is emitted.
            if(sourceNode.AdditionalColumns != null && sourceNode.AdditionalColumns.Count > 0)
            {
                // The list is created with the source as its parent but only joins the source's
                // properties after every column has been added.
                var additionalColumns = new TypePropertyList(source){Name = "additionalColumns"};

                foreach(var columnNode in sourceNode.AdditionalColumns)
                {
                    // Each column entry gets the list as its parent, and the entries keep the
                    // order of the node's collection.
                    var additionalColumnProperty = new NestedTypeProperty(additionalColumns);
                    // Name and value are both passed with a null default and a true flag.
                    additionalColumnProperty.Properties.AddSimple(context, "name", columnNode.Name, null, true);
                    additionalColumnProperty.Properties.AddSimple(context, "value", columnNode.Value, null, true);

                    additionalColumns.Properties.Add(additionalColumnProperty);
                }

                // The list is added only after the loop ends, so it always holds at least one
                // column entry.
                source.Properties.Add(additionalColumns);
            }

            return source;
        }
    }
}
