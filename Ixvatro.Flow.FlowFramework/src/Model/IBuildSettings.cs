namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>The settings of the build a root item was read for.</summary>
    public interface IBuildSettings
    {
    }
}
