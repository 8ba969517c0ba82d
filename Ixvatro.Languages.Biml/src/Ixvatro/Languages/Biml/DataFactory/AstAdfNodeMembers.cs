using System;
using System.Data.Common;
using System.Linq;

namespace Ixvatro.Languages.Biml.DataFactory
{
    public partial class AstAdfSqlServerLinkedServiceNode
    {
        /// <summary>Whether the connection string names any of the keys (case-insensitive); false when it does not parse.</summary>
        public bool ConnectionStringHasKeys(params string[] keys)
        {
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = ConnectionString ?? string.Empty;
            }
            catch (ArgumentException)
            {
                return false;
            }

            return keys.Any(builder.ContainsKey);
        }
    }
}
