/*
 * Gathers small global data holders: name tables for outputs, input sources and scenes that notify
 * their bindings, a rank-to-permission map, and a serial-number list without duplicates. It also
 * has two adapters for older device layouts. CH1To2 and CH400_100 store almost nothing themselves;
 * their properties read and write the shared QuanJu channel objects, so a value set through an
 * adapter is at once visible through QuanJu and the reverse. The limiter maximums of CH1To2 are
 * routed through ReceiveDatas.RD_44.setLimiter_max instead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// 全局数据里的小类：名称、权限、序列号表和老机型的通道数据
    /// </summary>
    static class Struct
    {
        /// <summary>
        /// 输出通道自定义名称，index从0开始，界面绑定Name1-Name4
        /// </summary>
        public class OutNames : INotifyPropertyChanged
        {
            /// <summary>
            /// Eight slots exist, though only the first four have bound properties. index must be 0
            /// to 7 or the array access throws.
            /// </summary>
            private string[] names = { "", "", "", "", "", "", "", "" };
            public event PropertyChangedEventHandler PropertyChanged;
            public string Name1 { get { return names[0]; } }
            public string Name2 { get { return names[1]; } }
            public string Name3 { get { return names[2]; } }
            public string Name4 { get { return names[3]; } }
            public void setOutName(int index, string name)
            {
                names[index] = name;
                // The event name is derived from the index, e.g. index 2 raises "Name3", so the
                // binding on Name3 rereads names[2].
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name" + (index + 1)));
            }
            public string getOutName(int index)
            {
                return names[index];
            }
        }
        /// <summary>
        /// 输入音源自定义名称，index从0开始，界面绑定Name1-Name4
        /// </summary>
        public class SourceNames : INotifyPropertyChanged
        {
            /// <summary>
            /// Same layout and rules as OutNames: eight slots, index 0 to 7, only Name1 to Name4
            /// bound.
            /// </summary>
            private string[] names = { "", "", "", "", "", "", "", "" };
            public event PropertyChangedEventHandler PropertyChanged;
            public string Name1 { get { return names[0]; } }
            public string Name2 { get { return names[1]; } }
            public string Name3 { get { return names[2]; } }
            public string Name4 { get { return names[3]; } }
            public void setSourceName(int index, string name)
            {
                names[index] = name;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name" + (index + 1)));
            }
            public string getSourceName(int index)
            {
                return names[index];
            }
        }
        /// <summary>
        /// 场景名称，编号从1开始，最多40个
        /// </summary>
        public class SaveNames : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Always 40 slots whatever Num says; with 16 or 24 scenes, the rest keep the empty
            /// strings set by RestSaveNames.
            /// </summary>
            public string[] Names { get; } = new string[40];
            public int Num { get; set; }//设备回复的场景个数(16、24或40)，0为还没有回复
            public SaveNames()
            {
                RestSaveNames();
            }
            public void setSaveName(int num, string name)
            {
                // num is 1-based: scene 1 goes to Names[0] and scene 40 to Names[39], while 0 or
                // anything above 40 throws. "Names" is raised because changing an array element is
                // not observable by itself.
                Names[num - 1] = name;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Names"));
            }
            //退出设备时清空
            public void RestSaveNames()
            {
                for (int i = 0; i < Names.Length; i++)
                    Names[i] = "";
                // Num is reset without a notification of its own; only "Names" is raised.
                Num = 0;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Names"));
            }
        }
        /// <summary>
        /// 当前权限下可用的功能，各功能需要的最低权限见 RankConfig（默认：0级只能查看，1级可调音量、静音、音源和待机，2级以上全部可用）
        /// </summary>
        public class MyRankS : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public bool input_Vol { get; private set; }
            public bool input_source { get; private set; }
            public bool out_mute { get; private set; }
            public bool basic_Standby { get; private set; }
            public bool out_limiter { get; private set; }
            public bool out_bridge { get; private set; }
            public bool basic_Lock { get; private set; }
            public void setRank(int rank)
            {
                // MinRanks is read by position and needs at least seven entries, in this order:
                // input volume, input source, output mute, standby, limiter, bridge, lock.
                int[] min = RankConfig.MinRanks;
                input_Vol = rank >= min[0];
                input_source = rank >= min[1];
                out_mute = rank >= min[2];
                basic_Standby = rank >= min[3];
                // Each flag is a plain comparison, e.g. with rank 1 and min[4] equal to 2, 1 >= 2
                // is false and out_limiter turns off.
                out_limiter = rank >= min[4];
                out_bridge = rank >= min[5];
                basic_Lock = rank >= min[6];
                // An empty property name tells WPF bindings that all properties changed, so one
                // event refreshes all seven flags.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
            }
        }
        /// <summary>
        /// 序列号表，同一序列号的项更新，否则添加
        /// </summary>
        public class SNumber_table
        {
            public List<Remote_server_struct> Items = new List<Remote_server_struct>();
            public void setItemData(Remote_server_struct rs)
            {
                // Serial numbers are compared element by element with SequenceEqual, not by
                // reference, so a new sequence with the same elements finds the existing entry.
                int i = Items.FindIndex(x => x.Serial_Number.SequenceEqual(rs.Serial_Number));
                // Replacing in place keeps an entry's position in Items; only new serial numbers
                // go to the end.
                if (i < 0)
                    Items.Add(rs);
                else
                    Items[i] = rs;
            }
        }
        /// <summary>
        /// 老款1进2出机型（高音、低音两路输出）：转到界面绑定的 CH1 和 CH_out1（高音）、CH_out2（低音）
        /// </summary>
        public class CH1To2
        {
            /// <summary>
            /// All input settings map onto QuanJu.CH1, with SignalInput standing for
            /// CH1.SignalType.
            /// </summary>
            public int SignalInput { get { return QuanJu.CH1.SignalType; } set { QuanJu.CH1.SignalType = value; } }
            public int GainInput { get { return QuanJu.CH1.GainInput; } set { QuanJu.CH1.GainInput = value; } }
            public double VolumeInput { get { return QuanJu.CH1.VolumeInput; } set { QuanJu.CH1.VolumeInput = value; } }
            public double DelayInput { get { return QuanJu.CH1.DelayInput; } set { QuanJu.CH1.DelayInput = value; } }
            public bool muteInput { get { return QuanJu.CH1.muteInput; } set { QuanJu.CH1.muteInput = value; } }
            /// <summary>
            /// Throughout this class, High means QuanJu.CH_out1 and Bass means QuanJu.CH_out2.
            /// </summary>
            public bool HighMute { get { return QuanJu.CH_out1.muteOut; } set { QuanJu.CH_out1.muteOut = value; } }
            public bool BassMute { get { return QuanJu.CH_out2.muteOut; } set { QuanJu.CH_out2.muteOut = value; } }
            //高音限幅，最大值按 RD_44.setLimiter_max 的规则写入
            public double HighClip { get { return QuanJu.CH_out1.Peak_Value; } set { QuanJu.CH_out1.Peak_Value = value; } }
            public double HighClip_KeepTime { get { return QuanJu.CH_out1.Peak_KeepTime; } set { QuanJu.CH_out1.Peak_KeepTime = value; } }
            public double HighClip_endTime { get { return QuanJu.CH_out1.Peak_endTime; } set { QuanJu.CH_out1.Peak_endTime = value; } }
            public bool High_peakPass { get { return QuanJu.CH_out1.Peak_Bypass; } set { QuanJu.CH_out1.Peak_Bypass = value; } }
            /// <summary>
            /// Setting this does not write peak_max directly. The value is narrowed to float and
            /// passed as the second argument of setLimiter_max, with 0 as the first argument and
            /// output index 0 as the third. The getter reads back the float held in CH_out1.
            /// </summary>
            public double peak1_max { get { return QuanJu.CH_out1.peak_max; } set { ReceiveDatas.RD_44.setLimiter_max(0, (float)value, 0); } }
            public double HighPowerlimit { get { return QuanJu.CH_out1.RMS_Value; } set { QuanJu.CH_out1.RMS_Value = value; } }
            public double HighPowerlimit_StartTime { get { return QuanJu.CH_out1.RMS_StartTime; } set { QuanJu.CH_out1.RMS_StartTime = value; } }
            public double HighPowerlimit_endTime { get { return QuanJu.CH_out1.RMS_endTime; } set { QuanJu.CH_out1.RMS_endTime = value; } }
            public bool High_RMSPass { get { return QuanJu.CH_out1.RMS_Bypass; } set { QuanJu.CH_out1.RMS_Bypass = value; } }
            public bool HighRMS_Auto { get { return QuanJu.CH_out1.RMS_Auto; } set { QuanJu.CH_out1.RMS_Auto = value; } }
            /// <summary>
            /// The RMS maximum goes in the first argument instead, with 0 in the peak slot and
            /// output index 0.
            /// </summary>
            public double RMS1_max { get { return QuanJu.CH_out1.RMS_max; } set { ReceiveDatas.RD_44.setLimiter_max((float)value, 0, 0); } }
            //低音限幅
            public double BassClip { get { return QuanJu.CH_out2.Peak_Value; } set { QuanJu.CH_out2.Peak_Value = value; } }
            public double BassClip_KeepTime { get { return QuanJu.CH_out2.Peak_KeepTime; } set { QuanJu.CH_out2.Peak_KeepTime = value; } }
            public double BassClip_endTime { get { return QuanJu.CH_out2.Peak_endTime; } set { QuanJu.CH_out2.Peak_endTime = value; } }
            public bool Bass_peakPass { get { return QuanJu.CH_out2.Peak_Bypass; } set { QuanJu.CH_out2.Peak_Bypass = value; } }
            /// <summary>
            /// Same as peak1_max, but with output index 1 for the bass output.
            /// </summary>
            public double peak2_max { get { return QuanJu.CH_out2.peak_max; } set { ReceiveDatas.RD_44.setLimiter_max(0, (float)value, 1); } }
            public double BassPowerlimit { get { return QuanJu.CH_out2.RMS_Value; } set { QuanJu.CH_out2.RMS_Value = value; } }
            public double BassPowerlimit_StartTime { get { return QuanJu.CH_out2.RMS_StartTime; } set { QuanJu.CH_out2.RMS_StartTime = value; } }
            public double BassPowerlimit_endTime { get { return QuanJu.CH_out2.RMS_endTime; } set { QuanJu.CH_out2.RMS_endTime = value; } }
            public bool Bass_RMSPass { get { return QuanJu.CH_out2.RMS_Bypass; } set { QuanJu.CH_out2.RMS_Bypass = value; } }
            public bool BassRMS_Auto { get { return QuanJu.CH_out2.RMS_Auto; } set { QuanJu.CH_out2.RMS_Auto = value; } }
            /// <summary>
            /// Same as RMS1_max, but with output index 1.
            /// </summary>
            public double RMS2_max { get { return QuanJu.CH_out2.RMS_max; } set { ReceiveDatas.RD_44.setLimiter_max((float)value, 0, 1); } }
        }
        /// <summary>
        /// Q12D(400_100)机型：总输出和7路音量、静音按设备的输入序号0~7转到 CH1~CH8，两个混响延时转到 CH1、CH2，信号类型转到 CH1；反馈抑制没有界面显示
        /// </summary>
        public class CH400_100
        {
            /// <summary>
            /// Signal type shares CH1 with the total output level and the first reverb delay.
            /// </summary>
            public int SignalType { get { return QuanJu.CH1.SignalType; } set { QuanJu.CH1.SignalType = value; } }
            /// <summary>
            /// FeedBack and FeedBack_ByPass are plain fields kept only in this object and are not
            /// forwarded to QuanJu.
            /// </summary>
            public int FeedBack;
            public bool FeedBack_ByPass;
            /// <summary>
            /// The total output uses CH1's input volume and mute, which shifts the numbered
            /// channels by one. VolumeN lives on CH(N+1), e.g. Volume3 reads
            /// QuanJu.CH4.VolumeInput.
            /// </summary>
            public double VolumeOut { get { return QuanJu.CH1.VolumeInput; } set { QuanJu.CH1.VolumeInput = value; } }
            public bool muteOut { get { return QuanJu.CH1.muteInput; } set { QuanJu.CH1.muteInput = value; } }
            public double Volume1 { get { return QuanJu.CH2.VolumeInput; } set { QuanJu.CH2.VolumeInput = value; } }
            public double Volume2 { get { return QuanJu.CH3.VolumeInput; } set { QuanJu.CH3.VolumeInput = value; } }
            public double Volume3 { get { return QuanJu.CH4.VolumeInput; } set { QuanJu.CH4.VolumeInput = value; } }
            public double Volume4 { get { return QuanJu.CH5.VolumeInput; } set { QuanJu.CH5.VolumeInput = value; } }
            public double Volume5 { get { return QuanJu.CH6.VolumeInput; } set { QuanJu.CH6.VolumeInput = value; } }
            public double Volume6 { get { return QuanJu.CH7.VolumeInput; } set { QuanJu.CH7.VolumeInput = value; } }
            public double Volume7 { get { return QuanJu.CH8.VolumeInput; } set { QuanJu.CH8.VolumeInput = value; } }
            /// <summary>
            /// The mutes follow the same shift, so mute1 is CH2.muteInput and mute7 is
            /// CH8.muteInput.
            /// </summary>
            public bool mute1 { get { return QuanJu.CH2.muteInput; } set { QuanJu.CH2.muteInput = value; } }
            public bool mute2 { get { return QuanJu.CH3.muteInput; } set { QuanJu.CH3.muteInput = value; } }
            public bool mute3 { get { return QuanJu.CH4.muteInput; } set { QuanJu.CH4.muteInput = value; } }
            public bool mute4 { get { return QuanJu.CH5.muteInput; } set { QuanJu.CH5.muteInput = value; } }
            public bool mute5 { get { return QuanJu.CH6.muteInput; } set { QuanJu.CH6.muteInput = value; } }
            public bool mute6 { get { return QuanJu.CH7.muteInput; } set { QuanJu.CH7.muteInput = value; } }
            public bool mute7 { get { return QuanJu.CH8.muteInput; } set { QuanJu.CH8.muteInput = value; } }
            /// <summary>
            /// The reverb delays reuse DelayInput of CH1 and CH2, the same objects that hold the
            /// total output and Volume1.
            /// </summary>
            public double Reverb_delay1 { get { return QuanJu.CH1.DelayInput; } set { QuanJu.CH1.DelayInput = value; } }
            public double Reverb_delay2 { get { return QuanJu.CH2.DelayInput; } set { QuanJu.CH2.DelayInput = value; } }
        }
    }
}
