/*
 * Edits the server address and port kept in the configuration and reconnects the TCP client with
 * them. A successful reconnect is detected by polling XQBW_TCPclient.isInit, after which the
 * devices added by IP are searched again.
 */
using System;
using System.Net;
using System.Windows;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// NwareServer_Window.xaml 的交互逻辑：服务器地址（设置NwareServer_IP、NwareServer_Port），重新连接
    /// </summary>
    public partial class NwareServer_Window : Window
    {
        public NwareServer_Window()
        {
            InitializeComponent();
            Configs configs = new Configs();
            tb_ip.Text = configs.GetConfig("NwareServer_IP");
            tb_port.Text = configs.GetConfig("NwareServer_Port");
        }
        /// <summary>
        /// 保存后重新连接，连上后搜索按IP添加的设备
        /// </summary>
        private void bt_connect_Click(object sender, RoutedEventArgs e)
        {
            IPAddress ip;
            int port;
            // Both fields must parse before anything is saved, so a bad IP or port leaves the old
            // settings untouched.
            if (!IPAddress.TryParse(tb_ip.Text, out ip) || !Int32.TryParse(tb_port.Text, out port))
            {
                MainWindow.TipMessage(1, (string)FindResource("failure"));
                return;
            }
            Configs configs = new Configs();
            configs.UpdateConfig("NwareServer_IP", ip.ToString());
            configs.UpdateConfig("NwareServer_Port", port + "");
            //断开旧连接，在后台线程里重新连接
            if (XQBW_TCPclient.tcpClient != null)
                XQBW_TCPclient.tcpClient.Close();
            MainWindow.Sleep(50);
            // isInit is reset before starting the new connection so the wait below only sees this
            // connection's result.
            XQBW_TCPclient.isInit = false;
            XQBW_TCPclient.init_TCPclient();
            //最多等2秒
            for (int i = 0; i < 100 && !XQBW_TCPclient.isInit; i++)
                MainWindow.Sleep(20);
            if (XQBW_TCPclient.isInit)
            {
                XQBW_TCPclient.Read_Add_IP();
                MainWindow.TipMessage(2, (string)FindResource("successfully"));
            }
            else
            {
                MainWindow.TipMessage(1, (string)FindResource("failure"));
            }
        }
    }
}
