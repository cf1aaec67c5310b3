/*
 * Checks Main_Table's device list. addDeives parses a discovery reply body, laid out as the helper
 * below builds it, into one row and updates that row when the same MAC replies again; bodies of
 * other lengths are refused. addDemoDeives adds demo rows in two argument forms, and
 * deleteDemoDeives removes them together. seachName1 returns the indexes of matching rows or null.
 * deleteDeives renumbers the rows that remain, and isHasUSBdevice counts only rows whose address
 * names the RS485 bus.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

namespace 上位机控制程序1.Tests
{
    public class Main_TableTests
    {
        //设备的搜索回复：名称32、型号16、MAC6、内部命令串4，再是输入、输出、版本、硬件版本、流程图、DVN、状态各1字节
        private static byte[] searchReply(string name, byte[] mac, byte state)
        {
            // The body comes to 32 + 16 + 6 + 4 + 7 = 65 bytes, the length addDeives accepts here;
            // the test below shows 0 and 66 refused.
            List<byte> body = new List<byte>();
            body.AddRange(fixedBytes(name, 32));
            body.AddRange(fixedBytes("XC44", 16));
            body.AddRange(mac);
            body.AddRange(fixedBytes("005", 4));
            // In order: 4 inputs, 2 outputs, version 118, hardware version 39, flow 'M', DVN 5,
            // then the state byte.
            body.AddRange(new byte[] { 4, 2, 118, 39, (byte)'M', 5, state });
            return body.ToArray();
        }
        private static byte[] fixedBytes(string s, int length)
        {
            // The buffer is zero-filled, so a shorter text leaves trailing zeros, which the parsed
            // name and model come back without; a text longer than length would make CopyTo throw.
            byte[] bytes = new byte[length];
            Encoding.Default.GetBytes(s).CopyTo(bytes, 0);
            return bytes;
        }

        [Fact]
        public void ADiscoveryReplyBecomesOneRowAndASecondReplyFromTheSameUnitUpdatesIt()
        {
            Main_Table table = new Main_Table();
            byte[] mac = { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E };

            Assert.True(table.addDeives("192.168.1.20", searchReply("Amp A", mac, 0)));
            Device_Info row = Assert.Single(table.Main_DeivesData);
            Assert.Equal(1, row.ID);
            Assert.Equal("Amp A", row.AutoName);
            Assert.Equal("XC44", row.Mode);
            // TDs joins the input and output counts, and ModeNumber matches inputs times 100 plus
            // outputs: 4 and 2 give 402.
            Assert.Equal("4x2", row.TDs);
            Assert.Equal("正常", row.State);
            Assert.True(row.Online);
            // The six MAC bytes come back as upper-case hex pairs joined by dashes.
            Assert.Equal("00-1A-2B-3C-4D-5E", row.MAC);
            Assert.Equal("192.168.1.20", row.IP);
            Assert.Equal(118, row.V_num);
            Assert.Equal("M", row.FlowNum);
            Assert.Equal("005", row.V_devcie);
            Assert.Equal(5, row.DVN_Number);
            Assert.Equal(402, row.ModeNumber);

            // The row is set offline first, so the repeat reply can be seen switching it back on
            // and raising Online.
            row.Online = false;
            List<string> changed = new List<string>();
            row.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Assert.True(table.addDeives("192.168.1.21", searchReply("Amp B", mac, 1)));

            // Same MAC, different IP: the existing object is updated in place instead of a second
            // row being added.
            Assert.Same(row, Assert.Single(table.Main_DeivesData));
            Assert.Equal("Amp B", row.AutoName);
            Assert.Equal("192.168.1.21", row.IP);
            Assert.Equal("待机", row.State);
            Assert.True(row.Online);
            Assert.Contains("AutoName", changed);
            Assert.Contains("Online", changed);
        }

        [Fact]
        public void ABodyOfAnotherLengthSuchAsTheOwnBroadcastAddsNoRow()
        {
            Main_Table table = new Main_Table();
            Assert.False(table.addDeives("192.168.1.5", new byte[0]));
            Assert.False(table.addDeives("192.168.1.5", new byte[66]));
            Assert.Empty(table.Main_DeivesData);
        }

        [Fact]
        public void DemoRowsTakeBothArgumentShapesAndLeaveTogether()
        {
            Main_Table table = new Main_Table();
            table.addDemoDeives("XC44", "4x4", 4, 4, "005", 118, 39, "M", 5);
            table.addDeives("192.168.1.20", searchReply("Real", new byte[] { 1, 2, 3, 4, 5, 6 }, 0));
            // This form takes a number where the other takes the version string, and it has no DVN
            // argument; the row gets an empty V_devcie and DVN 0.
            table.addDemoDeives("Q12F", "m", 3, 2, 0, 118, 38, "m");

            // Demo rows keep the positions they were added at around the real row, indexes 0 and
            // 2.
            Device_Info nine = table.Main_DeivesData[0];
            Assert.Equal(new object[] { "XC44", "4x4", "005", 118, "M", 5, 404, true },
                new object[] { nine.AutoName, nine.Mode, nine.V_devcie, nine.V_num, nine.FlowNum, nine.DVN_Number, nine.ModeNumber, nine.Online });
            Device_Info eight = table.Main_DeivesData[2];
            Assert.Equal(new object[] { "Q12F", "m", "", 118, "m", 0, 302 },
                new object[] { eight.AutoName, eight.Mode, eight.V_devcie, eight.V_num, eight.FlowNum, eight.DVN_Number, eight.ModeNumber });
            Assert.DoesNotContain("MAC", nine.MAC);//不算虚拟设备

            table.deleteDemoDeives();
            // Both demo rows go, whichever form added them, and the real row is left with ID 1.
            Device_Info real = Assert.Single(table.Main_DeivesData);
            Assert.Equal("Real", real.AutoName);
            Assert.Equal(1, real.ID);
        }

        [Fact]
        public void SearchReturnsEveryMatchingRowAndNullWhenNoneMatches()
        {
            Main_Table table = new Main_Table();
            table.addDemoDeives("Hall amp", "m", 1, 2, 0, 118, 38, "m");
            table.addDemoDeives("Stage", "m", 1, 2, 0, 118, 38, "m");
            table.addDemoDeives("Hall sub", "m", 1, 2, 0, 118, 38, "m");

            // The two rows whose names begin with "Hall" match, giving indexes 0 and 2.
            Assert.Equal(new[] { 0, 2 }, table.seachName1("Hall"));
            Assert.Null(table.seachName1("Lobby"));
        }

        [Fact]
        public void DeletingRowsRenumbersTheRestInGridOrder()
        {
            Main_Table table = new Main_Table();
            for (int i = 0; i < 4; i++)
                table.addDemoDeives("D" + i, "m", 1, 2, 0, 118, 38, "m");

            table.deleteDeives(new[] { table.Main_DeivesData[0], table.Main_DeivesData[2] });

            Assert.Equal(new[] { "D1", "D3" }, table.Main_DeivesData.Select(d => d.AutoName));
            // The IDs follow the remaining rows' grid positions, not their old numbers 2 and 4.
            Assert.Equal(new[] { 1, 2 }, table.Main_DeivesData.Select(d => d.ID));
        }

        [Fact]
        public void OnlyARowFoundOnTheRs485BusCountsAsUsbDevice()
        {
            Main_Table table = new Main_Table();
            table.addDeives("192.168.1.20", searchReply("Net", new byte[] { 1, 1, 1, 1, 1, 1 }, 0));
            table.addDemoDeives("Demo", "m", 1, 2, 0, 118, 38, "m");
            Assert.False(table.isHasUSBdevice());

            // An address of the form "RS485-" plus a number marks a row found on the bus; the
            // network row and the demo row did not count.
            table.addDeives("RS485-3", searchReply("Bus", new byte[] { 2, 2, 2, 2, 2, 2 }, 0));
            Assert.True(table.isHasUSBdevice());
        }
    }
}
