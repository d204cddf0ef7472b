/*
 * A prompt whose three buttons each raise their own event and then close the window. The
 * open-membership button also shows the payment window modally, with no discount, before closing.
 */
using System;
using System.Windows;

namespace SelneTor.StaticForm
{
    /// <summary>
    /// 提示非会员录音一分钟后自动结束
    /// </summary>
    public partial class NoVIPWindow : Window
    {
        //继续试用
        public event Action OnContinueToUseChange;
        //开通会员
        public event Action OnOpenVIPChange;
        //关闭
        public event Action ShutdownSysEven;

        public NoVIPWindow()
        {
            InitializeComponent();
        }

        private void BtnContinueToUse_Click(object sender, RoutedEventArgs e)
        {
            OnContinueToUseChange?.Invoke();
            Close();
        }

        private void BtnOpenVIP_Click(object sender, RoutedEventArgs e)
        {
            OnOpenVIPChange?.Invoke();
            // ShowDialog blocks here, so this window closes only after the payment window has
            // closed.
            new OpenVIPWindow(0d) { Owner = this }.ShowDialog();
            Close();
        }

        private void BtnShutdown_Click(object sender, RoutedEventArgs e)
        {
            ShutdownSysEven?.Invoke();
            Close();
        }
    }
}
