using System.Data;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml.Transformation
{
    /// <summary>What every column of a data flow (and of a cache or raw file format) has; the data-flow part adds to it.</summary>
    public abstract partial class AstDataflowColumnBaseNode : AstNamedNode
    {
        protected AstDataflowColumnBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const int LengthDefaultValue = 0;

        public const int PrecisionDefaultValue = 0;

        public const int ScaleDefaultValue = 0;

        public const int CodePageDefaultValue = 0;

        [AstXNameBinding("DataType")]
        public DbType DataType { get; set; } = DbType.AnsiString;

        [AstXNameBinding("Length")]
        public int Length { get; set; }

        [AstXNameBinding("Precision")]
        public int Precision { get; set; }

        [AstXNameBinding("Scale")]
        public int Scale { get; set; }

        [AstXNameBinding("CodePage")]
        public int CodePage { get; set; }
    }
}
