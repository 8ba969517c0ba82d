/*
 * Converts calculation groups from the Biml tabular model into emitter model tables. The list
 * overload works out each group's effective precedence and appends the resulting table to
 * model.Tables. The single-group overload builds the table itself: a CalculationGroup holding the
 * items, then either the declared columns or one default string column, then a single import
 * partition whose source type marks it as a calculation group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.SsasTabularEmitter.Model;
using Ixvatro.Languages.Biml.Tabular;

namespace Ixvatro.Biml.SsasTabularEmitter.Translators
{
    internal class CalculationGroupTranslator
    {
        /// <summary>
        /// Does nothing for a null or empty list; otherwise model.Tables gains one table per group,
        /// in the list's order.
        /// </summary>
        public static void Translate(
            AstTabularModelNode astTabularModel,
            Model.Model model, 
            IList<AstTabularCalculationGroupNode> astCalculationGroups)
        {
            if (astCalculationGroups != null && astCalculationGroups.Count > 0)
            {
                // Taken once before the loop and then advanced, so groups left at the default get
                // fresh values above every precedence in the list; example: with precedences 5,
                // default and default, and a default below 5, the groups end up with 5, 6 and 7.
                var maxPrecedence = astCalculationGroups.Max(x => x.Precedence);

                foreach (var astCalculationGroup in astCalculationGroups)
                {
                    var precedence = astCalculationGroup.Precedence;
                    
                    // A lone group keeps the default value unchanged; a default is replaced only
                    // when there are two or more groups, which keeps defaulted groups distinct
                    // from each other and from explicit values.
                    if (precedence == AstTabularCalculationGroupNode.PrecedenceDefaultValue && astCalculationGroups.Count > 1)
                    {
                        // Partial precedence support
                        // Increment the precedence counter
                        precedence = ++maxPrecedence;
                    }

                    var modelTable = CalculationGroupTranslator.Translate(astTabularModel, model, astCalculationGroup, precedence);
                    model.Tables.Add(modelTable);
                }
            }
        }

        /// <summary>
        /// Builds the table but does not add it to model.Tables, which the caller does; the
        /// precedence argument is used as given rather than read from the node.
        /// </summary>
        public static Table Translate(
            AstTabularModelNode astTabularModel, 
            Model.Model model, 
            AstTabularCalculationGroupNode astCalculationGroup,
            int precedence)
        {
            var modelTable = new Model.Table(model);

            modelTable.Name = astCalculationGroup.Name;
            modelTable.Description = astCalculationGroup.Description;

            var modelCalculationGroup = new Model.CalculationGroup(modelTable);
            modelTable.CalculationGroup = modelCalculationGroup;

            modelCalculationGroup.Precedence = precedence;

            foreach (var astCalcItem in astCalculationGroup.CalculationItems)
            {
                var modelCalcItem = new Model.CalculationItem(modelCalculationGroup);

                modelCalcItem.Name = astCalcItem.Name;
                modelCalcItem.Description = astCalcItem.Description;
                modelCalcItem.Expression = astCalcItem.Expression;
                modelCalcItem.FormatString = astCalcItem.FormatString;
                modelCalcItem.Ordinal = astCalcItem.Ordinal;

                modelCalculationGroup.CalculationItems.Add(modelCalcItem);
            }

            // Declared columns replace the default column entirely, and blank SourceColumn or
            // SortByColumn values are left unset rather than copied.
            if (astCalculationGroup.Columns.Any())
            {
                foreach (var astCalcGroupColumn in astCalculationGroup.Columns)
                {
                    var modelCalcGroupColumn = new Model.Column(modelTable);

                    modelCalcGroupColumn.Name = astCalcGroupColumn.Name;
                    // ToCamelCase lowercases only the first character, so a DataType that prints
                    // as DateTime becomes dateTime.
                    modelCalcGroupColumn.DataType = ToCamelCase(astCalcGroupColumn.DataType.ToString());

                    if (!string.IsNullOrWhiteSpace(astCalcGroupColumn.SourceColumn))
                    {
                        modelCalcGroupColumn.SourceColumn = astCalcGroupColumn.SourceColumn;
                    }

                    if (!string.IsNullOrWhiteSpace(astCalcGroupColumn.SortByColumn))
                    {
                        modelCalcGroupColumn.SortByColumn = astCalcGroupColumn.SortByColumn;
                    }

                    modelTable.Columns.Add(modelCalcGroupColumn);
                }
            }
            else
            {
                // With no declared columns, one string column named by the model's
                // DefaultCalculationGroupColumnName and sourced from Name is created;
                // CultureTranslator accepts column translations for this same name in that case.
                var modelCalcGroupColumn = new Model.Column(modelTable);

                modelCalcGroupColumn.Name = astTabularModel.DefaultCalculationGroupColumnName;
                modelCalcGroupColumn.DataType = "string";
                modelCalcGroupColumn.SourceColumn = "Name";

                modelTable.Columns.Add(modelCalcGroupColumn);
            }

            // Every calculation group table gets exactly one partition, named after the table, in
            // import mode with a calculationGroup source.
            var partition = new Model.Partition(modelTable);
            partition.Name = modelTable.Name;
            partition.Mode = "import";
            partition.Source = new PartitionSource(partition);
            partition.Source.Type = "calculationGroup";

            modelTable.Partitions.Add(partition);

            return modelTable;
        }

        /// <summary>
        /// Needs a non-empty value, since value[0] is read unconditionally.
        /// </summary>
        private static string ToCamelCase(string value)
        {
            return $"{char.ToLowerInvariant(value[0])}{value.Substring(1)}";
        }
    }
}
