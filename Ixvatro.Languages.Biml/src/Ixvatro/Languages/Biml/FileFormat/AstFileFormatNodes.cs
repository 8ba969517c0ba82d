/*
 * Defines the markup model for file formats: a flat-file format with encoding, header, row and
 * locale settings plus its columns, and a raw-file format whose columns are cache columns. Each
 * bound property starts at its matching DefaultValue constant, so an attribute left out of the
 * markup keeps that value. Properties without a constant start at their type's default, zero for
 * numbers and the first member for enums. The Columns collections have only private setters and no
 * initializer here, so callers cannot replace them and they are null until set inside the class.
 */
using System.Data;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Cube;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.FileFormat
{
    /// <summary>
    /// The file-level layout; Mixed has no counterpart in FlatFileColumnType, which describes a
    /// single column.
    /// </summary>
    public enum FlatFileType
    {
        Delimited,
        FixedWidth,
        RaggedRight,
        Mixed,
    }

    /// <summary>
    /// Per-column layout, limited to these two kinds.
    /// </summary>
    public enum FlatFileColumnType
    {
        Delimited,
        FixedWidth,
    }

    public abstract partial class AstFileFormatNode : AstNamedNode
    {
        protected AstFileFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstFlatFileFormatNode : AstFileFormatNode
    {
        public AstFlatFileFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// CodePage and IsUnicode are separate settings; nothing here keeps them consistent with
        /// each other.
        /// </summary>
        public const int CodePageDefaultValue = 1252;
        [AstXNameBinding("CodePage")]
        public int CodePage { get; set; } = CodePageDefaultValue;

        public const bool IsUnicodeDefaultValue = false;
        [AstXNameBinding("IsUnicode")]
        public bool IsUnicode { get; set; } = IsUnicodeDefaultValue;

        /// <summary>
        /// With no initializer this starts as Delimited, the first member of FlatFileType.
        /// </summary>
        [AstXNameBinding("FlatFileType")]
        public FlatFileType FlatFileType { get; set; }

        public const bool ColumnNamesInFirstDataRowDefaultValue = false;
        [AstXNameBinding("ColumnNamesInFirstDataRow")]
        public bool ColumnNamesInFirstDataRow { get; set; } = ColumnNamesInFirstDataRowDefaultValue;

        /// <summary>
        /// The delimiter is held as a name such as "CRLF", not as the characters themselves.
        /// </summary>
        public const string HeaderRowDelimiterDefaultValue = "CRLF";
        [AstXNameBinding("HeaderRowDelimiter")]
        public string HeaderRowDelimiter { get; set; } = HeaderRowDelimiterDefaultValue;

        /// <summary>
        /// Both skip counts start at zero, meaning no rows are skipped unless the markup says so.
        /// </summary>
        public const int HeaderRowsToSkipDefaultValue = 0;
        [AstXNameBinding("HeaderRowsToSkip")]
        public int HeaderRowsToSkip { get; set; } = HeaderRowsToSkipDefaultValue;

        public const int DataRowsToSkipDefaultValue = 0;
        [AstXNameBinding("DataRowsToSkip")]
        public int DataRowsToSkip { get; set; } = DataRowsToSkipDefaultValue;

        public const string RowDelimiterDefaultValue = "CRLF";
        [AstXNameBinding("RowDelimiter")]
        public string RowDelimiter { get; set; } = RowDelimiterDefaultValue;

        /// <summary>
        /// Defaults to null, so a format with no qualifier keeps null rather than an empty string.
        /// </summary>
        public const string TextQualifierDefaultValue = null;
        [AstXNameBinding("TextQualifier")]
        public string TextQualifier { get; set; } = TextQualifierDefaultValue;

        /// <summary>
        /// The default is a member of the Language enum rather than a raw number.
        /// </summary>
        public const Language LocaleDefaultValue = Language.Lcid1033;
        [AstXNameBinding("Locale")]
        public Language Locale { get; set; } = LocaleDefaultValue;

        [AstXNameBinding("Column")]
        public VulcanCollection<AstFlatFileColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstFlatFileColumnNode : AstNamedNode
    {
        public AstFlatFileColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// With no initializer this starts as Delimited, the first member of FlatFileColumnType.
        /// </summary>
        [AstXNameBinding("ColumnType")]
        public FlatFileColumnType ColumnType { get; set; }

        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; }

        /// <summary>
        /// Length, InputLength and MaximumWidth have no default constants and start at zero.
        /// </summary>
        [AstXNameBinding("Length")]
        public int Length { get; set; }

        [AstXNameBinding("InputLength")]
        public int InputLength { get; set; }

        [AstXNameBinding("MaximumWidth")]
        public int MaximumWidth { get; set; }

        /// <summary>
        /// Held as a delimiter name such as "Comma", and set whether or not the column type is
        /// Delimited.
        /// </summary>
        public const string DelimiterDefaultValue = "Comma";
        [AstXNameBinding("Delimiter")]
        public string Delimiter { get; set; } = DelimiterDefaultValue;

        /// <summary>
        /// Precision and Scale both start at zero.
        /// </summary>
        public const int PrecisionDefaultValue = 0;
        [AstXNameBinding("Precision")]
        public int Precision { get; set; } = PrecisionDefaultValue;

        public const int ScaleDefaultValue = 0;
        [AstXNameBinding("Scale")]
        public int Scale { get; set; } = ScaleDefaultValue;

        public const bool TextQualifiedDefaultValue = false;
        [AstXNameBinding("TextQualified")]
        public bool TextQualified { get; set; } = TextQualifiedDefaultValue;

        public const bool FastParseDefaultValue = false;
        [AstXNameBinding("FastParse")]
        public bool FastParse { get; set; } = FastParseDefaultValue;

        public const bool UseBinaryFormatDefaultValue = false;
        [AstXNameBinding("UseBinaryFormat")]
        public bool UseBinaryFormat { get; set; } = UseBinaryFormatDefaultValue;
    }

    public partial class AstRawFileFormatNode : AstFileFormatNode
    {
        public AstRawFileFormatNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Raw-file columns reuse the cache column type, so they carry an index position as well as
        /// data-flow column settings.
        /// </summary>
        [AstXNameBinding("Column")]
        public VulcanCollection<AstCacheColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstCacheColumnNode : AstDataflowColumnBaseNode
    {
        public AstCacheColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Starts at zero for every column unless the markup gives a position.
        /// </summary>
        public const int IndexPositionDefaultValue = 0;
        [AstXNameBinding("IndexPosition")]
        public int IndexPosition { get; set; } = IndexPositionDefaultValue;
    }
}
