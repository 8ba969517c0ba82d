/*
 * Gives Utility's property-lookup, output-path registration and description helpers an
 * extension-method form, so component translators can call them on the provider, component or
 * target node. Each method only forwards to the matching Utility method and adds no logic of its
 * own.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components
{
    /// <summary>The call forms the component translators use beside Utility's.</summary>
    internal static class DataflowExtensions
    {
        /// <summary>The property's value, or default(T) when the object does not carry it or it does not convert.</summary>
        public static T GetSsisPropertyValue<T>(this PipelinePropertyProvider pipelinePropertyProvider, string propertyName)
        {
            // The fallback is default(T): null for reference types such as string, 0 for int,
            // false for bool.
            return Utility.GetSsisPropertyValue(pipelinePropertyProvider, propertyName, default(T));
        }

        public static T GetSsisPropertyValue<T>(this PipelinePropertyProvider pipelinePropertyProvider, string propertyName, T defaultValue)
        {
            return Utility.GetSsisPropertyValue(pipelinePropertyProvider, propertyName, defaultValue);
        }

        public static Output RegisterOutputPaths(this Component component, Context context, AstDataflowOutputPathNode outputPath, AstDataflowOutputPathNode errorPath)
        {
            return Utility.RegisterOutputPaths(component, context, outputPath, errorPath);
        }

        public static void ApplyDescription(this AstNode descriptionTarget, Context context, PipelinePropertyProvider pipelinePropertyProvider)
        {
            // Utility takes the context and provider first and the target node last, so the
            // arguments are reordered here.
            Utility.ApplyDescription(context, pipelinePropertyProvider, descriptionTarget);
        }
    }
}
