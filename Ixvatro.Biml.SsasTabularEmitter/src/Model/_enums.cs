/*
 * Declares enumerations of named options for a tabular model. Every member has an explicit integer
 * value except one, which takes its value implicitly. Enums whose lowest member is 1 have no
 * member for 0, so a field of such a type that is never assigned holds a value that matches no
 * name.
 */
namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>
    /// The lowest member is 1, so default(AggregateFunction) is 0, which names no member, and
    /// Enum.IsDefined returns false for it.
    /// </summary>
    public enum AggregateFunction {
      @default = 1,
      none = 2,
      sum = 3,
      min = 4,
      max = 5,
      count = 6,
      average = 7,
      distinctCount = 8
    }

    public enum Alignment {
      @default = 1,
      left = 2,
      right = 3,
      center = 4
    }

    public enum ColumnType {
      data = 1,
      calculated = 2,
      rowNumber = 3,
      calculatedTableColumn = 4
    }

    #pragma warning disable 1591
    public enum CompatibilityLevel {
      C1100 = 0,
      C1200 = 1,
      C1300 = 2
    }
    #pragma warning restore 1591

    public enum CrossFilteringBehavior {
      oneDirection = 1,
      bothDirections = 2,
      automatic = 3
    }

    /// <summary>
    /// Values run from 0 to 17 with 14 unused, so casting 14 to DataCategory gives an unnamed value
    /// whose ToString is "14".
    /// </summary>
    public enum DataCategory {
      unknown = 0,
      time = 1,
      measure = 2,
      other = 3,
      promotion = 4,
      quantitative = 5,
      accounts = 6,
      customers = 7,
      products = 8,
      scenario = 9,
      utility = 10,
      currency = 11,
      rates = 12,
      channel = 13,
      organization = 15,
      billOfMaterials = 16,
      geography = 17
    }

    public enum DataSourceType {
      provider = 1
    }

    /// <summary>
    /// Values are explicit and not consecutive, so a numeric cast must use these exact numbers:
    /// (DataType)6 is int64, while (DataType)7 has no name.
    /// </summary>
    public enum DataType {
      automatic = 1,
      @string = 2,
      int64 = 6,
      @double = 8,
      dateTime = 9,
      @decimal = 10,
      boolean = 11,
      binary = 17,
      unknown = 19,
      variant = 20
    }

    public enum DataViewType {
      full = 0,
      sample = 1,
      sampleAndFull = 2,
      @default = 3
    }

    public enum DateTimeRelationshipBehavior
    {
        dateAndTime = 1,
        /// <summary>
        /// With no initializer, datePartOnly takes the previous value plus one, which is 2.
        /// </summary>
        datePartOnly,
    }

    public enum ImpersonationMode {
      @default = 1,
      impersonateAccount = 2,
      impersonateAnonymous = 3,
      impersonateCurrentUser = 4,
      impersonateServiceAccount = 5,
      impersonateUnattendedAccount = 6
    }

    public enum ModeType {
      import = 0,
      directQuery = 1,
      @default = 2,
      push = 3
    }

    public enum ModelPermission
    {
        read = 0,
        readRefresh = 1,
        refresh = 2,
        administrator =3
    }

    public enum ObjectState {
      ready = 1,
      noData = 3,
      calculationNeeded = 4,
      semanticError = 5,
      evaluationError = 6,
      dependencyError = 7,
      incomplete = 8
    }

    public enum PartitionSourceType {
      query = 1,
      calculated = 2,
      none = 3
    }

    public enum RelationshipEndCardinality {
      none = 0,
      one = 1,
      many = 2
    }

    public enum RelationshipType {
      singleColumn = 1
    }

    /// <summary>
    /// Values run from 0 to 16 with no gaps, so the default value is Char.
    /// </summary>
    public enum TabularSourceProviderType
    {
        Char = 0,
        UnsignedTinyInt = 1,
        Boolean = 2,
        Currency = 3,
        DBDate = 4,
        DBTimeStamp = 5,
        Numeric = 6,
        Single = 7,
        Guid = 8,
        SmallInt = 9,
        Integer = 10,
        BigInt = 11,
        Variant = 12,
        WChar = 13,
        OneFortyFive = 14,
        OneFortyOne = 15,
        OneFortySix = 16
    }

    public enum TranslatedProperty {
      caption = 1,
      description = 2
    }
}
