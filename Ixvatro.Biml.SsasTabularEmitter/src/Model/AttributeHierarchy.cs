/*
 * Holds two optional values on a metadata node, a refresh timestamp and a state string, and moves
 * them between the node's in-memory form, JSON, markup text and duplicates. The property setters
 * are the single write path: DuplicateInto also goes through them, so their read-only guard and
 * change notifications apply to duplicates too. Serialization works in two halves. The base class
 * writes its own part first, and this class then appends its two properties, skipping each one
 * while it still holds its default (the zero DateTime or null). Lookups by name for values,
 * defaults and reflection info answer for these two names and pass every other name to
 * MetadataObject.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using Ixvatro.Flow.FlowFramework.Engine.Compiler;
    using Ixvatro.Flow.FlowFramework.Markup;
    using Ixvatro.Flow.FlowFramework.Markup.Visitors;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Flow.FlowFramework.Model.Structure.AST;
    using Ixvatro.Flow.FlowFramework.Engine.Binding;
    using Ixvatro.Utility;
    using Ixvatro.Utility.Collections;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Utility.Common;
    using Ixvatro.Flow.FlowFramework.Engine;
    using Ixvatro.Utility.Xml;
    using Ixvatro.Utility.Online;
    /// <summary>
    /// Copying and merging are not supported, so duplication is the only way to clone a node; it
    /// carries over the base state plus RefreshedTime and State.
    /// </summary>
    public class AttributeHierarchy : MetadataObject
    {
        /// <summary>
        /// The parent goes to MetadataObject, and the initialization call that follows has an empty
        /// body, so a new node starts with RefreshedTime at ticks zero and State null.
        /// </summary>
        public AttributeHierarchy(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem) : 
                base(parentItem)
        {
            this.InitializeAstNode();
        }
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
        /// The default here is new DateTime(), ticks zero, which the JSON and markup writers treat
        /// as unset.
        /// </summary>
        private System.DateTime _refreshedTime;
        /// <summary>
        /// Becomes true the first time an accepted assignment actually changes the value, and
        /// nothing here resets it, so assigning the old value back afterwards leaves it true.
        /// </summary>
        private bool _isRefreshedTimeExplicitlySet;
        /// <summary>
        /// Counts every accepted assignment, including ones that store an equal value; assignments
        /// dropped by the read-only guard are not counted.
        /// </summary>
        private int _countSetRefreshedTime;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("RefreshedTime", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Any, false)]
        public System.DateTime RefreshedTime
        {
            get
            {
                return this._refreshedTime;
            }
            set
            {
                // A write to a read-only node is silently ignored unless the global override is
                // on; nothing is thrown.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetRefreshedTime++;
                    // With the change infrastructure disabled, the value is stored without raising
                    // any event, but the explicit-set flag still follows only real changes.
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._refreshedTime != value))
                        {
                            this._isRefreshedTimeExplicitlySet = true;
                        }
                        this._refreshedTime = value;
                    }
                    else
                    {
                        // Events fire only on a real change, and the old value is captured before
                        // it is overwritten so listeners get both values. DateTime inequality
                        // compares ticks only, so two values that differ only in Kind count as
                        // equal and raise nothing.
                        if ((this._refreshedTime != value))
                        {
                            System.DateTime oldVal = this._refreshedTime;
                            this._refreshedTime = value;
                            this._isRefreshedTimeExplicitlySet = true;
                            this.VulcanOnPropertyChanged("RefreshedTime", oldVal, this._refreshedTime);
                            // The notification target is optional; when it is absent, only the
                            // node's own property-changed call is made.
                            if ((this.PropertyChangeNotificationTarget != null))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("RefreshedTime"));
                            }
                        }
                    }
                }
            }
        }
        private string _state;
        private bool _isStateExplicitlySet;
        private int _countSetState;
        [Ixvatro.Flow.FlowFramework.Markup.AstXNameBindingAttribute("State", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Any, false)]
        public string State
        {
            get
            {
                return this._state;
            }
            set
            {
                // Same guard and notification rules as RefreshedTime. String inequality here is
                // ordinal, so a change of letter case counts as a change and null differs from an
                // empty string.
                if ((Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly))
                {
                    this._countSetState++;
                    if (Ixvatro.Utility.ComponentModel.VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if ((this._state != value))
                        {
                            this._isStateExplicitlySet = true;
                        }
                        this._state = value;
                    }
                    else
                    {
                        if ((this._state != value))
                        {
                            string oldVal = this._state;
                            this._state = value;
                            this._isStateExplicitlySet = true;
                            this.VulcanOnPropertyChanged("State", oldVal, this._state);
                            if ((this.PropertyChangeNotificationTarget != null))
                            {
                                this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("State"));
                            }
                        }
                    }
                }
            }
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Names match exactly and case-sensitively; any other name, including an unknown one,
            // is resolved by MetadataObject.
            if ((propertyName == "RefreshedTime"))
            {
                return this.RefreshedTime;
            }
            if ((propertyName == "State"))
            {
                return this.State;
            }
            return base.GetPropertyValue(propertyName);
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void CopyFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Always throws, so callers must use Duplicate to obtain a copy.
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void MergeFrom(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }
        private void InitializeAstNode()
        {
        }
        public override string GetSchemaLocalName()
        {
            // The element name depends on the parent property the node was mapped under: only a
            // mapping named AttributeHierarchy gets that fixed name, and any other mapping defers
            // to the base naming.
            if ((this.XmlMapping.PropertyName == "AttributeHierarchy"))
            {
                return "AttributeHierarchy";
            }
            else
            {
                return base.GetSchemaLocalName();
            }
        }
        public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
        {
            // A fresh list holding exactly one boundary, this node's own scope.
            return new System.Collections.Generic.List<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary>() {this.ScopeBoundary};
        }
        /// <summary>
        /// All Duplicate overloads funnel into Duplicate(parentItem, duplicateMapping); this one
        /// keeps the current parent and starts an empty mapping.
        /// </summary>
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate()
        {
            return this.Duplicate(this.ParentItem);
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            return this.Duplicate(this.ParentItem, duplicateMapping);
        }
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            return this.Duplicate(parentItem, new System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem>());
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem Duplicate(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // The symbol table call must register a target for this node in duplicateMapping, or
            // the dictionary indexer below throws KeyNotFoundException. The returned object is
            // that mapped target, not a separately created one.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            this.DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void DuplicateInto(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem targetItem, System.Collections.Generic.Dictionary<Ixvatro.Flow.FlowFramework.Model.IFrameworkItem, Ixvatro.Flow.FlowFramework.Model.IFrameworkItem> duplicateMapping)
        {
            // Base state is copied first. The two properties are then assigned through their
            // public setters, so a read-only target without the global override keeps its old
            // values, and a writable one raises change notifications.
            base.DuplicateInto(targetItem, duplicateMapping);
            // A null target or an unrelated type is rejected; AttributeHierarchy or any subclass
            // is accepted.
            if (((targetItem == null) 
                        || !typeof(AttributeHierarchy).IsAssignableFrom(targetItem.GetType())))
            {
                throw new System.ArgumentException("Provided target node is not of the correct type.");
            }
            AttributeHierarchy castToTargetItem = ((AttributeHierarchy)(targetItem));
            castToTargetItem.RefreshedTime = this.RefreshedTime;
            castToTargetItem.State = this.State;
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override Ixvatro.Flow.FlowFramework.Model.IFrameworkItem DuplicateHusk(Ixvatro.Flow.FlowFramework.Model.IFrameworkItem parentItem)
        {
            // Builds an empty shell with the given parent and the same XML property and element
            // names, so GetSchemaLocalName resolves the same way. RefreshedTime and State keep
            // their defaults until DuplicateInto fills them.
            return new Ixvatro.Biml.SsasTabularEmitter.Model.AttributeHierarchy(parentItem) {XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName }};
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetJson(System.Text.StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base writes its properties first and updates includeLeadingComma, so each
            // property here gets a leading comma only if something was already written.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The zero DateTime is left out unless default values are requested. Otherwise it is
            // written as a quoted invariant sortable string shaped yyyy-MM-ddTHH:mm:ss, so
            // fractions of a second and time zone are not emitted.
            if (((this.RefreshedTime != new System.DateTime()) 
                        || includeDefaultValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma) 
                                ? "," : string.Empty), ((camelCaseNames) 
                                ? "refreshedTime" : "RefreshedTime"), ("\"" + (this.RefreshedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture).JsonEscape() + "\"")));
                includeLeadingComma = true;
            }
            // Example: with camelCaseNames true, nothing written yet and State set to Active, this
            // appends "state": "Active" and sets the comma flag. With State null and
            // includeNullValues true, it appends the unquoted literal null instead.
            if (((this.State != null) 
                        || includeNullValues))
            {
                builder.AppendFormat("{0}\"{1}\": {2}", ((includeLeadingComma) 
                                ? "," : string.Empty), ((camelCaseNames) 
                                ? "state" : "State"), ((this.State == null) 
                                ? "null" : ("\"" + (this.State.ToString().JsonEscape() + "\""))));
                includeLeadingComma = true;
            }
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are matched here; a path with a slash, or any other name,
            // goes to MetadataObject. A null input throws NullReferenceException at IndexOf.
            if ((input.IndexOf("/", System.StringComparison.Ordinal) < 0))
            {
                if ((input == "RefreshedTime"))
                {
                    return typeof(AttributeHierarchy).GetProperty("RefreshedTime");
                }
                if ((input == "State"))
                {
                    return typeof(AttributeHierarchy).GetProperty("State");
                }
            }
            return MetadataObject.GetReflectionInfoFromXmlParsePath(input);
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
        {
            // An empty list, so no parent property is reported for this type.
            return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
        }
        public override bool StructureEquals(object value)
        {
            // A null or differently typed argument gives false; the typed overload checks the base
            // structure first and then each property in turn.
            AttributeHierarchy valueAsMe = value as AttributeHierarchy;
            return ((valueAsMe != null) 
                        && this.StructureEquals(valueAsMe));
        }
        private bool StructureEquals(AttributeHierarchy value)
        {
            if ((base.StructureEquals(value) == false))
            {
                return false;
            }
            // Ticks-only comparison, so Kind is ignored. State then uses ordinal string equality,
            // under which null equals only null.
            if ((this.RefreshedTime != value.RefreshedTime))
            {
                return false;
            }
            if ((this.State != value.State))
            {
                return false;
            }
            return true;
        }
        public static string FriendlyTypeNameStatic
        {
            get
            {
                return "AttributeHierarchy";
            }
        }
        /// <summary>
        /// The same value a new node starts with and the value both writers skip.
        /// </summary>
        public static System.DateTime RefreshedTimeDefaultValue
        {
            get
            {
                return new System.DateTime();
            }
        }
        public static string StateDefaultValue
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Case-sensitive name dispatch that mirrors GetPropertyValue; other names fall back to
        /// MetadataObject's defaults.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            if ((propertyName == "RefreshedTime"))
            {
                return RefreshedTimeDefaultValue;
            }
            if ((propertyName == "State"))
            {
                return StateDefaultValue;
            }
            return MetadataObject.GetDefaultValue(propertyName);
        }
        /// <summary>
        /// The boxed default is cast to T. Asking for RefreshedTime as anything but DateTime or
        /// object throws InvalidCastException, and asking for State with a non-nullable value type
        /// throws NullReferenceException when null is unboxed.
        /// </summary>
        public static T GetDefaultValue<T>(string propertyName)
        {
            return ((T)(GetDefaultValue(propertyName)));
        }
        /// <exclude />
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the opening tag at indentCount, then the attributes, then the optional
            // default namespace. A node without child nodes ends as a self-closing tag; otherwise
            // the children are written at indentCount + 1 and the closing tag goes back to
            // indentCount.
            string nodeName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", nodeName);
            this.GetBimlAttributeFragment(builder);
            if (includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            if ((this.HasAnyBimlChildNodes() == false))
            {
                builder.AppendLine(" />");
                return;
            }
            builder.AppendLine(">");
            this.GetBimlChildFragment(builder, (indentCount + 1));
            builder.AppendLine(indentCount, "</{0}>", nodeName);
        }
        /// <exclude />
        protected override void GetBimlAttributeFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // Attributes follow the JSON skip rules but without the include switches: the zero
            // DateTime and a null State are never written, and written values are
            // attribute-escaped.
            if ((this.RefreshedTime != new System.DateTime()))
            {
                builder.Append(" RefreshedTime=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(this.RefreshedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
            }
            if ((this.State != null))
            {
                builder.Append(" State=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(((this.State == null) 
                                ? string.Empty : this.State.ToString())));
            }
        }
    }
}
