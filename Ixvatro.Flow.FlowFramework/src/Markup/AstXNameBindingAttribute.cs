using System;

namespace Ixvatro.Flow.FlowFramework.Markup
{
    /// <summary>
    /// Binds a node property to its markup. XName is the attribute name of a scalar or reference
    /// property ("__self" for the element's text), the child element name of a singleton node, and
    /// the item element name of a list, whose wrapper element is the property name.
    /// SubtypeOverride names the node class an element of that name becomes; one attribute per
    /// element name. On a node class, XName is the element name of the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class AstXNameBindingAttribute : Attribute
    {
        public AstXNameBindingAttribute()
        {
        }

        public AstXNameBindingAttribute(string schemaName)
        {
            XName = schemaName;
        }

        public AstXNameBindingAttribute(string schemaName, PropertyRole propertyRole, SchemaType schemaType = SchemaType.None, bool shouldAddToCollection = false)
        {
            XName = schemaName;
            PropertyRole = propertyRole;
            SchemaType = schemaType;
            ShouldAddToCollection = shouldAddToCollection;
        }

        public string XName { get; set; }

        public PropertyRole PropertyRole { get; set; }

        public SchemaType SchemaType { get; set; }

        public bool ShouldAddToCollection { get; set; }

        public Type SubtypeOverride { get; set; }
    }
}
