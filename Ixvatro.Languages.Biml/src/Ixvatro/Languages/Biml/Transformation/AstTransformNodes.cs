/*
 * Defines the model nodes for data flow transformations and the enums their settings use. Three
 * abstract bases fix the paths a one-input node gets: AstOutputTransformationNode creates Output;
 * AstErrorOutputTransformationNode adds Error after it; AstMultipleOutputTransformationNode
 * creates none and keeps a list instead. Other nodes create their own named paths in their
 * constructors, and Conditional Split and Lookup override PreferredOutputPath. Column entries
 * mostly derive from AstDataflowColumnMappingNode and add the settings each transformation needs.
 * As in the source nodes, most settings pair a DefaultValue constant with the property
 * initializer, and an enum property with no initializer starts at its 0 member.
 */
using System.Data;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Transformation
{
    /// <summary>
    /// Unspecified is 0, so every scale property in this file that is never set reads as
    /// Unspecified, whether it sits on the aggregate node, an output path or a column.
    /// </summary>
    public enum AggregateTransformScale
    {
        Unspecified,
        Low,
        Medium,
        High,
    }

    /// <summary>Aggregations, numbered as SSIS stores them.</summary>
    public enum AggregateTransformOperation
    {
        /// <summary>
        /// The numbers are explicit, so reordering the members keeps each value. GroupBy is 0, so
        /// an aggregate column whose Operation is never set reads as GroupBy.
        /// </summary>
        GroupBy = 0,
        Count = 1,
        CountAll = 2,
        CountDistinct = 3,
        Sum = 4,
        Average = 5,
        Minimum = 6,
        Maximum = 7,
    }

    public enum AuditType
    {
        /// <summary>
        /// Numbered 0 through 8 without gaps. AuditTypeDefaultValue below picks
        /// ExecutionInstanceGuid, the 0 member, so the initializer and the type's default agree.
        /// </summary>
        ExecutionInstanceGuid = 0,
        PackageId = 1,
        PackageName = 2,
        VersionId = 3,
        ExecutionStartTime = 4,
        MachineName = 5,
        UserName = 6,
        TaskName = 7,
        TaskId = 8,
    }

    /// <summary>Character mappings (Windows LCMAP_* flags).</summary>
    public enum CharacterMappingOptions
    {
        /// <summary>
        /// Apart from None, each value is a single bit: Lowercase 0x100 and Byte 0x800 combine to
        /// 0x900. The enum has no Flags attribute, and a character map column keeps its options as
        /// a collection of single values, not one combined number.
        /// </summary>
        None = 0,
        Lowercase = 0x100,
        Uppercase = 0x200,
        Byte = 0x800,
        Hiragana = 0x100000,
        Katakana = 0x200000,
        HalfWidth = 0x400000,
        FullWidth = 0x800000,
        Linguistic = 0x1000000,
        SimplifiedChinese = 0x2000000,
        TraditionalChinese = 0x4000000,
    }

    public enum FuzzyGroupingMatchType
    {
        /// <summary>
        /// Fuzzy is 0, so a grouping column whose MatchType is never set reads as Fuzzy.
        /// </summary>
        Fuzzy,
        Exact,
    }

    public enum FuzzyGroupingTransformNumeralOption
    {
        /// <summary>
        /// LeadingAndTrailing is 3, the bitwise OR of Leading (1) and Trailing (2). Neither, 0, is
        /// what an unset Numerals reads as.
        /// </summary>
        Neither = 0,
        Leading = 1,
        Trailing = 2,
        LeadingAndTrailing = 3,
    }

    public enum FuzzyLookupTransformMatchIndexOption
    {
        /// <summary>
        /// Numbered 0 to 3. The fuzzy lookup's initializer picks GenerateNewIndex (1), not the 0
        /// member ReuseExistingIndex.
        /// </summary>
        ReuseExistingIndex = 0,
        GenerateNewIndex = 1,
        GenerateAndPersistNewIndex = 2,
        GenerateAndMaintainNewIndex = 3,
    }

    public enum FuzzyLookupTransformExtendedComparisonOptions
    {
        /// <summary>
        /// SpacesAreSignificant (1) and PunctuationIsSignificant (2) are separate bits, and no
        /// member names their OR, 3. A lookup column keeps them as a collection of single values
        /// instead.
        /// </summary>
        None = 0,
        SpacesAreSignificant = 1,
        PunctuationIsSignificant = 2,
    }

    /// <summary>What a lookup does with a row that finds no match. IgnoreFailure and IgnoreFailureAndIgnoreRows name the same behaviour.</summary>
    public enum LookupNoMatchBehavior
    {
        /// <summary>
        /// A member without a value counts on from the one before: FailComponent 0, IgnoreFailure
        /// 1, IgnoreFailureAndIgnoreRows 1, RedirectRowsToErrorOutput 2,
        /// RedirectRowsToNoMatchOutput 3. Inserting or reordering a member shifts every number
        /// after it.
        /// </summary>
        FailComponent,
        IgnoreFailure,
        IgnoreFailureAndIgnoreRows = IgnoreFailure,
        RedirectRowsToErrorOutput,
        RedirectRowsToNoMatchOutput,
    }

    /// <summary>Lookup caching, numbered as SSIS stores CacheType.</summary>
    public enum LookupCacheMode
    {
        /// <summary>
        /// None is 2, not 0. A lookup that never sets CacheMode gets Full from both its initializer
        /// and the type's default.
        /// </summary>
        Full = 0,
        Partial = 1,
        None = 2,
    }

    public enum MergeJoinTransformJoinType
    {
        /// <summary>
        /// FullOuterJoin is 0, so a merge join with no JoinType reads as a full outer join, not an
        /// inner join.
        /// </summary>
        FullOuterJoin = 0,
        LeftOuterJoin = 1,
        InnerJoin = 2,
    }

    public enum PivotUsage
    {
        /// <summary>
        /// Ignore is 0, so a pivot input column with no PivotUsage reads as Ignore.
        /// </summary>
        Ignore,
        PivotKey,
        SetKey,
        Passthrough,
    }

    public enum ScdColumnMappingType
    {
        /// <summary>
        /// Other is 0, and an SCD column reads as Other until MappingType is set. Key through
        /// FixedAttribute run from 1 to 4.
        /// </summary>
        Other = 0,
        Key = 1,
        ChangingAttribute = 2,
        HistoricalAttribute = 3,
        FixedAttribute = 4,
    }

    public enum TermExtractionTermType
    {
        /// <summary>
        /// Noun is 0 and also the term extraction's initializer. In the score enum below, Frequency
        /// is 0 and Tfidf is 1.
        /// </summary>
        Noun = 0,
        NounPhrase = 1,
        NounAndNounPhrase = 2,
    }

    public enum TermExtractionScoreType
    {
        Frequency = 0,
        Tfidf = 1,
    }

    public enum TermLookupInputColumnUsageType
    {
        /// <summary>
        /// PassThrough is 0, matching the term lookup column's initializer. LookupAndPassThrough is
        /// 2, a value of its own rather than an OR of the other two.
        /// </summary>
        PassThrough = 0,
        Lookup = 1,
        LookupAndPassThrough = 2,
    }

    /// <summary>A one-input transformation with an Output path.</summary>
    public abstract partial class AstOutputTransformationNode : AstSingleInTransformationNode
    {
        protected AstOutputTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The base constructor creates this path, so every derived node, such as Audit, Sort
            // or Row Count, has its Output path before its own constructor body runs.
            OutputPath = CreateOutputPath("Output", "OutputPath");
        }

        [AstXNameBinding("OutputPath")]
        public AstDataflowOutputPathNode OutputPath { get; private set; }
    }

    /// <summary>A one-input transformation with Output and Error paths.</summary>
    public abstract partial class AstErrorOutputTransformationNode : AstOutputTransformationNode
    {
        protected AstErrorOutputTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Runs after the base constructor has created Output, so these nodes hold Output and
            // then Error. Of the two calls, only the Error call passes true.
            ErrorPath = CreateOutputPath("Error", "ErrorPath", true);
        }

        [AstXNameBinding("ErrorPath")]
        public AstDataflowOutputPathNode ErrorPath { get; private set; }
    }

    /// <summary>A one-input transformation whose outputs are listed (Multicast, Balanced Data Distributor).</summary>
    public abstract partial class AstMultipleOutputTransformationNode : AstSingleInTransformationNode
    {
        /// <summary>
        /// Creates no path. Multicast and the balanced distributor get no fixed Output or Error
        /// path, and their outputs are whatever OutputPaths holds.
        /// </summary>
        protected AstMultipleOutputTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("OutputPath")]
        public VulcanCollection<AstDataflowOutputPathNode> OutputPaths { get; private set; }
    }

    public partial class AstMulticastNode : AstMultipleOutputTransformationNode
    {
        /// <summary>
        /// Declares no members of its own: all outputs come from the inherited OutputPaths list.
        /// </summary>
        public AstMulticastNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstBalancedDataDistributorNode : AstMultipleOutputTransformationNode
    {
        /// <summary>
        /// Declares no members of its own, so its model is the same as Multicast's and the two
        /// differ only by type.
        /// </summary>
        public AstBalancedDataDistributorNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    [AstXNameBinding("DerivedColumns")]
    public partial class AstDerivedColumnListNode : AstErrorOutputTransformationNode
    {
        /// <summary>
        /// The class is bound as DerivedColumns, while its entries use Column. It has both Output
        /// and Error paths from its base.
        /// </summary>
        public AstDerivedColumnListNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDerivedColumnNode> Columns { get; private set; }
    }

    /// <summary>A column computed from an expression (the element's text), new or replacing the input column of its name.</summary>
    [AstXNameBinding("Column")]
    public partial class AstDerivedColumnNode : AstDataflowColumnBaseNode
    {
        public AstDerivedColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string ExpressionDefaultValue = null;
        /// <summary>
        /// Expression starts null. ReplaceExisting has no initializer and starts false, so by
        /// default the entry is a new column and does not replace the input column of its name.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Expression { get; set; } = ExpressionDefaultValue;

        [AstXNameBinding("ReplaceExisting")]
        public bool ReplaceExisting { get; set; }
    }

    /// <summary>Rows go to the first output path whose expression holds, else to the default path.</summary>
    public partial class AstConditionalSplitNode : AstSingleInTransformationNode
    {
        public AstConditionalSplitNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Default is created before Error. The conditional output paths are not created here;
            // they live in the OutputPaths list, which can hold none.
            DefaultOutputPath = CreateOutputPath("Default", "DefaultOutputPath");
            ErrorPath = CreateOutputPath("Error", "ErrorPath", true);
        }

        [AstXNameBinding("DefaultOutputPath")]
        public AstDataflowOutputPathNode DefaultOutputPath { get; private set; }

        [AstXNameBinding("ErrorPath")]
        public AstDataflowOutputPathNode ErrorPath { get; private set; }

        [AstXNameBinding("OutputPath")]
        public VulcanCollection<AstConditionalSplitOutputPathNode> OutputPaths { get; private set; }

        /// <summary>
        /// Returns the fixed Default path from the constructor rather than any entry of
        /// OutputPaths, which may be empty.
        /// </summary>
        public override AstDataflowOutputPathNode PreferredOutputPath
        {
            get { return DefaultOutputPath; }
        }
    }

    [AstXNameBinding("OutputPath")]
    public partial class AstConditionalSplitOutputPathNode : AstDataflowOutputPathNode
    {
        public AstConditionalSplitOutputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string ExpressionDefaultValue = null;
        /// <summary>
        /// Each conditional path holds its own expression, which is null until set.
        /// </summary>
        [AstXNameBinding("Expression")]
        public string Expression { get; set; } = ExpressionDefaultValue;
    }

    /// <summary>Looks rows up in a reference query or cache: Inputs join, Outputs copy reference columns; matches, non-matches and errors have their own paths.</summary>
    public partial class AstLookupNode : AstSingleInTransformationNode
    {
        /// <summary>
        /// Backing field for ParameterizedQuery. The setter writes it after passing the value
        /// through Element.
        /// </summary>
        private AstTaskResourceNode _parameterizedQuery;

        public AstLookupNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Creates Match, NoMatch and Error in that order on construction, whatever
            // NoMatchBehavior later holds, so all three paths are present.
            MatchPath = CreateOutputPath("Match", "MatchPath");
            NoMatchPath = CreateOutputPath("NoMatch", "NoMatchPath");
            ErrorPath = CreateOutputPath("Error", "ErrorPath", true);
        }

        [AstXNameBinding("MatchPath")]
        public AstDataflowOutputPathNode MatchPath { get; private set; }

        [AstXNameBinding("NoMatchPath")]
        public AstDataflowOutputPathNode NoMatchPath { get; private set; }

        [AstXNameBinding("ErrorPath")]
        public AstDataflowOutputPathNode ErrorPath { get; private set; }

        /// <summary>
        /// The connection is typed AstConnectionBaseNode, so any connection kind is accepted here.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstConnectionBaseNode Connection { get; set; }

        /// <summary>
        /// Query takes a DirectInput or VariableInput form, each tied to its subtype.
        /// ParameterizedQuery below takes only the DirectInput subtype, under its own binding name.
        /// </summary>
        [AstXNameBinding("DirectInput", SubtypeOverride = typeof(AstDirectResourceNode)), AstXNameBinding("VariableInput", SubtypeOverride = typeof(AstVariableResourceNode))]
        public AstTaskResourceNode Query { get; set; }

        [AstXNameBinding("ParameterizedQuery", SubtypeOverride = typeof(AstDirectResourceNode))]
        public AstTaskResourceNode ParameterizedQuery
        {
            get { return _parameterizedQuery; }
            // Passes the value to Element under the fixed name ParameterizedQuery, unlike the XML
            // source's schema setter, whose name depends on the subtype.
            set { _parameterizedQuery = Element(value, "ParameterizedQuery"); }
        }

        /// <summary>
        /// Parameters, Inputs and Outputs all carry the binding name Column, so the name alone does
        /// not tell them apart. Only the Outputs entries use the type that has ReplaceColumn.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Parameters { get; private set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Inputs { get; private set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstLookupOutputColumnMappingNode> Outputs { get; private set; }

        /// <summary>
        /// CacheMode starts Full, and both cache sizes start at 25. TreatDuplicateKeysAsError
        /// starts false and NoMatchCachePercentage at 0.
        /// </summary>
        public const LookupCacheMode CacheModeDefaultValue = LookupCacheMode.Full;
        [AstXNameBinding("CacheMode")]
        public LookupCacheMode CacheMode { get; set; } = CacheModeDefaultValue;

        public const int CacheSize32DefaultValue = 25;
        [AstXNameBinding("CacheSize32")]
        public int CacheSize32 { get; set; } = CacheSize32DefaultValue;

        public const int CacheSize64DefaultValue = 25;
        [AstXNameBinding("CacheSize64")]
        public int CacheSize64 { get; set; } = CacheSize64DefaultValue;

        public const bool TreatDuplicateKeysAsErrorDefaultValue = false;
        [AstXNameBinding("TreatDuplicateKeysAsError")]
        public bool TreatDuplicateKeysAsError { get; set; } = TreatDuplicateKeysAsErrorDefaultValue;

        /// <summary>
        /// Nullable, as on the query sources, so it is null until set and apart from any code page
        /// value.
        /// </summary>
        [AstXNameBinding("DefaultCodePage")]
        public int? DefaultCodePage { get; set; }

        /// <summary>
        /// Has no initializer, so it starts at FailComponent (0).
        /// </summary>
        [AstXNameBinding("NoMatchBehavior")]
        public LookupNoMatchBehavior NoMatchBehavior { get; set; }

        public const int NoMatchCachePercentageDefaultValue = 0;
        [AstXNameBinding("NoMatchCachePercentage")]
        public int NoMatchCachePercentage { get; set; } = NoMatchCachePercentageDefaultValue;

        /// <summary>
        /// Overrides the base to return the Match path, the first path the constructor creates,
        /// rather than NoMatch or Error.
        /// </summary>
        public override AstDataflowOutputPathNode PreferredOutputPath
        {
            get { return MatchPath; }
        }
    }

    [AstXNameBinding("Column")]
    public partial class AstLookupOutputColumnMappingNode : AstDataflowColumnMappingNode
    {
        public AstLookupOutputColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Holds a column name as text, null until set.
        /// </summary>
        [AstXNameBinding("ReplaceColumn")]
        public string ReplaceColumn { get; set; }
    }

    public partial class AstAggregateNode : AstSingleInTransformationNode
    {
        /// <summary>
        /// Creates no Output path of its own. Its outputs come from the OutputPaths list of
        /// aggregate paths.
        /// </summary>
        public AstAggregateNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// AutoExtendFactor starts at 25. The key counts start at 0 and the scales at Unspecified,
        /// both here at node level and again on each output path and column below.
        /// </summary>
        public const int AutoExtendFactorDefaultValue = 25;
        [AstXNameBinding("AutoExtendFactor")]
        public int AutoExtendFactor { get; set; } = AutoExtendFactorDefaultValue;

        public const int CountDistinctKeysDefaultValue = 0;
        [AstXNameBinding("CountDistinctKeys")]
        public int CountDistinctKeys { get; set; } = CountDistinctKeysDefaultValue;

        [AstXNameBinding("CountDistinctScale")]
        public AggregateTransformScale CountDistinctScale { get; set; }

        public const int GroupByKeysDefaultValue = 0;
        [AstXNameBinding("GroupByKeys")]
        public int GroupByKeys { get; set; } = GroupByKeysDefaultValue;

        [AstXNameBinding("GroupByKeyScale")]
        public AggregateTransformScale GroupByKeyScale { get; set; }

        /// <summary>
        /// Each aggregate output path has its own columns and key settings, so one aggregate node
        /// can define several outputs with different groupings.
        /// </summary>
        [AstXNameBinding("OutputPath")]
        public VulcanCollection<AstAggregateOutputPath> OutputPaths { get; private set; }
    }

    [AstXNameBinding("OutputPath")]
    public partial class AstAggregateOutputPath : AstDataflowOutputPathNode
    {
        public AstAggregateOutputPath(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const int GroupByKeysDefaultValue = 0;
        /// <summary>
        /// The key count and scale here repeat the node-level pair, one pair per output path,
        /// starting at 0 and Unspecified.
        /// </summary>
        [AstXNameBinding("GroupByKeys")]
        public int GroupByKeys { get; set; } = GroupByKeysDefaultValue;

        [AstXNameBinding("GroupByKeyScale")]
        public AggregateTransformScale GroupByKeyScale { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstAggregateColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstAggregateColumnNode : AstDataflowColumnMappingNode
    {
        public AstAggregateColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Comparison flags are kept as a collection of values. CountDistinctKeys starts at 0, and
        /// Operation reads as GroupBy until set.
        /// </summary>
        [AstXNameBinding("ComparisonFlag")]
        public VulcanCollection<ComparisonFlags> ComparisonFlags { get; private set; }

        public const int CountDistinctKeysDefaultValue = 0;
        [AstXNameBinding("CountDistinctKeys")]
        public int CountDistinctKeys { get; set; } = CountDistinctKeysDefaultValue;

        [AstXNameBinding("CountDistinctScale")]
        public AggregateTransformScale CountDistinctScale { get; set; }

        [AstXNameBinding("Operation")]
        public AggregateTransformOperation Operation { get; set; }
    }

    public partial class AstAuditNode : AstOutputTransformationNode
    {
        /// <summary>
        /// Has an Output path but no Error path, since its base is AstOutputTransformationNode.
        /// </summary>
        public AstAuditNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Audit")]
        public VulcanCollection<AstAuditOutputColumnNode> Audits { get; private set; }
    }

    [AstXNameBinding("Audit")]
    public partial class AstAuditOutputColumnNode : AstNode
    {
        public AstAuditOutputColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Each entry pairs a Name with an AuditType, which starts at ExecutionInstanceGuid.
        /// </summary>
        [AstXNameBinding("Name")]
        public string Name { get; set; }

        public const AuditType AuditTypeDefaultValue = AuditType.ExecutionInstanceGuid;
        [AstXNameBinding("AuditType")]
        public AuditType AuditType { get; set; } = AuditTypeDefaultValue;
    }

    public partial class AstCacheTransformNode : AstOutputTransformationNode
    {
        public AstCacheTransformNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Takes a cache connection. TreatDuplicateKeysAsError starts false, as on the lookup.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstCacheConnectionNode Connection { get; set; }

        public const bool TreatDuplicateKeysAsErrorDefaultValue = false;
        [AstXNameBinding("TreatDuplicateKeysAsError")]
        public bool TreatDuplicateKeysAsError { get; set; } = TreatDuplicateKeysAsErrorDefaultValue;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Columns { get; private set; }
    }

    public partial class AstCdcSplitterNode : AstSingleInTransformationNode
    {
        public AstCdcSplitterNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Creates Insert, Update, Delete and Error in that order on construction. There is no
            // Output path and no list of extra paths.
            InsertPath = CreateOutputPath("Insert", "InsertPath");
            UpdatePath = CreateOutputPath("Update", "UpdatePath");
            DeletePath = CreateOutputPath("Delete", "DeletePath");
            ErrorPath = CreateOutputPath("Error", "ErrorPath", true);
        }

        [AstXNameBinding("InsertPath")]
        public AstDataflowOutputPathNode InsertPath { get; private set; }

        [AstXNameBinding("UpdatePath")]
        public AstDataflowOutputPathNode UpdatePath { get; private set; }

        [AstXNameBinding("DeletePath")]
        public AstDataflowOutputPathNode DeletePath { get; private set; }

        [AstXNameBinding("ErrorPath")]
        public AstDataflowOutputPathNode ErrorPath { get; private set; }
    }

    public partial class AstCharacterMapNode : AstErrorOutputTransformationNode
    {
        /// <summary>
        /// Has Output and Error paths from its base. Each column names its mapping options.
        /// </summary>
        public AstCharacterMapNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstCharacterMapColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstCharacterMapColumnNode : AstDataflowColumnMappingNode
    {
        public AstCharacterMapColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// MappingOptions is a collection of single CharacterMappingOptions values, not one OR'd
        /// value. ReplaceExisting starts false.
        /// </summary>
        [AstXNameBinding("MappingOption")]
        public VulcanCollection<CharacterMappingOptions> MappingOptions { get; private set; }

        [AstXNameBinding("ReplaceExisting")]
        public bool ReplaceExisting { get; set; }
    }

    public partial class AstCopyColumnNode : AstOutputTransformationNode
    {
        public AstCopyColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Has Output but no Error path, since its base is AstOutputTransformationNode rather than
        /// the error variant.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Columns { get; private set; }
    }

    public partial class AstDataConversionNode : AstErrorOutputTransformationNode
    {
        /// <summary>
        /// Has Output and Error paths from its base. Each column sets the target type for one input
        /// column.
        /// </summary>
        public AstDataConversionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataConversionColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstDataConversionColumnNode : AstDataflowColumnMappingNode
    {
        public AstDataConversionColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// DataType has no initializer and starts at DbType.AnsiString, the 0 member of DbType.
        /// Length, Precision, Scale and CodePage start at 0 and FastParse at false.
        /// </summary>
        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; }

        [AstXNameBinding("Length")]
        public int Length { get; set; }

        [AstXNameBinding("Precision")]
        public int Precision { get; set; }

        [AstXNameBinding("Scale")]
        public int Scale { get; set; }

        [AstXNameBinding("CodePage")]
        public int CodePage { get; set; }

        public const bool FastParseDefaultValue = false;
        [AstXNameBinding("FastParse")]
        public bool FastParse { get; set; } = FastParseDefaultValue;
    }

    public partial class AstDataMiningQueryNode : AstOutputTransformationNode
    {
        public AstDataMiningQueryNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The connection type is AstAnalysisServicesConnectionNode. Both ids start null.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstAnalysisServicesConnectionNode Connection { get; set; }

        public const string MiningModelIdDefaultValue = null;
        [AstXNameBinding("MiningModelId")]
        public string MiningModelId { get; set; } = MiningModelIdDefaultValue;

        public const string MiningStructureIdDefaultValue = null;
        [AstXNameBinding("MiningStructureId")]
        public string MiningStructureId { get; set; } = MiningStructureIdDefaultValue;

        /// <summary>
        /// The query takes only the DirectInput form, tied to AstDirectResourceNode.
        /// </summary>
        [AstXNameBinding("DirectInput", SubtypeOverride = typeof(AstDirectResourceNode))]
        public AstTaskResourceNode Query { get; set; }
    }

    public partial class AstDqsCleansingNode : AstErrorOutputTransformationNode
    {
        public AstDqsCleansingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The five switches below all start false. The Columns list maps input columns to domains
        /// and aliases.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstSqlServerDqsConnectionNode Connection { get; set; }

        public const bool EncryptConnectionDefaultValue = false;
        [AstXNameBinding("EncryptConnection")]
        public bool EncryptConnection { get; set; } = EncryptConnectionDefaultValue;

        public const bool StandardizeOutputDefaultValue = false;
        [AstXNameBinding("StandardizeOutput")]
        public bool StandardizeOutput { get; set; } = StandardizeOutputDefaultValue;

        public const bool EnableConfidenceColumnDefaultValue = false;
        [AstXNameBinding("EnableConfidenceColumn")]
        public bool EnableConfidenceColumn { get; set; } = EnableConfidenceColumnDefaultValue;

        public const bool EnableReasonColumnDefaultValue = false;
        [AstXNameBinding("EnableReasonColumn")]
        public bool EnableReasonColumn { get; set; } = EnableReasonColumnDefaultValue;

        public const bool EnableAppendedDataColumnDefaultValue = false;
        [AstXNameBinding("EnableAppendedDataColumn")]
        public bool EnableAppendedDataColumn { get; set; } = EnableAppendedDataColumnDefaultValue;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDqsCleansingColumnMappingNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstDqsCleansingColumnMappingNode : AstNode
    {
        public AstDqsCleansingColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// ColumnName, Domain and the five aliases are all free text that stays null until set.
        /// </summary>
        [AstXNameBinding("ColumnName")]
        public string ColumnName { get; set; }

        [AstXNameBinding("Domain")]
        public string Domain { get; set; }

        [AstXNameBinding("SourceAlias")]
        public string SourceAlias { get; set; }

        [AstXNameBinding("OutputAlias")]
        public string OutputAlias { get; set; }

        [AstXNameBinding("StatusAlias")]
        public string StatusAlias { get; set; }

        [AstXNameBinding("ConfidenceAlias")]
        public string ConfidenceAlias { get; set; }

        [AstXNameBinding("ReasonAlias")]
        public string ReasonAlias { get; set; }
    }

    public partial class AstExportColumnNode : AstErrorOutputTransformationNode
    {
        public AstExportColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The entries are AstExportColumnMappingNode, which derives from AstNode rather than
        /// AstDataflowColumnMappingNode and names its two columns as plain strings.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstExportColumnMappingNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstExportColumnMappingNode : AstNode
    {
        public AstExportColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ExtractColumn")]
        public string ExtractColumn { get; set; }

        [AstXNameBinding("FilePathColumn")]
        public string FilePathColumn { get; set; }

        /// <summary>
        /// AllowAppend, ForceTruncate and WriteByteOrderMark all start false.
        /// </summary>
        public const bool AllowAppendDefaultValue = false;
        [AstXNameBinding("AllowAppend")]
        public bool AllowAppend { get; set; } = AllowAppendDefaultValue;

        public const bool ForceTruncateDefaultValue = false;
        [AstXNameBinding("ForceTruncate")]
        public bool ForceTruncate { get; set; } = ForceTruncateDefaultValue;

        public const bool WriteByteOrderMarkDefaultValue = false;
        [AstXNameBinding("WriteByteOrderMark")]
        public bool WriteByteOrderMark { get; set; } = WriteByteOrderMarkDefaultValue;
    }

    public partial class AstImportColumnNode : AstErrorOutputTransformationNode
    {
        public AstImportColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstImportColumnMappingNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstImportColumnMappingNode : AstDataflowColumnMappingNode
    {
        /// <summary>
        /// Unlike the export entries, import entries derive from AstDataflowColumnMappingNode.
        /// </summary>
        public AstImportColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// ExpectByteOrderMark starts false.
        /// </summary>
        public const bool ExpectByteOrderMarkDefaultValue = false;
        [AstXNameBinding("ExpectByteOrderMark")]
        public bool ExpectByteOrderMark { get; set; } = ExpectByteOrderMarkDefaultValue;
    }

    public partial class AstFuzzyGroupingNode : AstOutputTransformationNode
    {
        /// <summary>
        /// Has an Output path but no Error path, since its base is AstOutputTransformationNode. It
        /// takes an OLE DB connection.
        /// </summary>
        public AstFuzzyGroupingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        /// <summary>
        /// The default delimiter set is space, tab, carriage return, line feed and the listed
        /// punctuation, written with C# escapes such as \" for a double quote and \\ for a
        /// backslash. The fuzzy lookup's Delimiters has no initializer, so it starts null instead.
        /// </summary>
        public const string DelimitersDefaultValue = " \t\r\n,.;:-\"'&/\\@!?()<>[]{}|#*^%";
        [AstXNameBinding("Delimiters")]
        public string Delimiters { get; set; } = DelimitersDefaultValue;

        public const bool ExhaustiveDefaultValue = false;
        [AstXNameBinding("Exhaustive")]
        public bool Exhaustive { get; set; } = ExhaustiveDefaultValue;

        /// <summary>
        /// MaxMemoryUsage starts at 0. MinSimilarity and the three column names have no
        /// initializer, so they start at 0 and null.
        /// </summary>
        public const int MaxMemoryUsageDefaultValue = 0;
        [AstXNameBinding("MaxMemoryUsage")]
        public int MaxMemoryUsage { get; set; } = MaxMemoryUsageDefaultValue;

        [AstXNameBinding("MinSimilarity")]
        public int MinSimilarity { get; set; }

        [AstXNameBinding("InputKeyColumnName")]
        public string InputKeyColumnName { get; set; }

        [AstXNameBinding("OutputKeyColumnName")]
        public string OutputKeyColumnName { get; set; }

        [AstXNameBinding("SimilarityScoreColumnName")]
        public string SimilarityScoreColumnName { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstFuzzyGroupingColumnMappingNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstFuzzyGroupingColumnMappingNode : AstDataflowColumnMappingNode
    {
        public AstFuzzyGroupingColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Each column keeps its own MinSimilarity besides the node's, a MatchType starting at
        /// Fuzzy and Numerals starting at Neither. The two aliases are null until set.
        /// </summary>
        [AstXNameBinding("ComparisonFlag")]
        public VulcanCollection<ComparisonFlags> ComparisonFlags { get; private set; }

        [AstXNameBinding("GroupOutputAlias")]
        public string GroupOutputAlias { get; set; }

        [AstXNameBinding("SimilarityOutputAlias")]
        public string SimilarityOutputAlias { get; set; }

        [AstXNameBinding("MatchType")]
        public FuzzyGroupingMatchType MatchType { get; set; }

        [AstXNameBinding("MinSimilarity")]
        public int MinSimilarity { get; set; }

        [AstXNameBinding("Numerals")]
        public FuzzyGroupingTransformNumeralOption Numerals { get; set; }
    }

    public partial class AstFuzzyLookupNode : AstOutputTransformationNode
    {
        /// <summary>
        /// Has an Output path but no Error path, and takes an OLE DB connection like the fuzzy
        /// grouping.
        /// </summary>
        public AstFuzzyLookupNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        /// <summary>
        /// The reference table takes only the Table form, tied to AstUnmanagedTableResourceNode.
        /// </summary>
        [AstXNameBinding("Table", SubtypeOverride = typeof(AstUnmanagedTableResourceNode))]
        public AstTaskResourceNode ReferenceTable { get; set; }

        [AstXNameBinding("CopyReferenceTable")]
        public bool CopyReferenceTable { get; set; }

        [AstXNameBinding("Delimiters")]
        public string Delimiters { get; set; }

        [AstXNameBinding("DropExistingIndex")]
        public bool DropExistingIndex { get; set; }

        /// <summary>
        /// Exhaustive starts false, MaxMemoryUsage at 0, MaxOutputMatches at 1 and WarmCaches at
        /// true. CopyReferenceTable and DropExistingIndex have no initializer and start false.
        /// </summary>
        public const bool ExhaustiveDefaultValue = false;
        [AstXNameBinding("Exhaustive")]
        public bool Exhaustive { get; set; } = ExhaustiveDefaultValue;

        [AstXNameBinding("MatchIndexName")]
        public string MatchIndexName { get; set; }

        /// <summary>
        /// Starts at GenerateNewIndex (1) rather than the enum's 0 member, ReuseExistingIndex.
        /// </summary>
        public const FuzzyLookupTransformMatchIndexOption MatchIndexOptionsDefaultValue = FuzzyLookupTransformMatchIndexOption.GenerateNewIndex;
        [AstXNameBinding("MatchIndexOptions")]
        public FuzzyLookupTransformMatchIndexOption MatchIndexOptions { get; set; } = MatchIndexOptionsDefaultValue;

        public const int MaxMemoryUsageDefaultValue = 0;
        [AstXNameBinding("MaxMemoryUsage")]
        public int MaxMemoryUsage { get; set; } = MaxMemoryUsageDefaultValue;

        public const int MaxOutputMatchesDefaultValue = 1;
        [AstXNameBinding("MaxOutputMatches")]
        public int MaxOutputMatches { get; set; } = MaxOutputMatchesDefaultValue;

        [AstXNameBinding("MinSimilarity")]
        public int MinSimilarity { get; set; }

        public const bool WarmCachesDefaultValue = true;
        [AstXNameBinding("WarmCaches")]
        public bool WarmCaches { get; set; } = WarmCachesDefaultValue;

        /// <summary>
        /// Inputs and Outputs share the binding name Column. Only the Inputs entries carry
        /// comparison flags, MinSimilarity and PassThrough.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstFuzzyLookupColumnMappingNode> Inputs { get; private set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Outputs { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstFuzzyLookupColumnMappingNode : AstDataflowColumnMappingNode
    {
        public AstFuzzyLookupColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ComparisonFlag")]
        public VulcanCollection<ComparisonFlags> ComparisonFlags { get; private set; }

        /// <summary>
        /// Extended flags are kept as a collection of single values. MatchTypeExact starts false
        /// and MinSimilarity at 0.
        /// </summary>
        [AstXNameBinding("ExtendedComparisonFlag")]
        public VulcanCollection<FuzzyLookupTransformExtendedComparisonOptions> ExtendedComparisonFlags { get; private set; }

        [AstXNameBinding("MatchTypeExact")]
        public bool MatchTypeExact { get; set; }

        [AstXNameBinding("MinSimilarity")]
        public int MinSimilarity { get; set; }

        /// <summary>
        /// PassThrough starts true, and no DefaultValue constant sits beside it.
        /// </summary>
        [AstXNameBinding("PassThrough")]
        public bool PassThrough { get; set; } = true;
    }

    /// <summary>Joins two sorted inputs on their join keys.</summary>
    public partial class AstMergeJoinNode : AstTransformationNode
    {
        /// <summary>
        /// Backing fields for the two inputs. The setters write them after passing the value
        /// through Element.
        /// </summary>
        private AstDataflowMappedInputPathNode _leftInputPath;
        private AstDataflowMappedInputPathNode _rightInputPath;

        public AstMergeJoinNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Creates an Output path on construction. The inputs are set as properties rather than
            // created here, so they stay null until assigned.
            OutputPath = CreateOutputPath("Output", "OutputPath");
        }

        [AstXNameBinding("OutputPath")]
        public AstDataflowOutputPathNode OutputPath { get; private set; }

        [AstXNameBinding("LeftInputPath")]
        public AstDataflowMappedInputPathNode LeftInputPath
        {
            get { return _leftInputPath; }
            // Element gets the fixed name LeftInputPath, and the right setter mirrors it with
            // RightInputPath.
            set { _leftInputPath = Element(value, "LeftInputPath"); }
        }

        [AstXNameBinding("RightInputPath")]
        public AstDataflowMappedInputPathNode RightInputPath
        {
            get { return _rightInputPath; }
            set { _rightInputPath = Element(value, "RightInputPath"); }
        }

        /// <summary>
        /// Each key pairs a LeftColumn with a RightColumn by name.
        /// </summary>
        [AstXNameBinding("JoinKey")]
        public VulcanCollection<AstMergeJoinKeyNode> JoinKeys { get; private set; }

        /// <summary>
        /// JoinType has no initializer, so it starts at FullOuterJoin (0). MaxBuffersPerInput
        /// starts at 5 and TreatNullsAsEqual at true.
        /// </summary>
        [AstXNameBinding("JoinType")]
        public MergeJoinTransformJoinType JoinType { get; set; }

        public const int MaxBuffersPerInputDefaultValue = 5;
        [AstXNameBinding("MaxBuffersPerInput")]
        public int MaxBuffersPerInput { get; set; } = MaxBuffersPerInputDefaultValue;

        public const bool TreatNullsAsEqualDefaultValue = true;
        [AstXNameBinding("TreatNullsAsEqual")]
        public bool TreatNullsAsEqual { get; set; } = TreatNullsAsEqualDefaultValue;
    }

    [AstXNameBinding("JoinKey")]
    public partial class AstMergeJoinKeyNode : AstNode
    {
        public AstMergeJoinKeyNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("LeftColumn")]
        public string LeftColumn { get; set; }

        [AstXNameBinding("RightColumn")]
        public string RightColumn { get; set; }
    }

    public partial class AstMergeNode : AstTransformationNode
    {
        /// <summary>
        /// Uses the same two-input layout as the merge join, with the same backing fields and
        /// Element calls, but has no join keys or join type.
        /// </summary>
        private AstDataflowMappedInputPathNode _leftInputPath;
        private AstDataflowMappedInputPathNode _rightInputPath;

        public AstMergeNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            OutputPath = CreateOutputPath("Output", "OutputPath");
        }

        [AstXNameBinding("OutputPath")]
        public AstDataflowOutputPathNode OutputPath { get; private set; }

        [AstXNameBinding("LeftInputPath")]
        public AstDataflowMappedInputPathNode LeftInputPath
        {
            get { return _leftInputPath; }
            set { _leftInputPath = Element(value, "LeftInputPath"); }
        }

        [AstXNameBinding("RightInputPath")]
        public AstDataflowMappedInputPathNode RightInputPath
        {
            get { return _rightInputPath; }
            set { _rightInputPath = Element(value, "RightInputPath"); }
        }
    }

    public partial class AstUnionAllNode : AstTransformationNode
    {
        public AstUnionAllNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Creates an Output path on construction. Inputs come from the InputPaths list rather
            // than fixed left and right properties, so the number of inputs is open.
            OutputPath = CreateOutputPath("Output", "OutputPath");
        }

        [AstXNameBinding("OutputPath")]
        public AstDataflowOutputPathNode OutputPath { get; private set; }

        [AstXNameBinding("InputPath")]
        public VulcanCollection<AstDataflowMappedInputPathNode> InputPaths { get; private set; }
    }

    public partial class AstOleDbCommandNode : AstErrorOutputTransformationNode
    {
        public AstOleDbCommandNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Takes an OLE DB connection and only the DirectInput query form. DefaultCodePage is
        /// nullable and Timeout starts at 0.
        /// </summary>
        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        [AstXNameBinding("DirectInput", SubtypeOverride = typeof(AstDirectResourceNode))]
        public AstTaskResourceNode Query { get; set; }

        [AstXNameBinding("DefaultCodePage")]
        public int? DefaultCodePage { get; set; }

        public const int TimeoutDefaultValue = 0;
        [AstXNameBinding("Timeout")]
        public int Timeout { get; set; } = TimeoutDefaultValue;

        [AstXNameBinding("Parameter")]
        public VulcanCollection<AstOleDbCommandParameterNode> Parameters { get; private set; }
    }

    [AstXNameBinding("Parameter")]
    public partial class AstOleDbCommandParameterNode : AstDataflowColumnMappingNode
    {
        public AstOleDbCommandParameterNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Has the same type settings as a data conversion column, plus Direction. DataType starts
        /// at DbType.AnsiString and the numbers at 0.
        /// </summary>
        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; }

        [AstXNameBinding("Length")]
        public int Length { get; set; }

        [AstXNameBinding("Precision")]
        public int Precision { get; set; }

        [AstXNameBinding("Scale")]
        public int Scale { get; set; }

        [AstXNameBinding("CodePage")]
        public int CodePage { get; set; }

        [AstXNameBinding("Direction")]
        public Direction Direction { get; set; }
    }

    /// <summary>Sends a share of the rows to the selected path and the rest to the unselected path.</summary>
    public abstract partial class AstSamplingTransformationNode : AstSingleInTransformationNode
    {
        protected AstSamplingTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Selected and Unselected are created, in that order, for both sampling kinds, and
            // there is no Error path.
            SelectedPath = CreateOutputPath("Selected", "SelectedPath");
            UnselectedPath = CreateOutputPath("Unselected", "UnselectedPath");
        }

        [AstXNameBinding("SelectedPath")]
        public AstDataflowOutputPathNode SelectedPath { get; private set; }

        [AstXNameBinding("UnselectedPath")]
        public AstDataflowOutputPathNode UnselectedPath { get; private set; }

        /// <summary>
        /// SamplingSeed starts at 0 for both subclasses.
        /// </summary>
        public const int SamplingSeedDefaultValue = 0;
        [AstXNameBinding("SamplingSeed")]
        public int SamplingSeed { get; set; } = SamplingSeedDefaultValue;
    }

    public partial class AstPercentageSamplingNode : AstSamplingTransformationNode
    {
        public AstPercentageSamplingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// PercentageOfRows is an int that starts at 10.
        /// </summary>
        public const int PercentageOfRowsDefaultValue = 10;
        [AstXNameBinding("PercentageOfRows")]
        public int PercentageOfRows { get; set; } = PercentageOfRowsDefaultValue;
    }

    public partial class AstRowSamplingNode : AstSamplingTransformationNode
    {
        public AstRowSamplingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// NumberOfRows starts at 10. Of the two sampling nodes, only row sampling has a Columns
        /// list.
        /// </summary>
        public const int NumberOfRowsDefaultValue = 10;
        [AstXNameBinding("NumberOfRows")]
        public int NumberOfRows { get; set; } = NumberOfRowsDefaultValue;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstDataflowColumnMappingNode> Columns { get; private set; }
    }

    public partial class AstPivotNode : AstErrorOutputTransformationNode
    {
        public AstPivotNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// PassThroughUnmatchedPivotKeys starts false. Inputs and Outputs share the binding name
        /// Column but hold different entry types.
        /// </summary>
        public const bool PassThroughUnmatchedPivotKeysDefaultValue = false;
        [AstXNameBinding("PassThroughUnmatchedPivotKeys")]
        public bool PassThroughUnmatchedPivotKeys { get; set; } = PassThroughUnmatchedPivotKeysDefaultValue;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstPivotInputColumnNode> Inputs { get; private set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstPivotOutputColumnNode> Outputs { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstPivotInputColumnNode : AstDataflowColumnMappingNode
    {
        public AstPivotInputColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Has no initializer, so an input column reads as Ignore until set.
        /// </summary>
        [AstXNameBinding("PivotUsage")]
        public PivotUsage PivotUsage { get; set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstPivotOutputColumnNode : AstDataflowColumnMappingNode
    {
        public AstPivotOutputColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The pivot key value is text, null until set.
        /// </summary>
        [AstXNameBinding("PivotKeyValue")]
        public string PivotKeyValue { get; set; }
    }

    public partial class AstUnpivotNode : AstOutputTransformationNode
    {
        public AstUnpivotNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// AutoPassThrough starts true, with no DefaultValue constant. The pivot key column's type
        /// settings start at DbType.AnsiString and 0, and its name at null.
        /// </summary>
        [AstXNameBinding("AutoPassThrough")]
        public bool AutoPassThrough { get; set; } = true;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstUnpivotColumnNode> Columns { get; private set; }

        [AstXNameBinding("PivotKeyValueColumnName")]
        public string PivotKeyValueColumnName { get; set; }

        [AstXNameBinding("PivotKeyValueColumnDataType")]
        public DbType PivotKeyValueColumnDataType { get; set; }

        [AstXNameBinding("PivotKeyValueColumnLength")]
        public int PivotKeyValueColumnLength { get; set; }

        [AstXNameBinding("PivotKeyValueColumnPrecision")]
        public int PivotKeyValueColumnPrecision { get; set; }

        [AstXNameBinding("PivotKeyValueColumnScale")]
        public int PivotKeyValueColumnScale { get; set; }

        [AstXNameBinding("PivotKeyValueColumnCodePage")]
        public int PivotKeyValueColumnCodePage { get; set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstUnpivotColumnNode : AstDataflowColumnMappingNode
    {
        public AstUnpivotColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Each unpivoted column carries its own pivot key value, null until set.
        /// </summary>
        public const string PivotKeyValueDefaultValue = null;
        [AstXNameBinding("PivotKeyValue")]
        public string PivotKeyValue { get; set; } = PivotKeyValueDefaultValue;
    }

    public partial class AstRowCountNode : AstOutputTransformationNode
    {
        public AstRowCountNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Has an Output path and one variable reference, which is null until set.
        /// </summary>
        [AstXNameBinding("VariableName")]
        public AstVariableBaseNode Variable { get; set; }
    }

    public partial class AstSortNode : AstOutputTransformationNode
    {
        public AstSortNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// AutoPassThrough starts true. EliminateDuplicates starts false and MaximumThreads at -1.
        /// </summary>
        [AstXNameBinding("AutoPassThrough")]
        public bool AutoPassThrough { get; set; } = true;

        public const bool EliminateDuplicatesDefaultValue = false;
        [AstXNameBinding("EliminateDuplicates")]
        public bool EliminateDuplicates { get; set; } = EliminateDuplicatesDefaultValue;

        public const int MaximumThreadsDefaultValue = -1;
        [AstXNameBinding("MaximumThreads")]
        public int MaximumThreads { get; set; } = MaximumThreadsDefaultValue;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstSortColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstSortColumnNode : AstDataflowColumnMappingNode
    {
        public AstSortColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ComparisonFlag")]
        public VulcanCollection<ComparisonFlags> ComparisonFlags { get; private set; }

        /// <summary>
        /// Sort starts false and SortOrder at its type's default value. Comparison flags are a
        /// collection of values.
        /// </summary>
        [AstXNameBinding("Sort")]
        public bool Sort { get; set; }

        [AstXNameBinding("SortOrder")]
        public SortOrder SortOrder { get; set; }
    }

    public partial class AstSlowlyChangingDimensionNode : AstSingleInTransformationNode
    {
        public AstSlowlyChangingDimensionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Creates six paths in this order and no Error path. All six exist on construction,
            // whatever the switches below hold.
            UnchangedPath = CreateOutputPath("Unchanged", "UnchangedPath");
            NewPath = CreateOutputPath("New", "NewPath");
            FixedAttributePath = CreateOutputPath("FixedAttribute", "FixedAttributePath");
            ChangingAttributePath = CreateOutputPath("ChangingAttribute", "ChangingAttributePath");
            HistoricalAttributePath = CreateOutputPath("HistoricalAttribute", "HistoricalAttributePath");
            InferredMemberPath = CreateOutputPath("InferredMember", "InferredMemberPath");
        }

        [AstXNameBinding("UnchangedPath")]
        public AstDataflowOutputPathNode UnchangedPath { get; private set; }

        [AstXNameBinding("NewPath")]
        public AstDataflowOutputPathNode NewPath { get; private set; }

        [AstXNameBinding("FixedAttributePath")]
        public AstDataflowOutputPathNode FixedAttributePath { get; private set; }

        [AstXNameBinding("ChangingAttributePath")]
        public AstDataflowOutputPathNode ChangingAttributePath { get; private set; }

        [AstXNameBinding("HistoricalAttributePath")]
        public AstDataflowOutputPathNode HistoricalAttributePath { get; private set; }

        [AstXNameBinding("InferredMemberPath")]
        public AstDataflowOutputPathNode InferredMemberPath { get; private set; }

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        /// <summary>
        /// The query takes only the DirectInput form. DefaultCodePage is nullable and null until
        /// set.
        /// </summary>
        [AstXNameBinding("DirectInput", SubtypeOverride = typeof(AstDirectResourceNode))]
        public AstTaskResourceNode Query { get; set; }

        [AstXNameBinding("DefaultCodePage")]
        public int? DefaultCodePage { get; set; }

        public const string CurrentRowWhereDefaultValue = null;
        [AstXNameBinding("CurrentRowWhere")]
        public string CurrentRowWhere { get; set; } = CurrentRowWhereDefaultValue;

        /// <summary>
        /// EnableInferredMember and FailOnFixedAttributeChange start true; FailOnLookupFailure and
        /// UpdateChangingAttributeHistory start false. IncomingRowChangeType is a plain int that
        /// starts at 0, and CurrentRowWhere and InferredMemberIndicator start null.
        /// </summary>
        public const bool EnableInferredMemberDefaultValue = true;
        [AstXNameBinding("EnableInferredMember")]
        public bool EnableInferredMember { get; set; } = EnableInferredMemberDefaultValue;

        public const bool FailOnFixedAttributeChangeDefaultValue = true;
        [AstXNameBinding("FailOnFixedAttributeChange")]
        public bool FailOnFixedAttributeChange { get; set; } = FailOnFixedAttributeChangeDefaultValue;

        public const bool FailOnLookupFailureDefaultValue = false;
        [AstXNameBinding("FailOnLookupFailure")]
        public bool FailOnLookupFailure { get; set; } = FailOnLookupFailureDefaultValue;

        public const int IncomingRowChangeTypeDefaultValue = 0;
        [AstXNameBinding("IncomingRowChangeType")]
        public int IncomingRowChangeType { get; set; } = IncomingRowChangeTypeDefaultValue;

        public const string InferredMemberIndicatorDefaultValue = null;
        [AstXNameBinding("InferredMemberIndicator")]
        public string InferredMemberIndicator { get; set; } = InferredMemberIndicatorDefaultValue;

        public const bool UpdateChangingAttributeHistoryDefaultValue = false;
        [AstXNameBinding("UpdateChangingAttributeHistory")]
        public bool UpdateChangingAttributeHistory { get; set; } = UpdateChangingAttributeHistoryDefaultValue;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstScdTypeColumnMappingNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstScdTypeColumnMappingNode : AstDataflowColumnMappingNode
    {
        public AstScdTypeColumnMappingNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Has no initializer, so a column is Other (0) until it is set to Key or an attribute
        /// kind.
        /// </summary>
        [AstXNameBinding("MappingType")]
        public ScdColumnMappingType MappingType { get; set; }
    }

    public partial class AstTermExtractionNode : AstErrorOutputTransformationNode
    {
        public AstTermExtractionNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// TermType starts at Noun and ScoreType at Frequency. TermFrequencyThreshold starts at 2,
        /// TermMaxLength at 12 and CaseSensitiveTermExtraction at false.
        /// </summary>
        public const TermExtractionTermType TermTypeDefaultValue = TermExtractionTermType.Noun;
        [AstXNameBinding("TermType")]
        public TermExtractionTermType TermType { get; set; } = TermTypeDefaultValue;

        public const TermExtractionScoreType ScoreTypeDefaultValue = TermExtractionScoreType.Frequency;
        [AstXNameBinding("ScoreType")]
        public TermExtractionScoreType ScoreType { get; set; } = ScoreTypeDefaultValue;

        public const int TermFrequencyThresholdDefaultValue = 2;
        [AstXNameBinding("TermFrequencyThreshold")]
        public int TermFrequencyThreshold { get; set; } = TermFrequencyThresholdDefaultValue;

        public const int TermMaxLengthDefaultValue = 12;
        [AstXNameBinding("TermMaxLength")]
        public int TermMaxLength { get; set; } = TermMaxLengthDefaultValue;

        public const bool CaseSensitiveTermExtractionDefaultValue = false;
        [AstXNameBinding("CaseSensitiveTermExtraction")]
        public bool CaseSensitiveTermExtraction { get; set; } = CaseSensitiveTermExtractionDefaultValue;

        /// <summary>
        /// The exclusion list is a connection plus one TableColumn form, tied to
        /// AstUnmanagedTableColumnResourceNode. The three column names below are free text, null
        /// until set.
        /// </summary>
        [AstXNameBinding("ExclusionTableConnectionName")]
        public AstOleDbConnectionNode ExclusionTableConnection { get; set; }

        [AstXNameBinding("TableColumn", SubtypeOverride = typeof(AstUnmanagedTableColumnResourceNode))]
        public AstTaskResourceNode ExclusionTermColumn { get; set; }

        [AstXNameBinding("TermExtractionColumn")]
        public string TermExtractionColumn { get; set; }

        [AstXNameBinding("TermOutputColumn")]
        public string TermOutputColumn { get; set; }

        [AstXNameBinding("ScoreOutputColumn")]
        public string ScoreOutputColumn { get; set; }
    }

    public partial class AstTermLookupNode : AstErrorOutputTransformationNode
    {
        public AstTermLookupNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// AutoPassThrough starts true and CaseSensitiveTermLookup false. The reference term column
        /// takes the same TableColumn form as the exclusion column of term extraction.
        /// </summary>
        [AstXNameBinding("AutoPassThrough")]
        public bool AutoPassThrough { get; set; } = true;

        public const bool CaseSensitiveTermLookupDefaultValue = false;
        [AstXNameBinding("CaseSensitiveTermLookup")]
        public bool CaseSensitiveTermLookup { get; set; } = CaseSensitiveTermLookupDefaultValue;

        [AstXNameBinding("ConnectionName")]
        public AstOleDbConnectionNode Connection { get; set; }

        [AstXNameBinding("TableColumn", SubtypeOverride = typeof(AstUnmanagedTableColumnResourceNode))]
        public AstTaskResourceNode ReferenceTermColumn { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstTermLookupColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstTermLookupColumnNode : AstDataflowColumnMappingNode
    {
        public AstTermLookupColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Starts at PassThrough, the enum's 0 member.
        /// </summary>
        public const TermLookupInputColumnUsageType InputColumnUsageTypeDefaultValue = TermLookupInputColumnUsageType.PassThrough;
        [AstXNameBinding("InputColumnUsageType")]
        public TermLookupInputColumnUsageType InputColumnUsageType { get; set; } = InputColumnUsageTypeDefaultValue;
    }

    /// <summary>A component no other node stands for, by its type name, properties, connections, inputs and outputs.</summary>
    public partial class AstCustomComponentNode : AstTransformationNode
    {
        public AstCustomComponentNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// ComponentTypeName and ContactInfo are free text, and Version is an int that starts at 0.
        /// </summary>
        [AstXNameBinding("ComponentTypeName")]
        public string ComponentTypeName { get; set; }

        [AstXNameBinding("Version")]
        public int Version { get; set; }

        [AstXNameBinding("ContactInfo")]
        public string ContactInfo { get; set; }

        /// <summary>
        /// Properties, connections, inputs and outputs are all lists, bound under Property,
        /// Connection, InputPath and OutputPath.
        /// </summary>
        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }

        [AstXNameBinding("Connection")]
        public VulcanCollection<AstComponentConnectionReferenceNode> Connections { get; private set; }

        [AstXNameBinding("InputPath")]
        public VulcanCollection<AstComponentInputPathNode> InputPaths { get; private set; }

        [AstXNameBinding("OutputPath")]
        public VulcanCollection<AstComponentOutputPathNode> OutputPaths { get; private set; }
    }

    [AstXNameBinding("Connection")]
    public partial class AstComponentConnectionReferenceNode : AstNode
    {
        public AstComponentConnectionReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Pairs a Name with a connection of any kind.
        /// </summary>
        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("ConnectionName")]
        public AstConnectionBaseNode Connection { get; set; }
    }

    [AstXNameBinding("InputPath")]
    public partial class AstComponentInputPathNode : AstDataflowInputPathNode
    {
        public AstComponentInputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Read-only and returns Identifier, so renaming an input means setting Identifier. A null
        /// Identifier gives a null Name.
        /// </summary>
        public override string Name
        {
            get { return Identifier; }
        }

        [AstXNameBinding("HasSideEffects")]
        public bool HasSideEffects { get; set; }

        [AstXNameBinding("ErrorOrTruncationOperation")]
        public string ErrorOrTruncationOperation { get; set; }

        /// <summary>
        /// Both dispositions start at their type's 0 member until set, and HasSideEffects starts
        /// false.
        /// </summary>
        [AstXNameBinding("ErrorRowDisposition")]
        public ErrorRowDisposition ErrorRowDisposition { get; set; }

        [AstXNameBinding("TruncationRowDisposition")]
        public TruncationRowDisposition TruncationRowDisposition { get; set; }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }

        [AstXNameBinding("ExternalColumn")]
        public VulcanCollection<AstDataflowExternalColumnNode> ExternalColumns { get; private set; }

        /// <summary>
        /// ExternalColumns and InputColumns are separate lists under separate binding names.
        /// </summary>
        [AstXNameBinding("InputColumn")]
        public VulcanCollection<AstComponentInputColumnNode> InputColumns { get; private set; }
    }

    [AstXNameBinding("InputColumn")]
    public partial class AstComponentInputColumnNode : AstNode
    {
        public AstComponentInputColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        /// <summary>
        /// SourceColumn names the upstream column as text. Name and the error operation are free
        /// text too.
        /// </summary>
        [AstXNameBinding("SourceColumn")]
        public string SourceColumn { get; set; }

        [AstXNameBinding("ErrorOrTruncationOperation")]
        public string ErrorOrTruncationOperation { get; set; }

        [AstXNameBinding("ErrorRowDisposition")]
        public ErrorRowDisposition ErrorRowDisposition { get; set; }

        [AstXNameBinding("TruncationRowDisposition")]
        public TruncationRowDisposition TruncationRowDisposition { get; set; }

        /// <summary>
        /// Bound under ExternalMetadataColumnName, like the ConnectionName bindings that hold
        /// connection nodes, and typed as the external column node.
        /// </summary>
        [AstXNameBinding("ExternalMetadataColumnName")]
        public AstDataflowExternalColumnNode ExternalMetadataColumn { get; set; }

        /// <summary>
        /// Uses ScriptProjectInputBufferColumnUsageType from the Script namespace and starts at its
        /// 0 member.
        /// </summary>
        [AstXNameBinding("UsageType")]
        public ScriptProjectInputBufferColumnUsageType UsageType { get; set; }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }
    }

    [AstXNameBinding("OutputPath")]
    public partial class AstComponentOutputPathNode : AstDataflowOutputPathNode
    {
        public AstComponentOutputPathNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The error and truncation settings mirror those on the component input path, starting at
        /// false and their types' 0 members.
        /// </summary>
        [AstXNameBinding("HasSideEffects")]
        public bool HasSideEffects { get; set; }

        [AstXNameBinding("ErrorOrTruncationOperation")]
        public string ErrorOrTruncationOperation { get; set; }

        [AstXNameBinding("ErrorRowDisposition")]
        public ErrorRowDisposition ErrorRowDisposition { get; set; }

        [AstXNameBinding("TruncationRowDisposition")]
        public TruncationRowDisposition TruncationRowDisposition { get; set; }

        /// <summary>The Identifier of the input whose rows the output passes on.</summary>
        [AstXNameBinding("SynchronousInput")]
        public string SynchronousInput { get; set; }

        /// <summary>
        /// ExclusionGroup starts at 0 and DeleteOutputOnPathDetached at false.
        /// </summary>
        [AstXNameBinding("ExclusionGroup")]
        public int ExclusionGroup { get; set; }

        [AstXNameBinding("DeleteOutputOnPathDetached")]
        public bool DeleteOutputOnPathDetached { get; set; }
    }
}
