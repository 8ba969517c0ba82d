/*
 * Builds an in-memory tree of AST node objects from JSON by reflection; this converter only reads,
 * and writing throws. ReadJson loads the root object, Create instantiates the type named under the
 * type-name key (or the requested type) with the parent passed to its constructor, and Populate
 * walks each key recursively, filling matching properties, child nodes and lists. Node references
 * arrive as guid strings: Populate records both the guid owners and the pending references in two
 * converter-wide collections, and ReadJson assigns the references only after the whole tree
 * exists, so forward references resolve. Objects of type TypeProperties are filled differently,
 * turning free-form JSON into TypeProperty, NestedTypeProperty and TypePropertyList entries. Those
 * two collections are only ever added to, so one converter instance keeps their contents across
 * reads.
 */
using System;
using System.Collections.Generic;
using Ixvatro.Biml.AdfEmitter.Model;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;


namespace Ixvatro.Biml.AdfEmitter.Converters
{
    public class AstNodeConverter : JsonConverter
    {
        private readonly bool _useCamelCasing;
        private readonly string _typeNameOverride;
        private readonly Assembly _typesAssembly;
        /// <summary>
        /// Base type that decides what CanConvert accepts and which properties hold node references
        /// instead of plain values.
        /// </summary>
        private readonly Type _astNode;
        /// <summary>
        /// Candidate types for the type-name lookup in Create, matched by simple Name only, so the
        /// first type with that name wins.
        /// </summary>
        private readonly IEnumerable<Type> _knownTypes;
        /// <summary>
        /// Maps a guid string to the object whose JSON carried that guid; filled during Populate
        /// and read after it.
        /// </summary>
        private readonly Dictionary<string, object> _guidTable;
        /// <summary>
        /// Node-valued properties waiting for their guid target; ReadJson applies them once the
        /// tree is complete.
        /// </summary>
        private readonly List<BindingObject> _bindingObjects;

        public AstNodeConverter(bool useCamelCasing = false,
            string typeNameOverride = "bimlObjectType",
            Type astNode = null)
        {
            // Without an explicit base type, AstRootNode is used, and its assembly also supplies
            // every known type.
            if (astNode == null)
            {
                astNode = typeof (AstRootNode);
            }

            _typesAssembly = astNode.Assembly;
            _astNode = astNode;

            _useCamelCasing = useCamelCasing;
            _typeNameOverride = typeNameOverride;
            _knownTypes = GetTypes(_typesAssembly);
            _guidTable = new Dictionary<string, object>();
            _bindingObjects = new List<BindingObject>();
        }

        /// <summary>
        /// Collects the types in the assembly that Create may look up by name. Enums, interfaces
        /// and open generic definitions are skipped. With publicOnly, a type is kept if it is
        /// public or nested and not private, because &amp;&amp; binds tighter than ||.
        /// </summary>
        private static IEnumerable<Type> GetTypes(Assembly assembly, bool publicOnly = true)
        {
            var types = assembly.GetTypes();
            var returnTypes = new List<Type>();
            foreach (var type in types)
            {
                if (type.IsEnum || type.IsInterface || type.IsGenericTypeDefinition)
                {
                    continue;
                }

                if (publicOnly)
                {
                    if (type.IsPublic || type.IsNested && !type.IsNestedPrivate)
                    {
                        returnTypes.Add(type);
                    }
                }
                else
                {
                    returnTypes.Add(type);
                }
            }

            return returnTypes.ToArray();
        }

        /// <summary>
        /// Picks the concrete type: when the type-name key is present, its value must equal a known
        /// type's Name or First throws InvalidOperationException. Every created type needs a
        /// constructor taking the parent as its only argument; the root receives null.
        /// </summary>
        protected object Create(Type objectType, JObject jObject, object parent)
        {
            if (jObject[_typeNameOverride] != null)
            {
                var typeName = jObject[_typeNameOverride].ToString();
                return Activator.CreateInstance((from x in _knownTypes where typeName == x.Name select x).First(), parent);
            }
            return Activator.CreateInstance(objectType, parent);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Keeps date-like strings as string tokens, so they reach properties as the exact text
            // instead of being reparsed as DateTime.
            reader.DateParseHandling = DateParseHandling.None;
            var jo = JObject.Load(reader);
            var target = Create(objectType, jo, null);
            Populate(jo, target, objectType);

