/*
 * Owns the single shared UdpClient: open binds it with broadcast enabled, sendBytes sends through
 * it, and receiveLoop drains it. receiveLoop reads datagrams until none are queued and decodes
 * each through UDP.receiveData with the sender's address. It then passes the batch's decoded
 * replies to the TCP server. open must run before receiveLoop, because the loop uses udpClient
 * without a null check.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace 上位机控制程序1.Udp
{
    /// <summary>
    /// UDP套接字：打开端口、发送字节、接收循环
    /// </summary>
    class imp_Udp
    {
        public static UdpClient udpClient;

        public static void open(IPEndPoint local)
        {
            udpClient = new UdpClient(local);
            udpClient.EnableBroadcast = true;
        }
        public static void sendBytes(byte[] bytes, IPEndPoint ip)
        {
            // Sending before open, or with no endpoint, is skipped silently; socket errors during
            // the send are ignored as well.
            if (udpClient == null || ip == null)
                return;
            try
            {
                udpClient.Send(bytes, bytes.Length, ip);
            }
            catch (SocketException) { }
        }
        /// <summary>
        /// 接收循环：一次读完已到的数据，每条交给界面线程处理，整批再交给等待回复的TCP请求
        /// </summary>
        public static void receiveLoop()
        {
            IPEndPoint remote = null;
            while (true)
            {
                try
                {
                    List<deviceInfo> replies = new List<deviceInfo>();
                    do
                    {
                        // Receive blocks until a datagram arrives and overwrites remote with that
                        // datagram's sender.
                        byte[] bytes = udpClient.Receive(ref remote);
                        deviceInfo dinfo = UDP.receiveData(bytes, remote.Address.ToString());
                        if (dinfo != null)
                            replies.Add(dinfo);
                    } while (udpClient.Available > 0);
                    // This is called even for an empty batch, so finished tasks are still pruned.
                    QuanJu.XQBW_tcpSever.setReceiveData(replies);
                }
                catch (ObjectDisposedException)
                {
                    // Closing the UdpClient makes the blocked Receive throw
                    // ObjectDisposedException, and that is the only way this loop ends.
                    return;
                }
                catch (Exception) { }//发往不在线的地址后Windows会报连接被重置，继续接收
            }
        }
    }
}
