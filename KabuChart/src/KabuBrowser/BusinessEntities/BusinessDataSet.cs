/*
 * A DataSet with one table, Business, whose seven columns are all strings through TypedTable. The
 * table builds BusinessRow objects, so its indexer returns rows with a property for each column.
 * The Is…Null methods let callers test the five figure columns before reading them.
 */
using System.Data;

namespace KabuBrowser.BusinessEntities
{
    /// <summary>
    /// 業績 (business.csv)
    /// </summary>
    public class BusinessDataSet : DataSet
    {
        /// <summary>
        /// Added to Tables in the constructor, so this public field and the set's table collection
        /// refer to the same table.
        /// </summary>
        public BusinessDataTable Business = new BusinessDataTable();

        public BusinessDataSet()
        {
            DataSetName = "BusinessDataSet";
            Tables.Add(Business);
        }

        public class BusinessDataTable : TypedTable<BusinessRow>
        {
            /// <summary>
            /// The column order is Code, Date and then the five figure columns, all of type string.
            /// </summary>
            public BusinessDataTable() : base("Business", "Code", "Date", "Sales", "Business_sales", "Profit_sales", "Present_sales", "Ebitda") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // The table calls this for every new or loaded row, so each row is a BusinessRow
                // and the cast in TypedTable's indexer succeeds.
                return new BusinessRow(builder);
            }
        }

        public class BusinessRow : DataRow
        {
            internal BusinessRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Each getter casts directly, so reading a DBNull value throws InvalidCastException.
            /// Only Sales through Ebitda have null tests; Code and Date have none.
            /// </summary>
            public string Code { get { return (string)this["Code"]; } }
            public string Date { get { return (string)this["Date"]; } }
            public string Sales { get { return (string)this["Sales"]; } }
            public string Business_sales { get { return (string)this["Business_sales"]; } }
            public string Profit_sales { get { return (string)this["Profit_sales"]; } }
            public string Present_sales { get { return (string)this["Present_sales"]; } }
            public string Ebitda { get { return (string)this["Ebitda"]; } }
            public bool IsSalesNull() { return IsNull("Sales"); }
            public bool IsBusiness_salesNull() { return IsNull("Business_sales"); }
            public bool IsProfit_salesNull() { return IsNull("Profit_sales"); }
            public bool IsPresent_salesNull() { return IsNull("Present_sales"); }
            public bool IsEbitdaNull() { return IsNull("Ebitda"); }
        }
    }
}
