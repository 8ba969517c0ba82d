using System;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>
    /// Helpers for writing model edits back into a document's XML (keeping its indentation) and
    /// for writing references by their shortest name.
    /// </summary>
    public static partial class XmlEmitter
    {
        /// <summary>The shortest tail of the target's scoped name that a reference written in <paramref name="from"/> resolves to the target.</summary>
        public static string GetLeastQualifiedName(this IReferenceableItem target, IFrameworkItem from)
        {
            var scopedName = target.ScopedName ?? string.Empty;
            var symbolTable = from?.FirstThisOrParent<ISymbolTableProvider>()?.SymbolTable;
            var parts = scopedName.Split('.');
            for (var count = 1; symbolTable != null && count < parts.Length; count++)
            {
                var candidate = string.Join(".", parts.Skip(parts.Length - count));
                if (symbolTable.ScopedSearch(candidate, from, target.GetType()) == target)
                {
                    return candidate;
                }
            }

            return scopedName;
        }

        /// <summary>The child element at <paramref name="index"/> of a list element (clamped to the list when <paramref name="clamp"/>).</summary>
        public static XElement GetTargetCollectionXElement(XElement listElement, int index, bool clamp = false)
        {
            var items = listElement.Elements().ToList();
            if (clamp)
            {
                index = Math.Max(0, Math.Min(index, items.Count - 1));
            }

            return index >= 0 && index < items.Count ? items[index] : null;
        }

        /// <summary>The list element named <paramref name="listName"/> under the mapped element, added when items are added to an empty list.</summary>
        public static XElement GetListElement(XmlMapping xmlMapping, BimlFile bimlFile, string listName, string xmlNamespace, int count, int addedCount)
        {
            var parent = xmlMapping?.GetXObject() as XElement;
            if (parent == null)
            {
                return null;
            }

            var name = XName.Get(listName, xmlNamespace);
            var listElement = parent.Element(name);
            if (listElement == null && addedCount > 0)
            {
                listElement = new XElement(name);
                parent.Add(listElement);
            }

            return listElement;
        }

        /// <summary>Renames an element or attribute (an attribute is replaced by a renamed copy); returns the object now in the document.</summary>
        public static XObject ChangeXObjectName(XObject xObject, XName name)
        {
            if (xObject is XElement element)
            {
                element.Name = name;
                return element;
            }

            if (xObject is XAttribute attribute && attribute.Parent != null)
            {
                var parent = attribute.Parent;
                attribute.Remove();
                parent.SetAttributeValue(name, attribute.Value);
                return parent.Attribute(name);
            }

            return xObject;
        }

        /// <summary>Whether the whitespace before the element indents with tabs.</summary>
        public static bool UsesTabSpacing(this XObject xObject)
        {
            var text = LeadingWhitespace(xObject as XNode);
            return text.Length == 0 || text.Contains('\t');
        }

        /// <summary>The indent depth of the element: tabs, or groups of four spaces, after the last line break before it.</summary>
        public static int GetLeftIndentCount(XElement element)
        {
            var text = LeadingWhitespace(element);
            text = text.Substring(text.LastIndexOf('\n') + 1);
            return text.Count(i => i == '\t') + (text.Count(i => i == ' ') / 4);
        }

        /// <summary>Whitespace for a new line indented <paramref name="additionalIndent"/> deeper than <paramref name="element"/>.</summary>
        public static XText GetLeftPadding(this XElement element, int additionalIndent, bool addNewLine, bool useTabSpacing = true)
        {
            var depth = GetLeftIndentCount(element) + additionalIndent;
            return new XText((addNewLine ? Environment.NewLine : string.Empty) + (useTabSpacing ? new string('\t', depth) : new string(' ', depth * 4)));
        }

        private static string LeadingWhitespace(XNode node)
        {
            return (node?.PreviousNode as XText)?.Value ?? string.Empty;
        }
    }
}
