/*
 * Shows the membership price and starts payment through a native call keyed by the device ID. The
 * price is the fixed VipPrice less any discount. The native library reports the outcome through a
 * callback; on success the window refreshes the user's membership fields from the server, updates
 * the main window and closes. Closing always collapses MaskinVis on the main window.
 */
using Newtonsoft.Json;
using SelneTor.HelpBase;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Interop;

namespace SelneTor.StaticForm
{
    /// <summary>
    /// 开通会员：通过 LYSDK2 按设备序号支付
    /// </summary>
    public partial class OpenVIPWindow : Window
    {
        // 支付状态，与 LYSDK2 的约定相同：1 已支付，0 未支付
        const int PayStatusPaid = 1;
        // 会员价格（元），产品化时开发者自行修改
        const double VipPrice = 98d;

        //退出程序
        public event Action ShutdownChange;

        private readonly double price;
        // 原生库可能在调用返回后才回调支付状态，委托须一直被引用
        private readonly LenovoPayHelpBase.LYSDK_PAYSTATUS_CALLBACK payStatusCallback;

        /// <param name="discount">立减的金额（元），0为不减</param>
        public OpenVIPWindow(double discount) : this(false, discount)
        {
        }

        /// <param name="isExit">是否为退出程序时显示</param>
        public OpenVIPWindow(bool isExit, double discount)
        {
            InitializeComponent();
            // A discount of 20 gives a price of 78 and the text 限时立减20元，仅需78元, while a discount of
            // 0 shows just 98元.
            price = VipPrice - discount;
            TbkPrice.Text = discount > 0 ? $"限时立减{discount}元，仅需{price}元" : $"{price}元";
            BtnShutdown.Visibility = isExit ? Visibility.Visible : Visibility.Collapsed;
            payStatusCallback = PayStatusCallback;
            Closed += (s, e) => MainWindow.main.MaskinVis.Visibility = Visibility.Collapsed;
        }

        private void BtnPay_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var inParam = JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    { "appid", LenovoPayHelpBase.AppId.ToString() },
                    { "mchId", LenovoPayHelpBase.MchId.ToString() },
                    { "deviceid", AssemblyInfoHelpBase.DeviceID },
                    { "price", price }
                });
                var outbuffer = new StringBuilder(1024);
                // Anything thrown by the call is logged to pay_log and shown as a failure message.
                // The payment status itself is handled in payStatusCallback.
                LenovoPayHelpBase.LYSDK_PayByDeviceID(new WindowInteropHelper(this).Handle, LenovoPayHelpBase.PrikeyByte, Encoding.UTF8.GetBytes(inParam), outbuffer, outbuffer.Capacity, payStatusCallback);
            }
            catch (Exception ex)
            {
                LogHelpBase.LogException(ex, "pay_log");
                MessageBox.Show("支付失败，请稍后重试。", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void PayStatusCallback(int status)
        {
            // Invoke runs the body on the window's own thread, which MessageBox, Close and the
            // main-window update need if the library calls back from another thread.
            Dispatcher.Invoke(new Action(() =>
            {
                if (status != PayStatusPaid)
                {
                    MessageBox.Show("未完成支付。", "提示", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                //支付成功后刷新会员信息
                var userConfig = AssemblyInfoHelpBase.UserConfig;
                // With no signed-in user or no server reply, the stored fields stay as they were,
                // yet the main window is still refreshed and this window is still closed.
                var user = userConfig == null ? null : AssemblyInfoHelpBase.GetUserInfo(userConfig.openid, userConfig.username, userConfig.logintype);
                if (user != null)
                {
                    // Copying into the existing UserConfig object changes it in place, so every
                    // holder of that reference sees the new membership state.
                    userConfig.isreg = user.isreg;
                    userConfig.expiretime = user.expiretime;
                }
                MainWindow.main.SetLoginUIViewItem();
                Close();
            }));
        }

        private void BtnShutdown_Click(object sender, RoutedEventArgs e)
        {
            // Only raises the event; the window itself stays open.
            ShutdownChange?.Invoke();
        }
    }
}
