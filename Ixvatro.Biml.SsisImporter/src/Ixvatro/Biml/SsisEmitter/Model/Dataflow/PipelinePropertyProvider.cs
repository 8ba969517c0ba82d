using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsisEmitter.Model.Dataflow
{
    /// <summary>
    /// An object of a data flow's pipeline XML (DTS:ObjectData/pipeline, no namespace): its id,
    /// refId, name and description attributes and its properties/property children. Each kind
    /// reads its own attributes and the child objects of the lists named as in the XML.
    /// </summary>
    public abstract class PipelinePropertyProvider : IFrameworkItem
    {
        protected PipelinePropertyProvider(IFrameworkItem parentItem)
        {
            ParentItem = parentItem;
            XmlMapping = new XmlMapping(this, null, -1);
            properties = new List<PipelineProperty>();
        }

        public IFrameworkItem ParentItem { get; private set; }

        public XmlMapping XmlMapping { get; private set; }

        public BimlFile BimlFile
        {
            get { return null; }
        }

        public string FriendlyTypeName
        {
            get { return GetType().Name; }
        }

        public string ItemLabel
        {
            get { return (ParentItem == null ? string.Empty : ParentItem.ItemLabel + "\\") + Name; }
        }

        public int TreeDepth
        {
            get { return ParentItem == null ? 0 : ParentItem.TreeDepth + 1; }
        }

        public bool ForceDisableIncrementalChangeTracking { get; set; }

        public int ID { get; set; }

        /// <summary>The path-like id of the 2012 format (Package\Data Flow\Source.Outputs[Output]); older formats have only the numeric <see cref="ID"/>.</summary>
        public string RefId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IList<PipelineProperty> properties { get; private set; }

        public void ForceNotifyPropertyChanged(string propertyName)
        {
        }

        /// <summary>Reads the object from its element (AstParser.ParseElement calls this).</summary>
        public void ParseInto(ParserContext context)
        {
            Read(context.XElement);
        }

        /// <summary>This object and every object below it (the external column lists too).</summary>
        public IEnumerable<object> AllDefinedSuccessors()
        {
            return new object[] { this }.Concat(Children.SelectMany(i => i is PipelinePropertyProvider provider ? provider.AllDefinedSuccessors() : new[] { i }));
        }

        protected virtual IEnumerable<object> Children
        {
            get { return Enumerable.Empty<object>(); }
        }

        protected virtual void Read(XElement element)
        {
            XmlMapping.SetXObject(element);
            ID = Int(element, "id", 0);
            RefId = (string)element.Attribute("refId");
            Name = (string)element.Attribute("name");
            Description = (string)element.Attribute("description");
            foreach (var property in element.Elements("properties").Elements("property"))
            {
                properties.Add(PipelineProperty.Read(property));
            }
        }

        /// <summary>The objects of the list element <paramref name="listName"/>'s items named <paramref name="itemName"/>.</summary>
        protected IList<T> ReadItems<T>(XElement element, string listName, string itemName, Func<T> create)
            where T : PipelinePropertyProvider
        {
            var items = new List<T>();
            foreach (var itemElement in element.Elements(listName).Elements(itemName))
            {
                var item = create();
                item.Read(itemElement);
                items.Add(item);
            }

            return items;
        }

        protected static int Int(XElement element, string name, int defaultValue)
        {
            int value;
            return int.TryParse((string)element.Attribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        protected static bool Bool(XElement element, string name, bool defaultValue)
        {
            bool value;
            return bool.TryParse((string)element.Attribute(name), out value) ? value : defaultValue;
        }

        /// <summary>An enum from its name in the XML ("FailComponent", "readOnly"), its prefixed SSIS name or its number.</summary>
        protected static T Enum<T>(XElement element, string name, string prefix, T defaultValue)
            where T : struct
        {
            var text = (string)element.Attribute(name);
            T value;
            return text != null && (System.Enum.TryParse(text, true, out value) || System.Enum.TryParse(prefix + text, true, out value)) ? value : defaultValue;
        }

        /// <summary>A column's data type: "wstr", "i4", "dbTimeStamp" (DT_WSTR, DT_I4, DT_DBTIMESTAMP) or its number.</summary>
        protected static SsisDataType ParseDataType(string dataType)
        {
            SsisDataType value;
            return dataType == null ? SsisDataType.NotSet
                : System.Enum.TryParse("DT_" + dataType, true, out value) || System.Enum.TryParse(dataType, true, out value) ? value : SsisDataType.Empty;
        }
    }

    /// <summary>A pipeline property: its value as written (Xml) and as read (UnescapedValue), and how the designer edits it.</summary>
    public class PipelineProperty
    {
        public string Name { get; set; }

        public PipelinePropertyValue Value { get; set; }

        public TypeCode DataType { get; set; }

        public string Description { get; set; }

        public bool ContainsId { get; set; }

        public DataflowPropertyExpressionType ExpressionType { get; set; }

        public bool IsArray { get; set; }

        public string TypeConverter { get; set; }

        public string UITypeEditor { get; set; }

        internal static PipelineProperty Read(XElement element)
        {
            TypeCode dataType;
            var typeName = ((string)element.Attribute("dataType") ?? string.Empty).Replace("System.", string.Empty);
            var isArray = string.Equals((string)element.Attribute("isArray"), "true", StringComparison.OrdinalIgnoreCase);
            var escaped = string.Equals((string)element.Attribute("state"), "escaped", StringComparison.OrdinalIgnoreCase);
            DataflowPropertyExpressionType expressionType;
            return new PipelineProperty
            {
                Name = (string)element.Attribute("name"),
                DataType = System.Enum.TryParse(typeName, true, out dataType) ? dataType : TypeCode.String,
                Description = (string)element.Attribute("description"),
                ContainsId = string.Equals((string)element.Attribute("containsID"), "true", StringComparison.OrdinalIgnoreCase),
                ExpressionType = System.Enum.TryParse((string)element.Attribute("expressionType"), true, out expressionType) ? expressionType : DataflowPropertyExpressionType.None,
                IsArray = isArray,
                TypeConverter = (string)element.Attribute("typeConverter"),
                UITypeEditor = (string)element.Attribute("UITypeEditor"),
                Value = element.IsEmpty && !isArray ? null : new PipelinePropertyValue
                {
                    Xml = string.Concat(element.Nodes().Select(i => i.ToString(SaveOptions.DisableFormatting))),
                    UnescapedValue = escaped ? XmlConvert.DecodeName(element.Value) : element.Value,
                },
            };
        }
    }

    public class PipelinePropertyValue
    {
        /// <summary>The value's inner XML as the package holds it.</summary>
        public string Xml { get; set; }

        /// <summary>The value's text (for an escaped property, with its _xHHHH_ escapes decoded).</summary>
        public string UnescapedValue { get; set; }
    }
}

namespace Ixvatro.Biml.SsisEmitter.Model
{
    /// <summary>How a data-flow row error or truncation is handled. SSIS names the values RD_*; the translators use both names.</summary>
    public enum SsisRowDisposition
    {
        NotSet = 0,
        RD_NotUsed = NotSet,
        IgnoreFailure = 1,
        RD_IgnoreFailure = IgnoreFailure,
        RedirectRow = 2,
        RD_RedirectRow = RedirectRow,
        FailComponent = 3,
        RD_FailComponent = FailComponent,
    }

    /// <summary>How a component uses an input column. SSIS names ReadOnly and ReadWrite; the lookup translator calls a join column's use Join and a replaced column's Passthrough.</summary>
    public enum SsisUsageType
    {
        ReadOnly = 0,
        Join = ReadOnly,
        ReadWrite = 1,
        Passthrough = ReadWrite,
        Ignored = 2,
    }
}
