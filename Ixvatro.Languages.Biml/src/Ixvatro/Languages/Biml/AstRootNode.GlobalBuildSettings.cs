using System.Collections.Generic;
using Ixvatro.Languages.Biml.Platform;

namespace Ixvatro.Languages.Biml
{
    public partial class AstRootNode
    {
        /// <summary>
        /// The build settings of the process: the target versions and build modes chosen for the
        /// current build, set by the driver or the MSBuild task before the run starts.
        /// </summary>
        public static class GlobalBuildSettings
        {
            public static IDictionary<string, object> Options { get; private set; }

            public static SqlServerVersion SqlVersion { get; private set; }

            public static SsasVersion SsasVersion { get; private set; }

            public static SsasTabularVersion SsasTabularVersion { get; private set; }

            public static AdfVersion AdfVersion { get; private set; }

            public static SsisVersion SsisVersion { get; private set; }

            public static AdfBuildMode AdfBuildMode { get; private set; }

            public static DdlBuildMode DdlBuildMode { get; private set; }

            /// <summary>True for the SSIS project deployment model, false for package deployment.</summary>
            public static bool UseProjectDeploymentModel { get; private set; }

            public static void Initialize(
                IDictionary<string, object> options,
                SqlServerVersion sqlVersion,
                SsasVersion ssasVersion,
                SsasTabularVersion ssasTabularVersion,
                AdfVersion adfVersion,
                SsisVersion ssisVersion,
                AdfBuildMode adfBuildMode,
                DdlBuildMode ddlBuildMode,
                bool useProjectDeploymentModel)
            {
                Options = options;
                SqlVersion = sqlVersion;
                SsasVersion = ssasVersion;
                SsasTabularVersion = ssasTabularVersion;
                AdfVersion = adfVersion;
                SsisVersion = ssisVersion;
                AdfBuildMode = adfBuildMode;
                DdlBuildMode = ddlBuildMode;
                UseProjectDeploymentModel = useProjectDeploymentModel;
            }
        }
    }
}
