/*
 * Adds an additionalColumns list to a format source. It first runs
 * FormatSourceBaseTranslator.GetSourceFormat, which sets the type and adds storeSettings, then
 * appends one name/value object per additional column. The same sourceProperty instance is changed
 * and returned, so callers can chain their own formatSettings onto it.
 */
using Newtonsoft.Json.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Serialization;
using Ixvatro.Biml.AdfEmitter.Serialization.DataFactory;
using Ixvatro.Biml.Extensions.AzureDataFactory;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources.Formats
{
    internal class AdditionalColumnsFormatSourceBaseTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfAdditionalColumnsFormatSourceBaseNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = FormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            // A null or empty collection emits no additionalColumns key at all, rather than an
            // empty list.
            if (sourceFormatNode.AdditionalColumns != null && sourceFormatNode.AdditionalColumns.Count > 0)
            {
                var additionalColumns = new TypePropertyList(sourceProperty)
                {
                    Name = "additionalColumns"
                };
                foreach (var column in sourceFormatNode.AdditionalColumns)
                {
                    // Each column becomes an unnamed nested object inside the list, holding a name
                    // entry and then a value entry.
                    var col = new NestedTypeProperty(additionalColumns);

                    col.Properties.AddSimple(context, "name", column.Name, null, true,
                                             column?.GetType(), nameof(AstAdfCopySourceAdditionalColumnNode.Name));
                    col.Properties.AddSimple(context, "value", column.Value, null, true,
                                             column?.GetType(), nameof(AstAdfCopySourceAdditionalColumnNode.Value));

                    additionalColumns.Properties.Add(col);
                }
                // The list is attached only after every column is filled in, which places it after
                // storeSettings on the source.
                sourceProperty.Properties.Add(additionalColumns);
            }

            return sourceProperty;
        }

        #endregion
    }
}
