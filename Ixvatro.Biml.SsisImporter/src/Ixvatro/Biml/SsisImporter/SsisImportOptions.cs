using System.Collections.Generic;
using System.Resources;
using Ixvatro.Biml.SsisImporter;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Newtonsoft.Json;

namespace Ixvatro
{
    /// <summary>What to import (SsisImportSource and its paths or catalog names) and how; read from the JSON options file of the importer phase.</summary>
    public class SsisImportOptions
    {
        /// <summary>The versions the translators compare the import's version against.</summary>
        public static class SsisVersionNumber
        {
            public const SsisVersion Version2012 = SsisVersion.Ssis2012;
        }

        public SsisImportSource SsisImportSource { get; set; }

        public IList<string> DtsxFilePaths { get; set; } = new List<string>();

        public string DtProjFilePath { get; set; }

        public string IsPacFilePath { get; set; }

        public string CatalogServer { get; set; }

        public string CatalogName { get; set; }

        public string CatalogFolder { get; set; }

        public string CatalogProjectName { get; set; }

        /// <summary>The version whose XML layout the packages are read with; detected from each package's PackageFormatVersion when AutomaticallyDetectSsisVersion is set.</summary>
        public SsisVersion SsisVersion { get; set; }

        public bool AutomaticallyDetectSsisVersion { get; set; } = true;

        public bool ImportAsSingleBimlFile { get; set; }

        public bool ImportItemsAlreadyInProject { get; set; }

        public bool ImportSsisAnnotations { get; set; }

        public bool ImportSsisIds { get; set; }

        public bool ImportSsisNames { get; set; }

        public bool IncludePackageCreationMetadata { get; set; }

        public bool AddImportedFromPackageAnnotation { get; set; }

        public bool AddUnmappedExternalDestinationColumnAnnotation { get; set; }

        public bool CreateOfflineSchema { get; set; }

        /// <summary>The root the imported nodes are created under and checked against for clashes.</summary>
        [JsonIgnore]
        public AstRootNode AstRootNode { get; set; }

        /// <summary>The SSIS creation names of the log providers, by the node they become.</summary>
        [JsonIgnore]
        public ResourceManager VersionResource { get; set; } = new ResourceManager("Ixvatro.Biml.SsisImporter.Properties.VersionResources", typeof(SsisImportOptions).Assembly);
    }
}

namespace Ixvatro.Biml.SsisImporter
{
    public enum SsisImportSource
    {
        FileSystemDtsx,
        FileSystemDtProj,
        FileSystemIsPac,
        CatalogIsPac,
    }

    /// <summary>The progress of an import and the errors that stopped a file or project.</summary>
    public class ImportStatus
    {
        public ImportStatus()
        {
            Errors = new List<string>();
        }

        public int TotalItemCount { get; set; }

        public int CompletedItemCount { get; set; }

        public string CurrentItemName { get; set; }

        public IList<string> Errors { get; private set; }
    }
}
