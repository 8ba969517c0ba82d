namespace Ixvatro.Languages.Biml.DataFactory
{
    /// <summary>A linked service that connects by connection string.</summary>
    public interface IAstAdfConnectionStringLinkedServiceBaseNode
    {
    }
}
