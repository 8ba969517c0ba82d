using System;
using System.Globalization;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>An item that reads itself from the element of its parser context.</summary>
    public interface IParsableItem : IFrameworkItem
    {
        void ParseInto(ParserContext context);
    }

    /// <summary>
    /// Parses an element of a language's document into an item created beforehand (the root of a
    /// model, or a part of it): the element must be in the language's namespace. A language whose
    /// items hold a context of their own (the SSIS model) may pass it as languageContext; the items
    /// were created with it, so parsing does not need it.
    /// </summary>
    public static class AstParser
    {
        public static void ParseElement(XElement element, IFrameworkItem item, BimlFile bimlFile, UnboundReferences unboundReferences, LanguageSettings languageSettings, bool disableXObjectRebinding, object languageContext = null)
        {
            var parsable = item as IParsableItem;
            if (parsable == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "{0} cannot be parsed from XML.", item == null ? "null" : item.GetType().Name), "item");
            }

            if (element == null || element.Name.NamespaceName != languageSettings.DefaultXmlNamespace)
            {
                throw new FormatException(string.Format(CultureInfo.InvariantCulture, "The element <{0}> is not in the namespace '{1}' of {2}.", element == null ? string.Empty : element.Name.LocalName, languageSettings.DefaultXmlNamespace, languageSettings.RootType.Name));
            }

            parsable.ParseInto(new ParserContext(element, item, bimlFile, unboundReferences, languageSettings, disableXObjectRebinding));
        }
    }
}
