using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Utility.Collections;

namespace Ixvatro.Flow.FlowFramework.Utility
{
    /// <summary>
    /// The items of a list that belong to Tier or an earlier tier. An item's tier is the one its
    /// file was read in (TierFilteredSymbolTable.GetTier); items of files without a tier are tier 0.
    /// </summary>
    public class TierFilteredVulcanCollection<T> : VulcanCollection<T>
    {
        private readonly List<T> _source;
        private int _tier;

        public TierFilteredVulcanCollection(IEnumerable<T> source)
        {
            _source = source.ToList();
            Tier = 0;
        }

        public int Tier
        {
            get
            {
                return _tier;
            }

            set
            {
                _tier = value;
                Clear();
                AddRange(_source.Where(i => TierFilteredSymbolTable.GetTier(i as IFrameworkItem) <= _tier));
            }
        }
    }
}
