/*
 * Points ServerUrl at a free local port and checks that a raw HttpGet and EmployeeService both
 * fail with the same connection message, so the service passes HttpHelper's error text through
 * unchanged.
 */
using Selvania.Common;
using Selvania.Common.Global;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class HttpRulesTests
    {
        [Fact]
        public void NothingListeningGivesAFailureWithItsMessage()
        {
            Setting.ServerUrl = "http://127.0.0.1:" + BackOfficeTestBase.FreePort();
            var http = new HttpHelper().HttpGet<CheckResult>("/System/GetEmployeePageList?key=t");
            Assert.False(http.IsSucc);
            Assert.StartsWith("连接服务器失败", http.Msg);

            var employees = EmployeeService.GetEmployeePageList("t");
            Assert.False(employees.IsSucc);
            Assert.Equal(http.Msg, employees.Msg);
        }
    }
}
