namespace Selvania.Model
{
    /// <summary>
    /// 组合商品部件的加料信息
    /// </summary>
    public class CashierTasteInfoModel
    {
    }
}
