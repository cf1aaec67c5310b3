/*
 * Carries device traffic as packets of a fixed header plus an optional body, sent either as UDP on
 * one port or as addressed frames on a serial RS485 bus, and routes replies back into the UI.
 * initUDP starts everything: it binds the socket, starts the receive and timer threads, and runs
 * the first network and bus searches. Entering a device screen sets the shared target (deviceIP,
 * sendIP, Rs485.isUse). After that, send, refrashLoop and ReceiveData all read that target.
 * Replies from either transport go through receiveData, which splits the header off on the
 * receiving thread. It then queues ReceiveData on the dispatcher, and that filters by source and
 * dispatches on the function code.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using 上位机控制程序1.ReceiveDatas;
using 上位机控制程序1.Virtuals;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Udp
{
    /// <summary>
    /// 搜索回复（search_code）的数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Search_data
    {
        /// <summary>
        /// Pack = 1 with fixed-size arrays gives a byte-exact layout with no padding: 32+16+6+4
        /// bytes of arrays plus seven single bytes, 65 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Name;//设备名称，与改名的32字节相同
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Mode;//型号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] MAC;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] V_devcie;//内部命令串号码
        public byte InputTD;
        public byte OutputTD;
        public byte V_num;//版本号
        public byte HV_num;//硬件版本号
        public byte FlowNum;//流程图字母的ASCII，'0'为无
        public byte DVN_Number;
        public byte State;//Jiqizhuangtai
    }

    /// <summary>
    /// 与设备通讯：包头加数据发给当前设备（网络或RS485），广播搜索设备，收到的回复在界面线程交给RD_*
    /// </summary>
    class UDP
    {
        /// <summary>
        /// Used both as the local bind port and as the destination port for broadcasts and for the
        /// current device.
        /// </summary>
        public const int port = 45455;//程序和设备的端口
        /// <summary>
        /// sendBytes parses what follows this prefix as a byte address, so "RS485-12" goes to bus
        /// address 12.
        /// </summary>
        public const string RS485_IP = "RS485-";//485设备的IP栏为"RS485-地址"
        /// <summary>
        /// refrashLoop sends heartbeats only while this is true, and clears it itself after a
        /// timeout.
        /// </summary>
        public static bool isRefresh = false;//控制界面的心跳
        /// <summary>
        /// Set only in ReceiveData, when the current device answers with the function code that
        /// send last recorded.
        /// </summary>
        public static bool isSendSuccess = false;//收到了最后一次发送的应答
        public static bool Is_Remote = false;//当前设备是按IP添加的远程设备
        static bool isBroadcast = true;//定时广播搜索
        /// <summary>
        /// ReceiveData drops every non-search reply whose source string differs from this. RS485
        /// replies are labelled "RS485-n" so they can match.
        /// </summary>
        static string deviceIP = "";//当前设备
        /// <summary>
        /// Null means no network target: the device is on the bus, or this is demo or virtual mode.
        /// </summary>
        static IPEndPoint sendIP = null;
        static byte lastFunction_code = 0;
        /// <summary>
        /// Written from the UI thread in ReceiveData and from refrashLoop on its background thread.
        /// </summary>
        static DateTime lastReceive = DateTime.Now;

        /// <summary>
        /// The socket must be open before the receive thread starts reading it. The serial port is
        /// opened in RefrashState before Sendrefrash_RS485, because Rs485.send drops frames while
        /// no port is open.
        /// </summary>
        public static void initUDP()
        {
            imp_Udp.open(new IPEndPoint(IPAddress.Any, port));
            new Thread(imp_Udp.receiveLoop) { IsBackground = true }.Start();
            new Thread(refrashLoop) { IsBackground = true }.Start();
            //设置里有端口时打开中控TCP服务
            int tcpPort;
            // A missing or non-numeric setting makes TryParse fail, and then no TCP server is
            // started.
            if (Int32.TryParse(new Configs().GetConfig("TcpServer_Port"), out tcpPort))
                QuanJu.XQBW_tcpSever.StartServer(IPAddress.Any, tcpPort);
            Rs485.RefrashState();
            Rs485.Sendrefrash_RS485();
            refrashNetwork();
        }
        public static void setIsBroadcast(bool b)
        {
            isBroadcast = b;
        }
        //广播搜索设备
        public static void refrash()
        {
            // Header only, with no body. It goes straight through imp_Udp, so it never changes
            // lastFunction_code or isSendSuccess.
            imp_Udp.sendBytes(getPacket(getHeader(Gongneng.search_code, Responsed.Read, 0, in_out_flag.device, 0, 0), null), new IPEndPoint(IPAddress.Broadcast, port));
        }
        //网络设备先置为离线，回复的设备重新在线
        public static void refrashNetwork()
        {
            IPAddress address;
            // Only entries whose IP column parses as an address are reset. A bus entry such as
            // "RS485-3" does not parse, so it keeps its state here.
            foreach (Device_Info info in MainWindow.main_Table.Main_DeivesData)
            {
                if (IPAddress.TryParse(info.IP, out address))
                    info.Online = false;
            }
            refrash();
            //广播到不了其他网段，按IP添加的设备单独搜索
            XQBW_TCPclient.Read_Add_IP();
        }
        public static void setSendIP(string ip)
        {
            deviceIP = ip;
            Rs485.isUse = ip.StartsWith(RS485_IP);
            IPAddress address;
            if (IPAddress.TryParse(ip, out address))
                sendIP = new IPEndPoint(address, port);
            else
                sendIP = null;
        }
        /// <summary>
        /// 进入（isInto为true）和退出设备控制界面。进入时请求同步数据并开始心跳，暂停广播；演示模式和虚拟设备不发送
        /// </summary>
        public static void intoCW(bool isInto, string ip)
        {
            // The order matters. setSendIP fills the target first, and demo or virtual mode then
            // nulls it so that send routes packets to VirtualTool.
            if (isInto)
            {
                setSendIP(ip);
                if (QuanJu.TestFalge || Uesr.IsVirtualDevice())
                {
                    sendIP = null;
                    Rs485.isUse = false;
                }
                Is_Remote = Array.IndexOf(XQBW_TCPclient.getAdd_IPs(), ip) >= 0;
                UDP_tool.isReceiveSyn = false;
                // Restarting the reply clock gives the device a full 5 seconds before refrashLoop
                // reports a failure.
                lastReceive = DateTime.Now;
                isRefresh = true;
                setIsBroadcast(false);
                // The sync request goes through send, so it is recorded as the last function code
                // and its reply sets isSendSuccess.
                sendSync();
            }
            else
            {
                // With isRefresh false, refrashLoop stops sending heartbeats and keeps resetting
                // lastReceive, so no timeout fires after leaving the screen.
                isRefresh = false;
                Is_Remote = false;
                //连接失败关闭界面后恢复，下次可以进入设备
                QuanJu.Basic1.ConnectionState = true;
                setIsBroadcast(true);
            }
        }

        #region 发送
        /// <summary>
        /// Write overloads default to the input side, segment 0 and link 0. The read overloads
        /// below take Responsed explicitly and may carry no body.
        /// </summary>
        public static void SendStruct(Gongneng gongneng, byte chx, object data)
        {
            send(getHeader(gongneng, Responsed.Write, chx, in_out_flag.in_flag, 0, 0), data);
        }
        public static void SendStruct(Gongneng gongneng, byte chx, in_out_flag flag, object data)
        {
            send(getHeader(gongneng, Responsed.Write, chx, flag, 0, 0), data);
        }
        //segment为分段，如矩阵的输出
        public static void SendStruct(Gongneng gongneng, byte chx, int segment, object data)
        {
            send(getHeader(gongneng, Responsed.Write, chx, in_out_flag.in_flag, segment, 0), data);
        }
        //link为联动的通道
        public static void SendStruct(Gongneng gongneng, byte chx, in_out_flag flag, int link, object data)
        {
            send(getHeader(gongneng, Responsed.Write, chx, flag, 0, link), data);
        }
        public static void SendStruct(Gongneng gongneng, Responsed responsed, byte chx, in_out_flag flag)
        {
            send(getHeader(gongneng, responsed, chx, flag, 0, 0), null);
        }
        public static void SendStruct(Gongneng gongneng, Responsed responsed, byte chx, in_out_flag flag, int segment)
        {
            send(getHeader(gongneng, responsed, chx, flag, segment, 0), null);
        }
        public static void SendStruct(Gongneng gongneng, Responsed responsed, byte chx, in_out_flag flag, int segment, object data)
        {
            send(getHeader(gongneng, responsed, chx, flag, segment, 0), data);
        }
        /// <summary>
        /// 包头加数据发给当前设备；应答标志清零，只有这次发送的应答才算成功
        /// </summary>
        public static void send(structHeader header, object data)
        {
            // The code is recorded before the packet leaves, so a fast reply can still be matched
            // to it in ReceiveData.
            lastFunction_code = header.Function_code;
            isSendSuccess = false;
            byte[] packet = getPacket(header, data);
            //演示模式和虚拟设备没有发送对象：虚拟设备打开时记下写入
            if (sendIP == null && !Rs485.isUse)
                VirtualTool.addSendData(packet);
            else
                sendBytes(packet);
        }
        //直接发给指定地址，如定位设备
        public static void sendSpecifyIP(Gongneng gongneng, Responsed responsed, byte chx, in_out_flag flag, object data, IPEndPoint ip)
        {
            // Always goes over UDP to the given endpoint. It ignores the RS485 and virtual routing
            // and leaves the acknowledgement tracking untouched.
            imp_Udp.sendBytes(getPacket(getHeader(gongneng, responsed, chx, flag, 0, 0), data), ip);
        }
        //请求同步数据
        public static void sendSync()
        {
            SendStruct(Gongneng.跨通路和同步输入控件, Responsed.Read, 0, in_out_flag.device);
        }
        //请求运行状态（心跳）；收到同步数据后也请求一次，界面不用等下一次心跳
        public static void sendSync_1()
        {
            // Calls sendBytes directly rather than send, so heartbeats neither reset isSendSuccess
            // nor overwrite lastFunction_code for a pending write.
            sendBytes(getPacket(getHeader(Gongneng.getState, Responsed.Read, 0, in_out_flag.device, 0, 0), null));
        }
        /// <summary>
        /// Casting with (byte) keeps only the low 8 bits of segment, so 300 would become 44. Link
        /// is stored as the full int.
        /// </summary>
        public static structHeader getHeader(Gongneng gongneng, Responsed responsed, byte chx, in_out_flag flag, int segment, int link)
        {
            structHeader header = new structHeader();
            header.Function_code = (byte)gongneng;
            header.Status_code = (byte)responsed;
            header.chx = chx;
            header.in_out_flag = (byte)flag;
            header.Segment = (byte)segment;
            header.Link = link;
            return header;
        }
        //包头在前，数据在后：null只有包头，byte[]原样，其他转为字节
        public static byte[] getPacket(structHeader header, object data)
        {
            // The header is marshalled first and the body appended after it, so a receiver finds
            // the body at offset Marshal.SizeOf(structHeader).
            byte[] bytes = UDP_tool.StructToBytes(header);
            if (data == null)
                return bytes;
            if (data is byte[])
                return UDP_tool.byteMerger(bytes, (byte[])data);
            return UDP_tool.byteMerger(bytes, UDP_tool.StructToBytes(data));
        }
        /// <summary>
        /// The bus address comes from deviceIP after the prefix, for example "RS485-7" gives 7. On
        /// the bus the bytes are queued; otherwise they go by UDP to sendIP.
        /// </summary>
        static void sendBytes(byte[] bytes)
        {
            if (Rs485.isUse)
                Rs485.send(byte.Parse(deviceIP.Substring(RS485_IP.Length)), bytes);
            else
                imp_Udp.sendBytes(bytes, sendIP);
        }
        /// <summary>
        /// 每0.5秒：在控制界面时给当前设备发心跳，5秒没有回复为连接失败；每3秒广播搜索一次
        /// </summary>
        static void refrashLoop()
        {
            // Counts 500 ms ticks, so n % 6 == 0 sends a broadcast search every 3 seconds.
            int n = 0;
            while (true)
            {
                Thread.Sleep(500);
                n++;
                if (isBroadcast && n % 6 == 0)
                    refrash();
                // While idle or without a target, the reply clock keeps being reset, so the next
                // session does not start already timed out.
                if (!isRefresh || (sendIP == null && !Rs485.isUse))
                {
                    lastReceive = DateTime.Now;
                    continue;
                }
                // isRefresh is cleared first so the failure is reported once. The UI property is
                // set through the dispatcher because this loop runs on a background thread.
                if ((DateTime.Now - lastReceive).TotalSeconds > 5)
                {
                    isRefresh = false;
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => QuanJu.Basic1.ConnectionState = false));
                    continue;
                }
                //485总线忙时不加心跳
                if (!Rs485.isUse || Rs485.frames.IsEmpty)
                    sendSync_1();
            }
        }
        #endregion

        #region 接收
        //分出包头和数据，不够包头长度时返回false
        public static bool splitData(byte[] bytes, out structHeader header, out byte[] body)
        {
            // The header size comes from the marshalled struct size. A packet exactly that long
            // yields a header and an empty body.
            int length = Marshal.SizeOf(typeof(structHeader));
            header = new structHeader();
            body = null;
            if (bytes == null || bytes.Length < length)
                return false;
            header = (structHeader)UDP_tool.BytesToStuct(bytes, typeof(structHeader));
            body = UDP_tool.byteCut(bytes, length, bytes.Length - length);
            return true;
        }
        /// <summary>
        /// 收到一条数据（网络或RS485）：交给界面线程处理，返回给等待回复的TCP请求用的设备信息
        /// </summary>
        public static deviceInfo receiveData(byte[] bytes, string ip)
        {
            // Runs on the receiving thread. Processing is queued on the UI thread and is not
            // awaited, so the returned deviceInfo is built before ReceiveData runs.
            structHeader header;
            byte[] body;
            if (!splitData(bytes, out header, out body))
                return null;
            Application.Current.Dispatcher.BeginInvoke(new Action(() => ReceiveData(header, body, ip)));
            return new deviceInfo(header.Function_code, header.chx, ip, body);
        }
        /// <summary>
        /// 界面线程：搜索回复加入设备列表；当前设备的回复置应答标志，再按功能码交给RD_*
        /// </summary>
        public static void ReceiveData(structHeader header, byte[] body, string ip)
        {
            // Search replies are accepted from any source before the current-device filter, so
            // every responding device can be listed.
            if (header.Function_code == (byte)Gongneng.search_code)
            {
                MainWindow.main_Table.addDeives(ip, body);
                return;
            }
            if (!ip.Equals(deviceIP))
                return;
            // Any reply from the current device counts for the 5-second timeout, including bare
            // acknowledgements.
            lastReceive = DateTime.Now;
            if (header.Function_code == lastFunction_code)
                isSendSuccess = true;
            //只有应答没有数据
            if (body.Length == 0)
                return;
            //设备发来的值写入通道时不再发回设备
            Variable.Channels.isSend = false;
            try
            {
                setReceiveData(header, body);
            }
            catch (Exception) { }//长度不对的数据不处理
            finally
            {
                Variable.Channels.isSend = true;
            }
        }
        /// <summary>
        /// The bytes are marshalled into T by the struct layout. The result is only meaningful when
        /// the body has T's expected size.
        /// </summary>
        static T toStruct<T>(byte[] body)
        {
            return (T)UDP_tool.BytesToStuct(body, typeof(T));
        }
        static void setReceiveData(structHeader h, byte[] b)
        {
            // The function code is cast to the enum. Codes without a case are ignored.
            switch ((Gongneng)h.Function_code)
            {
                // Single flag bytes become bools by comparing with 1. NoiseGate is reversed:
                // bypass 0 is passed as true.
                case Gongneng.standby: RD_All.setRunState(toStruct<Standby_data>(b).Standby == 1); break;
                case Gongneng.VolCH: RD_All.setVol(toStruct<vol_data>(b).vol, h.chx, h.in_out_flag); break;
                case Gongneng.muteCH: RD_All.setMute(toStruct<mute_data>(b).mute, h.chx, h.in_out_flag); break;
                case Gongneng.DelayCH: RD_All.setDealy(toStruct<delay_data>(b).delay, h.chx, h.in_out_flag); break;
                case Gongneng.PhaseCH: RD_All.setPhase(toStruct<Inverted_data>(b).Inverted_datas == 1, h.chx, h.in_out_flag); break;
                // Casting with (sbyte) reinterprets the byte as signed, so 0xF6 becomes -10.
                case Gongneng.GainCH: RD_All.setGain((sbyte)b[0], h.chx); break;
                case Gongneng.matrix_code: RD_All.setSound_MixData(toStruct<routing_matrix>(b), h.chx, h.Segment); break;
                case Gongneng.Source: RD_All.setRouting(toStruct<Source_data>(b).Source, h.chx); break;
                case Gongneng.SignalCH: RD_All.setSigna(b[0], h.chx); break;
                case Gongneng.AnalogTypeCH: RD_All.setAnalogType(b[0], h.chx); break;
                // BitConverter reads the first 4 bytes as a float in the machine's byte order, and
                // the first 2 bytes for the Int16 cases below.
                case Gongneng.GainSetCH: RD_All.setGainset(BitConverter.ToSingle(b, 0), h.chx); break;
                case Gongneng.KnobVolCH: RD_All.setKnobVol(BitConverter.ToSingle(b, 0), h.chx); break;
                case Gongneng.DzDyCH: RD_All.setDzDy(b[0], h.chx); break;
                case Gongneng.BridgeCH: RD_All.setBridge(toStruct<Bridge_data>(b).Bridge_datas, h.chx); break;
                case Gongneng.FilterCH: RD_All.setFilter(b[0], h.chx); break;
                case Gongneng.NoiseGateCH: RD_All.setNoiseGate(toStruct<CH_bypass_data>(b).bypass_datas == 0, h.chx); break;
                case Gongneng.NoiseGate_Threshold: Clipboard.getCHOutput(h.chx).NoiseGate = (sbyte)b[0]; break;
                case Gongneng.FIR_BypassCH: RD_All.setFIR_Bypass(toStruct<FIR_Bypass>(b).bypass_datas == 1, h.chx); break;
                case Gongneng.FeedBack: RD_All.setFeedBack((sbyte)b[0], h.chx); break;
                case Gongneng.FeedBack_ByPass: RD_All.setFeedBack_ByPass(b[0]); break;
                case Gongneng.EQ_Type: RD_All.setType(h, b); break;
                case Gongneng.EQ_Q: RD_All.setQ(h, b); break;
                case Gongneng.EQ_Freq: RD_All.setFreq(h, b); break;
                case Gongneng.EQ_Boost: RD_All.setBoost(h, b); break;
                case Gongneng.EQ_Freq_and_Boost: RD_All.setFreq_and_Boost(h, b); break;
                case Gongneng.Peak_Hold: RD_All.setPeak_Hold(BitConverter.ToInt16(b, 0), h.chx); break;
                case Gongneng.Peak_Release: RD_All.setPeak_Release(BitConverter.ToInt16(b, 0), h.chx); break;
                case Gongneng.Peak_Threshold: RD_All.setPeak_Threshold(BitConverter.ToSingle(b, 0), h.chx); break;
                case Gongneng.Peak_Bypass: RD_All.setPeak_Bypass(b[0] == 1, h.chx); break;
                case Gongneng.RMS_Threshold: RD_All.setRMS_Threshold(BitConverter.ToSingle(b, 0), h.chx); break;
                case Gongneng.RMS_Bypass: RD_All.setRMS_Bypass(b, h.chx); break;
                case Gongneng.RMS_Attack: RD_All.setRMS_Attack(b, h.chx); break;
                case Gongneng.RMS_Release: RD_All.setRMS_Release(b, h.chx); break;
                case Gongneng.RMS_Auto: RD_All.setRMS_Auto(b, h.chx); break;
                // An input-side DEQ uses one struct. On the output side the format is picked by
                // body length between the two sync layouts, and any other length is ignored.
                case Gongneng.DEQ_code:
                    if (h.in_out_flag == 0)
                        RD_All.setDEQ(toStruct<Dynamics_Processors_filter_compressor>(b), h.chx);
                    else if (b.Length == Marshal.SizeOf(typeof(SynDEQ_Data)))
                        RD_All.setDEQ(toStruct<SynDEQ_Data>(b), h.chx);
                    else if (b.Length == Marshal.SizeOf(typeof(SynDEQ_Data1701)))
                        RD_All.setDEQ(toStruct<SynDEQ_Data1701>(b), h.chx);
                    break;
                // The current model number is passed along so the sync and state parsers can read
                // the body for that model.
                case Gongneng.跨通路和同步输入控件: RD_All.setSync(b, (Int16)QuanJu.Basic1.ModeNumber); break;
                case Gongneng.getState: RD_All.setBasc(b, (Int16)QuanJu.Basic1.ModeNumber); break;
                case Gongneng.Save_Recall: RD_All.setSave_Recall(b); break;
                case Gongneng.CH_data: RD_All.setCH_data(b); break;
                case Gongneng.IOS_data: RD_All.setIOS_data(b); break;
                case Gongneng.SN_table: RD_All.setSN_table(b); break;
                // Both function codes carry FIR data and share one handler.
                case Gongneng.FIRRelating:
                case Gongneng.FIR_all: RD_All.setFirData(b); break;
                case Gongneng.SpeakerData: RD_All.setSpeakerData(b); break;
                case Gongneng.PowerAllot: RD_All.setPowerAllot(b); break;
                case Gongneng.InputPriority: RD_All.setInputPriority(h, b); break;
                case Gongneng.Source_Delay_Gain: RD_All.setSource_Delay_Gain(h, b); break;
                // The layout is chosen by side and exact length. An output reply with input-sized
                // filter data goes to Output23_eq when ModeNumber is 203 and to Output10_eq
                // otherwise. Any other combination is dropped.
                case Gongneng.EQ_CH:
                    if (h.in_out_flag == 0 && b.Length == Marshal.SizeOf(typeof(input_filter_data)))
                        RD_All.Input_eq(toStruct<input_filter_data>(b), h.chx);
                    else if (h.in_out_flag == 1 && b.Length == Marshal.SizeOf(typeof(out_filter_data)))
                        RD_All.Output_eq(toStruct<out_filter_data>(b), h.chx);
                    else if (h.in_out_flag == 1 && b.Length == Marshal.SizeOf(typeof(input_filter_data)))
                    {
                        if (QuanJu.Basic1.ModeNumber == 203)
                            RD_All.Output23_eq(toStruct<input_filter_data>(b), h.chx);
                        else
                            RD_All.Output10_eq(toStruct<input_filter_data>(b), h.chx);
                    }
                    break;
                case Gongneng.SET_FM_HZ: RD_All.setFm_Hz(b); break;
                // in_out_flag 0 sends limiter data to the input handler, and any other value to
                // the output handler. RMS_Limiter below does the same.
                case Gongneng.Peak_Limiter:
                    if (h.in_out_flag == 0)
                        RD_All.setInputPeakLimiter(toStruct<peak_Limiter_data>(b), h.chx);
                    else
                        RD_All.setPeak(toStruct<peak_Limiter_data>(b), h.chx);
                    break;
                case Gongneng.RMS_Limiter:
                    if (h.in_out_flag == 0)
                        RD_All.setInputRMSLimiter(toStruct<RMS_Limiter_data>(b), h.chx);
                    else
                        RD_All.setRMS(toStruct<RMS_Limiter_data>(b), h.chx);
                    break;
                case Gongneng.上位机查询空间: RD_All.setNetConfig(h, b); break;
                case Gongneng.DanteSourceNum: RD_All.setDanteSourcenum(h, b); break;
                case Gongneng.Limiter: RD_All.setLimiterData(h.chx, b); break;
                // The auto-standby flag is reversed: 0 in the body is passed as true.
                case Gongneng.AUDIO_AUTO_SLEEP: QuanJu.Basic1.setAutoStandby(b[0] == 0); break;
                case Gongneng.AUDIO_AUTO_SLEEP_TIME: QuanJu.Basic1.setAutoStandbyTime(b[0]); break;
                case Gongneng.AUDIO_AUTO_SLEEP_Gate: QuanJu.Basic1.setAutoStandbyGate((sbyte)b[0]); break;
            }
        }
        #endregion

        /// <summary>
        /// USB转485串口总线：每帧为地址+包头+数据，地址0发给总线上所有设备。一问一答，发一帧等到回复再发下一帧
        /// </summary>
        public class Rs485
        {
            /// <summary>
            /// Shared by the send methods, RefrashState and the loopSend thread started for it.
            /// </summary>
            public static SerialPort serialPort;
            //下标越大速率越低，下标大于8时等待回复的间隔加长
            public static int[] BaudRates = { 921600, 460800, 256000, 230400, 128000, 115200, 57600, 38400, 19200, 14400, 9600, 4800 };
            public static int BaudRate_Index = 5;
            public static int waitDelay = 20;//等待回复的间隔ms
            public static bool isUse = false;//当前设备在485总线上
            public static bool isLoopSend = true;//循环发送，改波特率时暂停
            /// <summary>
            /// Filled by send from any thread and emptied only by loopSend, one frame at a time.
            /// </summary>
            public static ConcurrentQueue<byte[]> frames = new ConcurrentQueue<byte[]>();
            const int MaxAddress = 32;//搜索的地址1到32
            /// <summary>
            /// Only entries above MaxAddress are polled in Sendrefrash_RS485, because 1 to 32 are
            /// always polled.
            /// </summary>
            public static List<byte> Addrs = new List<byte>();//另外添加的地址

            //直接发给总线上所有设备，不等回复（改波特率时用）
            public static void SendStruct(Gongneng gongneng, byte chx, object data)
            {
                if (serialPort == null || !serialPort.IsOpen)
                    return;
                byte[] frame = UDP_tool.byteMerger(new byte[] { 0 }, getPacket(getHeader(gongneng, Responsed.Write, chx, in_out_flag.device, 0, 0), data));
                serialPort.Write(frame, 0, frame.Length);
            }
            /// <summary>
            /// 串口没打开时打开USB转485（最后一个串口）；485设备先置为离线，有串口时显示485地址菜单
            /// </summary>
            public static void RefrashState()
            {
                // The port is opened only when none is open, so repeated refreshes keep the
                // existing port and its send thread.
                if (serialPort == null || !serialPort.IsOpen)
                    openPort();
                foreach (Device_Info info in MainWindow.main_Table.Main_DeivesData)
                {
                    if (info.IP.StartsWith(RS485_IP))
                        info.Online = false;
                }
                MainWindow.add_RSWindow(serialPort != null && serialPort.IsOpen);
            }
            static void openPort()
            {
                // Always takes the last name returned by GetPortNames. With no ports, serialPort
                // stays as it was.
                string[] names = SerialPort.GetPortNames();
                if (names.Length == 0)
                    return;
                try
                {
                    serialPort = new SerialPort(names[names.Length - 1], BaudRates[BaudRate_Index]);
                    serialPort.Open();
                    // The send thread starts only after Open succeeds. If Open fails, serialPort
                    // is reset to null so later checks see no bus.
                    new Thread(loopSend) { IsBackground = true }.Start();
                }
                catch (Exception)
                {
                    serialPort = null;
                }
            }
            //轮询总线上的地址（1到32和添加的地址），回复的设备加入列表
            public static void Sendrefrash_RS485()
            {
                // One search packet is built and queued once per address. Each frame then waits in
                // loopSend for its reply or timeout in turn.
                byte[] packet = getPacket(getHeader(Gongneng.search_code, Responsed.Read, 0, in_out_flag.device, 0, 0), null);
                for (int i = 1; i <= MaxAddress; i++)
                    send((byte)i, packet);
                foreach (byte address in Addrs)
                {
                    if (address > MaxAddress)
                        send(address, packet);
                }
            }
            public static void send(byte address, byte[] bytes)
            {
                if (serialPort == null || !serialPort.IsOpen)
                    return;
                // The frame is the bus address byte followed by the packet. Nothing is queued
                // while the port is closed.
                frames.Enqueue(UDP_tool.byteMerger(new byte[] { address }, bytes));
            }
            static void loopSend()
            {
                // Bound to the port instance it was started for, so this loop ends once that port
                // is closed.
                SerialPort port = serialPort;
                while (port.IsOpen)
                {
                    byte[] frame;
                    // While isLoopSend is false, frames stay queued and are sent when it is set
                    // again.
                    if (!isLoopSend || !frames.TryDequeue(out frame))
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    try
                    {
                        // Stale input is discarded so the reply read next belongs to this frame.
                        port.DiscardInBuffer();
                        port.Write(frame, 0, frame.Length);
                        byte[] reply = readReply(port);
                        // The first reply byte is the replying address, for example [5, ...]
                        // becomes "RS485-5", matching the deviceIP format. Replies of one byte or
                        // none are ignored.
                        if (reply.Length > 1)
                            receiveData(UDP_tool.byteCut(reply, 1, reply.Length - 1), RS485_IP + reply[0]);
                    }
                    catch (Exception) { }
                }
            }
            //第一个字节最多等5个waitDelay，之后waitDelay内没有新数据即一帧结束
            static byte[] readReply(SerialPort port)
            {
                List<byte> reply = new List<byte>();
                // With the default waitDelay of 20 ms this waits at most 100 ms for the first
                // byte, and then returns an empty array.
                for (int i = 0; i < 5 && port.BytesToRead == 0; i++)
                    Thread.Sleep(waitDelay);
                while (port.BytesToRead > 0)
                {
                    byte[] buffer = new byte[port.BytesToRead];
                    port.Read(buffer, 0, buffer.Length);
                    reply.AddRange(buffer);
                    Thread.Sleep(waitDelay);
                }
                return reply.ToArray();
            }
        }
    }
}
