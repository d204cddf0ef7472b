/*
 * Reads and writes single keys of an ini file. Every call reparses the whole file, so a value
 * written by another instance is seen at once.
 */
using IniParser;
using IniParser.Model;
using System.IO;
using System.Text;

namespace SelneTor.HelpBase
{
    /// <summary>
    /// 程序配置文件（ini）的读写
    /// </summary>
    public class IniFileHelpBase
    {
        private readonly string iniPath;
        private readonly FileIniDataParser parser = new FileIniDataParser();

        public IniFileHelpBase(string path)
        {
            iniPath = path;
        }

        private IniData ReadData()
        {
            // A missing file reads as empty data, so Read_ini then gives an empty string.
            return File.Exists(iniPath) ? parser.ReadFile(iniPath, Encoding.UTF8) : new IniData();
        }

        /// <summary>
        /// 读取节点下的值，没有时为空字符串
        /// </summary>
        public string Read_ini(string key, string section)
        {
            return ReadData()[section][key] ?? string.Empty;
        }

        /// <summary>
        /// 写入节点下的值
        /// </summary>
        public void Write_ini(string key, string value, string section)
        {
            // Reading the file first keeps every other key when the whole file is rewritten.
            var data = ReadData();
            data[section][key] = value;
            parser.WriteFile(iniPath, data, Encoding.UTF8);
        }
    }
}
