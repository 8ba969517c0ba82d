/*
 * Models one column of a dataset structure as a node with four optional string attributes: name,
 * type, culture and format. Each property setter is gated by the node's read-only state. It
 * records that the value was explicitly set and raises change notifications unless the global
 * change infrastructure is disabled. The explicit-set flags feed JSON output, so a property that
 * was once set is still written when it is null. Duplication works in three steps: a husk is
 * created, the symbol table maps source nodes to duplicates, and DuplicateInto copies the four
 * values through the public setters. Serialization is handled by the JSON writer and by the XML
 * fragment writer, which names the element from the node's XML mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    /// <summary>
    /// Adds no child collections, so structural equality, duplication and both serializers only
    /// deal with the four string attributes on top of the base node.
    /// </summary>
    public class DatasetStructureColumn : AstNode
    {
        /// <summary>
        /// Written only by the Name setter in this class, with no extra validation; null means the
        /// attribute is absent and is also the default value.
        /// </summary>
        protected string Name_BackingField;
        /// <summary>
        /// Becomes true once the Name setter stores a value different from the current one; nothing
        /// shown here sets it back to false.
        /// </summary>
        private bool _isNameExplicitlySet;
        /// <summary>
        /// Counts every accepted Name setter call, including calls that leave the value unchanged;
        /// calls rejected because the node is read-only are not counted.
        /// </summary>
        private int _countSetName;
        /// <summary>
        /// The Type, Culture and Format fields below follow the same pattern as the Name fields: a
        /// backing value, an explicit-set flag and a count of accepted setter calls.
        /// </summary>
        protected string Type_BackingField;
        private bool _isTypeExplicitlySet;
        private int _countSetType;
        protected string Culture_BackingField;
        private bool _isCultureExplicitlySet;
        private int _countSetCulture;
        protected string Format_BackingField;
        private bool _isFormatExplicitlySet;
        private int _countSetFormat;

        public DatasetStructureColumn(IFrameworkItem parentItem)
            : base(parentItem)
        {
            InitializeAstNode();
        }

        [AstXNameBinding("name", PropertyRole.Default, SchemaType.Default, false)]
        public string Name
        {
            get
            {
                return this.Name_BackingField;
            }
            set
            {
                // The node's read-only state blocks the write unless the global override flag is
                // on; a blocked assignment is silently ignored rather than throwing.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    ++_countSetName;
                    // With change infrastructure disabled, the value is always stored but no
                    // events fire. The flag is still raised on a real change, so JSON output stays
                    // correct.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this.Name_BackingField != value)
                        {
                            IsNameExplicitlySet = true;
                        }
                        this.Name_BackingField = value;
                    }
                    else if (this.Name_BackingField != value)
                    {
                        string oldValue = this.Name_BackingField;
                        this.Name_BackingField = value;

                        // The flag is raised before the change event, so handlers already see
                        // IsNameExplicitlySet as true.
                        IsNameExplicitlySet = true;

                        VulcanOnPropertyChanged("Name", oldValue, this.Name_BackingField);
                        // A name change also notifies ScopedName and ItemLabel, because both are
                        // derived from the name; the other three properties notify only
                        // themselves.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Name"));
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScopedName"));
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ItemLabel"));
                        }
                    }
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [AstUndoIneligibleProperty]
        public bool IsNameExplicitlySet
        {
            get
            {
                return _isNameExplicitlySet;
            }
            // The protected setter raises its own change event only on an actual transition; the
            // property setters in this class only ever pass true.
            protected set
            {
                if (_isNameExplicitlySet != value)
                {
                    bool oldValue = _isNameExplicitlySet;
                    _isNameExplicitlySet = value;
                    VulcanOnPropertyChanged("IsNameExplicitlySet", oldValue, _isNameExplicitlySet);
                }
            }
        }

        [AstXNameBinding("type", PropertyRole.Default, SchemaType.Default, false)]
        public string Type
        {
            get
            {
                return this.Type_BackingField;
            }
            set
            {
                // Type follows the same guard, counting and notification rules as Name, but
                // notifies only "Type".
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    ++_countSetType;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this.Type_BackingField != value)
                        {
                            IsTypeExplicitlySet = true;
                        }
                        this.Type_BackingField = value;
                    }
                    else if (this.Type_BackingField != value)
                    {
                        string oldValue = this.Type_BackingField;
                        this.Type_BackingField = value;

                        IsTypeExplicitlySet = true;

                        VulcanOnPropertyChanged("Type", oldValue, this.Type_BackingField);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
                        }
                    }
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [AstUndoIneligibleProperty]
        public bool IsTypeExplicitlySet
        {
            get
            {
                return _isTypeExplicitlySet;
            }
            protected set
            {
                if (_isTypeExplicitlySet != value)
                {
                    bool oldValue = _isTypeExplicitlySet;
                    _isTypeExplicitlySet = value;
                    VulcanOnPropertyChanged("IsTypeExplicitlySet", oldValue, _isTypeExplicitlySet);
                }
            }
        }

        [AstXNameBinding("culture", PropertyRole.Default, SchemaType.Default, false)]
        public string Culture
        {
            get
            {
                return this.Culture_BackingField;
            }
            set
            {
                // Culture follows the same guard, counting and notification rules as Name, but
                // notifies only "Culture".
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    ++_countSetCulture;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (this.Culture_BackingField != value)
                        {
                            IsCultureExplicitlySet = true;
                        }
                        this.Culture_BackingField = value;
                    }
                    else if (this.Culture_BackingField != value)
                    {
                        string oldValue = this.Culture_BackingField;
                        this.Culture_BackingField = value;

                        IsCultureExplicitlySet = true;

                        VulcanOnPropertyChanged("Culture", oldValue, this.Culture_BackingField);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Culture"));
                        }
                    }
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [AstUndoIneligibleProperty]
        public bool IsCultureExplicitlySet
        {
            get
            {
                return _isCultureExplicitlySet;
            }
            protected set
            {
                if (_isCultureExplicitlySet != value)
                {
                    bool oldValue = _isCultureExplicitlySet;
                    _isCultureExplicitlySet = value;
                    VulcanOnPropertyChanged("IsCultureExplicitlySet", oldValue, _isCultureExplicitlySet);
                }
            }
        }

        [AstXNameBinding("format", PropertyRole.Default, SchemaType.Default, false)]
        public string Format
        {
            get
            {
                return this.Format_BackingField;
            }
            set
            {
                // Format follows the same guard, counting and notification rules as Name, but
                // notifies only "Format".
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    ++_countSetFormat;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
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

                        IsFormatExplicitlySet = true;

                        VulcanOnPropertyChanged("Format", oldValue, this.Format_BackingField);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Format"));
                        }
                    }
                }
            }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [AstUndoIneligibleProperty]
        public bool IsFormatExplicitlySet
        {
            get
            {
                return _isFormatExplicitlySet;
            }
            protected set
            {
                if (_isFormatExplicitlySet != value)
                {
                    bool oldValue = _isFormatExplicitlySet;
                    _isFormatExplicitlySet = value;
                    VulcanOnPropertyChanged("IsFormatExplicitlySet", oldValue, _isFormatExplicitlySet);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            if (propertyName == "Name")
            {
                return Name;
            }
            if (propertyName == "Type")
            {
                return Type;
            }
            if (propertyName == "Culture")
            {
                return Culture;
            }
            if (propertyName == "Format")
            {
                return Format;
            }
            return base.GetPropertyValue(propertyName);
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        private void InitializeAstNode()
        {
        }


        /// <summary>
        /// Returns "structure" when the node sits under a property mapped as "Structure"; any other
        /// mapping uses the base element name.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            if (XmlMapping.PropertyName == "Structure")
            {
                return "structure";
            }
            return base.GetSchemaLocalName();
        }



        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary>
            {
                ScopeBoundary
            };
        }

        /// <summary>
        /// Duplicates under the same parent and starts with an empty mapping, via the overload
        /// chain that ends in Duplicate(parentItem, duplicateMapping).
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(DatasetStructureColumn).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            DatasetStructureColumn datasetStructureColumn = (DatasetStructureColumn)targetItem;
            // Values are copied through the public setters, so a read-only target ignores them,
            // and each copied non-null value also sets the target's explicit flag. Example:
            // copying Name "Id" onto a fresh husk marks IsNameExplicitlySet as true, while copying
            // a null Format leaves that flag false.
            datasetStructureColumn.Name = Name;
            datasetStructureColumn.Type = Type;
            datasetStructureColumn.Culture = Culture;
            datasetStructureColumn.Format = Format;
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            return new DatasetStructureColumn(parentItem)
            {
                XmlMapping = 
                {
                    PropertyName = XmlMapping.PropertyName, 
                    XmlElementName = XmlMapping.XmlElementName
                }
            };
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null value is still written when null values are requested or when the property
            // was explicitly set. Example: after Name is set to "Id" and back to null, the output
            // is "name": null even if includeNullValues is false.
            if (Name != null || includeNullValues || _isNameExplicitlySet)
            {
                // Example: with no leading comma, camelCase names and Name "Id", this writes
                // "name": "Id", and the flag then makes the next pair start with a comma.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", Name == null ? "null" : "\"" + Name.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            // The flag is left unchanged when a property is skipped, so the comma logic stays
            // correct no matter which properties are omitted.
            if (Type != null || includeNullValues || _isTypeExplicitlySet)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", Type == null ? "null" : "\"" + Type.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if (Culture != null || includeNullValues || _isCultureExplicitlySet)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "culture" : "Culture", Culture == null ? "null" : "\"" + Culture.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            if (Format != null || includeNullValues || _isFormatExplicitlySet)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "format" : "Format", Format == null ? "null" : "\"" + Format.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if (input == "name")
                {
                    return typeof(DatasetStructureColumn).GetProperty("Name");
                }
                if (input == "type")
                {
                    return typeof(DatasetStructureColumn).GetProperty("Type");
                }
                if (input == "culture")
                {
                    return typeof(DatasetStructureColumn).GetProperty("Culture");
                }
                if (input == "format")
                {
                    return typeof(DatasetStructureColumn).GetProperty("Format");
                }
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>
            {
                typeof(DatasetProperties).GetProperty("Structure")
            };
        }


        public override bool StructureEquals(object value)
        {
            DatasetStructureColumn datasetStructureColumn = value as DatasetStructureColumn;
            return datasetStructureColumn != null && StructureEquals(datasetStructureColumn);
        }

        private bool StructureEquals(DatasetStructureColumn value)
        {
            // Checks the base node first, then compares the four strings by ordinal value, where
            // two nulls count as equal; the explicit-set flags and set counters are not compared.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            if (Name != value.Name)
            {
                return false;
            }
            if (Type != value.Type)
            {
                return false;
            }
            if (Culture != value.Culture)
            {
                return false;
            }
            if (Format != value.Format)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The static copy lets callers read the type name without an instance; the instance
        /// property below returns the same text.
        /// </summary>
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "DatasetStructureColumn";
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// All four defaults are null, which matches the serializers treating null as an absent
        /// attribute.
        /// </summary>
        public static string NameDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static string TypeDefaultValue
        {
            get
            {
                return null;
            }
        }

        public static string CultureDefaultValue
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
            if (propertyName == "Name")
            {
                return NameDefaultValue;
            }
            if (propertyName == "Type")
            {
                return TypeDefaultValue;
            }
            if (propertyName == "Culture")
            {
                return CultureDefaultValue;
            }
            if (propertyName == "Format")
            {
                return FormatDefaultValue;
            }
            return AstNode.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // Every local default is null. For a value type T this unboxing throws
            // NullReferenceException, so use a reference or nullable T for these four names.
            return (T)GetDefaultValue(propertyName);
        }


        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The same element name is used for the opening and closing tags, so both depend on
            // the current XML mapping. Example: under a Structure mapping with no children, the
            // output is <structure name="Id" type="String" />.
            var args = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", args);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            // A node without child content is written as a self-closing element, so it never
            // appears as an empty pair of tags.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            // Children are indented one level deeper, and the closing tag goes back to the node's
            // own indentation.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", args);
        }


        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            if (Name != null)
            {
                // Values are escaped for use inside an attribute; an empty string is still written
                // as name="".
                builder.Append(" name=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Name == null ? string.Empty : Name.ToString()));
            }
            if (Type != null)
            {
                builder.Append(" type=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Type == null ? string.Empty : Type.ToString()));
            }
            if (Culture != null)
            {
                builder.Append(" culture=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Culture == null ? string.Empty : Culture.ToString()));
            }
            if (Format != null)
            {
                builder.Append(" format=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Format == null ? string.Empty : Format.ToString()));
            }
        }
    }
}
