/*
 * Holds a dataset's availability settings: a frequency, an integer interval, and offset and anchor
 * date-time strings. These four values travel through the framework's node operations. Each setter
 * respects the read-only state, counts permitted assignments, marks the property as explicitly set
 * on a real change and, unless change infrastructure is disabled, raises change notifications.
 * Duplication, JSON output and Biml attribute output all read the same four properties, and they
 * omit values equal to the listed defaults (Year, 0, null) under different rules. Copying and
 * merging throw instead of working.
 */
using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Online;
using System.Diagnostics.CodeAnalysis;
namespace Ixvatro.Biml.AdfEmitter.Model
{
	public class DatasetAvailability : AstNode
	{
		/// <summary>
		/// Backing fields are protected, so derived types can read or write them directly without
		/// the counting, flags and notifications that the public setters apply.
		/// </summary>
		protected Frequency Frequency_BackingField;
		/// <summary>
		/// Becomes true on the first assignment that changes Frequency, and nothing in this class
		/// sets it back to false. GetJson reads it so that an explicitly set value is written even
		/// when it equals Year.
		/// </summary>
		private bool _isFrequencyExplicitlySet = false;
		/// <summary>
		/// Grows on every permitted assignment, including ones that leave the value unchanged.
		/// Assignments blocked by the read-only check are not counted.
		/// </summary>
		private int _countSetFrequency = 0;
		protected int Interval_BackingField;
		private bool _isIntervalExplicitlySet = false;
		private int _countSetInterval = 0;
		protected string Offset_BackingField;
		private bool _isOffsetExplicitlySet = false;
		private int _countSetOffset = 0;
		protected string AnchorDateTime_BackingField;
		private bool _isAnchorDateTimeExplicitlySet = false;
		private int _countSetAnchorDateTime = 0;

		public DatasetAvailability(IFrameworkItem parentItem)
			: base(parentItem)
		{
			// InitializeAstNode has an empty body here, so construction adds nothing beyond the
			// base constructor.
			InitializeAstNode();
		}

		/// <summary>
		/// The XML name frequency must stay in step with the case label in
		/// GetReflectionInfoFromXmlParsePath and the attribute name written by
		/// GetBimlAttributeFragment.
		/// </summary>
		[AstXNameBinding("frequency", PropertyRole.General, SchemaType.Default)]
		public Frequency Frequency
		{
			get
			{
				return Frequency_BackingField;
			}
			set
			{
				// On a read-only node the write is dropped silently, with no exception, unless the
				// global override flag is on.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetFrequency++;
					// With change infrastructure disabled, the value is stored even when equal,
					// and the explicit flag is raised only on a real change. No Frequency change
					// call is made, though the flag's own setter still reports its flip. Example:
					// assigning the current value again counts one set and leaves the flag
					// unchanged.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (Frequency_BackingField != value)
						{
							IsFrequencyExplicitlySet = true;
						}
						Frequency_BackingField = value;
						return;
					}
					else
					{
						// An equal value returns without storing or notifying. On a change, the
						// field is written before the flag and before VulcanOnPropertyChanged, so
						// handlers see the new value. The singleton notification is sent only when
						// a target is attached.
						if (Frequency_BackingField != value)
						{
							var originalValue = Frequency_BackingField;
							Frequency_BackingField = value;
							IsFrequencyExplicitlySet = true;
							VulcanOnPropertyChanged("Frequency", originalValue, Frequency_BackingField);
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Frequency"));
							}
						}
					}
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[AstUndoIneligibleProperty]
		public bool IsFrequencyExplicitlySet
		{
			get
			{
				return _isFrequencyExplicitlySet;
			}
			// Only this class and derived types can change the flag. It reports its own change
			// under its own name, and only when the value actually flips.
			protected set
			{
				if (_isFrequencyExplicitlySet != value)
				{
					var originalValue = _isFrequencyExplicitlySet;
					_isFrequencyExplicitlySet = value;
					VulcanOnPropertyChanged("IsFrequencyExplicitlySet", originalValue, _isFrequencyExplicitlySet);
				}
			}
		}

