/*
 * Builds a Culture for one locale from a Biml translation node, copying translated captions,
 * descriptions and display folders for the model and its tables, calculation groups, perspectives,
 * columns, measures, hierarchies and levels. Each helper first looks the named object up in the
 * parent tabular model and reports a warning if it is absent, then emits the translation entry
 * anyway, so a bad name never drops output. Lookup results flow downward: a missing table,
 * calculation group or hierarchy is passed on as null, which switches off the checks on its
 * children, so one missing parent yields one warning. Table, calculation group and perspective
 * entries go under cultureTranslation.Translations.Model, which Translate creates before calling
 * their helpers.
 */
using System.Linq;
using Ixvatro.Biml.SsasTabularEmitter.Model;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Tabular;

namespace Ixvatro.Biml.SsasTabularEmitter.Translators
{
    internal class CultureTranslator
    {
        /// <summary>
        /// The parent of cultureNode is taken as the tabular model, whose name, tables, calculation
        /// groups and perspectives are the reference for every existence check below.
        /// </summary>
        public static Culture Translate(AstTabularTranslationCultureNode cultureNode, Model.Model model, ValidationReporter validationReporter)
        {
            var astTabularModelNode = cultureNode.ParentItem as AstTabularModelNode;

            var translation = new Culture(model);
            // The culture's name comes from the node's LocaleName.
            translation.Name = cultureNode.LocaleName;

            foreach (var modelTranslationNode in cultureNode.Models)
            {
                // A mismatched model name only warns; the translation is still built under the
                // name given in the node.
                if (astTabularModelNode.Name != modelTranslationNode.Model)
                {
                    validationReporter.Report(modelTranslationNode, Severity.Warning, $"Tabular model with the name '{modelTranslationNode.Model}' does not exist.", "Specify the name of an existing model.");
                }

                // Translations and its Model are created anew on each pass of this loop, before
                // the helpers run, because the helpers add their entries to whatever object
                // cultureTranslation.Translations.Model holds at that moment.
                translation.Translations = new ObjectTranslation(translation);
                translation.Translations.Model = new ObjectTranslationModel(translation.Translations);

                translation.Translations.Model.Name = modelTranslationNode.Model;
                translation.Translations.Model.TranslatedCaption = modelTranslationNode.TranslatedCaption;
                translation.Translations.Model.TranslatedDescription = modelTranslationNode.TranslatedDescription;

                // Tables, calculation groups and perspectives are processed in that order, and
                // each adds its entries to the same model translation.
                foreach (var tableTranslationNode in modelTranslationNode.Tables)
                {
                    TranslateTableTranslation(validationReporter, astTabularModelNode, translation, tableTranslationNode);
                }

                foreach (var calculationGroupTranslationNode in modelTranslationNode.CalculationGroups)
                {
                    TranslateCalculationGroupTranslation(validationReporter, astTabularModelNode, translation, calculationGroupTranslationNode);
                }

                foreach (var perspectiveTranslationNode in modelTranslationNode.Perspectives)
                {
                    TranslatePerspectiveTranslation(validationReporter, astTabularModelNode, translation, perspectiveTranslationNode);
                }
            }

            return translation;
        }

        private static void TranslatePerspectiveTranslation(
            ValidationReporter validationReporter, 
            AstTabularModelNode astTabularModelNode, 
            Culture cultureTranslation,
            AstTabularPerspectiveTranslationNode perspectiveTranslationNode)
        {
            // Matching is by exact name, and null entries in Perspectives are skipped by the
            // null-conditional access.
            var matchingTabularPerspective = astTabularModelNode.Perspectives.FirstOrDefault(t => t?.Name == perspectiveTranslationNode.Perspective);

            if (matchingTabularPerspective == null)
            {
                // The warning names the model's ScopedName, a dot and the perspective name as
                // written; for example, a model scoped as Model1 and a perspective Sales give
                // Model1.Sales.
                var qualifiedPerspectiveName = $"{astTabularModelNode.ScopedName}.{perspectiveTranslationNode.Perspective}";
                validationReporter.Report(perspectiveTranslationNode, Severity.Warning, $"Tabular perspective with the name '{qualifiedPerspectiveName}' does not exist.", "Specify the name of an existing perspective.");
            }

            var perspectiveTranslation = new ObjectTranslationPerspective(cultureTranslation.Translations.Model);
            perspectiveTranslation.Name = perspectiveTranslationNode.Perspective;
            perspectiveTranslation.TranslatedCaption = perspectiveTranslationNode.TranslatedCaption;
            perspectiveTranslation.TranslatedDescription = perspectiveTranslationNode.TranslatedDescription;

            cultureTranslation.Translations.Model.Perspectives.Add(perspectiveTranslation);
        }

