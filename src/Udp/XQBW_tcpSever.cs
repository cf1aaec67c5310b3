/*
 * Runs a line-based TCP control server that turns each command into a UDP request to one device
 * and passes the device's reply back to the client. StartServer binds the listener and starts
 * acceptLoop, and every accepted client gets its own readLoop thread that feeds trimmed lines to
 * doCommand. doCommand registers a TcpServerWaitingTask in the shared tasks list and then sends
 * the packet. The UDP receive loop calls setReceiveData with each batch of replies; it hands them
 * to the tasks and drops the ones that are done. The accept, read and receive threads all touch
 * tasks, so every access to it takes lock(tasks).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Udp
{
    /// <summary>
    /// 中控TCP服务：每行一条命令“设备IP,命令[,参数]”，转发给该设备，设备回复后由TcpServerWaitingTask回一行文字。
    /// 命令：online（是否在线）、standby,0开机1待机、mute,通道,0静音1取消、vol,通道,音量、source,通道,音源、state（运行状态），通道从1开始
    /// </summary>
    class XQBW_tcpSever
    {
        public TcpListener tcpListener;
        /// <summary>
        /// Requests that were forwarded and still wait for a device reply; read and changed only
        /// under lock(tasks).
        /// </summary>
        List<TcpServerWaitingTask> tasks = new List<TcpServerWaitingTask>();

        public void StartServer(IPAddress ip, int port)
        {
            try
            {
                tcpListener = new TcpListener(ip, port);
                tcpListener.Start();
            }
            catch (SocketException)
            {
                // Because the field stays null, CloseServer does nothing for a server that never
                // started.
                tcpListener = null;//端口被占用，不开服务
                return;
            }
            new Thread(acceptLoop) { IsBackground = true }.Start();
        }
        public void CloseServer()
        {
            if (tcpListener == null)
                return;
            // Stopping the listener makes the blocked AcceptTcpClient in acceptLoop throw, which
            // ends that thread.
            tcpListener.Stop();
            tcpListener = null;
            lock (tasks)
            {
                // Only clients with a pending request are closed here; a connected client with
                // nothing pending keeps its connection.
                foreach (TcpServerWaitingTask task in tasks)
                    task.Client.Close();
                tasks.Clear();
            }
        }
        private void acceptLoop()
        {
            // The listener is copied to a local because CloseServer sets the field to null while
            // this loop may still be running.
            TcpListener listener = tcpListener;
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => readLoop(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }//CloseServer停止监听
        }
        private void readLoop(TcpClient client)
        {
            try
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.Default);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    try
                    {
                        // A malformed command is dropped, for example a missing parameter or a
                        // number that does not parse, and the loop goes on to the next line.
                        doCommand(line.Trim(), client);
                    }
                    catch (Exception) { }//参数不对的命令不处理
                }
            }
            catch (Exception) { }//连接断开
            // Reached both on a clean end of stream and after a read error, so the socket is
            // closed either way.
            client.Close();
        }
        private void doCommand(string line, TcpClient client)
        {
            string[] s = line.Split(',');
            IPAddress address;
            if (s.Length < 2 || !IPAddress.TryParse(s[0], out address))
                return;
            // The task is registered under this reformatted address text, not under the raw first
            // field.
            string ip = address.ToString();
            Gongneng gongneng;
            Responsed responsed = Responsed.Response;
            byte chx = 0;
            in_out_flag flag = in_out_flag.device;
            object data = null;
            // A command with too few fields throws an index exception, and a value outside 0 to
            // 255 makes byte.Parse throw. readLoop catches both, so nothing is sent.
            switch (s[1])
            {
                case "online":
                    // Online is answered from the local device list with no packet. This task is
                    // fed at once and never added to tasks.
                    new TcpServerWaitingTask(4567, ip, client).setReceiveData(new deviceInfo(4567, ip, isOnline(ip)));
                    return;
                case "standby":
                    gongneng = Gongneng.standby;
                    data = new Standby_data() { Standby = byte.Parse(s[2]) };
                    break;
                case "mute":
                    gongneng = Gongneng.muteCH;
                    // The client counts channels from 1 and the packet from 0. A client channel of
                    // "0" gives -1, which the unchecked byte cast turns into 255.
                    chx = (byte)(byte.Parse(s[2]) - 1);
                    flag = in_out_flag.Out;
                    // The mute byte is passed on exactly as the client sent it, with no inversion.
                    data = new mute_data() { mute = byte.Parse(s[3]) };
                    break;
                case "vol":
                    gongneng = Gongneng.VolCH;
                    chx = (byte)(byte.Parse(s[2]) - 1);
                    flag = in_out_flag.Out;
                    // The invariant culture makes "-10.5" parse with a dot whatever the system
                    // locale is.
                    data = new vol_data() { vol = float.Parse(s[3], CultureInfo.InvariantCulture) };
                    break;
                case "source":
                    gongneng = Gongneng.Source;
                    chx = (byte)(byte.Parse(s[2]) - 1);
                    flag = in_out_flag.in_flag;
                    data = new Source_data() { Source = byte.Parse(s[3]) };
                    break;
                case "state":
                    // State sends no payload and asks with Read instead of Response, on channel 0
                    // with the device flag.
                    gongneng = Gongneng.getState;
                    responsed = Responsed.Read;
                    break;
                default:
                    return;
            }
            //先登记再转发，回复不会早于登记
            lock (tasks)
            {
                // The task is keyed by the numeric function code and the device IP.
                tasks.Add(new TcpServerWaitingTask((int)gongneng, ip, client));
            }
            UDP.sendSpecifyIP(gongneng, responsed, chx, flag, data, new IPEndPoint(address, UDP.port));
        }
        //设备列表中该IP的设备是否在线；列表由界面线程增删，在界面线程里读
        private bool isOnline(string ip)
        {
            // Invoke blocks this client's read thread until the UI thread has run the query.
            return System.Windows.Application.Current.Dispatcher.Invoke(() => MainWindow.main_Table.Main_DeivesData.Any(d => d.IP.Equals(ip) && d.Online));
        }
        /// <summary>
        /// 一批设备回复：同一设备同一功能码只留一条，交给等待中的请求，已回复的请求移除
        /// </summary>
        public void setReceiveData(List<deviceInfo> dinfos)
        {
            lock (tasks)
            {
                if (tasks.Count == 0)
                    return;
                // Every remaining reply is offered to every waiting task.
                List<deviceInfo> list = dinfos.Distinct(new Distinct_DInfo()).ToList();
                foreach (TcpServerWaitingTask task in tasks)
                {
                    foreach (deviceInfo dinfo in list)
                        task.setReceiveData(dinfo);
                }
                // Finished tasks are removed after both loops. Removing them inside the foreach
                // would change the list during enumeration and throw.
                tasks.RemoveAll(t => t.isProcessed);
            }
        }
    }
}
