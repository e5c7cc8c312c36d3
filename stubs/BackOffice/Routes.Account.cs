// Part of the back-office stand-in (see BackOfficeServer.cs), not the real server: Sign-in, user profile and settings, password, employees and SMS records.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BackOffice
{
    public partial class BackOfficeServer
    {
        private JObject Shop => (JObject)state["shop"];

        private JObject UserInfo()
        {
            var info = (JObject)Shop.DeepClone();
            info.Remove("account");
            info.Remove("password");
            return info;
        }

        private void AddAccountRoutes()
        {
            On("/api/Login/UserLogin", r =>
            {
                var login = r.Json;
                // Codes the client turns into LoginEnum text: -1 no such account, -2 wrong password.
                if ((string)login["account"] != (string)Shop["account"]) return Fail("-1");
                if ((string)login["password"] != (string)Shop["password"]) return Fail("-2");
                string token = Guid.NewGuid().ToString("N");
                tokens.Add(token);
                var reply = Ok(new JObject
                {
                    ["access_token"] = token,
                    ["expires_in"] = "7200",
                    ["user_id"] = Shop["user_id"],
                    ["is_salesclerk"] = false,
                    ["salesclerk_id"] = "",
                    ["sv_employee_name"] = Shop["sv_us_name"],
                });
                reply["userInfo"] = UserInfo();
                return reply;
            }, true);
            On("/api/Login/Islogin", r => UserInfo());
            On("/api/TakeOutFood/SaveConfigdetailByList", r =>
            {
                var list = r.Json as JArray;
                if (list == null || list.Count == 0) return Fail("配置不能为空");
                foreach (var detail in list) SaveConfigDetail(detail);
                return Ok(true);
            });
            On("/api/TakeOutFood/SaveConfigdetailList", r =>
            {
                SaveConfigDetail(r.Json);
                return Ok(true);
            });
            On("/api/User/ChangePwd", r =>
            {
                if (r["oldPassword"] != (string)Shop["password"]) return Fail("原密码错误");
                if (string.IsNullOrEmpty(r["newPassword"])) return Fail("新密码不能为空");
                Shop["password"] = r["newPassword"];
                return Ok(true);
            });
            On("/System/GetEmployeePageList", r => Ok(List("employees")));
            On("/api/user/GetGetSmsSmsTotal", r =>
            {
                long memberId = r.Long("memberId");
                int smsState = r.Int("state");
                var items = List("sms").Where(q =>
                    (memberId == 0 || (long)q["member_id"] == memberId) &&
                    (smsState == 0 || (int)q["sv_sms_state"] == smsState) &&
                    InDateRange((DateTime)q["sv_sms_date"], r["beginDate"], r["endDate"]));
                return Ok(Page(items, r.Int("pageIndex", 1), r.Int("pageSize")));
            });
        }

        private void SaveConfigDetail(JToken detail)
        {
            var configs = (JArray)Shop["sv_configdetail_list"];
            var old = configs.FirstOrDefault(q => (string)q["sv_module_code"] == (string)detail["sv_module_code"]
                && (string)q["sv_config_code"] == (string)detail["sv_config_code"]);
            if (old != null) old.Replace(detail);
            else configs.Add(detail);
        }

        /// <summary>Both bounds are inclusive; an end without a time takes in its whole day; an empty bound is open.</summary>
        private static bool InDateRange(DateTime time, string begin, string end)
        {
            DateTime date;
            if (DateTime.TryParse(begin, out date) && time < date) return false;
            if (DateTime.TryParse(end, out date) && (date.TimeOfDay == TimeSpan.Zero ? time >= date.AddDays(1) : time > date)) return false;
            return true;
        }
    }
}
