/*
 * Shows the path of an exported file, opens its folder with the file selected, and offers the
 * payment window. CloseVIPChange fires whenever the window closes, however that happens.
 */
using SelneTor.HelpBase;
using System;
using System.Windows;

namespace SelneTor.StaticForm
{
    /// <summary>
    /// 录音结果：导出文件的路径
    /// </summary>
    public partial class NormalUserWindow : Window
    {
        //开通会员
        public event Action OpenVIPChange;
        //窗口关闭
        public event Action CloseVIPChange;

        private readonly string filePath;

        public NormalUserWindow(string filePath)
        {
            InitializeComponent();
            this.filePath = filePath;
            TbxFilePath.Text = filePath;
            Closed += (s, e) => CloseVIPChange?.Invoke();
        }

        private void BtnOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            FileHelpBase.OpenFolderProcessStart(filePath);
        }

        private void BtnOpenVIP_Click(object sender, RoutedEventArgs e)
        {
            OpenVIPChange?.Invoke();
            // Unlike NoVIPWindow, this window stays open after the payment window closes.
            new OpenVIPWindow(0d) { Owner = this }.ShowDialog();
        }
    }
}
