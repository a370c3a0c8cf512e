/*
 * A DataSet with one table, Meigara, of six columns. meigara_code is retyped to int and the rest
 * stay strings; rows expose only meigara_name and industry_name as properties.
 */
using System.Data;

namespace KabuBrowser.BusinessEntities
{
    /// <summary>
    /// 銘柄マスタ (mMeigara.csv と業種名)
    /// </summary>
    public class MeigaraDataSet : DataSet
    {
        public MeigaraDataTable Meigara = new MeigaraDataTable();

        public MeigaraDataSet()
        {
            DataSetName = "MeigaraDataSet";
            Tables.Add(Meigara);
        }

        public class MeigaraDataTable : TypedTable<MeigaraRow>
        {
            public MeigaraDataTable() : base("Meigara", "market_code", "meigara_code", "meigara_name", "industry_code", "unit", "industry_name")
            {
                // As an int column, codes compare numerically; as strings "10" would sort before
                // "9". The table is still empty when it is retyped.
                Columns["meigara_code"].DataType = typeof(int);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Every row is created as a MeigaraRow.
                return new MeigaraRow(builder);
            }
        }

        public class MeigaraRow : DataRow
        {
            internal MeigaraRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A DBNull name throws on this cast, and there is no null test.
            /// </summary>
            public string meigara_name { get { return (string)this["meigara_name"]; } }
            public string industry_name { get { return (string)this["industry_name"]; } }
        }
    }
}
