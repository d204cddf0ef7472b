/*
 * Signs in by account name. A non-blank name is sent to the server. On success the user becomes
 * AssemblyInfoHelpBase.UserConfig, the login flag is set, and the record is saved encrypted before
 * the dialog closes with true.
 */
using Newtonsoft.Json;
using SelneTor.HelpBase;
using System.Windows;

namespace SelneTor.MvvM.View.Logins
{
    /// <summary>
    /// 账号登录
    /// </summary>
    public partial class LoginWindow : Window
    {
        //账号登录的登录方式
        const string LoginType = "1";

        public LoginWindow()
        {
            InitializeComponent();
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            var username = TbxUserName.Text.Trim();
            if (string.IsNullOrWhiteSpace(username))
            {
                MessageBox.Show("请输入账号。", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The request is synchronous, so the window waits on it. A null result covers both a
            // rejected login and a failed request.
            var user = HttpHelper.Login(username, LoginType);
            if (user == null)
            {
                MessageBox.Show("登录失败，请稍后重试。", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            AssemblyInfoHelpBase.UserConfig = user;
            SettingsDefaultHelpBase.IsLogin = true;
            //保存加密的用户信息
            UserConfigHelperBase.SetUserData(EncryptionHelperBase.Encrypt(JsonConvert.SerializeObject(user)));
            DialogResult = true;
        }
    }
}
