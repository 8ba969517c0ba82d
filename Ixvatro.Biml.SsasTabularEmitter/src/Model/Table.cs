/*
 * Models a tabular table, its optional calculation group, and hierarchy levels, each with its own
 * JSON writer. A table writes its scalar properties first, then the calculation group as a nested
 * object, then its four lists in the order columns, partitions, measures and hierarchies. Scalar
 * properties are left out when at their defaults: null strings always, false and zero unless
 * default values are requested. A level's ordinal is always written, even when it is zero.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Online;

namespace Ixvatro.Biml.SsasTabularEmitter.Model
{
    /// <summary>
    /// A model table: its columns, partitions, measures and hierarchies, and for a calculation
    /// group table the group itself.
    /// </summary>
    public class Table : NamedItem
    {
        public Table(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // Each collection is parented to this table under its property name before any entry
            // is added.
            Columns = new VulcanCollection<Column>() { ParentItem = this, PropertyName = "Columns" };
            Partitions = new VulcanCollection<Partition>() { ParentItem = this, PropertyName = "Partitions" };
            Measures = new VulcanCollection<Measure>() { ParentItem = this, PropertyName = "Measures" };
            Hierarchies = new VulcanCollection<Hierarchy>() { ParentItem = this, PropertyName = "Hierarchies" };
        }

        [AstXNameBinding("DataCategory")]
        public string DataCategory { get; set; }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        /// <summary>
        /// The default is false, and false is written only when default values are requested.
        /// </summary>
        [AstXNameBinding("IsHidden")]
        public bool IsHidden { get; set; }

        [AstXNameBinding("Column", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<Column> Columns { get; private set; }

        [AstXNameBinding("Partition", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<Partition> Partitions { get; private set; }

        [AstXNameBinding("Measure", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<Measure> Measures { get; private set; }

        [AstXNameBinding("Hierarchy", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<Hierarchy> Hierarchies { get; private set; }

        /// <summary>
        /// For an ordinary table the calculation group stays null and is not written.
        /// </summary>
        [AstXNameBinding("CalculationGroup")]
        public CalculationGroup CalculationGroup { get; set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A null data category or description is left out even when null values are requested.
            if (DataCategory != null)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "DataCategory", "\"" + DataCategory.JsonEscape() + "\"");
            }

            if (Description != null)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "Description", "\"" + Description.JsonEscape() + "\"");
            }

            // A hidden table always writes "isHidden": true; a visible one writes "isHidden":
            // false only when default values are requested.
            if (IsHidden || includeDefaultValues)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "IsHidden", IsHidden ? "true" : "false");
            }

            if (CalculationGroup != null)
            {
                // The opening brace is passed as the value so that the group's name gets the usual
                // comma handling.
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "CalculationGroup", "{");
                // The group's properties start a new object, so a fresh flag set to false keeps
                // the first of them from taking a comma; the outer flag is already true.
                bool innerLeadingComma = false;
                // No override properties are passed on to the group.
                CalculationGroup.GetJson(builder, null, ref innerLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
                // The brace ends the group object, and the outer flag stays true for the lists
                // that follow.
                builder.AppendLine("}");
            }

            // The lists come after the scalars and the group; each empty list is skipped unless
            // empty collections are requested.
            AppendJsonList(builder, ref includeLeadingComma, "Columns", Columns, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            AppendJsonList(builder, ref includeLeadingComma, "Partitions", Partitions, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            AppendJsonList(builder, ref includeLeadingComma, "Measures", Measures, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            AppendJsonList(builder, ref includeLeadingComma, "Hierarchies", Hierarchies, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        }
    }

    /// <summary>The calculation group of a calculation group table: its precedence and items.</summary>
    public class CalculationGroup : AstNode
    {
        public CalculationGroup(IFrameworkItem parentItem)
            : base(parentItem)
        {
            // The item list is parented to the group, so each calculation item's parent chain
            // leads back to this group.
            CalculationItems = new VulcanCollection<CalculationItem>() { ParentItem = this, PropertyName = "CalculationItems" };
        }

        [AstXNameBinding("Precedence")]
        public int Precedence { get; set; }

        [AstXNameBinding("CalculationItem", PropertyRole.Normal, SchemaType.Complex, true)]
        public VulcanCollection<CalculationItem> CalculationItems { get; private set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // A precedence of 0 is left out unless default values are requested; 10 gives
            // "precedence": 10, formatted with invariant culture so no separators appear.
            if (Precedence != 0 || includeDefaultValues)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "Precedence", Precedence.ToString(CultureInfo.InvariantCulture));
            }

            // The calculation items come after the precedence, and the list is written only when
            // it has items or empty collections are requested.
            AppendJsonList(builder, ref includeLeadingComma, "CalculationItems", CalculationItems, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
        }
    }

    /// <summary>A level of a hierarchy: the column it shows and its place from the top (0).</summary>
    public class Level : NamedItem
    {
        public Level(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Description")]
        public string Description { get; set; }

        /// <summary>
        /// The column is given by name as a plain string, not as a link to a Column node.
        /// </summary>
        [AstXNameBinding("Column")]
        public string Column { get; set; }

        /// <summary>
        /// Per the class summary, the ordinal counts from 0 at the top level of the hierarchy.
        /// </summary>
        [AstXNameBinding("Ordinal")]
        public int Ordinal { get; set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            // The ordinal is written unconditionally, so a top level still shows "ordinal": 0;
            // unlike other numbers here, it ignores the default-values option.
            AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "Ordinal", Ordinal.ToString(CultureInfo.InvariantCulture));
            // Column and description are written only when set, after the ordinal, and the
            // null-values option does not change this.
            if (Column != null)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "Column", "\"" + Column.JsonEscape() + "\"");
            }

            if (Description != null)
            {
                AppendJsonValue(builder, ref includeLeadingComma, camelCaseNames, "Description", "\"" + Description.JsonEscape() + "\"");
            }
        }
    }
}
