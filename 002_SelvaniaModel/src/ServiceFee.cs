namespace Selvania.Model
{
    /// <summary>
    /// Type picks the field that applies: Price for a fixed amount (1), Unit for a per-person
    /// charge (2), e.g. Unit 5 with 4 diners gives 20.
    /// </summary>
    public class ServiceFee
    {
        /// <summary>
        /// 费用名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 费用类型，1 固定金额 2 单价
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 固定金额价格
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 按人收费时 单价金额
        /// </summary>
        public decimal Unit { get; set; }
    }
}
