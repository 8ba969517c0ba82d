using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml
{
    internal enum BindingKind
    {
        /// <summary>A value from the attribute XName (or from a child element XName's text).</summary>
        Scalar,

        /// <summary>The element's own text (XName "__self").</summary>
        Self,

        /// <summary>A named node given by its name in the attribute XName (a "...Name" attribute), bound after parsing.</summary>
        Reference,

        /// <summary>A child node from the child element XName (or a SubtypeOverride element name).</summary>
        Node,

        /// <summary>A VulcanCollection: wrapper element named as the property, items named XName.</summary>
        List,
    }

    /// <summary>One [AstXNameBinding] property of a node class, as the base parses and writes it.</summary>
    internal sealed class NodeBinding
    {
        private readonly Dictionary<string, Type> _subtypes = new Dictionary<string, Type>(StringComparer.Ordinal);

        public NodeBinding(PropertyInfo property, AstXNameBindingAttribute[] attributes)
        {
            Property = property.DeclaringType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly) ?? property;
            XName = attributes[0].XName ?? property.Name;
            var type = property.PropertyType;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(VulcanCollection<>))
            {
                Kind = BindingKind.List;
                ValueType = type.GetGenericArguments()[0];
            }
            else
            {
                ValueType = type;
                var isNode = typeof(IFrameworkItem).IsAssignableFrom(type);
                Kind = XName == "__self" ? BindingKind.Self
                    : isNode && (attributes[0].PropertyRole == PropertyRole.Reference || XName.EndsWith("Name", StringComparison.Ordinal)) ? BindingKind.Reference
                    : isNode ? BindingKind.Node : BindingKind.Scalar;
            }

            foreach (var attribute in attributes.Where(i => i.SubtypeOverride != null && i.XName != null))
            {
                _subtypes[attribute.XName] = attribute.SubtypeOverride;
            }

            var defaultValue = property.DeclaringType.GetProperty(property.Name + "DefaultValue", BindingFlags.Public | BindingFlags.Static);
            var defaultField = property.DeclaringType.GetField(property.Name + "DefaultValue", BindingFlags.Public | BindingFlags.Static);
            DefaultValue = defaultValue != null ? defaultValue.GetValue(null) : defaultField != null ? defaultField.GetValue(null) : type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        public PropertyInfo Property { get; private set; }

        public string XName { get; private set; }

        public BindingKind Kind { get; private set; }

        /// <summary>The property type, or the item type of a list.</summary>
        public Type ValueType { get; private set; }

        /// <summary>The *DefaultValue static of the property, else the default of its type.</summary>
        public object DefaultValue { get; private set; }

        public bool IsScalarList
        {
            get { return Kind == BindingKind.List && !typeof(IFrameworkItem).IsAssignableFrom(ValueType); }
        }

        public bool IsDefault(object value)
        {
            return Equals(value, DefaultValue) || (value is System.Collections.ICollection collection && collection.Count == 0);
        }

        /// <summary>Whether an element of this name is parsed into the (singleton) property; for an abstract node type, also the element of a concrete class (rule 3).</summary>
        public bool MatchesElement(string localName)
        {
            return (Kind == BindingKind.Node || Kind == BindingKind.Scalar) && (XName == localName || _subtypes.ContainsKey(localName))
                || (Kind == BindingKind.Node && ValueType.IsAbstract && NodeBindings.FindNodeClass(ValueType, localName) != null);
        }

        /// <summary>
        /// The node class an element of this property becomes (the one rule of the README): the
        /// property's SubtypeOverride for the element name; else the declared type when the element
        /// name is the property's XName and the type is concrete; else the concrete class assignable
        /// to the declared type whose element name (NodeBindings.ElementName) is the element name.
        /// </summary>
        public Type ResolveNodeType(string localName)
        {
            if (_subtypes.TryGetValue(localName, out var subtype))
            {
                return subtype;
            }

            if (localName == XName && !ValueType.IsAbstract && !ValueType.IsInterface)
            {
                return ValueType;
            }

            return NodeBindings.FindNodeClass(ValueType, localName);
        }

        /// <summary>The element a node of <paramref name="type"/> is read back from into this property by rule 1 or 2; null when only its class's element name (rule 3) is.</summary>
        public string ElementNameOf(Type type)
        {
            return _subtypes.FirstOrDefault(i => i.Value == type).Key ?? (type == ValueType ? XName : null);
        }

        /// <summary>Whether the element is this abstract node property's own, around the node's element (as written when another property would take that element).</summary>
        public bool IsWrapper(string localName)
        {
            return Kind == BindingKind.Node && localName == XName && ValueType.IsAbstract && !_subtypes.ContainsKey(localName);
        }

        public object Convert(string text)
        {
            var type = Nullable.GetUnderlyingType(ValueType) ?? ValueType;
            try
            {
                return type == typeof(string) ? text
                    : type.IsEnum ? Enum.Parse(type, text, true)
                    : TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text.Trim());
            }
            catch (Exception)
            {
                // As in the generated nodes, a value that does not convert leaves the property as it was.
                return null;
            }
        }

        public string ToText(object value)
        {
            return value is bool flag ? (flag ? "true" : "false") : System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void CreateList(AstNode owner)
        {
            if (Property.CanWrite && Property.GetValue(owner) == null)
            {
                var list = Activator.CreateInstance(Property.PropertyType);
                Property.PropertyType.GetProperty("ParentItem").SetValue(list, owner);
                Property.PropertyType.GetProperty("PropertyName").SetValue(list, Property.Name);
                Property.SetValue(owner, list);
            }
        }
    }

    /// <summary>The [AstXNameBinding] properties of a node class (base classes' first), cached per class.</summary>
    internal sealed class NodeBindings
    {
        private static readonly ConcurrentDictionary<Type, NodeBindings> Cache = new ConcurrentDictionary<Type, NodeBindings>();
        private static readonly ConcurrentDictionary<string, Type> NodeClasses = new ConcurrentDictionary<string, Type>();
        private readonly ConcurrentDictionary<string, NodeBinding[]> _compact = new ConcurrentDictionary<string, NodeBinding[]>();

        private NodeBindings(Type type)
        {
            All = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(i => new { Property = i, Attributes = (AstXNameBindingAttribute[])Attribute.GetCustomAttributes(i, typeof(AstXNameBindingAttribute), true) })
                .Where(i => i.Attributes.Length > 0)
                .Select(i => new NodeBinding(i.Property, i.Attributes))
                .OrderBy(i => Depth(i.Property.DeclaringType))
                .ToArray();
            Lists = All.Where(i => i.Kind == BindingKind.List).ToArray();
        }

        public NodeBinding[] All { get; private set; }

        public NodeBinding[] Lists { get; private set; }

        public static NodeBindings Get(Type type)
        {
            return Cache.GetOrAdd(type, i => new NodeBindings(i));
        }

        /// <summary>
        /// The bindings the base handles for a member (say "GetBimlAttributeFragment"): those
        /// declared by AstNode and by every class of the node's type that does
        /// not override that member itself.
        /// </summary>
        public NodeBinding[] Compact(string memberName)
        {
            return _compact.GetOrAdd(memberName, name => All.Where(binding =>
            {
                var declaring = binding.Property.DeclaringType;
                return declaring == typeof(AstNode) || !declaring.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Any(i => i.Name == name);
            }).ToArray());
        }

        /// <summary>The element name of a node class: the XName of [AstXNameBinding] on the class, else the class name without "Ast" and "Node".</summary>
        public static string ElementName(Type type)
        {
            var attribute = (AstXNameBindingAttribute)type.GetCustomAttributes(typeof(AstXNameBindingAttribute), false).FirstOrDefault();
            return attribute?.XName ?? AstNode.StripAstNode(type.Name);
        }

        public static Type FindNodeClass(Type declaredType, string localName)
        {
            var key = declaredType.AssemblyQualifiedName + "|" + localName;
            if (NodeClasses.TryGetValue(key, out var found))
            {
                return found;
            }

            found = AppDomain.CurrentDomain.GetAssemblies()
                .Where(i => !i.IsDynamic && (i == declaredType.Assembly || i.GetReferencedAssemblies().Any(r => r.Name == declaredType.Assembly.GetName().Name)))
                .SelectMany(GetTypes)
                .FirstOrDefault(i => i.IsClass && !i.IsAbstract && declaredType.IsAssignableFrom(i) && ElementName(i) == localName);
            return found == null ? null : NodeClasses.GetOrAdd(key, found);
        }

        private static int Depth(Type type)
        {
            return type == null ? 0 : Depth(type.BaseType) + 1;
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(i => i != null);
            }
        }
    }
}
