/*
 * Loads virtual devices from a pipe-separated text file at construction and appends each one to
 * the main window's device list as an online device with IP "Virtual". The file is rewritten
 * whenever a device is added or deleted, and deleting also removes each device's data file given
 * by VirtualTool.getPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace 上位机控制程序1.Virtuals
{
    /// <summary>
    /// 虚拟设备表：存在Virtuals\VirtualDevices.txt，每行一台，启动时加入主界面的设备表
    /// </summary>
    public class VirtualDevice_Table
    {
        public const string VirtualIP = "Virtual";
        private List<Device_Info> VDevices = new List<Device_Info>();
        /// <summary>
        /// Resolved against the current directory once, at construction, so a later change of
        /// directory does not move the file.
        /// </summary>
        private string path = Path.Combine(Environment.CurrentDirectory, "Virtuals", "VirtualDevices.txt");
        public VirtualDevice_Table()
        {
            if (!File.Exists(path))
                return;
            //MAC|名称|型号|输入数|输出数|版本|流程号|DVN|内部命令串号码
            foreach (string line in File.ReadAllLines(path))
            {
                string[] s = line.Split('|');
                // Lines with fewer than nine fields are skipped and extra fields are ignored. A
                // non-numeric count throws FormatException out of the constructor.
                if (s.Length < 9) continue;
                Device_Info device_Info = new Device_Info()
                {
                    MAC = s[0],
                    AutoName = s[1],
                    Mode = s[2],
                    InputTD = int.Parse(s[3]),
                    OutputTD = int.Parse(s[4]),
                    V_num = int.Parse(s[5]),
                    FlowNum = s[6],
                    DVN_Number = int.Parse(s[7]),
                    V_devcie = s[8],
                    IP = VirtualIP,
                    Online = true
                };
                VDevices.Add(device_Info);
                addRow(device_Info);
            }
        }
        /// <summary>
        /// 加入一台虚拟设备并保存
        /// </summary>
        public void AddVDInfo(Device_Info device_Info)
        {
            VDevices.Add(device_Info);
            addRow(device_Info);
            Save();
        }
        //加到主界面设备表的末尾，序号接着排
        private void addRow(Device_Info device_Info)
        {
            // IDs continue after the existing rows, e.g. with 5 rows the new device gets ID 6.
            device_Info.ID = MainWindow.main_Table.Main_DeivesData.Count + 1;
            MainWindow.main_Table.Main_DeivesData.Add(device_Info);
        }
        /// <summary>
        /// 删除其中的虚拟设备和它们保存的数据，不是虚拟设备的忽略
        /// </summary>
        public void DeleteVDInfo(Device_Info[] device_Infos)
        {
            // Matches by Device_Info's Equals, and only devices held in VDevices are handled. This
            // method does not touch the main device list.
            Device_Info[] removes = VDevices.Where(d => device_Infos.Contains(d)).ToArray();
            if (removes.Length == 0) return;
            foreach (Device_Info device_Info in removes)
            {
                VDevices.Remove(device_Info);
                File.Delete(VirtualTool.getPath(device_Info));
            }
            Save();
        }
        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Fields are written in the order the constructor reads them. A '|' in the name
            // becomes a space so the line still splits into nine fields.
            File.WriteAllLines(path, VDevices.Select(d => string.Join("|", d.MAC, d.AutoName.Replace("|", " "), d.Mode,
                d.InputTD, d.OutputTD, d.V_num, d.FlowNum, d.DVN_Number, d.V_devcie)));
        }
    }
}
