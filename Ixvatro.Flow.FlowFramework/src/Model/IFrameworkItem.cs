using Ixvatro.Flow.FlowFramework.Files;
using Ixvatro.Utility.Xml;

namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>A node of a model tree read from a file.</summary>
    public interface IFrameworkItem : IXObjectMappingProvider
    {
        IFrameworkItem ParentItem { get; }

        BimlFile BimlFile { get; }

        string FriendlyTypeName { get; }

        /// <summary>A readable path to the item: the scoped name of its nearest named ancestor plus the unnamed steps below it.</summary>
        string ItemLabel { get; }

        /// <summary>The number of ancestors of the item.</summary>
        int TreeDepth { get; }

        /// <summary>Raises the change notification of the property as if its value had changed.</summary>
        void ForceNotifyPropertyChanged(string propertyName);
    }
}
