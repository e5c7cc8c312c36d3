namespace Selvania.Model
{
    /// <summary>
    /// 下单时选择的支付类型 0线下支付 1余额支付
    /// </summary>
    public enum EnumOnlinePayType
    {
        Offline = 0,
        Balance = 1,
    }
}
