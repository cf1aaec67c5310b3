/*
 * Holds one output channel's settings and meters as WPF dependency properties and turns user edits
 * into device packets. Each property that sends is registered with one of three static callbacks.
 * A callback reads the owning instance's channel index, picks the function code by property name,
 * and calls UDP.SendStruct with the output flag. Properties registered without a callback, such as
 * the meter readings and the maximum values, only hold data for binding and send nothing when they
 * change. getLimiter packs every limiter field into one struct, which is sent when the load
 * changes. The instance also owns a DEQ_Out for the same channel index.
 */
using System;
using System.Windows;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// One output channel's state, bound to the UI. Property change callbacks send user edits to
    /// the device with this channel's number and the output flag in the header. Like Channels,
    /// nothing is sent while Channels.isSend is false.
    /// </summary>
    class Channels_out : DependencyObject
    {
        /// <summary>
        /// Zero-based index. Every packet casts it to byte, and bridge packets halve it.
        /// </summary>
        private int ch;//通道号，从0开始
        /// <summary>
        /// Created in the constructor with the same index, so its sends address the same output.
        /// </summary>
        public DEQ_Out DEQData;//动态EQ
        /// <summary>
        /// Construction sends nothing, because registered defaults do not trigger property changed
        /// callbacks.
        /// </summary>
        public Channels_out(int ch)
        {
            this.ch = ch;
            DEQData = new DEQ_Out(ch);
        }

        /// <summary>
        /// WPF calls a registered callback only when the effective value changes, so setting a
        /// property to the value it already has sends no packet.
        /// </summary>
        public static readonly DependencyProperty VolumeOutProperty =
            DependencyProperty.Register("VolumeOut", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty muteOutProperty =
            DependencyProperty.Register("muteOut", typeof(bool), typeof(Channels_out), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty DelayOutProperty =
            DependencyProperty.Register("DelayOut", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty PolarityProperty =
            DependencyProperty.Register("Polarity", typeof(bool), typeof(Channels_out), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty bridgeOutProperty =
            DependencyProperty.Register("bridgeOut", typeof(bool), typeof(Channels_out), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        /// <summary>
        /// BridgeType, FilterType and CPCR have no callback, so changing them here sends nothing.
        /// </summary>
        public static readonly DependencyProperty BridgeTypeProperty =
            DependencyProperty.Register("BridgeType", typeof(int), typeof(Channels_out), new PropertyMetadata(0));
        public static readonly DependencyProperty FilterTypeProperty =
            DependencyProperty.Register("FilterType", typeof(int), typeof(Channels_out), new PropertyMetadata(0));
        public static readonly DependencyProperty CPCRProperty =
            DependencyProperty.Register("CPCR", typeof(int), typeof(Channels_out), new PropertyMetadata(0));
        public static readonly DependencyProperty NoiseSwitchProperty =
            DependencyProperty.Register("NoiseSwitch", typeof(bool), typeof(Channels_out), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty NoiseGateProperty =
            DependencyProperty.Register("NoiseGate", typeof(int), typeof(Channels_out), new PropertyMetadata(0, new PropertyChangedCallback(NoiseGatePropertyChanged)));
        /// <summary>
        /// CHV, CHA, CHT, Clip and LimitdB carry no callback, so values written into them, such as
        /// received readings, are never echoed to the device.
        /// </summary>
        public static readonly DependencyProperty CHVProperty =
            DependencyProperty.Register("CHV", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0));
        public static readonly DependencyProperty CHAProperty =
            DependencyProperty.Register("CHA", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0));
        public static readonly DependencyProperty CHTProperty =
            DependencyProperty.Register("CHT", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ClipProperty =
            DependencyProperty.Register("Clip", typeof(int), typeof(Channels_out), new PropertyMetadata(0));
        public static readonly DependencyProperty LimitdBProperty =
            DependencyProperty.Register("LimitdB", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0));
        /// <summary>
        /// The default of 8.0 is the load that getLimiter packs until the property is set.
        /// </summary>
        public static readonly DependencyProperty LoadDataProperty =
            DependencyProperty.Register("LoadData", typeof(double), typeof(Channels_out), new PropertyMetadata(8.0, new PropertyChangedCallback(DoublePropertyChanged)));
        /// <summary>
        /// The RMS defaults (10, 1, 1) and the peak defaults (15, 1, 1) are what getLimiter packs
        /// until these properties are set.
        /// </summary>
        public static readonly DependencyProperty RMS_ValueProperty =
            DependencyProperty.Register("RMS_Value", typeof(double), typeof(Channels_out), new PropertyMetadata(10.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty RMS_StartTimeProperty =
            DependencyProperty.Register("RMS_StartTime", typeof(double), typeof(Channels_out), new PropertyMetadata(1.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty RMS_endTimeProperty =
            DependencyProperty.Register("RMS_endTime", typeof(double), typeof(Channels_out), new PropertyMetadata(1.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty RMS_BypassProperty =
            DependencyProperty.Register("RMS_Bypass", typeof(bool), typeof(Channels_out), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty RMS_AutoProperty =
            DependencyProperty.Register("RMS_Auto", typeof(bool), typeof(Channels_out), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        /// <summary>
        /// RMS_max and peak_max have no callback of their own. They reach the device only inside
        /// the struct built by getLimiter.
        /// </summary>
        public static readonly DependencyProperty RMS_maxProperty =
            DependencyProperty.Register("RMS_max", typeof(float), typeof(Channels_out), new PropertyMetadata(71.0f));
        public static readonly DependencyProperty Peak_ValueProperty =
            DependencyProperty.Register("Peak_Value", typeof(double), typeof(Channels_out), new PropertyMetadata(15.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Peak_KeepTimeProperty =
            DependencyProperty.Register("Peak_KeepTime", typeof(double), typeof(Channels_out), new PropertyMetadata(1.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Peak_endTimeProperty =
            DependencyProperty.Register("Peak_endTime", typeof(double), typeof(Channels_out), new PropertyMetadata(1.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Peak_BypassProperty =
            DependencyProperty.Register("Peak_Bypass", typeof(bool), typeof(Channels_out), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty peak_maxProperty =
            DependencyProperty.Register("peak_max", typeof(float), typeof(Channels_out), new PropertyMetadata(89.0f));
        /// <summary>
        /// None of the Allot properties sends anything when changed.
        /// </summary>
        public static readonly DependencyProperty AllotDzDyProperty =
            DependencyProperty.Register("AllotDzDy", typeof(int), typeof(Channels_out), new PropertyMetadata(0));
        public static readonly DependencyProperty AllotLoadProperty =
            DependencyProperty.Register("AllotLoad", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0));
        public static readonly DependencyProperty AllotVoltageProperty =
            DependencyProperty.Register("AllotVoltage", typeof(double), typeof(Channels_out), new PropertyMetadata(0.0));
        public static readonly DependencyProperty AllotSENProperty =
            DependencyProperty.Register("AllotSEN", typeof(int), typeof(Channels_out), new PropertyMetadata(0));

        /// <summary>
        /// Sent as a float, so any precision beyond float is lost on the wire.
        /// </summary>
        public double VolumeOut
        {
            //输出音量
            get { return (double)GetValue(VolumeOutProperty); }
            set { SetValue(VolumeOutProperty, value); }
        }
        public bool muteOut
        {
            //输出静音，true为静音
            get { return (bool)GetValue(muteOutProperty); }
            set { SetValue(muteOutProperty, value); }
        }
        public double DelayOut
        {
            get { return (double)GetValue(DelayOutProperty); }
            set { SetValue(DelayOutProperty, value); }
        }
        public bool Polarity
        {
            //极性，true为反相
            get { return (bool)GetValue(PolarityProperty); }
            set { SetValue(PolarityProperty, value); }
        }
        /// <summary>
        /// A change sends a bridge packet for the pair that holds this channel, not for the channel
        /// alone.
        /// </summary>
        public bool bridgeOut
        {
            //桥接，只在1、3、5、7通道上
            get { return (bool)GetValue(bridgeOutProperty); }
            set { SetValue(bridgeOutProperty, value); }
        }
        public int BridgeType
        {
            get { return (int)GetValue(BridgeTypeProperty); }
            set { SetValue(BridgeTypeProperty, value); }
        }
        public int FilterType
        {
            //分频类型
            get { return (int)GetValue(FilterTypeProperty); }
            set { SetValue(FilterTypeProperty, value); }
        }
        public int CPCR
        {
            //定阻定压
            get { return (int)GetValue(CPCRProperty); }
            set { SetValue(CPCRProperty, value); }
        }
        public bool NoiseSwitch
        {
            //噪声门开关
            get { return (bool)GetValue(NoiseSwitchProperty); }
            set { SetValue(NoiseSwitchProperty, value); }
        }
        public int NoiseGate
        {
            //噪声门门限
            get { return (int)GetValue(NoiseGateProperty); }
            set { SetValue(NoiseGateProperty, value); }
        }
        public double CHV
        {
            //输出电压
            get { return (double)GetValue(CHVProperty); }
            set { SetValue(CHVProperty, value); }
        }
        public double CHA
        {
            //输出电流
            get { return (double)GetValue(CHAProperty); }
            set { SetValue(CHAProperty, value); }
        }
        public double CHT
        {
            get { return (double)GetValue(CHTProperty); }
            set { SetValue(CHTProperty, value); }
        }
        public int Clip
        {
            //通道状态码
            get { return (int)GetValue(ClipProperty); }
            set { SetValue(ClipProperty, value); }
        }
        public double LimitdB
        {
            get { return (double)GetValue(LimitdBProperty); }
            set { SetValue(LimitdBProperty, value); }
        }
        public double LoadData
        {
            //负载
            get { return (double)GetValue(LoadDataProperty); }
            set { SetValue(LoadDataProperty, value); }
        }
        public double RMS_Value
        {
            get { return (double)GetValue(RMS_ValueProperty); }
            set { SetValue(RMS_ValueProperty, value); }
        }
        public double RMS_StartTime
        {
            get { return (double)GetValue(RMS_StartTimeProperty); }
            set { SetValue(RMS_StartTimeProperty, value); }
        }
        public double RMS_endTime
        {
            get { return (double)GetValue(RMS_endTimeProperty); }
            set { SetValue(RMS_endTimeProperty, value); }
        }
        public bool RMS_Bypass
        {
            get { return (bool)GetValue(RMS_BypassProperty); }
            set { SetValue(RMS_BypassProperty, value); }
        }
        public bool RMS_Auto
        {
            get { return (bool)GetValue(RMS_AutoProperty); }
            set { SetValue(RMS_AutoProperty, value); }
        }
        public float RMS_max
        {
            get { return (float)GetValue(RMS_maxProperty); }
            set { SetValue(RMS_maxProperty, value); }
        }
        public double Peak_Value
        {
            get { return (double)GetValue(Peak_ValueProperty); }
            set { SetValue(Peak_ValueProperty, value); }
        }
        public double Peak_KeepTime
        {
            get { return (double)GetValue(Peak_KeepTimeProperty); }
            set { SetValue(Peak_KeepTimeProperty, value); }
        }
        public double Peak_endTime
        {
            get { return (double)GetValue(Peak_endTimeProperty); }
            set { SetValue(Peak_endTimeProperty, value); }
        }
        public bool Peak_Bypass
        {
            get { return (bool)GetValue(Peak_BypassProperty); }
            set { SetValue(Peak_BypassProperty, value); }
        }
        public float peak_max
        {
            get { return (float)GetValue(peak_maxProperty); }
            set { SetValue(peak_maxProperty, value); }
        }
        public int AllotDzDy
        {
            //功率分配
            get { return (int)GetValue(AllotDzDyProperty); }
            set { SetValue(AllotDzDyProperty, value); }
        }
        public double AllotLoad
        {
            get { return (double)GetValue(AllotLoadProperty); }
            set { SetValue(AllotLoadProperty, value); }
        }
        public double AllotVoltage
        {
            get { return (double)GetValue(AllotVoltageProperty); }
            set { SetValue(AllotVoltageProperty, value); }
        }
        public int AllotSEN
        {
            get { return (int)GetValue(AllotSENProperty); }
            set { SetValue(AllotSENProperty, value); }
        }

        //bool属性变化
        private static void BoolPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Checked first, so while Channels.isSend is false a value set here changes only the
            // local property, and the device keeps its previous value.
            if (!Channels.isSend) return;//不进行发送
            // The callback is registered only on Channels_out properties, so the cast always
            // succeeds.
            Channels_out c = obj as Channels_out;
            bool b = (bool)e.NewValue;
            // b1 is the direct encoding, 1 for true. Mute, bridge, RMS auto and the noise gate
            // switch use the inverted byte instead.
            byte b1 = b ? (byte)0x01 : (byte)0x00;
            // Dispatch is by the registered name string. A renamed property must be matched here,
            // or its change falls to default and nothing is sent.
            switch (e.Property.Name)
            {
                // Mute passes LinkFunction.getLinkNum's value for output mute as the link
                // argument. Polarity, bridge and noise gate pass 0 instead.
                case "muteOut":
                    // On the wire 0 means muted.
                    UDP.SendStruct(Gongneng.muteCH, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_Outmute, c.ch), new mute_data() { mute = b ? (byte)0x00 : (byte)0x01 });
                    break;
                case "Polarity":
                    // Sent with link 0, and true goes out as 1.
                    UDP.SendStruct(Gongneng.PhaseCH, (byte)c.ch, in_out_flag.Out, 0, new Inverted_data() { Inverted_datas = b1 });
                    break;
                case "bridgeOut":
                    // Bridge packets address channel pairs: output 1 is pair 0, output 3 pair 1.
                    // Bridge type 0 means bridged.
                    UDP.SendStruct(Gongneng.BridgeCH, (byte)(c.ch / 2), in_out_flag.Out, 0, new Bridge_data() { Bridge_datas = b ? (byte)0x00 : (byte)0x01 });
                    break;
                case "RMS_Bypass":
                    // Sent as a bare byte, 1 meaning bypassed, the same encoding getLimiter uses.
                    UDP.SendStruct(Gongneng.RMS_Bypass, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutRMS, c.ch), b1);
                    break;
                case "RMS_Auto":
                    // Auto is on when the byte is 0.
                    UDP.SendStruct(Gongneng.RMS_Auto, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutRMS, c.ch), b ? (byte)0x00 : (byte)0x01);
                    break;
                case "Peak_Bypass":
                    // Uses the peak link value rather than the RMS one, so the RMS and peak
                    // limiters are linked separately.
                    UDP.SendStruct(Gongneng.Peak_Bypass, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_Outpeak, c.ch), b1);
                    break;
                case "NoiseSwitch":
                    // The noise gate is on when the byte is 0.
                    UDP.SendStruct(Gongneng.NoiseGateCH, (byte)c.ch, in_out_flag.Out, 0, new CH_bypass_data() { bypass_datas = b ? (byte)0x00 : (byte)0x01 });
                    break;
                default:
                    break;
            }
        }
        //噪声门门限
        private static void NoiseGatePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (!Channels.isSend) return;//不进行发送
            Channels_out c = obj as Channels_out;
            // The int goes out as one signed byte. The cast keeps only the low eight bits, so only
            // -128 to 127 arrive unchanged; for example, -60 stays -60.
            UDP.SendStruct(Gongneng.NoiseGate_Threshold, (byte)c.ch, in_out_flag.Out, 0, (sbyte)(int)e.NewValue);
        }
        //double属性变化
        private static void DoublePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (!Channels.isSend) return;//不进行发送
            Channels_out c = obj as Channels_out;
            // Each case converts d to the width of its device field: float for levels, short or
            // byte for times. The integral casts drop the fraction, so 2.9 becomes 2.
            double d = (double)e.NewValue;
            switch (e.Property.Name)
            {
                case "VolumeOut":
                    // Volume and delay use link 0, so they address only this output.
                    UDP.SendStruct(Gongneng.VolCH, (byte)c.ch, in_out_flag.Out, 0, new vol_data() { vol = (float)d });
                    break;
                case "DelayOut":
                    UDP.SendStruct(Gongneng.DelayCH, (byte)c.ch, in_out_flag.Out, 0, new delay_data() { delay = (float)d });
                    break;
                // Limiter edits carry the RMS or peak link bits, so linked outputs change with
                // this one.
                case "RMS_Value":
                    UDP.SendStruct(Gongneng.RMS_Threshold, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutRMS, c.ch), (float)d);
                    break;
                case "RMS_StartTime":
                    // Two bytes, low byte first.
                    UDP.SendStruct(Gongneng.RMS_Attack, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutRMS, c.ch), (short)d);
                    break;
                case "RMS_endTime":
                    // RMS release is narrowed to a single byte, while the peak hold and release go
                    // as short. This matches the field types packed by getLimiter.
                    UDP.SendStruct(Gongneng.RMS_Release, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutRMS, c.ch), (byte)d);
                    break;
                case "Peak_Value":
                    UDP.SendStruct(Gongneng.Peak_Threshold, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_Outpeak, c.ch), (float)d);
                    break;
                case "Peak_KeepTime":
                    UDP.SendStruct(Gongneng.Peak_Hold, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_Outpeak, c.ch), (short)d);
                    break;
                case "Peak_endTime":
                    UDP.SendStruct(Gongneng.Peak_Release, (byte)c.ch, in_out_flag.Out, LinkFunction.getLinkNum(LinkFunction.LinkName.link_Outpeak, c.ch), (short)d);
                    break;
                case "LoadData":
                    //负载只在整组限幅数据里
                    UDP.SendStruct(Gongneng.Limiter, Responsed.Write, (byte)c.ch, in_out_flag.Out, 0, c.getLimiter());
                    break;
                default:
                    break;
            }
        }
        //整组限幅数据
        public StruLimiter_R_P getLimiter()
        {
            // Reads the current property values at call time, with the same casts and byte
            // encodings as the single-value sends: RMS_Auto is inverted (0 when on), and both
            // bypass flags are 1 when set. Example: RMS_StartTime 1.0, RMS_endTime 1.0 and
            // RMS_Value 10.0 give RMS_Attack 1, RMS_Release 1 and RMS_Threshold 10f.
            return new StruLimiter_R_P()
            {
                RMS_Attack = (short)RMS_StartTime,
                RMS_Release = (byte)RMS_endTime,
                RMS_Threshold = (float)RMS_Value,
                RMS_Bypass = RMS_Bypass ? (byte)0x01 : (byte)0x00,
                RMS_Auto = RMS_Auto ? (byte)0x00 : (byte)0x01,
                RMS_Max = RMS_max,
                peak_Keep = (short)Peak_KeepTime,
                peak_Release = (short)Peak_endTime,
                peak_Threshold = (float)Peak_Value,
                peak_Bypass = Peak_Bypass ? (byte)0x01 : (byte)0x00,
                peak_Max = peak_max,
                LimterLoad = (float)LoadData
            };
        }
    }
}
