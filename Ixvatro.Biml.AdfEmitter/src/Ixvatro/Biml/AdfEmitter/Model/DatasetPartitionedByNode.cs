/*
 * Holds one optional DatasetPartitionedByValue child, bound to the "properties" child element, and
 * carries it through every tree operation on top of NamedItem. Those operations are
 * change-notifying assignment, child enumeration, duplication, JSON and Biml text output,
 * structural comparison, reference gathering and XML parse-path lookup. Most of them run the base
 * implementation first and then add the Value child's part. Duplication runs in two phases: the
 * symbol table first fills a source-to-copy mapping, then DuplicateInto populates the mapped copy.
 * Copying and merging throw instead of running.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Ixvatro.Biml.AdfEmitter.Meta;
using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.ComponentModel;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Tuples;
using Ixvatro.Biml.AdfEmitter.Model;

namespace Ixvatro.Biml.AdfEmitter.Model
{
	public class DatasetPartitionedByNode: NamedItem
	{
		/// <summary>
		/// Backing field for Value; null means there is no child element, and every traversal and
		/// output method below checks for that before using it.
		/// </summary>
		private DatasetPartitionedByValue _value;
		
		public DatasetPartitionedByNode(IFrameworkItem parentItem): base(parentItem)
		{
			InitializeAstNode();
		}
			
		[AstXNameBinding(@"properties", PropertyRole.ChildElement, SchemaType.Attribute, false)]
		public  DatasetPartitionedByValue Value
		{
		    get {
				return _value;
			}
			set
			{
				// Outside the override switch, a read-only node ignores the assignment silently,
				// with no exception and no event.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// With change infrastructure disabled, the value is stored without stamping
					// the child's XmlMapping.PropertyName and without raising any notification.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						this._value = value;
						return;
					}

					// Reassigning the value that is already held raises nothing.
					if (this._value != value)
					{
						DatasetPartitionedByValue oldValue = this._value;
						this._value = value;

						if (this._value != null)
						{
							// Only the incoming child is stamped with "Value"; the mapping of the
							// child being replaced is left as it was.
							this._value.XmlMapping.PropertyName = "Value";
						}
						VulcanOnPropertyChanged("Value", oldValue, this._value);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs( "Value"));
						}
					}																			
				}
			}
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// The match is exact and case-sensitive; every other name falls through to NamedItem.
			if(propertyName == "Value") { return Value; }
			
			
			return base.GetPropertyValue(propertyName);
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom( IFrameworkItem frameworkItem, UnboundReferences unboundReferences )
		{
			// Both copy and merge throw unconditionally, so callers must use Duplicate to clone a
			// node.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom( IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects )
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
				
		private void InitializeAstNode()
		{

		}
				
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			// Builds a fresh collection with the base nodes first and Value last; a null Value
			// yields only the base list.
			var nodes = new VulcanCollection<IFrameworkItem>();
			nodes.AddRange( base.DefinedAstNodes() );
				
			if( Value != null )
			{
				nodes.Add( Value );
			}
				
			
			return nodes;
		}
		
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// Returns only this node's own ScopeBoundary; the base boundaries are not added.
			return new List<IScopeBoundary>{ ScopeBoundary };
		}
		
		/// <summary>
		/// Every Duplicate overload funnels into the two-argument form, defaulting to the current
		/// ParentItem and a new empty mapping.
		/// </summary>
		public override IFrameworkItem Duplicate()
		{
			return Duplicate( ParentItem );
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate( Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping )
		{
			return Duplicate( ParentItem, duplicateMapping );
		}
		
		public override IFrameworkItem Duplicate( IFrameworkItem parentItem )
		{
			return Duplicate( parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>() );
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate( IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping )
		{
			// The lookups below depend on this call having added an entry for this node, because
			// the Dictionary indexer throws when the key is missing.
			SymbolTable.GetSourceToDuplicateDefinitionMappings( this, parentItem, duplicateMapping );
			
			DuplicateInto( duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto( IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping )
		{
			base.DuplicateInto(targetItem,duplicateMapping);
			
			// The type check runs after the base copy, so the base step has already touched a
			// target of the wrong type before the exception.
			if(targetItem == null || !typeof(DatasetPartitionedByNode).IsAssignableFrom( targetItem.GetType() )) 
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			var typedTarget = (DatasetPartitionedByNode)targetItem;
			
		
			
			
			
			// A mapped child is swapped for its duplicate and then filled recursively; an unmapped
			// child is shared by both nodes. Assignment goes through the setter, so the target's
			// stamping and notification rules apply.
			if(this.Value == null )
			{
				typedTarget.Value = null; 
			}
			else if(duplicateMapping.ContainsKey(this.Value))
			{ 
				typedTarget.Value = (DatasetPartitionedByValue)duplicateMapping[this.Value]; 
				this.Value.DuplicateInto(duplicateMapping[this.Value], duplicateMapping); 
			} 
			else
			{ 
				typedTarget.Value = this.Value;
			}
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk( IFrameworkItem parentItem )
		{
			// Creates an empty shell that copies only the two XML mapping names; Value stays null
			// until DuplicateInto fills it.
			return new DatasetPartitionedByNode(parentItem)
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
			base.GetJson(builder,overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// A null Value writes "Value": null only when includeNullValues is set, and the comma
			// flag stays unchanged.
			if( Value == null)
			{
				if(includeNullValues)
				{
					builder.AppendFormat("{0}\"{1}\": null", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value");
					includeLeadingComma = true;
				}
			}
			else
			{
				builder.AppendFormat("{0}\"{1}\": {{ ", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value");
				 
				 // The child starts with its own false comma flag so its first property has no
				 // leading comma, and it receives no override properties.
				 var childItemLeadingComma = false; 
				 
				Value.GetJson( builder, null , ref childItemLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

				// For example, with the comma flag and camelCaseNames both true, the output is
				// ,"value": { …child… } followed by a newline, and the flag stays true for the
				// next sibling.
				builder.AppendLine(" } ");
				includeLeadingComma = true;
			}			
				
			
		}
		
      	[EditorBrowsable(EditorBrowsableState.Advanced)]				
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
       	{
			 
			// The path is split at the first slash. "properties" resolves to the Value property
			// and "properties/a/b" hands "a/b" to DatasetPartitionedByValue. Anything else, such
			// as "Properties", falls back to NamedItem.
			int index = input.IndexOf("/", System.StringComparison.Ordinal);
			if(index < 0)
			{
				 
				if(input == "properties")
				{
					return typeof(DatasetPartitionedByNode).GetProperty("Value");
				}
			}
			else
			{ 
				string element = input.Substring(0,index);
				string remainder = input.Substring(index + 1);
				if(element == "properties")
				{
					return DatasetPartitionedByValue.GetReflectionInfoFromXmlParsePath(remainder);
				}
				
			}
			
			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
       	} 
       		


		[EditorBrowsable(EditorBrowsableState.Advanced)]
 		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// Returns an empty list.
			return new List<PropertyInfo>
			{
				
			};
		}
		
		
		
			

		public override bool StructureEquals(object value) 
		{
			// Objects of other types, and null, compare unequal.
			var typedValue = value as DatasetPartitionedByNode;
			return typedValue != null && this.StructureEquals(typedValue);
		}

		private bool StructureEquals(DatasetPartitionedByNode value) 
		{
        	if(!base.StructureEquals(value)) return false;
        	
			// Identical references, including both null, pass. A null here against a non-null
			// other fails. Otherwise the child's structure decides.
			if (this.Value != value.Value) 
			{
				if (this.Value == null || !((AstNode)this.Value).StructureEquals(value.Value)) return false;
			}	
															
			return true;
		}

		
       	public static new string FriendlyTypeNameStatic 
		{
			get 
			{
				return "DatasetPartitionedByNode";
			}
		}
       	[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override string FriendlyTypeName 
		{
			get 
			{
				return FriendlyTypeNameStatic;
			}
		}
		
		
		/// <summary>
		/// The base tuples come first, followed by the tuples gathered from the Value subtree.
		/// </summary>
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var val = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			val.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
		
            if(Value != null)
                val.AddRange(Value.GetAllItemsReferencedByDefinedSuccessors());
            
			
			return val;
		}

       	public static new object GetDefaultValue(string  propertyName)
		{
		    // No property has a default of its own here, so every lookup goes to NamedItem.
		    return NamedItem.GetDefaultValue(propertyName);
		}
		
       	public static new T GetDefaultValue<T>(string  propertyName)
		{
		    return (T) GetDefaultValue(propertyName);
		}
		



       	
      	[EditorBrowsable(EditorBrowsableState.Advanced)]
       	public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the open tag at the given indent with its attributes and an optional default
			// xmlns. The tag self-closes when there are no children; otherwise children go one
			// level deeper before the closing tag.
			var schemaLocalName = GetSchemaLocalName();
			
      	    builder.Append(indentCount, "<{0}", schemaLocalName);
			GetBimlAttributeFragment(builder);
			
			if(includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			
			if (!HasAnyBimlChildNodes())
      		{
      			builder.AppendLine(" />");
      		    return;
      		}
			
			builder.AppendLine(">");
			
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
		}
		
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
        {
			// The Value child is written after the base children and without a namespace; the
			// result is true if either part wrote something.
			var val = base.GetBimlChildFragment(builder, indentCount);
			
			if(Value != null)
			{
				val = true;
    		    Value.GetBimlFragment(builder, indentCount, false);  
			}
			
			
			return val;
		}
		
		protected override bool HasAnyBimlChildNodes()
		{
			// This must agree with GetBimlChildFragment; otherwise a tag could self-close while a
			// child exists, or open and close around nothing.
			return 
				Value != null 
				|| base.HasAnyBimlChildNodes();
		}
	}
}
