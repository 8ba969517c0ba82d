/*
 * Holds integer counts, one per kind of database object, as attributes of a node in a tree that is
 * bound to markup, and reports changes to them. Each count has three fields: the value, a flag
 * that records whether a write ever changed it, and a counter of accepted writes. Every setter
 * first checks the node's read-only state, which a global override on VulcanNotifyPropertyChanged
 * can bypass. A second global switch on that class then chooses between a quiet path that only
 * stores the value and a path that raises two change notifications in a fixed order. No state is
 * shared between counts except those two static switches and the node's notification target.
 */
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Markup;
using System.Reflection;
using System.ComponentModel;
using Ixvatro.Utility.ComponentModel;
namespace Ixvatro.Biml.DacpacEmitter.Model
{
    public partial class ObjectCounts : AstNode
    {
        /// <summary>
        /// Backing value for Aggregate. It starts at the int default of 0, which is also what the
        /// setter compares against on the first write, so a first write of 0 counts as no change.
        /// </summary>
        private int _aggregate;

        /// <summary>
        /// Set to true only by the Aggregate setter, when an accepted write carries a value that
        /// differs from the current one. Nothing in this class clears it again.
        /// </summary>
        private bool _isAggregateExplicitlySet;

        /// <summary>
        /// Incremented by every write that passes the read-only guard, including writes of an
        /// unchanged value and writes made while events are disabled. For example, three writes of
        /// 0 on a fresh node leave this at 3 and the flag above false.
        /// </summary>
        private int _countSetAggregate = 0;

        /// <summary>
        /// ApplicationRole uses the same trio as Aggregate: value, changed-once flag and
        /// accepted-write counter. Every later group of three fields follows this pattern for the
        /// count it is named after.
        /// </summary>
        private int _applicationRole;

        private bool _isApplicationRoleExplicitlySet;

        private int _countSetApplicationRole = 0;

        private int _assembly;

        private bool _isAssemblyExplicitlySet;

        private int _countSetAssembly = 0;

        /// <summary>
        /// The AssemblyFile trio; its property binds to the markup name "AssemblyFiles" but raises
        /// events as "AssemblyFile".
        /// </summary>
        private int _assemblyFile;

        private bool _isAssemblyFileExplicitlySet;

        private int _countSetAssemblyFile = 0;

        private int _assemblySource;

        private bool _isAssemblySourceExplicitlySet;

        private int _countSetAssemblySource = 0;

        private int _asymmetricKey;

        private bool _isAsymmetricKeyExplicitlySet;

        private int _countSetAsymmetricKey = 0;

        private int _auditAction;

        private bool _isAuditActionExplicitlySet;

        private int _countSetAuditAction = 0;

        private int _auditActionGroup;

        private bool _isAuditActionGroupExplicitlySet;

        private int _countSetAuditActionGroup = 0;

        private int _auditActionSpecification;

        private bool _isAuditActionSpecificationExplicitlySet;

        private int _countSetAuditActionSpecification = 0;

        private int _brokerPriority;

        private bool _isBrokerPriorityExplicitlySet;

        private int _countSetBrokerPriority = 0;

        private int _builtInServerRole;

        private bool _isBuiltInServerRoleExplicitlySet;

        private int _countSetBuiltInServerRole = 0;

        private int _builtInType;

        private bool _isBuiltInTypeExplicitlySet;

        private int _countSetBuiltInType = 0;

        /// <summary>
        /// Certificate's trio. The fields from here down to the permission-statement trio keep the
        /// same layout and defaults: value 0, flag false, counter 0.
        /// </summary>
        private int _certificate;

        private bool _isCertificateExplicitlySet;

        private int _countSetCertificate = 0;

        private int _checkConstraint;

        private bool _isCheckConstraintExplicitlySet;

        private int _countSetCheckConstraint = 0;

        private int _clrFunctionImplementation;

        private bool _isClrFunctionImplementationExplicitlySet;

        private int _countSetClrFunctionImplementation = 0;

        private int _clrFunctionOrderedColumnSpecification;

        private bool _isClrFunctionOrderedColumnSpecificationExplicitlySet;

