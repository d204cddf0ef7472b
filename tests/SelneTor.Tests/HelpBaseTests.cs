/*
 * Tests the saved-user round trip, ini rewriting and numbered file names against real files. The
 * user test works on the actual UserConfig.dat in the roaming data folder and deletes it at the
 * end.
 */
using Newtonsoft.Json;
using SelneTor.HelpBase;
using SelneTor.MvvM.Models;
using System;
using System.IO;
using Xunit;

namespace SelneTor.Tests
{
    public class HelpBaseTests
    {
        [Fact]
        public void StoredUserRecordIsReadBackAndNothingUsableGivesNull()
        {
            var user = new UserConfingModel { username = "张三", logintype = "1", openid = "0a1b2c", code = string.Empty, isreg = 1, expiretime = "2030-01-01 00:00:00" };
            UserConfigHelperBase.SetUserData(EncryptionHelperBase.Encrypt(JsonConvert.SerializeObject(user)));
            // Records are compared as serialized JSON because the model does not override
            // equality.
            Assert.Equal(JsonConvert.SerializeObject(user), JsonConvert.SerializeObject(UserConfigHelperBase.GetUserData()));

            // Plain text that was never encrypted must read back as null rather than throw.
            UserConfigHelperBase.SetUserData("not encrypted");
            Assert.Null(UserConfigHelperBase.GetUserData());

            File.Delete(UserConfigHelperBase.UserDataPath);
            Assert.Null(UserConfigHelperBase.GetUserData());
        }

        [Fact]
        public void IniValueWrittenIsReadBackFromTheFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            // Each write uses a fresh helper, so a value must survive the file rewrite rather than
            // sit in memory. OCPost, written twice, ends as 1, while OC keeps abc.
            new IniFileHelpBase(path).Write_ini("OCPost", "0", "Node");
            new IniFileHelpBase(path).Write_ini("OC", "abc", "Node");
            new IniFileHelpBase(path).Write_ini("OCPost", "1", "Node");

            var ini = new IniFileHelpBase(path);
            Assert.Equal("1", ini.Read_ini("OCPost", "Node"));
            Assert.Equal("abc", ini.Read_ini("OC", "Node"));
            Assert.Equal(string.Empty, ini.Read_ini("OpenVipGuid", "Node"));
            // A file that does not exist reads as empty rather than failing.
            Assert.Equal(string.Empty, new IniFileHelpBase(path + ".missing").Read_ini("OC", "Node"));
        }

        [Fact]
        public void ReFileNameTakesTheFirstFreeNumberedName()
        {
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var path = Path.Combine(directory, "microphone.wav");
            File.WriteAllText(path, string.Empty);
            Assert.Equal(Path.Combine(directory, "microphone(1).wav"), FileHelpBase.ReFileName(path));

            File.WriteAllText(Path.Combine(directory, "microphone(1).wav"), string.Empty);
            Assert.Equal(Path.Combine(directory, "microphone(2).wav"), FileHelpBase.ReFileName(path));
        }
    }
}