        /// <summary>
        /// Calculation groups are emitted as tables (CalculationGroupTranslator names each table
        /// after its group), so their translations become ObjectTranslationTable entries alongside
        /// ordinary table translations.
        /// </summary>
        private static void TranslateCalculationGroupTranslation(
            ValidationReporter validationReporter,
            AstTabularModelNode astTabularModelNode,
            Culture cultureTranslation,
            AstTabularCalculationGroupTranslationNode calculationGroupTranslationNode)
        {
            var matchingTabularCalculationGroup
                = astTabularModelNode
                    .CalculationGroups
                    .FirstOrDefault(t => t?.Name == calculationGroupTranslationNode.CalculationGroup);

            if (matchingTabularCalculationGroup == null)
            {
                var qualifiedCalculationGroupName = $"{astTabularModelNode.ScopedName}.{calculationGroupTranslationNode.CalculationGroup}";
                validationReporter.Report(calculationGroupTranslationNode, Severity.Warning, $"Tabular calculation group with the name '{qualifiedCalculationGroupName}' does not exist.", "Specify the name of an existing calculation group.");
            }

            var tableTranslation = new ObjectTranslationTable(cultureTranslation.Translations.Model);
            // Named by the node's CalculationGroup text, which lines up with the table name
            // CalculationGroupTranslator gives the group's table.
            tableTranslation.Name = calculationGroupTranslationNode.CalculationGroup;
            tableTranslation.TranslatedCaption = calculationGroupTranslationNode.TranslatedCaption;
            tableTranslation.TranslatedDescription = calculationGroupTranslationNode.TranslatedDescription;

            foreach (var columnTranslationNode in calculationGroupTranslationNode.Columns)
            {
                // matchingTabularCalculationGroup may be null here, and the column helper then
                // skips its existence check.
                TranslateCalculationGroupColumnTranslation(validationReporter, matchingTabularCalculationGroup, tableTranslation, columnTranslationNode);
            }

            cultureTranslation.Translations.Model.Tables.Add(tableTranslation);
        }

        /// <summary>
        /// A column passes when it is declared on the group, or when it is the implicit default
        /// column: the group declares no columns and the name equals the model's
        /// DefaultCalculationGroupColumnName. Example: with no declared columns and a default name
        /// X, translating X passes and Y warns; once the group declares columns, X warns unless one
        /// of them is named X.
        /// </summary>
        private static void TranslateCalculationGroupColumnTranslation(
            ValidationReporter validationReporter,
            AstTabularCalculationGroupNode matchingTabularCalculationGroup,
            ObjectTranslationTable tableTranslation,
            AstTabularColumnTranslationNode columnTranslationNode)
        {
            // The model is reached through FirstThisOrParent from the group itself, so the default
            // name checked is the one that CalculationGroupTranslator used for this group's
            // column.
            var isDefaultColumn = matchingTabularCalculationGroup != null
                && !matchingTabularCalculationGroup.Columns.Any()
                && columnTranslationNode.Column == matchingTabularCalculationGroup.FirstThisOrParent<AstTabularModelNode>()?.DefaultCalculationGroupColumnName;

            if (matchingTabularCalculationGroup != null
                    && !isDefaultColumn
                    && !matchingTabularCalculationGroup.Columns.Any(c => c.Name == columnTranslationNode.Column))
            {
                var qualifiedColumnName = $"{matchingTabularCalculationGroup.ScopedName}.{columnTranslationNode.Column}";
                validationReporter.Report(columnTranslationNode, Severity.Warning, $"Tabular column with the name '{qualifiedColumnName}' does not exist.", "Specify the name of an existing column.");
            }

            // The column entry is emitted even after a warning, under the name the node gave.
            var columnTranslation = new ObjectTranslationColumn(tableTranslation);
            columnTranslation.Name = columnTranslationNode.Column;
            columnTranslation.TranslatedCaption = columnTranslationNode.TranslatedCaption;
            columnTranslation.TranslatedDescription = columnTranslationNode.TranslatedDescription;

            tableTranslation.Columns.Add(columnTranslation);
        }