        private int _countSetClrFunctionOrderedColumnSpecification = 0;

        private int _clrMethod;

        private bool _isClrMethodExplicitlySet;

        private int _countSetClrMethod = 0;

        private int _clrMethodParameter;

        private bool _isClrMethodParameterExplicitlySet;

        private int _countSetClrMethodParameter = 0;

        private int _clrProperty;

        private bool _isClrPropertyExplicitlySet;

        private int _countSetClrProperty = 0;

        private int _columnSet;

        private bool _isColumnSetExplicitlySet;

        private int _countSetColumnSet = 0;

        private int _columnStoreIndex;

        private bool _isColumnStoreIndexExplicitlySet;

        private int _countSetColumnStoreIndex = 0;

        private int _computedColumn;

        private bool _isComputedColumnExplicitlySet;

        private int _countSetComputedColumn = 0;

        private int _contract;

        private bool _isContractExplicitlySet;

        private int _countSetContract = 0;

        private int _credential;

        private bool _isCredentialExplicitlySet;

        private int _countSetCredential = 0;

        private int _cryptographicProvider;

        private bool _isCryptographicProviderExplicitlySet;

        private int _countSetCryptographicProvider = 0;

        private int _databaseAuditSpecification;

        private bool _isDatabaseAuditSpecificationExplicitlySet;

        private int _countSetDatabaseAuditSpecification = 0;

        private int _databaseDdlTrigger;

        private bool _isDatabaseDdlTriggerExplicitlySet;

        private int _countSetDatabaseDdlTrigger = 0;

        private int _databaseEncryptionKey;

        private bool _isDatabaseEncryptionKeyExplicitlySet;

        private int _countSetDatabaseEncryptionKey = 0;

        private int _databaseEventNotification;

        private bool _isDatabaseEventNotificationExplicitlySet;

        private int _countSetDatabaseEventNotification = 0;

        private int _databaseOption;

        private bool _isDatabaseOptionExplicitlySet;

        private int _countSetDatabaseOption = 0;

        private int _dataCompressionOption;

        private bool _isDataCompressionOptionExplicitlySet;

        private int _countSetDataCompressionOption = 0;

        private int _default;

        private bool _isDefaultExplicitlySet;

        private int _countSetDefault = 0;

        private int _defaultConstraint;

        private bool _isDefaultConstraintExplicitlySet;

        private int _countSetDefaultConstraint = 0;

        private int _dmlTrigger;

        private bool _isDmlTriggerExplicitlySet;

        private int _countSetDmlTrigger = 0;

        private int _dynamicColumnSource;

        private bool _isDynamicColumnSourceExplicitlySet;

        private int _countSetDynamicColumnSource = 0;

        private int _endpoint;

        private bool _isEndpointExplicitlySet;

        private int _countSetEndpoint = 0;

        private int _errorMessage;

        private bool _isErrorMessageExplicitlySet;

        private int _countSetErrorMessage = 0;

        private int _eventSession;

        private bool _isEventSessionExplicitlySet;

        private int _countSetEventSession = 0;

        private int _eventSessionAction;

        private bool _isEventSessionActionExplicitlySet;

        private int _countSetEventSessionAction = 0;

        private int _eventSessionDefinition;

        private bool _isEventSessionDefinitionExplicitlySet;

        private int _countSetEventSessionDefinition = 0;

        private int _eventSessionSetting;

        private bool _isEventSessionSettingExplicitlySet;

        private int _countSetEventSessionSetting = 0;

        private int _eventSessionTarget;

        private bool _isEventSessionTargetExplicitlySet;

        private int _countSetEventSessionTarget = 0;

        private int _extendedProcedure;

        private bool _isExtendedProcedureExplicitlySet;

        private int _countSetExtendedProcedure = 0;

        private int _extendedProperty;

        private bool _isExtendedPropertyExplicitlySet;

        private int _countSetExtendedProperty = 0;

        private int _file;

        private bool _isFileExplicitlySet;

        private int _countSetFile = 0;

        private int _filegroup;

        private bool _isFilegroupExplicitlySet;

        private int _countSetFilegroup = 0;

