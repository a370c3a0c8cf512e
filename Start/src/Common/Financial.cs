namespace Common
{
    /// <summary>
    /// Every ratio is stored as text and may be non-numeric. Check it with IsNumbar before parsing.
    /// </summary>
    public struct FINANCIAL
    {
        public string date;     // 日付
        public string property; //　資産
        public string capital;  // 資本
        public string EPS;      // １株あたりの純利益
        public string PER;      // 株価収益率
        public string DPS;      // 配当
        public string PBR;      // 株価純資産倍率
        public string BPS;      // 1株あたりの純資産
        public string ROE;      // 自己資本利益率
        public string ROA;      // 総資産利益率
    }
}
