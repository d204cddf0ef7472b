/*
 * Each test writes a users JSON to a temp file, starts an in-process member server on it and
 * points the ini "Server" key at it, so HttpHelper and AssemblyInfoHelpBase calls reach that
 * server. The tests check sign-in registration, lookup of an unknown openid, expiry handling and
 * delivery of the OC value. The ini is shared across tests, so each test rewrites "Server" before
 * making calls.
 */
using SelneTor.HelpBase;
using System.IO;
using Xunit;

namespace SelneTor.Tests
{
    /// <summary>
    /// 程序经 HttpHelper 与 AssemblyInfoHelpBase 请求会员服务器（替身在本进程的空闲端口上运行）
    /// </summary>
    public class MemberServerTests
    {
        private static string StartServer(string usersJson)
        {
            var usersFile = Path.GetTempFileName();
            File.WriteAllText(usersFile, usersJson);
            // Port 0 lets the server take a free port; server.Port then gives the one actually
            // bound.
            var server = new MemberServer.Program(0, usersFile);
            server.Start();
            // This must come before any request, or calls would go to whatever server an earlier
            // test configured.
            AssemblyInfoHelpBase.ConfigurationIni.Write_ini("Server", $"http://127.0.0.1:{server.Port}/", "Node");
            return usersFile;
        }

        [Fact]
        public void SignInRegistersANonMemberThatGetUserInfoFinds()
        {
            StartServer("{}");
            var user = HttpHelper.Login("13800000000", "1");
            // A second login with the same number must return the same openid rather than register
            // a new user.
            var again = HttpHelper.Login("13800000000", "1");
            var info = AssemblyInfoHelpBase.GetUserInfo(user.openid, user.username, user.logintype);

            Assert.False(string.IsNullOrEmpty(user.openid));
            Assert.Equal(0, user.isreg);
            Assert.Equal(user.openid, again.openid);
            Assert.Equal(user.openid, info.openid);
            Assert.Equal(0, info.isreg);
        }

        [Fact]
        public void GetUserInfoOfAnUnknownOpenidIsNull()
        {
            StartServer("{}");
            Assert.Null(AssemblyInfoHelpBase.GetUserInfo("unknown", "13800000000", "1"));
        }

        [Fact]
        public void AnExpiredMemberCountsAsNoneButGetExpireDateGivesTheDate()
        {
            StartServer(@"{ ""users"": [
                { ""openid"": ""expired"", ""isreg"": 1, ""expiretime"": ""2020-01-01 00:00:00"" },
                { ""openid"": ""current"", ""isreg"": 1, ""expiretime"": ""2999-01-01 00:00:00"" },
                { ""openid"": ""normal"", ""isreg"": 0, ""expiretime"": ""2020-01-01 00:00:00"" } ] }");

            // Only the expired member yields its date; the current member and the non-member both
            // give "pdf360_null".
            Assert.Equal("2020-01-01 00:00:00", HttpHelper.GetExpireDate("expired", AssemblyInfoHelpBase.Ptype));
            Assert.Equal("pdf360_null", HttpHelper.GetExpireDate("current", AssemblyInfoHelpBase.Ptype));
            Assert.Equal("pdf360_null", HttpHelper.GetExpireDate("normal", AssemblyInfoHelpBase.Ptype));
            // 已到期的会员按非会员应答，到期日期照旧
            var expired = AssemblyInfoHelpBase.GetUserInfo("expired", null, null);
            Assert.Equal(0, expired.isreg);
            Assert.Equal("2020-01-01 00:00:00", expired.expiretime);
            Assert.Equal(1, AssemblyInfoHelpBase.GetUserInfo("current", null, null).isreg);
        }

        [Fact]
        public void Post360SEMOcpcDeliversTheIniOcValue()
        {
            var usersFile = StartServer("{}");
            AssemblyInfoHelpBase.ConfigurationIni.Write_ini("OC", "oc-360-sem", "Node");
            HttpHelper.Post360SEMOcpc();
            // The server records the delivered OC value in the users file, so reading that file
            // back shows whether the ini value was sent.
            Assert.Contains("oc-360-sem", File.ReadAllText(usersFile));
        }
    }
}
