/*
 * A DataSet with one table, Credit, with six string columns. The table builds CreditRow objects
 * that expose the columns as string properties, with null tests for the four value columns.
 */
using System.Data;

namespace KabuBrowser.BusinessEntities
{
    /// <summary>
    /// 信用売買残 (credit.csv)
    /// </summary>
    public class CreditDataSet : DataSet
    {
        public CreditDataTable Credit = new CreditDataTable();

        public CreditDataSet()
        {
            DataSetName = "CreditDataSet";
            Tables.Add(Credit);
        }

        public class CreditDataTable : TypedTable<CreditRow>
        {
            /// <summary>
            /// The column order is Code, Date, Sale, Buy, Rate and Rateing, all string.
            /// </summary>
            public CreditDataTable() : base("Credit", "Code", "Date", "Sale", "Buy", "Rate", "Rateing") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Makes every row of the table a CreditRow, which the TypedTable indexer cast
                // relies on.
                return new CreditRow(builder);
            }
        }

        public class CreditRow : DataRow
        {
            internal CreditRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// A DBNull value makes these casts throw, so call IsSaleNull and the other tests
            /// first; Code and Date have no such test.
            /// </summary>
            public string Code { get { return (string)this["Code"]; } }
            public string Date { get { return (string)this["Date"]; } }
            public string Sale { get { return (string)this["Sale"]; } }
            public string Buy { get { return (string)this["Buy"]; } }
            public string Rate { get { return (string)this["Rate"]; } }
            public string Rateing { get { return (string)this["Rateing"]; } }
            public bool IsSaleNull() { return IsNull("Sale"); }
            public bool IsBuyNull() { return IsNull("Buy"); }
            public bool IsRateNull() { return IsNull("Rate"); }
            public bool IsRateingNull() { return IsNull("Rateing"); }
        }
    }
}
