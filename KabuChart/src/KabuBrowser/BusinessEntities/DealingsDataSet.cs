/*
 * A DataSet with one table, Dealings. Its Date and Dealings columns are retyped to DateTime and
 * long, while market_code and code stay strings. Rows expose only Date and Dealings as properties.
 */
using System;
using System.Data;

namespace KabuBrowser.BusinessEntities
{
    /// <summary>
    /// 出来高 (dekidaka.csv)
    /// </summary>
    public class DealingsDataSet : DataSet
    {
        public DealingsDataTable Dealings = new DealingsDataTable();

        public DealingsDataSet()
        {
            DataSetName = "DealingsDataSet";
            Tables.Add(Dealings);
        }

        public class DealingsDataTable : TypedTable<DealingsRow>
        {
            public DealingsDataTable() : base("Dealings", "market_code", "code", "Date", "Dealings")
            {
                // The retyping happens in the constructor while the table is still empty, before
                // any query fills it.
                Columns["Date"].DataType = typeof(DateTime);
                Columns["Dealings"].DataType = typeof(long);
            }

            /// <summary>
            /// Every row is created as a DealingsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DealingsRow(builder);
            }
        }

        public class DealingsRow : DataRow
        {
            internal DealingsRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Date has no null test, so a DBNull date throws on the cast.
            /// </summary>
            public DateTime Date { get { return (DateTime)this["Date"]; } }
            public long Dealings { get { return (long)this["Dealings"]; } }
            public bool IsDealingsNull() { return IsNull("Dealings"); }
        }
    }
}