		[AstXNameBinding("interval", PropertyRole.General, SchemaType.Default)]
		public int Interval
		{
			get
			{
				return Interval_BackingField;
			}
			// Follows the same guard, counting and notification order as Frequency. Example:
			// changing 0 to 5 sets IsIntervalExplicitlySet and passes 0 and 5 to
			// VulcanOnPropertyChanged.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetInterval++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (Interval_BackingField != value)
						{
							IsIntervalExplicitlySet = true;
						}
						Interval_BackingField = value;
						return;
					}
					else
					{
						if (Interval_BackingField != value)
						{
							var originalValue = Interval_BackingField;
							Interval_BackingField = value;
							IsIntervalExplicitlySet = true;
							VulcanOnPropertyChanged("Interval", originalValue, Interval_BackingField);
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Interval"));
							}
						}
					}
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[AstUndoIneligibleProperty]
		public bool IsIntervalExplicitlySet
		{
			get
			{
				return _isIntervalExplicitlySet;
			}
			protected set
			{
				if (_isIntervalExplicitlySet != value)
				{
					var originalValue = _isIntervalExplicitlySet;
					_isIntervalExplicitlySet = value;
					VulcanOnPropertyChanged("IsIntervalExplicitlySet", originalValue, _isIntervalExplicitlySet);
				}
			}
		}

