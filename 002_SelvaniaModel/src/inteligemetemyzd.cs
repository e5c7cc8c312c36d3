using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 店铺POS对账统计
    /// </summary>
    public class inteligemetemyzd
    {
        public int sv_order_count { get; set; }

        public decimal sv_order_money { get; set; }

        /// <summary>
        /// 各支付方式金额
        /// </summary>
        public Dictionary<string, decimal> sv_payment_money { get; set; } = new Dictionary<string, decimal>();
    }
}
