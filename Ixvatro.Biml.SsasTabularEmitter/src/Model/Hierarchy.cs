using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Parsing;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Core.Engine.Binding;
using Ixvatro.Utility.Core.Engine.Parsing;
using Ixvatro.Utility.Core.Metadata.Markup;
using Ixvatro.Utility.Core.Model;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;
using Ixvatro.Utility.Tuples;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
	/// <summary>
	/// Hierarchy (Type = 'Schema') [1:0..n]
	/// </summary>
	public class Hierarchy : NamedItem
	{
		/// <summary>
		/// Construct a Hierarchy Schema node.
		/// </summary>
		/// <param name="parentItem">The parent of this node in the AST</param>
		public Hierarchy(IFrameworkItem parentItem) : base(parentItem)
		{
			InitializeAstNode();
		}

		/// <summary>
		/// Bound string property - Optional [0..1]
		/// </summary>
		private string _description;
		/// <summary>
		/// Indicates whether the 'Description' value has changed after data entering the object model
		/// </summary>
		private bool _isDescriptionExplicitlySet;
		/// <summary>
		/// Indicates how many times the specialized set accessor has been used to assign this value
		/// </summary>
		private int _countSetDescription;
		/// <summary>
		/// Bound string property - Optional [0..1]
		/// </summary>
		private string _displayFolder;
		/// <summary>
		/// Indicates whether the 'DisplayFolder' value has changed after data entering the object model
		/// </summary>
		private bool _isDisplayFolderExplicitlySet;
		/// <summary>
		/// Indicates how many times the specialized set accessor has been used to assign this value
		/// </summary>
		private int _countSetDisplayFolder;
		/// <summary>
		/// Bound bool property - Optional [0..1]
		/// </summary>
		private bool _isHidden;
		/// <summary>
		/// Indicates whether the 'IsHidden' value has changed after data entering the object model
		/// </summary>
		private bool _isIsHiddenExplicitlySet;
		/// <summary>
		/// Indicates how many times the specialized set accessor has been used to assign this value
		/// </summary>
		private int _countSetIsHidden;
		/// <summary>
		/// Gets or sets the value of Description.
		/// </summary>
		[AstXNameBinding("Description", PropertyRole.Normal, SchemaType.Element, false)]
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				// Writes to a read-only node are silently ignored unless the global override is
				// on; no exception is raised and the set counter does not move.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// The counter counts every accepted assignment, including ones that set the
					// same value, so it can exceed the number of real changes.
					_countSetDescription += 1;

					// With change events disabled the value is still stored and the explicit-set
					// flag still tracks real changes, but no listener or notification target is
					// told.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_description != value)
						{
							_isDescriptionExplicitlySet = true;
						}

						_description = value;
						return;
					}

					// Assigning an equal value raises no event and leaves the explicit-set flag
					// untouched. For strings this is an ordinal value comparison, so a different
					// instance with the same text counts as unchanged.
					if (_description != value)
					{
						var oldValue = _description;
						_description = value;
						// The flag is set after the field so a listener invoked by
						// VulcanOnPropertyChanged already sees the new value and the flag
						// together.
						_isDescriptionExplicitlySet = true;
						VulcanOnPropertyChanged("Description", oldValue, _description);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Description"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of DisplayFolder.
		/// </summary>
		[AstXNameBinding("DisplayFolder", PropertyRole.Normal, SchemaType.Element, false)]
		public string DisplayFolder
		{
			get
			{
				return _displayFolder;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetDisplayFolder += 1;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_displayFolder != value)
						{
							_isDisplayFolderExplicitlySet = true;
						}

						_displayFolder = value;
						return;
					}

					if (_displayFolder != value)
					{
						var oldValue = _displayFolder;
						_displayFolder = value;
						_isDisplayFolderExplicitlySet = true;
						VulcanOnPropertyChanged("DisplayFolder", oldValue, _displayFolder);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("DisplayFolder"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of IsHidden.
		/// </summary>
		[AstXNameBinding("IsHidden", PropertyRole.Normal, SchemaType.Element, false)]
		public bool IsHidden
		{
			get
			{
				return _isHidden;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// Counts every accepted assignment, whether or not the value changes.
					_countSetIsHidden += 1;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// Setting false on a fresh node leaves the flag false because false is
						// already the stored value.
						if (_isHidden != value)
						{
							_isIsHiddenExplicitlySet = true;
						}

						_isHidden = value;
						return;
					}

					if (_isHidden != value)
					{
						var oldValue = _isHidden;
						_isHidden = value;
						_isIsHiddenExplicitlySet = true;
						VulcanOnPropertyChanged("IsHidden", oldValue, _isHidden);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IsHidden"));
						}
					}
				}
			}
		}

		/// <summary>
		/// The 'Levels' collection [0:0..n]
		/// </summary>
		private VulcanCollection<Level> _levels;
		/// <summary>
		/// Gets the 'Levels' collection.
		/// </summary>
		[AstXNameBinding("Level", PropertyRole.Normal, SchemaType.Complex, true)]
		public VulcanCollection<Level> Levels
		{
			get
			{
				return _levels;
			}
		}
		/// <summary>
		/// Bound DateTime property - Optional [0..1]
		/// </summary>
		private DateTime _refreshedTime;
		/// <summary>
		/// Indicates whether the 'RefreshedTime' value has changed after data entering the object model
		/// </summary>
		private bool _isRefreshedTimeExplicitlySet;
		/// <summary>
		/// Indicates how many times the specialized set accessor has been used to assign this value
		/// </summary>
		private int _countSetRefreshedTime;
		/// <summary>
		/// Bound string property - Optional [0..1]
		/// </summary>
		private string _state;
		/// <summary>
		/// Indicates whether the 'State' value has changed after data entering the object model
		/// </summary>
		private bool _isStateExplicitlySet;
		/// <summary>
		/// Indicates how many times the specialized set accessor has been used to assign this value
		/// </summary>
		private int _countSetState;
		/// <summary>
		/// Gets or sets the value of RefreshedTime.
		/// </summary>
		[AstXNameBinding("RefreshedTime", PropertyRole.Normal, SchemaType.Element, false)]
		public DateTime RefreshedTime
		{
			get
			{
				return _refreshedTime;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// DateTime comparison uses ticks only, so two values differing only in Kind
					// count as equal and raise no change.
					_countSetRefreshedTime += 1;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_refreshedTime != value)
						{
							_isRefreshedTimeExplicitlySet = true;
						}

						_refreshedTime = value;
						return;
					}

					if (_refreshedTime != value)
					{
						var oldValue = _refreshedTime;
						_refreshedTime = value;
						_isRefreshedTimeExplicitlySet = true;
						VulcanOnPropertyChanged("RefreshedTime", oldValue, _refreshedTime);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RefreshedTime"));
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of State.
		/// </summary>
		[AstXNameBinding("State", PropertyRole.Normal, SchemaType.Element, false)]
		public string State
		{
			get
			{
				return _state;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					_countSetState += 1;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_state != value)
						{
							_isStateExplicitlySet = true;
						}

						_state = value;
						return;
					}

					if (_state != value)
					{
						var oldValue = _state;
						_state = value;
						_isStateExplicitlySet = true;
						VulcanOnPropertyChanged("State", oldValue, _state);

						if (PropertyChangeNotificationTarget != null)
						{
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("State"));
						}
					}
				}
			}
		}
		/// <summary>
		/// Encapsulates a 'get' accessor to retrieve a named property value from this object.
		/// </summary>
		/// <param name="propertyName">Name of the property to retrieve</param>
		/// <returns>Value of requested property or null if the property does not exist</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "Description")
			{
				return Description;
			}
			if (propertyName == "DisplayFolder")
			{
				return DisplayFolder;
			}
			if (propertyName == "IsHidden")
			{
				return IsHidden;
			}
			if (propertyName == "Levels")
			{
				return Levels;
			}
			if (propertyName == "RefreshedTime")
			{
				return RefreshedTime;
			}
			if (propertyName == "State")
			{
				return State;
			}
			return base.GetPropertyValue(propertyName);
		}
		/// <summary>
		/// Collection changed notification handler
		/// </summary>
		/// <param name="sender">Sender of the event</param>
		/// <param name="propertyName">Name of the property which is changing</param>
		/// <param name="e">Event arguments</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void NotifyCollectionPropertyChanged(object sender, String propertyName, NotifyCollectionChangedEventArgs e)
		{
			// The Levels handler runs before the base handler, so symbol definitions are already
			// updated when base processing sees the event.
			if (propertyName == "Levels")
			{
				_levels_CollectionChanged(sender, e);
			}
			base.NotifyCollectionPropertyChanged(sender, propertyName, e);
		}
		private void _levels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// A Replace event carries both old and new items, so it passes through both branches:
			// the old levels are undefined first, then the new ones are defined.
			if (e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach (IReferenceableItem i in e.OldItems)
				{
					i.Undefine();
				}
			}
			if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace)
			{
				foreach (IReferenceableItem i in e.NewItems)
				{
					((IXObjectMappingProvider)i).XmlMapping.PropertyName = "Levels";
					i.DefineSymbol();
				}
			}
			// Local listeners are notified before the external notification target, and only after
			// symbols have been updated.
			VulcanOnCollectionPropertyChanged("Levels", e);
			if (PropertyChangeNotificationTarget != null)
			{
				PropertyChangeNotificationTarget.NotifyCollectionPropertyChanged(this, "Levels", e);
			}
		}
		/// <summary>
		/// Copy the values of all of the properties of <paramref name="item" />
		/// into the current object.
		/// </summary>
		/// <remarks>
		/// <para />Warning: duplicated objects do not participate in all symbol table functions.
		/// Generally, data which entered the object by being parsed from Biml text is
		/// symbol table aware.  Artificial data entry caused by this function is generally
		/// not symbol table aware.  Call <see cref="ParseNamedItem.DefineSymbol" /> to explicitly
		/// cause this node to become symbol table aware.
		/// </remarks>
		/// <param name="item">An object to copy information from</param>
		/// <param name="unboundReferences">A list of unbound references, which can be modified with items added or removed during the copy</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			// Always throws; this node type cannot be copied into, and Duplicate is the way to
			// copy it.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}
		/// <summary>
		/// Merge the values of all of the properties of <paramref name="item" />
		/// into the current object, overwriting any conflicting information.
		/// </summary>
		/// <remarks>
		/// <para />Warning: duplicated objects do not participate in all symbol table functions.
		/// Generally, data which entered the object by being parsed from Biml text is
		/// symbol table aware.  Artificial data entry caused by this function is generally
		/// not symbol table aware.  Call <see cref="ParseNamedItem.DefineSymbol" /> to explicitly
		/// cause this node to become symbol table aware.
		/// <para />Result: Only properties which are at their default value will accept the
		/// incoming propery value.  Also, incoming child ASTNodes with no defined identifiers
		/// are always added to the end of their respective collection.
		/// </remarks>
		/// <param name="item">An object to copy information from</param>
		/// <param name="unboundReferences">A list of unbound references, which can be modified with items added or removed during the copy</param>
		/// <param name="mergeBoundXObjects">Should bound properties of extension objects be merged as well?</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			// Always throws; merging is not available for this node type.
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}
		private void InitializeAstNode()
		{
			// The collection knows its parent and property name so its change events route back
			// through NotifyCollectionPropertyChanged with "Levels".
			_levels = new VulcanCollection<Level>() { ParentItem = this, PropertyName = "Levels" };
			// The state starts as "ready", which matches StateDefaultValue; output writers treat
			// "ready" as the default and leave it out.
			_state = "ready";
		}
		public override VulcanCollection<IFrameworkItem> DefinedAstNodes()
		{
			var result = new VulcanCollection<IFrameworkItem>();
			result.AddRange(base.DefinedAstNodes());
			// Levels are appended after the base nodes, in collection order.
			if (_levels != null)
			{
				foreach (var child in _levels)
				{
					result.Add(child);
				}
			}
			return result;
		}
		public override string GetSchemaLocalName()
		{
			// Under a Table's Hierarchies collection the element is written as "Hierarchy"; any
			// other parent property falls back to the base naming.
			if (XmlMapping.PropertyName == "Hierarchies")
			{
				return "Hierarchy";
			}

			return base.GetSchemaLocalName();
		}
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			// Binding for this node and its children is resolved only within this node's own scope
			// boundary.
			return new List<IScopeBoundary>() { ScopeBoundary };
		}
		/// <summary>
		/// Make a copy of this current AST node.
		/// </summary>
		/// <remarks>
		/// <para />Warning: duplicated objects do not participate in all symbol table functions.
		/// Generally, data which entered the object by being parsed from Biml text is
		/// symbol table aware.  Artificial data entry caused by this function is generally
		/// not symbol table aware.  Call <see cref="ParseNamedItem.DefineSymbol" /> to explicitly
		/// cause this node to become symbol table aware.
		/// </remarks>
		/// <returns>A new AST node having the same values for all of the public properties as this node</returns>
		public override IFrameworkItem Duplicate()
		{
			return Duplicate(ParentItem);
		}
		/// <summary>
		/// Create a new non-default exemplar of an object, provide
		/// the source object and a mapping of source objects to new duplicated
		/// items in the 'new world'.  This is used as part of the process
		/// by which the new object should keep its relevant references
		/// and thereby present as a complete non-default exemplar which
		/// may be substituted for existing references in the object hierarchy.
		/// </summary>
		/// <remarks>
		/// <para />Warning: duplicated objects do not participate in all symbol table functions.
		/// Generally, data which entered the object by being parsed from Biml text is
		/// symbol table aware.  Artificial data entry caused by this function is generally
		/// not symbol table aware.  Call <see cref="ParseNamedItem.DefineSymbol" /> to explicitly
		/// cause this node to become symbol table aware.
		/// </remarks>
		/// <param name="duplicateMapping">
		/// A mapping between nodes which are contained in the source objects
		/// hierarchy and a fully-fleshed-out non-default object with
		/// this node as its root.
		/// </param>
		/// <returns>The duplicate object of the current node</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return Duplicate(ParentItem, duplicateMapping);
		}
		/// <summary>
		/// Duplicate a node and introduce this node into the parent
		/// hierarchy provided by the parent item object.
		/// </summary>
		/// <remarks>
		/// <para />Warning: duplicated objects do not participate in all symbol table functions.
		/// Generally, data which entered the object by being parsed from Biml text is
		/// symbol table aware.  Artificial data entry caused by this function is generally
		/// not symbol table aware.  Call <see cref="ParseNamedItem.DefineSymbol" /> to explicitly
		/// cause this node to become symbol table aware.
		/// </remarks>
		/// <param name="parentItem">The parent object to bind this duplicated node to</param>
		/// <returns>The duplicate object of the current node</returns>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			// A fresh mapping means no references are shared with earlier duplication runs.
			return Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}
		/// <summary>
		/// Make a copy of this current AST node.  As part of the process, create
		/// a mapping of duplicated objects to their corresponding duplicates.
		/// This allows us to fix up references to be equivalent in the
		/// hierarchy of duplicate objects.
		/// </summary>
		/// <remarks>
		/// <para />Warning: duplicated objects do not participate in all symbol table functions.
		/// Generally, data which entered the object by being parsed from Biml text is
		/// symbol table aware.  Artificial data entry caused by this function is generally
		/// not symbol table aware.  Call <see cref="ParseNamedItem.DefineSymbol" /> to explicitly
		/// cause this node to become symbol table aware.
		/// </remarks>
		/// <param name="parentItem">The parent object to bind this duplicated node to</param>
		/// <param name="duplicateMapping">A mapping between nodes which are contained in the source objects hierarchy to their corresponding duplicate object</param>
		/// <returns>A new AST node having the same values for all of the public properties as this node and a child hierarchy of this node</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			// This fills duplicateMapping with a husk for this node and for every defined
			// descendant, so child lookups in DuplicateInto succeed and references between copied
			// nodes can point at their duplicates.
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);
			DuplicateInto(duplicateMapping[this], duplicateMapping);

			// The returned node is the husk from the mapping, not a fresh instance, so callers
			// holding the mapping see the same object.
			return duplicateMapping[this];
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);
			// The base copy runs before the type check, so a target of the wrong type has already
			// received the base properties when the exception is thrown.
			if (targetItem == null || !typeof(Hierarchy).IsAssignableFrom(targetItem.GetType()))
			{
				throw new ArgumentException("Provided target node is not of the correct type.");
			}

			var targetTypedItem = (Hierarchy)targetItem;

			targetTypedItem.Description = Description;
			targetTypedItem.DisplayFolder = DisplayFolder;
			targetTypedItem.IsHidden = IsHidden;
			foreach (var item in Levels)
			{
				// The duplicate of each level must already be in the mapping, put there by
				// GetSourceToDuplicateDefinitionMappings; a missing entry makes the dictionary
				// lookup throw KeyNotFoundException.
				var duplicateLevel = duplicateMapping[item];
				// The duplicate level is added to the target collection before its own properties
				// are filled in, so collection-change handling sees an empty husk and the level's
				// children are copied into it afterwards.
				targetTypedItem.Levels.Add((Level)duplicateLevel);
				item.DuplicateInto(duplicateLevel, duplicateMapping);
			}
			targetTypedItem.RefreshedTime = RefreshedTime;
			targetTypedItem.State = State;
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			// The husk keeps only the XML mapping names so it is written under the same element;
			// all other properties stay at their defaults until DuplicateInto fills them.
			return new Hierarchy(parentItem)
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
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
			// Null strings are left out unless null values are requested; then they are written as
			// the JSON literal null rather than as an empty string.
			if (Description != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "description" : "Description", Description == null ? "null" : "\"" + JsonExtensions.JsonEscape(Description.ToString())  + "\"");
				includeLeadingComma = true;
			}
			if (DisplayFolder != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "displayFolder" : "DisplayFolder", DisplayFolder == null ? "null" : "\"" + JsonExtensions.JsonEscape(DisplayFolder.ToString()) + "\"");
				includeLeadingComma = true;
			}
			// False is the default, so the flag appears only when true or when defaults are
			// requested, written lowercase as JSON requires.
			if (IsHidden || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "isHidden" : "IsHidden", IsHidden.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}
			// The levels array is written even when empty if empty collections are requested; each
			// level is written by the JSON emitter between the brackets.
			if (includeEmptyCollections || Levels.Count > 0)
			{
				builder.AppendFormat("{0}\"{1}\": [", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "levels" : "Levels");
				builder.AppendLine();
				// The comma flag is raised before the array is filled, so the next property after
				// the array gets a leading comma.
				includeLeadingComma = true;
				JsonEmitter.ProcessJsonPropertyList(builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections, Levels);
				builder.AppendLine("]");
			}
			// The time uses the sortable "s" format with the invariant culture, so output does not
			// depend on the machine's locale; for example 5 March 2024 14:07:09 becomes
			// "2024-03-05T14:07:09".
			if (RefreshedTime != default(DateTime) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "refreshedTime" : "RefreshedTime", "\"" + JsonExtensions.JsonEscape(RefreshedTime.ToString("s", CultureInfo.InvariantCulture)) + "\"");
				includeLeadingComma = true;
			}
			// "ready" is the default, so it is written only when it differs or defaults are
			// requested; a null state counts as differing and is written as null.
			if (State != "ready" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : String.Empty, camelCaseNames ? "state" : "State", State == null ? "null" : "\"" + JsonExtensions.JsonEscape(State.ToString()) + "\"");
				includeLeadingComma = true;
			}
		}
		/// <summary>
		/// Gets reflection type information for the AST node hierarchy given
		/// an XML parse path - likely found in a BimlValidationException.
		/// </summary>
		/// <param name="input">An XML parse path from a BimlValidationException</param>
		/// <returns>An object that represnets the type information</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(String input)
		{
			// Paths are split at the first slash only; "Levels/Level/Name" resolves through Level
			// with the remainder "Name".
			var separatorPosition = input.IndexOf("/", StringComparison.Ordinal);
			if (separatorPosition < 0)
			{
				if (input == "Description")
				{
					return typeof(Hierarchy).GetProperty("Description");
				}
				if (input == "DisplayFolder")
				{
					return typeof(Hierarchy).GetProperty("DisplayFolder");
				}
				if (input == "IsHidden")
				{
					return typeof(Hierarchy).GetProperty("IsHidden");
				}
				if (input == "Levels")
				{
					return typeof(Hierarchy).GetProperty("Levels");
				}
				if (input == "RefreshedTime")
				{
					return typeof(Hierarchy).GetProperty("RefreshedTime");
				}
				if (input == "State")
				{
					return typeof(Hierarchy).GetProperty("State");
				}
			}
			else
			{
				var current = input.Substring(0, separatorPosition);
				var remaining = input.Substring(separatorPosition + 1);
				if (current == "Levels")
				{
					var childSeparatorPosition = remaining.IndexOf("/", StringComparison.Ordinal);
					if (childSeparatorPosition < 0)
					{
						// "Levels/Level" with nothing after it resolves to the Level type itself
						// rather than to a property.
						if (remaining == "Level")
						{
							return typeof(Level);
						}
					}
					else
					{
						current = remaining.Substring(0, childSeparatorPosition);
						remaining = remaining.Substring(childSeparatorPosition + 1);
						if (current == "Level")
						{
							return Level.GetReflectionInfoFromXmlParsePath(remaining);
						}
					}
				}
			}
			// Anything not matched here, including unknown names, is resolved against the
			// inherited NamedItem properties.
			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}
		/// <summary>
		/// Gets the potential parent properties for this node
		/// </summary>
		/// <returns>A collection of property info objects that could point to this type of AST node</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			// A hierarchy can only be placed in a table's Hierarchies collection.
			return new List<PropertyInfo>() { typeof(Table).GetProperty("Hierarchies") };
		}
		/// <summary>
		/// Determines whether the current abstract syntax tree node is structurally
		/// equivalent to another existing abstract syntax tree node. Structural
		/// equivalency recursively tests all properties of all (potentially extension)
		/// objects in the current AST node, including child nodes, to test if
		/// their values match all values in this AST node's corresponding properties.
		///
		/// This is effectively "deep" reference equality.
		/// </summary>
		/// <param name="node">A node to compare against the current object</param>
		/// <returns>true if the object is deep-equal to this node</returns>
		public override bool StructureEquals(Object value)
		{
			var node = value as Hierarchy;

			if (node == null)
			{
				return false;
			}

			return StructureEquals(node);
		}
		private bool StructureEquals(Hierarchy value)
		{
			// Base properties are compared first, so a mismatch there stops the check before any
			// levels are walked.
			if (!base.StructureEquals(value))
			{
				return false;
			}
			if (Description != value.Description)
			{
				return false;
			}
			if (DisplayFolder != value.DisplayFolder)
			{
				return false;
			}
			if (IsHidden != value.IsHidden)
			{
				return false;
			}
			// Levels are compared in order, so the same levels in a different order are not equal.
			if (Levels.Count != value.Levels.Count)
			{
				return false;
			}
			for (int i = 0; i < Levels.Count; i++)
			{
				// The same instance in both positions counts as equal without a deep comparison.
				if (!Object.ReferenceEquals(Levels[i], value.Levels[i]))
				{
					// A null level on this side counts as unequal unless the other side holds the
					// same null.
					if (Levels[i] == null || !Levels[i].StructureEquals(value.Levels[i]))
					{
						return false;
					}
				}
			}
			if (RefreshedTime != value.RefreshedTime)
			{
				return false;
			}
			if (State != value.State)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Gets the friendly name of this schema artifact.
		/// </summary>
		public static string FriendlyTypeNameStatic
		{
			get
			{
				return "Hierarchy";
			}
		}
		/// <summary>
		/// Gets the friendly name of this schema artifact.
		/// </summary>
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
		/// Gets the dependent items of all child item definitions within this node
		/// </summary>
		/// <returns>A collection of all references held by AST node definitions owned by the current node</returns>
		public override IEnumerable<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>> GetAllItemsReferencedByDefinedSuccessors()
		{
			var result = new List<Ixvatro.Utility.Tuples.Tuple<IFrameworkItem, string, IReferenceableItem>>();
			result.AddRange(base.GetAllItemsReferencedByDefinedSuccessors());
			// References from each level's own defined descendants are gathered after the base
			// results, keeping level order.
			foreach (Level item in Levels)
			{
				result.AddRange(item.GetAllItemsReferencedByDefinedSuccessors());
			}
			return result;
		}
		/// <summary>
		/// Gets the default value for the 'Description' property
		/// </summary>
		public static string DescriptionDefaultValue
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Gets the default value for the 'DisplayFolder' property
		/// </summary>
		public static string DisplayFolderDefaultValue
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Gets the default value for the 'IsHidden' property
		/// </summary>
		public static bool IsHiddenDefaultValue
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Gets the default value for the 'RefreshedTime' property
		/// </summary>
		public static DateTime RefreshedTimeDefaultValue
		{
			get
			{
				return default(DateTime);
			}
		}
		/// <summary>
		/// Gets the default value for the 'State' property
		/// </summary>
		public static string StateDefaultValue
		{
			get
			{
				return "ready";
			}
		}
		/// <summary>
		/// Returns the default value for the referenced property
		/// </summary>
		/// <param name="propertyName">The name of the property</param>
		/// <returns>The default value to which the property will be set</returns>
		public static new object GetDefaultValue(string propertyName)
		{
			if (propertyName == "Description")
			{
				return Hierarchy.DescriptionDefaultValue;
			}
			if (propertyName == "DisplayFolder")
			{
				return Hierarchy.DisplayFolderDefaultValue;
			}
			if (propertyName == "IsHidden")
			{
				return Hierarchy.IsHiddenDefaultValue;
			}
			if (propertyName == "RefreshedTime")
			{
				return Hierarchy.RefreshedTimeDefaultValue;
			}
			if (propertyName == "State")
			{
				return Hierarchy.StateDefaultValue;
			}
			// Unknown names fall through to the NamedItem defaults.
			return NamedItem.GetDefaultValue(propertyName);
		}
		/// <summary>
		/// Returns the default value for the referenced property
		/// </summary>
		/// <param name="propertyName">The name of the property</param>
		/// <returns>The default value to which the property will be set</returns>
		public static new T GetDefaultValue<T>(string propertyName)
		{
			// The cast throws InvalidCastException when T does not match the property type, and
			// NullReferenceException when T is a value type and the default is null.
			return (T)GetDefaultValue(propertyName);
		}
		/// <summary>
		/// Gets the Biml fragment of this AST node.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			String schemaElementLocalName = GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", schemaElementLocalName);
			GetBimlAttributeFragment(builder);
			if (includeDefaultNamespace)
			{
				// The namespace is added only at the root of a fragment; levels are written with
				// this set to false so it is not repeated.
				builder.Append(" xmlns=\"http://schemas.ixvatro.com/biml.xsd\"");
			}
			// A node with no levels and no base children is written as a self-closing element.
			if (!HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}
			builder.AppendLine(">");

			GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", schemaElementLocalName);
		}
		/// <summary>
		/// Gets the Biml fragment of this AST node.
		/// </summary>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);


			// Null strings produce no attribute at all, so null and an absent value read back the
			// same way.
			if (Description != null)
			{
				builder.Append(" Description=\"{0}\"", UnencodedXml.EscapeXmlAttribute(Description == null ? String.Empty : Description.ToString()));
			}
			if (DisplayFolder != null)
			{
				builder.Append(" DisplayFolder=\"{0}\"", UnencodedXml.EscapeXmlAttribute(DisplayFolder == null ? String.Empty : DisplayFolder.ToString()));
			}
			if (IsHidden != false)
			{
				builder.Append(" IsHidden=\"{0}\"", IsHidden.ToString().ToLowerInvariant());
			}
			// Attributes use the same invariant "s" time format as the JSON output, so both forms
			// round-trip alike.
			if (RefreshedTime != default(DateTime))
			{
				builder.Append(" RefreshedTime=\"{0}\"", UnencodedXml.EscapeXmlAttribute(RefreshedTime.ToString("s", CultureInfo.InvariantCulture)));
			}
			// A null state differs from "ready" and is written as an empty attribute.
			if (State != "ready")
			{
				builder.Append(" State=\"{0}\"", UnencodedXml.EscapeXmlAttribute(State == null ? String.Empty : State.ToString()));
			}
		}
		/// <summary>
		/// Gets the Biml fragment of child nodes of this AST node.
		/// </summary>
		protected override bool GetBimlChildFragment(CulturedStringBuilder builder, int indentCount)
		{
			var childWritten = base.GetBimlChildFragment(builder, indentCount);
			// The Levels wrapper is written only when there is at least one level, matching
			// HasAnyBimlChildNodes so an opened element always has content.
			if (Levels.Count > 0)
			{
				childWritten = true;
				builder.AppendLine(indentCount, "<Levels>");
				foreach (Level item in Levels)
				{
					item.GetBimlFragment(builder, indentCount + 1, false);
				}
				builder.AppendLine(indentCount, "</Levels>");
			}
			return childWritten;
		}
		/// <summary>
		/// Determines whether this AST node have any child nodes.
		/// </summary>
		protected override bool HasAnyBimlChildNodes()
		{
			// This must agree with GetBimlChildFragment; otherwise an element could be opened and
			// closed with nothing inside.
			return Levels.Count > 0 || base.HasAnyBimlChildNodes();
		}
	}
}