        private int _fileTable;

        private bool _isFileTableExplicitlySet;

        private int _countSetFileTable = 0;

        private int _foreignKeyConstraint;

        private bool _isForeignKeyConstraintExplicitlySet;

        private int _countSetForeignKeyConstraint = 0;

        private int _fullTextCatalog;

        private bool _isFullTextCatalogExplicitlySet;

        private int _countSetFullTextCatalog = 0;

        private int _fullTextIndex;

        private bool _isFullTextIndexExplicitlySet;

        private int _countSetFullTextIndex = 0;

        private int _fullTextStopList;

        private bool _isFullTextStopListExplicitlySet;

        private int _countSetFullTextStopList = 0;

        private int _index;

        private bool _isIndexExplicitlySet;

        private int _countSetIndex = 0;

        private int _inlineTableValuedFunction;

        private bool _isInlineTableValuedFunctionExplicitlySet;

        private int _countSetInlineTableValuedFunction = 0;

        private int _linkedServer;

        private bool _isLinkedServerExplicitlySet;

        private int _countSetLinkedServer = 0;

        private int _linkedServerLogin;

        private bool _isLinkedServerLoginExplicitlySet;

        private int _countSetLinkedServerLogin = 0;

        private int _login;

        private bool _isLoginExplicitlySet;

        private int _countSetLogin = 0;

        private int _masterKey;

        private bool _isMasterKeyExplicitlySet;

        private int _countSetMasterKey = 0;

        private int _messageType;

        private bool _isMessageTypeExplicitlySet;

        private int _countSetMessageType = 0;

        private int _multiStatementTableValuedFunction;

        private bool _isMultiStatementTableValuedFunctionExplicitlySet;

        private int _countSetMultiStatementTableValuedFunction = 0;

        private int _partitionFunction;

        private bool _isPartitionFunctionExplicitlySet;

        private int _countSetPartitionFunction = 0;

        private int _partitionScheme;

        private bool _isPartitionSchemeExplicitlySet;

        private int _countSetPartitionScheme = 0;

        private int _partitionValue;

        private bool _isPartitionValueExplicitlySet;

        private int _countSetPartitionValue = 0;

        private int _primaryKeyConstraint;

        private bool _isPrimaryKeyConstraintExplicitlySet;

        private int _countSetPrimaryKeyConstraint = 0;

        private int _procedure;

        private bool _isProcedureExplicitlySet;

        private int _countSetProcedure = 0;

        private int _queue;

        private bool _isQueueExplicitlySet;

        private int _countSetQueue = 0;

        private int _queueEventNotification;

        private bool _isQueueEventNotificationExplicitlySet;

        private int _countSetQueueEventNotification = 0;

        private int _remoteServiceBinding;

        private bool _isRemoteServiceBindingExplicitlySet;

        private int _countSetRemoteServiceBinding = 0;

        private int _resourceGovernor;

        private bool _isResourceGovernorExplicitlySet;

        private int _countSetResourceGovernor = 0;

        private int _resourcePool;

        private bool _isResourcePoolExplicitlySet;

        private int _countSetResourcePool = 0;

        private int _role;

        private bool _isRoleExplicitlySet;

        private int _countSetRole = 0;

        private int _roleMembership;

        private bool _isRoleMembershipExplicitlySet;

        private int _countSetRoleMembership = 0;

        private int _route;

        private bool _isRouteExplicitlySet;

        private int _countSetRoute = 0;

        private int _rule;

        private bool _isRuleExplicitlySet;

        private int _countSetRule = 0;

        private int _scalarFunction;

        private bool _isScalarFunctionExplicitlySet;

        private int _countSetScalarFunction = 0;

        private int _schema;

        private bool _isSchemaExplicitlySet;

        private int _countSetSchema = 0;

        private int _script;

        private bool _isScriptExplicitlySet;

        private int _countSetScript = 0;

        private int _scriptFunctionImplementation;

        private bool _isScriptFunctionImplementationExplicitlySet;

        private int _countSetScriptFunctionImplementation = 0;

        private int _searchProperty;

        private bool _isSearchPropertyExplicitlySet;

