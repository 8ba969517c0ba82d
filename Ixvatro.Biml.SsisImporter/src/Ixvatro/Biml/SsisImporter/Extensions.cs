using System;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter
{
    /// <summary>The call forms the translators use beside Utility's.</summary>
    internal static class Extensions
    {
        /// <summary>The property's value, or default(T) when the object does not carry it or it does not convert.</summary>
        public static T GetSsisPropertyValue<T>(this IPropertyProvider propertyProvider, string propertyName)
        {
            return Utility.GetSsisPropertyValue(propertyProvider, propertyName, default(T));
        }

        /// <summary>The attribute's text, or null.</summary>
        public static string GetAttributeValue(this XElement element, string attributeName)
        {
            return element.GetAttributeValue<string>(attributeName);
        }

        /// <summary>Whether a named item of the type (or a subtype) already has that name in the table's root scope.</summary>
        public static bool IsNameConflict(this SymbolTable symbolTable, Type type, string name)
        {
            return symbolTable.Items.Any(i => type.IsInstanceOfType(i) && (i as INamedItem)?.Name == name && !(i.ScopedName ?? string.Empty).Contains('.'));
        }
    }
}
