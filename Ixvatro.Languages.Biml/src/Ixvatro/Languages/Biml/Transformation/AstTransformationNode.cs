using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Dataflow;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;

namespace Ixvatro.Languages.Biml
{
    public enum SortOrder
    {
        Ascending,
        Descending,
    }
}

namespace Ixvatro.Languages.Biml.Transformation
{
    /// <summary>How a row error or truncation is handled (the values SSIS stores).</summary>
    public enum ErrorRowDisposition
    {
        NotSet = 0,
        IgnoreFailure = 1,
        RedirectRow = 2,
        FailComponent = 3,
    }

    public enum TruncationRowDisposition
    {
        NotSet = 0,
        IgnoreFailure = 1,
        RedirectRow = 2,
        FailComponent = 3,
    }

    public enum DataflowPropertyExpressionType
    {
        None = 0,
        Notify = 1,
        Full = 2,
    }

    /// <summary>String comparison options of a column (Windows NORM_* flags).</summary>
    public enum ComparisonFlags
    {
        None = 0,
        IgnoreCase = 1,
        IgnoreNonSpace = 2,
        IgnoreSymbols = 4,
        SortPunctuationAsSymbols = 4096,
        IgnoreKanaType = 65536,
        IgnoreWidth = 131072,
    }

    /// <summary>
    /// A component of a data flow. The output paths a kind of component always has (Output,
    /// Error, ...) exist from its creation and are written only when they hold more than their
    /// name; an input path left out is implied from the preferred output of the transformation
    /// before it.
    /// </summary>
    public abstract partial class AstTransformationNode : AstNamedNode, IDataflowItem
    {
        protected AstTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const Language LocaleIdDefaultValue = Language.Default;
        [AstXNameBinding("LocaleId")]
        public Language LocaleId { get; set; } = LocaleIdDefaultValue;

        public const bool ValidateExternalMetadataDefaultValue = true;
        [AstXNameBinding("ValidateExternalMetadata")]
        public bool ValidateExternalMetadata { get; set; } = ValidateExternalMetadataDefaultValue;

        /// <summary>Error handling that differs from the component's defaults, per input or output.</summary>
        [AstXNameBinding("DataflowOverride")]
        public VulcanCollection<AstDataflowPathOverrideNode> DataflowOverrides { get; private set; }

        public VulcanCollection<AstDataflowInputPathNode> DataflowInputs
        {
            get { return new VulcanCollection<AstDataflowInputPathNode>(DefinedAstNodes().OfType<AstDataflowInputPathNode>()); }
        }

        public virtual VulcanCollection<AstDataflowOutputPathNode> DataflowOutputs
        {
            get { return new VulcanCollection<AstDataflowOutputPathNode>(DefinedAstNodes().OfType<AstDataflowOutputPathNode>()); }
        }

        /// <summary>The output a transformation right after this one reads when it names no input path.</summary>
        public virtual AstDataflowOutputPathNode PreferredOutputPath
        {
            get { return DataflowOutputs.FirstOrDefault(i => !i.IsErrorOutput); }
        }

        /// <summary>The scoped name as SSIS accepts it in a name (no dots or path characters).</summary>
        public string SsisSafeScopedName
        {
            get { return Regex.Replace(ScopedName ?? string.Empty, @"[.\\/:*?""<>|]", "_"); }
        }

        /// <summary>An output path the component always has, as its element <paramref name="elementName"/>.</summary>
        protected AstDataflowOutputPathNode CreateOutputPath(string name, string elementName, bool isErrorOutput = false)
        {
            return CreateOutputPath(new AstDataflowOutputPathNode(this), name, elementName, isErrorOutput);
        }

        protected T CreateOutputPath<T>(T outputPath, string name, string elementName, bool isErrorOutput = false)
            where T : AstDataflowOutputPathNode
        {
            outputPath.Name = name;
            outputPath.IsErrorOutput = isErrorOutput;
            outputPath.XmlMapping.XmlElementName = elementName;
            outputPath.ImpliedAttributes = outputPath.AttributeText();
            return outputPath;
        }

        /// <summary>The outputs the component always has are in scope once the component's own attributes are read.</summary>
        protected override void ParseSelf(XElement selfElement, ParserContext context)
        {
            base.ParseSelf(selfElement, context);
            foreach (var output in DataflowOutputs)
            {
                output.DefineSymbol();
            }
        }

        protected override void ParseChild(XElement child, ParserContext context)
        {
            var outputs = DataflowOutputs;
            base.ParseChild(child, context);
            foreach (var replaced in outputs.Except(DataflowOutputs))
            {
                replaced.Undefine();
            }
        }

