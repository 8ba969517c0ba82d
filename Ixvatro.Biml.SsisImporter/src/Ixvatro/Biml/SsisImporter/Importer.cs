/*
 * Converts SSIS packages, connection managers, project parameters and project manifests into Biml
 * AST nodes. The source is one of four kinds chosen by the import options: a catalog project, an
 * .ispac archive on disk, a .dtproj folder, or a list of .dtsx files. Each route first parses raw
 * XML into emitter-model objects through AstParser with the shared language settings. It then
 * hands them to PackageTranslator or ConnectionManagerTranslator through an IR.Context and
 * registers the resulting nodes on an SsisImportResults, while writing progress, the current item
 * and error messages to an ImportStatus. When automatic version detection is on, the SSIS version
 * stored on the options object is overwritten for each package, so the options keep the version of
 * the last package detected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Path = System.IO.Path;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Biml.SsisEmitter.IR;
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.Catalog;
using Ixvatro.Biml.SsisImporter.Commands;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator;
using Ixvatro.Biml.SsisImporter.Translator.Containers;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter
{
    /// <summary>
    /// Holds no instance state; every entry point is static and shares only the language settings
    /// field below.
    /// </summary>
    public class Importer
    {
        /// <summary>
        /// Used by every AstParser call in this class: it binds the DTS XML namespace to the
        /// emitter Package model type and turns off incremental change tracking, matching the same
        /// flag set on each package and connection manager created below.
        /// </summary>
        private static LanguageSettings _languageSettings = new LanguageSettings("www.microsoft.com/SqlServer/Dts", typeof(Ixvatro.Biml.SsisEmitter.Model.Package)) { ForceDisableIncrementalChangeTracking = true };

        /// <summary>
        /// Creates a throwaway ImportStatus, so the caller sees only the returned results and never
        /// the progress counters or the error messages collected on the status.
        /// </summary>
        public static SsisImportResults Import(SsisImportOptions ssisImportOptions)
        {
            return Import(ssisImportOptions, new ImportStatus());
        }

        /// <summary>
        /// Returns null for null options. Any exception escaping the chosen route is caught and
        /// becomes a single Error item holding the exception text on a new SsisImportResults, so
        /// callers receive results rather than an exception, and whatever the failed route had
        /// built is not returned.
        /// </summary>
        public static SsisImportResults Import(SsisImportOptions ssisImportOptions, ImportStatus tracker)
        {
            if (ssisImportOptions != null)
            {
                try
                {
                    return ImportWithExceptions(ssisImportOptions, tracker);
                }
                catch (Exception exception)
                {
                    SsisImportResults results = new SsisImportResults(ssisImportOptions);
                    results.ValidationReporter.Report(Severity.Error, exception.ToString());
                    return results;
                }
            }

            return null;
        }

        private static SsisImportResults ImportWithExceptions(SsisImportOptions ssisImportOptions, ImportStatus tracker)
        {
            // Each route builds its own SsisImportResults; the routes share only the options
            // object and the status tracker.
            switch (ssisImportOptions.SsisImportSource)
            {
                case SsisImportSource.CatalogIsPac:
                    return ImportIsPacFromCatalog(ssisImportOptions, tracker);

                case SsisImportSource.FileSystemDtProj:
                    return ImportProjectFile(ssisImportOptions, tracker);

                case SsisImportSource.FileSystemDtsx:
                    return ImportPackageFiles(ssisImportOptions, tracker);

                case SsisImportSource.FileSystemIsPac:
                    return ImportIsPacFromFileSystem(ssisImportOptions, tracker);

                default:
                    // An enum value not handled above throws here, and the public Import overload
                    // turns that into an error result.
                    throw new Exception(string.Format(CultureInfo.InvariantCulture, "Unrecognized SsisImportSource: {0}", ssisImportOptions.SsisImportSource));
            }
        }

        /// <summary>
        /// Looks for the PackageFormatVersion DTS:Property directly under the root DTS:Executable
        /// element and passes its text to the string overload.
        /// </summary>
        private static SsisVersion GetSsisVersionFromPackageFormatVersion(XDocument packageDocument)
        {
            // XPath prefixes resolve through this manager rather than through the document's own
            // declarations, so the DTS prefix in the query works whatever prefix the package file
            // itself uses for that namespace URI.
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(new NameTable());
            nsmanager.AddNamespace("DTS", "www.microsoft.com/SqlServer/Dts");

            XElement packageFormatVersion = packageDocument.XPathSelectElement("/DTS:Executable/DTS:Property[@DTS:Name='PackageFormatVersion']", nsmanager);

            if (packageFormatVersion != null)
            {
                return GetSsisVersionFromPackageFormatVersion(packageFormatVersion.Value);
            }
            else
            {
                // A package without a matching element falls back to Ssis2016, the same default
                // the string overload gives for unknown values.
                return SsisVersion.Ssis2016;
            }
        }

        /// <summary>
        /// The value is trimmed before matching, so " 3 " gives Ssis2008. "2" and "3" (the layouts
        /// with DTS:Property elements) map to 2008, "6" to 2014. Any value starting with "8", and also any other value, null or
        /// empty string, gives Ssis2016.
        /// </summary>
        private static SsisVersion GetSsisVersionFromPackageFormatVersion(string packageFormatVersion)
        {
            // Trim is guarded because it cannot be called on null; a whitespace-only value becomes
            // empty here and then fails the second check, so "   " gives Ssis2016.
            if (!string.IsNullOrEmpty(packageFormatVersion))
            {
                packageFormatVersion = packageFormatVersion.Trim();
            }

            if (!string.IsNullOrEmpty(packageFormatVersion))
            {
                switch (packageFormatVersion)
                {
                    case "2":
                        return SsisVersion.Ssis2008;
                    case "3":
                        return SsisVersion.Ssis2008;
                    case "6":
                        return SsisVersion.Ssis2014;
                    default:
                        break;
                }

                if (packageFormatVersion.StartsWith("8"))
                {
                    return SsisVersion.Ssis2016;
                }
            }

            return SsisVersion.Ssis2016;
        }

        /// <summary>
        /// Builds a Windows integrated security connection string from the server option, for
        /// example server "srv01" gives "Server=srv01;Integrated Security=SSPI;", fetches the
        /// project's files from the catalog as a name-to-content dictionary, and passes them to the
        /// same routine that handles .ispac archives.
        /// </summary>
        public static SsisImportResults ImportIsPacFromCatalog(SsisImportOptions ssisImportOptions, ImportStatus status)
        {
            string serverConnectionString = string.Format(CultureInfo.InvariantCulture, "Server={0};Integrated Security=SSPI;", ssisImportOptions.CatalogServer);
            var projectFiles = SsisProjectCatalogDelegator.GetInstance().GetProjectFiles(serverConnectionString, ssisImportOptions.CatalogName, ssisImportOptions.CatalogFolder, ssisImportOptions.CatalogProjectName);
            return ImportIsPac(ssisImportOptions, projectFiles, status);
        }

        /// <summary>
        /// Reads every archive entry into memory as text, keyed by its full path inside the
        /// archive, and closes the archive before any parsing starts; assignment through the
        /// indexer means a repeated entry name keeps the text of the last such entry.
        /// </summary>
        private static SsisImportResults ImportIsPacFromFileSystem(SsisImportOptions ssisImportOptions, ImportStatus status)
        {
            Dictionary<string, string> projectFiles = new Dictionary<string, string>();
            using (ZipArchive archive = ZipFile.OpenRead(ssisImportOptions.IsPacFilePath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    projectFiles[entry.FullName] = ExtractZipEntry(entry);
                }
            }

            return ImportIsPac(ssisImportOptions, projectFiles, status);
        }

        /// <summary>
        /// Imports the project from the folder holding the .dtproj file: .dtsx packages and .conmgr
        /// connection managers are parsed first, then Project.params if present, and only then is
        /// the .dtproj read as the manifest that decides what gets translated. An empty path
        /// returns empty results and leaves the status untouched.
        /// </summary>
        private static SsisImportResults ImportProjectFile(SsisImportOptions ssisImportOptions, ImportStatus status)
        {
            string dtProjectFile = ssisImportOptions.DtProjFilePath;
            SsisImportResults results = new SsisImportResults(ssisImportOptions);

            if (!string.IsNullOrEmpty(dtProjectFile))
            {
                // One IR.Context serves every package of the folder; ImportManifest later replaces
                // its connection manager translator once per manifest project.
                IR.Context context = new IR.Context(ssisImportOptions, results);
                context.ConnectionManagerTranslator = new ConnectionManagerTranslator();

                RunnableContext runnableContext = new RunnableContext(new ValidationReporter());
                // The emitter context starts with the version from the options; with automatic
                // detection its SsisVersion is updated before each package is parsed, so each
                // package is parsed under its own detected version.
                var outContext = new Ixvatro.Biml.SsisEmitter.IR.Context(string.Empty, context.SsisImportOptions.SsisVersion, SsisDeploymentModel.FileSystem, null, null, runnableContext, false, string.Empty, null);
                List<IPackage> packages = new List<IPackage>();
                Dictionary<string, IConnectionManager> connectionManagers;

                string directoryPath = Path.GetDirectoryName(dtProjectFile);

                // The total counts every file in the folder whatever its extension, while only
                // .dtsx and .conmgr files advance the completed count below.
                status.TotalItemCount = Directory.GetFiles(directoryPath).Length;
                status.CompletedItemCount = 0;

                try
                {
                    // Only files directly inside the project folder are considered, and the
                    // extension match ignores case, so "Load.DTSX" qualifies.
                    foreach (var file in Directory.GetFiles(directoryPath).Where(i => string.Equals(Path.GetExtension(i), ".dtsx", StringComparison.OrdinalIgnoreCase)))
                    {
                        status.CurrentItemName = file;
                        // The counter moves before the file is loaded, so a file that then fails
                        // to parse is already counted as completed.
                        status.CompletedItemCount = status.CompletedItemCount + 1;

                        XDocument packageDocument = XDocument.Load(file);
                        
                        if (context.SsisImportOptions.AutomaticallyDetectSsisVersion)
                        {
                            context.SsisImportOptions.SsisVersion = Importer.GetSsisVersionFromPackageFormatVersion(packageDocument);
                            outContext.SsisVersion = context.SsisImportOptions.SsisVersion;
                        }

                        // The file name is stored on the package so ImportManifest and
                        // ImportNonManifestProject can find it by name; at this point the package
                        // is only parsed, and translation to Biml waits until a manifest or
                        // DtsPackage entry refers to it.
                        var package = Package.CreatePackage(null, outContext);
                        package.PackageFileName = Path.GetFileName(file);
                        package.ForceDisableIncrementalChangeTracking = true;
                        AstParser.ParseElement(packageDocument.Root, package, null, new UnboundReferences(), _languageSettings, false, outContext);

                        packages.Add(package);
                    }

                    // Keys are bare file names such as "Source.conmgr", which ImportManifest
                    // compares exactly against the Name attribute of each manifest
                    // ConnectionManager element.
                    connectionManagers = new Dictionary<string, IConnectionManager>();
                    foreach (var file in Directory.GetFiles(directoryPath).Where(i => string.Equals(Path.GetExtension(i), ".conmgr", StringComparison.OrdinalIgnoreCase)))
                    {
                        status.CurrentItemName = file;
                        status.CompletedItemCount = status.CompletedItemCount + 1;

                        XDocument connectionManagerDocument = XDocument.Load(file);
                        var connectionManager = ConnectionManager.CreateConnectionManager(null, outContext);
                        connectionManager.ForceDisableIncrementalChangeTracking = true;
                        Ixvatro.Flow.FlowFramework.Engine.AstParser.ParseElement(connectionManagerDocument.Root, connectionManager, null, new UnboundReferences(), Importer._languageSettings, false, outContext);
                        connectionManagers.Add(Path.GetFileName(file), connectionManager);
                    }

                    XDocument paramsDocument = null;
                    // The Project.params lookup ignores case on the file name and takes the first
                    // match.
                    string paramsProject = Directory.GetFiles(directoryPath)
                        .FirstOrDefault(i => string.Equals(Path.GetFileName(i), "Project.params", StringComparison.OrdinalIgnoreCase));
                    if (paramsProject != null)
                    {
                        paramsDocument = XDocument.Load(paramsProject);
                    }

                    // Only an existing .dtproj is read. ImportManifest returns false when it finds
                    // no SSIS:Project element in the SSIS namespace, and only then is the same
                    // document read as a project listing DtsPackage elements.
                    if (File.Exists(dtProjectFile))
                    {
                        XDocument manifest = XDocument.Load(dtProjectFile);
                        if (!ImportManifest(context, manifest, packages, connectionManagers, paramsDocument))
                        {
                            ImportNonManifestProject(context, manifest, packages, connectionManagers, paramsDocument);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception ends the folder import at that point. A message containing the
                    // uploads folder path is cut down to the text after its last directory
                    // separator before being recorded on the status.
                    if (exception.Message.Contains(@"\App_Data\uploads\"))
                    {
                        string message = "There was a problem with '" + Path.GetFileName(exception.Message);
                        status.Errors.Add(message);
                    }
                    else
                    {
                        status.Errors.Add(exception.Message);
                    }
                }

                // Validation errors collected during translation are copied onto the status as
                // plain messages and then cleared from the results, so the returned results no
                // longer carry them.
                foreach (ValidationItem item in results.ValidationReporter.Errors)
                {
                    status.Errors.Add(item.Message);
                }

                results.ValidationReporter.Errors.Clear();
            }

            return results;
        }

        /// <summary>
        /// Imports each listed .dtsx path in turn and translates each package right away, with no
        /// project node. A Default version is replaced by Ssis2014 on the caller's options object
        /// before the emitter context is built.
        /// </summary>
        public static SsisImportResults ImportPackageFiles(SsisImportOptions ssisImportOptions, ImportStatus status)
        {
            SsisImportResults results = new SsisImportResults(ssisImportOptions);
            RunnableContext runnableContext = new RunnableContext(new ValidationReporter());

            if (ssisImportOptions.SsisVersion == SsisVersion.Default)
                ssisImportOptions.SsisVersion = SsisVersion.Ssis2014;

            var outContext = new Ixvatro.Biml.SsisEmitter.IR.Context(string.Empty, ssisImportOptions.SsisVersion, SsisDeploymentModel.FileSystem, null, null, runnableContext, false, string.Empty, ssisImportOptions.AstRootNode);

            // One translator instance is shared across all files but reset before each package, so
            // per-package translator state from one file does not carry into the next.
            ConnectionManagerTranslator connectionManagerTranslator = new ConnectionManagerTranslator();

            status.TotalItemCount = ssisImportOptions.DtsxFilePaths.Count;
            status.CompletedItemCount = 0;

            foreach (string dtsxFilePath in ssisImportOptions.DtsxFilePaths)
            {
                status.CurrentItemName = dtsxFilePath;

                // Each file has its own try block, so a failing file is reported and the loop
                // moves on to the next; the completed count rises only after a package has been
                // translated.
                try
                {
                    using (StreamReader reader = new StreamReader(dtsxFilePath))
                    using (var xmlReader = XmlReader.Create(reader))
                    {
                        XDocument packageDocument = XDocument.Load(xmlReader);

                        // A new IR.Context is made for each file, but all of them share the same
                        // results object, so every package from the list is registered on one
                        // SsisImportResults.
                        IR.Context context = new IR.Context(ssisImportOptions, results);
                        connectionManagerTranslator.ResetForNewPackage();
                        context.ConnectionManagerTranslator = connectionManagerTranslator;
                        if (context.SsisImportOptions.AutomaticallyDetectSsisVersion)
                        {
                            context.SsisImportOptions.SsisVersion = Importer.GetSsisVersionFromPackageFormatVersion(packageDocument);
                            outContext.SsisVersion = context.SsisImportOptions.SsisVersion;
                        }

                        IPackage package = Package.CreatePackage(null, outContext);
                        package.ForceDisableIncrementalChangeTracking = true;
                        AstParser.ParseElement(packageDocument.Root, package, null, new UnboundReferences(), _languageSettings, false, outContext);

                        // A null project node means the package is translated on its own, outside
                        // any project.
                        ImportPackageInternal(context, package, null);
                        status.CompletedItemCount = status.CompletedItemCount + 1;
                    }
                }
                catch (Exception exception)
                {
                    if (exception.Message.Contains(@"\App_Data\uploads\"))
                    {
                        string message = "There was a problem with '" + Path.GetFileName(exception.Message);
                        status.Errors.Add(message);
                    }
                    else
                    {
                        status.Errors.Add(exception.Message);
                    }
                }

                // Errors are moved to the status and cleared after every file, so the status lists
                // messages in file order.
                foreach (ValidationItem item in results.ValidationReporter.Errors)
                {
                    status.Errors.Add(item.Message);
                }

                results.ValidationReporter.Errors.Clear();
            }

            return results;
        }

        private static SsisImportResults ImportIsPac(SsisImportOptions ssisImportOptions, Dictionary<string, string> files, ImportStatus status)
        {
            SsisImportResults results = new SsisImportResults(ssisImportOptions);

            IR.Context context = new IR.Context(ssisImportOptions, results)
            {
                ConnectionManagerTranslator = new ConnectionManagerTranslator()
            };

            RunnableContext runnableContext = new RunnableContext(new ValidationReporter());
            var outContext = new Ixvatro.Biml.SsisEmitter.IR.Context(string.Empty, context.SsisImportOptions.SsisVersion, SsisDeploymentModel.FileSystem, null, null, runnableContext, false, string.Empty, null); ;
            List<IPackage> packages = new List<IPackage>();

            // The total counts every entry, including the manifest and parameter files, while only
            // .dtsx and .conmgr entries advance the completed count.
            status.TotalItemCount = files.Count;
            status.CompletedItemCount = 0;

            try
            {
                // The extension check reads the entry key, so package entries stored under
                // subfolder paths match as well.
                foreach (var dtsFile in files.Where(i => string.Equals(Path.GetExtension(i.Key), ".dtsx", StringComparison.OrdinalIgnoreCase)))
                {
                    status.CurrentItemName = dtsFile.Key;
                    status.CompletedItemCount = status.CompletedItemCount + 1;

                    XDocument packageDocument = XDocument.Parse(dtsFile.Value);

                    if (context.SsisImportOptions.AutomaticallyDetectSsisVersion)
                    {
                        context.SsisImportOptions.SsisVersion = Importer.GetSsisVersionFromPackageFormatVersion(packageDocument);
                        outContext.SsisVersion = context.SsisImportOptions.SsisVersion;
                    }

                    var package = Package.CreatePackage(null, outContext);
                    package.ForceDisableIncrementalChangeTracking = true;
                    AstParser.ParseElement(packageDocument.Root, package, null, new UnboundReferences(), _languageSettings, false, outContext);

                    packages.Add(package);
                }

                Dictionary<string, IConnectionManager> connectionManagers = new Dictionary<string, IConnectionManager>();
                foreach (var cmFile in files.Where(i => string.Equals(Path.GetExtension(i.Key), ".conmgr", StringComparison.OrdinalIgnoreCase)))
                {
                    status.CurrentItemName = cmFile.Key;
                    status.CompletedItemCount = status.CompletedItemCount + 1;

                    XDocument doc = XDocument.Parse(cmFile.Value);
                    var connectionManager = ConnectionManager.CreateConnectionManager(null, outContext);
                    connectionManager.ForceDisableIncrementalChangeTracking = true;
                    AstParser.ParseElement(doc.Root, connectionManager, null, new UnboundReferences(), _languageSettings, false, outContext);
                    // Keys are the full entry names from the source dictionary, and ImportManifest
                    // looks connection managers up by the manifest's Name attribute against these
                    // keys.
                    connectionManagers.Add(cmFile.Key, connectionManager);
                }

                // The manifest and parameter entries are matched by exact, case-sensitive name,
                // unlike the extension checks above. ImportManifest's return value is not checked
                // here, so a manifest without SSIS:Project elements gets no non-manifest fallback
                // on this route.
                string manifestValue = files.Where(i => i.Key == "@Project.manifest").Select(i => i.Value).FirstOrDefault();
                string projectParamsValue = files.Where(i => i.Key == "Project.params").Select(i => i.Value).FirstOrDefault();
                if (manifestValue != null)
                {
                    XDocument manifest = XDocument.Parse(manifestValue);
                    ImportManifest(context, manifest, packages, connectionManagers, projectParamsValue == null ? null : XDocument.Parse(projectParamsValue));
                }
            }
            catch (Exception exception)
            {
                if (exception.Message.Contains(@"\App_Data\uploads\"))
                {
                    string message = "There was a problem with '" + Path.GetFileName(exception.Message) + "'.";
                    status.Errors.Add(message);
                }
                else
                {
                    status.Errors.Add(exception.Message);
                }
            }

            // Validation errors are copied onto the status but, unlike the folder and .dtsx
            // routes, not cleared, so they also stay in the returned results.
            foreach (ValidationItem item in results.ValidationReporter.Errors)
            {
                status.Errors.Add(item.Message);
            }

            return context.SsisImportResults;
        }

        /// <summary>
        /// Reads the whole entry as text with StreamReader's default encoding, UTF-8 unless a byte
        /// order mark says otherwise; a null entry yields null.
        /// </summary>
        private static string ExtractZipEntry(ZipArchiveEntry zipEntry)
        {
            if (zipEntry != null)
            {
                using (Stream stream = zipEntry.Open())
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }

            return null;
        }

        /// <summary>
        /// Ordinal, culture-independent comparison ignoring case; two nulls compare equal and null
        /// never equals a string.
        /// </summary>
        private static bool IgnoreCaseEquals(string left, string right)
        {
            return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Handles .dtproj files without SSIS:Project elements. Each DtsPackage element with no
        /// namespace, found anywhere in the document, names a package file through its Name child,
        /// matched exactly against PackageFileName. Connection managers and parameters are not
        /// imported on this path, and the single project node is registered only after all its
        /// packages have been translated.
        /// </summary>
        private static void ImportNonManifestProject(IR.Context context, XDocument manifest, List<IPackage> packages, Dictionary<string, IConnectionManager> connectionManagers, XDocument paramsDocument)
        {
            AstPackageProjectNode projectNode = new AstPackageProjectNode(null);

            foreach (XElement packageReference in manifest.XPathSelectElements("//DtsPackage"))
            {
                string packageFileName = packageReference.GetElementValue<string>("Name");

                IPackage foundPackage = packages.FirstOrDefault(i => i.PackageFileName == packageFileName);

                if (foundPackage != null)
                {
                    // Detection here reads the version from the parsed package's
                    // PackageFormatVersion property and updates only the options, not the emitter
                    // context, which has already done its parsing.
                    if (context.SsisImportOptions.AutomaticallyDetectSsisVersion)
                    {
                        context.SsisImportOptions.SsisVersion = Importer.GetSsisVersionFromPackageFormatVersion(foundPackage.GetSsisPropertyValue<string>("PackageFormatVersion", null));
                    }

                    AstPackageNode packageNode = ImportPackageInternal(context, foundPackage, projectNode);

                    // A later DtsPackage entry that resolves to a package name already referenced
                    // still goes through translation but adds no second reference to the project.
                    if (packageNode != null && !projectNode.Packages.Any(x => x.Package.Name == packageNode.Name))
                    {
                        AstPackageReferenceNode packageReferenceNode = new AstPackageReferenceNode(projectNode);
                        packageReferenceNode.Package = packageNode;
                        projectNode.Packages.Add(packageReferenceNode);
                    }
                }
            }

            context.SsisImportResults.RegisterPackageProject(projectNode);
        }

        /// <summary>
        /// Returns false and changes nothing when the document has no SSIS:Project element in the
        /// SSIS namespace. Otherwise each project element becomes a registered project node that
        /// receives the parameters, protection level, name, connection managers and packages, in
        /// that order, and true is returned. Connection managers are translated with a fresh
        /// translator before any package of that project.
        /// </summary>
        private static bool ImportManifest(IR.Context context, XDocument manifest, List<IPackage> packages, Dictionary<string, IConnectionManager> connectionManagers, XDocument paramsDocument)
        {
            List<Ixvatro.Languages.Biml.Project.AstPackageProjectNode> projects = new List<Ixvatro.Languages.Biml.Project.AstPackageProjectNode>();

            XmlNamespaceManager nsmanager = new XmlNamespaceManager(new NameTable());
            string nameSpace = "www.microsoft.com/SqlServer/SSIS";
            nsmanager.AddNamespace("SSIS", nameSpace);

            List<XElement> ssisProjects = manifest.XPathSelectElements("//SSIS:Project", nsmanager).ToList();
            if (ssisProjects.Count == 0)
            {
                return false;
            }

            foreach (var source in ssisProjects)
            {
                AstPackageProjectNode projectNode = new AstPackageProjectNode(null);
                // The node is registered before it is filled, so the results already hold it if a
                // later step throws.
                context.SsisImportResults.RegisterPackageProject(projectNode);

                // The same Project.params document is applied to every SSIS:Project element in the
                // manifest.
                if (paramsDocument != null)
                {
                    ImportProjectParameters(context, paramsDocument, projectNode);
                }

                // A missing ProtectionLevel attribute, read in the SSIS namespace, defaults to
                // EncryptSensitiveWithUserKey.
                projectNode.ProtectionLevel = source.GetAttributeValue<ProtectionLevel>(XName.Get("ProtectionLevel", nameSpace), ProtectionLevel.EncryptSensitiveWithUserKey);

                // Only the Name property is used, matched without regard to case; other project
                // properties are ignored.
                foreach (var projectProperty in source.XPathSelectElements("SSIS:Properties/SSIS:Property", nsmanager))
                {
                    var propertyName = projectProperty.GetAttributeValue<string>(XName.Get("Name", nameSpace));

                    if (IgnoreCaseEquals(propertyName, "Name"))
                    {
                        projectNode.Name = projectProperty.Value;
                    }
                }

                context.ConnectionManagerTranslator = new ConnectionManagerTranslator();
                // The path begins with "//", so it searches from the document root rather than
                // within this project element. Manifest names with no parsed .conmgr under the
                // same key are skipped.
                foreach (var connectionManager in source.XPathSelectElements("//SSIS:ConnectionManagers/SSIS:ConnectionManager", nsmanager))
                {
                    string cmName = connectionManager.GetAttributeValue<string>(XName.Get("Name", nameSpace));
                    IConnectionManager foundConnectionManager;
                    if (connectionManagers.TryGetValue(cmName, out foundConnectionManager))
                    {
                        Importer.ImportConnectionManager(context, foundConnectionManager, projectNode);
                    }
                }

                foreach (var packageReference in source.XPathSelectElements("//SSIS:Packages/SSIS:Package", nsmanager))
                {
                    string packageFileName = packageReference.GetAttributeValue<string>(XName.Get("Name", nameSpace));
                    // Finds the PackageMetaData entry whose Name equals the package's name and
                    // takes the first ID property beneath it; the package is then looked up by
                    // DTSX ID first and by file name only when the ID is missing or matches
                    // nothing.
                    var idXElement = source.XPathSelectElements("//SSIS:PackageInfo/SSIS:PackageMetaData", nsmanager)
                        .Where(i => i.GetAttributeValue<string>(XName.Get("Name", nameSpace)) == packageFileName)
                        .SelectMany(i => i.XPathSelectElements("SSIS:Properties/SSIS:Property[@SSIS:Name='ID']", nsmanager))
                        .FirstOrDefault();
                    string packageId = idXElement == null ? null : idXElement.Value;

                    IPackage foundPackage = null;
                    if (packageId != null)
                    {
                        foundPackage = packages.FirstOrDefault(i => i.DtsxId == packageId);
                    }

                    if (foundPackage == null)
                    {
                        foundPackage = packages.FirstOrDefault(i => i.PackageFileName == packageFileName);
                    }

                    if (foundPackage != null)
                    {
                        if (context.SsisImportOptions.AutomaticallyDetectSsisVersion)
                        {
                            // A package without a PackageFormatVersion property passes null, which
                            // maps to Ssis2016.
                            context.SsisImportOptions.SsisVersion = Importer.GetSsisVersionFromPackageFormatVersion(foundPackage.GetSsisPropertyValue<string>("PackageFormatVersion", null));
                        }

                        AstPackageNode packageNode = ImportPackageInternal(context, foundPackage, projectNode);

                        // A package whose translated name is already referenced by the project is
                        // not referenced again.
                        if (packageNode != null && !projectNode.Packages.Any(x => x.Package.Name == packageNode.Name))
                        {
                            AstPackageReferenceNode packageReferenceNode = new AstPackageReferenceNode(projectNode);
                            packageReferenceNode.Package = packageNode;
                            projectNode.Packages.Add(packageReferenceNode);
                        }
                    }
                }

                projects.Add(projectNode);
            }

            return true;
        }

        /// <summary>
        /// Translates one parsed package into an AstPackageNode under the options' root node,
        /// optionally adds an offline schema, and registers the node when translation produced one;
        /// a null package returns null and does nothing.
        /// </summary>
        private static AstPackageNode ImportPackageInternal(IR.Context context, IPackage package, Ixvatro.Languages.Biml.Project.AstPackageProjectNode astPackageProjectNode)
        {
            if (package != null)
            {
                AstPackageNode packageNode = PackageTranslator.ToBimlModel(package, context.SsisImportOptions.AstRootNode, context, astPackageProjectNode);

                // For every component in the context's master component mapping, each
                // ExternalMetadataColumns successor with at least one column is recorded in the
                // offline schema against the connection and query taken from the mapped value. The
                // finished schema node is appended to the root metadata once per call, so each
                // imported package adds its own schema node.
                if (context.SsisImportOptions.CreateOfflineSchema)
                {
                    OfflineSchemaBuilder offlineSchemaBuilder = new OfflineSchemaBuilder(context.SsisImportOptions.AstRootNode);

                    foreach (var masterComponent in context.MasterComponentMapping)
                    {
                        Component component = masterComponent.Key;
                        IEnumerable<ExternalMetadataColumns> columns = component.AllDefinedSuccessors().OfType<ExternalMetadataColumns>();

                        if (columns != null)
                        {
                            foreach (var column in columns.Where(i => i.Columns.Count > 0))
                            {
                                ComponentQueryInfo componentQueryInfo = new ComponentQueryInfo(context.MasterComponentMapping[component]);
                                offlineSchemaBuilder.AddExternalColumnsForQuery(componentQueryInfo.ConnectionInfo, componentQueryInfo.Query, column);
                            }
                        }
                    }

                    context.SsisImportOptions.AstRootNode.Metadata.Add(offlineSchemaBuilder.AstOfflineSchemaNode);
                }

                if (packageNode != null)
                {
                    context.SsisImportResults.RegisterPackage(packageNode);
                }

                return packageNode;
            }

            return null;
        }

        /// <summary>
        /// Translates one parsed connection manager; a null translation is dropped. A non-null
        /// connection is referenced from the project when one is given and is always registered on
        /// the results.
        /// </summary>
        private static void ImportConnectionManager(IR.Context context, IConnectionManager connectionManager, AstPackageProjectNode packageProject)
        {
            if (connectionManager != null)
            {
                var connection = context.ConnectionManagerTranslator.Translate(connectionManager, null, context);

                if (connection != null)
                {
                    if (packageProject != null)
                    {
                        packageProject.Connections.Add(new AstConnectionReferenceNode(packageProject)
                        {
                            Connection = connection
                        });
                    }

                    context.SsisImportResults.RegisterConnection(connection, false);
                }
            }
        }

        /// <summary>
        /// Builds one AstParameterNode per SSIS:Parameter element found anywhere under an
        /// SSIS:Parameters element, reading names and properties in the SSIS namespace, and appends
        /// it to the project.
        /// </summary>
        private static void ImportProjectParameters(IR.Context context, XNode parametersDocument, AstPackageProjectNode packageProject)
        {
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(new NameTable());
            string nameSpace = "www.microsoft.com/SqlServer/SSIS";
            nsmanager.AddNamespace("SSIS", nameSpace);

            foreach (var source in parametersDocument.XPathSelectElements("//SSIS:Parameters/SSIS:Parameter", nsmanager))
            {
                AstParameterNode astParameterNode = new AstParameterNode(packageProject);

                astParameterNode.Name = source.GetAttributeValue<string>(XName.Get("Name", nameSpace));

                var properties = source.Element(XName.Get("Properties", nameSpace));
                if (properties != null)
                {
                    // DataType is read before the property loop because the Value conversion below
                    // depends on it, whatever the order of properties in the file.
                    var dataType = properties.Elements(XName.Get("Property", nameSpace)).FirstOrDefault(i => string.Equals(i.GetAttributeValue<string>(XName.Get("Name", nameSpace)), "DataType", StringComparison.OrdinalIgnoreCase));
                    if (dataType != null)
                    {
                        // A DataType that fails to parse falls back to Int32, and a type that
                        // converts to TypeCode.Char is stored as TypeCode.String.
                        var ssisDataType = Utility.ParsePropertyValue<SsisVariableDataType>(dataType.Value.Trim(), SsisVariableDataType.Int32);
                        astParameterNode.DataType = ssisDataType.ConvertToTypeCode();
                        if (astParameterNode.DataType == TypeCode.Char)
                        {
                            astParameterNode.DataType = TypeCode.String;
                        }
                    }

                    // Property names are compared without regard to case; unknown names are
                    // ignored and CreationName is passed over on purpose.
                    foreach (var property in properties.Elements(XName.Get("Property", nameSpace)))
                    {
                        var propertyName = property.GetAttributeValue<string>(XName.Get("Name", nameSpace));

                        if (IgnoreCaseEquals(propertyName, "ID"))
                        {
                            // The Guid constructor throws on malformed text, which ends the whole
                            // import route through its caller's catch. The ID-to-variable map gets
                            // the parameter whatever ImportSsisIds is set to, while the node's own
                            // Id is set only when that option is on.
                            Guid id = new Guid(property.Value.Trim());
                            context.IdToVariableBaseMapping[id] = astParameterNode;
                            if (context.SsisImportOptions.ImportSsisIds)
                            {
                                astParameterNode.Id = id;
                            }
                        }
                        else if (IgnoreCaseEquals(propertyName, "CreationName"))
                        { }
                        else if (IgnoreCaseEquals(propertyName, "Description"))
                        {
                            if (context.SsisImportOptions.ImportSsisAnnotations)
                            {
                                astParameterNode.Annotations.Add(new AstAnnotationNode(astParameterNode) { AnnotationType = AnnotationType.Description, Text = property.Value.Trim() });
                            }
                        }
                        else if (IgnoreCaseEquals(propertyName, "IncludeInDebugDump"))
                        {
                            // Only the exact text "100", after trimming, sets Include; any other
                            // value leaves the node's default.
                            if (IgnoreCaseEquals(property.Value.Trim(), "100"))
                            {
                                astParameterNode.IncludeInDebugDump = Ixvatro.Languages.Biml.Task.IncludeInDebugDump.Include;
                            }
                        }
                        else if (IgnoreCaseEquals(propertyName, "Required"))
                        {
                            // Required and Sensitive values that fail to parse as booleans fall
                            // back to the node's declared defaults.
                            astParameterNode.IsRequired = Utility.ParsePropertyValue<bool>(property.Value.Trim(), AstParameterNode.IsRequiredDefaultValue);
                        }
                        else if (IgnoreCaseEquals(propertyName, "Sensitive"))
                        {
                            astParameterNode.IsSensitive = Utility.ParsePropertyValue<bool>(property.Value.Trim(), AstParameterNode.IsSensitiveDefaultValue);
                        }
                        else if (IgnoreCaseEquals(propertyName, "Value"))
                        {
                            // The value is converted with the data type read above, or with the
                            // node's default type when there is no DataType property.
                            astParameterNode.Value = ParameterTranslator.GetParameterValue(property.Value.Trim(), astParameterNode.DataType);
                        }
                    }
                }

                // The parameter is added even when it has no Properties element, carrying only its
                // name.
                packageProject.Parameters.Add(astParameterNode);
            }
        }
    }
}
