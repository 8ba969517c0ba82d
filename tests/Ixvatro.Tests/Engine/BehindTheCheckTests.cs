/*
 * Runs the phase-workflow engine on an XmlIR built from source files and checks what comes out.
 * xUnit builds a new class instance for each test, so each test gets its own temp directory and
 * RunnableContext. LoadSources turns paths into an XmlIR with ImportSsis set to false. A
 * PhaseWorkflowLoader then picks the default workflow and executes it. The recording phases below
 * append their names to the "Ran" compiler setting, so a test can read back which phases ran, in
 * what order, and which were skipped by condition, by the disabled list or by input type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvatro.Biml;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Xunit;

namespace Ixvatro.Tests.Engine
{
    /// <summary>What BimlRunner.RunBiml does once a licence check has passed.</summary>
    public class BehindTheCheckTests : IDisposable
    {
        private readonly string _directory = Directory.CreateTempSubdirectory("bimlrun").FullName;
        private readonly RunnableContext _context = new RunnableContext(new ValidationReporter());

        public void Dispose()
        {
            // The recursive delete removes the written sources and the workflow file together
            // after each test.
            Directory.Delete(_directory, true);
        }

        private XmlIR LoadSources(IEnumerable<string> sources)
        {
            // The schema is read from a manifest resource in the assembly that holds AstNode.
            // Caching is off, and the same flag is passed to each AddXml call below.
            var irXml = new XmlIR(_context, typeof(AstNode).Assembly.GetManifestResourceStream("Ixvatro.Languages.Biml.Biml.xsd")) { CacheDocuments = false };
            foreach (var sourcePath in sources)
            {
                // Paths are made absolute before loading, so relative inputs resolve against the
                // current directory.
                irXml.AddXml(Path.GetFullPath(sourcePath), XmlIRDocumentType.ModelFile, irXml.CacheDocuments);
            }

            // This is set after loading, and the second test's phase conditions read it:
            // "ImportSsis" is false and "!ImportSsis" is true.
            irXml.CompilerSettings["ImportSsis"] = false;
            return irXml;
        }

        [Fact]
        public void DefaultWorkflowRunsOnTheLoadedSources()
        {
            var present = Path.Combine(_directory, "model.biml");
            File.WriteAllText(present, "<Biml xmlns=\"http://schemas.ixvatro.com/biml.xsd\" />");
            var irXml = LoadSources(new[] { present });

            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", compilerSettings: null, runnableContext: _context);
            // Executing the default workflow turns the XmlIR into an AstIR.
            var result = loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);

            // Same rather than Equal: the AstIR carries the very dictionary the XmlIR started
            // with, so settings written before the run are visible after it.
            Assert.Same(irXml.CompilerSettings, Assert.IsType<AstIR>(result).CompilerSettings);
        }

        [Fact]
        public void WorkflowFileRunsPhasesInOrderHonouringConditionsAndInputKinds()
        {
            var workflowPath = Path.Combine(_directory, "workflows.xml");
            File.WriteAllText(workflowPath,
                "<PhaseWorkflows DefaultWorkflow=\"Test\"><PhaseWorkflow Name=\"Test\">" +
                "<Phase Name=\"First\" PhaseFriendlyName=\"RecordingPhase\" Assembly=\"Ixvatro.Tests\" />" +
                "<Phase Name=\"OnlyOnImport\" PhaseFriendlyName=\"RecordingPhase\" Condition=\"ImportSsis\" />" +
                "<Phase Name=\"Disabled\" PhaseFriendlyName=\"RecordingPhase\" />" +
                "<Phase Name=\"Last\" PhaseFriendlyName=\"RecordingPhase\" Condition=\"!ImportSsis\" />" +
                "<Phase Name=\"NeedsAst\" PhaseFriendlyName=\"AstOnlyPhase\" />" +
                "</PhaseWorkflow></PhaseWorkflows>");
            var irXml = LoadSources(new string[0]);
            // This names the third phase, which has no condition, so only this list keeps it from
            // running.
            irXml.CompilerSettings["DisabledPhases"] = "Disabled";

            // This loader reads workflow definitions from the temp directory, which holds only the
            // file written above.
            var loader = new PhaseWorkflowLoader(_directory, _context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);

            // Trace: First runs, OnlyOnImport fails its condition, and Disabled is in
            // DisabledPhases. Last passes !ImportSsis. NeedsAst never reaches Execute, or its name
            // would be recorded as well.
            Assert.Equal(new[] { "First", "Last" }, (IEnumerable<string>)irXml.CompilerSettings["Ran"]);
            // The input-type mismatch is reported, not thrown, because the run above returned
            // normally. It is the only error.
            var error = Assert.Single(_context.ValidationReporter.Errors);
            Assert.Contains("'NeedsAst' of workflow 'Test' takes AstIR", error.Message);
        }
    }

    [PhaseFriendlyName("RecordingPhase")]
    public class RecordingPhase : BasicPhase
    {
        public RecordingPhase(string workflowUniqueName, RunnableContext runnableContext, string condition)
            : base(workflowUniqueName, runnableContext, condition)
        {
        }

        public override string Name
        {
            get { return "RecordingPhase"; }
        }

        public override Type InputIRType
        {
            get { return typeof(XmlIR); }
        }

        public override IIR Execute(IIR predecessorIR)
        {
            // Both checks read the incoming IR's settings: the condition string given to the
            // constructor, and the DisabledPhases list.
            if (EvaluateCondition(predecessorIR) && !IsPhaseDisabled(predecessorIR.CompilerSettings))
            {
                object ran;
                // Append followed by ToList builds a new list each time and stores it back; the
                // first phase to run creates the list. WorkflowUniqueName is the phase Name from
                // the workflow file, which is what the test compares.
                predecessorIR.CompilerSettings["Ran"] = predecessorIR.CompilerSettings.TryGetValue("Ran", out ran) ? ((IEnumerable<string>)ran).Append(WorkflowUniqueName).ToList() : new List<string> { WorkflowUniqueName };
            }

            // The same IR object goes on to the next phase, so each later phase sees the updated
            // "Ran" list.
            return predecessorIR;
        }
    }

    [PhaseFriendlyName("AstOnlyPhase")]
    public class AstOnlyPhase : RecordingPhase
    {
        /// <summary>
        /// No condition is passed, so only the input type can stop this phase.
        /// </summary>
        public AstOnlyPhase(string workflowUniqueName, RunnableContext runnableContext)
            : base(workflowUniqueName, runnableContext, null)
        {
        }

        public override Type InputIRType
        {
            // This declares AstIR, but the workflow hands on an XmlIR; that mismatch produces the
            // reported error.
            get { return typeof(AstIR); }
        }
    }
}
