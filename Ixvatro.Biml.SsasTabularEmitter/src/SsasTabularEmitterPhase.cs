/*
 * Writes tabular model projects to disk from the AST IR and returns that IR unchanged, so its only
 * output is files. It stops early when no tabular model sits in a regular document. It also stops
 * when the version or target path settings fail validation. Otherwise it takes each tabular
 * project, or one default project wrapping every model, and creates its folder and solution file.
 * It translates each referenced model through TableTranslator into a JSON .bim file and saves the
 * project through SemanticModelProject. The read-only override flag is switched on for the run and
 * restored before each return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ixvatro.Biml.SsasTabularEmitter.IR;
using Ixvatro.Biml.SsasTabularEmitter.Translators;
using Ixvatro.Flow.FlowFramework;
using Ixvatro.Flow.FlowFramework.Engine.IR;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Project;
using Ixvatro.Languages.Biml.Tabular;
using Ixvatro.Utility.ComponentModel;
using Ixvatro.Utility.Files;

namespace Ixvatro.Biml.SsasTabularEmitter
{
    [PhaseFriendlyName("SsasTabularEmitterPhase")]
    public class SsasTabularEmitterPhase : BasicPhase
    {
        #region Ctor

        /// <summary>
        /// Chains to the full constructor with a null condition.
        /// </summary>
        public SsasTabularEmitterPhase(
            string workflowUniqueName,
            RunnableContext runnableContext)
            : this(workflowUniqueName, runnableContext, null)
        { }

        public SsasTabularEmitterPhase(
            string workflowUniqueName,
            RunnableContext runnableContext,
            string condition)
            : base(workflowUniqueName, runnableContext, condition)
        { }
        #endregion
        #region Properties

        public override string Name
        {
            get { return "SsasTabularEmitterPhase"; }
        }

        /// <summary>
        /// Execute casts its input to this type and returns null for anything else.
        /// </summary>
        public override System.Type InputIRType
        {
            get { return typeof(AstIR); }
        }
        #endregion

        public override IIR Execute(IIR predecessorIR)
        {
            // A false condition or a disabled phase passes the input IR through untouched, before
            // the override flag is changed.
            if (!EvaluateCondition(predecessorIR) || IsPhaseDisabled(predecessorIR.CompilerSettings)) return predecessorIR;

            AstIR astIR = predecessorIR as AstIR;

            // Unlike the other early exits, a non-AstIR input yields null rather than the input.
            if (astIR == null)
                return null;

            AstRootNode root = (AstRootNode)astIR.RootItem;

            // Saved so the flag can be put back exactly as found on every return path below.
            bool originalValue = VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems;
            
            VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = true;

            // We need at least one tabular model in a regular document for this emitter to continue
            if (!root.TabularModels.Any(item => item.BimlFile != null && item.BimlFile.EmitType == XmlIRDocumentType.Regular))
            {
                // Models with no BimlFile are ignored by the check above, so a root holding only
                // such models also ends up here.
                VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = originalValue;

                return predecessorIR;
            }

            // The three checks report without returning, so a user sees every configuration error
            // at once; the HasFatalErrors test below is what stops the run.
            if (!astIR.CompilerSettings.ContainsKey("SsasTabularVersion"))
            {
                RunnableContext.ValidationReporter.Report(
                   null,
                   Severity.FatalError,
                   ValidationCode.ConfigurationInformation,
                   "Could not find required compiler setting SsasTabularVersion.",
                   "Supply either an SsasTabularVersion or Version setting value.");
            }

            // SsasTabularTargetPath takes precedence over TargetPath.
            string targetPath = this.GetTargetPath(astIR);

            if (string.IsNullOrWhiteSpace(targetPath))
            {
                RunnableContext.ValidationReporter.Report(
                   null,
                   Severity.FatalError,
                   ValidationCode.ConfigurationInformation,
                   "Could not find required compiler setting TargetPath.",
                   "Supply either a TargetPath or SsasTabularTargetPath setting value.");
            }

            // A missing setting falls back to Sql2016; a stored value of another type makes the
            // cast throw InvalidCastException.
            var version = astIR.CompilerSettings.TryGetValue("SsasTabularVersion", out var versionObject) ? (SsasTabularVersion)versionObject : SsasTabularVersion.Sql2016;

            // Relies on the enum's numeric order, so any value below Sql2016 is rejected.
            if (version < SsasTabularVersion.Sql2016)
            {
                RunnableContext.ValidationReporter.Report(
                   null,
                   Severity.FatalError,
                   ValidationCode.ConfigurationInformation,
                   "Tabular model is only supported for SSAS 2016 and higher (i.e. CompatibilityLevel 1200 and higher).",
                   string.Empty);
            }

            // Catches any fatal error already on the reporter, including the three above, and
            // leaves before any folder is created.
            if (RunnableContext.ValidationReporter.HasFatalErrors)
            {
                VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = originalValue;
                return predecessorIR;
            }

            Context context = new Context(RunnableContext,
                                          targetPath,
                                          version);

            // Projects without a ProjectSubpath get a folder named after the project inside this
            // folder.
            string tabularPath = PathManager.AddSubpath(context.TargetPath, "SSAS");
            System.IO.Directory.CreateDirectory(tabularPath);

            IList<AstTabularProjectNode> projects;

            // Explicit tabular projects win; otherwise one project named "Tabular", pointed at
            // localhost, references every tabular model of the root.
            if (root.Projects.OfType<AstTabularProjectNode>().Any())
                projects = root.Projects.OfType<AstTabularProjectNode>().ToList();
            else
            {
                projects = new List<AstTabularProjectNode>();
                var defaultProject = new AstTabularProjectNode(root){Name = "Tabular"};

                foreach (
                    AstTabularModelNode item in root.TabularModels)
                {
                    defaultProject.ServerName = "localhost";
                    defaultProject.TabularModels.Add(new AstTabularModelReferenceNode(defaultProject) { TabularModel = item });
                }

                projects.Add(defaultProject);
            }

            int projectCount = 1;

            foreach (var project in projects)
            {
                string projectPath = System.IO.Path.Combine(tabularPath, project.Name);

                // ProjectSubpath is combined with TargetPath, not with the SSAS folder, and
                // replaces the name-based folder entirely.
                if(!string.IsNullOrEmpty(project.ProjectSubpath))
                    projectPath = System.IO.Path.Combine(context.TargetPath, project.ProjectSubpath);

                System.IO.Directory.CreateDirectory(projectPath);
                EmitSolutionFile(projectPath, project.Name);

                // Produces progress text such as "2/3 Emitting Tabular Project 'Sales'"; the
                // post-increment makes the first project report 1.
                RunnableContext.ValidationReporter.Report(WorkflowUniqueName,Severity.Information,"{0}/{1} Emitting Tabular Project '{2}'",projectCount++,projects.Count,project.Name);

                var semanticModelProject = new SemanticModelProject(project.Name);

                foreach (var item in project.TabularModels)
                {
                    var tabularModelNode = item.TabularModel;

                    // Resolved per model, so models in one project can end up with different
                    // levels.
                    var compatibilityLevel = GetCompatibilityLevel(version, project, tabularModelNode);

                    var jsonModel = TableTranslator.Translate(tabularModelNode, root, project, compatibilityLevel, RunnableContext.ValidationReporter);
                    var builder = new StringBuilder();
                    bool includeLeadingComma = false;
                    // The text produced here is taken as the members of the model object; the next
                    // lines wrap it in the braces and envelope.
                    jsonModel.GetJson(builder, null, ref includeLeadingComma, false, false, true, false, false, false, false);
                    
                    var modelString = builder.ToString();

                    // The compatibility level is written as the enum's numeric value, so the JSON
                    // carries a number rather than a name.
                    modelString = "{ \"name\":\"SemanticModel\",\"id\":\"SemanticModel\",\"compatibilityLevel\":" + ((int)compatibilityLevel) + ",\"readWriteMode\":\"readWrite\",\"model\": {" + modelString + "} }";

                    // The normalized text, not the raw concatenation, is what gets written.
                    var result = Ixvatro.Utility.Json.JsonHelpers.NormalizeJson(modelString);
        
                    var fileName = "Model.bim";

                    // A named model gives "<name>.bim", otherwise "Model.bim"; two models yielding
                    // the same file name in one project write the same path, and the later one
                    // replaces the earlier on disk.
                    if (!string.IsNullOrEmpty(jsonModel.Name))
                    {
                        fileName = jsonModel.Name + ".bim";
                    }

                    // Write out the file to the project folder
                    System.IO.File.WriteAllText(System.IO.Path.Combine(projectPath, fileName), result);

                    semanticModelProject.AddCodeFile(fileName);
                }

                // An empty or whitespace Database falls back to the project name.
                var database = string.IsNullOrWhiteSpace(project.Database)
                                   ? project.Name
                                   : project.Database;
                
                // Only the first model reference decides the label: its OutputModelLabel, else its
                // model's name, else "Model".
                var outputModelLabel = "Model";

                var projectReferenceNode = project.TabularModels.FirstOrDefault();

                if (projectReferenceNode != null)
                {
                    if (!string.IsNullOrWhiteSpace(projectReferenceNode.OutputModelLabel))
                    {
                        outputModelLabel = projectReferenceNode.OutputModelLabel;
                    }
                    else if (projectReferenceNode.TabularModel != null &&
                             !string.IsNullOrWhiteSpace(projectReferenceNode.TabularModel.Name))
                    {
                        outputModelLabel = projectReferenceNode.TabularModel.Name;
                    }
                }

                semanticModelProject.AddDeploymentServerInfo(project.ServerName, database, outputModelLabel);
                semanticModelProject.AddName(project.Name);
                // The deployment info and name are added before Save, which writes into the same
                // folder as the solution and .bim files.
                semanticModelProject.Save(projectPath);
            }

            VulcanNotifyPropertyChanged.OverrideReadOnlyFrameworkItems = originalValue;

            // The IR is returned as received; the files on disk are the phase's only output.
            return predecessorIR;
        }

        /// <summary>
        /// Picks the model's own level first, then the project's level, and only when both are
        /// Unspecified maps the version setting. Example: model Unspecified and project Sql2017
        /// give Sql2017 whatever the version. With both Unspecified and version Sql2019, the result
        /// is Sql2019.
        /// </summary>
        private static TabularCompatibilityLevel GetCompatibilityLevel(SsasTabularVersion ssasTabularVersion, AstTabularProjectNode project, AstTabularModelNode tabularModel)
        {
            TabularCompatibilityLevel mainCompatibilityLevel = project.CompatibilityLevel;

            if (tabularModel.CompatibilityLevel != TabularCompatibilityLevel.Unspecified)
            {
                // Use the tabular model level
                mainCompatibilityLevel = tabularModel.CompatibilityLevel;
            }
            else if (project.CompatibilityLevel == TabularCompatibilityLevel.Unspecified) // Use the Version compiler setting
            {
                if (ssasTabularVersion == SsasTabularVersion.Sql2016)
                {
                    mainCompatibilityLevel = TabularCompatibilityLevel.Sql2016;
                }
                else if (ssasTabularVersion == SsasTabularVersion.Sql2017)
                {
                    mainCompatibilityLevel = TabularCompatibilityLevel.Sql2017;
                }
                else if (ssasTabularVersion == SsasTabularVersion.Sql2019)
                {
                    mainCompatibilityLevel = TabularCompatibilityLevel.Sql2019;
                }
                else if (ssasTabularVersion == SsasTabularVersion.Sql2022)
                {
                    mainCompatibilityLevel = TabularCompatibilityLevel.Sql2022;
                }
                else
                {
                    // Versions without a Sql name (V1470) carry their compatibility level as value.
                    mainCompatibilityLevel = (TabularCompatibilityLevel)ssasTabularVersion;
                }
            }

            return mainCompatibilityLevel;
        }

        /// <summary>
        /// Writes "&lt;projectName&gt;.sln" into projectPath, referencing
        /// "&lt;projectName&gt;.smproj" in the same folder. It declares a single Development|x86
        /// configuration. The identifier used in the three configuration lines must match the
        /// second identifier on the Project line, or the configuration would not apply to that
        /// project.
        /// </summary>
        public static void EmitSolutionFile(string projectPath, string projectName)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Microsoft Visual Studio Solution File, Format Version 12.00");
            builder.AppendLine("# Visual Studio 14");
            builder.AppendLine("VisualStudioVersion = 14.0.25123.0");
            builder.AppendLine("MinimumVisualStudioVersion = 10.0.40219.1");
            builder.AppendLine(@"Project(""{6870E480-7721-4708-BFB8-9AE898AA21B3}"") = """ + projectName + @""", """ + projectName + @".smproj"", ""{8CE414BB-95B2-4C99-9E03-51BA72086E22}""");
            builder.AppendLine("EndProject");
            builder.AppendLine("Global");
            builder.AppendLine("GlobalSection(SolutionConfigurationPlatforms) = preSolution");
            builder.AppendLine("Development|x86 = Development|x86");
            builder.AppendLine("EndGlobalSection");
            builder.AppendLine("GlobalSection(ProjectConfigurationPlatforms) = postSolution");
            builder.AppendLine("{8CE414BB-95B2-4C99-9E03-51BA72086E22}.Development|x86.ActiveCfg = Development|x86");
            builder.AppendLine("{8CE414BB-95B2-4C99-9E03-51BA72086E22}.Development|x86.Build.0 = Development|x86");
            builder.AppendLine("{8CE414BB-95B2-4C99-9E03-51BA72086E22}.Development|x86.Deploy.0 = Development|x86");
            builder.AppendLine("EndGlobalSection");
            builder.AppendLine("GlobalSection(SolutionProperties) = preSolution");
            builder.AppendLine("HideSolutionNode = FALSE");
            builder.AppendLine("EndGlobalSection");
            builder.AppendLine("EndGlobal");

            string result = builder.ToString();

            // Write out the file to the project folder
            System.IO.File.WriteAllText(System.IO.Path.Combine(projectPath, projectName + ".sln"), result);
        }

        /// <summary>
        /// Tries SsasTabularTargetPath, then TargetPath; a null, empty or whitespace value falls
        /// through to the next key, and null is returned when neither yields text.
        /// </summary>
        private string GetTargetPath(AstIR astIR)
        {
            object targetPathObject;
            if (astIR.CompilerSettings.TryGetValue("SsasTabularTargetPath", out targetPathObject))
            {
                var targetPath = targetPathObject != null ? targetPathObject.ToString() : null;
                if (!string.IsNullOrWhiteSpace(targetPath)) return targetPath;
            }

            object astTargetPathObject;
            if (astIR.CompilerSettings.TryGetValue("TargetPath", out astTargetPathObject))
            {
                var targetPath = astTargetPathObject != null ? astTargetPathObject.ToString() : null;
                if (!string.IsNullOrWhiteSpace(targetPath)) return targetPath;
            }

            return null;
        }
    }
}