        private static void TranslateTableTranslation(
            ValidationReporter validationReporter,
            AstTabularModelNode astTabularModelNode,
            Culture cultureTranslation,
            AstTabularTableTranslationNode tableTranslationNode)
        {
            // A table entry matches on any of three names: its TabularTable's OutputLabel, the
            // entry's own OutputLabel, or its TabularTable's Name. The first entry in Tables order
            // wins, and its TabularTable is what children are checked against; a matching entry
            // without a TabularTable yields null and the table is reported as missing.
            var matchingTabularTable
                = astTabularModelNode
                    .Tables
                    .FirstOrDefault(t => t.TabularTable?.OutputLabel == tableTranslationNode.Table || t?.OutputLabel == tableTranslationNode.Table || t.TabularTable?.Name == tableTranslationNode.Table)
                    ?.TabularTable;

            if (matchingTabularTable == null)
            {
                var qualifiedTableName = $"{astTabularModelNode.ScopedName}.{tableTranslationNode.Table}";
                validationReporter.Report(tableTranslationNode, Severity.Warning, $"Tabular table with the name '{qualifiedTableName}' does not exist.", "Specify the name of an existing table.");
            }

            var tableTranslation = new ObjectTranslationTable(cultureTranslation.Translations.Model);
            // The emitted name is the text from the translation node, not the matched table's
            // name, so a translation matched through an OutputLabel keeps that label.
            tableTranslation.Name = tableTranslationNode.Table;
            tableTranslation.TranslatedCaption = tableTranslationNode.TranslatedCaption;
            tableTranslation.TranslatedDescription = tableTranslationNode.TranslatedDescription;

            // Columns, measures and hierarchies all receive matchingTabularTable, which is null
            // when no table matched.
            foreach (var columnTranslationNode in tableTranslationNode.Columns)
            {
                TranslateColumnTranslation(validationReporter, matchingTabularTable, tableTranslation, columnTranslationNode);
            }

            foreach (var measureTranslationNode in tableTranslationNode.Measures)
            {
                TranslateMeasureTranslation(validationReporter, matchingTabularTable, tableTranslation, measureTranslationNode);
            }

            foreach (var hierarchyTranslationNode in tableTranslationNode.Hierarchies)
            {
                TranslateHierarchyTranslation(validationReporter, matchingTabularTable, tableTranslation, hierarchyTranslationNode);
            }

            cultureTranslation.Translations.Model.Tables.Add(tableTranslation);
        }

        private static void TranslateColumnTranslation(
            ValidationReporter validationReporter,
            AstTabularMetadataNode matchingTabularTable,
            ObjectTranslationTable tableTranslation,
            AstTabularColumnTranslationNode columnTranslationNode)
        {
            // Only checked when the table was found, so a missing table yields one warning rather
            // than one per child. A table that auto-creates its columns has its source table's
            // columns, under their own names (as TableTranslator creates them).
            var columnNames = matchingTabularTable?.AutoCreateColumns == true
                ? matchingTabularTable.FirstParent<AstTableNode>()?.Columns.Select(c => c.Name)
                : matchingTabularTable?.Columns.Select(c => c.Name);
            // Contains uses the default ordinal string comparison, so a name differing only in
            // case still warns. columnNames is null when the table was not found, or when an
            // auto-creating table has no AstTableNode parent, and then no check runs.
            if (columnNames != null && !columnNames.Contains(columnTranslationNode.Column))
            {
                // The warning qualifies the column with the table's ScopedName.
                var qualifiedColumnName = $"{matchingTabularTable.ScopedName}.{columnTranslationNode.Column}";
                validationReporter.Report(columnTranslationNode, Severity.Warning, $"Tabular column with the name '{qualifiedColumnName}' does not exist.", "Specify the name of an existing column.");
            }

            var columnTranslation = new ObjectTranslationColumn(tableTranslation);
            columnTranslation.Name = columnTranslationNode.Column;
            columnTranslation.TranslatedCaption = columnTranslationNode.TranslatedCaption;
            columnTranslation.TranslatedDescription = columnTranslationNode.TranslatedDescription;

            tableTranslation.Columns.Add(columnTranslation);
        }