            // The query is deferred and runs in the loop below. Bindings whose guid was never
            // registered stay unset, and the property keeps its default.
            var resolvedBindings = _bindingObjects.Where(x => (_guidTable.ContainsKey(x.targetGuid)));

            foreach (var bo in resolvedBindings)
            {
                bo.sourceProperty.SetValue(bo.sourceObject, _guidTable[bo.targetGuid]);
            }

            return target;
        }

        /// <summary>
        /// Value is the JavaScript-escaped text of the token: containers are serialized compactly
        /// (for example {"a":1} becomes the text {"a":1}), scalars are converted to string, and
        /// RawData keeps the original token.
        /// </summary>
        public object CreateTypeProperty(KeyValuePair<string, JToken> pair, IFrameworkItem parent)
        {
            return new TypeProperty(parent)
            {
                Name = pair.Key,
                Value = JsonEncoding.EncodeJSString(pair.Value is JContainer ? pair.Value.ToString(Formatting.None) : pair.Value.ToObject<string>()),
                RawData = pair.Value
            };
        }

        /// <summary>
        /// Goes only two levels deep: an object member becomes a NestedTypeProperty whose own
        /// members are all plain TypeProperty values, so deeper objects and any arrays end up as
        /// compact JSON text. An empty name leaves Name unset, and a non-object child yields an
        /// empty nested property.
        /// </summary>
        public object CreateNestedTypeProperty(string name, JToken child, IFrameworkItem parent)
        {
            var result = new NestedTypeProperty(parent);
            if (!String.IsNullOrEmpty(name))
            {
                result.Name = name;
            }
            var subProp = child as JObject;
            if (subProp != null)
            {
                foreach (var subPair in subProp)
                {
                    if (subPair.Value is JObject)
                    {
                        var subSubProp = subPair.Value as JObject;
                        var prop = new NestedTypeProperty(result);
                        prop.Name = subPair.Key;
                        foreach (var subSubPair in subSubProp)
                        {
                            prop.Properties.Add(CreateTypeProperty(subSubPair, prop) as TypeProperty);
                        }
                        result.Properties.Add(prop);
                    }
                    else
                    {
                        result.Properties.Add(CreateTypeProperty(subPair, result) as TypeProperty);
                    }
                }
            }
            return result;
        }

