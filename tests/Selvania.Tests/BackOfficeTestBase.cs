using System;
using System.Net;
using System.Net.Sockets;
using BackOffice;
using Selvania.Common.Global;
using Selvania.DAL;
using Selvania.Model;
using Xunit;

namespace Selvania.Tests
{
    /// <summary>
    /// Starts the back-office stand-in on a free loopback port with its seed, points Setting at it
    /// and signs in with the seed account through LoginService.
    /// </summary>
    public abstract class BackOfficeTestBase : IDisposable
    {
        protected const string Account = "13800000000";
        protected const string Password = "123456";

        protected readonly BackOfficeServer Server;
        protected readonly string Token;

        protected BackOfficeTestBase()
        {
            Server = BackOfficeServer.Start(FreePort());
            Setting.ServerUrl = Server.Address;
            Token = Setting.Token = SignIn(Password).Data.Item2.access_token;
            Setting.Salesclerk = new Salesclerk { SalesclerkId = "201" };
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        protected static Selvania.Common.ResultInfo<Tuple<sv_userinfo, Check>> SignIn(string password)
        {
            return LoginService.Userlogin(new L_LoginBasis { account = Account, password = password });
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }
}
