/*
 * Plain data for one SMS send record: member id, message text, send state and send time, with no
 * behavior.
 */
using System;

namespace Selvania.Model
{
    /// <summary>
    /// 短信发送记录
    /// </summary>
    public class sms_smslist
    {
        public long member_id { get; set; }

        public string sv_sms_content { get; set; }

        /// <summary>
        /// 发送状态
        /// </summary>
        public int sv_sms_state { get; set; }

        public DateTime sv_sms_date { get; set; }
    }
}
