#pragma warning disable 1591

using Ixvatro.Flow.FlowFramework.ErrorDetection;
using Ixvatro.Flow.FlowFramework.Model;
using System.ComponentModel;
using System.Collections.Generic;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Tuples;
using System.Xml;
using Ixvatro.Utility.Xml;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using System;
using System.Linq;
using System.Text;
using Ixvatro.Utility;
using Ixvatro.Flow.FlowFramework.Metadata;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Flow.FlowFramework.Extensions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using System.Reflection;
using Ixvatro.Translation.DataStrings;
using Ixvatro.Biml.CoreLowerer;
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    public partial class TranslationBase : MetadataObject
    {
        #region Instance Fields
        /// <summary>
        /// Name, TranslatedCaption and TranslatedDescription each keep three fields: the value, a
        /// flag that turns true after the first real change, and a counter of accepted setter
        /// calls.
        /// </summary>
        private string _name;
        private bool _isNameExplicitlySet;
        private int _countSetName;
        private string _translatedCaption;
        private bool _isTranslatedCaptionExplicitlySet;
        private int _countSetTranslatedCaption;
        private string _translatedDescription;
        private bool _isTranslatedDescriptionExplicitlySet;
        private int _countSetTranslatedDescription;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor for TranslationBase
        /// </summary>
        public TranslationBase(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : base(parentItem){ InitializeAstNode(); }
        #endregion

        #region Instance Properties
        /// <summary>
        /// Reference to tabular object element being translated
        /// </summary>
        [AstXNameBinding("Name", PropertyRole.Default, SchemaType.Attribute, false)]
        public string Name
        {
            get { return _name; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)

                {
                    // The counter is incremented before the comparison below, so it also counts
                    // assignments of an unchanged value. It only counts writes that pass the
                    // read-only gate. Example: setting "Sales" twice gives a count of 2 but marks
                    // one change.
                    _countSetName++;
                    
                    // When events are globally disabled, the value is stored and the explicit flag
                    // is still kept up to date, but no notification is raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // The flag is raised only for a different value, so assigning the current
                        // value, including null to null, does not mark the property as explicitly
                        // set.
                        if (_name != value) 
                            _isNameExplicitlySet = true;
                        _name = value;
                        return;
                    }

                    if (_name != value)
                    {
                        var oldValue = _name;
                        _name = value;
                        
                        // Once the flag is set, nothing in this class clears it. Setting the value
                        // back to the default leaves the property marked as explicitly set.
                        _isNameExplicitlySet = true;
                        VulcanOnPropertyChanged("Name", oldValue, _name);
                        if (PropertyChangeNotificationTarget != null)
                        {
                            // A Name change also raises ScopedName and ItemLabel notifications, in
                            // this order. The other two properties raise only their own
                            // notification.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Name"));
                
                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ScopedName"));
                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ItemLabel"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Translation for Caption objects on a Cube, such as Perspective, Dimension, Measure, Kpi, DisplayFolder, Action, etc
        /// </summary>
        [AstXNameBinding("TranslatedCaption", PropertyRole.Default, SchemaType.Attribute, false)]
        public string TranslatedCaption
        {
            get { return _translatedCaption; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)

                {
                    // This follows the same rules as Name: the counter counts every accepted
                    // write, and the flag is raised only when the value actually changes.
                    _countSetTranslatedCaption++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // String comparison here is by value and ordinal, so a change in case
                        // alone counts as a change.
                        if (_translatedCaption != value) 
                            _isTranslatedCaptionExplicitlySet = true;
                        _translatedCaption = value;
                        return;
                    }

                    if (_translatedCaption != value)
                    {
                        var oldValue = _translatedCaption;
                        _translatedCaption = value;
                        
                        // The flag is set before listeners are called, so they already see the
                        // property as explicitly set.
                        _isTranslatedCaptionExplicitlySet = true;
                        VulcanOnPropertyChanged("TranslatedCaption", oldValue, _translatedCaption);
                        if (PropertyChangeNotificationTarget != null)
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TranslatedCaption"));
                    }
                }
            }
        }

        /// <summary>
        /// Translation for Description property on any objects that have Description, such as measure, dimension, perspective, etc
        /// </summary>
        [AstXNameBinding("TranslatedDescription", PropertyRole.Default, SchemaType.Attribute, false)]
        public string TranslatedDescription
        {
            get { return _translatedDescription; }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)

                {
                    // This follows the same rules as TranslatedCaption: the counter counts every
                    // accepted write, and the flag is raised only when the value actually changes.
                    _countSetTranslatedDescription++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // With events disabled, only the value and the flag are updated, and no
                        // listener learns of the change.
                        if (_translatedDescription != value) 
                            _isTranslatedDescriptionExplicitlySet = true;
                        _translatedDescription = value;
                        return;
                    }

                    if (_translatedDescription != value)
                    {
                        var oldValue = _translatedDescription;
                        _translatedDescription = value;
                        
                        // The flag is set before the change is announced, so handlers observe a
                        // consistent state.
                        _isTranslatedDescriptionExplicitlySet = true;
                        VulcanOnPropertyChanged("TranslatedDescription", oldValue, _translatedDescription);
                        if (PropertyChangeNotificationTarget != null)
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TranslatedDescription"));
                    }
                }
            }
        }
        #endregion

        #region Interface Implementations
        #region IFrameworkItem Members
        /// <summary>
        /// This method is used by the framework to access properties in this class by name. It exists only for advanced scenarios and is otherwise not meant to be used in SSIS or other projects.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are matched by exact, case-sensitive string. "name" is not matched here and
            // goes to the base class.
            switch (propertyName)
            {
                case "Name":
                    return Name;
                case "TranslatedCaption":
                    return TranslatedCaption;
                case "TranslatedDescription":
                    return TranslatedDescription;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// Copies an AstNode from the source item
        /// </summary>
        /// <param name="frameworkItem">The supplying FrameworkItem (semantically "this")</param>
        /// <param name="unboundReferences">Unbound reference objects</param>

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
        // This type cannot be copied in place. Clone it through Duplicate or DuplicateInto.
        throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merges source item's AST node into this one
        /// </summary>
        /// <param name="frameworkItem">The supplying FrameworkItem (semantically "this")</param>
        /// <param name="unboundReferences">Unbound reference objects</param>
        /// <param name="mergeBoundXObjects">BIDSFW: if true merge bound xobjects, else throw an error</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
        throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Initialize all child AST nodes to an empty instance
        /// </summary>
        private void InitializeAstNode()
        {}

        /// <summary>
        /// Enumerates all the <see cref="IScopeBoundary"/>'s that this <see cref="IFrameworkItem"/> defines for the purposes of Binding.
        /// </summary> 
        /// <returns>A collection of <see cref="IScopeBoundary"/> for this <see cref="IFrameworkItem"/>.  May be empty, but cannot be null.</returns>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() 
        { 
            // This node defines exactly one binding scope, its own ScopeBoundary. The list is
            // never empty or null.
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }
        
        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// <param name="duplicateMapping">Reference for existing duplicate mappings in the current hierarchy.</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }
        
        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// <param name="parentItem">New parent item for which to set this object to</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
        return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }
        
        /// <summary>
        /// Duplicates a FrameworkItem reference, and any memebers it contains.
        /// <param name="parentItem">New parent item for which to set this object to</param>
        /// <param name="duplicateMapping">Reference for existing duplicate mappings in the current hierarchy.</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // This call creates and maps the target for this node before any values are copied.
            // The next line relies on duplicateMapping[this] existing.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        /// <summary>
        /// Sets the properties of the target TranslationBase to the values found on this instance.
        /// <param name="targetItem">An existing instance of TranslationBase to overwrite with the values of the calling instance.</param>
        /// <param name="duplicateMapping">Reference for existing duplicate mappings in the current hierarchy.</param>
        /// </summary> 
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            base.DuplicateInto(targetItem, duplicateMapping);
            // Base values are copied before the type check, so a target of the wrong type may
            // already be partly changed when the ArgumentException is thrown.
            if (targetItem == null || !(typeof(TranslationBase).IsAssignableFrom(targetItem.GetType()))) throw new ArgumentException("Provided target node is not of the correct type.");
            var target = (TranslationBase) targetItem;
            // The values are copied through the public setters. The target's counters and explicit
            // flags change and events fire, and a read-only target silently keeps its old values.
            target.Name = Name;
            target.TranslatedCaption = TranslatedCaption;
            target.TranslatedDescription = TranslatedDescription;
        }
        
        /// <summary>
        /// Creates a shallow copy of the instance.  Setting properties on the shallow copy WILL NOT cause the property set method to be triggered;  The shallow copy is specifically designed to bypass the Metdaata Change Event system.  Use only for live preview scenarios.
        /// <param name="parentItem">The parent which this node will be inserted into.</param>
        /// </summary>
        /// <returns>The duplicated framework item reference.</returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk carries only the XML mapping names. Name, TranslatedCaption and
            // TranslatedDescription start as null, and no setter runs on the new instance.
            return new TranslationBase(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }
        
        /// <summary>
        /// Gets JSON representation of the object
        /// </summary> 
        /// <param name="builder">The existing StringBuilder</param>
        /// <param name="overrideProperties">keyvalue pairs</param>
        /// <param name="includeLeadingComma">Whether to include comma before the json object or not</param>
        /// <param name="includeGuid">Whether to include guid or not</param>
        /// <param name="includeScopedName">Whether to include scopename or not</param>
        /// <param name="camelCaseNames">Whether to camelCase or not</param>
        /// <param name="includeObjectType">Whether to include object type or not</param>
        /// <param name="includeDefaultValues">Whether to include default values of properties or not</param>
        /// <param name="includeNullValues">Whether to include null-value properties or not</param>
        /// <param name="includeEmptyCollections">Whether to include empty collections or not</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) 
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            // Each property is written only if it is non-null or includeNullValues is set.
            // Example: with Name "Sales", TranslatedCaption null, includeNullValues false and no
            // preceding property, the output is "Name": "Sales", the caption is skipped, and the
            // comma flag becomes true.
            if (Name != null || includeNullValues) {  builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "name" : "Name", Name == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Name.ToString()) + "\""); includeLeadingComma = true; }
            // Non-null values are written as quoted, escaped strings. A null value is written as
            // the bare token null, not as a quoted string.
            if (TranslatedCaption != null || includeNullValues) {  builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translatedCaption" : "TranslatedCaption", TranslatedCaption == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(TranslatedCaption.ToString()) + "\""); includeLeadingComma = true; }
            // After any property is written, the comma flag stays true. This is how properties
            // written later, including those written by derived types, get their separating comma.
            if (TranslatedDescription != null || includeNullValues) {  builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "translatedDescription" : "TranslatedDescription", TranslatedDescription == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(TranslatedDescription.ToString()) + "\""); includeLeadingComma = true; }
        }
        #endregion IFrameworkItem Members

        #region Xml Parsing Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        /// <summary>
        /// Gets a reflection of a CLR element
        /// </summary>
        /// <param name="input">Xml node path</param>
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // The path is split at its first slash. A null input throws here, because IndexOf is
            // called on it.
            var index = input.IndexOf("/", StringComparison.Ordinal);
            // Only a single-segment path is matched against the three attributes of this class.
            // Any path that contains a slash goes straight to the base class unchanged.
            if (index < 0) switch (input)
            {
                case "Name": return typeof(TranslationBase).GetProperty("Name");
                case "TranslatedCaption": return typeof(TranslationBase).GetProperty("TranslatedCaption");
                case "TranslatedDescription": return typeof(TranslationBase).GetProperty("TranslatedDescription");
            }

            return MetadataObject.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        /// <summary>
        /// Gets a collection of PropertyInfo for properties that may be nested above this item in the schema
        /// </summary>
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
                // No parent properties are listed for this type, so the result is always an empty,
                // non-null list.
                return new List<PropertyInfo>
                {
                };
        }
        #endregion Xml Parsing Methods

        #endregion Interface Implementations

        #region Local Methods
        /// <summary>
        /// Determines if the structure of the object is the same as the AstNode passed as a parameter.
        /// Note that it looks at the structure of the node that is having this method called on it.  
        /// <example>
        /// For example:
        /// A.StructureEquals(B) == true
        /// B.StructureEquals(A) == false
        /// A has all child nodes and XObjects that B has, but B does not have all child nodes and XObjects that A has
        /// </example>
        /// </summary>
        /// <param name="value">The target object for structural comparison.</param>
        public override bool StructureEquals(object value)
        {
            // Anything that is not a TranslationBase, including null, is structurally unequal.
            var innerItem = value as TranslationBase;
            return (innerItem != null) && StructureEquals(innerItem);
        }
        
        /// <summary>
        /// Determines if the structure of the object is the same as the AstNode passed as a parameter.
        /// Note that it looks at the structure of the node that is having this method called on it.  
        /// <example>
        /// For example:
        /// A.StructureEquals(B) == true
        /// B.StructureEquals(A) == false
        /// A has all child nodes and XObjects that B has, but B does not have all child nodes and XObjects that A has
        /// </example>
        /// </summary>
        /// <param name="value">The target object for structural comparison.</param>
        private bool StructureEquals(TranslationBase value)
        {
            // The base structure is checked first, and the comparison stops at the first
            // difference.
            if (!base.StructureEquals(value))
            {
                return false;
            }
            // Comparison is ordinal and case-sensitive, and two nulls count as equal. A null value
            // and an empty string count as different.
            if (Name != value.Name)
            {
                return false;
            }
            if (TranslatedCaption != value.TranslatedCaption)
            {
                return false;
            }
            if (TranslatedDescription != value.TranslatedDescription)
            {
                return false;
            }
            return true;
        }
        #endregion Local Methods

        #region Local Static Properties
        /// <summary>
        /// Returns the local type name of the node.  Used for serialization
        /// </summary>
        public static string FriendlyTypeNameStatic { get { return "TranslationBase"; } }
        #endregion Local Static Properties

        #region Interface Implementation Properties
        /// <summary>
        /// Returns the local type name of the node.  Used for serialization
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName { get { return FriendlyTypeNameStatic; } }

        /// <summary>
        /// Returns the static default value of the specified property
        /// </summary>
        public static string NameDefaultValue { get { return null; } }

        /// <summary>
        /// Returns the static default value of the specified property
        /// </summary>
        public static string TranslatedCaptionDefaultValue { get { return null; } }

        /// <summary>
        /// Returns the static default value of the specified property
        /// </summary>
        public static string TranslatedDescriptionDefaultValue { get { return null; } }
        #endregion Interface Implementation Properties
        
        #region Description
        //Tabular object translation element; There can be as many translations as required
        //  for the tabular object, one for each culture/localization required
        #endregion Description
        #region Static
        #region Static Methods
        public static new object GetDefaultValue(string propertyName)
        {
            // All three attributes default to null, so an unset value and the default are the same
            // thing. Names not listed here are answered by MetadataObject.
            switch(propertyName)
            {
                case "Name":
                    return NameDefaultValue;
                case "TranslatedCaption":
                    return TranslatedCaptionDefaultValue;
                case "TranslatedDescription":
                    return TranslatedDescriptionDefaultValue;
                default:
                    return MetadataObject.GetDefaultValue(propertyName);
            }
        }
        
        /// <summary>
        /// The cast is unchecked. A T that does not match the stored value type throws
        /// InvalidCastException.
        /// </summary>
        public static new T GetDefaultValue<T>(string propertyName)
        {
            return (T)GetDefaultValue(propertyName);
        }
        #endregion Static Methods
        #endregion Static
        
        #region Export Methods
        /// <summary>
        /// Gets a Biml representation of the object
        /// </summary>
        /// <param name="builder">The existing CulturedStringBuilder</param>
        /// <param name="indentCount">The indent count for SBuilder</param>
        /// <param name="includeDefaultNamespace">Whether to include the default namespace or not</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Attributes are appended to the same line as the opening tag, after the element name.
            var schemaLocalName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");

            // Unless the base class reports child nodes, a translation is written as a single
            // self-closing element that carries all of its values as attributes.
            if (!HasAnyBimlChildNodes())
                builder.AppendLine(" />");
            else
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
        }

        /// <summary>
        /// Gets Biml attributes of the object
        /// </summary>
        /// <param name="builder">The existing CulturedStringBuilder</param>
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            // Base attributes come first, so the order of attributes in the output is fixed: base
            // attributes, then Name, TranslatedCaption and TranslatedDescription.
            base.GetBimlAttributeFragment(builder);
            // A null value leaves the attribute out entirely, while an empty string is written as
            // Name="". This keeps the difference between the two when the markup is read back.
            if (Name != null) builder.Append(" Name=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Name == null ? string.Empty : Name.ToString()));
            // Values are XML-escaped before they are placed inside double quotes, so quotes and
            // angle brackets in a caption cannot end the attribute early.
            if (TranslatedCaption != null) builder.Append(" TranslatedCaption=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(TranslatedCaption == null ? string.Empty : TranslatedCaption.ToString()));
            // This follows the same null and escaping rules as the two attributes above.
            if (TranslatedDescription != null) builder.Append(" TranslatedDescription=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(TranslatedDescription == null ? string.Empty : TranslatedDescription.ToString()));
        }
        #endregion
    }
}
#pragma warning restore 1591