        /// <summary>The element <paramref name="elementName"/> for a node set from code (a node read from Biml keeps the name it was read under).</summary>
        protected static T Element<T>(T node, string elementName)
            where T : AstNode
        {
            if (node != null && node.XmlMapping.XmlElementName == null)
            {
                node.XmlMapping.XmlElementName = elementName;
            }

            return node;
        }
    }

    /// <summary>A transformation with one input: an InputPath naming its output path, or none when it reads the transformation before it.</summary>
    public abstract partial class AstSingleInTransformationNode : AstTransformationNode
    {
        protected AstSingleInTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        private AstDataflowInputPathNode _inputPath;

        [AstXNameBinding("InputPath")]
        public AstDataflowInputPathNode InputPath
        {
            get { return _inputPath; }
            set { _inputPath = Element(value, "InputPath"); }
        }
    }

    /// <summary>An input of a transformation: the output path it reads (OutputPathName="Source.Output").</summary>
    [AstXNameBinding("InputPath")]
    public partial class AstDataflowInputPathNode : AstNode
    {
        public AstDataflowInputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("OutputPathName")]
        public AstDataflowOutputPathNode OutputPath { get; set; }

        /// <summary>The input's name in the SSIS package it was imported from.</summary>
        [AstXNameBinding("SsisName")]
        public string SsisName { get; set; }

        public virtual string Name
        {
            get { return "Input"; }
        }

