using System.Xml.Linq;
using Ixvatro.Utility.Files;

namespace Ixvatro.Utility.Xml
{
    /// <summary>
    /// Where a model object came from: its XML object, the owner property and element name it was
    /// read under, its index in that property's list and its file. IsMappingComplete is set only
    /// when edits of the object are to be written back into the XML.
    /// </summary>
    public class XmlMapping
    {
        private XObject _xObject;

        public XmlMapping(XObject xObject, string propertyName, IFlowFile flowFile)
        {
            _xObject = xObject;
            PropertyName = propertyName;
            FlowFile = flowFile;
            Index = -1;
        }

        public XmlMapping(IXObjectMappingProvider owner, XObject xObject, int index)
        {
            Owner = owner;
            _xObject = xObject;
            Index = index;
        }

        public IXObjectMappingProvider Owner { get; private set; }

        public string PropertyName { get; set; }

        public string XmlElementName { get; set; }

        public int Index { get; set; }

        public IFlowFile FlowFile { get; set; }

        public bool IsMappingComplete { get; set; }

        public XObject GetXObject()
        {
            return _xObject;
        }

        public void SetXObject(XObject xObject)
        {
            _xObject = xObject;
        }
    }
}
