/*
 * Models one dependency entry as a tree node: a single Activity string plus an ordered list of
 * DependencyCondition strings, bound to the "activity" attribute and "DependencyCondition"
 * elements. Writes to Activity pass a read-only gate, mark the value as explicitly set and raise
 * change events unless the global change infrastructure is disabled. Changes to the condition list
 * reach NotifyCollectionPropertyChanged by property name and are forwarded the same way.
 * Duplication asks the symbol table for a source-to-copy mapping, then DuplicateInto fills the
 * mapped copy. GetJson, GetBimlFragment and StructureEquals read both values; CopyFrom and
 * MergeFrom throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using System.Xml;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.ExtendedProperties;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Exceptions;
using Ixvatro.Utility.Logging;
using UnencodedXml = Ixvatro.Utility.Xml.UnencodedXml;
using System.ComponentModel.Design;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    public class DependsOnReference : AstNode
    {
        /// <summary>
        /// The condition collection is created here, so DependencyConditions is non-null on every
        /// instance built through this constructor.
        /// </summary>
        public DependsOnReference(IFrameworkItem parentItem) : base(parentItem)
        {
            InitializeAstNode();
        }

        #region attributes
        /// <summary>
        /// Holds the value behind Activity; it is null until assigned, matching
        /// ActivityDefaultValue.
        /// </summary>
        protected string Activity_BackingField;

        [AstXNameBinding("activity", PropertyRole.Default, SchemaType.Attribute, false)]
        public string Activity
        { 
            get 
            { 
                return Activity_BackingField;
            }
            set
            {
                // Writes are silently dropped when the node is read-only, unless the global
                // override flag is set.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetActivity++;
                    
                    // With the change infrastructure disabled, the value is stored and the
                    // explicit flag is updated, but no change events are raised.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Only mark as explicitly set if the value is actually changing
                        if (Activity_BackingField != value)
                        {
                            IsActivityExplicitlySet = true;
                        }
                        
                        Activity_BackingField = value;
                        return;
                    }
                    
                    // Assigning an equal string is a no-op here, so no events fire. For example,
                    // setting "Load" twice notifies only once.
                    if (Activity_BackingField != value)
                    {
                        string oldValue = Activity_BackingField;
                        Activity_BackingField = value;
                        // On the first change this raises the IsActivityExplicitlySet event before
                        // the Activity event below. Shown code never sets the flag back to false.
                        IsActivityExplicitlySet = true;
                        VulcanOnPropertyChanged("Activity", oldValue, Activity_BackingField);

                        // Forwards the change to an optional external listener, after the node's
                        // own event.
                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Activity"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Set to true by the Activity setter. GetJson reads it to write Activity even when the
        /// value is null.
        /// </summary>
        private bool _isActivityExplicitlySet;
        /// <summary>
        /// Indicates whether this property has been explicitly set.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [AstUndoIneligibleProperty]
        public bool IsActivityExplicitlySet
        {
            get
            {
                return _isActivityExplicitlySet;
            }
            protected set
            {
                // Raises its own change event only when the flag really flips.
                if (_isActivityExplicitlySet != value)
                {
                    bool oldValue = _isActivityExplicitlySet;
                    _isActivityExplicitlySet = value;
                    VulcanOnPropertyChanged("IsActivityExplicitlySet", oldValue, _isActivityExplicitlySet);
                }
            }
        }
        #endregion

        #region Child Objects
        /// <summary>
        /// Incremented on every Activity write that passes the read-only gate, including writes of
        /// an unchanged value.
        /// </summary>
        private int _countSetActivity;
        /// <summary>
        /// Assigned once in InitializeAstNode and exposed through the getter below. Callers change
        /// the contents but never replace the list.
        /// </summary>
        private VulcanCollection<string> _dependencyConditions;

        #endregion

        #region collections
        [AstXNameBinding("DependencyCondition", PropertyRole.Default, SchemaType.Element, true)]
        public VulcanCollection<string> DependencyConditions 
        { 
            get { return _dependencyConditions; }
        }
        #endregion

        #region Overridden Methods
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Looks up the public property name, so "Activity" matches but the XML name "activity"
            // falls through to the base class.
            switch (propertyName)
            {
                case "Activity":
                    return Activity;
                case "DependencyConditions":
                    return DependencyConditions;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e)
        {
            // Only changes to DependencyConditions get extra handling. Every notification,
            // including that one, still reaches the base implementation afterwards.
            switch(propertyName)
            {
                case "DependencyConditions":
                    _dependencyConditions_CollectionChanged(sender, e);
                    break;
            }

            base.NotifyCollectionPropertyChanged(sender, propertyName, e);
        }
        private void _dependencyConditions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Raises the collection change on this node first, then forwards it to the optional
            // notification target.
            VulcanOnCollectionPropertyChanged("DependencyConditions", e);
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "DependencyConditions", e);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        private void InitializeAstNode()
        {
            // The owner and PropertyName given here tie the list back to this node; the name
            // matches the case tested in NotifyCollectionPropertyChanged.
            _dependencyConditions = new VulcanCollection<string>() { ParentItem = this, PropertyName = "DependencyConditions" };
        }

        public override string GetSchemaLocalName()
        {
            // When this node sits under a DependsOn property, its element is named "dependsOn";
            // other mappings use the base naming.
            switch (XmlMapping.PropertyName)
            {
                case "DependsOn":
                    return "dependsOn";
                default:
                    return base.GetSchemaLocalName();
            }
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> { ScopeBoundary };
        }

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
            // Expects this call to leave an entry for this node in duplicateMapping. The
            // Dictionary indexer below throws KeyNotFoundException if none was added.
            Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
            // The base members are copied before the target's type is checked.
            base.DuplicateInto(targetItem, duplicateMapping);
            if (targetItem == null || !typeof(DependsOnReference).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }

            var target = (DependsOnReference)targetItem;

            // Goes through the target's setter, so a read-only target ignores it, and a changed
            // value marks the target as explicitly set.
            target.Activity = Activity;
            
            // Conditions are appended after any the target already holds, keeping their source
            // order.
            foreach (string item in DependencyConditions)
            {
                target.DependencyConditions.Add(item);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Builds an empty node under the given parent that keeps only the XML property and
            // element names, with no Activity and no conditions.
            return new DependsOnReference(parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName, XmlElementName = XmlMapping.XmlElementName } };
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // A null Activity is written as JSON null when null values are requested or the value
            // was explicitly set.
            if (Activity != null || includeNullValues || _isActivityExplicitlySet)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": {2}",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "activity" : "Activity",
                    (Activity == null ? "null" : "\"" + Ixvatro.Utility.Online.JsonExtensions.JsonEscape(Activity.ToString()) + "\"")
                );

                includeLeadingComma = true;
            }

            // For example, with camelCaseNames on, no leading comma and conditions ["A","B"], this
            // writes "dependencyConditions": [ then a line break, then "A","B"] and a final line
            // break.
            if (includeEmptyCollections || DependencyConditions.Count > 0)
            {
                builder.AppendFormat(
                    "{0}\"{1}\": [",
                    includeLeadingComma ? "," : string.Empty,
                    camelCaseNames ? "dependencyConditions" : "DependencyConditions"
                );

                builder.AppendLine();
                includeLeadingComma = true;
                // True only for the first element, which is written without a comma; each later
                // element gets a leading comma.
                bool includeComma = true;

                foreach (string property in DependencyConditions)
                {
                    builder.AppendFormat("{0}\"{1}\"", includeComma ? string.Empty : ",", Ixvatro.Utility.Online.JsonExtensions.JsonEscape(property.ToString()));
                    includeComma = false;
                }

                builder.AppendLine("]");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Only single-segment paths are resolved here. Nested paths with a slash, and unknown
            // names, go to AstNode.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                switch (input)
                {
                    // Matching is case-sensitive and uses the XML names: the lowercase attribute
                    // "activity" and the element name "DependencyConditions".
                    case "activity":
                        return typeof(DependsOnReference).GetProperty("Activity");
                    case "DependencyConditions":
                        return typeof(DependsOnReference).GetProperty("DependencyConditions");
                    default:
                        // fall to the default return case outside this switch block
                        break;
                }
            }

            return AstNode.GetReflectionInfoFromXmlParsePath(input);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // Lists the DependsOn property of the Activity type, which is not the string property
            // of the same name on this class, as the only place this node can appear.
            return new List<PropertyInfo> {	typeof(Activity).GetProperty("DependsOn") };
        }

        public override bool StructureEquals(object value)
        {
            var typedValue = value as DependsOnReference;

            // Returns false for null and for objects that are not DependsOnReference.
            return typedValue != null && StructureEquals(typedValue);
        }

        private bool StructureEquals(DependsOnReference value)
        { 
            if (!base.StructureEquals(value))
            {
                return false;
            }

            // Compares with ordinal, case-sensitive string equality, and two nulls count as equal.
            if (Activity != value.Activity)
            {
                return false;
            }

            if (DependencyConditions.Count != value.DependencyConditions.Count)
            {
                return false;
            }

            // Order matters: ["Succeeded","Failed"] and ["Failed","Succeeded"] have equal counts
            // but differ at index 0, so they compare unequal.
            for (int i = 0; i < DependencyConditions.Count; i++)
            {
                if (DependencyConditions[i] != value.DependencyConditions[i])
                {
                    return false;
                }

            }
            return true;
        }
        #endregion

        #region Static Properties

        public static string FriendlyTypeNameStatic
        {
            get{return ("DependsOnReference");}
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

        #endregion
        public static string ActivityDefaultValue
        {
            get
            {
                return null;
            }
        }
        public static string DependencyConditionsDefaultValue
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Both properties default to null. Any other name goes to AstNode's defaults.
        /// </summary>
        public static object GetDefaultValue(string propertyName)
        {
            switch (propertyName)
            {
                    case "Activity":
                        return ActivityDefaultValue;
                    case "DependencyConditions":
                        return DependencyConditionsDefaultValue;
                    default:
                        break;
                }

            return AstNode.GetDefaultValue(propertyName);
        }
        public static T GetDefaultValue<T>(string propertyName)
        {
            // Casts the boxed default, so T must be compatible with whatever GetDefaultValue
            // returns for that name.
            return (T)GetDefaultValue(propertyName);
        }


        #region Overridden Code Generation Methods

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            string schemaLocalName = GetSchemaLocalName();
            // Writes the start of the element at the given indent. Attributes are appended on the
            // same line before the tag is closed.
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
            }

            // Uses HasAnyBimlChildNodes to choose between a self-closing tag and an open tag with
            // a matching close, so that check must agree with what GetBimlChildFragment writes.
            if (!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Child elements are indented one level deeper than this element.
            GetBimlChildFragment(builder, indentCount + 1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            
            // Omits the attribute when Activity is null; an empty string is still written, as
            // activity="".
            if (Activity != null)
            {
                builder.Append(" activity=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Activity == null ? string.Empty : Activity.ToString()));
            }
        }

        protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
            // Starts from what the base class wrote, so the result is true if either level wrote
            // any children.
            bool hasChildren = base.GetBimlChildFragment(builder, indentCount);

            if (DependencyConditions.Count > 0)
            {
                hasChildren = true;
                builder.AppendLine(indentCount, "<DependencyConditions>");
                foreach (string item in DependencyConditions)
                {
                    // Each condition is XML-escaped as element text, and a null entry is written
                    // as an empty DependencyCondition element.
                    builder.Append(indentCount, "<DependencyCondition>{0}</DependencyCondition>", UnencodedXml.EscapeXmlText(item == null ? string.Empty : item.ToString()));
                }
                builder.AppendLine(indentCount, "</DependencyConditions>");
            }

            return hasChildren;
        }

        protected override bool HasAnyBimlChildNodes()
        {
            // Checks the same condition count that GetBimlChildFragment uses, then defers to the
            // base class.
            return DependencyConditions.Count > 0 || base.HasAnyBimlChildNodes();
        }

        #endregion
    }
}
