using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>Writes the items of a JSON array, each item as an object through its GetJson.</summary>
    public static class JsonEmitter
    {
        public static void ProcessJsonPropertyList<T>(this StringBuilder builder, bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections, IEnumerable<T> items)
        {
            // The callers write the brackets around the list; items are the objects between them.
            var first = !includeLeadingComma;
            foreach (var item in items)
            {
                builder.Append(first ? "{" : ",{");
                // The form with override properties first, where a node has it: it hands on to the other.
                var flags = new object[] { includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections };
                var withOverrides = item.GetType().GetMethod("GetJson", new[] { typeof(StringBuilder), typeof(Dictionary<string, string>), typeof(bool).MakeByRefType() }.Concat(Enumerable.Repeat(typeof(bool), 7)).ToArray());
                var plain = item.GetType().GetMethod("GetJson", new[] { typeof(StringBuilder), typeof(bool).MakeByRefType() }.Concat(Enumerable.Repeat(typeof(bool), 7)).ToArray());
                if (withOverrides != null)
                {
                    withOverrides.Invoke(item, new object[] { builder, null, false }.Concat(flags).ToArray());
                }
                else
                {
                    plain?.Invoke(item, new object[] { builder, false }.Concat(flags).ToArray());
                }
                builder.AppendLine("}");
                first = false;
            }
        }
    }
}
