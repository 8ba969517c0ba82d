// The activities of a pipeline and their parts.
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract partial class AstAdfActivityBaseNode : AstNamedNode
    {
        public AstAdfActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("Dependency")] public VulcanCollection<AstAdfActivityDependencyNode> Dependencies { get; private set; }
        /// <summary>
        /// Held as a plain string. Nothing in this class parses or checks it as JSON, so whatever
        /// text is bound here is kept exactly as given, and it stays null when never set.
        /// </summary>
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        /// <summary>
        /// Handled the same way as RawJsonProperties: opaque text with no default member and no
        /// validation in this class.
        /// </summary>
        [AstXNameBinding] public string RawJsonTypeProperties { get; set; }
        /// <summary>
        /// Holds named key and value children bound under "UserProperty".
        /// AstAdfActivityUserPropertyNode derives from AstAdfNamedNode's base AstNamedNode, so each
        /// entry's key is its node name and only Value is declared on it.
        /// </summary>
        [AstXNameBinding("UserProperty")] public VulcanCollection<AstAdfActivityUserPropertyNode> UserProperties { get; private set; }
    }

    public partial class AstAdfActivityDependencyNode : AstNode
    {
        /// <summary>
        /// Links its parent activity to another activity. It derives from AstNode rather than
        /// AstNamedNode, so a dependency has no name of its own and is identified only by its
        /// target and condition.
        /// </summary>
        public AstAdfActivityDependencyNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Auto-property initializers run before base(parentItem) is called. A new dependency
        /// therefore already holds "Succeeded" when the base constructor runs, and it keeps that
        /// value unless a bound value replaces it.
        /// </summary>
        [AstXNameBinding] public string Condition { get; set; } = ConditionDefaultValue;
        /// <summary>
        /// Bound from the name "DependsOnActivityName", so this property holds a reference to
        /// another activity node rather than a child it owns. Its type is the abstract activity
        /// base, so any activity kind in this file can be the target.
        /// </summary>
        [AstXNameBinding("DependsOnActivityName")] public AstAdfActivityBaseNode DependsOnActivity { get; set; }
        /// <summary>
        /// The body is recomputed on each read and always yields "Succeeded". The instance
        /// initializer above reads this member, which keeps the default literal in one place.
        /// </summary>
        public static string ConditionDefaultValue => "Succeeded";
    }

    public partial class AstAdfActivityUserPropertyNode : AstNamedNode
    {
        public AstAdfActivityUserPropertyNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Stored as text whatever it represents. There is no default member, so it starts null.
        /// </summary>
        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfAppendVariableActivityNode : AstAdfVariableActivityBaseNode
    {
        /// <summary>
        /// Declares nothing of its own. Value and Variable come from
        /// AstAdfVariableActivityBaseNode, the same as for AstAdfSetVariableActivityNode, so the
        /// two kinds differ only by their type.
        /// </summary>
        public AstAdfAppendVariableActivityNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfAzureDataExplorerCommandActivityNode : AstAdfActivityBaseNode
    {
        public AstAdfAzureDataExplorerCommandActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Has no initializer, so it starts null, which matches CommandDefaultValue. Both this and
        /// CommandTimeout stay null until a value is bound.
        /// </summary>
        [AstXNameBinding] public string Command { get; set; }
        [AstXNameBinding] public string CommandTimeout { get; set; }
        /// <summary>
        /// A null default member only records that the property has no default. The instance
        /// property gets its null from the language, not from this member.
        /// </summary>
        public static string CommandDefaultValue => null;
        public static string CommandTimeoutDefaultValue => null;
    }

    public partial class AstAdfAzureFunctionActivityNode : AstAdfWebRequestActivityBaseNode
    {
        /// <summary>
        /// Inherits Body and Headers from AstAdfWebRequestActivityBaseNode, and Retry, Timeout and
        /// the secure flags from AstAdfExecutionActivityBaseNode. It then adds the function, the
        /// linked service it goes through, and the method.
        /// </summary>
        public AstAdfAzureFunctionActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Function { get; set; }
        /// <summary>
        /// Bound from "LinkedServiceName" to a linked service node. That type implements
        /// AstAdfRootObjectNode, so code holding this reference can read ArmTemplateId without
        /// knowing the concrete linked-service kind.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Method { get; set; }
        public static string FunctionDefaultValue => null;
        public static string MethodDefaultValue => null;
    }

    public abstract partial class AstAdfContainerActivityBaseNode : AstAdfActivityBaseNode
    {
        /// <summary>
        /// Shared base for activities that hold child activities. AstAdfForeachActivityNode,
        /// AstAdfUntilActivityNode and AstAdfGroupContainerActivityNode derive from it and inherit
        /// both the child list and its dependency mode.
        /// </summary>
        public AstAdfContainerActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Children are typed as the abstract activity base, so a container can hold any activity
        /// kind, including other containers. Activities can therefore nest to any depth.
        /// </summary>
        [AstXNameBinding("Activity")] public VulcanCollection<AstAdfActivityBaseNode> Activities { get; private set; }
        /// <summary>
        /// Starts as "Parallel" through the initializer. The value is free text, so any other
        /// string is kept exactly as written, with no check against a fixed set.
        /// </summary>
        [AstXNameBinding] public string DependencyMode { get; set; } = DependencyModeDefaultValue;
        public static string DependencyModeDefaultValue => "Parallel";
    }

    public partial class AstAdfCustomActivityNode : AstAdfExecutionActivityBaseNode
    {
        /// <summary>
        /// Derives from the execution base, so it also carries Retry, RetryInterval, SecureInput,
        /// SecureOutput and Timeout besides the members declared here.
        /// </summary>
        public AstAdfCustomActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AutoUserSpecification { get; set; }
        [AstXNameBinding] public string Command { get; set; }
        [AstXNameBinding] public string ExtendedProperties { get; set; }
        [AstXNameBinding] public string FolderPath { get; set; }
        /// <summary>
        /// This and ResourceLinkedService are separate references bound from different names. They
        /// may point at the same linked service node or at different ones, and either may be null.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        /// <summary>
        /// A single child node rather than a collection. It is null when absent.
        /// </summary>
        [AstXNameBinding] public AstAdfCustomActivityReferenceObjectsNode ReferenceObjects { get; set; }
        [AstXNameBinding("ResourceLinkedServiceName")] public AstAdfLinkedServiceBaseNode ResourceLinkedService { get; set; }
        /// <summary>
        /// Held as text, like the other numeric-sounding values in this file, so no range or format
        /// check happens here.
        /// </summary>
        [AstXNameBinding] public string RetentionTimeInDays { get; set; }
        public static string AutoUserSpecificationDefaultValue => null;
        public static string CommandDefaultValue => null;
        public static string ExtendedPropertiesDefaultValue => null;
        public static string FolderPathDefaultValue => null;
        public static string RetentionTimeInDaysDefaultValue => null;
    }

    public partial class AstAdfDataLakeUSqlActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfDataLakeUSqlActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string CompilationMode { get; set; }
        [AstXNameBinding] public string DegreeOfParallelism { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        /// <summary>
        /// Each parameter is its own AstAdfUSqlParameterNode child under "Parameter". Several
        /// classes here use that same binding name for their own parameter lists, so the name means
        /// something only together with the owning property.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfUSqlParameterNode> Parameters { get; private set; }
        [AstXNameBinding] public string Priority { get; set; }
        [AstXNameBinding] public string RuntimeVersion { get; set; }
        [AstXNameBinding] public string Script { get; set; }
        /// <summary>
        /// Kept apart from LinkedService, with its own binding name "ScriptLinkedServiceName", so
        /// the script can be reached through a different linked service than the one the activity
        /// runs on.
        /// </summary>
        [AstXNameBinding("ScriptLinkedServiceName")] public AstAdfLinkedServiceBaseNode ScriptLinkedService { get; set; }
        [AstXNameBinding] public string ScriptPath { get; set; }
        public static string CompilationModeDefaultValue => null;
        public static string DegreeOfParallelismDefaultValue => null;
        public static string PriorityDefaultValue => null;
        public static string RuntimeVersionDefaultValue => null;
        public static string ScriptDefaultValue => null;
        public static string ScriptPathDefaultValue => null;
    }

    public abstract partial class AstAdfDatabricksActivityBaseNode : AstAdfExecutionActivityBaseNode
    {
        /// <summary>
        /// Abstract base for the Jar and Python Databricks activities, which add nothing of their
        /// own. Both get their libraries, linked service and parameters only from here.
        /// </summary>
        public AstAdfDatabricksActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Holds any node derived from AstAdfDatabricksLibraryBaseNode. That covers the file-path
        /// kinds (Egg, Jar), the package-repo kinds (Cran, Pypi) and Maven, all mixed in one list.
        /// </summary>
        [AstXNameBinding("Library")] public VulcanCollection<AstAdfDatabricksLibraryBaseNode> Libraries { get; private set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        /// <summary>
        /// These parameters are bare strings, so each entry carries no name. The job and notebook
        /// activities instead use AstAdfDatabricksBaseParameterNode, which has a Name.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<string> Parameters { get; private set; }
    }

    public partial class AstAdfDatabricksCranLibraryNode : AstAdfDatabricksPackageRepoLibraryBaseNode
    {
        /// <summary>
        /// Only a type marker. Package and Repo come from
        /// AstAdfDatabricksPackageRepoLibraryBaseNode and are shared with
        /// AstAdfDatabricksPypiLibraryNode.
        /// </summary>
        public AstAdfDatabricksCranLibraryNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDatabricksEggLibraryNode : AstAdfDatabricksFilePathLibraryBaseNode
    {
        /// <summary>
        /// The Egg and Jar library nodes both get Path from AstAdfDatabricksFilePathLibraryBaseNode
        /// and differ from each other only by type.
        /// </summary>
        public AstAdfDatabricksEggLibraryNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfDatabricksFilePathLibraryBaseNode : AstAdfDatabricksLibraryBaseNode
    {
        public AstAdfDatabricksFilePathLibraryBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Null until a value is bound. PathDefaultValue below only mirrors that.
        /// </summary>
        [AstXNameBinding] public string Path { get; set; }
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfDatabricksJarActivityNode : AstAdfDatabricksActivityBaseNode
    {
        public AstAdfDatabricksJarActivityNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDatabricksJarLibraryNode : AstAdfDatabricksFilePathLibraryBaseNode
    {
        public AstAdfDatabricksJarLibraryNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDatabricksJobActivityNode : AstAdfExecutionActivityBaseNode
    {
        /// <summary>
        /// Unlike the Jar and Python activities, this derives straight from
        /// AstAdfExecutionActivityBaseNode. It therefore declares its own LinkedService and uses
        /// named parameter nodes instead of plain strings.
        /// </summary>
        public AstAdfDatabricksJobActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string JobId { get; set; }
        /// <summary>
        /// The property is called JobParameters but is bound under "Parameter". Each entry is an
        /// AstAdfDatabricksBaseParameterNode, whose Name is bound at the bottom of this file.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDatabricksBaseParameterNode> JobParameters { get; private set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        public static string JobIdDefaultValue => null;
    }

    public abstract partial class AstAdfDatabricksLibraryBaseNode : AstNode
    {
        /// <summary>
        /// Common type for every library node so that Libraries can hold them together. It declares
        /// no members of its own.
        /// </summary>
        public AstAdfDatabricksLibraryBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDatabricksMavenLibraryNode : AstAdfDatabricksLibraryBaseNode
    {
        /// <summary>
        /// Derives directly from the library base rather than from the package-repo base, so it has
        /// no Package or Repo. It carries Coordinates and Exclusions instead.
        /// </summary>
        public AstAdfDatabricksMavenLibraryNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Coordinates { get; set; }
        /// <summary>
        /// One plain string per excluded item, bound under the singular name "Exclusion".
        /// </summary>
        [AstXNameBinding("Exclusion")] public VulcanCollection<string> Exclusions { get; private set; }
        public static string CoordinatesDefaultValue => null;
    }

    public partial class AstAdfDatabricksNotebookActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfDatabricksNotebookActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Uses the same parameter node type and binding name as JobParameters on
        /// AstAdfDatabricksJobActivityNode.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDatabricksBaseParameterNode> BaseParameters { get; private set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string NotebookPath { get; set; }
        public static string NotebookPathDefaultValue => null;
    }

    public abstract partial class AstAdfDatabricksPackageRepoLibraryBaseNode : AstAdfDatabricksLibraryBaseNode
    {
        public AstAdfDatabricksPackageRepoLibraryBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Package and Repo are independent text values with null defaults. A node can hold a
        /// Package with no Repo.
        /// </summary>
        [AstXNameBinding] public string Package { get; set; }
        [AstXNameBinding] public string Repo { get; set; }
        public static string PackageDefaultValue => null;
        public static string RepoDefaultValue => null;
    }

    public partial class AstAdfDatabricksPypiLibraryNode : AstAdfDatabricksPackageRepoLibraryBaseNode
    {
        public AstAdfDatabricksPypiLibraryNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDatabricksPythonActivityNode : AstAdfDatabricksActivityBaseNode
    {
        public AstAdfDatabricksPythonActivityNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfDataflowDatasetParameterNode : AstNamedNode
    {
        /// <summary>
        /// A single value passed to a dataflow dataset. The parameter's key is the node name from
        /// AstNamedNode.
        /// </summary>
        public AstAdfDataflowDatasetParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfDataflowDatasetParameterReferenceNode : AstNode
    {
        /// <summary>
        /// Pairs one dataflow dataset reference with the parameter values meant for it.
        /// AstAdfExecuteDataflowActivityNode keeps a list of these under "DatasetParameter".
        /// </summary>
        public AstAdfDataflowDatasetParameterReferenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Bound from "DataflowDatasetName", so it refers to a dataset node instead of owning one.
        /// Its type is the abstract AstAdfDataflowDatasetBaseNode.
        /// </summary>
        [AstXNameBinding("DataflowDatasetName")] public AstAdfDataflowDatasetBaseNode DataflowDataset { get; set; }
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDataflowDatasetParameterNode> Parameters { get; private set; }
    }

    public partial class AstAdfDataflowParameterReferenceNode : AstNode
    {
        public AstAdfDataflowParameterReferenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Text rather than bool, with no default member, so it is null until set.
        /// </summary>
        [AstXNameBinding] public string EmitAsStringLiteral { get; set; }
        /// <summary>
        /// Bound from "ParameterName" to a dataflow parameter node. Value then holds what is
        /// supplied for that parameter.
        /// </summary>
        [AstXNameBinding("ParameterName")] public AstAdfDataflowParameterNode Parameter { get; set; }
        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfDataflowStagingInfoNode : AstNode
    {
        public AstAdfDataflowStagingInfoNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// FolderPath and LinkedService are independent of each other. Either can be set while the
        /// other stays null.
        /// </summary>
        [AstXNameBinding] public string FolderPath { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        public static string FolderPathDefaultValue => null;
    }

    public partial class AstAdfDeleteActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfDeleteActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// A single child node for log settings, null when the activity has none.
        /// </summary>
        [AstXNameBinding] public AstAdfLogStorageSettingsNode LogStorageSettings { get; set; }
        /// <summary>
        /// Typed as the abstract AstAdfDatasetSourceBaseNode, so any dataset-source kind can be
        /// placed here. AstAdfGetMetadataActivityNode uses the same type for its SourceDataset.
        /// </summary>
        [AstXNameBinding] public AstAdfDatasetSourceBaseNode SourceDataset { get; set; }
    }

    public partial class AstAdfExecuteDataflowActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfExecuteDataflowActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each text setting below has a null default member and no initializer, so a new node
        /// holds null for all of them.
        /// </summary>
        [AstXNameBinding] public string ComputeType { get; set; }
        [AstXNameBinding] public string ContinueOnError { get; set; }
        [AstXNameBinding] public string CoreCount { get; set; }
        /// <summary>
        /// Bound from "DataflowName", so it refers to a dataflow node rather than owning one.
        /// </summary>
        [AstXNameBinding("DataflowName")] public AstAdfDataflowBaseNode Dataflow { get; set; }
        /// <summary>
        /// Each entry pairs a dataset with its own parameters. The separate Parameters list holds
        /// dataflow-level parameter references.
        /// </summary>
        [AstXNameBinding("DatasetParameter")] public VulcanCollection<AstAdfDataflowDatasetParameterReferenceNode> DatasetParameters { get; private set; }
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDataflowParameterReferenceNode> Parameters { get; private set; }
        [AstXNameBinding] public string RunConcurrently { get; set; }
        /// <summary>
        /// Optional staging settings as one child node. It is null when absent.
        /// </summary>
        [AstXNameBinding] public AstAdfDataflowStagingInfoNode Staging { get; set; }
        [AstXNameBinding] public string TraceLevel { get; set; }
        public static string ComputeTypeDefaultValue => null;
        public static string ContinueOnErrorDefaultValue => null;
        public static string CoreCountDefaultValue => null;
        public static string RunConcurrentlyDefaultValue => null;
        public static string TraceLevelDefaultValue => null;
    }

    public partial class AstAdfExecutePipelineActivityNode : AstAdfActivityBaseNode
    {
        /// <summary>
        /// Derives from AstAdfActivityBaseNode directly, not from the execution base, so it has no
        /// Retry, Timeout or secure flags.
        /// </summary>
        public AstAdfExecutePipelineActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfExecutePipelineParameterNode> Parameters { get; private set; }
        /// <summary>
        /// Bound from "PipelineName" to a pipeline node, held as a reference rather than a child.
        /// </summary>
        [AstXNameBinding("PipelineName")] public AstAdfPipelineNode Pipeline { get; set; }
        /// <summary>
        /// The text value starts null, and WaitOnCompletionDefaultValue is null as well.
        /// </summary>
        [AstXNameBinding] public string WaitOnCompletion { get; set; }
        public static string WaitOnCompletionDefaultValue => null;
    }

    public partial class AstAdfExecuteSsisPackageActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfExecuteSsisPackageActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Optional single child node, null when absent. AstAdfWebActivityNode uses the same
        /// ConnectVia type.
        /// </summary>
        [AstXNameBinding] public AstAdfConnectViaNode ConnectVia { get; set; }
        [AstXNameBinding] public string EnvironmentPath { get; set; }
        /// <summary>
        /// Typed as AstAdfSsisCredentialBaseNode, which is declared without abstract, so a plain
        /// credential node can be placed here.
        /// </summary>
        [AstXNameBinding] public AstAdfSsisCredentialBaseNode ExecutionCredential { get; set; }
        [AstXNameBinding] public AstAdfSsisLogLocationNode LogLocation { get; set; }
        [AstXNameBinding] public string LoggingLevel { get; set; }
        /// <summary>
        /// Named connection manager nodes. Each one holds its own ConnectionParameters list of
        /// AstAdfSsisParameterNode.
        /// </summary>
        [AstXNameBinding("ConnectionManager")] public VulcanCollection<AstAdfSsisConnectionManagerNode> PackageConnectionManagers { get; private set; }
        [AstXNameBinding] public AstAdfSsisPackageLocationNode PackageLocation { get; set; }
        /// <summary>
        /// Each entry is a named AstAdfSsisParameterNode carrying IsSecure and Value as text.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfSsisParameterNode> PackageParameters { get; private set; }
        [AstXNameBinding("ConnectionManager")] public VulcanCollection<AstAdfSsisConnectionManagerNode> ProjectConnectionManagers { get; private set; }
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfSsisParameterNode> ProjectParameters { get; private set; }
        /// <summary>
        /// Named overrides whose IsSensitive starts as "false" through its own initializer.
        /// </summary>
        [AstXNameBinding("PropertyOverride")] public VulcanCollection<AstAdfSsisPropertyOverrideNode> PropertyOverrides { get; private set; }
        /// <summary>
        /// Text with a null default, like EnvironmentPath and LoggingLevel.
        /// </summary>
        [AstXNameBinding] public string Runtime { get; set; }
        public static string EnvironmentPathDefaultValue => null;
        public static string LoggingLevelDefaultValue => null;
        public static string RuntimeDefaultValue => null;
    }

    public abstract partial class AstAdfExecutionActivityBaseNode : AstAdfActivityBaseNode
    {
        /// <summary>
        /// Abstract base for activities that share retry, timeout and secure settings. Web request,
        /// Databricks, HDInsight and machine-learning activities reach it through their own
        /// abstract bases, and the rest derive from it directly.
        /// </summary>
        public AstAdfExecutionActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Retry, RetryInterval and Timeout have no initializers, so they stay null until bound,
        /// matching their null default members.
        /// </summary>
        [AstXNameBinding] public string Retry { get; set; }
        [AstXNameBinding] public string RetryInterval { get; set; }
        /// <summary>
        /// SecureInput and SecureOutput start as the string "false". Because they are text, "false"
        /// and "False" are distinct values.
        /// </summary>
        [AstXNameBinding] public string SecureInput { get; set; } = SecureInputDefaultValue;
        [AstXNameBinding] public string SecureOutput { get; set; } = SecureOutputDefaultValue;
        [AstXNameBinding] public string Timeout { get; set; }
        public static string RetryDefaultValue => null;
        public static string RetryIntervalDefaultValue => null;
        /// <summary>
        /// Static and recomputed on every read, so changing the literal here changes the starting
        /// value of every execution activity created afterwards.
        /// </summary>
        public static string SecureInputDefaultValue => "false";
        public static string SecureOutputDefaultValue => "false";
        public static string TimeoutDefaultValue => null;
    }

    public partial class AstAdfFilterActivityNode : AstAdfActivityBaseNode
    {
        public AstAdfFilterActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// A separate property from the dependency node's Condition. It has no initializer and a
        /// null default rather than "Succeeded".
        /// </summary>
        [AstXNameBinding] public string Condition { get; set; }
        [AstXNameBinding] public string Items { get; set; }
        public static string ConditionDefaultValue => null;
        public static string ItemsDefaultValue => null;
    }

    public partial class AstAdfForeachActivityNode : AstAdfContainerActivityBaseNode
    {
        /// <summary>
        /// Gets Activities and DependencyMode from the container base, adding the iteration
        /// settings below.
        /// </summary>
        public AstAdfForeachActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts as the string "20", and IsSequential starts as "false". Both are text, so nothing
        /// here checks that BatchCount is numeric or ties its value to IsSequential.
        /// </summary>
        [AstXNameBinding] public string BatchCount { get; set; } = BatchCountDefaultValue;
        [AstXNameBinding] public string IsSequential { get; set; } = IsSequentialDefaultValue;
        [AstXNameBinding] public string ItemsExpression { get; set; }
        public static string BatchCountDefaultValue => "20";
        public static string IsSequentialDefaultValue => "false";
        public static string ItemsExpressionDefaultValue => null;
    }

    public partial class AstAdfGetMetadataActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfGetMetadataActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Holds field entries that carry only a name, bound under "FieldList".
        /// </summary>
        [AstXNameBinding("FieldList")] public VulcanCollection<AstAdfGetMetadataFieldListNode> FieldList { get; private set; }
        [AstXNameBinding] public AstAdfDatasetSourceBaseNode SourceDataset { get; set; }
    }

    public partial class AstAdfGetMetadataFieldListNode : AstNamedNode
    {
        /// <summary>
        /// A field entry is nothing but its node name. It declares no members.
        /// </summary>
        public AstAdfGetMetadataFieldListNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfGroupContainerActivityNode : AstAdfContainerActivityBaseNode
    {
        /// <summary>
        /// Adds nothing beyond the Activities and DependencyMode it inherits from the container
        /// base.
        /// </summary>
        public AstAdfGroupContainerActivityNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfHdInsightActivityBaseNode : AstAdfExecutionActivityBaseNode
    {
        /// <summary>
        /// Shared by Hive and Pig (through the script base) and by MapReduce, Spark and Streaming,
        /// which derive from it directly.
        /// </summary>
        public AstAdfHdInsightActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Arguments are plain strings. Definitions are AstAdfHDInsightAdvancedPropertyNode
        /// entries, the same node type that Spark uses for SparkConfigurations.
        /// </summary>
        [AstXNameBinding("Argument")] public VulcanCollection<string> Arguments { get; private set; }
        [AstXNameBinding("Define")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> Definitions { get; private set; }
        [AstXNameBinding] public string GetDebugInfo { get; set; }
        public static string GetDebugInfoDefaultValue => null;
    }

    public partial class AstAdfHdInsightHiveActivityNode : AstAdfHdInsightScriptActivityBaseNode
    {
        /// <summary>
        /// Through AstAdfHdInsightScriptActivityBaseNode it already has LinkedService,
        /// ScriptLinkedService and ScriptPath. It adds only the query timeout and variables.
        /// </summary>
        public AstAdfHdInsightHiveActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string QueryTimeout { get; set; }
        /// <summary>
        /// One plain string per variable, with no separate name and value.
        /// </summary>
        [AstXNameBinding("Variable")] public VulcanCollection<string> Variables { get; private set; }
        public static string QueryTimeoutDefaultValue => null;
    }

    public partial class AstAdfHdInsightMapReduceActivityNode : AstAdfHdInsightActivityBaseNode
    {
        /// <summary>
        /// Does not derive from the script base, so it declares its own LinkedService alongside a
        /// separate JarLinkedService.
        /// </summary>
        public AstAdfHdInsightMapReduceActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Class { get; set; }
        [AstXNameBinding] public string JarFilePath { get; set; }
        [AstXNameBinding("JarLib")] public VulcanCollection<string> JarLibs { get; private set; }
        [AstXNameBinding("JarLinkedServiceName")] public AstAdfLinkedServiceBaseNode JarLinkedService { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        public static string ClassDefaultValue => null;
        public static string JarFilePathDefaultValue => null;
    }

    public partial class AstAdfHdInsightPigActivityNode : AstAdfHdInsightScriptActivityBaseNode
    {
        /// <summary>
        /// Adds nothing to the script base. It differs from the Hive node by type and by lacking
        /// QueryTimeout and Variables.
        /// </summary>
        public AstAdfHdInsightPigActivityNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfHdInsightScriptActivityBaseNode : AstAdfHdInsightActivityBaseNode
    {
        public AstAdfHdInsightScriptActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Two independent linked-service references, bound from different names. One is for the
        /// activity and one is for reaching ScriptPath.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding("ScriptLinkedServiceName")] public AstAdfLinkedServiceBaseNode ScriptLinkedService { get; set; }
        [AstXNameBinding] public string ScriptPath { get; set; }
        public static string ScriptPathDefaultValue => null;
    }

    public partial class AstAdfHdInsightSparkActivityNode : AstAdfHdInsightActivityBaseNode
    {
        /// <summary>
        /// Declares its own LinkedService and SparkJobLinkedService, because it derives from the
        /// HDInsight base rather than the script base.
        /// </summary>
        public AstAdfHdInsightSparkActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Class { get; set; }
        [AstXNameBinding] public string EntryFilePath { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string ProxyUser { get; set; }
        [AstXNameBinding] public string RootPath { get; set; }
        /// <summary>
        /// Spark settings as AstAdfHDInsightAdvancedPropertyNode entries under
        /// "SparkConfiguration".
        /// </summary>
        [AstXNameBinding("SparkConfiguration")] public VulcanCollection<AstAdfHDInsightAdvancedPropertyNode> SparkConfigurations { get; private set; }
        [AstXNameBinding("SparkJobLinkedServiceName")] public AstAdfLinkedServiceBaseNode SparkJobLinkedService { get; set; }
        public static string ClassDefaultValue => null;
        public static string EntryFilePathDefaultValue => null;
        public static string ProxyUserDefaultValue => null;
        public static string RootPathDefaultValue => null;
    }

    public partial class AstAdfHdInsightStreamingActivityNode : AstAdfHdInsightActivityBaseNode
    {
        public AstAdfHdInsightStreamingActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Combiner { get; set; }
        /// <summary>
        /// CommandEnvironments and FilePaths are lists of plain strings, while Mapper, Reducer,
        /// Combiner, Input and Output are single text values with null defaults.
        /// </summary>
        [AstXNameBinding("CommandEnvironment")] public VulcanCollection<string> CommandEnvironments { get; private set; }
        [AstXNameBinding("FileLinkedServiceName")] public AstAdfLinkedServiceBaseNode FileLinkedService { get; set; }
        [AstXNameBinding("FilePath")] public VulcanCollection<string> FilePaths { get; private set; }
        [AstXNameBinding] public string Input { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string Mapper { get; set; }
        [AstXNameBinding] public string Output { get; set; }
        [AstXNameBinding] public string Reducer { get; set; }
        public static string CombinerDefaultValue => null;
        public static string InputDefaultValue => null;
        public static string MapperDefaultValue => null;
        public static string OutputDefaultValue => null;
        public static string ReducerDefaultValue => null;
    }

    public partial class AstAdfIfConditionActivityNode : AstAdfActivityBaseNode
    {
        /// <summary>
        /// Derives from the activity base, not the container base. It therefore keeps two child
        /// lists with their own modes instead of a single Activities and DependencyMode.
        /// </summary>
        public AstAdfIfConditionActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Expression { get; set; }
        [AstXNameBinding("Activity")] public VulcanCollection<AstAdfActivityBaseNode> IfFalseActivities { get; private set; }
        /// <summary>
        /// Each branch's mode starts as "Parallel" through its own initializer. Setting one leaves
        /// the other unchanged.
        /// </summary>
        [AstXNameBinding] public string IfFalseDependencyMode { get; set; } = IfFalseDependencyModeDefaultValue;
        [AstXNameBinding("Activity")] public VulcanCollection<AstAdfActivityBaseNode> IfTrueActivities { get; private set; }
        [AstXNameBinding] public string IfTrueDependencyMode { get; set; } = IfTrueDependencyModeDefaultValue;
        public static string ExpressionDefaultValue => null;
        public static string IfFalseDependencyModeDefaultValue => "Parallel";
        public static string IfTrueDependencyModeDefaultValue => "Parallel";
    }

    public partial class AstAdfLookupActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfLookupActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Typed as the abstract dataset-source base, so any source kind fits here. FirstRowOnly
        /// stays null text until set.
        /// </summary>
        [AstXNameBinding] public AstAdfDatasetSourceBaseNode DatasetSource { get; set; }
        [AstXNameBinding] public string FirstRowOnly { get; set; }
        public static string FirstRowOnlyDefaultValue => null;
    }

    public partial class AstAdfMLPipelineParameterNode : AstNamedNode
    {
        public AstAdfMLPipelineParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public abstract partial class AstAdfMachineLearningActivityBaseNode : AstAdfExecutionActivityBaseNode
    {
        /// <summary>
        /// Abstract base holding the one LinkedService shared by the batch-execution,
        /// execute-pipeline and update-resource machine-learning activities.
        /// </summary>
        public AstAdfMachineLearningActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
    }

    public partial class AstAdfMachineLearningBatchExecutionActivityNode : AstAdfMachineLearningActivityBaseNode
    {
        public AstAdfMachineLearningBatchExecutionActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// GlobalParameters, WebServiceInputs and WebServiceOutputs are separate lists. Inputs and
        /// outputs use the same AstAdfMachineLearningWebServiceConfigurationNode type.
        /// </summary>
        [AstXNameBinding("GlobalParameter")] public VulcanCollection<AstAdfMachineLearningBatchGlobalParametersKeyValueNode> GlobalParameters { get; private set; }
        [AstXNameBinding("WebServiceInput")] public VulcanCollection<AstAdfMachineLearningWebServiceConfigurationNode> WebServiceInputs { get; private set; }
        [AstXNameBinding("WebServiceOutput")] public VulcanCollection<AstAdfMachineLearningWebServiceConfigurationNode> WebServiceOutputs { get; private set; }
    }

    public partial class AstAdfMachineLearningExecutePipelineActivityNode : AstAdfMachineLearningActivityBaseNode
    {
        public AstAdfMachineLearningExecutePipelineActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ContinueOnStepFailure { get; set; }
        [AstXNameBinding] public string Experiment { get; set; }
        [AstXNameBinding] public string MlParentRunId { get; set; }
        [AstXNameBinding] public string MlPipelineEndpointId { get; set; }
        [AstXNameBinding] public string MlPipelineId { get; set; }
        /// <summary>
        /// Named parameter nodes whose keys are node names and whose values are text.
        /// </summary>
        [AstXNameBinding("MlPipelineParameter")] public VulcanCollection<AstAdfMLPipelineParameterNode> MlPipelineParameters { get; private set; }
        [AstXNameBinding] public string Version { get; set; }
        public static string ContinueOnStepFailureDefaultValue => null;
        public static string ExperimentDefaultValue => null;
        public static string MlParentRunIdDefaultValue => null;
        public static string MlPipelineEndpointIdDefaultValue => null;
        public static string MlPipelineIdDefaultValue => null;
        public static string VersionDefaultValue => null;
    }

    public partial class AstAdfMachineLearningUpdateResourceActivityNode : AstAdfMachineLearningActivityBaseNode
    {
        public AstAdfMachineLearningUpdateResourceActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string TrainedModel { get; set; }
        [AstXNameBinding] public string TrainedModelFilePath { get; set; }
        /// <summary>
        /// Separate from the LinkedService inherited from the machine-learning base, so the trained
        /// model can be read through a different linked service.
        /// </summary>
        [AstXNameBinding("TrainedModelLinkedServiceName")] public AstAdfLinkedServiceBaseNode TrainedModelLinkedService { get; set; }
        public static string TrainedModelDefaultValue => null;
        public static string TrainedModelFilePathDefaultValue => null;
    }

    public partial class AstAdfOraclePartitionSettingsNode : AstAdfPartitionSettingsBaseNode
    {
        public AstAdfOraclePartitionSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Partition names as plain strings, added on top of AstAdfPartitionSettingsBaseNode.
        /// </summary>
        [AstXNameBinding("PartitionName")] public VulcanCollection<string> PartitionNames { get; private set; }
    }

    public partial class AstAdfScriptActivityLogSettingsNode : AstAdfLogSettingsBaseNode
    {
        public AstAdfScriptActivityLogSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// LinkedService and Path are independent of LogDestination. Only LogDestination has a
        /// default member, and it is null.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string LogDestination { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        public static string LogDestinationDefaultValue => null;
    }

    public partial class AstAdfScriptActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfScriptActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ExecutionTimeout { get; set; }
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public AstAdfScriptActivityLogSettingsNode LogSettings { get; set; }
        /// <summary>
        /// Each script is a separate child carrying its own query, type and parameters. The whole
        /// list runs under one LinkedService and ExecutionTimeout.
        /// </summary>
        [AstXNameBinding("Script")] public VulcanCollection<AstAdfScriptActivityScriptNode> Scripts { get; private set; }
    }

    public partial class AstAdfScriptActivityScriptNode : AstNode
    {
        public AstAdfScriptActivityScriptNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfScriptParameterNode> Parameters { get; private set; }
        [AstXNameBinding] public string Query { get; set; }
        /// <summary>
        /// Starts as "Query" through the initializer. Being text, any other value is kept exactly
        /// as written.
        /// </summary>
        [AstXNameBinding] public string ScriptType { get; set; } = ScriptTypeDefaultValue;
        public static string QueryDefaultValue => null;
        public static string ScriptTypeDefaultValue => "Query";
    }

    public partial class AstAdfSetVariableActivityNode : AstAdfVariableActivityBaseNode
    {
        public AstAdfSetVariableActivityNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfSqlServerStoredProcedureActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfSqlServerStoredProcedureActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        [AstXNameBinding] public string StoredProcedure { get; set; }
        /// <summary>
        /// Stored procedure parameters as child nodes under "StoredProcedureParameter".
        /// </summary>
        [AstXNameBinding("StoredProcedureParameter")] public VulcanCollection<AstAdfStoredProcedureParameterNode> StoredProcedureParameters { get; private set; }
        public static string StoredProcedureDefaultValue => null;
    }

    public partial class AstAdfSsisConnectionManagerNode : AstNamedNode
    {
        public AstAdfSsisConnectionManagerNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The property is named ConnectionParameters but is bound under "Parameter", with the same
        /// node type used for package and project parameters.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfSsisParameterNode> ConnectionParameters { get; private set; }
    }

    public partial class AstAdfSsisCredentialBaseNode : AstNode
    {
        /// <summary>
        /// Declared without abstract, so plain credential nodes can be created and assigned
        /// wherever this type is used.
        /// </summary>
        public AstAdfSsisCredentialBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Domain { get; set; }
        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public string Username { get; set; }
        public static string DomainDefaultValue => null;
        public static string UsernameDefaultValue => null;
    }

    public partial class AstAdfSsisLogLocationNode : AstNode
    {
        public AstAdfSsisLogLocationNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Uses the same credential node type as AstAdfSsisPackageLocationNode.AccessCredential. It
        /// is null when absent.
        /// </summary>
        [AstXNameBinding] public AstAdfSsisCredentialBaseNode AccessCredential { get; set; }
        [AstXNameBinding] public string LogRefreshInterval { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        public static string LogRefreshIntervalDefaultValue => null;
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfSsisPackageLocationNode : AstNode
    {
        public AstAdfSsisPackageLocationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfSsisCredentialBaseNode AccessCredential { get; set; }
        [AstXNameBinding] public string ConfigurationPath { get; set; }
        [AstXNameBinding] public string PackagePassword { get; set; }
        [AstXNameBinding] public string Path { get; set; }
        /// <summary>
        /// Type, Path and ConfigurationPath are free text with null defaults, so nothing here
        /// restricts Type to particular values.
        /// </summary>
        [AstXNameBinding] public string Type { get; set; }
        public static string ConfigurationPathDefaultValue => null;
        public static string PathDefaultValue => null;
        public static string TypeDefaultValue => null;
    }

    public partial class AstAdfSsisParameterNode : AstNamedNode
    {
        public AstAdfSsisParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// IsSecure is text and has no initializer, so it starts null, unlike IsSensitive on
        /// property overrides, which starts as "false".
        /// </summary>
        [AstXNameBinding] public string IsSecure { get; set; }
        [AstXNameBinding] public string Value { get; set; }
        public static string ValueDefaultValue => null;
    }

    public partial class AstAdfSsisPropertyOverrideNode : AstNamedNode
    {
        public AstAdfSsisPropertyOverrideNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Starts as "false" through the initializer, and Value stays null.
        /// </summary>
        [AstXNameBinding] public string IsSensitive { get; set; } = IsSensitiveDefaultValue;
        [AstXNameBinding] public string Value { get; set; }
        public static string IsSensitiveDefaultValue => "false";
        public static string ValueDefaultValue => null;
    }

    public partial class AstAdfTridentNotebookActivityNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfTridentNotebookActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Bound under "BaseParameter", unlike the Databricks notebook node, whose parameters are
        /// bound under "Parameter".
        /// </summary>
        [AstXNameBinding("BaseParameter")] public VulcanCollection<AstAdfTridentNotebookBaseParameterNode> BaseParameters { get; private set; }
        [AstXNameBinding] public string NotebookId { get; set; }
        [AstXNameBinding] public string SessionTag { get; set; }
        [AstXNameBinding] public string WorkspaceId { get; set; }
        public static string NotebookIdDefaultValue => null;
        public static string SessionTagDefaultValue => null;
        public static string WorkspaceIdDefaultValue => null;
    }

    public partial class AstAdfUntilActivityNode : AstAdfContainerActivityBaseNode
    {
        public AstAdfUntilActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Expression { get; set; }
        /// <summary>
        /// Until derives from the container base rather than the execution base, so this is its
        /// only Timeout.
        /// </summary>
        [AstXNameBinding] public string Timeout { get; set; }
        public static string ExpressionDefaultValue => null;
        public static string TimeoutDefaultValue => null;
    }

    public partial class AstAdfValidationActivityNode : AstAdfActivityBaseNode
    {
        /// <summary>
        /// Derives from the activity base directly, so Timeout here is declared on the node itself
        /// rather than inherited.
        /// </summary>
        public AstAdfValidationActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string HasChildItems { get; set; }
        [AstXNameBinding] public string MinimumSize { get; set; }
        [AstXNameBinding] public string Sleep { get; set; }
        [AstXNameBinding] public string Timeout { get; set; }
        public static string HasChildItemsDefaultValue => null;
        public static string MinimumSizeDefaultValue => null;
        public static string SleepDefaultValue => null;
        public static string TimeoutDefaultValue => null;
    }

    public abstract partial class AstAdfVariableActivityBaseNode : AstAdfActivityBaseNode
    {
        /// <summary>
        /// Shared by the append-variable and set-variable activities, which add nothing.
        /// </summary>
        public AstAdfVariableActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
        /// <summary>
        /// Bound from "VariableName" to a pipeline variable node, held as a reference rather than a
        /// child.
        /// </summary>
        [AstXNameBinding("VariableName")] public AstAdfPipelineVariableNode Variable { get; set; }
        public static string ValueDefaultValue => null;
    }

    public partial class AstAdfWaitActivityNode : AstAdfActivityBaseNode
    {
        public AstAdfWaitActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Text with a null default, so nothing here checks that it is numeric.
        /// </summary>
        [AstXNameBinding] public string WaitTimeInSeconds { get; set; }
        public static string WaitTimeInSecondsDefaultValue => null;
    }

    public partial class AstAdfWebActivityKeyValueNode : AstNamedNode
    {
        /// <summary>
        /// A header entry whose key is the node name and whose value is text.
        /// </summary>
        public AstAdfWebActivityKeyValueNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfWebActivityNode : AstAdfWebRequestActivityBaseNode
    {
        public AstAdfWebActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfWebActivityAuthenticationNode Authentication { get; set; }
        [AstXNameBinding] public AstAdfConnectViaNode ConnectVia { get; set; }
        [AstXNameBinding("DatasetReference")] public VulcanCollection<AstAdfDatasetReferenceNode> Datasets { get; private set; }
        /// <summary>
        /// DisableAsyncPattern, DisableCertificateValidation and HttpRequestTimeout each start from
        /// their static default through an initializer. The other members stay null.
        /// </summary>
        [AstXNameBinding] public string DisableAsyncPattern { get; set; } = DisableAsyncPatternDefaultValue;
        [AstXNameBinding] public string DisableCertificateValidation { get; set; } = DisableCertificateValidationDefaultValue;
        /// <summary>
        /// Starts as the text "00:01:00" and is kept as a string, with no parsing here.
        /// </summary>
        [AstXNameBinding] public string HttpRequestTimeout { get; set; } = HttpRequestTimeoutDefaultValue;
        /// <summary>
        /// Linked service references as child nodes, separate from the Datasets references above.
        /// </summary>
        [AstXNameBinding("LinkedServiceReference")] public VulcanCollection<AstAdfLinkedServiceReferenceNode> LinkedServices { get; private set; }
        [AstXNameBinding] public string Method { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string DisableAsyncPatternDefaultValue => "false";
        public static string DisableCertificateValidationDefaultValue => "false";
        public static string HttpRequestTimeoutDefaultValue => "00:01:00";
        public static string MethodDefaultValue => null;
    }

    public abstract partial class AstAdfWebRequestActivityBaseNode : AstAdfExecutionActivityBaseNode
    {
        public AstAdfWebRequestActivityBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Body and Headers are shared by the web and function activities through this base.
        /// </summary>
        [AstXNameBinding] public string Body { get; set; }
        [AstXNameBinding("Header")] public VulcanCollection<AstAdfWebActivityKeyValueNode> Headers { get; private set; }
        public static string BodyDefaultValue => null;
    }

    public partial class AstAdfWebhookActivityNode : AstAdfActivityBaseNode
    {
        /// <summary>
        /// Derives from the activity base, not the web-request base, so it declares its own Body,
        /// Headers, Method, Url and Timeout and has no Retry or secure flags.
        /// </summary>
        public AstAdfWebhookActivityNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public AstAdfWebActivityAuthenticationNode Authentication { get; set; }
        [AstXNameBinding] public string Body { get; set; }
        [AstXNameBinding("Header")] public VulcanCollection<AstAdfWebActivityKeyValueNode> Headers { get; private set; }
        [AstXNameBinding] public string Method { get; set; }
        [AstXNameBinding] public string Timeout { get; set; }
        [AstXNameBinding] public string Url { get; set; }
        public static string BodyDefaultValue => null;
        public static string MethodDefaultValue => null;
        public static string TimeoutDefaultValue => null;
        public static string UrlDefaultValue => null;
    }

    /// <summary>The factory's top-level objects as the activity translators reach their ARM template ids.</summary>
    public interface AstAdfRootObjectNode
    {
        /// <summary>
        /// AstAdfLinkedServiceBaseNode and AstAdfDatasetBaseNode declare this interface below. Any
        /// LinkedService or dataset reference in this file can therefore give its id through this
        /// member.
        /// </summary>
        string ArmTemplateId { get; }
    }

    public partial class AstAdfLinkedServiceBaseNode : AstAdfRootObjectNode
    {
    }

    public partial class AstAdfDatasetBaseNode : AstAdfRootObjectNode
    {
    }

    public partial class AstAdfDatabricksBaseParameterNode
    {
        /// <summary>
        /// Bound as plain text. It is the name used by the Databricks job and notebook parameter
        /// lists.
        /// </summary>
        [AstXNameBinding] public string Name { get; set; }
    }

    public partial class AstAdfDatasetReferenceNode
    {
        /// <summary>
        /// Parameter children bound under "Parameter" for each dataset reference held in
        /// AstAdfWebActivityNode.Datasets.
        /// </summary>
        [AstXNameBinding("Parameter")] public VulcanCollection<AstAdfDatasetReferenceParameterNode> Parameters { get; private set; }
    }

}
