/*
 * Gives the numbers SSIS writes in package XML for package, task, variable, data type and
 * maintenance plan settings, along with the XML namespaces of DTS and of task data. A stored
 * number is cast to one of these enums, so each member's value has to equal what SSIS stores, or
 * the cast lands on an unnamed value. Where a member name cannot match its Biml counterpart, a
 * Description attribute carries the Biml name instead. Some namespaces are reachable under two
 * names: Ns.DtsSqlTask is built from SsisNamespaces.SqlTask, and DtsConstants.XmlNamespace holds
 * the DTS namespace text as a plain string.
 */
using System.Xml.Linq;

namespace Ixvatro.Biml.SsisEmitter.Model
{
    // The values SSIS stores in package XML. Translators map them to the Biml enums of the same
    // member names (Utility.ConvertSsisPropertyToBiml), so the names follow the Biml enums.

    public enum SsisProtectionLevel
    {
        DontSaveSensitive = 0,
        EncryptSensitiveWithUserKey = 1,
        EncryptSensitiveWithPassword = 2,
        EncryptAllWithPassword = 3,
        EncryptAllWithUserKey = 4,
        ServerStorage = 5,
    }

    public enum SsisPackagePriorityClass
    {
        Default = 0,
        Idle = 1,
        BelowNormal = 2,
        Normal = 3,
        AboveNormal = 4,
    }

    public enum SsisCheckpointUsage
    {
        Never = 0,
        IfExists = 1,
        Always = 2,
    }

    /// <summary>
    /// None sits at -1, outside the 0 to 2 results it shares with SsisExecResult, so "no forced
    /// result" never collides with Success at 0.
    /// </summary>
    public enum SsisForceExecutionResult
    {
        None = -1,
        Success = 0,
        Failure = 1,
        Completion = 2,
    }

    /// <summary>
    /// Each level is 16 times the one before it (16, 256, 4096 and so on up to 16777216), and
    /// Unspecified at -1 stands apart from that sequence; a stored number between these steps has
    /// no member.
    /// </summary>
    public enum SsisIsolationLevel
    {
        Unspecified = -1,
        Chaos = 16,
        ReadUncommitted = 256,
        ReadCommitted = 4096,
        RepeatableRead = 65536,
        Serializable = 1048576,
        Snapshot = 16777216,
    }

    public enum SsisTransactionOption
    {
        NotSupported = 0,
        Supported = 1,
        Required = 2,
    }

    public enum SsisPrecedenceEvaluationOperation
    {
        Expression = 1,
        Constraint = 2,
        ExpressionAndConstraint = 3,
        ExpressionOrConstraint = 4,
    }

    public enum SsisExecResult
    {
        Success = 0,
        Failure = 1,
        Completion = 2,
        Canceled = 3,
    }

    /// <summary>
    /// Each indirect kind is its direct kind plus 5: XmlFile 1 pairs with IndirectXmlFile 6, and
    /// SqlServerTable 5 pairs with IndirectSqlServerTable 10.
    /// </summary>
    public enum SsisConfigurationType
    {
        XmlFile = 1,
        EnvironmentVariable = 2,
        RegistryEntry = 3,
        ParentVariable = 4,
        SqlServerTable = 5,
        IndirectXmlFile = 6,
        IndirectEnvironmentVariable = 7,
        IndirectRegistryEntry = 8,
        IndirectParentVariable = 9,
        IndirectSqlServerTable = 10,
    }

    /// <summary>The XML namespaces of task data inside DTS:ObjectData.</summary>
    public static class SsisNamespaces
    {
        public static readonly XNamespace SqlTask = "www.microsoft.com/sqlserver/dts/tasks/sqltask";
        public static readonly XNamespace SendmailTask = "www.microsoft.com/sqlserver/dts/tasks/sendmailtask";
    }
}

namespace Ixvatro.Biml.SsisEmitter
{
    /// <summary>Task data namespaces as the maintenance and message queue translators name them.</summary>
    public static class Ns
    {
        /// <summary>
        /// Built from SsisNamespaces.SqlTask, so both names always give the same namespace.
        /// </summary>
        public static readonly XNamespace DtsSqlTask = Model.SsisNamespaces.SqlTask;
        public static readonly XNamespace DtsMessageQueue = "www.microsoft.com/sqlserver/dts/tasks/messagequeuetask";
    }
}

