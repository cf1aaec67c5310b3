/*
 * Maintains the Add_IP list of IPv4 addresses and starts a direct search of them through
 * XQBW_TCPclient.Read_Add_IP after an add or on request.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// RemoteDeviceWindow.xaml 的交互逻辑：按IP添加广播找不到的设备（其他网段），IP存在配置Add_IP
    /// </summary>
    public partial class RemoteDeviceWindow : Window
    {
        public RemoteDeviceWindow()
        {
            InitializeComponent();
            // Empty entries are skipped so a blank setting shows no rows.
            foreach (string ip in XQBW_TCPclient.getAdd_IPs())
                if (ip != "") lb_ips.Items.Add(ip);
        }
        //添加后马上搜索，回复的设备加入主界面列表
        private void bt_add_Click(object sender, RoutedEventArgs e)
        {
            IPAddress ip;
            // Only IPv4 text is accepted.
            if (!IPAddress.TryParse(tb_ip.Text, out ip) || ip.AddressFamily != AddressFamily.InterNetwork)
            {
                MainWindow.TipMessage(1, (string)FindResource("failure"));
                return;
            }
            // An address already listed is not added again, but the search below still runs.
            if (!lb_ips.Items.Contains(ip.ToString()))
            {
                lb_ips.Items.Add(ip.ToString());
                save();
            }
            XQBW_TCPclient.Read_Add_IP();
        }
        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            if (lb_ips.SelectedItem == null) return;
            lb_ips.Items.Remove(lb_ips.SelectedItem);
            save();
        }
        private void bt_search_Click(object sender, RoutedEventArgs e)
        {
            XQBW_TCPclient.Read_Add_IP();
        }
        private void save()
        {
            // Rewrites the whole setting from the list: two entries become one string with a comma
            // between them, and an empty list stores an empty string.
            new Configs().UpdateConfig("Add_IP", string.Join(",", lb_ips.Items.Cast<string>()));
        }
    }
}
