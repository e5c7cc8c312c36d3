namespace Selvania.Model
{
    /// <summary>
    /// 订单中的一行菜品
    /// </summary>
    public class SettleOfProduct
    {
        /// <summary>
        /// 订单菜品行Id
        /// </summary>
        public long OrderProductId { get; set; }

        public long ProductId { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public decimal Number { get; set; }

        /// <summary>
        /// 已退数量
        /// </summary>
        public decimal ReturnNumber { get; set; }
    }
}
