/*
 * Keeps channel groups, where each group is a list of (device MAC, input channel) members. Groups
 * are saved to and read from GroupTool.defaultPath as SaveGroup_Table objects and wrapped as
 * EQGroup_Table objects for the UI. Changing an EQGroup_Table's Vol or Mute sends the same UDP
 * command to every member whose device is online in the main device list. Group_Table and
 * Group_Info hold the grouping page's check boxes, one per input channel of each device, which
 * decide what may go into a group. Member identity throughout is MAC plus channel.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// 组成员：设备MAC和输入通道（从0开始），保存到编组文件
    /// </summary>
    public class SaveGroup_Info
    {
        public string MAC;
        /// <summary>
        /// Zero-based. It is cast to byte when sent, so only 0 to 255 reach the device unchanged.
        /// </summary>
        public int CH;
        public string Flow;//设备类型FlowNum
    }
    /// <summary>
    /// 保存的一个组，文件里是List&lt;SaveGroup_Table&gt;
    /// </summary>
    public class SaveGroup_Table
    {
        public int Id;
        public string Name;
        public List<SaveGroup_Info> GroupData = new List<SaveGroup_Info>();

        /// <summary>
        /// 保存到GroupTool.defaultPath，Data元素里是带类型的字符串，并更新已编组的通道
        /// </summary>
        public static void SaveGroupData(List<SaveGroup_Table> tables)
        {
            // The whole list is serialized into one string under GroupPageData/Data, which is the
            // exact shape ReadGroupTables expects. The file is written before LoadgTable runs, so
            // an exception from Save skips updating the grouped channels.
            XElement xe = new XElement("GroupPageData", new XElement("Data", Clipboard.getJsonString_Object(tables)));
            xe.Save(GroupTool.defaultPath);
            GroupTool.LoadgTable(tables);
        }
        /// <summary>
        /// 读取保存的组，没有文件时为空
        /// </summary>
        public static List<SaveGroup_Table> ReadGroupTables()
        {
            if (!File.Exists(GroupTool.defaultPath))
                return new List<SaveGroup_Table>();
            object objSave = Clipboard.getObject_JsonString(XElement.Load(GroupTool.defaultPath).Element("Data").Value);
            // If the stored object is not a List<SaveGroup_Table>, the 'as' yields null and an
            // empty list is returned, so callers never get null.
            return objSave as List<SaveGroup_Table> ?? new List<SaveGroup_Table>();
        }
    }
    /// <summary>
    /// 组里的一个通道
    /// </summary>
    public class EQGroup_Info
    {
        public SaveGroup_Info SGInfo;
        public EQGroup_Info(SaveGroup_Info sgi)
        {
            SGInfo = sgi;
        }
        /// <summary>
        /// 同一设备（MAC）的同一通道即同一成员
        /// </summary>
        public override bool Equals(object obj)
        {
            EQGroup_Info info = obj as EQGroup_Info;
            // Flow and object identity are ignored, so two wrappers around different
            // SaveGroup_Info objects with the same MAC and CH are equal.
            // ObservableCollection.Remove in RemoveEQItem relies on this.
            return info != null && SGInfo.MAC == info.SGInfo.MAC && SGInfo.CH == info.SGInfo.CH;
        }
        public override int GetHashCode()
        {
            // Hashing only CH keeps equal members on equal hashes. Members of different devices on
            // the same channel share a hash and are told apart by Equals.
            return SGInfo.CH;
        }
    }
    /// <summary>
    /// 一个组：组号从1开始（EQGTables里的序号+1），组的音量、静音改动发给每个成员
    /// </summary>
    public class EQGroup_Table : DependencyObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ObservableCollection<EQGroup_Info> groupData = new ObservableCollection<EQGroup_Info>();
        public EQGroup_Table()
        {
        }
        /// <summary>
        /// Each saved member is wrapped, not copied, so getSaveData hands back the same
        /// SaveGroup_Info objects.
        /// </summary>
        public EQGroup_Table(SaveGroup_Table sgt)
        {
            Id = sgt.Id;
            Name = sgt.Name;
            foreach (var item in sgt.GroupData)
            {
                groupData.Add(new EQGroup_Info(item));
            }
        }
        public void AddEQItem(EQGroup_Info item)
        {
            // There is no duplicate check, so adding a member that Equals an existing one gives
            // two entries.
            groupData.Add(item);
        }
        public void RemoveEQItem(EQGroup_Info item)
        {
            groupData.Remove(item);
        }
        public SaveGroup_Table getSaveData()
        {
            // Only Id, Name and members are saved; Vol and Mute are not part of the saved group.
            return new SaveGroup_Table() { Id = Id, Name = Name, GroupData = groupData.Select(item => item.SGInfo).ToList() };
        }

        public static readonly DependencyProperty VolProperty =
            DependencyProperty.Register("Vol", typeof(double), typeof(EQGroup_Table), new PropertyMetadata(0.0, new PropertyChangedCallback(GroupPropertyChanged)));
        public static readonly DependencyProperty MuteProperty =
            DependencyProperty.Register("Mute", typeof(bool), typeof(EQGroup_Table), new PropertyMetadata(false, new PropertyChangedCallback(GroupPropertyChanged)));
        public double Vol
        {
            get { return (double)GetValue(VolProperty); }
            set { SetValue(VolProperty, value); }
        }
        public bool Mute
        {
            get { return (bool)GetValue(MuteProperty); }
            set { SetValue(MuteProperty, value); }
        }
        private static void GroupPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            EQGroup_Table t = obj as EQGroup_Table;
            // Dispatches on the registered name, so these strings must match the names passed to
            // Register.
            switch (e.Property.Name)
            {
                case "Vol":
                    // The double is narrowed to float for vol_data, e.g. 0.1 becomes the nearest
                    // float, 0.100000001.
                    t.sendGroup(Gongneng.VolCH, new vol_data() { vol = (float)(double)e.NewValue });
                    break;
                case "Mute":
                    // 0为静音
                    t.sendGroup(Gongneng.muteCH, new mute_data() { mute = (bool)e.NewValue ? (byte)0x00 : (byte)0x01 });
                    break;
            }
        }
        /// <summary>
        /// 发给每个成员：按MAC在主界面的设备里找IP，不在线的跳过
        /// </summary>
        public void sendGroup(Gongneng code, object data)
        {
            foreach (var item in groupData)
            {
                // Devices are looked up by MAC in the main window's current list on every send. A
                // member whose device is absent or offline is skipped silently.
                Device_Info device = MainWindow.main_Table.Main_DeivesData.FirstOrDefault(d => item.SGInfo.MAC.Equals(d.MAC));
                if (device == null || !device.Online)
                    continue;
                // The address is set right before each send because setSendIP and SendStruct are
                // separate calls, and members on different devices each need their own IP.
                UDP.setSendIP(device.IP);
                // Every member is addressed as an input channel, with 0 as the fourth argument.
                UDP.SendStruct(code, (byte)item.SGInfo.CH, in_out_flag.in_flag, 0, data);
            }
        }
    }
    /// <summary>
    /// 编组界面里一个设备的一个输入通道的勾选状态
    /// </summary>
    public class Group_Info : INotifyPropertyChanged
    {
        public EQGroup_Info EQItem;
        private bool isCheck;
        /// <summary>
        /// Both flags start true, so a new channel is checkable until the page clears them.
        /// </summary>
        private bool isNotGrouped = true;
        private bool isAllowGrouped = true;
        public event PropertyChangedEventHandler PropertyChanged;
        public Group_Info(Device_Info device, int ch)
        {
            // Each Group_Info builds its own SaveGroup_Info from the device's MAC and FlowNum at
            // construction.
            EQItem = new EQGroup_Info(new SaveGroup_Info() { MAC = device.MAC, CH = ch, Flow = device.FlowNum });
        }
        public SaveGroup_Info SGInfo
        {
            get { return EQItem.SGInfo; }
        }
        public bool IsCheck
        {
            get { return isCheck; }
            // All three setters raise PropertyChanged even when the value is unchanged.
            set { isCheck = value; send("IsCheck"); }
        }
        /// <summary>
        /// 不在其他组里
        /// </summary>
        public bool IsNotGrouped
        {
            get { return isNotGrouped; }
            set { isNotGrouped = value; send("IsNotGrouped"); }
        }
        /// <summary>
        /// 设备类型允许和当前勾选的一起编组
        /// </summary>
        public bool IsAllowGrouped
        {
            get { return isAllowGrouped; }
            set { isAllowGrouped = value; send("IsAllowGrouped"); }
        }
        private void send(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
    /// <summary>
    /// 编组界面的设备表：每个设备一行，每个输入通道一个Group_Info
    /// </summary>
    public class Group_Table
    {
        public class DeiveData
        {
            public string Name { get; set; }
            public string IP { get; set; }
            public List<Group_Info> CHInfos { get; set; }
        }
        public List<DeiveData> deiveDatas = new List<DeiveData>();
        public List<Group_Info> groupData = new List<Group_Info>();
        /// <summary>
        /// Builds one DeiveData per device with channels numbered 0 to InputTD-1 and appends the
        /// same Group_Info objects to the flat groupData list. For example, devices with 2 and 4
        /// inputs give 6 entries in groupData. A device with InputTD 0 gets an empty row.
        /// </summary>
        public Group_Table(IEnumerable<Device_Info> devices)
        {
            foreach (Device_Info device in devices)
            {
                DeiveData dd = new DeiveData() { Name = device.AutoName, IP = device.IP, CHInfos = new List<Group_Info>() };
                for (int i = 0; i < device.InputTD; i++)
                {
                    dd.CHInfos.Add(new Group_Info(device, i));
                }
                groupData.AddRange(dd.CHInfos);
                deiveDatas.Add(dd);
            }
        }
        //只改可勾选的通道
        public void CheckAll()
        {
            foreach (var gi in groupData)
            {
                if (gi.IsNotGrouped && gi.IsAllowGrouped)
                    gi.IsCheck = true;
            }
        }
        public void ClearCheck()
        {
            foreach (var gi in groupData)
            {
                // Unlike CheckAll and InvertCheck, this ignores IsNotGrouped and IsAllowGrouped
                // and unchecks every channel.
                gi.IsCheck = false;
            }
        }
        public void InvertCheck()
        {
            foreach (var gi in groupData)
            {
                // Channels that are not checkable keep their state, so one that was checked before
                // becoming ungroupable stays checked.
                if (gi.IsNotGrouped && gi.IsAllowGrouped)
                    gi.IsCheck = !gi.IsCheck;
            }
        }
    }
}
