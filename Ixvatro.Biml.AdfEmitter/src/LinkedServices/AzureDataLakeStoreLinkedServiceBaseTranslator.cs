/*
 * Gives Data Lake translators a shared step that just forwards to LinkedServiceBaseTranslator.
 * Subclass translators add their own properties on top.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AzureDataLakeStoreLinkedServiceBaseTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfAzureDataLakeStoreLinkedServiceBaseNode linkedServiceNode)
        {
            // Nothing is added here, so the result is exactly the generic linked-service object.
            var linkedServiceObject = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
            return linkedServiceObject;
        }
    }
}
