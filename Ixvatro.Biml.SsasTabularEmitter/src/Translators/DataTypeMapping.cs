/*
 * Holds one correspondence between a System.Data.DbType, a tabular source provider type and a
 * tabular data type, and renders the provider type as the text used for it.
 */
using Ixvatro.Biml.SsasTabularEmitter.Model;
using Ixvatro.Languages.Biml.Tabular;

namespace Ixvatro.Biml.SsasTabularEmitter.Translators
{
    internal class DataTypeMapping
    {
        public System.Data.DbType DbType { get; set; }
        public TabularDataType TabularDataType { get; set; }
        public TabularSourceProviderType TabularSourceProviderType { get; set; }

        public DataTypeMapping(
            System.Data.DbType dbType,
            TabularSourceProviderType tabularSourceProviderType,
            TabularDataType tabularDataType)
        {
            DbType = dbType;            
            TabularDataType = tabularDataType;
            TabularSourceProviderType = tabularSourceProviderType;
        }

        /// <summary>
        /// Three enum members map to fixed digit strings. Any other value falls back to ToString,
        /// which gives the member's name, or its number if the value is not a defined member.
        /// </summary>
        public string SourceProviderTypeName
        {
            get
            {
                switch (TabularSourceProviderType)
                {
                    case TabularSourceProviderType.OneFortyFive:
                        return "145";

                    case TabularSourceProviderType.OneFortyOne:
                        return "141";

                    case TabularSourceProviderType.OneFortySix:
                        return "146";

                    default:
                        return TabularSourceProviderType.ToString();
                }
            }
        }
    }
}
