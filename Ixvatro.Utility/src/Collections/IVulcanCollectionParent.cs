namespace Ixvatro.Utility.Collections
{
    /// <summary>An object that owns VulcanCollection properties (their ParentItem).</summary>
    public interface IVulcanCollectionParent
    {
    }
}
