using System;
using System.Reflection;

namespace Ixvatro.Biml.AdfEmitter.Translators
{
    /// <summary>
    /// The JSON type of a node property. Node properties hold their values as text; the type a
    /// value has in Data Factory JSON is the one its default has: a property whose
    /// &lt;Name&gt;DefaultValue reads as a bool is a bool, as a whole number an int; any other
    /// property, or one without a default, stays a string. A property typed otherwise than string
    /// keeps its own type.
    /// </summary>
    internal static class PropertyTypeOverrideMapper
    {
        internal static Type GetPropertyTypeOverride(Type bimlType, string bimlPropertyName)
        {
            if (bimlType == null || string.IsNullOrEmpty(bimlPropertyName))
            {
                return null;
            }

            var property = bimlType.GetProperty(bimlPropertyName, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.PropertyType != typeof(string))
            {
                return property.PropertyType.IsEnum || property.PropertyType == typeof(bool) || property.PropertyType == typeof(int) ? property.PropertyType : null;
            }

            var defaultValue = bimlType.GetProperty(bimlPropertyName + "DefaultValue", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)?.GetValue(null) as string;
            return bool.TryParse(defaultValue, out _) ? typeof(bool) : int.TryParse(defaultValue, out _) ? typeof(int) : null;
        }
    }
}