        private int _countSetSearchProperty = 0;

        private int _searchPropertyList;

        private bool _isSearchPropertyListExplicitlySet;

        private int _countSetSearchPropertyList = 0;

        private int _sequence;

        private bool _isSequenceExplicitlySet;

        private int _countSetSequence = 0;

        private int _serverAudit;

        private bool _isServerAuditExplicitlySet;

        private int _countSetServerAudit = 0;

        private int _serverAuditSpecification;

        private bool _isServerAuditSpecificationExplicitlySet;

        private int _countSetServerAuditSpecification = 0;

        private int _serverDdlTrigger;

        private bool _isServerDdlTriggerExplicitlySet;

        private int _countSetServerDdlTrigger = 0;

        private int _serverEventNotification;

        private bool _isServerEventNotificationExplicitlySet;

        private int _countSetServerEventNotification = 0;

        private int _serverOption;

        private bool _isServerOptionExplicitlySet;

        private int _countSetServerOption = 0;

        private int _serverRoleMembership;

        private bool _isServerRoleMembershipExplicitlySet;

        private int _countSetServerRoleMembership = 0;

        private int _service;

        private bool _isServiceExplicitlySet;

        private int _countSetService = 0;

        private int _signature;

        private bool _isSignatureExplicitlySet;

        private int _countSetSignature = 0;

        private int _signatureEncryptionMechanism;

        private bool _isSignatureEncryptionMechanismExplicitlySet;

        private int _countSetSignatureEncryptionMechanism = 0;

        private int _simpleColumn;

        private bool _isSimpleColumnExplicitlySet;

        private int _countSetSimpleColumn = 0;

        private int _soapMethodSpecification;

        private bool _isSoapMethodSpecificationExplicitlySet;

        private int _countSetSoapMethodSpecification = 0;

        private int _spatialIndex;

        private bool _isSpatialIndexExplicitlySet;

        private int _countSetSpatialIndex = 0;

        private int _statistic;

        private bool _isStatisticExplicitlySet;

        private int _countSetStatistic = 0;

        private int _subroutineParameter;

        private bool _isSubroutineParameterExplicitlySet;

        private int _countSetSubroutineParameter = 0;

        private int _symmetricKey;

        private bool _isSymmetricKeyExplicitlySet;

        private int _countSetSymmetricKey = 0;

        private int _symmetricKeyEncryptionPassword;

        private bool _isSymmetricKeyEncryptionPasswordExplicitlySet;

        private int _countSetSymmetricKeyEncryptionPassword = 0;

        private int _synonym;

        private bool _isSynonymExplicitlySet;

        private int _countSetSynonym = 0;

        private int _table;

        private bool _isTableExplicitlySet;

        private int _countSetTable = 0;

        private int _tableType;

        private bool _isTableTypeExplicitlySet;

        private int _countSetTableType = 0;

        private int _tableTypeCheckConstraint;

        private bool _isTableTypeCheckConstraintExplicitlySet;

        private int _countSetTableTypeCheckConstraint = 0;

        private int _tableTypeComputedColumn;

        private bool _isTableTypeComputedColumnExplicitlySet;

        private int _countSetTableTypeComputedColumn = 0;

        private int _tableTypeDefaultConstraint;

        private bool _isTableTypeDefaultConstraintExplicitlySet;

        private int _countSetTableTypeDefaultConstraint = 0;

        private int _tableTypeIndexedColumnSpecification;

        private bool _isTableTypeIndexedColumnSpecificationExplicitlySet;

        private int _countSetTableTypeIndexedColumnSpecification = 0;

        private int _tableTypePrimaryKeyConstraint;

        private bool _isTableTypePrimaryKeyConstraintExplicitlySet;

        private int _countSetTableTypePrimaryKeyConstraint = 0;

        private int _tableTypeSimpleColumn;

        private bool _isTableTypeSimpleColumnExplicitlySet;

        private int _countSetTableTypeSimpleColumn = 0;

        private int _tableTypeUniqueConstraint;

        private bool _isTableTypeUniqueConstraintExplicitlySet;

