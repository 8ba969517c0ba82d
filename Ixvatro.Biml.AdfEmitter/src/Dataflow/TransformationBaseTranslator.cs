/*
 * Sends a dataflow transformation node to the translator for its concrete type and returns that
 * translator's script text. Each branch casts with as and returns at the first non-null match. The
 * tests therefore run from top to bottom, and if one node type derived from another, the earlier
 * test would take it. A null node matches nothing, and like any node type not listed it ends in an
 * InvalidOperationException.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class TransformationBaseTranslator
    {
        internal static string GetScript(AstAdfDataflowTransformationBaseNode transformationNode)
        {
            // Aggregate nodes become aggregate( with an optional groupBy clause and column
            // patterns.
            var aggregateTransformation = transformationNode as AstAdfDataflowAggregateTransformationNode;
            if (aggregateTransformation != null)
            {
                return AggregateTransformationTranslator.GetScript(aggregateTransformation);
            }
            
            // Alter-row nodes become one action call per row condition.
            var alterRowTransformation = transformationNode as AstAdfDataflowAlterRowTransformationNode;
            if (alterRowTransformation != null)
            {
                return AlterRowTransformationTranslator.GetScript(alterRowTransformation);
            }

            // Conditional split nodes write their conditions, the disjoint flag and the named
            // output streams.
            var conditionalSplitTransformation = transformationNode as AstAdfDataflowConditionalSplitTransformationNode;
            if (conditionalSplitTransformation != null)
            {
                return ConditionalSplitTransformationTranslator.GetScript(conditionalSplitTransformation);
            }
            
            // Derived-column nodes write derive( with their column patterns.
            var derivedColumnsTransformation = transformationNode as AstAdfDataflowDerivedColumnsTransformationNode;
            if (derivedColumnsTransformation != null)
            {
                return DerivedColumnsTransformationTranslator.GetScript(derivedColumnsTransformation);
            }

            var existsTransformation = transformationNode as AstAdfDataflowExistsTransformationNode;
            if (existsTransformation != null)
            {
                return ExistsTransformationTranslator.GetScript(existsTransformation);
            }

            // Flatten nodes write foldDown(unroll(...)) followed by a column mapping.
            var flattenTransformation = transformationNode as AstAdfDataflowFlattenTransformationNode;
            if (flattenTransformation != null)
            {
                return FlattenTransformationTranslator.GetScript(flattenTransformation);
            }

            // Filter nodes write their condition verbatim.
            var filterTransformation = transformationNode as AstAdfDataflowFilterTransformationNode;
            if (filterTransformation != null)
            {
                return FilterTransformationTranslator.GetScript(filterTransformation);
            }

            var joinTransformation = transformationNode as AstAdfDataflowJoinTransformationNode;
            if (joinTransformation != null)
            {
                return JoinTransformationTranslator.GetScript(joinTransformation);
            }
            
            var lookupTransformation = transformationNode as AstAdfDataflowLookupTransformationNode;
            if (lookupTransformation != null)
            {
                return LookupTransformationTranslator.GetScript(lookupTransformation);
            }

            // Parse nodes write typed columns and then either delimited or json format settings.
            var parseTransformation = transformationNode as AstAdfDataflowParseTransformationNode;
            if (parseTransformation != null)
            {
                return ParseTransformationTranslator.GetScript(parseTransformation);
            }

            // Pivot nodes write groupBy, pivotBy, the aggregations and a column naming pattern.
            var pivotTransformation = transformationNode as AstAdfDataflowPivotTransformationNode;
            if (pivotTransformation != null)
            {
                return PivotTransformationTranslator.GetScript(pivotTransformation);
            }

            // Rank nodes write sort calls and a rank output column typed as long.
            var rankTransformation = transformationNode as AstAdfDataflowRankTransformationNode;
            if (rankTransformation != null)
            {
                return RankTransformationTranslator.GetScript(rankTransformation);
            }

            // Select nodes write an optional mapping and the skip-duplicate flags.
            var selectTransformation = transformationNode as AstAdfDataflowSelectTransformationNode;
            if (selectTransformation != null)
            {
                return SelectTransformationTranslator.GetScript(selectTransformation);
            }

            // Sort nodes write their sort columns and two flags.
            var sortTransformation = transformationNode as AstAdfDataflowSortTransformationNode;
            if (sortTransformation != null)
            {
                return SortTransformationTranslator.GetScript(sortTransformation);
            }

            // Surrogate key nodes write keyGenerate with a long start literal.
            var surrogateKeyTransformation = transformationNode as AstAdfDataflowSurrogateKeyTransformationNode;
            if (surrogateKeyTransformation != null)
            {
                return SurrogateKeyTransformationTranslator.GetScript(surrogateKeyTransformation);
            }

            var unionTransformation = transformationNode as AstAdfDataflowUnionTransformationNode;
            if (unionTransformation != null)
            {
                return UnionTransformationTranslator.GetScript(unionTransformation);
            }

            var unpivotTransformation = transformationNode as AstAdfDataflowUnpivotTransformationNode;
            if (unpivotTransformation != null)
            {
                return UnpivotTransformationTranslator.GetScript(unpivotTransformation);
            }

            var windowTransformation = transformationNode as AstAdfDataflowWindowTransformationNode;
            if (windowTransformation != null)
            {
                return WindowTransformationTranslator.GetScript(windowTransformation);
            }

            // A new node type needs its own branch above this line, or its nodes end here.
            throw new InvalidOperationException("Unknown ADF dataflow transformation node type.");
        }
    }
}
