using System;

namespace Ixvatro.Languages.Biml.Platform
{
    /// <summary>
    /// How Data Factory objects are emitted: as separate JSON files (Simple) and/or as an ARM
    /// template (Trace); both by default.
    /// </summary>
    [Flags]
    public enum AdfBuildMode
    {
        None = 0,
        MultipleJsonFiles = 1,
        Simple = MultipleJsonFiles,
        ArmTemplate = 2,
        Trace = ArmTemplate,
    }
}
