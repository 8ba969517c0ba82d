/*
 * Collects the package projects, connections, file formats, packages and script projects produced
 * by an SSIS import, along with the validation items raised while importing them. Each registered
 * item goes through RegisterItem. It reuses a structurally equal node that is already in the
 * target root node or was imported earlier. Otherwise it renames the item until no node of the
 * same type has that name, and keeps the old name in an OriginalName tag. When the options ask for
 * it and a Context with a current package is set, reused and registered items are tagged with that
 * package's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Components;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Data;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Logging;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.PrecedenceConstraint;
using Ixvatro.IO;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.FileFormat;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Enum=System.Enum;
using Ixvatro.Languages.Biml.Variable;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Biml.Extensions;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Languages.Biml.DirectoryConnectionManager;

namespace Ixvatro.Biml.SsisImporter
{
    public partial class SsisImportResults
    {
        /// <summary>
        /// Read throughout registration: the root node to check against, whether items already in
        /// the project may be imported again, and whether to add the imported-from-package tag.
        /// </summary>
        private readonly SsisImportOptions _ssisImportOptions;

        /// <summary>
        /// Supplies the current package for AddReferenceAnnotation; while it is null, no
        /// imported-from-package tags are added.
        /// </summary>
        internal Context Context { get; set; }

        public IList<AstPackageProjectNode> PackageProjects { get; private set; }
        public IList<AstConnectionBaseNode> Connections { get; private set; }
        public IList<AstFileFormatNode> FileFormats { get; private set; }
        public IList<AstPackageNode> Packages { get; private set; }
        public IList<AstScriptProjectNode> ScriptProjects { get; private set; }
        public ValidationReporter ValidationReporter { get; private set; }
        public IList<AstNode> AllImportedItems { get; private set; }

        public bool HasPlaceholderProjectConnections { get; private set; }

        public SsisDeploymentModel SsisDeploymentModel { get; set; } = SsisDeploymentModel.ProjectDeploymentModel;

        /// <summary>
        /// Sets Context after the chained constructor has created the empty collections and the
        /// reporter.
        /// </summary>
        public SsisImportResults(SsisImportOptions ssisImportOptions, Context context) : this(ssisImportOptions)
        {
            Context = context;
        }

        public SsisImportResults(SsisImportOptions ssisImportOptions)
        {
            _ssisImportOptions = ssisImportOptions;
            PackageProjects = new List<AstPackageProjectNode>();
            Connections = new List<AstConnectionBaseNode>();
            FileFormats = new List<AstFileFormatNode>();
            Packages = new List<AstPackageNode>();
            ScriptProjects = new List<AstScriptProjectNode>();
            ValidationReporter = new ValidationReporter();
            AllImportedItems = new List<AstNode>();
        }

        /// <summary>
        /// Registers incoming items in a fixed order: file formats, connections, script projects,
        /// packages, then package projects. Each one is deduplicated and renamed against what this
        /// instance already holds. The incoming validation items are reported into this instance's
        /// reporter last.
        /// </summary>
        public void Merge(SsisImportResults incoming)
        {
            foreach (AstFileFormatNode astFileFormatNode in incoming.FileFormats)
            {
                RegisterFileFormat(astFileFormatNode);
            }

            foreach (AstConnectionBaseNode astConnectionNode in incoming.Connections)
            {
                RegisterConnection(astConnectionNode, false);
            }

            foreach (AstScriptProjectNode astScriptProjectNode in incoming.ScriptProjects)
            {
                RegisterScriptProject(astScriptProjectNode);
            }

            foreach (AstPackageNode astPackageNode in incoming.Packages)
            {
                RegisterPackage(astPackageNode);         
            }

            foreach (AstPackageProjectNode astPackageProjectNode in incoming.PackageProjects)
            {
                RegisterPackageProject(astPackageProjectNode);
            }

            ValidationReporter.Report(incoming.ValidationReporter);
        }

        /// <summary>
        /// Tags a node with the current package name at most once per package. A node that already
        /// carries a tag with the same text is left alone, so a node reused by several packages
        /// collects one tag per package.
        /// </summary>
        private void AddReferenceAnnotation(AstNode astNode)
        {
            if (astNode == null) return; 
            if (!_ssisImportOptions.AddImportedFromPackageAnnotation) return;
            if (Context == null) return;
            if (Context.CurrentPackage == null) return;
            if (astNode.Annotations.Any(i => i.Tag == "Ixvatro.Biml.SsisImporter.ImportedFromPackage" && i.Text == Context.CurrentPackage.Name)) return;

            astNode.AddAnnotation(AnnotationType.Tag, Context.CurrentPackage.Name, "Ixvatro.Biml.SsisImporter.ImportedFromPackage");
            
        }

        public AstPackageProjectNode RegisterPackageProject(AstPackageProjectNode astPackageProjectNode)
        {
            return RegisterItem(_ssisImportOptions.AstRootNode?.Projects.OfType<AstPackageProjectNode>(), PackageProjects, astPackageProjectNode);
        }

        public AstPackageNode RegisterPackage(AstPackageNode astPackageNode)
        {
            return RegisterItem(_ssisImportOptions.AstRootNode?.Packages, Packages, astPackageNode);
        }

        public AstScriptProjectNode RegisterScriptProject(AstScriptProjectNode astScriptProjectNode)
        {
            return RegisterItem(_ssisImportOptions.AstRootNode?.ScriptProjects, ScriptProjects, astScriptProjectNode);
        }

        /// <summary>
        /// Returns the node callers should use in place of frameworkItem: an equal node from the
        /// root collection, an equal node imported earlier, or frameworkItem itself after any
        /// renaming and after it is added to importCollection. A null rootCollection, as when the
        /// options have no AstRootNode, skips the project search and adds no naming conflicts.
        /// </summary>
        private T RegisterItem<T>(IEnumerable<T> rootCollection, IList<T> importCollection, T frameworkItem) where T : AstNamedNode
        {
            // The incoming node is tagged even when an existing node is returned below.
            AddReferenceAnnotation(frameworkItem);

            if (!_ssisImportOptions.ImportItemsAlreadyInProject && rootCollection != null)
            {
                // Search through the project looking for an item already imported
                foreach (T item in rootCollection)
                {
                    // A match needs both the same current name and StructureEquals. A node with
                    // the same name but a different structure falls through and is later renamed.
                    if (frameworkItem.Name == item.Name && frameworkItem.StructureEquals(item))
                    {
                        AddReferenceAnnotation(item);
                        return item;
                    }
                }
            }

            // Search through the collection looking for an item with the same original name already imported
            T match = importCollection.FirstOrDefault(i => IsOriginalNameMatch(i, frameworkItem.Name) && i.StructureEquals(frameworkItem));
            if (match != null)
            {
                AddReferenceAnnotation(match);
                return match;
            }

            // At this point we should never return an item that was already imported because that would
            // imply that we have already imported the item
            AstNamedNode namedNode = frameworkItem;
            if (namedNode != null)
            {
                // For example, with Load and Load1 already present as nodes of this type, GetName
                // tries Load1, then Load2, and returns Load2.
                string name = GetName(namedNode.GetType(), namedNode.Name, rootCollection, importCollection, 1);
                if (name != namedNode.Name)
                {
                    // The pre-rename name is kept in the OriginalName tag, which
                    // IsOriginalNameMatch reads on later registrations.
                    namedNode.AddAnnotation(AnnotationType.Tag, namedNode.Name, "Ixvatro.Biml.SsisImporter.OriginalName");

                    namedNode.Name = name;
                }
            }

            importCollection.Add(frameworkItem);
            return frameworkItem;
        }

        /// <summary>
        /// Uses the OriginalName tag when it is set and not empty, and the node's current name
        /// otherwise.
        /// </summary>
        private bool IsOriginalNameMatch(AstNamedNode candidate, string name)
        {
            string originalName = candidate.GetTag("Ixvatro.Biml.SsisImporter.OriginalName");
            if (!string.IsNullOrEmpty(originalName))
                return originalName == name;

            return candidate.Name == name;
        }

        /// <summary>
        /// Returns baseName unchanged when it is free. Otherwise it appends i directly, with no
        /// separator, and counts up until a free name is found.
        /// </summary>
        private string GetName<T>(Type type, string baseName, IEnumerable<T> rootCollection, IEnumerable<T> importCollection, int i) 
            where T : AstNamedNode
        {
            string name = baseName;
            bool isNameConflict = IsNameConflict(rootCollection, importCollection, type, name);

            while (isNameConflict)
            {
                name = baseName + i.ToString();

                if (!IsNameConflict(rootCollection, importCollection, type, name))
                    isNameConflict = false;

                i++;
            }

            return name;
        }

        private bool IsNameConflict<T>(IEnumerable<T> collection1, IEnumerable<T> collection2, Type type, string name)
            where T : AstNamedNode
        {
            return IsNameConflict(collection1, type, name) ||  IsNameConflict(collection2, type, name);
        }

        /// <summary>
        /// Only nodes of the given runtime type, or a type derived from it, count, so nodes of
        /// other types may share the name. A null collection has no conflicts.
        /// </summary>
        private bool IsNameConflict<T>(IEnumerable<T> collection, Type type, string name) 
            where T : AstNamedNode
        {
            if (collection == null)
            {
                return false;
            }

            return collection.Any(i => type.IsInstanceOfType(i) && i.Name == name);
        }
    }
}
