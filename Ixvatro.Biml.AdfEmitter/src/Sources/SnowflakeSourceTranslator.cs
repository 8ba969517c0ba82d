/*
 * Emits a Snowflake copy source: the queryable-source properties plus an exportSettings object
 * whose type is fixed to SnowflakeExportCopyCommand. Inside exportSettings, additionalCopyOptions
 * and additionalFormatOptions are both optional. exportSettings is attached last, after both have
 * been filled.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class SnowflakeSourceTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSnowflakeSourceNode sourceNode)
		{
			NestedTypeProperty nestedTypeProperty = QueryableSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
			NestedTypeProperty exportSettings = new NestedTypeProperty(nestedTypeProperty)
			{
				Name = "exportSettings"
			};
			exportSettings.Properties.AddSimple(context, "type", "SnowflakeExportCopyCommand", null, true, typeof(string));
			// Each copy option's Name becomes a key, so an option named MAX_FILE_SIZE with value
			// 100 becomes MAX_FILE_SIZE set to 100. A null or empty collection skips this object.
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
			// Only a null check applies here, so a present format-options node always produces the
			// object. TIME_FORMAT, DATE_FORMAT and TIMESTAMP_FORMAT are each passed with their
			// node default.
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
			// exportSettings is added even when both optional children were skipped, leaving only
			// its type entry.
			nestedTypeProperty.Properties.Add(exportSettings);
			return nestedTypeProperty;
		}
	}
}
