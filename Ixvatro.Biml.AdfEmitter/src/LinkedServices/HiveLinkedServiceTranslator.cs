/*
 * Builds the Data Factory linked-service model for a Hive node. ApacheLinkedServiceBaseTranslator
 * creates the LinkedService first, and GetLinkedService then appends seven Hive-specific type
 * properties through AddSimple before returning it. Each call pairs a JSON key with the node's
 * value and the node type's declared default, and every call passes false as the flag argument. A
 * log event is opened before the build and closed in a finally block.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.Extensions;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class HiveLinkedServiceTranslator
    {
        /// <summary>
        /// Unlike the HDInsight translator, this adds no nested reference and no ARM dependency;
        /// its result is the base object plus the flat settings added below.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfHiveLinkedServiceNode linkedServiceNode)
        {
            LogEvent log = null;
            try
            {
                // The log event carries the node's ScopedName, tying log entries to the Biml
                // element being translated.
                log = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", nameof(AstAdfHiveLinkedServiceNode), linkedServiceNode.ScopedName);
                // Starting from the Apache base translator rather than LinkedServiceBaseTranslator
                // means whatever that translator writes is already in place before the Hive keys
                // are appended.
                LinkedService linkedService = ApacheLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                //serverType
                linkedService.Properties.TypeProperties.AddSimple(context, "serverType", linkedServiceNode.ServerType, AstAdfHiveLinkedServiceNode.ServerTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHiveLinkedServiceNode.ServerType));
                //thriftTransportProtocol
                linkedService.Properties.TypeProperties.AddSimple(context, "thriftTransportProtocol", linkedServiceNode.ThriftTransportProtocol, AstAdfHiveLinkedServiceNode.ThriftTransportProtocolDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHiveLinkedServiceNode.ThriftTransportProtocol));
                //serviceDiscoveryMode
                linkedService.Properties.TypeProperties.AddSimple(context, "serviceDiscoveryMode", linkedServiceNode.ServiceDiscoveryMode, AstAdfHiveLinkedServiceNode.ServiceDiscoveryModeDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHiveLinkedServiceNode.ServiceDiscoveryMode));
                //zooKeeperNameSpace
                linkedService.Properties.TypeProperties.AddSimple(context, "zooKeeperNameSpace", linkedServiceNode.ZooKeeperNameSpace, AstAdfHiveLinkedServiceNode.ZooKeeperNameSpaceDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHiveLinkedServiceNode.ZooKeeperNameSpace));
                //useNativeQuery
                linkedService.Properties.TypeProperties.AddSimple(context, "useNativeQuery", linkedServiceNode.UseNativeQuery, AstAdfHiveLinkedServiceNode.UseNativeQueryDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHiveLinkedServiceNode.UseNativeQuery));
                //httpPath
                linkedService.Properties.TypeProperties.AddSimple(context, "httpPath", linkedServiceNode.HttpPath, AstAdfHiveLinkedServiceNode.HttpPathDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHiveLinkedServiceNode.HttpPath));
                //useSystemTrustStore
                linkedService.Properties.TypeProperties.AddSimple(context, "useSystemTrustStore", linkedServiceNode.UseSystemTrustStore, AstAdfHiveLinkedServiceNode.UseSystemTrustStoreDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfHiveLinkedServiceNode.UseSystemTrustStore));

                // The same instance created by the base translator is returned, changed in place
                // by the calls above; nothing is copied.
                return linkedService;
            }
            finally
            {
                // Runs whether the property additions return or throw, closing the log event
                // opened at the start of the method.
                log.LogEnd();
            }
        }
    }
}
