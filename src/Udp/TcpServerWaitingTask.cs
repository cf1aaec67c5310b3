/*
 * A pending TCP request waits for a device reply with the same function code and IP, turns that
 * reply into a short status text and writes it to the waiting TcpClient. Each deviceInfo is
 * offered to setReceiveData, which ignores replies that do not match. A task is marked isProcessed
 * once it has replied or its client is gone. Tasks built with forever set stay open and answer
 * every later match.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace 上位机控制程序1.Udp
{
    
    class TcpServerWaitingTask
    {
        public int Order = -1;
        public string IP ="";
        public bool isProcessed = false;
        /// <summary>
        /// When true, a sent reply does not mark the task processed, so it keeps answering.
        /// </summary>
        public bool isForever = false;
        public TcpClient Client = null;
        public TcpServerWaitingTask(int order, string ip ,TcpClient client )
        {
            Init(order,ip,client,false);
        }
        public TcpServerWaitingTask(int order, string ip, TcpClient client,bool forever)
        {
            Init(order, ip, client, forever);
        }
        private void Init(int order, string ip, TcpClient client, bool forever)
        {
            Order = order;
            IP = ip;
            Client = client;
            isForever = forever;
        }
        public bool IsMatch(int Function_code, string ip)
        {
            return (Order == Function_code && IP.Equals(ip));
        }
        public void setReceiveData(deviceInfo dinfo)
        {
            // Replies for another order or IP leave the task untouched, so one reply can be
            // offered to many tasks.
            if (!IsMatch(dinfo.Order, dinfo.IP))
                return;
            // A missing or disconnected client ends the task without sending anything.
            if(Client == null || !Client.Connected)
            {
                isProcessed = true;
                return;
            }
            string response_content = "";
            switch (dinfo.Order)
            {
                // Order 4567 uses only the Online flag and never reads Data.
                case 4567:
                    {
                        response_content = dinfo.Online ? "在线状态" : "离线状态";
                        break;
                    }
                case (int)Struct_test.Gongneng.standby:
                    {
                        Struct_test.Standby_data data = (Struct_test.Standby_data)UDP_tool.BytesToStuct(dinfo.Data, typeof(Struct_test.Standby_data));
                        response_content = (data.Standby == 0) ? "已开机" : "已待机";
                        break;
                    }
                case (int)Struct_test.Gongneng.muteCH:
                    {
                        Struct_test.mute_data data = (Struct_test.mute_data)UDP_tool.BytesToStuct(dinfo.Data, typeof(Struct_test.mute_data));
                        // CH is zero-based, so channel 0 is shown as CH1.
                        response_content = "CH" + (dinfo.CH + 1);
                        response_content += (data.mute == 0) ? "已静音" : "已取消静音";
                        break;
                    }
                case (int)Struct_test.Gongneng.VolCH:
                    {
                        Struct_test.vol_data data = (Struct_test.vol_data)UDP_tool.BytesToStuct(dinfo.Data, typeof(Struct_test.vol_data));
                        response_content = "CH" + ((dinfo.CH + 1)) + "音量 " + data.vol;
                        break;
                    }
                case (int)Struct_test.Gongneng.Source:
                    {
                        Struct_test.Source_data data = (Struct_test.Source_data)UDP_tool.BytesToStuct(dinfo.Data, typeof(Struct_test.Source_data));
                        // Only source indexes 0 to 2 are looked up in Source_strs; any other value
                        // leaves the text empty, so nothing is sent.
                        if (data.Source < 3)
                            response_content = "CH" + ((dinfo.CH + 1)) + "音源 " + VALLALOR_TCPServer.Source_strs[data.Source];
                        break;
                    }
                case (int)Struct_test.Gongneng.getState:
                    {
                        response_content = getRunState(dinfo.Data);
                            break;
                    }
            }
            // An empty text, from an unhandled order or a rejected payload, sends nothing and
            // keeps the task waiting.
            if(!response_content.Equals(""))
            {
                response_content = IP + ": " + response_content + "\r\n";
                SendData(response_content);
                if (!isForever)
                    isProcessed = true;
            }
        }
        private string getRunState(byte[] body)
        {
            // A 92-byte body is first cut with UDP_tool.byteCut(body, 0, 56); any body whose
            // length then differs from the struct size yields an empty string.
            if (body.Length == 92)
                body = UDP_tool.byteCut(body, 0, 56);
            if (System.Runtime.InteropServices.Marshal.SizeOf(typeof(Struct_test.T_V_I_C_F_information_44)) != body.Length)
                return "";
            Struct_test.T_V_I_C_F_information_44 data = (Struct_test.T_V_I_C_F_information_44)UDP_tool.BytesToStuct(body, typeof(Struct_test.T_V_I_C_F_information_44));
            // The last Ts entry is rounded to whole degrees for the first line; entries 0 to 3 of
            // Ts, As, Vs and States give four channel lines joined by "\n", with none after the
            // last.
            string result = "电源温度" + Math.Round(data.Ts[data.Ts.Length - 1].temperature_all, 0) + "℃ \n";
            for(int i =0;i < 4;i++)
            {
                result += "CH" + (i + 1) + " 电流 "+ Math.Round(data.As[i].Current_all, 1);
                result += "A 电压 " + Math.Round(data.Vs[i].Voltage_all, 1);
                result += "V 温度 " + Math.Round(data.Ts[i].temperature_all, 0);
                result += "℃ 状态 " + (Struct_test.Jiqizhuangtai)data.States[i];
                if(i < 3)
                    result += "\n";
            }
            return result;
        }
        private void SendData(string str)
        {
            byte[] data = Encoding.Default.GetBytes(str);
            try
            {
                // Text is encoded with Encoding.Default and write failures are swallowed, so the
                // caller still marks the task processed.
                Client.GetStream().Write(data, 0, data.Length);
            }
            catch (Exception) { }
        }

    }
}
