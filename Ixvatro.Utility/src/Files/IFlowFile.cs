namespace Ixvatro.Utility.Files
{
    /// <summary>A source file of a build.</summary>
    public interface IFlowFile
    {
        string FilePath { get; }
    }
}
