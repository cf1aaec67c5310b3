/*
 * Mirrors SmaartJsonClass property for property, but keeps every scalar as a string, so values
 * such as State, FFT, MagThresh or Timestamp can be held exactly as received without numeric
 * conversion. Only Members and Running stay lists of strings. A serializer that matches by
 * property name can fill either class from the same object. A caller needing numbers must parse
 * these strings itself, and an empty or missing value simply stays null here instead of failing a
 * conversion.
 */
using System;
using System.Collections.Generic;

namespace 上位机控制程序1.MyTool
{
    public class SmaartJsonAllStringClass
    {
        public string Version { get; set; }
        public string State { get; set; }
        public string Auto { get; set; }
        public string Timestamp { get; set; }
        public string Group { get; set; }
        public string Meas { get; set; }
        public string Type { get; set; }
        public string Data { get; set; }
        public string FFT { get; set; }
        public string Window { get; set; }
        public string SR { get; set; }
        public string BD { get; set; }
        public string Avg { get; set; }
        public string AvgForm { get; set; }
        public string CohWeight { get; set; }
        public string MagThresh { get; set; }
        public string Delay { get; set; }
        public string Track { get; set; }
        public string SmoothMag { get; set; }
        public string SmoothPhs { get; set; }
        public string Band { get; set; }
        /// <summary>
        /// Members and Running are lists in both classes, so they need no string form.
        /// </summary>
        public List<string> Members { get; set; }
        public string Num { get; set; }
        public List<string> Running { get; set; }
        public string DevMea { get; set; }
        public string ChMea { get; set; }
        public string DevRef { get; set; }
        public string ChRef { get; set; }
        public string Invalid { get; set; }
        public string Resolution { get; set; }
        public string CalOffset { get; set; }
        public string Inst { get; set; }
        public string Display { get; set; }
        public string Gain { get; set; }
        public string DevOut { get; set; }
        public string ChOut1 { get; set; }
        public string ChOut2 { get; set; }
        public string Noise { get; set; }
        public string Capture { get; set; }
    }
}
