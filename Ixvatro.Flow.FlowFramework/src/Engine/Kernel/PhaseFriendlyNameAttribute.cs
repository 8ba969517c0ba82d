using System;

namespace Ixvatro.Flow.FlowFramework.Engine.Kernel
{
    /// <summary>The name under which a workflow file refers to a phase class.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PhaseFriendlyNameAttribute : Attribute
    {
        public PhaseFriendlyNameAttribute(string friendlyName)
        {
            FriendlyName = friendlyName;
        }

        public string FriendlyName { get; private set; }
    }
}
