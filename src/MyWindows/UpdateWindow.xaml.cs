/*
 * Sends a chosen firmware file to the devices selected in the shared device table, and starts the
 * software self-update from the shared folder. The firmware is picked first; the update button
 * does nothing until firmware has been loaded. Devices are sent to one at a time by pointing UDP
 * at each IP before sending the packets. The main window shows the tally as "successes/attempts".
 */
using System.IO;
using System.Windows;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// UpdateWindow.xaml 的交互逻辑：设备固件升级，本软件从共享文件夹更新
    /// </summary>
    public partial class UpdateWindow : Window
    {
        /// <summary>
        /// Holds the whole .bin file in memory. It stays null until a file is picked.
        /// </summary>
        private byte[] firmware = null;
        public UpdateWindow()
        {
            InitializeComponent();
            dg_units.ItemsSource = MainWindow.main_Table.Main_DeivesData;
        }
        //选择固件文件
        private void bt_file_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "(*.bin)|*.bin";
            if (dialog.ShowDialog() != true) return;
            // The file is read in full now. Later updates reuse these bytes even if the file
            // changes on disk.
            firmware = File.ReadAllBytes(dialog.FileName);
            tb_file.Text = Path.GetFileName(dialog.FileName);
        }
        /// <summary>
        /// 固件逐台分包发给选中的在线设备；版本低于本软件的设备先询问
        /// </summary>
        private void bt_update_Click(object sender, RoutedEventArgs e)
        {
            if (firmware == null) return;
            // Copies the selection into an array so the loop works on a snapshot of the chosen
            // rows.
            Device_Info[] devices = new Device_Info[dg_units.SelectedItems.Count];
            dg_units.SelectedItems.CopyTo(devices, 0);
            int num = 0;
            int okNum = 0;
            // Disabling the window stops a second update click or a selection change while the
            // loop runs.
            IsEnabled = false;
            foreach (Device_Info device_Info in devices)
            {
                if (!device_Info.Online) continue;
                // Each older device asks its own question. Declining skips that device, and it is
                // not counted in num.
                if (device_Info.V_num < Basic.PC_VN && !TipTools.showFirmwareVersionTip_ask()) continue;
                num++;
                // The send target must be set before sendPackets, because packets go to whatever
                // IP was last set.
                UDP.setSendIP(device_Info.IP);
                if (Mirror_DataWindow.sendPackets(Gongneng.Update_code, firmware, pb))
                    okNum++;
            }
            IsEnabled = true;
            // No tip appears when no device was attempted. Example: 3 of 4 succeeded gives icon 1
            // and "3/4"; 4 of 4 gives icon 2.
            if (num > 0)
                MainWindow.TipMessage(okNum == num ? 2 : 1, okNum + "/" + num);
        }
        //本软件更新：连上共享文件夹，拷贝新版本后询问是否重启
        private void bt_software_Click(object sender, RoutedEventArgs e)
        {
            if (SharedFolderTool.ConnectToSharedFolder())
                SharedFolderTool.UpdateApplication(Owner as MainWindow);
            else
                MainWindow.TipMessage(1, (string)FindResource("failure"));
        }
    }
}
