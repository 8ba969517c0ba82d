/*
 * Stores one integer tally per kind of model object on an AST node, and binds each tally through
 * AstXNameBindingAttribute to an XML element so it can be read and written as markup. Every setter
 * here follows one pattern. A write is ignored unless the node is writable or a global override is
 * on. Each accepted write bumps a per-property set counter, and a changed value marks the property
 * as explicitly set. Unless a global switch turns off change infrastructure, the change is then
 * reported through VulcanOnPropertyChanged with old and new values, and afterwards to
 * PropertyChangeNotificationTarget when one is attached. Getters only return the stored count.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Reflection.Emit;
using Microsoft.CSharp.RuntimeBinder;
using Ixvatro.Biml;
using Ixvatro.Biml.DacpacEmitter;
using Ixvatro.Biml.DacpacEmitter.Model;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Utility.ComponentModel;
namespace Ixvatro.Biml.DacpacEmitter.Model
{
	#region BimlNode
	/// <summary>
	/// <MetaInf>This entity stores the number of each type of object contained within the model.</MetaInf>
	/// </summary>
	 
	public partial class ObjectCounts : AstNode
	{
		#region CheckConstraint
		/// <summary>
		/// The count of CheckConstraint
		/// </summary>
		[AstXNameBindingAttribute("CheckConstraint",PropertyRole.None,SchemaType.Element)]
		public int CheckConstraint
		{
			// Reading has no side effects: it neither bumps the set counter nor touches the
			// explicitly-set flag, so reading counts during serialization or validation leaves
			// change tracking as it was.
			get
			{
				return _checkConstraint;
			}
			set
			{
				// A write to a read-only node is dropped silently, with no exception and no
				// counter bump, unless the static override on VulcanNotifyPropertyChanged is on.
				// That override is static, so turning it on opens every node that checks it, not
				// only this one.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// The counter rises on every accepted write, including a write of the value
					// already held, so it records how often the setter ran rather than how often
					// the count changed.
					_countSetCheckConstraint++;
					// With change infrastructure switched off, the value is still stored and
					// marked explicit, but both notifications are skipped, and nothing here
					// replays them later.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_checkConstraint != value)
							_isCheckConstraintExplicitlySet = true;
						_checkConstraint = value;
						return;
					}
					// Trace: the field holds 3. Writing 3 raises the counter by one and leaves
					// field, flag and events untouched. Writing 5 saves old as 3, stores 5, sets
					// the flag and calls VulcanOnPropertyChanged("CheckConstraint", 3, 5).
					if(_checkConstraint != value)
					{
						int old = _checkConstraint;
						_checkConstraint = value;
						_isCheckConstraintExplicitlySet = true;
						// The field is assigned before this call, so a handler that reads
						// CheckConstraint back sees the new count; the previous count survives
						// only in the old argument.
						this.VulcanOnPropertyChanged("CheckConstraint", old, _checkConstraint);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CheckConstraint"));
					}
				}
			}
		}
		#endregion
		#region ClrFunctionImplementation
		/// <summary>
		/// The count of ClrFunctionImplementation
		/// </summary>
		[AstXNameBindingAttribute("ClrFunctionImplementation",PropertyRole.None,SchemaType.Element)]
		public int ClrFunctionImplementation
		{
			get
			{
				return _clrFunctionImplementation;
			}
			set
			{
				// Same gate as every count here: a read-only node accepts the write only while
				// OverrideReadOnlyFrameworkItems is set.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetClrFunctionImplementation++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// In this fast path the flag is raised only on a real change, while the
						// assignment below runs either way. Writing an equal int changes nothing,
						// so the stored state matches the notifying path; only the events are
						// missing.
						if (_clrFunctionImplementation != value)
							_isClrFunctionImplementationExplicitlySet = true;
						_clrFunctionImplementation = value;
						// Returning here keeps the notifying branch below from running for the
						// same write.
						return;
					}
					if(_clrFunctionImplementation != value)
					{
						int old = _clrFunctionImplementation;
						_clrFunctionImplementation = value;
						_isClrFunctionImplementationExplicitlySet = true;
						this.VulcanOnPropertyChanged("ClrFunctionImplementation", old, _clrFunctionImplementation);
						// The target is optional; when none is attached, the
						// VulcanOnPropertyChanged call above is the only report of the change.
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ClrFunctionImplementation"));
					}
				}
			}
		}
		#endregion
		#region ClrFunctionOrderedColumnSpecification
		/// <summary>
		/// The count of ClrFunctionOrderedColumnSpecification
		/// </summary>
		[AstXNameBindingAttribute("ClrFunctionOrderedColumnSpecification",PropertyRole.None,SchemaType.Element)]
		public int ClrFunctionOrderedColumnSpecification
		{
			get
			{
				return _clrFunctionOrderedColumnSpecification;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// The increment comes before any equality check. Writing 2 three times to a
					// field already holding 2 raises the counter by three and leaves the
					// explicitly-set flag as it was.
					_countSetClrFunctionOrderedColumnSpecification++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_clrFunctionOrderedColumnSpecification != value)
							_isClrFunctionOrderedColumnSpecificationExplicitlySet = true;
						_clrFunctionOrderedColumnSpecification = value;
						return;
					}
					if(_clrFunctionOrderedColumnSpecification != value)
					{
						int old = _clrFunctionOrderedColumnSpecification;
						_clrFunctionOrderedColumnSpecification = value;
						// The flag is only ever raised by this setter, never cleared. Once the
						// count has changed it stays explicit, even if the count is later set back
						// to its earlier value.
						_isClrFunctionOrderedColumnSpecificationExplicitlySet = true;
						// The name string passed here and to PropertyChangedEventArgs must match
						// the property exactly, because listeners identify the changed member by
						// that name.
						this.VulcanOnPropertyChanged("ClrFunctionOrderedColumnSpecification", old, _clrFunctionOrderedColumnSpecification);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ClrFunctionOrderedColumnSpecification"));
					}
				}
			}
		}
		#endregion
		#region ClrMethod
		/// <summary>
		/// The count of ClrMethod
		/// </summary>
		[AstXNameBindingAttribute("ClrMethod",PropertyRole.None,SchemaType.Element)]
		public int ClrMethod
		{
			get
			{
				return _clrMethod;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetClrMethod++;
					// The switch is read on every write, so toggling it between two sets changes
					// which path each write takes; notifications suppressed while it was on are
					// not delivered afterwards.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_clrMethod != value)
							_isClrMethodExplicitlySet = true;
						_clrMethod = value;
						return;
					}
					// Comparing before assigning means an equal write raises no events, so
					// listeners bound to this count only hear about real changes.
					if(_clrMethod != value)
					{
						int old = _clrMethod;
						_clrMethod = value;
						_isClrMethodExplicitlySet = true;
						this.VulcanOnPropertyChanged("ClrMethod", old, _clrMethod);
						// NotifySingletonPropertyChanged receives this node as sender and a plain
						// PropertyChangedEventArgs carrying only the name; the old and new counts
						// reach listeners only through VulcanOnPropertyChanged.
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ClrMethod"));
					}
				}
			}
		}
		#endregion
		#region ClrMethodParameter
		/// <summary>
		/// The count of ClrMethodParameter
		/// </summary>
		[AstXNameBindingAttribute("ClrMethodParameter",PropertyRole.None,SchemaType.Element)]
		public int ClrMethodParameter
		{
			get
			{
				return _clrMethodParameter;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetClrMethodParameter++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_clrMethodParameter != value)
							_isClrMethodParameterExplicitlySet = true;
						_clrMethodParameter = value;
						return;
					}
					if(_clrMethodParameter != value)
					{
						// old must be taken before the assignment on the next line; otherwise the
						// notification would report the new count as both old and new.
						int old = _clrMethodParameter;
						_clrMethodParameter = value;
						_isClrMethodParameterExplicitlySet = true;
						this.VulcanOnPropertyChanged("ClrMethodParameter", old, _clrMethodParameter);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ClrMethodParameter"));
					}
				}
			}
		}
		#endregion
		#region ClrProperty
		/// <summary>
		/// The count of ClrProperty
		/// </summary>
		[AstXNameBindingAttribute("ClrProperty",PropertyRole.None,SchemaType.Element)]
		public int ClrProperty
		{
			get
			{
				return _clrProperty;
			}
			set
			{
				// No range check is made: any int, including a negative one, is accepted and
				// announced like any other value.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetClrProperty++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_clrProperty != value)
							_isClrPropertyExplicitlySet = true;
						_clrProperty = value;
						return;
					}
					// Trace: the field holds 7 and 12 is written with notifications on. The
					// counter rises, old becomes 7, the field becomes 12, the flag is set, and
					// ClrProperty reports 7 to 12 before the target, if any, is told.
					if(_clrProperty != value)
					{
						int old = _clrProperty;
						_clrProperty = value;
						_isClrPropertyExplicitlySet = true;
						this.VulcanOnPropertyChanged("ClrProperty", old, _clrProperty);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ClrProperty"));
					}
				}
			}
		}
		#endregion
		#region ColumnSet
		/// <summary>
		/// The count of ColumnSet
		/// </summary>
		[AstXNameBindingAttribute("ColumnSet",PropertyRole.None,SchemaType.Element)]
		public int ColumnSet
		{
			get
			{
				return _columnSet;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetColumnSet++;
					// Under the disabled switch, a changed ColumnSet count is still flagged as
					// explicit, so code that checks the flag later cannot tell whether events were
					// raised for it.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_columnSet != value)
							_isColumnSetExplicitlySet = true;
						_columnSet = value;
						return;
					}
					if(_columnSet != value)
					{
						int old = _columnSet;
						_columnSet = value;
						_isColumnSetExplicitlySet = true;
						this.VulcanOnPropertyChanged("ColumnSet", old, _columnSet);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ColumnSet"));
					}
				}
			}
		}
		#endregion
		#region ColumnStoreIndex
		/// <summary>
		/// The count of ColumnStoreIndex
		/// </summary>
		[AstXNameBindingAttribute("ColumnStoreIndex",PropertyRole.None,SchemaType.Element)]
		public int ColumnStoreIndex
		{
			get
			{
				return _columnStoreIndex;
			}
			set
			{
				// A rejected write leaves _countSetColumnStoreIndex unchanged, so the counter
				// reflects accepted writes only, not attempts.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetColumnStoreIndex++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_columnStoreIndex != value)
							_isColumnStoreIndexExplicitlySet = true;
						_columnStoreIndex = value;
						return;
					}
					if(_columnStoreIndex != value)
					{
						int old = _columnStoreIndex;
						_columnStoreIndex = value;
						// The flag is raised before either notification, so it is already true by
						// the time any handler runs.
						_isColumnStoreIndexExplicitlySet = true;
						this.VulcanOnPropertyChanged("ColumnStoreIndex", old, _columnStoreIndex);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ColumnStoreIndex"));
					}
				}
			}
		}
		#endregion
		#region ComputedColumn
		/// <summary>
		/// The count of ComputedColumn
		/// </summary>
		[AstXNameBindingAttribute("ComputedColumn",PropertyRole.None,SchemaType.Element)]
		public int ComputedColumn
		{
			get
			{
				return _computedColumn;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetComputedColumn++;
					// Trace with the switch on: the field holds 1 and 1 is written. The counter
					// rises, the flag is left alone because the values match, the field is
					// rewritten with 1, and the setter returns.
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_computedColumn != value)
							_isComputedColumnExplicitlySet = true;
						_computedColumn = value;
						return;
					}
					if(_computedColumn != value)
					{
						int old = _computedColumn;
						_computedColumn = value;
						_isComputedColumnExplicitlySet = true;
						// This call always precedes the target notification, so listeners on the
						// Vulcan channel see the change first.
						this.VulcanOnPropertyChanged("ComputedColumn", old, _computedColumn);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ComputedColumn"));
					}
				}
			}
		}
		#endregion
		#region Contract
		/// <summary>
		/// The count of Contract
		/// </summary>
		[AstXNameBindingAttribute("Contract",PropertyRole.None,SchemaType.Element)]
		public int Contract
		{
			get
			{
				return _contract;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// Each count has its own counter, so ComputedColumn and Contract writes are
					// tallied separately and never affect each other.
					_countSetContract++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_contract != value)
							_isContractExplicitlySet = true;
						_contract = value;
						return;
					}
					if(_contract != value)
					{
						int old = _contract;
						_contract = value;
						_isContractExplicitlySet = true;
						this.VulcanOnPropertyChanged("Contract", old, _contract);
						// The target is read again at notification time, so one attached by a
						// handler of VulcanOnPropertyChanged will already receive this change.
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Contract"));
					}
				}
			}
		}
		#endregion
		#region Credential
		/// <summary>
		/// The count of Credential
		/// </summary>
		[AstXNameBindingAttribute("Credential",PropertyRole.None,SchemaType.Element)]
		public int Credential
		{
			get
			{
				return _credential;
			}
			set
			{
				// The read-only check happens on every write, so a node made read-only after
				// construction starts ignoring Credential writes from then on.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetCredential++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_credential != value)
							_isCredentialExplicitlySet = true;
						_credential = value;
						return;
					}
					if(_credential != value)
					{
						int old = _credential;
						_credential = value;
						// Marking explicit only inside the change branch means a first write that
						// matches the current count is not treated as an explicit setting.
						_isCredentialExplicitlySet = true;
						this.VulcanOnPropertyChanged("Credential", old, _credential);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Credential"));
					}
				}
			}
		}
		#endregion
		#region CryptographicProvider
		/// <summary>
		/// The count of CryptographicProvider
		/// </summary>
		[AstXNameBindingAttribute("CryptographicProvider",PropertyRole.None,SchemaType.Element)]
		public int CryptographicProvider
		{
			get
			{
				return _cryptographicProvider;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// Counting happens after the gate but before the switch check, so writes on
					// both paths, fast and notifying, raise this counter alike.
					_countSetCryptographicProvider++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_cryptographicProvider != value)
							_isCryptographicProviderExplicitlySet = true;
						_cryptographicProvider = value;
						return;
					}
					if(_cryptographicProvider != value)
					{
						int old = _cryptographicProvider;
						_cryptographicProvider = value;
						_isCryptographicProviderExplicitlySet = true;
						// Both the old value and the just-stored field are passed, so handlers
						// receive the pair without reading the property again.
						this.VulcanOnPropertyChanged("CryptographicProvider", old, _cryptographicProvider);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("CryptographicProvider"));
					}
				}
			}
		}
		#endregion
		#region DatabaseAuditSpecification
		/// <summary>
		/// The count of DatabaseAuditSpecification
		/// </summary>
		[AstXNameBindingAttribute("DatabaseAuditSpecification",PropertyRole.None,SchemaType.Element)]
		public int DatabaseAuditSpecification
		{
			get
			{
				return _databaseAuditSpecification;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// A write that arrives while the node is read-only and the override is off is
					// lost entirely; a later write must supply the value again.
					_countSetDatabaseAuditSpecification++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_databaseAuditSpecification != value)
							_isDatabaseAuditSpecificationExplicitlySet = true;
						_databaseAuditSpecification = value;
						return;
					}
					if(_databaseAuditSpecification != value)
					{
						int old = _databaseAuditSpecification;
						_databaseAuditSpecification = value;
						_isDatabaseAuditSpecificationExplicitlySet = true;
						this.VulcanOnPropertyChanged("DatabaseAuditSpecification", old, _databaseAuditSpecification);
						// No event is raised when the write is rejected or unchanged, so a
						// listener seeing DatabaseAuditSpecification change can rely on old and
						// new differing.
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DatabaseAuditSpecification"));
					}
				}
			}
		}
		#endregion
		#region DatabaseDdlTrigger
		/// <summary>
		/// The count of DatabaseDdlTrigger
		/// </summary>
		[AstXNameBindingAttribute("DatabaseDdlTrigger",PropertyRole.None,SchemaType.Element)]
		public int DatabaseDdlTrigger
		{
			get
			{
				return _databaseDdlTrigger;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// This counter, like the others, is raised by the setter only; the getter
					// never changes it.
					_countSetDatabaseDdlTrigger++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_databaseDdlTrigger != value)
							_isDatabaseDdlTriggerExplicitlySet = true;
						_databaseDdlTrigger = value;
						return;
					}
					if(_databaseDdlTrigger != value)
					{
						int old = _databaseDdlTrigger;
						_databaseDdlTrigger = value;
						_isDatabaseDdlTriggerExplicitlySet = true;
						// Passing the literal name rather than deriving it keeps the notification
						// tied to this property even if its type changes; the name must still be
						// updated if the property is renamed.
						this.VulcanOnPropertyChanged("DatabaseDdlTrigger", old, _databaseDdlTrigger);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DatabaseDdlTrigger"));
					}
				}
			}
		}
		#endregion
		#region DatabaseEncryptionKey
		/// <summary>
		/// The count of DatabaseEncryptionKey
		/// </summary>
		[AstXNameBindingAttribute("DatabaseEncryptionKey",PropertyRole.None,SchemaType.Element)]
		public int DatabaseEncryptionKey
		{
			get
			{
				return _databaseEncryptionKey;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetDatabaseEncryptionKey++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						// Equality here is plain int comparison, so any differing value, however
						// small the difference, counts as a change and sets the flag.
						if (_databaseEncryptionKey != value)
							_isDatabaseEncryptionKeyExplicitlySet = true;
						_databaseEncryptionKey = value;
						return;
					}
					if(_databaseEncryptionKey != value)
					{
						int old = _databaseEncryptionKey;
						_databaseEncryptionKey = value;
						_isDatabaseEncryptionKeyExplicitlySet = true;
						// Between the assignment and this call the object already holds the new
						// count, so any validation the handler triggers sees the updated state.
						this.VulcanOnPropertyChanged("DatabaseEncryptionKey", old, _databaseEncryptionKey);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DatabaseEncryptionKey"));
					}
				}
			}
		}
		#endregion
		#region DatabaseEventNotification
		/// <summary>
		/// The count of DatabaseEventNotification
		/// </summary>
		[AstXNameBindingAttribute("DatabaseEventNotification",PropertyRole.None,SchemaType.Element)]
		public int DatabaseEventNotification
		{
			get
			{
				return _databaseEventNotification;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// Every accepted write is counted, whether or not DatabaseEventNotification
					// actually changes value.
					_countSetDatabaseEventNotification++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_databaseEventNotification != value)
							_isDatabaseEventNotificationExplicitlySet = true;
						_databaseEventNotification = value;
						return;
					}
					if(_databaseEventNotification != value)
					{
						int old = _databaseEventNotification;
						_databaseEventNotification = value;
						_isDatabaseEventNotificationExplicitlySet = true;
						this.VulcanOnPropertyChanged("DatabaseEventNotification", old, _databaseEventNotification);
						// Only the property name travels to the target; a listener there that
						// needs the count must read DatabaseEventNotification back from the node.
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DatabaseEventNotification"));
					}
				}
			}
		}
		#endregion
		#region DatabaseOption
		/// <summary>
		/// The count of DatabaseOption
		/// </summary>
		[AstXNameBindingAttribute("DatabaseOptions",PropertyRole.None,SchemaType.Element)]
		public int DatabaseOption
		{
			get
			{
				return _databaseOption;
			}
			set
			{
				// The XML binding names the element DatabaseOptions, while the notifications below
				// use DatabaseOption. Listeners must match the property name, not the element
				// name.
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					_countSetDatabaseOption++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_databaseOption != value)
							_isDatabaseOptionExplicitlySet = true;
						_databaseOption = value;
						return;
					}
					if(_databaseOption != value)
					{
						int old = _databaseOption;
						_databaseOption = value;
						_isDatabaseOptionExplicitlySet = true;
						// The plural element name from the binding does not appear here, so a
						// handler keyed on DatabaseOptions would never see this change.
						this.VulcanOnPropertyChanged("DatabaseOption", old, _databaseOption);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DatabaseOption"));
					}
				}
			}
		}
		#endregion
		#region DataCompressionOption
		/// <summary>
		/// The count of DataCompressionOption
		/// </summary>
		[AstXNameBindingAttribute("DataCompressionOption",PropertyRole.None,SchemaType.Element)]
		public int DataCompressionOption
		{
			get
			{
				return _dataCompressionOption;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// As with the other counts, the counter for DataCompressionOption rises even
					// when the written value equals the current one.
					_countSetDataCompressionOption++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_dataCompressionOption != value)
							_isDataCompressionOptionExplicitlySet = true;
						_dataCompressionOption = value;
						return;
					}
					if(_dataCompressionOption != value)
					{
						int old = _dataCompressionOption;
						_dataCompressionOption = value;
						_isDataCompressionOptionExplicitlySet = true;
						// Notifications run after the field and flag are settled, so an exception
						// thrown by a handler leaves the new count and the explicit flag in place.
						this.VulcanOnPropertyChanged("DataCompressionOption", old, _dataCompressionOption);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DataCompressionOption"));
					}
				}
			}
		}
		#endregion
		#region Default
		/// <summary>
		/// The count of Default
		/// </summary>
		[AstXNameBindingAttribute("Default",PropertyRole.None,SchemaType.Element)]
		public int Default
		{
			get
			{
				return _default;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// Default is a count like the others, not a default value. The setter treats
					// it exactly like its siblings, with no special handling of its name.
					_countSetDefault++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_default != value)
							_isDefaultExplicitlySet = true;
						_default = value;
						return;
					}
					if(_default != value)
					{
						int old = _default;
						_default = value;
						_isDefaultExplicitlySet = true;
						// Trace: the field holds 0 and 2 is written with notifications on. Old is
						// 0, the field becomes 2, the flag is set, and
						// VulcanOnPropertyChanged("Default", 0, 2) runs before the target is told.
						this.VulcanOnPropertyChanged("Default", old, _default);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Default"));
					}
				}
			}
		}
		#endregion
		#region DefaultConstraint
		/// <summary>
		/// The count of DefaultConstraint
		/// </summary>
		[AstXNameBindingAttribute("DefaultConstraint",PropertyRole.None,SchemaType.Element)]
		public int DefaultConstraint
		{
			get
			{
				return _defaultConstraint;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// DefaultConstraint keeps its own counter and flag, separate from Default
					// above, so writes to one never mark the other.
					_countSetDefaultConstraint++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_defaultConstraint != value)
							_isDefaultConstraintExplicitlySet = true;
						_defaultConstraint = value;
						return;
					}
					if(_defaultConstraint != value)
					{
						int old = _defaultConstraint;
						_defaultConstraint = value;
						_isDefaultConstraintExplicitlySet = true;
						// The flag is set before this call, so a handler asking whether
						// DefaultConstraint was set explicitly gets true.
						this.VulcanOnPropertyChanged("DefaultConstraint", old, _defaultConstraint);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DefaultConstraint"));
					}
				}
			}
		}
		#endregion
		#region DmlTrigger
		/// <summary>
		/// The count of DmlTrigger
		/// </summary>
		[AstXNameBindingAttribute("DmlTrigger",PropertyRole.None,SchemaType.Element)]
		public int DmlTrigger
		{
			get
			{
				return _dmlTrigger;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// With the override on, even a read-only node reaches this increment and the
					// rest of the setter, notifications included.
					_countSetDmlTrigger++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_dmlTrigger != value)
							_isDmlTriggerExplicitlySet = true;
						_dmlTrigger = value;
						return;
					}
					if(_dmlTrigger != value)
					{
						int old = _dmlTrigger;
						_dmlTrigger = value;
						_isDmlTriggerExplicitlySet = true;
						this.VulcanOnPropertyChanged("DmlTrigger", old, _dmlTrigger);
						// The target check is repeated for each change rather than cached, so
						// attaching or removing a target takes effect on the next write.
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DmlTrigger"));
					}
				}
			}
		}
		#endregion
		#region DynamicColumnSource
		/// <summary>
		/// The count of DynamicColumnSource
		/// </summary>
		[AstXNameBindingAttribute("DynamicColumnSource",PropertyRole.None,SchemaType.Element)]
		public int DynamicColumnSource
		{
			get
			{
				return _dynamicColumnSource;
			}
			set
			{
				if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !this.IsAstNodeReadOnly)
				{
					// This is the last count handled here; like every other, its counter tracks
					// accepted writes rather than distinct values.
					_countSetDynamicColumnSource++;
					if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
					{
						if (_dynamicColumnSource != value)
							_isDynamicColumnSourceExplicitlySet = true;
						// The fast path stores the value without comparing first, which is
						// harmless for an int but means no event will ever describe this write.
						_dynamicColumnSource = value;
						return;
					}
					if(_dynamicColumnSource != value)
					{
						int old = _dynamicColumnSource;
						_dynamicColumnSource = value;
						_isDynamicColumnSourceExplicitlySet = true;
						// The old count passed here is the value captured just before assignment,
						// so handlers can compute the difference, for example from 4 to 6 a rise
						// of 2.
						this.VulcanOnPropertyChanged("DynamicColumnSource", old, _dynamicColumnSource);
						if (PropertyChangeNotificationTarget != null)
							PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("DynamicColumnSource"));
					}
				}
			}
		}
		#endregion
	}
	#endregion
}
