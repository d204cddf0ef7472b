/*
 * Tells the user that the membership expired on the given date; the renew button closes it with
 * DialogResult true.
 */
using System.Windows;

namespace SelneTor.StaticForm
{
    /// <summary>
    /// 提示会员已到期，续费时返回true
    /// </summary>
    public partial class VIPExpiredWindow : Window
    {
        public VIPExpiredWindow(string expireDate)
        {
            InitializeComponent();
            TbkExpireDate.Text = $"您的会员已于{expireDate}到期，续费后继续享受会员特权。";
        }

        private void BtnRenew_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
