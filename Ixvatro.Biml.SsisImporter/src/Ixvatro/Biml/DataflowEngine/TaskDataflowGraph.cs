using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Dataflow;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.DataflowEngine.DataflowGraphs
{
    /// <summary>The tasks of a container as a graph whose edges are their precedence constraints.</summary>
    public class TaskDataflowGraph : IDataflowItem
    {
        private TaskDataflowGraph(AstContainerTaskBaseNode rootContainer)
        {
            RootContainer = rootContainer;
        }

        public AstContainerTaskBaseNode RootContainer { get; private set; }

        /// <summary>
        /// The container's tasks, each after the tasks its precedence constraints come from; tasks
        /// free to go keep their order in the container. Throws when the constraints form a cycle.
        /// </summary>
        public IEnumerable<IDataflowItem> TopologicalSearch
        {
            get
            {
                var tasks = RootContainer.Tasks.ToList();
                var predecessors = tasks.ToDictionary(i => i, i => i.PrecedenceConstraints == null ? new List<AstTaskNode>()
                    : i.PrecedenceConstraints.Inputs.Select(j => j.OutputPath?.FirstThisOrParent<AstTaskNode>()).Where(j => j != null && j != i && tasks.Contains(j)).Distinct().ToList());
                var sorted = new List<IDataflowItem>();
                while (tasks.Count > 0)
                {
                    var next = tasks.FirstOrDefault(i => predecessors[i].All(j => sorted.Contains(j)));
                    if (next == null)
                    {
                        throw new InvalidOperationException("The precedence constraints of " + RootContainer.ItemLabel + " form a cycle.");
                    }

                    sorted.Add(next);
                    tasks.Remove(next);
                }

                return sorted;
            }
        }

        public static TaskDataflowGraph GetDataflowGraph(AstContainerTaskBaseNode rootContainer)
        {
            return new TaskDataflowGraph(rootContainer);
        }
    }
}
