using System;

namespace Ixvatro.Utility.Options
{
    /// <summary>
    /// The command-line option set of the compiler: Mono.Options' parser, with an Add that returns
    /// this type so option lists can be chained.
    /// </summary>
    public class OptionSet : Mono.Options.OptionSet
    {
        public new OptionSet Add(string prototype, string description, Action<string> action)
        {
            base.Add(prototype, description, action);
            return this;
        }
    }
}
