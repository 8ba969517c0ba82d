namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>A read-only view of a root item that shows only the items of the given tier and the tiers before it.</summary>
    public interface ITierFilteredRootItem
    {
        IRootItem RootItem { get; }

        int Tier { get; set; }
    }
}
