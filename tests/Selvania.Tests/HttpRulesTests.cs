using System.Net;
using System.Net.Sockets;
using Selvania.Common;
using Selvania.Common.Global;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    public class HttpRulesTests
    {
        private static string ClosedPortUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        [Fact]
        public void NothingListeningGivesAFailureWithItsMessage()
        {
            Setting.ServerUrl = ClosedPortUrl();
            var http = new HttpHelper().HttpGet<CheckResult>("/System/GetEmployeePageList?key=t");
            Assert.False(http.IsSucc);
            Assert.StartsWith("连接服务器失败", http.Msg);

            var employees = EmployeeService.GetEmployeePageList("t");
            Assert.False(employees.IsSucc);
            Assert.Equal(http.Msg, employees.Msg);
        }
    }
}
