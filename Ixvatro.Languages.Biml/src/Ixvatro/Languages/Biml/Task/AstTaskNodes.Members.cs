using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Project;

namespace Ixvatro.Languages.Biml.Task
{
    public abstract partial class AstTaskNode
    {
        /// <summary>The path a precedence constraint of another task starts at (scoped name Task.Output).</summary>
        public AstTaskflowOutputPathNode OutputPath { get; private set; }

        /// <summary>Creates the task's output path and enters it in the symbol table of the tree the task is made in.</summary>
        private void DefineOutputPath()
        {
            OutputPath = new AstTaskflowOutputPathNode(this) { Name = "Output" };
            OutputPath.DefineSymbol();
        }

        /// <summary>The SSIS reference path of the executable: Package, Package\Container\Task, Package.EventHandlers[OnError]\Task.</summary>
        public string RefId
        {
            get
            {
                var parentTask = FirstParent<AstTaskNode>();
                return parentTask == null ? "Package"
                    : this is AstTaskEventHandlerNode ? parentTask.RefId + ".EventHandlers[" + Name + "]"
                    : parentTask.RefId + "\\" + Name;
            }
        }

        /// <summary>The properties an expression on the task may set (none are listed for imported tasks).</summary>
        public IEnumerable<AstPropertyNode> ExpressionProperties
        {
            get { return Enumerable.Empty<AstPropertyNode>(); }
        }

        /// <summary>The variables of the task and of the tasks (containers, package) around it, nearest first.</summary>
        public IEnumerable<AstVariableNode> VisibleVariables
        {
            get
            {
                for (IFrameworkItem item = this; item != null; item = item.ParentItem)
                {
                    if (item is AstTaskNode task)
                    {
                        foreach (var variable in task.Variables)
                        {
                            yield return variable;
                        }
                    }
                }
            }
        }

        public IEnumerable<AstParameterNode> VisiblePackageParameters
        {
            get { return FirstThisOrParent<AstPackageNode>()?.Parameters ?? Enumerable.Empty<AstParameterNode>(); }
        }

        /// <summary>The parameters of the projects in the root that hold the task's package.</summary>
        public IEnumerable<AstParameterNode> VisibleProjectParameters
        {
            get
            {
                var package = FirstThisOrParent<AstPackageNode>();
                var root = FirstThisOrParent<AstRootNode>();
                return root == null || package == null ? Enumerable.Empty<AstParameterNode>()
                    : root.Projects.OfType<AstPackageProjectNode>().Where(i => i.Packages.Any(j => j.Package == package)).SelectMany(i => i.Parameters);
            }
        }
    }

    public abstract partial class AstVariableBaseNode
    {
        /// <summary>The name SSIS expressions and tasks refer to the variable by.</summary>
        public abstract string QualifiedName { get; }
    }

    public partial class AstVariableNode
    {
        public override string QualifiedName
        {
            get { return Namespace + "::" + Name; }
        }
    }

    public partial class AstParameterNode
    {
        public override string QualifiedName
        {
            get { return (ParentItem is AstPackageNode ? "$Package::" : "$Project::") + Name; }
        }
    }
}
