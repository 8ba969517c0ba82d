using System.Collections.Generic;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Languages.Biml
{
    /// <summary>
    /// The root of the AST built from all documents of a build (the &lt;Biml&gt; elements). Each
    /// root collection is a list property in a part of this partial class, one line each, e.g.
    /// <c>[AstXNameBinding("Connection")] public VulcanCollection&lt;AstConnectionBaseNode&gt; Connections { get; private set; }</c>
    /// parses &lt;Connections&gt;&lt;...Connection .../&gt;&lt;/Connections&gt; under &lt;Biml&gt;.
    /// </summary>
    [AstXNameBinding("Biml")]
    public partial class AstRootNode : AstNode, IRootItem, ISymbolTableProvider, IScopeBoundary
    {
        public AstRootNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
            SymbolTable = new SymbolTable(this);
        }

        public SymbolTable SymbolTable { get; private set; }

        public string ScopedName
        {
            get { return null; }
        }

        public IEnumerable<IReferenceableItem> ImportedScopeChildren
        {
            get { return null; }
        }
    }
}
