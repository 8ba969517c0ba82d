/*
 * Translates SSIS script tasks and script components into Biml script project nodes. A script
 * component is read from its SSIS custom properties plus a SourceCode XML array that alternates
 * file paths and file contents. A script task is read from the attributes and ProjectItem children
 * of a ScriptProject element. Both paths share the same variable-list parsing. Both send project,
 * settings and resources files to parsers that fill in assembly references, file build actions,
 * settings and resources, and turn any other file into a file node. The input, output and
 * connection helpers map data flow buffers and register the paths with the context's
 * DataflowIdManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.Translator;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Script;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
    /// <summary>
    /// Stateless helper: every member is static, and all results are written into the Biml nodes
    /// passed in.
    /// </summary>
    internal class ScriptProjectUtility
    {
        /// <summary>
        /// Fills a component script project from the component's SSIS custom properties, each
        /// falling back to the node's default when the property is absent. The variable lists come
        /// next, and the embedded SourceCode array last, so ScriptLanguage and ProjectCoreName are
        /// already set when the file list is checked against the known infrastructure files.
        /// </summary>
        public static void TranslateScriptProject(Ixvatro.Biml.SsisImporter.IR.Context context, Component component, AstScriptProjectNode scriptProject, AstTransformationNode astTransformationNode)
        {
            scriptProject.ProjectCoreName = Utility.GetSsisPropertyValue<string>(component, "VSTAProjectName", AstScriptProjectNode.ProjectCoreNameDefaultValue);
            scriptProject.VstaMajorVersion = Utility.GetSsisPropertyValue<int>(component, "VSTAMajorVersion", AstScriptProjectNode.VstaMajorVersionDefaultValue);

            scriptProject.VstaMinorVersion = Utility.GetSsisPropertyValue<int>(component, "VSTAMinorVersion", AstScriptProjectNode.VstaMinorVersionDefaultValue);
            // Only an exact "VisualBasic" value selects Visual Basic. Any other value, including a
            // missing property (null), selects C#.
            scriptProject.ScriptLanguage = (Utility.GetSsisPropertyValue<string>(component, "ScriptLanguage", null) == "VisualBasic") ? ScriptProjectLanguage.VisualBasic : ScriptProjectLanguage.CSharp;
            scriptProject.EntryPoint = Utility.GetSsisPropertyValue<string>(component, "EntryPoint", AstScriptProjectNode.EntryPointDefaultValue);
            scriptProject.TargetFrameworkVersion = Utility.GetSsisPropertyValue<ScriptProjectTargetFrameworkVersion>(component, "TargetFrameworkVersion", AstScriptProjectNode.TargetFrameworkVersionDefaultValue);

            // The comma-separated list is split without trimming. An empty property splits into a
            // single empty string, which ProcessVariableReferenceList skips, so no reference is
            // added.
            foreach (string variable in Utility.GetSsisPropertyValue<string>(component, "ReadOnlyVariables", string.Empty).Split(','))
            {
                ProcessVariableReferenceList(context, scriptProject, scriptProject.ReadOnlyVariables, variable, astTransformationNode);
            }

            foreach (string variable in Utility.GetSsisPropertyValue<string>(component, "ReadWriteVariables", string.Empty).Split(','))
            {
                ProcessVariableReferenceList(context, scriptProject, scriptProject.ReadWriteVariables, variable, astTransformationNode);
            }

            // The source code is an XML array of alternating path and content elements. When it is
            // absent, the project keeps no files from the package.
            string sourceCode = Utility.GetSsisPropertyValue<string>(component, "SourceCode", null, false);

            if (sourceCode != null)
            {
                // If the XML is malformed or file processing throws, the exception is discarded
                // and the import continues. Properties set above, and any files added before the
                // failure, stay on the project.
                try
                {
                    XElement array = XElement.Parse(sourceCode);
                    ProcessComponentFiles(scriptProject, array);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Fills a task script project from the ScriptProject element in the task's object data.
        /// Each attribute is optional: a missing attribute leaves the node's current value in
        /// place. The Name attribute must be applied before ProcessTaskFiles, because that method
        /// builds its skip list from ProjectCoreName.
        /// </summary>
        public static void TranslateScriptProject(
            Ixvatro.Biml.SsisImporter.IR.Context context,
            XElement objectDataElement,
            AstTaskScriptProjectNode scriptProject,
            AstTaskNode astTaskNode)
        {
            // The descendant-axis query returns the first ScriptProject element at any depth under
            // the object data, not just a direct child.
            XElement childScriptProjectElement = objectDataElement.XPathSelectElement("//ScriptProject");
            XAttribute projectNameAttribute = childScriptProjectElement.Attribute("Name");
            if (projectNameAttribute != null)
            {
                // The project name is copied into both Name and ProjectCoreName. ProjectCoreName
                // later drives the recognition of the .vbproj and .csproj files.
                scriptProject.Name = projectNameAttribute.Value;
                scriptProject.ProjectCoreName = projectNameAttribute.Value;
            }

            XAttribute majorVersionAttribute = childScriptProjectElement.Attribute("VSTAMajorVersion");
            if (majorVersionAttribute != null)
            {
                // Parsed with the invariant culture so that the package's numeric text is read the
                // same on any machine.
                scriptProject.VstaMajorVersion = int.Parse(majorVersionAttribute.Value, CultureInfo.InvariantCulture);
            }

            XAttribute minorVersionAttribute = childScriptProjectElement.Attribute("VSTAMinorVersion");
            if (minorVersionAttribute != null)
            {
                scriptProject.VstaMinorVersion = int.Parse(minorVersionAttribute.Value, CultureInfo.InvariantCulture);
            }

            XAttribute languageAttribute = childScriptProjectElement.Attribute("Language");
            if (languageAttribute != null)
            {
                // A case-insensitive substring test: any value containing "Basic", such as
                // "VisualBasic", selects Visual Basic, and everything else selects C#. This is
                // looser than the exact match used for components.
                scriptProject.ScriptLanguage = (languageAttribute.Value.IndexOf("Basic", StringComparison.OrdinalIgnoreCase) <= -1) ? ScriptProjectLanguage.CSharp : ScriptProjectLanguage.VisualBasic;
            }

            XAttribute entryAttribute = childScriptProjectElement.Attribute("EntryPoint");
            if (entryAttribute != null)
            {
                scriptProject.EntryPoint = entryAttribute.Value;
            }

            XAttribute readOnlyVariablesAttribute = childScriptProjectElement.Attribute("ReadOnlyVariables");
            if (readOnlyVariablesAttribute != null)
            {
                // Unlike the component path, each entry is trimmed. For example, "User::A,
                // User::B" yields "User::A" and "User::B", without a leading space on the second.
                foreach (string readOnlyVariable in readOnlyVariablesAttribute.Value.Split(','))
                {
                    ProcessVariableReferenceList(context, scriptProject, scriptProject.ReadOnlyVariables, readOnlyVariable.Trim(), astTaskNode);
                }
            }

            XAttribute readWriteVariablesAttribute = childScriptProjectElement.Attribute("ReadWriteVariables");
            if (readWriteVariablesAttribute != null)
            {
                foreach (string readWriteVariable in readWriteVariablesAttribute.Value.Split(','))
                {
                    ProcessVariableReferenceList(context, scriptProject, scriptProject.ReadWriteVariables, readWriteVariable.Trim(), astTaskNode);
                }
            }

            ProcessTaskFiles(context, scriptProject, childScriptProjectElement);
        }

        /// <summary>
        /// Builds the input buffer for the script component and wires its input path. Each pass of
        /// the loop replaces both InputBuffer and InputPath, so after the loop they reflect the
        /// last entry in component.inputs.
        /// </summary>
        public static void ProcessScriptComponentInputs(AstComponentScriptProjectNode scriptProject, Component component, Ixvatro.Biml.SsisImporter.IR.Context context, AstSingleInTransformationNode astScriptComponentTransformationNode)
        {
            foreach (Input input in component.inputs)
            {
                Ixvatro.Languages.Biml.Script.AstComponentScriptProjectInputBufferNode astScriptProjectBufferNode = new Ixvatro.Languages.Biml.Script.AstComponentScriptProjectInputBufferNode(scriptProject)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                    InputId = input.ID,
                    Name = input.Name
                };

                foreach (InputColumn inputColumn in input.inputColumns)
                {
                    Ixvatro.Languages.Biml.Script.AstComponentScriptProjectInputBufferColumnNode astScriptProjectBufferColumnNode = new Ixvatro.Languages.Biml.Script.AstComponentScriptProjectInputBufferColumnNode(astScriptProjectBufferNode)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                    };

                    // Column metadata comes from the upstream output column resolved by lineage
                    // id, not from the input column itself. Only the name and usage type are taken
                    // from the input column.
                    Ixvatro.Biml.SsisEmitter.Model.Dataflow.OutputColumn outputColumn = context.DataflowIdManager.GetOutputColumn(inputColumn.LineageId);

                    astScriptProjectBufferColumnNode.CodePage = outputColumn.CodePage;
                    astScriptProjectBufferColumnNode.DataType = Utility.ConvertToDbType(outputColumn.SsisDataType);
                    astScriptProjectBufferColumnNode.Length = outputColumn.Length;
                    // An unnamed input column takes the upstream column's name. For example, an
                    // empty input name with an upstream "Amount" yields "Amount".
                    astScriptProjectBufferColumnNode.Name = string.IsNullOrEmpty(inputColumn.Name) ? outputColumn.Name : inputColumn.Name;
                    astScriptProjectBufferColumnNode.Precision = outputColumn.Precision;
                    astScriptProjectBufferColumnNode.Scale = outputColumn.Scale;
                    // Maps the SSIS usage type (read-only or read-write access to the column) onto
                    // the Biml enum of the same meaning.
                    astScriptProjectBufferColumnNode.UsageType = EnumTranslator.Convert<Ixvatro.Biml.SsisEmitter.Model.SsisUsageType, ScriptProjectInputBufferColumnUsageType>(inputColumn.UsageType);
                    CustomPropertyTranslator.TransformCustomProperties(context, inputColumn.properties, astScriptProjectBufferColumnNode.CustomProperties, astScriptProjectBufferColumnNode);

                    astScriptProjectBufferNode.Columns.Add(astScriptProjectBufferColumnNode);
                }

                scriptProject.InputBuffer = astScriptProjectBufferNode;
                astScriptComponentTransformationNode.InputPath = new Ixvatro.Languages.Biml.Transformation.AstDataflowInputPathNode(astScriptComponentTransformationNode)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                // Registering the path lets the id manager connect this input to the upstream
                // output that the SSIS path points at.
                context.DataflowIdManager.RegisterInputPath(context, input, astScriptComponentTransformationNode.InputPath);
            }
        }

        /// <summary>
        /// Builds one output buffer per SSIS output, copies its columns with sort and comparison
        /// metadata, and registers each output with the id manager. Unlike inputs, output buffers
        /// accumulate in OutputBuffers.
        /// </summary>
        public static void ProcessScriptComponentOutputs(AstComponentScriptProjectNode scriptProject, Component component, Ixvatro.Biml.SsisImporter.IR.Context context, AstTransformationNode astScriptComponentTransformationNode)
        {
            foreach (Output output in component.outputs)
            {
                Ixvatro.Languages.Biml.Script.AstComponentScriptProjectOutputBufferNode astScriptProjectBufferNode = new Ixvatro.Languages.Biml.Script.AstComponentScriptProjectOutputBufferNode(scriptProject)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                    ExclusionGroup = output.ExclusionGroup,
                    IsSorted = output.IsSorted,
                    IsSynchronous = output.SynchronousInputId != null && output.SynchronousInputId != "0",
                    Name = output.Name,
                    OutputId = output.ID
                };

                foreach (OutputColumn outputColumn in output.outputColumns)
                {
                    Ixvatro.Languages.Biml.Script.AstComponentScriptProjectOutputBufferColumnNode astScriptProjectBufferColumnNode = new Ixvatro.Languages.Biml.Script.AstComponentScriptProjectOutputBufferColumnNode(astScriptProjectBufferNode)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                    };

                    astScriptProjectBufferColumnNode.CodePage = outputColumn.CodePage;
                    // The length goes through ConvertToDbType by reference, because the type
                    // conversion may adjust it. The adjusted value, not the raw SSIS length, is
                    // stored.
                    int length = outputColumn.Length;
                    astScriptProjectBufferColumnNode.DataType = Utility.ConvertToDbType(outputColumn.SsisDataType, ref length);
                    astScriptProjectBufferColumnNode.Length = length;
                    astScriptProjectBufferColumnNode.Name = outputColumn.Name;
                    astScriptProjectBufferColumnNode.Precision = outputColumn.Precision;
                    astScriptProjectBufferColumnNode.Scale = outputColumn.Scale;
                    astScriptProjectBufferColumnNode.SortKeyPosition = outputColumn.SortKeyPosition;
                    // Expands the packed SSIS comparison-flag value into the column's
                    // ComparisonFlags collection.
                    Utility.ExpandComparisonFlags(outputColumn.ComparisonFlags, astScriptProjectBufferColumnNode.ComparisonFlags);
                    CustomPropertyTranslator.TransformCustomProperties(context, outputColumn.properties, astScriptProjectBufferColumnNode.CustomProperties, astScriptProjectBufferColumnNode);

                    astScriptProjectBufferNode.Columns.Add(astScriptProjectBufferColumnNode);
                }

                scriptProject.OutputBuffers.Add(astScriptProjectBufferNode);

                // The output is matched to the transformation's DataflowOutputs entry by exact
                // name. If no entry has that name, null is passed as the path node.
                context.DataflowIdManager.RegisterOutputPath(
                    context,
                    output,
                    astScriptComponentTransformationNode.DataflowOutputs.FirstOrDefault(item => item.Name == output.Name));
            }
        }

        /// <summary>
        /// Adds a connection reference for each component connection that the connection manager
        /// translator resolves. Connections that translate to null are silently left out, so the
        /// count can be smaller than component.connections.
        /// </summary>
        public static void ProcessScriptConnections(AstComponentScriptProjectNode scriptProject, Component component, Ixvatro.Biml.SsisImporter.IR.Context context)
        {
            foreach (Ixvatro.Biml.SsisEmitter.Model.Dataflow.Connection connection in component.connections)
            {
                AstConnectionBaseNode translatedConnection = context.ConnectionManagerTranslator.TranslateReference(context, connection, typeof(AstConnectionReferenceNode));

                if (translatedConnection != null)
                {
                    Ixvatro.Languages.Biml.Connection.AstConnectionReferenceNode connectionReference = new Ixvatro.Languages.Biml.Connection.AstConnectionReferenceNode(scriptProject)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                        Connection = translatedConnection
                    };

                    scriptProject.Connections.Add(connectionReference);
                }
            }
        }

        /// <summary>
        /// Turns one variable entry into a reference node and appends it to the given collection.
        /// Null or empty entries add nothing. The data type is filled only when a matching variable
        /// can be found from variableProvider's scope.
        /// </summary>
        private static void ProcessVariableReferenceList(
            Ixvatro.Biml.SsisImporter.IR.Context context,
            AstScriptProjectNode scriptProject, 
            VulcanCollection<AstScriptProjectVariableReferenceNode> variableCollection, 
            string variable,
            IFrameworkItem variableProvider)
        {
            if (!string.IsNullOrEmpty(variable))
            {
                AstScriptProjectVariableReferenceNode variableReference = null;

                // Despite the name, IndexOf finds the first "::". For example, "User::Count" gives
                // Namespace "User" and VariableName "Count", and "A::B::C" gives Namespace "A" and
                // VariableName "B::C".
                int positionOfRightMostNamespaceDelimiter = variable.IndexOf("::", StringComparison.OrdinalIgnoreCase);

                if (positionOfRightMostNamespaceDelimiter >= 0)
                {
                    string namespaceName = variable.Substring(0, positionOfRightMostNamespaceDelimiter);
                    string variableName = variable.Substring(positionOfRightMostNamespaceDelimiter + 2);
                    variableReference = new AstScriptProjectVariableReferenceNode(scriptProject)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                        Namespace = namespaceName,
                        VariableName = variableName
                    };
                }
                else
                {
                    // Without a "::" delimiter, the whole entry becomes the variable name and
                    // Namespace is not set.
                    variableReference = new AstScriptProjectVariableReferenceNode(scriptProject)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                        VariableName = variable
                    };
                }

                // The lookup uses the original, unsplit entry. If it finds nothing, the reference
                // keeps its default DataType instead of failing.
                AstVariableBaseNode lookupVariable = Utility.LookupVariable(context, variableProvider, variable);
                if (lookupVariable != null)
                {
                    variableReference.DataType = lookupVariable.DataType;
                }

                variableCollection.Add(variableReference);
            }
        }

        /// <summary>
        /// Turns ScriptProject ProjectItem elements into file nodes in two passes. First, every
        /// item not in the skip list becomes a file with BuildAction None. Then the skipped items
        /// are parsed. The project file is handled after all files exist, so its Compile, Content
        /// and other entries can set the build action on files already added.
        /// </summary>
        private static void ProcessTaskFiles(Ixvatro.Biml.SsisImporter.IR.Context context, AstTaskScriptProjectNode scriptProject, XElement scriptProjectDataElement)
        {
            // These are project infrastructure files, listed with and without a leading backslash
            // because item names appear in both forms. Matching is case-insensitive, so the
            // ToLower calls do not change which items are skipped.
            List<string> skipFilePaths = new List<string>()
            {
                ("\\" + scriptProject.ProjectCoreName + ".vbproj").ToLower(CultureInfo.InvariantCulture),
                "\\my project\\settings.settings",
                "\\my project\\resources.designer.vb",
                "\\my project\\resources.resx",
                "\\my project\\settings.designer.vb",
                "\\app.config",
                "\\Project",
                ("\\" + scriptProject.ProjectCoreName + ".csproj").ToLower(CultureInfo.InvariantCulture),
                "\\Properties\\settings.settings",
                "\\Properties\\resources.designer.cs",
                "\\Properties\\resources.resx",
                "\\Properties\\settings.designer.cs",
                (scriptProject.ProjectCoreName + ".vbproj").ToLower(CultureInfo.InvariantCulture),
                "my project\\settings.settings",
                "my project\\resources.designer.vb",
                "my project\\resources.resx",
                "my project\\settings.designer.vb",
                "app.config",
                "Project",  
                (scriptProject.ProjectCoreName + ".csproj").ToLower(CultureInfo.InvariantCulture),
                "Properties\\settings.settings",
                "Properties\\resources.designer.cs",
                "Properties\\resources.resx",
                "Properties\\settings.designer.cs",
            };

            List<XElement> packageFileElements = new List<XElement>();
            
            List<XElement> projectItems = scriptProjectDataElement.XPathSelectElements("ProjectItem").ToList();

            // An empty project gets a warning and the default new-project content for the
            // configured SSIS version, and no files are processed.
            if (projectItems.Count == 0)
            {
                context.SsisImportResults.ValidationReporter.Report(Ixvatro.Flow.FlowFramework.Severity.Warning, "Script Project '{0}' had no content. A default implementation has been added to match SSIS behavior.", scriptProject.Name ?? "Unknown");
                scriptProject.AddDefaultsForNewProject(context.SsisImportOptions.SsisVersion);
                return;
            }
            
            foreach (XElement childElement in projectItems)
            {
                // Every ProjectItem is expected to carry a Name attribute; its value is the file
                // path relative to the project.
                string filePath = childElement.Attribute("Name").Value;

                if (!skipFilePaths.Any(item => filePath.Equals(item, StringComparison.OrdinalIgnoreCase)))
                {
                    AstScriptProjectFileNode astScriptProjectFileNode = new AstScriptProjectFileNode(scriptProject)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                    };

                    // The leading backslash is removed so that the stored Path matches the Include
                    // values in the project file. For example, "\ScriptMain.cs" is stored as
                    // "ScriptMain.cs".
                    if (filePath.StartsWith("\\", StringComparison.OrdinalIgnoreCase))
                    {
                        filePath = filePath.Substring(1);
                    }

                    astScriptProjectFileNode.Path = filePath;
                    astScriptProjectFileNode.BuildAction = ScriptProjectFileBuildAction.None;
                    // The element's text is the file content, stored verbatim.
                    astScriptProjectFileNode.Contents = childElement.Value;
                    scriptProject.Files.Add(astScriptProjectFileNode);
                }
                else
                {
                    packageFileElements.Add(childElement);
                }
            }

            foreach (XElement packageFileElement in packageFileElements)
            {
                string fileName = packageFileElement.Attribute("Name").Value;
                // Adds a leading backslash so that one set of comparisons covers both name forms.
                // For example, "Properties\resources.resx" becomes "\Properties\resources.resx".
                // Skipped items that match none of the branches below, such as app.config or the
                // designer files, are dropped.
                fileName = fileName.StartsWith("\\", StringComparison.Ordinal) ? fileName : "\\" + fileName;

                if (fileName.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(".csproj", StringComparison.OrdinalIgnoreCase))
                {
                    // Any name ending in .vbproj or .csproj is treated as the project file,
                    // whatever its base name.
                    ProcessProjectFileContents(scriptProject, packageFileElement.Value);
                }
                else if (fileName.Equals("\\Properties\\settings.settings", StringComparison.OrdinalIgnoreCase) || fileName.Equals("\\my project\\settings.settings", StringComparison.OrdinalIgnoreCase))
                {
                    ProcessSettingsFileContents(scriptProject, packageFileElement.Value);
                }
                else if (fileName.Equals("\\Properties\\resources.resx", StringComparison.OrdinalIgnoreCase) || fileName.Equals("\\my project\\resources.resx", StringComparison.OrdinalIgnoreCase))
                {
                    ProcessResourcesFileContents(scriptProject, packageFileElement.Value);
                }
            }
        }

        /// <summary>
        /// Walks the SourceCode array as a state machine. The first element is a path. After it,
        /// the first element that is at least 16 characters long and does not start with "UTF" is
        /// taken as that path's contents, and the element after the contents is the next path.
        /// Shorter elements, and elements starting with "UTF", are passed over without changing
        /// state.
        /// </summary>
        private static void ProcessComponentFiles(AstScriptProjectNode scriptProject, XElement array)
        {
            // isHeader is true only for the first element, and isLastHeader is true right after a
            // contents element. Together they mark the next element as a path.
            bool isHeader = true;
            bool isLastHeader = false;
            bool processingIndividualFileContents = false;
            
            bool isProjectFile = false;
            bool isSettingsFile = false;
            bool isResourcesFile = false;

            AstScriptProjectFileNode astScriptProjectFileNode = null;
            foreach (XElement arrayElement in array.XPathSelectElements("//arrayElement"))
            {
                // Every element marked as a path starts a fresh file node. The node is added to
                // Files only when its contents arrive and the path was not an infrastructure file.
                bool isNewFile = isHeader || isLastHeader;
                isHeader = false;

                if (isNewFile)
                {
                    astScriptProjectFileNode = new AstScriptProjectFileNode(scriptProject)
                                      {
                                          ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                                      };
                    string path = arrayElement.Value;
                    path = path.StartsWith("\\", StringComparison.Ordinal) ? path : "\\" + path;

                    // Infrastructure files, such as the project, settings, resources, app.config
                    // and the generated wrappers, are not kept as files. The project, settings and
                    // resources files are still parsed below for their data.
                    processingIndividualFileContents = ProcessIndividualFile(scriptProject, path);

                    if (path.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) || path.EndsWith(".csproj", StringComparison.OrdinalIgnoreCase))
                    {
                        isProjectFile = true;
                    }
                    else if (path.Equals("\\Properties\\settings.settings", StringComparison.OrdinalIgnoreCase) || path.Equals("\\my project\\settings.settings", StringComparison.OrdinalIgnoreCase))
                    {
                        isSettingsFile = true;
                    }
                    else if (path.Equals("\\Properties\\resources.resx", StringComparison.OrdinalIgnoreCase) || path.Equals("\\my project\\resources.resx", StringComparison.OrdinalIgnoreCase))
                    {
                        isResourcesFile = true;
                    }
                    else if (!processingIndividualFileContents)
                    {
                        // Stored without the leading backslash that was added above. For example,
                        // "ScriptMain.cs" and "\ScriptMain.cs" both become "ScriptMain.cs".
                        astScriptProjectFileNode.Path = path.StartsWith("\\", StringComparison.OrdinalIgnoreCase) ? path.Substring(1) : path;
                    }

                    isLastHeader = false;
                }
                else if (arrayElement.Value.Length >= 16 && !arrayElement.Value.StartsWith("UTF", StringComparison.OrdinalIgnoreCase))
                {
                    if (isProjectFile)
                    {
                        // The project file is parsed as soon as its contents appear, so
                        // SetFileBuildAction can only update files that came earlier in the array.
                        // Files that come later keep their default build action.
                        ProcessProjectFileContents(scriptProject, arrayElement.Value);
                    }
                    else if (isSettingsFile)
                    {
                        ProcessSettingsFileContents(scriptProject, arrayElement.Value);
                    }
                    else if(isResourcesFile)
                    {
                        ProcessResourcesFileContents(scriptProject, arrayElement.Value);
                    }
                    else if (!processingIndividualFileContents)
                    {
                        astScriptProjectFileNode.Contents = arrayElement.Value;
                        scriptProject.Files.Add(astScriptProjectFileNode);
                    }

                    // All per-file flags are reset after contents are consumed, so the next path
                    // starts from a clean state.
                    processingIndividualFileContents = false;
                    isProjectFile = false;
                    isSettingsFile = false;
                    isResourcesFile = false;

                    isLastHeader = true;
                }
            }
        }

        /// <summary>
        /// Scans every element in the project file by local name, ignoring the XML namespace.
        /// Reference elements become assembly references. Compile, Content, EmbeddedResource and
        /// None items set the build action of an already-added file whose Path equals the Include
        /// value.
        /// </summary>
        private static void ProcessProjectFileContents(AstScriptProjectNode scriptProject, string value)
        {
            XDocument projectFileDocument = XDocument.Parse(value);

            // DescendantNodes also yields text and comment nodes, which the cast check below
            // skips.
            foreach (XNode node in projectFileDocument.DescendantNodes())
            {
                XElement element = node as XElement;

                if (element == null)
                {
                    continue;
                }

                if (element.Name.LocalName == "Reference")
                {
                    string assemblyName = Utility.GetAttributeValue<string>(element, "Include");

                    if (!string.IsNullOrEmpty(assemblyName))
                    {
                        // An Include that starts with a known mappable prefix is collapsed to that
                        // prefix plus ".dll". For example, "Foo.Bar, Version=1.0" with prefix
                        // "Foo.Bar" becomes "Foo.Bar.dll". When several prefixes match, the last
                        // one in the loop wins.
                        foreach (string msilMappable in AstScriptProjectNode.MsilMappables)
                        {
                            if (assemblyName.StartsWith(msilMappable, StringComparison.OrdinalIgnoreCase))
                            {
                                assemblyName = msilMappable + ".dll";
                            }
                        }

                        // Runs after the first mapping, on the possibly rewritten name, so a
                        // platform-specific match overrides the earlier result. Names that match
                        // no prefix are kept verbatim.
                        foreach (string platformSpecificMappable in AstScriptProjectNode.PlatformSpecificMappables)
                        {
                            if (assemblyName.StartsWith(platformSpecificMappable, StringComparison.OrdinalIgnoreCase))
                            {
                                assemblyName = platformSpecificMappable + ".dll";
                            }
                        }

                        scriptProject.AssemblyReferences.Add(new AstScriptProjectAssemblyReferenceNode(scriptProject)
                        {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            AssemblyPath = assemblyName
                        });
                    }
                }
                else if (element.Name.LocalName == "Compile")
                {
                    SetFileBuildAction(element, scriptProject, ScriptProjectFileBuildAction.Compile);
                }
                else if (element.Name.LocalName == "Content")
                {
                    // Content items map to CopyAlways. A matching file's default None is replaced
                    // only when the Include equals its Path exactly.
                    SetFileBuildAction(element, scriptProject, ScriptProjectFileBuildAction.CopyAlways);
                }
                else if (element.Name.LocalName == "EmbeddedResource")
                {
                    SetFileBuildAction(element, scriptProject, ScriptProjectFileBuildAction.EmbedResource);
                }
                else if (element.Name.LocalName == "None")
                {
                    SetFileBuildAction(element, scriptProject, ScriptProjectFileBuildAction.None);
                }
            }
        }

        /// <summary>
        /// Adds one settings node for each Setting element, copying its Name, Type and Scope
        /// attributes. The Value child is looked up in the settings file's XML namespace, so a
        /// Value element in any other namespace is not read.
        /// </summary>
        private static void ProcessSettingsFileContents(AstScriptProjectNode scriptProject, string value)
        {
            XDocument settingsFileDocument = XDocument.Parse(value);

            foreach (XNode node in settingsFileDocument.DescendantNodes())
            {
                XElement element = node as XElement;

                if (element == null)
                {
                    continue;
                }

                if (element.Name.LocalName == "Setting")
                {
                    string settingName = Utility.GetAttributeValue<string>(element, "Name");
                    string settingType = Utility.GetAttributeValue<string>(element, "Type");
                    ScriptProjectSettingsScope settingScope = Utility.GetAttributeValue<ScriptProjectSettingsScope>(element, "Scope");
                    string settingValue = Utility.GetElementValue<string>(element, "{http://schemas.microsoft.com/VisualStudio/2004/01/settings}Value");

                    scriptProject.Settings.Add(new AstScriptProjectSettingsNode(scriptProject)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                        Name = settingName,
                        TypeName = settingType,
                        Scope = settingScope,
                        Value = settingValue
                    });
                }
            }
        }

        /// <summary>
        /// Adds one resources node for each "data" element, taking the name attribute and the value
        /// and comment child elements. Matching is by local name, so the resx namespace is ignored.
        /// </summary>
        private static void ProcessResourcesFileContents(AstScriptProjectNode scriptProject, string value)
        {
            XDocument settingsFileDocument = XDocument.Parse(value);

            foreach (XNode node in settingsFileDocument.DescendantNodes())
            {
                XElement element = node as XElement;

                if (element == null)
                {
                    continue;
                }

                if (element.Name.LocalName == "data")
                {
                    string name = Utility.GetAttributeValue<string>(element, "name");
                    string resourceValue = Utility.GetElementValue<string>(element, "value");
                    string comment = Utility.GetElementValue<string>(element, "comment");

                    scriptProject.Resources.Add(new AstScriptProjectResourcesNode(scriptProject)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                        Name = name,
                        Value = resourceValue,
                        Comment = comment
                    });
                }
            }
        }

        /// <summary>
        /// Looks up the file by an exact, case-sensitive Path comparison and updates only the first
        /// match. Includes that are empty or match no file are ignored.
        /// </summary>
        private static void SetFileBuildAction(XElement referenceElement, AstScriptProjectNode scriptProject, ScriptProjectFileBuildAction scriptProjectFileBuildAction)
        {
            string includeAttribute = Utility.GetAttributeValue<string>(referenceElement, "Include");

            if (!string.IsNullOrEmpty(includeAttribute))
            {
                // Because Path was stored without a leading backslash, the Include must also lack
                // one to match. For example, "ScriptMain.cs" matches but "\ScriptMain.cs" does
                // not.
                AstScriptProjectFileBaseNode scriptProjectFile = scriptProject.Files.FirstOrDefault(item => item.Path == includeAttribute);

                if (scriptProjectFile != null)
                {
                    scriptProjectFile.BuildAction = scriptProjectFileBuildAction;
                }
            }
        }

        /// <summary>
        /// Returns true when the path names a generated or infrastructure file for the project's
        /// language. The check is a case-insensitive match against a list built with and without a
        /// leading backslash. Because the list depends on ScriptLanguage and ProjectCoreName, both
        /// must be set before this is called.
        /// </summary>
        private static bool ProcessIndividualFile(AstScriptProjectNode astScriptProjectNode, string filePath)
        {
            // The folder and extension follow the language. For example, a C# project matches
            // "\properties\settings.designer.cs", while a Visual Basic project matches "\my
            // project\settings.designer.vb" instead.
            string properties = astScriptProjectNode.ScriptLanguage == ScriptProjectLanguage.CSharp ? "properties" : "my project";
            string fileExtension = astScriptProjectNode.ScriptLanguage == ScriptProjectLanguage.CSharp ? "cs" : "vb";
            List<string> paths = new List<string>
            {
                @"\" + astScriptProjectNode.ProjectFullName(astScriptProjectNode.ProjectCoreName),
                @"\app.config",
                @"\Project",
                @"\" + properties + @"\settings.settings",
                @"\" + properties + @"\settings.designer." + fileExtension,
                @"\" + properties + @"\resources.resx",
                @"\" + properties + @"\resources.designer." + fileExtension,
                @"\bufferwrapper." + fileExtension,
                @"\componentwrapper." + fileExtension,
                astScriptProjectNode.ProjectFullName(astScriptProjectNode.ProjectCoreName),
                @"app.config",
                @"Project",
                properties + @"\settings.settings",
                properties + @"\settings.designer." + fileExtension,
                properties + @"\resources.resx",
                properties + @"\resources.designer." + fileExtension,
                @"bufferwrapper." + fileExtension,
                @"componentwrapper." + fileExtension,
            };

            // The comparer makes the match case-insensitive, so "\Properties\Resources.resx"
            // matches "\properties\resources.resx".
            return paths.Contains(filePath, StringComparer.OrdinalIgnoreCase);
        }
    }
}