        private static void TranslateMeasureTranslation(
            ValidationReporter validationReporter,
            AstTabularMetadataNode matchingTabularTable,
            ObjectTranslationTable tableTranslation,
            AstTabularMeasureTranslationNode measureTranslationNode)
        {
            // Measures are matched by exact name.
            if (matchingTabularTable != null && !matchingTabularTable.Measures.Any(c => c.Name == measureTranslationNode.Measure))
            {
                var qualifiedMeasureName = $"{matchingTabularTable.ScopedName}.{measureTranslationNode.Measure}";
                validationReporter.Report(measureTranslationNode, Severity.Warning, $"Tabular measure with the name '{qualifiedMeasureName}' does not exist.", "Specify the name of an existing measure.");
            }

            // Measures and hierarchies also carry TranslatedDisplayFolder; columns and levels
            // carry only caption and description.
            var measureTranslation = new ObjectTranslationMeasure(tableTranslation);
            measureTranslation.Name = measureTranslationNode.Measure;
            measureTranslation.TranslatedCaption = measureTranslationNode.TranslatedCaption;
            measureTranslation.TranslatedDescription = measureTranslationNode.TranslatedDescription;
            measureTranslation.TranslatedDisplayFolder = measureTranslationNode.TranslatedDisplayFolder;

            tableTranslation.Measures.Add(measureTranslation);
        }

        private static void TranslateHierarchyTranslation(
            ValidationReporter validationReporter,
            AstTabularMetadataNode matchingTabularTable,
            ObjectTranslationTable tableTranslation,
            AstTabularHierarchyTranslationNode hierarchyTranslationNode)
        {
            // Looked up once and handed to every level, so levels are checked against this
            // hierarchy's Levels. It is null when the table or hierarchy is missing, and level
            // checks are then skipped, leaving only the warning for the missing parent.
            var matchingTabularHierarchy
                = matchingTabularTable?.Hierarchies.FirstOrDefault(h => h.Name == hierarchyTranslationNode.Hierarchy);

            // Requires the table to exist, so a missing table does not also produce a warning for
            // each of its hierarchies.
            if (matchingTabularTable != null && matchingTabularHierarchy == null)
            {
                var qualifiedHierarchyName = $"{matchingTabularTable.ScopedName}.{hierarchyTranslationNode.Hierarchy}";
                validationReporter.Report(hierarchyTranslationNode, Severity.Warning, $"Tabular hierarchy with the name '{qualifiedHierarchyName}' does not exist.", "Specify the name of an existing hierarchy.");
            }

            var hierarchyTranslation = new ObjectTranslationHierarchy(tableTranslation);
            hierarchyTranslation.Name = hierarchyTranslationNode.Hierarchy;
            hierarchyTranslation.TranslatedCaption = hierarchyTranslationNode.TranslatedCaption;
            hierarchyTranslation.TranslatedDescription = hierarchyTranslationNode.TranslatedDescription;
            hierarchyTranslation.TranslatedDisplayFolder = hierarchyTranslationNode.TranslatedDisplayFolder;           

            foreach (var levelTranslationNode in hierarchyTranslationNode.Levels)
            {
                TranslateHierarchyLevelTranslation(
                    validationReporter, 
                    matchingTabularHierarchy, 
                    hierarchyTranslation, 
                    levelTranslationNode);
            }

            tableTranslation.Hierarchies.Add(hierarchyTranslation);
        }

        private static void TranslateHierarchyLevelTranslation(
            ValidationReporter validationReporter,
            AstTabularHierarchyNode matchingTabularHierarchy,
            ObjectTranslationHierarchy hierarchyTranslation,
            AstTabularHierarchyLevelTranslationNode hierarchyLevelTranslationNode)
        {
            // Levels are matched by exact Name within the hierarchy, and the emitted level keeps
            // the node's Level text whether or not it matched.
            if (matchingTabularHierarchy != null && !matchingTabularHierarchy.Levels.Any(c => c.Name == hierarchyLevelTranslationNode.Level))
            {
                var qualifiedLevelName = $"{matchingTabularHierarchy.ScopedName}.{hierarchyLevelTranslationNode.Level}";
                validationReporter.Report(hierarchyLevelTranslationNode, Severity.Warning, $"Tabular hierarchy level with the name '{qualifiedLevelName}' does not exist.", "Specify the name of an existing hierarchy level.");
            }

            var hierarchyLevelTranslation = new ObjectTranslationHierarchyLevel(hierarchyTranslation);
            hierarchyLevelTranslation.Name = hierarchyLevelTranslationNode.Level;
            hierarchyLevelTranslation.TranslatedCaption = hierarchyLevelTranslationNode.TranslatedCaption;
            hierarchyLevelTranslation.TranslatedDescription = hierarchyLevelTranslationNode.TranslatedDescription;

            hierarchyTranslation.Levels.Add(hierarchyLevelTranslation);
        }
    }
}
