/*
 * Models a perspective as a named list of perspective tables, each of which names a model table
 * and lists the columns, measures and hierarchies that the perspective shows. Both types write
 * their JSON in the same order: the annotations and the name from the base classes, then each list
 * in a fixed order. Empty lists are left out unless empty collections are requested, and the
 * entries are written by the shared list writer.
 */
using System.Collections.Generic;
using System.Text;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>A perspective: the tables, and within them the objects, it shows.</summary>
    public class Perspective : NamedItem
    {
        public Perspective(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The tables collection is parented to this perspective, so each perspective table's
            // parent chain leads back here.
            Tables = new VulcanCollection<PerspectiveTable>() { ParentItem = this, PropertyName = "Tables" };
        }

        /// <summary>
        /// The XML binding name is the singular "Table", while the property is Tables.
        /// </summary>
        [AstXNameBinding("Table", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<PerspectiveTable> Tables { get; private set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The tables come after the name, so a perspective with no tables writes only its
            // annotations and name.
            AppendJsonList(builder, ref includeLeadingComma, "Tables", Tables, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        }
    }

    /// <summary>A table of a perspective, named as in the model, with the columns, measures and hierarchies shown.</summary>
    public class PerspectiveTable : NamedItem
    {
        public PerspectiveTable(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // All three collections are parented to this table, each under its own property name,
            // before any entry is added.
            Columns = new VulcanCollection<PerspectiveColumn>() { ParentItem = this, PropertyName = "Columns" };
            Measures = new VulcanCollection<PerspectiveMeasure>() { ParentItem = this, PropertyName = "Measures" };
            Hierarchies = new VulcanCollection<PerspectiveHierarchy>() { ParentItem = this, PropertyName = "Hierarchies" };
        }

        [AstXNameBinding("Columns", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<PerspectiveColumn> Columns { get; private set; }

        [AstXNameBinding("Measures", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<PerspectiveMeasure> Measures { get; private set; }

        [AstXNameBinding("Hierarchies", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<PerspectiveHierarchy> Hierarchies { get; private set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The lists are always written in the order columns, measures, hierarchies, and any
            // empty list is left out without affecting commas.
            AppendJsonList(builder, ref includeLeadingComma, "Columns", Columns, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            AppendJsonList(builder, ref includeLeadingComma, "Measures", Measures, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            AppendJsonList(builder, ref includeLeadingComma, "Hierarchies", Hierarchies, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        }
    }
}
