namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>The root of a model tree.</summary>
    public interface IRootItem : IFrameworkItem
    {
    }
}
