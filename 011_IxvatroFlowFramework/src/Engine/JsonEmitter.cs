using System.Collections.Generic;
using System.Text;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>Writes a list of model items as a JSON array, each item through its GetJson.</summary>
    public static class JsonEmitter
    {
        public static void ProcessJsonPropertyList<T>(this StringBuilder builder, bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections, IEnumerable<T> items)
        {
            builder.Append(includeLeadingComma ? ",[" : "[");
            var first = true;
            foreach (var item in items)
            {
                builder.Append(first ? "{" : ",{");
                var getJson = item.GetType().GetMethod("GetJson", new[] { typeof(StringBuilder), typeof(bool).MakeByRefType(), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool), typeof(bool) });
                getJson?.Invoke(item, new object[] { builder, false, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections });
                builder.Append("}");
                first = false;
            }

            builder.Append("]");
        }
    }
}