        private int _countSetTableTypeUniqueConstraint = 0;

        private int _uniqueConstraint;

        private bool _isUniqueConstraintExplicitlySet;

        private int _countSetUniqueConstraint = 0;

        private int _user;

        private bool _isUserExplicitlySet;

        private int _countSetUser = 0;

        private int _userDefinedDataType;

        private bool _isUserDefinedDataTypeExplicitlySet;

        private int _countSetUserDefinedDataType = 0;

        private int _userDefinedServerRole;

        private bool _isUserDefinedServerRoleExplicitlySet;

        private int _countSetUserDefinedServerRole = 0;

        private int _userDefinedType;

        private bool _isUserDefinedTypeExplicitlySet;

        private int _countSetUserDefinedType = 0;

        private int _view;

        private bool _isViewExplicitlySet;

        private int _countSetView = 0;

        private int _workloadGroup;

        private bool _isWorkloadGroupExplicitlySet;

        private int _countSetWorkloadGroup = 0;

        private int _xmlIndex;

        private bool _isXmlIndexExplicitlySet;

        private int _countSetXmlIndex = 0;

        private int _xmlSchemaCollection;

        private bool _isXmlSchemaCollectionExplicitlySet;

        private int _countSetXmlSchemaCollection = 0;

        /// <summary>
        /// Last trio in the list. Like every counter above, its initializer of 0 is the same value
        /// it would get by default.
        /// </summary>
        private int _permissionStatement;

        private bool _isPermissionStatementExplicitlySet;

        private int _countSetPermissionStatement = 0;

        /// <summary>
        /// Builds the node under the given parent item, passing it to the base constructor before
        /// any count fields are touched.
        /// </summary>
        public ObjectCounts(IFrameworkItem parentItem) : 
                base(parentItem)
        {
            // Runs after the base constructor has finished and after the field initializers above,
            // so all values, flags and counters are already 0 or false when it is called.
            this.InitializeAstNode();
        }

