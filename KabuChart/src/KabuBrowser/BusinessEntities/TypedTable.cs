/*
 * A base for typed tables. The constructor adds each name as a string column, in order; the
 * indexer casts Rows[index] to TRow; and GetRowType reports TRow. A subclass must also override
 * NewRowFromBuilder to build TRow, or the indexer's cast fails.
 */
using System;
using System.Data;

namespace KabuBrowser.BusinessEntities
{
    /// <summary>
    /// 型付きテーブルの基底。列は文字列型で作り、行は TRow 型で返す
    /// </summary>
    public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="sTableName">テーブル名</param>
        /// <param name="sColumns">列名</param>
        protected TypedTable(string sTableName, params string[] sColumns) : base(sTableName)
        {
            foreach (string sColumn in sColumns)
            {
                // A repeated column name makes Columns.Add throw DuplicateNameException.
                Columns.Add(sColumn, typeof(string));
            }
        }

        /// <summary>
        /// 行
        /// </summary>
        public TRow this[int index]
        {
            // An index outside 0..Rows.Count-1 throws, and a row not built as TRow throws
            // InvalidCastException.
            get { return (TRow)Rows[index]; }
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }
    }
}
