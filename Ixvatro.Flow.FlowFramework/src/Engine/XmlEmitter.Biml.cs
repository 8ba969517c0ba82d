using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Common;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    /// <summary>Writing model items as one Biml document, each under its root collection.</summary>
    public static partial class XmlEmitter
    {
        /// <summary>
        /// A document &lt;Biml xmlns="..."&gt; holding the items, each inside the element of the
        /// root collection it belongs in (&lt;Connections&gt;, &lt;Packages&gt;, ...), collections in
        /// the order their first item comes. Each item writes itself through its GetBimlFragment.
        /// </summary>
        public static string GetConsolidatedBimlFile(object rootItem, string xmlNamespace, IEnumerable<IFrameworkItem> items)
        {
            var builder = new CulturedStringBuilder();
            builder.AppendLine("<Biml xmlns=\"{0}\">", xmlNamespace);
            foreach (var group in items.GroupBy(i => GetRootCollectionName(rootItem, i)))
            {
                builder.AppendLine(1, "<{0}>", group.Key);
                foreach (var item in group)
                {
                    var getBimlFragment = item.GetType().GetMethod("GetBimlFragment", BindingFlags.Public | BindingFlags.Instance, null, new[] { typeof(CulturedStringBuilder), typeof(int), typeof(bool) }, null);
                    if (getBimlFragment == null)
                    {
                        throw new ArgumentException(item.GetType().Name + " cannot be written as Biml.", "items");
                    }

                    getBimlFragment.Invoke(item, new object[] { builder, 2, false });
                }

                builder.AppendLine(1, "</{0}>", group.Key);
            }

            builder.AppendLine("</Biml>");
            return builder.ToString();
        }

        public static string GetConsolidatedBimlFile(object rootItem, string xmlNamespace, params IFrameworkItem[] items)
        {
            return GetConsolidatedBimlFile(rootItem, xmlNamespace, (IEnumerable<IFrameworkItem>)items);
        }

        /// <summary>
        /// The name of the root's list property whose item type fits the item most closely (an
        /// OleDbConnection goes into Connections, a list of connection bases); null when none fits.
        /// </summary>
        public static string GetRootCollectionName(object rootItem, IFrameworkItem item)
        {
            return rootItem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(i => typeof(IList).IsAssignableFrom(i.PropertyType) && i.PropertyType.IsGenericType && i.PropertyType.GetGenericArguments()[0].IsInstanceOfType(item))
                .OrderBy(i => Depth(item.GetType()) - Depth(i.PropertyType.GetGenericArguments()[0]))
                .Select(i => i.Name)
                .FirstOrDefault();
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (; type != null; type = type.BaseType)
            {
                depth++;
            }

            return depth;
        }
    }
}
