namespace Ixvatro.Utility.Xml
{
    /// <summary>An object read from XML that keeps the mapping back to its XML.</summary>
    public interface IXObjectMappingProvider
    {
        XmlMapping XmlMapping { get; }
    }
}
