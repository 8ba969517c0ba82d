/*
 * Holds one string value bound to a named node's own inner text, and carries it through parsing,
 * XML re-emission, copying, merging, duplication, JSON output and Biml text output. CopyFrom,
 * MergeFrom, DuplicateInto and ParseSelf all write through the Value setter. That setter applies
 * the read-only gate and records whether the value was ever actually changed. That record later
 * decides whether the mapped XML element receives the text. Both XML emission entry points do
 * nothing until the node's XML mapping reports itself complete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;

namespace Ixvatro.Languages.Biml.DataFactory
{
	public class AstAdfGlobalParametersKeyValueNode 
		: AstNamedNode
	{
		#region Constructor

		public AstAdfGlobalParametersKeyValueNode(IFrameworkItem parentItem) : base(parentItem) 
		{
			InitializeAstNode();
		} 
		#endregion
		
		#region Scalar Properties 
		
		private string _value;
		/// <summary>
		/// Becomes true only when a setter call really changes the stored string; nothing in this
		/// class resets it.
		/// </summary>
		private bool _isValueExplicitlySet;
		/// <summary>
		/// Counts every setter call that passes the read-only gate, including calls that assign an
		/// equal value.
		/// </summary>
		private int _countSetValue;

		[AstXNameBinding("__self", PropertyRole.Inner, SchemaType.Value, false)]
		public string Value 
		{
			get => _value;

			set
			{
				// A read-only node drops the assignment silently unless the global override is on;
				// the call is then neither counted nor reported.
				if (!VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems && IsAstNodeReadOnly) return;
				
				_countSetValue += 1;
				
				// Exit early if change notification is defunct
				if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) 
				{
					// With change events disabled, the value is still stored and the changed-flag
					// still tracked, but no notification is raised.
					if (_value != value)
					{
						_isValueExplicitlySet = true;
					}
					_value = value;
					return;
				}

				// String comparison is by value, so assigning "a" twice raises one notification
				// while the counter reaches two.
				if (_value != value) 
				{
					var oldValue = _value;
					_value = value;
					_isValueExplicitlySet = true;
					
					// Notifications run after _value is updated, so handlers reading Value see the
					// new string.
					VulcanOnPropertyChanged("Value", oldValue, _value);
					PropertyChangeNotificationTarget?.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Value"));
				}
			}
		}
		#endregion

		#region AstNode Methods
		 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName) 
		{
			switch(propertyName) 
			{
				case "Value":
					return Value;
			}

			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) 
		{
			base.CopyFrom(frameworkItem, unboundReferences);
			// A source of another type leaves Value untouched after the base copy. The assignment
			// goes through the setter, so a read-only target ignores it.
			if (frameworkItem is AstAdfGlobalParametersKeyValueNode source) 
			{
				Value = source.Value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) 
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
			if (frameworkItem is AstAdfGlobalParametersKeyValueNode source) 
			{
				// A null source Value also overwrites the target, since the merge copies
				// unconditionally.
				Value = source.Value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			// Returning before the base call means an incomplete mapping suppresses all emission,
			// not just Value.
			if (!XmlMapping.IsMappingComplete)
			{
				return;
			}

			base.EmitXmlForAction(action);
			
			if (action.PropertyName == "Value")
			{
				Value_EmitSingletonXml();
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			if (!XmlMapping.IsMappingComplete)
			{
				return;
			}
			base.EmitXmlForProperty(propertyName, index);

			switch (propertyName)
			{ 
				case "Value":
					Value_EmitSingletonXml();
					break;
			}
		}
		
		private void Value_EmitSingletonXml()
		{
			// Only an XElement mapping can receive text; attribute or missing mappings are
			// skipped.
			if (XmlMapping.GetXObject() is XElement selfMapping)
			{
				// A null value always clears the element text, while non-null text is written only
				// once the setter has seen a real change.
				if (Value == null)
				{
					selfMapping.Value = string.Empty;
				}
				else if (_isValueExplicitlySet)
				{
					selfMapping.SetValue(Value == null ? string.Empty : Value.ToString());
				}
			}
		}
		#endregion

		#region Constructor Helpers
		  
		private void InitializeAstNode() {} 
		#endregion

		#region Collection Item Overrides

		public override string GetSchemaLocalName()
		{
			// Inside a GlobalParameters collection the element is named GlobalParameter; elsewhere
			// the base name applies.
			if (XmlMapping.PropertyName == "GlobalParameters") return "GlobalParameter";
			return base.GetSchemaLocalName();
		}

		#endregion
		
		#region Scoping Helpers

		/// <summary>
		/// A new list containing only this node's own boundary is returned on each call.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() => new List<IScopeBoundary> { ScopeBoundary };

		#endregion

		#region Duplication Methods 
		 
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
			// The symbol table fills the mapping, including an entry for this node, before the
			// state is copied into that entry; every other Duplicate overload funnels here.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}
 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// The base copy has already run when a wrong target type throws.
			if (!(targetItem is AstAdfGlobalParametersKeyValueNode target))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}

			target.Value = Value;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk keeps only the mapping's property and element names; Value stays null.
			var source = new AstAdfGlobalParametersKeyValueNode(parentItem)
			{
				XmlMapping =
				{
					PropertyName = XmlMapping.PropertyName,
					XmlElementName = XmlMapping.XmlElementName,
				},
			};

			return source;
		}
		#endregion
		
		#region JSON

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Null is omitted unless includeNullValues is set, in which case a bare null is
			// written. For example, Value "x" with camelCaseNames and a pending comma gives
			// ,"value": "x".
			if (Value != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "value" : "Value", (Value == null ? "null" : "\"" + JsonExtensions.JsonEscape(Value.ToString()) + "\""));
				// Setting the flag makes the next emitted property start with a comma.
				includeLeadingComma = true; 
			}
		}
		#endregion

		#region XML Parsing Helpers 
		 
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only the exact path "__self" maps to Value; any other path goes to the base lookup.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0 
				&& input == "__self")
			{
				return typeof(AstAdfGlobalParametersKeyValueNode).GetProperty("Value");
			}
			
			return AstNamedNode.GetReflectionInfoFromXmlParsePath(input);
		}
		#endregion

		#region AstNode methods
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// The only listed parent is the GlobalParameters property of the batch execution
			// activity node.
			return new List<PropertyInfo> {
				typeof(AstAdfMachineLearningBatchExecutionActivityNode).GetProperty("GlobalParameters"),
			};
		}

		public override bool StructureEquals(object value)
		{
			return value is AstAdfGlobalParametersKeyValueNode typedValue && StructureEquals(typedValue);
		}

		private bool StructureEquals(AstAdfGlobalParametersKeyValueNode value)
		{
			// Base structure must match first; Value then compares ordinally, with null equal to
			// null.
			if (!base.StructureEquals(value))
			{
				return false;
			}

			if (Value != value.Value)
				return false;

			return true;
		}
		#endregion

		#region Friendly Type Name
		public static string FriendlyTypeNameStatic => "AdfGlobalParametersKeyValue";

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName => FriendlyTypeNameStatic;
		#endregion

		protected override void ParseSelf(XElement selfElement, ParserContext context)
		{
		    // Only direct text nodes are joined, and CDATA counts because XCData derives from
		    // XText. Child elements are skipped, so ab<X>c</X>d yields "abd". Empty text yields
		    // "", which differs from null and so sets the changed-flag.
		    this.Value = String.Join(string.Empty, selfElement.Nodes().OfType<XText>().Select(i => i.Value).ToArray());
		    // The annotations let the element be traced back to this node and to its Value
		    // property.
		    selfElement.AddAnnotation(this);
		    selfElement.AddAnnotation("Value");
		}


        #region DefaultValues

	    public static string ValueDefaultValue
		{
			get { return null; }
		}

	    public static object GetDefaultValue(string propertyName)
	    {
		    if (propertyName == "Value")
				return ValueDefaultValue;
			
		    return AstNamedNode.GetDefaultValue(propertyName);
	    }

		public static T GetDefaultValue<T>(string propertyName)
		{
			// The default for Value is null, so T must be a reference or nullable type or the
			// unboxing cast throws.
			return (T)AstAdfGlobalParametersKeyValueNode.GetDefaultValue(propertyName);
		}

		#endregion

		#region BimlFragment

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
            string schemaLocalName = this.GetSchemaLocalName();
            builder.Append(indentCount, "<{0}", schemaLocalName);
			this.GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}
			// With no children the tag self-closes. An empty but non-null Value still produces an
			// open and a close tag.
			if (!this.HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
			}
			else
			{
				builder.Append(">");
				this.GetBimlChildFragment(builder, indentCount + 1);
				// The closing tag follows the text directly, without indentation.
				builder.AppendLine("</{0}>", schemaLocalName);
			}
		}

		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			base.GetBimlChildFragment(builder, indentCount);
			var written = true;

            // The text is XML-escaped, and null is written as nothing.
            builder.Append(global::Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlText(this.Value == null ? string.Empty : this.Value.ToString()));

			// True is reported even when the appended text is empty.
			return written;
		}

		protected override bool HasAnyBimlChildNodes()
		{
			// Any non-null Value, even "", counts as child content.
			return this.Value != null || base.HasAnyBimlChildNodes();
		}
		#endregion 
	}
}
