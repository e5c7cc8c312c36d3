namespace Selvania.Model
{
    /// <summary>
    /// 会员统计
    /// </summary>
    public class MemberStatistics
    {
        /// <summary>
        /// 会员数
        /// </summary>
        public int sv_mr_count { get; set; }

        /// <summary>
        /// 储值余额合计
        /// </summary>
        public decimal sv_mw_availableamount { get; set; }
    }
}
