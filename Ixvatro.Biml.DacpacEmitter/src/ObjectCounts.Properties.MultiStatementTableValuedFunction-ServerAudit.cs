/*
 * Holds integer counts on an ObjectCounts AST node, one per object kind from multi-statement
 * table-valued functions to server audits, each bound to a markup attribute of the same name.
 * Every setter follows one protocol. A write is accepted only when the node is not read-only or
 * the global override is on. Each accepted write bumps a per-property set counter, and a change of
 * value marks the property as explicitly set. With change events globally disabled the value is
 * stored silently; otherwise a real change goes to the base class with old and new values, then to
 * any attached notification target.
 */
#pragma warning disable 1591

namespace Ixvatro.Biml.DacpacEmitter.Model
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Ixvatro.Biml;
    using Ixvatro.Utility;
    using Ixvatro.Utility.ComponentModel;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Utility.Logging;
    using Ixvatro.Flow.FlowFramework;
    using Ixvatro.Flow.FlowFramework.Markup;

    public partial class ObjectCounts : AstNode
    {
        
        /// <summary>
        /// The getter only returns the stored count, so reads never touch the set counter or the
        /// explicit flag; all bookkeeping happens in the setter.
        /// </summary>
        [AstXNameBinding(@"MultiStatementTableValuedFunction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int MultiStatementTableValuedFunction
        {
            get
            {
                return _multiStatementTableValuedFunction;
            }
            set
            {
                // A write to a read-only node is dropped without an exception when the override is
                // off, leaving value, counter and flag untouched. The override is tested first, so
                // IsAstNodeReadOnly is not read while the override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The counter rises on every accepted write, even one that assigns the current
                    // value. Assigning 4 when the count already holds 4 moves the counter from,
                    // say, 2 to 3 while nothing else changes.
                    _countSetMultiStatementTableValuedFunction = (_countSetMultiStatementTableValuedFunction + 1);
                    // With the global event switch on, this branch stores the value and returns
                    // before any notification code runs, so no listener learns of the change.
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        // Even on the silent path the explicit flag is raised only by a real
                        // change, so the flag means the same thing in both branches.
                        if ((_multiStatementTableValuedFunction != value))
                        {
                            _isMultiStatementTableValuedFunctionExplicitlySet = true;
                        }
                        // Assigning without a check is harmless here, because an equal int leaves
                        // the stored count as it was.
                        _multiStatementTableValuedFunction = value;
                        return;
                    }
                    // Set if different
                    if ((_multiStatementTableValuedFunction != value))
                    {
                        // The old value must be captured before the field is overwritten;
                        // otherwise the base class would receive the new value as both old and
                        // new.
                        int oldValue = _multiStatementTableValuedFunction;
                        _multiStatementTableValuedFunction = value;
                        // The flag is raised before the base notification, so any handler that
                        // runs from it already sees the property as explicitly set.
                        _isMultiStatementTableValuedFunctionExplicitlySet = true;
                        base.VulcanOnPropertyChanged("MultiStatementTableValuedFunction", oldValue, _multiStatementTableValuedFunction);
                        // The notification target is optional; when none is attached, only the
                        // base-class notification is raised for this change.
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("MultiStatementTableValuedFunction"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Worked example: on a writable node holding 0 with events enabled, assigning 2 raises the
        /// counter by one, sets the explicit flag and reports old 0 and new 2 under the name
        /// "PartitionFunction".
        /// </summary>
        [AstXNameBinding(@"PartitionFunction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int PartitionFunction
        {
            get
            {
                return _partitionFunction;
            }
            set
            {
                // Same guard as every other count: the write goes through if the framework-wide
                // override is on, or if this node is not read-only.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The counter is bumped before the branch is chosen, so it counts writes on
                    // both the silent path and the notifying path.
                    _countSetPartitionFunction = (_countSetPartitionFunction + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_partitionFunction != value))
                        {
                            _isPartitionFunctionExplicitlySet = true;
                        }
                        _partitionFunction = value;
                        return;
                    }
                    // Set if different
                    if ((_partitionFunction != value))
                    {
                        // Only a value that differs reaches this block, so repeated assignments of
                        // the same number raise no events at all.
                        int oldValue = _partitionFunction;
                        _partitionFunction = value;
                        _isPartitionFunctionExplicitlySet = true;
                        base.VulcanOnPropertyChanged("PartitionFunction", oldValue, _partitionFunction);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The singleton notification always comes after the base notification,
                            // and only when the value really changed.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("PartitionFunction"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Binds PartitionScheme to the markup attribute of the same name with role Explict and
        /// schema type Attribute. Renaming the property means changing this string and both
        /// notification names below in step.
        /// </summary>
        [AstXNameBinding(@"PartitionScheme", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int PartitionScheme
        {
            get
            {
                return _partitionScheme;
            }
            set
            {
                // Both guard inputs are read on every write. Toggling
                // OverrideReadOnlyFrameworkItems therefore changes at once whether writes to
                // read-only nodes take effect.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    _countSetPartitionScheme = (_countSetPartitionScheme + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        // On the silent path a change still marks the property as explicitly set,
                        // even though no event is raised.
                        if ((_partitionScheme != value))
                        {
                            _isPartitionSchemeExplicitlySet = true;
                        }
                        _partitionScheme = value;
                        return;
                    }
                    // Set if different
                    if ((_partitionScheme != value))
                    {
                        int oldValue = _partitionScheme;
                        _partitionScheme = value;
                        _isPartitionSchemeExplicitlySet = true;
                        // The base receives the property name with the old and new counts, in that
                        // order.
                        base.VulcanOnPropertyChanged("PartitionScheme", oldValue, _partitionScheme);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("PartitionScheme"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Silent-path example: with change events disabled and a count of 7, assigning 7 bumps the
        /// counter but leaves the flag alone. Assigning 9 then stores 9 and sets the flag. No
        /// notification is raised in either case.
        /// </summary>
        [AstXNameBinding(@"PartitionValue", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int PartitionValue
        {
            get
            {
                return _partitionValue;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Because the counter rises on writes that change nothing, it can exceed the
                    // number of distinct values the property has held.
                    _countSetPartitionValue = (_countSetPartitionValue + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_partitionValue != value))
                        {
                            _isPartitionValueExplicitlySet = true;
                        }
                        _partitionValue = value;
                        return;
                    }
                    // Set if different
                    if ((_partitionValue != value))
                    {
                        // The prior value is kept in a local so it can be passed to the base
                        // notification after the field holds the new one.
                        int oldValue = _partitionValue;
                        _partitionValue = value;
                        _isPartitionValueExplicitlySet = true;
                        base.VulcanOnPropertyChanged("PartitionValue", oldValue, _partitionValue);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The event args carry only the property name, so a listener on the
                            // target must read PartitionValue back to learn the new count.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("PartitionValue"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// PrimaryKeyConstraint reads straight from its backing field; the setter below decides
        /// whether and how that field changes.
        /// </summary>
        [AstXNameBinding(@"PrimaryKeyConstraint", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int PrimaryKeyConstraint
        {
            get
            {
                return _primaryKeyConstraint;
            }
            set
            {
                // When the node is read-only and the override is off, this setter returns without
                // effect. The caller cannot tell from the call alone that the write was ignored,
                // but reading the property back shows whether it took.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    _countSetPrimaryKeyConstraint = (_countSetPrimaryKeyConstraint + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_primaryKeyConstraint != value))
                        {
                            _isPrimaryKeyConstraintExplicitlySet = true;
                        }
                        _primaryKeyConstraint = value;
                        // The early return keeps the silent path out of the change check below,
                        // which would otherwise raise events despite the global switch.
                        return;
                    }
                    // Set if different
                    if ((_primaryKeyConstraint != value))
                    {
                        int oldValue = _primaryKeyConstraint;
                        _primaryKeyConstraint = value;
                        _isPrimaryKeyConstraintExplicitlySet = true;
                        // Here the base class hears of the change before the singleton target, the
                        // same order used by every count on this node.
                        base.VulcanOnPropertyChanged("PrimaryKeyConstraint", oldValue, _primaryKeyConstraint);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("PrimaryKeyConstraint"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The set counter and the explicit flag answer different questions for Procedure. The
        /// counter records how many writes were accepted; the flag records whether any of them
        /// changed the value. No code in this setter ever clears the flag.
        /// </summary>
        [AstXNameBinding(@"Procedure", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Procedure
        {
            get
            {
                return _procedure;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Counting happens only inside the guard, so writes blocked by the read-only
                    // check leave the counter unchanged.
                    _countSetProcedure = (_countSetProcedure + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_procedure != value))
                        {
                            _isProcedureExplicitlySet = true;
                        }
                        _procedure = value;
                        return;
                    }
                    // Set if different
                    if ((_procedure != value))
                    {
                        // Only a write of a new number gets this far; an equal number skips the
                        // block, so old and new values passed on always differ.
                        int oldValue = _procedure;
                        _procedure = value;
                        _isProcedureExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Procedure", oldValue, _procedure);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The event names "Procedure", the same string used in the binding
                            // attribute and the base notification.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Procedure"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Trace on a writable node with events enabled and Queue holding 1: assigning 1 and then 3
        /// raises the counter twice, leaves the flag true after the second write, and raises one
        /// base notification with old 1 and new 3.
        /// </summary>
        [AstXNameBinding(@"Queue", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Queue
        {
            get
            {
                return _queue;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Each write accepted by the guard adds exactly one to the counter, whatever
                    // the value.
                    _countSetQueue = (_countSetQueue + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_queue != value))
                        {
                            _isQueueExplicitlySet = true;
                        }
                        _queue = value;
                        return;
                    }
                    // Set if different
                    if ((_queue != value))
                    {
                        // Capturing the old value first lets the base notification report what the
                        // count was just before this write.
                        int oldValue = _queue;
                        _queue = value;
                        _isQueueExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Queue", oldValue, _queue);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // If the target is attached, it is told of the Queue change with a
                            // fresh PropertyChangedEventArgs.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Queue"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// QueueEventNotification uses the same markup binding shape as the other counts, as an
        /// attribute named after the property.
        /// </summary>
        [AstXNameBinding(@"QueueEventNotification", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int QueueEventNotification
        {
            get
            {
                return _queueEventNotification;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The increment sits ahead of both branches, so disabling change events does
                    // not stop counting.
                    _countSetQueueEventNotification = (_countSetQueueEventNotification + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_queueEventNotification != value))
                        {
                            _isQueueEventNotificationExplicitlySet = true;
                        }
                        // On the silent path the field is overwritten whether or not the value
                        // differs; the flag above is the only part that depends on the comparison.
                        _queueEventNotification = value;
                        return;
                    }
                    // Set if different
                    if ((_queueEventNotification != value))
                    {
                        int oldValue = _queueEventNotification;
                        _queueEventNotification = value;
                        _isQueueEventNotificationExplicitlySet = true;
                        base.VulcanOnPropertyChanged("QueueEventNotification", oldValue, _queueEventNotification);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The singleton target is reached only when events are enabled and the
                            // value changed.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("QueueEventNotification"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Example for RemoteServiceBinding on a read-only node with the override off: assigning 5
        /// to a count of 2 leaves the count at 2, the counter unchanged and the flag as it was.
        /// With the override on, the same write stores 5.
        /// </summary>
        [AstXNameBinding(@"RemoteServiceBinding", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int RemoteServiceBinding
        {
            get
            {
                return _remoteServiceBinding;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // This line runs only after the guard has accepted the write, so the counter
                    // never counts writes that were blocked.
                    _countSetRemoteServiceBinding = (_countSetRemoteServiceBinding + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_remoteServiceBinding != value))
                        {
                            _isRemoteServiceBindingExplicitlySet = true;
                        }
                        _remoteServiceBinding = value;
                        return;
                    }
                    // Set if different
                    if ((_remoteServiceBinding != value))
                    {
                        // The old count is read before the overwrite, so it is the value the base
                        // notification reports as previous.
                        int oldValue = _remoteServiceBinding;
                        _remoteServiceBinding = value;
                        _isRemoteServiceBindingExplicitlySet = true;
                        base.VulcanOnPropertyChanged("RemoteServiceBinding", oldValue, _remoteServiceBinding);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The target gets only the name; it does not receive the old or new
                            // count.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RemoteServiceBinding"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ResourceGovernor behaves like every other count here: reads are free of side effects,
        /// and writes follow the guarded, counted, change-checked protocol.
        /// </summary>
        [AstXNameBinding(@"ResourceGovernor", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int ResourceGovernor
        {
            get
            {
                return _resourceGovernor;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Repeated assignments of one value keep raising this counter while the stored
                    // count stays the same.
                    _countSetResourceGovernor = (_countSetResourceGovernor + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_resourceGovernor != value))
                        {
                            _isResourceGovernorExplicitlySet = true;
                        }
                        // Returning right after the silent store is what keeps the global switch
                        // effective for this property.
                        _resourceGovernor = value;
                        return;
                    }
                    // Set if different
                    if ((_resourceGovernor != value))
                    {
                        int oldValue = _resourceGovernor;
                        _resourceGovernor = value;
                        _isResourceGovernorExplicitlySet = true;
                        // Base notification happens only for a real change and only with events
                        // enabled.
                        base.VulcanOnPropertyChanged("ResourceGovernor", oldValue, _resourceGovernor);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ResourceGovernor"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ResourcePool is exposed as a plain int; the setter applies no range check, so negative
        /// counts are stored like any other value.
        /// </summary>
        [AstXNameBinding(@"ResourcePool", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int ResourcePool
        {
            get
            {
                return _resourcePool;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Counting comes before the event switch is read, so this counter stays
                    // accurate whichever path the write takes.
                    _countSetResourcePool = (_countSetResourcePool + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_resourcePool != value))
                        {
                            _isResourcePoolExplicitlySet = true;
                        }
                        _resourcePool = value;
                        return;
                    }
                    // Set if different
                    if ((_resourcePool != value))
                    {
                        // The previous ResourcePool count is kept so that it can be reported
                        // alongside the new one.
                        int oldValue = _resourcePool;
                        _resourcePool = value;
                        _isResourcePoolExplicitlySet = true;
                        base.VulcanOnPropertyChanged("ResourcePool", oldValue, _resourcePool);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // Without an attached target, this step is skipped and only the base
                            // notification is raised.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ResourcePool"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Role binds to the attribute "Role" with role Explict and schema type Attribute, matching
        /// every count in this class.
        /// </summary>
        [AstXNameBinding(@"Role", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Role
        {
            get
            {
                return _role;
            }
            set
            {
                // If neither condition holds, the setter ends here with no effect, so a write to a
                // read-only node is silently ignored.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    _countSetRole = (_countSetRole + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_role != value))
                        {
                            _isRoleExplicitlySet = true;
                        }
                        // When the silent path sees an equal value, this store leaves Role as it
                        // was, and the flag above stays unchanged.
                        _role = value;
                        return;
                    }
                    // Set if different
                    if ((_role != value))
                    {
                        int oldValue = _role;
                        _role = value;
                        // Setting the flag only on change means assigning the value Role already
                        // holds never marks it explicitly set on this path.
                        _isRoleExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Role", oldValue, _role);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Role"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Worked example with events enabled: RoleMembership holding 6, assign 6 then 6 again: the
        /// counter rises by 2, no events, and the flag keeps whatever state it had before.
        /// </summary>
        [AstXNameBinding(@"RoleMembership", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int RoleMembership
        {
            get
            {
                return _roleMembership;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The counter has no reset in this setter; it only ever grows across accepted
                    // writes.
                    _countSetRoleMembership = (_countSetRoleMembership + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_roleMembership != value))
                        {
                            _isRoleMembershipExplicitlySet = true;
                        }
                        _roleMembership = value;
                        return;
                    }
                    // Set if different
                    if ((_roleMembership != value))
                    {
                        // From here on, the write is known to change the value, so both
                        // notifications will fire if the target is attached.
                        int oldValue = _roleMembership;
                        _roleMembership = value;
                        _isRoleMembershipExplicitlySet = true;
                        // Old and new counts are passed to the base along with the name
                        // "RoleMembership".
                        base.VulcanOnPropertyChanged("RoleMembership", oldValue, _roleMembership);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("RoleMembership"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Route is a count like the rest, bound to the attribute "Route".
        /// </summary>
        [AstXNameBinding(@"Route", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Route
        {
            get
            {
                return _route;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The counter and the value field are separate. A caller that assigns Route
                    // three times with one value sees the counter rise by three while Route stays
                    // put.
                    _countSetRoute = (_countSetRoute + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_route != value))
                        {
                            _isRouteExplicitlySet = true;
                        }
                        // This store is the only effect of a write while change events are
                        // disabled, apart from the counter and a possible flag change.
                        _route = value;
                        return;
                    }
                    // Set if different
                    if ((_route != value))
                    {
                        int oldValue = _route;
                        _route = value;
                        _isRouteExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Route", oldValue, _route);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The target notification follows the base notification, never the
                            // other way round.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Route"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Rule follows the same protocol; the explicit flag for it turns true on the first real
        /// change and stays true.
        /// </summary>
        [AstXNameBinding(@"Rule", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Rule
        {
            get
            {
                return _rule;
            }
            set
            {
                // The override lets framework code write Rule even on a read-only node, and it
                // takes precedence over the read-only check.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    _countSetRule = (_countSetRule + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_rule != value))
                        {
                            _isRuleExplicitlySet = true;
                        }
                        // With events disabled a new Rule value is stored without any
                        // notification, so listeners that depend on Rule must not assume they see
                        // every change.
                        _rule = value;
                        return;
                    }
                    // Set if different
                    if ((_rule != value))
                    {
                        int oldValue = _rule;
                        _rule = value;
                        _isRuleExplicitlySet = true;
                        // The base receives the count Rule had before this write and the one it
                        // holds now.
                        base.VulcanOnPropertyChanged("Rule", oldValue, _rule);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Rule"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ScalarFunction example: node writable, events enabled, count 10; assigning 12 gives
        /// counter plus one, flag true, base notified with 10 and 12, then the target if present.
        /// </summary>
        [AstXNameBinding(@"ScalarFunction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int ScalarFunction
        {
            get
            {
                return _scalarFunction;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // A write that the guard accepts is counted here before anything else happens.
                    _countSetScalarFunction = (_countSetScalarFunction + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_scalarFunction != value))
                        {
                            _isScalarFunctionExplicitlySet = true;
                        }
                        _scalarFunction = value;
                        return;
                    }
                    // Set if different
                    if ((_scalarFunction != value))
                    {
                        // The temporary holds 10 in the example above, so the base sees the change
                        // from 10 to 12.
                        int oldValue = _scalarFunction;
                        _scalarFunction = value;
                        _isScalarFunctionExplicitlySet = true;
                        base.VulcanOnPropertyChanged("ScalarFunction", oldValue, _scalarFunction);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The name string must match the property for listeners on the target
                            // to recognise which count changed.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScalarFunction"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Schema is an int count here; it holds no schema object or name, only a number bound to
        /// the "Schema" attribute.
        /// </summary>
        [AstXNameBinding(@"Schema", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Schema
        {
            get
            {
                return _schema;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Counting occurs for both silent and notifying writes of Schema.
                    _countSetSchema = (_countSetSchema + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_schema != value))
                        {
                            _isSchemaExplicitlySet = true;
                        }
                        // The silent path ends with this store and the return below, skipping both
                        // notifications.
                        _schema = value;
                        return;
                    }
                    // Set if different
                    if ((_schema != value))
                    {
                        int oldValue = _schema;
                        _schema = value;
                        _isSchemaExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Schema", oldValue, _schema);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // Only reached when Schema really changed and a target is attached.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Schema"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Script follows the shared protocol: guard, count, then either a silent store or a change
        /// check with notifications.
        /// </summary>
        [AstXNameBinding(@"Script", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Script
        {
            get
            {
                return _script;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Blocked writes do not reach this line, so the Script counter reflects
                    // accepted writes only.
                    _countSetScript = (_countSetScript + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_script != value))
                        {
                            _isScriptExplicitlySet = true;
                        }
                        _script = value;
                        return;
                    }
                    // Set if different
                    if ((_script != value))
                    {
                        // The old Script count is taken before the new one replaces it.
                        int oldValue = _script;
                        _script = value;
                        _isScriptExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Script", oldValue, _script);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The singleton target hears of Script changes only after the base
                            // class has been told.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Script"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ScriptFunctionImplementation binds to an attribute of that exact name; the string must
        /// stay in step with both notification names below.
        /// </summary>
        [AstXNameBinding(@"ScriptFunctionImplementation", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int ScriptFunctionImplementation
        {
            get
            {
                return _scriptFunctionImplementation;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // This counter increments even when the assigned count equals the current one.
                    _countSetScriptFunctionImplementation = (_countSetScriptFunctionImplementation + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_scriptFunctionImplementation != value))
                        {
                            _isScriptFunctionImplementationExplicitlySet = true;
                        }
                        // Equal values stored on the silent path leave both the count and the flag
                        // unchanged.
                        _scriptFunctionImplementation = value;
                        return;
                    }
                    // Set if different
                    if ((_scriptFunctionImplementation != value))
                    {
                        int oldValue = _scriptFunctionImplementation;
                        _scriptFunctionImplementation = value;
                        _isScriptFunctionImplementationExplicitlySet = true;
                        // Base notification for this count carries its name, the prior count and
                        // the new count.
                        base.VulcanOnPropertyChanged("ScriptFunctionImplementation", oldValue, _scriptFunctionImplementation);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ScriptFunctionImplementation"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// SearchProperty example on the silent path: count 3, assign 8; the counter goes up by
        /// one, the flag is set and the count becomes 8, yet no event reaches the base or the
        /// target.
        /// </summary>
        [AstXNameBinding(@"SearchProperty", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int SearchProperty
        {
            get
            {
                return _searchProperty;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The counter grows here before the event switch decides which path the write
                    // takes.
                    _countSetSearchProperty = (_countSetSearchProperty + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_searchProperty != value))
                        {
                            _isSearchPropertyExplicitlySet = true;
                        }
                        _searchProperty = value;
                        return;
                    }
                    // Set if different
                    if ((_searchProperty != value))
                    {
                        // In the notifying path the prior SearchProperty count is saved for the
                        // base notification.
                        int oldValue = _searchProperty;
                        _searchProperty = value;
                        _isSearchPropertyExplicitlySet = true;
                        base.VulcanOnPropertyChanged("SearchProperty", oldValue, _searchProperty);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // Listeners attached through the target receive only the property name
                            // for SearchProperty.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SearchProperty"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// SearchPropertyList is a separate count from SearchProperty, with its own field, counter
        /// and explicit flag.
        /// </summary>
        [AstXNameBinding(@"SearchPropertyList", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int SearchPropertyList
        {
            get
            {
                return _searchPropertyList;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Writes to SearchProperty never touch this counter; each count keeps its own
                    // tally.
                    _countSetSearchPropertyList = (_countSetSearchPropertyList + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_searchPropertyList != value))
                        {
                            _isSearchPropertyListExplicitlySet = true;
                        }
                        _searchPropertyList = value;
                        return;
                    }
                    // Set if different
                    if ((_searchPropertyList != value))
                    {
                        // The old count is recorded before the overwrite so the base notification
                        // reports the change correctly.
                        int oldValue = _searchPropertyList;
                        _searchPropertyList = value;
                        _isSearchPropertyListExplicitlySet = true;
                        base.VulcanOnPropertyChanged("SearchPropertyList", oldValue, _searchPropertyList);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // With no target attached, this singleton notification is skipped for
                            // SearchPropertyList.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("SearchPropertyList"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Sequence follows the same rule: the explicit flag changes only when a write actually
        /// changes the count.
        /// </summary>
        [AstXNameBinding(@"Sequence", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // Every write the guard accepts for Sequence is counted here, including writes
                    // of an equal value.
                    _countSetSequence = (_countSetSequence + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_sequence != value))
                        {
                            _isSequenceExplicitlySet = true;
                        }
                        // The silent store for Sequence is followed at once by a return, so no
                        // notification code runs.
                        _sequence = value;
                        return;
                    }
                    // Set if different
                    if ((_sequence != value))
                    {
                        int oldValue = _sequence;
                        _sequence = value;
                        _isSequenceExplicitlySet = true;
                        base.VulcanOnPropertyChanged("Sequence", oldValue, _sequence);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            // The target hears of Sequence changes only when events are enabled
                            // and the value differs.
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Sequence"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ServerAudit is the last count in this group and obeys the same guarded, counted,
        /// change-checked setter protocol.
        /// </summary>
        [AstXNameBinding(@"ServerAudit", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Explict, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Attribute, false)]
        public int ServerAudit
        {
            get
            {
                return _serverAudit;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || (!this.IsAstNodeReadOnly))
                {
                    // The ServerAudit counter increments once per accepted write.
                    _countSetServerAudit = (_countSetServerAudit + 1);
                    if ((VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure == true))
                    {
                        if ((_serverAudit != value))
                        {
                            _isServerAuditExplicitlySet = true;
                        }
                        // With events disabled the new ServerAudit count is stored without
                        // notification.
                        _serverAudit = value;
                        return;
                    }
                    // Set if different
                    if ((_serverAudit != value))
                    {
                        int oldValue = _serverAudit;
                        _serverAudit = value;
                        _isServerAuditExplicitlySet = true;
                        // Base notification for ServerAudit is raised before the optional
                        // singleton target is told.
                        base.VulcanOnPropertyChanged("ServerAudit", oldValue, _serverAudit);
                        if ((PropertyChangeNotificationTarget != null))
                        {
                            PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ServerAudit"));
                        }
                    }
                }
            }
        }
    }
}
