/*
 * A bit-flag set for framework items; only the empty value None is declared.
 */
using System;

namespace Ixvatro.Flow.FlowFramework.Model
{
    [Flags]
    public enum FrameworkItemFlags
    {
        None = 0,
    }
}
