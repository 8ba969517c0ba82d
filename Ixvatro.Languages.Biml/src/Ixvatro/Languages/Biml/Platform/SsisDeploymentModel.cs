namespace Ixvatro.Languages.Biml
{
    /// <summary>The SSIS deployment model: packages deployed one by one (to the file system or msdb) or a project deployment.</summary>
    public enum SsisDeploymentModel
    {
        Package = 0,
        PackageDeployment = Package,
        PackageDeploymentModel = Package,
        FileSystem = Package,
        Project = 1,
        ProjectDeployment = Project,
        ProjectDeploymentModel = Project,
    }
}
