using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>
    /// The state of parsing one element into one item: the element, the item, its file, the
    /// language settings and the references left to bind once every file is parsed.
    /// </summary>
    public class ParserContext
    {
        public ParserContext(XElement xElement, IFrameworkItem frameworkItem, BimlFile bimlFile, UnboundReferences unboundReferences, LanguageSettings languageSettings, bool disableXObjectRebinding, ValidationReporter validationReporter = null)
        {
            XElement = xElement;
            FrameworkItem = frameworkItem;
            BimlFile = bimlFile;
            UnboundReferences = unboundReferences;
            LanguageSettings = languageSettings;
            DisableXObjectRebinding = disableXObjectRebinding;
            ValidationReporter = validationReporter;
        }

        public XElement XElement { get; private set; }

        public IFrameworkItem FrameworkItem { get; private set; }

        public BimlFile BimlFile { get; private set; }

        public UnboundReferences UnboundReferences { get; private set; }

        public LanguageSettings LanguageSettings { get; private set; }

        public bool DisableXObjectRebinding { get; private set; }

        /// <summary>Where parse problems of the file are reported (may be null).</summary>
        public ValidationReporter ValidationReporter { get; private set; }

        public ParserContext CreateSubContext(XElement xElement, IFrameworkItem frameworkItem)
        {
            return new ParserContext(xElement, frameworkItem, BimlFile, UnboundReferences, LanguageSettings, DisableXObjectRebinding, ValidationReporter);
        }
    }
}
