/*
 * Gives the ObjectCounts AST node a run of int count properties. Each is bound by AstXNameBinding
 * to an XML element of the same name, except ServerOption, which binds to ServerOptions. Every
 * setter follows one pattern: it goes ahead only when the node is writable or the static override
 * flag is on, and it bumps a per-property set counter. It then either stores the value quietly
 * when the change infrastructure is disabled or, on a real change, keeps the old value, stores the
 * new one, marks the property explicitly set and raises two notifications in a fixed order.
 * Nothing here clears the explicit-set flags or the set counters, so other code can read them to
 * tell assigned counts from untouched ones.
 */
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.ComponentModel.Design;
    using global::System.Diagnostics;
    using global::System.Reflection;
    using global::System.Windows;
    using global::System.Runtime.CompilerServices;
    using global::System.Text.RegularExpressions;
    using global::System.Xml;
    using global::System.Windows.Markup;
    using global::System.Xml.Linq;
    using global::System.Xml.Serialization;
    using global::Ixvatro.Flow.FlowFramework;
    using global::Ixvatro.Flow.FlowFramework.Markup;
    using global::Ixvatro.Utility.ComponentModel;

    public partial class ObjectCounts : AstNode
    {
        /// <summary>
        /// The attribute ties this count to the ServerAuditSpecification element name; every count
        /// below uses the same form, with PropertyRole.Normal and SchemaType.Element.
        /// </summary>
        [AstXNameBinding("ServerAuditSpecification", PropertyRole.Normal, SchemaType.Element, false)]
        public int ServerAuditSpecification
        {
            get
            {
                // Reading has no side effects, with no counter, flag or event, so handlers can
                // read any of these properties while a notification is in progress.
                return _serverAuditSpecification;
            }
            set
            {
                // A write goes ahead only when the node is not read-only or the static override is
                // on. Otherwise the assignment is dropped without an exception, and not even the
                // set counter moves.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter rises on each write that passes the guard, including writes of
                    // the value already held, so it counts attempts rather than changes. Assigning
                    // 4 twice raises it by two but fires events at most once.
                    _countSetServerAuditSpecification++;
                    // With the change infrastructure disabled, no notification is raised; only the
                    // field and the explicit-set flag can change.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // The flag is raised only for a differing value. Assigning the value
                        // already stored in quiet mode leaves the flag as it was.
                        if (_serverAuditSpecification != value) _isServerAuditSpecificationExplicitlySet = true;
                        _serverAuditSpecification = value;
                    }
                    else if (_serverAuditSpecification != value)
                    {
                        // The old value must be kept before the store because
                        // VulcanOnPropertyChanged receives both values: holding 2 and assigning 7
                        // passes ("ServerAuditSpecification", 2, 7).
                        int oldValue = _serverAuditSpecification;
                        _serverAuditSpecification = value;
                            _isServerAuditSpecificationExplicitlySet = true;
                            // Field and flag are already updated here, so a handler that reads the
                            // property sees the new value and an explicit-set state.
                            VulcanOnPropertyChanged("ServerAuditSpecification", oldValue, _serverAuditSpecification);
                        // The second notification goes out only when a target is attached, comes
                        // after the first, and carries only the property name, not the values.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ServerAuditSpecification")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("ServerDdlTrigger", PropertyRole.Normal, SchemaType.Element, false)]
        public int ServerDdlTrigger
        {
            get
            {
                // Returns the field as stored; no default or fallback is computed on read.
                return _serverDdlTrigger;
            }
            set
            {
                // The override flag is static on VulcanNotifyPropertyChanged, so turning it on
                // lifts the read-only guard for every node at once, not just this one.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // This increment comes before any equality check. If the flag started false, a
                    // positive counter with the flag still false means every accepted write
                    // repeated the held value.
                    _countSetServerDdlTrigger++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_serverDdlTrigger != value) _isServerDdlTriggerExplicitlySet = true;
                        _serverDdlTrigger = value;
                    }
                    else if (_serverDdlTrigger != value)
                    {
                        // Reached only on a real change with notifications enabled. In this mode
                        // an equal value changes nothing but the counter.
                        int oldValue = _serverDdlTrigger;
                        _serverDdlTrigger = value;
                            _isServerDdlTriggerExplicitlySet = true;
                            // The name passed matches both the property and its bound element
                            // name.
                            VulcanOnPropertyChanged("ServerDdlTrigger", oldValue, _serverDdlTrigger);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ServerDdlTrigger")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("ServerEventNotification", PropertyRole.Normal, SchemaType.Element, false)]
        public int ServerEventNotification
        {
            get
            {
                return _serverEventNotification;
            }
            set
            {
                // Both conditions are read afresh on each write, so toggling IsAstNodeReadOnly or
                // the override takes effect on the very next assignment.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetServerEventNotification++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_serverEventNotification != value) _isServerEventNotificationExplicitlySet = true;
                        // In quiet mode the store happens even for an equal value, which leaves an
                        // int unchanged; the comparison above only decides the flag.
                        _serverEventNotification = value;
                    }
                    else if (_serverEventNotification != value)
                    {
                        // Example: holding 0 and assigning 3 raises the counter by one, stores 3,
                        // sets the flag and calls VulcanOnPropertyChanged with (0, 3), then tells
                        // the target if one is attached. Assigning 3 again only bumps the counter.
                        int oldValue = _serverEventNotification;
                        _serverEventNotification = value;
                            _isServerEventNotificationExplicitlySet = true;
                            VulcanOnPropertyChanged("ServerEventNotification", oldValue, _serverEventNotification);
                        // A null target is skipped. By then the first notification has already
                        // been raised, so the node's own handling never depends on a target being
                        // present.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ServerEventNotification")); 
                    }
                }
            }
        }
        
        /// <summary>
        /// The element name is the plural ServerOptions, while the property and the name passed to
        /// both notifications are ServerOption. Code that matches change events by name must use
        /// ServerOption.
        /// </summary>
        [AstXNameBinding("ServerOptions", PropertyRole.Normal, SchemaType.Element, false)]
        public int ServerOption
        {
            get
            {
                // The getter is bound through the ServerOptions element but returns the same field
                // the setter writes.
                return _serverOption;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetServerOption++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_serverOption != value) _isServerOptionExplicitlySet = true;
                        _serverOption = value;
                    }
                    else if (_serverOption != value)
                    {
                        int oldValue = _serverOption;
                        _serverOption = value;
                            _isServerOptionExplicitlySet = true;
                            // Passes ServerOption, not the bound element name ServerOptions.
                            VulcanOnPropertyChanged("ServerOption", oldValue, _serverOption);
                        // The PropertyChangedEventArgs also names ServerOption, so both
                        // notifications agree with each other.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ServerOption")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("ServerRoleMembership", PropertyRole.Normal, SchemaType.Element, false)]
        public int ServerRoleMembership
        {
            get
            {
                return _serverRoleMembership;
            }
            set
            {
                // A write blocked here leaves field, counter and flag untouched, so the node keeps
                // no trace of the attempt.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetServerRoleMembership++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Quiet-mode writes still mark a differing value as explicitly set, so the
                        // flag gives the same result whether or not events were enabled.
                        if (_serverRoleMembership != value) _isServerRoleMembershipExplicitlySet = true;
                        _serverRoleMembership = value;
                    }
                    else if (_serverRoleMembership != value)
                    {
                        int oldValue = _serverRoleMembership;
                        _serverRoleMembership = value;
                            _isServerRoleMembershipExplicitlySet = true;
                            // Called before the target notification, so the node's own change
                            // handling runs before any external target hears of the change.
                            VulcanOnPropertyChanged("ServerRoleMembership", oldValue, _serverRoleMembership);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ServerRoleMembership")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("Service", PropertyRole.Normal, SchemaType.Element, false)]
        public int Service
        {
            get
            {
                return _service;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Inside a loop, repeated assignments raise this counter on each pass even
                    // when the value never changes.
                    _countSetService++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_service != value) _isServiceExplicitlySet = true;
                        _service = value;
                    }
                    else if (_service != value)
                    {
                        // The local copy is needed because the field is overwritten on the next
                        // line, before the notification is built.
                        int oldValue = _service;
                        _service = value;
                            _isServiceExplicitlySet = true;
                            // Any int is accepted, negative ones included; no range check runs
                            // before the value reaches the notification.
                            VulcanOnPropertyChanged("Service", oldValue, _service);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Service")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("Signature", PropertyRole.Normal, SchemaType.Element, false)]
        public int Signature
        {
            get
            {
                // Returns the count as last stored, or the field's initial value if no accepted
                // write has happened.
                return _signature;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetSignature++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Example in quiet mode: holding 1, assigning 1 leaves the flag as it was,
                        // and assigning 2 sets it. Assigning 1 afterwards keeps it set, since
                        // nothing here resets the flag.
                        if (_signature != value) _isSignatureExplicitlySet = true;
                        _signature = value;
                    }
                    else if (_signature != value)
                    {
                        int oldValue = _signature;
                        _signature = value;
                            // The flag is set before the first notification. If
                            // VulcanOnPropertyChanged throws, field and flag stay updated and the
                            // target notification on the next line does not run.
                            _isSignatureExplicitlySet = true;
                            VulcanOnPropertyChanged("Signature", oldValue, _signature);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Signature")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("SignatureEncryptionMechanism", PropertyRole.Normal, SchemaType.Element, false)]
        public int SignatureEncryptionMechanism
        {
            get
            {
                return _signatureEncryptionMechanism;
            }
            set
            {
                // Same guard as the counts above: the node is writable, or the global override is
                // on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetSignatureEncryptionMechanism++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Only the flag depends on the comparison here; the store on the next line
                        // runs either way.
                        if (_signatureEncryptionMechanism != value) _isSignatureEncryptionMechanismExplicitlySet = true;
                        _signatureEncryptionMechanism = value;
                    }
                    else if (_signatureEncryptionMechanism != value)
                    {
                        int oldValue = _signatureEncryptionMechanism;
                        // Stored before either notification so that code reacting to the change
                        // reads the new value.
                        _signatureEncryptionMechanism = value;
                            _isSignatureEncryptionMechanismExplicitlySet = true;
                            VulcanOnPropertyChanged("SignatureEncryptionMechanism", oldValue, _signatureEncryptionMechanism);
                        // A fresh PropertyChangedEventArgs is built for each change. It names the
                        // property but carries no old or new value, so a target that needs them
                        // must read the property itself.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SignatureEncryptionMechanism")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("SimpleColumn", PropertyRole.Normal, SchemaType.Element, false)]
        public int SimpleColumn
        {
            get
            {
                return _simpleColumn;
            }
            set
            {
                // Read-only checking is per node through IsAstNodeReadOnly, while the override is
                // shared by all nodes.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetSimpleColumn++;
                    // DisableAllChangedEventInfrastructure is static, so while it is on it
                    // silences notifications for every property on every node. This setter raises
                    // nothing later for changes made during that time.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_simpleColumn != value) _isSimpleColumnExplicitlySet = true;
                        _simpleColumn = value;
                    }
                    else if (_simpleColumn != value)
                    {
                        // Example: values 5, 5, 6 written in turn to a field holding 5 raise the
                        // counter by three but produce one change, passed as (5, 6).
                        int oldValue = _simpleColumn;
                        _simpleColumn = value;
                            _isSimpleColumnExplicitlySet = true;
                            VulcanOnPropertyChanged("SimpleColumn", oldValue, _simpleColumn);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SimpleColumn")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("SoapMethodSpecification", PropertyRole.Normal, SchemaType.Element, false)]
        public int SoapMethodSpecification
        {
            get
            {
                return _soapMethodSpecification;
            }
            set
            {
                // When the guard fails, the setter returns without touching any state and gives
                // the caller no sign that the write was ignored.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetSoapMethodSpecification++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Writing 0 over 0 in quiet mode leaves the flag unchanged, the same as
                        // any other equal write.
                        if (_soapMethodSpecification != value) _isSoapMethodSpecificationExplicitlySet = true;
                        _soapMethodSpecification = value;
                    }
                    else if (_soapMethodSpecification != value)
                    {
                        int oldValue = _soapMethodSpecification;
                        _soapMethodSpecification = value;
                            // Marked explicitly set only after a real change, so in this branch
                            // the flag and the first notification go together.
                            _isSoapMethodSpecificationExplicitlySet = true;
                            VulcanOnPropertyChanged("SoapMethodSpecification", oldValue, _soapMethodSpecification);
                        // The target receives this node as the sender, so a single target shared
                        // by several nodes can tell them apart.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SoapMethodSpecification")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("SpatialIndex", PropertyRole.Normal, SchemaType.Element, false)]
        public int SpatialIndex
        {
            get
            {
                // The getter ignores the read-only state; only writes are guarded.
                return _spatialIndex;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counted before the branch, so quiet-mode and notifying writes add to the
                    // same counter.
                    _countSetSpatialIndex++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Example: holding 10 in quiet mode and assigning 12 sets the flag and
                        // stores 12 with no event; a later notifying write of 12 then counts but
                        // raises nothing.
                        if (_spatialIndex != value) _isSpatialIndexExplicitlySet = true;
                        _spatialIndex = value;
                    }
                    else if (_spatialIndex != value)
                    {
                        int oldValue = _spatialIndex;
                        _spatialIndex = value;
                            _isSpatialIndexExplicitlySet = true;
                            // The old value passed is the one held just before this write, not the
                            // value at the time the flag was first set.
                            VulcanOnPropertyChanged("SpatialIndex", oldValue, _spatialIndex);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SpatialIndex")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("Statistic", PropertyRole.Normal, SchemaType.Element, false)]
        public int Statistic
        {
            get
            {
                return _statistic;
            }
            set
            {
                // When the override is on, even a read-only node takes the write and raises the
                // usual notifications.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetStatistic++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Quiet mode gives up the change events but keeps the explicit-set
                        // tracking consistent with the notifying branch.
                        if (_statistic != value) _isStatisticExplicitlySet = true;
                        _statistic = value;
                    }
                    else if (_statistic != value)
                    {
                        // Both branches assign the field; they differ only in whether
                        // notifications follow and in where the equality test sits.
                        int oldValue = _statistic;
                        _statistic = value;
                            _isStatisticExplicitlySet = true;
                            VulcanOnPropertyChanged("Statistic", oldValue, _statistic);
                        // Checked just before use, so a target attached or removed by the first
                        // notification's handler is honoured here.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Statistic")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("SubroutineParameter", PropertyRole.Normal, SchemaType.Element, false)]
        public int SubroutineParameter
        {
            get
            {
                return _subroutineParameter;
            }
            set
            {
                // The first check is the static override, so when it is on the node's read-only
                // state is not consulted at all.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetSubroutineParameter++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // Raising the flag here without an event means a listener can miss a
                        // change that the flag still records.
                        if (_subroutineParameter != value) _isSubroutineParameterExplicitlySet = true;
                        _subroutineParameter = value;
                    }
                    else if (_subroutineParameter != value)
                    {
                        int oldValue = _subroutineParameter;
                        _subroutineParameter = value;
                            _isSubroutineParameterExplicitlySet = true;
                            // Example: holding 7 and assigning -1 passes (7, -1); negative counts
                            // are stored like any other int.
                            VulcanOnPropertyChanged("SubroutineParameter", oldValue, _subroutineParameter);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SubroutineParameter")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("SymmetricKey", PropertyRole.Normal, SchemaType.Element, false)]
        public int SymmetricKey
        {
            get
            {
                // Plain field read; the count is not recomputed from anything else on the node.
                return _symmetricKey;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter keeps growing across both modes and is never reset by this
                    // setter.
                    _countSetSymmetricKey++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_symmetricKey != value) _isSymmetricKeyExplicitlySet = true;
                        _symmetricKey = value;
                    }
                    else if (_symmetricKey != value)
                    {
                        int oldValue = _symmetricKey;
                        // The store happens before the flag and the notifications, in the same
                        // order as every property in this class.
                        _symmetricKey = value;
                            _isSymmetricKeyExplicitlySet = true;
                            VulcanOnPropertyChanged("SymmetricKey", oldValue, _symmetricKey);
                        // Only the name reaches the target; it must read SymmetricKey again for
                        // the new value.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SymmetricKey")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("SymmetricKeyEncryptionPassword", PropertyRole.Normal, SchemaType.Element, false)]
        public int SymmetricKeyEncryptionPassword
        {
            get
            {
                return _symmetricKeyEncryptionPassword;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Every accepted write counts, including a write of the value already held.
                    _countSetSymmetricKeyEncryptionPassword++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_symmetricKeyEncryptionPassword != value) _isSymmetricKeyEncryptionPasswordExplicitlySet = true;
                        // Same quiet-mode path: the value is stored, the flag is set only on a
                        // difference, and no event follows.
                        _symmetricKeyEncryptionPassword = value;
                    }
                    else if (_symmetricKeyEncryptionPassword != value)
                    {
                        int oldValue = _symmetricKeyEncryptionPassword;
                        _symmetricKeyEncryptionPassword = value;
                            _isSymmetricKeyEncryptionPasswordExplicitlySet = true;
                            // The old and new values differ whenever this call is reached, because
                            // the branch requires a change.
                            VulcanOnPropertyChanged("SymmetricKeyEncryptionPassword", oldValue, _symmetricKeyEncryptionPassword);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SymmetricKeyEncryptionPassword")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("Synonym", PropertyRole.Normal, SchemaType.Element, false)]
        public int Synonym
        {
            get
            {
                // Returns the stored Synonym count without side effects.
                return _synonym;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Example: three accepted writes of 2 to a field holding 2 leave the counter
                    // three higher, the value 2, and no notification.
                    _countSetSynonym++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_synonym != value) _isSynonymExplicitlySet = true;
                        _synonym = value;
                    }
                    else if (_synonym != value)
                    {
                        int oldValue = _synonym;
                        // Overwritten only after oldValue has kept the previous count for the
                        // notification.
                        _synonym = value;
                            _isSynonymExplicitlySet = true;
                            VulcanOnPropertyChanged("Synonym", oldValue, _synonym);
                        // This notification is the same as for every other property, apart from
                        // the name it carries.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Synonym")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("Table", PropertyRole.Normal, SchemaType.Element, false)]
        public int Table
        {
            get
            {
                return _table;
            }
            set
            {
                // A failed guard drops the write before the counter, so blocked writes are not
                // counted.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetTable++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_table != value) _isTableExplicitlySet = true;
                        // Equal writes store the same value again in quiet mode without any
                        // visible effect.
                        _table = value;
                    }
                    else if (_table != value)
                    {
                        int oldValue = _table;
                        _table = value;
                            _isTableExplicitlySet = true;
                            // Example: holding 100 and assigning 101 passes ("Table", 100, 101) to
                            // VulcanOnPropertyChanged.
                            VulcanOnPropertyChanged("Table", oldValue, _table);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Table")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("TableType", PropertyRole.Normal, SchemaType.Element, false)]
        public int TableType
        {
            get
            {
                return _tableType;
            }
            set
            {
                // The guard is checked per write; turning the override on afterwards does not
                // apply writes that were blocked earlier.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetTableType++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In quiet mode a change is recorded only through the flag, with no old
                        // value kept anywhere.
                        if (_tableType != value) _isTableTypeExplicitlySet = true;
                        _tableType = value;
                    }
                    else if (_tableType != value)
                    {
                        int oldValue = _tableType;
                        _tableType = value;
                            _isTableTypeExplicitlySet = true;
                            // The flag is already true here, so handlers that check the
                            // explicit-set state see this write as explicit.
                            VulcanOnPropertyChanged("TableType", oldValue, _tableType);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TableType")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("TableTypeCheckConstraint", PropertyRole.Normal, SchemaType.Element, false)]
        public int TableTypeCheckConstraint
        {
            get
            {
                return _tableTypeCheckConstraint;
            }
            set
            {
                // Same guard as every count in this class; an ignored write gives no feedback.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetTableTypeCheckConstraint++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // The flag is set once and stays set in both branches; assigning the
                        // starting value back does not clear it.
                        if (_tableTypeCheckConstraint != value) _isTableTypeCheckConstraintExplicitlySet = true;
                        _tableTypeCheckConstraint = value;
                    }
                    else if (_tableTypeCheckConstraint != value)
                    {
                        int oldValue = _tableTypeCheckConstraint;
                        _tableTypeCheckConstraint = value;
                            _isTableTypeCheckConstraintExplicitlySet = true;
                            // The property name passed here also matches its bound element name,
                            // TableTypeCheckConstraint.
                            VulcanOnPropertyChanged("TableTypeCheckConstraint", oldValue, _tableTypeCheckConstraint);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TableTypeCheckConstraint")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("TableTypeComputedColumn", PropertyRole.Normal, SchemaType.Element, false)]
        public int TableTypeComputedColumn
        {
            get
            {
                return _tableTypeComputedColumn;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter can only rise; nothing in this setter decrements or resets it.
                    _countSetTableTypeComputedColumn++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_tableTypeComputedColumn != value) _isTableTypeComputedColumnExplicitlySet = true;
                        // Stored in quiet mode whether or not it differs, with no notification.
                        _tableTypeComputedColumn = value;
                    }
                    else if (_tableTypeComputedColumn != value)
                    {
                        int oldValue = _tableTypeComputedColumn;
                        _tableTypeComputedColumn = value;
                            _isTableTypeComputedColumnExplicitlySet = true;
                            // Example: holding 4 and assigning 0 passes (4, 0); a count of zero is
                            // an ordinary value here.
                            VulcanOnPropertyChanged("TableTypeComputedColumn", oldValue, _tableTypeComputedColumn);
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TableTypeComputedColumn")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("TableTypeDefaultConstraint", PropertyRole.Normal, SchemaType.Element, false)]
        public int TableTypeDefaultConstraint
        {
            get
            {
                return _tableTypeDefaultConstraint;
            }
            set
            {
                // Allowed when the node is writable, or for any node while the override flag is
                // on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetTableTypeDefaultConstraint++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // The comparison uses int equality, so only a different number sets the
                        // flag.
                        if (_tableTypeDefaultConstraint != value) _isTableTypeDefaultConstraintExplicitlySet = true;
                        _tableTypeDefaultConstraint = value;
                    }
                    else if (_tableTypeDefaultConstraint != value)
                    {
                        int oldValue = _tableTypeDefaultConstraint;
                        _tableTypeDefaultConstraint = value;
                            _isTableTypeDefaultConstraintExplicitlySet = true;
                            VulcanOnPropertyChanged("TableTypeDefaultConstraint", oldValue, _tableTypeDefaultConstraint);
                        // Raised only if a target is attached, after the node's own
                        // VulcanOnPropertyChanged call.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TableTypeDefaultConstraint")); 
                    }
                }
            }
        }
        
        [AstXNameBinding("TableTypeIndexedColumnSpecification", PropertyRole.Normal, SchemaType.Element, false)]
        public int TableTypeIndexedColumnSpecification
        {
            get
            {
                // Returns the last accepted value; a blocked write leaves the earlier value
                // readable.
                return _tableTypeIndexedColumnSpecification;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counted before either branch, as in every setter in this class, so the
                    // counter reflects accepted attempts.
                    _countSetTableTypeIndexedColumnSpecification++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // A quiet-mode change still marks this count explicitly set, in step with
                        // the notifying branch.
                        if (_tableTypeIndexedColumnSpecification != value) _isTableTypeIndexedColumnSpecificationExplicitlySet = true;
                        _tableTypeIndexedColumnSpecification = value;
                    }
                    else if (_tableTypeIndexedColumnSpecification != value)
                    {
                        // Example: holding 9 and assigning 11 stores 11, sets the flag and passes
                        // (9, 11) before any target is told.
                        int oldValue = _tableTypeIndexedColumnSpecification;
                        _tableTypeIndexedColumnSpecification = value;
                            _isTableTypeIndexedColumnSpecificationExplicitlySet = true;
                            VulcanOnPropertyChanged("TableTypeIndexedColumnSpecification", oldValue, _tableTypeIndexedColumnSpecification);
                        // Sends this node and the property name to the target; the values must be
                        // read back from the property.
                        if (PropertyChangeNotificationTarget != null) PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("TableTypeIndexedColumnSpecification")); 
                    }
                }
            }
        }
    }
}
