namespace Ixvatro.Biml
{
    /// <summary>Marks the assembly that embeds the Biml resources, among them the default phase workflows (Ixvatro.Biml.BimlPhaseWorkflows.xml).</summary>
    public static class BimlResourcesRoot
    {
    }
}
