using System;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>Parses an XML element into an existing model item through the item's ParseInto(ParserContext).</summary>
    public static class AstParser
    {
        /// <summary>
        /// Parses <paramref name="element"/> into <paramref name="item"/>; references by name are
        /// left in <paramref name="unboundReferences"/>. The emit context is the caller's and is
        /// not used by the parse.
        /// </summary>
        public static ParserContext ParseElement(XElement element, IFrameworkItem item, BimlFile bimlFile, UnboundReferences unboundReferences, LanguageSettings languageSettings, bool disableXObjectRebinding, object emitContext = null)
        {
            var context = new ParserContext(element, item, bimlFile, unboundReferences, languageSettings, disableXObjectRebinding);
            var parseInto = item.GetType().GetMethod("ParseInto", new[] { typeof(ParserContext) });
            if (parseInto == null)
            {
                throw new ArgumentException(item.GetType().Name + " has no ParseInto(ParserContext).", nameof(item));
            }

            parseInto.Invoke(item, System.Reflection.BindingFlags.DoNotWrapExceptions, null, new object[] { context }, null);
            return context;
        }
    }
}
