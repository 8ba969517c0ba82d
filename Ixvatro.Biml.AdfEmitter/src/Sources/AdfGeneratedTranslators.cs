/*
 * Turns Biml source nodes for Azure Data Factory copy activities into nested property trees for
 * the generated JSON. Each translator first calls a more general base translator and then appends
 * its own properties to the tree that comes back, so properties from the base come before the
 * specific ones. The SQL Server translator calls the tabular base with "sqlReaderQuery" as the
 * query name instead of the default "query". Some properties are written only under a condition:
 * blob store settings, SQL partition settings and Redshift unload settings.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework;
using System.Linq;
using Ixvatro.Languages.Biml;
namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AzureCosmosDbSourceTranslator
    {
    	/// <summary>
    	/// Adds the page size and datetime detection settings after the properties built by the
    	/// additional-columns base, each passed along with its declared default value.
    	/// </summary>
    	internal static NestedTypeProperty GetSource(Context context, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAzureCosmosDbSourceNode sourceNode)
        {
            NestedTypeProperty nestedTypeProperty = AdditionalColumnsSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            nestedTypeProperty.Properties.AddSimple(context, "pageSize", sourceNode.PageSize, AstAdfAzureCosmosDbSourceNode.PageSizeDefaultValue, false, sourceNode?.GetType(), "PageSize");
            nestedTypeProperty.Properties.AddSimple(context, "detectDatetime", sourceNode.DetectDateTime, AstAdfAzureCosmosDbSourceNode.DetectDateTimeDefaultValue, false, sourceNode?.GetType(), "DetectDateTime");
            return nestedTypeProperty;
        }
    }

    internal class AzureBlobSourceTranslator
    {
    	internal static NestedTypeProperty GetSource(Context context, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAzureBlobSourceNode sourceNode)
        {
            // Relies on the modified-datetime base to have already created the "storeSettings"
            // object; this method only adds to it.
            NestedTypeProperty nestedTypeProperty = ModifiedDateTimeSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            NestedTypeProperty storeSettings = nestedTypeProperty.Properties.FirstOrDefault((TypePropertyBase x) => x.Name == "storeSettings") as NestedTypeProperty;
            // If the base produced no "storeSettings" object, or it is not nested, the type and
            // prefix are both left out and no error is raised.
            if (storeSettings != null)
            {
                // The type string is looked up by the node's runtime type name, so an
                // AstAdfAzureBlobSourceNode reads the resource key
                // "AstAdfAzureBlobSourceNode_Type".
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), null, true, typeof(string));
                storeSettings.Properties.AddSimple(context, "prefix", sourceNode.Prefix, AstAdfAzureBlobSourceNode.PrefixDefaultValue, false, sourceNode?.GetType(), "Prefix");
            }
            return nestedTypeProperty;
        }
    }

    internal class SqlServerSourceBaseTranslator
    {
    	internal static NestedTypeProperty GetSource(Context context, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfSqlServerSourceBaseNode sourceNode)
        {
            // Passes "sqlReaderQuery" so the query text is written under the SQL reader property
            // name instead of "query".
            NestedTypeProperty nestedTypeProperty = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode, "sqlReaderQuery");
            nestedTypeProperty.Properties.AddSimple(context, "sqlReaderStoredProcedureName", sourceNode.StoredProcedure, AstAdfSqlServerSourceBaseNode.StoredProcedureDefaultValue, false, sourceNode?.GetType(), "StoredProcedure");
            nestedTypeProperty.Properties.AddStoredProcedureParametersProperty(context, "storedProcedureParameters", sourceNode.StoredProcedureParameters);
            // ProduceAdditionalTypes has no default, so it is written whenever it is set.
            nestedTypeProperty.Properties.AddSimple(context, "produceAdditionalTypes", sourceNode.ProduceAdditionalTypes, null, false, sourceNode?.GetType(), "ProduceAdditionalTypes");
            nestedTypeProperty.Properties.AddSimple(context, "partitionOption", sourceNode.PartitionOption, AstAdfSqlServerSourceBaseNode.PartitionOptionDefaultValue, false, sourceNode?.GetType(), "PartitionOption");
            // This is a plain string comparison against the enum name "None", so partition
            // settings are added for any other value, including a value that differs only in case.
            if (sourceNode.PartitionOption != AdfSqlPartitionOption.None.ToString())
            {
                AstAdfSqlPartitionSettingsNode partitionSettingsBaseNode = sourceNode.PartitionSettings;
                NestedTypeProperty partitionSettings = nestedTypeProperty.Properties.GetPartitionSettingsBaseNode(context, partitionSettingsBaseNode);
                nestedTypeProperty.Properties.Add(partitionSettings);
            }
            return nestedTypeProperty;
        }
    }

    internal class QueryableSourceBaseTranslator
    {
    	/// <summary>
    	/// Uses "query" as the property name for sources that do not pass their own name.
    	/// </summary>
    	internal static NestedTypeProperty GetSource(Context context, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfQueryableSourceBaseNode sourceNode)
        {
            return GetSource(context, parentItem, sourceNode, "query");
        }

        internal static NestedTypeProperty GetSource(Context context, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfQueryableSourceBaseNode sourceNode, string queryPropertyName)
        {
            NestedTypeProperty nestedTypeProperty = DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // The JSON name is chosen by the caller, but the value always comes from the node's
            // Query property.
            nestedTypeProperty.Properties.AddSimple(context, queryPropertyName, sourceNode.Query, AstAdfQueryableSourceBaseNode.QueryDefaultValue, false, sourceNode?.GetType(), "Query");
            return nestedTypeProperty;
        }
    }

    internal class AmazonRedshiftSourceTranslator
    {
    	internal static NestedTypeProperty GetSource(Context context, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAmazonRedshiftSourceNode sourceNode)
        {
            NestedTypeProperty nestedTypeProperty = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // Without unload settings, the Redshift source gets only its tabular properties.
            if (sourceNode.UnloadSettings != null)
            {
                // Builds a nested "redshiftUnloadSettings" object holding a linked-service
                // reference and a bucket name.
                NestedTypeProperty unloadSettings = new NestedTypeProperty(nestedTypeProperty);
                unloadSettings.Name = "redshiftUnloadSettings";
                NestedTypeProperty s3LinkedService = new NestedTypeProperty(unloadSettings);
                s3LinkedService.Name = "s3LinkedServiceName";
                // The reference points to the linked service by name, with the fixed type
                // "LinkedServiceReference" added on the next line.
                s3LinkedService.Properties.AddSimple(context, "referenceName", sourceNode.UnloadSettings.LinkedService.Name, null, true, sourceNode?.UnloadSettings?.LinkedService?.GetType(), "Name");
                s3LinkedService.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                // Records the linked service's ARM template id as a dependency of the parent item,
                // because the output now refers to that service.
                TranslatorExtensions.AddArmTemplateDependency(parentItem, sourceNode.UnloadSettings.LinkedService.ArmTemplateId);
                // The reference is added before the bucket name, so it appears first in the unload
                // settings.
                unloadSettings.Properties.Add(s3LinkedService);
                unloadSettings.Properties.AddSimple(context, "bucketName", sourceNode.UnloadSettings.Bucket, AstAdfAmazonRedshiftSourceUnloadSettingsNode.BucketDefaultValue, true, sourceNode?.UnloadSettings?.GetType(), "Bucket");
                nestedTypeProperty.Properties.Add(unloadSettings);
            }
            return nestedTypeProperty;
        }
    }

}
