/*
 * Lets type-descriptor conversions show and read enum members by their friendly names. Each
 * direction handles the description case itself and passes everything else to the base
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Ixvatro.Flow.FlowFramework.Markup
{
    /// <summary>
    /// Converts enum values to and from their friendly names: the [Description] of a member when it
    /// has one, else the member's name. Reading accepts either, ignoring case.
    /// </summary>
    public class EnumFriendlyValueConverter<T> : EnumConverter
    {
        public EnumFriendlyValueConverter()
            : base(typeof(T))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == typeof(T))
            {
                // A member Fast marked [Description("High speed")] gives "High speed". A combined
                // flags value or an undefined number turns into text that names no single field,
                // so GetField returns null and that text is returned.
                var field = typeof(T).GetField(value.ToString());
                var description = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
                return description != null ? description.Description : value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                // Only descriptions are compared here, after trimming the input; members without a
                // Description never match, and a miss falls to the base converter, which handles
                // member names.
                var field = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(i =>
                    string.Equals(i.GetCustomAttribute<DescriptionAttribute>()?.Description, text.Trim(), StringComparison.OrdinalIgnoreCase));
                if (field != null)
                {
                    return field.GetValue(null);
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
