/*
 * Lets the user pick a listed device and add a virtual copy of it. Choosing a row fills the name
 * box with that row's AutoName. The add button builds a new Device_Info that copies the selected
 * row's model, channel, flow and version fields. The copy gets a MAC of "MAC" plus the current
 * tick count, the shared virtual IP, and Online set to true. It is then handed to
 * MainWindow.VDevicesTable, and a success tip is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace 上位机控制程序1.Virtuals
{
    /// <summary>
    /// VirtualWindow.xaml 的交互逻辑：按列表中的设备型号新建虚拟设备
    /// </summary>
    public partial class VirtualWindow : Window
    {
        public VirtualWindow()
        {
            InitializeComponent();
            // The grid is bound to the main device table's collection, so every row the user can
            // pick is one of the devices that table holds.
            dg_units.ItemsSource = MainWindow.main_Table.Main_DeivesData;
        }
        private void dg_units_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Device_Info device_Info = dg_units.SelectedItem as Device_Info;
            // A cleared selection gives null here and leaves the name box as it was.
            if (device_Info != null)
                tb_name.Text = device_Info.AutoName;
        }
        /// <summary>
        /// 新建：型号、通道、流程与选中的设备相同，MAC含"MAC"即虚拟设备
        /// </summary>
        private void bt_add_Click(object sender, RoutedEventArgs e)
        {
            Device_Info device = dg_units.SelectedItem as Device_Info;
            // Nothing is added without a selected model or with an empty name; the name filled in
            // by the selection may still have been edited.
            if (device == null || tb_name.Text == "") return;
            Device_Info virtual1 = new Device_Info()
            {
                MAC = "MAC" + DateTime.Now.Ticks,
                AutoName = tb_name.Text,
                Mode = device.Mode,
                InputTD = device.InputTD,
                OutputTD = device.OutputTD,
                V_num = device.V_num,
                FlowNum = device.FlowNum,
                DVN_Number = device.DVN_Number,
                V_devcie = device.V_devcie,
                IP = VirtualDevice_Table.VirtualIP,
                Online = true
            };
            MainWindow.VDevicesTable.AddVDInfo(virtual1);
            MainWindow.TipMessage(2, (string)FindResource("successfully"));
        }
    }
}
