/*
 * Emits a Dynamics CRM linked service by handing the node unchanged to the shared Dynamics base
 * translator, inside a log scope named for this node type. No CRM-specific properties are added
 * here.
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

    internal class DynamicsCrmLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfDynamicsCrmLinkedServiceNode linkedServiceNode)
        {
            using (LoggingManager.TryDefaultLogStart(false, @"Emit ADF LinkedService", new string[] {@"AstAdfDynamicsCrmLinkedServiceNode", linkedServiceNode.ScopedName}))
            {
                // Returning from inside the using block still disposes the log scope after the
                // base result is produced.
                return DynamicsLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
            }
        }
    }
}
