using System.Collections.Specialized;
using System.ComponentModel;

namespace Ixvatro.Utility.ComponentModel
{
    /// <summary>Receives the changes of a model object's singleton and collection properties.</summary>
    public interface IPropertyChangeNotificationTarget
    {
        void NotifySingletonPropertyChanged(object sender, PropertyChangedEventArgs e);

        void NotifyCollectionPropertyChanged(object sender, string propertyName, NotifyCollectionChangedEventArgs e);
    }
}
