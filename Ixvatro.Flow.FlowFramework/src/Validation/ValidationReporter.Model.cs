/*
 * Adds Report overloads for model items. The shorter ones pass null for the property and XML names
 * they lack, and the longest builds the ValidationItem and hands it to the core Report.
 */
using System.Xml;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>Reports about model items: the item's file and position come from its XML mapping.</summary>
    public partial class ValidationReporter
    {
        public void Report(object invalidItem, Severity severity, ValidationCode validationCode, string message, string recommendation)
        {
            Report(invalidItem, null, null, severity, validationCode, message, recommendation);
        }

        public void Report(object invalidItem, string propertyName, Severity severity, ValidationCode validationCode, string message, string recommendation)
        {
            Report(invalidItem, propertyName, null, severity, validationCode, message, recommendation);
        }

        public void Report(object invalidItem, string propertyName, string xmlName, Severity severity, ValidationCode validationCode, string message, string recommendation)
        {
            var frameworkItem = invalidItem as IFrameworkItem;
            // Any missing link (not a framework item, no mapping, no XObject) gives Line and
            // Offset 0, and a missing BimlFile gives no file name, so the message prints without a
            // location.
            var lineInfo = frameworkItem?.XmlMapping?.GetXObject() as IXmlLineInfo;
            Report(new ValidationItem
            {
                InvalidItem = invalidItem,
                PropertyName = propertyName,
                Severity = severity,
                ValidationCode = validationCode,
                Message = message,
                Recommendation = recommendation,
                FileName = frameworkItem?.BimlFile?.FilePath,
                Line = lineInfo?.LineNumber ?? 0,
                Offset = lineInfo?.LinePosition ?? 0,
            });
        }
    }
}
