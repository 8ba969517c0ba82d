/*
 * Translates an imported SSIS container and its child executables into a Biml container task node.
 * Translate creates the node; ToBimlModel translates each child through TranslateTask, adds the
 * precedence constraints between them and then calls SortChildTasks. TranslateTask chooses a
 * translator for an executable from its ExecutableType string. It tests name prefixes and, when
 * the string parses as a GUID, fixed GUIDs, in a set order where the first match wins. Nested
 * sequence containers come back into Translate, so the same steps repeat at each level.
 * SortChildTasks puts the children into dependency order and, when their links form one uniform
 * chain, replaces them with a container constraint mode.
 */
using System;
using System.Linq;
using Ixvatro.Biml.DataflowEngine.DataflowGraphs;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisImporter.Translator.Tasks;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Dataflow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Containers
{
    /// <summary>
    /// Holds no state of its own; all that is shared between calls travels in the Context argument
    /// and in the Biml nodes being built.
    /// </summary>
    internal static class ContainerTranslator
    {
        /// <summary>
        /// Registered through TranslatorMapping for AstContainerTaskNode. A node that is not an
        /// AstContainerTaskNode yields null instead of throwing; otherwise the node is passed on to
        /// Translate with the same parent and context.
        /// </summary>
        [TranslatorMapping(typeof(AstContainerTaskNode))]
        internal static Ixvatro.Languages.Biml.AstNode Translate(Ixvatro.Languages.Biml.AstNode node, IFrameworkItem parentItem, Context context)
        {
            var container = node as AstContainerTaskNode;
            return container == null ? null : Translate(container, parentItem, context);
        }

        /// <summary>
        /// Creates a fresh container node under parentItem, lets ExecutableTranslator fill it from
        /// the source container, then builds its children and links through ToBimlModel.
        /// TranslateTask also comes here for STOCK:SEQUENCE executables, so nested sequences
        /// recurse through this method.
        /// </summary>
        static internal AstContainerTaskBaseNode Translate(IContainer container, IFrameworkItem parentItem, Context context)
        {
            // The node takes its incremental change tracking setting from
            // Utility.ForceDisableIncrementalChangeTracking when it is created.
            var astContainerNode = new AstContainerTaskNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };
            // Runs before ToBimlModel, so whatever ExecutableTranslator sets on the node is
            // already there when the child tasks are translated with it as their parent.
            ExecutableTranslator.Translate(container, astContainerNode, context);
            return ToBimlModel(container, astContainerNode, context);
        }

        /// <summary>
        /// Fills a node the caller already created, so it accepts any AstContainerTaskBaseNode and
        /// not only the one Translate makes. The steps run in a fixed order: all child tasks first,
        /// then the precedence constraints between them, then SortChildTasks, which reads both to
        /// decide the order and the mode. Returns the same node it was given.
        /// </summary>
        public static AstContainerTaskBaseNode ToBimlModel(IContainer container, AstContainerTaskBaseNode astContainerNode, Context context)
        {
            // Linear is only the starting mode. SortChildTasks may keep it or switch it to
            // ParallelWithOrPrecedence. It leaves the mode untouched when the links cannot be
            // simplified.
            astContainerNode.ConstraintMode = ContainerConstraintMode.Linear;
            foreach (var c in container.Executables)
            {
                // Each child is translated with this container node as its parent, in the order
                // the source lists them.
                var astTask = TranslateTask(c, astContainerNode, context);
                if (astTask != null)
                {
                    astContainerNode.Tasks.Add(astTask);
                }
                else
                {
                    // A child without a usable translation is left out of Tasks rather than
                    // stopping the import, and the warning names the task, its runtime type and
                    // this container. Because of the as casts in TranslateTask, this also happens
                    // when the chosen translator returns something that is not an AstTaskNode.
                    context.SsisImportResults.ValidationReporter.Report(Severity.Warning, "No translator was found for the task {0} of type {1} in container {2}.", c.Name, c.GetType().Name, container.Name);
                }
            }

            // The foreach casts each element to PrecedenceConstraint, so an element of another
            // type throws InvalidCastException. This loop runs only once the task list is
            // complete.
            foreach (PrecedenceConstraint precedenceConstraint in container.PrecedenceConstraints)
            {
                PrecedenceConstraintTranslator.Translate(astContainerNode, precedenceConstraint, context);
            }

            // Sorting comes last because it depends on both the tasks and the constraints just
            // added.
            SortChildTasks(astContainerNode);

            return astContainerNode;
        }

        /// <summary>
        /// Puts the child tasks into the order of a topological search over their dependency graph,
        /// moving them inside node.Tasks. While walking that order it also checks the links. Every
        /// task after the first must have exactly one incoming constraint, that constraint must
        /// come from the task just before it with operation type Constraint, and all of them must
        /// share one EvaluationValue. If the shared value is And, the container becomes Linear; if
        /// it is Constraint, the container becomes ParallelWithOrPrecedence. In both cases the
        /// explicit constraints are removed. Otherwise the constraints stay and the mode is left
        /// unchanged.
        /// </summary>
        private static void SortChildTasks(AstContainerTaskBaseNode node)
        {
            // No children, nothing to sort
            if (node.Tasks.Count == 0)
            {
                return;
            }

            // The graph is built from the tasks and constraints that ToBimlModel has just put on
            // the node.
            var graph = TaskDataflowGraph.GetDataflowGraph(node);
            System.Collections.Generic.IList<IDataflowItem> sortedTasks = null;
            try
            {
                // ToList takes the whole order before any task is moved, so reordering node.Tasks
                // below cannot disturb the enumeration.
                sortedTasks = graph.TopologicalSearch.ToList();
            }
            catch (Exception)
            {
                // If the search throws, the method stops without reporting anything: tasks keep
                // their translated order, and the constraints and mode are not touched.
                return;
            }

            // Cleared by any failed check. Once false, the remaining tasks are still reordered,
            // but the constraints are kept.
            bool isArrangeable = true;

            // Takes the EvaluationValue of the first valid link; every later link must carry the
            // same value.
            var arrangeableOperation = TaskEvaluationOperationValue.And;
            // The task placed at the previous position. It is null before the first task, so the
            // first task's inputs are never checked.
            AstTaskNode previousTask = null;

            // Stays true until the first valid link is seen. If no link is ever checked, as with a
            // single child, arrangeableOperation keeps its And default and the container becomes
            // Linear.
            bool foundFirstPrecedence = true;
            // Target index in node.Tasks for the current item of the sorted order; it advances
            // once per item.
            int i = 0;
            foreach (IDataflowItem dataflowItem in sortedTasks)
            {
                // An item of the sorted order may be a task itself or a nested graph; a graph is
                // resolved to its root container below.
                var container = dataflowItem as AstTaskNode;
                if (container == null)
                {
                    // An item that is none of these three types leaves container null. It is then
                    // neither checked nor moved, and previousTask becomes null for the next item.
                    var taskGraph = dataflowItem as TaskDataflowGraph;
                    var transformationGraph = dataflowItem as TransformationDataflowGraph;
                    if (taskGraph != null)
                    {
                        container = taskGraph.RootContainer as AstTaskNode;
                        if (container == null)
                        {
                            // A task graph whose root is not an AstTaskNode ends the walk at once.
                            // Tasks not yet reached stay where they are, and nothing is
                            // simplified.
                            isArrangeable = false;
                            break;
                        }
                    }
                    else if (transformationGraph != null)
                    {
                        container = transformationGraph.RootContainer as AstTaskNode;
                        if (container == null)
                        {
                            // Handled the same way as a task graph without an AstTaskNode root.
                            isArrangeable = false;
                            break;
                        }
                    }
                }

                // Reached only with a task in hand; the branches above have already stopped the
                // walk for graphs without one.
                if (container != null)
                {
                    // The link check applies only from the second placed task on.
                    if (previousTask != null)
                    {

                        // A task with no constraint list, or with zero or several inputs, breaks
                        // the chain. The walk still goes on so that the remaining tasks are
                        // reordered.
                        if (container.PrecedenceConstraints == null ||
                            container.PrecedenceConstraints.Inputs.Count != 1)
                        {
                            isArrangeable = false;
                        }
                        else
                        {
                            // The single input must come from the task placed just before this
                            // one. Its OutputPath is walked up to the nearest AstTaskNode, which
                            // must be previousTask itself, and its EvaluationOperation must be
                            // Constraint.
                            var parent = container.PrecedenceConstraints.Inputs[0];
                            if (parent == null || parent.OutputPath == null ||
                                parent.EvaluationOperation != TaskEvaluationOperationType.Constraint ||
                                parent.OutputPath.FirstThisOrParent<AstTaskNode>() != previousTask)
                            {
                                isArrangeable = false;
                            }
                            else if (foundFirstPrecedence)
                            {
                                // The first valid link fixes the value that every later link must
                                // share.
                                foundFirstPrecedence = false;
                                arrangeableOperation = parent.EvaluationValue;
                            }
                            else if (parent.EvaluationValue != arrangeableOperation)
                            {
                                // Example: A to B linked with And and B to C linked with
                                // Constraint. The first link sets And, the second differs, so the
                                // chain is not simplified.
                                isArrangeable = false;
                            }
                        }
                    }

                    // The task moves from wherever it sits to position i. Example: Tasks [C, A, B]
                    // and sorted order A, B, C. A moves from 1 to 0, giving [A, C, B]; B moves
                    // from 2 to 1, giving [A, B, C]; C is already at 2.
                    int oldIndex = node.Tasks.IndexOf(container);
                    if (oldIndex != i)
                    {
                        node.Tasks.Move(oldIndex, i);
                    }
                }

                // Also set when container is null, which skips the link check for the next item.
                previousTask = container;
                i++;
            }

            // Example: tasks A, B, C where B's single input comes from A and C's from B, both with
            // And, end as Linear with no constraints. If C also had an input from A, it would have
            // two inputs and everything would stay as it is. A uniform value other than And or
            // Constraint also leaves the constraints and the mode unchanged.
            if (isArrangeable)
            {
                // With every link using And, the constraints only restate the task order, so they
                // are removed and the container is marked Linear.
                if (arrangeableOperation == TaskEvaluationOperationValue.And)
                {
                    node.ConstraintMode = ContainerConstraintMode.Linear;
                    foreach (var container in node.Tasks)
                    {
                        if (container.PrecedenceConstraints != null)
                        {
                            // Detaches each task's whole PrecedenceConstraints collection, not
                            // only the single input checked above; the position in Tasks now
                            // carries the sequence.
                            container.PrecedenceConstraints.RemoveFromParent();
                        }
                    }
                    
                }
                else if (arrangeableOperation == TaskEvaluationOperationValue.Constraint)
                {
                    // When every link's value is Constraint, the container switches to
                    // ParallelWithOrPrecedence and the explicit links are dropped the same way.
                    node.ConstraintMode = ContainerConstraintMode.ParallelWithOrPrecedence;
                    foreach (var container in node.Tasks)
                    {
                        if (container.PrecedenceConstraints != null)
                        {
                            container.PrecedenceConstraints.RemoveFromParent();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the translator for one child executable from its ExecutableType. It tests the
        /// type string against name prefixes, ignoring case, and for many task kinds also against
        /// exact GUIDs when the string parses as one. Branches run in a fixed order and the first
        /// match returns, so an entry added earlier can take executables from a later one. Results
        /// are cast with as, so a translator returning something other than an AstTaskNode produces
        /// null, which ToBimlModel reports as a warning.
        /// </summary>
        static private AstTaskNode TranslateTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Stays null when ExecutableType is not GUID text; then every GUID comparison below is
            // false and only the prefix tests can match.
            Guid? guidType = null;
            try
            {
                // The Guid string constructor throws FormatException on text that is not a GUID,
                // and the exception is caught and ignored here. Type names such as STOCK:SEQUENCE
                // take that path.
                guidType = new Guid(executable.ExecutableType);
            }
            catch (Exception)
            {
            }

            // Dataflow Task
            if (executable.ExecutableType.StartsWith("SSIS.Pipeline", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.Pipeline", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("DTS.Pipeline", StringComparison.OrdinalIgnoreCase) ||
                guidType.HasValue && guidType.Value == new Guid("{C3BF9DC1-4715-4694-936F-D3CFDA9E42C5}") ||
                guidType.HasValue && guidType.Value == new Guid("{E3CFBEA8-1F48-40D8-91E1-2DEDC1EDDD56}") ||
                guidType.HasValue && guidType.Value == new Guid("{5918251B-2970-45A4-AB5F-01C3C588FE5A}"))
            {
                // Dataflow tasks are tested first, by three name prefixes or three GUIDs.
                return DataflowTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            else
            // AS Ddl Task
            if (executable.ExecutableType.StartsWith("Microsoft.DataTransformationServices.Tasks.DTSProcessingTask.ASExecuteDDLTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.ASExecuteDDLTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{070EF51B-33EC-4b4c-983C-59DBB8E2BB23}") ||
                     guidType.HasValue && guidType.Value == new Guid("{FC95DF06-8E20-4f90-BFD5-B48AFA59C158}") ||
                     guidType.HasValue && guidType.Value == new Guid("{FCA58F9B-5937-4FCF-B851-8683F7B5A98F}"))
            {
                // The Analysis Services DDL and processing tasks are matched right after dataflow,
                // each by two prefixes or three GUIDs.
                return AnalysisServicesExecuteDdlTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // AS Processing Task
            else if (executable.ExecutableType.StartsWith("Microsoft.DataTransformationServices.Tasks.DTSProcessingTask.DTSProcessingTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.DTSProcessingTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{BA9F04BE-A93C-4c41-9E74-B8B9DB2D320B}") ||
                     guidType.HasValue && guidType.Value == new Guid("{BB85884C-3512-450f-9DB6-1AEDE8284283}") ||
                     guidType.HasValue && guidType.Value == new Guid("{517E3B72-5720-4B6C-B5A1-0D20B8339BA1}"))
            {
                return AnalysisServicesProcessingTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }

            // Maintenance-plan tasks are checked in a separate method, and a non-null result ends
            // the search here. A null result falls through to the stock task tests below, even
            // when a maintenance translator matched but returned something that is not an
            // AstTaskNode.
            var maintenanceTranslated = TranslateMaintenanceTasks(executable, guidType, parentItem, context);
            if (maintenanceTranslated != null)
            {
                return maintenanceTranslated;
            }


            // Bulk Insert Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.BulkInsertTask.BulkInsertTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.BulkInsertTask", StringComparison.OrdinalIgnoreCase))
            {
                // Bulk insert, CDC control, message queue, send mail and web service tasks are
                // matched by name prefix only. An executable of these kinds typed by GUID falls
                // through to the later tests.
                return BulkInsertTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // CDC Control Task
            else if (executable.ExecutableType.StartsWith("Attunity.SqlServer.CDCControlTask.CdcControlTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Attunity.CdcControlTask", StringComparison.OrdinalIgnoreCase))
            {
                return CdcControlTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Data Profiling Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.DataProfilingTask.DataProfilingTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.DataProfilingTask", StringComparison.OrdinalIgnoreCase))
            {
                return DataProfilingTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Execute Package Task
            else if (executable.ExecutableType.StartsWith("SSIS.ExecutePackageTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.ExecutePackageTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{8FE4A9F8-D077-436B-9B00-C1EEAEFAFE55}") ||
                     guidType.HasValue && guidType.Value == new Guid("{D952C6E4-FC5B-41F9-B16C-C168F8AC5F5B}"))
            {
                return ExecutePackageTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Execute Process Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.ExecuteProcess.ExecuteProcess", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.ExecuteProcess", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{730F5F89-3336-4568-B2D1-7E8A26E2796F}") ||
                     guidType.HasValue && guidType.Value == new Guid("{6BD3E0BE-DDDE-4305-95D5-5B52C6EEF84F}"))
            {
                return ExecuteProcessTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Execute SQL Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.ExecuteSQLTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{3E0AAEAA-F8DC-370D-9206-0FC456CE748F}") ||
                     guidType.HasValue && guidType.Value == new Guid("{C876C481-2EA3-40E1-9D75-5F73D0BED1D4}"))
            {
                return ExecuteSqlTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Expression Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.ExpressionTask.ExpressionTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.ExpressionTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{2EE7D9A9-DA39-4F6F-A1E4-804F1FBC544C}"))
            {
                return ExpressionTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // File System Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.FileSystemTask.FileSystemTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.FileSystemTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{ECAB072B-BC8D-4698-8E76-68D11417899E}") ||
                     guidType.HasValue && guidType.Value == new Guid("{882ED50A-CCA5-427A-BB5D-2DC706DDD747}"))
            {
                return FileSystemTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Ftp Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.FtpTask.FtpTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.FtpTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{CC8D2B06-8088-44ee-870D-0F09F5860063}") ||
                     guidType.HasValue && guidType.Value == new Guid("{FA1E37FE-7A9A-406A-91DC-C3221F9945A2}"))
            {
                return FtpTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Messaging Queue Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.MessageQueueTask.MessageQueueTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.MessageQueueTask", StringComparison.OrdinalIgnoreCase))
            {
                return MessageQueueTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Script Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.ScriptTask.ScriptTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.ScriptTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{2EC4E475-058D-3590-8909-279F833D8B9C}") ||
                     guidType.HasValue && guidType.Value == new Guid("{8D1A24AD-9B5D-49E4-B160-53CD9D6ACCFD}"))
            {
                return ScriptTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Send Mail Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.SendMailTask.SendMailTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.SendMailTask", StringComparison.OrdinalIgnoreCase))
            {
                return SendMailTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Transfer Database Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.TransferDatabaseTask.TransferDatabaseTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.TransferDatabaseTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{D9E9F0F6-7771-4596-BC26-2A8BE222CB56}") ||
                     guidType.HasValue && guidType.Value == new Guid("{6C2A0641-7935-4351-8F04-1D4805285F0F}"))
            {
                return TransferDatabaseTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Transfer Error Messages Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.TransferErrorMessagesTask.TransferErrorMessagesTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.TransferErrorMessagesTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{2CF7E415-8548-4fc5-9D63-8B5AE4235385}") ||
                     guidType.HasValue && guidType.Value == new Guid("{D875B8F2-E2F0-451F-8E3B-7E18A6F1FA66}"))
            {
                return TransferErrorMessagesTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Transfer Jobs Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.TransferJobsTask.TransferJobsTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.TransferJobsTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{A3859AE1-B057-465e-B106-51CAA03F8532}") ||
                     guidType.HasValue && guidType.Value == new Guid("{DB493BD0-194A-47BA-8084-511537354DD4}"))
            {
                return TransferJobsTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Transfer Logins Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.TransferLoginsTask.TransferLoginsTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.TransferLoginsTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{64B59D0D-ECD9-4208-901B-54728ABD5AEB}") ||
                     guidType.HasValue && guidType.Value == new Guid("{117855DF-050F-4387-B537-27EAA787BD38}"))
            {
                return TransferLoginsTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Transfer Stored Procedures Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.TransferStoredProceduresTask.TransferStoredProceduresTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.TransferStoredProceduresTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{B5962EC6-9D1D-45ac-AEE3-123AFD3E48A1}") ||
                     guidType.HasValue && guidType.Value == new Guid("{FD5592B7-1CDF-4ABF-81AF-8C782E7F01FB}"))
            {
                return TransferMasterStoredProceduresTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Transfer SQL Server Objects Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.TransferSqlServerObjectsTask.TransferSqlServerObjectsTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.TransferSqlServerObjectsTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{A3859AE1-B057-465e-B106-51CAA03F8532}") ||
                     guidType.HasValue && guidType.Value == new Guid("{DB493BD0-194A-47BA-8084-511537354DD4}"))
            {
                return TransferSqlServerObjectsTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Web Service Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.WebServiceTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.WebServiceTask", StringComparison.OrdinalIgnoreCase))
            {
                return WebServiceTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // WMI Data Reader Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.WmiDataReaderTask.WmiDataReaderTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.WmiDataReaderTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{31665067-4647-43d8-8638-C347E3E5A5C9}") ||
                     guidType.HasValue && guidType.Value == new Guid("{20793BA8-9511-4B60-A723-D17FA8011D30}"))
            {
                return WmiDataReaderTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // WMI Event Watcher Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.WmiEventWatcherTask.WmiEventWatcherTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.WmiEventWatcherTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{36CA769C-EDAA-41d7-9FCA-E0789DC8E858}") ||
                     guidType.HasValue && guidType.Value == new Guid("{03CE90F7-220B-48BB-A1EB-8F279F76C02A}"))
            {
                return WmiEventWatcherTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // XML Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.XMLTask.XMLTask", StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.XMLTask", StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{0656BAF4-02C2-4413-B57C-77852EA9B106}") ||
                     guidType.HasValue && guidType.Value == new Guid("{67EA6C7C-6030-4194-A3C0-C52455A70ADD}"))
            {
                return XmlTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // ActiveX Script Task
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.ActiveXScriptTask.ActiveXScriptTask",
                     StringComparison.OrdinalIgnoreCase))
            {
                // ActiveX script tasks go to CustomTaskTranslator.TranslateCustomTask, whose
                // result is returned directly without an as cast.
                return CustomTaskTranslator.TranslateCustomTask(executable, parentItem, context);
            }
            else if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Dts.Tasks.DMQueryTask.DMQueryTask",
                     StringComparison.OrdinalIgnoreCase) ||
                     executable.ExecutableType.StartsWith("Microsoft.PXPipelineDMQuery",
                     StringComparison.OrdinalIgnoreCase) ||
                     guidType.HasValue && guidType.Value == new Guid("{8CB33E76-4BCC-46d0-854F-5D4846AB1491}") ||
                     guidType.HasValue && guidType.Value == new Guid("{A30DBD8E-A417-4bfe-8CE8-EEDE7A4B5AAB}") ||
                     guidType.HasValue && guidType.Value == new Guid("{DF3C9778-2DB4-47C6-BA5A-AFB933958F3C}"))
            {
                // The data mining query task takes the same TranslateCustomTask route, matched by
                // two prefixes or three GUIDs.
                return CustomTaskTranslator.TranslateCustomTask(executable, parentItem, context);
            }

            // Third-party cloud and Hadoop task types are recognised only when the licensed
            // feature manager enables them. Otherwise they reach the same container tests and
            // final fallback as any unknown type.
            if (Ixvatro.Utility.LicenseKeys.LicensedFeatureManager.GetInstance().EnableThirdPartySsisTasksAndComponents)
            {
                // Azure Blob Download Task
                if (executable.ExecutableType.StartsWith("CopyFromBlobTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureBlobDownloadTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Azure Blob Upload Task
                if (executable.ExecutableType.StartsWith("CopyToBlobTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureBlobUploadTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Azure Data Lake Store File System Task
                else if (executable.ExecutableType.StartsWith("AdlsTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureDataLakeStoreFileSystemTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Azure HDI Tasks
                // Create Hdi Cluster Task
                else if (executable.ExecutableType.StartsWith("CreateHdiClusterTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureHDInsightCreateClusterTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Delete Hdi Cluster Task
                else if (executable.ExecutableType.StartsWith("DeleteHdiClusterTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureHDInsightDeleteClusterTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Hive Job Task
                else if (executable.ExecutableType.StartsWith("HiveTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureHDInsightHiveTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Pig Job Task
                else if (executable.ExecutableType.StartsWith("PigTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureHDInsightPigTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Dw Upload Task
                else if (executable.ExecutableType.StartsWith("DwUploadTask", StringComparison.OrdinalIgnoreCase))
                {
                    return AzureSqlDataWarehouseUploadTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // HDFS File System Task
                else if (executable.ExecutableType.StartsWith("HadoopFileSystemTask", StringComparison.OrdinalIgnoreCase))
                {
                    return HadoopFileSystemTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Hadoop Hive Task
                else if (executable.ExecutableType.StartsWith("HadoopHiveTask", StringComparison.OrdinalIgnoreCase))
                {
                    return HadoopHiveTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
                // Hadoop Pig Task
                else if (executable.ExecutableType.StartsWith("HadoopPigTask", StringComparison.OrdinalIgnoreCase))
                {
                    return HadoopPigTranslator.Translate(executable, parentItem, context) as AstTaskNode;
                }
            }
            // Only executables that implement IContainer can be sequences or loops, and those
            // translators take the container view of the executable.
            var container = executable as IContainer;
            if (container != null)
            {
                if (executable.ExecutableType.StartsWith("STOCK:SEQUENCE", StringComparison.OrdinalIgnoreCase))
                {
                    // A sequence recurses into Translate, so its children pass through ToBimlModel
                    // and this method again one level down.
                    return Translate(container, parentItem, context) as AstTaskNode;
                }

                    // Executable Types
                // For Loop
                if (executable.ExecutableType.StartsWith("STOCK:FORLOOP", StringComparison.OrdinalIgnoreCase))
                {
                    // For loops are matched by the STOCK:FORLOOP prefix only.
                    return ForLoopTranslator.Translate(container, parentItem, context) as AstTaskNode;
                }
                // ForEach Loop
                if (executable.ExecutableType.StartsWith("STOCK:FOREACHLOOP", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachADOEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachADOEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachSchemaRowsetEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachSchemaRowsetEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachDbEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachEventEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachFileEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachFromVarEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachItemEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachNodeListEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachNodeListEnumerator", StringComparison.OrdinalIgnoreCase) ||
                    executable.ExecutableType.StartsWith("Microsoft.ForEachSMOEnumerator", StringComparison.OrdinalIgnoreCase))
                {
                    // A foreach loop is recognised by the STOCK:FOREACHLOOP prefix or by any of
                    // the enumerator type names listed.
                    return ForEachLoopTranslator.Translate(container, parentItem, context) as AstTaskNode;
                }
            }
            // Everything left unmatched goes to CustomTaskTranslator.Translate: containers of
            // other types, unlicensed third-party tasks and prefix-only kinds typed by GUID. If
            // that result is not an AstTaskNode, the caller gets null.
            return CustomTaskTranslator.Translate(executable, parentItem, context) as AstTaskNode;
        }

        /// <summary>
        /// Uses the same matching scheme for maintenance-plan tasks, with prefix tests in order
        /// where the first match returns. Only the backup task is also matched by GUID; the others
        /// need their type name. Returns null when nothing matches, and TranslateTask then
        /// continues with its own tests.
        /// </summary>
        private static AstTaskNode TranslateMaintenanceTasks(IExecutable executable, Guid? executableTypeGuid,
            IFrameworkItem parentItem, Context context)
        {
            // Backup Database Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceBackupTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceBackupTask", StringComparison.OrdinalIgnoreCase) ||
                executableTypeGuid.HasValue && executableTypeGuid.Value == new Guid("{8e9ba4eb-9e3d-427d-932b-a8c06f7d6e27}"))
            {
                // executableTypeGuid is the value TranslateTask already parsed, so the type string
                // is not parsed a second time.
                return BackupDatabaseTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            
            // Check Database Integrity Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceCheckIntegrityTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceCheckIntegrityTask", StringComparison.OrdinalIgnoreCase))
            {
                return CheckDatabaseIntegrityTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Execute SQL Server Agent Job Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceExecuteAgentJobTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceExecuteAgentJobTask", StringComparison.OrdinalIgnoreCase))
            {
                return ExecuteSqlServerAgentJobTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Execute T-SQL Statement Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceTSQLExecuteTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceTSQLExecuteTask", StringComparison.OrdinalIgnoreCase))
            {
                return ExecuteExecuteTsqlStatementTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // History Cleanup Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceHistoryCleanupTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceHistoryCleanupTask", StringComparison.OrdinalIgnoreCase))
            {
                return HistoryCleanupTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Maintenance cleanup Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceFileCleanupTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceFileCleanupTask", StringComparison.OrdinalIgnoreCase))
            {
                return MaintenanceCleanupTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Notify Operator Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceNotifyOperatorTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceNotifyOperatorTask", StringComparison.OrdinalIgnoreCase))
            {
                return NotifyOperatorTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }

            // Rebuild Index Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceReindexTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceReindexTask", StringComparison.OrdinalIgnoreCase))
            {
                return RebuildIndexTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Defragment Index Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceDefragmentIndexTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceDefragmentIndexTask", StringComparison.OrdinalIgnoreCase))
            {
                // DbMaintenanceDefragmentIndexTask types are translated by
                // ReorganizeIndexTranslator.
                return ReorganizeIndexTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Shrink Database Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceShrinkTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceShrinkTask", StringComparison.OrdinalIgnoreCase))
            {
                return ShrinkDatabaseTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }
            // Update Statistics Task
            if (executable.ExecutableType.StartsWith("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceUpdateStatisticsTask", StringComparison.OrdinalIgnoreCase) ||
                executable.ExecutableType.StartsWith("Microsoft.DbMaintenanceUpdateStatisticsTask", StringComparison.OrdinalIgnoreCase))
            {
                return UpdateStatisticsTranslator.Translate(executable, parentItem, context) as AstTaskNode;
            }

            return null;
        }
    }
}
