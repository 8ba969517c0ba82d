/*
 * Converts SSIS connection managers into Biml AST connection nodes and keeps a lookup so that
 * later references to them, by DTSID, name or path, resolve to one shared node. Translate picks a
 * per-kind translator from the CreationName property, attaches any property expressions to the
 * package, and records the result under its DTSID. TranslateReference resolves an id against that
 * lookup and, when nothing matches, creates and registers a placeholder connection whose kind is
 * inferred from the type of the referencing property. ResetForNewPackage drops entries not created
 * in the project, so connection managers should be translated before references to them are
 * resolved; otherwise placeholders are made instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Utility;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    /// <summary>
    /// An overview of the SSIS Connection Managers is also available at: https://docs.microsoft.com/en-us/sql/integration-services/connection-manager/integration-services-ssis-connections
    /// </summary>
    public class ConnectionManagerTranslator
    {
        /// <summary>
        /// Maps a DTSID, or the normalized id of a placeholder, to its connection node; several ids
        /// can point at the same node when structurally equal connections were merged in Translate.
        /// </summary>
        private readonly Dictionary<string, AstConnectionBaseNode> _connectionLookup = new Dictionary<string, AstConnectionBaseNode>();
        /// <summary>
        /// Indexes file connections by their FilePath exactly as written; a later file connection
        /// with the same path replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, AstFileConnectionNode> _filePathLookup = new Dictionary<string, AstFileConnectionNode>();
    
        /// <summary>
        /// Drops package-scoped entries from both lookups, keeping any node with CreateInProject
        /// set (project connections and every placeholder), so only those stay resolvable in the
        /// next package; entries with a null value are kept as well.
        /// </summary>
        public void ResetForNewPackage()
        {
            // The keys are copied into lists first because removing from a Dictionary while
            // enumerating it throws InvalidOperationException.
            List<string> keysToRemove = _connectionLookup.Where(i => i.Value != null && i.Value.CreateInProject == false).Select(i => i.Key).ToList();
            List<string> fileConnectionKeysToRemove = _filePathLookup.Where(i => i.Value != null && i.Value.CreateInProject == false).Select(i => i.Key).ToList();

            foreach (var key in keysToRemove)
            {
                _connectionLookup.Remove(key);
            }

            foreach (var key in fileConnectionKeysToRemove)
            {
                _filePathLookup.Remove(key);
            }
        }

        public AstConnectionBaseNode Translate(IConnectionManager connectionManager, AstPackageNode astPackageNode, Context context)
        {
            // Stays null when no package is given, so the per-kind translators then receive a null
            // root node.
            var rootNode = astPackageNode?.FirstThisOrParent<AstRootNode>();

            // The equality checks below are case-sensitive, so a value such as "oledb" matches
            // none of them and falls through to the custom translator; the prefix checks accept
            // any suffix, e.g. "ADO.NET:System.Data.SqlClient" goes to the ADO.NET translator and
            // "MSOLAP100" to the Analysis Services one.
            var creationName = connectionManager.GetSsisPropertyValue<string>("CreationName");
            AstConnectionBaseNode connectionBase = null;
            // A missing CreationName is handled the same way as an unrecognized one, by the custom
            // translator.
            if (creationName != null)
            {
                if (creationName == "OLEDB")
                {
                    connectionBase = OleDbConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "ODBC")
                {
                    connectionBase = OdbcConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "MSORA")
                {
                    connectionBase = OracleConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("ADO.NET", StringComparison.Ordinal))
                {
                    connectionBase = AdoNetConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "FLATFILE" || creationName == "MULTIFLATFILE")
                {
                    var flatFileConnection = FlatFileConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                    connectionBase = flatFileConnection;
                }
                else if (creationName.StartsWith("MSOLAP", StringComparison.Ordinal))
                {
                    connectionBase = AnalysisServicesConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "CACHE")
                {
                    connectionBase = CacheConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "EXCEL")
                {
                    connectionBase = ExcelConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "FILE" || creationName == "MULTIFILE")
                {
                    connectionBase = FileConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);

                    // Only file connections are indexed by path; if the translator returns another
                    // type or null, nothing is added to the path lookup.
                    var fileConnection = connectionBase as AstFileConnectionNode;
                    if (fileConnection != null)
                    {
                        _filePathLookup[fileConnection.FilePath] = fileConnection;
                    }
                }
                else if (creationName == "FTP")
                {
                    connectionBase = FtpConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "HTTP")
                {
                    connectionBase = HttpConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "MSMQ")
                {
                    connectionBase = MsmqConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "SMTP")
                {
                    connectionBase = SmtpConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "SMOServer")
                {
                    connectionBase = SmoConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("DQS", StringComparison.OrdinalIgnoreCase))
                {
                    connectionBase = SqlServerDqsConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("SQLPDW", StringComparison.OrdinalIgnoreCase))
                {
                    connectionBase = SqlServerPdwConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "WMI")
                {
                    connectionBase = WmiConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName == "XTRACT")
                {
                    connectionBase = TheobaldXtractSapConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("AzureDataLake", StringComparison.OrdinalIgnoreCase))
                {
                    connectionBase = AzureDataLakeStoreConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("AzureResourceManager", StringComparison.OrdinalIgnoreCase))
                {
                    connectionBase = AzureResourceManagerConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("AzureStorage", StringComparison.OrdinalIgnoreCase))
                {
                    connectionBase = AzureStorageConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("Hadoop", StringComparison.OrdinalIgnoreCase))
                {
                    connectionBase = HadoopConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else if (creationName.StartsWith("AzureHDInsight", StringComparison.OrdinalIgnoreCase))
                {
                    connectionBase = HDInsightConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
                else
                {
                    connectionBase = CustomSsisConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
                }
            }
            else
            {
                connectionBase = CustomSsisConnectionTranslator.TranslateConnection(connectionManager, rootNode, context);
            }


            // A null result skips both expression handling and the id lookup and is returned as
            // null.
            if (connectionBase != null)
            {
                // Property expressions are not stored on the connection node itself; they go on a
                // reference node added to the package's Connections, so with no package they are
                // not translated here.
                if (astPackageNode != null && connectionManager.Expressions.Count > 0)
                {
                    var connectionReference = new AstConnectionReferenceNode(astPackageNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Connection = connectionBase };
                    foreach (var expression in connectionManager.Expressions)
                    {
                        // The connection's ExpressionProperties is passed so each expression can
                        // be mapped onto the matching Biml property.
                        connectionReference.Expressions.Add(PropertyExpressionTranslator.Translate(connectionBase, expression, connectionBase.ExpressionProperties));
                    }
                    astPackageNode.Connections.Add(connectionReference);
                }

                // A connection manager without a DTSID is returned but never enters the lookup, so
                // references to it later end in a placeholder.
                var id = connectionManager.GetSsisPropertyValue<string>("DTSID");
                if (id != null)
                {
                    // Merges duplicates: if two packages each define "Src" with the same structure
                    // but different DTSIDs, the second id is mapped to the first node, so both
                    // resolve to one connection. The freshly translated node is still what this
                    // call returns. The scan is linear over every stored value.
                    var existingConnection = _connectionLookup.Values.FirstOrDefault(i => i.StructureEquals(connectionBase) && i.Name == connectionBase.Name);
                    if (existingConnection != null)
                    {
                        _connectionLookup[id] = existingConnection;
                    } else {
                        _connectionLookup[id] = connectionBase;
                    }
                }
            }

            return connectionBase;
        }

        /// <summary>
        /// Uses the default target property name "Connection" and takes the property type from the
        /// target node's runtime type.
        /// </summary>
        public AstConnectionBaseNode TranslateReference(Context context, Connection connection, AstNode targetNode)
        {
            return TranslateReference(context, connection, targetNode, "Connection");
        }

        public AstConnectionBaseNode TranslateReference(Context context, Connection connection, Type targetType)
        {
            return TranslateReference(context, connection, targetType, "Connection");
        }

        /// <summary>
        /// A null target node gives a null type, which makes any placeholder fall back to an OLE DB
        /// connection.
        /// </summary>
        public AstConnectionBaseNode TranslateReference(Context context, Connection connection, AstNode targetNode, string targetPropertyName)
        {
            return TranslateReference(context, connection, targetNode?.GetType(), targetPropertyName);
        }

        /// <summary>
        /// The Connection supplies both the id and a description; the description is only used to
        /// infer a placeholder's kind when the target property type is abstract.
        /// </summary>
        public AstConnectionBaseNode TranslateReference(Context context, Connection connection, Type targetType, string targetPropertyName)
        {
            var dtsId = connection.ConnectionManagerId;
            var description = connection.Description;
            return TranslateReference(context, dtsId, description, targetType, targetPropertyName);
        }

        public AstConnectionBaseNode TranslateReference(Context context, string dtsId, AstNode targetNode)
        {
            return TranslateReference(context, dtsId, targetNode, "Connection");
        }

        public AstConnectionBaseNode TranslateReference(Context context, string dtsId, Type targetType)
        {
            return TranslateReference(context, dtsId, targetType, "Connection");
        }

        public AstConnectionBaseNode TranslateReference(Context context, string dtsId, AstNode targetNode, string targetPropertyName)
        {
            return TranslateReference(context, dtsId, targetNode?.GetType(), targetPropertyName);
        }

        /// <summary>
        /// No description is available on this path, so keyword-based inference never applies and
        /// only an exact property type match chooses the placeholder kind.
        /// </summary>
        public AstConnectionBaseNode TranslateReference(Context context, string dtsId, Type targetType, string targetPropertyName)
        {
            return TranslateReference(context, dtsId, null, targetType, targetPropertyName);
        }

        /// <summary>
        /// Resolves in order: normalize the id, exact key lookup, loose match on name or RefId,
        /// then a new placeholder. A null id yields null without creating anything.
        /// </summary>
        private AstConnectionBaseNode TranslateReference(Context context, string dtsId, string description, Type targetType, string targetPropertyName)
        {
            if (dtsId == null)
            {
                return null;
            }

            if (dtsId.StartsWith("Package.ConnectionManagers[") && dtsId.EndsWith("]"))
            {
                // Cuts off the prefix and the closing bracket: for
                // "Package.ConnectionManagers[Src]" the length is the total minus the prefix
                // length minus 1, leaving "Src".
                dtsId = dtsId.Substring("Package.ConnectionManagers[".Length, dtsId.Length - "Package.ConnectionManagers[".Length - 1);
            }

            // Runs after the bracket stripping, so "Package.ConnectionManagers[Src:external]"
            // becomes "Src:external" and then "Src"; the suffix match ignores case.
            if (dtsId.EndsWith(":external", StringComparison.OrdinalIgnoreCase))
            {
                dtsId = dtsId.Substring(0, dtsId.Length - ":external".Length);
            }

            if (_connectionLookup.ContainsKey(dtsId))
            {
                return _connectionLookup[dtsId];
            }
            // Fallback matching compares the id with each connection's Name and RefId, both as is
            // and with dots replaced by underscores, so id "Src.Db" matches a connection named
            // "Src_Db". The first match in dictionary enumeration order wins.
            var dtsIdNoDot = dtsId.Replace('.', '_');
            foreach (var connection in _connectionLookup.Values)
            {
                var connectionNameNoDot = connection.Name?.Replace('.', '_');
                var connectionRefIdNoDot = connection.RefId?.Replace('.', '_');

                if (connection.Name == dtsId || connection.RefId == dtsId || connectionNameNoDot == dtsIdNoDot || connectionRefIdNoDot == dtsIdNoDot)
                {
                    return connection;
                }
            }
            // Unresolved ids produce a placeholder, which is stored under this normalized id so
            // the next reference with the same id finds it by exact key.
            var propertyType = Utility.GetPropertyType(targetType, targetPropertyName);
            return CreatePlaceholderConnection(context, dtsId, propertyType, description);
        }

        /// <summary>
        /// Relies on the Guid constructor: any exception from it, including for a null string,
        /// counts as not a GUID.
        /// </summary>
        public static bool IsGuid(string possibleGuid)
        {
            try
            {
                new Guid(possibleGuid);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a uniquely named connection for an id that could not be resolved, registers it
        /// with the import results and the lookup, and marks it as a project connection.
        /// </summary>
        private AstConnectionBaseNode CreatePlaceholderConnection(Context context, string dtsId, Type targetPropertyType, string description)
        {
            var counter = 1;

            var GUID = IsGuid(dtsId);
            var proposedName = "";

            // GUID ids carry no readable name, so they share a fixed base name and always get a
            // numeric suffix, because isNameConflict is forced true below; the first one becomes
            // "ImportedProjectConnection1".
            if (GUID)
            {
                proposedName = $"ImportedProjectConnection";
            }
            else
            {
                // A file given by its path (Utility.LookupFileConnection) names its connection after
                // the file; the path is the connection's FilePath.
                proposedName = dtsId.Substring(dtsId.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            }

            var candidateName = proposedName;

            // A name is taken if the project symbol table reports a conflict or an already
            // imported connection has it; both checks are repeated inside the loop for each
            // candidate.
            var isNameConflict = GUID || context.SsisImportOptions.AstRootNode.SymbolTable.IsNameConflict(typeof(AstConnectionBaseNode), candidateName) || context.SsisImportResults.Connections.Any(item => item.Name == candidateName);
            while (isNameConflict)
            {
                // Suffixes count up from 1 on the base name: if "in.csv" and "in.csv1" are taken,
                // the result is "in.csv2".
                candidateName = proposedName + counter;

                if (!context.SsisImportOptions.AstRootNode.SymbolTable.IsNameConflict(typeof(AstConnectionBaseNode), candidateName) && !context.SsisImportResults.Connections.Any(item => item.Name == candidateName))
                {
                    isNameConflict = false;
                }

                counter++;
            }

            // The kind comes from the type of the property that will hold the reference, with OLE
            // DB as the default.
            var placeholderConnectionNode = InferConnectionNode(context.SsisImportOptions.AstRootNode, targetPropertyType, description);
            placeholderConnectionNode.Name = candidateName;
            // FilePath is set only for file connections whose id contained a path separator; a
            // bare name such as "Src" leaves proposedName equal to the id and is not treated as a
            // path.
            if (placeholderConnectionNode is AstFileConnectionNode fileConnection && proposedName != dtsId)
            {
                fileConnection.FilePath = dtsId;
            }

            // Marking it as a project connection keeps it through ResetForNewPackage and makes it
            // shared by all later packages.
            placeholderConnectionNode.CreateInProject = true;

            // Registering it adds it to the import results' Connections, which the name-conflict
            // checks above consult, so the next placeholder with the same base name picks a
            // different suffix.
            context.SsisImportResults.RegisterConnection(placeholderConnectionNode, true);

            _connectionLookup[dtsId] = placeholderConnectionNode;

            return placeholderConnectionNode;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins: an exact property type match, or,
        /// for an abstract property type, a keyword in the description. Only the ODBC, cache, OLE
        /// DB and Oracle checks have keywords, so a description mentioning both " ODBC " and " OLE
        /// DB " yields ODBC. A null type or no match gives an OLE DB node.
        /// </summary>
        private static AstConnectionBaseNode InferConnectionNode(AstNode parent, Type targetPropertyType, string connectionDescription)
        {
            if (targetPropertyType != null)
            {
                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstOdbcConnectionNode), connectionDescription, " ODBC "))
                {
                    return new AstOdbcConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstAdoNetConnectionNode), connectionDescription))
                {
                    return new AstAdoNetConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstAnalysisServicesConnectionNode), connectionDescription))
                {
                    return new AstAnalysisServicesConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstCacheConnectionNode), connectionDescription, " the cache"))
                {
                    return new AstCacheConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstExcelOleDbConnectionNode), connectionDescription))
                {
                    return new AstExcelOleDbConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstFileConnectionNode), connectionDescription))
                {
                    return new AstFileConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstFlatFileConnectionNode), connectionDescription))
                {
                    return new AstFlatFileConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstFtpConnectionNode), connectionDescription))
                {
                    return new AstFtpConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstHttpConnectionNode), connectionDescription))
                {
                    return new AstHttpConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstMsmqConnectionNode), connectionDescription))
                {
                    return new AstMsmqConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstOleDbConnectionNode), connectionDescription, " OLE DB "))
                {
                    return new AstOleDbConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstOracleConnectionNode), connectionDescription, " Oracle "))
                {
                    return new AstOracleConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstSqlServerManagementConnectionNode), connectionDescription))
                {
                    return new AstSqlServerManagementConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstSmtpConnectionNode), connectionDescription))
                {
                    return new AstSmtpConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }

                if (CheckConnectionTypeMatch(targetPropertyType, typeof(AstWmiConnectionNode), connectionDescription))
                {
                    return new AstWmiConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
                }
            }

            return new AstOleDbConnectionNode(parent) {ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking};
        }

        /// <summary>
        /// Keywords carry surrounding spaces and match case-insensitively, so "An ODBC connection"
        /// matches " ODBC " but a description starting with "ODBC" does not; without a keyword only
        /// an exact type match counts.
        /// </summary>
        private static bool CheckConnectionTypeMatch(Type targetPropertyType, Type matchType, string connectionDescription, string descriptionKeyword = null)
        {
            return (targetPropertyType == matchType) || (targetPropertyType.IsAbstract && connectionDescription != null && descriptionKeyword != null && connectionDescription.IndexOf(descriptionKeyword, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Looks up only connections indexed by Translate for FILE and MULTIFILE managers, using
        /// the dictionary's default case-sensitive key comparison; placeholders are never indexed
        /// here, and an unknown path returns null.
        /// </summary>
        public AstFileConnectionNode TranslateFileReference(string filePath)
        {
            if(_filePathLookup.ContainsKey(filePath)) 
            {
                return _filePathLookup[filePath];
            }

            return null;
        }

    }
}
