/*
 * Checks UDP_tool's byte helpers against a packed device record and a real splice. StructToBytes
 * and BytesToStuct must keep SynData_FDBLC's fields at their offsets in both directions and give
 * null for a body that is too short. A chain of byteCut and byteMerger calls, copied from
 * MainWindow.updateSyn118ToN, must grow a buffer by 64 + 2080 bytes with each piece in its
 * expected place.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void PackedRecordKeepsEachFieldAtItsDeclaredOffsetBothWays()
        {
            // SynData_FDBLC (exeProfile.cs): name 32, two bytes, then floats at the odd offsets 34, 38, 42.
            var data = new SynData_FDBLC();
            data.Machine_Dname = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();
            data.Standby = 7;
            data.Rotary_lock = 9;
            data.vol_Main = -12.5f;
            data.gain = 3.25f;
            data.delay_main = 0.75f;
            // The record's trailing bytes get a marker value, so the output's last 118 bytes can
            // be matched to this array.
            data.Padding_Data = Enumerable.Repeat((byte)0xAB, 118).ToArray();

            byte[] bytes = UDP_tool.StructToBytes(data);

            // The byte count equals the marshalled size, so the conversion adds or drops nothing.
            Assert.Equal(Marshal.SizeOf(typeof(SynData_FDBLC)), bytes.Length);
            Assert.Equal(data.Machine_Dname, bytes.Take(32));
            Assert.Equal(7, bytes[32]);
            Assert.Equal(9, bytes[33]);
            // The float at 34, not a multiple of 4, shows no alignment gap after the two single
            // bytes; BitConverter reads in the machine's byte order.
            Assert.Equal(-12.5f, BitConverter.ToSingle(bytes, 34));
            Assert.Equal(3.25f, BitConverter.ToSingle(bytes, 38));
            Assert.Equal(0.75f, BitConverter.ToSingle(bytes, 42));
            Assert.Equal(data.Padding_Data, bytes.Skip(bytes.Length - 118));

            var back = (SynData_FDBLC)UDP_tool.BytesToStuct(bytes, typeof(SynData_FDBLC));
            Assert.Equal(data.Machine_Dname, back.Machine_Dname);
            Assert.Equal(-12.5f, back.vol_Main);
            Assert.Equal(0.75f, back.delay_main);
            Assert.Equal(data.Padding_Data, back.Padding_Data);
            // A body shorter than the record gives no record.
            Assert.Null(UDP_tool.BytesToStuct(bytes.Take(bytes.Length - 1).ToArray(), typeof(SynData_FDBLC)));
        }

        [Fact]
        public void CutAndMergeChainedAsUpdateSyn118ToN()
        {
            // The input is 2272 bytes of a repeating 0 to 250 pattern, so moved pieces can be
            // recognised by their content.
            byte[] bytes = Enumerable.Range(0, 2232 + 40).Select(i => (byte)(i % 251)).ToArray();
            byte[] input = (byte[])bytes.Clone();

            // The chain of MainWindow.updateSyn118ToN.
            byte[] opFile_Name = UDP_tool.byteCut(bytes, 2152 + 80, bytes.Length - 2152 - 80);
            byte[] end = UDP_tool.byteCut(opFile_Name, opFile_Name.Length - 16, 16);
            opFile_Name = UDP_tool.byteCut(opFile_Name, 0, opFile_Name.Length - 16);
            byte[] FDB_bytes = new byte[2080];
            FDB_bytes[32] = 1;
            // opFile_Name now becomes the first 24 tail bytes, then the 2080-byte block with byte
            // 32 set, then end.
            opFile_Name = UDP_tool.byteMerger(opFile_Name, FDB_bytes);
            opFile_Name = UDP_tool.byteMerger(opFile_Name, end);
            bytes = UDP_tool.byteCut(bytes, 0, 2232);
            byte[] File_Name = UDP_tool.byteCut(bytes, 2216, 16);
            for (int i = 0; i < 4; i++)
            {
                // Four floats of 33 make 16 bytes that replace the 16 cut at 2216; the first pass
                // simply overwrites the cut value.
                byte[] buffer = UDP_tool.StructToBytes((float)33);
                if (i == 0)
                    File_Name = buffer;
                else File_Name = UDP_tool.byteMerger(File_Name, buffer);
            }
            bytes = UDP_tool.byteCut(bytes, 0, 2216);
            // 2216 + 3 + 16 + 61 zero bytes = 2296, where the rebuilt tail starts; its 24 + 2080 +
            // 16 bytes bring the total to 2272 − 16 + 80 + 2080 = 4416.
            bytes = UDP_tool.byteMerger(bytes, new byte[] { 0, 3, 0xd8 });
            bytes = UDP_tool.byteMerger(bytes, File_Name);
            bytes = UDP_tool.byteMerger(bytes, new byte[3 + 16 + 42]);
            bytes = UDP_tool.byteMerger(bytes, opFile_Name);

            // The 16 bytes at 2216 give way to 80, and the 2080-byte block comes in.
            Assert.Equal(input.Length - 16 + 80 + 2080, bytes.Length);
            Assert.Equal(input.Take(2216), bytes.Take(2216));
            Assert.Equal(new byte[] { 0, 3, 0xd8 }, bytes.Skip(2216).Take(3));
            // The four floats sit at 2219, 2223, 2227 and 2231; the first and last are checked.
            Assert.Equal(33f, BitConverter.ToSingle(bytes, 2219));
            Assert.Equal(33f, BitConverter.ToSingle(bytes, 2231));
            Assert.All(bytes.Skip(2235).Take(61), b => Assert.Equal(0, b));
            // The old tail without its last 16 bytes, then the FIR block, then those 16 bytes.
            Assert.Equal(input.Skip(2232).Take(24), bytes.Skip(2296).Take(24));
            // The FIR block starts at 2296 + 24 = 2320, so its byte 32 is the 1 set above.
            Assert.Equal(1, bytes[2320 + 32]);
            Assert.Equal(input.Skip(input.Length - 16), bytes.Skip(bytes.Length - 16));
        }
    }
}
