namespace Common
{
    /// <summary>
    /// All values stay as text, so any calculation must parse them first.
    /// </summary>
    public struct CREDIT
    {
        public string date;     // 日付
        public string sale;     // 売り残高
        public string buy;      // 買い残高
        public string rate;     // 倍率
    }
}
