/*
 * Checks GroupTool's group persistence and channel lookup. Groups saved through SaveGroup_Table to
 * a temporary file are read back two ways: by GroupTool, which marks the grouped channels of an
 * opened unit, and by ReadGroupTables, which returns names, ids and entries in saved order. A
 * second test builds a GroupedTable directly and checks that a unit's channels come back once
 * each, in first-seen order, or as null when the unit has none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.Tests
{
    public class GroupToolTests
    {
        [Fact]
        public void SavedGroupsAreReadBackAfterARestartAndMarkTheOpenedUnitsChannels()
        {
            // A fresh temporary path per run keeps the test away from real saved groups and from
            // other runs; the finally block deletes the file again.
            GroupTool.defaultPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sg");
            try
            {
                SaveGroup_Table front = new SaveGroup_Table() { Id = 1, Name = "Front" };
                front.GroupData.Add(new SaveGroup_Info() { MAC = "00-11-22-33-44-55", CH = 0, Flow = "M" });
                front.GroupData.Add(new SaveGroup_Info() { MAC = "00-11-22-33-44-66", CH = 1, Flow = "M" });
                SaveGroup_Table rear = new SaveGroup_Table() { Id = 2, Name = "Rear" };
                rear.GroupData.Add(new SaveGroup_Info() { MAC = "00-11-22-33-44-55", CH = 3, Flow = "M" });
                // as the designer's Save button does
                SaveGroup_Table.SaveGroupData(new List<SaveGroup_Table>() { front, rear });

                // a restart: nothing loaded, the unit is opened
                GroupTool.LoadgTable(new List<SaveGroup_Table>());
                // Channels 0 and 3 of this MAC sit in Front and Rear, while channel 1 belongs only
                // to the other MAC, so only 0 and 3 read as grouped.
                GroupTool.initDeviceGrouped(new Device_Info() { MAC = "00-11-22-33-44-55" });
                Assert.True(GroupTool.IsGrouped(0));
                Assert.False(GroupTool.IsGrouped(1));
                Assert.True(GroupTool.IsGrouped(3));

                // the designer reads the groups back
                List<SaveGroup_Table> back = SaveGroup_Table.ReadGroupTables();
                Assert.Equal(new[] { "Front", "Rear" }, new[] { back[0].Name, back[1].Name });
                Assert.Equal(2, back[1].Id);
                Assert.Equal("00-11-22-33-44-66", back[0].GroupData[1].MAC);
                Assert.Equal(1, back[0].GroupData[1].CH);
                Assert.Equal("M", back[0].GroupData[1].Flow);
            }
            finally
            {
                File.Delete(GroupTool.defaultPath);
                // The grouped-channel marks are static, so they are cleared here to keep this
                // unit's channels from showing as grouped in later tests.
                GroupTool.resetCH_Groupeds();
            }
        }

        [Fact]
        public void GetDeviceCHsGivesTheGroupedChannelsOnceAndNullForAnUngroupedUnit()
        {
            GroupTool.GroupedTable table = new GroupTool.GroupedTable();
            table.addInfo(new SaveGroup_Info() { MAC = "00-11-22-33-44-55", CH = 2 });
            table.addInfo(new SaveGroup_Info() { MAC = "00-11-22-33-44-66", CH = 0 });
            // the same channel in a second group
            table.addInfo(new SaveGroup_Info() { MAC = "00-11-22-33-44-55", CH = 2 });
            table.addInfo(new SaveGroup_Info() { MAC = "00-11-22-33-44-55", CH = 5 });

            // Channel 2 was added twice but appears once, and the other MAC's channel 0 is left
            // out, giving [2, 5].
            Assert.Equal(new List<int>() { 2, 5 }, table.getDeviceCHs(new Device_Info() { MAC = "00-11-22-33-44-55" }));
            // A MAC with no entries at all gives null rather than an empty list.
            Assert.Null(table.getDeviceCHs(new Device_Info() { MAC = "00-11-22-33-44-77" }));
        }
    }
}
