/*
 * Plain data for one member recharge: member id, decimal amount and payment method as text.
 */
namespace Selvania.Model
{
    /// <summary>
    /// 会员充值
    /// </summary>
    public class sv_memberrechargerecord
    {
        public long member_id { get; set; }

        public decimal sv_mrr_money { get; set; }

        /// <summary>
        /// 支付方式，微信、支付宝走线上充值
        /// </summary>
        public string sv_mrr_payment { get; set; }
    }
}
