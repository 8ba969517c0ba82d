/*
 * Adds a ForEach extension that runs an action on every item of any sequence, in order.
 */
using System;
using System.Collections.Generic;

namespace Ixvatro.Biml.SsasTabularEmitter.Translators
{
    public static class Extensions
    {
        #region IEnumerable

        public static void ForEach<T>(this IEnumerable<T> ie, Action<T> action)
        {
            foreach (var i in ie) action(i);
        }

        #endregion
    }
}
