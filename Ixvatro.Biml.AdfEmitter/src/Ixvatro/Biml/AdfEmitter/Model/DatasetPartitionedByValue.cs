/*
 * Models a node that holds three optional string attributes, type, date and format, bound to XML
 * names of the same spelling in lowercase. Each setter does nothing when the node is read-only,
 * unless the global override is on. Otherwise it counts the call and, when the value changes,
 * marks the property as explicitly set and raises change notifications, unless those are globally
 * disabled. GetJson reads the explicit-set flags, so a property changed back to null is still
 * written as null. The Duplicate overloads all end in the four-argument one, which gets a target
 * from SymbolTable and fills it through DuplicateInto. The Biml writer emits only non-null
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.Collections;
using Ixvatro.Utility.Common;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    /// <summary>
    /// A leaf-style node whose Biml element name depends on the property it is mapped under, as
    /// GetSchemaLocalName shows.
    /// </summary>
    public class DatasetPartitionedByValue : AstNode
    {
        public DatasetPartitionedByValue(IFrameworkItem parentItem) : base(parentItem)
        {
            // InitializeAstNode has an empty body, so a new node starts with all three values null
            // and all explicit-set flags false.
            InitializeAstNode();
        }

        /// <summary>
        /// The field is protected, so a subclass that writes it directly skips the read-only guard,
        /// the explicit-set flag and every notification.
        /// </summary>
        protected string Type_BackingField;
        /// <summary>
        /// Becomes true on the first assignment that changes the value and stays true, because
        /// nothing shown resets it to false.
        /// </summary>
        private bool _isTypeExplicitlySet;
        /// <summary>
        /// Counts every accepted assignment, including ones that store an equal value.
        /// </summary>
        private int _countSetType;

        [AstXNameBindingAttribute("type", PropertyRole.Standard, SchemaType.None, false)]
        public string Type
        {
            get
            {
                return this.Type_BackingField;
            }
            set
            {
                // When the node is read-only and the global override is off, the assignment is
                // dropped without any error.
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetType++;

                    // With notifications globally disabled, the value is still stored and the flag
                    // still follows a real change, but no event is raised.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this.Type_BackingField != value)
                        {
                            IsTypeExplicitlySet = true;
                        }
                        this.Type_BackingField = value; 
                    }
                    else if (this.Type_BackingField != value)
                    {
                        // The old value is captured before the overwrite so the change event can
                        // report both values.
                        string oldValue = this.Type_BackingField;
                        this.Type_BackingField = value; 
                        // The flag is set before the Type event, so its own change event, raised
                        // only on the first change, fires first and handlers of the Type event
                        // already see true.
                        this.IsTypeExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Type", oldValue, this.Type_BackingField);
                        // The singleton notification is sent only when a notification target is
                        // attached; the ordinary change event goes out either way.
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged
                                (this,
                                new System.ComponentModel.PropertyChangedEventArgs("Type"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tells "never assigned" apart from "assigned null". For example, Type set from "a" to
        /// null leaves Type null with this flag true.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [AstUndoIneligiblePropertyAttribute()]
        public bool IsTypeExplicitlySet
        {
            get
            {
                return this._isTypeExplicitlySet;
            }
            protected set
            {
                // Raises its change event only when the flag actually flips, so repeated setter
                // calls after the first change add no events.
                if (this._isTypeExplicitlySet != value)
                {
                    bool oldValue = this._isTypeExplicitlySet;
                    this._isTypeExplicitlySet = value;
                    this.VulcanOnPropertyChanged("IsTypeExplicitlySet", oldValue, this._isTypeExplicitlySet);
                }
            }
        }

        protected string Date_BackingField;
        private bool _isDateExplicitlySet;
        private int _countSetDate;

        /// <summary>
        /// Date follows exactly the same guard, count, flag and notification steps as Type.
        /// </summary>
        [AstXNameBindingAttribute("date", PropertyRole.Standard, SchemaType.None, false)]
        public string Date
        {
            get
            {
                return this.Date_BackingField;
            }
            set
            {
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetDate++;

                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this.Date_BackingField != value)
                        {
                            IsDateExplicitlySet = true;
                        }
                        this.Date_BackingField = value; 
                    }
                    else if (this.Date_BackingField != value)
                    {
                        string oldValue = this.Date_BackingField;
                        this.Date_BackingField = value; 
                        this.IsDateExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Date", oldValue, this.Date_BackingField);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged
                                (this,
                                new System.ComponentModel.PropertyChangedEventArgs("Date"));
                        }
                    }
                }
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [AstUndoIneligiblePropertyAttribute()]
        public bool IsDateExplicitlySet
        {
            get
            {
                return this._isDateExplicitlySet;
            }
            protected set
            {
                if (this._isDateExplicitlySet != value)
                {
                    bool oldValue = this._isDateExplicitlySet;
                    this._isDateExplicitlySet = value;
                    this.VulcanOnPropertyChanged("IsDateExplicitlySet", oldValue, this._isDateExplicitlySet);
                }
            }
        }

        protected string Format_BackingField;
        private bool _isFormatExplicitlySet;
        private int _countSetFormat;

        /// <summary>
        /// Format follows exactly the same guard, count, flag and notification steps as Type.
        /// </summary>
        [AstXNameBindingAttribute("format", PropertyRole.Standard, SchemaType.None, false)]
        public string Format
        {
            get
            {
                return this.Format_BackingField;
            }
            set
            {
                if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
                {
                    this._countSetFormat++;

                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this.Format_BackingField != value)
                        {
                            IsFormatExplicitlySet = true;
                        }
                        this.Format_BackingField = value; 
                    }
                    else if (this.Format_BackingField != value)
                    {
                        string oldValue = this.Format_BackingField;
                        this.Format_BackingField = value; 
                        this.IsFormatExplicitlySet = true;
                        this.VulcanOnPropertyChanged("Format", oldValue, this.Format_BackingField);
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged
                                (this,
                                new System.ComponentModel.PropertyChangedEventArgs("Format"));
                        }
                    }
                }
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [AstUndoIneligiblePropertyAttribute()]
        public bool IsFormatExplicitlySet
        {
            get
            {
                return this._isFormatExplicitlySet;
            }
            protected set
            {
                if (this._isFormatExplicitlySet != value)
                {
                    bool oldValue = this._isFormatExplicitlySet;
                    this._isFormatExplicitlySet = value;
                    this.VulcanOnPropertyChanged("IsFormatExplicitlySet", oldValue, this._isFormatExplicitlySet);
                }
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are matched with case-sensitive string equality, so "type" is not matched here
            // and goes to the base lookup.
            if (propertyName == "Type")
            {
                return this.Type;
            }
            if (propertyName == "Date")
            {
                return this.Date;
            }
            if (propertyName == "Format")
            {
                return this.Format;
            }

            return base.GetPropertyValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            // Copying is unsupported here. Callers need the Duplicate path instead.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging is unsupported here, just as copying is.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        private void InitializeAstNode()
        {
        }

        /// <summary>
        /// Under a parent property named "Value" the element is written as "properties". Under any
        /// other mapping the base name is used.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (this.XmlMapping.PropertyName == "Value")
            {
                return "properties";
            }
            return base.GetSchemaLocalName();
        }

        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // Each call returns a new one-item list that holds this node's ScopeBoundary.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() { ScopeBoundary };
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            // Keeps the current parent. The chain runs Duplicate() to Duplicate(parent) to
            // Duplicate(parent, new mapping).
            return this.Duplicate(this.ParentItem);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }

        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // SymbolTable fills the mapping from source items to their duplicates. The indexer
            // below needs an entry for this node, or the Dictionary throws KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Inherited state is copied first, and only then is the target's type checked.
            base.DuplicateInto(targetItem, duplicateMapping);

            // IsAssignableFrom accepts subclasses of this type as targets. A null target or an
            // unrelated type raises ArgumentException.
            if (targetItem == null || !typeof(DatasetPartitionedByValue).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            DatasetPartitionedByValue node = (DatasetPartitionedByValue)targetItem;

            // Values go through the target's public setters, so the target's read-only guard
            // applies. The target's flags become true only when a value differs. For example,
            // copying a null Type into a fresh husk leaves its IsTypeExplicitlySet false.
            node.Type = this.Type;
            node.Date = this.Date;
            node.Format = this.Format;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // The husk keeps the XML property and element names, so it gets the same schema name.
            // It carries none of the three attribute values.
            DatasetPartitionedByValue newNode = new DatasetPartitionedByValue(parentItem)
            {
                XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName }
            };

            return newNode;
        }

        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // includeLeadingComma is passed by reference, so after the base writes its members the
            // flag tells the next entry whether to prefix a comma.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Each property is written when it is non-null, when nulls are requested, or when it
            // was explicitly set. For example, with Type "a", Date never set, includeNullValues
            // false and camelCaseNames true, after base output this appends ,"type": "a" and skips
            // date.
            if (Type != null || includeNullValues || _isTypeExplicitlySet)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", Type == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Type.ToString()) + "\"");
                includeLeadingComma = true;
            }
            if (Date != null || includeNullValues || _isDateExplicitlySet)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "date" : "Date", Date == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Date.ToString()) + "\"");
                includeLeadingComma = true;
            }
            // Format is written by the same rule, and afterwards includeLeadingComma is true if
            // any of the three was emitted.
            if (Format != null || includeNullValues || _isFormatExplicitlySet)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "format" : "Format", Format == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Format.ToString()) + "\"");
                includeLeadingComma = true;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are matched here, against the lowercase XML names. Paths
            // containing '/' and unknown names fall back to AstNode. A null input throws, because
            // IndexOf is called on it directly.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "type")
                {
                    return typeof(DatasetPartitionedByValue).GetProperty("Type");
                }
                if (input == "date")
                {
                    return typeof(DatasetPartitionedByValue).GetProperty("Date");
                }
                if (input == "format")
                {
                    return typeof(DatasetPartitionedByValue).GetProperty("Format");
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Returns a new empty list on each call, so this type lists no properties that can
            // hold it.
            return new List<System.Reflection.PropertyInfo>();
        }

        public override bool StructureEquals(object value)
        {
            // A null argument or any other type gives false.
            DatasetPartitionedByValue node = value as DatasetPartitionedByValue;
            if (node != null)
            {
                return this.StructureEquals(node);
            }

            return false;
        }

        private bool StructureEquals(DatasetPartitionedByValue value)
        {
            // Base structure is compared first. The three strings are then compared by value, and
            // the explicit-set flags are not compared.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (this.Type != value.Type)
            {
                return false;
            }
            if (this.Date != value.Date)
            {
                return false;
            }
            if (this.Format != value.Format)
            {
                return false;
            }

            return true;
        }

        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "DatasetPartitionedByValue";
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        public static string TypeDefaultValue
        {
            get
            {
                
                // All three defaults are null, which matches the Biml writer leaving out null
                // attributes.
                return null;
            }
        }

        public static string DateDefaultValue
        {
            get
            {
                
                return null;
            }
        }

        public static string FormatDefaultValue
        {
            get
            {
                
                return null;
            }
        }

        public static object GetDefaultValue(string propertyName)
        {
            if (propertyName == "Type")
            {
                return DatasetPartitionedByValue.TypeDefaultValue;
            }
            if (propertyName == "Date")
            {
                return DatasetPartitionedByValue.DateDefaultValue;
            }
            if (propertyName == "Format")
            {
                return DatasetPartitionedByValue.FormatDefaultValue;
            }

            // Names not handled here, including wrong-cased ones, are resolved by AstNode.
            return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // When T is a non-nullable value type and the default is null, unboxing throws
            // NullReferenceException.
            return (T)DatasetPartitionedByValue.GetDefaultValue(propertyName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = GetSchemaLocalName();

            // The opening tag is written at the given indent. For example, with only Type "x" set,
            // no children and a "Value" mapping, the output is <properties type="x" />.
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            // The namespace attribute is added only when the caller asks for it.
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // A node without Biml child nodes is closed inline and gets no separate end tag.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }else
            {
                builder.AppendLine(">");
            }

            // Children are indented one level deeper, and the end tag goes back to the original
            // indent.
            GetBimlChildFragment(builder, indentCount + 1);

            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Only null is skipped. An empty string still produces an empty attribute, and each
            // value is escaped for use in an XML attribute.
            if (Type != null)
            {
                 builder.Append(" type=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Type == null ? string.Empty : Type.ToString()));
            }
            if (Date != null)
            {
                 builder.Append(" date=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Date == null ? string.Empty : Date.ToString()));
            }
            if (Format != null)
            {
                 builder.Append(" format=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Format == null ? string.Empty : Format.ToString()));
            }
        }
    }
}
