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
            private string[] names = { "", "", "", "", "", "", "", "" };
            public event PropertyChangedEventHandler PropertyChanged;
            public string Name1 { get { return names[0]; } }
            public string Name2 { get { return names[1]; } }
            public string Name3 { get { return names[2]; } }
            public string Name4 { get { return names[3]; } }
            public void setOutName(int index, string name)
            {
                names[index] = name;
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
            public string[] Names { get; } = new string[40];
            public int Num { get; set; }//设备回复的场景个数(16、24或40)，0为还没有回复
            public SaveNames()
            {
                RestSaveNames();
            }
            public void setSaveName(int num, string name)
            {
                Names[num - 1] = name;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Names"));
            }
            //退出设备时清空
            public void RestSaveNames()
            {
                for (int i = 0; i < Names.Length; i++)
                    Names[i] = "";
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
                int[] min = RankConfig.MinRanks;
                input_Vol = rank >= min[0];
                input_source = rank >= min[1];
                out_mute = rank >= min[2];
                basic_Standby = rank >= min[3];
                out_limiter = rank >= min[4];
                out_bridge = rank >= min[5];
                basic_Lock = rank >= min[6];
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
                int i = Items.FindIndex(x => x.Serial_Number.SequenceEqual(rs.Serial_Number));
                if (i < 0)
                    Items.Add(rs);
                else
                    Items[i] = rs;
            }
        }
        /// <summary>
        /// 老款1进2出机型（高音、低音两路输出）
        /// </summary>
        public class CH1To2
        {
            public int SignalInput;
            public int GainInput;
            public double VolumeInput;
            public double DelayInput;
            public bool muteInput;
            public bool HighMute;
            public bool BassMute;
            //高音限幅
            public double HighClip;
            public double HighClip_KeepTime;
            public double HighClip_endTime;
            public bool High_peakPass;
            public double peak1_max;
            public double HighPowerlimit;
            public double HighPowerlimit_StartTime;
            public double HighPowerlimit_endTime;
            public bool High_RMSPass;
            public bool HighRMS_Auto;
            public double RMS1_max;
            //低音限幅
            public double BassClip;
            public double BassClip_KeepTime;
            public double BassClip_endTime;
            public bool Bass_peakPass;
            public double peak2_max;
            public double BassPowerlimit;
            public double BassPowerlimit_StartTime;
            public double BassPowerlimit_endTime;
            public bool Bass_RMSPass;
            public bool BassRMS_Auto;
            public double RMS2_max;
        }
        /// <summary>
        /// Q12D(400_100)机型：总输出和7路音量、静音，反馈抑制和混响延时
        /// </summary>
        public class CH400_100
        {
            public int SignalType;
            public int FeedBack;
            public bool FeedBack_ByPass;
            public double VolumeOut;
            public bool muteOut;
            public double Volume1, Volume2, Volume3, Volume4, Volume5, Volume6, Volume7;
            public bool mute1, mute2, mute3, mute4, mute5, mute6, mute7;
            public double Reverb_delay1;
            public double Reverb_delay2;
        }
    }
}
