namespace Selvania.Model
{
    /// <summary>
    /// 会员
    /// </summary>
    public class Member
    {
        /// <summary>
        /// 后台会员Id
        /// </summary>
        public long OnlineId { get; set; }

        public string sv_mr_name { get; set; }

        public string sv_mr_mobile { get; set; }

        public string sv_mr_cardno { get; set; }

        /// <summary>
        /// 储值余额
        /// </summary>
        public decimal sv_mw_availableamount { get; set; }
    }
}
