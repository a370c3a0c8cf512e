using System;

namespace Common
{
    /// <summary>
    /// Prices are whole yen as ints. Volume is a long because it can exceed the int range.
    /// </summary>
    public struct STOCK
    {
        public DateTime date;   //　日付
        public string code;     // コード
        public string name;     // 名称
        public string market_code; //市場コード
        public string market_name; // 市場名
        public int start_price;  // 始値
        public int max_price;    // 高値
        public int min_price;    // 安値
        public int end_price;    // 終値
        public long dealings; // 売買高
    }
}
