/*
 * Gathers the inputs of one build before parsing. Each Add method loads or records one source and
 * appends it to a list that a read-only property exposes. Model, include and template files go
 * through LoadXml into Documents, and a bundle contributes every document it holds. Schema-graph
 * profiles and .bspcap paths go to lists of their own. The protected copy constructor lets a later
 * IR share these same lists and settings.
 */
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
        private readonly List<BundleFile> _bundleFiles;
        private readonly List<string> _bspcapRoots;
        private readonly List<XmlIRDocument> _bimlDocSchemaGraphProfiles;

        public XmlIR(RunnableContext runnableContext, Stream schema)
        {
            RunnableContext = runnableContext;
            _documents = new List<XmlIRDocument>();
            _bundleFiles = new List<BundleFile>();
            _bspcapRoots = new List<string>();
            _bimlDocSchemaGraphProfiles = new List<XmlIRDocument>();
            // Setting names match regardless of case, so "Debug" and "debug" are one entry.
            CompilerSettings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (schema != null)
            {
                // Reads the whole stream once; disposing the reader also closes the caller's
                // stream.
                using (var reader = new StreamReader(schema))
                {
                    SchemaText = reader.ReadToEnd();
                }
            }
        }

        protected XmlIR(XmlIR source)
        {
            RunnableContext = source.RunnableContext;
            // Copies references, not contents, so documents, bundles, roots, profiles and settings
            // added through either IR show up in both.
            _documents = source._documents;
            _bundleFiles = source._bundleFiles;
            _bspcapRoots = source._bspcapRoots;
            _bimlDocSchemaGraphProfiles = source._bimlDocSchemaGraphProfiles;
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

        public IEnumerable<BundleFile> BundleFiles
        {
            get { return _bundleFiles; }
        }

        /// <summary>BimlScript precompiled assembly packages (.bspcap) given as sources.</summary>
        public IEnumerable<string> BspcapRoots
        {
            get { return _bspcapRoots; }
        }

        public IEnumerable<XmlIRDocument> BimlDocSchemaGraphProfiles
        {
            get { return _bimlDocSchemaGraphProfiles; }
        }

        /// <summary>Loads a bundle; its Biml documents join the build as includes named bundle!entry.</summary>
        public BundleFile AddBundle(string filePath, bool isDebugged)
        {
            var bundleFile = new BundleFile(filePath, isDebugged);
            _bundleFiles.Add(bundleFile);
            foreach (var document in bundleFile.Documents)
            {
                // For example, bundle path "a.bundle" with entry "x.biml" gives the document name
                // "a.bundle!x.biml", so equal entry names in two bundles stay distinct; every
                // entry is added as an include.
                _documents.Add(new XmlIRDocument(filePath + "!" + document.Key, XmlIRDocumentType.ModelInclude, document.Value));
            }

            return bundleFile;
        }

        public void AddBspcapRoot(string filePath)
        {
            _bspcapRoots.Add(filePath);
        }

        public XmlIRDocument AddBimlDocSchemaGraphProfile(string filePath, bool cacheDocument)
        {
            // Profiles are typed as model files but kept out of Documents, so they do not join the
            // build's document list.
            var irDocument = new XmlIRDocument(filePath, XmlIRDocumentType.ModelFile, LoadXml(filePath));
            _bimlDocSchemaGraphProfiles.Add(irDocument);
            return irDocument;
        }

        public XmlIRDocument AddXml(string filePath, XmlIRDocumentType documentType, bool cacheDocument)
        {
            // Added even when LoadXml returned null, so the list keeps an entry for a file that
            // failed to parse.
            var irDocument = new XmlIRDocument(filePath, documentType, LoadXml(filePath));
            _documents.Add(irDocument);
            return irDocument;
        }

        private XDocument LoadXml(string filePath)
        {
            try
            {
                // PreserveWhitespace keeps whitespace-only text nodes instead of dropping them.
                return XDocument.Load(filePath, LoadOptions.SetLineInfo | LoadOptions.PreserveWhitespace);
            }
            catch (XmlException e)
            {
                // Only malformed XML is caught, and it is reported as an Error in phase "XmlIR"
                // with the parser's line and position; I/O failures such as a missing file
                // propagate to the caller.
                RunnableContext.ValidationReporter.Report(filePath, "XmlIR", e.LineNumber, e.LinePosition, Severity.Error, e, e.Message);
                return null;
            }
        }
    }
}
