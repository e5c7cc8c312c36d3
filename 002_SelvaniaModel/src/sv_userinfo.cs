/*
 * Plain data for the signed-in shop: user id, shop name, mobile and feature configuration list.
 * That list starts out empty, so it is null only if a caller sets it so.
 */
using System.Collections.Generic;

namespace Selvania.Model
{
    /// <summary>
    /// 登录用户（店铺）资料及其功能配置
    /// </summary>
    public class sv_userinfo
    {
        public string user_id { get; set; }

        /// <summary>
        /// 店铺名称
        /// </summary>
        public string sv_us_name { get; set; }

        public string sv_ul_mobile { get; set; }

        /// <summary>
        /// 用户功能配置
        /// </summary>
        public List<UserModuleConfigdetailModel> sv_configdetail_list { get; set; } = new List<UserModuleConfigdetailModel>();
    }
}
