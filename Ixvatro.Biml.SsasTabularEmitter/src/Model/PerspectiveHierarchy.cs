/*
 * Keeps one Hierarchy reference for a perspective entry and exposes it to the same framework
 * services as the other perspective members: property lookup by name, name binding, duplication,
 * structural comparison, JSON output and markup output. Every write to the reference goes through
 * the Hierarchy setter, which pairs Unreference and Reference calls on the targets and, unless
 * change events are disabled, reports the change. Binding resolves a text name to a Hierarchy via
 * a scoped symbol-table search and assigns it through that setter. Duplication first obtains a
 * mapping of originals to copies from the symbol table, then DuplicateInto fills the copy and
 * redirects the reference when the hierarchy itself was copied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Ixvatro.Biml.Extensions;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Extensions;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Logging;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>
    /// A named model node that adds a single Hierarchy reference to what NamedItem provides.
    /// </summary>
    public class PerspectiveHierarchy : NamedItem
    {
        /// <summary>
        /// Backing field for Hierarchy; other members assign the property rather than this field so
        /// that reference tracking is not bypassed.
        /// </summary>
        private Hierarchy _hierarchy;

        public PerspectiveHierarchy(IFrameworkItem parentItem)
            : base(parentItem) 
        {
            InitializeAstNode( );
        }

        [AstXNameBinding( "Hierarchy", PropertyRole.Reference, SchemaType.FileScoped, false )]
        public Hierarchy Hierarchy
        {
            get
            {
                return _hierarchy;
            }

            set
            {
                // A read-only node ignores writes unless the global override flag is set; no
                // exception is raised.
                if( VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems  || !IsAstNodeReadOnly )
                {
                    // With change infrastructure disabled, only Unreference/Reference run, and
                    // only when the value actually differs.
                    if( VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure )
                    {
                        var wasChanged = _hierarchy != value;

                        if( wasChanged && _hierarchy != null )
                            _hierarchy.Unreference( this, "Hierarchy" );

                        _hierarchy = value;

                        if( wasChanged && _hierarchy != null )
                            _hierarchy.Reference( this, "Hierarchy" );
                    }
                    else if( _hierarchy != value )
                    {
                        // Order matters: the previous hierarchy is released before the field
                        // changes, then the new one is registered.
                        if( _hierarchy != null )
                            _hierarchy.Unreference( this, "Hierarchy" );

                        // Kept so the change event can report the replaced value after the field
                        // is overwritten.
                        var oldValue = _hierarchy;

                        _hierarchy = value;

                        if( _hierarchy != null )
                            _hierarchy.Reference( this, "Hierarchy" );

                        // Raised after the new reference is registered, followed by the singleton
                        // notification when a target is attached.
                        VulcanOnPropertyChanged("Hierarchy", oldValue, _hierarchy);

                        if (PropertyChangeNotificationTarget != null)
                        {
                            PropertyChangeNotificationTarget
                                .NotifySingletonPropertyChanged( this, new PropertyChangedEventArgs( "Hierarchy" ) );
                        }
                    }
                }
            }
        }
        
        #region Interface/XmlEmitter Methods

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public override object GetPropertyValue(string propertyName)
        {
            // Lookup by name answers "Hierarchy" directly and defers all other names to the base
            // class.
            switch (propertyName)
            {
                case "Hierarchy":
                    return Hierarchy;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
        {
            // Every call throws, so this type cannot be filled by copying from another item.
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

        public override string GetSchemaLocalName()
        {
            string propertyName = XmlMapping.PropertyName;
            // Nodes held in a property mapped as "Hierarchies" are named after that collection;
            // all others use the base element name.
            if( propertyName == "Hierarchies" )
                return "Hierarchies";
            return base.GetSchemaLocalName();
        }
        
        #endregion

        #region Binding/Duplication methods
        
        /// <summary>
        /// Returns a one-item list holding this node's own ScopeBoundary, which limits where names
        /// are searched from here.
        /// </summary>
        public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
        {
            return new List<IScopeBoundary> { ScopeBoundary };
        }

        /// <summary>
        /// Chain: Duplicate() becomes Duplicate(ParentItem), then Duplicate(parent, new empty
        /// mapping), which does the work.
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
            // After this call duplicateMapping must map this node to its copy; a missing entry
            // makes the indexer below throw KeyNotFoundException.
            SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
            DuplicateInto( duplicateMapping[this], duplicateMapping );
            return duplicateMapping[this];
        }
        
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public override void DuplicateInto( IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping )
        {
            // The base copy runs before the type check; a null target or a
            // non-PerspectiveHierarchy target then raises ArgumentException.
            base.DuplicateInto(targetItem, duplicateMapping);

            if( targetItem == null || !( typeof( PerspectiveHierarchy ).IsAssignableFrom( targetItem.GetType() ) ) )
                throw new ArgumentException( "Provided target node is not of the correct type." );

            PerspectiveHierarchy topLevelObject = ( PerspectiveHierarchy ) targetItem;

            // Example: duplicating a tree that holds hierarchy H and this node maps H to H', so
            // the copy refers to H'; duplicating this node alone leaves the copy sharing H.
            if( Hierarchy == null )
                topLevelObject.Hierarchy = null;
            else if( duplicateMapping.ContainsKey( this.Hierarchy ) )
                topLevelObject.Hierarchy = ( Hierarchy ) duplicateMapping[ this.Hierarchy ];
            else
                topLevelObject.Hierarchy = this.Hierarchy;
        }
        
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
        {
            // The husk copies only the XML property and element names; Hierarchy is left null to
            // be filled later, for example by DuplicateInto.
            var newPerspectiveHierarchy = new PerspectiveHierarchy(parentItem);
            
            newPerspectiveHierarchy.XmlMapping.PropertyName = XmlMapping.PropertyName;
            newPerspectiveHierarchy.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
            return newPerspectiveHierarchy;
        }
        
        #endregion
        
        #region Json Methods
        
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

            // Nothing is written for a null Hierarchy unless includeNullValues is set, in which
            // case "Hierarchy": null (or "hierarchy" with camelCaseNames) is appended.
            if( this.Hierarchy == null && includeNullValues )
            {
                builder.AppendFormat(@"{0}""{1}"": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "hierarchy" : "Hierarchy");
                includeLeadingComma = true;
            }
            else if( this.Hierarchy != null )
            {
                // A set reference is emitted as the hierarchy's Guid string, with a leading comma
                // when the flag says one is due; the flag is then set for the next property.
                builder.AppendFormat(@"{0}""{1}"": ""{2}""", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "hierarchy" : "Hierarchy", this.Hierarchy.Guid);
                includeLeadingComma = true;
            }
        }
        
        #endregion
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
        {
            // Slash-free paths equal to "Hierarchy" map to the Hierarchy property; any other
            // input, including nested paths, is resolved by NamedItem.
            if( input.IndexOf( "/", StringComparison.Ordinal ) < 0 )
            {
                switch (input)
                {
                    case "Hierarchy":
                        return typeof (PerspectiveHierarchy).GetProperty("Hierarchy");
                }
            }

            return NamedItem.GetReflectionInfoFromXmlParsePath(input);
        }
        
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
        {
            // PerspectiveTable.Hierarchies is the only listed property that can hold this node.
            return new List< PropertyInfo >
                {
                    typeof( PerspectiveTable ).GetProperty( "Hierarchies" ), 
                };
        }
        
        #region Comparison Methods
        
        public override bool StructureEquals(object value) 
        {
            var pc = value as PerspectiveHierarchy;
            // Objects of other types and null compare as not equal.
            return pc != null && StructureEquals(pc);
        }
        
        private bool StructureEquals(PerspectiveHierarchy value) 
        {
            if(!base.StructureEquals(value))
                return false;
                
            // Reached only when the base fields already match; the two Hierarchy values are then
            // compared.
            if (this.Hierarchy != value.Hierarchy)
                return false;
                
            return true;
        }
        
        #endregion
        
        #region Type Properties
        
        public static string FriendlyTypeNameStatic
        {
           get { return "PerspectiveHierarchy"; }
        }
        
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public override string FriendlyTypeName
        {
            get { return FriendlyTypeNameStatic; }
        }
        
        #endregion
        
        public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
        {
            var toReturn = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();

            toReturn.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());

            // The base entries come first; this node's own (this, "Hierarchy", target) entry is
            // appended only when a hierarchy is set.
            if( Hierarchy != null )
                toReturn.Add( new Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>(this, "Hierarchy", Hierarchy) );
            
            return toReturn;
        }
        
        protected override bool BindReference(SymbolTable symbolTable, string propertyName, bool addToHeadOfCollectionByDefault, string value, int index, bool disableXObjectRebinding)
        {
            switch (propertyName)
            {
                case "Hierarchy":
                    // A scoped search restricted to Hierarchy resolves the name; on success the
                    // setter assigns it and binding reports true.
                    var hierarchyTarget = symbolTable.ScopedSearch(value, this, typeof(Hierarchy), false) as Hierarchy;
                    if (hierarchyTarget != null)
                    {
                        this.Hierarchy = hierarchyTarget;
                        return true;
                    }
                    // If no hierarchy is found, the base binding gets a chance with the unchanged
                    // arguments.
                    break;
            }

            return base.BindReference(symbolTable, propertyName, addToHeadOfCollectionByDefault, value, index, disableXObjectRebinding);
        }
        
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public override void ForceNull(string propertyName, int collectionIndex)
        {
            switch (propertyName)
            {
                case "Hierarchy":
                    // Assigning null through the setter releases the old reference unless the node
                    // is read-only.
                    this.Hierarchy = null;
                    break;
            }

            // Base clearing always follows, whatever the property name.
            base.ForceNull(propertyName, collectionIndex);
     
        }
        
        public new static object GetDefaultValue( string propertyName )
        {
            return NamedItem.GetDefaultValue( propertyName );
        }

        public new static T GetDefaultValue<T>( string propertyName )
        {
            // Casts the base default to T; a mismatched type throws InvalidCastException, and a
            // null default with a value-type T throws NullReferenceException.
            return ( T ) GetDefaultValue( propertyName );
        }
        
        #region BimlEmitter methods
        
        [EditorBrowsable( EditorBrowsableState.Advanced)]
        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            // The element name is taken from GetSchemaLocalName, so it follows the XML mapping of
            // the owning property.
            var nodeName = GetSchemaLocalName();

            builder.Append(indentCount, "<{0}", nodeName);
            GetBimlAttributeFragment(builder);

            if (includeDefaultNamespace)
            {
                builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
            }

            // A node without child elements is written as a single self-closing tag.
            if( !HasAnyBimlChildNodes() )
            {
                builder.AppendLine(" />");
                return;
            }

            builder.AppendLine(">");
            // Child markup is written one indent level deeper, then the closing tag is written at
            // the original indent.
            GetBimlChildFragment(builder, indentCount+1);
            builder.AppendLine(indentCount, "</{0}>", nodeName);
        }

        protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
        {
            base.GetBimlAttributeFragment(builder);

            // Writes the hierarchy's least-qualified name as seen from this node, escaped for an
            // XML attribute; no attribute is written when Hierarchy is null.
            if( this.Hierarchy != null )
            {
                builder.Append(" Hierarchy=\"{0}\"", this.Hierarchy == null ? string.Empty : this.Hierarchy.GetLeastQualifiedName(this).EscapeXmlAttribute());
            }

        }

        #endregion
    }
}
