// Pipelines (activities, parameters, variables, settings, annotations) and triggers with their pipeline references.
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public partial class AstAdfEventBasedTriggerNode : AstAdfTriggerBaseNode
    {
        /// <summary>
        /// parentItem goes to AstAdfTriggerBaseNode and from there to AstNamedNode. This type adds
        /// no setup of its own.
        /// </summary>
        public AstAdfEventBasedTriggerNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string EndsWith { get; set; }
        /// <summary>
        /// Each Event element adds one AdfEventTriggerEventType value, so one trigger can list both
        /// BlobCreated and BlobDeleted. The setter is private, so outside code adds to the
        /// collection rather than replacing it.
        /// </summary>
        [AstXNameBinding("Event")] public VulcanCollection<AdfEventTriggerEventType> Events { get; private set; }
        [AstXNameBinding] public string Scope { get; set; }
        [AstXNameBinding] public string StartsWith { get; set; }
        /// <summary>
        /// These DefaultValue members return null, which is also the value an uninitialised
        /// auto-property holds. That is why EndsWith, Scope and StartsWith need no initializer.
        /// </summary>
        public static string EndsWithDefaultValue => null;
        public static string ScopeDefaultValue => null;
        public static string StartsWithDefaultValue => null;
    }

    public partial class AstAdfMonthlyOccurenceNode : AstNode
    {
        public AstAdfMonthlyOccurenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Day and Occurence are kept as raw text, exactly as written in markup.
        /// </summary>
        [AstXNameBinding] public string Day { get; set; }
        [AstXNameBinding] public string Occurence { get; set; }
        public static string DayDefaultValue => null;
        public static string OccurenceDefaultValue => null;
    }

    public partial class AstAdfPipelineParameterNode : AstNamedNode
    {
        public AstAdfPipelineParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// DataType starts as "String", the same text as the String member of
        /// AdfPipelineVariableDataType. The property is a string, though, so it can hold text that
        /// is not an enum member.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; } = DataTypeDefaultValue;
        [AstXNameBinding] public string Value { get; set; } = ValueDefaultValue;
        public static string DataTypeDefaultValue => "String";
        public static string ValueDefaultValue => "";
    }

    public partial class AstAdfPipelineReferenceNode : AstNode
    {
        public AstAdfPipelineReferenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each Parameter element adds one AstAdfPipelineParameterValueNode, kept in markup order
        /// within this reference.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfPipelineParameterValueNode> Parameters { get; private set; }
        /// <summary>
        /// Markup gives the pipeline as PipelineName, but the property holds the AstAdfPipelineNode
        /// itself. The binding step therefore has to turn that name into a node, and the reference
        /// stays null until then.
        /// </summary>
        [AstXNameBinding("PipelineName")] public AstAdfPipelineNode Pipeline { get; set; }
    }

    public partial class AstAdfPipelineSettingsNode : AstNode
    {
        public AstAdfPipelineSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Concurrency and ElapsedTimeMetric are text and start null, so a Settings element without
        /// them leaves both unset.
        /// </summary>
        [AstXNameBinding] public string Concurrency { get; set; }
        [AstXNameBinding] public string ElapsedTimeMetric { get; set; }
        public static string ConcurrencyDefaultValue => null;
        public static string ElapsedTimeMetricDefaultValue => null;
    }

    public partial class AstAdfPipelineVariableNode : AstNamedNode
    {
        public AstAdfPipelineVariableNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// This has the same shape as the pipeline parameter node: DataType starts as "String" and
        /// Value starts at its default.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; } = DataTypeDefaultValue;
        [AstXNameBinding] public string Value { get; set; } = ValueDefaultValue;
        public static string DataTypeDefaultValue => "String";
        public static string ValueDefaultValue => "";
    }

    public partial class AstAdfRecurrenceScheduleNode : AstNode
    {
        public AstAdfRecurrenceScheduleNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each list gets one string per Hour, Minute, MonthDay or Weekday element, and the values
        /// stay as written.
        /// </summary>
        [AstXNameBinding("Hour")] public VulcanCollection<string> Hours { get; private set; }
        [AstXNameBinding("Minute")] public VulcanCollection<string> Minutes { get; private set; }
        [AstXNameBinding("MonthDay")] public VulcanCollection<string> MonthDays { get; private set; }
        /// <summary>
        /// These entries are nodes rather than strings because each occurrence pairs a Day with an
        /// Occurence.
        /// </summary>
        [AstXNameBinding("MonthlyOccurence")] public VulcanCollection<AstAdfMonthlyOccurenceNode> MonthlyOccurences { get; private set; }
        [AstXNameBinding("Weekday")] public VulcanCollection<string> Weekdays { get; private set; }
    }

    public partial class AstAdfScheduleTriggerNode : AstAdfTriggerBaseNode
    {
        public AstAdfScheduleTriggerNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// A schedule trigger keeps its recurrence both as flat text (Frequency, Interval, Start,
        /// End, TimeZone, Count) and as the nested Schedule node. They are separate properties, and
        /// setting one leaves the others as they were.
        /// </summary>
        [AstXNameBinding] public string Count { get; set; }
        [AstXNameBinding] public string End { get; set; }
        [AstXNameBinding] public string Frequency { get; set; }
        [AstXNameBinding] public string Interval { get; set; }
        /// <summary>
        /// Each Pipeline element adds one reference, so a schedule trigger can name several
        /// pipelines. The tumbling window trigger holds only a single Pipeline reference.
        /// </summary>
        [AstXNameBinding("Pipeline")] public VulcanCollection<AstAdfPipelineReferenceNode> Pipelines { get; private set; }
        [AstXNameBinding] public AstAdfRecurrenceScheduleNode Schedule { get; set; }
        [AstXNameBinding] public string Start { get; set; }
        [AstXNameBinding] public string TimeZone { get; set; }
        public static string CountDefaultValue => null;
        public static string EndDefaultValue => null;
        public static string FrequencyDefaultValue => null;
        public static string IntervalDefaultValue => null;
        public static string StartDefaultValue => null;
        public static string TimeZoneDefaultValue => null;
    }

    public abstract partial class AstAdfTriggerBaseNode : AstNamedNode
    {
        /// <summary>
        /// This is the abstract base of the event, schedule and tumbling window triggers. Its Name
        /// is inherited and is used by both ARM strings below.
        /// </summary>
        public AstAdfTriggerBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each AdfAnnotation element adds one plain string.
        /// </summary>
        [AstXNameBinding("AdfAnnotation")] public VulcanCollection<string> AdfAnnotations { get; private set; }
        /// <summary>
        /// Both raw JSON properties are kept as unparsed text.
        /// </summary>
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        [AstXNameBinding] public string RawJsonTypeProperties { get; set; }
        /// <summary>
        /// This builds an ARM template expression from the name with trailing whitespace trimmed.
        /// For Name "Daily " the result is [concat(parameters('factoryName'), '/Daily')]. Leading
        /// spaces stay, and a null Name makes TrimEnd throw NullReferenceException when the
        /// property is read.
        /// </summary>
        public string ArmTemplateName => "[concat(parameters('factoryName'), '/" + Name.TrimEnd() + "')]";
        /// <summary>
        /// The name is trimmed the same way, then prefixed with variables('factoryId') and a
        /// /triggers/ segment. For example, "Daily" gives [concat(variables('factoryId'),
        /// '/triggers/Daily')].
        /// </summary>
        public string ArmTemplateId => "[concat(variables('factoryId'), '/triggers/" + Name.TrimEnd() + "')]";
    }

    public partial class AstAdfTumblingWindowTriggerDependencyNode : AstNode
    {
        public AstAdfTumblingWindowTriggerDependencyNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The property is typed as the abstract trigger base, so DependsOnTriggerName can name a
        /// trigger of any kind. It stays null until binding resolves that name.
        /// </summary>
        [AstXNameBinding("DependsOnTriggerName")] public AstAdfTriggerBaseNode DependsOnTrigger { get; set; }
        /// <summary>
        /// IsSelfDependency is text, not bool, so whatever string the markup holds is kept
        /// unchanged.
        /// </summary>
        [AstXNameBinding] public string IsSelfDependency { get; set; }
        [AstXNameBinding] public string Offset { get; set; }
        [AstXNameBinding] public string WindowSize { get; set; }
        public static string OffsetDefaultValue => null;
        public static string WindowSizeDefaultValue => null;
    }

    public partial class AstAdfTumblingWindowTriggerNode : AstAdfTriggerBaseNode
    {
        public AstAdfTumblingWindowTriggerNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Delay { get; set; }
        /// <summary>
        /// Each Dependency element adds one dependency node, and each can point to a different
        /// trigger.
        /// </summary>
        [AstXNameBinding("Dependency")] public VulcanCollection<AstAdfTumblingWindowTriggerDependencyNode> Dependencies { get; private set; }
        [AstXNameBinding] public string End { get; set; }
        [AstXNameBinding] public string Frequency { get; set; }
        [AstXNameBinding] public string Interval { get; set; }
        /// <summary>
        /// MaxConcurrency starts as the text "50" and RuntimeState as "Stopped", while the other
        /// settings start null. Both values are strings, so neither is parsed here.
        /// </summary>
        [AstXNameBinding] public string MaxConcurrency { get; set; } = MaxConcurrencyDefaultValue;
        /// <summary>
        /// This is a single reference, unlike the list on the schedule trigger.
        /// </summary>
        [AstXNameBinding] public AstAdfPipelineReferenceNode Pipeline { get; set; }
        [AstXNameBinding] public string RetryCount { get; set; }
        [AstXNameBinding] public string RetryInterval { get; set; }
        [AstXNameBinding] public string RuntimeState { get; set; } = RuntimeStateDefaultValue;
        [AstXNameBinding] public string Start { get; set; }
        public static string DelayDefaultValue => null;
        public static string EndDefaultValue => null;
        public static string FrequencyDefaultValue => null;
        public static string IntervalDefaultValue => null;
        public static string MaxConcurrencyDefaultValue => "50";
        public static string RetryCountDefaultValue => null;
        public static string RetryIntervalDefaultValue => null;
        public static string RuntimeStateDefaultValue => "Stopped";
        public static string StartDefaultValue => null;
    }

    public partial class AstAdfDataFactoryNode
    {
        /// <summary>
        /// Each Trigger element adds one entry typed as the abstract trigger base, so one factory's
        /// list can mix event, schedule and tumbling window triggers.
        /// </summary>
        [AstXNameBinding("Trigger")] public VulcanCollection<AstAdfTriggerBaseNode> Triggers { get; private set; }
    }

    public partial class AstAdfPipelineNode
    {
        /// <summary>
        /// Each Activity element adds one entry typed as AstAdfActivityBaseNode, so a single
        /// pipeline can hold activities of different kinds.
        /// </summary>
        [AstXNameBinding("Activity")] public VulcanCollection<AstAdfActivityBaseNode> Activities { get; private set; }
        [AstXNameBinding("AdfAnnotation")] public VulcanCollection<string> AdfAnnotations { get; private set; }
        /// <summary>
        /// DependencyMode starts as the text "Parallel".
        /// </summary>
        [AstXNameBinding] public string DependencyMode { get; set; } = DependencyModeDefaultValue;
        /// <summary>
        /// Parameters and Variables use two separate node types that have the same shape, and both
        /// default DataType to "String".
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfPipelineParameterNode> Parameters { get; private set; }
        [AstXNameBinding] public AstAdfPipelineSettingsNode Settings { get; set; }
        [AstXNameBinding("Variable")] public VulcanCollection<AstAdfPipelineVariableNode> Variables { get; private set; }
        public static string DependencyModeDefaultValue => "Parallel";
    }

    public enum AdfActivityDependencyCondition
    {
        Completed,
        Failed,
        Skipped,
        Succeeded,
    }

    /// <summary>
    /// The Default member has the same text as DateFormatDefaultValue on
    /// AstAdfCopyCommandSettingsNode.
    /// </summary>
    public enum AdfCopyCommandDateFormat
    {
        Default,
    }

    /// <summary>
    /// The Default member has the same text as InsertIdentityDefaultValue on
    /// AstAdfCopyCommandSettingsNode.
    /// </summary>
    public enum AdfCopyCommandInsertIdentity
    {
        Default,
    }

    /// <summary>
    /// The None member has the same text as CopyBehaviorDefaultValue on the copy-behaviour sink
    /// base.
    /// </summary>
    public enum AdfDatasetSinkCopyBehavior
    {
        None,
    }

    public enum AdfDatasetSinkPolyBaseSettingRejectType
    {
        Percentage,
    }

    public enum AdfEventTriggerEventType
    {
        /// <summary>
        /// These are the values an event-based trigger's Events list holds.
        /// </summary>
        BlobCreated,
        BlobDeleted,
    }

    public enum AdfLogSettingsLogDestination
    {
        ActivityOutput,
    }

    public enum AdfNetezzaPartitionOption
    {
        None,
    }

    /// <summary>
    /// The None member has the same text as the PartitionOption default on the Oracle source.
    /// </summary>
    public enum AdfOraclePartitionOption
    {
        None,
    }

    /// <summary>
    /// The String member has the same text as the DataType default on both parameter and variable
    /// nodes.
    /// </summary>
    public enum AdfPipelineVariableDataType
    {
        Array,
        Bool,
        String,
    }

    public enum AdfSapHanaPartitionOption
    {
        None,
    }

    /// <summary>
    /// The None member has the same text as the PartitionOption defaults on the SQL Server source
    /// base and the Netezza, SAP HANA and Teradata sources.
    /// </summary>
    public enum AdfSqlPartitionOption
    {
        None,
    }

    public enum AdfSynapseSinkCopyMethod
    {
        /// <summary>
        /// The two members have the same names as the two settings elements that the warehouse sink
        /// accepts for CopyMethodSettings.
        /// </summary>
        CopyCommand,
        PolyBase,
    }

    public enum AdfTeradataPartitionOption
    {
        None,
    }
}
