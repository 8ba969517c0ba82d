/*
 * Builds a Biml event handler node from an SSIS event handler container. It reads the event type,
 * runs the shared executable translation for ids, settings, variables, expressions and nested
 * handlers, then names the node after its event type and translates the tasks the handler
 * contains.
 */
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.Translator.Containers;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator
{
    internal static class EventHandlerTranslator
    {
        public static AstTaskEventHandlerNode Translate(IContainer eventHandler, IFrameworkItem parentItem, IR.Context context)
        {
            AstTaskEventHandlerNode eventHandlerNode = new AstTaskEventHandlerNode(parentItem);
            eventHandlerNode.ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking;

            eventHandlerNode.EventType = Utility.GetSsisPropertyValue(eventHandler, "EventName", AstTaskEventHandlerNode.EventTypeDefaultValue);

            ExecutableTranslator.Translate(eventHandler, eventHandlerNode, context);

            // Name is set after ExecutableTranslator.Translate, which reads no ObjectName for
            // EventHandler instances, so the event type is the handler's only name.
            eventHandlerNode.Name = eventHandlerNode.EventType.ToString();

            ContainerTranslator.ToBimlModel(eventHandler, eventHandlerNode, context);

            return eventHandlerNode;
        }
    }
}
