/*
 * Adds file selection settings (recursion, wildcard folder and file name, and file list path) to
 * the storeSettings block. That block comes from the format dataset translator, which this step
 * calls first. The modified-date translator builds on this result, so these entries come before
 * the date bounds and store type in storeSettings.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class FileInformationSourceBaseTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfFileInformationSourceBaseNode sourceNode)
        {
            NestedTypeProperty source = FormatDatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            NestedTypeProperty storeSettings = source.Properties.FirstOrDefault(x => x.Name == "storeSettings") as NestedTypeProperty;

            if (storeSettings is not null)
            {
                // Recursion is emitted only when no file list path is set. A null or empty
                // FileListPath lets recursive through, and any non-empty path suppresses it
                // entirely.
                if (string.IsNullOrEmpty(sourceNode.FileListPath))
                {
                    // Unlike its neighbours, this call passes forceSimpleValue as true.
                    storeSettings.Properties.AddSimple(context, "recursive", sourceNode.IsRecursive, AstAdfFileInformationSourceBaseNode.IsRecursiveDefaultValue, forceSimpleValue: true, sourceNode.GetType(), propertyName: nameof(sourceNode.IsRecursive));
                }

                // The wildcard and file list entries are passed to AddSimple whether or not
                // recursion was emitted, each with its own default constant.
                storeSettings.Properties.AddSimple(context, "wildcardFolderPath", sourceNode.WildCardFolderPath, AstAdfFileInformationSourceBaseNode.WildCardFolderPathDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.WildCardFolderPath));
                storeSettings.Properties.AddSimple(context, "wildcardFileName", sourceNode.WildCardFileName, AstAdfFileInformationSourceBaseNode.WildCardFileNameDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.WildCardFileName));
                storeSettings.Properties.AddSimple(context, "fileListPath", sourceNode.FileListPath, AstAdfFileInformationSourceBaseNode.FileListPathDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.FileListPath));
            }

            return source;
        }
    }
}
