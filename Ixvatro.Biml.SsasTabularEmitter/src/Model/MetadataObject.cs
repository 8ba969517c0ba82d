/*
 * Models a node that carries two timestamps, ModifiedTime and StructureModifiedTime, and plugs
 * them into the node framework's editing, copying, comparison and output paths. Both setters share
 * one pattern: a read-only gate, a per-property set counter, an explicitly-set flag, then change
 * events. Duplication first asks the symbol table to map this node to a target, then DuplicateInto
 * copies both timestamps through the target's setters. JSON and Biml output write a timestamp in
 * invariant sortable form and, for Biml always and for JSON unless defaults are requested, skip a
 * timestamp still at default(DateTime).
 */
#pragma warning disable 0436

using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ixvatro.Data;
using Ixvatro.Data.Design;
using Ixvatro.Biml.Extensions;
using Ixvatro.Diagnostics.Logging;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Meta;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Utility;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Meta;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Utility;
using Ixvatro.Utility;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Logging;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.Xml.Serialization;
using Ixvatro.Utility.Xml.Validation;
using Ixvatro.Xml;
using Ixvatro.Xml.Flow;
using Ixvatro.Xml.Flow.Markup;
using Ixvatro.Xml.Linq;
using Ixvatro.Xml.Linq.Schemas;
using Ixvatro.Xml.Linq.Schemas.W3c.Types.XmlSchema;
using Ixvatro.Xml.Schemas.W3.Types.XmlSchema;

#region Master Class Code
namespace Ixvatro.Biml.SsasTabularEmitter.Model {
	public class MetadataObject : AstNode {
		private DateTime _modifiedTime;
		private bool _isModifiedTimeExplicitlySet;
		/// <summary>
		/// Incremented on every setter call that passes the read-only gate, even when the value is
		/// unchanged; setting the same value twice counts 2 but raises one event.
		/// </summary>
		private int _countSetModifiedTime;
		private DateTime _structureModifiedTime;
		private bool _isStructureModifiedTimeExplicitlySet;
		private int _countSetStructureModifiedTime;

