using System;

namespace Ixvatro.Flow.FlowFramework.Markup
{
    /// <summary>Marks a property whose changes are bookkeeping (e.g. IsXExplicitlySet), not edits an undo would revert.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class AstUndoIneligiblePropertyAttribute : Attribute
    {
    }
}
