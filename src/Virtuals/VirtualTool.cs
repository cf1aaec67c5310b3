/*
 * Lets a device with no hardware be opened in demo mode. InitVirtualDevice replays the packets
 * saved for the device as if it had answered them, addSendData then records each write packet sent
 * while it is open, and CloseSaveData writes them to its .vd file and restores the earlier demo
 * flag. The calls must come in that order. A non-null VDevice marks an open session and gates both
 * recording and saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.Virtuals
{
    /// <summary>
    /// 虚拟设备：没有实物，按演示模式打开；打开期间发出的写入包记下来，退出时保存，下次打开时重放
    /// </summary>
    class VirtualTool
    {
        //当前打开的虚拟设备，null为没有
        private static Device_Info VDevice = null;
        private static List<byte[]> SendDatas = new List<byte[]>();
        //打开前是否已是演示模式，退出时还原
        private static bool isTestFalge = false;
        /// <summary>
        /// Packets no longer than this header carry no body and are never recorded.
        /// </summary>
        private static int headLen = Marshal.SizeOf(typeof(Struct_test.structHeader));

        /// <summary>
        /// 虚拟设备的数据文件
        /// </summary>
        public static string getPath(Device_Info device_Info)
        {
            return Path.Combine(Environment.CurrentDirectory, "Virtuals", device_Info.MAC + ".vd");
        }
        /// <summary>
        /// 打开设备前调用：是虚拟设备时进入演示模式，在演示数据上重放它保存的改动
        /// </summary>
        public static void InitVirtualDevice(Device_Info device_Info)
        {
            VDevice = null;
            // State is reset first, so a previous session's packets are dropped even when the new
            // device is not virtual.
            SendDatas.Clear();
            if (!Uesr.IsVirtualDevice())
                return;
            isTestFalge = QuanJu.TestFalge;
            if (!isTestFalge)
            {
                QuanJu.TestFalge = true;
                // Demo data is loaded only when demo mode was off, and isTestFalge remembers that
                // for CloseSaveData.
                DemoData.setDemo();
            }
            QuanJu.Basic1.ConnectionState = true;
            SendDatas = readDatas(getPath(device_Info));
            //当作这台设备的回复交给RD_*
            UDP.setSendIP(device_Info.IP);
            foreach (byte[] data in SendDatas)
            {
                Struct_test.structHeader header;
                byte[] body;
                // Packets that splitData rejects are skipped without error.
                if (UDP.splitData(data, out header, out body))
                    UDP.ReceiveData(header, body, device_Info.IP);
            }
            //重放完才开始记录，重放引起的发送不记
            VDevice = device_Info;
        }
        /// <summary>
        /// 演示模式下UDP发出的包：虚拟设备打开时记下写入包，同一功能码、通道、输入输出、段只留最后一个
        /// </summary>
        public static void addSendData(byte[] data)
        {
            if (VDevice == null || data == null || data.Length <= headLen)
                return;
            //读取、删除请求不重放
            if (data[1] != (byte)Struct_test.Responsed.Write && data[1] != (byte)Struct_test.Responsed.NOT_Response)
                return;
            // Bytes 0, 2, 3 and 4 form the key. An older packet with the same key is removed, so
            // replay applies only the latest value for it.
            SendDatas.RemoveAll(d => d[0] == data[0] && d[2] == data[2] && d[3] == data[3] && d[4] == data[4]);
            SendDatas.Add(data);
        }
        /// <summary>
        /// 关闭设备窗口时调用：保存虚拟设备的改动，还原演示模式
        /// </summary>
        public static void CloseSaveData()
        {
            if (VDevice == null)
                return;
            string path = getPath(VDevice);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                foreach (byte[] data in SendDatas)
                {
                    // Each packet is prefixed by its length as a little-endian Int32, e.g. a
                    // 20-byte packet takes 24 bytes in the file.
                    writer.Write(data.Length);
                    writer.Write(data);
                }
            }
            // Clearing VDevice ends recording, so packets sent after closing are not added.
            VDevice = null;
            SendDatas = new List<byte[]>();
            QuanJu.TestFalge = isTestFalge;
        }
        /// <summary>
        /// 读出保存的包：每包先是Int32长度再是数据；没有文件时为空
        /// </summary>
        public static List<byte[]> readDatas(string path)
        {
            List<byte[]> datas = new List<byte[]>();
            if (!File.Exists(path))
                return datas;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // Reads length-prefixed packets until the end of the stream, matching the layout
                // CloseSaveData writes.
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                    datas.Add(reader.ReadBytes(reader.ReadInt32()));
            }
            return datas;
        }
    }
}
