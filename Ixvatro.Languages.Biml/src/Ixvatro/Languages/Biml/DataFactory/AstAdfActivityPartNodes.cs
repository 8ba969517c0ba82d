// The activity parts the shared translator helpers read (parameters, settings, authentication).
// Compact nodes (see AstNode): the base parses, binds and writes the [AstXNameBinding] properties.
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public partial class AstAdfCopyActivityParameterNode : AstNamedNode
    {
        /// <summary>
        /// A named node carrying one text Value; unlike AstAdfDatabricksBaseParameterNode.Value, no
        /// default constant is declared for it.
        /// </summary>
        public AstAdfCopyActivityParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfCustomActivityReferenceObjectsNode : AstNode
    {
        public AstAdfCustomActivityReferenceObjectsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Both collections have private setters, so outside code can't replace them. Children come
        /// in under the element names DatasetReference and LinkedServiceReference, not under the
        /// property names.
        /// </summary>
        [AstXNameBinding("DatasetReference")] public VulcanCollection<AstAdfDatasetReferenceNode> Datasets { get; private set; }
        [AstXNameBinding("LinkedServiceReference")] public VulcanCollection<AstAdfLinkedServiceReferenceNode> LinkedServices { get; private set; }
    }

    public partial class AstAdfDatabricksBaseParameterNode : AstNode
    {
        /// <summary>
        /// Derives from AstNode rather than AstNamedNode, so unlike the other parameter nodes here
        /// it has no Name of its own, only Value.
        /// </summary>
        public AstAdfDatabricksBaseParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
        /// <summary>
        /// The default is null, which is also what Value holds before anything sets it.
        /// </summary>
        public static string ValueDefaultValue => null;
    }

    public partial class AstAdfExecutePipelineParameterNode : AstNamedNode
    {
        public AstAdfExecutePipelineParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public abstract partial class AstAdfFileNamePrefixFormatSinkBaseNode : AstAdfFormatSinkBaseNode
    {
        public AstAdfFileNamePrefixFormatSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string FileNamePrefix { get; set; }
        /// <summary>
        /// This is the only property in this file initialized from its default constant, so a new
        /// sink starts with MaxRowsPerFile as the text "0". FileNamePrefix starts null, which
        /// matches its declared default.
        /// </summary>
        [AstXNameBinding] public string MaxRowsPerFile { get; set; } = MaxRowsPerFileDefaultValue;
        public static string FileNamePrefixDefaultValue => null;
        /// <summary>
        /// This is the text "0", not the integer 0; comparing it with a number needs a parse first.
        /// </summary>
        public static string MaxRowsPerFileDefaultValue => "0";
    }

    public abstract partial class AstAdfFormatSinkBaseNode : AstNode
    {
        /// <summary>
        /// Abstract with no members of its own; it gives format sinks a common type, and
        /// AstAdfFileNamePrefixFormatSinkBaseNode adds the prefix and row limit.
        /// </summary>
        public AstAdfFormatSinkBaseNode(IFrameworkItem parentItem) : base(parentItem) { }
    }

    public abstract partial class AstAdfLogSettingsBaseNode : AstNode
    {
        public AstAdfLogSettingsBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Path is shared by every log settings subclass; AstAdfLogStorageSettingsNode adds the
        /// linked service it belongs to.
        /// </summary>
        [AstXNameBinding] public string Path { get; set; }
        public static string PathDefaultValue => null;
    }

    public partial class AstAdfLogStorageSettingsNode : AstAdfLogSettingsBaseNode
    {
        public AstAdfLogStorageSettingsNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The markup gives a name under LinkedServiceName, and the property holds the linked
        /// service node itself. It is typed as the abstract base, so any linked service kind fits.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
    }

    public partial class AstAdfMachineLearningBatchGlobalParametersKeyValueNode : AstNamedNode
    {
        public AstAdfMachineLearningBatchGlobalParametersKeyValueNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfMachineLearningWebServiceConfigurationNode : AstNamedNode
    {
        public AstAdfMachineLearningWebServiceConfigurationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string FilePath { get; set; }
        /// <summary>
        /// This pairs a text FilePath with a linked service bound by name the same way, and is
        /// itself named, so several configurations can sit side by side.
        /// </summary>
        [AstXNameBinding("LinkedServiceName")] public AstAdfLinkedServiceBaseNode LinkedService { get; set; }
        public static string FilePathDefaultValue => null;
    }

    public abstract partial class AstAdfPartitionSettingsBaseNode : AstNode
    {
        public AstAdfPartitionSettingsBaseNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Column and both bounds are plain text with null defaults, so a range such as 1 to 1000
        /// is held as the strings "1" and "1000".
        /// </summary>
        [AstXNameBinding] public string Column { get; set; }
        [AstXNameBinding] public string LowerBound { get; set; }
        [AstXNameBinding] public string UpperBound { get; set; }
        public static string ColumnDefaultValue => null;
        public static string LowerBoundDefaultValue => null;
        public static string UpperBoundDefaultValue => null;
    }

    public partial class AstAdfPipelineParameterValueNode : AstNamedNode
    {
        public AstAdfPipelineParameterValueNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfScriptParameterNode : AstNamedNode
    {
        public AstAdfScriptParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Direction is kept as text; AdfScriptParameterDirection declares Input, InputOutput and
        /// Output as the enum names.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string Direction { get; set; }
        /// <summary>
        /// Size is text like the rest, so a length of 50 is held as "50".
        /// </summary>
        [AstXNameBinding] public string RenderedValue { get; set; }
        [AstXNameBinding] public string Size { get; set; }
    }

    public partial class AstAdfStoredProcedureParameterNode : AstNamedNode
    {
        public AstAdfStoredProcedureParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// The same DataType and RenderedValue text pair as the script parameter, without Direction
        /// or Size.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string RenderedValue { get; set; }
    }

    public partial class AstAdfTridentNotebookBaseParameterNode : AstNamedNode
    {
        public AstAdfTridentNotebookBaseParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        /// <summary>
        /// Unlike most parameter nodes here, this one carries a DataType beside its Value, both as
        /// text.
        /// </summary>
        [AstXNameBinding] public string DataType { get; set; }
        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfUSqlParameterNode : AstNamedNode
    {
        public AstAdfUSqlParameterNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Value { get; set; }
    }

    public partial class AstAdfWebActivityAuthenticationNode : AstNode
    {
        public AstAdfWebActivityAuthenticationNode(IFrameworkItem parentItem) : base(parentItem) { }

        [AstXNameBinding] public string Password { get; set; }
        [AstXNameBinding] public string Pfx { get; set; }
        /// <summary>
        /// Type is text; AdfWebActivityAuthenticationType declares Basic and ClientCertificate.
        /// Username, Password and Pfx sit together on this one node as strings, with no default
        /// constants.
        /// </summary>
        [AstXNameBinding] public string Type { get; set; }
        [AstXNameBinding] public string Username { get; set; }
    }
}
