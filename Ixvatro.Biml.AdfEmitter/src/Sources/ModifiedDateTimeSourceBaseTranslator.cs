/*
 * Adds modified-date range bounds to storeSettings on top of the file information result. Each
 * bound is first normalised by GetDateFromString into round-trip date text.
 */
using System;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class ModifiedDateTimeSourceBaseTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfModifiedDateTimeSourceBaseNode sourceNode)
        {
            NestedTypeProperty source = FileInformationSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            NestedTypeProperty storeSettings = source.Properties.FirstOrDefault(x => x.Name == "storeSettings") as NestedTypeProperty;

            if (storeSettings is not null)
            {
                // Both bounds are declared as string, since GetDateFromString returns text. End is
                // added before start.
                storeSettings.Properties.AddSimple(context, "modifiedDatetimeEnd", GetDateFromString(sourceNode.ModifiedDateTimeEnd), AstAdfModifiedDateTimeSourceBaseNode.ModifiedDateTimeEndDefaultValue, false, typeof(string));
                storeSettings.Properties.AddSimple(context, "modifiedDatetimeStart", GetDateFromString(sourceNode.ModifiedDateTimeStart), AstAdfModifiedDateTimeSourceBaseNode.ModifiedDateTimeStartDefaultValue, false, typeof(string));
            }

            return source;
        }

        /// <summary>
        /// Returns null for null input. Text starting with "@" is returned unchanged, as is text
        /// that cannot be parsed. Parsed text is rewritten in the "o" round-trip pattern, so a bare
        /// year-month-day becomes midnight with seven fractional digits and no offset.
        /// </summary>
        internal static string GetDateFromString(string dateText)
        {
            // TryParse uses the current culture, so the same ambiguous text can parse differently
            // or fail on different machines. A failed parse falls through unchanged.
            if (dateText is not null && !dateText.StartsWith("@") && DateTime.TryParse(dateText, out DateTime date))
            {
                return date.ToString("o");
            }

            return dateText;
        }
    }
}
