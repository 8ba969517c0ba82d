/*
 * Holds a DAC origin's package properties, the strings Version and ContainsExportedData, and keeps
 * them in step with the node's XML, JSON and Biml text forms. Each setter respects the read-only
 * guard and counts every accepted assignment. It raises change notifications only on a real change
 * or on the first notifying set, and Validate later uses the counts to flag any property never
 * assigned. ParseChild fills the properties from child elements. EmitXmlForAction and
 * EmitXmlForProperty route to per-property emitters that add, update or strip the matching child
 * of the mapped XElement. CopyFrom, MergeFrom and DuplicateInto assign both values through the
 * setters, so those paths also count and may notify.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Ixvatro.Biml;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Actions;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Extensions;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.DacpacEmitter.Model
{
	/// <summary>
	/// Runtime version of the DacOriginPackageProperties node.Represents the origin package properties.
	/// </summary>
	public class DacOriginPackageProperties : AstNode
	{
		/// <summary>
		/// Default constructor for the DacOriginPackageProperties Runtime class.
		/// </summary>
		/// <param name="parentItem">The parent of this node.</param>
		public DacOriginPackageProperties(IFrameworkItem parentItem)
			: base(parentItem)
		{
			// InitializeAstNode has an empty body, so construction only runs the base constructor;
			// both properties start null and their set counters start at zero.
			InitializeAstNode();
		}

		/// <summary>
		/// Null means the property is absent: the emitter then removes its element, and JSON and
		/// Biml output skip it unless null values are requested.
		/// </summary>
		private string _version;

		/// <summary>
		/// Stays false until the first notifying set, so that first assignment notifies even when
		/// the value equals the current one, for example null assigned to a fresh node.
		/// </summary>
		private bool __isNotFirstSet__version;

		/// <summary>
		/// Incremented on every assignment that passes the read-only guard, including unchanged
		/// values and sets made while change events are disabled; Validate reports an Error while
		/// it is zero.
		/// </summary>
		private int _countSetVersion;

		/// <summary>
		/// Corresponds to the 'Version' AST property.
		/// </summary>
		[AstXNameBinding("Version", PropertyRole.Primitive,SchemaType.Element,false)]
		public string Version
		{
			get
			{
				return _version;
			}

			set
			{
				// When the node is read-only and there is no global override, the assignment is
				// silently dropped: nothing is stored, counted or notified.
				if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
				{
					_countSetVersion++;

					// With change events disabled globally, the value is stored directly,
					// bypassing the first-set flag and both notifications; the counter was already
					// bumped, so Validate still sees the set.
					if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure))
					{
						_version = value; return;
					}

					// Example: a fresh node set to null gives null == null, but the flag is false,
					// so it notifies once; a second null set then stays silent.
					if ((_version != value || !__isNotFirstSet__version))
					{
						__isNotFirstSet__version = true;
						var oldValue = _version;
						_version = value;

						// The old value is captured before overwriting so VulcanOnPropertyChanged
						// receives both old and new; the optional notification target is told
						// afterwards with plain PropertyChangedEventArgs.
						VulcanOnPropertyChanged("Version", oldValue, _version);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Version"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Backing field for ContainsExportedData, with the same null-means-absent rule as the
		/// Version field.
		/// </summary>
		private string _containsExportedData;

		/// <summary>
		/// First-notifying-set flag for ContainsExportedData, working like the Version flag.
		/// </summary>
		private bool __isNotFirstSet__containsExportedData;

		/// <summary>
		/// Set counter checked by Validate for ContainsExportedData.
		/// </summary>
		private int _countSetContainsExportedData;

		/// <summary>
		/// Corresponds to the 'ContainsExportedData' AST property.
		/// </summary>
		[AstXNameBinding("ContainsExportedData", PropertyRole.Primitive,SchemaType.Element,false)]
		public string ContainsExportedData
		{
			get
			{
				return _containsExportedData;
			}

			set
			{
				// Same guard, counting and notification rules as the Version setter.
				if ((VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly))
				{
					_countSetContainsExportedData++;

					if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure))
					{
						_containsExportedData = value; return;
					}

					if ((_containsExportedData != value || !__isNotFirstSet__containsExportedData))
					{
						__isNotFirstSet__containsExportedData = true;
						var oldValue = _containsExportedData;
						_containsExportedData = value;

						VulcanOnPropertyChanged("ContainsExportedData", oldValue, _containsExportedData);
						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ContainsExportedData"));
						}
					}
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			// Matches exact, case-sensitive names; any other name falls through to the base
			// lookup.
			if (propertyName == "Version")
			{
				return Version;
			}

			if (propertyName == "ContainsExportedData")
			{
				return ContainsExportedData;
			}

			return base.GetPropertyValue(propertyName);
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			base.CopyFrom(frameworkItem, unboundReferences);
			// If the source is not this type, only the base copy runs and both properties keep
			// their current values.
			var typedFrameworkItem = frameworkItem as DacOriginPackageProperties;
			if (typedFrameworkItem != null)
			{
				Version = typedFrameworkItem.Version;
				ContainsExportedData = typedFrameworkItem.ContainsExportedData;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			base.MergeFrom(frameworkItem, unboundReferences, mergeBoundXObjects);
			var typedFrameworkItem = frameworkItem as DacOriginPackageProperties;
			if (typedFrameworkItem != null)
			{
				// Before each property is assigned, the matching child element in this node's XML
				// loses its IFrameworkItem annotations and gains this node, so the element maps
				// back to this node.
				var xNode = XmlMapping.GetXObject() as XElement;
				XName versionPropertyName = XName.Get("Version", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (xNode != null)
				{
					var xElement = xNode.Element(versionPropertyName);
					if (xElement != null)
					{
						xElement.RemoveAnnotations(typeof (IFrameworkItem));
						xElement.AddAnnotation(this);
					}
				}
				// Assigning through the setter means a merge counts as a set for Validate and may
				// raise notifications.
				Version = typedFrameworkItem.Version;
				XName containsExportedDataPropertyName = XName.Get("ContainsExportedData", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
				if (xNode != null)
				{
					var xElement = xNode.Element(containsExportedDataPropertyName);
					if (xElement != null)
					{
						xElement.RemoveAnnotations(typeof (IFrameworkItem));
						xElement.AddAnnotation(this);
					}
				}
				ContainsExportedData = typedFrameworkItem.ContainsExportedData;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForAction(AstEnginePropertyAction action)
		{
			// The base runs first; the property name then picks an emitter, and unknown names
			// affect only the base.
			base.EmitXmlForAction(action);
			
			if (action.PropertyName == "Version")
			{
				Version_EmitSingletonXml();
			}

			if (action.PropertyName == "ContainsExportedData")
			{
				ContainsExportedData_EmitSingletonXml();
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void EmitXmlForProperty(string propertyName, int index)
		{
			// The index is not used for these singleton properties; each is emitted the same way
			// regardless of it.
			base.EmitXmlForProperty(propertyName, index);
			
			if (propertyName == "Version")
			{
				Version_EmitSingletonXml();
			}

			if (propertyName == "ContainsExportedData")
			{
				ContainsExportedData_EmitSingletonXml();
			}
		}

		private void Version_EmitSingletonXml()
		{
			// Without a mapped XElement, nothing is emitted.
			XElement parentElement = XmlMapping.GetXObject() as XElement;

			if (parentElement != null)
			{
				// A null value removes the element instead of writing an empty one.
				if (Version == null)
				{
					var xElement = parentElement.Element(XName.Get("Version", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
					if (xElement != null)
					{
						XText previousText;
						// Walks back over consecutive text nodes before the element (its
						// indentation) and removes each one. The previous sibling is saved first
						// because a removed node no longer has a parent, so its PreviousNode would
						// be null.
						for (var textNode = xElement.PreviousNode as XText;
							 textNode != null;
							 textNode = previousText)
						{
							previousText = textNode.PreviousNode as XText;
							textNode.Remove();
						}
						xElement.Remove();
						// If the removal leaves no child elements and only whitespace text, all
						// remaining nodes are cleared so the parent holds no stray indentation.
						if (!parentElement.HasElements && parentElement.Value.IsNullOrWhiteSpace())
						{
							parentElement.RemoveNodes();
						}
					}
				}
				else
				{
					XName versionName = XName.Get("Version", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
					XElement versionElement = parentElement.Element(versionName);
					
					// An existing element is updated in place and keeps its position; only a
					// missing one is created and appended at the end.
					if (versionElement == null)
					{
						versionElement = new XElement(versionName);

						bool usesTabSpacing = XmlEmitter.UsesTabSpacing(parentElement);
					
						// A parent that already has nodes gets a single tab before the new
						// element; an empty parent gets XmlEmitter padding one level deep. The
						// padding computed at depth 0 follows the element.
						XText indentText = (parentElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, true, usesTabSpacing);
						XText endIndent = XmlEmitter.GetLeftPadding(parentElement, 0, true, usesTabSpacing);

						// If either padding is null, the element is appended with no surrounding
						// whitespace.
						if (indentText != null && endIndent != null)
						{
							parentElement.Add(indentText, versionElement, endIndent);
						}
						else
						{
							parentElement.Add(versionElement);
						}
					}

					// In this branch Version is non-null, so setting Value replaces the element's
					// whole content with the Version text.
					versionElement.Value = (this.Version == null) ? String.Empty : this.Version.ToString();
				}
			}
		}
		
		/// <summary>
		/// Mirrors the Version emitter: same removal, padding and in-place update rules, keyed to
		/// the ContainsExportedData element.
		/// </summary>
		private void ContainsExportedData_EmitSingletonXml()
		{
			XElement parentElement = XmlMapping.GetXObject() as XElement;

			if (parentElement != null)
			{
				if (ContainsExportedData == null)
				{
					var xElement = parentElement.Element(XName.Get("ContainsExportedData", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02"));
					if (xElement != null)
					{
						XText previousText;
						for (var textNode = xElement.PreviousNode as XText;
							 textNode != null;
							 textNode = previousText)
						{
							previousText = textNode.PreviousNode as XText;
							textNode.Remove();
						}
						xElement.Remove();
						if (!parentElement.HasElements && parentElement.Value.IsNullOrWhiteSpace())
						{
							parentElement.RemoveNodes();
						}
					}
				}
				else
				{
					XName containsExportedDataName = XName.Get("ContainsExportedData", "http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02");
					XElement containsExportedDataElement = parentElement.Element(containsExportedDataName);
					
					if (containsExportedDataElement == null)
					{
						containsExportedDataElement = new XElement(containsExportedDataName);

						bool usesTabSpacing = XmlEmitter.UsesTabSpacing(parentElement);
					
						XText indentText = (parentElement.Nodes().Count() > 0) ? new XText("\t") : XmlEmitter.GetLeftPadding(parentElement, 1, true, usesTabSpacing);
						XText endIndent = XmlEmitter.GetLeftPadding(parentElement, 0, true, usesTabSpacing);

						if (indentText != null && endIndent != null)
						{
							parentElement.Add(indentText, containsExportedDataElement, endIndent);
						}
						else
						{
							parentElement.Add(containsExportedDataElement);
						}
					}

					containsExportedDataElement.Value = (this.ContainsExportedData == null) ? String.Empty : this.ContainsExportedData.ToString();
				}
			}
		}
		
		private void InitializeAstNode()
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Validate(ValidationReporter validationReporter)
		{
			base.Validate(validationReporter);
			
			// This checks the set counters, not the values: a property explicitly set to null
			// counts as supplied, while one never assigned is reported as an Error with
			// Common_MissingRequiredProperties.
			if (_countSetVersion < 1)
			{
				validationReporter.Report(this, "Version", Severity.Error, ValidationCode.Common_MissingRequiredProperties, "Required property 'Version' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'Version'.");
			}
			
			if (_countSetContainsExportedData < 1)
			{
				validationReporter.Report(this, "ContainsExportedData", Severity.Error, ValidationCode.Common_MissingRequiredProperties, "Required property 'ContainsExportedData' was not supplied for '" + ItemLabel + "'.", "Supply a value for 'ContainsExportedData'.");
			}
		}
		
		public override string GetSchemaLocalName()
		{
			// The name "PackageProperties" is returned only when the parent is a DacOrigin and the
			// mapping's property name is PackageProperties; otherwise the base name is used.
			if (ParentItem is DacOrigin && XmlMapping.PropertyName == "PackageProperties")
			{
				return "PackageProperties";
			}

			return base.GetSchemaLocalName();
		}

		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// The only binding scope boundary is this node's own ScopeBoundary.
			return new List<IScopeBoundary>() { ScopeBoundary };
		}
		
		/// <summary>
		/// Helper method to duplicate a runtime item
		/// </summary>
		/// <returns>A duplicated instance of DacOriginPackageProperties.</returns>
		public override IFrameworkItem Duplicate()
		{
			// Duplicates under the same parent; the chain of overloads ends in the four-argument
			// version with a fresh mapping.
			return Duplicate(ParentItem);
		}
		
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}
		
		/// <summary>
		/// Helper method to duplicate a runtime item
		/// </summary>
		/// <returns>A duplicated instance of DacOriginPackageProperties.</returns>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}
		
		/// <summary>
		/// Helper method to duplicate a runtime item
		/// </summary>
		/// <returns>A duplicated instance of DacOriginPackageProperties.</returns>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// After this call duplicateMapping must contain this node, or the Dictionary indexer
			// throws KeyNotFoundException. DuplicateInto then fills that target, and the same
			// target is returned.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

			DuplicateInto(duplicateMapping[this], duplicateMapping);
			
			return duplicateMapping[this];
		}
			
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// The base copy runs before the type check, so a wrong target receives the base work
			// and then an ArgumentException. Subclasses are accepted through IsAssignableFrom.
			if (targetItem == null || !typeof(DacOriginPackageProperties).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}
			
			var typedTargetItem = (DacOriginPackageProperties)targetItem;
			
			// Values go through the target's setters, so a target that accepts them has its
			// counters raised and passes Validate.
			typedTargetItem.Version = Version;
			typedTargetItem.ContainsExportedData = ContainsExportedData;
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk shares only the parent and XmlMapping.PropertyName, so GetSchemaLocalName
			// picks the same name; no property values are copied.
			return new DacOriginPackageProperties (parentItem) { XmlMapping = { PropertyName = XmlMapping.PropertyName } };
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(StringBuilder builder, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			// includeLeadingComma records whether a comma must precede the next pair and becomes
			// true after each pair written. Example: with nothing written before and Version
			// "1.0", the output is "Version": "1.0", and the next pair starts with a comma. Null
			// values are written as null only when includeNullValues is set.
			base.GetJson(builder, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			
			if (Version != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "version" : "Version", Version == null ? "null" : "\"" + Version.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			
			if (ContainsExportedData != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "containsExportedData" : "ContainsExportedData", ContainsExportedData == null ? "null" : "\"" + ContainsExportedData.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only single-segment paths are matched here, by exact name; any path containing '/',
			// or any other name, goes to the AstNode lookup.
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "Version")
				{
					return typeof (DacOriginPackageProperties).GetProperty("Version");
				}
				
				if (input == "ContainsExportedData")
				{
					return typeof (DacOriginPackageProperties).GetProperty("ContainsExportedData");
				}
			}

			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			// No potential parent properties are listed for this type; the result is always an
			// empty list.
			return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
		}

		/// <summary>
		/// Compares two runtime trees for their structural equality.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			// Null or any other type compares as not equal.
			DacOriginPackageProperties valueDacOriginPackageProperties = value as DacOriginPackageProperties;

			return valueDacOriginPackageProperties != null && StructureEquals(valueDacOriginPackageProperties);
		}

		private bool StructureEquals(DacOriginPackageProperties value)
		{
			// The base comparison runs first, then ordinal string comparison of both properties;
			// two nulls count as equal.
			if (!base.StructureEquals(value))
			{
				return false;
			}

			if (Version != value.Version)
			{
				return false;
			}

			if (ContainsExportedData != value.ContainsExportedData)
			{
				return false;
			}

			return true;
		}
		
		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "DacOriginPackageProperties";
			}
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
		
		protected override void ParseChild(XElement child, ParserContext context)
		{
			// Children are matched in the context's default namespace. A match assigns the element
			// text through the setter, so it counts as a set, and annotates the child with this
			// node and the property name. It then returns, so the base never sees it. Unmatched
			// children go to the base parser.
			if (child.Name == XName.Get("ContainsExportedData", context.LanguageSettings.DefaultXmlNamespace))
			{
				// child.Value joins all descendant text, so an empty element yields an empty
				// string, not null.
				this.ContainsExportedData = child.Value;

				child.AddAnnotation(this);
				child.AddAnnotation("ContainsExportedData");

				return;
			}
			
			if (child.Name == XName.Get("Version", context.LanguageSettings.DefaultXmlNamespace))
			{
				this.Version = child.Value;

				child.AddAnnotation(this);
				child.AddAnnotation("Version");

				return;
			}

			base.ParseChild(child, context);
		}

		
		/// <summary>
		/// Both defaults are null, so GetDefaultValue returns null for either property name.
		/// </summary>
		public static string VersionDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static string ContainsExportedDataDefaultValue
		{
			get
			{
				return null;
			}
		}
		
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Version")
			{
				return VersionDefaultValue;
			}
			
			if (propertyName == "ContainsExportedData")
			{
				return ContainsExportedDataDefaultValue;
			}

			return AstNode.GetDefaultValue(propertyName);
		}

		public static T GetDefaultValue<T>(string propertyName)
		{
			// Casting null to a value type throws; for example, GetDefaultValue<int>("Version")
			// raises NullReferenceException.
			return (T)GetDefaultValue(propertyName);
		}
		#region BimlFragment


		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// Writes the opening tag and attributes, then the default namespace if requested. If
			// there are no children it self-closes; otherwise it writes the children one level
			// deeper followed by the closing tag.
			string schemaName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.microsoft.com/sqlserver/dac/Serialization/2012/02\"");
			}
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", schemaName);
		}

		public override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			// The base children come first, then each non-null property as an element with
			// XML-escaped text; null properties are left out.
			bool result = base.GetBimlChildFragment(builder, indentCount);

			result = true;
			if (Version != null)
			{
				builder.Append(indentCount, "<Version>{0}</Version>", UnencodedXml.EscapeXmlText(Version == null ? String.Empty : Version.ToString()));
			}
			
			if (ContainsExportedData != null)
			{
				builder.Append(indentCount, "<ContainsExportedData>{0}</ContainsExportedData>", UnencodedXml.EscapeXmlText(ContainsExportedData == null ? String.Empty : ContainsExportedData.ToString()));
			}

			return result;
		}

		public override bool HasAnyBimlChildNodes()
		{
			// Either non-null property means children exist; otherwise the base decides, so
			// GetBimlFragment self-closes only when both are null and the base has no children.
			if (Version != null)
			{
				return true;
			}
			
			if (ContainsExportedData != null)
			{
				return true;
			}

			return base.HasAnyBimlChildNodes();
		}
		#endregion //BimlFragment
	}
}
