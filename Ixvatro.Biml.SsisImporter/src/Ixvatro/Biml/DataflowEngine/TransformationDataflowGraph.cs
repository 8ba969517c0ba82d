using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Dataflow;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.DataflowEngine.DataflowGraphs
{
    /// <summary>The transformations of a data flow as a graph whose edges are the paths from outputs to inputs.</summary>
    public class TransformationDataflowGraph : IDataflowItem
    {
        private TransformationDataflowGraph(AstDataflowTaskNode rootContainer)
        {
            RootContainer = rootContainer;
        }

        public AstDataflowTaskNode RootContainer { get; private set; }

        /// <summary>The transformations each after those whose outputs it reads; those free to go keep their order in the data flow.</summary>
        public IEnumerable<IDataflowItem> TopologicalSearch
        {
            get { return SortToMinimizeInputPaths(); }
        }

        public static TransformationDataflowGraph GetDataflowGraph(AstDataflowTaskNode rootContainer)
        {
            return new TransformationDataflowGraph(rootContainer);
        }

        /// <summary>
        /// A topological order of the transformations in which, where the paths allow it, a
        /// transformation with one input comes right after the transformation whose preferred
        /// output it reads, so that its input path can be left implied. Throws when the paths form
        /// a cycle.
        /// </summary>
        public IList<AstTransformationNode> SortToMinimizeInputPaths()
        {
            var remaining = RootContainer.Transformations.ToList();
            var predecessors = remaining.ToDictionary(i => i, i => i.DataflowInputs
                .Select(j => j.OutputPath?.FirstParent<AstTransformationNode>())
                .Where(j => j != null && j != i && remaining.Contains(j)).Distinct().ToList());
            var sorted = new List<AstTransformationNode>();
            while (remaining.Count > 0)
            {
                var ready = remaining.Where(i => predecessors[i].All(sorted.Contains)).ToList();
                if (ready.Count == 0)
                {
                    throw new InvalidOperationException("The paths of " + RootContainer.ItemLabel + " form a cycle through " + string.Join(", ", remaining.Select(i => i.Name)) + ".");
                }

                var previous = sorted.LastOrDefault();
                var next = previous == null ? null : ready.FirstOrDefault(i => i.DataflowInputs.Count == 1 && i.DataflowInputs[0].OutputPath != null && i.DataflowInputs[0].OutputPath == previous.PreferredOutputPath);
                next = next ?? ready[0];
                sorted.Add(next);
                remaining.Remove(next);
            }

            return sorted;
        }
    }
}