		[AstXNameBinding("offset", PropertyRole.General, SchemaType.Default)]
		public string Offset
		{
			get
			{
				return Offset_BackingField;
			}
			// String != compares by value, so assigning equal text from another string instance is
			// not a change. Going from null to an empty string is a change.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetOffset++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (Offset_BackingField != value)
						{
							IsOffsetExplicitlySet = true;
						}
						Offset_BackingField = value;
						return;
					}
					else
					{
						if (Offset_BackingField != value)
						{
							var originalValue = Offset_BackingField;
							Offset_BackingField = value;
							IsOffsetExplicitlySet = true;
							VulcanOnPropertyChanged("Offset", originalValue, Offset_BackingField);
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Offset"));
							}
						}
					}
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[AstUndoIneligibleProperty]
		public bool IsOffsetExplicitlySet
		{
			get
			{
				return _isOffsetExplicitlySet;
			}
			protected set
			{
				if (_isOffsetExplicitlySet != value)
				{
					var originalValue = _isOffsetExplicitlySet;
					_isOffsetExplicitlySet = value;
					VulcanOnPropertyChanged("IsOffsetExplicitlySet", originalValue, _isOffsetExplicitlySet);
				}
			}
		}

		[AstXNameBinding("anchorDateTime", PropertyRole.General, SchemaType.Default)]
		public string AnchorDateTime
		{
			get
			{
				return AnchorDateTime_BackingField;
			}
			// The value is stored as a raw string, with no parsing or validation on assignment.
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetAnchorDateTime++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (AnchorDateTime_BackingField != value)
						{
							IsAnchorDateTimeExplicitlySet = true;
						}
						AnchorDateTime_BackingField = value;
						return;
					}
					else
					{
						if (AnchorDateTime_BackingField != value)
						{
							var originalValue = AnchorDateTime_BackingField;
							AnchorDateTime_BackingField = value;
							IsAnchorDateTimeExplicitlySet = true;
							VulcanOnPropertyChanged("AnchorDateTime", originalValue, AnchorDateTime_BackingField);
							if (PropertyChangeNotificationTarget != null)
							{
								PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AnchorDateTime"));
							}
						}
					}
				}
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[AstUndoIneligibleProperty]
		public bool IsAnchorDateTimeExplicitlySet
		{
			get
			{
				return _isAnchorDateTimeExplicitlySet;
			}
			protected set
			{
				if (_isAnchorDateTimeExplicitlySet != value)
				{
					var originalValue = _isAnchorDateTimeExplicitlySet;
					_isAnchorDateTimeExplicitlySet = value;
					VulcanOnPropertyChanged("IsAnchorDateTimeExplicitlySet", originalValue, _isAnchorDateTimeExplicitlySet);
				}
			}
		}

		/// <summary>
		/// Matches the four C# property names exactly and case-sensitively. Any other name,
		/// including the lowercase XML names, falls through to the base lookup. Frequency and
		/// Interval are returned boxed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			switch (propertyName)
			{
				case "Frequency":
					return Frequency;
				case "Interval":
					return Interval;
				case "Offset":
					return Offset;
				case "AnchorDateTime":
					return AnchorDateTime;
			}
			return base.GetPropertyValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences)
		{
			// Throws for every input without looking at either argument.
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, Ixvatro.Flow.FlowFramework.Engine.Binding.UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new System.NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		private void InitializeAstNode()
		{
		}

		/// <summary>
		/// The binding scopes consist only of this node's own ScopeBoundary, in a fresh one-element
		/// list on each call.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Ixvatro.Flow.FlowFramework.Model.IScopeBoundary> BindingScopeBoundaries()
		{
			return new System.Collections.Generic.List<IScopeBoundary> { ScopeBoundary };
		}

		/// <summary>
		/// Every Duplicate overload funnels into the two-argument form: a missing parent becomes
		/// ParentItem and a missing mapping becomes a new empty dictionary.
		/// </summary>
		public override IFrameworkItem Duplicate()
		{
			return Duplicate(ParentItem);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}

		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return Duplicate(parentItem, new System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// This call must run first, because the duplicateMapping[this] lookups below need an
			// entry for this node. Without that entry the dictionary indexer throws
			// KeyNotFoundException.
			Ixvatro.Flow.FlowFramework.Engine.Binding.SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);			
			return duplicateMapping[this];
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, System.Collections.Generic.Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// The base copies its own state before the target type is checked.
			base.DuplicateInto(targetItem, duplicateMapping);

			if (targetItem == null || !typeof(DatasetAvailability).IsAssignableFrom(targetItem.GetType()))
			{
				throw new System.ArgumentException("Provided target node is not of the correct type.");
			}
            DatasetAvailability targetT = (DatasetAvailability)targetItem;
			// Values are copied through the public setters. On the target, each value that differs
			// from its current one is marked explicitly set and raises notifications, and a
			// read-only target keeps its old values unless the override flag is on.
			targetT.Frequency = Frequency;
			targetT.Interval = Interval;
			targetT.Offset = Offset;
			targetT.AnchorDateTime = AnchorDateTime;
		}

		[SuppressMessage("CodeAnalysis", "SA1101:PrefixLocalCallsWithThis", Justification = "It's really complicated to conditionally prefix with this so we're just going to currently use the less restrictive approach until a solution is available")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// A husk is a new node under the given parent that carries only the XML mapping names.
			// None of the four values are copied, so they keep their backing-field defaults.
			DatasetAvailability node = new DatasetAvailability(parentItem);
			node.XmlMapping.PropertyName = XmlMapping.PropertyName;
			node.XmlMapping.XmlElementName = XmlMapping.XmlElementName;
			return node;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, System.Collections.Generic.Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// Each property is written when it differs from its listed default, when the matching
			// include flag is on, or when it was explicitly set. Example: an Interval of 0 that
			// was set explicitly still yields "interval": 0. Frequency is written as its quoted
			// enum name and Interval as an invariant-culture number.
			if (Frequency != Frequency.Year || includeDefaultValues || _isFrequencyExplicitlySet)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "frequency" : "Frequency", "\"" + Frequency.ToString().JsonEscape() + "\"");
				// includeLeadingComma is shared by ref with the base call and the other
				// properties. Each written pair sets it, so the next pair starts with a comma.
				includeLeadingComma = true;
			}
			if (Interval != 0 || includeDefaultValues || _isIntervalExplicitlySet)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "interval" : "Interval", Interval.ToString(System.Globalization.CultureInfo.InvariantCulture));
				includeLeadingComma = true;
			}
			// For the two strings the flag consulted is includeNullValues, matching their null
			// default. A null value is written as bare null, and other text is quoted and
			// JSON-escaped.
			if (Offset != null || includeNullValues || _isOffsetExplicitlySet)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "offset" : "Offset", Offset == null ? "null" : "\"" + Offset.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
			if (AnchorDateTime != null || includeNullValues || _isAnchorDateTimeExplicitlySet)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "anchorDateTime" : "AnchorDateTime", AnchorDateTime == null ? "null" : "\"" + AnchorDateTime.ToString().JsonEscape() + "\"");
				includeLeadingComma = true;
			}
		}

		[SuppressMessage("CodeAnalysis", "SA1101:PrefixLocalCallsWithThis", Justification = "It's really complicated to conditionally prefix with this so we're just going to currently use the less restrictive approach until a solution is available")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new System.Reflection.ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			// Only a path without a slash can name one of this node's own attributes, and the
			// lowercase XML names map to the C# properties. Anything else, including paths into
			// child elements, is resolved by AstNode.
			if (input.IndexOf("/", System.StringComparison.Ordinal) < 0)
			{
				switch (input)
				{
					case "frequency":
						return typeof(DatasetAvailability).GetProperty("Frequency");
					case "interval":
						return typeof(DatasetAvailability).GetProperty("Interval");
					case "offset":
						return typeof(DatasetAvailability).GetProperty("Offset");
					case "anchorDateTime":
						return typeof(DatasetAvailability).GetProperty("AnchorDateTime");
				}
			}

			return AstNode.GetReflectionInfoFromXmlParsePath(input);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static new System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo> GetPotentialParentProperties()
		{
			// Returns a new empty list, so no property is offered as a possible parent for this
			// type.
			return new System.Collections.Generic.List<System.Reflection.PropertyInfo>();
		}

		/// <summary>
		/// Any value that is not a DatasetAvailability, including null, is unequal.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			var typedValue = value as DatasetAvailability;
			return typedValue != null && StructureEquals(typedValue);
		}

		/// <summary>
		/// Checks base structure first, then the four values in order, stopping at the first
		/// difference. The explicit-set flags and set counters take no part in the comparison.
		/// </summary>
		private bool StructureEquals(DatasetAvailability value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}

			if (Frequency != value.Frequency)
			{
				return false;
			}
			if (Interval != value.Interval)
			{
				return false;
			}
			if (Offset != value.Offset)
			{
				return false;
			}
			if (AnchorDateTime != value.AnchorDateTime)
			{
				return false;
			}

			return true;
		}

		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "DatasetAvailability";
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
		/// <summary>
		/// These are the values that GetJson and GetBimlAttributeFragment treat as omittable.
		/// </summary>
		public static Frequency FrequencyDefaultValue
		{
			get
			{
				return Frequency.Year;
			}
		}

		public static int IntervalDefaultValue
		{
			get
			{
				return 0;
			}
		}

		public static string OffsetDefaultValue
		{
			get
			{
				return null;
			}
		}

		public static string AnchorDateTimeDefaultValue
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Keys are the C# property names; unknown names are resolved by AstNode.
		/// </summary>
		public static new object GetDefaultValue(string propertyName)
		{
			switch (propertyName)
			{
				case "Frequency":
					return FrequencyDefaultValue;
				case "Interval":
					return IntervalDefaultValue;
				case "Offset":
					return OffsetDefaultValue;
				case "AnchorDateTime":
					return AnchorDateTimeDefaultValue;
			}

			return AstNode.GetDefaultValue(propertyName);
		}

		public static new T GetDefaultValue<T>(string propertyName)
		{
			// The generic form casts the boxed result. Asking for Interval as anything but int
			// throws, as does asking for a null default as a value type.
			return (T)GetDefaultValue(propertyName);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(Ixvatro.Utility.Common.CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			// When HasAnyBimlChildNodes is false the element is self-closing. Otherwise an open
			// tag is written, then the children one indent deeper, then a closing tag at the
			// original indent. The namespace attribute, when requested, follows the property
			// attributes.
			var schemaLocalName = GetSchemaLocalName();
			builder.Append(indentCount, "<{0}", schemaLocalName);
			GetBimlAttributeFragment(builder);

			if (includeDefaultNamespace)
			{
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}

			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			builder.AppendLine(">");
			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", schemaLocalName);
		}

		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);

			// An attribute is written only for a value that differs from its default. Unlike
			// GetJson, an explicit set does not force output here, so an explicitly set Interval
			// of 0 is left out of the Biml.
			if (Frequency != Frequency.Year)
			{
				builder.Append(" frequency=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Frequency.ToString()));
			}
			if (Interval != 0)
			{
				builder.Append(" interval=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Interval.ToString(System.Globalization.CultureInfo.InvariantCulture)));
			}
			if (Offset != null)
			{
				// The text is escaped for use inside an XML attribute before it is placed between
				// the quotes.
				builder.Append(" offset=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(Offset == null ? string.Empty : Offset.ToString()));
			}
			if (AnchorDateTime != null)
			{
				builder.Append(" anchorDateTime=\"{0}\"", Ixvatro.Utility.Xml.UnencodedXml.EscapeXmlAttribute(AnchorDateTime == null ? string.Empty : AnchorDateTime.ToString()));
			}
		}
	}
}
