/*
 * Reads and writes the serial-number table entry of a device chosen from the main device list: its
 * serial number and remote server IP and port. A read clears QuanJu.SNumber_table, sends a
 * request, polls until a reply fills the table, then shows its first entry. A write packs the
 * fields into a Remote_server_struct and waits for an acknowledgement.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// SerialNumber_Window.xaml 的交互逻辑：读写设备的序列号表项（序列号、远程服务器地址）
    /// </summary>
    public partial class SerialNumber_Window : Window
    {
        public SerialNumber_Window()
        {
            InitializeComponent();
            dg_units.ItemsSource = MainWindow.main_Table.Main_DeivesData;
        }
        private void dg_units_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing on every selection change keeps values read from one device from being
            // written to another.
            tb_sn.Text = "";
            tb_ip.Text = "";
            tb_port.Text = "";
        }
        /// <summary>
        /// 读取选中设备的表项，回复由RD_All.setSN_table放入QuanJu.SNumber_table
        /// </summary>
        private void bt_read_Click(object sender, RoutedEventArgs e)
        {
            Device_Info device_Info = dg_units.SelectedItem as Device_Info;
            // A missing selection or an offline device is ignored without a message.
            if (device_Info == null || !device_Info.Online) return;
            // The table is emptied first because a non-empty table is what ends the wait.
            QuanJu.SNumber_table.Items.Clear();
            UDP.setSendIP(device_Info.IP);
            UDP.SendStruct(Gongneng.SN_table, Responsed.Read, 0, in_out_flag.NOT_FLAG_INTOROUT, 0, null);
            //最多等1秒
            for (int i = 0; i < 50 && QuanJu.SNumber_table.Items.Count == 0; i++)
                MainWindow.Sleep(20);
            if (QuanJu.SNumber_table.Items.Count == 0)
            {
                MainWindow.TipMessage(1, (string)FindResource("Read_failure"));
                return;
            }
            Remote_server_struct rs = QuanJu.SNumber_table.Items[0];
            tb_sn.Text = Clipboard.BytestoString(rs.Serial_Number);
            // The stored address bytes are shown in dotted form.
            tb_ip.Text = new IPAddress(rs.IP).ToString();
            tb_port.Text = rs.Port + "";
        }
        /// <summary>
        /// 写入选中设备：设备名、序列号、服务器IP和端口
        /// </summary>
        private void bt_write_Click(object sender, RoutedEventArgs e)
        {
            Device_Info device_Info = dg_units.SelectedItem as Device_Info;
            if (device_Info == null || !device_Info.Online) return;
            IPAddress ip;
            int port;
            // Only IPv4 is accepted, so GetAddressBytes yields four bytes.
            if (!IPAddress.TryParse(tb_ip.Text, out ip) || ip.AddressFamily != AddressFamily.InterNetwork || !Int32.TryParse(tb_port.Text, out port))
            {
                MainWindow.TipMessage(1, (string)FindResource("failure"));
                return;
            }
            Remote_server_struct rs = new Remote_server_struct();
            // The device's AutoName goes into the name field of the record.
            rs.Machine_Dname = getBytes32(device_Info.AutoName);
            rs.Serial_Number = getBytes32(tb_sn.Text);
            rs.IP = ip.GetAddressBytes();
            rs.Port = port;
            UDP.setSendIP(device_Info.IP);
            // Cleared first so that only the reply to this write counts as success.
            UDP.isSendSuccess = false;
            UDP.SendStruct(Gongneng.SN_table, Responsed.Write, 0, in_out_flag.NOT_FLAG_INTOROUT, 0, rs);
            UDP_tool.waitSendSuccess(2);
            MainWindow.TipMessage(UDP.isSendSuccess ? 2 : 1, (string)FindResource(UDP.isSendSuccess ? "successfully" : "failure"));
        }
        //字符串转32字节，多出的截掉，不足补0
        private static byte[] getBytes32(string s)
        {
            byte[] bytes = new byte[32];
            byte[] b = Encoding.Default.GetBytes(s);
            // For example, a 3-byte string becomes those 3 bytes and 29 zeros, and a 40-byte one
            // keeps only its first 32.
            Array.Copy(b, bytes, Math.Min(32, b.Length));
            return bytes;
        }
    }
}
