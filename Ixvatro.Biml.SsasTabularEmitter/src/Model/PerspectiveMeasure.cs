/*
 * Models one entry in a perspective's measure list as a node that holds a single reference to a
 * Measure; GetPotentialParentProperties names PerspectiveTable.Measures as its only parent
 * property. All writes to the reference go through the Measure setter, which moves reference
 * bookkeeping from the old measure to the new one and, unless event infrastructure is disabled,
 * raises change notifications. Name binding resolves a string through the SymbolTable and assigns
 * the result through that setter. Duplication asks the SymbolTable to build a source-to-copy
 * mapping, then DuplicateInto fills each copy and redirects the measure reference where the
 * measure was copied too. Serialization writes the measure as a Guid in JSON and as an escaped
 * name attribute in Biml, while copy and merge always throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.File;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    public class PerspectiveMeasure : NamedItem
    
    {
        /// <summary>
        /// Backing field for Measure; only the Measure setter assigns it, so reference bookkeeping
        /// stays paired with every change.
        /// </summary>
        private Measure _measure;
        
        public PerspectiveMeasure(IFrameworkItem parentItem) :
            base(parentItem)
        
        {
            InitializeAstNode();
            
        }

        [AstXNameBinding("Measure", PropertyRole.AsPropertyElement, SchemaType.None, false)]
        

        public Measure Measure
        
        {
            get
            {
                return _measure;
            }
            set
            {
            // Unless the override flag is set, a read-only node ignores the assignment without any
            // error.
            if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
            {
                // With change infrastructure disabled, the Reference/Unreference calls still run
                // but no change events are raised; assigning the same instance still writes the
                // field but skips the bookkeeping.
                if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
            {
                // Identity comparison: a different but equal Measure instance still counts as a
                // change.
                var changed = !ReferenceEquals(_measure, value);
                
                if (changed)
                {
                    // The old measure is released before the field is overwritten, so it no longer
                    // records this node under "Measure".
                    if (_measure != null) { _measure.Unreference(this, "Measure"); }
                }
            
                _measure = value;
                
                if (changed)
                {
                    if (_measure != null) { _measure.Reference(this, "Measure"); }
                }
            
            }
        else if (!ReferenceEquals(_measure, value))
        {
                
                // This branch runs only for a different instance; assigning the current value does
                // nothing and raises no event.
                if (!ReferenceEquals(_measure, null)) { _measure.Unreference(this, "Measure"); }
                
            // The previous value is kept so VulcanOnPropertyChanged receives both old and new
            // measures.
            var oldValue = _measure;
            _measure = value;
                    
                if (!ReferenceEquals(_measure, null)) { _measure.Reference(this, "Measure"); }
                
            VulcanOnPropertyChanged("Measure", oldValue, _measure);
            // With no notification target attached, only the VulcanOnPropertyChanged call reports
            // the change.
            if (PropertyChangeNotificationTarget != null)
            {
                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Measure"));
            }
        }
        }
        }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override object GetPropertyValue(string propertyName)
        {
            // Name-based read access; any name other than "Measure" is answered by the base class.
            switch (propertyName)
            {case "Measure":
                
                return Measure;
                
                default:
                
                return base.GetPropertyValue(propertyName);
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Object copying is unsupported here; Duplicate is the available route for making a
            // copy.
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, Boolean mergeBoundXObjects)
        {
            throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
        }

        /// <summary>
        /// Called from the constructor; it currently sets nothing up.
        /// </summary>
        private void InitializeAstNode()
        {
            /* no-op */
            
        }

        public override string GetSchemaLocalName()
        {
            // When the node is mapped to the "Measures" property, its element name becomes
            // "Measures"; any other mapping uses the base name.
            if (XmlMapping.PropertyName == "Measures") { return "Measures"; } 
            return base.GetSchemaLocalName();
        }

        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            // This node opens exactly one scope, its own ScopeBoundary.
            return new List<IScopeBoundary>
            {ScopeBoundary,};
        }

        /// <summary>
        /// Every overload funnels into the four-argument Duplicate, filling in the current parent
        /// or a fresh mapping as needed.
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
// The symbol table must add an entry for this node to duplicateMapping; the indexers below throw
// KeyNotFoundException if it does not.
SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto(duplicateMapping[this], duplicateMapping);
            return duplicateMapping[this];
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
        {
base.DuplicateInto(targetItem, duplicateMapping);
            // A null target or one that is not a PerspectiveMeasure is rejected with an
            // ArgumentException.
            if (targetItem == null || !typeof(PerspectiveMeasure).IsAssignableFrom(targetItem.GetType()))
            {
                throw new ArgumentException("Provided target node is not of the correct type.");
            }
            var correctTypedTarget = (targetItem as PerspectiveMeasure);
        // If the referenced measure M was duplicated into M' in the same operation, the copy
        // points at M'; otherwise the copy shares the original M.
        if (Measure == null) { correctTypedTarget.Measure = null; }
        else if (duplicateMapping.ContainsKey(Measure)) { correctTypedTarget.Measure = (duplicateMapping[Measure] as Measure); }
        else { correctTypedTarget.Measure = (Measure as Measure); }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // Creates an empty node under the given parent that keeps only the XML property and
            // element names; Measure is left null.
            return new PerspectiveMeasure(parentItem) {
                XmlMapping = { PropertyName = this.XmlMapping.PropertyName, XmlElementName = this.XmlMapping.XmlElementName }
            };
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            // The base properties go first; includeLeadingComma is passed by ref so each appended
            // property knows whether a comma must precede it.
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            if (Measure == null)
            {
                if (includeNullValues)
                {
                    // With includeLeadingComma true and camelCaseNames true this appends
                    // ,"measure": null.
                    builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "measure" : "Measure");
                    includeLeadingComma = true;
                }
            }
            else
            {
                // The measure is written as its Guid in quoted form, not by name, so a reader must
                // resolve the Guid to find the measure.
                builder.AppendFormat("{0}\"{1}\": \"{2}\"", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "measure" : "Measure", this.Measure.Guid);
                includeLeadingComma = true;
            }
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Paths that contain no slash are matched against this type's own property; paths with
            // a slash, or unknown names, go to NamedItem.
            if (input.IndexOf("/", StringComparison.Ordinal) < 0)
            {
                switch (input)
                {
                    case "Measure": { return typeof(PerspectiveMeasure).GetProperty("Measure"); }
                }
            } 
            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            return new List<PropertyInfo>
            {typeof(PerspectiveTable).GetProperty("Measures"),};
        }
        
        public override bool StructureEquals(object value)
        {
            // Null or an object of any other type is never structurally equal.
            var correctTyped = value as PerspectiveMeasure;
            if (correctTyped == null) { return false; }
            return StructureEquals(correctTyped);
        }
        
        private bool StructureEquals(PerspectiveMeasure value)
        {
            if (!base.StructureEquals(value)) { return false; }
            // The measure is compared by identity, so two nodes pointing at distinct but identical
            // measures are not equal.
            if (!ReferenceEquals(Measure, value.Measure)) { return false; }
            return true;
        }
        
        public static String FriendlyTypeNameStatic
        {
            get
            {
                return "PerspectiveMeasure";
            }
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override String FriendlyTypeName
        {
            get
            {
                return FriendlyTypeNameStatic;
            }
        }
        
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            // Collects the base class's references and then adds one (this, "Measure", measure)
            // entry when a measure is set.
            var returnValue = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
            returnValue.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
            if (this.Measure != null)
            {
    returnValue.Add(new Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>(this, "Measure", this.Measure as IReferenceableItem));
            }
            return returnValue;
        }
        
        protected override bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            switch (propertyName)
            {case "Measure":
                {
                // A scoped search restricted to Measure; a missing or non-Measure result leaves
                // the property unchanged and falls through to the base binding.
                var referencedItem = symbolTable.ScopedSearch(value, this, typeof(Measure), false) as Measure;
                if (referencedItem != null)
                {
                    // Assigning through the property performs the reference bookkeeping and change
                    // notification.
                    this.Measure = referencedItem;
                    return true;
                }
        break;
                }default: { break; }
            }
            return base.BindReference(symbolTable, propertyName, addToHeadOfCollectionByDefault, value, index, disableXObjectRebinding);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void ForceNull(string propertyName, int collectionIndex)
            {
            // Clearing goes through the setter, so read-only rules and Unreference apply; the base
            // call still runs for every property name.
            switch (propertyName)
            {case "Measure":
                this.Measure = null;
                break;
                default: break;
            }
            base.ForceNull(propertyName, collectionIndex);
        }

        public static object GetDefaultValue(string propertyName)
        {
            // This type declares no defaults of its own, so every lookup is answered by NamedItem.
            return NamedItem.GetDefaultValue(propertyName);
        }

        public static T GetDefaultValue<T>(string propertyName)
        {
            // The boxed default is cast to T, so asking for a type that does not match the stored
            // default throws InvalidCastException.
            return (T)GetDefaultValue(propertyName);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // Writes the opening tag, attributes and optional namespace, then either self-closes
            // (for example <Measures Measure="Sales" />) or writes child nodes and a closing tag.
            var schemaLocalName = GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
            GetBimlAttributeFragment(builder);
            if(includeDefaultNamespace)
            {
                builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
            }
            if(!HasAnyBimlChildNodes())
            {
                builder.AppendLine(" />");
                return;
            }
            else
            {
                builder.AppendLine(">");
            }
            // Child nodes are indented one level deeper than this element.
            GetBimlChildFragment(builder, indentCount+1);
            builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
        }
        
        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);
            // The attribute appears only when a measure is set; its name is the shortest form that
            // identifies the measure from this node, XML-escaped.
            if (this.Measure != null)
            { builder.Append(" Measure=\"{0}\"", UnencodedXml.EscapeXmlAttribute(this.Measure == null ? String.Empty : XmlEmitter.GetLeastQualifiedName(this.Measure, this))); }        
        }

    }
}
