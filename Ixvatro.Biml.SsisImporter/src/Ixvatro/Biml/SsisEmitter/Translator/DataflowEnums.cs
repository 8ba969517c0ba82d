using System;
using System.Linq;

namespace Ixvatro.Biml.SsisEmitter.Translator
{
    /// <summary>The AccessMode of OLE DB and ADO.NET sources, as SSIS stores it.</summary>
    public enum AccessMode
    {
        OpenRowset = 0,
        OpenRowsetFromVariable = 1,
        SqlCommand = 2,
        Query = SqlCommand,
        QueryFromVariable = 3,
    }

    /// <summary>
    /// The AccessMode of OLE DB destinations, as SSIS stores it: a table, a table named by a
    /// variable, a command, and the fast-load (bulk insert) forms of the first two.
    /// </summary>
    public enum DestinationAccessMode
    {
        OpenRowset = 0,
        OpenRowsetFromVariable = 1,
        SqlCommand = 2,
        FastLoad = 3,
        BulkInsert = FastLoad,
        FastLoadIfContraintsCanBeIgnored = 4,
        OpenRowsetFromFastLoad = FastLoadIfContraintsCanBeIgnored,
    }

    public enum OdbcAccessMode
    {
        Table = 0,
        SQLCommand = 1,
    }

    /// <summary>The OLE DB DBPARAMFLAGS of a command parameter.</summary>
    [Flags]
    public enum DbParamFlagsEnum
    {
        DBPARAMFLAGS_ISINPUT = 0x1,
        DBPARAMFLAGS_ISOUTPUT = 0x2,
        DBPARAMFLAGS_ISSIGNED = 0x10,
        DBPARAMFLAGS_ISNULLABLE = 0x40,
        DBPARAMFLAGS_ISLONG = 0x80,
        DBPARAMFLAGS_ISBINARY = 0x100,
    }

    /// <summary>Converts between an SSIS enum and the Biml enum of the same member names.</summary>
    public static class EnumTranslator
    {
        /// <summary>
        /// The member of <typeparamref name="TTo"/> named as <paramref name="value"/>; where the
        /// value has several names (RD_FailComponent and FailComponent), the first one
        /// <typeparamref name="TTo"/> has. A value with no such name keeps its number.
        /// </summary>
        public static TTo Convert<TFrom, TTo>(TFrom value)
        {
            var names = Enum.GetNames(typeof(TFrom)).Where(i => Equals(Enum.Parse(typeof(TFrom), i), value));
            var name = names.FirstOrDefault(i => Enum.GetNames(typeof(TTo)).Contains(i, StringComparer.OrdinalIgnoreCase));
            return name != null ? (TTo)Enum.Parse(typeof(TTo), name, true) : (TTo)Enum.ToObject(typeof(TTo), System.Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}

namespace Ixvatro.Biml.SsisEmitter.Model
{
    /// <summary>Character mappings of the character map transformation (Windows LCMAP_* flags).</summary>
    [System.Flags]
    public enum SsisCharacterMappingOptions
    {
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

    public enum SsisMergeJoinType
    {
        FullOuterJoin = 0,
        LeftOuterJoin = 1,
        InnerJoin = 2,
    }

    public enum SsisFuzzyLookupMatchIndexOption
    {
        ReuseExistingIndex = 0,
        GenerateNewIndex = 1,
        GenerateAndPersistNewIndex = 2,
        GenerateAndMaintainNewIndex = 3,
    }

    public enum SsisRawFileWriteOption
    {
        Create = 0,
        CreateOnce = 1,
        Append = 2,
        TruncateAndAppend = 3,
    }

    /// <summary>The package format versions the data-flow translators tell apart.</summary>
    public static class DtsVersion
    {
        /// <summary>From this version on, pipeline objects are named by refId rather than by numeric ID.</summary>
        public const Ixvatro.Languages.Biml.Platform.SsisVersion SsisVersion2012 = Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2012;
    }
}

namespace Ixvatro.Biml.SsisEmitter.Model.Dataflow
{
    /// <summary>Names of component custom properties the translators read.</summary>
    public static class CustomPropertyNames
    {
        public const string IsDefaultOut = "IsDefaultOut";
        public const string CacheColumnName = "CacheColumnName";
        public const string MapFlags = "MapFlags";
        public const string TreatDuplicateKeysAsError = "TreatDuplicateKeysAsError";
    }
}

namespace Ixvatro.Biml.SsisImporter
{
    public static class Features
    {
        /// <summary>The SSIS versions as numbers comparable with SsisVersion's.</summary>
        public enum ComponentVersion
        {
            V2012 = (int)Ixvatro.Languages.Biml.Platform.SsisVersion.Ssis2012,
        }
    }
}
