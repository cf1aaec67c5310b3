using System;
using Xunit;
using 上位机控制程序1.MyTool;

namespace 上位机控制程序1.Tests
{
    public class SmaartToolTests
    {
        [Fact]
        public void RequestGetsItsPacketSizeAndConvertsToBytesAndBack()
        {
            // the measurement request of ConnectSmaart, with a time stamp and a wrong size field
            string request = "6d61644132000000" + "01000000" + "01000000" + "04000000" + "65000000" + "00000000"
                + "68000000" + "547970653a310a" + "54696d653a31320a" + "00";

            string sized = SmaartTool.PacketSizeString(request);
            byte[] bytes = SmaartTool.HexStringToBytes(sized);

            Assert.Equal(request.Length / 2, bytes.Length);
            Assert.Equal("madA", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
            Assert.Equal(bytes.Length - 8, BitConverter.ToInt32(bytes, 4));
            Assert.Equal(request.Remove(8, 8), sized.Remove(8, 8));
            Assert.Equal(sized.ToUpperInvariant(), SmaartTool.BytesToHexString(bytes));
        }

        [Fact]
        public void FloatsAndJoinedBytesReadBack()
        {
            byte[] joined = SmaartTool.addBytes(BitConverter.GetBytes(-3.5f), BitConverter.GetBytes(1000f));

            Assert.Equal(new float[] { -3.5f, 1000f }, SmaartTool.BytesToFloats(joined));
            // a trailing partial float is dropped
            Assert.Single(SmaartTool.BytesToFloats(new byte[] { 0, 0, 128, 63, 1 }));
            Assert.Equal("", SmaartTool.BytesToHexString(null));
        }
    }
}
