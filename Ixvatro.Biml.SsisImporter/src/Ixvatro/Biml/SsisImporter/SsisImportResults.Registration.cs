using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.FileFormat;

namespace Ixvatro.Biml.SsisImporter
{
    public partial class SsisImportResults
    {
        /// <summary>
        /// Registers a connection as RegisterItem does (reusing an equal one, renaming on a clash);
        /// a placeholder made for a reference nothing defines marks the results as holding one.
        /// </summary>
        public T RegisterConnection<T>(T astConnectionNode, bool isPlaceholderConnection = false)
            where T : AstConnectionBaseNode
        {
            if (isPlaceholderConnection)
            {
                HasPlaceholderProjectConnections = true;
            }

            return (T)RegisterItem(_ssisImportOptions.AstRootNode?.Connections, Connections, (AstConnectionBaseNode)astConnectionNode);
        }

        public T RegisterFileFormat<T>(T astFileFormatNode)
            where T : AstFileFormatNode
        {
            return (T)RegisterItem(_ssisImportOptions.AstRootNode?.FileFormats, FileFormats, (AstFileFormatNode)astFileFormatNode);
        }
    }
}
