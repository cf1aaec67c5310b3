/*
 * Holds the observable device list that the main view binds to. A search reply must be exactly the
 * size of Search_data; it is decoded and merged by MAC, either updating an existing row or
 * appending a new one. Demo devices are added with IP "Demo". After any removal, the IDs are
 * renumbered so that ID always equals row index + 1.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1
{
    /// <summary>
    /// 主界面设备列表：搜索回复和RS485轮询加入或刷新设备，演示模式加入演示设备
    /// </summary>
    public class Main_Table
    {
        public ObservableCollection<Device_Info> Main_DeivesData = new ObservableCollection<Device_Info>();
        public const string DemoIP = "Demo";

        /// <summary>
        /// 搜索回复：同一MAC的设备已在表中时刷新该行，否则加一行。数据长度不对时不处理，返回false
        /// </summary>
        public bool addDeives(string ip, byte[] body)
        {
            // A null body, or one whose length differs from the struct size, is rejected before
            // any row changes.
            if (body == null || body.Length != Marshal.SizeOf(typeof(Search_data)))
                return false;
            Search_data data = (Search_data)UDP_tool.BytesToStuct(body, typeof(Search_data));
            // BitConverter.ToString writes hyphen-separated hex pairs; for example, bytes 0x0A and
            // 0xFF give "0A-FF".
            string mac = System.BitConverter.ToString(data.MAC);
            Device_Info info = null;
            foreach (Device_Info item in Main_DeivesData)
            {
                // The first row with the same MAC is the one refreshed.
                if (item.MAC.Equals(mac))
                {
                    info = item;
                    break;
                }
            }
            if (info == null)
            {
                info = new Device_Info();
                info.MAC = mac;
                // A new row takes the next ID; for example, with 3 rows it gets 4.
                info.ID = Main_DeivesData.Count + 1;
                Main_DeivesData.Add(info);
            }
            // On an existing row every field is overwritten, including IP, so a device that
            // changed address keeps its row.
            info.IP = ip;
            info.AutoName = Clipboard.BytestoString(data.Name);
            info.Mode = Clipboard.BytestoString(data.Mode);
            info.V_devcie = Clipboard.BytestoString(data.V_devcie);
            info.InputTD = data.InputTD;
            info.OutputTD = data.OutputTD;
            info.V_num = data.V_num;
            info.HV_num = data.HV_num;
            // The byte is cast to one character; for example, 65 gives "A".
            info.FlowNum = ((char)data.FlowNum).ToString();
            info.DVN_Number = data.DVN_Number;
            // The enum value's name is shown; a value with no name shows as its number.
            info.State = ((Struct_test.Jiqizhuangtai)data.State).ToString();
            info.Online = true;
            return true;
        }
        //演示设备
        public void addDemoDeives(string name, string mode, int inputTD, int outputTD, string v_devcie, int v_num, int hv_num, string flowNum, int dvn_Number)
        {
            Device_Info info = new Device_Info();
            info.ID = Main_DeivesData.Count + 1;
            info.AutoName = name;
            info.Mode = mode;
            info.InputTD = inputTD;
            info.OutputTD = outputTD;
            info.V_devcie = v_devcie;
            info.V_num = v_num;
            info.HV_num = hv_num;
            info.FlowNum = flowNum;
            info.DVN_Number = dvn_Number;
            info.State = Struct_test.Jiqizhuangtai.正常.ToString();
            info.Online = true;
            info.IP = DemoIP;
            // The MAC is built from the ID at add time, for example "Demo-5". resetID later
            // changes the ID but not the MAC.
            info.MAC = DemoIP + "-" + info.ID;
            Main_DeivesData.Add(info);
        }
        //演示设备，没有内部命令串号码
        public void addDemoDeives(string name, string mode, int inputTD, int outputTD, int dvn_Number, int v_num, int hv_num, string flowNum)
        {
            addDemoDeives(name, mode, inputTD, outputTD, "", v_num, hv_num, flowNum, dvn_Number);
        }
        //退出演示模式，删除全部演示设备
        public void deleteDemoDeives()
        {
            // The loop runs backwards so that RemoveAt does not skip the row that shifts into the
            // removed index.
            for (int i = Main_DeivesData.Count - 1; i >= 0; i--)
            {
                if (Main_DeivesData[i].IP.Equals(DemoIP))
                    Main_DeivesData.RemoveAt(i);
            }
            resetID();
        }
        public void deleteDeives(Device_Info[] infos)
        {
            foreach (Device_Info info in infos)
            {
                Main_DeivesData.Remove(info);
            }
            resetID();
        }
        /// <summary>
        /// 名称含有name的行号，没有时返回null
        /// </summary>
        public int[] seachName1(string name)
        {
            // The result holds 0-based row indexes, not IDs. The match is an ordinal,
            // case-sensitive substring test.
            List<int> indexs = new List<int>();
            for (int i = 0; i < Main_DeivesData.Count; i++)
            {
                if (Main_DeivesData[i].AutoName.Contains(name))
                    indexs.Add(i);
            }
            // The method returns null rather than an empty array when nothing matches.
            if (indexs.Count == 0)
                return null;
            return indexs.ToArray();
        }
        //表中是否有USB转485找到的设备
        public bool isHasUSBdevice()
        {
            foreach (Device_Info info in Main_DeivesData)
            {
                // A device counts as RS485 when its IP starts with UDP.RS485_IP.
                if (info.IP.StartsWith(UDP.RS485_IP))
                    return true;
            }
            return false;
        }
        //删除后序号与表格顺序保持一致
        private void resetID()
        {
            for (int i = 0; i < Main_DeivesData.Count; i++)
            {
                Main_DeivesData[i].ID = i + 1;
            }
        }
    }
}
