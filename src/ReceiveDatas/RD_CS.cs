/*
 * Two static handlers unpack fixed-size byte packets into structs through UDP_tool.BytesToStuct
 * and copy the fields onto the eight output-channel objects returned by Clipboard.getCHOutput.
 * Each handler returns false and changes nothing when the packet length differs from the struct's
 * marshalled size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using 上位机控制程序1.Page;

namespace 上位机控制程序1.ReceiveDatas
{
    class RD_CS
    {
        // 设置一体机同步数据
        public static bool setSynData_DA8300(byte[] datas)
        {
            // A packet is accepted only if it has exactly the marshalled size of SynData_DA8300; a
            // shorter or longer buffer is rejected before conversion.
            int length = Marshal.SizeOf(typeof(SynData_DA8300));
            if (length != datas.Length)
            {
                return false;
            }
            SynData_DA8300 data = (SynData_DA8300)UDP_tool.BytesToStuct(datas, typeof(SynData_DA8300));
            for (int i = 0; i < 8; i++)
            {
                Channels_out chOut = Clipboard.getCHOutput(i);
                // A wire value of 0 sets muteOut to true.
                chOut.muteOut = data.Mutes[i] == 0;
                // Only even channels take a bridge flag, one per pair: channel 0 reads Bridges[0],
                // channel 2 reads Bridges[1], and channel 6 reads Bridges[3]. Odd channels keep
                // their previous bridgeOut.
                if (i % 2 == 0)
                {
                    chOut.bridgeOut = data.Bridges[i / 2] == 0;
                }
                // Polarity comes only from SENs[0..3], so channels 4 to 7 keep their current
                // polarity.
                if (i < 4)
                {
                    chOut.Polarity = data.SENs[i] == 1;
                }
            }
            return true;
        }
        // 设置一体机心跳信息
        public static bool setHeart_InfDA8300(byte[] data)
        {
            int length = Marshal.SizeOf(typeof(Heart_Inf_DA8300));
            if (length != data.Length)
            {
                return false;
            }

            Heart_Inf_DA8300 sInf = (Heart_Inf_DA8300)UDP_tool.BytesToStuct(data, typeof(Heart_Inf_DA8300));
            for (int i = 0; i < 8; i++)
            {
                Channels_out chOut = Clipboard.getCHOutput(i);
                chOut.CHA = Math.Round(sInf.As[i], 1);
                chOut.CHV = Math.Round(sInf.Vs[i], 1);
                chOut.Clip = sInf.States[i];
            }
            // Only the last entry of Ts is used, rounded to a whole number.
            QuanJu.Basic1.PowrT = Math.Round(sInf.Ts[sInf.Ts.Length - 1],0);
            return true;
        }
    }
}
