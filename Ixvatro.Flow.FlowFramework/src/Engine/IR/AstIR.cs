namespace Ixvatro.Flow.FlowFramework.Engine.IR
{
    /// <summary>The IR after parsing: the documents of the XmlIR it came from plus the root of the AST built from them.</summary>
    public class AstIR : XmlIR
    {
        public AstIR(XmlIR source, object rootItem)
            : base(source)
        {
            RootItem = rootItem;
        }

        public object RootItem { get; private set; }
    }
}
