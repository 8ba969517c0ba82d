/*
 * Builds pieces of a data flow script in a StringBuilder, plus the source and sink property trees
 * that go with it. The StringBuilder extensions append join conditions, script properties, sort
 * keys, column lists, partition clauses and column mappings. They share one rule,
 * EndsInCommaOrParenthesis, which writes a separating comma only when the text does not already
 * end in "," or "(". Several of them leave a trailing comma, which AddOutputPostfix strips before
 * it appends ") ~> " and the output name. Names containing white space are put in braces by
 * WrapColumnsContainingSpaces, and unqualified names can get a stream prefix with "@".
 * ParseDataflowSource and ParseDataflowSink instead add a named nested property to a
 * TypePropertyList parent, pointing at a dataset or linked service, and register that object's ARM
 * template id with the dataflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Extensions;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Common;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    /// <summary>
    /// Holds only static members: WrapColumnsContainingSpaces extends string and the other
    /// extensions target StringBuilder, so callers write them as builder.AddX(...) on the script
    /// they are building.
    /// </summary>
    internal static class DataflowExtensions
    {
        #region Conditions

        /// <summary>
        /// add transformation conditions and input aliasing
        /// </summary>
        /// <param name="builder">stringbuilder for building the condition string</param>
        /// <param name="conditions">condition list</param>
        /// <param name="leftInputName">left input alias</param>
        /// <param name="rightInputName">right input alias</param>
        internal static void AddTransformationConditions(this StringBuilder builder, VulcanCollection<AstAdfDataflowConditionNode> conditions, string leftInputName, string rightInputName)
        {
            // Generic classes are invariant in C#, so a collection of the derived condition node
            // cannot be passed where the base-node collection is expected. The conditions are
            // copied into a new base-typed collection in their original order, which fixes the
            // order of the && terms.
            VulcanCollection<AstAdfDataflowConditionBaseNode> baseConditions = new VulcanCollection<AstAdfDataflowConditionBaseNode>();
            baseConditions.AddRange(conditions);

            // All formatting, aliasing and separators happen in the base-typed overload, so both
            // entry points produce identical text.
            AddTransformationConditions(builder, baseConditions, leftInputName, rightInputName);
        }

        /// <summary>
        /// add transformation conditions with input aliasing
        /// </summary>
        /// <param name="builder">stringbuilder for building the condition string</param>
        /// <param name="conditions">condition list</param>
        /// <param name="leftInputName">left input alias</param>
        /// <param name="rightInputName">right input alias</param>
        internal static void AddTransformationConditions(this StringBuilder builder, VulcanCollection<AstAdfDataflowConditionBaseNode> conditions, string leftInputName, string rightInputName)
        {
            // The aliases are wrapped once, before the loop, so a stream named "my src" is written
            // as "{my src}@Id" in every term; aliases without white space pass through unchanged.
            leftInputName = WrapColumnsContainingSpaces(leftInputName);
            rightInputName = WrapColumnsContainingSpaces(rightInputName);

            // isFirst suppresses the separator before the first term. Each later term starts on a
            // new line with " && ", so two conditions give "a == b", then a line " && c == d".
            bool isFirst = true;
            foreach (AstAdfDataflowConditionBaseNode condition in conditions)
            {
                if (!isFirst)
                {
                    builder.AppendLine();
                    builder.Append(" && ");
                }

                // Condition Node
                if (condition is AstAdfDataflowConditionNode conditionNode)
                {
                    // Left/Right Column strategy
                    string leftColumn = string.Empty;
                    // Both sides start empty, so a column node that is neither computed nor named
                    // contributes nothing and its side of the term is blank.
                    string rightColumn = string.Empty;

                    // A computed column is written exactly as its expression reads after XML
                    // unescaping, with no stream alias and no brace wrapping.
                    if (conditionNode.LeftColumn is AstAdfDataflowComputedColumnNode leftColumnComputedValue)
                    {
                        leftColumn = UnencodedXml.UnescapeXml(leftColumnComputedValue.Expression);
                    }
                    // A named column is qualified with the stream alias: left alias "src" and
                    // column "Order Date" give "src@{Order Date}". A name that already contains
                    // "@" counts as qualified and is kept verbatim, without wrapping.
                    if (conditionNode.LeftColumn is AstAdfDataflowNamedColumnNode leftColumnText)
                    {
                        leftColumn = leftColumnText.Name;
                        if (!leftColumn.Contains("@"))
                        {
                            leftColumn = WrapColumnsContainingSpaces(leftColumn);
                            // When OverrideEmitInputStream is set, the wrapped name is written
                            // without any alias, e.g. "{Order Date}".
                            if (!leftColumnText.OverrideEmitInputStream.ToBoolean())
                            {
                                leftColumn = leftInputName + "@" + leftColumn;
                            }
                        }
                    }
                    if (conditionNode.RightColumn is AstAdfDataflowComputedColumnNode rightColumnComputedValue)
                    {
                        rightColumn = UnencodedXml.UnescapeXml(rightColumnComputedValue.Expression);
                    }
                    // The right side follows the same rules with rightInputName, so alias "lkp"
                    // and column "CustomerId" give "lkp@CustomerId".
                    if (conditionNode.RightColumn is AstAdfDataflowNamedColumnNode rightColumnText)
                    {
                        rightColumn = rightColumnText.Name;
                        if (!rightColumn.Contains("@"))
                        {
                            rightColumn = WrapColumnsContainingSpaces(rightColumn);
                            if (!rightColumnText.OverrideEmitInputStream.ToBoolean())
                            {
                                rightColumn = rightInputName + "@" + rightColumn;
                            }
                        }
                    }

                    // GetJoinOperator maps the operator name and falls back to "==" for unknown
                    // names; a full term reads e.g. "src@Id == lkp@CustomerId".
                    builder.Append(leftColumn + " " + GetJoinOperator(conditionNode.Operator) + " " + rightColumn);
                }

                // Custom Condition Node
                if (condition is AstAdfDataflowCustomConditionNode customConditionNode)
                {
                    // A custom condition is written as its unescaped text followed by a newline,
                    // and a null result becomes an empty line; the next term's separator then adds
                    // one more line break.
                    var customcondition = UnencodedXml.UnescapeXml(customConditionNode.Expression);
                    builder.AppendLine(customcondition ?? "");
                }

                // Set after both type checks, so even a node of neither type causes a separator
                // before the next term.
                isFirst = false;
            }

            // The block always ends with "," then a newline and one space, even for an empty list,
            // which yields only that text. This trailing comma satisfies the next comma check, and
            // AddOutputPostfix strips it if nothing follows.
            builder.AppendLine(",");
            builder.Append(" ");
        }
        #endregion

        #region Scripts
        /// <summary>
        /// add a script property
        /// </summary>
        /// <param name="stringBuilder">string builder for building out the script node</param>
        /// <param name="propertyName">script property name</param>
        /// <param name="propertyValue">script property value</param>
        /// <param name="defaultValue">default script property value</param>
        /// <param name="overrideDefaultValue">override default script property value</param>
        /// <param name="isRequired">whether the property is required</param>
        /// <param name="isString">whether the property is a string (quoted); callers also name it quoteText or hasEscapedValue. Left out, the value is text unless a typed override default is given or it is true or false</param>
        /// <param name="required">the same as isRequired</param>
        /// <param name="isExpression">whether the value is a data-flow expression: written in parentheses, as {{...}} is</param>
        internal static void AddScriptProperty(this StringBuilder stringBuilder, string propertyName, string propertyValue, string defaultValue = null, string overrideDefaultValue = null, bool isRequired = false, bool? isString = null, bool required = false, bool? quoteText = null, bool? hasEscapedValue = null, bool isExpression = false)
        {
            // Either flag makes the property required. A required property is written even when it
            // equals its default, and a missing value falls back to the default.
            isRequired |= required;
            // The first of isString, quoteText and hasEscapedValue that is set decides. Otherwise
            // expressions are text, and so is any value whose text does not parse as a bool when
            // no overrideDefaultValue is given. With no flags, "abc" and "5" are text and get
            // quoted, while "True" is not text and comes out as true. With overrideDefaultValue
            // "10", the value "10" is not text and stays bare.
            bool isText = isString ?? quoteText ?? hasEscapedValue ?? (isExpression || (overrideDefaultValue == null && !bool.TryParse(propertyValue, out _)));
            // Expression values get {{...}} here so the branch further down turns them into
            // parentheses, e.g. "a + b" is written as "(a + b)"; a null value stays null.
            propertyValue = isExpression && propertyValue != null ? "{{" + propertyValue + "}}" : propertyValue;
            // overrideDefaultValue fills in only when defaultValue is null. The result is used
            // both for the equality check below and as the fallback for a missing required value.
            defaultValue = defaultValue ?? overrideDefaultValue;
            // A missing optional value writes nothing. A required one takes the default, which
            // then has to be non-null for the string calls that follow.
            if (propertyValue == null)
            {
                if (isRequired)
                {
                    propertyValue = defaultValue;
                }
                else
                {
                    return;
                }
            }

            // Non-text values and their default are lowercased so the default check ignores case:
            // "False" against default "false" counts as equal. Text values are compared as
            // written, case included.
            if (!isText)
            {
                propertyValue = propertyValue.ToLower();
                defaultValue = defaultValue?.ToLower();
            }

            // An optional property equal to its default is left out, e.g. value "none" with
            // default "none" writes nothing; a differing value, or any required property, is
            // written.
            if (!isRequired && propertyValue == defaultValue)
            {
                return;
            }

            // Only adds a comma when the builder does not already end in "," or "(", with or
            // without a trailing newline. This keeps the first property inside an opening
            // parenthesis from getting a leading comma.
            if (stringBuilder.Length > 0 && !EndsInCommaOrParenthesis(stringBuilder))
            {
                // A call that wrote a property leaves ",\n" behind, so a call right after it does
                // not come here. This fires after content such as the closing ")" of
                // AddPartitionSettings or AddRuleBaseMapping.
                stringBuilder.AppendLine(",");
            }

            // convert to literal value if surrounded by back ticks
            if (propertyValue.StartsWith("`") && propertyValue.EndsWith("`"))
            {
                // The backticks become single quotes, so "`abc`" is written as 'abc'. This test
                // runs before the text branch, so such a value is not quoted a second time.
                propertyValue = "'" + propertyValue.Substring(1, propertyValue.Length - 2) + "'";
            }
            else if (propertyValue.StartsWith("{{") && propertyValue.EndsWith("}}"))
            {
                // Strips the outer braces: "{{a + b}}" (length 9) keeps Substring(2, 5) = "a + b"
                // and is written "(a + b)". This covers isExpression values and values that
                // already arrive in double braces.
                propertyValue = "(" + propertyValue.Substring(2, propertyValue.Length - 4) + ")";
            }
            else if (isText)
            {
                // Any other text goes in single quotes unchanged, so "abc" becomes 'abc'.
                propertyValue = "'" + propertyValue + "'";
            }
            else
            {
                // Non-text values, such as booleans or values with a typed override default, are
                // written bare and in lowercase, e.g. true or 10.
                propertyValue = propertyValue.ToLowerInvariant();
            }

            // Each property is written as "name: value" followed by "," and a newline. For
            // example, ("allowSchemaDrift", "True") with no flags gives "allowSchemaDrift: true,".
            // The final trailing comma is left for AddOutputPostfix to strip.
            stringBuilder.Append(propertyName + ": " + propertyValue);
            stringBuilder.AppendLine(",");
        }

        /// <summary>Whether the script ends in "," or "(" before any trailing white space (newlines "\n" or "\r\n").</summary>
        private static bool EndsInCommaOrParenthesis(StringBuilder builder)
        {
            // TrimEnd with no arguments removes every trailing white-space character, spaces and
            // tabs as well as newlines, so ",  " also counts. The whole builder is turned into a
            // string for each check.
            var text = builder.ToString().TrimEnd();
            return text.EndsWith(",") || text.EndsWith("(");
        }
        #endregion
        #region Columns

        /// <summary>
        /// Puts braces around a name containing any white-space character: "Order Date" becomes
        /// "{Order Date}". Null, empty and all-blank values, names without white space and names
        /// starting with "@" come back unchanged. A qualified name such as "src@Order Date" does
        /// not start with "@" and is wrapped whole as "{src@Order Date}".
        /// </summary>
        public static string WrapColumnsContainingSpaces(this string value)
        {
            if (!string.IsNullOrWhiteSpace(value) && value.Any(char.IsWhiteSpace) && !value.StartsWith("@"))
            {
                return "{" + value + "}";
            }

            return value;
        }

        /// <summary>
        /// The match is exact and case-sensitive. A null or unrecognized operator name falls to the
        /// default and is written as an equality test.
        /// </summary>
        private static string GetJoinOperator(string joinOperator)
        {
            switch (joinOperator)
            {
                case "EqualTo": return "==";
                case "NotEquals": return "!=";
                case "GreaterThan": return ">";
                case "GreaterThanEqualTo": return ">=";
                case "LessThan": return "<";
                case "LessThanEqualTo": return "<=";
                case "NullInclusiveEqual": return "===";
                case "CaseInsensitiveEqual": return "<=>";
                default: return "==";
            }
        }

        /// <summary>
        /// Writes one sort key per line as direction, then column and nulls-first flag in
        /// parentheses, each line ending in ",". A null collection writes nothing; when
        /// lookupStreamName is given, unqualified names get that stream prefix.
        /// </summary>
        internal static void AddSortColumns(this StringBuilder builder, VulcanCollection<AstAdfDataflowGenericSortColumnNode> columns, string lookupStreamName = null)
        {
            if (columns == null)
            {
                return;
            }

            foreach (AstAdfDataflowGenericSortColumnNode column in columns)
            {
                // Only a Direction string equal to the Ascending enum name gives "asc". Any other
                // value, null included, gives "desc".
                string direction = column.Direction == AdfDataflowWindowSortDirection.Ascending.ToString() ? "asc" : "desc";

                if (!string.IsNullOrEmpty(column.ColumnName))
                {
                    // Names that already hold "@" keep their own stream. The prefix is added
                    // before wrapping, so "lkp" and "Order Date" give "{lkp@Order Date}", unlike
                    // the "src@{Order Date}" form from the condition builder.
                    if (!string.IsNullOrEmpty(lookupStreamName) && !column.ColumnName.Contains("@"))
                    {
                        // ColumnName is rewritten on the node itself, so the qualified and wrapped
                        // name stays on the model object after this call, and later readers of
                        // that node see it.
                        column.ColumnName = lookupStreamName + "@" + column.ColumnName;
                    }
                    column.ColumnName = WrapColumnsContainingSpaces(column.ColumnName);
                }

                // The expression is used only when ColumnName is null; an empty name stays the
                // empty string, because ?? tests for null alone.
                var displayColumnName = column.ColumnName ?? column.Expression;

                // Example: ascending "Id" with stream "lkp" and nulls first set gives "asc
                // (lkp@Id, true),". IsNullsFirst is written as its lowercased text.
                builder.AppendLine(direction + " (" + displayColumnName + ", " + column.IsNullsFirst.ToString().ToLowerInvariant() + "),");
            }
        }

        /// <summary>
        /// Writes a list of column definitions: each pattern node as an each(match(...)) rule and
        /// each plain column as "name = expression". Items after the first are preceded by ",", a
        /// newline and a tab. Nothing follows the last item, so the caller closes the list.
        /// </summary>
        internal static void AddColumnMatchingPatterns(this StringBuilder builder, VulcanCollection<AstAdfDataflowComponentColumnBaseNode> columns)
        {
            bool isFirst = true;
            foreach (AstAdfDataflowComponentColumnBaseNode column in columns)
            {
                if (!isFirst)
                {
                    builder.AppendLine(",");
                    builder.Append("\t");
                }

                // Pattern
                if (column is AstAdfDataflowColumnPatternNode columnPattern)
                {
                    // The pattern's three expressions are used as given, without XML unescaping,
                    // unlike the plain-column expression further down.
                    var sourceColumnName = columnPattern.SourceColumnNameExpression.Value;
                    var targetColumnName = columnPattern.TargetColumnNameExpression.Value;
                    var targetColumnValue = columnPattern.TargetColumnValueExpression.Value;

                    // Source "a", target name "b" and target value "c" give "each(match(a), b =
                    // c)" followed by a newline, so the next item's comma lands on its own line.
                    builder.AppendLine("each(match(" + sourceColumnName + "), " + targetColumnName + " = " + targetColumnValue + ")");
                }

                // Column
                if (column is AstAdfDataflowColumnNode columnNode)
                {
                    // Plain columns get an unescaped expression and a brace-wrapped name: "Full
                    // Name" with "concat(a, b)" gives "{Full Name} = concat(a, b)".
                    string expression = UnencodedXml.UnescapeXml(columnNode.Expression);

                    builder.Append(WrapColumnsContainingSpaces(columnNode.Name) + " = " + expression);
                }

                // Set for every node, so a node of neither type writes nothing but still causes a
                // separator before the next item.
                isFirst = false;
            }
        }

        /// <summary>
        /// Writes each column as "name = expression" or just the name, separated by ",", a newline
        /// and two tabs, with nothing after the last item.
        /// </summary>
        internal static void AddNameAsColumns(this StringBuilder builder, VulcanCollection<AstAdfDataflowNameAsColumnNode> columns)
        {
            bool isFirst = true;

            foreach (AstAdfDataflowNameAsColumnNode column in columns)
            {
                if (!isFirst)
                {
                    builder.AppendLine(",");
                    builder.Append("\t\t");
                }

                // A null, empty or all-blank expression counts as absent, and only the wrapped
                // name is written, e.g. "{Order Date}".
                if (!string.IsNullOrWhiteSpace(column.Expression))
                {
                    string expression = UnencodedXml.UnescapeXml(column.Expression);

                    builder.Append(WrapColumnsContainingSpaces(column.Name) + " = " + expression);
                }
                else
                {
                    builder.Append(WrapColumnsContainingSpaces(column.Name) ?? "");
                }

                isFirst = false;
            }
        }
        #endregion
        #region Datasets
        /// <summary>
        /// Adds one nested property for a data flow source to a TypePropertyList parent. It holds a
        /// name, then a DatasetReference for a defined dataset or a LinkedServiceReference for the
        /// inline kinds, and the referenced object's ARM template id is registered with the
        /// dataflow. A source of none of the listed kinds adds nothing to the parent and registers
        /// no dependency.
        /// </summary>
        internal static void ParseDataflowSource(Context context, IFrameworkItem parentItem, AstAdfDataflowDatasetSourceBaseNode sourceNode, Model.Dataflow dataflow)
        {
            // The property is created against parentItem before the parent's type is checked. It
            // reaches the parent's list only inside a matching branch below.
            NestedTypeProperty outputProperty = new NestedTypeProperty(parentItem);
            TypePropertyList parentList = parentItem as TypePropertyList;

            // A parent that is not a TypePropertyList, null included, is rejected with a plain
            // Exception, because the property has to be added to its Properties.
            if (parentList == null)
            {
                throw new Exception("Must pass in typeproperty list as parent item");
            }

            // The name is added first, so it precedes the reference inside the output property;
            // the node's runtime type and the member name "Name" are passed along with the value.
            outputProperty.Properties.AddSimple(context, "name", sourceNode.Name, null, true, sourceNode?.GetType(), "Name");

            // Each as-cast yields null unless the node is of that type or derives from it. The if
            // chain below uses the first non-null variable in this order.
            AstAdfDataflowDefinedDatasetSourceNode definedDataSet = sourceNode as AstAdfDataflowDefinedDatasetSourceNode;
            AstAdfDataflowInlineAvroSourceNode inlineAvroDataSet = sourceNode as AstAdfDataflowInlineAvroSourceNode;
            AstAdfDataflowInlineOrcSourceNode inlineOrcDataSet = sourceNode as AstAdfDataflowInlineOrcSourceNode;
            AstAdfDataflowInlineDelimitedSourceNode inlineDelimitedDataSet = sourceNode as AstAdfDataflowInlineDelimitedSourceNode;
            AstAdfDataflowInlineJsonSourceNode inlineJsonDataSet = sourceNode as AstAdfDataflowInlineJsonSourceNode;
            AstAdfDataflowInlineExcelSourceNode inlineExcelDataSet = sourceNode as AstAdfDataflowInlineExcelSourceNode;
            AstAdfDataflowInlineAzureMySqlSourceNode inlineAzureMySqlDataSource = sourceNode as AstAdfDataflowInlineAzureMySqlSourceNode;
            AstAdfDataflowInlineAzureSqlMiSourceNode inlineAzureSqlMiDataSource = sourceNode as AstAdfDataflowInlineAzureSqlMiSourceNode;
            AstAdfDataflowInlineAzureSqlSourceNode inlineAzureSqlDataSource = sourceNode as AstAdfDataflowInlineAzureSqlSourceNode;
            AstAdfDataflowInlineSqlServerSourceNode inlineSqlServerDataSource = sourceNode as AstAdfDataflowInlineSqlServerSourceNode;
            AstAdfDataflowInlineSnowflakeSourceNode inlineSnowflakeDataSource = sourceNode as AstAdfDataflowInlineSnowflakeSourceNode;
            AstAdfDataflowInlineSynapseSourceNode inlineSynapseDataSource = sourceNode as AstAdfDataflowInlineSynapseSourceNode;
            AstAdfDataflowInlineAzurePostgreSqlSourceNode inlineAzurePostgreSqlDataSource = sourceNode as AstAdfDataflowInlineAzurePostgreSqlSourceNode;
            AstAdfDataflowInlineDeltaSourceNode inlineDeltaDataSet = sourceNode as AstAdfDataflowInlineDeltaSourceNode;
            AstAdfDataflowInlineXmlSourceNode xmlSource = sourceNode as AstAdfDataflowInlineXmlSourceNode;

            if (definedDataSet != null)
            {
                // A defined dataset is referenced by name under "dataset" with type
                // DatasetReference, and the dependency registered is the dataset's own ARM
                // template id.
                NestedTypeProperty dataset = new NestedTypeProperty(outputProperty) { Name = "dataset" };
                dataset.Properties.AddSimple(context, "type", "DatasetReference", null, true, typeof(string));
                dataset.Properties.AddSimple(context, "referenceName", definedDataSet.Dataset.Name, null, true, definedDataSet?.Dataset?.GetType(), "Name");
                outputProperty.Properties.Add(dataset);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(definedDataSet.Dataset.ArmTemplateId);
            }
            else if (inlineAvroDataSet != null)
            {
                // Inline sources reference their linked service under "linkedService", and the
                // linked service's ARM template id becomes the dependency. Every inline branch
                // below has this same shape and differs only in the node type.
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAvroDataSet.LinkedService.Name, null, true, inlineAvroDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                // The output property is attached to the parent before the dependency is
                // registered; both happen only in the branch that matched.
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAvroDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineOrcDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineOrcDataSet.LinkedService.Name, null, true, inlineOrcDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineOrcDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineDelimitedDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineDelimitedDataSet.LinkedService.Name, null, true, inlineDelimitedDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineDelimitedDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineJsonDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineJsonDataSet.LinkedService.Name, null, true, inlineJsonDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineJsonDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineExcelDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineExcelDataSet.LinkedService.Name, null, true, inlineExcelDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineExcelDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineAzureMySqlDataSource != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzureMySqlDataSource.LinkedService.Name, null, true, inlineAzureMySqlDataSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzureMySqlDataSource.LinkedService.ArmTemplateId);
            }
            else if (inlineAzureSqlMiDataSource != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzureSqlMiDataSource.LinkedService.Name, null, true, inlineAzureSqlMiDataSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzureSqlMiDataSource.LinkedService.ArmTemplateId);
            }
            else if (inlineAzureSqlDataSource != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzureSqlDataSource.LinkedService.Name, null, true, inlineAzureSqlDataSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzureSqlDataSource.LinkedService.ArmTemplateId);
            }
            else if (inlineSqlServerDataSource != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineSqlServerDataSource.LinkedService.Name, null, true, inlineSqlServerDataSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineSqlServerDataSource.LinkedService.ArmTemplateId);
            }
            else if (inlineSnowflakeDataSource != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineSnowflakeDataSource.LinkedService.Name, null, true, inlineSnowflakeDataSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineSnowflakeDataSource.LinkedService.ArmTemplateId);
            }
            else if (inlineSynapseDataSource != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineSynapseDataSource.LinkedService.Name, null, true, inlineSynapseDataSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineSynapseDataSource.LinkedService.ArmTemplateId);
            }
            else if (inlineAzurePostgreSqlDataSource != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzurePostgreSqlDataSource.LinkedService.Name, null, true, inlineAzurePostgreSqlDataSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzurePostgreSqlDataSource.LinkedService.ArmTemplateId);
            }
            else if (inlineDeltaDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineDeltaDataSet.LinkedService.Name, null, true, inlineDeltaDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineDeltaDataSet.LinkedService.ArmTemplateId);
            }
            else if (xmlSource != null)
            {
                // XML is the last kind tested. When this cast is also null, the method ends with
                // the name-only property never attached to the parent.
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", xmlSource.LinkedService.Name, null, true, xmlSource?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(xmlSource.LinkedService.ArmTemplateId);
            }
        }

        /// <summary>
        /// Builds a sink property the same way ParseDataflowSource builds a source property: a
        /// name, then a dataset or linked service reference, attached to a TypePropertyList parent
        /// with the ARM template dependency registered. Here the name is passed with typeof(string)
        /// as its type, and a defined-dataset sink can also carry a rejected-data linked service.
        /// </summary>
        internal static void ParseDataflowSink(Context context, IFrameworkItem parentItem, AstAdfDataflowDatasetSinkBaseNode sinkNode, Model.Dataflow dataflow)
        {
            NestedTypeProperty outputProperty = new NestedTypeProperty(parentItem);
            TypePropertyList parentList = parentItem as TypePropertyList;

            if (parentList == null)
            {
                throw new Exception("Must pass in typeproperty list as parent item");
            }

            outputProperty.Properties.AddSimple(context, "name", sinkNode.Name, null, true, typeof(string));

            // As with sources, the kinds are tested in this order and the first match wins; a sink
            // of none of these kinds is never attached to the parent.
            AstAdfDataflowDefinedDatasetSinkNode definedDataSet = sinkNode as AstAdfDataflowDefinedDatasetSinkNode;
            AstAdfDataflowInlineAvroSinkNode inlineAvroDataSet = sinkNode as AstAdfDataflowInlineAvroSinkNode;
            AstAdfDataflowInlineOrcSinkNode inlineOrcDataSet = sinkNode as AstAdfDataflowInlineOrcSinkNode;
            AstAdfDataflowInlineDelimitedSinkNode inlineDelimitedDataSet = sinkNode as AstAdfDataflowInlineDelimitedSinkNode;
            AstAdfDataflowInlineJsonSinkNode inlineJsonDataSet = sinkNode as AstAdfDataflowInlineJsonSinkNode;
            AstAdfDataflowInlineAzureMySqlSinkNode inlineAzureMySqlDataSet = sinkNode as AstAdfDataflowInlineAzureMySqlSinkNode;
            AstAdfDataflowInlineAzureSqlMiSinkNode inlineAzureSqlMiDataSet = sinkNode as AstAdfDataflowInlineAzureSqlMiSinkNode;
            AstAdfDataflowInlineAzureSqlSinkNode inlineAzureSqlDataSet = sinkNode as AstAdfDataflowInlineAzureSqlSinkNode;
            AstAdfDataflowInlineSqlServerSinkNode inlineSqlServerDataSet = sinkNode as AstAdfDataflowInlineSqlServerSinkNode;
            AstAdfDataflowInlineSnowflakeSinkNode inlineSnowflakeDataSet = sinkNode as AstAdfDataflowInlineSnowflakeSinkNode;
            AstAdfDataflowInlineSynapseSinkNode inlineSynapseDataSet = sinkNode as AstAdfDataflowInlineSynapseSinkNode;
            AstAdfDataflowInlineAzurePostgreSqlSinkNode inlineAzurePostgreSqlDataSet = sinkNode as AstAdfDataflowInlineAzurePostgreSqlSinkNode;
            AstAdfDataflowInlineDeltaSinkNode inlineDeltaDataSet = sinkNode as AstAdfDataflowInlineDeltaSinkNode;

            if (definedDataSet != null)
            {
                NestedTypeProperty dataset = new NestedTypeProperty(outputProperty) { Name = "dataset" };
                dataset.Properties.AddSimple(context, "type", "DatasetReference", null, true, typeof(string));
                dataset.Properties.AddSimple(context, "referenceName", definedDataSet.Dataset.Name, null, true, definedDataSet?.Dataset?.GetType(), "Name");
                outputProperty.Properties.Add(dataset);

                // Only sink settings of the error-handling type can add a rejected-data reference.
                // Any other settings type, or null, is skipped by the as-cast.
                AstAdfDataflowErrorHandlingSinkSettingsNode errorHandlingSink = (definedDataSet.SinkSettings as AstAdfDataflowErrorHandlingSinkSettingsNode);
                if (errorHandlingSink != null)
                {
                    // OutputRejectedData counts as on when it starts with "{{", as an expression
                    // does, or equals "true" in any letter case; "false" or other text writes no
                    // rejected-data reference. The check needs OutputRejectedData to be non-null.
                    if (errorHandlingSink.OutputRejectedData.StartsWith("{{") || errorHandlingSink.OutputRejectedData.ToLower().Equals("true"))
                    {
                        // The reference is a LinkedServiceReference named after
                        // ErrorHandlingLinkedService, and it follows "dataset" inside the sink
                        // property.
                        NestedTypeProperty dataSetProperty = new NestedTypeProperty(outputProperty) { Name = "rejectedDataLinkedService" };
                        dataSetProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                        dataSetProperty.Properties.AddSimple(context, "referenceName", errorHandlingSink.ErrorHandlingLinkedService.Name, null, true, errorHandlingSink?.ErrorHandlingLinkedService?.GetType(), "Name");
                        outputProperty.Properties.Add(dataSetProperty);
                    }
                }

                // The sink is attached only after the optional rejected-data property is in place.
                // The dependency is the dataset's ARM template id.
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(definedDataSet.Dataset.ArmTemplateId);
            }
            else if (inlineAvroDataSet != null)
            {
                // Inline sinks use the same linked service pattern as inline sources, and each
                // branch below differs only in the node type.
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAvroDataSet.LinkedService.Name, null, true, inlineAvroDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAvroDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineOrcDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineOrcDataSet.LinkedService.Name, null, true, inlineOrcDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineOrcDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineDelimitedDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineDelimitedDataSet.LinkedService.Name, null, true, inlineDelimitedDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineDelimitedDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineJsonDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineJsonDataSet.LinkedService.Name, null, true, inlineJsonDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineJsonDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineAzureMySqlDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzureMySqlDataSet.LinkedService.Name, null, true, inlineAzureMySqlDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzureMySqlDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineAzureSqlMiDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzureSqlMiDataSet.LinkedService.Name, null, true, inlineAzureSqlMiDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzureSqlMiDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineAzureSqlDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzureSqlDataSet.LinkedService.Name, null, true, inlineAzureSqlDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzureSqlDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineSqlServerDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineSqlServerDataSet.LinkedService.Name, null, true, inlineSqlServerDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineSqlServerDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineSnowflakeDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineSnowflakeDataSet.LinkedService.Name, null, true, inlineSnowflakeDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineSnowflakeDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineSynapseDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineSynapseDataSet.LinkedService.Name, null, true, inlineSynapseDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineSynapseDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineAzurePostgreSqlDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineAzurePostgreSqlDataSet.LinkedService.Name, null, true, inlineAzurePostgreSqlDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineAzurePostgreSqlDataSet.LinkedService.ArmTemplateId);
            }
            else if (inlineDeltaDataSet != null)
            {
                NestedTypeProperty linkedServiceProperty = new NestedTypeProperty(outputProperty) { Name = "linkedService" };
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", null, true, typeof(string));
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", inlineDeltaDataSet.LinkedService.Name, null, true, inlineDeltaDataSet?.LinkedService?.GetType(), "Name");
                outputProperty.Properties.Add(linkedServiceProperty);
                parentList.Properties.Add(outputProperty);
                dataflow.AddArmTemplateDependency(inlineDeltaDataSet.LinkedService.ArmTemplateId);
            }
        }

        internal static void AddInputOutputDatasetColumns(this StringBuilder builder, VulcanCollection<AstAdfDataflowDatasetColumnNode> columns)
        {
            bool isFirst = true;
            foreach (AstAdfDataflowDatasetColumnNode column in columns)
            {
                if (!isFirst)
                {
                    builder.AppendLine(",");
                }

                builder.Append("\t" + WrapColumnsContainingSpaces(column.Name) + " as " + column.DataType);

                isFirst = false;
            }
        }

        /// <summary>
        /// Writes a partitionBy(...) clause chosen by partitionOption and, for options other than
        /// Single, by the settings node's type. The clause is not followed by a comma, so a
        /// following AddScriptProperty sees ")" and supplies one.
        /// </summary>
        internal static void AddPartitionSettings(this StringBuilder builder, AstAdfDataflowPartitionSettingsBaseNode partitionSettingNode, string partitionOption)
        {
            // Unset returns before the separator, so an unset option leaves the script exactly as
            // it was.
            if (partitionOption == AdfDataflowPartitionOption.Unset.ToString())
            {
                return;
            }

            // This uses the same separator rule as AddScriptProperty, so the comma is only added
            // when the builder does not already end in "," or "(".
            if (builder.Length > 0 && !EndsInCommaOrParenthesis(builder))
            {
                builder.AppendLine(",");
            }

            // Single is written as hash partitioning into one partition, "partitionBy('hash',1)"
            // and a newline, whatever partitionSettingNode holds.
            if (partitionOption == AdfDataflowPartitionOption.Single.ToString())
            {
                builder.AppendLine("partitionBy('hash',1)");
                return;
            }

            // With no settings node only the separating comma has been written; if nothing else
            // follows, AddOutputPostfix removes it.
            if (partitionSettingNode == null)
            {
                return;
            }

            // The node is tested against each kind in turn. A node of none of these kinds yields
            // an empty "partitionBy()".
            builder.Append("partitionBy(");

            // Round Robin
            AstAdfRoundRobinPartitionSettingsNode roundRobinPartitionSettings = partitionSettingNode as AstAdfRoundRobinPartitionSettingsNode;
            if (roundRobinPartitionSettings != null)
            {
                // Round robin takes only a count, so 4 partitions give
                // "partitionBy('roundRobin',4)".
                builder.Append("'roundRobin'," + roundRobinPartitionSettings.PartitionCount);
            }

            // Hash
            AstAdfHashPartitionSettingsNode hashPartitionSettings = partitionSettingNode as AstAdfHashPartitionSettingsNode;
            if (hashPartitionSettings != null)
            {
                // Hash writes its kind, its count and a comma, then a newline, then its key
                // columns. Count 4 with "Id" and "Order Date" gives "partitionBy('hash',4," then
                // "Id," then "{Order Date})" on separate lines.
                builder.AppendLine("'hash'," + hashPartitionSettings.PartitionCount + ",");
                AddPartitionColumns(builder, hashPartitionSettings.Columns);
            }

            // Dynamic Range
            AstAdfDynamicRangePartitionSettingsNode dynamicRangePartitionSettings = partitionSettingNode as AstAdfDynamicRangePartitionSettingsNode;
            if (dynamicRangePartitionSettings != null)
            {
                // Dynamic range uses the same layout as hash, with the kind 'dynamicRange'.
                builder.AppendLine("'dynamicRange'," + dynamicRangePartitionSettings.PartitionCount + ",");
                AddPartitionColumns(builder, dynamicRangePartitionSettings.Columns);
            }

            // Fixed Range
            AstAdfFixedRangePartitionSettingsNode fixedRangePartitionSettings = partitionSettingNode as AstAdfFixedRangePartitionSettingsNode;
            if (fixedRangePartitionSettings != null)
            {
                // Fixed ranges list their Conditions rather than Columns. These are copied into a
                // base-typed collection because generic collections are invariant.
                builder.AppendLine("'fixed'," + fixedRangePartitionSettings.PartitionCount + ",");
                VulcanCollection<AstAdfDataflowColumnBaseNode> columns = new VulcanCollection<AstAdfDataflowColumnBaseNode>();
                columns.AddRange(fixedRangePartitionSettings.Conditions);
                AddPartitionColumns(builder, columns);
            }

            // Key
            AstAdfKeyPartitionSettingsNode keyRangePartitionSettings = partitionSettingNode as AstAdfKeyPartitionSettingsNode;
            if (keyRangePartitionSettings != null)
            {
                // Key partitioning writes a fixed count of 0 in place of a PartitionCount, then
                // its key columns, copied the same way.
                builder.AppendLine("'key',0,");
                VulcanCollection<AstAdfDataflowColumnBaseNode> columns = new VulcanCollection<AstAdfDataflowColumnBaseNode>();
                columns.AddRange(keyRangePartitionSettings.Columns);
                AddPartitionColumns(builder, columns);
            }

            // Closes the clause for every kind, including an unrecognized node, so the parentheses
            // opened above always balance.
            builder.Append(")");
        }

        /// <summary>
        /// Writes partition columns joined by "," and a newline, with nothing after the last one.
        /// Computed columns appear as their unescaped expression and named columns as their
        /// brace-wrapped name without any stream prefix. A column of neither kind writes nothing
        /// but is still followed by a separator if more columns come.
        /// </summary>
        private static void AddPartitionColumns(StringBuilder builder, VulcanCollection<AstAdfDataflowColumnBaseNode> columns)
        {
            bool isFirst = true;
            foreach (AstAdfDataflowColumnBaseNode column in columns)
            {
                if (!isFirst)
                {
                    builder.AppendLine(",");
                }

                AstAdfDataflowComputedColumnNode columnExpression = column as AstAdfDataflowComputedColumnNode;
                if (columnExpression != null)
                {
                    string expression = UnencodedXml.UnescapeXml(columnExpression.Expression);

                    builder.Append(expression);
                }

                AstAdfDataflowNamedColumnNode columnName = column as AstAdfDataflowNamedColumnNode;
                if (columnName != null)
                {
                    builder.Append(WrapColumnsContainingSpaces(columnName.Name));
                }

                isFirst = false;
            }
        }

        /// <summary>
        /// Writes a mapColumn(...) clause with one fixed or rule mapping per line, joined by ",".
        /// It ends with ")" and no comma, so a following AddScriptProperty adds the separator
        /// itself.
        /// </summary>
        internal static void AddRuleBaseMapping(this StringBuilder builder, VulcanCollection<AstAdfDataflowComponentColumnBaseNode> columns, bool includeLeadComma = false)
        {
            // The caller asks for a comma before mapColumn(; it is left out where the script
            // already ends in one or in "(".
            if (includeLeadComma && !EndsInCommaOrParenthesis(builder))
            {
                builder.AppendLine(",");
            }

            builder.AppendLine("mapColumn(");

            // Column mappings
            bool isFirst = true;
            foreach (AstAdfDataflowComponentColumnBaseNode column in columns)
            {
                if (!isFirst)
                {
                    builder.AppendLine(",");
                }

                // Fixed
                AstAdfDataflowFixedMappingColumnNode fixedMapping = column as AstAdfDataflowFixedMappingColumnNode;
                if (fixedMapping != null)
                {
                    // A fixed mapping is written "target = source" only when the target is set and
                    // differs from the source, so "Id" to "CustomerId" gives "CustomerId = Id". An
                    // equal or empty target writes just "Id". The comparison is exact and
                    // case-sensitive.
                    if (fixedMapping.SourceColumn != fixedMapping.TargetColumn && !string.IsNullOrEmpty(fixedMapping.TargetColumn))
                    {
                        builder.Append(WrapColumnsContainingSpaces(fixedMapping.TargetColumn) + " = ");
                    }
                    builder.Append(WrapColumnsContainingSpaces(fixedMapping.SourceColumn));
                }

                // Rule
                AstAdfDataflowRuleMappingColumnNode ruleMapping = column as AstAdfDataflowRuleMappingColumnNode;
                if (ruleMapping != null)
                {
                    // Missing rule expressions become empty strings before unescaping, so a rule
                    // with no source expression and no regular expression still writes "match()".
                    string sourceColumnExpression = UnencodedXml.UnescapeXml(ruleMapping.SourceColumnNameExpression?.Value ?? string.Empty);
                    string sourceColumnRegex = UnencodedXml.UnescapeXml(ruleMapping.SourceColumnNameRegEx?.Value ?? string.Empty);
                    string targetColumnExpression = UnencodedXml.UnescapeXml(ruleMapping.TargetColumnNameExpression?.Value ?? string.Empty);

                    builder.Append("each(");

                    // A regular expression takes priority over the source expression: it is
                    // written between backticks inside patternMatch(, and a source expression,
                    // when set, only adds one more argument.
                    if (!string.IsNullOrWhiteSpace(sourceColumnRegex))
                    {
                        builder.Append("patternMatch(`" + sourceColumnRegex + "`");
                        if (!string.IsNullOrWhiteSpace(sourceColumnExpression))
                        {
                            builder.Append(", {sourceExpression}");
                        }
                    }
                    else
                    {
                        // Without a regular expression the source expression is the match
                        // condition, giving e.g. "each(match(x)".
                        builder.Append("match(" + sourceColumnExpression);
                    }

                    builder.Append("), ");
                    // The target part is left out when it is empty or exactly "$$". Source "x" and
                    // target "t" give "each(match(x), t =  $$)" with two spaces before $$, while
                    // no target gives "each(match(x), )".
                    if (!string.IsNullOrEmpty(targetColumnExpression) && !string.Equals(targetColumnExpression, "$$"))
                    {
                        builder.Append(targetColumnExpression + " =  $$");
                    }
                    builder.Append(")");
                }

                // Set for every node, so a node that is neither a fixed nor a rule mapping still
                // gets a separator before the next mapping.
                isFirst = false;
            }

            builder.Append(")");
        }

        /// <summary>
        /// Ends a transformation by dropping one trailing comma and naming the output stream, so
        /// "...name: 'x'," plus a newline becomes "...name: 'x') ~&gt; out". The other helpers rely
        /// on this to leave a final comma in place.
        /// </summary>
        internal static void AddOutputPostfix(this StringBuilder builder, string outputName)
        {
            // remove a trailing comma
            for (int i = builder.Length - 1; i >= 0; i--)
            {
                // Scans backwards over trailing white space. If the first other character is a
                // comma, it and everything after it are removed.
                char c = builder[i];
                if (c == ',')
                {
                    builder.Remove(i, builder.Length - i);
                    break;
                }

                // Any other last character stops the scan and the trailing white space stays, so
                // "...)" plus a newline ends as that text followed by ") ~> out".
                if (!char.IsWhiteSpace(c))
                {
                    break;
                }
            }
            // Appends the closing parenthesis of the transformation and the stream name after
            // "~>"; an empty builder yields just ") ~> " and the name.
            builder.Append(") " + "~> " + outputName);
        }
        #endregion
    }
}
