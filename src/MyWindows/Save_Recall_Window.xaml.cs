/*
 * Saves the device's current settings as a numbered scene under a user-given name, sending the
 * request over UDP and updating the local name list.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// 场景保存：选编号、输入名称，把设备当前设置保存到该场景
    /// </summary>
    public partial class Save_Recall_Window : Window
    {
        public Save_Recall_Window()
        {
            InitializeComponent();
        }

        /// <summary>
        /// num 为默认选中的场景编号(从1开始)，count 为场景个数
        /// </summary>
        public void showSave(int num, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Names is zero-based, so scene n is shown from Names[n - 1], and it must hold at
                // least count entries.
                cb_num.Items.Add((i + 1) + "  " + QuanJu.SaveNames.Names[i]);
            }
            cb_num.SelectedIndex = num - 1;
            ShowDialog();
        }

        private void cb_num_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cb_num.SelectedIndex < 0) return;
            tb_name.Text = QuanJu.SaveNames.Names[cb_num.SelectedIndex];
        }

        private void bt_ok_Click(object sender, RoutedEventArgs e)
        {
            if (cb_num.SelectedIndex < 0) return;
            int num = cb_num.SelectedIndex + 1;
            string name = tb_name.Text;
            // 名称最多32字节，超出的从末尾去掉，不足补0
            byte[] nameB = Encoding.Default.GetBytes(name);
            // Trimming whole characters keeps every remaining character intact. A name longer than
            // 32 bytes loses trailing characters until it fits.
            while (nameB.Length > 32)
            {
                name = name.Remove(name.Length - 1);
                nameB = Encoding.Default.GetBytes(name);
            }
            // The name is padded with zeros to exactly 32 bytes; for example, a 10-byte name gets
            // 22 zero bytes.
            UDP.SendStruct(Gongneng.Save_Recall, Responsed.Write, 0, in_out_flag.device, num, UDP_tool.byteMerger(nameB, new byte[32 - nameB.Length]));
            QuanJu.SaveNames.setSaveName(num, name);
            DialogResult = true;
        }
    }
}
