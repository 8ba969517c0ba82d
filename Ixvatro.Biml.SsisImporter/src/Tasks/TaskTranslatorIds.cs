namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    // The other halves of the partial task translators: the ids their mapping attributes carry.
    // Tasks are dispatched by ExecutableType (ContainerTranslator.TranslateTask), so, like the
    // other task translators' ComponentTranslatorMapping(""), these name no component class id:
    // the component dispatcher only binds methods whose id is not empty.

    internal static partial class HadoopHiveTranslator
    {
        private const string HadoopHiveTaskComponentId = "";
    }

    internal static partial class HadoopPigTranslator
    {
        private const string HadoopPigTaskComponentId = "";
    }

    internal static partial class UpdateStatisticsTranslator
    {
        private const string UpdateStatisticsTaskComponentId = "";
    }

    internal static partial class WebServiceTranslator
    {
        private const string WebServiceTaskComponentId = "";
    }

    internal static partial class WmiDataReaderTranslator
    {
        private const string WmiDataReaderPluginID = "";
    }

    internal static partial class WmiEventWatcherTranslator
    {
        private const string WmiEventWatcherPluginID = "";
    }

    internal static partial class XmlTranslator
    {
        private const string XmlTaskComponentId = "";
    }
}
