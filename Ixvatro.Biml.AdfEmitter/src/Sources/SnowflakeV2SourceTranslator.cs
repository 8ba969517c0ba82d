/*
 * Emits a Snowflake V2 copy source with the same steps as the first Snowflake translator, reading
 * a different node type. It adds the queryable-source properties plus an exportSettings object
 * typed SnowflakeExportCopyCommand that holds optional copy and format options. The two
 * translators keep separate copies of this logic, so a change to the export settings shape in one
 * does not reach the other.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class SnowflakeV2SourceTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSnowflakeV2SourceNode sourceNode)
		{
			NestedTypeProperty nestedTypeProperty = QueryableSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
			NestedTypeProperty exportSettings = new NestedTypeProperty(nestedTypeProperty)
			{
				Name = "exportSettings"
			};
			exportSettings.Properties.AddSimple(context, "type", "SnowflakeExportCopyCommand", null, true, typeof(string));
			// Copy options map each option's Name to its Value as keys of one object. The object
			// is skipped when the collection is null or empty.
			if (sourceNode.AdditionalCopyOptions != null && sourceNode.AdditionalCopyOptions.Count > 0)
			{
				NestedTypeProperty additionalCopyOptions = new NestedTypeProperty(exportSettings)
				{
					Name = "additionalCopyOptions"
				};
				foreach (AstAdfSnowflakeAdditionalCopyOptionNode additionalCopyOption in sourceNode.AdditionalCopyOptions)
				{
					additionalCopyOptions.Properties.AddSimple(context, additionalCopyOption.Name, additionalCopyOption.Value, null, true, additionalCopyOption?.GetType(), "Value");
				}
				exportSettings.Properties.Add(additionalCopyOptions);
			}
			// Format options need only a non-null node. The three format keys are always passed,
			// each with its own default.
			if (sourceNode.AdditionalFormatOptions != null)
			{
				NestedTypeProperty additionalFormatOptions = new NestedTypeProperty(exportSettings)
				{
					Name = "additionalFormatOptions"
				};
				additionalFormatOptions.Properties.AddSimple(context, "TIME_FORMAT", sourceNode.AdditionalFormatOptions.TimeFormat, AstAdfSnowflakeAdditionalFormatOptionsNode.TimeFormatDefaultValue, false, sourceNode?.AdditionalFormatOptions?.GetType(), "TimeFormat");
				additionalFormatOptions.Properties.AddSimple(context, "DATE_FORMAT", sourceNode.AdditionalFormatOptions.DateFormat, AstAdfSnowflakeAdditionalFormatOptionsNode.DateFormatDefaultValue, false, sourceNode?.AdditionalFormatOptions?.GetType(), "DateFormat");
				additionalFormatOptions.Properties.AddSimple(context, "TIMESTAMP_FORMAT", sourceNode.AdditionalFormatOptions.TimestampFormat, AstAdfSnowflakeAdditionalFormatOptionsNode.TimestampFormatDefaultValue, false, sourceNode?.AdditionalFormatOptions?.GetType(), "TimestampFormat");
				exportSettings.Properties.Add(additionalFormatOptions);
			}
			// exportSettings is attached after its children so it carries them. It is added even
			// when it holds only its type entry.
			nestedTypeProperty.Properties.Add(exportSettings);
			return nestedTypeProperty;
		}
	}
}
