/*
 * Reads a device's mirror data into an .ios file, or writes such a file back to it, over UDP to
 * the window's IP. A read sends one request, then polls progress counters in QuanJu that received
 * packets update. It ends when IOS_Step reaches the finish marker or when no packet arrives for
 * about two seconds. A write goes through sendPackets, which splits the file into 2048-byte
 * packets and waits for an acknowledgement after each.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Mirror_DataWindow.xaml 的交互逻辑：读取设备的镜像数据存成文件，或把文件写回设备
    /// </summary>
    public partial class Mirror_DataWindow : Window
    {
        //RD_All.setIOS_data收完整且长度正确时的标志
        private const int IOS_Finish = 4804435;
        private string IP = "";
        private string FileName = "";
        public Mirror_DataWindow()
        {
            InitializeComponent();
        }
        public void init(string IP, string AutoName, string FlowNum)
        {
            // init must run before the buttons are used, since both send to this IP and a read
            // saves under FileName.
            this.IP = IP;
            Title = AutoName;
            tb_name.Text = AutoName + "  " + IP;
            //文件名带上流程号，写回时便于认出机型
            FileName = AutoName + "_" + FlowNum;
        }
        private void bt_read_Click(object sender, RoutedEventArgs e)
        {
            IsEnabled = false;
            // Clearing the shared buffer and counters first keeps a previous transfer from being
            // taken as finished.
            QuanJu.IOS_Data = null;
            QuanJu.IOS_Step = 0;
            QuanJu.IOS_MaxStep = 0;
            UDP.setSendIP(IP);
            UDP.SendStruct(Gongneng.IOS_data, Responsed.Read, 0, in_out_flag.NOT_FLAG_INTOROUT, 0, null);
            //每收到一包重新计时，2秒收不到下一包即失败
            int step = 0;
            int wait = 0;
            // wait counts 20 ms polls without a new step. For example, step 3 of an IOS_MaxStep of
            // 12 shows 25%.
            while (QuanJu.IOS_Step != IOS_Finish && wait < 100)
            {
                MainWindow.Sleep(20);
                if (QuanJu.IOS_Step != step)
                {
                    step = QuanJu.IOS_Step;
                    wait = 0;
                    if (QuanJu.IOS_MaxStep > 0)
                        pb.Value = step * 100.0 / QuanJu.IOS_MaxStep;
                }
                else wait++;
            }
            IsEnabled = true;
            if (QuanJu.IOS_Step == IOS_Finish)
            {
                pb.Value = 100;
                Clipboard.Savedata_Stream(QuanJu.IOS_Data, "ios", "(*.ios)|*.ios", FileName);
            }
            else
            {
                MainWindow.TipMessage(1, (string)FindResource("Read_failure"));
            }
        }
        private void bt_write_Click(object sender, RoutedEventArgs e)
        {
            byte[] data = Clipboard.Opendata_Stream("(*.ios)|*.ios");
            if (data == null) return;
            IsEnabled = false;
            UDP.setSendIP(IP);
            bool isOk = sendPackets(Gongneng.IOS_data, data, pb);
            IsEnabled = true;
            MainWindow.TipMessage(isOk ? 2 : 1, (string)FindResource(isOk ? "successfully" : "failure"));
        }
        /// <summary>
        /// 分包发送到当前发送IP：每包2048字节，step_count从1开始，最后一包packets_lenth为实际长度；
        /// 每包等应答，没有应答即停止并返回false
        /// </summary>
        public static bool sendPackets(Gongneng gongneng, byte[] data, ProgressBar pb)
        {
            // Rounds up: 5000 bytes give 3 packets of 2048, 2048 and 904 bytes. Empty data gives 0
            // packets and returns true.
            int sum = (data.Length + 2047) / 2048;
            for (int i = 0; i < sum; i++)
            {
                IOS_send_data ios = new IOS_send_data();
                ios.sum_packets_count = sum;
                ios.step_count = i + 1;
                ios.packets_lenth = Math.Min(2048, data.Length - i * 2048);
                // send_data is always 2048 bytes, so the last packet is zero-padded after
                // packets_lenth.
                ios.send_data = new byte[2048];
                Array.Copy(data, i * 2048, ios.send_data, 0, ios.packets_lenth);
                // Cleared before each send so that only an acknowledgement of this packet counts.
                UDP.isSendSuccess = false;
                UDP.SendStruct(gongneng, Responsed.Write, 0, in_out_flag.NOT_FLAG_INTOROUT, 0, ios);
                UDP_tool.waitSendSuccess(2);
                if (!UDP.isSendSuccess)
                    return false;
                pb.Value = (i + 1) * 100.0 / sum;
            }
            return true;
        }
    }
}
