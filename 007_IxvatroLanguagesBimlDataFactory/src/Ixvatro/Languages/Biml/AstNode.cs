namespace Ixvatro.Languages.Biml
{
    /// <summary>The base of every Biml AST node (filled by the front-end issue).</summary>
    public abstract partial class AstNode
    {
    }
}
