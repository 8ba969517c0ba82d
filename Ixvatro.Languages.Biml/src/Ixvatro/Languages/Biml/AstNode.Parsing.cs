/*
 * Reads an XElement into a node: attributes first, then the element's own text, then child
 * elements. Each child node is created by ParseChildNode and parsed recursively with a sub-context
 * of its own. References are not set during parsing. ParseAttribute queues them in
 * context.UnboundReferences, and BindReference later resolves each one by a scoped search from the
 * node and sets the property. A node that is an IReferenceableItem defines its symbol only after
 * its children have been parsed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml
{
    /// <summary>Parsing and binding of a node from its [AstXNameBinding] properties.</summary>
    public abstract partial class AstNode
    {
        /// <summary>
        /// Parses the context's element into this node: attributes, then the element's text, then
        /// child elements; a named node then enters its symbol table.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ParseInto(ParserContext context)
        {
            // Only the node that the context was made for parses. ParseChildNode creates a
            // sub-context holding the child element and the new node, so each node sees only its
            // own element.
            if (context.FrameworkItem != this)
            {
                return;
            }

            var element = context.XElement;
            // The first element bound to the node is kept, and a later parse does not replace it.
            if (XmlMapping.GetXObject() == null)
            {
                XmlMapping.SetXObject(element);
            }

            foreach (var attribute in element.Attributes())
            {
                ParseAttribute(attribute, context);
            }

            // Attributes are applied before this and the symbol is defined after the child loop,
            // so a Name bound to an attribute is already set when DefineSymbol runs.
            ParseSelf(element, context);
            foreach (var child in element.Elements())
            {
                ParseChild(child, context);
            }

            (this as IReferenceableItem)?.DefineSymbol();
        }

        /// <summary>Sets the scalar property bound to the attribute, or queues the reference it names.</summary>
        protected virtual void ParseAttribute(XAttribute attribute, ParserContext context)
        {
            // Namespace declarations and attributes with a namespace prefix are skipped. Only
            // unqualified attributes can bind.
            if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None)
            {
                return;
            }

            // The match is by exact local name against the binding's XName. Attributes that match
            // nothing are ignored without a report.
            var binding = NodeBindings.Get(GetType()).All.FirstOrDefault(i => (i.Kind == BindingKind.Scalar || i.Kind == BindingKind.Reference) && i.XName == attribute.Name.LocalName);
            if (binding == null)
            {
                return;
            }

            if (binding.Kind == BindingKind.Reference)
            {
                // The queued item holds the property name, the attribute and this node, so the
                // name can be resolved once every symbol exists. The language settings flags
                // travel with it to the bind step.
                context.UnboundReferences.Add(new BindingItem(binding.Property.Name, FriendlyTypeName, context.LanguageSettings.AddToHeadOfCollectionByDefault, context.DisableXObjectRebinding, attribute, this, context.BimlFile));
            }
            else
            {
                SetScalar(binding, attribute.Value);
            }

            // The annotation links the XML attribute back to the node that consumed it.
            attribute.AddAnnotation(this);
        }

        /// <summary>Sets the property bound to the element's own text ("__self").</summary>
        protected virtual void ParseSelf(XElement selfElement, ParserContext context)
        {
            var binding = NodeBindings.Get(GetType()).All.FirstOrDefault(i => i.Kind == BindingKind.Self);
            // All text nodes directly under the element are joined, with CDATA included because
            // XCData derives from XText. Mixed content such as a<b/>c therefore gives "ac".
            if (binding != null && selfElement.Nodes().OfType<XText>().Any())
            {
                SetScalar(binding, string.Concat(selfElement.Nodes().OfType<XText>().Select(i => i.Value)));
            }
        }

        /// <summary>Parses a child element: a singleton node or element value, or the wrapper element of a list.</summary>
        protected virtual void ParseChild(XElement child, ParserContext context)
        {
            var ns = child.Name.NamespaceName;
            // Child elements with no namespace or the default Biml namespace are parsed. Elements
            // in any other namespace are skipped.
            if (ns.Length > 0 && ns != context.LanguageSettings.DefaultXmlNamespace)
            {
                return;
            }

            var localName = child.Name.LocalName;
            var bindings = NodeBindings.Get(GetType()).All;
            // The first binding whose element matches wins, so binding order decides between
            // properties that could claim the same element.
            var single = bindings.FirstOrDefault(i => i.MatchesElement(localName));
            if (single != null && single.Kind == BindingKind.Scalar)
            {
                // A scalar child element is converted from its Value, which is the text of all its
                // descendants.
                SetScalar(single, child.Value);
            }
            else if (single != null)
            {
                // For a wrapper element, the node comes from its first child element, or from the
                // wrapper itself if that is empty. Index -1 marks a singleton rather than a list
                // item.
                var node = ParseChildNode(single, single.IsWrapper(localName) ? child.Elements().FirstOrDefault() ?? child : child, context, -1);
                if (node != null)
                {
                    // When no node type fits, ParseChildNode returns null and the property keeps
                    // its current value.
                    single.Property.SetValue(this, node);
                }
            }
            else
            {
                // A list is matched by its property name, for example <Parameters>, and not by the
                // item element name.
                var list = bindings.FirstOrDefault(i => i.Kind == BindingKind.List && i.Property.Name == localName);
                if (list == null)
                {
                    return;
                }

                // The constructor creates every list property, so the list exists here. Items are
                // appended after any already present.
                var items = (IList)list.Property.GetValue(this);
                foreach (var itemElement in child.Elements())
                {
                    // The current count becomes the item's index. In a list that started empty,
                    // the third item gets index 2.
                    var item = list.IsScalarList ? list.Convert(itemElement.Value) : ParseChildNode(list, itemElement, context, items.Count);
                    if (item != null)
                    {
                        items.Add(item);
                    }
                }
            }
        }

        private AstNode ParseChildNode(NodeBinding binding, XElement element, ParserContext context, int index)
        {
            // The node type is chosen from the element's local name. A null result means no class
            // fits and produces a warning.
            var type = binding.ResolveNodeType(element.Name.LocalName);
            if (type == null)
            {
                // XElement implements IXmlLineInfo. Line and position read 0 unless the document
                // was loaded with line info.
                var lineInfo = (System.Xml.IXmlLineInfo)element;
                // Only a warning is reported. Parsing carries on, and the caller leaves the
                // element out.
                context.ValidationReporter?.Report(context.BimlFile?.FilePath, "Parse", lineInfo.LineNumber, lineInfo.LinePosition, Severity.Warning, null, string.Format(System.Globalization.CultureInfo.InvariantCulture, "No node type for element '{0}' in '{1}' of {2}; it is skipped.", element.Name.LocalName, binding.Property.Name, FriendlyTypeName));
                return null;
            }

            // The node class must have a constructor that takes the parent item, and this node
            // becomes the parent.
            var node = (AstNode)Activator.CreateInstance(type, this);
            node.BimlFile = context.BimlFile;
            node.XmlMapping.PropertyName = binding.Property.Name;
            // Recording the element name lets GetBimlFragment write the node back under the same
            // element.
            node.XmlMapping.XmlElementName = element.Name.LocalName;
            node.XmlMapping.FlowFile = context.BimlFile;
            node.XmlMapping.Index = index;
            node.ForceDisableIncrementalChangeTracking = context.LanguageSettings.ForceDisableIncrementalChangeTracking;
            // Recursion: the child parses its own attributes, text and children under a
            // sub-context.
            node.ParseInto(context.CreateSubContext(element, node));
            return node;
        }

        private void SetScalar(NodeBinding binding, string text)
        {
            // A null conversion leaves the property unchanged, and so does a property without a
            // setter.
            var value = binding.Convert(text);
            if (value != null && binding.Property.CanWrite)
            {
                binding.Property.SetValue(this, value);
            }
        }

        /// <summary>Binds a reference queued while parsing (see <see cref="UnboundReferences.ResolveAll"/>).</summary>
        public bool BindReference(SymbolTable symbolTable, BindingItem bindingItem)
        {
            // Unpacks the queued item into the overload that does the lookup.
            return BindReference(symbolTable, bindingItem.PropertyName, bindingItem.AddToHeadOfCollectionByDefault, bindingItem.XValue, bindingItem.CollectionIndex, bindingItem.DisableXObjectRebinding);
        }

        /// <summary>Looks the name up from this node for the type of the reference property and sets it; false when not found.</summary>
        protected virtual bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            var binding = NodeBindings.Get(GetType()).All.FirstOrDefault(i => i.Kind == BindingKind.Reference && i.Property.Name == propertyName);
            // With no matching reference binding, the target stays null and the call returns
            // false. The search starts from this node and accepts only the property's declared
            // type.
            var target = binding == null ? null : symbolTable.ScopedSearch(value, this, binding.ValueType);
            if (target == null)
            {
                return false;
            }

            // After the property is set, a named target also records this node and property as one
            // of its referrers.
            binding.Property.SetValue(this, target);
            (target as AstNamedNode)?.Reference(this, propertyName);
            return true;
        }
    }
}
