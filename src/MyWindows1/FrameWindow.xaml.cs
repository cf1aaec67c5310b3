/*
 * One window class serves three modal views: a multi-device power and mute panel, language and
 * theme settings, and dynamic-EQ editors. Each show method sets the title, makes its own panel
 * visible, sets the owner and calls ShowDialog, so a fresh instance is needed for each view. The
 * DEQ views build their controls in code, bound to the live DEQ objects, and ask the device for
 * current values, which arrive in the same objects.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// FrameWindow.xaml 的交互逻辑：通用控制、软件设置、动态EQ
    /// </summary>
    public partial class FrameWindow : Window
    {
        public FrameWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 通用控制，列出主界面的所有设备
        /// </summary>
        public void showUniversalControlPage(Main_Table main_Table)
        {
            Title = "General";
            // The grid shares the main table's collection, so any selection in it applies to the
            // live devices.
            dg_units.ItemsSource = main_Table.Main_DeivesData;
            dp_universal.Visibility = Visibility.Visible;
            MainWindow.setOwner(this);
            ShowDialog();
        }
        /// <summary>
        /// 软件设置：语言、主题，关闭软件时保存
        /// </summary>
        public void showAppSetPage()
        {
            Title = "Settings";
            // Language and Theme are stored from 1, so 1 maps to the first combo entry. Setting
            // these also raises cb_set_SelectionChanged, which writes back the same value.
            cb_language.SelectedIndex = QuanJu.Basic1.Language - 1;
            cb_theme.SelectedIndex = QuanJu.Basic1.Theme - 1;
            gd_appSet.Visibility = Visibility.Visible;
            MainWindow.setOwner(this);
            ShowDialog();
        }
        /// <summary>
        /// 输入通道的动态EQ，ch从1开始
        /// </summary>
        public void ShowDEQ_IAG(int ch)
        {
            DEQ_CH deq = null;
            // Only 1–8 are handled. Any other ch leaves deq null, and the window is never shown.
            switch (ch)
            {
                case 1: deq = QuanJu.CH1_DEQ; break;
                case 2: deq = QuanJu.CH2_DEQ; break;
                case 3: deq = QuanJu.CH3_DEQ; break;
                case 4: deq = QuanJu.CH4_DEQ; break;
                case 5: deq = QuanJu.CH5_DEQ; break;
                case 6: deq = QuanJu.CH6_DEQ; break;
                case 7: deq = QuanJu.CH7_DEQ; break;
                case 8: deq = QuanJu.CH8_DEQ; break;
            }
            if (deq == null) return;
            Title = "DEQ IN" + ch;
            // The input DEQ gets one group with a bypass checkbox and the listed parameter boxes.
            addDEQItems(Title, deq, "isByPass", "Threshold", "Knee", "AttackTime", "HoldTime", "ReleaseTime", "Expander", "compressor");
            //读取设备当前的动态EQ，回复由RD_All.setDEQ填入
            UDP.SendStruct(Gongneng.DEQ_code, Responsed.Read, (byte)(ch - 1), in_out_flag.in_flag, 0, null);
            sv_DEQ.Visibility = Visibility.Visible;
            MainWindow.setOwner(this);
            ShowDialog();
        }
        /// <summary>
        /// 输出通道的动态EQ（4段），ch从1开始
        /// </summary>
        public void ShowDEQ_MIDARA(int ch)
        {
            // ch is 1-based here and is converted to the 0-based index of the output.
            Channels_out ch_out = Clipboard.getCHOutput(ch - 1);
            if (ch_out == null) return;
            DEQ_Out deq = ch_out.DEQData;
            Title = "DEQ OUT" + ch;
            addDEQItems(Title, deq, "ByPass", "LowHz", "MidHz", "HighHz");
            // The band groups pass null for bypass, so only the top group has a bypass checkbox.
            addDEQItems("Band1", deq.DEQ_Band1, null, "AttackTime", "HoldTime", "ReleaseTime", "Knee", "P1Value", "P2Value", "P3Value", "P4Value");
            addDEQItems("Band2", deq.DEQ_Band2, null, "AttackTime", "HoldTime", "ReleaseTime", "Knee", "P1Value", "P2Value", "P3Value", "P4Value");
            addDEQItems("Band3", deq.DEQ_Band3, null, "AttackTime", "HoldTime", "ReleaseTime", "Knee", "P1Value", "P2Value", "P3Value", "P4Value");
            addDEQItems("Band4", deq.DEQ_Band4, null, "AttackTime", "HoldTime", "ReleaseTime", "Knee", "P1Value", "P2Value", "P3Value", "P4Value");
            UDP.SendStruct(Gongneng.DEQ_code, Responsed.Read, (byte)(ch - 1), in_out_flag.Out, 0, null);
            sv_DEQ.Visibility = Visibility.Visible;
            MainWindow.setOwner(this);
            ShowDialog();
        }
        /// <summary>
        /// 一组动态EQ参数：bypass一个勾选框，其余每项一个输入框，都双向绑定到source
        /// </summary>
        private void addDEQItems(string title, object source, string bypass, params string[] names)
        {
            StackPanel sp = new StackPanel();
            if (bypass != null)
            {
                CheckBox cb = new CheckBox() { Content = bypass, Margin = new Thickness(3) };
                // IsChecked and TextBox.Text bind two-way by default, so edits go straight into
                // the DEQ object. Text is committed when the box loses focus.
                cb.SetBinding(CheckBox.IsCheckedProperty, new Binding(bypass) { Source = source });
                sp.Children.Add(cb);
            }
            foreach (string name in names)
            {
                DockPanel dp = new DockPanel() { Margin = new Thickness(3) };
                dp.Children.Add(new TextBlock() { Text = name, Width = 90 });
                TextBox tb = new TextBox() { Width = 70 };
                tb.SetBinding(TextBox.TextProperty, new Binding(name) { Source = source });
                dp.Children.Add(tb);
                sp.Children.Add(dp);
            }
            // Each call appends one group. The groups build up in the order the calls are made.
            wp_DEQ.Children.Add(new GroupBox() { Header = title, Content = sp, Margin = new Thickness(5) });
        }
        private void cb_set_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // An index of −1, meaning no selection, is ignored so the stored value is never set to
            // 0.
            if (cb.SelectedIndex < 0) return;
            //切换资源字典，在Basic的属性回调中完成
            if (cb == cb_language)
                QuanJu.Basic1.Language = cb.SelectedIndex + 1;
            else
                QuanJu.Basic1.Theme = cb.SelectedIndex + 1;
        }
        private void bt_universal_Click(object sender, RoutedEventArgs e)
        {
            // The button Tag picks the action: "on", "standby", "mute", or any other tag, which
            // unmutes.
            string tag = (sender as Button).Tag.ToString();
            foreach (Device_Info device_Info in dg_units.SelectedItems)
            {
                if (!device_Info.Online) continue;
                // The target IP is switched for each device, so every send below goes to that
                // device only.
                UDP.setSendIP(device_Info.IP);
                switch (tag)
                {
                    case "on":
                    case "standby":
                        //0x01开机，0x00待机
                        Standby_data standby = new Standby_data() { Standby = tag == "on" ? (byte)0x01 : (byte)0x00 };
                        UDP.SendStruct(Gongneng.STANDBY, Responsed.Response, 0, in_out_flag.NOT_FLAG_INTOROUT, 0, standby);
                        break;
                    default:
                        //所有输出通道，0为静音
                        mute_data mute = new mute_data() { mute = tag == "mute" ? (byte)0x00 : (byte)0x01 };
                        // Sends one command for each output channel, from 0 to OutputTD − 1. A
                        // device with OutputTD of 0 gets nothing.
                        for (int i = 0; i < device_Info.OutputTD; i++)
                            UDP.SendStruct(Gongneng.muteCH, (byte)i, in_out_flag.Out, mute);
                        break;
                }
            }
        }
    }
}
