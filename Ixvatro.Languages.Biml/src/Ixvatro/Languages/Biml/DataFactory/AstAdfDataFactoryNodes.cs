// The data factory, its integration runtimes, global parameters and the small nodes linked services and datasets share (connect-via, Key Vault secrets, references).
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public abstract partial class AstAdfConnectViaIntegrationRuntimeBaseNode : AstNode
    {
        /// <summary>
        /// Abstract and empty: AstAdfConnectViaNode.IntegrationRuntime is typed by it, so that
        /// property can hold either an external runtime given by text or a reference to a declared
        /// runtime.
        /// </summary>
        public AstAdfConnectViaIntegrationRuntimeBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public partial class AstAdfConnectViaNode : AstNode
    {
        public AstAdfConnectViaNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Two element names feed this one property, and SubtypeOverride ties each to its subtype.
        /// ExternalIntegrationRuntime maps to AstAdfExternalIntegrationRuntimeNode and
        /// IntegrationRuntimeReference to AstAdfIntegrationRuntimeReferenceNode. The property holds
        /// a single node, so a connect-via carries one or the other.
        /// </summary>
        [AstXNameBinding("ExternalIntegrationRuntime", SubtypeOverride = typeof(AstAdfExternalIntegrationRuntimeNode))]
        [AstXNameBinding("IntegrationRuntimeReference", SubtypeOverride = typeof(AstAdfIntegrationRuntimeReferenceNode))] public AstAdfConnectViaIntegrationRuntimeBaseNode IntegrationRuntime { get; set; }
    }

    public partial class AstAdfDataFactoryNode : AstNamedNode
    {
        public AstAdfDataFactoryNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Each child collection has a private setter, so outside code can't replace it. Each is
        /// bound under a singular element name such as MappingDataflow or Dataset, one child per
        /// element.
        /// </summary>
        [AstXNameBinding("MappingDataflow")] public VulcanCollection<AstAdfMappingDataflowNode> Dataflows { get; private set; }
        [AstXNameBinding("Dataset")] public VulcanCollection<AstAdfDatasetBaseNode> Datasets { get; private set; }
        [AstXNameBinding("GlobalParameter")] public VulcanCollection<AstAdfGlobalParameterNode> GlobalParameters { get; private set; }
        [AstXNameBinding("IntegrationRuntime")] public VulcanCollection<AstAdfIntegrationRuntimeBaseNode> IntegrationRuntimes { get; private set; }
        [AstXNameBinding("LinkedService")] public VulcanCollection<AstAdfLinkedServiceBaseNode> LinkedServices { get; private set; }
        /// <summary>
        /// Location is plain text with no default constant.
        /// </summary>
        [AstXNameBinding] public string Location { get; set; }
        [AstXNameBinding("Pipeline")] public VulcanCollection<AstAdfPipelineNode> Pipelines { get; private set; }
    }

    public partial class AstAdfDatasetReferenceNode : AstNode
    {
        public AstAdfDatasetReferenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("DatasetName")] public AstAdfDatasetBaseNode Dataset { get; set; }
    }

    public partial class AstAdfExternalIntegrationRuntimeNode : AstAdfConnectViaIntegrationRuntimeBaseNode
    {
        public AstAdfExternalIntegrationRuntimeNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// This keeps the runtime as plain text rather than a node, so it need not name a runtime
        /// declared in the factory's IntegrationRuntimes.
        /// </summary>
        [AstXNameBinding] public string IntegrationRuntime { get; set; }
    }

    public partial class AstAdfGlobalParameterNode : AstNamedNode
    {
        public AstAdfGlobalParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string Value { get; set; }
    }

    public abstract partial class AstAdfIntegrationRuntimeBaseNode : AstNamedNode
    {
        public AstAdfIntegrationRuntimeBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Annotations are strings, one per AdfAnnotation element, in a collection outside code
        /// can't replace.
        /// </summary>
        [AstXNameBinding("AdfAnnotation")] public VulcanCollection<string> AdfAnnotations { get; private set; }
        [AstXNameBinding] public string Description { get; set; }
        [AstXNameBinding] public string RawJsonProperties { get; set; }
        [AstXNameBinding] public string RawJsonTypeProperties { get; set; }
        /// <summary>
        /// Built by concatenation on every read. For Name "SelfHosted1 ", TrimEnd drops the
        /// trailing space, giving "[concat(parameters('factoryName'), '/SelfHosted1')]"; leading
        /// spaces are kept. Name must be non-null when read.
        /// </summary>
        public string ArmTemplateName => "[concat(parameters('factoryName'), '/" + Name.TrimEnd() + "')]";
        /// <summary>
        /// Uses the same trimmed name under the /integrationRuntimes/ segment, e.g.
        /// "[concat(variables('factoryId'), '/integrationRuntimes/SelfHosted1')]".
        /// </summary>
        public string ArmTemplateId => "[concat(variables('factoryId'), '/integrationRuntimes/" + Name.TrimEnd() + "')]";
    }

    public partial class AstAdfIntegrationRuntimeReferenceNode : AstAdfConnectViaIntegrationRuntimeBaseNode
    {
        public AstAdfIntegrationRuntimeReferenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The markup gives a name under IntegrationRuntimeName, and the property holds the runtime
        /// node. It is typed as the abstract base, so both self-hosted and linked self-hosted
        /// runtimes fit.
        /// </summary>
        [AstXNameBinding("IntegrationRuntimeName")] public AstAdfIntegrationRuntimeBaseNode IntegrationRuntime { get; set; }
    }

    public partial class AstAdfKeyVaultSecretNode : AstNamedNode
    {
        public AstAdfKeyVaultSecretNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string SecretVersion { get; set; }
        /// <summary>
        /// Store is typed as the Key Vault linked service rather than the base, so a secret can
        /// only point at that kind of linked service node.
        /// </summary>
        [AstXNameBinding("StoreName")] public AstAdfAzureKeyVaultLinkedServiceNode Store { get; set; }
        /// <summary>
        /// The default is null, so a secret with no SecretVersion carries no version text.
        /// </summary>
        public static string SecretVersionDefaultValue => null;
    }

    public partial class AstAdfLinkedSelfHostedIntegrationRuntimeNode : AstAdfIntegrationRuntimeBaseNode
    {
        public AstAdfLinkedSelfHostedIntegrationRuntimeNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// LinkedInfo is a child node whose only content is ResourceId as text.
        /// </summary>
        [AstXNameBinding] public AstAdfRbacAuthorizationLinkedInfoNode LinkedInfo { get; set; }
    }

    public partial class AstAdfLinkedServiceReferenceNode : AstNode
    {
        public AstAdfLinkedServiceReferenceNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
    }

    public partial class AstAdfNameValueNode : AstNamedNode
    {
        public AstAdfNameValueNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfPipelineNode : AstNamedNode
    {
        public AstAdfPipelineNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string AdfFolder { get; set; }
        [AstXNameBinding] public string LogicalId { get; set; }
        /// <summary>
        /// Same pattern as the integration runtime: Name "Load " becomes '/Load' in both
        /// expressions, and ArmTemplateId uses the /pipelines/ segment.
        /// </summary>
        public string ArmTemplateName => "[concat(parameters('factoryName'), '/" + Name.TrimEnd() + "')]";
        public string ArmTemplateId => "[concat(variables('factoryId'), '/pipelines/" + Name.TrimEnd() + "')]";
        /// <summary>
        /// LogicalId defaults to null; AdfFolder declares no default constant.
        /// </summary>
        public static string LogicalIdDefaultValue => null;
    }

    public partial class AstAdfRbacAuthorizationLinkedInfoNode : AstNode
    {
        public AstAdfRbacAuthorizationLinkedInfoNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string ResourceId { get; set; }
    }

    public partial class AstAdfSelfHostedIntegrationRuntimeNode : AstAdfIntegrationRuntimeBaseNode
    {
        /// <summary>
        /// Adds no members; the type alone tells it apart from
        /// AstAdfLinkedSelfHostedIntegrationRuntimeNode, which adds LinkedInfo.
        /// </summary>
        public AstAdfSelfHostedIntegrationRuntimeNode(IFrameworkItem parentItem) : base(parentItem) { }
    }
}
