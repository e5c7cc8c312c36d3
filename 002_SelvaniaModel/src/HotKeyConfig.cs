namespace Selvania.Model
{
    /// <summary>
    /// 快捷键配置
    /// </summary>
    public class HotKeyConfig
    {
        /// <summary>
        /// 现金支付
        /// </summary>
        public string PayByCash { get; set; }

        /// <summary>
        /// 会员卡支付
        /// </summary>
        public string PayByMembershipCard { get; set; }

        /// <summary>
        /// 扫码支付
        /// </summary>
        public string PayByScanCode { get; set; }

        /// <summary>
        /// 微信支付
        /// </summary>
        public string PayByWeChat { get; set; }

        /// <summary>
        /// 支付宝支付
        /// </summary>
        public string PayByAlipay { get; set; }

        /// <summary>
        /// 银行卡支付
        /// </summary>
        public string PayByBankCard { get; set; }

        /// <summary>
        /// 组合支付
        /// </summary>
        public string PayOnCombination { get; set; }

        /// <summary>
        /// 口碑
        /// </summary>
        public string PayByKouBei { get; set; }

        /// <summary>
        /// 闪惠
        /// </summary>
        public string PayByShanHui { get; set; }

        /// <summary>
        /// 美团
        /// </summary>
        public string PayByMeiTuan { get; set; }

        /// <summary>
        /// 优惠券
        /// </summary>
        public string Coupon { get; set; }

        /// <summary>
        /// 挂账
        /// </summary>
        public string Credit { get; set; }

        /// <summary>
        /// 小票打印
        /// </summary>
        public string PrintOfReceipt { get; set; }
    }
}
