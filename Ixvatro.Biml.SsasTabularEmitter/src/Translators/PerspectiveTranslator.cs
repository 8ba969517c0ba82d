/*
 * Builds a tabular perspective from its Biml node by matching each listed table, and each column,
 * measure and hierarchy under it, by name against the tables already in the model. A name that
 * matches nothing is reported to the ValidationReporter as a warning, never as an error, and the
 * entry is still copied into the perspective, so the output keeps every name the node lists. The
 * model's tables must be filled in before this runs, or every table is reported missing.
 */
using System.Linq;
using Ixvatro.Biml.SsasTabularEmitter.Model;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Tabular;

namespace Ixvatro.Biml.SsasTabularEmitter.Translators
{
    /// <summary>
    /// Builds one perspective from the tables already translated into the model, reporting names
    /// that match nothing in the model as warnings; unmatched entries are still emitted.
    /// </summary>
    internal class PerspectiveTranslator
    {
        /// <summary>
        /// Walks the node's tables in order and appends one PerspectiveTable per entry; duplicate
        /// table entries are not merged, and each one yields its own PerspectiveTable.
        /// </summary>
        public static Perspective Translate(AstTabularPerspectiveNode perspectiveNode, Model.Model model, ValidationReporter validationReporter)
        {
            var perspective = new Perspective(model);
            perspective.Name = perspectiveNode.Name;

            foreach (var tableNode in perspectiveNode.Tables)
            {
                // Matching uses ordinal, case-sensitive string equality, and the first table with
                // that name wins; for example, an entry "sales" does not match a model table
                // "Sales".
                var modelTable = model.Tables.FirstOrDefault(t => t.Name == tableNode.Table);

                if (modelTable == null)
                {
                    validationReporter.Report(tableNode, Severity.Warning, $"Tabular table with the name '{perspectiveNode.Name}.{tableNode.Table}' does not exist.", "Specify the name of a table of the model.");
                }

                // The table is built and added whether or not the lookup found it, so an unmatched
                // name still reaches the emitted perspective.
                var perspectiveTable = new PerspectiveTable(perspective);
                perspectiveTable.Name = tableNode.Table;

                // Child names are checked only under a table that was found.
                foreach (var columnNode in tableNode.Columns)
                {
                    // Any stops at the first match and nothing checks for repeats, so a column
                    // listed twice under one table passes twice and is added twice below.
                    if (modelTable != null && !modelTable.Columns.Any(c => c.Name == columnNode.Column))
                    {
                        validationReporter.Report(columnNode, Severity.Warning, $"Tabular column with the name '{modelTable.Name}.{columnNode.Column}' does not exist.", "Specify the name of an existing column.");
                    }

                    perspectiveTable.Columns.Add(new PerspectiveColumn(perspectiveTable) { Name = columnNode.Column });
                }

                foreach (var measureNode in tableNode.Measures)
                {
                    if (modelTable != null && !modelTable.Measures.Any(c => c.Name == measureNode.Measure))
                    {
                        validationReporter.Report(measureNode, Severity.Warning, $"Tabular measure with the name '{modelTable.Name}.{measureNode.Measure}' does not exist.", "Specify the name of an existing measure.");
                    }

                    perspectiveTable.Measures.Add(new PerspectiveMeasure(perspectiveTable) { Name = measureNode.Measure });
                }

                foreach (var hierarchyNode in tableNode.Hierarchies)
                {
                    if (modelTable != null && !modelTable.Hierarchies.Any(c => c.Name == hierarchyNode.Hierarchy))
                    {
                        validationReporter.Report(hierarchyNode, Severity.Warning, $"Tabular hierarchy with the name '{modelTable.Name}.{hierarchyNode.Hierarchy}' does not exist.", "Specify the name of an existing hierarchy.");
                    }

                    perspectiveTable.Hierarchies.Add(new PerspectiveHierarchy(perspectiveTable) { Name = hierarchyNode.Hierarchy });
                }

                // The table is appended only after its columns, measures and hierarchies are
                // filled in, so the perspective never holds a partly built table.
                perspective.Tables.Add(perspectiveTable);
            }

            return perspective;
        }
    }
}
