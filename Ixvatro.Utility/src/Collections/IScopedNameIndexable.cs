namespace Ixvatro.Utility.Collections
{
    /// <summary>An item a list can be indexed by through its scoped name.</summary>
    public interface IScopedNameIndexable
    {
        string ScopedName { get; }
    }
}
