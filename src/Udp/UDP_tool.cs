/*
 * Converts between marshalled structs and byte arrays for packets, and joins and slices byte
 * arrays. It also holds small helpers shared by the UDP code: uptime in seconds, a reply wait and
 * a localized result tip. StructToBytes and BytesToStuct each copy through a block of unmanaged
 * memory sized by Marshal.SizeOf. They free that block in a finally clause, so an exception during
 * marshalling does not leak it.
 */
using System;
using System.Runtime.InteropServices;

namespace 上位机控制程序1.Udp
{
    /// <summary>
    /// 结构体与字节数组互转、字节数组拼接和截取
    /// </summary>
    public class UDP_tool
    {
        //结构体转字节数组
        public static byte[] StructToBytes(object structObj)
        {
            // This is the marshalled layout size, not the managed size, so the byte count follows
            // any StructLayout packing declared on the type.
            int size = Marshal.SizeOf(structObj);
            byte[] bytes = new byte[size];
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(structObj, structPtr, false);
                Marshal.Copy(structPtr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(structPtr);
            }
            return bytes;
        }

        //字节数组转结构体，字节数不够时返回null
        public static object BytesToStuct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            // A longer buffer is accepted and only its first size bytes are read; for example, a
            // 12-byte struct taken from a 20-byte array uses bytes 0 to 11.
            if (size > bytes.Length)
            {
                return null;
            }
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, 0, structPtr, size);
                return Marshal.PtrToStructure(structPtr, type);
            }
            finally
            {
                Marshal.FreeHGlobal(structPtr);
            }
        }

        //拼接两个字节数组
        public static byte[] byteMerger(byte[] bt1, byte[] bt2)
        {
            byte[] bt3 = new byte[bt1.Length + bt2.Length];
            Array.Copy(bt1, 0, bt3, 0, bt1.Length);
            Array.Copy(bt2, 0, bt3, bt1.Length, bt2.Length);
            return bt3;
        }

        //从index开始截取length个字节
        public static byte[] byteCut(byte[] data, int index, int length)
        {
            byte[] bt = new byte[length];
            // There is no clamping: if index plus length runs past the end of data, Array.Copy
            // throws instead of returning a shorter array.
            Array.Copy(data, index, bt, 0, length);
            return bt;
        }

        //开机以来的秒数
        public static Int32 getTicks_S()
        {
            // TickCount is a signed millisecond count that wraps to negative after about 24.9 days
            // of uptime, so the seconds value turns negative after that.
            return Environment.TickCount / 1000;
        }

        //已收到本次进入设备后的第一份同步数据（复制缓存已取），进入设备时清除
        public static bool isReceiveSyn = false;

        //等待设备应答，最多s秒，等待时界面照常响应
        public static void waitSendSuccess(int s)
        {
            // Each poll sleeps 20 ms, so s * 50 polls bound the wait to about s seconds; for
            // example, s = 3 gives at most 150 polls. The loop returns early once
            // UDP.isSendSuccess is true, and it only reads that flag, so the flag must already be
            // false for any waiting to happen.
            for (int i = 0; i < s * 50 && !UDP.isSendSuccess; i++)
            {
                MainWindow.Sleep(20);
            }
        }

        //操作结果提示：type为0是读取（复制），其他是写入、保存、导出
        public static void showTip(int type, bool isSuccess)
        {
            // Keys are looked up only in the first merged dictionary. A missing key gives null,
            // and the tip then shows no text.
            System.Windows.ResourceDictionary dic = System.Windows.Application.Current.Resources.MergedDictionaries[0];
            if (isSuccess)
                MainWindow.TipMessage(2, (string)dic["successfully"]);
            else
                MainWindow.TipMessage(1, (string)dic[type == 0 ? "Read_failure" : "failure"]);
        }
    }
}
