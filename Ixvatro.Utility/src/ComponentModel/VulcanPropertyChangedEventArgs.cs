using System.ComponentModel;

namespace Ixvatro.Utility.ComponentModel
{
    /// <summary>A property change that carries the value before and after it.</summary>
    public class VulcanPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public VulcanPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
