/*
 * File-system helpers for the interface: picking a folder through a WinForms dialog, revealing a
 * path in Explorer, and choosing a free numbered file name so that an existing file is not
 * overwritten.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SelneTor.HelpBase
{
    public static class FileHelpBase
    {
        /// <summary>
        /// 选择文件夹，取消时返回null
        /// </summary>
        public static string OpenFolder(string description)
        {
            using (var dialog = new FolderBrowserDialog { Description = description })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }

        /// <summary>
        /// 在资源管理器中打开文件夹；是文件时打开所在文件夹并选中该文件
        /// </summary>
        public static void OpenFolderProcessStart(string path)
        {
            // A path that is neither an existing file nor an existing folder is ignored. The
            // quotes keep a path with spaces together as one argument.
            if (File.Exists(path))
            {
                Process.Start("explorer.exe", $"/select,\"{path}\"");
            }
            else if (Directory.Exists(path))
            {
                Process.Start("explorer.exe", $"\"{path}\"");
            }
        }

        /// <summary>
        /// 文件已存在时取第一个未被占用的“名称(1).扩展名”、“名称(2).扩展名”……
        /// </summary>
        public static string ReFileName(string path)
        {
            string directory = Path.GetDirectoryName(path);
            string name = Path.GetFileNameWithoutExtension(path);
            string extension = Path.GetExtension(path);
            string newPath;
            int i = 1;
            // Numbering always starts at 1, and the given path itself is never checked. With
            // microphone.wav and microphone(1).wav present, the loop tries (1), finds it taken,
            // and returns microphone(2).wav.
            while (File.Exists(newPath = Path.Combine(directory, $"{name}({i}){extension}")))
            {
                i++;
            }
            return newPath;
        }

        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }
    }
}
