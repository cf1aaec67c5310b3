/*
 * Exercises the UDP sending path and the TCP command server over loopback. A local UdpClient bound
 * to UDP.port takes the device's side, and imp_Udp is opened on a system-chosen loopback port.
 * Each SendStruct overload is checked byte for byte. XQBW_tcpSever is fed text commands through a
 * TcpClient, forwards them as UDP packets, and answers from the replies passed to setReceiveData.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Tests
{
    public class UdpTests
    {
        //设备的一方：本机127.0.0.1上的程序端口
        private static UdpClient openUnit()
        {
            UdpClient unit = new UdpClient(new IPEndPoint(IPAddress.Loopback, UDP.port));
            unit.Client.ReceiveTimeout = 2000;
            // Port 0 lets the system pick the program's own sending port.
            imp_Udp.open(new IPEndPoint(IPAddress.Loopback, 0));
            return unit;
        }

        [Fact]
        public void SendStructPutsTheNineByteHeaderThenThePayloadToTheCurrentUnit()
        {
            using (UdpClient unit = openUnit())
            {
                UDP.setSendIP("127.0.0.1");
                UDP.SendStruct(Gongneng.VolCH, Responsed.Write, 2, in_out_flag.Out, 3, new vol_data() { vol = -6.5f });

                IPEndPoint from = null;
                byte[] bytes = unit.Receive(ref from);
                byte[] vol = System.BitConverter.GetBytes(-6.5f);
                // The nine header bytes are followed directly by the float's four bytes in machine
                // order.
                Assert.Equal(new byte[] { 0x07, 0, 2, 1, 3, 0, 0, 0, 0, vol[0], vol[1], vol[2], vol[3] }, bytes);
                // The static client is closed so the next test can open it again.
                imp_Udp.udpClient.Close();
            }
        }

        [Fact]
        public void EachSendStructShapePutsItsArgumentsInTheRightHeaderField()
        {
            using (UdpClient unit = openUnit())
            {
                UDP.setSendIP("127.0.0.1");
                IPEndPoint from = null;
                // 联动：第4个参数是Link（低字节在前）
                UDP.SendStruct(Gongneng.muteCH, 1, in_out_flag.Out, 0x0105, new mute_data() { mute = 0 });
                // The link value 0x0105 appears as 0x05 then 0x01 at offsets 5 and 6, and the
                // one-byte mute payload follows the header.
                Assert.Equal(new byte[] { 0x08, 0, 1, 1, 0, 0x05, 0x01, 0, 0, 0 }, unit.Receive(ref from));
                // 矩阵：第3个参数是Segment
                UDP.SendStruct((Gongneng)0x0C, 4, 0x09, new routing_matrix());
                // The segment 0x09 lands at offset 4, and the zero-filled routing_matrix adds five
                // payload bytes.
                Assert.Equal(new byte[] { 0x0C, 0, 4, 0, 9, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, unit.Receive(ref from));
                // 读取请求只有包头
                UDP.SendStruct(Gongneng.FIR_all, Responsed.Read, 5, in_out_flag.in_flag);
                // A read request is the nine header bytes with nothing after them.
                Assert.Equal(new byte[] { 0x2F, 2, 5, 0, 0, 0, 0, 0, 0 }, unit.Receive(ref from));
                // byte[]原样跟在包头后
                UDP.SendStruct(Gongneng.rename_code, 0, new byte[] { 0x41, 0x42 });
                Assert.Equal(new byte[] { 0x03, 0, 0, 0, 0, 0, 0, 0, 0, 0x41, 0x42 }, unit.Receive(ref from));
                imp_Udp.udpClient.Close();
            }
        }

        [Fact]
        public void ReplyToAWaitingTcpRequestIsAnsweredOnceWithTheTaskText()
        {
            using (UdpClient unit = openUnit())
            using (TcpClient client = new TcpClient())
            {
                XQBW_tcpSever server = new XQBW_tcpSever();
                // Port 0 picks a free port, which the client then reads from the listener's
                // endpoint.
                server.StartServer(IPAddress.Loopback, 0);
                client.Connect(IPAddress.Loopback, ((IPEndPoint)server.tcpListener.LocalEndpoint).Port);
                StreamWriter writer = new StreamWriter(client.GetStream());
                // Each command is one newline-ended line of an IP, a command word and its values,
                // separated by commas.
                writer.Write("127.0.0.1,standby,1\n");
                writer.Flush();

                // 命令转发给设备：待机，整机，数据1
                IPEndPoint from = null;
                Assert.Equal(new byte[] { 0x05, 0, 0, 2, 0, 0, 0, 0, 0, 1 }, unit.Receive(ref from));

                // 设备回复两次（同一批），之后又回复一次
                byte[] reply = { 0x05, 0, 0, 2, 0, 0, 0, 0, 0, 1 };
                // Two copies arrive in one batch and a third in a later batch, yet the client gets
                // a single line, so the waiting request is answered once.
                server.setReceiveData(new List<deviceInfo> { toDeviceInfo(reply), toDeviceInfo(reply) });
                server.setReceiveData(new List<deviceInfo> { toDeviceInfo(reply) });

                // This gives the server time to write its answer before the blocking read.
                Thread.Sleep(200);
                byte[] buffer = new byte[256];
                int n = client.GetStream().Read(buffer, 0, buffer.Length);
                Assert.Equal("127.0.0.1: 已待机\r\n", Encoding.Default.GetString(buffer, 0, n));
                // No second answer is waiting behind the first.
                Assert.Equal(0, client.Available);
                server.CloseServer();
                imp_Udp.udpClient.Close();
            }
        }

        [Fact]
        public void ACommandWithMissingValuesIsSkippedAndTheNextLineStillForwarded()
        {
            using (UdpClient unit = openUnit())
            using (TcpClient client = new TcpClient())
            {
                XQBW_tcpSever server = new XQBW_tcpSever();
                server.StartServer(IPAddress.Loopback, 0);
                client.Connect(IPAddress.Loopback, ((IPEndPoint)server.tcpListener.LocalEndpoint).Port);
                StreamWriter writer = new StreamWriter(client.GetStream());
                // The mute line lacks its values and the vol line carries channel 2 and -10, both
                // in one write.
                writer.Write("127.0.0.1,mute\n127.0.0.1,vol,2,-10\n");
                writer.Flush();

                IPEndPoint from = null;
                byte[] vol = System.BitConverter.GetBytes(-10f);
                // The first packet the device sees is the vol one, so nothing was sent for the
                // mute line.
                Assert.Equal(new byte[] { 0x07, 0, 1, 1, 0, 0, 0, 0, 0, vol[0], vol[1], vol[2], vol[3] }, unit.Receive(ref from));
                server.CloseServer();
                imp_Udp.udpClient.Close();
            }
        }

        private static deviceInfo toDeviceInfo(byte[] packet)
        {
            structHeader header;
            byte[] body;
            // splitData separates the nine header bytes from the body, which is how the server is
            // handed replies here.
            Assert.True(UDP.splitData(packet, out header, out body));
            return new deviceInfo(header.Function_code, header.chx, "127.0.0.1", body);
        }
    }
}
