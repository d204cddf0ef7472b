/*
 * Runs the recorder's main window. It reads the default microphone and speaker endpoints through
 * NAudio to fill the volume sliders and source options, starts a RecordingHelpBase when CbxPlay is
 * checked, and stops it when CbxPlay is unchecked. A one-second System.Timers timer marshals to
 * the dispatcher to advance the clock, redraw a scrolling waveform from the latest buffer the
 * recorder reports, and end non-member recordings after about a minute. Stopping runs on a
 * background task that converts the raw WAV with an ffmpeg process built from the format combo
 * boxes; a UI-thread continuation then settles on an output file and opens NormalUserWindow with
 * it. Membership state in AssemblyInfoHelpBase.UserConfig gates recording, closing and the login
 * and VIP dialogs, and the MaskinVis overlay is shown while those dialogs are up.
 */
using Newtonsoft.Json;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using SelneTor.HelpBase;
using SelneTor.MvvM.Models;
using SelneTor.MvvM.View.Logins;
using SelneTor.StaticForm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Messagebox = System.Windows.MessageBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using Timer = System.Timers.Timer;

namespace SelneTor
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set when CbxPlay_Checked refuses a recording, so the uncheck that follows returns early
        /// from CbxPlay_Unchecked instead of running the stop-and-convert path; that handler clears
        /// it again.
        /// </summary>
        public bool IsOpenVIPWindow = false;
        /// <summary>
        /// Option lists for the sample-rate, channel and quality or bitrate combo boxes.
        /// AudioFormatHelpBase.GetDCGSArray refills them whenever the output format changes, and
        /// StopRecordingConversion indexes them with the selected indexes when it builds the ffmpeg
        /// arguments.
        /// </summary>
        List<GlobalComboBox> _cylArray;
        List<GlobalComboBox> _sdArray;
        List<GlobalComboBox> _zlArray;
        WriteableBitmap waveformBitmap;
        /// <summary>
        /// Static handle to this window, assigned in the constructor so other code can reach it.
        /// </summary>
        public static MainWindow main;

        /// <summary>
        /// Created in CbxPlay_Checked only when null and set back to null by the stop task, so a
        /// non-null value means a capture is running or still finishing.
        /// </summary>
        HelpBase.RecordingHelpBase recording;
        //计时器
        public Timer timer;
        /// <summary>
        /// Counts the seconds spent converting after a stop. It is recreated on each stop and
        /// stopped by the success, failure and completion paths.
        /// </summary>
        public Timer timSpanStop;
        private TimeSpan timeSpanStopTicks = TimeSpan.Zero;
        /// <summary>
        /// Whole seconds shown on the conversion overlay; timeSpanStopTicks is the TimeSpan built
        /// from this value for formatting.
        /// </summary>
        private long timSpanStopTicks = 0;
        TimeSpan timeSpan = TimeSpan.Zero;
        /// <summary>
        /// Elapsed recording time in milliseconds. It starts at 1000 so the first tick shows
        /// 00:00:01; each tick builds the display from it and then adds 1000, and the stop task
        /// resets it to 1000.
        /// </summary>
        long timeSpanticks = 1000;
        /// <summary>
        /// Limit in milliseconds for non-members: 60 × 1000 = 60000. It is checked after the
        /// increment, so when the clock shows 00:01:00 the counter already reads 61000 and the
        /// recording is stopped.
        /// </summary>
        const long MaxTimeSpanticks= (long)((60*1000));//设置最大为一分钟

        //设置录音参数
        MvvM.Models.RecordingParametersModels recordingParameters = new MvvM.Models.RecordingParametersModels();

        //检测并设置默认音量大小
        MMDeviceEnumerator enumerator;
        /// <summary>
        /// Default render endpoint, whose master volume slider2 mirrors. DeviceUI disposes and
        /// replaces it, and it is disposed again when the window closes.
        /// </summary>
        MMDevice device;
        /// <summary>
        /// Default capture endpoint, mirrored by slider1 in the same way.
        /// </summary>
        MMDevice deviceCapture;
        /// <summary>
        /// Spinner animation looked up from the window resources on load. It runs while a recording
        /// is converted and stops when conversion ends or fails.
        /// </summary>
        Storyboard _rotateStoryboard;

        /// <summary>
        /// Raw WAV path returned by RecordingHelpBase.StopRecording. It is the ffmpeg input, is
        /// deleted after a successful conversion, and is copied to the save folder after a failure.
        /// </summary>
        string OutPutFile;
        /// <summary>
        /// Copy of the raw path taken before conversion. It becomes the file handed to
        /// NormalUserWindow when the converted file does not appear.
        /// </summary>
        string OutPutFile2;
        /// <summary>
        /// Full path of the converted file, built in StopRecordingConversion from the save folder,
        /// a timestamped name and the format's extension.
        /// </summary>
        string tempOutFilePath;
        /// <summary>
        /// Latest audio buffer reported by the recorder's DrawWaveformChange event. Each report
        /// replaces it, and the timer reads it to draw the waveform.
        /// </summary>
        byte[] AudioData;
        /// <summary>
        /// Current ffmpeg conversion process, kept public so other windows can reach it; the
        /// previous process is disposed before a new one starts.
        /// </summary>
        public Process ProcessFfmpeg;
        public int BytesRecorded = 0;

        /// <summary>
        /// Set to Recording when capture starts and back to Unknown after conversion finishes;
        /// closing and the shutdown button ask for confirmation only in the Recording state.
        /// </summary>
        public RecordingStateEnum RecordingState;

        public MainWindow()
        {
            InitializeComponent();
            main = this;
            enumerator = new MMDeviceEnumerator();
            // The Loaded, Closed and Closing handlers do device setup, cleanup and the
            // recording/membership gate respectively.
            this.Loaded += MainWindow_Loaded;
            this.Closed += MainWindow_Closed;
            this.Closing += MainWindow_Closing;
            // Only slider2 is wired in code here. The 0.001 tolerance in its handler keeps copies
            // of the device level back into the slider from being written to the device again.
            slider2.ValueChanged += Slider2_ValueChanged;
            // These checked states are the starting selections: both sources and the second bit
            // setting, which the radio handlers below turn into recordingParameters values.
            // DeviceUI may still change the source choice.
            Rad1.IsChecked = true;
            Rad5.IsChecked = true;
        }
        /// <summary>
        /// Maps the 0–100 slider onto the endpoint's 0–1 scalar, for example 65 becomes 0.65, and
        /// ticks the speaker mute box once the slider reaches 0.
        /// </summary>
        private void Slider2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (device != null)
            {
                float newVolume = (float)(slider2.Value / 100.0f);

                // 不相等时才调用
                if (Math.Abs(device.AudioEndpointVolume.MasterVolumeLevelScalar - newVolume) > 0.001)
                {
                    device.AudioEndpointVolume.MasterVolumeLevelScalar = newVolume;
                }

                CbxBoxspeaker.IsChecked = slider2.Value <= 0;
            }
        }

        /// <summary>
        /// Decides whether the window may close. While CbxPlay is checked during a recording, the
        /// user is asked first and the window never closes in that pass; otherwise the outcome
        /// depends on OpenVipGuid and membership, as below.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (RecordingState == RecordingStateEnum.Recording)
            {
                if (CbxPlay.IsChecked == true)
                {
                    MaskinVis.Visibility = Visibility.Visible;
                    MessageWindow messageWindow = new MessageWindow();
                    try
                    {
                        messageWindow.Owner = this;
                    }
                    catch { }
                    // A true result unchecks CbxPlay, which runs the stop-and-convert path.
                    // e.Cancel is set either way, so the user must close again after the recording
                    // is saved.
                    var isTrue = messageWindow.ShowDialog();
                    MaskinVis.Visibility = Visibility.Collapsed;
                    if (isTrue == true)
                    {
                        CbxPlay.IsChecked = false;
                    }
                    e.Cancel = true;
                    return;
                }
            }


            // With no OpenVipGuid, non-members see the VIP prompt, and members shut the
            // application down at once.
            if (string.IsNullOrWhiteSpace(SettingsDefaultHelpBase.OpenVipGuid))
            {
                if (AssemblyInfoHelpBase.UserConfig == null || AssemblyInfoHelpBase.UserConfig?.isreg != 1)
                {
                    MaskinVis.Visibility = Visibility.Visible;
                    var openVIP = new StaticForm.OpenVIPWindow(true, 58d);
                    // The prompt's shutdown event closes the prompt and ends the application; this
                    // is the only way out of the prompt that exits.
                    openVIP.ShutdownChange += () =>
                    {
                        openVIP?.Close();
                        Application.Current?.Shutdown();
                    };
                    // Closed fires while ShowDialog is still blocking inside this Closing handler.
                    // Setting e.Cancel here therefore keeps the main window open whenever the
                    // prompt is dismissed without shutting down.
                    openVIP.Closed += (s, ee) =>
                    {
                        MaskinVis.Visibility = Visibility.Collapsed;
                        e.Cancel = true;
                    };
                    openVIP.ShowDialog();
                    MaskinVis.Visibility = Visibility.Collapsed;
                }
                else
                {
                    Application.Current?.Shutdown();
                    return;
                }
            }
            else
            {
                // With an OpenVipGuid present, the login window is shown instead and e.Cancel is
                // left unset, so the close goes ahead after the dialog returns and the login UI is
                // refreshed.
                MaskinVis.Visibility = Visibility.Visible;
                var loginWindow = new LoginWindow();
                loginWindow.Owner = Application.Current?.MainWindow;
                loginWindow.ShowDialog();
                SetLoginUIViewItem();
                MaskinVis.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Releases both COM-backed endpoint objects before asking the application to shut down.
        /// </summary>
        private void MainWindow_Closed(object sender, EventArgs e)
        {
            device?.Dispose();
            deviceCapture?.Dispose();

            Application.Current?.Shutdown();
        }

        /// <summary>
        /// Runs the startup sequence: get a device id, read the audio devices, send a one-time
        /// report, refresh the stored user, load the format list and waveform cache, and show the
        /// default save path. Any exception is written to the error log rather than shown.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(AssemblyInfoHelpBase.DeviceID))
                {
                    // Pre-decrementing t from 5 gives four GetDeviceID attempts (t = 4, 3, 2, 1),
                    // each failure followed by a 500 ms sleep on the UI thread. A missing id
                    // therefore costs about two seconds before the error message appears.
                    int t = 5;
                    while ((t = t - 1) > 0)
                    {
                        var sdk_err = GetDeviceID();
                        if (sdk_err == 0)
                        {
                            break;
                        }
                        Thread.Sleep(500);
                    }
                    if (string.IsNullOrWhiteSpace(AssemblyInfoHelpBase.DeviceID))
                    {
                        Messagebox.Show("无法获取到设备的序号，请重新打开程序。", "系统提示", MessageBoxButton.OK, MessageBoxImage.Error);
                        Application.Current.Shutdown();
                    }
                }


                // The stop button starts disabled and is enabled only once a recording has
                // started.
                BtnBoxstop.IsEnabled = false;

                //初始化程序后获取录音和播放设备状态
                DeviceUI();

                // Runs once per configuration. When the OC entry has a value and the OCPost flag
                // is not "1", the report is posted and the flag written, so later starts skip it.
                if (AssemblyInfoHelpBase.ConfigurationIni.Read_ini("OCPost", "Node") != "1" && !string.IsNullOrWhiteSpace(AssemblyInfoHelpBase.ConfigurationIni.Read_ini("OC", "Node")))
                {
                    HttpHelper.Post360SEMOcpc();
                    AssemblyInfoHelpBase.ConfigurationIni.Write_ini("OCPost", "1", "Node");
                }

                if (AssemblyInfoHelpBase.UserConfig != null)
                {
                    // Re-fetches the stored user's record. A hit copies the current membership
                    // flag and expiry into the cached config; null means the account no longer
                    // exists, and the user is treated as logged out.
                    var user = AssemblyInfoHelpBase.GetUserInfo(AssemblyInfoHelpBase.UserConfig.openid, AssemblyInfoHelpBase.UserConfig.username, AssemblyInfoHelpBase.UserConfig.logintype);
                    if (user != null)
                    {
                        SettingsDefaultHelpBase.IsLogin = true;
                        AssemblyInfoHelpBase.UserConfig.isreg = user.isreg;
                        AssemblyInfoHelpBase.UserConfig.expiretime = user.expiretime;
                    }
                    else
                    {
                        //账号被删除了
                        SettingsDefaultHelpBase.IsLogin = false;
                    }
                    //设置登录界面信息
                    SetLoginUIViewItem();
                }

                // When an OpenVipGuid is present, the login flow opens at once by calling the
                // login button handler with null arguments, which it never reads.
                if (!string.IsNullOrWhiteSpace(SettingsDefaultHelpBase.OpenVipGuid))
                {
                    BtnLogin_Click(null, null);
                }


                _rotateStoryboard = (Storyboard)FindResource("RotateStoryboard");


                // Selecting index 0 sets the initial output format. CbxDCGS_SelectionChanged is
                // the code that fills the sample-rate, channel and quality boxes for a chosen
                // format.
                CbxDCGS.ItemsSource = AudioFormatHelpBase.DCGSArray;
                CbxDCGS.SelectedIndex = 0;

                // Fills the waveform cache with one zero per pixel column before any audio
                // arrives.
                InitWaveform();

                TbxFilePath.Text = AssemblyInfoHelpBase.OutDefaultPath;
            }
            catch (Exception ex)
            {
                LogHelpBase.LogException(ex, "error_log");
            }
        }

        //录音过程中使用动态绘制界面控件
        public void DeviceUI()
        {
            // Rereads the active capture and render endpoints, replaces the cached default
            // devices, refills the shared device lists, and enables or disables the source
            // options. It is called at load and by the refresh button. Any exception, such as an
            // endpoint query failing, is swallowed and leaves the controls as they were at that
            // point.
            try
            {
                // The same enumeration result is used both to choose whether a default device
                // exists and to fill InputDevicesArray below.
                var InputDevices = enumerator.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.Active);
                if (InputDevices.Count >= 1)
                {
                    // 获取默认输入设备（麦克风）
                    deviceCapture?.Dispose();
                    // The old endpoint is disposed first, because each GetDefaultAudioEndpoint
                    // call returns a new COM wrapper.
                    deviceCapture = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Multimedia);
                    slider1.Value = deviceCapture.AudioEndpointVolume.MasterVolumeLevelScalar * 100;
                }
                else
                {
                    //设置为静音
                    CbxMicrophone.IsChecked = true;
                }

                // Render endpoints follow the same steps as capture: enumerate the active ones,
                // replace the default, and copy its level into slider2.
                var OutputDevices = enumerator.EnumerateAudioEndPoints(DataFlow.Render, DeviceState.Active);
                if (OutputDevices.Count >= 1)
                {
                    // 获取默认输出设备（扬声器）
                    device?.Dispose();
                    device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
                    slider2.Value = device.AudioEndpointVolume.MasterVolumeLevelScalar * 100;
                }
                else
                {
                    CbxBoxspeaker.IsChecked = true;
                }

                // The shared lists are cleared and refilled on every call, so a refresh after
                // plugging or unplugging a device lists only the endpoints active now.
                AssemblyInfoHelpBase.InputDevicesArray.Clear();
                //列出所有麦克风设备
                foreach (var inputDevice in InputDevices)
                {
                    System.Console.WriteLine($"Input Device: {inputDevice.FriendlyName}");
                    AssemblyInfoHelpBase.InputDevicesArray.Add(inputDevice);
                }

                AssemblyInfoHelpBase.OutputDevicesArray.Clear();
                //列出所有扬声器设备
                foreach (var outputDevice in OutputDevices)
                {
                    System.Console.WriteLine($"Output Device: {outputDevice.FriendlyName}");
                    AssemblyInfoHelpBase.OutputDevicesArray.Add(outputDevice);
                }


                // With at least one microphone, the mic option is enabled and selected and the
                // slider is set to 100, which slider1_ValueChanged pushes to the endpoint as 1.0.
                // With none, the option and slider are disabled and zeroed.
                if (AssemblyInfoHelpBase.InputDevicesArray != null)
                {
                    if (AssemblyInfoHelpBase.InputDevicesArray?.Count > 0)
                    {
                        CbxMicrophone.IsChecked = true;
                        CbxMicrophone.IsEnabled = true;
                        slider1.IsEnabled = true;
                        slider1.Value = 100;
                        Rad2.IsChecked = true;
                        Rad2.IsEnabled = true;
                    }
                    else
                    {
                        CbxMicrophone.IsChecked = false;
                        CbxMicrophone.IsEnabled = false;
                        Rad2.IsChecked = false;
                        Rad2.IsEnabled = false;
                        slider1.Value = 0;
                        slider1.IsEnabled = false;
                    }
                }

                // Speakers follow the same rule; here the constructor-attached
                // Slider2_ValueChanged pushes the slider value to the render endpoint.
                if (AssemblyInfoHelpBase.OutputDevicesArray != null)
                {
                    if (AssemblyInfoHelpBase.OutputDevicesArray?.Count > 0)
                    {
                        CbxBoxspeaker.IsChecked = true;
                        CbxBoxspeaker.IsEnabled = true;
                        slider2.IsEnabled = true;
                        slider2.Value = 100;
                        Rad3.IsChecked = true;
                        Rad3.IsEnabled = true;
                    }
                    else
                    {
                        CbxBoxspeaker.IsChecked = false;
                        CbxBoxspeaker.IsEnabled = false;
                        slider2.IsEnabled = false;
                        slider2.Value = 0;
                        Rad3.IsChecked = false;
                        Rad3.IsEnabled = false;
                    }
                }

                // Both-sources mode needs a microphone and a speaker. If either option is
                // disabled, Rad1 is cleared and disabled; otherwise it is re-enabled and selected,
                // which overrides the Rad2 and Rad3 selections made just above.
                if (!Rad2.IsEnabled || !Rad3.IsEnabled)
                {
                    Rad1.IsChecked = false;
                    Rad1.IsEnabled = false;
                }
                else
                {
                    Rad1.IsEnabled = true;
                    Rad1.IsChecked = true;
                }
            }
            catch
            {
            }
        }

        //窗体拖动
        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Restoring from maximized first lets the drag move the normal-size window. DragMove
            // throws when the left button is not down, and the empty catch absorbs that.
            try
            {
                if (this.WindowState == WindowState.Maximized)
                { 
                    this.WindowState = WindowState.Normal;
                }
                this.DragMove();
            }
            catch
            {
            }
        }

        //后退标题栏事件
        private void BtnRunHome_Click(object sender, RoutedEventArgs e)
        {

        }
        //复制文本事件
        private void btnCopyText_Click(object sender, RoutedEventArgs e)
        {
            // Copies the open id shown in the account popup to the clipboard.
            Clipboard.SetText(TbkUserOpenId.Text);
        }

        private void Button_OpenVipVisClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The overlay goes up before the modal VIP dialog opens.
                MaskinVis.Visibility = Visibility.Visible;
                var openVIP = new OpenVIPWindow(0d);
                openVIP.ShowDialog();
            }
            catch { }
        }

        private void btnOutLogin_Click(object sender, RoutedEventArgs e)
        {
            // Stores an encrypted JSON config with a blank name, id and code and no membership,
            // keeping only the previous login type, so the next start has no user to restore.
            UserConfigHelperBase.SetUserData(EncryptionHelperBase.Encrypt(Newtonsoft.Json.JsonConvert.SerializeObject(new MvvM.Models.UserConfingModel { username = string.Empty, logintype = AssemblyInfoHelpBase.UserConfig?.logintype, openid = string.Empty, code = string.Empty, isreg = 0, expiretime = null })));
            OutLogin();
            popupVipInfo.IsOpen = false;
        }

        /// <summary>
        /// Clears the in-memory user and resets the login button's text, icon tag and VIP button.
        /// The stored config is left to the caller.
        /// </summary>
        private void OutLogin()
        {
            AssemblyInfoHelpBase.UserConfig = null;
            SettingsDefaultHelpBase.IsLogin = false;
            BtnLogin.Content = $"登录";
            BtnLogin.Tag = "pack://application:,,,/Images/NotLogin.png";
            BtnOpenVipVis.Visibility = Visibility.Visible;
        }

        private void BtnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void BtnMaximize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = this.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        /// <summary>
        /// Follows the same decision as MainWindow_Closing, but there is no close to cancel. A
        /// running recording only asks and returns, and members with no OpenVipGuid shut down.
        /// Every other case shows a dialog and leaves the window open unless that dialog ends the
        /// application.
        /// </summary>
        private void BtnShutdown_Click(object sender, RoutedEventArgs e)
        {
            if (RecordingState == RecordingStateEnum.Recording)
            {
                if (CbxPlay.IsChecked == true)
                {
                    MaskinVis.Visibility = Visibility.Visible;
                    MessageWindow messageWindow = new MessageWindow();
                    try
                    {
                        messageWindow.Owner = this;
                    }
                    catch { }
                    // A true result stops the recording through CbxPlay's uncheck; the window
                    // stays open either way.
                    var isTrue = messageWindow.ShowDialog();
                    MaskinVis.Visibility=Visibility.Collapsed;
                    if (isTrue==true)
                    {
                        CbxPlay.IsChecked = false;
                    }
                    return;
                }
            }

            // As in Closing, non-members see the VIP prompt, whose shutdown event is the only exit
            // from this branch.
            if (string.IsNullOrWhiteSpace(SettingsDefaultHelpBase.OpenVipGuid))
            {
                if (AssemblyInfoHelpBase.UserConfig == null || AssemblyInfoHelpBase.UserConfig?.isreg != 1)
                {
                    MaskinVis.Visibility = Visibility.Visible;
                    var openVIP = new StaticForm.OpenVIPWindow(true, 58d);
                    openVIP.ShutdownChange += () =>
                    {
                        openVIP?.Close();
                        Application.Current?.Shutdown();
                    };
                    openVIP.Closed += (s, ee) =>
                    {
                        MaskinVis.Visibility = Visibility.Collapsed;
                    };
                    openVIP.ShowDialog();
                    MaskinVis.Visibility = Visibility.Collapsed;
                }
                else
                {
                    Application.Current?.Shutdown();
                }
            }
            else
            {
                // The login path refreshes the account area after the dialog and leaves the window
                // open.
                MaskinVis.Visibility = Visibility.Visible;
                var loginWindow = new LoginWindow();
                loginWindow.Owner = Application.Current?.MainWindow;
                loginWindow.ShowDialog();
                SetLoginUIViewItem();
                MaskinVis.Visibility = Visibility.Collapsed;
            }
        }

        private void BtnAuthority_Click(object sender, RoutedEventArgs e)
        {
            // Opens the configured website through LinkHelperBase.
            LinkHelperBase.OpenLink(AssemblyInfoHelpBase.OfficialWebsite);
        }

        private void btnAI_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The AI popup follows the mouse: opened on enter, closed on leave.
            PopupAI.IsOpen = true;
        }

        private void btnAI_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PopupAI.IsOpen = false;
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LinkHelperBase.OpenLink(AssemblyInfoHelpBase.OfficialWebsite);
        }

        #region UI调节
        /// <summary>
        /// With an OpenVipGuid, the login dialog always opens. Otherwise it opens only when no user
        /// or open id is stored; a logged-in user instead toggles the membership popup, whose title
        /// and button text depend on isreg.
        /// </summary>
        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(SettingsDefaultHelpBase.OpenVipGuid))
            {
                MaskinVis.Visibility = Visibility.Visible;
                var loginWindow = new LoginWindow();
                loginWindow.Owner = Application.Current?.MainWindow;
                loginWindow.ShowDialog();
                SetLoginUIViewItem();
                MaskinVis.Visibility = Visibility.Collapsed;
            }
            else
            {
                //是否为空，或者openid为空
                if (AssemblyInfoHelpBase.UserConfig == null || string.IsNullOrWhiteSpace(AssemblyInfoHelpBase.UserConfig.openid))
                {
                    MaskinVis.Visibility = Visibility.Visible;
                    var loginWindow = new LoginWindow();
                    // This dialog gets no Owner, unlike the one in the OpenVipGuid branch above.
                    loginWindow.ShowDialog();
                    SetLoginUIViewItem();
                    MaskinVis.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // isreg 0 shows the join text and isreg 1 the renewal text; any other value
                    // leaves the popup text as it was last set.
                    if (AssemblyInfoHelpBase.UserConfig == null || AssemblyInfoHelpBase.UserConfig.isreg == 0)
                    {
                        tbxPopupTitme.Text = $"开通会员尊享特权";
                        btnPopupOpenVIP.Content = "开通会员";
                    }
                    else if (AssemblyInfoHelpBase.UserConfig?.isreg == 1)
                    {
                        tbxPopupTitme.Text = $"会员尊享特权";
                        btnPopupOpenVIP.Content = "续费";
                    }
                    // Toggling lets the same button both open and close the popup.
                    popupVipInfo.IsOpen = !popupVipInfo.IsOpen;
                }
            }
        }

        /// <summary>
        /// Mirrors the microphone slider into the capture endpoint as a 0–1 scalar, for example 80
        /// becomes 0.8, and ticks the mute box when the slider reaches 0.
        /// </summary>
        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            CbxMicrophone.IsChecked = slider1.Value <= 0;
            if (deviceCapture != null)
            {
                float newVolume = (float)(slider1.Value / 100.0f);

                // 不相等时才调用
                if (Math.Abs(deviceCapture.AudioEndpointVolume.MasterVolumeLevelScalar - newVolume) > 0.001)
                {
                    deviceCapture.AudioEndpointVolume.MasterVolumeLevelScalar = newVolume;
                }
            }
        }

        /// <summary>
        /// Same mapping for the speaker. Slider2_ValueChanged, attached in the constructor, does
        /// the same work; if both run for one change, the second finds the level already within
        /// 0.001 and skips the write.
        /// </summary>
        private void slider2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            CbxBoxspeaker.IsChecked = slider2.Value <= 0;
            if (device != null)
            {
                float newVolume = (float)(slider2.Value / 100.0f);

                // 不相等时才调用
                if (Math.Abs(device.AudioEndpointVolume.MasterVolumeLevelScalar - newVolume) > 0.001)
                {
                    device.AudioEndpointVolume.MasterVolumeLevelScalar = newVolume;
                }
            }
        }

        //声音静音
        private void CbxMicrophone_Checked(object sender, RoutedEventArgs e)
        {
            // Muting sets the slider to 0, which the value handler turns into a 0.0 endpoint
            // level.
            slider1.Value = 0;
        }

        private void CbxBoxspeaker_Checked(object sender, RoutedEventArgs e)
        {
            slider2.Value = 0;
        }

        /// <summary>
        /// Unmuting restores fixed levels: 50 for speakers and 80 for the microphone, not the level
        /// before muting.
        /// </summary>
        private void CbxBoxspeaker_Unchecked(object sender, RoutedEventArgs e)
        {
            slider2.Value = 50;
        }

        private void CbxMicrophone_Unchecked(object sender, RoutedEventArgs e)
        {
            slider1.Value = 80;
        }
        #endregion

        #region 录音
        /// <summary>
        /// Starts a recording. Non-members must accept NoVIPWindow first. Declining sets
        /// IsOpenVIPWindow and unchecks the box, and the uncheck handler then returns without
        /// converting anything.
        /// </summary>
        private void CbxPlay_Checked(object sender, RoutedEventArgs e)
        {
            //检查是否是会员或者为试用会员
            if (!IsVIP() && !NoVIPWindowShow())
            {
                IsOpenVIPWindow = true;
                CbxPlay.IsChecked = false;
                return;
            }


            //开始计时
            if (timer == null)
            {
                // The one-second timer is created only when none exists. System.Timers raises
                // Elapsed on a pool thread, so Timer_Elapsed marshals its UI work to the
                // dispatcher.
                timer = new Timer(1000);
                timer.Elapsed += Timer_Elapsed;
                timer.Start();
            }
            string speakerFilePath = null;
            string microphoneFilePath = null;

            // A capture already in progress is left alone, so a repeated check does not start a
            // second one.
            if (recording == null)
            {
                if (recordingParameters.IsRecordMicrophone)
                {
                    // Each source gets its own folder under the temp roaming path, named by the
                    // current second and holding microphone.wav. ReFileName picks another name if
                    // that file already exists, for example after a second start within the same
                    // second.
                    microphoneFilePath = System.IO.Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, "microphone", $"{DateTime.Now.ToString("yyyy-MM-dd HHmmss")}");
                    System.IO.Directory.CreateDirectory(microphoneFilePath);
                    microphoneFilePath = System.IO.Path.Combine(microphoneFilePath, $"microphone.wav");
                    if (System.IO.File.Exists(microphoneFilePath))
                    {
                        microphoneFilePath = FileHelpBase.ReFileName(microphoneFilePath);
                    }
                }
                if (recordingParameters.IsrecordSystem)
                {
                    // System sound uses the same layout under the speaker folder; a source that is
                    // not selected keeps a null path.
                    speakerFilePath = System.IO.Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, "speaker", $"{DateTime.Now.ToString("yyyy-MM-dd HHmmss")}");
                    System.IO.Directory.CreateDirectory(speakerFilePath);
                    speakerFilePath = System.IO.Path.Combine(speakerFilePath, $"speaker.wav");
                    if (System.IO.File.Exists(speakerFilePath))
                    {
                        speakerFilePath = FileHelpBase.ReFileName(speakerFilePath);
                    }
                }

                // Sample rate, bits and channels come from recordingParameters as set by the radio
                // handlers.
                recording = new RecordingHelpBase(recordingParameters.SampleRate, recordingParameters.Bits, recordingParameters.Channels);

                recording.StartRecording(recordingParameters.IsRecordMicrophone, recordingParameters.IsrecordSystem, speakerFilePath, microphoneFilePath);

                BtnBoxstop.IsEnabled = true;
                RecordingState = RecordingStateEnum.Recording;
                // The handler only stores the newest buffer; drawing happens on the timer tick.
                recording.DrawWaveformChange += Recording_DrawWaveformChange;
            }
            //测试绘制录音动态波形
            image.Visibility = Visibility.Collapsed;
        }

        private void Timer_Elapsed1(object sender, ElapsedEventArgs e)
        {
        }

        private void Recording_ErrorOpeningOutputFilesChange()
        {
        }

        private void Recording_SuccessfulConversionChange()
        {
        }

        /// <summary>
        /// Does the same clock, waveform and limit work as Timer_Elapsed, but directly on the
        /// calling thread.
        /// </summary>
        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            timeSpan = new TimeSpan(0, 0, 0, 0, (int)timeSpanticks);
            Tbktimer.Text = string.Format("{0:hh\\:mm\\:ss}", timeSpan);
            timeSpanticks += 1000;

            UpdateWaveform(AudioData);

            if (!IsVIP() && timeSpanticks > MaxTimeSpanticks)
            {
                CbxPlay.IsChecked = false;
            }
        }

        /// <summary>
        /// Called by the recorder with its latest buffer and byte count. Only references are
        /// stored, so the timer draws whichever buffer was reported last.
        /// </summary>
        private void Recording_DrawWaveformChange(byte[] e, int bytesRecorded)
        {
            AudioData = e;
            BytesRecorded = bytesRecorded;
        }

        /// <summary>
        /// Draws a buffer directly as waveformWidth columns, each showing the sample with the
        /// largest magnitude in its slice.
        /// </summary>
        private void DrawWaveform(byte[] audioData)
        {
            if (audioData == null || audioData.Length == 0)
            {
                return;
            }

            canvas.Children.Clear();

            // 计算每个样本的字节大小和样本数
            int numSamples = audioData.Length / bytesPerSample;

            // 计算画布的高度和缩放因子
            double halfHeight = 32767.0; // 16位音频样本的最大值

            // The theme brush falls back to blue when the resource is missing or is not a
            // SolidColorBrush.
            Brush ThemeBrush = Application.Current.FindResource("ThemeBrush") as SolidColorBrush ?? Brushes.Blue;

            // Slice size per column: 1,600 samples across 800 columns gives 2 samples per column.
            // With fewer samples than columns it is 1, and columns past the end get an empty slice
            // and draw a zero-height line.
            int samplesPerPixel = Math.Max(numSamples / waveformWidth, 1);

            for (int i = 0; i < waveformWidth; i++)
            {
                int startSample = i * samplesPerPixel;
                int endSample = Math.Min(startSample + samplesPerPixel, numSamples);

                // 找到这段数据中的最大值
                short maxSample = 0;
                for (int sample = startSample; sample < endSample; sample++)
                {
                    // Offsets step by bytesPerSample, 16, so a 16-bit value is read at every
                    // sixteenth byte.
                    short value = BitConverter.ToInt16(audioData, sample * bytesPerSample);
                    if (Math.Abs(value) > Math.Abs(maxSample))
                    {
                        maxSample = value;
                    }
                }

                // 计算波形的高度
                double audioValue = maxSample / halfHeight;
                // Normalizes against 32767 and maps to canvas y: 0 stays on the midline, +32767
                // reaches y = 0, and negative values go below the midline.
                double heightValue = waveformHeight / 2 - audioValue * (waveformHeight / 2);

                // 创建一条垂直线段并添加到画布上
                Line line = new Line
                {
                    X1 = waveformWidth - i,
                    Y1 = waveformHeight / 2,
                    X2 = waveformWidth - i,
                    Y2 = heightValue,
                    Stroke = ThemeBrush,
                    StrokeThickness = 1
                };
                canvas.Children.Add(line);
            }
        }
        #region 测试绘制录音动态波形

        /// <summary>
        /// Runs on a pool thread once per second and queues two dispatcher actions in order. The
        /// first updates and increments the clock; the second redraws and checks the non-member
        /// limit, so it sees the already-incremented counter.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // 要使用的UI线程:Dispatcher.Invoke（）;
            Tbktimer.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Built from milliseconds, for example 61000 gives 00:01:01. hh is the hours
                // component, so the display wraps after 24 hours.
                timeSpan = new TimeSpan(0, 0, 0, 0, (int)timeSpanticks);
                Tbktimer.Text = string.Format("{0:hh\\:mm\\:ss}", timeSpan);
                timeSpanticks += 1000;
            }));


            // 主线程中的代码
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // 在画布控件上绘制波形图
                UpdateWaveform(AudioData);

                // For non-members, unchecking CbxPlay here runs the normal stop path once the
                // counter passes 60000.
                if (!IsVIP() && timeSpanticks > MaxTimeSpanticks)
                {
                    CbxPlay.IsChecked = false;
                }
            }));
        }
        #endregion

        #endregion

        #region 点击结束录音事件
        //禁用复选框之变更播放状态 ：在MainWindow类别中定义的方法，用于停止所有声音源。
        private void CbxPlay_Unchecked(object sender, RoutedEventArgs e)
        {
            // The early return covers an uncheck caused by a refused start. Otherwise the clock
            // stops, a conversion-time counter and spinner appear, and a background task stops the
            // capture and runs the conversion. A UI-thread continuation then resets the waveform,
            // settles on an output file and opens NormalUserWindow with it.
            if(IsOpenVIPWindow)
            {
                IsOpenVIPWindow = false;
                return;
            }

            tbkMaskinVis.Text = "正在生成录音文件...";

            // Nulling the field lets the next CbxPlay_Checked create a fresh timer.
            timer?.Stop();
            timer = null;
            #region 进度条
            this.timSpanStopTicks = 0;
            this.timSpanStop?.Stop();
            // A new counter starts from 0 seconds on each stop. Invoke blocks the pool thread
            // until the overlay text is updated, for example to 00:00:05 after five ticks.
            timSpanStop = new System.Timers.Timer();
            timSpanStop.Interval = 1000;
            timSpanStop.Elapsed += (s, etimSpan) =>
            {
                tbkMaskinVis.Dispatcher.Invoke(new Action(() =>
                {
                    timeSpanStopTicks = new TimeSpan(0, 0, 0, (int)timSpanStopTicks, 0);
                    tbkMaskinVis.Text = $"正在生成录音文件...{string.Format("{0:hh\\:mm\\:ss}", timeSpanStopTicks)}";
                    timSpanStopTicks++;
                }));
            };
            timSpanStop.Start();
            #endregion
            MaskinVis.Visibility = Visibility.Visible;
            PATHLOADING.Visibility = Visibility.Visible;
            tbkMaskinVis.Visibility = Visibility.Visible;
            _rotateStoryboard?.Begin();

            Task.Factory
                .StartNew(() =>
                {
                    //录音结束获取音频数据
                    string outWavFile = null;
                    // StopRecording hands back the raw WAV path, which becomes OutPutFile and the
                    // ffmpeg input.
                    recording?.StopRecording(out outWavFile);
                    OutPutFile = outWavFile;
                    // Resetting the counter here, before conversion, means the next recording's
                    // clock starts at 00:00:01.
                    timeSpanticks = 1000;
                    recording = null;
                    // Runs on this background task and blocks it until ffmpeg exits, so the
                    // continuation below starts only after conversion has ended.
                    StopRecordingConversion();
                })
                .ContinueWith((t) =>
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {


                        //清空绘制的声音波形
                        waveformCache.Clear();
                        // Clearing and then re-running InitWaveform leaves 800 zeros, the same
                        // flat starting state as at load.
                        canvas.Children.Clear();
                        InitWaveform();

                        // Polls up to four times at 500 ms, about two seconds on the UI thread,
                        // for the converted file. If it never appears, the raw WAV path saved in
                        // OutPutFile2 is used instead.
                        int ics = 0;
                        while (!File.Exists(tempOutFilePath) && ics <= 3)
                        {
                            ics++;
                            Thread.Sleep(500);
                        }
                        if (!File.Exists(tempOutFilePath))
                        {
                            tempOutFilePath = OutPutFile2;
                        }

                        Console.WriteLine("OutPutFile:" + OutPutFile);

                        timSpanStop?.Stop();
                        timSpanStopTicks = 0;

                        // Marks the app as idle, so closing no longer asks about a recording.
                        RecordingState = RecordingStateEnum.Unknown;

                        image.Visibility = Visibility.Visible;

                        IsOpenVIPWindow = false;

                        BtnBoxstop.IsEnabled = false;
                        // The overlay stays up behind the result window; the close callback hides
                        // it directly only for members.
                        MaskinVis.Visibility = Visibility.Visible;
                        NormalUserWindow normalUserWindow = new NormalUserWindow(tempOutFilePath);
                        try
                        {
                            normalUserWindow.Owner = this;
                        }
                        catch { }

                        normalUserWindow.OpenVIPChange += () =>
                        {
                        };
                        // On close, a non-member sees NoVIPWindow, whose continue and shutdown
                        // paths hide the overlay, while members hide it here. Activate returns
                        // focus to this window after the modal dialog.
                        normalUserWindow.CloseVIPChange += () =>
                        {
                            //判断是否是会员
                            if (!IsVIP())
                            {
                                //显示没有
                                NoVIPWindowShow();
                            }
                            else
                            {
                                MaskinVis.Visibility = Visibility.Collapsed;
                            }
                            //ShowDialog表示显示提示框窗口，说明原来的窗口失去焦点，而添加线Activate（）方法强制获取焦点。
                            this.Activate();
                        };
                        normalUserWindow.ShowDialog();
                    }));
                });
        }

        /// <summary>
        /// 录制停止之后开始转换为音频文件
        /// </summary>
        void StopRecordingConversion()
        {
            // Builds the ffmpeg command line from the format, sample-rate, channel and quality
            // selections and runs it through DeriveAudioFFmpeg. It is called on the stop task, so
            // control values are read through the dispatcher. An exception before ffmpeg starts is
            // only logged, and the failure dialog is not shown.
            int DCGSSelectedIndex;
            int CYLSelectedIndex;
            int SDSelectedIndex;
            int ZLSelectedIndex;

            try
            {
                DCGSSelectedIndex = 0;
                CYLSelectedIndex = 0;
                SDSelectedIndex = 0;
                ZLSelectedIndex = 0;

                // Invoke blocks until the UI thread has copied the four indexes into the locals
                // captured by the lambda.
                Dispatcher.Invoke(new Action(() =>
                {
                    DCGSSelectedIndex = CbxDCGS.SelectedIndex;
                    CYLSelectedIndex = CbxCYL.SelectedIndex;
                    SDSelectedIndex = CbxSD.SelectedIndex;
                    ZLSelectedIndex = CbxZL.SelectedIndex;
                }));
                StringBuilder _arguments = new StringBuilder();

                // The raw WAV is the input. The arguments grow to a shape like -i "raw.wav" -ar R
                // -ac C -b:a Bk -y "out.ext".
                _arguments.Append($"-i \"{OutPutFile}\"");

                OutPutFile2 = OutPutFile;
                // The selected format entry's Note supplies both the output extension and the
                // choice of switches below, compared in upper case.
                var DCGS = AudioFormatHelpBase.DCGSArray[DCGSSelectedIndex];

                //cyl
                if (DCGS.Note.ToUpper() == "OGG")
                {
                    // Index 0 in the sample-rate list means no -ar switch; both branches add the
                    // selected entry's Contents in the same way.
                    if (CYLSelectedIndex > 0)
                    {
                        _arguments.Append($" -ar {_cylArray[CYLSelectedIndex].Contents}");
                    }
                }
                else
                {
                    if (CYLSelectedIndex > 0)
                    {
                        _arguments.Append($" -ar {_cylArray[CYLSelectedIndex].Contents}");
                    }
                }

                //sd
                if (SDSelectedIndex > 0)
                {
                    // Channels follow the same rule: index 0 adds nothing, and any other index
                    // adds -ac with the entry's Contents.
                    _arguments.Append($" -ac {_sdArray[SDSelectedIndex].Contents}");
                }

                //  压缩比
                if (DCGS.Note.ToUpper() == "OGG")
                {
                    // For OGG the quality entry becomes -q:a; an index of -1, meaning nothing is
                    // selected, skips it.
                    if (ZLSelectedIndex >= 0)
                    {
                        _arguments.Append($" -q:a {_zlArray[ZLSelectedIndex].Contents}");
                    }
                }
                else
                {
                    // WAV, AU, FLAC and AIFF get no bitrate. Other formats get -b:a with k
                    // appended when it is missing, so 128 becomes 128k.
                    if (DCGS.Note.ToUpper() != "WAV" && DCGS.Note.ToUpper() != "AU" && DCGS.Note.ToUpper() != "FLAC" && DCGS.Note.ToUpper() != "AIFF" && ZLSelectedIndex >= 0)
                    {
                        var zlCont = _zlArray[ZLSelectedIndex].Contents;
                        if (!zlCont.Contains("k"))
                        {
                            zlCont += "k";
                        }
                        _arguments.Append($" -b:a {zlCont}");
                    }
                }


                // M4R output is forced to AAC in an MP4 container.
                if (DCGS.Note.ToUpper() == "M4R")
                {
                    _arguments.Append($" -c:a aac -f mp4");
                }

                // The file name is 录音_ plus the current date and time to the second, with
                // underscores in the time part, and the format's extension in lower case.
                tempOutFilePath = $"录音_{DateTime.Now.ToString("yyyy-MM-dd HH_mm_ss")}.{DCGS.Note.ToLower()}";

                string selectPath = AssemblyInfoHelpBase.AudioSavePath;
                tempOutFilePath = System.IO.Path.Combine(selectPath, tempOutFilePath);
                // If the save folder can't be created, OutPutFile is repointed to a same-named
                // file under AudioSavePath; the -i argument appended earlier keeps the original
                // path.
                try
                {
                    if (!System.IO.Directory.Exists(selectPath))
                    {
                        System.IO.Directory.CreateDirectory(selectPath);
                    }
                }
                catch (Exception)
                {
                    var fileName = System.IO.Path.GetFileName(OutPutFile);
                    OutPutFile = System.IO.Path.Combine(AssemblyInfoHelpBase.AudioSavePath, fileName);
                }

                // -y lets ffmpeg overwrite an existing file of the same name.
                _arguments.Append($" -y \"{tempOutFilePath}\"");

                DeriveAudioFFmpeg(_arguments.ToString());

            }
            catch (Exception ex)
            {
                LogHelpBase.LogException(ex, "error_log");
            }
        }

        //加载ffmpeg
        public void DeriveAudioFFmpeg(string _arguments)
        {
            // Runs ffmpeg with the given arguments and blocks until it exits, judging success from
            // its output lines. The Exited handler then calls SuccessfulConversion or
            // ErrorOpeningOutputFilesChange, and on success a background loop removes the raw file
            // and the temp folders. The Successful flag starts true and is shared by both stream
            // handlers and the exit handler.
            bool Successful = true;
            try
            {
                // Output and error are redirected and read asynchronously as UTF-8 with no console
                // window; ffmpeg writes its progress and summary lines to standard error.
                ProcessStartInfo startInfo = new ProcessStartInfo()
                {
                    FileName = AssemblyInfoHelpBase.FfmpegPath,
                    Arguments = _arguments,
                    //--------
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    RedirectStandardInput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    // 确保输出流使用 UTF-8 编码
                    StandardOutputEncoding = Encoding.UTF8,
                    StandardErrorEncoding = Encoding.UTF8
                };

                // Any previous conversion process object is released before the field is replaced.
                ProcessFfmpeg?.Dispose();
                ProcessFfmpeg = new Process() { StartInfo = startInfo };

                // A line that contains lower-case "error" or the open-failure text, or that starts
                // with the failure text, clears Successful and kills ffmpeg. If the kill throws,
                // for example because the process has already exited, the exception is swallowed.
                ProcessFfmpeg.OutputDataReceived += (sender, e) =>
                {
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        Console.WriteLine(e.Data);
                        if (e.Data.Contains("error") || e.Data.Contains("Error opening output files") || e.Data.StartsWith("Conversion failed!"))
                        {
                            //失败任务
                            Successful = false;
                            try
                            {
                                ProcessFfmpeg.Kill();
                                return;
                            }
                            catch { }
                        }
                        //出现audio: video:0KiB audio:xxKiB 表示成功
                        if (e.Data.Contains("video:") || e.Data.Contains("audio:"))
                        {
                            // Summary lines such as video:0KiB audio:…KiB set the flag back to
                            // true, so whichever matching line arrives last decides the result.
                            Successful = true;
                        }
                    }
                };

                // Standard error gets the same checks as standard output.
                ProcessFfmpeg.ErrorDataReceived += (sender, e) =>
                {
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        Console.WriteLine(e.Data);
                        if (e.Data.Contains("error") || e.Data.Contains("Error opening output files") || e.Data.StartsWith("Conversion failed!"))
                        {
                            //失败任务
                            Console.WriteLine("错误啦！！！");
                            Successful = false;
                            try
                            {
                                ProcessFfmpeg.Kill();
                                return;
                            }
                            catch { }

                        }
                        //出现audio: video:0KiB audio:xxKiB 表示成功
                        if (e.Data.Contains("video:") || e.Data.Contains("audio:"))
                        {
                            Successful = true;
                        }
                    }
                };

                // EnableRaisingEvents is needed for Exited to fire; its handler runs on a pool
                // thread after the process ends.
                ProcessFfmpeg.EnableRaisingEvents = true;
                ProcessFfmpeg.Exited += (sender, e) =>
                {
                    if (Successful)
                    {
                        SuccessfulConversion();
                    }
                    else
                    {
                        ErrorOpeningOutputFilesChange();
                    }

                };
                // A false return from Start reports failure at once; the read and wait calls still
                // follow.
                if (!ProcessFfmpeg.Start()) ErrorOpeningOutputFilesChange();
                ProcessFfmpeg.BeginOutputReadLine();
                ProcessFfmpeg.BeginErrorReadLine();
                // Blocks the calling stop task until ffmpeg ends, which orders conversion before
                // the UI continuation in CbxPlay_Unchecked.
                ProcessFfmpeg.WaitForExit();



                if (Successful)
                {
                    //为成功的情况
                    Task.Factory.StartNew(() =>
                    {
                        // Retries every two seconds until one pass deletes the raw WAV and both
                        // temp source folders without an exception, for example while another
                        // handle still holds the file. A failed step restarts the pass from the
                        // raw file.
                        bool trs = true;
                        while (trs)
                        {
                            try
                            {
                                //删除原始文件
                                System.IO.File.Delete(OutPutFile);
                                trs = false;
                            }
                            catch
                            {
                                trs = true;
                                Thread.Sleep(2000);
                                continue;
                            }
                            try
                            {
                                //删除缓存文件
                                if (System.IO.Directory.Exists(System.IO.Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, "speaker")))
                                {
                                    System.IO.Directory.Delete(System.IO.Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, "speaker"), true);
                                }
                                trs = false;
                            }
                            catch
                            {
                                trs = true;
                                Thread.Sleep(2000);
                                continue;
                            }
                            try
                            {
                                //删除缓存文件
                                if (System.IO.Directory.Exists(System.IO.Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, "microphone")))
                                {
                                    System.IO.Directory.Delete(System.IO.Path.Combine(AssemblyInfoHelpBase.TEMPRoamingPath, "microphone"), true);
                                }
                                trs = false;
                            }
                            catch
                            {
                                trs = true;
                                Thread.Sleep(2000);
                                continue;
                            }
                        }
                    });
                }
            }
            catch (InvalidOperationException ex)
            {
                // Errors here go to a separate log name; the overlay is hidden and the failure
                // path then shows its warning.
                LogHelpBase.LogException(ex, "decompressionerror_log");
                Dispatcher.Invoke(new Action(() => MaskinVis.Visibility = Visibility.Collapsed));
                ErrorOpeningOutputFilesChange();
            }
            catch (Exception ex)
            {
                LogHelpBase.LogException(ex, "decompressionerror_log");
                Dispatcher.Invoke(new Action(() => MaskinVis.Visibility = Visibility.Collapsed));
                ErrorOpeningOutputFilesChange();
            }
        }
        //成功完成转换输出的音频文件：停止所有波形数据的输出=== 在窗口上绘制一个点的波形数据
        private void SuccessfulConversion()
        {
            // Called from the Exited handler on a pool thread. It stops the spinner and the
            // conversion counter and hides the loading text, leaving the overlay up for the result
            // window.
            try
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    _rotateStoryboard?.Stop();
                    timSpanStop?.Stop();
                    PATHLOADING.Visibility = Visibility.Collapsed;
                    tbkMaskinVis.Visibility = Visibility.Collapsed;
                }));
            }
            catch (Exception ex)
            {
                LogHelpBase.LogException(ex, "error_log");
            }
        }

        //输出ffmpeg转换文件名失败
        private void ErrorOpeningOutputFilesChange()
        {
            // Falls back to the raw recording. It stops the counter, then on a background task
            // makes sure ffmpeg has ended, copies the raw WAV into the save folder under a free
            // name, opens that folder, and shows a warning on the UI thread.
            timSpanStop?.Stop();

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // CloseMainWindow is tried first; a process still running after two seconds is
                    // terminated through the helper with exit code 0. Any exception here,
                    // including one from a missing process, is ignored.
                    if (!ProcessFfmpeg.HasExited)
                    {
                        ProcessFfmpeg.CloseMainWindow();
                        Thread.Sleep(2000);
                        if (!ProcessFfmpeg.HasExited)
                        {
                            AssemblyInfoHelpBase.TerminateProcess(ProcessFfmpeg.Handle, 0);
                        }
                    }
                }
                catch { }
                // ReFileName picks another name when a same-named file exists, because File.Copy
                // without the overwrite flag fails on an existing target.
                if (FileHelpBase.FileExists(OutPutFile))
                {
                    string fileName = System.IO.Path.GetFileName(OutPutFile);
                    string selectPath = AssemblyInfoHelpBase.AudioSavePath;
                    selectPath = System.IO.Path.Combine(selectPath, fileName);
                    if (System.IO.File.Exists(selectPath))
                    {
                        selectPath = FileHelpBase.ReFileName(selectPath);
                    }
                    System.IO.File.Copy(OutPutFile, selectPath);
                    FileHelpBase.OpenFolderProcessStart(selectPath);
                }

                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    _rotateStoryboard?.Stop();
                    PATHLOADING.Visibility = Visibility.Collapsed;
                    tbkMaskinVis.Visibility = Visibility.Collapsed;

                    // The message says the WAV was exported, matching the copy above when the raw
                    // file existed.
                    WarningMessageWindow warningMessageWindow = new WarningMessageWindow(WarningMessageType.Warning, "提示", "导出指定格式失败！", "已为您默认导出WAV格式。");
                    try
                    {
                        warningMessageWindow.Owner = this;
                    }
                    catch { }
                    warningMessageWindow.ShowDialog();

                    // The overlay is hidden only after the warning is dismissed.
                    MaskinVis.Visibility = Visibility.Collapsed;
                }));
            });
        }
        #endregion
        #region 刷新设备
        //重置默认设备
        private void btnRefreshDeviceUI_Click(object sender, RoutedEventArgs e)
        {
            // Rereads the endpoints and resets the source options, for example after a device is
            // plugged in.
            DeviceUI();
        }

        //录制声音控制
        private void Rad1_Checked(object sender, RoutedEventArgs e)
        {
            // Rad1 records both sources, Rad2 only the microphone and Rad3 only system sound;
            // these flags decide which temp files CbxPlay_Checked prepares.
            recordingParameters.IsRecordMicrophone = true;
            recordingParameters.IsrecordSystem = true;
        }

        private void Rad1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears both flags; only a Checked handler sets them again.
            recordingParameters.IsRecordMicrophone = false;
            recordingParameters.IsrecordSystem = false;
        }

        private void Rad2_Checked(object sender, RoutedEventArgs e)
        {
            recordingParameters.IsRecordMicrophone = true;
            recordingParameters.IsrecordSystem = false;
        }

        private void Rad3_Checked(object sender, RoutedEventArgs e)
        {
            recordingParameters.IsrecordSystem = true;
            recordingParameters.IsRecordMicrophone = false;
        }

        //录制比特选项
        private void Rad4_Checked(object sender, RoutedEventArgs e)
        {
            // Bits is passed as-is to the RecordingHelpBase constructor: 1 for Rad4, and 2 for
            // Rad5, which the constructor selects by default.
            recordingParameters.Bits = 1;
        }

        private void Rad5_Checked(object sender, RoutedEventArgs e)
        {
            recordingParameters.Bits = 2;
        }

        #endregion

        #region 切换类型
        //切换类型
        private void CbxDCGS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads the three option lists for the chosen format and picks default indexes by
            // format index. For example, index 0 selects sample-rate entry 8, the last channel
            // entry and the second-to-last quality entry, and index 10 selects entries 1, 1 and
            // the last.
            var si = CbxDCGS.SelectedIndex;
            int cylIndex = 0;
            int sdIndex = 0;
            int zlIndex = 0;
            // The lists are stored in the fields, so StopRecordingConversion indexes the same
            // lists the combo boxes show.
            AudioFormatHelpBase.GetDCGSArray(si, out _cylArray, out _sdArray, out _zlArray);
            // A format index not listed below keeps index 0 for all three boxes.
            switch (si)
            {
                case 0:
                    cylIndex = 8; sdIndex = _sdArray.Count - 1; zlIndex = _zlArray.Count - 2;
                    break;
                case 3:
                    cylIndex = 8; sdIndex = _sdArray.Count - 1; zlIndex = _zlArray.Count - 1;
                    break;
                case 1:
                case 2:
                case 4:
                case 12:
                    cylIndex = 8; sdIndex = 2; zlIndex = 0;
                    break;
                case 5:
                case 6:
                case 7:
                case 11:
                    cylIndex = 5; sdIndex = _sdArray.Count - 1; zlIndex = _zlArray.Count - 1;
                    break;
                case 8:
                    cylIndex = 5; sdIndex = 2; zlIndex = _zlArray.Count - 1;
                    break;
                case 9:
                    cylIndex = 2; sdIndex = 2; zlIndex = _zlArray.Count - 1;
                    break;
                case 10:
                    cylIndex = 1; sdIndex = 1; zlIndex = _zlArray.Count - 1;
                    break;
            }
            // Each box gets its new items before its index, so the index refers to the new list.
            CbxCYL.ItemsSource = _cylArray;
            CbxCYL.SelectedIndex = cylIndex;

            CbxSD.ItemsSource = _sdArray;
            CbxSD.SelectedIndex = sdIndex;

            CbxZL.ItemsSource = _zlArray;
            CbxZL.SelectedIndex = zlIndex;
        }

        //登录后设置登录的用户信息
        public void SetLoginUIViewItem()
        {
            // Fills the account area only when a config exists and the user is logged in;
            // otherwise nothing changes. It then checks the expiry through a server call and can
            // open the expiry and VIP dialogs modally.
            if (AssemblyInfoHelpBase.UserConfig != null && SettingsDefaultHelpBase.IsLogin)
            {
                var tagUserConfig = AssemblyInfoHelpBase.UserConfig;
                TbkUserName.Text = AssemblyInfoHelpBase.UserConfig.username;
                BtnLogin.Content = $"{AssemblyInfoHelpBase.UserConfig.username}";

                // isreg 1 shows the expiry, or 未购买 when it is null, in the VIP colour and hides
                // the join button. Any other value shows 未开通 and 无.
                if (tagUserConfig.isreg == 1)
                {
                    RunVipService.Text = $"已开通";
                    RunVipMaturityTime.Text = $"{tagUserConfig.expiretime?.ToString() ?? "未购买"}";
                    BtnOpenVipVis.Visibility = Visibility.Collapsed;
                    RunVipMaturityTime.Foreground = Application.Current.FindResource("VipBrush6") as Brush;
                }
                else
                {
                    RunVipService.Text = $"未开通";
                    RunVipMaturityTime.Text = $"无";
                    BtnOpenVipVis.Visibility = Visibility.Visible;
                    RunVipMaturityTime.Foreground = Application.Current.FindResource("FontMasterBrush") as Brush;
                }

                // Every branch loads the bundled UserHead image.
                if (AssemblyInfoHelpBase.UserConfig.logintype == "2")
                {
                    try
                    {
                        LoginImagePath.Source = new BitmapImage(new Uri("pack://application:,,,/Images/UserHead.png"));
                    }
                    catch
                    {
                        LoginImagePath.Source = new BitmapImage(new Uri("pack://application:,,,/Images/UserHead.png"));

                    }
                }
                else
                {
                    LoginImagePath.Source = new BitmapImage(new Uri("pack://application:,,,/Images/UserHead.png"));
                }


                // For login type "4", names of six or more characters are cut to their first five,
                // so a six-letter name shows only its first five letters.
                if (AssemblyInfoHelpBase.UserConfig.logintype == "4" && AssemblyInfoHelpBase.UserConfig.username.Length >= 6)
                {
                    BtnLogin.Content = $"{AssemblyInfoHelpBase.UserConfig.username.Substring(0, 5)}";
                }

                TbkUserOpenId.Text = tagUserConfig.openid;
                // The login button's Tag takes the avatar image source, replacing the pack-URI
                // string that OutLogin sets.
                BtnLogin.Tag = LoginImagePath.Source;

                // 判断过期时间
                if (tagUserConfig.expiretime != null)
                {
                    // The server is asked only when the stored expiry parses as a date. Any reply
                    // other than the sentinel string, compared in lower case, opens
                    // VIPExpiredWindow with that reply.
                    if (DateTime.TryParse(tagUserConfig.expiretime?.ToString(), out var dt))
                    {
                        var expireDat = HttpHelper.GetExpireDate(tagUserConfig.openid, AssemblyInfoHelpBase.Ptype);
                        if (expireDat.ToLower() != "pdf360_null")
                        {
                            MaskinVis.Visibility = Visibility.Visible;
                            VIPExpiredWindow vIPExpiredWindow = new VIPExpiredWindow(expireDat);
                            var isSure = vIPExpiredWindow.ShowDialog();
                            // Accepting opens the VIP window, whose close hides the overlay;
                            // declining hides it directly.
                            if (isSure == true)
                            {
                                var openVIPWindow = new OpenVIPWindow(0d);
                                openVIPWindow.Closed += (s, e) =>
                                {
                                    MaskinVis.Visibility = Visibility.Collapsed;
                                };
                                openVIPWindow.ShowDialog();
                            }
                            else
                            {
                                MaskinVis.Visibility = Visibility.Collapsed;
                            }
                        }
                    }

                }
            }
        }
        #endregion

        #region 辅助功能
        //停止播放点击
        private void CheckBoxstop_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the stop box unchecks CbxPlay, which runs the stop-and-convert path.
            CbxPlay.IsChecked = false;
        }
        #endregion

        #region 绘制录音动态波形
        /// <summary>
        /// Byte stride between waveform samples: numSamples is the byte count divided by 16, and
        /// each value is read at offset sample × 16.
        /// </summary>
        private int bytesPerSample = 16; //16为采样位数，那么样本值的最大值为65535
        /// <summary>
        /// Width sets both the cache length and the x range of the drawing.
        /// </summary>
        private int waveformWidth = 800; //默认音频画面的宽度
        /// <summary>
        /// Height 305 gives a midline of 152 after integer division.
        /// </summary>
        private int waveformHeight = 305; //默认音频画面的高度

        private void InitWaveform()
        {
            // The cache holds one value per column and is prefilled with zeros, so it starts full
            // and each new value pushes out the oldest.
            maxCacheSize = waveformWidth;
            waveformCache = new List<short>(new short[maxCacheSize]);
        }

        #endregion
        #region 录音实时绘制波形

        private List<short> waveformCache = new List<short>();

        private int maxCacheSize;

        /// <summary>
        /// Last non-silent peak, decayed toward zero while silence continues.
        /// </summary>
        double lastAmplitude = 0;
        /// <summary>
        /// Result of the latest silence check; when true, RedrawWaveform draws a single midline.
        /// </summary>
        bool isSilentNow = false;



        /// <summary>
        /// Appends points for the newest buffer to the rolling cache and redraws. A silent buffer
        /// adds one decaying point; otherwise each slice of about a fifth of the buffer adds its
        /// peak.
        /// </summary>
        private void UpdateWaveform(byte[] audioData)
        {
            if (audioData == null || audioData.Length == 0)
            {
                return;
            }

            // 检查当前数据是否是静音数据
            int numSamples = audioData.Length / bytesPerSample;

            bool isSilent = true;
            // A buffer counts as silent only when no sampled value exceeds 10 in magnitude; the
            // first louder value ends the scan.
            for (int sample = 0; sample < numSamples; sample++)
            {
                short value = BitConverter.ToInt16(audioData, sample * bytesPerSample);
                if (SafeAbs(value) > 10) // 一个阈值，根据实际情况进行调整
                {
                    isSilent = false;
                    break;
                }
            }
            isSilentNow = isSilent;
            if (isSilent)
            {
                // Decay example: 1000 becomes 800, 640 and 512 over three silent buffers, and
                // anything below 1 snaps to 0.
                lastAmplitude *= 0.8; // 每次减小 20%
                if (Math.Abs(lastAmplitude) < 1)
                {
                    lastAmplitude = 0;
                }

                waveformCache.Add((short)lastAmplitude);
                // 在缓存中更新静音时间内的样本
            }
            else
            {
                // Slicing into about five parts: 3200 bytes gives numSamples = 200 and
                // samplesPerPixel = 40, so five points. The break at the end of the data caps the
                // count, which stays between five and nine for five or more samples and is one per
                // sample below that.
                int samplesPerPixel = Math.Max(numSamples / 5, 1);

                for (int i = 0; i < waveformWidth; i++)
                {
                    int startSample = i * samplesPerPixel;

                    if (startSample >= numSamples)
                    {
                        break;
                    }

                    int endSample = Math.Min(startSample + samplesPerPixel, numSamples);

                    // 找到这段数据中的最大值
                    short maxSample = 0;
                    for (int sample = startSample; sample < endSample; sample++)
                    {
                        short value = BitConverter.ToInt16(audioData, sample * bytesPerSample);
                        if (SafeAbs(value) > SafeAbs(maxSample))
                        {
                            maxSample = value;
                        }
                    }
                    // The last slice's peak becomes lastAmplitude, the starting point of the decay
                    // if silence follows.
                    lastAmplitude = maxSample;
                    waveformCache.Add(maxSample);
                }
            }
            // Trims from the front, so the cache keeps the newest 800 values.
            while (waveformCache.Count > maxCacheSize)
            {
                waveformCache.RemoveAt(0);
            }
            RedrawWaveform();
        }

        /// <summary>
        /// Math.Abs throws OverflowException for short.MinValue (−32768), so that value is treated
        /// as 32767 instead.
        /// </summary>
        private int SafeAbs(short value)
        {
            if (value == short.MinValue)
            {
                return short.MaxValue;
            }
            return Math.Abs(value);
        }

        private void RedrawWaveform()
        {
            // Rebuilds the canvas on every call: one flat midline when the latest buffer was
            // silent, otherwise one vertical line per cached value.
            canvas.Children.Clear();

            double halfHeight = waveformHeight / 2;

            if (isSilentNow)
            {
                Line flatLine = new Line
                {
                    X1 = 0,
                    Y1 = halfHeight,
                    X2 = waveformWidth,
                    Y2 = halfHeight,
                    StrokeThickness = 1
                };

                flatLine.Stroke = Application.Current.FindResource("ThemeBrush") as SolidColorBrush;
                canvas.Children.Add(flatLine);
            }
            else
            {
                for (int i = 0; i < waveformCache.Count; i++)
                {
                    // Cache index 0 is the oldest value and lands at x = 800, so the newest is
                    // drawn furthest left. A value of 16384 gives about 0.5 and a line from y =
                    // 152 up to about y = 76.
                    var audioValue = waveformCache[i] / 32767.0;
                    var heightValue = halfHeight - audioValue * (waveformHeight / 2);

                    Line line = new Line
                    {
                        StrokeThickness = 1
                    };
                    line.Stroke = Application.Current.FindResource("ThemeBrush") as SolidColorBrush;
                    line.X1 = waveformWidth - i;
                    line.Y1 = halfHeight;
                    line.X2 = waveformWidth - i;
                    line.Y2 = heightValue;
                    canvas.Children.Add(line);

                    // 输出线段的坐标值
                    double[] coordinates = { line.X1, line.Y1, line.X2, line.Y2 };
                    // Writes each line's coordinates to the console, 800 entries per redraw when
                    // the cache is full.
                    Console.WriteLine(string.Join(",", coordinates));
                    Console.WriteLine($"-------------------------------");
                }
            }

        }

        #endregion

        #region 检查是否是会员或者会员到期查询
        //没有会员系统信息
        public bool NoVIPWindowShow()
        {
            // Shows NoVIPWindow modally. It returns true when the user chooses to continue or the
            // shutdown event fires, and false for the open-VIP choice, for a close with no event,
            // or when an exception is thrown.
            bool isTrue = false;
            try
            {
                MaskinVis.Visibility = Visibility.Visible;
                NoVIPWindow noVIPWindow = new NoVIPWindow();
                try
                {
                    noVIPWindow.Owner = this;
                }
                catch { }
                // The overlay is hidden in the continue and shutdown callbacks; the open-VIP path
                // leaves it up for whatever window follows.
                noVIPWindow.OnContinueToUseChange += () =>
                {
                    isTrue = true;
                    //关闭
                    MaskinVis.Visibility = Visibility.Collapsed;
                };
                noVIPWindow.OnOpenVIPChange += () =>
                {
                    isTrue = false;
                };
                noVIPWindow.ShutdownSysEven += () =>
                {
                    isTrue = true;
                    MaskinVis.Visibility = Visibility.Collapsed;
                };
                noVIPWindow.ShowDialog();
            }
            catch { }
            return isTrue;
        }

        //判断是否是会员
        public bool IsVIP()
        {
            // Any isreg of 1 or more counts as a member; with no config the result is false.
            return AssemblyInfoHelpBase.UserConfig != null && AssemblyInfoHelpBase.UserConfig?.isreg >= 1;
        }
        #endregion



        #region UI新增事件
        private void CbxPlay_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        #endregion

        private void BtnSelectFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Lets the user pick a save folder and accepts it only after creating and deleting
                // a probe file in it. A failed probe shows a permission warning and keeps the
                // previous path.
                var filepath = FileHelpBase.OpenFolder("选择一个保存录音文件夹");
                if (!string.IsNullOrWhiteSpace(filepath))
                {
                    try
                    {
                        if (!System.IO.Directory.Exists(filepath))
                        {
                            System.IO.Directory.CreateDirectory(filepath);
                        }
                        // The probe name is the current time down to milliseconds plus .txt,
                        // unlike the 录音_ names that recordings use.
                        var checkPath = System.IO.Path.Combine(filepath, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt");
                        File.Create(checkPath).Close();
                        File.Delete(checkPath);
                    }
                    catch (Exception)
                    {
                        MaskinVis.Visibility = Visibility.Visible;
                        WarningMessageWindow warningMessageWindow = new WarningMessageWindow(WarningMessageType.Warning, "权限提示", "该路径没有权限", "请选择其他路径，比如桌面。");
                        warningMessageWindow.ShowDialog();
                        MaskinVis.Visibility = Visibility.Collapsed;
                        return;
                    }


                    TbxFilePath.Text = filepath;
                    // AudioSavePath is where both the conversion and the failure copy write.
                    AssemblyInfoHelpBase.AudioSavePath = filepath;
                }
            }
            catch
            { }
        }

        private void BtnOpenFole_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the folder currently shown in the path box; failures are ignored.
                FileHelpBase.OpenFolderProcessStart(TbxFilePath.Text);
            }
            catch { }
        }

        private void BtnOutDefault_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Restores both the shown text and the save path to the default folder.
                TbxFilePath.Text = AssemblyInfoHelpBase.OutDefaultPath;
                AssemblyInfoHelpBase.AudioSavePath = AssemblyInfoHelpBase.OutDefaultPath;
            }
            catch { }
        }

        private void BtnBoxstop_Click(object sender, RoutedEventArgs e)
        {
            // Same effect as the stop box: unchecking CbxPlay stops and converts.
            CbxPlay.IsChecked = false;
        }

        //获取设备ID
        public int GetDeviceID()
        {
            // Asks the native SDK for this machine's device id, passing the payment helper's app
            // id, merchant id and key serialized as UTF-8 JSON. A zero status with returned text
            // stores the id in AssemblyInfoHelpBase.DeviceID. It returns the SDK status, or −1
            // when the call throws, for example when the DLL can't be loaded.
            try
            {
                var appInfo = new Dictionary<string, object>
                   {
                       { "appid", LenovoPayHelpBase.AppId.ToString() },
                       { "mchId", LenovoPayHelpBase.MchId.ToString() },
                       { "key", LenovoPayHelpBase.Prikey }
                   };
                var appInfoBytes = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(appInfo));
                // A 1024-character buffer and its length are passed, so the native side knows how
                // much it may write.
                int bufLen = 1024;
                var buffer = new StringBuilder(bufLen);

                int capacity = buffer.Capacity;
                int status = LYSDK_GetDeviceID(appInfoBytes, buffer, bufLen);
                if (status == 0 && buffer != null && buffer.Length > 0)
                {
                    AssemblyInfoHelpBase.DeviceID = buffer.ToString();
                }
                return status;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// StdCall with CharSet.Ansi marshals the StringBuilder as an ANSI character buffer and the
        /// byte array as raw bytes.
        /// </summary>
        [DllImport("LYSDK2.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int LYSDK_GetDeviceID(byte[] appInfo, StringBuilder outbuffer, int bufLen);
    }
}
