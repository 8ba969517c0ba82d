using System;
using System.IO;
using Ixvatro.Biml;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Validation.PhaseWorkflows;
using Xunit;
namespace Ixvatro.Tests.Adf
{
    public class ScratchTest
    {
        [Fact]
        public void Scratch()
        {
            var dir = Directory.CreateTempSubdirectory("scr").FullName;
            var context = new RunnableContext(new ValidationReporter());
            var irXml = new XmlIR(context, null);
            irXml.AddXml(Environment.GetEnvironmentVariable("SCRATCH_BIML"), XmlIRDocumentType.ModelFile, false);
            irXml.CompilerSettings["AdfVersion"] = AdfVersion.AdfNative;
            irXml.CompilerSettings["AdfBuildMode"] = AdfBuildMode.MultipleJsonFiles | AdfBuildMode.ArmTemplate;
            irXml.CompilerSettings["AdfTargetPath"] = "/tmp/dfscratch/out";
            var loader = new PhaseWorkflowLoader(typeof(BimlResourcesRoot).Assembly, "Ixvatro.Biml.BimlPhaseWorkflows.xml", null, context);
            loader.PhaseWorkflowsByName[loader.DefaultWorkflowName].ExecutePhaseWorkflowGraph(irXml);
            foreach (var i in context.ValidationReporter.ValidationItems) Console.WriteLine("VAL: " + i.Severity + " " + i.Message);
        }
    }
}
