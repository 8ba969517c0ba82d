/*
 * Translates a Databricks activity node into an IR Activity. It starts from the execution-activity
 * defaults, points the activity at its linked service, registers that service's ARM template as a
 * dependency of the parent item, and then builds a fresh type-properties section. Parameters and
 * libraries are added only when present. Each library is sent by its node type to a helper: CRAN
 * and PyPI share one generic helper, JAR and egg share another, each differing only by the key
 * name passed in, and Maven has its own.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Collections;
using System;
using System.IO;
using System.Linq;

namespace Ixvatro.Biml.AdfEmitter.Translators.Activities
{
    static class DatabricksActivityBaseTranslator
    {
        internal static Activity GetActivity(Context context, IFrameworkItem parentItem, AstAdfDatabricksActivityBaseNode databricksActivityNode)
        {
            // Get the default activity properties
            var activity = ExecutionActivityBaseTranslator.GetActivity(context, parentItem, databricksActivityNode);

            // Add the linked service 
            activity.LinkedServiceName = new LinkedServiceReference(activity);
            // The reference uses the linked service's Name with the literal type
            // "LinkedServiceReference". LinkedService must be set here, because its Name and
            // ArmTemplateId are read without a null check.
            activity.LinkedServiceName.Type = "LinkedServiceReference";
            activity.LinkedServiceName.ReferenceName = databricksActivityNode.LinkedService.Name;
            parentItem.AddArmTemplateDependency(databricksActivityNode.LinkedService.ArmTemplateId);

            // Setup our type properties section
            activity.TypeProperties = new TypeProperties(activity);

            // Add the base activity properties
            if (databricksActivityNode.Parameters != null && databricksActivityNode.Parameters.Count > 0)
            {
                // A null or empty Parameters collection adds no "parameters" entry at all, rather
                // than an empty list. Each parameter becomes one unnamed TypeProperty in
                // collection order, so parameters "a" and "b" give a two-item list.
                var parameterList = new TypePropertyList(activity) { Name = "parameters" };

                foreach (var parameter in databricksActivityNode.Parameters)
                    parameterList.Properties.Add(new TypeProperty(parameterList) { Value = parameter });

                activity.TypeProperties.Properties.Add(parameterList);
            }

            AddDatabricksLibraries(context, activity, databricksActivityNode.Libraries);

            // Finished
            return activity;
        }

        private static void AddDatabricksLibraries(Context context, Activity activity, VulcanCollection<AstAdfDatabricksLibraryBaseNode> libraries)
        {
            if (libraries == null || libraries.Count < 1)
            {
                return;
            }

            var libraryList = new TypePropertyList(activity) { Name = "libraries" };

            // The five type tests are separate ifs, not an else chain. A library whose runtime
            // type matches none of them is skipped and adds nothing to the list.
            foreach (var library in libraries)
            {
                if (library is AstAdfDatabricksJarLibraryNode jarLibraryNode)
                {
                    libraryList.Properties.Add(TranslateJarLibNode(context, libraryList, jarLibraryNode));
                }

                if (library is AstAdfDatabricksCranLibraryNode cranLibraryNode)
                {
                    libraryList.Properties.Add(TranslateCranLibNode(context, libraryList, cranLibraryNode));
                }

                if (library is AstAdfDatabricksEggLibraryNode eggLibraryNode)
                {
                    libraryList.Properties.Add(TranslateEggLibNode(context, libraryList, eggLibraryNode));
                }

                if (library is AstAdfDatabricksPypiLibraryNode pypiLibraryNode)
                {
                    libraryList.Properties.Add(TranslatePypiLibNode(context, libraryList, pypiLibraryNode));
                }

                if (library is AstAdfDatabricksMavenLibraryNode mavenLibraryNode)
                {
                    libraryList.Properties.Add(TranslateMavenLibNode(context, libraryList, mavenLibraryNode));
                }
            }

            // The list is appended even if no library matched, so a collection holding only
            // unrecognised types yields an empty "libraries" list.
            activity.TypeProperties.Properties.Add(libraryList);
        }

        private static TypePropertyBase TranslateCranLibNode(Context context, IFrameworkItem parent, AstAdfDatabricksCranLibraryNode cranLibraryNode)
        {
            return TranslatePackageRepoNode(context, parent, cranLibraryNode, "cran");
        }

        /// <summary>
        /// Returns an unnamed wrapper holding one nested node named by the name argument, and that
        /// node carries "package" and "repo". For example, name "pypi" gives a wrapper containing a
        /// "pypi" node with both values.
        /// </summary>
        private static TypePropertyBase TranslatePackageRepoNode(Context context, IFrameworkItem parent, AstAdfDatabricksPackageRepoLibraryBaseNode libraryNode, string name)
        {
            var parentNode = new NestedTypeProperty(parent);

            var node = new NestedTypeProperty(parentNode)
            {
                Name = name
            };

            // Both values are passed with notNull: true, together with the node type's declared
            // default and the source property name.
            node.Properties.AddSimple(context, "package", libraryNode.Package, AstAdfDatabricksPackageRepoLibraryBaseNode.PackageDefaultValue, notNull: true, containingType: libraryNode?.GetType(), containingProperty: "Package");
            node.Properties.AddSimple(context, "repo", libraryNode.Repo, AstAdfDatabricksPackageRepoLibraryBaseNode.RepoDefaultValue, notNull: true, containingType: libraryNode?.GetType(), containingProperty: "Repo");

            parentNode.Properties.Add(node);
            return parentNode;
        }

        private static TypePropertyBase TranslatePypiLibNode(Context context, IFrameworkItem parent, AstAdfDatabricksPypiLibraryNode pypiLibraryNode)
        {
            return TranslatePackageRepoNode(context, parent, pypiLibraryNode, "pypi");
        }

        private static TypePropertyBase TranslateEggLibNode(Context context, IFrameworkItem parent, AstAdfDatabricksEggLibraryNode eggLibraryNode)
        {
            return TranslateFilePathNode(context, parent, eggLibraryNode, "egg");
        }

        /// <summary>
        /// Unlike the package helper, this one has no inner named node. The wrapper holds a single
        /// simple property whose key is the name argument ("jar" or "egg") and whose value is the
        /// library Path.
        /// </summary>
        private static TypePropertyBase TranslateFilePathNode(Context context, IFrameworkItem parent, AstAdfDatabricksFilePathLibraryBaseNode libraryNode, string name)
        {
            var parentNode = new NestedTypeProperty(parent);
            parentNode.Properties.AddSimple(context, name, libraryNode.Path, AstAdfDatabricksFilePathLibraryBaseNode.PathDefaultValue, notNull: true, containingType: libraryNode?.GetType(), containingProperty: "Path");

            return parentNode;
        }

        private static TypePropertyBase TranslateJarLibNode(Context context, IFrameworkItem parent, AstAdfDatabricksJarLibraryNode jarLibraryNode)
        {
            return TranslateFilePathNode(context, parent, jarLibraryNode, "jar");
        }

        private static TypePropertyBase TranslateMavenLibNode(Context context, IFrameworkItem parent, AstAdfDatabricksMavenLibraryNode mavenLibraryNode)
        {
            var parentNode = new NestedTypeProperty(parent);
           
            var node = new NestedTypeProperty(parentNode)
            {
                Name = "maven"
            };

            node.Properties.AddSimple(context, "coordinates", mavenLibraryNode.Coordinates, AstAdfDatabricksMavenLibraryNode.CoordinatesDefaultValue, notNull: true, containingType: mavenLibraryNode?.GetType(), containingProperty: "Coordinates");

            // Exclusions are emitted only when the collection is non-null and non-empty. Each
            // exclusion becomes one unnamed list item, so two exclusions give a two-item
            // "exclusions" list under the "maven" node.
            if (mavenLibraryNode.Exclusions != null && mavenLibraryNode.Exclusions.Count > 0)
            {
                var exclustionList = new TypePropertyList(node) { Name = "exclusions" };

                foreach (var exclusion in mavenLibraryNode.Exclusions)
                    exclustionList.Properties.Add(new TypeProperty(exclustionList) { Value = exclusion });

                node.Properties.Add(exclustionList);
            }

            // The inner "maven" node is attached only after its properties are filled. The
            // wrapper, not the inner node, is returned for the libraries list.
            parentNode.Properties.Add(node);
            return parentNode;
        }
    }
}
