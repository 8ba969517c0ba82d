using System.ComponentModel;

namespace Ixvatro.Languages.Biml.Tabular
{
    /// <summary>Data types of tabular columns and measures; the emitter writes them camel-cased.</summary>
    public enum TabularDataType
    {
        Automatic,
        String,
        Int64,
        Double,
        DateTime,
        Decimal,
        Boolean,
        Binary,
        Variant,
        Table,
    }

    /// <summary>Compatibility levels of a tabular model; the value is the level written to the .bim.</summary>
    public enum TabularCompatibilityLevel
    {
        Unspecified = 0,
        Sql2016 = 1200,
        Sql2017 = 1400,
        Sql2019 = 1500,
        Sql2022 = 1600,
    }

    public enum TabularColumnAlignment
    {
        Default,
        Left,
        Right,
        Center,
    }

    public enum TabularColumnSummarizeBy
    {
        Default,
        None,
        Sum,
        Min,
        Max,
        Count,
        Average,
        DistinctCount,
    }

    public enum TabularPartitionDataView
    {
        Default,
        Full,
        Sample,
    }

    public enum TabularRelationshipCardinality
    {
        OneToMany,
        OneToOne,
        ManyToMany,
    }

    public enum TabularRelationshipFilterDirection
    {
        Single,
        Both,
    }

    /// <summary>Whether a column's relationship is taken from the foreign key of its source column.</summary>
    public enum InferRelationshipMode
    {
        None,
        ForeignKey,
    }

    public enum TabularModelPermissionLevel
    {
        None,
        Read,
        ReadRefresh,
        Refresh,
        Administrator,
    }

    /// <summary>KPI graphics; the description is the name the .bim uses.</summary>
    public enum TabularKpiStatusGraphic
    {
        [Description("Traffic Light")]
        TrafficLight,
        [Description("Road Signs")]
        RoadSigns,
        [Description("Gauge - Ascending")]
        GaugeAscending,
        [Description("Three Circles Colored")]
        ThreeCirclesColored,
        [Description("Three Symbols Uncircled Colored")]
        ThreeSymbolsUncircledColored,
        [Description("Shapes")]
        Shapes,
    }
}
