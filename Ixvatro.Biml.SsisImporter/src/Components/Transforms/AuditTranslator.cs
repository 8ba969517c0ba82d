/*
 * Converts an SSIS audit component into an AstAuditNode whose audits come from the columns of the
 * component's first output. After the shared ComponentTranslator pass, input paths and output
 * paths are registered. Each output column then becomes an AstAuditOutputColumnNode carrying its
 * name and audit type.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    static class AuditTranslator
    {
        [ComponentTranslatorMapping("{32711D35-7D9D-44E5-B57E-A17D33D5C38C}")]
        [ComponentTranslatorMapping("{4FCE8297-9C65-40A9-9D60-00C5CC6BC283}")]
        [ComponentTranslatorMapping("{18C6AD8E-96E0-4C94-885B-B5FD43A8A101}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateAudit(component, parentItem, context);
        }

        private static AstAuditNode TranslateAudit(Component component, IFrameworkItem parentItem, Context context)
        {
            var node = new AstAuditNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, node);

            Utility.RegisterInputPaths(node, component, context);
            Utility.RegisterOutputPaths(component, context, node.OutputPath);

            // Only outputs[0] is read, so the component must have at least one output, and columns
            // on any later output produce no audits.
            foreach (OutputColumn baseAudit in component.outputs[0].outputColumns)
            {
                var audit = new AstAuditOutputColumnNode(node) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                Utility.ApplyDescription(context, baseAudit, audit);

                audit.Name = baseAudit.Name;
                // LineageItemSelected selects the audit type, and a column without it gets
                // AuditTypeDefaultValue.
                audit.AuditType = Utility.GetSsisPropertyValue(baseAudit, "LineageItemSelected", AstAuditOutputColumnNode.AuditTypeDefaultValue);

                node.Audits.Add(audit);
            }

            return node;
        }
    }
}
