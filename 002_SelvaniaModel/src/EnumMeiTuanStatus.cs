namespace Selvania.Model
{
    /// <summary>
    /// 订单状态：3待确认，4待支付，5待发货（接单），6配送中，7已完成，9已拒绝，12申请退单，16订单取消，17退款中，18已退款
    /// </summary>
    public enum EnumMeiTuanStatus
    {
        All = -1,
        WaitingForConfirm = 3,
        WaitingForPayment = 4,
        Confirmed = 5,
        Delivering = 6,
        Finished = 7,
        Rejected = 9,
        RefundApplied = 12,
        Cancelled = 16,
        Refunding = 17,
        Refunded = 18,
    }
}