        /// <summary>
        /// Binds Aggregate to the markup attribute "Aggregate" as a top-level attribute. Here the
        /// markup name and the name used in change events are the same string.
        /// </summary>
        [AstXNameBinding("Aggregate", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int Aggregate
        {
            get
            {
                return _aggregate;
            }
            set
            {
                // Writes are accepted when the global override is on or the node is not read-only.
                // Otherwise the write is dropped silently: no exception is thrown, and the value,
                // flag and counter all stay unchanged.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Counted before the equality test, so this counter records accepted write
                    // attempts rather than actual changes.
                    _countSetAggregate++;
                    // This static switch is read on every write. Turning it on or off affects only
                    // writes made after that point; values stored earlier without events are not
                    // re-announced.
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In quiet mode the flag uses the same test as the notifying path: only a
                        // differing value marks the count as explicitly set.
                        if (_aggregate != value)
                        {
                            _isAggregateExplicitlySet = true;
                        }
                        // Assigned even when equal, which changes nothing for an int. No events
                        // are raised on this path.
                        _aggregate = value;
                    }
                    else
                    {
                        // An equal value ends the write here, with no flag change and no events.
                        // For example, on a fresh node, setting 5 raises one change from 0 to 5,
                        // while setting 5 again only raises the counter.
                        if (_aggregate != value)
                        {
                            // The previous value is captured before the overwrite so the change
                            // call below can report both the old and the new value.
                            int oldValue = this._aggregate;
                            // The field and flag are updated before any notification, so handlers
                            // that read Aggregate or the flag during the event see the new state.
                            _aggregate = value;
                            _isAggregateExplicitlySet = true;
                            // First notification, carrying the property name and the old and new
                            // values. For a change from 0 to 5 it receives ("Aggregate", 0, 5).
                            VulcanOnPropertyChanged("Aggregate", oldValue, _aggregate);
                            // The second notification goes only to an attached target. When none
                            // is set, this step is skipped and the first notification is the only
                            // one raised.
                            if (PropertyChangeNotificationTarget != null)
                            {
                                // Tells the target which node and which property changed, using
                                // the standard PropertyChangedEventArgs. It runs after the base
                                // notification, so those handlers have already seen the change.
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Aggregate"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds ApplicationRole to the markup attribute "ApplicationRole". Its setter follows the
        /// same guard, write counter and two-path logic as Aggregate.
        /// </summary>
        [AstXNameBinding("ApplicationRole", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int ApplicationRole
        {
            get
            {
                return _applicationRole;
            }
            set
            {
                // When the node is read-only and the override is off, the whole body is skipped,
                // including the write counter.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetApplicationRole++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_applicationRole != value)
                        {
                            // In quiet mode only a differing value marks ApplicationRole as
                            // explicitly set; writing 0 to a fresh node leaves the flag false.
                            _isApplicationRoleExplicitlySet = true;
                        }
                        _applicationRole = value;
                    }
                    else
                    {
                        if (_applicationRole != value)
                        {
                            int oldValue = this._applicationRole;
                            _applicationRole = value;
                            _isApplicationRoleExplicitlySet = true;
                            // The event name string must match the property name for listeners
                            // that look it up by name.
                            VulcanOnPropertyChanged("ApplicationRole", oldValue, _applicationRole);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("ApplicationRole"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds Assembly under the markup name "Assembly"; the markup name and the event name are
        /// the same string.
        /// </summary>
        [AstXNameBinding("Assembly", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int Assembly
        {
            get
            {
                return _assembly;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Accepted writes are counted whether or not they change the value.
                    _countSetAssembly++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_assembly != value)
                        {
                            _isAssemblyExplicitlySet = true;
                        }
                        _assembly = value;
                    }
                    else
                    {
                        // Notifying path: only a real change updates the field, sets the flag and
                        // raises the two notifications, in that order.
                        if (_assembly != value)
                        {
                            int oldValue = this._assembly;
                            _assembly = value;
                            _isAssemblyExplicitlySet = true;
                            VulcanOnPropertyChanged("Assembly", oldValue, _assembly);
                            // The target is read a second time inside the guard. Detaching it
                            // between writes stops only the second notification.
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Assembly"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds AssemblyFile under the plural markup name "AssemblyFiles", while its events below
        /// use "AssemblyFile". Renaming one string does not update the other, so markup readers and
        /// change listeners must each be kept in step.
        /// </summary>
        [AstXNameBinding("AssemblyFiles", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int AssemblyFile
        {
            get
            {
                return _assemblyFile;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Incremented for any write past the read-only guard, so two writes of 3 leave
                    // the counter at 2 and raise one change event.
                    _countSetAssemblyFile++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_assemblyFile != value)
                        {
                            _isAssemblyFileExplicitlySet = true;
                        }
                        _assemblyFile = value;
                    }
                    else
                    {
                        if (_assemblyFile != value)
                        {
                            int oldValue = this._assemblyFile;
                            _assemblyFile = value;
                            _isAssemblyFileExplicitlySet = true;
                            // Reports the singular name "AssemblyFile", not the markup name,
                            // together with the old and new values.
                            VulcanOnPropertyChanged("AssemblyFile", oldValue, _assemblyFile);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AssemblyFile"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds AssemblySource under the markup name "AssemblySources"; its events use the
        /// singular property name instead.
        /// </summary>
        [AstXNameBinding("AssemblySources", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int AssemblySource
        {
            get
            {
                return _assemblySource;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetAssemblySource++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // On the quiet path the flag is raised only for a differing value, just as
                        // on the notifying path. The two modes differ only in whether events are
                        // raised.
                        if (_assemblySource != value)
                        {
                            _isAssemblySourceExplicitlySet = true;
                        }
                        _assemblySource = value;
                    }
                    else
                    {
                        if (_assemblySource != value)
                        {
                            int oldValue = this._assemblySource;
                            _assemblySource = value;
                            _isAssemblySourceExplicitlySet = true;
                            // The field already holds the new value when this call runs, so
                            // handlers that read AssemblySource see the updated count.
                            VulcanOnPropertyChanged("AssemblySource", oldValue, _assemblySource);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AssemblySource"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds AsymmetricKey under the markup name "AsymmetricKeys"; change events use
        /// "AsymmetricKey".
        /// </summary>
        [AstXNameBinding("AsymmetricKeys", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int AsymmetricKey
        {
            get
            {
                return _asymmetricKey;
            }
            set
            {
                // The global override lets writes through even on a read-only node, and those
                // writes are counted and flagged just like ordinary writes.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetAsymmetricKey++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_asymmetricKey != value)
                        {
                            _isAsymmetricKeyExplicitlySet = true;
                        }
                        _asymmetricKey = value;
                    }
                    else
                    {
                        // Equal writes end here without raising events or setting the flag.
                        if (_asymmetricKey != value)
                        {
                            int oldValue = this._asymmetricKey;
                            _asymmetricKey = value;
                            _isAsymmetricKeyExplicitlySet = true;
                            VulcanOnPropertyChanged("AsymmetricKey", oldValue, _asymmetricKey);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AsymmetricKey"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds AuditAction under the markup name "AuditActions"; change events use "AuditAction".
        /// </summary>
        [AstXNameBinding("AuditActions", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int AuditAction
        {
            get
            {
                return _auditAction;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // The counter goes up before the mode switch is read, so it behaves the same
                    // whether or not events are enabled.
                    _countSetAuditAction++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_auditAction != value)
                        {
                            _isAuditActionExplicitlySet = true;
                        }
                        _auditAction = value;
                    }
                    else
                    {
                        if (_auditAction != value)
                        {
                            int oldValue = this._auditAction;
                            _auditAction = value;
                            _isAuditActionExplicitlySet = true;
                            // The old value was captured before the overwrite. For a change from 2
                            // to 4 this call receives ("AuditAction", 2, 4).
                            VulcanOnPropertyChanged("AuditAction", oldValue, _auditAction);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AuditAction"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds AuditActionGroup under the markup name "AuditActionGroups"; change events use the
        /// singular name.
        /// </summary>
        [AstXNameBinding("AuditActionGroups", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int AuditActionGroup
        {
            get
            {
                return _auditActionGroup;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetAuditActionGroup++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_auditActionGroup != value)
                        {
                            // The flag stays true once set. A later write back to 0 keeps it true,
                            // even though the value then equals the default again.
                            _isAuditActionGroupExplicitlySet = true;
                        }
                        _auditActionGroup = value;
                    }
                    else
                    {
                        if (_auditActionGroup != value)
                        {
                            int oldValue = this._auditActionGroup;
                            _auditActionGroup = value;
                            _isAuditActionGroupExplicitlySet = true;
                            // The base notification is always raised before the optional target
                            // notification that follows.
                            VulcanOnPropertyChanged("AuditActionGroup", oldValue, _auditActionGroup);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AuditActionGroup"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds AuditActionSpecification under the markup name "AuditActionSpecifications"; change
        /// events use "AuditActionSpecification".
        /// </summary>
        [AstXNameBinding("AuditActionSpecifications", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int AuditActionSpecification
        {
            get
            {
                return _auditActionSpecification;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetAuditActionSpecification++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_auditActionSpecification != value)
                        {
                            _isAuditActionSpecificationExplicitlySet = true;
                        }
                        // On the quiet path this stores the value and raises no notification of
                        // either kind.
                        _auditActionSpecification = value;
                    }
                    else
                    {
                        if (_auditActionSpecification != value)
                        {
                            int oldValue = this._auditActionSpecification;
                            _auditActionSpecification = value;
                            _isAuditActionSpecificationExplicitlySet = true;
                            VulcanOnPropertyChanged("AuditActionSpecification", oldValue, _auditActionSpecification);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                // The target receives the node itself and the property name, but
                                // not the values; those go only to the earlier notification.
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("AuditActionSpecification"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds BrokerPriority under the markup name "BrokerPriorities", whose plural spelling
        /// differs from the property name used in events.
        /// </summary>
        [AstXNameBinding("BrokerPriorities", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int BrokerPriority
        {
            get
            {
                return _brokerPriority;
            }
            set
            {
                // The same guard as the other setters. On a read-only node without the override,
                // writes leave the value, flag and counter untouched.
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetBrokerPriority++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_brokerPriority != value)
                        {
                            _isBrokerPriorityExplicitlySet = true;
                        }
                        _brokerPriority = value;
                    }
                    else
                    {
                        if (_brokerPriority != value)
                        {
                            int oldValue = this._brokerPriority;
                            _brokerPriority = value;
                            // The flag is set after the field and before any event, so handlers
                            // see both the new value and the flag already true.
                            _isBrokerPriorityExplicitlySet = true;
                            VulcanOnPropertyChanged("BrokerPriority", oldValue, _brokerPriority);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("BrokerPriority"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds BuiltInServerRole under the markup name "BuiltInServerRoles"; change events use
        /// "BuiltInServerRole".
        /// </summary>
        [AstXNameBinding("BuiltInServerRoles", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int BuiltInServerRole
        {
            get
            {
                return _builtInServerRole;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // Accepted writes are counted regardless of mode or equality, the same as for
                    // every count in this class.
                    _countSetBuiltInServerRole++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_builtInServerRole != value)
                        {
                            _isBuiltInServerRoleExplicitlySet = true;
                        }
                        _builtInServerRole = value;
                    }
                    else
                    {
                        // A write that only repeats the current value raises nothing, so listeners
                        // never receive a change whose old and new values are the same.
                        if (_builtInServerRole != value)
                        {
                            int oldValue = this._builtInServerRole;
                            _builtInServerRole = value;
                            _isBuiltInServerRoleExplicitlySet = true;
                            VulcanOnPropertyChanged("BuiltInServerRole", oldValue, _builtInServerRole);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("BuiltInServerRole"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds BuiltInType under the singular markup name "BuiltInType", the same string its
        /// change events use.
        /// </summary>
        [AstXNameBinding("BuiltInType", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int BuiltInType
        {
            get
            {
                return _builtInType;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    _countSetBuiltInType++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        // In quiet mode a differing value still marks BuiltInType as explicitly
                        // set, so the flag stays accurate even when no events are raised.
                        if (_builtInType != value)
                        {
                            _isBuiltInTypeExplicitlySet = true;
                        }
                        _builtInType = value;
                    }
                    else
                    {
                        if (_builtInType != value)
                        {
                            int oldValue = this._builtInType;
                            _builtInType = value;
                            _isBuiltInTypeExplicitlySet = true;
                            // The base notification for BuiltInType carries the values; the target
                            // call below carries only the name.
                            VulcanOnPropertyChanged("BuiltInType", oldValue, _builtInType);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("BuiltInType"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds Certificate under the singular markup name "Certificate", the same string its
        /// events use. Its setter repeats the shared pattern: read-only guard, write counter, then
        /// quiet storage or a change with two notifications.
        /// </summary>
        [AstXNameBinding("Certificate", PropertyRole.TopAttribute, SchemaType.AstNode, false)]
        public int Certificate
        {
            get
            {
                return _certificate;
            }
            set
            {
                if (VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems || !IsAstNodeReadOnly)
                {
                    // A write past the guard raises the counter even when the value is unchanged
                    // or events are disabled.
                    _countSetCertificate++;
                    if (VulcanNotifyPropertyChanged.DisableAllChangedEventInfrastructure)
                    {
                        if (_certificate != value)
                        {
                            _isCertificateExplicitlySet = true;
                        }
                        _certificate = value;
                    }
                    else
                    {
                        // Only a differing value reaches the flag and the notifications. On a
                        // fresh node, setting 1 raises a change from 0 to 1 and marks the flag.
                        if (_certificate != value)
                        {
                            int oldValue = this._certificate;
                            _certificate = value;
                            _isCertificateExplicitlySet = true;
                            VulcanOnPropertyChanged("Certificate", oldValue, _certificate);
                            if (PropertyChangeNotificationTarget != null)
                            {
                                // The second notification goes to the attached target after the
                                // base one, and is skipped when no target is set.
                                PropertyChangeNotificationTarget.NotifySingletonPropertyChanged(this, new PropertyChangedEventArgs("Certificate"));
                            }
                        }
                    }
                }
            }
        }
    }
}
