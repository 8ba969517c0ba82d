using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Biml.SsisEmitter.Model
{
    /// <summary>
    /// An object of a package read from its DTS XML element. Its DTS properties are the element's
    /// DTS: attributes (format 6 and later) and its DTS:Property children (formats 2 and 3), so
    /// the translators read both layouts the same way; each kind reads its child objects from the
    /// DTS elements named after them, with or without their plural wrapper element.
    /// </summary>
    public abstract class DtsObject : IPropertyProvider
    {
        public static readonly XNamespace Dts = "www.microsoft.com/SqlServer/Dts";

        protected DtsObject(IFrameworkItem parentItem, IR.Context context)
        {
            ParentItem = parentItem;
            Context = context;
            XmlMapping = new XmlMapping(this, null, -1);
            Properties = new List<DtsProperty>();
            DefaultValues = new Dictionary<string, string>();
        }

        public IFrameworkItem ParentItem { get; private set; }

        public IR.Context Context { get; private set; }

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

        public IList<DtsProperty> Properties { get; private set; }

        public IDictionary<string, string> DefaultValues { get; private set; }

        public string Name
        {
            get { return GetPropertyByName("ObjectName")?.Value; }
        }

        public ObjectData ObjectData { get; private set; }

        public IList<PropertyExpression> Expressions { get; private set; } = new List<PropertyExpression>();

        /// <summary>The model raises no change notifications (it is read once, then translated).</summary>
        public void ForceNotifyPropertyChanged(string propertyName)
        {
        }

        public DtsProperty GetPropertyByName(string name)
        {
            return Properties.FirstOrDefault(i => i.Name == name);
        }

        /// <summary>Reads the object from its element (through AstParser.ParseElement); an element outside the DTS namespace is not a package.</summary>
        public void ParseInto(ParserContext context)
        {
            if (context.XElement.Name.Namespace != Dts)
            {
                throw new System.FormatException(string.Format(CultureInfo.InvariantCulture, "<{0}> is not DTS XML: SSIS packages and connection managers are in the namespace {1}.", context.XElement.Name.LocalName, Dts.NamespaceName));
            }

            Read(context.XElement);
        }

        protected virtual void Read(XElement element)
        {
            XmlMapping.SetXObject(element);
            foreach (var attribute in element.Attributes().Where(i => i.Name.Namespace == Dts))
            {
                Properties.Add(new DtsProperty(this) { Name = attribute.Name.LocalName, Value = attribute.Value });
            }

            foreach (var property in element.Elements(Dts + "Property"))
            {
                Properties.Add(DtsProperty.Read(this, property));
            }

            foreach (var expression in element.Elements(Dts + "PropertyExpression"))
            {
                Expressions.Add(new PropertyExpression { Name = (string)expression.Attribute(Dts + "Name"), Value = expression.Value });
            }

            var objectData = element.Element(Dts + "ObjectData") ?? new XElement(Dts + "ObjectData", new XAttribute(XNamespace.Xmlns + "DTS", Dts.NamespaceName));
            ObjectData = new ObjectData { Xml = objectData.ToString(SaveOptions.DisableFormatting) };
        }

        /// <summary>The child elements named <paramref name="name"/>, directly below the element or below its plural wrapper.</summary>
        protected static IEnumerable<XElement> Items(XElement element, string name)
        {
            return element.Elements(Dts + name).Concat(element.Elements(Dts + name + "s").Elements(Dts + name));
        }

        protected IList<T> ReadItems<T>(XElement element, string name, System.Func<XElement, T> create)
            where T : DtsObject
        {
            var items = new List<T>();
            foreach (var itemElement in Items(element, name))
            {
                var item = create(itemElement);
                item.Read(itemElement);
                items.Add(item);
            }

            return items;
        }
    }

    /// <summary>The XML of an object's DTS:ObjectData element (an empty one when it has none).</summary>
    public class ObjectData
    {
        public string Xml { get; set; }
    }
}
