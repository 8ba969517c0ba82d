/*
 * Routes the listed SQL Server destination component class IDs to the generic custom-component
 * translation. No destination-specific properties, connections or column mappings are handled
 * here, so the node that comes back is whatever CustomComponentTranslator builds.
 */
using Ixvatro.Biml.SsisEmitter.Model;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisEmitter.Translator;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Languages.Biml.Transformation.Destination;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    static class SqlServerDestinationTranslator
    {
        [ComponentTranslatorMapping("{5244B484-7C76-4026-9A01-00928EA81550}")]
        [ComponentTranslatorMapping("{E4B61516-847B-4BDF-9CC6-1968A2D43E73}")]
        [ComponentTranslatorMapping("{F452EAF3-5EF0-43F1-8067-09DDF0BC6316}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return CustomComponentTranslator.TranslateCustomComponent(component, parentItem, context);
        }
    }
}