		public MetadataObject(IFrameworkItem parentItem) : base(parentItem) {
			this.InitializeAstNode();
		}
		[AstXNameBinding("ModifiedTime", PropertyRole.Primitive, SchemaType.DateTime, false)]
		public DateTime ModifiedTime {
			get => _modifiedTime;
			set {
				// When the node is read-only and no global override is on, the assignment is
				// silently dropped: no counter, flag or event changes.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
					_countSetModifiedTime++;

					// With change infrastructure disabled, the value is stored without events, but
					// the explicitly-set flag still rises only on a real change.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
						if (_modifiedTime != value) {
							_isModifiedTimeExplicitlySet = true;
						}

						_modifiedTime = value;
						return;
					}

					// An equal value raises no event and leaves the flag as it was, so listeners
					// see only actual changes.
					if (_modifiedTime != value) {
						var oldValue = _modifiedTime;

						_modifiedTime = value;
						_isModifiedTimeExplicitlySet = true;
						
						// The base event gets both old and new value, then the optional
						// notification target gets a plain name-only change.
						VulcanOnPropertyChanged("ModifiedTime", oldValue, _modifiedTime);
						if (PropertyChangeNotificationTarget != null) {
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ModifiedTime"));
						}
					}
				}
			}
		}
		[AstXNameBinding("StructureModifiedTime", PropertyRole.Primitive, SchemaType.DateTime, false)]
		public DateTime StructureModifiedTime {
			get => _structureModifiedTime;
			// Same gate, counter, flag and event sequence as ModifiedTime, kept separate so each
			// timestamp tracks its own state.
			set {
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly) {
					_countSetStructureModifiedTime++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure) {
						if (_structureModifiedTime != value) {
							_isStructureModifiedTimeExplicitlySet = true;
						}

						_structureModifiedTime = value;
						return;
					}

					if (_structureModifiedTime != value) {
						var oldValue = _structureModifiedTime;

						_structureModifiedTime = value;
						_isStructureModifiedTimeExplicitlySet = true;
						
						VulcanOnPropertyChanged("StructureModifiedTime", oldValue, _structureModifiedTime);
						if (PropertyChangeNotificationTarget != null) {
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("StructureModifiedTime"));
						}
					}
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName) {
			if ((propertyName == "ModifiedTime")) {
				return this.ModifiedTime;
			}

			if ((propertyName == "StructureModifiedTime")) {
				return this.StructureModifiedTime;
			}
			return base.GetPropertyValue(propertyName);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences) {
			// Copy requests always fail here; copying a node goes through Duplicate and
			// DuplicateInto instead.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects) {
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		private void InitializeAstNode() {
		}
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries() {
			var returnValue = new List<IScopeBoundary>() { this.ScopeBoundary };

			return returnValue;
		}
		public override IFrameworkItem Duplicate() {
			return this.Duplicate(this.ParentItem);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			return this.Duplicate(this.ParentItem, duplicateMapping);
		}
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem) {
			// Each top-level duplicate gets a fresh mapping, so references inside one duplicated
			// tree resolve to copies made in the same call.
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			// This call must leave an entry for this node in the mapping; the indexer below throws
			// KeyNotFoundException if it does not.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			this.DuplicateInto(duplicateMapping[this], duplicateMapping);
			return duplicateMapping[this];
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping) {
			// Base state is copied before the type check, so a wrong target may already be partly
			// written when the exception is raised.
			base.DuplicateInto(targetItem, duplicateMapping);
			if (((targetItem == null) || (typeof(MetadataObject).IsAssignableFrom(targetItem.GetType()) != true))) {
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			var outputObject = ((MetadataObject)(targetItem));
			// Values go through the target's setters, so a read-only target ignores them and a
			// writable one raises change events and marks them explicitly set.
			outputObject.ModifiedTime = this.ModifiedTime;
			outputObject.StructureModifiedTime = this.StructureModifiedTime;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem) {
			// Creates an empty node under the new parent that keeps only the XML mapping names;
			// both timestamps stay at their defaults until DuplicateInto fills them.
			var returnItem = new MetadataObject(parentItem) {
				XmlMapping = {
					PropertyName = XmlMapping.PropertyName, 
					XmlElementName = XmlMapping.XmlElementName
				}};
			return returnItem;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, Dictionary<string,string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections) {
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// default(DateTime) means the unset value and is omitted unless includeDefaultValues
			// is true; the "s" pattern gives invariant sortable text with no fraction or offset.
			if (((this.ModifiedTime != new DateTime()) || includeDefaultValues)) {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "modifiedTime" : "ModifiedTime", "\"" + this.ModifiedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture).JsonEscape() + "\"");
				// Once anything is written, later properties need a leading comma, so the shared
				// flag is raised for the caller and following writers.
				includeLeadingComma = true;
			}
			if (((this.StructureModifiedTime != new DateTime()) || includeDefaultValues)) {
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "structureModifiedTime" : "StructureModifiedTime", "\"" + this.StructureModifiedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture).JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input) {
			// Only a bare property name with no slash matches here; any path containing a slash
			// goes to the AstNode lookup.
			if (((input.IndexOf("/", StringComparison.Ordinal) < 0) && input == "ModifiedTime")) {
				return typeof(MetadataObject).GetProperty("ModifiedTime");
			}

			if (((input.IndexOf("/", StringComparison.Ordinal) < 0) && input == "StructureModifiedTime")) {
				return typeof(MetadataObject).GetProperty("StructureModifiedTime");
			}
			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static IEnumerable<PropertyInfo> GetPotentialParentProperties() {
			// Returns an empty list, so no property is reported as a possible parent of this type.
			return new List<PropertyInfo>() {};
		}
		public override bool StructureEquals(object value) {
			// A null or non-MetadataObject value gives false; subclasses pass the cast and are
			// compared on these fields.
			var typedValue = (value as MetadataObject);
			if ((ReferenceEquals(typedValue, null) != true)) {
				return this.StructureEquals(typedValue);
			}
			return false;
		}
		private bool StructureEquals(MetadataObject value) {
			// Base structure is compared first, then each timestamp; DateTime equality compares
			// ticks and ignores Kind.
			if ((base.StructureEquals(value) != true)) {
				return false;
			}

			if ((this.ModifiedTime != value.ModifiedTime)) {
				return false;
			}

			if ((this.StructureModifiedTime != value.StructureModifiedTime)) {
				return false;
			}
			return true;
		}
		public new static string FriendlyTypeNameStatic {
			get {
				return "MetadataObject";
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName {
			get {
				return MetadataObject.FriendlyTypeNameStatic;
			}
		}
		public new static DateTime ModifiedTimeDefaultValue {
			get {
				return new DateTime();
			}
		}
		public new static DateTime StructureModifiedTimeDefaultValue {
			get {
				return new DateTime();
			}
		}
		/// <summary>
		/// Both timestamps default to default(DateTime), the same value the output methods treat as
		/// unset.
		/// </summary>
		public new static object GetDefaultValue(string propertyName) {
			if ((propertyName == "ModifiedTime")) {
				return MetadataObject.ModifiedTimeDefaultValue;
			}

			if ((propertyName == "StructureModifiedTime")) {
				return MetadataObject.StructureModifiedTimeDefaultValue;
			}
			return AstNode.GetDefaultValue(propertyName);
		}
		public new static T GetDefaultValue<T>(string propertyName) {
			// The boxed default is cast to T, so asking for a DateTime property with a T other
			// than DateTime or object throws InvalidCastException.
			return ((T)(MetadataObject.GetDefaultValue(propertyName)));
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace) {
			var name = this.GetSchemaLocalName();
			builder.Append(indentCount, $"<{name}");
			this.GetBimlAttributeFragment(builder);
			if ((includeDefaultNamespace == true)) {
				// The default namespace attribute is added only on request.
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}

			// A node with no child content is written as a self-closing element; otherwise
			// children are indented one level deeper inside open and close tags.
			if ((this.HasAnyBimlChildNodes() != true)) {
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			this.GetBimlChildFragment(builder, (indentCount + 1));
			builder.AppendLine(indentCount, $"</{name}>");
		}
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder) {
			base.GetBimlAttributeFragment(builder);
			// Unlike JSON, Biml output has no option to include defaults: a default timestamp is
			// always left out, and written values are escaped for attribute use.
			if ((this.ModifiedTime != new DateTime())) {
				builder.Append($" ModifiedTime=\"{this.ModifiedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture).EscapeXmlAttribute()}\"");
			}

			if ((this.StructureModifiedTime != new DateTime())) {
				builder.Append($" StructureModifiedTime=\"{this.StructureModifiedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture).EscapeXmlAttribute()}\"");
			}
		}
	}
}
#endregion
