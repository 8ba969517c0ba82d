using System.Collections.Generic;
using System.Text;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>Writes the items of a JSON array, each item as an object through its GetJson.</summary>
    public static class JsonEmitter
    {
        public static void ProcessJsonPropertyList<T>(this StringBuilder builder, bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections, IEnumerable<T> items)
        {
            // The callers write the brackets around the list; items are the objects between them.
            foreach (var item in items)
            {
                builder.Append(includeLeadingComma ? ",{" : "{");
                var getJson = item.GetType().GetMethod("GetJson", new[] { typeof(StringBuilder), typeof(Dictionary<string, string>), typeof(bool).MakeByRefType(), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool) });
                getJson?.Invoke(item, new object[] { builder, null, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections });
                builder.AppendLine("}");
                includeLeadingComma = true;
            }
        }
    }
}
