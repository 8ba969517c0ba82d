using System.Xml.Linq;
using Ixvatro.Utility.Files;

namespace Ixvatro.Flow.FlowFramework.Files
{
    /// <summary>A Biml document of a build: its path, its role (EmitType) and its XML.</summary>
    public class BimlFile : IFlowFile
    {
        public BimlFile(string filePath, XmlIRDocumentType emitType, XDocument document)
        {
            FilePath = filePath;
            EmitType = emitType;
            Document = document;
        }

        public string FilePath { get; private set; }

        public XmlIRDocumentType EmitType { get; private set; }

        public XDocument Document { get; private set; }

        public override string ToString()
        {
            return FilePath;
        }
    }
}
