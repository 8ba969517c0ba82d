/*
 * Represents, as a syntax-tree node, a reference to a linked service, made of a type string, a
 * reference name and an optional nested parameters node. The property setters ignore writes to a
 * read-only node unless the global override is on. When a setter stores a changed string it marks
 * that property as explicitly set, and it raises change notifications unless the global change
 * infrastructure is disabled. Duplication first asks the symbol table for a source-to-copy map,
 * then DuplicateInto copies values and recurses into Parameters. Output is written either as JSON
 * through GetJson or as Biml XML through GetBimlFragment, and both descend into Parameters.
 */
namespace Ixvatro.Biml.AdfEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using Ixvatro.Biml.CoreLowerer.SchemaManagement;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Flow.FlowFramework.Engine.Util;
    using Ixvatro.Flow.FlowFramework.Engine.VisualStudio;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages;
    using Ixvatro.Languages.Core;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Tuples;
    using CultureInfo = System.Globalization.CultureInfo;
    using StringComparison = System.StringComparison;
    using Ixvatro.Biml.Extensions;

    public class LinkedServiceReference : AstNode
    {
                /// <summary>
                /// Backing store for Type. Writing it directly bypasses the setter, so it neither
                /// sets the explicit-set flag nor raises change notifications.
                /// </summary>
                protected  string Type_BackingField;

        
        /// <summary>
        /// Set to true by the Type setter whenever it stores a value that differs from the current
        /// one. GetJson reads it to write Type even when Type is null.
        /// </summary>
        bool _isTypeExplicitlySet;
        int _countSetType;
        /// <summary>
        /// Binds Type to the "type" name in the schema as a string.
        /// </summary>
        [AstXNameBindingAttribute("type", PropertyRole.Standard, SchemaType.String, false)]
        public  string Type
        {
            get
            {
                return Type_BackingField;
            }

            set
            {
                // A write to a read-only node is dropped silently, with no exception, unless the
                // global override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts every accepted write, including writes of the value already held.
                    _countSetType++;
                    // With change infrastructure disabled, the value is stored without Type's own
                    // notifications. A differing value still marks the flag: setting "A" over null
                    // sets it, and setting "A" again changes nothing.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((Type_BackingField != value))
                        {
                            IsTypeExplicitlySet = true;
                        }
                        Type_BackingField = value;
                    }
                    else if ((Type_BackingField != value))
        	        {
                        // The old value is captured before the overwrite so that the change event
                        // can carry both values.
                        string oldValue = Type_BackingField;
                        Type_BackingField = value;
                        // The flag is raised before the Type notification, so listeners already
                        // see it as true.
                        IsTypeExplicitlySet = true;
                        VulcanOnPropertyChanged("Type", oldValue, this.Type_BackingField);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The notification target, if one is attached, is told after the
                            // general change event has fired.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                        }
                    }
                }
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [AstUndoIneligiblePropertyAttribute()]
        public  bool IsTypeExplicitlySet
        {
            get
            {
                return _isTypeExplicitlySet;
            }
            // Raises a change event only when the flag actually flips, so repeated writes of the
            // same value stay silent.
            protected set
            {
                if ((_isTypeExplicitlySet != value))
                {
                    bool oldValue = _isTypeExplicitlySet;
                    _isTypeExplicitlySet = value;
                    VulcanOnPropertyChanged("IsTypeExplicitlySet", oldValue, this._isTypeExplicitlySet);
                }
            }
        }

                protected  string ReferenceName_BackingField;

        
        /// <summary>
        /// Mirrors _isTypeExplicitlySet for ReferenceName: it is set by the setter on every changed
        /// value and read by GetJson.
        /// </summary>
        bool _isReferenceNameExplicitlySet;
        int _countSetReferenceName;
        [AstXNameBindingAttribute("referenceName", PropertyRole.Standard, SchemaType.String, false)]
        public  string ReferenceName
        {
            get
            {
                return ReferenceName_BackingField;
            }

            set
            {
                // Follows the same read-only, counting and notification rules as the Type setter.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetReferenceName++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((ReferenceName_BackingField != value))
                        {
                            IsReferenceNameExplicitlySet = true;
                        }
                        ReferenceName_BackingField = value;
                    }
                    else if ((ReferenceName_BackingField != value))
        	        {
                        string oldValue = ReferenceName_BackingField;
                        ReferenceName_BackingField = value;
                        IsReferenceNameExplicitlySet = true;
                        VulcanOnPropertyChanged("ReferenceName", oldValue, this.ReferenceName_BackingField);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ReferenceName"));
                        }
                    }
                }
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [AstUndoIneligiblePropertyAttribute()]
        public  bool IsReferenceNameExplicitlySet
        {
            get
            {
                return _isReferenceNameExplicitlySet;
            }
            protected set
            {
                if ((_isReferenceNameExplicitlySet != value))
                {
                    bool oldValue = _isReferenceNameExplicitlySet;
                    _isReferenceNameExplicitlySet = value;
                    VulcanOnPropertyChanged("IsReferenceNameExplicitlySet", oldValue, this._isReferenceNameExplicitlySet);
                }
            }
        }

        /// <summary>
        /// Nested child node. Unlike the two strings, it has no explicit-set flag and no write
        /// counter.
        /// </summary>
        private NestedTypeProperty _parameters;
        [AstXNameBindingAttribute("parameters", PropertyRole.Standard, SchemaType.Class, false)]
        public  NestedTypeProperty Parameters
        {
            get
            {
                return _parameters;
            }

            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // In disabled mode the child is stored as it is, and its
                    // XmlMapping.PropertyName is left untouched.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        _parameters = value;
                    }
                    else if ((_parameters != value))
        	        {
                        NestedTypeProperty oldValue = _parameters;
                        _parameters = value;
                        if ((_parameters != null))
                        {
                            // Records on the new child which property holds it. This runs only on
                            // the notifying path and only for a non-null child.
                            _parameters.XmlMapping.PropertyName = "Parameters";
                        }
                        VulcanOnPropertyChanged("Parameters", oldValue, this._parameters);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Parameters"));
                        }
                    }
                }
            }
        }

                /// <summary>
                /// Looks up names with exact, case-sensitive string equality; any other name is
                /// handed to the base class.
                /// </summary>
                [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {            if ((propertyName == "Type"))
            {
                return this.Type;
            }
            if ((propertyName == "ReferenceName"))
            {
                return this.ReferenceName;
            }
            if ((propertyName == "Parameters"))
            {
                return this.Parameters;
            }
            return base.GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Always throws, so this node type cannot be copied through CopyFrom.
        /// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Always throws, so MergeFrom is unavailable for this node type as well.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Empty hook that the constructor calls once the base initialization has run.
        /// </summary>
        private void InitializeAstNode()
        {
        }

        public  LinkedServiceReference(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            InitializeAstNode();
        }

        /// <summary>
        /// Returns the base class's child nodes followed by Parameters, if it is set. The two
        /// string properties are not nodes and are not listed.
        /// </summary>
        public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
        {
            VulcanCollection<IFrameworkItem> output = new VulcanCollection<IFrameworkItem>();
            output.AddRange(base.DefinedAstNodes());
            if ((_parameters != null))
            {
                output.Add(_parameters);
            }
            return output;
        }

        /// <summary>
        /// The element name depends on the property slot that holds this node: under
        /// LinkedServiceName it renders as "linkedServiceName", and otherwise the base class
        /// decides.
        /// </summary>
        public override string GetSchemaLocalName()
        {
                        if ((XmlMapping.PropertyName == "LinkedServiceName"))
            {
                return "linkedServiceName";
            }
            return base.GetSchemaLocalName();
        }

        /// <summary>
        /// Exposes exactly one scope boundary, this node's own ScopeBoundary.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>() {ScopeBoundary};
        }

        /// <summary>
        /// All Duplicate overloads end in the four-argument one. The defaults are the current
        /// ParentItem and a fresh, empty mapping.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping = new Dictionary<IFrameworkItem, IFrameworkItem>();
            return Duplicate(parentItem, duplicateMapping);
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The symbol table fills duplicateMapping with copies for this node and its
            // definitions. If it adds no entry for this node, the dictionary indexer below throws
            // KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // The target may be a LinkedServiceReference or any subclass of it; null or any other
            // type throws ArgumentException.
            if (((targetItem == null) 
                        || !typeof(LinkedServiceReference).IsAssignableFrom(targetItem.GetType())))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            LinkedServiceReference target = ((LinkedServiceReference)(targetItem));
            // Values are assigned through the target's setters, so the target's explicit-set flags
            // and notifications follow the setter rules, and a read-only target ignores them.
            target.Type = Type;
            target.ReferenceName = ReferenceName;
            // There are three cases. A null Parameters clears the target's. A mapped copy is
            // attached and then filled recursively. An unmapped Parameters is shared by reference
            // with the target.
            if ((Parameters == null))
            {
                target.Parameters = null;
            }
            else if (duplicateMapping.ContainsKey(Parameters))
            {
                target.Parameters = ((NestedTypeProperty)(duplicateMapping[Parameters]));
                // The copy is attached to the target before its own contents are filled in from
                // the source child.
                Parameters.DuplicateInto(duplicateMapping[Parameters], duplicateMapping);
            }
            else
            {
                target.Parameters = Parameters;
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Builds an empty node under the given parent that keeps only this node's XML property
            // and element names and copies no property values.
            return new LinkedServiceReference(parentItem)
            {
                XmlMapping = {
                    PropertyName = XmlMapping.PropertyName,
                    XmlElementName = XmlMapping.XmlElementName,
                },
            };
        }

                /// <summary>
                /// Appends this node's pairs into an object that the caller has already opened.
                /// includeLeadingComma is passed by reference and set to true after each pair, so
                /// every later pair, whether from this node or the caller, starts with a comma.
                /// </summary>
                [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The non-short-circuit ORs write Type when it is non-null, when includeNullValues is
            // set, or when it was set explicitly. For example, Type null, flag true and
            // includeNullValues false still gives "type": null.
            if (((this.Type != null) 
                        | (includeNullValues 
                        | this._isTypeExplicitlySet)))
            {
                // A non-null value is JSON-escaped and quoted, and null is written as the literal
                // null. The key is camel-cased or Pascal-cased according to camelCaseNames.
                builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma ? "," : string.Empty)), ((camelCaseNames ? "type" : "Type")), ((Type == null ? "null" : (("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Type.ToString()) + "\"")))) ));
                includeLeadingComma = true;
            }
            if (((this.ReferenceName != null) 
                        | (includeNullValues 
                        | this._isReferenceNameExplicitlySet)))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma ? "," : string.Empty)), ((camelCaseNames ? "referenceName" : "ReferenceName")), ((ReferenceName == null ? "null" : (("\"" + (Ixvatro.Utility.Online.JsonExtensions.JsonEscape(ReferenceName.ToString()) + "\"")))) ));
                includeLeadingComma = true;
            }
            // A null Parameters is written only when includeNullValues is set, because no
            // explicit-set flag exists for it.
            if ((Parameters == null))
            {
                if (includeNullValues)
                {
                    builder.AppendFormat("{0}\"{1}\": null", ((includeLeadingComma ? "," : string.Empty)), ((camelCaseNames ? "parameters" : "Parameters")));
                    includeLeadingComma = true;
                }
            }
            else
            {
                // Opens a nested object for the child. The child starts with its own comma flag
                // set to false so that its first pair has no comma, and it receives no override
                // properties.
                builder.AppendFormat("{0}\"{1}\": {{ ", ((includeLeadingComma ? "," : string.Empty)), ((camelCaseNames ? "parameters" : "Parameters")));
                bool includeLCForChildren = false;
                Parameters.GetJson(builder, null, ref includeLCForChildren, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // Closes the nested object and ends the line.
                builder.AppendLine(" } ");
                includeLeadingComma = true;
            }
        }

                /// <summary>
                /// Resolves a slash-separated parse path to the reflection info of a property. A
                /// single segment is matched against this node's three names. A first segment of
                /// "parameters" hands the rest to NestedTypeProperty, so "parameters/x" looks up
                /// "x" there. Anything else, such as "foo/bar", goes to AstNode with the full input
                /// unchanged.
                /// </summary>
                [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // A null input throws NullReferenceException here.
            int parserIndex = input.IndexOf("/", StringComparison.Ordinal);
            if ((parserIndex < 0))
            {
                if ((input == "type"))
                {
                    return typeof(LinkedServiceReference).GetProperty("Type");
                }
                if ((input == "referenceName"))
                {
                    return typeof(LinkedServiceReference).GetProperty("ReferenceName");
                }
                if ((input == "parameters"))
                {
                    return typeof(LinkedServiceReference).GetProperty("Parameters");
                }
            }
            else
            {
                string parserRemainingString = input.Substring((parserIndex + 1));
                string parserNextToken = input.Substring(0, parserIndex);
                if ((parserNextToken == "parameters"))
                {
                    return NestedTypeProperty.GetReflectionInfoFromXmlParsePath(parserRemainingString);
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

                /// <summary>
                /// Always returns an empty list.
                /// </summary>
                [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>();
        }

        
        /// <summary>
        /// Returns false for null and for any object that is not a LinkedServiceReference.
        /// </summary>
        public override bool StructureEquals(object value)
        {
            LinkedServiceReference valueAsType = (value as LinkedServiceReference);
            return ((valueAsType != null) 
                        && StructureEquals(valueAsType));
        }

        private bool StructureEquals(LinkedServiceReference value)
        {
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // String != compares the contents of the strings, not their references.
            if ((Type != value.Type))
            {
                return false;
            }
            if ((ReferenceName != value.ReferenceName))
            {
                return false;
            }
            // The same Parameters instance, or null on both sides, counts as equal. If this node's
            // Parameters is null and the other's is not, the nodes differ. Otherwise the child
            // nodes are compared structurally.
            if ((Parameters != value.Parameters))
            {
                if (((Parameters == null) 
                            || !Parameters.StructureEquals(value.Parameters)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Constant display name, shared by the instance property below.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "LinkedServiceReference";
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [Browsable(false)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Combines the items referenced by the base class's successors with those referenced
        /// through Parameters.
        /// </summary>
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> itemsReferenced = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            itemsReferenced.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if ((this.Parameters != null))
            {
                itemsReferenced.AddRange(Parameters.GetAllItemsReferencedByDefinedSuccessors());
            }
            return itemsReferenced;
        }

                /// <summary>
                /// Both string properties default to null.
                /// </summary>
                public static string TypeDefaultValue
        {
            get
            {                return null;
            }
        }
        public static string ReferenceNameDefaultValue
        {
            get
            {                return null;
            }
        }
        /// <summary>
        /// Hides AstNode's static lookup. Names other than the two strings, including "Parameters",
        /// fall through to AstNode.
        /// </summary>
        public static new object GetDefaultValue(string propertyName)
        {            if ((propertyName == "Type"))
            {
                return TypeDefaultValue;
            }
            if ((propertyName == "ReferenceName"))
            {
                return ReferenceNameDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// Casts the boxed default to T. If T is a value type and the default is null, the unboxing
        /// cast throws NullReferenceException.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(GetDefaultValue(propertyName)));
        }
        /// <summary>
        /// Opens the element under its schema local name, writes the attributes and, on request,
        /// the default namespace. With no children it self-closes. Otherwise the children go one
        /// indent level deeper and the closing tag returns to the original indent.
        /// </summary>
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string localName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", new object[] {
                        localName});
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
            }
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, (indentCount + 1));
                builder.AppendLine(indentCount, "</{0}>", new object[] {
                            localName});
            }
        }

        /// <summary>
        /// Writes each attribute only when its value is non-null, escaping it for XML. Unlike
        /// GetJson, it ignores the explicit-set flags and includeNullValues.
        /// </summary>
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            if ((Type != null))
            {
                builder.Append(" type=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((((Type == null) 
                                    ? string.Empty 
                                    : Type.ToString()))));
            }
            if ((ReferenceName != null))
            {
                builder.Append(" referenceName=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute((((ReferenceName == null) 
                                    ? string.Empty 
                                    : ReferenceName.ToString()))));
            }
        }

        /// <summary>
        /// Starts from the base class's result and reports true once Parameters is written, with
        /// Parameters kept at the indent it is given.
        /// </summary>
        protected override bool GetBimlChildFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount)
        {
            bool continueChildFragment = base.GetBimlChildFragment(builder, indentCount);
            if ((Parameters != null))
            {
                continueChildFragment = true;
                Parameters.GetBimlFragment(builder, indentCount,false);
            }
            return continueChildFragment;
        }

        /// <summary>
        /// Must agree with GetBimlChildFragment, because GetBimlFragment chooses between a
        /// self-closing tag and an open tag before any child is written.
        /// </summary>
        protected override bool HasAnyBimlChildNodes()
        {
            return ((Parameters != null) 
                        || base.HasAnyBimlChildNodes());
        }
    }
}
