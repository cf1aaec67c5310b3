/*
 * The typed form of the same measurement settings and status held as all strings in
 * SmaartJsonAllStringClass, with identical property names. Counts, modes and flags are ints,
 * levels such as MagThresh, Delay, Invalid, CalOffset and Gain are floats, and names of groups,
 * measurements, devices and channels stay strings. Filling it requires each value to convert to
 * the declared type.
 */
using System;
using System.Collections.Generic;

namespace 上位机控制程序1.MyTool
{
    class SmaartJsonClass
    {
        public string Version { get; set; }
        public int State { get; set; }
        public int Auto { get; set; }
        /// <summary>
        /// Timestamp is a long, so values beyond the int range fit.
        /// </summary>
        public long Timestamp { get; set; }
        public string Group { get; set; }
        public string Meas { get; set; }
        public int Type { get; set; }
        public int Data { get; set; }
        public int FFT { get; set; }
        public string Window { get; set; }
        public int SR { get; set; }
        public int BD { get; set; }
        public int Avg { get; set; }
        public int AvgForm { get; set; }
        public int CohWeight { get; set; }
        /// <summary>
        /// MagThresh and Delay are floats, so fractional values are kept rather than truncated.
        /// </summary>
        public float MagThresh { get; set; }
        public float Delay { get; set; }
        public int Track { get; set; }
        public int SmoothMag { get; set; }
        public int SmoothPhs { get; set; }
        public int Band { get; set; }
        public List<string> Members { get; set; }
        public int Num { get; set; }
        public List<string> Running { get; set; }
        public string DevMea { get; set; }
        public string ChMea { get; set; }
        public string DevRef { get; set; }
        public string ChRef { get; set; }
        public float Invalid { get; set; }
        public int Resolution { get; set; }
        public float CalOffset { get; set; }
        public int Inst { get; set; }
        public int Display { get; set; }
        public float Gain { get; set; }
        public string DevOut { get; set; }
        public string ChOut1 { get; set; }
        public string ChOut2 { get; set; }
        public string Noise { get; set; }
        public string Capture { get; set; }
    }
}
