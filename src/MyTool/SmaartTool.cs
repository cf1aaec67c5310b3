/*
 * Finds hosts on the local network that answer a UDP broadcast, then polls one of them over TCP
 * for frequency-response data that it draws as two WPF polylines. The constructor binds a UDP
 * socket and a TCP listener on local port 25013. SearchIPList broadcasts an 8-byte probe, and
 * StartListening collects the hosts that connect back, filling newremoteIPs and newremotePorts in
 * step and rebinding the ComboBox. ConnectSmaart runs a fixed request/reply handshake, leaves the
 * polling request in dataToSend and starts DataWhile. DataWhile resends that request about every
 * 100 ms, parses each reply with getDataforSmaartClass and redraws on the UI thread. Every packet
 * begins with the 32-byte header that getDataforSmaartClass reads, and ReadPacket frames replies
 * by its size word.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace 上位机控制程序1.MyTool
{
    public class SmaartTool
    {
          
        /// <summary>
        /// Holds the fields of the most recent reply parsed by getDataforSmaartClass; DataWhile
        /// reads its float arrays right after each parse to build the curves.
        /// </summary>
        SmaartClass Smaartclassdata = new SmaartClass();
        /// <summary>
        /// Replaced on each parse by the reply's parameter text, deserialized from the JSON that
        /// getDataforSmaartClass builds.
        /// </summary>
        SmaartJsonAllStringClass SJC = new SmaartJsonAllStringClass();
        /// <summary>
        /// Used by DataWhile to map each frequency, magnitude and phase value to canvas X and Y;
        /// the constructor gives it the canvas size.
        /// </summary>
        EQ_Math eqmath = new EQ_Math(0);

        //绘画fft点集
        public Polyline polyline = new Polyline();
        public Polyline polyline_phase = new Polyline();
        /// <summary>
        /// Both arrays are reallocated for every reply in DataWhile and filled on the UI thread
        /// before their points are copied into the collections.
        /// </summary>
        Point[] Magnidude;
        Point[] Phase;

        

        /// <summary>
        /// Set true only after ConnectSmaart finishes its handshake and starts the polling thread,
        /// and set false by DisconnectSmaart; ConnectSmaart returns at once while it is true.
        /// </summary>
        public bool IsConnected = false;
        TcpClient client2;
        NetworkStream stream;
        UdpClient udpClient;
        Thread receiveThread;
        Thread whileThread;
        IPEndPoint anyIP;
        TcpListener listener;
        Thread listenerThread;
        string locateIP;
        int newport;
        IPEndPoint locatePoint;
        IPEndPoint remotePoint;
        /// <summary>
        /// The 8-byte discovery probe built in the constructor and broadcast by SearchIPList.
        /// </summary>
        byte[] buffer1;
        /// <summary>
        /// The latest complete reply from ReadPacket; dataforfloats slices its floats from this
        /// field rather than from an argument.
        /// </summary>
        byte[] getdata;
        /// <summary>
        /// The last request written; after ConnectSmaart it holds the polling request that
        /// DataWhile resends unchanged.
        /// </summary>
        byte[] dataToSend;
        /// <summary>
        /// Discovered host addresses, kept index-aligned with newremotePorts; this list object is
        /// also the lock that guards both lists.
        /// </summary>
        public List<string> newremoteIPs { get; set; }
        List<int> newremotePorts = new List<int>();
        TcpClient listenerclient;
        Rect rect;
        System.Windows.Media.RectangleGeometry rectGeometry;
        /// <summary>
        /// Loop condition for DataWhile; DisconnectSmaart lowers it and ConnectSmaart raises it
        /// again before starting a new thread.
        /// </summary>
        bool DataWhileflag = true;

        //构造函数
        public SmaartTool(double ActualWidth,double ActualHeight)
        {
            eqmath.canvas_ActualWidth = ActualWidth;
            eqmath.canvas_ActualHeight = ActualHeight;
            rect = new Rect(0, 0, ActualWidth, ActualHeight);
            rectGeometry = new System.Windows.Media.RectangleGeometry(rect);
            newremoteIPs = new List<string>();
            // 启动接收数据的线程
            receiveThread = new Thread(new ThreadStart(ReceiveData));
            receiveThread.IsBackground = true;
            receiveThread.Start();

            // Discovery probes go to the limited broadcast address on port 25000.
            string ipAddress = "255.255.255.255";
            int port = 25000;
            IPAddress ip = IPAddress.Parse(ipAddress);
            remotePoint = new IPEndPoint(ip, port);

            int value1 = 1885957735;
            int locateport = 25013;
            
            // The probe is the 4-byte value1 followed by the 4-byte local port 25013, each in the
            // machine's byte order, 8 bytes in all.
            buffer1 = addBytes(BitConverter.GetBytes(value1), BitConverter.GetBytes(locateport));

            string hostName = Dns.GetHostName();
            IPAddress[] intIPA = Dns.GetHostAddresses(hostName);
            // Every IPv4 address of the host is visited and each one replaces the previous, so
            // locatePoint and udpClient end up bound to the last IPv4 address in the list.
            foreach (var address in intIPA)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    locateIP = address.ToString();
                    IPAddress locateip = IPAddress.Parse(locateIP);
                    locatePoint = new IPEndPoint(locateip, locateport);
                    try
                    {
                        // Closing the socket bound for an earlier address keeps only one UDP
                        // socket open.
                        udpClient?.Close();
                        udpClient = new UdpClient(locatePoint);
                    }
                    catch (SocketException)
                    {
                        Console.WriteLine("端口被占用");
                        //应答经TCP连到监听端口，广播可从任一空闲端口发出
                        udpClient = new UdpClient(new IPEndPoint(locateip, 0));
                    }
                }
            }

            // The TCP listener uses that address and port 25013 even when the UDP fallback took a
            // free port, so replies still reach the port the probe carries.
            listener = new TcpListener(locatePoint);
            listener.Start();       
        }

        //搜索局域网中可连接的Monitior的IP
        public void SearchIPList(ComboBox combo)
        {
            // Clearing under the same lock that StartListening takes keeps the two lists the same
            // length.
            lock (newremoteIPs)
            {
                newremoteIPs.Clear();
                newremotePorts.Clear();
            }
            // One broadcast per call; answers arrive as TCP connections that StartListening
            // accepts.
            udpClient.Send(buffer1, buffer1.Length, remotePoint);
            try
            {
                //监听线程只开一个，后台运行，随程序退出
                if (listenerThread == null || !listenerThread.IsAlive)
                {
                    // StartListening returns when a connection sends no bytes, which ends this
                    // thread; the IsAlive check lets a later search start a new one.
                    listenerThread = new Thread(new ParameterizedThreadStart(StartListening));
                    listenerThread.IsBackground = true;
                    listenerThread.Start(combo);//将参数传递给子线程
                }
            }
            catch (Exception ee)
            {
                Console.WriteLine("SearchIPList:" + ee.ToString());
            }

        }
        //获得d解析后的数据生成的集合
        public void getDataforSmaartClass(byte[] data)
        {
            //"Signature"中是madA
            if (data != null && data.Length >= 32 && data[0] == 'm' && data[1] == 'a' && data[2] == 'd' && data[3] == 'A')
            {
                // The 32-byte header is eight 4-byte fields in machine byte order: signature,
                // packet size, header version, API version, message ID, command ID, error code and
                // parameter size. ConnectSmaart builds its requests in this same layout.
                Smaartclassdata.Signature = BitConverter.ToUInt32(data, 0);
                Smaartclassdata.Packet_Size = BitConverter.ToUInt32(data, 4);
                Smaartclassdata.Message_Hdr_Version = BitConverter.ToInt32(data, 8);
                Smaartclassdata.API_Version = BitConverter.ToInt32(data, 12);
                Smaartclassdata.Message_ID = BitConverter.ToInt32(data, 16);
                Smaartclassdata.Command_ID = BitConverter.ToInt32(data, 20);
                Smaartclassdata.Error_Code = BitConverter.ToInt32(data, 24);
                Smaartclassdata.Params_Size = BitConverter.ToUInt32(data, 28);
                // Parameters are parsed only when they fit in the packet after the header;
                // otherwise only the header fields change and the rest of Smaartclassdata keeps
                // the previous reply's values.
                if (Smaartclassdata.Params_Size > 0 && Smaartclassdata.Params_Size <= (uint)(data.Length - 32))
                {
                    // The last parameter byte is left out, which drops the 00 terminator that the
                    // requests here also end with.
                    Smaartclassdata.Params = Encoding.UTF8.GetString(data, 32, (int)Smaartclassdata.Params_Size - 1);
                    //更改为json格式数据
                    Smaartclassdata.Params = Smaartclassdata.Params.Replace(":\"", ":[\"").Replace("\"\n", "\"],").Replace(";", "\";\"").Replace(":", "\":\"").Replace("\n", "\",\"");
                    Smaartclassdata.Params = "{\"" + Smaartclassdata.Params + "\"}";
                    JsonReader reader = new JsonTextReader(new System.IO.StringReader(Smaartclassdata.Params));
                    JsonSerializer serializer = new JsonSerializer();
                    // Parameter text that is not valid JSON makes this throw; in DataWhile the
                    // exception is caught and logged, and that cycle draws nothing.
                    SJC = serializer.Deserialize<SmaartJsonAllStringClass>(reader);
                    // Data blocks are read only when the packet is longer than the header plus the
                    // parameters.
                    if (data.Length > 32 + Smaartclassdata.Params_Size)
                    {
                        int kk = 32 + (int)Smaartclassdata.Params_Size;
                        uint blockSize;
                        // Each TryReadBlockSize call stops parsing before a block whose 12-byte
                        // header or payload would run past the packet, so the later arrays keep
                        // the previous reply's values.
                        if (!TryReadBlockSize(data, kk, out blockSize)) return;
                        // The first block's leading word is stored as the buffer count. In each
                        // block the type is at +4, the byte size at +8 and the float payload
                        // starts at +12. Frequencies, magnitudes, phases and coherences are read
                        // in that fixed order.
                        Smaartclassdata.Num_Data_Buffers = BitConverter.ToUInt32(data, kk);
                        Smaartclassdata.Data_TypeFreqs = BitConverter.ToInt32(data, kk + 4);
                        Smaartclassdata.Data_SizeFreqs = BitConverter.ToUInt32(data, kk + 8);
                        Smaartclassdata.DataFreqs = dataforfloats(kk + 12, (int)Smaartclassdata.Data_SizeFreqs);
                        kk = kk + 8 + (int)Smaartclassdata.Data_SizeFreqs;
                        if (!TryReadBlockSize(data, kk, out blockSize)) return;
                        Smaartclassdata.Data_TypeMags = BitConverter.ToInt32(data, kk + 4);
                        Smaartclassdata.Data_SizeMags = BitConverter.ToUInt32(data, kk + 8);
                        Smaartclassdata.DataMags = dataforfloats(kk + 12, (int)Smaartclassdata.Data_SizeMags);
                        kk = kk + 8 + (int)Smaartclassdata.Data_SizeMags;
                        if (!TryReadBlockSize(data, kk, out blockSize)) return;
                        Smaartclassdata.Data_TypePhases = BitConverter.ToInt32(data, kk + 4);
                        Smaartclassdata.Data_SizePhases = BitConverter.ToUInt32(data, kk + 8);
                        Smaartclassdata.DataPhases = dataforfloats(kk + 12, (int)Smaartclassdata.Data_SizePhases);
                        kk = kk + 8 + (int)Smaartclassdata.Data_SizePhases;
                        if (!TryReadBlockSize(data, kk, out blockSize)) return;
                        Smaartclassdata.Data_TypeCoherences = BitConverter.ToInt32(data, kk + 4);
                        Smaartclassdata.Data_SizeCoherences = BitConverter.ToUInt32(data, kk + 8);
                        Smaartclassdata.DataCoherences = dataforfloats(kk + 12, (int)Smaartclassdata.Data_SizeCoherences);

                    }
                }
            }
        }
        //读取数据块大小并检查是否在数据包范围内
        private static bool TryReadBlockSize(byte[] data, int offset, out uint size)
        {
            size = 0;
            // The 12-byte block header must fit, so for a 100-byte packet offset 88 is the last
            // one accepted.
            if (offset < 0 || offset > data.Length - 12) return false;
            size = BitConverter.ToUInt32(data, offset + 8);
            // The size counts the bytes after that header, so at offset 80 of a 100-byte packet at
            // most 8 bytes are allowed.
            return size <= (uint)(data.Length - offset - 12);
        }
        public float[] dataforfloats(int start, int DataSize)
        {
            // Reads from the getdata field, so the range is checked against it; a null buffer, a
            // negative argument or a range past its end throws ArgumentOutOfRangeException.
            if (start < 0 || DataSize < 0 || getdata == null || DataSize > getdata.Length - start)
            {
                throw new ArgumentOutOfRangeException("DataSize");
            }
            byte[] mags = new byte[DataSize];
            for (int kk = start; kk < start + DataSize; kk++)
            {
                mags[kk - start] = getdata[kk];
            }
            // A size that is not a multiple of 4 loses its trailing bytes, so 10 bytes give 2
            // floats.
            return BytesToFloats(mags);
        }
        //建立与Smaart的连接
        public void ConnectSmaart(ComboBox combo)
        {
            // Reconnecting requires DisconnectSmaart first.
            if (IsConnected) return;
            try
            {
                if (client2 != null && client2.Connected) client2.Close();
                // SelectedIndex indexes newremotePorts, which lines up because the combo's items
                // are a copy of newremoteIPs taken together with the ports. With no selection the
                // index is -1, the indexer throws, and the general catch logs it.
                client2 = new TcpClient((string)combo.SelectedValue, newremotePorts[combo.SelectedIndex]);
                stream = client2.GetStream();
                // Each request is a hex string in the 32-byte header layout that
                // getDataforSmaartClass parses, followed by any parameters; PacketSizeString then
                // rewrites the size word.
                string request1 = "6d61644118000000010000000100000001000000f70100000000000000000000";
                //首字节“m"转换成ascii码的0x6d.a:0x61;d:0x64
                //packetsize:数据包长度不包含开头和结尾的0x6d 到0x00部分
                request1 = PacketSizeString(request1);
                dataToSend = HexStringToBytes(request1);
                stream.Write(dataToSend, 0, dataToSend.Length);
                // Each write is followed by reading one whole reply, so requests and replies stay
                // paired on the stream; this first reply is not inspected.
                getdata = ReadPacket();

                string request0 = "6d61644120000000010000000100000002000000670000000000000020000000547970653a310a00";
                request0 = PacketSizeString(request0);
                dataToSend = HexStringToBytes(request0);
                stream.Write(dataToSend, 0, dataToSend.Length);
                getdata = ReadPacket();

                string getTimeStamp = BytesToHexString(getdata);
                // Takes the reply's parameter hex from byte 32 through its last 0x0A. The
                // substring starts at character 64 and has length idx*2-62, so it ends at
                // character idx*2+2. With the last newline at byte 40 it copies 18 characters,
                // bytes 32 to 40.
                string StampRequest = getTimeStamp.Substring(64, Array.LastIndexOf(getdata, (byte)0x0A) * 2 - 62);
                string request2 = "6d61644132000000"+ //length:开头和结尾之间的数据字节数:0x32=~50(50-8-1)
                                  "01000000"+
                                  "01000000"+
                                  "04000000"+
                                  "65000000"+
                                  "00000000"+
                                  "68000000"+//0x68是104
                                  "547970653a310a" +//Type:1
                                  StampRequest+
                                  "00";
                // The size word is recomputed from the final string, so the length of StampRequest
                // need not be known in advance.
                request2 = PacketSizeString(request2);
                dataToSend = HexStringToBytes(request2);
                stream.Write(dataToSend, 0, dataToSend.Length);
                getdata = ReadPacket();

                getTimeStamp = BytesToHexString(getdata);
                //按字节找引号（0x22），十六进制串中的位置是字节位置的2倍
                int quote = Array.IndexOf(getdata, (byte)0x22, 32) * 2;
                // Copies the hex of the bytes strictly between the first quote at or after byte 32
                // and the next quote. Quotes at bytes 40 and 45 give start 82 and length 8, that
                // is bytes 41 to 44.
                string Meas1 = getTimeStamp.Substring(quote + 2, Array.IndexOf(getdata, (byte)0x22, quote / 2 + 1) * 2 - quote - 2);

                // Sends the stamp and the quoted value back; Meas1 is inserted as hex between
                // 4d6561733a and a newline.
                string request11 = "6d61644139000000"+
                                   "01000000"+
                                   "01000000"+
                                   "04000000"+
                                   "CA000000"+
                                   "00000000"+
                                   "51000000"+
                                   "547970653a310a" +//Type:1
                                   StampRequest+
                                   "4d6561733a"+
                                   Meas1+
                                   "0a00";
                request11 = PacketSizeString(request11);
                dataToSend = HexStringToBytes(request11);
                stream.Write(dataToSend, 0, dataToSend.Length);
                // This reply is read so that the next request starts on a fresh exchange.
                getdata = ReadPacket();
                getTimeStamp = BytesToHexString(getdata);

                // The polling request is built once and left in dataToSend. It carries only the
                // type line and the Meas1 value, and DataWhile writes it unchanged on every cycle.
                string request = "6d61644129000000"+
                                  "01000000"+
                                  "01000000"+
                                  "07000000"+
                                  "cb000000"+
                                  "00000000"+
                                  "44000000"+//0x44
                                  "547970653a310a" +//Type:1
                                  "4d6561733a" +Meas1+"0a00";
                
                request = PacketSizeString(request);
                dataToSend = HexStringToBytes(request);

                // The flag is raised before the thread starts so its loop condition holds on the
                // first check.
                DataWhileflag = true;
                this.polyline.Visibility = Visibility.Visible;
                this.polyline_phase.Visibility = Visibility.Visible;

                //不停地收发数据 
                whileThread = new Thread(new ThreadStart(DataWhile));
                whileThread.IsBackground = true;
                whileThread.Start();

            }
            catch (SocketException)
            {
                // Any failure in the handshake closes the socket and returns with IsConnected
                // still false, so the connect can be tried again.
                client2?.Close();
                return;
            }
            catch (Exception ee)
            {
                client2?.Close();
                Console.WriteLine("ConnectSmaart:"+ ee.ToString());
                return;
            }
            IsConnected = true;
            return;
        }

        //断开与Smaart的连接
        public void DisconnectSmaart()
        {
            try
            {
                // Lowering the flag and closing the socket stops DataWhile: a blocked read fails,
                // the error is logged, and the loop condition is then false.
                DataWhileflag = false;
                client2?.Close();
                // Invoke lets this run from any thread, since the polylines belong to the UI
                // thread.
                App.Current.Dispatcher.Invoke(() =>{
                    this.polyline.Visibility = Visibility.Collapsed;this.polyline_phase.Visibility = Visibility.Collapsed;
                }); 
            }
            catch (Exception ee)
            {
                Console.WriteLine("Failed to disconnect:" + ee.Message);
            }
            // IsConnected is cleared even when hiding the curves failed.
            IsConnected = false;
        }

        //不停地收发数据 
        void DataWhile()
        {
            //重新连接后由新线程收发，旧线程退出
            while (DataWhileflag && whileThread == Thread.CurrentThread)
            {
                try
                {
                    // Each cycle is one request, one full reply and then a 100 ms pause; an
                    // exception ends only that cycle, and the loop goes on while the flag is set.
                    stream.Write(dataToSend, 0, dataToSend.Length);
                    getdata = ReadPacket();

                    getDataforSmaartClass(getdata);

                    //绘制fft曲线
                    Magnidude = new Point[Smaartclassdata.Data_SizeMags];
                    Phase = new Point[Smaartclassdata.Data_SizePhases];
                    // Invoke blocks this thread until the UI thread has built both point sets, so
                    // the arrays are not reallocated while in use.
                    App.Current.Dispatcher.Invoke(() => {
                        PointCollection PoiCollection = new PointCollection();
                        PointCollection Poiphase = new PointCollection();
                        for (int i = 0; i < Smaartclassdata.DataMags.Length; i++)
                        {
                            // Y is the converted value shifted down by half the canvas height, so
                            // a converted value of 0 sits at the vertical middle.
                            Magnidude[i].Y = eqmath.dBForY(Smaartclassdata.DataMags[i]) + eqmath.canvas_ActualHeight / 2;
                        }
                        for (int i = 0; i < Smaartclassdata.DataPhases.Length; i++)
                        {
                            Phase[i].Y = eqmath.DegreesForY(Smaartclassdata.DataPhases[i]) + eqmath.canvas_ActualHeight / 2;
                        }
                        for (int i = 0; i < Smaartclassdata.DataFreqs.Length; i++)
                        {
                            // A curve gets points only when its array has one value per frequency;
                            // a mismatch leaves its collection empty.
                            if (Smaartclassdata.DataMags.Length == Smaartclassdata.DataFreqs.Length)
                            {
                                Magnidude[i].X = eqmath.HzForX(Smaartclassdata.DataFreqs[i]);
                                PoiCollection.Add(Magnidude[i]);
                            }
                            if (Smaartclassdata.DataPhases.Length == Smaartclassdata.DataFreqs.Length)
                            {
                                Phase[i].X = eqmath.HzForX(Smaartclassdata.DataFreqs[i]);
                                Poiphase.Add(Phase[i]);
                            }

                        }
                        // Points are replaced only when both arrays are non-empty; with an empty
                        // array the curve keeps its previous points.
                        if (Smaartclassdata.DataMags.Length != 0 && Smaartclassdata.DataFreqs.Length != 0)
                        {
                            this.polyline.Points = PoiCollection;
                        }
                        if (Smaartclassdata.DataPhases.Length != 0 && Smaartclassdata.DataFreqs.Length != 0)
                        {
                            this.polyline_phase.Points = Poiphase;
                        }
                    });
                }
                catch (ThreadAbortException)
                {

                }
                catch (Exception ee)
                {
                    Console.WriteLine("DataWhile:" + ee.ToString());
                }
                Thread.Sleep(100);
            }
        }

        //读取一个完整的响应包：先读8字节包头，再按包头中的packetsize（不含包头）读完其余部分
        byte[] ReadPacket()
        {
            byte[] data = ReadBytes(new byte[8], 0);
            // The size word at offset 4 counts the bytes after the 8-byte prefix, so a value of 24
            // gives a 32-byte packet.
            byte[] packet = new byte[8 + BitConverter.ToInt32(data, 4)];
            data.CopyTo(packet, 0);
            return ReadBytes(packet, 8);
        }
        byte[] ReadBytes(byte[] data, int offset)
        {
            while (offset < data.Length)
            {
                // Read may return fewer bytes than asked, so this loops; a 0 return means the peer
                // closed and is reported as EndOfStreamException.
                int count = stream.Read(data, offset, data.Length - offset);
                if (count <= 0) throw new System.IO.EndOfStreamException();
                offset += count;
            }
            return data;
        }

        //拼接字节数组
        public static byte[] addBytes(byte[] data1, byte[] data2)
        {
            // Two 4-byte arrays give 8 bytes, with data1 first.
            byte[] data3 = new byte[data1.Length + data2.Length];
            data1.CopyTo(data3, 0);
            data2.CopyTo(data3, data1.Length);
            return data3;
        }

        //接收来自Smaart的数据（响应）
        void ReceiveData()
        {
            while (true)
            {
                Thread.Sleep(100);
                anyIP = new IPEndPoint(IPAddress.Any, 0);
                if (anyIP.Address.ToString() != "0.0.0.0")
                {
                    udpClient.Receive(ref anyIP);
                }
            }
        }

        //监听当前局域网下Monitor的IP并添加到下拉框中
        void StartListening(object obj)
        {
            // Each iteration accepts one connection, reads once into a 1024-byte buffer and closes
            // the connection.
            ComboBox combo = obj as ComboBox;
            while (true)
            {
                Thread.Sleep(100);
                listenerclient = listener.AcceptTcpClient();
                NetworkStream netstream = listenerclient.GetStream();
                byte[] bytes = new byte[1024];
                int count = netstream.Read(bytes, 0, bytes.Length);
                // A connection that sends nothing ends this thread; SearchIPList starts a new one
                // on its next call.
                if (count == 0)
                {
                    listenerclient.Close();
                    return;
                }
                string preMsg = Encoding.ASCII.GetString(bytes, 0, count);
                // Only an 8-byte message counts as an answer: its first four bytes are ignored,
                // and the last four, in machine byte order, give the remote port.
                if (count == 8)
                {
                    byte[] ints1 = new byte[4];
                    byte[] ints2 = new byte[4];
                    for (int kk = 0; kk < 8; kk++)
                    {
                        if (kk < 4){ ints1[kk] = bytes[kk]; }
                        else{ ints2[kk-4] = bytes[kk];}
                    }
                    newport = BitConverter.ToInt32(ints2, 0);
                    // The address comes from the connecting socket, not from the message.
                    if (listenerclient.Client.RemoteEndPoint is IPEndPoint remoteIpEp)
                    {
                        string ip = remoteIpEp.Address.ToString();
                        List<string> IPs;
                        lock (newremoteIPs)
                        {
                            newremotePorts.Add(newport);
                            newremoteIPs.Add(ip);
                            // The copy is taken inside the lock so the UI gets a consistent
                            // snapshot while later answers keep adding entries.
                            IPs = newremoteIPs.ToList();
                        }
                        //每次给下拉框一个新的列表，下拉框才会显示新加的地址
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            combo.ItemsSource = IPs;
                        });
                    }
                }
                listenerclient.Close();
            }
        }

        /// <summary>
        /// 将16进制字符串转换为bytes
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] HexStringToBytes(string hexString)
        {
            // Two characters make one byte, in either letter case, so 6d61 gives 0x6D, 0x61; a
            // trailing odd character is ignored.
            byte[] result = new byte[hexString.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                int b = Convert.ToInt32(hexString.Substring(i * 2, 2), 16);//以整数124来表示，124将被作为ASCII值来使用
                result[i] = (byte)b;
            }
            return result;
        }

        /// <summary>
        /// 将bytes转换为16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToHexString(byte[] bytes)
        {
            string result = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    // Uppercase pairs, so 0x0a becomes 0A. Byte i sits at characters 2i and 2i+1,
                    // which the Substring offsets in ConnectSmaart rely on. Null input gives an
                    // empty string.
                    result += bytes[i].ToString("X2");
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a byte array to float array
        /// </summary>
        /// <param name="bytes">32-bit float packed as 4 bytes each</param>
        /// <returns></returns>
        public static Single[] BytesToFloats(byte[] bytes)
        {
            // Uses the machine byte order, like the other BitConverter reads in this class.
            Single[] numbers = new Single[bytes.Length / 4];
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i] = BitConverter.ToSingle(bytes, i * 4);
            }
            return numbers;
        }

        /// <summary>
        /// 获取数据包大小所转换的字符串（packetsize:数据包长度不包含开头和结尾的0x6d 到0x00部分）
        /// 转换为了4字节
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string PacketSizeString(string str)
        {
            // Counts the bytes after the 8-byte prefix: 80 hex characters are 40 bytes, giving 32,
            // written as 20000000.
            int paketsize = (str.Length) / 2 - 8;
            byte[] pacByte = BitConverter.GetBytes(paketsize);
            string pacString = "";

            foreach (var ss in pacByte)
            {
                pacString += ss.ToString("X2");
            }
            string newstr = "";
            if (str.Length >= 16)
            {
                // Replaces characters 8 to 15, the second 4-byte field; a string shorter than 16
                // characters yields an empty string.
                newstr = str.Remove(8, 8).Insert(8, pacString);
            }
            return newstr;
        }
    }
}
