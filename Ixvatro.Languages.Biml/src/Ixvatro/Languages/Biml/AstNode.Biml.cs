/*
 * Turns a node back into Biml XML text. GetBiml starts at the root with indent 0 and the default
 * namespace, and GetBimlFragment writes the start tag and the scalar and reference attributes. It
 * then writes either a self-closing tag or the child content followed by a closing tag.
 * GetBimlChildFragment recurses into child nodes with the namespace switched off, so only the
 * outermost element carries xmlns. HasAnyBimlChildNodes picks between the two forms and tests the
 * same conditions that the child writer uses.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Languages.Biml
{
    /// <summary>Writing a node back as Biml from its [AstXNameBinding] properties.</summary>
    public abstract partial class AstNode
    {
        public const string BimlNamespace = "http://schemas.ixvatro.com/biml.xsd";

        /// <summary>The node's element name: the one it was read under, else its class's element name.</summary>
        public virtual string GetSchemaLocalName()
        {
            // XmlElementName is set by ParseChildNode while reading, or by GetBimlChildFragment
            // before a child is written, so a node keeps the element name it was read under.
            return XmlMapping.XmlElementName ?? NodeBindings.ElementName(GetType());
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The name is computed once so that the closing tag always matches the opening one.
            var name = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", name);
            GetBimlAttributeFragment(builder);
            // Only the outermost call passes true. Nested elements inherit the default namespace,
            // so every recursive call passes false.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"{0}\"", BimlNamespace);
            }

            if (HasAnyBimlChildNodes())
            {
                // Element text is written inline, so it reads back unchanged.
                var inline = NodeBindings.Get(GetType()).Compact("GetBimlChildFragment").Any(i => i.Kind == BindingKind.Self && i.Property.GetValue(this) != null);
                // The start tag is closed here. With inline text no newline follows, so a node
                // whose text is a+b comes out as <X>a+b</X> on one line and the closing tag is
                // written with indent 0.
                builder.Append(">");
                if (!inline)
                {
                    builder.AppendLine();
                }

                // Child content is indented one level deeper than this element.
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(inline ? 0 : indentCount, "</{0}>", name);
            }
            else
            {
                // With no text, child node or non-empty list, the element is written self-closing.
                builder.AppendLine(" />");
            }
        }

        protected virtual void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // Scalars and references become attributes, while lists, child nodes and element text
            // become content. Passing the member name to Compact keeps the base to the bindings it
            // writes for this member.
            foreach (var binding in NodeBindings.Get(GetType()).Compact("GetBimlAttributeFragment").Where(i => i.Kind == BindingKind.Scalar || i.Kind == BindingKind.Reference))
            {
                var value = binding.Property.GetValue(this);
                // Null and default values are left out, so a property still at its declared
                // default writes no attribute and reads back as that default.
                if (value != null && !binding.IsDefault(value))
                {
                    // A reference is written as the least qualified name that XmlEmitter finds for
                    // the target as seen from this node. Any other value is converted by
                    // binding.ToText.
                    var text = value is IReferenceableItem target ? XmlEmitter.GetLeastQualifiedName(target, this) : binding.ToText(value);
                    // Escaping keeps quotes and ampersands in a value from ending the attribute
                    // early.
                    builder.Append(" {0}=\"{1}\"", binding.XName, text.EscapeXmlAttribute());
                }
            }
        }

        protected virtual bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // The flag records whether any binding produced output. Bindings that reach the
            // continue below leave it unchanged.
            var written = false;
            foreach (var binding in NodeBindings.Get(GetType()).Compact("GetBimlChildFragment"))
            {
                var value = binding.Property.GetValue(this);
                if (binding.Kind == BindingKind.Self && value != null)
                {
                    // Element text is escaped and written without indent or newline, so it sits
                    // directly between the tags.
                    builder.Append(UnencodedXml.EscapeXmlText(binding.ToText(value)));
                }
                else if (binding.Kind == BindingKind.Node && value is AstNode node)
                {
                    // A node made in code is written under the element it is read back from (rules 1 and 2 of the
                    // README); one whose element another property would take is wrapped in this property's element.
                    node.XmlMapping.XmlElementName = node.XmlMapping.XmlElementName ?? binding.ElementNameOf(node.GetType());
                    // The lookup searches All rather than Compact, so bindings declared by
                    // overriding classes also count. On reading, ParseChild matches the wrapper
                    // element through IsWrapper and parses its first child element.
                    var wrap = binding.ValueType.IsAbstract && NodeBindings.Get(GetType()).All.FirstOrDefault(i => i.MatchesElement(node.GetSchemaLocalName())) != binding;
                    if (wrap)
                    {
                        builder.AppendLine(indentCount, "<{0}>", binding.XName);
                    }

                    // Inside a wrapper the node is indented one level further. The false keeps the
                    // namespace off nested elements.
                    node.GetBimlFragment(builder, indentCount + (wrap ? 1 : 0), false);
                    if (wrap)
                    {
                        builder.AppendLine(indentCount, "</{0}>", binding.XName);
                    }
                }
                else if (binding.Kind == BindingKind.List && ((IList)value).Count > 0)
                {
                    // A non-empty list is written inside a container element named after the
                    // property, such as <Parameters>, which is the name ParseChild looks for.
                    // Empty lists write nothing.
                    builder.AppendLine(indentCount, "<{0}>", binding.Property.Name);
                    foreach (var item in (IList)value)
                    {
                        if (item is AstNode itemNode)
                        {
                            itemNode.GetBimlFragment(builder, indentCount + 1, false);
                        }
                        else
                        {
                            // A scalar item is written as <XName>text</XName>, and ParseChild
                            // reads it back through list.Convert on the element value.
                            builder.AppendLine(indentCount + 1, "<{0}>{1}</{0}>", binding.XName, UnencodedXml.EscapeXmlText(binding.ToText(item)));
                        }
                    }

                    builder.AppendLine(indentCount, "</{0}>", binding.Property.Name);
                }
                else
                {
                    // Scalars, references, null nodes and empty lists produce no content here.
                    continue;
                }

                written = true;
            }

            return written;
        }

        protected virtual bool HasAnyBimlChildNodes()
        {
            // These tests mirror GetBimlChildFragment, so the self-closing form is chosen exactly
            // when the child writer would write nothing.
            return NodeBindings.Get(GetType()).Compact("HasAnyBimlChildNodes").Any(i =>
                (i.Kind == BindingKind.Self || i.Kind == BindingKind.Node) ? i.Property.GetValue(this) != null
                : i.Kind == BindingKind.List && ((IList)i.Property.GetValue(this)).Count > 0);
        }

        /// <summary>The node as a Biml document fragment.</summary>
        public string GetBiml()
        {
            var builder = new CulturedStringBuilder();
            // The root is written at indent 0 and carries the Biml namespace declaration.
            GetBimlFragment(builder, 0, true);
            return builder.ToString();
        }
    }
}
