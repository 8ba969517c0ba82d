/*
 * The contract of an item that exposes a read-only Name.
 */
namespace Ixvatro.Flow.FlowFramework.Model
{
    public interface INamedItem
    {
        string Name { get; }
    }
}
