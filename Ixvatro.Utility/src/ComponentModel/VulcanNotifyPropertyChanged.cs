using System.Collections.Specialized;
using System.ComponentModel;

namespace Ixvatro.Utility.ComponentModel
{
    /// <summary>
    /// Base of the observable model objects: raises PropertyChanged with the old and new value of a
    /// property. The two statics switch the change machinery for the whole process: with
    /// DisableAllChangedEventInfrastructure nothing is raised, and OverrideReadOnlyFrameworkItems
    /// lets read-only items be written.
    /// </summary>
    public abstract class VulcanNotifyPropertyChanged : INotifyPropertyChanged
    {
        public static bool OverrideReadOnlyFrameworkItems { get; set; }

        public static bool DisableAllChangedEventInfrastructure { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual bool IsAstNodeReadOnly
        {
            get { return false; }
        }

        protected void VulcanOnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (!DisableAllChangedEventInfrastructure)
            {
                PropertyChanged?.Invoke(this, new VulcanPropertyChangedEventArgs(propertyName, oldValue, newValue));
            }
        }

        /// <summary>Raises PropertyChanged for the property even while the change machinery is disabled.</summary>
        public void ForceNotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void VulcanOnCollectionPropertyChanged(string propertyName, NotifyCollectionChangedEventArgs e)
        {
            if (!DisableAllChangedEventInfrastructure)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
