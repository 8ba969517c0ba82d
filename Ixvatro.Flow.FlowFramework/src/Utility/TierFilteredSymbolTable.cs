using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Flow.FlowFramework.Engine.Binding;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Flow.FlowFramework.Utility
{
    /// <summary>
    /// A symbol table that finds only the items of Tier or an earlier tier. An item's tier is the
    /// Tier property of its file when the file has one, else 0.
    /// </summary>
    public class TierFilteredSymbolTable
    {
        public TierFilteredSymbolTable(SymbolTable symbolTable)
        {
            SymbolTable = symbolTable;
        }

        public SymbolTable SymbolTable { get; private set; }

        public int Tier { get; set; }

        public IEnumerable<IReferenceableItem> Items
        {
            get { return SymbolTable.Items.Where(i => GetTier(i) <= Tier); }
        }

        public IReferenceableItem ScopedSearch(string name, IFrameworkItem from, Type type)
        {
            var item = SymbolTable.ScopedSearch(name, from, type);
            return item != null && GetTier(item) <= Tier ? item : null;
        }

        public static int GetTier(IFrameworkItem item)
        {
            var tier = item?.BimlFile?.GetType().GetProperty("Tier")?.GetValue(item.BimlFile);
            return tier is int value ? value : 0;
        }
    }
}
