/*
 * Extends the SSIS import options with an output location and with include/exclude name lists that
 * decide which imported BIML items to keep. One constructor sets defaults. The other copies a
 * fixed set of base option values from an existing options object. IsValid picks a filter pair by
 * the node's kind and tests the node's scoped name against it. A node kind whose pair is unset, or
 * that has no dedicated pair, falls back to the general asset lists.
 */
using System.Collections.Generic;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter;

public class EnhancedSsisImportOptions : SsisImportOptions
{
    public EnhancedSsisImportOptions()
    {
        // Only the parameterless constructor turns this on. The copying constructor leaves it at
        // false.
        UseOutputSubDirectoryByType = true;
    }

    /// <summary>
    /// Copies only the base-class values listed below. BimlOutputPath, UseOutputSubDirectoryByType
    /// and every name list keep their defaults (null or false). A null argument yields an object
    /// with all defaults.
    /// </summary>
    public EnhancedSsisImportOptions(SsisImportOptions ssisImportOptions)
    {
        if (ssisImportOptions != null)
        {
            AddImportedFromPackageAnnotation = ssisImportOptions.AddImportedFromPackageAnnotation;
            AddUnmappedExternalDestinationColumnAnnotation = ssisImportOptions.AddUnmappedExternalDestinationColumnAnnotation;
            AstRootNode = ssisImportOptions.AstRootNode;
            AutomaticallyDetectSsisVersion = ssisImportOptions.AutomaticallyDetectSsisVersion;
            CatalogFolder = ssisImportOptions.CatalogFolder;
            CatalogName = ssisImportOptions.CatalogName;
            CatalogProjectName = ssisImportOptions.CatalogProjectName;
            CatalogServer = ssisImportOptions.CatalogServer;
            CreateOfflineSchema = ssisImportOptions.CreateOfflineSchema;
            DtProjFilePath = ssisImportOptions.DtProjFilePath;
            DtsxFilePaths = ssisImportOptions.DtsxFilePaths;
            ImportAsSingleBimlFile = ssisImportOptions.ImportAsSingleBimlFile;
            ImportItemsAlreadyInProject = ssisImportOptions.ImportItemsAlreadyInProject;
            ImportSsisAnnotations = ssisImportOptions.ImportSsisAnnotations;
            ImportSsisIds = ssisImportOptions.ImportSsisIds;
            ImportSsisNames = ssisImportOptions.ImportSsisNames;
            IsPacFilePath = ssisImportOptions.IsPacFilePath;
            SsisImportSource = ssisImportOptions.SsisImportSource;
            SsisVersion = ssisImportOptions.SsisVersion;
            VersionResource = ssisImportOptions.VersionResource;
            IncludePackageCreationMetadata = ssisImportOptions.IncludePackageCreationMetadata;
        }
    }

    public string BimlOutputPath { get; set; }
    public bool UseOutputSubDirectoryByType { get; set; }
    /// <summary>
    /// A pair counts as active when either list is non-null, even if that list is empty.
    /// </summary>
    private bool HasAssetFilters => IncludedAssetNames != null || ExcludedAssetNames != null;
    public IList<string> IncludedAssetNames { get; set; }
    public IList<string> ExcludedAssetNames { get; set; }
    private bool HasPackageProjectFilters => IncludedPackageProjectNames != null || ExcludedPackageProjectNames != null;
    public IList<string> IncludedPackageProjectNames { get; set; }
    public IList<string> ExcludedPackageProjectNames { get; set; }
    private bool HasConnectionFilters => IncludedConnectionNames != null || ExcludedConnectionNames != null;
    public IList<string> IncludedConnectionNames { get; set; }
    public IList<string> ExcludedConnectionNames { get; set; }
    private bool HasPackageFilters => IncludedPackageNames != null || ExcludedPackageNames != null;
    public IList<string> IncludedPackageNames { get; set; }
    public IList<string> ExcludedPackageNames { get; set; }
    private bool HasFileFormatFilters => IncludedFileFormatNames != null || ExcludedFileFormatNames != null;
    public IList<string> IncludedFileFormatNames { get; set; }
    public IList<string> ExcludedFileFormatNames { get; set; }
    private bool HasScriptProjectFilters => IncludedScriptProjectNames != null || ExcludedScriptProjectNames != null;
    public IList<string> IncludedScriptProjectNames { get; set; }
    public IList<string> ExcludedScriptProjectNames { get; set; }

    /// <summary>
    /// Kind-specific filters take precedence. For example, a package with package filters set is
    /// judged only by them and never by the asset lists. Any node kind with no active pair of its
    /// own goes to the asset lists at the end. A null node would throw when ScopedName is read.
    /// </summary>
    public bool IsValid(AstNamedNode astNamedNode)
    {
        var scopedName = astNamedNode.ScopedName;

        if (astNamedNode is AstPackageProjectNode && HasPackageProjectFilters)
            return IsValid(scopedName, IncludedPackageProjectNames, ExcludedPackageProjectNames);

        if (astNamedNode is AstConnectionBaseNode && HasConnectionFilters)
            return IsValid(scopedName, IncludedConnectionNames, ExcludedConnectionNames);

        if (astNamedNode is AstPackageNode && HasPackageFilters)
            return IsValid(scopedName, IncludedPackageNames, ExcludedPackageNames);

        if (astNamedNode is AstFileFormatNode && HasFileFormatFilters)
            return IsValid(scopedName, IncludedFileFormatNames, ExcludedFileFormatNames);

        if (astNamedNode is AstScriptProjectNode && HasScriptProjectFilters)
            return IsValid(scopedName, IncludedScriptProjectNames, ExcludedScriptProjectNames);


        // With no asset lists set, every remaining node is accepted.
        return !HasAssetFilters || IsValid(scopedName, IncludedAssetNames, ExcludedAssetNames);
    }

    /// <summary>
    /// Exclusion beats inclusion: with included ["A"] and excluded ["A"], "A" is rejected. With
    /// included null and excluded ["B"], "C" is accepted. With included ["A"], "C" is rejected.
    /// Names are compared whole through IList.Contains.
    /// </summary>
    private bool IsValid(string scopedName, IList<string> included, IList<string> excluded)
    {
        if (excluded != null && excluded.Contains(scopedName))
        {
            return false;
        }

        if (included != null && included.Contains(scopedName))
        {
            return true;
        }

        // A non-null but empty included list rejects every name.
        return included == null;
    }
}
