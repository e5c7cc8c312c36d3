namespace Selvania.Model
{
    /// <summary>
    /// 外卖订单支付状态 0未支付 1已支付 2支付处理中
    /// </summary>
    public enum EnumOnlinePaymentStatus
    {
        Unpaid = 0,
        Paid = 1,
        Processing = 2,
    }
}
