/*
 * A DataGridView for grids bound to a DataTable that changes how new rows, row removal and empty
 * text behave. Entering the new row adds nothing; BeginEdit adds the DataTable row and moves the
 * current cell onto it. Moving into the new row always passes through the last data row first.
 * Text columns get a cell that turns "" into the style's DataSourceNullValue, and Remove deletes
 * through the CurrencyManager so the grid row disappears as a result of the data change. Row entry
 * and Remove keep the base behaviour when DataSource is null.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// DataTable につなぐグリッド。新規行・行削除・空の入力を .NET と同じに動かす
    /// (Mono の DataGridView はそれぞれ違う動きをする)
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        /// <summary>
        /// 新規行に入っただけでは行を加えない (加えるのは BeginEdit)
        /// </summary>
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            // When bound, the base call is skipped, so UserAddedRow handlers are not raised; the
            // row is added later by BeginEdit.
            if (DataSource == null) base.OnUserAddedRow(e);
        }

        /// <summary>
        /// 新規行で編集を始めると、DataTable に行を加えてその行のセルを編集する
        /// </summary>
        public override bool BeginEdit(bool selectAll)
        {
            DataTable table = DataSource as DataTable;
            // Only a DataTable source qualifies; any other source goes straight to the base edit.
            if (table != null && CurrentCell != null && CurrentCell.RowIndex == NewRowIndex)
            {
                int iColumn = CurrentCell.ColumnIndex;
                // Adding to the table moves the new-row placeholder down one. Example: with 3 data
                // rows NewRowIndex is 3; after Add it is 4, and the added row is index 3.
                table.Rows.Add(table.NewRow());
                // The saved column index keeps the same column on the added row, so base.BeginEdit
                // edits the real row rather than the placeholder.
                CurrentCell = this[iColumn, NewRowIndex - 1];
            }
            return base.BeginEdit(selectAll);
        }

        /// <summary>
        /// 新規行へは最後の行を通って移る。データの位置は最後の行までしか進まず、
        /// 途中から新規行へ移ると現在のセルが最後の行へ戻されるため
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // A jump into the new row from any row other than the one just above it first moves to
            // that last data row, without the mouse-click flag. If that move is refused, for
            // example by validation, the whole move fails. Example: 5 data rows, current row 0,
            // target 5: this moves to 4, then to 5. rowIndex > 0 guarantees a row exists above.
            if (DataSource != null && rowIndex > 0 && rowIndex == NewRowIndex && CurrentCellAddress.Y != rowIndex - 1
                && !base.SetCurrentCellAddressCore(columnIndex, rowIndex - 1, setAnchorCellAddress, validateCurrentCell, false))
            {
                return false;
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        /// <summary>
        /// 文字の列は、空の入力を DBNull にするセルにする
        /// </summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // The exact type check leaves subclasses of DataGridViewTextBoxCell, and other cell
            // types, with their own template.
            if (e.Column.CellTemplate != null && e.Column.CellTemplate.GetType() == typeof(DataGridViewTextBoxCell))
            {
                e.Column.CellTemplate = new NullTextBoxCell();
            }
            base.OnColumnAdded(e);
        }

        /// <summary>
        /// 行のコレクションは、Remove でつないだデータの行を消すものにする
        /// </summary>
        protected override DataGridViewRowCollection CreateRowsInstance()
        {
            return new RowCollection(this);
        }

        /// <summary>
        /// 空の入力を DataSourceNullValue (DBNull) にするセル
        /// </summary>
        private class NullTextBoxCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                // Only the exact empty string is mapped; " " still goes to the base parse. With
                // the default style, DataSourceNullValue is DBNull.Value.
                if ("".Equals(formattedValue)) return cellStyle.DataSourceNullValue;
                return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
        }

        /// <summary>
        /// Remove はつないだデータの行を消す (グリッドの行はその変更で消える)
        /// </summary>
        private class RowCollection : DataGridViewRowCollection
        {
            public RowCollection(DataGridView grid) : base(grid)
            {
            }

            public override void Remove(DataGridViewRow dataGridViewRow)
            {
                // The placeholder new row has no data item behind it, so it and unbound grids use
                // the base removal.
                if (DataGridView.DataSource == null || dataGridViewRow.IsNewRow)
                {
                    base.Remove(dataGridViewRow);
                    return;
                }
                ((CurrencyManager)DataGridView.BindingContext[DataGridView.DataSource, DataGridView.DataMember]).RemoveAt(dataGridViewRow.Index);
            }
        }
    }
}
