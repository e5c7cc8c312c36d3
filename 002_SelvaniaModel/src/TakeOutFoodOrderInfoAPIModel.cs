namespace Selvania.Model
{
    /// <summary>
    /// 外卖订单详情
    /// </summary>
    public class TakeOutFoodOrderInfoAPIModel
    {
        public long id { get; set; }

        public EnumTakeOutFoodType takeOutFoodType { get; set; }

        public int meiTuanStatus { get; set; }

        public decimal order_money { get; set; }

        public string reason { get; set; }

        public decimal tipAmount { get; set; }

        public decimal shippingFee { get; set; }

        public EnumDistributionStatus distributionStatus { get; set; }

        public string courierName { get; set; }

        public string courierPhone { get; set; }
    }
}
