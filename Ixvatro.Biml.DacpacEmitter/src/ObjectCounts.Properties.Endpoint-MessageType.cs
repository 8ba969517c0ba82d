/*
 * Holds integer counts on an AST node, one per database object kind from Endpoint through
 * MessageType, each bound to an Xsd-typed markup property through AstXNameBinding. Every setter
 * follows the same path. It is ignored when the node is read-only, unless the static override flag
 * is on. Otherwise it increments a per-property set counter. Then it either stores the value
 * quietly when the static switch disabling change events is on, or, on a real change, stores it,
 * marks it explicitly set, raises VulcanOnPropertyChanged with the old and new values, and finally
 * tells the PropertyChangeNotificationTarget if one is attached. The two static switches on
 * VulcanNotifyPropertyChanged are shared by every property and every node, so flipping them
 * changes how all of these setters behave at once.
 */
using System;
using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Utility.ComponentModel;


namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class ObjectCounts : AstNode
    {
        /// <summary>
        /// Endpoint binds to the markup name Endpoint. That name and the string literals passed to
        /// both notifications below are plain strings the compiler does not check, so all three
        /// must be renamed together with the property.
        /// </summary>
        [AstXNameBinding("Endpoint", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int Endpoint
        {
            // Reads the backing field directly, with no read-only check and no notification, so
            // reads have no side effects.
            get { return _endpoint; }
            set  
            {
                // Write gate: a set goes through when the static override flag is on or the node
                // is not read-only. Otherwise the whole setter is skipped silently, with no
                // exception, no counter change and no event, so the caller cannot tell from the
                // call that the value was refused.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts every accepted set call, including ones that pass the current value.
                    // Setting Endpoint to 7 twice while it already holds 7 raises this counter by
                    // two, while the value and the explicit-set flag stay as they were.
                    _countSetEndpoint++;
                    
                    // When the static switch disabling all change events is on, the value is
                    // stored and the setter returns early. Neither VulcanOnPropertyChanged nor the
                    // notification target hears about a change made while the switch is on, even
                    // after the switch is turned back off.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // The explicit-set flag is raised only on a real change, the same rule the
                        // event path below uses. These setters only ever set it to true, so once
                        // raised it stays raised, even if a later write restores the starting
                        // value.
                        if (_endpoint != value) _isEndpointExplicitlySet = true;
                        _endpoint = value;
                        return;
                    }

                    // Equal values end here with no event and no flag change. Writing 3 over 3
                    // leaves everything except the set counter untouched.
                    if (_endpoint != value)
                    {
                        // The old value must be captured before the field is overwritten, because
                        // VulcanOnPropertyChanged receives both the old and the new value.
                        var __oldVulcanGenericValue = _endpoint;
                        
                        // The field and the flag are updated before any notification, so a handler
                        // that reads Endpoint during the event already sees the new value.
                        _endpoint = value;
                        _isEndpointExplicitlySet = true;

                        // Receives the previous and current values, for example old 2 and new 5
                        // when Endpoint moves from 2 to 5. It runs before the notification target
                        // is told.
                        VulcanOnPropertyChanged("Endpoint", __oldVulcanGenericValue, _endpoint);

                        // The notification target is optional. With none attached, only the
                        // VulcanOnPropertyChanged step above runs for this change.
                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // The target gets this node as sender and a standard
                            // PropertyChangedEventArgs naming the property; the old and new values
                            // are not passed along.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Endpoint"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ErrorMessage binds to markup name ErrorMessage. It follows the same gate, counter and
        /// two-step notification order as Endpoint.
        /// </summary>
        [AstXNameBinding("ErrorMessage", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int ErrorMessage
        {
            get { return _errorMessage; }
            set  
            {
                // A refused write leaves the value, the counter and the flag untouched when the
                // node is read-only and the override is off.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented before the equality check, so it counts accepted calls rather
                    // than actual changes.
                    _countSetErrorMessage++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // With events disabled, a change from 0 to 4 sets the flag and stores 4.
                        // Writing 4 again stores it and leaves the flag as it was.
                        if (_errorMessage != value) _isErrorMessageExplicitlySet = true;
                        _errorMessage = value;
                        return;
                    }

                    // Only a differing value reaches the flag update and both notifications.
                    if (_errorMessage != value)
                    {
                        // Kept so the event can report the value being replaced.
                        var __oldVulcanGenericValue = _errorMessage;
                        
                        _errorMessage = value;
                        _isErrorMessageExplicitlySet = true;

                        // The literal "ErrorMessage" is the name listeners see, so it must match
                        // the property name.
                        VulcanOnPropertyChanged("ErrorMessage", __oldVulcanGenericValue, _errorMessage);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Sent after VulcanOnPropertyChanged has already run for this change.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ErrorMessage"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// EventSession binds to markup name EventSession and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("EventSession", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int EventSession
        {
            get { return _eventSession; }
            set  
            {
                // Any write, including one from markup loading, passes only when the override is
                // on or the node is writable.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts set calls even when no change follows. Three writes of 1 over 1 add
                    // three here and raise no event.
                    _countSetEventSession++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Quiet path: the flag follows a real change, but no notification is sent.
                        if (_eventSession != value) _isEventSessionExplicitlySet = true;
                        _eventSession = value;
                        return;
                    }

                    // A repeated value stops here, so the flag and the events mark actual changes
                    // only.
                    if (_eventSession != value)
                    {
                        // Captured ahead of the overwrite for the old-value argument below.
                        var __oldVulcanGenericValue = _eventSession;
                        
                        _eventSession = value;
                        // Flag set together with the new value, before listeners run.
                        _isEventSessionExplicitlySet = true;

                        // For a move from 6 to 8, the call passes "EventSession", 6 and 8.
                        VulcanOnPropertyChanged("EventSession", __oldVulcanGenericValue, _eventSession);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Only the property name reaches the target, so it must read
                            // EventSession back if it needs the value.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EventSession"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// EventSessionAction binds to markup name EventSessionAction and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("EventSessionAction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int EventSessionAction
        {
            get { return _eventSessionAction; }
            set  
            {
                // Silently ignored on a read-only node unless the global override is on.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented on every accepted call, before the event switch is consulted.
                    _countSetEventSessionAction++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Events disabled: a change from 2 to 9 marks the property as explicitly
                        // set, and nobody is notified.
                        if (_eventSessionAction != value) _isEventSessionActionExplicitlySet = true;
                        _eventSessionAction = value;
                        return;
                    }

                    // Writing the current value produces no notification on this path.
                    if (_eventSessionAction != value)
                    {
                        var __oldVulcanGenericValue = _eventSessionAction;
                        
                        _eventSessionAction = value;
                        _isEventSessionActionExplicitlySet = true;

                        // Listeners receive the old and new action counts in that order.
                        VulcanOnPropertyChanged("EventSessionAction", __oldVulcanGenericValue, _eventSessionAction);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target notification comes last, after the field, the flag and the
                            // generic event.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EventSessionAction"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The markup name here is EventSessionDefinitions, plural, while the property and both
        /// notifications below use EventSessionDefinition. Markup reading and writing go by the
        /// plural name, and listeners keyed on notification names must use the singular one.
        /// </summary>
        [AstXNameBinding("EventSessionDefinitions", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int EventSessionDefinition
        {
            get { return _eventSessionDefinition; }
            set  
            {
                // Same write gate as the other counts.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts calls, not changes.
                    _countSetEventSessionDefinition++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // With events off, the flag is raised only when the stored value actually
                        // changes.
                        if (_eventSessionDefinition != value) _isEventSessionDefinitionExplicitlySet = true;
                        _eventSessionDefinition = value;
                        return;
                    }

                    // Equal values skip the flag and both notifications.
                    if (_eventSessionDefinition != value)
                    {
                        var __oldVulcanGenericValue = _eventSessionDefinition;
                        
                        _eventSessionDefinition = value;
                        _isEventSessionDefinitionExplicitlySet = true;

                        // The singular "EventSessionDefinition" is passed here, not the plural
                        // markup name.
                        VulcanOnPropertyChanged("EventSessionDefinition", __oldVulcanGenericValue, _eventSessionDefinition);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // The target also sees the singular property name.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EventSessionDefinition"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// EventSessionSetting binds to markup name EventSessionSetting and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("EventSessionSetting", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int EventSessionSetting
        {
            get { return _eventSessionSetting; }
            set  
            {
                // Writes are dropped without notice when the node is read-only and the override is
                // off.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter rises even for a write of the same value.
                    _countSetEventSessionSetting++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Quiet path: storing 0 over 5 sets the flag, and no event is raised.
                        if (_eventSessionSetting != value) _isEventSessionSettingExplicitlySet = true;
                        _eventSessionSetting = value;
                        return;
                    }

                    // Only a differing value proceeds to notify.
                    if (_eventSessionSetting != value)
                    {
                        var __oldVulcanGenericValue = _eventSessionSetting;
                        
                        _eventSessionSetting = value;
                        _isEventSessionSettingExplicitlySet = true;

                        // Reports the old and new setting counts, for example 5 and 0.
                        VulcanOnPropertyChanged("EventSessionSetting", __oldVulcanGenericValue, _eventSessionSetting);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Notifies the attached target, if any, with the property name only.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EventSessionSetting"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// EventSessionTarget binds to markup name EventSessionTarget and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("EventSessionTarget", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int EventSessionTarget
        {
            get { return _eventSessionTarget; }
            set  
            {
                // Same read-only gate, controlled by the static override.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented before the change test.
                    _countSetEventSessionTarget++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Flag raised only on change, even with events disabled.
                        if (_eventSessionTarget != value) _isEventSessionTargetExplicitlySet = true;
                        _eventSessionTarget = value;
                        return;
                    }

                    // No event when the value is unchanged.
                    if (_eventSessionTarget != value)
                    {
                        var __oldVulcanGenericValue = _eventSessionTarget;
                        
                        _eventSessionTarget = value;
                        _isEventSessionTargetExplicitlySet = true;

                        // Old and new values go to VulcanOnPropertyChanged before the target is
                        // contacted.
                        VulcanOnPropertyChanged("EventSessionTarget", __oldVulcanGenericValue, _eventSessionTarget);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // The target call is skipped when no target is set.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EventSessionTarget"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ExtendedProcedure binds to markup name ExtendedProcedure and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("ExtendedProcedure", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int ExtendedProcedure
        {
            get { return _extendedProcedure; }
            set  
            {
                // A refused write here has no visible effect at all.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Set calls are counted separately for each property.
                    _countSetExtendedProcedure++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Events off: 1 to 2 raises the flag, while 2 to 2 does not.
                        if (_extendedProcedure != value) _isExtendedProcedureExplicitlySet = true;
                        _extendedProcedure = value;
                        return;
                    }

                    // Equality guard for the notifying path.
                    if (_extendedProcedure != value)
                    {
                        var __oldVulcanGenericValue = _extendedProcedure;
                        
                        _extendedProcedure = value;
                        _isExtendedProcedureExplicitlySet = true;

                        // Handlers see the field already updated.
                        VulcanOnPropertyChanged("ExtendedProcedure", __oldVulcanGenericValue, _extendedProcedure);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target notified with "ExtendedProcedure".
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ExtendedProcedure"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ExtendedProperty binds to markup name ExtendedProperty and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("ExtendedProperty", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int ExtendedProperty
        {
            get { return _extendedProperty; }
            set  
            {
                // Writable node or override required.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts accepted writes, including repeats.
                    _countSetExtendedProperty++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Silent store, with the flag only on real change.
                        if (_extendedProperty != value) _isExtendedPropertyExplicitlySet = true;
                        _extendedProperty = value;
                        return;
                    }

                    // Changed values only past this point.
                    if (_extendedProperty != value)
                    {
                        var __oldVulcanGenericValue = _extendedProperty;
                        
                        _extendedProperty = value;
                        _isExtendedPropertyExplicitlySet = true;

                        // For 10 to 11, the call passes 10 and 11.
                        VulcanOnPropertyChanged("ExtendedProperty", __oldVulcanGenericValue, _extendedProperty);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target hears only the name.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ExtendedProperty"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// File binds to markup name File and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("File", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int File
        {
            get { return _file; }
            set  
            {
                // Read-only nodes keep their value unless the override flag is set.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented before the event switch check.
                    _countSetFile++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Events off: no notifications, but the flag still tracks change.
                        if (_file != value) _isFileExplicitlySet = true;
                        _file = value;
                        return;
                    }

                    // Repeated writes stop here.
                    if (_file != value)
                    {
                        var __oldVulcanGenericValue = _file;
                        
                        _file = value;
                        _isFileExplicitlySet = true;

                        // Old value first, new value second.
                        VulcanOnPropertyChanged("File", __oldVulcanGenericValue, _file);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Final step of the notifying path.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("File"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Filegroup binds to markup name Filegroup and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("Filegroup", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int Filegroup
        {
            get { return _filegroup; }
            set  
            {
                // Same gate as every property in this class.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts calls, not changes.
                    _countSetFilegroup++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Change-only flag on the quiet path.
                        if (_filegroup != value) _isFilegroupExplicitlySet = true;
                        _filegroup = value;
                        return;
                    }

                    // Guard against redundant events.
                    if (_filegroup != value)
                    {
                        var __oldVulcanGenericValue = _filegroup;
                        
                        _filegroup = value;
                        _isFilegroupExplicitlySet = true;

                        // Reports old and new filegroup counts.
                        VulcanOnPropertyChanged("Filegroup", __oldVulcanGenericValue, _filegroup);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target notified after VulcanOnPropertyChanged.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Filegroup"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// FileTable binds to markup name FileTable and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("FileTable", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int FileTable
        {
            get { return _fileTable; }
            set  
            {
                // Silently skipped when read-only without the override.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented even when the value does not change.
                    _countSetFileTable++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Events off: 0 to 1 sets the flag silently.
                        if (_fileTable != value) _isFileTableExplicitlySet = true;
                        _fileTable = value;
                        return;
                    }

                    // Equal values skip notification.
                    if (_fileTable != value)
                    {
                        var __oldVulcanGenericValue = _fileTable;
                        
                        _fileTable = value;
                        _isFileTableExplicitlySet = true;

                        // Old and new values are passed to listeners.
                        VulcanOnPropertyChanged("FileTable", __oldVulcanGenericValue, _fileTable);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target receives the name only.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FileTable"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// ForeignKeyConstraint binds to markup name ForeignKeyConstraint and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("ForeignKeyConstraint", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int ForeignKeyConstraint
        {
            get { return _foreignKeyConstraint; }
            set  
            {
                // Write gate shared with the other counts.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Call counter, bumped before the change test.
                    _countSetForeignKeyConstraint++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Quiet store, with the flag only on change.
                        if (_foreignKeyConstraint != value) _isForeignKeyConstraintExplicitlySet = true;
                        _foreignKeyConstraint = value;
                        return;
                    }

                    // Only real changes notify.
                    if (_foreignKeyConstraint != value)
                    {
                        var __oldVulcanGenericValue = _foreignKeyConstraint;
                        
                        _foreignKeyConstraint = value;
                        _isForeignKeyConstraintExplicitlySet = true;

                        // For 4 to 3, the call passes 4 and 3; decreases notify the same way as
                        // increases.
                        VulcanOnPropertyChanged("ForeignKeyConstraint", __oldVulcanGenericValue, _foreignKeyConstraint);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target notification follows.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ForeignKeyConstraint"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// FullTextCatalog binds to markup name FullTextCatalog and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("FullTextCatalog", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int FullTextCatalog
        {
            get { return _fullTextCatalog; }
            set  
            {
                // Refused silently on read-only nodes.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts every accepted call.
                    _countSetFullTextCatalog++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // No events while the global switch is on.
                        if (_fullTextCatalog != value) _isFullTextCatalogExplicitlySet = true;
                        _fullTextCatalog = value;
                        return;
                    }

                    // Unchanged values stop here.
                    if (_fullTextCatalog != value)
                    {
                        var __oldVulcanGenericValue = _fullTextCatalog;
                        
                        _fullTextCatalog = value;
                        _isFullTextCatalogExplicitlySet = true;

                        // Reports old and new catalog counts.
                        VulcanOnPropertyChanged("FullTextCatalog", __oldVulcanGenericValue, _fullTextCatalog);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target told last.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FullTextCatalog"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// FullTextIndex binds to markup name FullTextIndex and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("FullTextIndex", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int FullTextIndex
        {
            get { return _fullTextIndex; }
            set  
            {
                // Same read-only gate.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counter rises even for a repeated write.
                    _countSetFullTextIndex++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // The flag changes only when the value does.
                        if (_fullTextIndex != value) _isFullTextIndexExplicitlySet = true;
                        _fullTextIndex = value;
                        return;
                    }

                    // Equality guard.
                    if (_fullTextIndex != value)
                    {
                        var __oldVulcanGenericValue = _fullTextIndex;
                        
                        _fullTextIndex = value;
                        _isFullTextIndexExplicitlySet = true;

                        // Old and new values are passed in that order.
                        VulcanOnPropertyChanged("FullTextIndex", __oldVulcanGenericValue, _fullTextIndex);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Optional target notification.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FullTextIndex"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// FullTextStopList binds to markup name FullTextStopList and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("FullTextStopList", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int FullTextStopList
        {
            get { return _fullTextStopList; }
            set  
            {
                // Override or writable node required.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts calls.
                    _countSetFullTextStopList++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Silent store when events are disabled.
                        if (_fullTextStopList != value) _isFullTextStopListExplicitlySet = true;
                        _fullTextStopList = value;
                        return;
                    }

                    // Only differing values notify.
                    if (_fullTextStopList != value)
                    {
                        var __oldVulcanGenericValue = _fullTextStopList;
                        
                        _fullTextStopList = value;
                        _isFullTextStopListExplicitlySet = true;

                        // For 0 to 2, the call passes 0 and 2.
                        VulcanOnPropertyChanged("FullTextStopList", __oldVulcanGenericValue, _fullTextStopList);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target hears the property name.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("FullTextStopList"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Index binds to markup name Index and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("Index", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int Index
        {
            get { return _index; }
            set  
            {
                // Same silent refusal on read-only nodes.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented before the change test.
                    _countSetIndex++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Flag only on change, with no events.
                        if (_index != value) _isIndexExplicitlySet = true;
                        _index = value;
                        return;
                    }

                    // Guard against no-op events.
                    if (_index != value)
                    {
                        var __oldVulcanGenericValue = _index;
                        
                        _index = value;
                        _isIndexExplicitlySet = true;

                        // Old and new index counts go to listeners.
                        VulcanOnPropertyChanged("Index", __oldVulcanGenericValue, _index);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target notified last.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Index"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// InlineTableValuedFunction binds to markup name InlineTableValuedFunction and uses the
        /// same setter sequence.
        /// </summary>
        [AstXNameBinding("InlineTableValuedFunction", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int InlineTableValuedFunction
        {
            get { return _inlineTableValuedFunction; }
            set  
            {
                // Gate identical to the other properties.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts accepted calls.
                    _countSetInlineTableValuedFunction++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Quiet path with the change-only flag.
                        if (_inlineTableValuedFunction != value) _isInlineTableValuedFunctionExplicitlySet = true;
                        _inlineTableValuedFunction = value;
                        return;
                    }

                    // Repeats stop here.
                    if (_inlineTableValuedFunction != value)
                    {
                        var __oldVulcanGenericValue = _inlineTableValuedFunction;
                        
                        _inlineTableValuedFunction = value;
                        _isInlineTableValuedFunctionExplicitlySet = true;

                        // Reports old and new values.
                        VulcanOnPropertyChanged("InlineTableValuedFunction", __oldVulcanGenericValue, _inlineTableValuedFunction);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Name-only target notification.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("InlineTableValuedFunction"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// LinkedServer binds to markup name LinkedServer and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("LinkedServer", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int LinkedServer
        {
            get { return _linkedServer; }
            set  
            {
                // Writes need a writable node or the override.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Call counter.
                    _countSetLinkedServer++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // No events when the global switch is on.
                        if (_linkedServer != value) _isLinkedServerExplicitlySet = true;
                        _linkedServer = value;
                        return;
                    }

                    // Changed values only.
                    if (_linkedServer != value)
                    {
                        var __oldVulcanGenericValue = _linkedServer;
                        
                        _linkedServer = value;
                        _isLinkedServerExplicitlySet = true;

                        // For 1 to 0, the call passes 1 and 0.
                        VulcanOnPropertyChanged("LinkedServer", __oldVulcanGenericValue, _linkedServer);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target told after the generic event.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LinkedServer"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// LinkedServerLogin binds to markup name LinkedServerLogin and uses the same setter
        /// sequence.
        /// </summary>
        [AstXNameBinding("LinkedServerLogin", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int LinkedServerLogin
        {
            get { return _linkedServerLogin; }
            set  
            {
                // Same gate.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts every accepted write.
                    _countSetLinkedServerLogin++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Silent store, with the flag on change.
                        if (_linkedServerLogin != value) _isLinkedServerLoginExplicitlySet = true;
                        _linkedServerLogin = value;
                        return;
                    }

                    // Equality guard.
                    if (_linkedServerLogin != value)
                    {
                        var __oldVulcanGenericValue = _linkedServerLogin;
                        
                        _linkedServerLogin = value;
                        _isLinkedServerLoginExplicitlySet = true;

                        // Old and new login counts.
                        VulcanOnPropertyChanged("LinkedServerLogin", __oldVulcanGenericValue, _linkedServerLogin);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Optional target notified.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LinkedServerLogin"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Login binds to markup name Login and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("Login", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int Login
        {
            get { return _login; }
            set  
            {
                // Refused silently when read-only without the override.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented before the change check.
                    _countSetLogin++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Change-only flag, with no events.
                        if (_login != value) _isLoginExplicitlySet = true;
                        _login = value;
                        return;
                    }

                    // No event for an equal value.
                    if (_login != value)
                    {
                        var __oldVulcanGenericValue = _login;
                        
                        _login = value;
                        _isLoginExplicitlySet = true;

                        // Old value first, then new.
                        VulcanOnPropertyChanged("Login", __oldVulcanGenericValue, _login);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target receives the name.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Login"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// MasterKey binds to markup name MasterKey and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("MasterKey", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int MasterKey
        {
            get { return _masterKey; }
            set  
            {
                // Same read-only gate.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counts calls, including repeats.
                    _countSetMasterKey++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Quiet path when events are disabled.
                        if (_masterKey != value) _isMasterKeyExplicitlySet = true;
                        _masterKey = value;
                        return;
                    }

                    // Only real changes notify.
                    if (_masterKey != value)
                    {
                        var __oldVulcanGenericValue = _masterKey;
                        
                        _masterKey = value;
                        _isMasterKeyExplicitlySet = true;

                        // For 0 to 1, the call passes 0 and 1.
                        VulcanOnPropertyChanged("MasterKey", __oldVulcanGenericValue, _masterKey);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Target notified last.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MasterKey"));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// MessageType binds to markup name MessageType and uses the same setter sequence.
        /// </summary>
        [AstXNameBinding("MessageType", Ixvatro.Flow.FlowFramework.Markup.PropertyRole.Property, Ixvatro.Flow.FlowFramework.Markup.SchemaType.Xsd, false)]
        public int MessageType
        {
            get { return _messageType; }
            set  
            {
                // Writable node or override required.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Call counter, bumped before any check.
                    _countSetMessageType++;
                    
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {                                            
                        // Flag only on change, with no events.
                        if (_messageType != value) _isMessageTypeExplicitlySet = true;
                        _messageType = value;
                        return;
                    }

                    // Equal values stop here.
                    if (_messageType != value)
                    {
                        var __oldVulcanGenericValue = _messageType;
                        
                        _messageType = value;
                        _isMessageTypeExplicitlySet = true;

                        // Reports old and new message type counts.
                        VulcanOnPropertyChanged("MessageType", __oldVulcanGenericValue, _messageType);

                        if (this.PropertyChangeNotificationTarget != null)
                        {
                            // Final target notification for the last property in the class.
                            this.PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("MessageType"));
                        }
                    }
                }
            }
        }
    }
}
