using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Engine
{
    public static class Utility
    {
        /// <summary>When one item is merged into another, the target keeps the XML the source was read from if it has none of its own.</summary>
        public static void MergeBoundXObjects(IFrameworkItem source, IFrameworkItem target)
        {
            if (source?.XmlMapping != null && target?.XmlMapping != null && target.XmlMapping.GetXObject() == null)
            {
                target.XmlMapping.SetXObject(source.XmlMapping.GetXObject());
            }
        }
    }
}
