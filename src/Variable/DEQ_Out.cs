/*
 * Holds an output channel's dynamic EQ as a DEQ_Out, with crossover frequencies and a bypass flag,
 * plus four DEQ_Band objects with per-band times, knee and four points. Both types register the
 * same static DEQ_Out.DEQPropertyChanged. It finds the owning DEQ_Out, reads all four bands and
 * the crossovers, and sends one combined packet for the output. A band never sends on its own; it
 * depends on the owner reference set when DEQ_Out creates it. Each property change produces one
 * full packet, so setting many values sends many packets.
 */
using System;
using System.Linq;
using System.Windows;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// An output channel's dynamic EQ (Channels_out.DEQData): three crossover points and four
    /// bands. A change is sent as the whole SynDEQ_Data unless Channels.isSend is off (values
    /// applied from the device).
    /// </summary>
    class DEQ_Out : DependencyObject
    {
        /// <summary>
        /// Zero-based output index passed in by Channels_out, cast to byte when sending.
        /// </summary>
        private int ch;//输出通道号，从0开始
        /// <summary>
        /// Set once at construction. The send code reads the bands in this order, so Band1 fills
        /// index 0 of every per-band array and Band4 fills index 3.
        /// </summary>
        public DEQ_Band DEQ_Band1;
        public DEQ_Band DEQ_Band2;
        public DEQ_Band DEQ_Band3;
        public DEQ_Band DEQ_Band4;
        public DEQ_Out(int ch)
        {
            this.ch = ch;
            // Each band gets this instance as its owner, so its changes are sent under this
            // channel.
            DEQ_Band1 = new DEQ_Band(this);
            DEQ_Band2 = new DEQ_Band(this);
            DEQ_Band3 = new DEQ_Band(this);
            DEQ_Band4 = new DEQ_Band(this);
        }

        public static readonly DependencyProperty ByPassProperty =
            DependencyProperty.Register("ByPass", typeof(bool), typeof(DEQ_Out), new PropertyMetadata(false, new PropertyChangedCallback(DEQPropertyChanged)));
        /// <summary>
        /// Crossover points are Int16 here and widen to float only when packed.
        /// </summary>
        public static readonly DependencyProperty LowHzProperty =
            DependencyProperty.Register("LowHz", typeof(Int16), typeof(DEQ_Out), new PropertyMetadata((Int16)0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty MidHzProperty =
            DependencyProperty.Register("MidHz", typeof(Int16), typeof(DEQ_Out), new PropertyMetadata((Int16)0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty HighHzProperty =
            DependencyProperty.Register("HighHz", typeof(Int16), typeof(DEQ_Out), new PropertyMetadata((Int16)0, new PropertyChangedCallback(DEQPropertyChanged)));

        public bool ByPass
        {
            get { return (bool)GetValue(ByPassProperty); }
            set { SetValue(ByPassProperty, value); }
        }
        public Int16 LowHz
        {
            //分频点
            get { return (Int16)GetValue(LowHzProperty); }
            set { SetValue(LowHzProperty, value); }
        }
        public Int16 MidHz
        {
            get { return (Int16)GetValue(MidHzProperty); }
            set { SetValue(MidHzProperty, value); }
        }
        public Int16 HighHz
        {
            get { return (Int16)GetValue(HighHzProperty); }
            set { SetValue(HighHzProperty, value); }
        }
        public static void DEQPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (!Channels.isSend) return;//设备发来的值不发回
            // A band change arrives with the band as obj, so its owner is used. Either way, d is
            // the DEQ_Out whose whole state is sent.
            DEQ_Out d = obj is DEQ_Band ? (obj as DEQ_Band).owner : obj as DEQ_Out;
            DEQ_Band[] bands = { d.DEQ_Band1, d.DEQ_Band2, d.DEQ_Band3, d.DEQ_Band4 };
            SynDEQ_Data data = new SynDEQ_Data();
            // Each per-band array has four entries, one per band. Times are cut to short and knees
            // to one byte.
            data.Attack_Times = bands.Select(b => (short)b.AttackTime).ToArray();
            data.Hold_Times = bands.Select(b => (short)b.HoldTime).ToArray();
            data.Release_Times = bands.Select(b => (short)b.ReleaseTime).ToArray();
            data.Knees = bands.Select(b => (byte)b.Knee).ToArray();
            // Each band contributes its four points in P1 to P4 order.
            data.BandPoints = bands.Select(b => new StruDEQ_Points() { Points = new float[] { b.P1Value, b.P2Value, b.P3Value, b.P4Value } }).ToArray();
            // Example: LowHz 200, MidHz 1000 and HighHz 5000 go out as 200f, 1000f and 5000f.
            data.Frequencys = new float[] { d.LowHz, d.MidHz, d.HighHz };
            // Inverted: ByPass true is sent as 0 and false as 1, unlike the input dynamic EQ.
            data.bypass = d.ByPass ? (byte)0x00 : (byte)0x01;
            UDP.SendStruct(Gongneng.DEQ_code, (byte)d.ch, in_out_flag.Out, 0, data);
        }
    }

    /// <summary>
    /// One band of an output dynamic EQ.
    /// </summary>
    class DEQ_Band : DependencyObject
    {
        /// <summary>
        /// Must be the DEQ_Out that created this band, because the send callback reads the channel
        /// and all the other bands through it.
        /// </summary>
        public DEQ_Out owner;
        public DEQ_Band(DEQ_Out owner)
        {
            this.owner = owner;
        }
        public static readonly DependencyProperty AttackTimeProperty =
            DependencyProperty.Register("AttackTime", typeof(int), typeof(DEQ_Band), new PropertyMetadata(0, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));
        public static readonly DependencyProperty HoldTimeProperty =
            DependencyProperty.Register("HoldTime", typeof(int), typeof(DEQ_Band), new PropertyMetadata(0, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));
        public static readonly DependencyProperty ReleaseTimeProperty =
            DependencyProperty.Register("ReleaseTime", typeof(int), typeof(DEQ_Band), new PropertyMetadata(0, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));
        public static readonly DependencyProperty KneeProperty =
            DependencyProperty.Register("Knee", typeof(int), typeof(DEQ_Band), new PropertyMetadata(0, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));
        /// <summary>
        /// The point defaults of 0f send no packet at construction, since WPF calls the callback
        /// only when a value changes.
        /// </summary>
        public static readonly DependencyProperty P1ValueProperty =
            DependencyProperty.Register("P1Value", typeof(float), typeof(DEQ_Band), new PropertyMetadata(0f, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));
        public static readonly DependencyProperty P2ValueProperty =
            DependencyProperty.Register("P2Value", typeof(float), typeof(DEQ_Band), new PropertyMetadata(0f, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));
        public static readonly DependencyProperty P3ValueProperty =
            DependencyProperty.Register("P3Value", typeof(float), typeof(DEQ_Band), new PropertyMetadata(0f, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));
        public static readonly DependencyProperty P4ValueProperty =
            DependencyProperty.Register("P4Value", typeof(float), typeof(DEQ_Band), new PropertyMetadata(0f, new PropertyChangedCallback(DEQ_Out.DEQPropertyChanged)));

        public int AttackTime
        {
            //启动时间
            get { return (int)GetValue(AttackTimeProperty); }
            set { SetValue(AttackTimeProperty, value); }
        }
        public int HoldTime
        {
            //保持时间
            get { return (int)GetValue(HoldTimeProperty); }
            set { SetValue(HoldTimeProperty, value); }
        }
        public int ReleaseTime
        {
            //释放时间
            get { return (int)GetValue(ReleaseTimeProperty); }
            set { SetValue(ReleaseTimeProperty, value); }
        }
        public int Knee
        {
            get { return (int)GetValue(KneeProperty); }
            set { SetValue(KneeProperty, value); }
        }
        public float P1Value
        {
            //四个折点
            get { return (float)GetValue(P1ValueProperty); }
            set { SetValue(P1ValueProperty, value); }
        }
        public float P2Value
        {
            get { return (float)GetValue(P2ValueProperty); }
            set { SetValue(P2ValueProperty, value); }
        }
        public float P3Value
        {
            get { return (float)GetValue(P3ValueProperty); }
            set { SetValue(P3ValueProperty, value); }
        }
        public float P4Value
        {
            get { return (float)GetValue(P4ValueProperty); }
            set { SetValue(P4ValueProperty, value); }
        }
    }
}
