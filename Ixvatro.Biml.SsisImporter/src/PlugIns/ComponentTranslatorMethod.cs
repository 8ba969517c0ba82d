using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.PlugIns
{
    /// <summary>A translator from a data-flow component to its transformation node.</summary>
    internal delegate AstTransformationNode ComponentTranslatorMethod(Component component, IFrameworkItem parentItem, Context context);
}
