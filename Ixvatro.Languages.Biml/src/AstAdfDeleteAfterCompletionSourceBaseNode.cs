/*
 * Adds one boolean, DeleteAfterCompletion, to the modified-date-time source node and carries it
 * through each channel the base node uses: XML attribute parsing, change notification, lookup by
 * name, copy, merge and duplicate, JSON, Biml text and structural equality. Each override first
 * calls the base class and then handles only this property, so derived nodes chain the same way.
 * The explicitly-set flag is state shared by the setter and the XML emitter: the setter raises it,
 * and the emitter writes the attribute only when it is raised. The Duplicate overloads throw here,
 * and only DuplicateInto copies the value into a concrete target.
 */
namespace Ixvatro.Languages.Biml.DataFactory
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Xml.Linq;
	using System.Reflection;
	using Ixvatro.Utility;
	using Ixvatro.Utility.Common;
	using Ixvatro.Flow.FlowFramework;
	using Ixvatro.Flow.FlowFramework.Parser;
	using Ixvatro.Flow.FlowFramework.Engine;
	using Ixvatro.Flow.FlowFramework.Engine.Trace;
	using Ixvatro.Flow.FlowFramework.Engine.Audit;
	using Ixvatro.Flow.FlowFramework.Engine.Actions;
	using Ixvatro.Flow.FlowFramework.Engine.Binding;
	using Ixvatro.Flow.FlowFramework.Markup;
	using Ixvatro.Flow.FlowFramework.Model;
	using Ixvatro.Utility.Common.Models;
	using Ixvatro.Utility.Common.Models.Shared;
	using Ixvatro.Utility.ComponentModel;
	using Ixvatro.Utility.Parsing.BimlScript;
	using Ixvatro.Flow.DataWatchdog.Monitor;
	using Ixvatro.Flow.FlowFramework.Engine.BimlScript;
	using System.Text;

	public abstract partial class AstAdfDeleteAfterCompletionSourceBaseNode: AstAdfModifiedDateTimeSourceBaseNode
	{	
		/// <summary>
		/// Backing value; it starts false, which matches DeleteAfterCompletionDefaultValue.
		/// </summary>
		private bool _deleteAfterCompletion;
		/// <summary>
		/// Raised only when an assignment actually changes the value, so setting false on a fresh
		/// node leaves it down and DeleteAfterCompletion_EmitSingletonXml writes nothing.
		/// </summary>
		private bool _isDeleteAfterCompletionExplicitlySet;
		/// <summary>
		/// Counts every assignment that passes the read-only check, including ones that leave the
		/// value unchanged.
		/// </summary>
		private int _countSetDeleteAfterCompletion = 0;
		
		#region Constructors
		protected AstAdfDeleteAfterCompletionSourceBaseNode(IFrameworkItem parentItem)
						: base(parentItem)		
		{
			InitializeAstNode();
		}
		#endregion
		#region Virtual XML parsing
		
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			// Only an attribute named exactly DeleteAfterCompletion is handled here; every other
			// attribute goes on to the base parser.
			if(attribute.Name == "DeleteAfterCompletion")
			{
				Boolean value;
				// Boolean.TryParse accepts true or false in any letter case; for any other text,
				// such as "yes", the property keeps its current value, yet the attribute is still
				// annotated and consumed below.
				if(Boolean.TryParse(attribute.Value, out value))	
					DeleteAfterCompletion = value;
				
				// These annotations link the attribute back to this node and property; MergeFrom
				// later swaps the node annotation for the merging node.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("DeleteAfterCompletion");
				return;
			}
			base.ParseAttribute(attribute, context);
		}
		
		#endregion
		
		[AstXNameBindingAttribute("DeleteAfterCompletion", PropertyRole.Standard, SchemaType.Implied, false )]
		public bool DeleteAfterCompletion
		{
			get
			{
				return this._deleteAfterCompletion;
			}
			set
			{
				// On a read-only node the assignment is silently dropped unless the global
				// override flag is set.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
				this._countSetDeleteAfterCompletion++;
				// With the change infrastructure disabled the value is stored without any events,
				// but a real change still raises the explicitly-set flag.
				if(VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
					if(this._deleteAfterCompletion != value) 
					{ 
						this._isDeleteAfterCompletionExplicitlySet = true;
					}
					this._deleteAfterCompletion = value; 
				} 
				else 
				{ 
					// Notifications fire only on a real change, and only after the new value and
					// the flag are stored, so handlers read the updated state.
					if(this._deleteAfterCompletion != value) 
					{ 
						var oldValue = this._deleteAfterCompletion;
						this._deleteAfterCompletion = value;
						_isDeleteAfterCompletionExplicitlySet = true;
						base.VulcanOnPropertyChanged("DeleteAfterCompletion", oldValue, this._deleteAfterCompletion); 
						// The notification target is optional; without it only the base
						// property-changed path runs.
						if (PropertyChangeNotificationTarget != null)
						{ 
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DeleteAfterCompletion"));
						}
					}
				}
				}
			}
		}
		
		#region Public property getter, generic
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Object GetPropertyValue(String propertyName)
		{
			// Returns the value as a boxed bool for this name and defers any other name to the
			// base lookup.
			switch(propertyName)
			{
				case "DeleteAfterCompletion": {return this.DeleteAfterCompletion ;}
			}	

			return base.GetPropertyValue(propertyName);
		}
		#endregion
		#region XML mapping engine
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) 
		{
			base.CopyFrom(frameworkItem, unboundReferences);

			// If the source is not this node type, only base state is copied; the assignment goes
			// through the setter, so the read-only and change rules apply.
			var source = frameworkItem as AstAdfDeleteAfterCompletionSourceBaseNode;
			if(source != null)
			{
				DeleteAfterCompletion = source.DeleteAfterCompletion;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) 
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);

			var source = frameworkItem as AstAdfDeleteAfterCompletionSourceBaseNode;
			if(source != null)
			{
				// If the mapped element already has the attribute, its IFrameworkItem annotations
				// are replaced with this node, while the string annotation from parsing stays.
				var xElement = this.XmlMapping.GetXObject() as XElement;
				var xName = XName.Get("DeleteAfterCompletion");
				if (xElement != null)	
				{
					var xAttribute = xElement.Attribute(xName);
					if(xAttribute != null) 
					{ 
						xAttribute.RemoveAnnotations(typeof(IFrameworkItem)); 
						xAttribute.AddAnnotation(this);
					}
				}
					// The value is copied through the setter after the annotation is re-pointed.
					DeleteAfterCompletion = source.DeleteAfterCompletion;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action) 
		{		
			// Nothing is emitted until the XML mapping is complete; the base properties are
			// emitted before this one.
			if (this.XmlMapping.IsMappingComplete) 
			{
				base.EmitXmlForAction(action);
				
				switch(action.PropertyName) 
				{
					case "DeleteAfterCompletion": DeleteAfterCompletion_EmitSingletonXml(); break;
				}
			}
		}	

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index) 
		{		
			if (this.XmlMapping.IsMappingComplete) 
			{
				base.EmitXmlForProperty(propertyName, index);
				
				switch(propertyName) 
				{
					case "DeleteAfterCompletion": { DeleteAfterCompletion_EmitSingletonXml(); break; }
				}	
			}		
		}
		private void DeleteAfterCompletion_EmitSingletonXml() 
		{		
			var xElement = this.XmlMapping.GetXObject() as XElement;
			if (xElement != null)	
			{
				var xName = XName.Get("DeleteAfterCompletion");
				// Without the flag the attribute is not written, so an existing attribute is left
				// as it is; bool.ToString gives "True" or "False", which is lowered to "true" or
				// "false".
				if(_isDeleteAfterCompletionExplicitlySet)
				{
					xElement.SetAttributeValue(xName, DeleteAfterCompletion.ToString().ToLowerInvariant());
				}					
			}
		}
		
		#endregion
		#region Init and custom methods
		private void InitializeAstNode()
		{
		}

		#region BindingScopeBoundaries
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// The binding scope for this node is just its own ScopeBoundary.
			return new List<IScopeBoundary>() { ScopeBoundary };
		}
		#endregion

		#endregion

		#region Duplicate
		public override IFrameworkItem Duplicate()
		{			
			// Abstract nodes cannot be duplicated; each concrete derived type must supply its own
			// Duplicate.
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}
		
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{			
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base runs before the type check, so a null or wrong-typed target fails with
			// ArgumentException only after the base has handled it.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (targetItem == null || !typeof(AstAdfDeleteAfterCompletionSourceBaseNode).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			((AstAdfDeleteAfterCompletionSourceBaseNode)targetItem).DeleteAfterCompletion					= DeleteAfterCompletion;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{			
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}
		#endregion
		#region JSON

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Written when true, or when false only if includeDefaultValues is set; for example,
			// false with includeDefaultValues off writes nothing and leaves includeLeadingComma
			// unchanged, while true with camelCase writes "deleteAfterCompletion": true.
			if(DeleteAfterCompletion|| includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", (includeLeadingComma ? "," : string.Empty), (camelCaseNames ? "deleteAfterCompletion" : "DeleteAfterCompletion"), DeleteAfterCompletion.ToString().ToLowerInvariant() );
				// Tells any later property that it must start with a comma.
				includeLeadingComma = true;
			}
			
		}
		
		#endregion		

		#region Path Acceleration
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only the exact name DeleteAfterCompletion resolves to this property; any path
			// containing "/" or any other name is passed to the base resolver.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0 && input == "DeleteAfterCompletion")
			{
				return typeof(AstAdfDeleteAfterCompletionSourceBaseNode).GetProperty("DeleteAfterCompletion");
			}
			return  AstAdfModifiedDateTimeSourceBaseNode.GetReflectionInfoFromXmlParsePath(input);
		}
		#endregion
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// This type declares no parent properties, so the list is empty.
			return new List<PropertyInfo>();
		}
		
		#region StructureEquals
		public override bool StructureEquals(object value)
		{
			var typed = value as AstAdfDeleteAfterCompletionSourceBaseNode;
			// Null or any other type compares as not equal.
			return (typed != null && this.StructureEquals(typed));
		}
		
		private bool StructureEquals(AstAdfDeleteAfterCompletionSourceBaseNode value)
		{
			// Base structure is compared first, so a mismatch there returns before this property
			// is checked.
			if (!base.StructureEquals(value)) { return false; }
			if (DeleteAfterCompletion != value.DeleteAfterCompletion) { return false; }
			return true;
		}
		#endregion
		#region Type and Default Value Accessors

		public static string FriendlyTypeNameStatic
		{
			get	{ return "AdfDeleteAfterCompletionSourceBase";}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get { return AstAdfDeleteAfterCompletionSourceBaseNode.FriendlyTypeNameStatic; }
		}

		public static bool DeleteAfterCompletionDefaultValue
		{
			get	{ return false;}
		}

		/// <summary>
		/// Unknown names fall through to the base type's defaults.
		/// </summary>
		public static new object GetDefaultValue(string propertyName)
		{
			switch(propertyName)
			{
				case "DeleteAfterCompletion": return DeleteAfterCompletionDefaultValue;
				default: return AstAdfModifiedDateTimeSourceBaseNode.GetDefaultValue(propertyName);
			}
		}

		public new static T GetDefaultValue<T>(string propertyName)
		{
			// The cast unboxes directly, so T must match the stored type, e.g. bool for
			// DeleteAfterCompletion, or an InvalidCastException is thrown.
			return (T) AstAdfDeleteAfterCompletionSourceBaseNode.GetDefaultValue(propertyName);
		}		
		#endregion
		#region Code dump

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var elementName = GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", elementName);
			GetBimlAttributeFragment(builder);

			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}

			// With no child nodes the element is written self-closed on one line.
			if(!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", elementName);
		}

		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// Unlike XML emission, which depends on the explicitly-set flag, the text form writes
			// the attribute only when it is true, because false equals the default.
			if(DeleteAfterCompletion != false)
			{
				builder.Append(" DeleteAfterCompletion=\"{0}\"", DeleteAfterCompletion.ToString().ToLowerInvariant());
			}
		}
		#endregion
	}

}
