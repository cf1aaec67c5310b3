/*
 * Panel to search for, connect to and disconnect from a measurement source through smaarttool,
 * which must be assigned before any button is used. The label shows Connected only if IsConnected
 * is true after connecting.
 */
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.MyTool;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// 连接Smaart：搜索、连接后测量曲线画在当前EQ页的画布上
    /// </summary>
    public partial class SmaartWindow : UserControl
    {
        public SmaartTool smaarttool;
        public SmaartWindow()
        {
            InitializeComponent();
        }
        private void bt_search_Click(object sender, RoutedEventArgs e)
        {
            smaarttool.SearchIPList(cb_IP);
        }
        private void bt_connect_Click(object sender, RoutedEventArgs e)
        {
            // Without a chosen address, nothing happens.
            if (cb_IP.SelectedIndex < 0)
                return;
            smaarttool.ConnectSmaart(cb_IP);
            la_state.Content = smaarttool.IsConnected ? "Connected" : "";
        }
        private void bt_disconnect_Click(object sender, RoutedEventArgs e)
        {
            smaarttool.DisconnectSmaart();
            la_state.Content = "";
        }
    }
}
