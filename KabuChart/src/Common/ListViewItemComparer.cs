/*
 * Orders ListView rows by the text of one subitem, read as a string, an integer or a date, and
 * flips the result for descending order. The sort column and order live in the comparer. Setting
 * Column to the column already selected toggles the order, so repeated header clicks alternate
 * direction. When ColumnModes covers the column, its entry replaces Mode on each comparison.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// ListViewItemComparer の概要の説明です。
	/// </summary>
	public class ListViewItemComparer : IComparer
	{
		public enum ComparerMode
		{
			String,
			Integer,
			DateTime,
		};

		private int				_column;
		private SortOrder		_order;
		private ComparerMode	_mode;
		private ComparerMode[]  _columnModes;

		/// <summary>
		/// ListViewItemComparer
		/// </summary>
		/// <param name="col"></param>
		/// <param name="ord"></param>
		/// <param name="cmod"></param>
		public ListViewItemComparer(int col,SortOrder ord,
			ComparerMode cmod)
		{
			this._column = col;
			this._order  = ord;
			this._mode   = cmod;
		}
		public ListViewItemComparer()
		{
			this._column = 0;
			this._order  = SortOrder.Ascending;
			this._mode   = ComparerMode.String;
		}
		/// <summary>
		/// プロパティ:Column
		/// </summary>
		public int Column
		{
			get{ return( this._column ); }	
			// Example: with Column 2 and Order Ascending, setting Column to 2 again makes it
			// Descending, while setting it to 3 keeps Ascending. Order None is never toggled.
			set
			{
				if (this._column == value)
				{
					if (this._order == SortOrder.Ascending)
					{
						this._order = SortOrder.Descending;
					}
					else if (this._order == SortOrder.Descending)
					{
						this._order = SortOrder.Ascending;
					}
				}
				this._column = value;
			}
		}
		/// <summary>
		/// プロパティ:Order
		/// </summary>
		public SortOrder Order
		{
			get{ return( this._order ); }
			set{ this._order = value; }
		}
		/// <summary>
		/// プロパティ:Mode
		/// </summary>
		public ComparerMode Mode
		{
			get{ return( this._mode ); }
			set{ this._mode = value; }
		}
		/// <summary>
		/// ColumnModes
		/// </summary>
		public ComparerMode[] ColumnModes
		{
			get { return this._columnModes; }
			set { this._columnModes = value; }
		}
		/// <summary>
		/// IComparer の Compare メソッドです。
		/// </summary>
		/// <param name="x">比較オブジェクトです。</param>
		/// <param name="y">比較オブジェクトです。</param>
		/// <returns>X と Y の相対関係を表す符号付き整数値です。</returns>
		public int Compare(Object x,Object y)
		{
			int _result = 0;
			try
			{
				ListViewItem _item1 = (ListViewItem)x;
				ListViewItem _item2 = (ListViewItem)y;

				// The per-column mode is written into _mode, so it is still reported as Mode after
				// the sort. Columns beyond the array's length keep the last mode used.
				if (_columnModes != null && _columnModes.Length > _column)
				{
					_mode = _columnModes[_column];
				}

				switch (_mode)
				{
					case ComparerMode.String:
						_result = String.Compare(
									_item1.SubItems[_column].Text,
									_item2.SubItems[_column].Text);
						break;
					case ComparerMode.Integer:
						// Empty text sorts after any number before the order is applied. Example:
						// "" compared with "5" gives 1, and two empty cells are equal.
						if(_item1.SubItems[_column].Text != null && 0 < _item1.SubItems[_column].Text.Length
							&& _item2.SubItems[_column].Text != null && 0 < _item2.SubItems[_column].Text.Length){
							_result = int.Parse(_item1.SubItems[_column].Text)
								.CompareTo(int.Parse(_item2.SubItems[_column].Text));
						} else if(_item1.SubItems[_column].Text == null || 0 >= _item1.SubItems[_column].Text.Length) {
							_result = (_item2.SubItems[_column].Text == null || 0 >= _item2.SubItems[_column].Text.Length) ? 0 : 1;
						} else {
							_result = -1;
						}
						break;
					case ComparerMode.DateTime:
						_result = DateTime.Compare(
							DateTime.Parse(_item1.SubItems[_column].Text),
							DateTime.Parse(_item2.SubItems[_column].Text));
						break;
					default:
						// An unknown mode returns here, before the order is applied.
						return(0);
				}
				if (_order == SortOrder.Descending)
				{
					_result = - _result;
				}
				else if (_order == SortOrder.None)
				{
					// None makes every pair equal, so the sort imposes no ordering.
					_result = 0;
				}
			}
			catch ( Exception ex )
			{
				Console.WriteLine( this.GetType().Name + ".Compare() \n" + ex);
			}

			return(_result);		
		}
	}
}
