/*
 * Defines an abstract syntax-tree node that adds one enum setting, ReadBehavior, to a queryable
 * data-factory source, and keeps it in step with the node's XML, JSON and Biml forms. Parsing
 * reads the attribute into the property, and the setter records whether the value was ever changed
 * and raises change notifications. The emit methods then write the attribute back to the mapped
 * XElement only when that flag is set. Copy, merge, duplicate and structural comparison each call
 * the base type first and then handle ReadBehavior. Concrete subclasses must supply Duplicate,
 * since every overload here throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Biml.Customization;
using Ixvatro.Biml.Extensibility.LanguageServices;
using Ixvatro.Biml.Extensibility;
using Ixvatro.Biml.Parsing;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Extensions;
using Ixvatro.Flow.FlowFramework.Helpers;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Collections.Lists;

namespace Ixvatro.Languages.Biml.DataFactory
{
	public abstract class AstAdfSalesforceSourceBaseNode : AstAdfQueryableSourceBaseNode
	{
		#region Constructors
	
		protected AstAdfSalesforceSourceBaseNode(IFrameworkItem parentItem) : base (parentItem)
		{
			InitializeAstNode();
		}
		#endregion
	
		#region Fields
	
		private AdfReadBehavior _readBehavior;
		/// <summary>
		/// Becomes true only when the setter actually changes the value, and is never reset.
		/// InitializeAstNode writes the field directly, so a fresh node's default does not count as
		/// explicit.
		/// </summary>
		private bool _isReadBehaviorExplicitlySet;
		/// <summary>
		/// Counts each set the read-only check lets through, including sets that leave the value
		/// unchanged.
		/// </summary>
		private int _countSetReadBehavior;
		#endregion
	
		#region Properties	
	
		[AstXNameBinding("ReadBehavior", PropertyRole.Value, SchemaType.Attribute, false)]
		public AdfReadBehavior ReadBehavior
		{
			get
			{
				return _readBehavior;
			}
			set
			{
				// When the node is read-only and the override is off, the assignment is silently
				// ignored.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
				_countSetReadBehavior++;
			
				// With the change infrastructure disabled, the value is stored without events, but
				// a real change still marks it explicit.
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
				{
				if (_readBehavior != value)
				{
				_isReadBehaviorExplicitlySet = true;
				}
				_readBehavior = value;
				}
				else if (_readBehavior != value)
				{
				// The old value is captured before overwriting so the change event can report both
				// values, for example Query to a new value.
				AdfReadBehavior oldValue = _readBehavior;
				_readBehavior = value;
				
				_isReadBehaviorExplicitlySet = true;
				
				VulcanOnPropertyChanged("ReadBehavior", oldValue, _readBehavior);
			
												// The notification target is optional, so a null
												// target skips only this singleton notification.
												if (PropertyChangeNotificationTarget != null)
												PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ReadBehavior"));
}
				}
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{					
			if (propertyName == "ReadBehavior") return ReadBehavior;			
			return base.GetPropertyValue(propertyName);
		}
		#endregion
	
		#region Methods	
	
		#region CopyFrom, MergeFrom, and Clear
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			base.CopyFrom(frameworkItem, unboundReferences);
			// Items of another type get only the base copy. For a matching item, the assignment
			// goes through the setter, so it respects read-only state and may raise events.
			var typedItem = frameworkItem as AstAdfSalesforceSourceBaseNode;			if (typedItem != null)
			{
				
				ReadBehavior = typedItem.ReadBehavior;
}		
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
		
			var typedItem = frameworkItem as AstAdfSalesforceSourceBaseNode;			if (typedItem != null)
			{
				// An existing ReadBehavior attribute on this node's element is re-pointed at this
				// node by dropping the old item annotations before the merged value is assigned.
				XElement xParent = XmlMapping.GetXObject() as XElement;
				if (xParent != null)
				{
					XAttribute xAttribute = xParent.Attribute(XName.Get("ReadBehavior"));
					if (xAttribute != null)
					{
						xAttribute.RemoveAnnotations(typeof(IFrameworkItem));
						xAttribute.AddAnnotation(this);
					}
				}
				
				ReadBehavior = typedItem.ReadBehavior;
			}
		}
		#endregion
	
		#region EmitXml
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			// Nothing is emitted until XML mapping has finished, so property changes made during
			// mapping do not rewrite the element.
			if (!XmlMapping.IsMappingComplete) return;
			base.EmitXmlForAction(action);
			if (action.PropertyName == "ReadBehavior") ReadBehavior_EmitSingletonXml();
		}
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			if (!XmlMapping.IsMappingComplete) return;
			base.EmitXmlForProperty(propertyName, index);
			if (propertyName == "ReadBehavior") ReadBehavior_EmitSingletonXml();
		}
		
		private void ReadBehavior_EmitSingletonXml()
		{
			var xParent = XmlMapping.GetXObject() as XElement;
			if (xParent == null) return;
			var name = XName.Get("ReadBehavior");
			// Only an explicitly set value is written. An unchanged default leaves the element as
			// it is, and this method never removes an existing attribute.
			if (_isReadBehaviorExplicitlySet)
				xParent.SetAttributeValue(name, ReadBehavior.ToString());
		}
		#endregion
	
		#region Misc
	
		private void InitializeAstNode()
		{
			// This bypasses the setter so that construction neither counts as a set nor raises
			// events.
			_readBehavior = AdfReadBehavior.Query;
		}
		#endregion
	
		#region Language Services
	
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// The boundary list always has exactly one element, this node's own ScopeBoundary.
			return new List<IScopeBoundary>{ScopeBoundary};
		}
		#endregion
	
		#region Duplicate
		
		public override IFrameworkItem Duplicate()
		{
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
			base.DuplicateInto(targetItem, duplicateMapping);
			// The base copy runs before this type check, so a null or wrong-typed target throws
			// only after the base has already acted on it.
			if (targetItem == null || !typeof(AstAdfSalesforceSourceBaseNode).IsAssignableFrom(targetItem.GetType()))
			throw new ArgumentException("Provided target node is not of the correct type.");
			((AstAdfSalesforceSourceBaseNode)targetItem).ReadBehavior = ReadBehavior;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			throw new NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}
		#endregion
	
		#region Json
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string,string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// The property is left out when it equals the enum's zero value, unless
			// includeDefaultValues is true. Writing it sets includeLeadingComma, so the next
			// property is prefixed with a comma.
			if (ReadBehavior != default(AdfReadBehavior) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "readBehavior" : "ReadBehavior", "\"" + ReadBehavior.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}
		#endregion
	
		#region Reflection and Static
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
		// Only a bare name without "/" can match ReadBehavior, and any other input goes to the
		// base lookup. A null input throws at IndexOf.
		if (input.IndexOf("/",StringComparison.Ordinal) < 0)
		{
			if (input == "ReadBehavior")
				return typeof(AstAdfSalesforceSourceBaseNode).GetProperty("ReadBehavior");
		}
			return AstAdfQueryableSourceBaseNode.GetReflectionInfoFromXmlParsePath(input);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// This type contributes no potential parent properties and returns a new empty list on
			// each call.
			return new List<PropertyInfo>();
		}
		
		public override bool StructureEquals(object value)
		{
			var obj = value as AstAdfSalesforceSourceBaseNode;					
			// A null value or one of another type compares unequal without calling the base
			// comparison.
			return obj != null && StructureEquals(obj);
		}
		
		private bool StructureEquals(AstAdfSalesforceSourceBaseNode value)
		{
			if (!base.StructureEquals(value)) return false;
			if (ReadBehavior != value.ReadBehavior) return false;
			return true;
		}
		
		public static new string FriendlyTypeNameStatic
		{
			get{ return "AdfSalesforceSourceBase";}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get{ return AstAdfSalesforceSourceBaseNode.FriendlyTypeNameStatic; }
		}
		#endregion
	
		#region Parsing
		
		protected override void ParseAttribute(XAttribute attribute, ParserContext context)
		{
			if (attribute.Name == "ReadBehavior")
			{
				try
				{
				// Parsing ignores case, so "query" matches Query, and Enum.Parse also accepts
				// numeric text. An unparsable value is swallowed and leaves the current value in
				// place.
				var value = (AdfReadBehavior)Enum.Parse(typeof(AdfReadBehavior), attribute.Value, true);
				ReadBehavior = value;
				}
				catch (System.Exception ){}
				// The annotations are added even when parsing fails, so the attribute stays linked
				// to this node and to its property name.
				attribute.AddAnnotation(this);
				attribute.AddAnnotation("ReadBehavior");
				return;
			}
			base.ParseAttribute(attribute, context);
		}
		#endregion
	
		#region Default Values
	
		public static AdfReadBehavior ReadBehaviorDefaultValue
		{
			get
			{
				return AdfReadBehavior.Query;
			}	
		}
		#endregion
	
		#region Default Value Lookups
		
		public static new object GetDefaultValue(string propertyName)
		{
			// Names other than ReadBehavior fall through to the base type's default-value lookup.
			if(propertyName == "ReadBehavior") return ReadBehaviorDefaultValue;			return AstAdfQueryableSourceBaseNode.GetDefaultValue(propertyName);
		}
		
		public new static T GetDefaultValue<T>(string propertyName)
		{
			// The cast throws when T does not match the boxed default, for example asking for int
			// for ReadBehavior.
			return (T)GetDefaultValue(propertyName);
		}
		#endregion
	
		#region BimlSerialization
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			string tagName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", tagName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace) builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			// A node with no Biml child nodes is written as a single self-closing tag.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			GetBimlChildFragment(builder,indentCount+1);
			builder.AppendLine(indentCount, "</{0}>", tagName);
		}
		
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);
			// Unlike XML emission, this test uses the enum's zero value rather than the
			// explicit-set flag. So a value that was set but equals that zero value is not written
			// here.
			if (ReadBehavior != default(AdfReadBehavior)) builder.Append(" ReadBehavior=\"{0}\"", UnencodedXml.EscapeXmlAttribute(ReadBehavior.ToString()));
		}
		#endregion
	
		#endregion
	}
}
