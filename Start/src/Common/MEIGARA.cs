namespace Common
{
    /// <summary>
    /// A value type, so assigning it copies every field. The object fields are shared references in
    /// each copy.
    /// </summary>
    public struct MEIGARA
    {
        public string code;     // 銘柄コード
        public string name;     // 銘柄名称
        public string market_code;  // 市場コード
        public string market_name; // 市場名
        public string characteristic; // 特色
        public string note;     // 備考
        public object tag;      // ユーザタグ(これをグリッドに扱ってみる);
        public string unit;     // 単元
        public string industry_name; //業種略称
        public string trading; // 取引区分 一般・制度
        public string company_url; // 会社URL
        /// <summary>
        /// Holds detail data loaded for the issue, typed as object so the struct stays independent
        /// of those classes.
        /// </summary>
        public object Credit;  // 信用のデータクラス
        public object Business; // 個別画面用の業績データクラス
        public object Financial; //個別画面用の財務データクラス
    }
}
