namespace Common
{
    /// <summary>
    /// Figures are kept as text. The field names do not match the comments, so go by the comments
    /// for each figure's meaning.
    /// </summary>
    public struct BUSINESS  //業績
    {
        public string date;     // 日付
        public string sale;     // 売上高
        public string Ebitda;   // 経常利益
        public string business_sales; // 営業利益
        public string profit_sales; //税引利益
        public string present_sales; // 純益
    }
}
