using System.Collections.Generic;

namespace Ixvatro.Flow.FlowFramework.Validation
{
    /// <summary>Taking over the items of another reporter (the SSIS importer reports its results' items into the build's).</summary>
    public partial class ValidationReporter
    {
        /// <summary>Every item reported, in order, whatever its severity.</summary>
        public IList<ValidationItem> ValidationItemsList
        {
            get { return _items; }
        }

        public void Report(ValidationReporter validationReporter)
        {
            foreach (var item in validationReporter.ValidationItemsList)
            {
                Report(item);
            }
        }
    }
}
