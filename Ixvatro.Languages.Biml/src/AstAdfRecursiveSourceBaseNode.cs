using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.Common;
using Ixvatro.Flow.FlowFramework.Model.Collections;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Validation;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Execution;
using Ixvatro.Flow.FlowFramework.MetadataManager;
using Ixvatro.Flow.FlowFramework.Engine.Helpers;
using Ixvatro.Flow.FlowFramework.Engine.Visualization;
using Ixvatro.Flow.FlowFramework.Attributes.ProxyGenerator;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Logging.Model;

namespace Ixvatro.Languages.Biml.DataFactory {
	/// <summary>
	/// Abstract base for dataset sources that can read folders recursively. It adds one setting,
	/// IsRecursive, which defaults to true, and handles its parsing, change notification, copying,
	/// merging, comparison and its markup and JSON output.
	/// </summary>
	public abstract class AstAdfRecursiveSourceBaseNode : AstAdfDatasetSourceBaseNode {

		private bool _isRecursive;


		private bool _isIsRecursiveExplicitlySet;

		// Number of times the IsRecursive setter has been called.
		private int _countSetIsRecursive;

		/// <summary>
		/// Creates new instance of AstAdfRecursiveSourceBaseNode
		/// </summary>
		/// <param name="parentItem">Parent item of this node.</param>
		protected AstAdfRecursiveSourceBaseNode(IFrameworkItem parentItem) : base(parentItem) {
			// This runs after the base constructor. It sets the default directly on the field, so
			// a new node does not count as explicitly set and raises no change events.
			InitializeAstNode();
		}

