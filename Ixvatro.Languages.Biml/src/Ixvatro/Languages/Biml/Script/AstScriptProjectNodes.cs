/*
 * Models the projects behind SSIS script tasks and script components as syntax nodes. The shared
 * base carries language, VSTA version, target framework, entry point, variables, files, assembly
 * references, settings and resources, while the component and task subclasses add buffers and
 * connections or the generation of default files. Tasks and components reach their projects
 * through reference resource nodes whose SubtypeOverride narrows the declared AstTaskResourceNode
 * type. AddDefaultsForNewProject fills a task project with a ScriptMain file and an AssemblyInfo
 * file and, for newer SSIS versions, three assembly references. A script component's
 * DataflowOutputs are derived on read from the referenced project's output buffers and cached in
 * the node.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Markup;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Languages.Biml.Script
{
    public enum ScriptProjectLanguage
    {
        CSharp,
        VisualBasic,
    }

    public enum ScriptProjectTargetFrameworkVersion
    {
        NetFX20,
        NetFX35,
        NetFX40,
        NetFX45,
        NetFX451,
        NetFX452,
        NetFX46,
        NetFX461,
        NetFX462,
        NetFX47,
        NetFX471,
        NetFX472,
        NetFX48,
    }

    /// <summary>
    /// AddDefaultsForNewProject marks both of its generated source files as Compile.
    /// </summary>
    public enum ScriptProjectFileBuildAction
    {
        None,
        Compile,
        CopyAlways,
        EmbedResource,
    }

    public enum ScriptProjectSettingsScope
    {
        Application,
        User,
    }

    /// <summary>
    /// Held on each column of a component project's input buffer.
    /// </summary>
    public enum ScriptProjectInputBufferColumnUsageType
    {
        ReadOnly,
        ReadWrite,
    }

    /// <summary>The sources, references, settings and variables of a script task or script component.</summary>
    public abstract partial class AstScriptProjectNode
    {
        /// <summary>Assemblies referenced by a versioned name that a project refers to by file name.</summary>
        public static readonly IList<string> MsilMappables = new List<string> { "Microsoft.SqlServer.ManagedDTS", "Microsoft.SqlServer.DTSRuntimeWrap", "Microsoft.SqlServer.PipelineHost", "Microsoft.SqlServer.DTSPipelineWrap", "Microsoft.SqlServer.TxScript" };

        /// <summary>
        /// Referenced by file name alongside the first two MsilMappables when
        /// AddDefaultsForNewProject fills the references of a new task project.
        /// </summary>
        public static readonly IList<string> PlatformSpecificMappables = new List<string> { "Microsoft.SqlServer.ScriptTask" };

        /// <summary>
        /// Null by default. AddDefaultsForNewProject writes it into the generated C# namespace and
        /// both assembly titles; task and component nodes carry a ProjectCoreName of their own.
        /// </summary>
        public const string ProjectCoreNameDefaultValue = null;
        [AstXNameBinding("ProjectCoreName")]
        public string ProjectCoreName { get; set; } = ProjectCoreNameDefaultValue;

        /// <summary>
        /// Together with VstaMinorVersion this gives a default VSTA version of 3.0.
        /// </summary>
        public const int VstaMajorVersionDefaultValue = 3;
        [AstXNameBinding("VstaMajorVersion")]
        public int VstaMajorVersion { get; set; } = VstaMajorVersionDefaultValue;

        public const int VstaMinorVersionDefaultValue = 0;
        [AstXNameBinding("VstaMinorVersion")]
        public int VstaMinorVersion { get; set; } = VstaMinorVersionDefaultValue;

        [AstXNameBinding("ScriptLanguage")]
        public ScriptProjectLanguage ScriptLanguage { get; set; }

        public const string EntryPointDefaultValue = "Main";
        [AstXNameBinding("EntryPoint")]
        public string EntryPoint { get; set; } = EntryPointDefaultValue;

        /// <summary>
        /// .NET Framework 4.0 unless set.
        /// </summary>
        public const ScriptProjectTargetFrameworkVersion TargetFrameworkVersionDefaultValue = ScriptProjectTargetFrameworkVersion.NetFX40;
        [AstXNameBinding("TargetFrameworkVersion")]
        public ScriptProjectTargetFrameworkVersion TargetFrameworkVersion { get; set; } = TargetFrameworkVersionDefaultValue;

        [AstXNameBinding("Variable")]
        public VulcanCollection<AstScriptProjectVariableReferenceNode> ReadOnlyVariables { get; private set; }

        [AstXNameBinding("Variable")]
        public VulcanCollection<AstScriptProjectVariableReferenceNode> ReadWriteVariables { get; private set; }

        /// <summary>
        /// Typed by the base file node, so entries may be any subclass; AddDefaultsForNewProject
        /// appends AstScriptProjectFileNode entries here.
        /// </summary>
        [AstXNameBinding("File")]
        public VulcanCollection<AstScriptProjectFileBaseNode> Files { get; private set; }

        [AstXNameBinding("AssemblyReference")]
        public VulcanCollection<AstScriptProjectAssemblyReferenceNode> AssemblyReferences { get; private set; }

        [AstXNameBinding("Setting")]
        public VulcanCollection<AstScriptProjectSettingsNode> Settings { get; private set; }

        [AstXNameBinding("Resource")]
        public VulcanCollection<AstScriptProjectResourcesNode> Resources { get; private set; }

        /// <summary>The project file's name: the core name with the extension of the project's language.</summary>
        public string ProjectFullName(string projectCoreName)
        {
            // Uses the argument, not the ProjectCoreName property, and picks .vbproj only for
            // VisualBasic. Example: "ScriptTask_1" with CSharp gives "ScriptTask_1.csproj".
            return projectCoreName + (ScriptLanguage == ScriptProjectLanguage.VisualBasic ? ".vbproj" : ".csproj");
        }
    }

    [AstXNameBinding("ScriptComponentProject")]
    public partial class AstComponentScriptProjectNode : AstScriptProjectNode
    {
        public AstComponentScriptProjectNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Connection")]
        public VulcanCollection<AstConnectionReferenceNode> Connections { get; private set; }

        /// <summary>
        /// A single input buffer, unlike the list of output buffers; the output buffers also drive
        /// the DataflowOutputs of every script component that references this project.
        /// </summary>
        [AstXNameBinding("InputBuffer")]
        public AstComponentScriptProjectInputBufferNode InputBuffer { get; set; }

        [AstXNameBinding("OutputBuffer")]
        public VulcanCollection<AstComponentScriptProjectOutputBufferNode> OutputBuffers { get; private set; }
    }

    [AstXNameBinding("ScriptTaskProject")]
    public partial class AstTaskScriptProjectNode : AstScriptProjectNode
    {
        public AstTaskScriptProjectNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>What SSIS gives a new script task project: its ScriptMain class with the entry point and AssemblyInfo.</summary>
        public void AddDefaultsForNewProject(SsisVersion ssisVersion)
        {
            // The language is tested once and decides the extension, the file texts and the
            // AssemblyInfo folder. Any value other than CSharp gets the Visual Basic forms.
            var csharp = ScriptLanguage == ScriptProjectLanguage.CSharp;
            var extension = csharp ? ".cs" : ".vb";
            // A null or empty EntryPoint falls back to Main, so the generated method always has a
            // name.
            var entryPoint = string.IsNullOrEmpty(EntryPoint) ? EntryPointDefaultValue : EntryPoint;
            // ScriptMain derives from the script task object model base, carries the entry-point
            // attribute and sets Dts.TaskResult to Success in the entry method. The C# form is
            // wrapped in a namespace named after ProjectCoreName; the Visual Basic form has no
            // namespace.
            var scriptMain = csharp
                ? "using System;\nusing Microsoft.SqlServer.Dts.Runtime;\n\nnamespace " + ProjectCoreName + "\n{\n    [Microsoft.SqlServer.Dts.Tasks.ScriptTask.SSISScriptTaskEntryPointAttribute]\n    public partial class ScriptMain : Microsoft.SqlServer.Dts.Tasks.ScriptTask.VSTARTScriptObjectModelBase\n    {\n        public void " + entryPoint + "()\n        {\n            Dts.TaskResult = (int)ScriptResults.Success;\n        }\n\n        enum ScriptResults\n        {\n            Success = Microsoft.SqlServer.Dts.Runtime.DTSExecResult.Success,\n            Failure = Microsoft.SqlServer.Dts.Runtime.DTSExecResult.Failure\n        };\n    }\n}\n"
                : "Imports System\nImports Microsoft.SqlServer.Dts.Runtime\n\n<Microsoft.SqlServer.Dts.Tasks.ScriptTask.SSISScriptTaskEntryPointAttribute()> _\nPartial Public Class ScriptMain\n    Inherits Microsoft.SqlServer.Dts.Tasks.ScriptTask.VSTARTScriptObjectModelBase\n\n    Public Sub " + entryPoint + "()\n        Dts.TaskResult = ScriptResults.Success\n    End Sub\n\n    Enum ScriptResults\n        Success = Microsoft.SqlServer.Dts.Runtime.DTSExecResult.Success\n        Failure = Microsoft.SqlServer.Dts.Runtime.DTSExecResult.Failure\n    End Enum\nEnd Class\n";
            var assemblyInfo = csharp
                ? "using System.Reflection;\n\n[assembly: AssemblyTitle(\"" + ProjectCoreName + "\")]\n[assembly: AssemblyVersion(\"1.0.0.0\")]\n"
                : "Imports System.Reflection\n\n<Assembly: AssemblyTitle(\"" + ProjectCoreName + "\")>\n<Assembly: AssemblyVersion(\"1.0.0.0\")>\n";
            // Files are appended without looking for existing entries, so each call adds another
            // ScriptMain and AssemblyInfo pair; call it once per new project.
            Files.Add(new AstScriptProjectFileNode(this) { Path = "ScriptMain" + extension, BuildAction = ScriptProjectFileBuildAction.Compile, Contents = scriptMain });
            // C# keeps AssemblyInfo under Properties and Visual Basic under My Project, with
            // backslash paths. Example: CSharp gives Properties\AssemblyInfo.cs.
            Files.Add(new AstScriptProjectFileNode(this) { Path = (csharp ? "Properties\\AssemblyInfo" : "My Project\\AssemblyInfo") + extension, BuildAction = ScriptProjectFileBuildAction.Compile, Contents = assemblyInfo });
            // References are added only for Ssis2012 or later, compared by enum value, and only
            // when the project has none, so references already listed are left as they are.
            if (ssisVersion >= SsisVersion.Ssis2012 && !AssemblyReferences.Any())
            {
                // Take(2) picks Microsoft.SqlServer.ManagedDTS and
                // Microsoft.SqlServer.DTSRuntimeWrap, and Microsoft.SqlServer.ScriptTask follows,
                // giving three references.
                foreach (var assembly in MsilMappables.Take(2).Concat(PlatformSpecificMappables))
                {
                    // Each reference is a bare file name with no folder, such as
                    // Microsoft.SqlServer.ManagedDTS.dll.
                    AssemblyReferences.Add(new AstScriptProjectAssemblyReferenceNode(this) { AssemblyPath = assembly + ".dll" });
                }
            }
        }
    }

    [AstXNameBinding("Variable")]
    public partial class AstScriptProjectVariableReferenceNode : AstNode
    {
        public AstScriptProjectVariableReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Namespace")]
        public string Namespace { get; set; }

        [AstXNameBinding("VariableName")]
        public string VariableName { get; set; }

        /// <summary>
        /// Typed as System.TypeCode rather than DbType.
        /// </summary>
        [AstXNameBinding("DataType")]
        public System.TypeCode DataType { get; set; }
    }

    public abstract partial class AstScriptProjectFileBaseNode : AstNode
    {
        protected AstScriptProjectFileBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Path")]
        public string Path { get; set; }

        [AstXNameBinding("BuildAction")]
        public ScriptProjectFileBuildAction BuildAction { get; set; }
    }

    [AstXNameBinding("File")]
    public partial class AstScriptProjectFileNode : AstScriptProjectFileBaseNode
    {
        public AstScriptProjectFileNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// AddDefaultsForNewProject sets this to the generated source text.
        /// </summary>
        [AstXNameBinding("__self")]
        public string Contents { get; set; }
    }

    [AstXNameBinding("AssemblyReference")]
    public partial class AstScriptProjectAssemblyReferenceNode : AstNode
    {
        public AstScriptProjectAssemblyReferenceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("AssemblyPath")]
        public string AssemblyPath { get; set; }
    }

    [AstXNameBinding("Setting")]
    public partial class AstScriptProjectSettingsNode : AstNode
    {
        public AstScriptProjectSettingsNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("TypeName")]
        public string TypeName { get; set; }

        [AstXNameBinding("Scope")]
        public ScriptProjectSettingsScope Scope { get; set; }

        [AstXNameBinding("__self")]
        public string Value { get; set; }
    }

    [AstXNameBinding("Resource")]
    public partial class AstScriptProjectResourcesNode : AstNode
    {
        public AstScriptProjectResourcesNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("Comment")]
        public string Comment { get; set; }

        [AstXNameBinding("__self")]
        public string Value { get; set; }
    }

    [AstXNameBinding("InputBuffer")]
    public partial class AstComponentScriptProjectInputBufferNode : AstNode
    {
        public AstComponentScriptProjectInputBufferNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("InputId")]
        public int InputId { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstComponentScriptProjectInputBufferColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstComponentScriptProjectInputBufferColumnNode : AstDataflowColumnBaseNode
    {
        public AstComponentScriptProjectInputBufferColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("UsageType")]
        public ScriptProjectInputBufferColumnUsageType UsageType { get; set; }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }
    }

    [AstXNameBinding("OutputBuffer")]
    public partial class AstComponentScriptProjectOutputBufferNode : AstNode
    {
        public AstComponentScriptProjectOutputBufferNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("Name")]
        public string Name { get; set; }

        [AstXNameBinding("OutputId")]
        public int OutputId { get; set; }

        [AstXNameBinding("ExclusionGroup")]
        public int ExclusionGroup { get; set; }

        [AstXNameBinding("IsSorted")]
        public bool IsSorted { get; set; }

        [AstXNameBinding("IsSynchronous")]
        public bool IsSynchronous { get; set; }

        [AstXNameBinding("Column")]
        public VulcanCollection<AstComponentScriptProjectOutputBufferColumnNode> Columns { get; private set; }
    }

    [AstXNameBinding("Column")]
    public partial class AstComponentScriptProjectOutputBufferColumnNode : AstDataflowColumnBaseNode
    {
        public AstComponentScriptProjectOutputBufferColumnNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Works with ComparisonFlags, a list of System.Data comparison flags, which is why that
        /// namespace is imported.
        /// </summary>
        [AstXNameBinding("SortKeyPosition")]
        public int SortKeyPosition { get; set; }

        [AstXNameBinding("ComparisonFlag")]
        public VulcanCollection<ComparisonFlags> ComparisonFlags { get; private set; }

        [AstXNameBinding("Property")]
        public VulcanCollection<AstDataflowPropertyNode> CustomProperties { get; private set; }
    }

    /// <summary>The script component project a script component runs.</summary>
    [AstXNameBinding("ScriptComponentProjectReference")]
    public partial class AstComponentScriptProjectReferenceResourceNode : AstTaskResourceNode
    {
        public AstComponentScriptProjectReferenceResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        /// <summary>
        /// Narrows the resource to a script component project; AstScriptComponentBaseNode reads
        /// OutputBuffers through this property.
        /// </summary>
        [AstXNameBinding("ScriptComponentProjectName")]
        public AstComponentScriptProjectNode ScriptComponentProject { get; set; }
    }

    /// <summary>A script component: its project reference; its outputs are the project's output buffers.</summary>
    public abstract partial class AstScriptComponentBaseNode : AstSingleInTransformationNode
    {
        /// <summary>
        /// Cache of the output paths built from buffers. It only grows, so a buffer removed from
        /// the project keeps its path here.
        /// </summary>
        private readonly VulcanCollection<AstDataflowOutputPathNode> _bufferOutputs = new VulcanCollection<AstDataflowOutputPathNode>();

        protected AstScriptComponentBaseNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public const string ProjectCoreNameDefaultValue = null;
        [AstXNameBinding("ProjectCoreName")]
        public string ProjectCoreName { get; set; } = ProjectCoreNameDefaultValue;

        /// <summary>
        /// Declared as the base resource type, with SubtypeOverride naming the subtype to build.
        /// DataflowOutputs adds nothing unless the value is that subtype.
        /// </summary>
        [AstXNameBinding("ScriptComponentProjectReference", SubtypeOverride = typeof(AstComponentScriptProjectReferenceResourceNode))]
        public AstTaskResourceNode ScriptProject { get; set; }

        /// <summary>One output path per output buffer of the project, named after the buffer.</summary>
        public override VulcanCollection<AstDataflowOutputPathNode> DataflowOutputs
        {
            get
            {
                // Null when ScriptProject is another resource type, or when the reference or its
                // project is unset.
                var buffers = (ScriptProject as AstComponentScriptProjectReferenceResourceNode)?.ScriptComponentProject?.OutputBuffers;
                // A null buffer list is read as empty, and the getter then returns the cached
                // paths unchanged.
                foreach (var buffer in buffers ?? Enumerable.Empty<AstComponentScriptProjectOutputBufferNode>())
                {
                    // Buffers are matched by name only, so two buffers with one name share a path,
                    // and a renamed buffer gets a new path while the old one stays. Example:
                    // buffers Output0 and Errors create two paths on the first read; adding Extra
                    // later creates just one more on the next read.
                    if (!_bufferOutputs.Any(i => i.Name == buffer.Name))
                    {
                        // The path takes the buffer's name, and the second argument is always
                        // OutputPath.
                        var output = CreateOutputPath(buffer.Name, "OutputPath");
                        // Runs once per new path, before it is added, so every cached path has
                        // gone through DefineSymbol exactly once.
                        output.DefineSymbol();
                        _bufferOutputs.Add(output);
                    }
                }

                // Always the same collection instance, so callers holding it see paths added by
                // later reads.
                return _bufferOutputs;
            }
        }
    }

    public partial class AstScriptComponentTransformationNode : AstScriptComponentBaseNode
    {
        public AstScriptComponentTransformationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstScriptComponentSourceNode : AstScriptComponentBaseNode
    {
        public AstScriptComponentSourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }

    public partial class AstScriptComponentDestinationNode : AstScriptComponentBaseNode
    {
        public AstScriptComponentDestinationNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }
    }
}

namespace Ixvatro.Languages.Biml.Task
{
    /// <summary>A script task: the script task project it runs.</summary>
    [AstXNameBinding("Script")]
    public partial class AstScriptTaskNode : AstTaskBaseNode
    {
        public AstScriptTaskNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ProjectCoreName")]
        public string ProjectCoreName { get; set; }

        /// <summary>
        /// As with script components, SubtypeOverride names the subtype to build, here
        /// AstTaskScriptProjectReferenceResourceNode, which is declared in the Script namespace
        /// below.
        /// </summary>
        [AstXNameBinding("ScriptTaskProjectReference", SubtypeOverride = typeof(Script.AstTaskScriptProjectReferenceResourceNode))]
        public AstTaskResourceNode ScriptProject { get; set; }
    }
}

namespace Ixvatro.Languages.Biml.Script
{
    [AstXNameBinding("ScriptTaskProjectReference")]
    public partial class AstTaskScriptProjectReferenceResourceNode : AstTaskResourceNode
    {
        public AstTaskScriptProjectReferenceResourceNode(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        [AstXNameBinding("ScriptTaskProjectName")]
        public AstTaskScriptProjectNode ScriptTaskProject { get; set; }
    }
}
