/*
 * Checks LinkFunction's static link masks. Each Lingks box in OutLinks toggles its output channel
 * in and out of the EQ, RMS and peak masks. getLinkNum reports a kind's mask only for a channel
 * inside it, or for -1, and getLinkTD turns a mask back into channel indexes. setLinkAll sets
 * every channel of one kind, and Clear_Link empties all of it.
 */
using System.Collections.Generic;
using Xunit;
using 上位机控制程序1.Variable;
using static 上位机控制程序1.LinkFunction;

namespace 上位机控制程序1.Tests
{
    public class LinkFunctionTests
    {
        public LinkFunctionTests()
        {
            // The masks are static, so the constructor, which xUnit runs before each test, clears
            // them to keep the tests independent.
            Clear_Link();
        }

        [Fact]
        public void LinkBoxClickTogglesTheOutputInAndOutOfTheEqRmsAndPeakLinks()
        {
            Lingks lingk = OutLinks[2];
            List<string> told = new List<string>();
            lingk.PropertyChanged += (s, e) => told.Add(e.PropertyName);

            // as OutEQ10Window/LimiterWindow do on a click: the silent reset, then FchooseAll
            lingk.isSend = false;
            lingk.out_All = false;
            lingk.isSend = true;
            FchooseAll(lingk);

            Assert.Equal(new[] { "out_RMS", "out_All" }, told);
            Assert.True(lingk.out_All && lingk.out_RMS);
            // Output 2 gives bit 2, 0b100, in each of the three output masks, while an untouched
            // kind such as mute stays 0.
            Assert.Equal(0b100, getLinkNum(LinkName.link_OutEQ, 2));
            Assert.Equal(0b100, getLinkNum(LinkName.link_OutRMS, 2));
            Assert.Equal(0b100, getLinkNum(LinkName.link_Outpeak, 2));
            Assert.Equal(0, getLinkNum(LinkName.link_Outmute));

            lingk.isSend = false;
            lingk.out_All = false;
            lingk.isSend = true;
            // A second click on the same box takes the channel out again, leaving both masks at 0
            // and both flags off.
            FchooseAll(lingk);

            Assert.False(lingk.out_All || lingk.out_RMS);
            Assert.Equal(0, getLinkNum(LinkName.link_OutEQ));
            Assert.Equal(0, getLinkNum(LinkName.link_OutRMS));
        }

        [Fact]
        public void OnlyLinkedChannelsCarryTheGroupAndTheGroupListsItsChannelsInOrder()
        {
            FchooseAll(OutLinks[5]);
            FchooseAll(OutLinks[0]);

            // Outputs 0 and 5 give bits 0 and 5, 0b100001, read from either linked channel or from
            // -1; unlinked channel 1 reads 0.
            Assert.Equal(0b100001, getLinkNum(LinkName.link_OutEQ, 5));
            Assert.Equal(0b100001, getLinkNum(LinkName.link_OutEQ, 0));
            Assert.Equal(0, getLinkNum(LinkName.link_OutEQ, 1));
            Assert.Equal(0b100001, getLinkNum(LinkName.link_OutEQ, -1));
            // getLinkTD lists the set bits as channel indexes in ascending order, and a mask of 0
            // gives an empty list.
            Assert.Equal(new[] { 0, 5 }, getLinkTD(getLinkNum(LinkName.link_OutEQ, -1)));
            Assert.Empty(getLinkTD(0));
        }

        [Fact]
        public void LinkAllCoversTheUnitsChannelsOfOneKindAndClearLinkDropsEverything()
        {
            setLinkAll(LinkName.link_Outmute, true, 4);
            FchooseAll(OutLinks[1]);

            // setLinkAll with 4 sets the low four bits, 0b1111, for channels 0 to 3; channel 4 is
            // outside and reads 0, and the input kinds are untouched.
            Assert.Equal(0b1111, getLinkNum(LinkName.link_Outmute, 3));
            Assert.Equal(0, getLinkNum(LinkName.link_Outmute, 4));
            Assert.Equal(0, getLinkNum(LinkName.link_Involume));

            Clear_Link();

            Assert.Equal(0, getLinkNum(LinkName.link_Outmute));
            Assert.Equal(0, getLinkNum(LinkName.link_OutEQ));
            // Clear_Link resets the box flags as well as the masks.
            Assert.False(OutLinks[1].out_All || OutLinks[1].out_RMS);
        }
    }
}
