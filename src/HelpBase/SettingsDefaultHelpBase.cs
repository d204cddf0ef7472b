namespace SelneTor.HelpBase
{
    public static class SettingsDefaultHelpBase
    {
        /// <summary>
        /// 配置文件 [Node] 中的 OpenVipGuid，未设置时为空
        /// </summary>
        public static string OpenVipGuid => AssemblyInfoHelpBase.ConfigurationIni.Read_ini("OpenVipGuid", "Node");

        //是否已登录
        public static bool IsLogin { get; set; }
    }
}
