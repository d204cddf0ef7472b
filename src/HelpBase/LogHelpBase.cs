/*
 * Appends timestamped exception text to a log file per name in the roaming data folder.
 */
using System;
using System.IO;

namespace SelneTor.HelpBase
{
    public static class LogHelpBase
    {
        /// <summary>
        /// 把异常连同时间追加到程序数据文件夹中该名称的日志文件
        /// </summary>
        public static void LogException(Exception ex, string name)
        {
            // Every error is swallowed, so logging, which is called from catch blocks, can never
            // throw in turn.
            try
            {
                Directory.CreateDirectory(AssemblyInfoHelpBase.TEMPRoamingPath);
                File.AppendAllText(Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, name + ".log"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {ex}{Environment.NewLine}");
            }
            catch { }
        }
    }
}
