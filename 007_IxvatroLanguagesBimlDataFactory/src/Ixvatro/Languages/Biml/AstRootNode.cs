namespace Ixvatro.Languages.Biml
{
    /// <summary>The root of the AST built from all documents of a build (filled by the front-end issue).</summary>
    public partial class AstRootNode : AstNode
    {
    }
}
