/*
 * Edits the shared list of RS485 bus addresses that get polled, and starts a poll as soon as one
 * is added.
 */
using System.Windows;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Window_AddRS485.xaml 的交互逻辑：添加485总线上要轮询的设备地址
    /// </summary>
    public partial class Window_AddRS485 : Window
    {
        public Window_AddRS485()
        {
            InitializeComponent();
            // The list box shows UDP.Rs485.Addrs directly. Items.Refresh is called after every
            // change so the list is drawn again.
            lb_adrs.ItemsSource = UDP.Rs485.Addrs;
        }
        //地址1-255，添加后马上轮询
        private void bt_add_Click(object sender, RoutedEventArgs e)
        {
            byte adr;
            // TryParse rejects text, negatives and anything above 255. Zero is rejected
            // separately, so only 1–255 get through.
            if (!byte.TryParse(tb_adr.Text, out adr) || adr == 0)
            {
                MainWindow.TipMessage(1, (string)FindResource("failure"));
                return;
            }
            // A duplicate address is not added a second time, but polling still runs.
            if (!UDP.Rs485.Addrs.Contains(adr))
                UDP.Rs485.Addrs.Add(adr);
            lb_adrs.Items.Refresh();
            UDP.Rs485.Sendrefrash_RS485();
        }
        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            if (lb_adrs.SelectedItem == null) return;
            UDP.Rs485.Addrs.Remove((byte)lb_adrs.SelectedItem);
            lb_adrs.Items.Refresh();
        }
    }
}
