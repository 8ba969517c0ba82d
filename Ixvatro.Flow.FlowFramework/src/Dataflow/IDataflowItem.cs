namespace Ixvatro.Flow.FlowFramework.Dataflow
{
    /// <summary>An item of a flow graph (a task of a container, a transformation of a data flow), ordered by the paths between items.</summary>
    public interface IDataflowItem
    {
    }
}
