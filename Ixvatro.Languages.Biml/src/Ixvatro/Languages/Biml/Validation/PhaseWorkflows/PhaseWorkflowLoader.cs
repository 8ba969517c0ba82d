using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Kernel;

namespace Ixvatro.Languages.Biml.Validation.PhaseWorkflows
{
    /// <summary>
    /// Reads phase workflow files:
    /// <code>
    /// &lt;PhaseWorkflows DefaultWorkflow="Compile"&gt;
    ///   &lt;PhaseWorkflow Name="Compile"&gt;
    ///     &lt;Phase Name="Tabular" PhaseFriendlyName="SsasTabularEmitterPhase" Assembly="Ixvatro.Biml.SsasTabularEmitter" Condition="" /&gt;
    ///   &lt;/PhaseWorkflow&gt;
    /// &lt;/PhaseWorkflows&gt;
    /// </code>
    /// A phase is the class marked [PhaseFriendlyName] with that name, looked up in the named
    /// assembly, or in the loaded assemblies when none is named. Name (the workflow's unique name
    /// of the phase) defaults to the friendly name; Condition is handed to the phase.
    /// </summary>
    public class PhaseWorkflowLoader
    {
        /// <summary>Loads a workflow file, or every .xml file of a directory.</summary>
        public PhaseWorkflowLoader(string path, RunnableContext runnableContext)
            : this(runnableContext)
        {
            var files = Directory.Exists(path) ? Directory.GetFiles(path, "*.xml").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new[] { path };
            foreach (var file in files)
            {
                Load(XDocument.Load(file));
            }
        }

        /// <summary>Loads a workflow file embedded in an assembly; the settings are not used to load.</summary>
        public PhaseWorkflowLoader(Assembly assembly, string resourceName, IDictionary<string, object> compilerSettings, RunnableContext runnableContext)
            : this(runnableContext)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException("The phase workflow resource '" + resourceName + "' is missing from " + assembly.GetName().Name + ".");
                }

                Load(XDocument.Load(stream));
            }
        }

        private PhaseWorkflowLoader(RunnableContext runnableContext)
        {
            RunnableContext = runnableContext;
            PhaseWorkflowsByName = new Dictionary<string, PhaseWorkflow>(StringComparer.OrdinalIgnoreCase);
        }

        public RunnableContext RunnableContext { get; private set; }

        public IDictionary<string, PhaseWorkflow> PhaseWorkflowsByName { get; private set; }

        /// <summary>The first DefaultWorkflow a file names, else the first workflow read.</summary>
        public string DefaultWorkflowName { get; private set; }

        private void Load(XDocument document)
        {
            DefaultWorkflowName = DefaultWorkflowName ?? (string)document.Root.Attribute("DefaultWorkflow");
            foreach (var workflowElement in document.Root.Elements("PhaseWorkflow"))
            {
                var workflow = new PhaseWorkflow((string)workflowElement.Attribute("Name"), RunnableContext);
                foreach (var phaseElement in workflowElement.Elements("Phase"))
                {
                    var friendlyName = (string)phaseElement.Attribute("PhaseFriendlyName");
                    var phaseType = FindPhaseType(friendlyName, (string)phaseElement.Attribute("Assembly"));
                    workflow.Phases.Add(new PhaseWorkflowStep((string)phaseElement.Attribute("Name") ?? friendlyName, phaseType, (string)phaseElement.Attribute("Condition")));
                }

                PhaseWorkflowsByName[workflow.Name] = workflow;
                DefaultWorkflowName = DefaultWorkflowName ?? workflow.Name;
            }
        }

        private static Type FindPhaseType(string friendlyName, string assemblyName)
        {
            var assemblies = string.IsNullOrWhiteSpace(assemblyName)
                ? AppDomain.CurrentDomain.GetAssemblies()
                : new[] { Assembly.Load(new AssemblyName(assemblyName)) };
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }

                var phaseType = types.FirstOrDefault(t => typeof(BasicPhase).IsAssignableFrom(t) && !t.IsAbstract
                    && t.GetCustomAttributes<PhaseFriendlyNameAttribute>().Any(a => string.Equals(a.FriendlyName, friendlyName, StringComparison.Ordinal)));
                if (phaseType != null)
                {
                    return phaseType;
                }
            }

            throw new InvalidOperationException("The phase workflow names phase '" + friendlyName + "', which " + (string.IsNullOrWhiteSpace(assemblyName) ? "no loaded assembly defines." : assemblyName + " does not define."));
        }
    }
}
