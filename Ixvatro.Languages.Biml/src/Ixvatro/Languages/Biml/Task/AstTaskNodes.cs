/*
 * Defines the markup object model for control-flow items: the enums for their settings, the task
 * class hierarchy, and the nodes that configure tasks. AstTaskNode is the root of every executable
 * and holds the settings common to all of them. Most settings are paired with a public
 * ...DefaultValue constant that initializes the property, so the default can also be read from
 * outside. Containers such as packages, plain containers, event handlers and loops add a Tasks
 * list, so they can nest. Execution order is expressed by each task's PrecedenceConstraints, whose
 * inputs reference output path nodes by name. Variables and parameters share one base class. The
 * AstTaskResourceNode subclasses describe where a resource or configuration target comes from.
 */
using System;
using Ixvatro.Flow.FlowFramework.Dataflow;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.LogProvider;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Task
{
    public enum ProtectionLevel
    {
        DontSaveSensitive,
        EncryptSensitiveWithUserKey,
        EncryptSensitiveWithPassword,
        EncryptAllWithPassword,
        EncryptAllWithUserKey,
        ServerStorage,
    }

    public enum PackagePriorityClass
    {
        Default,
        Idle,
        BelowNormal,
        Normal,
        AboveNormal,
    }

    public enum CheckpointUsage
    {
        Never,
        IfExists,
        Always,
    }

    /// <summary>
    /// None is the first member, so default(ForceExecutionResult) equals
    /// ForceExecutionResultDefaultValue.
    /// </summary>
    public enum ForceExecutionResult
    {
        None,
        Success,
        Failure,
        Completion,
    }

    /// <summary>
    /// Unspecified is the numeric default, but tasks start at Serializable through
    /// IsolationLevelDefaultValue.
    /// </summary>
    public enum IsolationLevel
    {
        Unspecified,
        Chaos,
        ReadUncommitted,
        ReadCommitted,
        RepeatableRead,
        Serializable,
        Snapshot,
    }

    public enum ContainerTransactionMode
    {
        NotSupported,
        Supported,
        Required,
    }

    /// <summary>
    /// Linear is the first member. ConstraintMode has no initializer, so a container that omits it
    /// gets Linear.
    /// </summary>
    public enum ContainerConstraintMode
    {
        Linear,
        Parallel,
        ParallelWithOrPrecedence,
    }

    /// <summary>
    /// Constraint is the first member, which makes it the default for EvaluationOperation on
    /// precedence inputs.
    /// </summary>
    public enum TaskEvaluationOperationType
    {
        Constraint,
        Expression,
        ExpressionAndConstraint,
        ExpressionOrConstraint,
    }

    /// <summary>A constraint's result value; And and Constraint only stand for "no single result" when a container's chain is sorted.</summary>
    public enum TaskEvaluationOperationValue
    {
        Success,
        Failure,
        Completion,
        And,
        Constraint,
    }

    /// <summary>
    /// And is the first member, so LogicalType defaults to And.
    /// </summary>
    public enum LogicalOperationType
    {
        And,
        Or,
    }

    /// <summary>Numbered as SSIS's logging mode.</summary>
    public enum LoggingMode
    {
        /// <summary>
        /// LoggingMode has no initializer on tasks, so an unset value is UseParentSetting (0).
        /// </summary>
        UseParentSetting=0,
        Enabled=1,
        Disabled=2,
    }

    /// <summary>
    /// Include is the first member, and IncludeInDebugDumpDefaultValue uses default(), so variables
    /// start at Include.
    /// </summary>
    public enum IncludeInDebugDump
    {
        Include,
        Exclude,
    }

    /// <summary>
    /// OnError is the first member, so an event handler with no EventType set is an OnError
    /// handler.
    /// </summary>
    public enum EventType
    {
        OnError,
        OnExecStatusChanged,
        OnInformation,
        OnPostExecute,
        OnPostValidate,
        OnPreExecute,
        OnPreValidate,
        OnProgress,
        OnQueryCancel,
        OnTaskFailed,
        OnVariableValueChanged,
        OnWarning,
    }

    /// <summary>
    /// The values that AstLogEventNode.EventColumns holds for each logged event.
    /// </summary>
    public enum EventColumn
    {
        ColumnFilterIgnore,
        Computer,
        Operator,
        SourceName,
        SourceID,
        ExecutionID,
        MessageText,
        DataBytes,
    }

    public abstract partial class AstTaskNode : AstNamedNode, IDataflowItem
    {
        protected AstTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Called from the base constructor, so it runs after every property initializer,
            // derived classes' included, but before any derived constructor body.
            DefineOutputPath();
        }

        /// <summary>
        /// Guid cannot be a compile-time constant, so this default is static readonly rather than
        /// const like the other defaults.
        /// </summary>
        public static readonly Guid IdDefaultValue = Guid.Empty;
        [AstXNameBinding("Id")]
        public Guid Id { get; set; } = IdDefaultValue;

        public const bool DelayValidationDefaultValue = false;
        [AstXNameBinding("DelayValidation")]
        public bool DelayValidation { get; set; } = DelayValidationDefaultValue;

        public const bool DisabledDefaultValue = false;
        [AstXNameBinding("Disabled")]
        public bool Disabled { get; set; } = DisabledDefaultValue;

        /// <summary>
        /// The value to force is stored as text, and ForcedExecutionValueDataType says how to read
        /// it. Both are separate from the ForceExecutionValue flag.
        /// </summary>
        public const string ForcedExecutionValueDefaultValue = null;
        [AstXNameBinding("ForcedExecutionValue")]
        public string ForcedExecutionValue { get; set; } = ForcedExecutionValueDefaultValue;

        /// <summary>
        /// Has no default constant or initializer, so it starts at TypeCode.Empty (0).
        /// </summary>
        [AstXNameBinding("ForcedExecutionValueDataType")]
        public TypeCode ForcedExecutionValueDataType { get; set; }

        public const bool ForceExecutionValueDefaultValue = false;
        [AstXNameBinding("ForceExecutionValue")]
        public bool ForceExecutionValue { get; set; } = ForceExecutionValueDefaultValue;

        public const ForceExecutionResult ForceExecutionResultDefaultValue = ForceExecutionResult.None;
        [AstXNameBinding("ForceExecutionResult")]
        public ForceExecutionResult ForceExecutionResult { get; set; } = ForceExecutionResultDefaultValue;

        public const bool FailPackageOnFailureDefaultValue = false;
        [AstXNameBinding("FailPackageOnFailure")]
        public bool FailPackageOnFailure { get; set; } = FailPackageOnFailureDefaultValue;

        public const bool FailParentOnFailureDefaultValue = false;
        [AstXNameBinding("FailParentOnFailure")]
        public bool FailParentOnFailure { get; set; } = FailParentOnFailureDefaultValue;

        /// <summary>
        /// Defaults to 1.
        /// </summary>
        public const int MaximumErrorCountDefaultValue = 1;
        [AstXNameBinding("MaximumErrorCount")]
        public int MaximumErrorCount { get; set; } = MaximumErrorCountDefaultValue;

        /// <summary>
        /// Tasks start at Serializable, not at the enum's first member, Unspecified.
        /// </summary>
        public const IsolationLevel IsolationLevelDefaultValue = IsolationLevel.Serializable;
        [AstXNameBinding("IsolationLevel")]
        public IsolationLevel IsolationLevel { get; set; } = IsolationLevelDefaultValue;

        public const ContainerTransactionMode TransactionModeDefaultValue = ContainerTransactionMode.Supported;
        [AstXNameBinding("TransactionMode")]
        public ContainerTransactionMode TransactionMode { get; set; } = TransactionModeDefaultValue;

        public const bool DisableEventHandlersDefaultValue = false;
        [AstXNameBinding("DisableEventHandlers")]
        public bool DisableEventHandlers { get; set; } = DisableEventHandlersDefaultValue;

        public const Language LanguageDefaultValue = Language.Default;
        [AstXNameBinding("Language")]
        public Language Language { get; set; } = LanguageDefaultValue;

        /// <summary>
        /// No initializer, so it starts at UseParentSetting (0).
        /// </summary>
        [AstXNameBinding("LoggingMode")]
        public LoggingMode LoggingMode { get; set; }

        [AstXNameBinding("Variable")]
        public VulcanCollection<AstVariableNode> Variables { get; private set; }

        [AstXNameBinding("Expression")]
        public VulcanCollection<AstPropertyExpressionNode> Expressions { get; private set; }

        [AstXNameBinding("Event")]
        public VulcanCollection<AstTaskEventHandlerNode> Events { get; private set; }

        [AstXNameBinding("LogEvent")]
        public VulcanCollection<AstLogEventNode> LogEvents { get; private set; }

        [AstXNameBinding("LogProvider")]
        public VulcanCollection<AstLogProviderBaseNode> LogProviders { get; private set; }

        /// <summary>
        /// A single optional node. It stays null when the task declares no precedence constraints.
        /// </summary>
        [AstXNameBinding("PrecedenceConstraints")]
        public AstTaskflowPrecedenceConstraintsNode PrecedenceConstraints { get; set; }
    }

    public abstract partial class AstTaskBaseNode : AstTaskNode
    {
        protected AstTaskBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Only non-container tasks derive from this class, so containers carry no execution value
        /// variable.
        /// </summary>
        [AstXNameBinding("ExecutionValueVariableName")]
        public AstVariableBaseNode ExecutionValueVariable { get; set; }
    }

    public abstract partial class AstContainerTaskBaseNode : AstTaskNode
    {
        protected AstContainerTaskBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConstraintMode")]
        public ContainerConstraintMode ConstraintMode { get; set; }

        /// <summary>
        /// Typed as AstTaskNode, so a container can hold other containers as well as leaf tasks.
        /// </summary>
        [AstXNameBinding("Task")]
        public VulcanCollection<AstTaskNode> Tasks { get; private set; }
    }

    [AstXNameBinding("Container")]
    public partial class AstContainerTaskNode : AstContainerTaskBaseNode
    {
        public AstContainerTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("Package")]
    public partial class AstPackageNode : AstContainerTaskBaseNode
    {
        public AstPackageNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const ProtectionLevel ProtectionLevelDefaultValue = ProtectionLevel.EncryptSensitiveWithUserKey;
        [AstXNameBinding("ProtectionLevel")]
        public ProtectionLevel ProtectionLevel { get; set; } = ProtectionLevelDefaultValue;

        /// <summary>
        /// Defaults to -1.
        /// </summary>
        public const int MaxConcurrentExecutablesDefaultValue = -1;
        [AstXNameBinding("MaxConcurrentExecutables")]
        public int MaxConcurrentExecutables { get; set; } = MaxConcurrentExecutablesDefaultValue;

        /// <summary>
        /// default() gives the first member, Default. The same pattern makes CheckpointUsage
        /// default to Never below.
        /// </summary>
        public const PackagePriorityClass PriorityClassDefaultValue = default(PackagePriorityClass);
        [AstXNameBinding("PriorityClass")]
        public PackagePriorityClass PriorityClass { get; set; } = PriorityClassDefaultValue;

        public const string CheckpointFileNameDefaultValue = null;
        [AstXNameBinding("CheckpointFileName")]
        public string CheckpointFileName { get; set; } = CheckpointFileNameDefaultValue;

        public const bool SaveCheckpointsDefaultValue = false;
        [AstXNameBinding("SaveCheckpoints")]
        public bool SaveCheckpoints { get; set; } = SaveCheckpointsDefaultValue;

        public const CheckpointUsage CheckpointUsageDefaultValue = default(CheckpointUsage);
        [AstXNameBinding("CheckpointUsage")]
        public CheckpointUsage CheckpointUsage { get; set; } = CheckpointUsageDefaultValue;

        public const bool SuppressConfigurationWarningsDefaultValue = false;
        [AstXNameBinding("SuppressConfigurationWarnings")]
        public bool SuppressConfigurationWarnings { get; set; } = SuppressConfigurationWarningsDefaultValue;

        /// <summary>
        /// A plain int with default 0. This class gives no named values for it.
        /// </summary>
        public const int SsisPackageTypeDefaultValue = 0;
        [AstXNameBinding("SsisPackageType")]
        public int SsisPackageType { get; set; } = SsisPackageTypeDefaultValue;

        public const string SsisVersionCommentsDefaultValue = null;
        [AstXNameBinding("SsisVersionComments")]
        public string SsisVersionComments { get; set; } = SsisVersionCommentsDefaultValue;

        public const int VersionMajorDefaultValue = 0;
        [AstXNameBinding("VersionMajor")]
        public int VersionMajor { get; set; } = VersionMajorDefaultValue;

        public const int VersionMinorDefaultValue = 0;
        [AstXNameBinding("VersionMinor")]
        public int VersionMinor { get; set; } = VersionMinorDefaultValue;

        public const int VersionBuildDefaultValue = 0;
        [AstXNameBinding("VersionBuild")]
        public int VersionBuild { get; set; } = VersionBuildDefaultValue;

        public const string CreatorNameDefaultValue = null;
        [AstXNameBinding("CreatorName")]
        public string CreatorName { get; set; } = CreatorNameDefaultValue;

        public const string CreatorComputerNameDefaultValue = null;
        [AstXNameBinding("CreatorComputerName")]
        public string CreatorComputerName { get; set; } = CreatorComputerNameDefaultValue;

        /// <summary>
        /// Stored as a string. Nothing here parses it as a date.
        /// </summary>
        public const string CreationDateDefaultValue = null;
        [AstXNameBinding("CreationDate")]
        public string CreationDate { get; set; } = CreationDateDefaultValue;

        public const bool DisablePackageConfigurationsDefaultValue = false;
        [AstXNameBinding("DisablePackageConfigurations")]
        public bool DisablePackageConfigurations { get; set; } = DisablePackageConfigurationsDefaultValue;

        [AstXNameBinding("Parameter")]
        public VulcanCollection<AstParameterNode> Parameters { get; private set; }

        /// <summary>
        /// Holds connection reference nodes, not the connection definitions themselves.
        /// </summary>
        [AstXNameBinding("Connection")]
        public VulcanCollection<AstConnectionReferenceNode> Connections { get; private set; }

        [AstXNameBinding("PackageConfiguration")]
        public VulcanCollection<AstPackageConfigurationNode> PackageConfigurations { get; private set; }
    }

    [AstXNameBinding("Event")]
    public partial class AstTaskEventHandlerNode : AstContainerTaskBaseNode
    {
        public AstTaskEventHandlerNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// default() gives OnError, the first EventType member.
        /// </summary>
        public const EventType EventTypeDefaultValue = default(EventType);
        [AstXNameBinding("EventType")]
        public EventType EventType { get; set; } = EventTypeDefaultValue;
    }

    [AstXNameBinding("ForLoop")]
    public partial class AstForLoopContainerTaskNode : AstContainerTaskBaseNode
    {
        public AstForLoopContainerTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The three loop expressions are stored as text, default to null and are not evaluated
        /// here.
        /// </summary>
        public const string InitializerExpressionDefaultValue = null;
        [AstXNameBinding("InitializerExpression")]
        public string InitializerExpression { get; set; } = InitializerExpressionDefaultValue;

        public const string LoopTestExpressionDefaultValue = null;
        [AstXNameBinding("LoopTestExpression")]
        public string LoopTestExpression { get; set; } = LoopTestExpressionDefaultValue;

        public const string CountingExpressionDefaultValue = null;
        [AstXNameBinding("CountingExpression")]
        public string CountingExpression { get; set; } = CountingExpressionDefaultValue;
    }

    public abstract partial class AstForEachLoopNode : AstContainerTaskBaseNode
    {
        protected AstForEachLoopNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Maps each enumerated value to a variable through VariableMappings.
        /// </summary>
        [AstXNameBinding("VariableMapping")]
        public VulcanCollection<AstVariableParameterMappingNode> VariableMappings { get; private set; }
    }

    public abstract partial class AstVariableBaseNode : AstNamedNode
    {
        protected AstVariableBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Variables and parameters start as strings when no DataType is given.
        /// </summary>
        public const TypeCode DataTypeDefaultValue = TypeCode.String;
        [AstXNameBinding("DataType")]
        public TypeCode DataType { get; set; } = DataTypeDefaultValue;

        public static readonly Guid IdDefaultValue = Guid.Empty;
        [AstXNameBinding("Id")]
        public Guid Id { get; set; } = IdDefaultValue;

        public const IncludeInDebugDump IncludeInDebugDumpDefaultValue = default(IncludeInDebugDump);
        [AstXNameBinding("IncludeInDebugDump")]
        public IncludeInDebugDump IncludeInDebugDump { get; set; } = IncludeInDebugDumpDefaultValue;

        /// <summary>
        /// The value is kept as element text whatever DataType says. Nothing here converts it.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Value { get; set; }
    }

    [AstXNameBinding("Variable")]
    public partial class AstVariableNode : AstVariableBaseNode
    {
        public AstVariableNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const bool EvaluateAsExpressionDefaultValue = false;
        [AstXNameBinding("EvaluateAsExpression")]
        public bool EvaluateAsExpression { get; set; } = EvaluateAsExpressionDefaultValue;

        /// <summary>
        /// The only default in this file that is a non-null string: variables go into the User
        /// namespace unless set.
        /// </summary>
        public const string NamespaceDefaultValue = "User";
        [AstXNameBinding("Namespace")]
        public string Namespace { get; set; } = NamespaceDefaultValue;

        public const bool ReadOnlyDefaultValue = false;
        [AstXNameBinding("ReadOnly")]
        public bool ReadOnly { get; set; } = ReadOnlyDefaultValue;

        public const bool RaiseChangedEventDefaultValue = false;
        [AstXNameBinding("RaiseChangedEvent")]
        public bool RaiseChangedEvent { get; set; } = RaiseChangedEventDefaultValue;

        /// <summary>
        /// Has no default constant, unlike its neighbours, so it starts as null.
        /// </summary>
        [AstXNameBinding("InheritFromPackageParentConfigurationString")]
        public string InheritFromPackageParentConfigurationString { get; set; }
    }

    [AstXNameBinding("Parameter")]
    public partial class AstParameterNode : AstVariableBaseNode
    {
        public AstParameterNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const bool IsRequiredDefaultValue = false;
        [AstXNameBinding("IsRequired")]
        public bool IsRequired { get; set; } = IsRequiredDefaultValue;

        public const bool IsSensitiveDefaultValue = false;
        [AstXNameBinding("IsSensitive")]
        public bool IsSensitive { get; set; } = IsSensitiveDefaultValue;
    }

    [AstXNameBinding("Expression")]
    public partial class AstPropertyExpressionNode : AstNode
    {
        public AstPropertyExpressionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ExternalProperty")]
        public string ExternalProperty { get; set; }

        /// <summary>
        /// The __self binding reads the expression from element text. ExternalProperty names the
        /// property the expression targets.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Expression { get; set; }
    }

    public partial class AstPropertyNode : AstNamedNode
    {
        /// <summary>
        /// Has no AstXNameBinding on the class and adds nothing beyond its base.
        /// </summary>
        public AstPropertyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("PrecedenceConstraints")]
    public partial class AstTaskflowPrecedenceConstraintsNode : AstNode
    {
        public AstTaskflowPrecedenceConstraintsNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("LogicalType")]
        public LogicalOperationType LogicalType { get; set; }

        /// <summary>
        /// Each input references an output path node and says how that path is evaluated.
        /// </summary>
        [AstXNameBinding("Input")]
        public VulcanCollection<AstTaskflowInputPathNode> Inputs { get; private set; }
    }

    [AstXNameBinding("Input")]
    public partial class AstTaskflowInputPathNode : AstNode
    {
        public AstTaskflowInputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Holds the output path node itself, given in markup by its name.
        /// </summary>
        [AstXNameBinding("OutputPathName")]
        public AstTaskflowOutputPathNode OutputPath { get; set; }

        /// <summary>
        /// Defaults come from default(): Constraint for the operation type and Success for the
        /// value.
        /// </summary>
        public const TaskEvaluationOperationType EvaluationOperationDefaultValue = default(TaskEvaluationOperationType);
        [AstXNameBinding("EvaluationOperation")]
        public TaskEvaluationOperationType EvaluationOperation { get; set; } = EvaluationOperationDefaultValue;

        public const TaskEvaluationOperationValue EvaluationValueDefaultValue = default(TaskEvaluationOperationValue);
        [AstXNameBinding("EvaluationValue")]
        public TaskEvaluationOperationValue EvaluationValue { get; set; } = EvaluationValueDefaultValue;

        /// <summary>
        /// Null by default, and kept as text. It sits beside EvaluationOperation, which can select
        /// Expression.
        /// </summary>
        public const string ExpressionDefaultValue = null;
        [AstXNameBinding("Expression")]
        public string Expression { get; set; } = ExpressionDefaultValue;

        public const string SsisNameDefaultValue = null;
        [AstXNameBinding("SsisName")]
        public string SsisName { get; set; } = SsisNameDefaultValue;
    }

    [AstXNameBinding("Output")]
    public partial class AstTaskflowOutputPathNode : AstNamedNode
    {
        public AstTaskflowOutputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("LogEvent")]
    public partial class AstLogEventNode : AstNode
    {
        public AstLogEventNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// A string, unlike the EventType enum that event handlers use, so any event name is
        /// accepted here.
        /// </summary>
        [AstXNameBinding("EventType")]
        public string EventType { get; set; }

        /// <summary>
        /// A collection of enum values rather than of nodes.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<EventColumn> EventColumns { get; private set; }
    }

    [AstXNameBinding("VariableParameterMapping")]
    public partial class AstVariableParameterMappingNode : AstNode
    {
        public AstVariableParameterMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// A plain string Name on an AstNode, not a named node.
        /// </summary>
        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    public abstract partial class AstParameterMappingTypeNode : AstNode
    {
        protected AstParameterMappingTypeNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string NameDefaultValue = null;
        [AstXNameBinding("Name")]
        public string Name { get; set; } = NameDefaultValue;

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    public abstract partial class AstTaskResourceNode : AstNode
    {
        protected AstTaskResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("ExternalFile")]
    public partial class AstExternalFileResourceNode : AstTaskResourceNode
    {
        public AstExternalFileResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ExternalFilePath")]
        public string ExternalFilePath { get; set; }
    }

    [AstXNameBinding("DirectInput")]
    public partial class AstDirectResourceNode : AstTaskResourceNode
    {
        public AstDirectResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string BodyDefaultValue = null;
        /// <summary>
        /// Holds the resource content inline as element text.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Body { get; set; } = BodyDefaultValue;
    }

    [AstXNameBinding("File")]
    public partial class AstFileResourceNode : AstTaskResourceNode
    {
        public AstFileResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Typed to a file connection, while the flat-file resource below requires a flat-file
        /// connection.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstFileConnectionNode FileConnection { get; set; }
    }

    [AstXNameBinding("FlatFile")]
    public partial class AstFlatFileResourceNode : AstTaskResourceNode
    {
        public AstFlatFileResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstFlatFileConnectionNode FlatFileConnection { get; set; }
    }

    [AstXNameBinding("VariableInput")]
    public partial class AstVariableResourceNode : AstTaskResourceNode
    {
        public AstVariableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    [AstXNameBinding("Variables")]
    public partial class AstVariablesResourceNode : AstTaskResourceNode
    {
        public AstVariablesResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Reuses the VariableInput name that AstVariableResourceNode binds to, so each child has
        /// the same shape as a standalone variable resource.
        /// </summary>
        [AstXNameBinding("VariableInput")]
        public VulcanCollection<AstVariableResourceNode> Variables { get; private set; }
    }

    [AstXNameBinding("StringVariable")]
    public partial class AstStringVariableResourceNode : AstTaskResourceNode
    {
        public AstStringVariableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    [AstXNameBinding("Table")]
    public partial class AstUnmanagedTableResourceNode : AstTaskResourceNode
    {
        public AstUnmanagedTableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The table is given by plain name, not as a table node, so it can name a table this model
        /// does not define.
        /// </summary>
        [AstXNameBinding("Table")]
        public string Table { get; set; }
    }

    [AstXNameBinding("TableColumn")]
    public partial class AstUnmanagedTableColumnResourceNode : AstTaskResourceNode
    {
        public AstUnmanagedTableColumnResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Table")]
        public string Table { get; set; }

        [AstXNameBinding("Column")]
        public string Column { get; set; }
    }

    [AstXNameBinding("TableFromVariable")]
    public partial class AstTableFromVariableResourceNode : AstTaskResourceNode
    {
        public AstTableFromVariableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    [AstXNameBinding("EnvironmentVariable")]
    public partial class AstEnvironmentVariableResourceNode : AstTaskResourceNode
    {
        public AstEnvironmentVariableResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Three resource kinds hold only an EnvironmentVariable string. Only their class tells
        /// them apart.
        /// </summary>
        [AstXNameBinding("EnvironmentVariable")]
        public string EnvironmentVariable { get; set; }
    }

    [AstXNameBinding("IndirectFile")]
    public partial class AstIndirectFileResourceNode : AstTaskResourceNode
    {
        public AstIndirectFileResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("EnvironmentVariable")]
        public string EnvironmentVariable { get; set; }
    }

    [AstXNameBinding("IndirectSqlServer")]
    public partial class AstIndirectSqlServerResourceNode : AstTaskResourceNode
    {
        public AstIndirectSqlServerResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("EnvironmentVariable")]
        public string EnvironmentVariable { get; set; }
    }

    [AstXNameBinding("PackageConfiguration")]
    public partial class AstPackageConfigurationNode : AstNamedNode
    {
        public AstPackageConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Holds any resource kind through the shared base class.
        /// </summary>
        [AstXNameBinding("Target")]
        public AstTaskResourceNode Target { get; set; }

        /// <summary>
        /// Restricted by type to an OLE DB connection.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        [AstXNameBinding("ConfigurationValue")]
        public VulcanCollection<AstConfigurationValueNode> ConfigurationValues { get; private set; }
    }

    [AstXNameBinding("ConfigurationValue")]
    public partial class AstConfigurationValueNode : AstNamedNode
    {
        public AstConfigurationValueNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// No initializer, so it starts at TypeCode.Empty (0), unlike variables, which default to
        /// String.
        /// </summary>
        [AstXNameBinding("DataType")]
        public TypeCode DataType { get; set; }

        [AstXNameBinding("PropertyPath")]
        public string PropertyPath { get; set; }

        /// <summary>
        /// Element text, kept as a string alongside DataType and PropertyPath.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Value { get; set; }
    }
}
