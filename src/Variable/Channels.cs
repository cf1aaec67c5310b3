/*
 * Keeps one input channel's settings as WPF dependency properties and turns each user change into
 * a UDP packet for the device. Each sending property is registered with BoolPropertyChanged,
 * DoublePropertyChanged or IntPropertyChanged. These switch on the property name to choose the
 * function code, the link count and the payload. Priority settings and each source's delay and
 * gain go out as combined structs, built from the current values of all their fields. Properties
 * registered without a callback never send anything when they change. Every callback returns at
 * once while the shared isSend flag is false.
 */
using System;
using System.Windows;
using 上位机控制程序1.Page;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// One input channel's state, bound to the UI. Property change callbacks send user edits to
    /// the device with this channel's number and the input flag in the header. Values applied
    /// from the device while isSend is false are not echoed back.
    /// </summary>
    public class Channels : DependencyObject
    {
        /// <summary>
        /// Shared by every input and output channel. The receive dispatch clears it while it applies
        /// a device packet and sets it again afterwards, so values read from the device are not
        /// sent back. User edits happen while it is true and go out at once.
        /// </summary>
        public static bool isSend = true;
        /// <summary>
        /// The channel number goes into every packet as (byte)ch, so numbers above 255 would wrap.
        /// </summary>
        private int ch;//通道号，从0开始
        public Limiters Limiter = new Limiters();//输入限幅
        public Sound_Mixing sound_Mix { get; private set; }//混音矩阵行
        public Channels(int ch)
        {
            this.ch = ch;
            // The mixing row is created with this channel's zero-based number in TDNums.
            sound_Mix = new Sound_Mixing() { TDNums = ch };
        }

        /// <summary>
        /// Volume changes go out as VolCH, with a link count taken from the link_Involume table for
        /// this channel.
        /// </summary>
        public static readonly DependencyProperty VolumeInputProperty =
            DependencyProperty.Register("VolumeInput", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        /// <summary>
        /// The default false means unmuted; the callback inverts the value before it goes on the
        /// wire.
        /// </summary>
        public static readonly DependencyProperty muteInputProperty =
            DependencyProperty.Register("muteInput", typeof(bool), typeof(Channels), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty DelayInputProperty =
            DependencyProperty.Register("DelayInput", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        /// <summary>
        /// Input gain is an int, but it travels as one signed byte, so only -128 to 127 arrive
        /// intact; for example, 200 becomes (sbyte)200 = -56.
        /// </summary>
        public static readonly DependencyProperty GainInputProperty =
            DependencyProperty.Register("GainInput", typeof(int), typeof(Channels), new PropertyMetadata(0, new PropertyChangedCallback(IntPropertyChanged)));
        /// <summary>
        /// GainSet, and VolumeKnob below, are sent as a bare float rather than wrapped in a struct.
        /// </summary>
        public static readonly DependencyProperty GainSetProperty =
            DependencyProperty.Register("GainSet", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty VolumeKnobProperty =
            DependencyProperty.Register("VolumeKnob", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty SignalTypeProperty =
            DependencyProperty.Register("SignalType", typeof(int), typeof(Channels), new PropertyMetadata(0, new PropertyChangedCallback(IntPropertyChanged)));
        /// <summary>
        /// SignalAutoType, SignalValue, SignalState, CHV, CHA and CHT have no callback, so setting
        /// them never sends a packet.
        /// </summary>
        public static readonly DependencyProperty SignalAutoTypeProperty =
            DependencyProperty.Register("SignalAutoType", typeof(int), typeof(Channels), new PropertyMetadata(0));
        public static readonly DependencyProperty AnalogTypeProperty =
            DependencyProperty.Register("AnalogType", typeof(int), typeof(Channels), new PropertyMetadata(0, new PropertyChangedCallback(IntPropertyChanged)));
        public static readonly DependencyProperty SignalValueProperty =
            DependencyProperty.Register("SignalValue", typeof(double), typeof(Channels), new PropertyMetadata(0.0));
        public static readonly DependencyProperty SignalStateProperty =
            DependencyProperty.Register("SignalState", typeof(int), typeof(Channels), new PropertyMetadata(0));
        public static readonly DependencyProperty CHVProperty =
            DependencyProperty.Register("CHV", typeof(double), typeof(Channels), new PropertyMetadata(0.0));
        public static readonly DependencyProperty CHAProperty =
            DependencyProperty.Register("CHA", typeof(double), typeof(Channels), new PropertyMetadata(0.0));
        public static readonly DependencyProperty CHTProperty =
            DependencyProperty.Register("CHT", typeof(double), typeof(Channels), new PropertyMetadata(0.0));
        /// <summary>
        /// Phase and FeedBack are registered without a callback, so changing them sends nothing
        /// from this class.
        /// </summary>
        public static readonly DependencyProperty PhaseProperty =
            DependencyProperty.Register("Phase", typeof(bool), typeof(Channels), new PropertyMetadata(false));
        public static readonly DependencyProperty FeedBackProperty =
            DependencyProperty.Register("FeedBack", typeof(int), typeof(Channels), new PropertyMetadata(0));
        /// <summary>
        /// The FIR bypass flag goes out with its own link count, from the link_FIR table.
        /// </summary>
        public static readonly DependencyProperty fir_BypassProperty =
            DependencyProperty.Register("fir_Bypass", typeof(bool), typeof(Channels), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        /// <summary>
        /// The default is 20.0, the only non-zero double default here. There is no callback, so
        /// changes are not sent.
        /// </summary>
        public static readonly DependencyProperty EQ_HP_FreProperty =
            DependencyProperty.Register("EQ_HP_Fre", typeof(double), typeof(Channels), new PropertyMetadata(20.0));
        public static readonly DependencyProperty DanteOutSourceNumProperty =
            DependencyProperty.Register("DanteOutSourceNum", typeof(int), typeof(Channels), new PropertyMetadata(0, new PropertyChangedCallback(IntPropertyChanged)));
        public static readonly DependencyProperty IsBackupProperty =
            DependencyProperty.Register("IsBackup", typeof(bool), typeof(Channels), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        /// <summary>
        /// The two priority properties have no callback of their own and only travel inside
        /// sendPriority. Changing just one of them sends nothing until IsBackup or AutoThreshold
        /// changes. The defaults 0 and 1 put analogue first and digital second.
        /// </summary>
        public static readonly DependencyProperty AutoPriority1Property =
            DependencyProperty.Register("AutoPriority1", typeof(int), typeof(Channels), new PropertyMetadata(0));
        public static readonly DependencyProperty AutoPriority2Property =
            DependencyProperty.Register("AutoPriority2", typeof(int), typeof(Channels), new PropertyMetadata(1));
        /// <summary>
        /// The threshold is cast to sbyte when sent, so values outside -128 to 127 wrap.
        /// </summary>
        public static readonly DependencyProperty AutoThresholdProperty =
            DependencyProperty.Register("AutoThreshold", typeof(int), typeof(Channels), new PropertyMetadata(0, new PropertyChangedCallback(IntPropertyChanged)));
        /// <summary>
        /// The six delay and gain properties below are grouped by source in DoublePropertyChanged,
        /// and either half of a pair resends both.
        /// </summary>
        public static readonly DependencyProperty Delay_AnaProperty =
            DependencyProperty.Register("Delay_Ana", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Gain_AnaProperty =
            DependencyProperty.Register("Gain_Ana", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Delay_DigProperty =
            DependencyProperty.Register("Delay_Dig", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Gain_DigProperty =
            DependencyProperty.Register("Gain_Dig", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Delay_AESProperty =
            DependencyProperty.Register("Delay_AES", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));
        public static readonly DependencyProperty Gain_AESProperty =
            DependencyProperty.Register("Gain_AES", typeof(double), typeof(Channels), new PropertyMetadata(0.0, new PropertyChangedCallback(DoublePropertyChanged)));

        public double VolumeInput
        {
            //输入音量
            get { return (double)GetValue(VolumeInputProperty); }
            // WPF does not raise the changed callback when the new value equals the old one, so
            // setting the same volume again sends nothing.
            set { SetValue(VolumeInputProperty, value); }
        }
        public bool muteInput
        {
            //输入静音，true为静音
            get { return (bool)GetValue(muteInputProperty); }
            set { SetValue(muteInputProperty, value); }
        }
        public double DelayInput
        {
            get { return (double)GetValue(DelayInputProperty); }
            set { SetValue(DelayInputProperty, value); }
        }
        public int GainInput
        {
            //输入增益
            get { return (int)GetValue(GainInputProperty); }
            set { SetValue(GainInputProperty, value); }
        }
        public double GainSet
        {
            get { return (double)GetValue(GainSetProperty); }
            set { SetValue(GainSetProperty, value); }
        }
        public double VolumeKnob
        {
            //旋钮音量
            get { return (double)GetValue(VolumeKnobProperty); }
            set { SetValue(VolumeKnobProperty, value); }
        }
        public int SignalType
        {
            //信号类型
            get { return (int)GetValue(SignalTypeProperty); }
            set { SetValue(SignalTypeProperty, value); }
        }
        public int SignalAutoType
        {
            get { return (int)GetValue(SignalAutoTypeProperty); }
            set { SetValue(SignalAutoTypeProperty, value); }
        }
        public int AnalogType
        {
            //模拟类型
            get { return (int)GetValue(AnalogTypeProperty); }
            set { SetValue(AnalogTypeProperty, value); }
        }
        public int SignalInput
        {
            //音源，设备的音源即音源选择绑定的信号类型
            get { return SignalType; }
            // SignalInput has no property of its own: setting it sets SignalType, which sends
            // SignalCH through IntPropertyChanged.
            set { SignalType = value; }
        }
        public double SignalValue
        {
            //输入电平
            get { return (double)GetValue(SignalValueProperty); }
            set { SetValue(SignalValueProperty, value); }
        }
        public int SignalState
        {
            get { return (int)GetValue(SignalStateProperty); }
            set { SetValue(SignalStateProperty, value); }
        }
        public double CHV
        {
            get { return (double)GetValue(CHVProperty); }
            set { SetValue(CHVProperty, value); }
        }
        public double CHA
        {
            get { return (double)GetValue(CHAProperty); }
            set { SetValue(CHAProperty, value); }
        }
        public double CHT
        {
            get { return (double)GetValue(CHTProperty); }
            set { SetValue(CHTProperty, value); }
        }
        public bool Phase
        {
            //相位
            get { return (bool)GetValue(PhaseProperty); }
            set { SetValue(PhaseProperty, value); }
        }
        public int FeedBack
        {
            //反馈抑制
            get { return (int)GetValue(FeedBackProperty); }
            set { SetValue(FeedBackProperty, value); }
        }
        public bool fir_Bypass
        {
            get { return (bool)GetValue(fir_BypassProperty); }
            set { SetValue(fir_BypassProperty, value); }
        }
        public double EQ_HP_Fre
        {
            //高通频率
            get { return (double)GetValue(EQ_HP_FreProperty); }
            set { SetValue(EQ_HP_FreProperty, value); }
        }
        public int DanteOutSourceNum
        {
            //Dante输出音源
            get { return (int)GetValue(DanteOutSourceNumProperty); }
            set { SetValue(DanteOutSourceNumProperty, value); }
        }
        public bool IsBackup
        {
            //优先权：false自动，true互斥
            get { return (bool)GetValue(IsBackupProperty); }
            set { SetValue(IsBackupProperty, value); }
        }
        public int AutoPriority1
        {
            //第一优先，0模拟 1数字
            get { return (int)GetValue(AutoPriority1Property); }
            set { SetValue(AutoPriority1Property, value); }
        }
        public int AutoPriority2
        {
            get { return (int)GetValue(AutoPriority2Property); }
            set { SetValue(AutoPriority2Property, value); }
        }
        public int AutoThreshold
        {
            //自动切换门限
            get { return (int)GetValue(AutoThresholdProperty); }
            set { SetValue(AutoThresholdProperty, value); }
        }
        public double Delay_Ana
        {
            //模拟音源延时
            get { return (double)GetValue(Delay_AnaProperty); }
            set { SetValue(Delay_AnaProperty, value); }
        }
        public double Gain_Ana
        {
            //模拟音源增益
            get { return (double)GetValue(Gain_AnaProperty); }
            set { SetValue(Gain_AnaProperty, value); }
        }
        public double Delay_Dig
        {
            get { return (double)GetValue(Delay_DigProperty); }
            set { SetValue(Delay_DigProperty, value); }
        }
        public double Gain_Dig
        {
            get { return (double)GetValue(Gain_DigProperty); }
            set { SetValue(Gain_DigProperty, value); }
        }
        public double Delay_AES
        {
            get { return (double)GetValue(Delay_AESProperty); }
            set { SetValue(Delay_AESProperty, value); }
        }
        public double Gain_AES
        {
            get { return (double)GetValue(Gain_AESProperty); }
            set { SetValue(Gain_AESProperty, value); }
        }

        //bool属性变化
        private static void BoolPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The flag is static, so while any device packet is being applied, changes on every
            // channel, input or output, are kept local.
            if (!isSend) return;//不进行发送
            // Only this class registers these properties, so obj is always a Channels here.
            Channels c = obj as Channels;
            bool b = (bool)e.NewValue;
            switch (e.Property.Name)
            {
                case "muteInput":
                    // On the wire 0 means muted, the reverse of the flag.
                    mute_data mute = new mute_data() { mute = b ? (byte)0x00 : (byte)0x01 };
                    UDP.SendStruct(Gongneng.muteCH, (byte)c.ch, in_out_flag.in_flag, 0, mute);
                    break;
                case "fir_Bypass":
                    // The bypass flag maps straight to the byte, 1 for true, unlike mute, which is
                    // inverted.
                    FIR_Bypass fir = new FIR_Bypass() { bypass_datas = b ? (byte)0x01 : (byte)0x00 };
                    // The link count makes linked inputs take the same FIR bypass setting.
                    UDP.SendStruct(Gongneng.FIR_BypassCH, (byte)c.ch, in_out_flag.in_flag, LinkFunction.getLinkNum(LinkFunction.LinkName.link_FIR, c.ch), fir);
                    break;
                case "IsBackup":
                    //优先权和门限一起发送
                    c.sendPriority();
                    break;
                default:
                    break;
            }
        }
        //double属性变化
        private static void DoublePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (!isSend) return;//不进行发送
            Channels c = obj as Channels;
            // The value is narrowed from double to float for the packet; for example, 0.1 is sent
            // as the nearest float, 0.100000001.
            float f = (float)(double)e.NewValue;
            switch (e.Property.Name)
            {
                case "VolumeInput":
                    // Linked inputs take the same volume on the device.
                    UDP.SendStruct(Gongneng.VolCH, (byte)c.ch, in_out_flag.in_flag, LinkFunction.getLinkNum(LinkFunction.LinkName.link_Involume, c.ch), new vol_data() { vol = f });
                    break;
                case "DelayInput":
                    // Delay goes out with a link count of 0, so only this channel changes even
                    // when inputs are linked.
                    UDP.SendStruct(Gongneng.DelayCH, (byte)c.ch, in_out_flag.in_flag, 0, new delay_data() { delay = f });
                    break;
                case "GainSet":
                    UDP.SendStruct(Gongneng.GainSetCH, (byte)c.ch, in_out_flag.in_flag, 0, f);
                    break;
                case "VolumeKnob":
                    UDP.SendStruct(Gongneng.KnobVolCH, (byte)c.ch, in_out_flag.in_flag, 0, f);
                    break;
                // Delay and gain of one source travel together; the segment picks the source:
                // 0 analogue, 1 digital, 2 AES.
                case "Delay_Ana":
                case "Gain_Ana":
                    // Both values are read back from the properties, so the one that just changed
                    // is already current. For example, setting Gain_Dig to 3 sends segment 1 with
                    // the unchanged Delay_Dig and a gain of 3.
                    c.sendMatching(0, c.Delay_Ana, c.Gain_Ana);
                    break;
                case "Delay_Dig":
                case "Gain_Dig":
                    c.sendMatching(1, c.Delay_Dig, c.Gain_Dig);
                    break;
                case "Delay_AES":
                case "Gain_AES":
                    c.sendMatching(2, c.Delay_AES, c.Gain_AES);
                    break;
                default:
                    break;
            }
        }
        //int属性变化
        private static void IntPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (!isSend) return;//不进行发送
            Channels c = obj as Channels;
            int i = (int)e.NewValue;
            switch (e.Property.Name)
            {
                case "GainInput":
                    // Signed gain: -6 goes out as 0xFA.
                    UDP.SendStruct(Gongneng.GainCH, (byte)c.ch, in_out_flag.in_flag, 0, (byte)(sbyte)i);
                    break;
                case "SignalType":
                    // Signal type, analogue type and the Dante source number are sent as one
                    // unsigned byte, so negative values or values above 255 wrap.
                    UDP.SendStruct(Gongneng.SignalCH, (byte)c.ch, in_out_flag.in_flag, 0, (byte)i);
                    break;
                case "AnalogType":
                    UDP.SendStruct(Gongneng.AnalogTypeCH, (byte)c.ch, in_out_flag.in_flag, 0, (byte)i);
                    break;
                case "DanteOutSourceNum":
                    UDP.SendStruct(Gongneng.DanteSourceNum, (byte)c.ch, in_out_flag.in_flag, 0, (byte)i);
                    break;
                case "AutoThreshold":
                    // A threshold change resends the whole priority struct, the same as an
                    // IsBackup change.
                    c.sendPriority();
                    break;
                default:
                    break;
            }
        }
        //音源优先权
        private void sendPriority()
        {
            // Built from the current property values, so all four fields go out together on every
            // change.
            StruPriority priority = new StruPriority()
            {
                First = (byte)AutoPriority1,
                Second = (byte)AutoPriority2,
                Backup = IsBackup ? (byte)0x01 : (byte)0x00,
                Threshold = (sbyte)AutoThreshold
            };
            // Priority is sent for this channel only, with a link count of 0.
            UDP.SendStruct(Gongneng.InputPriority, (byte)ch, in_out_flag.in_flag, 0, priority);
        }
        //音源延时增益匹配
        private void sendMatching(int segment, double delay, double gain)
        {
            gain_matching_data match = new gain_matching_data();
            match.delay_matching.delay = (float)delay;
            match.vol_matching.vol = (float)gain;
            // This call names the response kind Write itself, and the segment goes in the slot
            // that the five-argument calls use for the link count. Segment 2, for example, sends
            // the AES delay and gain.
            UDP.SendStruct(Gongneng.Source_Delay_Gain, Responsed.Write, (byte)ch, in_out_flag.in_flag, (byte)segment, match);
        }
    }
}
