using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Languages.Biml.Connection
{
    public abstract partial class AstConnectionBaseNode
    {
        /// <summary>The SSIS reference path of the connection manager the node stands for.</summary>
        public string RefId
        {
            get { return "Package.ConnectionManagers[" + Name + "]"; }
        }

        /// <summary>The properties an expression on the connection may set (none are listed for imported connections).</summary>
        public IEnumerable<AstPropertyNode> ExpressionProperties
        {
            get { return Enumerable.Empty<AstPropertyNode>(); }
        }
    }

    public partial class AstDbConnectionNode
    {
        public const string ConnectionStringDefaultValue = null;

        public const bool RetainSameConnectionDefaultValue = false;

        [AstXNameBinding("RetainSameConnection")]
        public bool RetainSameConnection { get; set; }
    }
}