        /// <summary>The SSIS reference path of the input (Package\Data Flow\Component.Inputs[Input]).</summary>
        public string RefId
        {
            get
            {
                var transformation = FirstParent<AstTransformationNode>();
                return transformation == null ? null : transformation.ScopedName.Replace('.', '\\') + ".Inputs[" + (SsisName ?? Name) + "]";
            }
        }
    }

    /// <summary>An input path with column mappings (Union All, Merge, Merge Join).</summary>
    [AstXNameBinding("InputPath")]
    public partial class AstDataflowMappedInputPathNode : AstDataflowInputPathNode
    {
        public AstDataflowMappedInputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Columns { get; private set; }
    }

    /// <summary>An output of a transformation; references name it by Transformation.Output.</summary>
    [AstXNameBinding("OutputPath")]
    public partial class AstDataflowOutputPathNode : AstNamedNode
    {
        public AstDataflowOutputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("IsErrorOutput")]
        public bool IsErrorOutput { get; set; }

        [AstXNameBinding("ExternalColumn")]
        public VulcanCollection<AstDataflowExternalColumnNode> ExternalColumns { get; private set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowOutputColumnNode> OutputColumns { get; private set; }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }

        /// <summary>The SSIS reference path of the output (Package\Data Flow\Component.Outputs[Output]).</summary>
        public string RefId
        {
            get { return (ScopeBoundary?.ScopedName ?? string.Empty).Replace('.', '\\') + ".Outputs[" + Name + "]"; }
        }

        /// <summary>The attributes of an output the component always has, as created; such an output is written only when it holds more.</summary>
        internal string ImpliedAttributes { get; set; }

        internal string AttributeText()
        {
            var builder = new CulturedStringBuilder();
            GetBimlAttributeFragment(builder);
            return builder.ToString();
        }

        public override void GetBimlFragment(CulturedStringBuilder builder, int indentCount, bool includeDefaultNamespace)
        {
            if (ImpliedAttributes == null || HasAnyBimlChildNodes() || AttributeText() != ImpliedAttributes)
            {
                base.GetBimlFragment(builder, indentCount, includeDefaultNamespace);
            }
        }
    }

    /// <summary>A column an output adds, with its type and error handling.</summary>
    [AstXNameBinding("Column")]
    public partial class AstDataflowOutputColumnNode : AstDataflowColumnBaseNode
    {
        public AstDataflowOutputColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ComparisonFlag")]
        public VulcanCollection<ComparisonFlags> ComparisonFlags { get; private set; }

        [AstXNameBinding("ErrorOrTruncationOperation")]
        public string ErrorOrTruncationOperation { get; set; }

        [AstXNameBinding("ErrorRowDisposition")]
        public ErrorRowDisposition ErrorRowDisposition { get; set; }

        [AstXNameBinding("TruncationRowDisposition")]
        public TruncationRowDisposition TruncationRowDisposition { get; set; }

        [AstXNameBinding("ExternalMetadataColumnName")]
        public AstDataflowExternalColumnNode ExternalMetadataColumn { get; set; }

        [AstXNameBinding("SortOrder")]
        public SortOrder SortOrder { get; set; }

        [AstXNameBinding("SortPosition")]
        public int SortPosition { get; set; }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }
    }

    /// <summary>A column of the source or destination a component reads or writes.</summary>
    [AstXNameBinding("ExternalColumn")]
    public partial class AstDataflowExternalColumnNode : AstDataflowColumnBaseNode
    {
        public AstDataflowExternalColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }
    }

    /// <summary>A column a component reads (SourceColumn) under another name (TargetColumn), or leaves unused.</summary>
    [AstXNameBinding("Column")]
    public partial class AstDataflowColumnMappingNode : AstNode
    {
        public AstDataflowColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        public const string SourceColumnDefaultValue = null;
        [AstXNameBinding("SourceColumn")]
        public string SourceColumn { get; set; } = SourceColumnDefaultValue;

        [AstXNameBinding("TargetColumn")]
        public string TargetColumn { get; set; }

        [AstXNameBinding("SortKeyPosition")]
        public int SortKeyPosition { get; set; }

        public const bool IsUsedDefaultValue = true;
        [AstXNameBinding("IsUsed")]
        public bool IsUsed { get; set; } = IsUsedDefaultValue;
    }

    /// <summary>A custom property of a component, input, output or column.</summary>
    [AstXNameBinding("Property")]
    public partial class AstDataflowPropertyNode : AstNode
    {
        public AstDataflowPropertyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("__self")]
        public string Value { get; set; }

        [AstXNameBinding("DataType")]
        public System.TypeCode DataType { get; set; }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        [AstXNameBinding("ContainsId")]
        public bool ContainsId { get; set; }

        [AstXNameBinding("IsArray")]
        public bool IsArray { get; set; }

        [AstXNameBinding("SupportsExpression")]
        public bool SupportsExpression { get; set; }

        [AstXNameBinding("TypeConverter")]
        public string TypeConverter { get; set; }

        [AstXNameBinding("UITypeEditor")]
        public string UITypeEditor { get; set; }

        /// <summary>The value names columns; they go back to lineage ids when the package is written.</summary>
        [AstXNameBinding("TranslateValueToLineageId")]
        public bool TranslateValueToLineageId { get; set; }

        [AstXNameBinding("LineageIdListSeparator")]
        public string LineageIdListSeparator { get; set; }
    }

    public abstract partial class AstDataflowPathOverrideNode : AstNode
    {
        protected AstDataflowPathOverrideNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ErrorRowDisposition")]
        public ErrorRowDisposition ErrorRowDisposition { get; set; }

        [AstXNameBinding("TruncationRowDisposition")]
        public TruncationRowDisposition TruncationRowDisposition { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnOverrideNode> Columns { get; private set; }
    }

    [AstXNameBinding("InputPath")]
    public partial class AstDataflowInputPathOverrideNode : AstDataflowPathOverrideNode
    {
        public AstDataflowInputPathOverrideNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("InputPathName")]
        public string InputPathName { get; set; }

        [AstXNameBinding("ErrorOrTruncationOperation")]
        public string ErrorOrTruncationOperation { get; set; }
    }

    [AstXNameBinding("OutputPath")]
    public partial class AstDataflowOutputPathOverrideNode : AstDataflowPathOverrideNode
    {
        public AstDataflowOutputPathOverrideNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("OutputPathName")]
        public AstDataflowOutputPathNode OutputPath { get; set; }
    }

    /// <summary>What differs for one column of an overridden path (unset values stay as they are).</summary>
    [AstXNameBinding("Column")]
    public partial class AstDataflowColumnOverrideNode : AstNode
    {
        public AstDataflowColumnOverrideNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ColumnName")]
        public string ColumnName { get; set; }

        [AstXNameBinding("DataType")]
        public DbType? DataType { get; set; }

        [AstXNameBinding("Length")]
        public int? Length { get; set; }

        [AstXNameBinding("Precision")]
        public int? Precision { get; set; }

        [AstXNameBinding("Scale")]
        public int? Scale { get; set; }

        [AstXNameBinding("CodePage")]
        public int? CodePage { get; set; }

        [AstXNameBinding("ErrorRowDisposition")]
        public ErrorRowDisposition ErrorRowDisposition { get; set; }

        [AstXNameBinding("TruncationRowDisposition")]
        public TruncationRowDisposition TruncationRowDisposition { get; set; }
    }
}
