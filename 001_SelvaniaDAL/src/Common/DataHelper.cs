using System.Collections.Generic;
using System.Linq;
using Selvania.Common.Global;
using Selvania.Model;

namespace Selvania.Common
{
    public static class DataHelper
    {
        /// <summary>
        /// 在登录用户的功能配置中找到指定配置，没有则新建一条；没有读取用户配置时返回 null
        /// </summary>
        public static UserModuleConfigdetailModel GetOrCreateUserConfigDetail(string module_code, string config_code)
        {
            var user = Setting.UserInfo;
            if (user == null) return null;
            if (user.sv_configdetail_list == null) user.sv_configdetail_list = new List<UserModuleConfigdetailModel>();
            var detail = user.sv_configdetail_list.FirstOrDefault(q => q.sv_module_code == module_code && q.sv_config_code == config_code);
            if (detail == null)
            {
                detail = new UserModuleConfigdetailModel { sv_module_code = module_code, sv_config_code = config_code };
                user.sv_configdetail_list.Add(detail);
            }
            return detail;
        }
    }
}
