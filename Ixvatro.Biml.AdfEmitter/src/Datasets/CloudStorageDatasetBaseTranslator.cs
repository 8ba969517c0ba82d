namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets;

using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.AdfEmitter.IR;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Data.Hierarchy;

/// <summary>
/// Generates ADF content for cloud storage dataset base objects. This class handles common logic in datasets that connect to Google Cloud Storage and Amazon S3 objects.
/// </summary>
internal class CloudStorageDatasetBaseTranslator
{
    /// <summary>
    /// Adds bucket and version to the location block that the format base translator is expected to
    /// have created; no logging here, the concrete translators do it.
    /// </summary>
    internal static Dataset GetDataset(Context context, AstAdfCloudStorageDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedServiceNode)
    {
        Dataset dataset = FormatDatasetBaseTranslator.GetDataset(context, datasetNode, linkedServiceNode);

        #region TypeProperty Translator

        // Only a location entry that is a NestedTypeProperty is extended; if none exists,
        // bucketName and version are silently dropped rather than creating a new location.
        if (dataset.Properties.TypeProperties.Properties.FirstOrDefault(x => x.Name == "location") is NestedTypeProperty location)
        {
            location.Properties.AddSimple(context, "bucketName", datasetNode.Bucket, AstAdfCloudStorageDatasetBaseNode.BucketDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.Bucket));
            location.Properties.AddSimple(context, "version", datasetNode.Version, AstAdfCloudStorageDatasetBaseNode.VersionDefaultValue, false, datasetNode?.GetType(), nameof(datasetNode.Version));
        }

        #endregion TypeProperty Translator

        return dataset;
    }
}
