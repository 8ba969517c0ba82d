using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using Ixvatro.Biml;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Biml.Extensions;
using Ixvatro.Biml.Persistence;
using Ixvatro.Biml.Persistence.Destinations;
using Ixvatro.Biml.Persistence.Sources;
using Ixvatro.Biml.Serialization;
using Ixvatro.Biml.Visitor;
using Ixvatro.Geometries;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.ReferenceProvider;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Visitor;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.FileManagement;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Serialization;
using Ixvatro.Utility.Visualization.Themes;
using Ixvatro.Utility.Xml;
using Ixvatro.Vql;
using Ixvatro.Vql.Extensions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>
    /// Member.
    /// </summary>
    public class Member : AstNode
    {
        private string _memberId;
        private bool _isMemberIdExplicitlySet;
        private int _countSetMemberId;

        /// <summary>
        /// Initializes a new instance of the Member class.
        /// </summary>
        /// <param name="parentItem">The parent item of the new member.</param>
        public Member(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }
            
        /// <summary>
        /// Gets or sets the MemberId.
        /// </summary>
        [AstXNameBinding("MemberId", PropertyRole.XName, SchemaType.String, false)]
        public string MemberId
        { 
            get
            {
                return _memberId;
            }
            
            set
            {
                // On a read-only node the write is silently dropped unless the global override is
                // on. Callers get no exception and the value stays unchanged.
                if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                    return;
        
                // The counter goes up on every accepted assignment, including ones that store an
                // equal value, so it counts set calls, not changes. Writes rejected by the
                // read-only check above are not counted.
                _countSetMemberId++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                     // With change events disabled, the explicitly-set flag still latches on a
                     // differing value and is never cleared, but no change notification is raised.
                     // The value is assigned even when it is equal.
                     _isMemberIdExplicitlySet = _isMemberIdExplicitlySet || _memberId != value;
                     _memberId = value;
                     return;
                }
                
                // String equality here is ordinal and case-sensitive, so "Auto" differs from
                // "auto". Setting the current value again raises no events and leaves the
                // explicitly-set flag as it was.
                if (_memberId != value)
                {
                    string oldValue = _memberId;
                    _memberId = value;
                    _isMemberIdExplicitlySet = true;
                    // The framework change event runs before the singleton target is notified, and
                    // both run after the field and flag are updated, so handlers see the new
                    // value.
                    VulcanOnPropertyChanged("MemberId", oldValue, _memberId);
                    PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MemberId"));
                }
            }
        }
            
        private string _memberName;
        private bool _isMemberNameExplicitlySet;
        private int _countSetMemberName;
            
        /// <summary>
        /// Gets or sets the MemberName.
        /// </summary>
        [AstXNameBinding("MemberName", PropertyRole.XName, SchemaType.String, false)]
        public string MemberName
        { 
            get
            {
                return _memberName;
            }
            
            set
            {
                if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                    return;
        
                _countSetMemberName++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                     _isMemberNameExplicitlySet = _isMemberNameExplicitlySet || _memberName != value;
                     _memberName = value;
                     return;
                }
                
                if (_memberName != value)
                {
                    string oldValue = _memberName;
                    _memberName = value;
                    _isMemberNameExplicitlySet = true;
                    VulcanOnPropertyChanged("MemberName", oldValue, _memberName);
                    PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MemberName"));
                }
            }
        }
            
        private string _identityProvider;
        private bool _isIdentityProviderExplicitlySet;
        private int _countSetIdentityProvider;
            
        /// <summary>
        /// Gets or sets the IdentityProvider.
        /// </summary>
        [AstXNameBinding("IdentityProvider", PropertyRole.XName, SchemaType.String, false)]
        public string IdentityProvider
        { 
            get
            {
                return _identityProvider;
            }
            
            set
            {
                if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                    return;
        
                _countSetIdentityProvider++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                     _isIdentityProviderExplicitlySet = _isIdentityProviderExplicitlySet || _identityProvider != value;
                     _identityProvider = value;
                     return;
                }
                
                if (_identityProvider != value)
                {
                    string oldValue = _identityProvider;
                    _identityProvider = value;
                    _isIdentityProviderExplicitlySet = true;
                    VulcanOnPropertyChanged("IdentityProvider", oldValue, _identityProvider);
                    PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IdentityProvider"));
                }
            }
        }
            
        private string _memberType;
        private bool _isMemberTypeExplicitlySet;
        private int _countSetMemberType;
            
        /// <summary>
        /// Gets or sets the MemberType.
        /// </summary>
        [AstXNameBinding("MemberType", PropertyRole.XName, SchemaType.String, false)]
        public string MemberType
        { 
            get
            {
                return _memberType;
            }
            
            set
            {
                if(!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly)
                    return;
        
                _countSetMemberType++;
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                {
                     _isMemberTypeExplicitlySet = _isMemberTypeExplicitlySet || _memberType != value;
                     _memberType = value;
                     return;
                }
                
                if (_memberType != value)
                {
                    string oldValue = _memberType;
                    _memberType = value;
                    _isMemberTypeExplicitlySet = true;
                    VulcanOnPropertyChanged("MemberType", oldValue, _memberType);
                    PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MemberType"));
                }
            }
        }

        /// <summary>
        /// Gets the property value for the given property name. This is a shortcut for
        /// reflection based property operations. Supports exact match only, no 
        /// ignore case etc.
        /// </summary>
        /// <param name="propertyName">Name of the property to get.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names are compared exactly and case-sensitively. Any name not matched here,
            // including a different casing of these four, goes to the base class.
            if(propertyName == "MemberId")
            {
                return MemberId;
            }
            else if(propertyName == "MemberName")
            {
                return MemberName;
            }
            else if(propertyName == "IdentityProvider")
            {
                return IdentityProvider;
            }
            else if(propertyName == "MemberType")
            {
                return MemberType;
            }
            else
            {
                return base.GetPropertyValue(propertyName);
            }
        }

        /// <summary>
        /// Copy this BimlNode from provided BimlNode. Some parent object understand how to copy compatible
        /// types from other parents - in this case any non-compatible child objects will be skipped.
        /// </summary>
        /// <param name="frameworkItem">The item to copy from</param>
        /// <param name="unboundReferences">
        /// Object contains all the unbound references in the source collection.
        /// </param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Copying is unsupported for this type. Any call throws, so callers must use Duplicate
            // instead.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        /// <summary>
        /// Merge this BimlNode from provided BimlNode. Some parent object understand how to merge compatible
        /// types from other parents - in this case any non-compatible child objects will be skipped.
        /// </summary>
        /// <param name="frameworkItem">The item to copy from</param>
        /// <param name="unboundReferences">
        /// Object contains all the unbound references in the source collection.
        /// </param>
        /// <param name="mergeBoundXObjects">If true, XObject properties of the source
        /// will be merged with the XObject properties on this object.
        /// </param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            // Merging is unsupported for this type as well, and any call throws.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        private void InitializeAstNode()
        {
            // The constructor seeds the field directly, bypassing the setter. The default "auto"
            // therefore does not bump the set counter, does not mark MemberType as explicitly set,
            // and raises no events. MemberTypeDefaultValue must stay equal to this literal, and so
            // must the "auto" checks in GetJson and GetBimlAttributeFragment.
            _memberType = "auto";
        }

        /// <summary>
        /// Returns the schema local name of this object.
        /// </summary>
        public override string GetSchemaLocalName()
        {
            // Under a parent's "Members" property the element is always named "Member". Anywhere
            // else the name comes from the base class.
            if(XmlMapping.PropertyName == "Members")
            {
                return "Member";
            }
            return base.GetSchemaLocalName();
        }
        
        /// <summary>
        /// Gets all of the scope boundaries this node's children are in.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // Children bind only within this node's own scope boundary, and no enclosing
            // boundaries are added here.
            return new List<IScopeBoundary>() { ScopeBoundary };
        }

        /// <summary>
        /// Duplicates this item and all items contained under this item and returns
        /// the new duplicated item.
        /// </summary>
        public override IFrameworkItem Duplicate()
        {
            return Duplicate(ParentItem);
        }

        /// <summary>
        /// Duplicates this item and all items contained under this item and returns
        /// the new duplicated item. The duplicateMapping dictionary contains a
        /// list of item mappings from all of the duplicate operations performed
        /// as part of this operation. Each key in the dictionary is an item that
        /// was duplicated, where the value for each key is the new duplicate
        /// copy.
        /// </summary>
        /// <param name="duplicateMapping">A dictionary object containing an IFrameworkItem
        /// as a key and value pair. Each key represents an item that was duplicated, with the
        /// value representing the duplicated value.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            return Duplicate(ParentItem, duplicateMapping);
        }

        /// <summary>
        /// Duplicates this record and all of its sub records, assigning all
        /// duplicate artifacts to provided duplicate parent record.
        /// </summary>
        /// <param name="parentItem">The parent IBimlParent to assign to the
        /// root duplicated artifact.</param>
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
        {
            return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
        }

        /// <summary>
        /// Duplicates this record and all of its sub records, assigning all
        /// duplicate artifacts to provided duplicate parent record. The
        /// duplicateMapping dictionary contains a list of item mappings from all
        /// of the duplicate operations performed as part of this operation. Each
        /// key in the dictionary is an item that was duplicated, where the value
        /// for each key is the new duplicate copy.
        /// </summary>
        /// <param name="parentItem">The parent IBimlParent to assign to the
        /// root duplicated artifact.</param>
        /// <param name="duplicateMapping">A dictionary object containing an IFrameworkItem
        /// as a key and value pair. Each key represents an item that was duplicated, with the
        /// value representing the duplicated value.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

            // GetSourceToDuplicateDefinitionMappings must run first, because it supplies the entry
            // for this node. The indexer throws KeyNotFoundException if that entry is missing.
            DuplicateInto(duplicateMapping[this], duplicateMapping);

            return duplicateMapping[this];
        }

        /// <summary>
        /// Duplicates this item into the provided target item. Populates the duplicate mapping
        /// with the duplicated value, and all related duplicates.
        /// </summary>
        /// <param name="targetItem">The new object to copy into.</param>
        /// <param name="duplicateMapping">A dictionary object containing an IFrameworkItem as a 
        /// key and value pair. Each key represents an item that was duplicated, with 
        /// the value representing the duplicated value.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base state is copied before the target type is checked, so a target of the wrong
            // type is partly written before the ArgumentException is thrown.
            base.DuplicateInto(targetItem, duplicateMapping);        
            
            // Any subclass of Member is accepted as a target. Null is rejected here, but only
            // after base.DuplicateInto has already received it.
            if(targetItem == null || !typeof(Member).IsAssignableFrom(targetItem.GetType()))
                throw new ArgumentException("Provided target node is not of the correct type.");
                
            Member entity = (Member)targetItem;
            // Assigning through the setters means a read-only target ignores these values unless
            // the override is on. A differing value raises change events on the target and marks
            // it explicitly set.
            entity.MemberId = MemberId;
            entity.MemberName = MemberName;
            entity.IdentityProvider = IdentityProvider;
            entity.MemberType = MemberType;
        }

        /// <summary>
        /// Returns a duplicate husk of the current element -- one without children.
        /// </summary>
        /// <param name="parentItem">The ParentItem element for the new item.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk carries over only the XML mapping names. It holds none of the four property
            // values, only the constructor default "auto" for MemberType, and it has no children.
            return new Member(parentItem)
            {
                XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName }
            };
        }

        /// <summary>
        /// Gets the JSON string representing this object.
        /// </summary>
        /// <param name="builder">StringBuilder object for building the JSON string.</param>
        /// <param name="overrideProperties">List of property names and value overrides to use when serializing this object.
        /// null if no overrides are required.</param>
        /// <param name="includeLeadingComma">True if property values written out to the json should include
        /// a preceding comma, false if not. Note this currently only appends commas prior to the first property
        /// and will always include a trailing comma if at least one property was written out.
        /// </param>       
        /// <param name="includeGuid">True if GUIDs for BimlNode items should be included, false otherwise.</param> 
        /// <param name="includeScopedName">True if the qualified name with scope for BimlNode items should be included, false otherwise.</param> 
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base properties are written first and may already have set includeLeadingComma,
            // so the first property here follows them with a comma.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            
            
            // With includeNullValues set, a null MemberId is written as the JSON literal null, not
            // as an empty string.
            if(MemberId != null || includeNullValues)
            {
                // includeLeadingComma is passed by reference and set true after each written
                // property, so the caller knows whether later output needs a separating comma.
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "memberId" : "MemberId", MemberId == null ? "null" : "\"" + MemberId.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
                        
            if(MemberName != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "memberName" : "MemberName", MemberName == null ? "null" : "\"" + MemberName.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
                        
            if(IdentityProvider != null || includeNullValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "identityProvider" : "IdentityProvider", IdentityProvider == null ? "null" : "\"" + IdentityProvider.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
            
                        
            // MemberType is skipped only when it equals "auto", not when null, so a MemberType set
            // to null is still written, as "null", even when includeNullValues is false. It is the
            // only property here gated by includeDefaultValues rather than includeNullValues.
            if(MemberType != "auto" || includeDefaultValues)
            {
                builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "memberType" : "MemberType", MemberType == null ? "null" : "\"" + MemberType.ToString().JsonEscape() + "\"");
                includeLeadingComma = true;
            }
        }


        /// <summary>
        /// Gets the .NET reflection information for the provided parse path.
        /// </summary>
        /// <param name="input">The parse path to translate.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
           // A path containing "/" names a nested property and is always passed to the base
           // lookup. Only a bare name is matched here, exactly and case-sensitively. An unknown
           // bare name also falls through to the base lookup.
           if(input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                if(input == "MemberId")
                {
                    return typeof(Member).GetProperty("MemberId");
                }
                else if(input == "MemberName")
                {
                    return typeof(Member).GetProperty("MemberName");
                }
                else if(input == "IdentityProvider")
                {
                    return typeof(Member).GetProperty("IdentityProvider");
                }
                else if(input == "MemberType")
                {
                    return typeof(Member).GetProperty("MemberType");
                }
                
            }
            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        /// <summary>
        /// Gets the properties which define what children a parent object can accept.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // Role.Members is the only property listed here as able to hold a Member.
            return new List<System.Reflection.PropertyInfo>()
            {
                {typeof(SsasTabularEmitter.Model.Role).GetProperty("Members")}
            };
        }

        /// <summary>
        /// Determines if this object's structure equals the provided objects's structure -
        /// useful for comparisons during comparison and validation routines.
        /// </summary>
        /// <param name="value">The value to compare this object with.</param>
        public override bool StructureEquals(object value)
        {
            Member valueAsMember = value as Member;
            // Null, or a value that is not a Member, compares unequal rather than throwing.
            return valueAsMember != null && StructureEquals(valueAsMember);
        }

        private bool StructureEquals(Member value)
        {
            // The base structure is compared first. After that, the four strings are compared
            // ordinally, and two nulls count as equal.
            if(!base.StructureEquals(value)) { return false; }
            if(MemberId != value.MemberId) { return false; }
            if(MemberName != value.MemberName) { return false; }
            if(IdentityProvider != value.IdentityProvider) { return false; }
            if(MemberType != value.MemberType) { return false; }
            return true;
        }

        /// <summary>
        /// A statically accessible friendly type name used to identify this object type. This should
        /// be used for designer/UI functionality like node titles.
        /// </summary>
        public static new string FriendlyTypeNameStatic
        {
            get
            {
                return "Member";
            }
        }

        /// <summary>
        /// A friendly type name used to identify this object type. This should
        /// be used for designer/UI functionality like node titles.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override string FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }

        /// <summary>
        /// Static accessor which returns the default value for the MemberId property.
        /// </summary>
        public static string MemberIdDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Static accessor which returns the default value for the MemberName property.
        /// </summary>
        public static string MemberNameDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Static accessor which returns the default value for the IdentityProvider property.
        /// </summary>
        public static string IdentityProviderDefaultValue
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Static accessor which returns the default value for the MemberType property.
        /// </summary>
        public static string MemberTypeDefaultValue
        {
            get
            {
                return "auto";
            }
        }
        
        /// <summary>
        /// Gets the default value of the provided object property.
        /// </summary>
        /// <param name="propertyName">The property name to determine the default (if any) for.</param>
        public static new object GetDefaultValue(string propertyName)
        {
            // These defaults mirror what the JSON and markup writers treat as omittable: null for
            // the three identity strings and "auto" for MemberType.
            if(propertyName == "MemberId") { return MemberIdDefaultValue; }
            if(propertyName == "MemberName") { return MemberNameDefaultValue; }
            if(propertyName == "IdentityProvider") { return IdentityProviderDefaultValue; }
            if(propertyName == "MemberType") { return MemberTypeDefaultValue; }
            return AstNode.GetDefaultValue(propertyName);
        }

        /// <summary>
        /// Gets the default value of the provided object property.
        /// </summary>
        /// <param name="propertyName">The property name to determine the default (if any) for.</param>
        public static new T GetDefaultValue<T>(string propertyName)
        {
            // For a value-type T, an unknown name whose default is null makes this cast throw. A
            // mismatched T throws InvalidCastException.
            return (T)GetDefaultValue(propertyName);
        }
            
        /// <summary>
        /// Returns this object's data as Biml with the given indentation.
        /// </summary>
        /// <param name="builder">StringBuilder to append the BimlFragment to.</param>
        /// <param name="indentCount">Indicates how deep the element is nested.</param>
        /// <param name="includeDefaultNamespace">True if the "as-compiled" default Biml namespace should be included.</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                // This namespace is written only when the caller requests it, normally on the
                // outermost element of a fragment.
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }

            // With no child nodes, the element is self-closed on one line. Otherwise the children
            // are indented one level deeper and an explicit closing tag is written.
            if (HasAnyBimlChildNodes())
            {
                builder.AppendLine(">");
                GetBimlChildFragment(builder, indentCount + 1);
                builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
            }
            else
            {
                builder.AppendLine(" />");
            }
        }

        /// <summary>
        /// Returns this object's attributes as Biml with the given indentation.
        /// </summary>
        /// <param name="builder">StringBuilder to append the BimlFragment to.</param>
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

            // A null value is omitted, so reading the markup back leaves the property at its null
            // default. An empty string is still written as an empty attribute.
            if (MemberId != null)
            {
                builder.Append(" MemberId=\"{0}\"", UnencodedXml.EscapeXmlAttribute(MemberId == null ? string.Empty : MemberId.ToString()));
            }
            
            if (MemberName != null)
            {
                builder.Append(" MemberName=\"{0}\"", UnencodedXml.EscapeXmlAttribute(MemberName == null ? string.Empty : MemberName.ToString()));
            }
            
            if (IdentityProvider != null)
            {
                builder.Append(" IdentityProvider=\"{0}\"", UnencodedXml.EscapeXmlAttribute(IdentityProvider == null ? string.Empty : IdentityProvider.ToString()));
            }
            
            // The attribute is left out only for the default "auto". A null MemberType is not
            // "auto", so it is written as MemberType="" and reads back as an empty string, not
            // null.
            if (MemberType != "auto")
            {
                builder.Append(" MemberType=\"{0}\"", UnencodedXml.EscapeXmlAttribute(MemberType == null ? string.Empty : MemberType.ToString()));
            }
        }
    } // End Member class
} // End Biml.SsasTabularEmitter.Model namespace
