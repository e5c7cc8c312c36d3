using System;

namespace Selvania.Model
{
    /// <summary>
    /// 会员充值记录
    /// </summary>
    public class intellitop_up
    {
        public long member_id { get; set; }

        public decimal sv_mrr_money { get; set; }

        public string sv_mrr_payment { get; set; }

        public DateTime sv_mrr_date { get; set; }
    }
}
