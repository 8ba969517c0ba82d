using Ixvatro.BimlStudio.Extensions.SourceControl;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.Extensions.SourceControl
{
    public partial class Tf
    {
        /// <summary>
        /// Serializes commit-history reads across all instances, since the field is static.
        /// </summary>
        private static readonly object _lockObject = new object();
    }
}
