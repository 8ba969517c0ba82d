/*
 * Turns a connection manager of a custom kind into an AstCustomSsisConnectionNode. It copies the
 * name, description, DelayValidation and CreationName, and keeps the object data as XML text. The
 * finished node is passed to the import results for registration, and whatever that call returns
 * is the method's result.
 */
using System;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.ConnectionTranslator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static internal class CustomSsisConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(IConnectionManager connectionManager, IFrameworkItem parentItem, Context context)
        {
            var astCustomSsisConnectionNode = new AstCustomSsisConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            Utility.ApplyDescription(context, connectionManager, astCustomSsisConnectionNode);

            astCustomSsisConnectionNode.Name = connectionManager.Name;

            astCustomSsisConnectionNode.DelayValidation = Utility.GetSsisPropertyValue(connectionManager, "DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);
            // CreationName falls back to an empty string, not null, when the property is absent.
            astCustomSsisConnectionNode.CreationName = Utility.GetSsisPropertyValue(connectionManager, "CreationName", string.Empty);

            try
            {
                // Only the children of the root element are kept. For example,
                // "<ObjectData><A/><B/></ObjectData>" becomes "<A /><B />": the root wrapper is
                // dropped and the child elements are joined with no separator.
                var objectDataElement = XElement.Parse(connectionManager.ObjectData.Xml);

                StringBuilder stringBuilder = new StringBuilder();

                foreach (var element in objectDataElement.Elements())
                {
                    stringBuilder.Append(element.ToString());
                }

                astCustomSsisConnectionNode.ObjectData = stringBuilder.ToString();
            }
            catch (Exception)
            {
                // Any exception while parsing or walking the XML, such as malformed text, falls
                // back to storing the raw ObjectData XML string unchanged.
                astCustomSsisConnectionNode.ObjectData = connectionManager.ObjectData.Xml;
            }

            return context.SsisImportResults.RegisterConnection(astCustomSsisConnectionNode);
        }
    }
}
