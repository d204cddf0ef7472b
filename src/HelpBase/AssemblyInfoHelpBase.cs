/*
 * Static settings shared across the program: folder paths, the ffmpeg location, the ini
 * configuration, the signed-in user and the audio device lists. The path properties are recomputed
 * on every read. The settable ones are static auto-properties whose initializers run once, in
 * textual order, before the first of them is used. So ConfigurationIni exists before UserConfig is
 * loaded from the saved user file. User lookups go through HttpHelper.
 */
using NAudio.CoreAudioApi;
using SelneTor.MvvM.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SelneTor.HelpBase
{
    /// <summary>
    /// 程序的全局信息
    /// </summary>
    public static class AssemblyInfoHelpBase
    {
        //程序数据文件夹（用户漫游应用数据下）
        public static string TEMPRoamingPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SelneTor");

        //默认保存文件夹（用户文档下）
        public static string OutDefaultPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SelneTor");

        //导出文件保存文件夹
        public static string AudioSavePath { get; set; } = OutDefaultPath;

        //程序目录下的ffmpeg.exe
        public static string FfmpegPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ffmpeg.exe");

        // 官方网站，产品化时开发者自行修改
        public static string OfficialWebsite { get; set; } = "https://www.example.com/";

        //设备序号
        public static string DeviceID { get; set; }

        //产品类型，请求会员服务器时传递
        public static string Ptype { get; set; } = "SelneTor";

        //程序目录下的配置文件
        public static IniFileHelpBase ConfigurationIni { get; set; } = new IniFileHelpBase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.ini"));

        //启动时读取保存的用户信息
        public static UserConfingModel UserConfig { get; set; } = UserConfigHelperBase.GetUserData();

        //麦克风设备
        public static List<MMDevice> InputDevicesArray { get; set; } = new List<MMDevice>();

        //扬声器设备
        public static List<MMDevice> OutputDevicesArray { get; set; } = new List<MMDevice>();

        [DllImport("kernel32.dll")]
        public static extern bool TerminateProcess(IntPtr hProcess, uint uExitCode);

        /// <summary>
        /// 向会员服务器查询用户信息，服务器没有该用户时返回null
        /// </summary>
        public static UserConfingModel GetUserInfo(string openid, string username, string logintype)
        {
            // Gives null both when the server has no such user and when the request fails, because
            // PostUser turns a failed or empty reply into null.
            return HttpHelper.PostUser("userinfo", "openid", openid, "username", username, "logintype", logintype);
        }
    }
}
