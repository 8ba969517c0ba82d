/*
 * Turns a build's XML documents into one Biml tree. Execute takes the XmlIR from the previous
 * phase and hands its documents to Parse. Parse parses each Biml root into a single shared
 * AstRootNode and records every name reference in one UnboundReferences list. Only after every
 * document is parsed are those references bound against the root's symbol table. Each reference
 * left over becomes an error, and the tree is returned either way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Languages.Biml
{
    /// <summary>
    /// The first phase of a build: parses the &lt;Biml&gt; root of every document of the XmlIR
    /// (models, includes, templates, bundles) into one AstRootNode, then binds the references by
    /// name, so a reference may point into another file. A reference left unbound is an error
    /// naming the file, the property and the name; the build goes on.
    /// </summary>
    [PhaseFriendlyName("AstParserPhase")]
    public class AstParserPhase : BasicPhase
    {
        /// <summary>
        /// Static and shared by every ParserContext that Parse creates, so all documents are parsed
        /// with the same namespace, root node type and settings.
        /// </summary>
        public static readonly LanguageSettings BimlLanguageSettings = new LanguageSettings(AstNode.BimlNamespace, typeof(AstRootNode)) { ForceDisableIncrementalChangeTracking = true };

        public AstParserPhase(string workflowUniqueName, RunnableContext runnableContext, string condition)
            : base(workflowUniqueName, runnableContext, condition)
        {
        }

        public override string Name
        {
            // The same text "AstParser" is also written as a literal PhaseName in both reports in
            // Parse, so changing it here leaves those reports unchanged.
            get { return "AstParser"; }
        }

        public override Type InputIRType
        {
            get { return typeof(XmlIR); }
        }

        public override IIR Execute(IIR predecessorIR)
        {
            // The cast throws InvalidCastException when the predecessor is not an XmlIR, which is
            // the type InputIRType declares for this phase.
            var xmlIR = (XmlIR)predecessorIR;
            return new AstIR(xmlIR, Parse(xmlIR.Documents, RunnableContext.ValidationReporter));
        }

        /// <summary>
        /// Public and static, so it can run without a phase instance. An empty sequence of
        /// documents yields an empty root and no reports.
        /// </summary>
        public static AstRootNode Parse(IEnumerable<XmlIRDocument> documents, ValidationReporter reporter)
        {
            var root = new AstRootNode(null);
            // One list for all documents, so a reference in one file can be bound to a node
            // declared in a file parsed later.
            var unboundReferences = new UnboundReferences();
            foreach (var document in documents)
            {
                var element = document.Document?.Root;
                // A document with no XML, or with no root element, is skipped without any report.
                if (element == null)
                {
                    continue;
                }

                if (element.Name != XName.Get("Biml", AstNode.BimlNamespace))
                {
                    reporter.Report(document.FilePath, "AstParser", 0, 0, Severity.Warning, null, string.Format(CultureInfo.InvariantCulture, "The root element is <{0}>, not <Biml xmlns=\"{1}\">: the document is skipped.", element.Name.LocalName, AstNode.BimlNamespace));
                    continue;
                }

                var file = new BimlFile(document.FilePath, document.DocumentType, document.Document);
                // Every document parses into the same root and the same unbound list; BimlFile
                // records the path and type, so later errors can name the file.
                root.ParseInto(new ParserContext(element, root, file, unboundReferences, BimlLanguageSettings, false, reporter));
            }

            // Runs only after the loop, because binding earlier would miss names defined in
            // documents not yet parsed. Each item the resolver hands back is reported as an
            // UnresolvedReference error.
            foreach (var item in unboundReferences.ResolveAll(root.SymbolTable))
            {
                // The kind named in the message comes from reflecting on the parent's property of
                // that name and passing its type name through StripAstNode. It falls back to
                // "node" when no such property exists, and FileName is null when the item has no
                // file.
                reporter.Report(new ValidationItem
                {
                    Severity = Severity.Error,
                    ValidationCode = ValidationCode.UnresolvedReference,
                    FileName = item.File?.FilePath,
                    PhaseName = "AstParser",
                    Line = item.LineNumber,
                    Offset = item.LinePosition,
                    InvalidItem = item.ParentItem,
                    PropertyName = item.PropertyName,
                    Message = string.Format(CultureInfo.InvariantCulture, "Could not resolve the reference '{0}' of property '{1}' of {2}: no {3} of that name is defined.", item.XValue, item.PropertyName, item.ParentItem.ItemLabel, AstNode.StripAstNode(item.ParentItem.GetType().GetProperty(item.PropertyName)?.PropertyType.Name ?? "node")),
                });
            }

            // Returned even when errors were reported, so callers learn of problems through the
            // reporter, not through the return value.
            return root;
        }
    }
}
