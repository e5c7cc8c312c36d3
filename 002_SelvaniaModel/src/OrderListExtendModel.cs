namespace Selvania.Model
{
    /// <summary>
    /// 外卖订单列表项
    /// </summary>
    public class OrderListExtendModel
    {
        public long id { get; set; }

        /// <summary>
        /// 外卖平台
        /// </summary>
        public EnumTakeOutFoodType takeOutFoodType { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int meiTuanStatus { get; set; }

        public decimal order_money { get; set; }
    }
}
