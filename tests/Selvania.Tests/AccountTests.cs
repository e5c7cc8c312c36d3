using System;
using System.Collections.Generic;
using System.Linq;
using Selvania.Common;
using Selvania.Common.Global;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class AccountTests : BackOfficeTestBase
    {
        [Fact]
        public void SignInGivesTokenAndProfile()
        {
            // SignIn wraps LoginService.Userlogin with the seed account. Item1 of the result is
            // the shop's user info and Item2 is the Check that holds the access token.
            var login = SignIn(Password);
            Assert.True(login.IsSucc);
            Assert.Equal("塞尔瓦尼亚餐厅", login.Data.Item1.sv_us_name);
            Assert.False(string.IsNullOrEmpty(login.Data.Item2.access_token));

            var wrong = SignIn("000000");
            Assert.False(wrong.IsSucc);
            Assert.Equal("登陆错误密码错误", wrong.Msg);

            // This reads the profile by token, not by account. The seed profile holds exactly one
            // setting, so Single would throw if there were none or more than one.
            var profile = LoginService.GetUserConfig(login.Data.Item2.access_token);
            Assert.True(profile.IsSucc);
            Assert.Equal("10001", profile.Data.user_id);
            Assert.Equal("ServiceFee", profile.Data.sv_configdetail_list.Single().sv_config_code);
        }

        [Fact]
        public void FunctionSettingsSavedByEachCallShowInTheNextProfile()
        {
            // UpdateUserConfigValue relies on Setting.UserInfo. When it is null the call fails
            // with the read-configuration message, so the profile is loaded into it before the
            // calls that are meant to succeed.
            Setting.UserInfo = null;
            Assert.Equal("读取用户功能配置失败", LoginService.UpdateUserConfigValue(Token, "Catering", "ServiceFee", "5").Msg);

            Setting.UserInfo = LoginService.GetUserConfig(Token).Data;
            Assert.True(LoginService.UpdateUserConfigValue(Token, "Catering", "ServiceFee", "5").IsSucc);
            Assert.True(LoginService.UpdateUserConfigIsEnable(Token, "Catering", "ServiceFee", true).IsSucc);
            Assert.True(LoginService.UpdateUserConfigsValue(Token, new List<Tuple<string, string, string>> { Tuple.Create("Print", "Copies", "2") }).IsSucc);
            Assert.True(LoginService.UpdateUserConfigsIsEnable(Token, new List<Tuple<string, string, bool>> { Tuple.Create("Print", "Auto", true) }).IsSucc);
            Assert.True(LoginService.SaveUserConfigs(Token, new List<UserModuleConfigdetailModel>
                { new UserModuleConfigdetailModel { sv_module_code = "Print", sv_config_code = "Width", sv_detail_value = "58" } }).IsSucc);
            // An empty list is refused with its own message instead of succeeding as a no-op.
            Assert.Equal("配置不能为空", LoginService.SaveUserConfigs(Token, new List<UserModuleConfigdetailModel>()).Msg);

            // The profile is read again to prove that each of the five different calls stored its
            // setting on the server. ToDictionary throws on a repeated config code, so each code
            // has to appear only once.
            var configs = LoginService.GetUserConfig(Token).Data.sv_configdetail_list.ToDictionary(q => q.sv_config_code);
            Assert.Equal("5", configs["ServiceFee"].sv_detail_value);
            Assert.True(configs["ServiceFee"].sv_detail_is_enable);
            Assert.Equal("2", configs["Copies"].sv_detail_value);
            Assert.True(configs["Auto"].sv_detail_is_enable);
            Assert.Equal("58", configs["Width"].sv_detail_value);
        }

        [Fact]
        public void ChangedPasswordReplacesTheOldOne()
        {
            // The old password is checked first. A wrong one fails with the message shown here
            // instead of changing anything.
            Assert.Equal("修改密码失败原密码错误", LoginService.ChangePassword(Token, "bad", "654321", Account, "").Msg);
            var change = LoginService.ChangePassword(Token, Password, "654321", Account, "");
            Assert.True(change.IsSucc && change.Data);
            Assert.True(SignIn("654321").IsSucc);
            // After the change only the new password signs in. The old one is rejected.
            Assert.False(SignIn(Password).IsSucc);
        }

        [Fact]
        public void EmployeesAreListed()
        {
            var employees = EmployeeService.GetEmployeePageList(Token);
            Assert.True(employees.IsSucc);
            Assert.Equal(new[] { "王芳", "李强" }, employees.Data.Select(q => q.sp_salesclerk_name));
        }

        [Fact]
        public void SmsRecordsFilterByMemberDatesAndStatePageByPage()
        {
            Assert.Equal(3, SmsService.GetSmsSmsListByMemberId(Token, 501, 1, 10).Data.Count);
            // Member 501 has three records. Page 2 with a page size of 2 covers items 3 and 4, so
            // it holds only the third record and Single passes.
            var page2 = SmsService.GetSmsSmsListByMemberId(Token, 501, 2, 2);
            Assert.True(page2.IsSucc);
            Assert.Equal("生日快乐", page2.Data.Single().sv_sms_content);
            // The optional date range and the named state filter below each narrow the member's
            // records to one.
            Assert.Equal("充值成功", SmsService.GetSmsSmsListByMemberId(Token, 501, 1, 10, "2026-12-02", "2026-12-05").Data.Single().sv_sms_content);
            Assert.Equal("生日快乐", SmsService.GetSmsSmsListByMemberId(Token, 501, 1, 10, state: 2).Data.Single().sv_sms_content);
        }

        [Fact]
        public void UnknownKeyIsRefusedOnRelativeAndAbsoluteAddresses()
        {
            // A key the server does not know fails, and Msg carries the expected login-expired
            // text.
            var employees = EmployeeService.GetEmployeePageList("bad");
            Assert.False(employees.IsSucc);
            Assert.Equal("查询员工信息失败登录已失效，请重新登录", employees.Msg);

            Setting.ServerUrl = Server.Address + "/";
            // HttpHelper is given a path relative to Setting.ServerUrl and then the full address.
            // Both must reach the same route with the valid key.
            foreach (var url in new[] { "System/GetEmployeePageList?key=" + Token, Server.Address + "/System/GetEmployeePageList?key=" + Token })
                Assert.True(new HttpHelper().HttpGet<CheckResult>(url).Data.succeed);
        }
    }
}
