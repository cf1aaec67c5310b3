/*
 * Connects once, on a background thread, to a server whose host and port come from configuration,
 * and sends search requests to devices listed by IP. init_TCPclient starts no thread when the IP
 * is missing or the port does not parse. A failed connect is swallowed, which leaves isInit false.
 * Read_Add_IP takes the list from getAdd_IPs and sends one search packet per parsable address to
 * UDP.port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Udp
{
    /// <summary>
    /// 连接设置里的服务器（NwareServer_IP、NwareServer_Port），没有设置时不连接，isInit为false。
    /// 连上后搜索按IP添加的设备（其他网段，广播找不到）
    /// </summary>
    class XQBW_TCPclient
    {
        public static TcpClient tcpClient;
        public static bool isInit = false;//已连上服务器

        public static void init_TCPclient()
        {
            Configs configs = new Configs();
            string ip = configs.GetConfig("NwareServer_IP");
            int port;
            // Both settings must be present; the port value is only checked for being a number,
            // not for its range.
            if (ip == null || !Int32.TryParse(configs.GetConfig("NwareServer_Port"), out port))
                return;
            new Thread(() =>
            {
                try
                {
                    tcpClient = new TcpClient();
                    // Connect blocks only the background thread, so the caller returns at once.
                    // isInit becomes true only after Connect succeeds.
                    tcpClient.Connect(ip, port);
                    isInit = true;
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }
        //按IP添加的设备（配置Add_IP，逗号分隔）逐个搜索
        public static void Read_Add_IP()
        {
            foreach (string ip in getAdd_IPs())
            {
                IPAddress address;
                // Entries that do not parse are skipped, including the empty one left by a
                // trailing comma.
                if (IPAddress.TryParse(ip, out address))
                    UDP.sendSpecifyIP(Gongneng.search_code, Responsed.Read, 0, in_out_flag.device, null, new IPEndPoint(address, UDP.port));
            }
        }
        public static string[] getAdd_IPs()
        {
            string ips = new Configs().GetConfig("Add_IP");
            if (ips == null)
                return new string[0];
            return ips.Split(',');
        }
    }
}
