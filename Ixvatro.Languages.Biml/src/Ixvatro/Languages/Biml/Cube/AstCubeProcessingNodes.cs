/*
 * Declares the nodes that say how Analysis Services objects are processed and how processing
 * errors are handled, together with the enums they use. Each processing configuration derives from
 * AstProcessingConfigurationNode and gets its DatabaseId there. Each adds the string IDs that
 * place its object inside that database, plus a ProcessingOption from the enum for its level.
 * AstErrorConfigurationNode holds one setting per kind of key error. Every enum with implicit
 * values counts from 0 in declaration order, so an omitted option is the first member.
 */
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml.Cube
{
    /// <summary>A language by its Windows locale ID (LcidNNNN = NNNN); Default is the machine's, Unknown an ID with no member.</summary>
    public enum Language
    {
        /// <summary>
        /// Every member has an explicit value, so the order is free. The values skip numbers; for
        /// example, 1063 is followed by 1065. Casting an integer absent here, such as 1064, gives
        /// an enum value with no name.
        /// </summary>
        Default=0,
        Unknown=-1,
        Lcid1025=1025,
        Lcid1026=1026,
        Lcid1027=1027,
        Lcid1028=1028,
        Lcid1029=1029,
        Lcid1030=1030,
        Lcid1031=1031,
        Lcid1032=1032,
        Lcid1033=1033,
        Lcid1034=1034,
        Lcid1035=1035,
        Lcid1036=1036,
        Lcid1037=1037,
        Lcid1038=1038,
        Lcid1039=1039,
        Lcid1040=1040,
        Lcid1041=1041,
        Lcid1042=1042,
        Lcid1043=1043,
        Lcid1044=1044,
        Lcid1045=1045,
        Lcid1046=1046,
        Lcid1047=1047,
        Lcid1048=1048,
        Lcid1049=1049,
        Lcid1050=1050,
        Lcid1051=1051,
        Lcid1052=1052,
        Lcid1053=1053,
        Lcid1054=1054,
        Lcid1055=1055,
        Lcid1056=1056,
        Lcid1057=1057,
        Lcid1058=1058,
        Lcid1059=1059,
        Lcid1060=1060,
        Lcid1061=1061,
        Lcid1062=1062,
        Lcid1063=1063,
        Lcid1065=1065,
        Lcid1066=1066,
        Lcid1067=1067,
        Lcid1069=1069,
        Lcid1081=1081,
        Lcid1086=1086,
        Lcid1087=1087,
        Lcid1106=1106,
        Lcid2052=2052,
        Lcid2057=2057,
        Lcid2058=2058,
        Lcid2060=2060,
        Lcid2064=2064,
        Lcid2067=2067,
        Lcid2068=2068,
        Lcid2070=2070,
        Lcid2074=2074,
        Lcid3076=3076,
        Lcid3079=3079,
        Lcid3081=3081,
        Lcid3082=3082,
        Lcid3084=3084,
        Lcid4100=4100,
        Lcid4103=4103,
        Lcid4105=4105,
        Lcid5124=5124,
        Lcid6153=6153,
        Lcid7177=7177,
        Lcid8201=8201,
        Lcid9225=9225,
    }

    public enum WritebackTableOption
    {
        /// <summary>
        /// Create has value 0, so an unset WritebackTableOption is Create.
        /// </summary>
        Create,
        CreateAlways,
        UseExisting,
    }

    public enum DimensionProcessingOption
    {
        /// <summary>
        /// ProcessDefault is first, so a dimension configuration without ProcessingOption uses it.
        /// Of the processing enums here, only this one has ProcessUpdate.
        /// </summary>
        ProcessDefault,
        ProcessFull,
        ProcessUpdate,
        ProcessAdd,
        ProcessData,
        ProcessIndexes,
        ProcessClear,
    }

    public enum MeasureGroupProcessingOption
    {
        /// <summary>
        /// Used by both the measure group and the partition configurations, so changing it changes
        /// both.
        /// </summary>
        ProcessDefault,
        ProcessFull,
        ProcessAdd,
        ProcessData,
        ProcessIndexes,
        ProcessClear,
    }

    public enum CubeProcessingOption
    {
        /// <summary>
        /// Of the enums here, only this one and the mining structure enum have ProcessStructure and
        /// ProcessClearStructureOnly.
        /// </summary>
        ProcessDefault,
        ProcessFull,
        ProcessData,
        ProcessIndexes,
        ProcessStructure,
        ProcessClear,
        ProcessClearStructureOnly,
    }

    public enum DatabaseProcessingOption
    {
        /// <summary>
        /// Has three members and is also the option type of mining model configurations.
        /// </summary>
        ProcessDefault,
        ProcessFull,
        ProcessClear,
    }

    public enum MiningStructureProcessingOption
    {
        /// <summary>
        /// ProcessDefault is first, as in the other processing enums, so it is the default.
        /// </summary>
        ProcessDefault,
        ProcessFull,
        ProcessStructure,
        ProcessClear,
        ProcessClearStructureOnly,
    }

    public enum ErrorConfigurationKeyErrorAction
    {
        /// <summary>
        /// ConvertToUnknown has value 0, so it is the KeyErrorAction of an error configuration that
        /// leaves it out.
        /// </summary>
        ConvertToUnknown,
        DiscardRecord,
    }

    public enum ErrorConfigurationKeyErrorLimitAction
    {
        /// <summary>
        /// StopProcessing has value 0 and is the default limit action.
        /// </summary>
        StopProcessing,
        StopLogging,
    }

    public enum ErrorConfigurationKeyNotFound
    {
        /// <summary>
        /// The four error-kind enums have the same members in the same order but are separate
        /// types. A value moves between them only by cast, which keeps the number; for example,
        /// ReportAndStop (2) stays ReportAndStop only while every enum lists it third.
        /// </summary>
        IgnoreError,
        ReportAndContinue,
        ReportAndStop,
    }

    public enum ErrorConfigurationKeyDuplicate
    {
        IgnoreError,
        ReportAndContinue,
        ReportAndStop,
    }

    public enum ErrorConfigurationNullKeyConvertedToUnknown
    {
        IgnoreError,
        ReportAndContinue,
        ReportAndStop,
    }

    public enum ErrorConfigurationNullKeyNotAllowed
    {
        IgnoreError,
        ReportAndContinue,
        ReportAndStop,
    }

    public abstract partial class AstProcessingConfigurationNode : AstNode
    {
        /// <summary>
        /// Protected because the class is abstract. DatabaseId, defined here, is shared by every
        /// processing level.
        /// </summary>
        protected AstProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// A string ID rather than a node, so it holds the text as written in the markup.
        /// </summary>
        [AstXNameBinding("DatabaseId")]
        public string DatabaseId { get; set; }
    }

    [AstXNameBinding("DatabaseProcessingConfiguration")]
    public partial class AstDatabaseProcessingConfigurationNode : AstProcessingConfigurationNode
    {
        /// <summary>
        /// The database level needs only the inherited DatabaseId and its own option.
        /// </summary>
        public AstDatabaseProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ProcessingOption")]
        public DatabaseProcessingOption ProcessingOption { get; set; }
    }

    [AstXNameBinding("DimensionProcessingConfiguration")]
    public partial class AstDimensionProcessingConfigurationNode : AstProcessingConfigurationNode
    {
        public AstDimensionProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// DimensionId names the dimension inside the database given by DatabaseId.
        /// </summary>
        [AstXNameBinding("DimensionId")]
        public string DimensionId { get; set; }

        [AstXNameBinding("ProcessingOption")]
        public DimensionProcessingOption ProcessingOption { get; set; }
    }

    [AstXNameBinding("CubeProcessingConfiguration")]
    public partial class AstCubeProcessingConfigurationNode : AstProcessingConfigurationNode
    {
        public AstCubeProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// CubeId names the cube inside the database given by DatabaseId.
        /// </summary>
        [AstXNameBinding("CubeId")]
        public string CubeId { get; set; }

        [AstXNameBinding("ProcessingOption")]
        public CubeProcessingOption ProcessingOption { get; set; }
    }

    [AstXNameBinding("MeasureGroupProcessingConfiguration")]
    public partial class AstMeasureGroupProcessingConfigurationNode : AstProcessingConfigurationNode
    {
        public AstMeasureGroupProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// The measure group is identified by its cube's ID plus its own.
        /// </summary>
        [AstXNameBinding("CubeId")]
        public string CubeId { get; set; }

        [AstXNameBinding("MeasureGroupId")]
        public string MeasureGroupId { get; set; }

        [AstXNameBinding("ProcessingOption")]
        public MeasureGroupProcessingOption ProcessingOption { get; set; }
    }

    [AstXNameBinding("PartitionProcessingConfiguration")]
    public partial class AstPartitionProcessingConfigurationNode : AstProcessingConfigurationNode
    {
        public AstPartitionProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Three IDs chain cube, measure group and partition. The option reuses
        /// MeasureGroupProcessingOption, so a partition can take ProcessAdd but not
        /// ProcessStructure.
        /// </summary>
        [AstXNameBinding("CubeId")]
        public string CubeId { get; set; }

        [AstXNameBinding("MeasureGroupId")]
        public string MeasureGroupId { get; set; }

        [AstXNameBinding("PartitionId")]
        public string PartitionId { get; set; }

        [AstXNameBinding("ProcessingOption")]
        public MeasureGroupProcessingOption ProcessingOption { get; set; }
    }

    [AstXNameBinding("MiningStructureProcessingConfiguration")]
    public partial class AstMiningStructureProcessingConfigurationNode : AstProcessingConfigurationNode
    {
        public AstMiningStructureProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// MiningStructureId names the structure inside the database given by DatabaseId.
        /// </summary>
        [AstXNameBinding("MiningStructureId")]
        public string MiningStructureId { get; set; }

        [AstXNameBinding("ProcessingOption")]
        public MiningStructureProcessingOption ProcessingOption { get; set; }
    }

    [AstXNameBinding("MiningModelProcessingConfiguration")]
    public partial class AstMiningModelProcessingConfigurationNode : AstProcessingConfigurationNode
    {
        public AstMiningModelProcessingConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("MiningStructureId")]
        public string MiningStructureId { get; set; }

        [AstXNameBinding("MiningModelId")]
        public string MiningModelId { get; set; }

        /// <summary>
        /// Typed as DatabaseProcessingOption, so only ProcessDefault, ProcessFull and ProcessClear
        /// can be set for a mining model.
        /// </summary>
        [AstXNameBinding("ProcessingOption")]
        public DatabaseProcessingOption ProcessingOption { get; set; }
    }

    [AstXNameBinding("ErrorConfiguration")]
    public partial class AstErrorConfigurationNode : AstNode
    {
        /// <summary>
        /// No setting has an initializer. An empty error configuration therefore has KeyErrorLimit
        /// 0 and no log file, converts key errors to unknown, stops processing at the limit, and
        /// ignores all four error kinds.
        /// </summary>
        public AstErrorConfigurationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// A long, so the limit can exceed the int range.
        /// </summary>
        [AstXNameBinding("KeyErrorLimit")]
        public long KeyErrorLimit { get; set; }

        [AstXNameBinding("KeyErrorLogFile")]
        public string KeyErrorLogFile { get; set; }

        [AstXNameBinding("KeyErrorAction")]
        public ErrorConfigurationKeyErrorAction KeyErrorAction { get; set; }

        [AstXNameBinding("KeyErrorLimitAction")]
        public ErrorConfigurationKeyErrorLimitAction KeyErrorLimitAction { get; set; }

        [AstXNameBinding("KeyNotFound")]
        public ErrorConfigurationKeyNotFound KeyNotFound { get; set; }

        [AstXNameBinding("KeyDuplicate")]
        public ErrorConfigurationKeyDuplicate KeyDuplicate { get; set; }

        [AstXNameBinding("NullKeyConvertedToUnknown")]
        public ErrorConfigurationNullKeyConvertedToUnknown NullKeyConvertedToUnknown { get; set; }

        [AstXNameBinding("NullKeyNotAllowed")]
        public ErrorConfigurationNullKeyNotAllowed NullKeyNotAllowed { get; set; }
    }
}
