/*
 * Represents one relationship between two table columns as a node in a tree of framework items. It
 * holds fourteen properties with defaults and writes them out as Biml markup or JSON. The
 * constructor writes the defaults straight into the backing fields, so they count as neither set
 * nor explicitly set. Later writes go through setters that respect the read-only state, count
 * calls, mark explicit sets and raise change notifications. GetPropertyValue, GetDefaultValue, the
 * reflection lookup, StructureEquals, DuplicateInto and both serializers each handle the same
 * fourteen names one by one, so adding a property means editing each of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
	#region Relationship
	public partial class Relationship : NamedItem
	{
		#region constructors
		/// <summary>
		/// The base constructor runs first with the parent item. InitializeAstNode then writes
		/// defaults directly into the fields, bypassing the setters, so no change events fire and
		/// no explicit flags or counters move.
		/// </summary>
		public Relationship(IFrameworkItem parentItem) : base(parentItem)
		{
			this.InitializeAstNode();
		}
		#endregion

		#region AST node properties
		/// <summary>
		/// Each property uses three fields: the value, a flag that turns true once a setter
		/// actually changes the value, and a count of setter calls that passed the read-only check,
		/// including calls that assign an unchanged value.
		/// </summary>
		private string _fromTable;
		private bool _isFromTableExplicitlySet;
		private int _countSetFromTable;
		/// <summary>
		/// Binds this property to the name FromTable. Each property below is bound to its own name
		/// in the same way.
		/// </summary>
		[AstXNameBinding("FromTable", default(PropertyRole), SchemaType.None, false)]
		public string FromTable
		{
			get { return this._fromTable; }
			set
			{
				// Writes are accepted only when the global override is on or this node is not
				// read-only. Otherwise the assignment is dropped silently: no exception, no
				// counter change and no event.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					// The count is taken before the equality check. Writing the same table name
					// twice on a new node leaves the count at 2 and fires only one change event.
					this._countSetFromTable++;

					// With change infrastructure disabled, the value is stored and the flag is set
					// on a real change, but neither the change event nor the singleton
					// notification is raised.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._fromTable != value) this._isFromTableExplicitlySet = true;
						this._fromTable = value;
						return;
					}

					// String == is ordinal and case-sensitive, so a change only in letter case
					// counts as a change and raises the event.
					if (this._fromTable != value)
					{
						// The old value is kept before overwriting so the change event can report
						// both the old and the new value.
						string oldValue = this._fromTable;
						this._fromTable = value;
						this._isFromTableExplicitlySet = true;
						// The field and flag are updated before the event, so handlers reading
						// FromTable already see the new value.
						this.VulcanOnPropertyChanged("FromTable", oldValue, this._fromTable);
						// The singleton notification is optional and is sent only when a target is
						// attached.
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FromTable"));
					}
				}
			}
		}
		/// <summary>
		/// FromColumn uses the same setter rules as FromTable, and its default is null.
		/// </summary>
		private string _fromColumn;
		private bool _isFromColumnExplicitlySet;
		private int _countSetFromColumn;
		[AstXNameBinding("FromColumn", default(PropertyRole), SchemaType.None, false)]
		public string FromColumn
		{
			get { return this._fromColumn; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetFromColumn++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._fromColumn != value) this._isFromColumnExplicitlySet = true;
						this._fromColumn = value;
						return;
					}

					if (this._fromColumn != value)
					{
						string oldValue = this._fromColumn;
						this._fromColumn = value;
						this._isFromColumnExplicitlySet = true;
						this.VulcanOnPropertyChanged("FromColumn", oldValue, this._fromColumn);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FromColumn"));
					}
				}
			}
		}
		/// <summary>
		/// ToTable follows the same setter rules, with a null default.
		/// </summary>
		private string _toTable;
		private bool _isToTableExplicitlySet;
		private int _countSetToTable;
		[AstXNameBinding("ToTable", default(PropertyRole), SchemaType.None, false)]
		public string ToTable
		{
			get { return this._toTable; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetToTable++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._toTable != value) this._isToTableExplicitlySet = true;
						this._toTable = value;
						return;
					}

					if (this._toTable != value)
					{
						string oldValue = this._toTable;
						this._toTable = value;
						this._isToTableExplicitlySet = true;
						this.VulcanOnPropertyChanged("ToTable", oldValue, this._toTable);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ToTable"));
					}
				}
			}
		}
		/// <summary>
		/// ToColumn follows the same setter rules, with a null default.
		/// </summary>
		private string _toColumn;
		private bool _isToColumnExplicitlySet;
		private int _countSetToColumn;
		[AstXNameBinding("ToColumn", default(PropertyRole), SchemaType.None, false)]
		public string ToColumn
		{
			get { return this._toColumn; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetToColumn++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._toColumn != value) this._isToColumnExplicitlySet = true;
						this._toColumn = value;
						return;
					}

					if (this._toColumn != value)
					{
						string oldValue = this._toColumn;
						this._toColumn = value;
						this._isToColumnExplicitlySet = true;
						this.VulcanOnPropertyChanged("ToColumn", oldValue, this._toColumn);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ToColumn"));
					}
				}
			}
		}
		/// <summary>
		/// State starts as ready through InitializeAstNode, so its flag stays false. Assigning
		/// ready again changes nothing but the counter. Setting another value and then ready leaves
		/// the flag true.
		/// </summary>
		private string _state;
		private bool _isStateExplicitlySet;
		private int _countSetState;
		[AstXNameBinding("State", default(PropertyRole), SchemaType.None, false)]
		public string State
		{
			get { return this._state; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetState++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._state != value) this._isStateExplicitlySet = true;
						this._state = value;
						return;
					}

					if (this._state != value)
					{
						string oldValue = this._state;
						this._state = value;
						this._isStateExplicitlySet = true;
						this.VulcanOnPropertyChanged("State", oldValue, this._state);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("State"));
					}
				}
			}
		}
		/// <summary>
		/// IsActive starts true. On a new node, assigning true only raises the counter, while
		/// assigning false marks it explicit and fires the event.
		/// </summary>
		private bool _isActive;
		private bool _isIsActiveExplicitlySet;
		private int _countSetIsActive;
		[AstXNameBinding("IsActive", default(PropertyRole), SchemaType.None, false)]
		public bool IsActive
		{
			get { return this._isActive; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetIsActive++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._isActive != value) this._isIsActiveExplicitlySet = true;
						this._isActive = value;
						return;
					}

					if (this._isActive != value)
					{
						bool oldValue = this._isActive;
						this._isActive = value;
						this._isIsActiveExplicitlySet = true;
						this.VulcanOnPropertyChanged("IsActive", oldValue, this._isActive);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("IsActive"));
					}
				}
			}
		}
		/// <summary>
		/// CrossFilteringBehavior starts as oneDirection through InitializeAstNode.
		/// </summary>
		private string _crossFilteringBehavior;
		private bool _isCrossFilteringBehaviorExplicitlySet;
		private int _countSetCrossFilteringBehavior;
		[AstXNameBinding("CrossFilteringBehavior", default(PropertyRole), SchemaType.None, false)]
		public string CrossFilteringBehavior
		{
			get { return this._crossFilteringBehavior; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetCrossFilteringBehavior++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._crossFilteringBehavior != value) this._isCrossFilteringBehaviorExplicitlySet = true;
						this._crossFilteringBehavior = value;
						return;
					}

					if (this._crossFilteringBehavior != value)
					{
						string oldValue = this._crossFilteringBehavior;
						this._crossFilteringBehavior = value;
						this._isCrossFilteringBehaviorExplicitlySet = true;
						this.VulcanOnPropertyChanged("CrossFilteringBehavior", oldValue, this._crossFilteringBehavior);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("CrossFilteringBehavior"));
					}
				}
			}
		}
		/// <summary>
		/// SecurityFilteringBehavior gets no value in InitializeAstNode, so it starts null.
		/// </summary>
		private string _securityFilteringBehavior;
		private bool _isSecurityFilteringBehaviorExplicitlySet;
		private int _countSetSecurityFilteringBehavior;
		[AstXNameBinding("SecurityFilteringBehavior", default(PropertyRole), SchemaType.None, false)]
		public string SecurityFilteringBehavior
		{
			get { return this._securityFilteringBehavior; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetSecurityFilteringBehavior++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._securityFilteringBehavior != value) this._isSecurityFilteringBehaviorExplicitlySet = true;
						this._securityFilteringBehavior = value;
						return;
					}

					if (this._securityFilteringBehavior != value)
					{
						string oldValue = this._securityFilteringBehavior;
						this._securityFilteringBehavior = value;
						this._isSecurityFilteringBehaviorExplicitlySet = true;
						this.VulcanOnPropertyChanged("SecurityFilteringBehavior", oldValue, this._securityFilteringBehavior);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SecurityFilteringBehavior"));
					}
				}
			}
		}
		/// <summary>
		/// JoinOnDateBehavior starts as dateAndTime through InitializeAstNode.
		/// </summary>
		private string _joinOnDateBehavior;
		private bool _isJoinOnDateBehaviorExplicitlySet;
		private int _countSetJoinOnDateBehavior;
		[AstXNameBinding("JoinOnDateBehavior", default(PropertyRole), SchemaType.None, false)]
		public string JoinOnDateBehavior
		{
			get { return this._joinOnDateBehavior; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetJoinOnDateBehavior++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._joinOnDateBehavior != value) this._isJoinOnDateBehaviorExplicitlySet = true;
						this._joinOnDateBehavior = value;
						return;
					}

					if (this._joinOnDateBehavior != value)
					{
						string oldValue = this._joinOnDateBehavior;
						this._joinOnDateBehavior = value;
						this._isJoinOnDateBehaviorExplicitlySet = true;
						this.VulcanOnPropertyChanged("JoinOnDateBehavior", oldValue, this._joinOnDateBehavior);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("JoinOnDateBehavior"));
					}
				}
			}
		}
		/// <summary>
		/// RefreshedTime starts as DateTime.MinValue. DateTime equality compares ticks only, so a
		/// value that differs only in Kind is treated as unchanged and raises no event.
		/// </summary>
		private DateTime _refreshedTime;
		private bool _isRefreshedTimeExplicitlySet;
		private int _countSetRefreshedTime;
		[AstXNameBinding("RefreshedTime", default(PropertyRole), SchemaType.None, false)]
		public DateTime RefreshedTime
		{
			get { return this._refreshedTime; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetRefreshedTime++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._refreshedTime != value) this._isRefreshedTimeExplicitlySet = true;
						this._refreshedTime = value;
						return;
					}

					if (this._refreshedTime != value)
					{
						DateTime oldValue = this._refreshedTime;
						this._refreshedTime = value;
						this._isRefreshedTimeExplicitlySet = true;
						this.VulcanOnPropertyChanged("RefreshedTime", oldValue, this._refreshedTime);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RefreshedTime"));
					}
				}
			}
		}
		/// <summary>
		/// RelyOnReferentialIntegrity starts false, the field's default, since InitializeAstNode
		/// does not touch it.
		/// </summary>
		private bool _relyOnReferentialIntegrity;
		private bool _isRelyOnReferentialIntegrityExplicitlySet;
		private int _countSetRelyOnReferentialIntegrity;
		[AstXNameBinding("RelyOnReferentialIntegrity", default(PropertyRole), SchemaType.None, false)]
		public bool RelyOnReferentialIntegrity
		{
			get { return this._relyOnReferentialIntegrity; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetRelyOnReferentialIntegrity++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._relyOnReferentialIntegrity != value) this._isRelyOnReferentialIntegrityExplicitlySet = true;
						this._relyOnReferentialIntegrity = value;
						return;
					}

					if (this._relyOnReferentialIntegrity != value)
					{
						bool oldValue = this._relyOnReferentialIntegrity;
						this._relyOnReferentialIntegrity = value;
						this._isRelyOnReferentialIntegrityExplicitlySet = true;
						this.VulcanOnPropertyChanged("RelyOnReferentialIntegrity", oldValue, this._relyOnReferentialIntegrity);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RelyOnReferentialIntegrity"));
					}
				}
			}
		}
		/// <summary>
		/// Type starts as singleColumn through InitializeAstNode.
		/// </summary>
		private string _type;
		private bool _isTypeExplicitlySet;
		private int _countSetType;
		[AstXNameBinding("Type", default(PropertyRole), SchemaType.None, false)]
		public string Type
		{
			get { return this._type; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetType++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._type != value) this._isTypeExplicitlySet = true;
						this._type = value;
						return;
					}

					if (this._type != value)
					{
						string oldValue = this._type;
						this._type = value;
						this._isTypeExplicitlySet = true;
						this.VulcanOnPropertyChanged("Type", oldValue, this._type);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Type"));
					}
				}
			}
		}
		/// <summary>
		/// FromCardinality starts as none through InitializeAstNode.
		/// </summary>
		private string _fromCardinality;
		private bool _isFromCardinalityExplicitlySet;
		private int _countSetFromCardinality;
		[AstXNameBinding("FromCardinality", default(PropertyRole), SchemaType.None, false)]
		public string FromCardinality
		{
			get { return this._fromCardinality; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetFromCardinality++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._fromCardinality != value) this._isFromCardinalityExplicitlySet = true;
						this._fromCardinality = value;
						return;
					}

					if (this._fromCardinality != value)
					{
						string oldValue = this._fromCardinality;
						this._fromCardinality = value;
						this._isFromCardinalityExplicitlySet = true;
						this.VulcanOnPropertyChanged("FromCardinality", oldValue, this._fromCardinality);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("FromCardinality"));
					}
				}
			}
		}
		/// <summary>
		/// ToCardinality starts as none through InitializeAstNode.
		/// </summary>
		private string _toCardinality;
		private bool _isToCardinalityExplicitlySet;
		private int _countSetToCardinality;
		[AstXNameBinding("ToCardinality", default(PropertyRole), SchemaType.None, false)]
		public string ToCardinality
		{
			get { return this._toCardinality; }
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
				{
					this._countSetToCardinality++;

					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (this._toCardinality != value) this._isToCardinalityExplicitlySet = true;
						this._toCardinality = value;
						return;
					}

					if (this._toCardinality != value)
					{
						string oldValue = this._toCardinality;
						this._toCardinality = value;
						this._isToCardinalityExplicitlySet = true;
						this.VulcanOnPropertyChanged("ToCardinality", oldValue, this._toCardinality);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ToCardinality"));
					}
				}
			}
		}
		#endregion

		#region AST node methods
		/// <summary>
		/// Matches the exact, case-sensitive property name and returns its value as object, boxing
		/// the bool and DateTime values. Any other name, including a case variant such as
		/// fromTable, goes to the base.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override object GetPropertyValue(string propertyName)
		{
			if (propertyName == "FromTable") { return this.FromTable; }
			if (propertyName == "FromColumn") { return this.FromColumn; }
			if (propertyName == "ToTable") { return this.ToTable; }
			if (propertyName == "ToColumn") { return this.ToColumn; }
			if (propertyName == "State") { return this.State; }
			if (propertyName == "IsActive") { return this.IsActive; }
			if (propertyName == "CrossFilteringBehavior") { return this.CrossFilteringBehavior; }
			if (propertyName == "SecurityFilteringBehavior") { return this.SecurityFilteringBehavior; }
			if (propertyName == "JoinOnDateBehavior") { return this.JoinOnDateBehavior; }
			if (propertyName == "RefreshedTime") { return this.RefreshedTime; }
			if (propertyName == "RelyOnReferentialIntegrity") { return this.RelyOnReferentialIntegrity; }
			if (propertyName == "Type") { return this.Type; }
			if (propertyName == "FromCardinality") { return this.FromCardinality; }
			if (propertyName == "ToCardinality") { return this.ToCardinality; }

			return base.GetPropertyValue(propertyName);
		}

		/// <summary>
		/// Always throws NotImplementedException. Copies of this node come from Duplicate, which
		/// copies values through DuplicateInto.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void CopyFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object copying.");
		}

		/// <summary>
		/// Always throws NotImplementedException, so there is no merge path for this node.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void MergeFrom(IFrameworkItem frameworkItem, UnboundReferences unboundReferences, bool mergeBoundXObjects)
		{
			throw new NotImplementedException("The parent language is not interactive and consequently does not support object merging.");
		}

		/// <summary>
		/// These values must match the DefaultValue properties and the default checks in GetJson
		/// and GetBimlAttributeFragment. If they differ, a fresh node would write attributes that
		/// were never set.
		/// </summary>
		private void InitializeAstNode()
		{
			this._state = "ready";
			this._isActive = true;
			this._crossFilteringBehavior = "oneDirection";
			this._joinOnDateBehavior = "dateAndTime";
			this._type = "singleColumn";
			this._fromCardinality = "none";
			this._toCardinality = "none";
		}

		/// <summary>
		/// GetBimlFragment uses this as the element name. When the node sits under a property named
		/// Relationships it returns Relationship; otherwise it uses the base's name.
		/// </summary>
		public override string GetSchemaLocalName()
		{
			if (XmlMapping.PropertyName == "Relationships") { return "Relationship"; }

			return base.GetSchemaLocalName();
		}

		/// <summary>
		/// Each call builds a new one-element list that holds this node's ScopeBoundary.
		/// </summary>
		public override IEnumerable<IScopeBoundary> BindingScopeBoundaries()
		{
			return new List<IScopeBoundary> { ScopeBoundary };
		}

		/// <summary>
		/// Keeps the current parent and creates a fresh mapping by going through the parent-only
		/// overload.
		/// </summary>
		public override IFrameworkItem Duplicate()
		{
			return this.Duplicate(ParentItem);
		}

		/// <summary>
		/// Keeps the current parent but passes the caller's mapping on instead of starting an empty
		/// one.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			return this.Duplicate(ParentItem, duplicateMapping);
		}

		/// <summary>
		/// Starts with an empty mapping, so nothing from earlier duplications is shared.
		/// </summary>
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem)
		{
			return this.Duplicate(parentItem, new Dictionary<IFrameworkItem, IFrameworkItem>());
		}

		/// <summary>
		/// After the symbol-table call, the mapping must hold an entry for this node, because the
		/// next lines index it directly and a missing key throws KeyNotFoundException.
		/// DuplicateInto fills the mapped item, which is then returned.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem Duplicate(IFrameworkItem parentItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			SymbolTable.GetSourceToDuplicateDefinitionMappings(this, parentItem, duplicateMapping);

			this.DuplicateInto(duplicateMapping[this], duplicateMapping);

			return duplicateMapping[this];
		}

		/// <summary>
		/// Copies values into the target through its public setters. A read-only target keeps its
		/// old values unless the global override is on. Each value that differs raises the target's
		/// change events and marks that property explicitly set.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void DuplicateInto(IFrameworkItem targetItem, Dictionary<IFrameworkItem, IFrameworkItem> duplicateMapping)
		{
			base.DuplicateInto(targetItem, duplicateMapping);

			// A null target, or one whose type cannot be assigned to Relationship, throws
			// ArgumentException. Subclasses of Relationship pass this check.
			if (targetItem == null || !typeof(Relationship).IsAssignableFrom(targetItem.GetType()))
				throw new ArgumentException("Provided target node is not of the correct type.");

			// Every assignment also raises the target's counters. A fresh, writable target ends
			// with each count at 1, even where the copied value equals its default.
			Relationship t = (Relationship)targetItem;
			t.FromTable = this.FromTable;
			t.FromColumn = this.FromColumn;
			t.ToTable = this.ToTable;
			t.ToColumn = this.ToColumn;
			t.State = this.State;
			t.IsActive = this.IsActive;
			t.CrossFilteringBehavior = this.CrossFilteringBehavior;
			t.SecurityFilteringBehavior = this.SecurityFilteringBehavior;
			t.JoinOnDateBehavior = this.JoinOnDateBehavior;
			t.RefreshedTime = this.RefreshedTime;
			t.RelyOnReferentialIntegrity = this.RelyOnReferentialIntegrity;
			t.Type = this.Type;
			t.FromCardinality = this.FromCardinality;
			t.ToCardinality = this.ToCardinality;
		}

		/// <summary>
		/// Builds an empty node under parentItem that carries only the mapping's property and
		/// element names. Every property keeps the constructor defaults, not this node's values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override IFrameworkItem DuplicateHusk(IFrameworkItem parentItem)
		{
			return new Relationship(parentItem)
			{
				XmlMapping =
				{
					PropertyName = this.XmlMapping.PropertyName,
					XmlElementName = this.XmlMapping.XmlElementName
				}
			};
		}

		/// <summary>
		/// Appends this node's entries after the base's. The includeLeadingComma flag, passed by
		/// ref, decides whether each entry gets a leading comma and stays true once anything is
		/// written, so the caller can keep appending.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetJson(System.Text.StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
		{
			base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);

			// Properties with a null default appear when they are non-null or when
			// includeNullValues is set, and includeDefaultValues is ignored. FromTable Sales with
			// camelCaseNames gives "fromTable": "Sales", with a comma before it if an entry came
			// earlier.
			if (this.FromTable != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "fromTable" : "FromTable", this.FromTable == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.FromTable.ToString()) + "\"");
				includeLeadingComma = true;
			}

			if (this.FromColumn != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "fromColumn" : "FromColumn", this.FromColumn == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.FromColumn.ToString()) + "\"");
				includeLeadingComma = true;
			}

			if (this.ToTable != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "toTable" : "ToTable", this.ToTable == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.ToTable.ToString()) + "\"");
				includeLeadingComma = true;
			}

			if (this.ToColumn != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "toColumn" : "ToColumn", this.ToColumn == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.ToColumn.ToString()) + "\"");
				includeLeadingComma = true;
			}

			// Properties with a non-null default appear when they differ from it or when
			// includeDefaultValues is set, and includeNullValues is ignored. A State set to null
			// differs from ready, so it is written as null even when includeNullValues is false.
			if (this.State != "ready" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "state" : "State", this.State == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.State.ToString()) + "\"");
				includeLeadingComma = true;
			}

			// Booleans are written unquoted in lower case. IsActive appears only when it is false,
			// unless defaults are requested, giving "isActive": false.
			if (!this.IsActive || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "isActive" : "IsActive", this.IsActive.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}

			if (this.CrossFilteringBehavior != "oneDirection" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "crossFilteringBehavior" : "CrossFilteringBehavior", this.CrossFilteringBehavior == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.CrossFilteringBehavior.ToString()) + "\"");
				includeLeadingComma = true;
			}

			// SecurityFilteringBehavior has a null default, so it follows the null rule rather
			// than the default rule above.
			if (this.SecurityFilteringBehavior != null || includeNullValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "securityFilteringBehavior" : "SecurityFilteringBehavior", this.SecurityFilteringBehavior == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.SecurityFilteringBehavior.ToString()) + "\"");
				includeLeadingComma = true;
			}

			if (this.JoinOnDateBehavior != "dateAndTime" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "joinOnDateBehavior" : "JoinOnDateBehavior", this.JoinOnDateBehavior == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.JoinOnDateBehavior.ToString()) + "\"");
				includeLeadingComma = true;
			}

			// The time uses the invariant sortable s format, yyyy-MM-ddTHH:mm:ss with no fraction
			// or offset. It is written only when it differs from DateTime.MinValue, unless
			// defaults are requested.
			if (this.RefreshedTime != default(System.DateTime) || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "refreshedTime" : "RefreshedTime", "\"" + JsonExtensions.JsonEscape(this.RefreshedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture)) + "\"");
				includeLeadingComma = true;
			}

			// Appears only when true, because false is its default, or when defaults are
			// requested.
			if (this.RelyOnReferentialIntegrity || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "relyOnReferentialIntegrity" : "RelyOnReferentialIntegrity", this.RelyOnReferentialIntegrity.ToString().ToLowerInvariant());
				includeLeadingComma = true;
			}

			if (this.Type != "singleColumn" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "type" : "Type", this.Type == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.Type.ToString()) + "\"");
				includeLeadingComma = true;
			}

			if (this.FromCardinality != "none" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "fromCardinality" : "FromCardinality", this.FromCardinality == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.FromCardinality.ToString()) + "\"");
				includeLeadingComma = true;
			}

			if (this.ToCardinality != "none" || includeDefaultValues)
			{
				builder.AppendFormat("{0}\"{1}\": {2}", includeLeadingComma ? "," : string.Empty, camelCaseNames ? "toCardinality" : "ToCardinality", this.ToCardinality == null ? "null" : "\"" + JsonExtensions.JsonEscape(this.ToCardinality.ToString()) + "\"");
				includeLeadingComma = true;
			}
		}

		/// <summary>
		/// Only an input with no slash, a single segment, is matched against this type's property
		/// names, case-sensitively. An input with a slash or an unknown name goes to NamedItem's
		/// lookup. A null input throws from IndexOf before any match.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static ICustomAttributeProvider GetReflectionInfoFromXmlParsePath(string input)
		{
			if (input.IndexOf("/", StringComparison.Ordinal) < 0)
			{
				if (input == "FromTable") { return typeof(Relationship).GetProperty("FromTable"); }
				if (input == "FromColumn") { return typeof(Relationship).GetProperty("FromColumn"); }
				if (input == "ToTable") { return typeof(Relationship).GetProperty("ToTable"); }
				if (input == "ToColumn") { return typeof(Relationship).GetProperty("ToColumn"); }
				if (input == "State") { return typeof(Relationship).GetProperty("State"); }
				if (input == "IsActive") { return typeof(Relationship).GetProperty("IsActive"); }
				if (input == "CrossFilteringBehavior") { return typeof(Relationship).GetProperty("CrossFilteringBehavior"); }
				if (input == "SecurityFilteringBehavior") { return typeof(Relationship).GetProperty("SecurityFilteringBehavior"); }
				if (input == "JoinOnDateBehavior") { return typeof(Relationship).GetProperty("JoinOnDateBehavior"); }
				if (input == "RefreshedTime") { return typeof(Relationship).GetProperty("RefreshedTime"); }
				if (input == "RelyOnReferentialIntegrity") { return typeof(Relationship).GetProperty("RelyOnReferentialIntegrity"); }
				if (input == "Type") { return typeof(Relationship).GetProperty("Type"); }
				if (input == "FromCardinality") { return typeof(Relationship).GetProperty("FromCardinality"); }
				if (input == "ToCardinality") { return typeof(Relationship).GetProperty("ToCardinality"); }
			}

			return NamedItem.GetReflectionInfoFromXmlParsePath(input);
		}

		/// <summary>
		/// Returns one parent property, the Relationships property of Model, as the only place
		/// listed for this node.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public new static IEnumerable<PropertyInfo> GetPotentialParentProperties()
		{
			return new List<PropertyInfo> { typeof(Model).GetProperty("Relationships") };
		}

		/// <summary>
		/// Returns false for null or for any object that is not a Relationship; otherwise it
		/// compares the two nodes.
		/// </summary>
		public override bool StructureEquals(object value)
		{
			Relationship node = value as Relationship;
			return node != null && this.StructureEquals(node);
		}

		/// <summary>
		/// Checks the base first, then each property in declaration order, and stops at the first
		/// difference. Only values are compared, so explicit flags and set counters play no part.
		/// Strings compare ordinally, so Sales and sales differ.
		/// </summary>
		private bool StructureEquals(Relationship value)
		{
			if (!base.StructureEquals(value))
			{
				return false;
			}

			if (this.FromTable != value.FromTable)
			{
				return false;
			}

			if (this.FromColumn != value.FromColumn)
			{
				return false;
			}

			if (this.ToTable != value.ToTable)
			{
				return false;
			}

			if (this.ToColumn != value.ToColumn)
			{
				return false;
			}

			if (this.State != value.State)
			{
				return false;
			}

			if (this.IsActive != value.IsActive)
			{
				return false;
			}

			if (this.CrossFilteringBehavior != value.CrossFilteringBehavior)
			{
				return false;
			}

			if (this.SecurityFilteringBehavior != value.SecurityFilteringBehavior)
			{
				return false;
			}

			if (this.JoinOnDateBehavior != value.JoinOnDateBehavior)
			{
				return false;
			}

			// DateTime equality compares ticks only, so two times that differ only in Kind count
			// as equal here.
			if (this.RefreshedTime != value.RefreshedTime)
			{
				return false;
			}

			if (this.RelyOnReferentialIntegrity != value.RelyOnReferentialIntegrity)
			{
				return false;
			}

			if (this.Type != value.Type)
			{
				return false;
			}

			if (this.FromCardinality != value.FromCardinality)
			{
				return false;
			}

			if (this.ToCardinality != value.ToCardinality)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The shared name behind FriendlyTypeName, readable without an instance.
		/// </summary>
		public static string FriendlyTypeNameStatic
		{
			get { return "Relationship"; }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override string FriendlyTypeName
		{
			get { return Relationship.FriendlyTypeNameStatic; }
		}

		/// <summary>
		/// The DefaultValue properties repeat InitializeAstNode for the seeded properties. The rest
		/// give the field defaults: null strings, false and DateTime.MinValue.
		/// </summary>
		public static string FromTableDefaultValue
		{
			get { return null; }
		}

		public static string FromColumnDefaultValue
		{
			get { return null; }
		}

		public static string ToTableDefaultValue
		{
			get { return null; }
		}

		public static string ToColumnDefaultValue
		{
			get { return null; }
		}

		public static string StateDefaultValue
		{
			get { return "ready"; }
		}

		public static bool IsActiveDefaultValue
		{
			get { return true; }
		}

		public static string CrossFilteringBehaviorDefaultValue
		{
			get { return "oneDirection"; }
		}

		public static string SecurityFilteringBehaviorDefaultValue
		{
			get { return null; }
		}

		public static string JoinOnDateBehaviorDefaultValue
		{
			get { return "dateAndTime"; }
		}

		public static DateTime RefreshedTimeDefaultValue
		{
			get { return default(DateTime); }
		}

		public static bool RelyOnReferentialIntegrityDefaultValue
		{
			get { return false; }
		}

		public static string TypeDefaultValue
		{
			get { return "singleColumn"; }
		}

		public static string FromCardinalityDefaultValue
		{
			get { return "none"; }
		}

		public static string ToCardinalityDefaultValue
		{
			get { return "none"; }
		}

		/// <summary>
		/// Returns the default for an exact, case-sensitive property name, boxing the bool and
		/// DateTime values. Unknown names go to NamedItem's lookup.
		/// </summary>
		public static object GetDefaultValue(string propertyName)
		{
			if (propertyName == "FromTable") { return FromTableDefaultValue; }
			if (propertyName == "FromColumn") { return FromColumnDefaultValue; }
			if (propertyName == "ToTable") { return ToTableDefaultValue; }
			if (propertyName == "ToColumn") { return ToColumnDefaultValue; }
			if (propertyName == "State") { return StateDefaultValue; }
			if (propertyName == "IsActive") { return IsActiveDefaultValue; }
			if (propertyName == "CrossFilteringBehavior") { return CrossFilteringBehaviorDefaultValue; }
			if (propertyName == "SecurityFilteringBehavior") { return SecurityFilteringBehaviorDefaultValue; }
			if (propertyName == "JoinOnDateBehavior") { return JoinOnDateBehaviorDefaultValue; }
			if (propertyName == "RefreshedTime") { return RefreshedTimeDefaultValue; }
			if (propertyName == "RelyOnReferentialIntegrity") { return RelyOnReferentialIntegrityDefaultValue; }
			if (propertyName == "Type") { return TypeDefaultValue; }
			if (propertyName == "FromCardinality") { return FromCardinalityDefaultValue; }
			if (propertyName == "ToCardinality") { return ToCardinalityDefaultValue; }
			return NamedItem.GetDefaultValue(propertyName);
		}

		/// <summary>
		/// Casts the boxed default directly, so T must match exactly.
		/// GetDefaultValue&lt;bool&gt;("IsActive") returns true,
		/// GetDefaultValue&lt;int&gt;("IsActive") throws InvalidCastException, and a null default
		/// such as FromTable read as a value type throws NullReferenceException.
		/// </summary>
		public new static T GetDefaultValue<T>(string propertyName)
		{
			return (T)GetDefaultValue(propertyName);
		}

		/// <summary>
		/// Writes this node as one XML element at the given indent. It writes the opening tag with
		/// attributes, the namespace attribute when asked, then either a self-closing end or
		/// children at indentCount + 1 and a closing tag. Under Relationships, a node with
		/// FromTable Sales and IsActive false gives &lt;Relationship FromTable="Sales"
		/// IsActive="false" /&gt;, plus any base attributes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
		{
			var xmlName = this.GetSchemaLocalName();

			builder.Append(indentCount, "<{0}", xmlName);
			this.GetBimlAttributeFragment(builder);

			if (includeDefaultNamespace)
			{
				builder.Append(@" xmlns=""http://schemas.ixvatro.com/biml.xsd""");
			}

			// Children are checked only after all attributes are written, so the same opening text
			// can end either as a self-closing tag or as an open tag.
			if (!this.HasAnyBimlChildNodes())
			{
				builder.AppendLine(" />");
				return;
			}

			// Children go one indent level deeper, and the closing tag returns to indentCount so
			// nested output lines up.
			builder.AppendLine(">");
			this.GetBimlChildFragment(builder, indentCount + 1);
			builder.AppendLine(indentCount, "</{0}>", xmlName);
		}

		/// <summary>
		/// Writes the base attributes, then one escaped attribute for each property that differs
		/// from its default. Unlike GetJson, there is no switch to force defaults or nulls, so a
		/// value equal to its default is never written.
		/// </summary>
		protected override void GetBimlAttributeFragment(CulturedStringBuilder builder)
		{
			base.GetBimlAttributeFragment(builder);

			if (this.FromTable != null)
			{
				builder.Append(@" FromTable=""{0}""", UnencodedXml.EscapeXmlAttribute(this.FromTable == null ? string.Empty : this.FromTable.ToString()));
			}

			if (this.FromColumn != null)
			{
				builder.Append(@" FromColumn=""{0}""", UnencodedXml.EscapeXmlAttribute(this.FromColumn == null ? string.Empty : this.FromColumn.ToString()));
			}

			if (this.ToTable != null)
			{
				builder.Append(@" ToTable=""{0}""", UnencodedXml.EscapeXmlAttribute(this.ToTable == null ? string.Empty : this.ToTable.ToString()));
			}

			if (this.ToColumn != null)
			{
				builder.Append(@" ToColumn=""{0}""", UnencodedXml.EscapeXmlAttribute(this.ToColumn == null ? string.Empty : this.ToColumn.ToString()));
			}

			// A State set to null still differs from ready, so it is written as an empty
			// attribute, State="".
			if (this.State != "ready")
			{
				builder.Append(@" State=""{0}""", UnencodedXml.EscapeXmlAttribute(this.State == null ? string.Empty : this.State.ToString()));
			}

			// IsActive is written only when false, in lower case, as IsActive="false".
			if (!this.IsActive)
			{
				builder.Append(@" IsActive=""{0}""", this.IsActive.ToString().ToLowerInvariant());
			}

			if (this.CrossFilteringBehavior != "oneDirection")
			{
				builder.Append(@" CrossFilteringBehavior=""{0}""", UnencodedXml.EscapeXmlAttribute(this.CrossFilteringBehavior == null ? string.Empty : this.CrossFilteringBehavior.ToString()));
			}

			if (this.SecurityFilteringBehavior != null)
			{
				builder.Append(@" SecurityFilteringBehavior=""{0}""", UnencodedXml.EscapeXmlAttribute(this.SecurityFilteringBehavior == null ? string.Empty : this.SecurityFilteringBehavior.ToString()));
			}

			if (this.JoinOnDateBehavior != "dateAndTime")
			{
				builder.Append(@" JoinOnDateBehavior=""{0}""", UnencodedXml.EscapeXmlAttribute(this.JoinOnDateBehavior == null ? string.Empty : this.JoinOnDateBehavior.ToString()));
			}

			// Uses the same invariant s format as GetJson, so both outputs show the same time
			// text.
			if (this.RefreshedTime != default(System.DateTime))
			{
				builder.Append(@" RefreshedTime=""{0}""", UnencodedXml.EscapeXmlAttribute(this.RefreshedTime.ToString("s", System.Globalization.CultureInfo.InvariantCulture)));
			}

			// Written only when true, as RelyOnReferentialIntegrity="true", because false is the
			// default.
			if (this.RelyOnReferentialIntegrity)
			{
				builder.Append(@" RelyOnReferentialIntegrity=""{0}""", this.RelyOnReferentialIntegrity.ToString().ToLowerInvariant());
			}

			if (this.Type != "singleColumn")
			{
				builder.Append(@" Type=""{0}""", UnencodedXml.EscapeXmlAttribute(this.Type == null ? string.Empty : this.Type.ToString()));
			}

			// A cardinality is written only when it differs from none. A null cardinality differs
			// from none, so it is written as an empty attribute.
			if (this.FromCardinality != "none")
			{
				builder.Append(@" FromCardinality=""{0}""", UnencodedXml.EscapeXmlAttribute(this.FromCardinality == null ? string.Empty : this.FromCardinality.ToString()));
			}

			if (this.ToCardinality != "none")
			{
				builder.Append(@" ToCardinality=""{0}""", UnencodedXml.EscapeXmlAttribute(this.ToCardinality == null ? string.Empty : this.ToCardinality.ToString()));
			}
		}
		#endregion
	}
	#endregion
}
