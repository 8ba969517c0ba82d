/*
 * Maps a file connection manager onto an AstFileConnectionNode. The path and usage type are read
 * from the DTS-namespaced ConnectionManager element of the ObjectData XML. DelayValidation and
 * CreationName come from the SSIS properties. A CreationName of MULTIFILE marks the node as
 * covering several files. The node is registered with the import results, and the registration
 * result is returned.
 */
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Xml.Extensions;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static internal class FileConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var objectDataElement = connectionManager.ObjectData.Xml.GetObjectDataElement(out var xmlNsMgr);
            var connectionManagerElement = objectDataElement.Element(XName.Get("ConnectionManager", DtsConstants.XmlNamespace));

            var astFileConnectionNode = new AstFileConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, astFileConnectionNode);

            astFileConnectionNode.Name = connectionManager.Name;

            astFileConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);
            // The null-coalescing step means FilePath is an empty string rather than null whenever
            // the conversion yields null.
            astFileConnectionNode.FilePath = Utility.ConvertObjectDataToBiml(context.SsisImportOptions.SsisVersion, connectionManagerElement, xmlNsMgr, "ConnectionString", AstFileConnectionNode.FilePathDefaultValue) ?? string.Empty;
            // FileUsageType is read as an int and cast straight to the enum, so any integer passes
            // the cast, including values with no named member.
            astFileConnectionNode.FileUsageType = (FileUsageType)Utility.GetObjectDataValue<int>(context, connectionManagerElement, xmlNsMgr, "FileUsageType");

            // The default is null, so a missing CreationName simply fails the comparison below.
            var creationName = Utility.GetSsisPropertyValue<string>(connectionManager, "CreationName", null);
            // This is an exact, case-sensitive match. "MULTIFILE" sets HasMultipleFiles, while any
            // other value, including null or "multifile", leaves the node's default.
            if (creationName == "MULTIFILE")
            {
                astFileConnectionNode.HasMultipleFiles = true;
            }

            return context.SsisImportResults.RegisterConnection(astFileConnectionNode);
        }
    }
}