namespace Ixvatro.Biml.SsisEmitter.Model.ControlFlow
{
    /// <summary>A variable's or parameter's type, numbered as System.TypeCode (package parameters and Project.params store these numbers; variable values are read from their VARTYPE).</summary>
    public enum SsisVariableDataType
    {
        Empty = 0,
        Object = 1,
        Boolean = 3,
        Char = 4,
        SByte = 5,
        Byte = 6,
        Int16 = 7,
        Int32 = 9,
        UInt32 = 10,
        Int64 = 11,
        UInt64 = 12,
        Single = 13,
        Double = 14,
        Decimal = 15,
        DateTime = 16,
        String = 18,
        /// <summary>
        /// 135 lies outside the TypeCode numbers above and is the same number as
        /// SsisDataType.DT_DBTIMESTAMP.
        /// </summary>
        DBTimeStamp = 135,
    }

    /// <summary>Integration Services data types (DT_*), numbered as SSIS stores them.</summary>
    public enum SsisDataType
    {
        NotSet = -1,
        Empty = 0,
        DT_I2 = 2,
        DT_I4 = 3,
        DT_R4 = 4,
        DT_R8 = 5,
        DT_CY = 6,
        DT_DATE = 7,
        DT_BSTR = 8,
        DT_BOOL = 11,
        Variant = 12,
        DT_DECIMAL = 14,
        DT_I1 = 16,
        DT_UI1 = 17,
        DT_UI2 = 18,
        DT_UI4 = 19,
        DT_I8 = 20,
        DT_UI8 = 21,
        DT_FILETIME = 64,
        DT_GUID = 72,
        DT_BYTES = 128,
        DT_STR = 129,
        DT_WSTR = 130,
        DT_NUMERIC = 131,
        DT_DBDATE = 133,
        DT_DBTIME = 134,
        DT_DBTIMESTAMP = 135,
        DT_DBTIME2 = 145,
        DT_DBTIMESTAMPOFFSET = 146,
        DT_NTEXT = 301,
        DT_TEXT = 302,
        DT_IMAGE = 303,
        DT_DBTIMESTAMP2 = 304,
        /// <summary>
        /// NText aliases 301; EnumTranslator.Convert looks at every name a value has, so a target
        /// enum that names it either DT_NTEXT or NText still matches.
        /// </summary>
        NText = DT_NTEXT,
    }

    /// <summary>The result set of an Execute SQL task as SSIS stores it; the descriptions are the Biml names.</summary>
    public enum SsisExecuteSqlResultSetType
    {
        /// <summary>
        /// A stored 3 reads as ResultSetType_Rowset and is written to Biml as Full, because the
        /// member names themselves match no Biml name.
        /// </summary>
        [System.ComponentModel.Description("None")]
        ResultSetType_None = 1,
        [System.ComponentModel.Description("SingleRow")]
        ResultSetType_SingleRow = 2,
        [System.ComponentModel.Description("Full")]
        ResultSetType_Rowset = 3,
        [System.ComponentModel.Description("Xml")]
        ResultSetType_XML = 4,
    }

    public enum SsisMaintenancePlanDatabaseSelectionType
    {
        None = 0,
        All = 1,
        System = 2,
        User = 3,
        Specific = 4,
    }

    public enum SsisMaintenancePlanObjectSelectionType
    {
        Invalid = -1,
        TableView = 0,
        Table = 1,
        View = 2,
    }

    public enum SsisUpdateStatisticsType
    {
        All = 0,
        ColumnsOnly = 1,
        IndexesOnly = 2,
    }
}

namespace Ixvatro.Biml.SsisImporter.ConnectionTranslator
{
    public static class DtsConstants
    {
        /// <summary>
        /// The same text as DtsObject.Dts, kept as a const string so it can appear where only
        /// constants are allowed, such as attribute arguments or case labels.
        /// </summary>
        public const string XmlNamespace = "www.microsoft.com/SqlServer/Dts";
    }
}
