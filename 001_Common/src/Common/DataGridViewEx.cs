using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 売買履歴のグリッド
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
    }
}