        public void Populate(JObject jObject, object obj, Type type)
        {
            // TypeProperties keeps JSON keys as written and adds entries to the object's
            // Properties list, found by reflection.
            if (type == typeof(TypeProperties))
            {
                foreach (var p in jObject)
                {
                    var t = p.Value;
                    var propertyName = p.Key;

                    var properties = obj.GetType().GetProperty("Properties").GetValue(obj) as System.Collections.IList;
                    if (properties != null)
                    {
                        // Objects, arrays and empty or "[]" text never become a plain
                        // TypeProperty; empty ones are dropped entirely by the continue.
                        if (t is JObject || t is JArray || String.IsNullOrEmpty(t.ToString()) || t.ToString().Trim() == "[]")
                        {
                            if (t is JObject && t.Children().Any())
                            {
                                properties.Add(CreateNestedTypeProperty(propertyName, t, obj as IFrameworkItem) as NestedTypeProperty);
                            }
                            else if (t is JArray && t.Children().Any())
                            {
                                // Array items become unnamed entries: scalars as TypeProperty,
                                // objects as NestedTypeProperty.
                                var typePropertyList = new TypePropertyList(obj as IFrameworkItem);
                                typePropertyList.Name = p.Key;
                                var tArray = t as JArray;
                                properties.Add(typePropertyList);
                                foreach(var item in tArray)
                                {
                                    if (item.Type != JTokenType.Object)
                                    {
                                        typePropertyList.Properties.Add(CreateTypeProperty(new KeyValuePair<string, JToken>("", item), typePropertyList) as TypeProperty);
                                    }
                                    else
                                    {
                                        typePropertyList.Properties.Add(CreateNestedTypeProperty("", item, typePropertyList) as NestedTypeProperty);
                                    }
                                }
                            }
                            continue;
                        }
                        properties.Add(CreateTypeProperty(p, obj as IFrameworkItem));
                    }
                }
            }
            else
            {


                foreach (var p in jObject)
                {
                    var t = p.Value;
                    // Capitalizes the first letter, for example "connectionString" becomes
                    // "ConnectionString"; the lookup below ignores case anyway. An empty key
                    // throws here.
                    var propertyName = $"{char.ToUpper(p.Key[0])}{p.Key.Substring(1)}";
                    var pi = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance
                                                            | BindingFlags.IgnoreCase);
                    // A Guid key registers the current object rather than setting a property; a
                    // second object with the same guid makes Dictionary.Add throw.
                    if (propertyName == "Guid")
                    {
                        _guidTable.Add(t.ToString(), obj as Ixvatro.Languages.Biml.AstNode);
                    }
                    else if (pi != null)
                    {
                        // Marks the companion flag when it exists, for example Name sets
                        // IsNameExplicitlySet, even if the value is then skipped as empty.
                        var is_set = "Is" + pi.Name + "ExplicitlySet";
                        var pi_is_set = type.GetProperty(is_set);
                        if (pi_is_set != null)
                        {
                            pi_is_set.SetValue(obj, true);
                        }


                        if (!(t is JObject) && !(t is JArray) && !String.IsNullOrEmpty(t.ToString())
                            && t.ToString().Trim() != "[]")
                        {
                            // For a node-typed property the scalar is the target's guid, so
                            // assignment waits until ReadJson has seen every guid. A ScopedName
                            // value is never assigned.
                            if (_astNode.IsAssignableFrom(pi.PropertyType))
                            {
                                _bindingObjects.Add(new BindingObject
                                {
                                    sourceProperty = pi,
                                    sourceObject = obj as Ixvatro.Languages.Biml.AstNode,
                                    targetGuid = t.ToString()
                                });
                            }
                            else if (propertyName != "ScopedName")
                            {
                                // Enum text is parsed after its last dot, so "Kind.Sub.Value"
                                // parses as "Value".
                                if (pi.PropertyType.IsEnum)
                                {
                                    pi.SetValue(obj, Enum.Parse(pi.PropertyType, t.ToString().Split(new[] {'.'}).Last()));
                                }
                                else
                                {
                                    pi.SetValue(obj, t.ToObject(pi.PropertyType));
                                }
                            }
                        }
                        // Sets the child on the parent before populating it, and populates using
                        // the child's runtime type, which may be a subtype chosen by the type-name
                        // key.
                        if (t is JObject)
                        {
                            var child = Create(pi.PropertyType, t as JObject, obj);
                            obj.GetType()
                                .GetProperty(propertyName,
                                    BindingFlags.Public |
                                    BindingFlags.Instance |
                                    BindingFlags.IgnoreCase)
                                .SetValue(obj, child);

                            Populate(t as JObject, child, child.GetType());
                            continue;
                        }
                        if (t is JArray)
                        {
                            // Fills the list instance the property already holds instead of
                            // assigning a new one.
                            var ti = obj.GetType()
                                .GetProperty(propertyName)
                                .GetValue(obj, null);
                            var propertyList = ti as System.Collections.IList;

                            if (propertyList != null && pi.PropertyType.GenericTypeArguments.Any())
                            {
                                foreach (var arrayItem in t)
                                {
                                    var actualArrayItem = arrayItem as JObject;
                                    // The element type comes from the first generic argument; node
                                    // elements are created with obj as parent and populated
                                    // recursively.
                                    var childType = pi.PropertyType.GenericTypeArguments.First();
                                    if (_astNode.IsAssignableFrom(childType))
                                    {
                                        var child = Create(childType, actualArrayItem, obj);
                                        propertyList.Add(child);
                                        Populate(actualArrayItem, child, child.GetType());
                                    }
                                    else
                                    {
                                        // Elements that are not nodes are converted directly by
                                        // Json.NET.
                                        propertyList.Add(arrayItem.ToObject(childType));
                                    }
                                    
                                }
                            }
                            else
                            {
                                // Without a usable generic list, a string property receives the
                                // items' text joined with no separator, so ["a","b"] becomes "ab";
                                // other types are left untouched.
                                if (obj.GetType().GetProperty(propertyName).PropertyType == typeof (string))
                                {
                                    var result = string.Join("", t.Children());
                                    pi.SetValue(obj, result);
                                }
                            }

                        }
                    }
                }
            }

        }

        public override bool CanConvert(Type objectType)
        {
            // AstNode is our base for everything we'd be deserializing from JSON

            return _astNode.IsAssignableFrom(objectType);
        }

        /// <summary>
        /// With CanWrite false, Json.NET serializes these types its default way and does not call
        /// WriteJson.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
