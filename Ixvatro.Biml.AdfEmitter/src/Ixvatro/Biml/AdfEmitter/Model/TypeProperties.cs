using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.Online;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixvatro.Biml.AdfEmitter.Model
{
    /// <summary>
    /// One member of a free-form JSON object (a type property): a value, an object or a list. In an
    /// object it is written as "name": value; without a name (an item of a list) as the bare value.
    /// </summary>
    public abstract class TypePropertyBase : AstNode
    {
        protected TypePropertyBase(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string Name { get; set; }

        /// <summary>Writes the JSON value of this property (a literal, an object or an array).</summary>
        internal abstract void WriteValue(StringBuilder builder);

        /// <summary>Writes the items as the members of an object, or as the items of an array.</summary>
        internal static void WriteItems(StringBuilder builder, IEnumerable<TypePropertyBase> items, ref bool includeLeadingComma)
        {
            foreach (var item in items)
            {
                builder.Append(includeLeadingComma ? "," : string.Empty);
                if (item.Name != null)
                {
                    builder.Append("\"").Append(item.Name.JsonEscape()).Append("\": ");
                }

                item.WriteValue(builder);
                includeLeadingComma = true;
            }
        }

        protected static VulcanCollection<T> NewCollection<T>(object parentItem, string propertyName)
        {
            return new VulcanCollection<T> { ParentItem = parentItem, PropertyName = propertyName };
        }
    }

    /// <summary>
    /// A scalar member. RawData, when set, is the typed value (bool, number, enum or a JSON token)
    /// written instead of the string Value.
    /// </summary>
    public class TypeProperty : TypePropertyBase
    {
        public TypeProperty(IFrameworkItem parentItem)
            : base(parentItem)
        {
        }

        public string Value { get; set; }

        public object RawData { get; set; }

        internal override void WriteValue(StringBuilder builder)
        {
            switch (RawData)
            {
                case JToken token:
                    builder.Append(token.ToString(Formatting.None));
                    break;
                case bool flag:
                    builder.Append(flag ? "true" : "false");
                    break;
                case Enum enumValue:
                    builder.Append("\"").Append(enumValue.ToString()).Append("\"");
                    break;
                case IConvertible number when !(RawData is string) && !(RawData is char):
                    builder.Append(number.ToString(CultureInfo.InvariantCulture));
                    break;
                default:
                    builder.Append(Value == null ? "null" : "\"" + Value.JsonEscape() + "\"");
                    break;
            }
        }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            WriteItems(builder, new[] { this }, ref includeLeadingComma);
        }
    }

    /// <summary>A member whose value is an object of further members, plus raw JSON members.</summary>
    public class NestedTypeProperty : TypePropertyBase
    {
        public NestedTypeProperty(IFrameworkItem parentItem)
            : base(parentItem)
        {
            Properties = NewCollection<TypePropertyBase>(this, "Properties");
        }

        public VulcanCollection<TypePropertyBase> Properties { get; private set; }

        public string RawJsonProperties { get; set; }

        internal override void WriteValue(StringBuilder builder)
        {
            bool comma = false;
            builder.Append("{ ");
            GetJson(builder, null, ref comma);
            builder.Append(" }");
        }

        /// <summary>Writes the members only: the owner writes the key and the braces.</summary>
        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            WriteItems(builder, Properties, ref includeLeadingComma);
            AppendRawJson(builder, RawJsonProperties, ref includeLeadingComma);
        }
    }

    /// <summary>A member whose value is an array.</summary>
    public class TypePropertyList : TypePropertyBase
    {
        public TypePropertyList(IFrameworkItem parentItem)
            : base(parentItem)
        {
            Properties = NewCollection<TypePropertyBase>(this, "Properties");
        }

        public VulcanCollection<TypePropertyBase> Properties { get; private set; }

        internal override void WriteValue(StringBuilder builder)
        {
            bool comma = false;
            builder.Append("[ ");
            WriteItems(builder, Properties, ref comma);
            builder.Append(" ]");
        }
    }

    /// <summary>
    /// The typeProperties object of a resource or activity: free-form members, and the child
    /// activities of container activities.
    /// </summary>
    public class TypeProperties : AstNode
    {
        public TypeProperties(IFrameworkItem parentItem)
            : base(parentItem)
        {
            Properties = NewList<TypePropertyBase>(this, "Properties");
            Activities = NewList<Activity>(this, "Activities");
            IfTrueActivities = NewList<Activity>(this, "IfTrueActivities");
            IfFalseActivities = NewList<Activity>(this, "IfFalseActivities");
        }

        public VulcanCollection<TypePropertyBase> Properties { get; private set; }

        public VulcanCollection<Activity> Activities { get; private set; }

        public VulcanCollection<Activity> IfTrueActivities { get; private set; }

        public VulcanCollection<Activity> IfFalseActivities { get; private set; }

        public override void GetJson(StringBuilder builder, Dictionary<string, string> overrideProperties, ref bool includeLeadingComma, bool includeGuid, bool includeScopedName, bool camelCaseNames, bool includeObjectType, bool includeDefaultValues, bool includeNullValues, bool includeEmptyCollections)
        {
            base.GetJson(builder, overrideProperties, ref includeLeadingComma, includeGuid, includeScopedName, camelCaseNames, includeObjectType, includeDefaultValues, includeNullValues, includeEmptyCollections);
            TypePropertyBase.WriteItems(builder, Properties, ref includeLeadingComma);
            WriteArray(builder, "activities", Activities, ref includeLeadingComma);
            WriteArray(builder, "ifTrueActivities", IfTrueActivities, ref includeLeadingComma);
            WriteArray(builder, "ifFalseActivities", IfFalseActivities, ref includeLeadingComma);
        }

        internal static VulcanCollection<T> NewList<T>(object parentItem, string propertyName)
        {
            return new VulcanCollection<T> { ParentItem = parentItem, PropertyName = propertyName };
        }
    }
}
