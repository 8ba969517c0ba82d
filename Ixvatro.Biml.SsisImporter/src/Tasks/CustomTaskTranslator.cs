/*
 * Builds a custom task node from an SSIS executable: the settings shared by all executables are
 * copied first, then the creation name, the object data and the task contact. The object data
 * loses its outer XML element, and the raw text is used instead when it cannot be parsed.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using Ixvatro.Biml.SsisEmitter.Model.Enums;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
    using Ixvatro.Biml.SsisEmitter.Model.Interfaces.Managed;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Table;
    using Ixvatro.Languages.Biml.Task;
    using Ixvatro.Languages.Biml.Transformation;
    using System.Linq;
    using System.Xml.Linq;

    static internal class CustomTaskTranslator
    {
        #region Methods

        /// <summary>
        /// Translates the custom task.
        /// </summary>
        /// <param name="executable">The custom task from the SSIS package.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns>A translated task node.</returns>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            return TranslateCustomTask(executable, parentItem, context);
        }

        public static AstCustomTaskNode TranslateCustomTask(IExecutable executable, Flow.FlowFramework.Model.IFrameworkItem parentItem, Context context)
        {
            AstCustomTaskNode node = new AstCustomTaskNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            // Fills the properties common to all executables; the task-specific values are
            // assigned after it.
            ExecutableTranslator.Translate(executable, node, context);

            node.CreationName = executable.ExecutableType;
            
            // Custom Task has some issue with the properties, but for now add the objectdata back
            if (executable.ObjectData != null)
            {
                try
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();

                    // Only the child elements of the parsed root are kept and concatenated, so the
                    // root's tag, its attributes and any loose text are dropped; for example
                    // <ObjectData><A/><B/></ObjectData> becomes "<A /><B />".
                    foreach (var xElement in XElement.Parse(executable.ObjectData.Xml).Elements())
                    {
                        sb.Append(xElement.ToString());
                    }

                    node.ObjectData = sb.ToString();
                }
                catch (System.Exception)
                {
                    node.ObjectData = executable.ObjectData.Xml;
                }
            }

            // An empty string is passed as the fallback for a package without a TaskContact value.
            node.TaskContact = Utility.GetSsisPropertyValue<string>(executable, "TaskContact", string.Empty);

            return node;
        }

        #endregion Methods
    }
}
