/*
 * Emits an ODBC linked service by passing the node to the shared ODBC base translator inside a log
 * scope; every property comes from that base.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    using BimlFileSystem = System.IO;
    using Biml;
    using Ixvatro.Biml;
    using Ixvatro.Biml.AdfEmitter;
    using Ixvatro.Biml.AdfEmitter.IR;
    using Ixvatro.Biml.AdfEmitter.IR.Templates;
    using Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Biml.AdfEmitter.Vdn;
    using Ixvatro.Biml.CompilerServices;
    using Ixvatro.Biml.DataFactory;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.DataFactory;
    using Ixvatro.Utility.Logging;
    using Validation = Ixvatro.Biml.CompilerServices.Validation;

    internal class OdbcLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfOdbcLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfOdbcLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // The using block disposes the log scope once the base result returns.
                return OdbcLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
            }
        }
    }
}
