/*
 * Reads saved channel-group data from an XML file beside the working directory and answers, per
 * channel, whether it is grouped for one device. ReadGroupData loads the file and passes the
 * deserialized tables to LoadgTable, which rebuilds the shared gTable as one entry per MAC holding
 * its distinct channel numbers. initDeviceGrouped then looks up the device's MAC and copies its
 * channels into the eight-slot CH_Groupeds flags, which IsGrouped reads. initDeviceGrouped must
 * run for a device before IsGrouped gives answers for it, because the flags hold only the last
 * device initialised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.MyTool
{
    public class GroupTool
    {
        /// <summary>
        /// Built once from the current directory when the class is first used, so a later change of
        /// Environment.CurrentDirectory does not move it; its "Data" element holds the serialized
        /// group tables.
        /// </summary>
        public static string defaultPath = Environment.CurrentDirectory + @"/GroupPageData.sg";
        /// <summary>
        /// One device, keyed by MAC, with its channels in first-seen order and without duplicates;
        /// the constructor seeds the list with the first entry's channel.
        /// </summary>
        public class GroupedInfo
        {
            public string MAC;
            public List<int> CHs = new List<int>();
            public GroupedInfo(SaveGroup_Info sgi)
            {
                CHs.Add(sgi.CH);
                MAC = sgi.MAC;
            }
            public bool Contrast(string mac)
            {
                return MAC.Equals(mac);
            }
            public void AddCH(int CH)
            {
                if (!CHs.Contains(CH))
                {
                    CHs.Add(CH);
                }
            }

        }
        public class GroupedTable
        {
            public List<GroupedInfo> GroupedInfoS = new List<GroupedInfo>();
            /// <summary>
            /// Linear search by MAC: entries (A,1), (A,3), (A,1), (B,0) give A → [1,3] and B → [0].
            /// </summary>
            public void addInfo(SaveGroup_Info sgi)
            {
                foreach (var GroupItem in GroupedInfoS)
                {
                    if (GroupItem.Contrast(sgi.MAC))
                    {
                        GroupItem.AddCH(sgi.CH); return;
                    }
                }
                GroupedInfoS.Add(new GroupedInfo(sgi));
            }
            /// <summary>
            /// Returns the stored list itself, so a caller that changes it changes the table;
            /// returns null when no entry has the device's MAC.
            /// </summary>
            public List<int> getDeviceCHs(Device_Info device)
            {
                foreach (var item in GroupedInfoS)
                {
                    if (item.Contrast(device.MAC))
                    {
                        return item.CHs;
                    }
                }
                return null;
            }

        }
        /// <summary>
        /// Shared by every caller; LoadgTable replaces its contents as a whole.
        /// </summary>
        static GroupedTable gTable = new GroupedTable();
        public static void LoadgTable(List<SaveGroup_Table> SGTables)
        {
            if (SGTables == null)
            {
                return;
            }
            // Cleared first so a reload does not add to the entries of an earlier load; a null
            // argument returns before this and keeps them.
            gTable.GroupedInfoS.Clear();
            foreach (var table in SGTables)
            {
                if (table != null)
                {
                    foreach (var item in table.GroupData)
                    {
                        gTable.addInfo(item);
                    }
                }
            }
        }
        /// <summary>
        /// A missing file, or data that is not a List&lt;SaveGroup_Table&gt;, leaves gTable as it
        /// was.
        /// </summary>
        public static void ReadGroupData()
        {
            if (System.IO.File.Exists(GroupTool.defaultPath) == false)
            {
                return;
            }
            System.Xml.Linq.XElement xe_ = System.Xml.Linq.XElement.Load(defaultPath);
            if (xe_ == null)
            {
                return;
            }
            object objSave = Clipboard.getObject_JsonString(xe_.Element("Data").Value);
            if (objSave != null)
            {
                if (objSave is List<SaveGroup_Table>)
                {
                    List<SaveGroup_Table> GTables = objSave as List<SaveGroup_Table>;
                    MyTool.GroupTool.LoadgTable(GTables);
                }
            }
        }
        public static void initDeviceGrouped(Device_Info device)
        {
            // The file is re-read on every call, so edits saved since the last call are picked up.
            ReadGroupData();
            List<int> df= gTable.getDeviceCHs(device);
            // Reset comes before the null check so an unknown device ends with all flags false
            // rather than the previous device's flags.
            resetCH_Groupeds();
            if(df==null)
            {
                return;
            }
            foreach (var item in df)
            {
                // Only channels 0–7 have a slot: [1, 3, 9] sets flags 1 and 3 and skips 9.
                if(item<8 && item>=0)
                {
                    CH_Groupeds[item] = true;
                }
            }
        }
        static  bool[] CH_Groupeds = new bool[8];
        public static void resetCH_Groupeds()
        {
            for (int i = 0; i < 8; i++)
            {
                CH_Groupeds[i] = false;
            }
        }
        public static bool IsGrouped(int ch)
        {
            // Out-of-range channels report false instead of throwing.
            if(ch<8 && ch >= 0)
            {
                return CH_Groupeds[ch];
            }
            return false;
        }

    }
}
