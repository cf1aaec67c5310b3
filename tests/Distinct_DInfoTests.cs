/*
 * Checks that Distinct_DInfo treats replies with the same IP and function code as one reply and
 * keeps the first of them. Each later duplicate is flagged as processed, and the kept replies stay
 * unflagged.
 */
using System.Linq;
using Xunit;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.Tests
{
    public class Distinct_DInfoTests
    {
        [Fact]
        public void SameIpAndFunctionCodeAreOneReplyAndTheLaterIsMarkedProcessed()
        {
            var first = new deviceInfo(0x23, 0, "127.0.0.1", new byte[] { 1 });
            // This reply differs from first only in the second argument and the body, which the
            // comparer does not weigh.
            var again = new deviceInfo(0x23, 1, "127.0.0.1", new byte[] { 0 });
            var otherCode = new deviceInfo(0x24, 0, "127.0.0.1", new byte[] { 1 });
            var otherIp = new deviceInfo(0x23, 0, "127.0.0.2", new byte[] { 1 });

            var replies = new[] { first, again, otherCode, otherIp }.Distinct(new Distinct_DInfo()).ToList();

            Assert.Equal(new[] { first, otherCode, otherIp }, replies);
            Assert.True(again.isProcessed);
            Assert.False(first.isProcessed || otherCode.isProcessed || otherIp.isProcessed);
        }
    }
}
