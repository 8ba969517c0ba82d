using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;

namespace Ixvatro.Biml.SsisEmitter.IR
{
    /// <summary>
    /// The settings the SSIS package model is created with: the SSIS version and deployment model
    /// the packages are written for, where problems are reported and the Biml root they belong to.
    /// </summary>
    public class Context
    {
        public Context(string outputPath, SsisVersion ssisVersion, SsisDeploymentModel ssisDeploymentModel, object packageProject, object package, RunnableContext runnableContext, bool emitDesignTimeProperties, string projectName, AstRootNode rootNode)
        {
            OutputPath = outputPath;
            SsisVersion = ssisVersion;
            SsisDeploymentModel = ssisDeploymentModel;
            PackageProject = packageProject;
            Package = package;
            RunnableContext = runnableContext;
            EmitDesignTimeProperties = emitDesignTimeProperties;
            ProjectName = projectName;
            RootNode = rootNode;
        }

        public string OutputPath { get; private set; }

        /// <summary>Follows the version detected from each package read.</summary>
        public SsisVersion SsisVersion { get; set; }

        public SsisDeploymentModel SsisDeploymentModel { get; private set; }

        public object PackageProject { get; private set; }

        public object Package { get; private set; }

        public RunnableContext RunnableContext { get; private set; }

        public bool EmitDesignTimeProperties { get; private set; }

        public string ProjectName { get; private set; }

        public AstRootNode RootNode { get; private set; }
    }
}
