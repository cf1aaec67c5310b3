/*
 * Keeps an input channel's dynamic EQ settings as dependency properties and sends the whole set
 * whenever one of them changes. Every sending property shares DEQPropertyChanged. It rebuilds a
 * Dynamics_Processors_filter_compressor from all current values, converts the two ratios into
 * breakpoints, and sends the struct with the input flag and link 0. YN is the only send gate;
 * Channels.isSend is not consulted.
 */
using System;
using System.Windows;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// An input channel's dynamic EQ (QuanJu.CH1_DEQ..CH8_DEQ). A change to any value sends the
    /// whole set to the device, unless YN is false: the receive side clears YN while it fills the
    /// values from a device packet, so they are not sent back.
    /// </summary>
    class DEQ_CH : DependencyObject
    {
        /// <summary>
        /// Zero-based input index, cast to byte as the packet channel.
        /// </summary>
        private int ch;//通道号，从0开始
        public DEQ_CH(int ch)
        {
            this.ch = ch;
        }

        /// <summary>
        /// YN has no callback, so turning it back on sends nothing. The values held at that point
        /// go out with the next change to another property.
        /// </summary>
        public static readonly DependencyProperty YNProperty =
            DependencyProperty.Register("YN", typeof(bool), typeof(DEQ_CH), new PropertyMetadata(true));
        public static readonly DependencyProperty AttackTimeProperty =
            DependencyProperty.Register("AttackTime", typeof(int), typeof(DEQ_CH), new PropertyMetadata(0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty HoldTimeProperty =
            DependencyProperty.Register("HoldTime", typeof(int), typeof(DEQ_CH), new PropertyMetadata(0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty ReleaseTimeProperty =
            DependencyProperty.Register("ReleaseTime", typeof(int), typeof(DEQ_CH), new PropertyMetadata(0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty KneeProperty =
            DependencyProperty.Register("Knee", typeof(int), typeof(DEQ_CH), new PropertyMetadata(0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty ThresholdProperty =
            DependencyProperty.Register("Threshold", typeof(double), typeof(DEQ_CH), new PropertyMetadata(0.0, new PropertyChangedCallback(DEQPropertyChanged)));
        /// <summary>
        /// Defaults of 100 for both ratios make the first and third breakpoints equal the
        /// threshold.
        /// </summary>
        public static readonly DependencyProperty ExpanderProperty =
            DependencyProperty.Register("Expander", typeof(double), typeof(DEQ_CH), new PropertyMetadata(100.0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty compressorProperty =
            DependencyProperty.Register("compressor", typeof(double), typeof(DEQ_CH), new PropertyMetadata(100.0, new PropertyChangedCallback(DEQPropertyChanged)));
        public static readonly DependencyProperty isByPassProperty =
            DependencyProperty.Register("isByPass", typeof(bool), typeof(DEQ_CH), new PropertyMetadata(false, new PropertyChangedCallback(DEQPropertyChanged)));

        public bool YN
        {
            //为false时不发送
            get { return (bool)GetValue(YNProperty); }
            set { SetValue(YNProperty, value); }
        }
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
        public double Threshold
        {
            //门限
            get { return (double)GetValue(ThresholdProperty); }
            set { SetValue(ThresholdProperty, value); }
        }
        public double Expander
        {
            //扩展比
            get { return (double)GetValue(ExpanderProperty); }
            set { SetValue(ExpanderProperty, value); }
        }
        public double compressor
        {
            //压缩比
            get { return (double)GetValue(compressorProperty); }
            set { SetValue(compressorProperty, value); }
        }
        public bool isByPass
        {
            get { return (bool)GetValue(isByPassProperty); }
            set { SetValue(isByPassProperty, value); }
        }
        /// <summary>
        /// The new value in e is not used. Every field is read back from the instance, so the
        /// packet always reflects the full current state.
        /// </summary>
        private static void DEQPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Registered only on DEQ_CH properties, so the cast is never null.
            DEQ_CH d = obj as DEQ_CH;
            if (!d.YN) return;//不进行发送
            float t = (float)d.Threshold;
            Dynamics_Processors_filter_compressor data = new Dynamics_Processors_filter_compressor();
            data.filter_Attack.filter_Attacks = (short)d.AttackTime;
            data.filter_hold.filter_hold = (short)d.HoldTime;
            data.filter_Release.filter_Release = (short)d.ReleaseTime;
            // Times are cut to short and the knee to one byte, dropping any higher bits.
            data.filter_Knee.filter_Knee = (byte)d.Knee;
            // The expander and limiter points are worked back from the ratios the way the receive
            // side works the ratios out of them; a ratio of 100 stands for a point equal to the
            // threshold.
            data.filter_Point.filter_Point = new float[]
            {
                d.Expander == 100 ? t : (float)(t - (t + 135) / d.Expander),
                t,
                d.compressor == 100 ? t : (float)(t + (21 - t) / d.compressor)
            };
            // Here 1 means bypassed, the opposite of the output dynamic EQ's bypass byte.
            data.filter_bypass.bypass_datas = d.isByPass ? (byte)0x01 : (byte)0x00;
            // Link 0, so only this input is addressed.
            UDP.SendStruct(Gongneng.DEQ_code, (byte)d.ch, in_out_flag.in_flag, 0, data);
        }
    }
}
