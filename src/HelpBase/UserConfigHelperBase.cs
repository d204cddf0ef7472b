/*
 * Stores the signed-in user, already encrypted by the caller, in UserConfig.dat in the roaming
 * data folder, and reads it back.
 */
using Newtonsoft.Json;
using SelneTor.MvvM.Models;
using System.IO;

namespace SelneTor.HelpBase
{
    public static class UserConfigHelperBase
    {
        //保存加密用户信息的文件
        public static string UserDataPath => Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, "UserConfig.dat");

        /// <summary>
        /// 保存加密后的用户信息
        /// </summary>
        public static void SetUserData(string data)
        {
            Directory.CreateDirectory(AssemblyInfoHelpBase.TEMPRoamingPath);
            File.WriteAllText(UserDataPath, data);
        }

        /// <summary>
        /// 读取并解密保存的用户信息，没有可用的信息时返回null
        /// </summary>
        public static UserConfingModel GetUserData()
        {
            // A missing file, text that fails to decrypt and bad JSON all end as null, as the
            // tests check.
            try
            {
                return JsonConvert.DeserializeObject<UserConfingModel>(EncryptionHelperBase.Decrypt(File.ReadAllText(UserDataPath)));
            }
            catch
            {
                return null;
            }
        }
    }
}
