/*
 * A DataSet with one table, Financial: Code, Date and nine figure columns, all strings. The table
 * builds FinancialRow objects with a string property per column and a null test for each figure
 * column.
 */
using System.Data;

namespace KabuBrowser.BusinessEntities
{
    /// <summary>
    /// 指標 (financial.csv)
    /// </summary>
    public class FinancialDataSet : DataSet
    {
        public FinancialDataTable Financial = new FinancialDataTable();

        public FinancialDataSet()
        {
            DataSetName = "FinancialDataSet";
            Tables.Add(Financial);
        }

        public class FinancialDataTable : TypedTable<FinancialRow>
        {
            /// <summary>
            /// All eleven columns are strings, so the values keep the CSV's text. Any arithmetic
            /// needs the caller to parse them.
            /// </summary>
            public FinancialDataTable() : base("Financial", "Code", "Date", "Property", "Capital", "EPS", "PER", "DPS", "PBR", "BPS", "ROE", "ROA") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Every row is created as a FinancialRow so the TypedTable indexer can cast it.
                return new FinancialRow(builder);
            }
        }

        public class FinancialRow : DataRow
        {
            internal FinancialRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Code and Date have no null test, so a DBNull in either throws InvalidCastException
            /// here.
            /// </summary>
            public string Code { get { return (string)this["Code"]; } }
            public string Date { get { return (string)this["Date"]; } }
            public string Property { get { return (string)this["Property"]; } }
            public string Capital { get { return (string)this["Capital"]; } }
            /// <summary>
            /// Each figure getter casts directly; check the matching IsXNull first, for example
            /// IsEPSNull before EPS, because a DBNull value throws InvalidCastException.
            /// </summary>
            public string EPS { get { return (string)this["EPS"]; } }
            public string PER { get { return (string)this["PER"]; } }
            public string DPS { get { return (string)this["DPS"]; } }
            public string PBR { get { return (string)this["PBR"]; } }
            public string BPS { get { return (string)this["BPS"]; } }
            public string ROE { get { return (string)this["ROE"]; } }
            public string ROA { get { return (string)this["ROA"]; } }
            /// <summary>
            /// IsNull looks the column up by name, so these tests depend on the names given to the
            /// TypedTable constructor.
            /// </summary>
            public bool IsPropertyNull() { return IsNull("Property"); }
            public bool IsCapitalNull() { return IsNull("Capital"); }
            public bool IsEPSNull() { return IsNull("EPS"); }
            public bool IsPERNull() { return IsNull("PER"); }
            public bool IsDPSNull() { return IsNull("DPS"); }
            public bool IsPBRNull() { return IsNull("PBR"); }
            public bool IsBPSNull() { return IsNull("BPS"); }
            public bool IsROENull() { return IsNull("ROE"); }
            public bool IsROANull() { return IsNull("ROA"); }
        }
    }
}
