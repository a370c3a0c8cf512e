using System;
using System.Collections;

namespace Common
{
	/// <summary>
	/// 同じキーでの登録時に上書きするHashtable
	/// </summary>
	public class HashtableEx:Hashtable
	{
		public HashtableEx():base()
		{
		}
		/// <summary>
		/// 既に存在するアイテムのキーに新しい値で上書きする
		/// （同じキーのアイテムの場合、エラーで登録できなくなることを回避）
		/// </summary>
		public override void Add(object key, object item)
		{
			try
			{
				// Hashtable throws ArgumentException on a duplicate key; the entry is then
				// replaced. A null key also throws ArgumentException, so Remove throws again.
				base.Add(key, item);
			}
			catch(ArgumentException e1)
			{
				//エラー表示
				Console.WriteLine(e1.Message);

				//既に存在するアイテムのキーに新しい値で上書きする（同じキーのアイテムの場合、エラーで登録できない）
				base.Remove(key);
				base.Add(key, item);
			}
		}

		/// <summary>
		/// 2つの値ををまとめて格納する
		/// </summary>
		///		<param name="Key">格納キー</param>
		///		<param name="Value1">値１</param>
		///		<param name="Value2">値２</param>
		public void Add(object Key,object Value1,object Value2)
		{
			// Several values are stored as one object array, which is what GetItem expects.
			this.Add(Key,new object[]{Value1,Value2});
		}


		/// <summary>
		/// 3つの値ををまとめて格納する
		/// </summary>
		///		<param name="Key">格納キー</param>
		///		<param name="Value1">値１</param>
		///		<param name="Value2">値２</param>
		///		<param name="Value3">値３</param>
		public void Add(object Key,object Value1,object Value2,object Value3)
		{
			this.Add(Key,new object[]{Value1,Value2,Value3});
		}


		/// <summary>
		/// 2つの値ををまとめて取り出す
		/// </summary>
		///		<param name="Key">格納キー</param>
		///		<param name="Value1">値１を返す変数</param>
		///		<param name="Value2">値２を返す変数</param>
		///	<returns>存在するならtrue存在しなければfalse</returns>
		public bool GetItem(object Key,out object Value1,out object Value2)
		{
			bool bRet=true;
			try
			{
				// A missing key gives null, and a non-array or too short value throws; every such
				// failure returns false with null outputs.
				object[] oArray=(object[])this[Key];
				Value1=oArray[0];
				Value2=oArray[1];
			}
			catch
			{
				//失敗
				Value1=null;
				Value2=null;
				bRet=false;
			}
			return bRet;
		}

		/// <summary>
		/// 3つの値ををまとめて取り出す
		/// </summary>
		///		<param name="Key">格納キー</param>
		///		<param name="Value1">値１を返す変数</param>
		///		<param name="Value2">値２を返す変数</param>
		///		<param name="Value3">値３を返す変数</param>
		///	<returns>存在するならtrue存在しなければfalse</returns>
		public bool GetItem(object Key,out object Value1,out object Value2,out object Value3)
		{
			bool bRet=true;
			try
			{
				object[] oArray=(object[])this[Key];
				Value1=oArray[0];
				Value2=oArray[1];
				Value3=oArray[2];
			}
			catch
			{
				//失敗
				bRet=false;
				Value1=null;
				Value2=null;
				Value3=null;
			}
			return bRet;
		}
	}
}
