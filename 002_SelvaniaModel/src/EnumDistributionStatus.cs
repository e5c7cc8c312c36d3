namespace Selvania.Model
{
    /// <summary>
    /// 配送状态：0等待商家接单，1呼叫配送中 2配送中 3配送取件 4配送完成 -1已完成 -2已取消 -3关闭订单 -4支付错误
    /// </summary>
    public enum EnumDistributionStatus
    {
        PaymentError = -4,
        Closed = -3,
        Cancelled = -2,
        Finished = -1,
        WaitingForAccept = 0,
        CallingDelivery = 1,
        Delivering = 2,
        PickingUp = 3,
        Delivered = 4,
    }
}
