namespace Selvania.Model
{
    /// <summary>
    /// 订单通知类型 0总体通知 1状态通知 2支付通知 3催单通知 4订单退款通知 5美团配送状态通知 6配送的不配送指令通知 7配送员取货通知 8配送员送达通知 9下单状态变化消息
    /// </summary>
    public enum EnumNotifyType
    {
        All = 0,
        Status = 1,
        Payment = 2,
        Reminder = 3,
        Refund = 4,
        DeliveryStatus = 5,
        NoDelivery = 6,
        CourierPickUp = 7,
        CourierDelivered = 8,
        OrderChange = 9,
    }
}
