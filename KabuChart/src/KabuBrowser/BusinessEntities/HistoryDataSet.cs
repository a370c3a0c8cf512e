/*
 * A DataSet with one plain table, History, with nine string columns named by their Japanese
 * headings. The columns are built here rather than through TypedTable, so rows are untyped DataRow
 * objects read by column name.
 */
using System.Data;

namespace KabuBrowser.BusinessEntities
{
    /// <summary>
    /// 売買履歴 (tHistory.csv)。グリッドが "1,500" のように書くので列はすべて文字列
    /// </summary>
    public class HistoryDataSet : DataSet
    {
        public HistoryDataSet()
        {
            DataSetName = "HistoryDataSet";
            DataTable table = Tables.Add("History");
            // The order of this array is the column order of the table.
            foreach (string sColumn in new string[] { "日付", "ｺｰﾄﾞ", "銘柄", "業種", "売買", "株数", "株価", "手数料", "金額" })
            {
                table.Columns.Add(sColumn, typeof(string));
            }
        }
    }
}
