/*
 * Converts an SSIS cache connection manager into two or three Biml nodes. The first is a raw file
 * format that holds the cache columns and the second is the cache connection itself. When the
 * cache is persisted to a file, the third is a file connection for that file. The format is
 * registered first, so the cache connection can point at the registered instance. For a
 * file-backed cache, an existing file connection is reused if its FilePath matches, first among
 * the root node's connections and then among connections already imported. A new one is created
 * only when neither set has a match, and GetPersistFileConnectionName gives it a name that clashes
 * with neither set.
 */
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SSIS = Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisEmitter;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Object;
using Ixvatro.Biml.SsisEmitter.Object.Interfaces;
using Ixvatro.Biml.SsisEmitter.Utility;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Properties;
using Ixvatro.Collections;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Utility.DataType;

namespace Ixvatro.Biml.SsisImporter.Translator.ConnectionManagers
{
    static class CacheConnectionTranslator
    {
        public static AstConnectionBaseNode TranslateConnection(SSIS.IConnectionManager connectionManager, IFrameworkItem parentItem, Context context )
        {
            XmlNamespaceManager namespaceManager;
            XElement element = Utility.GetObjectDataElement(connectionManager.ObjectData.Xml, out namespaceManager)
                .Element(XName.Get("ConnectionManager", "www.microsoft.com/SqlServer/Dts"));

            // First we need to register a viable RawFileFormat
            AstRawFileFormatNode rawFormat = new AstRawFileFormatNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            rawFormat.Name = connectionManager.Name;

            // Decode the MetaData file
            bool useFile = false;
            string connectionString = string.Empty;

            if (element != null)
            {
                useFile = Utility.GetObjectDataValue<bool>(context, element, namespaceManager, "UseFile");
                connectionString = Utility.GetObjectDataValue<string>(context, element, namespaceManager, "ConnectionString");

                // Descendants searches at any depth below the ConnectionManager element, and each
                // CacheColumn found becomes one format column, added in document order.
                foreach (XElement cacheColumnEle in element.Descendants(XName.Get("CacheColumn", "www.microsoft.com/SqlServer/Dts")))
                {
                    AstCacheColumnNode rawColumn = new AstCacheColumnNode(rawFormat) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                    rawColumn.Name = Utility.ConvertObjectDataToBiml<string>(context.SsisImportOptions.SsisVersion, cacheColumnEle, namespaceManager, "ObjectName", AstNamedNode.NameDefaultValue);
                    // The stored integer is cast to SsisDataType and then mapped to a database
                    // type. Unlike the other column reads, this one supplies no default value.
                    rawColumn.DataType = Utility.ConvertToDbType((SsisDataType)( Utility.GetObjectDataValue<int>(context, cacheColumnEle, namespaceManager, "DataType") ));
                    rawColumn.Length = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, cacheColumnEle, namespaceManager, "Length", AstDataflowColumnBaseNode.LengthDefaultValue);
                    rawColumn.Precision = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, cacheColumnEle, namespaceManager, "Precision", AstDataflowColumnBaseNode.PrecisionDefaultValue);
                    rawColumn.Scale = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, cacheColumnEle, namespaceManager, "Scale", AstDataflowColumnBaseNode.ScaleDefaultValue);
                    rawColumn.CodePage = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, cacheColumnEle, namespaceManager, "CodePage", AstDataflowColumnBaseNode.CodePageDefaultValue);
                    rawColumn.IndexPosition = Utility.ConvertObjectDataToBiml<int>(context.SsisImportOptions.SsisVersion, cacheColumnEle, namespaceManager, "IndexPosition", AstCacheColumnNode.IndexPositionDefaultValue);

                    rawFormat.Columns.Add(rawColumn);
                }
            }

            // The node that registration returns replaces the local one, and that returned node is
            // what the cache connection links to below.
            rawFormat = context.SsisImportResults.RegisterFileFormat( rawFormat );

            // Next we build the actual connection
            AstCacheConnectionNode cacheConnection = new AstCacheConnectionNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            Utility.ApplyDescription( context, connectionManager, cacheConnection );
            cacheConnection.Name = connectionManager.Name;
            cacheConnection.DelayValidation = connectionManager.GetSsisPropertyValue("DelayValidation", AstConnectionBaseNode.DelayValidationDefaultValue);

            // Is this Cache Connection using a File?
            if (useFile)
            {
                // Set the RawFileFormat to the FileConnection and register that first.
                AstFileConnectionNode fileConnection = context.SsisImportOptions.AstRootNode.Connections
                    .OfType<AstFileConnectionNode>()
                    .FirstOrDefault(i =>
                        i.FilePath == connectionString);

                // A file connection already in the root node wins over one imported in this run.
                // Both searches match FilePath with an exact, case-sensitive string compare.
                if (fileConnection == null)
                {
                    fileConnection = context.SsisImportResults.Connections
                        .OfType<AstFileConnectionNode>()
                        .FirstOrDefault(i =>
                            i.FilePath == connectionString);
                }

                if (fileConnection == null)
                {
                    // Register a new File Connection for the persisted cache file
                    fileConnection = new AstFileConnectionNode(context.SsisImportOptions.AstRootNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                    // The new connection is parented to the root node rather than to parentItem,
                    // and its name always ends in a number. For example, a cache connection named
                    // Cache yields CachePersistedFile1 when that name is free.
                    fileConnection.Name = GetPersistFileConnectionName(context, cacheConnection.Name + "PersistedFile");
                    fileConnection.FilePath = connectionString;

                    // Register the AstFileConnectionNode
                    context.SsisImportResults.RegisterConnection( fileConnection );
                }

                // This runs whether the file connection was found or created, so a file-backed
                // cache always ends up pointing at one.
                cacheConnection.PersistFileConnection = fileConnection;
            }

            cacheConnection.RawFileFormat = rawFormat;
            // Registration comes only after the format and any file connection are linked, so the
            // registered node carries both references.
            AstConnectionBaseNode registeredConnection = context.SsisImportResults.RegisterConnection( cacheConnection );

            return registeredConnection;
        }

        /// <summary>
        /// Tries baseName followed by 1, 2, 3 and so on. It returns the first candidate that is
        /// neither a connection name conflict in the root symbol table nor the name of a connection
        /// already imported. Example: if CachePersistedFile1 is taken, it returns
        /// CachePersistedFile2.
        /// </summary>
        private static string GetPersistFileConnectionName(Context context, string baseName )
        {
            int index = 1;
            bool keepGoing = true;
            string candidateName = null;

            while (keepGoing)
            {
                candidateName = baseName + index.ToString();

                if (!context.SsisImportOptions.AstRootNode.SymbolTable.IsNameConflict(typeof(AstConnectionBaseNode), candidateName)
                    && !context.SsisImportResults.Connections.Any(item => item.Name == candidateName))
                {
                    keepGoing = false;
                }

                // The counter advances even on the accepting pass, but the loop then ends and
                // candidateName already holds the accepted name.
                index++;
            }

            return candidateName;
        }
    }
}
