using System.ComponentModel;

namespace Ixvatro.Utility.ComponentModel
{
    /// <summary>An object that raises PropertyChanged with the old and new values (VulcanPropertyChangedEventArgs).</summary>
    public interface IVulcanNotifyPropertyChanged : INotifyPropertyChanged
    {
    }
}
