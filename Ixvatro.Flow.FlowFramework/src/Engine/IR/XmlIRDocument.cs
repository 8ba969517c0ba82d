using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Files;

namespace Ixvatro.Flow.FlowFramework.Engine.IR
{
    /// <summary>One XML document of an <see cref="XmlIR"/>: its path, its role and its loaded XML (null when it could not be read).</summary>
    public class XmlIRDocument
    {
        public XmlIRDocument(string filePath, XmlIRDocumentType documentType, XDocument document)
        {
            FilePath = filePath;
            DocumentType = documentType;
            Document = document;
        }

        public string FilePath { get; private set; }

        public XmlIRDocumentType DocumentType { get; private set; }

        public XDocument Document { get; private set; }
    }
}