		/// <summary>
		/// Whether to process source folders recursively or not.
		/// </summary>
		[AstXNameBinding("IsRecursive", PropertyRole.Data, SchemaType.None, false)]
		public bool IsRecursive {
			get {
				return _isRecursive;
			}
			set {
				
				// On a read-only node the assignment is silently dropped, unless the global
				// override flag is on. Nothing is thrown and no state changes.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
					_countSetIsRecursive++;
					
					// With the change infrastructure disabled, only the field and the explicit-set
					// flag are updated. No property-changed event or notification target is
					// raised.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
						// Assigning the current value never marks the property as explicit. For
						// example, setting true on a fresh node leaves the flag false, so no
						// markup attribute is written.
						if (_isRecursive != value) {
							_isIsRecursiveExplicitlySet = true;
						}
						this._isRecursive = value;
						return;
					}
					
					// Events fire only on a real change. The field and the flag are updated before
					// the events are raised, so handlers read the new value.
					if (_isRecursive != value) {
						Boolean oldValue = _isRecursive;
						this._isRecursive = value;
						_isIsRecursiveExplicitlySet = true;
						
						// The old value is captured before the assignment so handlers receive both
						// values, for example (true, false).
						VulcanOnPropertyChanged("IsRecursive", oldValue, _isRecursive);
						
						if (PropertyChangeNotificationTarget != null) {
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this,
								new System.ComponentModel.PropertyChangedEventArgs("IsRecursive"));
						}
					}
					
				}
			}
		}

		/// <summary>
		/// <para>Provides access to retrieving arbitrary properties on the class.</para>
		/// <para>NOTE: This methods is intended for advanced use cases ONLY.</para>
		/// </summary>
		/// <param name="propertyName">Name of the property to retrieve.</param>
		/// <returns>Value of the property.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName) {
			if (propertyName == "IsRecursive") {
				return IsRecursive;
			} else {
				return base.GetPropertyValue(propertyName);
			}
		}

		/// <summary>
		/// Copies property values (pass = SetAndCopyCollection) from the specified framework item to this node.
		/// </summary>
		/// <param name="frameworkItem">Item to be copied from.</param>
		/// <param name="unboundReferences">Unbound references.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
			base.CopyFrom(frameworkItem, unboundReferences);
			
			AstAdfRecursiveSourceBaseNode parsedItem = frameworkItem as AstAdfRecursiveSourceBaseNode;
			if (parsedItem != null) {
				// The value is copied through the setter rather than the field, so read-only nodes
				// keep their value and change notification still fires. Items of another type only
				// get the base copy.
				IsRecursive = parsedItem.IsRecursive;
			}
			
		}

		/// <summary>
		/// Merges property values (pass = MergeCollection) from the specified framework item to this node.
		/// </summary>
		/// <param name="frameworkItem">Item to be merged from.</param>
		/// <param name="unboundReferences">Unbound references.</param>
		/// <param name="mergeBoundXObjects">True to merge bound xObjects.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
			
			AstAdfRecursiveSourceBaseNode parsedItem = frameworkItem as AstAdfRecursiveSourceBaseNode;
			if (parsedItem != null) {
				// re-annotate the existing attribute so that it is bound to this node
				XElement frameworkItemXObject = this.XmlMapping.GetXObject() as XElement;
				XName frameworkItemXName = XName.Get("IsRecursive");
				if (frameworkItemXObject != null) {
					XAttribute frameworkItemXAttribute = frameworkItemXObject.Attribute(frameworkItemXName);
					if (frameworkItemXAttribute != null) {
						frameworkItemXAttribute.RemoveAnnotations(typeof(IFrameworkItem));
						frameworkItemXAttribute.AddAnnotation(this);
					}
				}
				// The value goes through the setter, so the read-only rule, the explicit-set flag
				// and change events all apply. An unchanged value raises nothing.
				IsRecursive = parsedItem.IsRecursive;
			}
		}

		#region VulcanNotifyPropertyChanged
		/// <summary>
		/// Handles emitting XML from property actions.
		/// </summary>
		/// <param name="action">The action that can the output should be generated for.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action) {
			// Nothing is emitted until the XML mapping is complete. Otherwise property changes
			// made during parsing would write back into the document being read.
			if (!XmlMapping.IsMappingComplete) {
				return;
			}
			base.EmitXmlForAction(action);
			if (action.PropertyName ==  "IsRecursive") IsRecursive_EmitSingletonXml();
			
			
		}

		/// <summary>
		/// Handles emitting XML from a property name.
		/// </summary>
		/// <param name="propertyName">The property name that can the output should be generated for.</param>
		/// <param name="index">The sequence number used to add a new collection element in a specified position. Can be ignored for non-collection items.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index) {
			if (!XmlMapping.IsMappingComplete) {
				return;
			}
			base.EmitXmlForProperty(propertyName, index);
			if (propertyName ==  "IsRecursive") IsRecursive_EmitSingletonXml();
			
			
		}

		private void IsRecursive_EmitSingletonXml() {
			XElement frameworkItemXObject = this.XmlMapping.GetXObject() as XElement;
			XName frameworkItemXName = XName.Get("IsRecursive");
			if (frameworkItemXObject != null) {
				// The attribute is written only after an explicit change. A node left at its
				// default does not gain an IsRecursive attribute in its markup.
				if (_isIsRecursiveExplicitlySet) {
						// bool.ToString yields "True" or "False", so the value is lowered to
						// "true" or "false" to match the markup form. It still round-trips,
						// because bool.TryParse ignores case.
						frameworkItemXObject.SetAttributeValue(frameworkItemXName
						,IsRecursive.ToString().ToLowerInvariant()
						);
				}
			}
		}
		#endregion


		/// <summary>
		/// Initializes the AstAdfRecursiveSourceBaseNode instance.
		/// </summary>
		private void InitializeAstNode() {
			// This must stay equal to IsRecursiveDefaultValue. JSON and Biml output omit the value
			// when it is true, so the two have to agree.
			_isRecursive = true;
			
		}

		/// <summary> 
		/// Gets an IEnumerable collection of IScopeBoundary which include any 
		/// scope boundaries for the binding on this node. 
		/// </summary> 
		/// <returns>IEnumerable of IScopeBoundary to use for binding.</returns> 
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
			// Binding on this node is scoped only to its own ScopeBoundary.
			return new List<IScopeBoundary>(){ScopeBoundary}; 
		}

		/// <summary>
		/// Duplication is not supported on this abstract type.
		/// </summary>
		/// <returns>Duplicated object.</returns>
		public override IFrameworkItem Duplicate() {
			// Abstract types cannot be duplicated. Every concrete derived type must override all
			// Duplicate overloads and DuplicateHusk.
			throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// <para>Provides a method to duplicate a framework item full of objects.</para>
		/// <para>NOTE: This methods is intended for advanced use cases ONLY.</para>
		/// </summary>
		/// <param name="duplicateMapping">Map between source items and new copies of them.</param>
		/// <returns>Duplicated item.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// <para>Provides a method to duplicate a framework item full of objects.</para>
		/// </summary>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
			throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// <para>Provides a method to duplicate a framework item full of objects.</para>
		/// <para>NOTE: This methods is intended for advanced use cases ONLY.</para>
		/// </summary>
		/// <param name="parentItem">Reference to the parent item in this clone, if any.</param>
		/// <param name="duplicateMapping">Map between source items and new copies of them.</param>
		/// <returns>Duplicated item.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// <para>Copies all properties from this object into a passed target object.</para>
		/// <para>NOTE: This methods is intended for advanced use cases ONLY.</para>
		/// </summary>
		/// <param name="targetItem">Reference to the clone item.</param>
		/// <param name="duplicateMapping">Map between source items and new copies of them.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			// The base properties are copied before the type check. If the target has the wrong
			// type, base state has already been written into it when the exception is thrown.
			base.DuplicateInto(targetItem, duplicateMapping);
			
			// A null target, or one not derived from this type, throws ArgumentException.
			if (targetItem == null || !typeof(AstAdfRecursiveSourceBaseNode).IsAssignableFrom(targetItem.GetType())) {
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
				((AstAdfRecursiveSourceBaseNode)targetItem).IsRecursive = IsRecursive;
			
			
		}

		/// <summary>
		/// Duplication is not supported on this abstract type.
		/// </summary>
		/// <param name="parentItem">Reference to the parent item in this clone, if any.</param>
		/// <returns>Duplicated object</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
			throw new System.NotSupportedException("Cannot duplicate abstract IFrameworkElement class.  You are missing a Duplicate method on a non-abstract derived type.");
		}

		/// <summary>
		/// <para>Gets the JSON for this AstAdfRecursiveSourceBaseNode object.</para>
		/// <para>NOTE: This methods is intended for advanced use cases ONLY.</para>
		/// </summary>
		/// <param name="builder">StringBuilder to append JSON.</param>
		/// <param name="overrideProperties">Dictionary of overridden property names.</param>
		/// <param name="includeLeadingComma">True if should start with comma.</param>
		/// <param name="includeGuid">True if should include Guid.</param>
		/// <param name="includeScopedName">True if should include ScopedName.</param>
		/// <param name="camelCaseNames">True if should use Camel Case for property names.</param>
		/// <param name="includeObjectType">True if should include @ObjectType.</param>
		/// <param name="includeDefaultValues">True if should include non-specified default values.</param>
		/// <param name="includeNullValues">True if should include properties with null values.</param>
		/// <param name="includeEmptyCollections">True if should include empty collections.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			// The value is written only when it differs from the default or when defaults are
			// requested. For example, IsRecursive = false with camelCase gives `"isRecursive":
			// false`; true is omitted unless includeDefaultValues is set.
			if (!IsRecursive || includeDefaultValues) {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "isRecursive" : "IsRecursive", IsRecursive.ToString().ToLowerInvariant());
				// After writing, the flag is set so the next property is prefixed with a comma.
				// When the value is skipped, the flag is left as the caller passed it.
				includeLeadingComma = true;
			}
		}

		/// <summary>
		/// Provides access to a PropertyInfo or MethodInfo derived from an xml parse path or property name.  Note: XJOIN implicit properties cannot be reflected using this mechanism.
		/// </summary>
		/// <param name="input">xml parse path as a string.</param>
		/// <returns>PropertyInfo or MethodInfo of the property/collection being targeted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
			// Only a bare property name can match here. Any path containing "/" and any other name
			// is passed to the base type.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0) {
				if (input ==  "IsRecursive") {
					return typeof(AstAdfRecursiveSourceBaseNode).GetProperty("IsRecursive");
				}
			}
			return AstAdfDatasetSourceBaseNode.GetReflectionInfoFromXmlParsePath(input);

		}
		/// <summary>
			/// Protected internal list of properties this nodeType can have as a parent.
		/// </summary>
		/// <returns>An IEnumerable of PropertyInfo objects.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
			// No parent properties are declared for this abstract type, so the result is always
			// empty.
			return new List<PropertyInfo>();
		}
		#region Structural Equality Methods
		/// <summary>
		/// Determines whether the specified object is structurally equal to the current object.
		/// </summary>
		/// <param name="value">The object to compare with the current object.</param>
		/// <returns>true if the specified object is structurally equal to the current instance; otherwise, false.</returns>
		public override bool StructureEquals(object value) {
			// Null, or an object of another type, is never structurally equal.
			AstAdfRecursiveSourceBaseNode input = value as AstAdfRecursiveSourceBaseNode;

			if (input == null) {
				return false;
			}

			return this.StructureEquals(input);
		}
		
		/// <summary>
		/// Determines whether the specified object is structurally equal to the current object.
		/// </summary>
		/// <param name="value">The object to compare with the current object.</param>
		/// <returns>true if the specified object is structurally equal to the current instance; otherwise, false.</returns>
		private bool StructureEquals(AstAdfRecursiveSourceBaseNode value) {
			// Base properties are compared first, and any difference there decides the result
			// before IsRecursive is checked.
			if (!base.StructureEquals(value)) {
				return false;
			}

			if (this.IsRecursive != value.IsRecursive) {
				return false;
			}

			return true;
		}
		#endregion
		
		/// <summary>
		/// The friendly name of the AstAdfRecursiveSourceBaseNode node type.
		/// </summary>
		public static string FriendlyTypeNameStatic {
			get {
				return "AdfRecursiveSourceBase";
			}
		}

		/// <summary>
		/// The friendly name of the node type.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public override string FriendlyTypeName {
			get {
				return FriendlyTypeNameStatic;
			}
		}

		/// <summary>
		/// <para>Given an xml node, parse its subcomponents.</para>
		/// <para>NOTE: This methods is intended for advanced use cases ONLY.</para>
		/// </summary>
		/// <param name="attribute">Xml attribute to parse this instance from.</param>
		/// <param name="context">Context for parsing and validation.</param>
		protected override void ParseAttribute(XAttribute attribute, ParserContext context) {
			// Attribute names are matched exactly, so a differently cased name falls through to
			// the base parser.
			if (attribute.Name == "IsRecursive") {
				bool isRecursiveValue;
				// A value that bool.TryParse rejects, such as "yes" or an empty string, is ignored
				// with no error, and the property keeps its current value (true on a fresh node).
				if (bool.TryParse(attribute.Value, out isRecursiveValue)) {
					this.IsRecursive = isRecursiveValue;
				}
				// The attribute is annotated with this node and the property name even when
				// parsing failed. Later merges and emission locate the attribute through these
				// annotations.
				attribute.AddAnnotation(this); 
				attribute.AddAnnotation("IsRecursive");
			} else {
				base.ParseAttribute(attribute, context);
			}
		}

		/// <summary>
		/// Default value for IsRecursive.
		/// </summary>
		public static bool IsRecursiveDefaultValue {
			get {
				return true;
			}
		}

		/// <summary>
		/// Access to default values only through API.
		/// </summary>
		/// <param name="propertyName">Property name to retrieve default value for.</param>
		/// <returns>Default value for the specified value type.</returns>
		public static Object GetDefaultValue(string propertyName) {
			if (propertyName == "IsRecursive") {
				return IsRecursiveDefaultValue;
			}
			return AstAdfDatasetSourceBaseNode.GetDefaultValue(propertyName);
			
		}

		/// <summary>
		/// Access to default values only through API.
		/// </summary>
		/// <returns>Default value for the specified value type.</returns>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification="This is a generated method.")]
		public static T GetDefaultValue<T>(string propertyName) {
			// The cast throws InvalidCastException when T does not match the boxed default. For
			// IsRecursive, T must be bool.
			return (T)GetDefaultValue(propertyName);
		}

		#region BimlGeneration
		/// <summary>
		/// <para>Output a BIML fragment representing this object.</para>
		/// <para>NOTE: This methods is intended for advanced use cases ONLY.</para>
		/// </summary>
		/// <param name="builder">CulturedStringBuilder with content.</param>
		/// <param name="indentCount">Number of tabs to indent output.</param>
		/// <param name="includeDefaultNamespace">True if the parent fragment call can include the default namespace.</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
			var nodeLocalName = this.GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", nodeLocalName);
			this.GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace) {
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}
			// A node with no child content is closed as a self-closing element. Otherwise children
			// are written one indent level deeper, followed by a matching closing tag.
			if (!this.HasAnyBimlChildNodes()) {
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			this.GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", nodeLocalName);
		}

		/// <summary>
		/// Outputs the BIML attribute fragment.
		/// </summary>
		/// <param name="builder">CulturedStringBuilder with content.</param>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
			base.GetBimlAttributeFragment(builder);
			
			// Only a false value is written, because true is the default. This differs from XML
			// emission, which depends on the explicit-set flag rather than on the value.
			if (!IsRecursive) {
				builder.Append(" IsRecursive=\"{0}\"", IsRecursive.ToString().ToLowerInvariant());
			}
			
		}
		#endregion
	}
}
