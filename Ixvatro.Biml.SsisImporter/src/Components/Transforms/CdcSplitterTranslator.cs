/*
 * Converts an SSIS CDC splitter into an AstCdcSplitterNode by finding its insert, update, delete
 * and error outputs and registering each against the matching path on the node. Insert, update and
 * delete outputs are told apart by the unescaped text of their OutputType property, and the error
 * output by its IsErrorOut flag.
 */
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    static class CdcSplitterTranslator
    {
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateCdcSplitter(component, parentItem, context);
        }

        private static AstCdcSplitterNode TranslateCdcSplitter(Component component, IFrameworkItem parentItem, Context context)
        {
            var node = new AstCdcSplitterNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, node);

            Utility.RegisterInputPaths(node, component, context);

            // Each lookup takes the first output whose OutputType property has a non-null value
            // with that text; if two outputs share a type, the later ones are ignored.
            var insertOutput = component.outputs.FirstOrDefault(item => item.properties.Any(j => j.Name == "OutputType" && j.Value != null && j.Value.UnescapedValue == "0")); // OutputType 0=Insert, 1=Update, 2=Delete
            var deleteOutput = component.outputs.FirstOrDefault(item => item.properties.Any(j => j.Name == "OutputType" && j.Value != null && j.Value.UnescapedValue == "2")); // OutputType 0=Insert, 1=Update, 2=Delete
            var updateOutput = component.outputs.FirstOrDefault(item => item.properties.Any(j => j.Name == "OutputType" && j.Value != null && j.Value.UnescapedValue == "1")); // OutputType 0=Insert, 1=Update, 2=Delete
            // First throws when no output is flagged as an error output, so the component must
            // have one.
            var errorOutput = component.outputs.First(item => item.IsErrorOut);

            context.DataflowIdManager.RegisterOutputPath(context, insertOutput, node.InsertPath);
            context.DataflowIdManager.RegisterOutputPath(context, deleteOutput, node.DeletePath);
            context.DataflowIdManager.RegisterOutputPath(context, updateOutput, node.UpdatePath);
            context.DataflowIdManager.RegisterOutputPath(context, errorOutput, node.ErrorPath);

            return node;
        }
    }
}
