/*
 * Checks the EQ math against fixed numbers on a 900 by 300 canvas. It maps 20 Hz to 20 kHz across
 * the width and dB or phase to heights from the centre line. It also checks that a band's response
 * follows its type, frequency, gain and Q, including crossover types at the first and last band
 * positions.
 */
using Xunit;

namespace 上位机控制程序1.Tests
{
    public class EQ_MathTests
    {
        /// <summary>
        /// Fills the type, frequency, gain and Q of the band at the given index of the math's list
        /// and returns it.
        /// </summary>
        private static EQ_duan band(EQ_Math math, int index, string type, double hz, double boost, double q)
        {
            EQ_duan duan = math.EQ_duan_list[index];
            duan.EQduan_typeName = type;
            duan.EQduan_Hz_value = hz;
            duan.EQduan_Boost_value = boost;
            duan.EQduan_Q = q;
            return duan;
        }

        [Fact]
        public void HzAndDbMapToCanvasAndBackAsTheReceivedBandsAreSet()
        {
            EQ_Math math = new EQ_Math(10) { canvas_ActualWidth = 900, canvas_ActualHeight = 300 };

            Assert.Equal(0, math.HzForX(20), 6);
            Assert.Equal(900, math.HzForX(20000), 6);
            // About 632 Hz, the geometric mean of the two ends, lands at mid-width 450, so the
            // axis is logarithmic.
            Assert.Equal(450, math.HzForX(System.Math.Sqrt(20 * 20000)), 6);
            // Y is relative to the centre line: +20 dB at the top, phase +-180 degrees at the edges
            Assert.Equal(-150, math.dBForY(20), 6);
            // Adding back half the 300 height turns the relative -20 dB into 300, the bottom edge.
            Assert.Equal(300, math.dBForY(-20) + math.canvas_ActualHeight / 2, 6);
            Assert.Equal(150, math.DegreesForY(-180), 6);

            // RD_All writes canvas coordinates; the band keeps the values behind them
            EQ_duan duan = math.EQ_duan_list[3];
            duan.EQduan_Hz = math.HzForX(1000);
            duan.EQduan_Boost = math.dBForY(-6.5);
            Assert.Equal(1000, duan.EQduan_Hz_value, 6);
            Assert.Equal(-6.5, duan.EQduan_Boost_value, 6);
        }

        [Fact]
        public void PeakingBandHasItsGainAtTheCentreAndNoneFarAway()
        {
            EQ_duan peak = band(new EQ_Math(10), 4, "Peaking", 1000, 6, 1);

            Assert.Equal(6, peak.dBAt(1000), 6);
            Assert.Equal(0, peak.dBAt(20), 1);
            Assert.Equal(0, peak.dBAt(20000), 1);
            peak.bypass = true;
            Assert.Equal(0, peak.dBAt(1000), 6);
        }

        [Fact]
        public void CrossoverSlopeFollowsItsTypeAndPosition()
        {
            EQ_Math math = new EQ_Math(10);
            EQ_duan hp = band(math, 0, "24dB_L-R", 1000, 0, 1);
            EQ_duan lp = band(math, 9, "24dB_L-R", 1000, 0, 1);

            // Linkwitz-Riley is -6.02 dB at the crossover; a 24 dB/octave slope one decade below
            // gives -80 dB.
            Assert.Equal(-6.02, hp.dBAt(1000), 2);
            Assert.Equal(-80, hp.dBAt(100), 1);
            Assert.Equal(0, hp.dBAt(10000), 2);
            Assert.Equal(-80, lp.dBAt(10000), 1);
            Assert.Equal(0, lp.dBAt(100), 2);

            // Butterworth and Bessel are -3 dB at the set frequency, the order sets the slope
            lp.EQduan_typeName = "18dB_Bworth";
            Assert.Equal(-3.01, lp.dBAt(1000), 2);
            // The 18 dB slope gives -60 dB one decade above.
            Assert.Equal(-60, lp.dBAt(10000), 1);
            hp.EQduan_typeName = "48dB_Bessel";
            Assert.Equal(-3.01, hp.dBAt(1000), 2);

            // a crossover name on an EQ band position does nothing
            Assert.Equal(0, band(math, 5, "24dB_L-R", 1000, 0, 1).dBAt(100), 6);
        }
    }
}
