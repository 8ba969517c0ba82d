using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;

namespace Ixvatro.Flow.FlowFramework.Engine.IR
{
    /// <summary>
    /// The IR before parsing: the XML documents of one build (models, includes, templates, bundles)
    /// and the compiler settings. Documents are read with line information so later phases can
    /// report positions.
    /// </summary>
    public class XmlIR : IIR
    {
        private readonly List<XmlIRDocument> _documents;

        public XmlIR(RunnableContext runnableContext, Stream schema)
        {
            RunnableContext = runnableContext;
            _documents = new List<XmlIRDocument>();
            CompilerSettings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (schema != null)
            {
                using (var reader = new StreamReader(schema))
                {
                    SchemaText = reader.ReadToEnd();
                }
            }
        }

        protected XmlIR(XmlIR source)
        {
            RunnableContext = source.RunnableContext;
            _documents = source._documents;
            CompilerSettings = source.CompilerSettings;
            SchemaText = source.SchemaText;
            CacheDocuments = source.CacheDocuments;
        }

        public RunnableContext RunnableContext { get; private set; }

        public IDictionary<string, object> CompilerSettings { get; private set; }

        public bool CacheDocuments { get; set; }

        /// <summary>The text of the schema the documents are written against (null when none was given).</summary>
        public string SchemaText { get; private set; }

        public IList<XmlIRDocument> Documents
        {
            get { return _documents; }
        }

        public XmlIRDocument AddXml(string filePath, XmlIRDocumentType documentType, bool cacheDocument)
        {
            XDocument document = null;
            try
            {
                document = XDocument.Load(filePath, LoadOptions.SetLineInfo | LoadOptions.PreserveWhitespace);
            }
            catch (XmlException e)
            {
                RunnableContext.ValidationReporter.Report(filePath, "XmlIR", e.LineNumber, e.LinePosition, Severity.Error, e, e.Message);
            }

            var irDocument = new XmlIRDocument(filePath, documentType, document);
            _documents.Add(irDocument);
            return irDocument;
        }
    }
}
