using System.Runtime.CompilerServices;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    /// <summary>Members the package model calls on framework types that do not carry them.</summary>
    internal static class FrameworkItemModelExtensions
    {
        private static readonly ConditionalWeakTable<XmlMapping, StrongBox<string>> _xPaths = new ConditionalWeakTable<XmlMapping, StrongBox<string>>();

        extension(XmlMapping mapping)
        {
            /// <summary>The path of the mapped XML object in its document; null when the node has no XML to write its edits into.</summary>
            public string XPath
            {
                get { return _xPaths.TryGetValue(mapping, out var path) ? path.Value : null; }
                set { _xPaths.AddOrUpdate(mapping, new StrongBox<string>(value)); }
            }
        }

        public static VulcanCollection<IFrameworkItem> DefinedAstNodes(this IFrameworkItem item)
        {
            return (item as AstNode)?.DefinedAstNodes() ?? new VulcanCollection<IFrameworkItem>();
        }

        public static void EmitXmlForProperty(this IFrameworkItem item, string propertyName, int index)
        {
            (item as AstNode)?.EmitXmlForProperty(propertyName, index);
        }

        public static bool Unreference(this IReferenceableItem item, IFrameworkItem frameworkItem, string propertyName)
        {
            return item is NamedItem namedItem && namedItem.Unreference(frameworkItem, propertyName);
        }

        public static string EscapeXmlText(this string value)
        {
            return UnencodedXml.EscapeXmlText(value);
        }
    }
}
