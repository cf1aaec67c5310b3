/*
 * Defines the wire format shared with the devices: byte-based enums for function code, status code
 * and in/out flag, a packet header, and packed structs for settings, EQ, limiters, FIR, heartbeats
 * and full sync snapshots. Every struct uses sequential layout with Pack = 1, so fields sit back
 * to back in declaration order with no alignment gaps. Small one-field structs are nested into
 * larger ones, so resizing one field shifts every offset in each snapshot that embeds it.
 * Receivers such as RD_Q12D compare Marshal.SizeOf with the packet length before converting, so
 * layout and length must agree exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace 上位机控制程序1
{
    /// <summary>
    /// 通讯协议：包头、功能码和与设备收发的数据结构
    /// </summary>
    public class Struct_test
    {
        //功能码
        public enum Gongneng : byte
        {
            /// <summary>
            /// Values run from 0x01 to 0x44; the byte base lets a value be cast straight into
            /// structHeader.Function_code.
            /// </summary>
            search_code = 0x01,//广播搜索设备
            foundMe_code = 0x02,//定位设备
            rename_code = 0x03,//设备重命名
            rs485_Brt_change_code = 0x04,//485波特率
            standby = 0x05,//待机
            /// <summary>
            /// STANDBY shares 0x05 with standby, so either name parses to the same value, but
            /// turning 0x05 back into a name with ToString may give either one.
            /// </summary>
            STANDBY = 0x05,
            ROTARY_LOCK = 0x06,//面板旋钮锁定
            VolCH = 0x07,//音量
            muteCH = 0x08,//静音
            DelayCH = 0x09,//延时
            PhaseCH = 0x0A,//相位
            GainCH = 0x0B,//输入增益
            matrix_code = 0x0C,//路由矩阵
            Source = 0x0D,//音源
            SignalCH = 0x0E,//信号类型
            AnalogTypeCH = 0x0F,//模拟类型
            GainSetCH = 0x10,
            KnobVolCH = 0x11,//旋钮音量
            DzDyCH = 0x12,//定阻定压
            BridgeCH = 0x13,//桥接
            FilterCH = 0x14,//分频类型
            NoiseGateCH = 0x15,//噪声门
            FIR_BypassCH = 0x16,
            FeedBack = 0x17,//反馈抑制
            FeedBack_ByPass = 0x18,
            EQ_Type = 0x19,//EQ单段
            EQ_Q = 0x1A,
            EQ_Freq = 0x1B,
            EQ_Boost = 0x1C,
            EQ_Freq_and_Boost = 0x1D,
            Peak_Hold = 0x1E,//限幅单项
            Peak_Release = 0x1F,
            Peak_Threshold = 0x20,
            Peak_Bypass = 0x21,
            RMS_Threshold = 0x22,
            RMS_Bypass = 0x23,
            RMS_Attack = 0x24,
            RMS_Release = 0x25,
            RMS_Auto = 0x26,
            DEQ_code = 0x27,//动态EQ
            跨通路和同步输入控件 = 0x28,//同步数据
            getState = 0x29,//心跳 状态
            Save_Recall = 0x2A,//场景名称
            CH_data = 0x2B,//通道复制
            IOS_data = 0x2C,
            SN_table = 0x2D,
            FIRRelating = 0x2E,
            FIR_all = 0x2F,
            SpeakerData = 0x30,
            PowerAllot = 0x31,//功率分配
            InputPriority = 0x32,//输入优先级
            Source_Delay_Gain = 0x33,//音源延时增益匹配
            EQ_CH = 0x34,//整通道EQ
            SET_FM_HZ = 0x35,
            Peak_Limiter = 0x36,
            RMS_Limiter = 0x37,
            上位机查询空间 = 0x38,//网络配置
            DanteSourceNum = 0x39,
            Limiter = 0x3A,//RMS和Peak限幅
            G77IdNameIn = 0x3B,
            G77IdNameOut = 0x3C,
            AUDIO_AUTO_SLEEP = 0x3D,
            AUDIO_AUTO_SLEEP_TIME = 0x3E,
            AUDIO_AUTO_SLEEP_Gate = 0x3F,
            AUDIO_MONO_MODE = 0x40,
            DA8300_restore = 0x41,
            bequiet = 0x42,
            Update_code = 0x43,//固件升级
            NoiseGate_Threshold = 0x44,//噪声门门限
        }
        //状态码
        public enum Responsed : byte
        {
            /// <summary>
            /// Several names share each value: 0 for Write, Response and response; 2 for Read,
            /// Request_response and 查询; 3 for Remove and Request_not_response. Comparisons by value
            /// treat them as the same code.
            /// </summary>
            Write = 0,//写入并应答
            Response = 0,
            response = 0,
            NOT_Response = 1,//写入不应答
            Read = 2,//读取
            Request_response = 2,
            查询 = 2,
            Remove = 3,//删除
            Request_not_response = 3,
        }
        //输入输出标志
        public enum in_out_flag : byte
        {
            /// <summary>
            /// in_flag 0 marks an input, 1 an output under any of OUT, Out and 输出, and 2 the whole
            /// device under NOT_FLAG_INTOROUT or device; the byte base matches
            /// structHeader.in_out_flag.
            /// </summary>
            in_flag = 0,
            OUT = 1,
            Out = 1,
            输出 = 1,
            NOT_FLAG_INTOROUT = 2,//整机
            device = 2,
        }

        //机器状态
        public enum Jiqizhuangtai : byte
        {
            正常 = 0,
            待机 = 1,
        }

        //包头
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct structHeader
        {
            /// <summary>
            /// With Pack = 1 the header is 9 bytes: five single bytes at offsets 0 to 4, then the
            /// Int32 Link at offset 5 with no padding before it, marshalled in host byte order.
            /// </summary>
            public byte Function_code;
            public byte Status_code;
            public byte chx;
            public byte in_out_flag;
            public byte Segment;
            public Int32 Link;
        }

        #region 单项数据
        /// <summary>
        /// Each single-value wrapper below marshals to exactly the size of its one field, e.g. 1
        /// byte for Standby_data and 4 for vol_data, so nesting them in larger structs adds no
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Standby_data
        {
            public byte Standby;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Rotary_encoder_to_lock
        {
            /// <summary>
            /// RD_DK, RD_Q12D and RD_YW23 treat only 1 as locked.
            /// </summary>
            public byte Rotary_lock;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct vol_data
        {
            public float vol;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct mute_data
        {
            public byte mute;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct delay_data
        {
            public float delay;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Inverted_data
        {
            public byte Inverted_datas;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct FIR_Bypass
        {
            /// <summary>
            /// FIR_Bypass and CH_bypass_data have the same one-byte layout but are separate types,
            /// so one cannot be assigned to the other without copying the byte.
            /// </summary>
            public byte bypass_datas;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CH_bypass_data
        {
            public byte bypass_datas;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Bridge_data
        {
            public byte Bridge_datas;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Source_data
        {
            public byte Source;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct usart_baudatrs
        {
            /// <summary>
            /// A 4-byte Int32 rate, marshalled in host byte order like every multi-byte field here.
            /// </summary>
            public Int32 usart_baudatr;
        }
        //音源延时增益匹配
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct gain_matching_data
        {
            /// <summary>
            /// Delay first, then volume: 8 bytes, with delay at offset 0 and volume at offset 4.
            /// </summary>
            public delay_data delay_matching;
            public vol_data vol_matching;
        }
        //路由矩阵的一个交叉点
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct routing_matrix
        {
            /// <summary>
            /// 5 bytes per crosspoint: a 4-byte volume, then a 1-byte mute.
            /// </summary>
            public vol_data vol_matrix;
            public mute_data mute_matrix;
        }
        #endregion

        #region EQ
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct freq_data
        {
            public float freq_datas;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct boost_data
        {
            public float boost_datas;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Q_data
        {
            public float Q_datas;
        }
        /// <summary>
        /// 类型为负数时表示该段直通：-(t+1) 即类型 t
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct type_data
        {
            /// <summary>
            /// Signed so the bypassed form fits: type 2 bypassed is stored as -3, and -1 means type
            /// 0 bypassed; 0 to 127 are active types.
            /// </summary>
            public SByte type_datas;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_freq_and_boost_data
        {
            /// <summary>
            /// 8 bytes in the same order as the first two fields of filter_data, so its bytes match
            /// the start of one band.
            /// </summary>
            public freq_data f_freq;
            public boost_data f_boost;
        }
        //一段EQ
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_data
        {
            /// <summary>
            /// One band is 13 bytes: frequency at offset 0, boost at 4, Q at 8 and the signed type
            /// at 12.
            /// </summary>
            public freq_data f_freq;
            public boost_data f_boost;
            public Q_data f_Q;
            public type_data f_Type;
        }
        //10段
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct input_filter_data
        {
            /// <summary>
            /// 10 bands of 13 bytes plus the bypass byte make 131 bytes; the bypass byte sits at
            /// offset 130.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 10)]
            public filter_data[] input;
            public CH_bypass_data f_CH_bypass;
        }
        //7段
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct out_filter_data
        {
            /// <summary>
            /// 7 bands make 92 bytes, with the bypass byte at offset 91.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 7)]
            public filter_data[] output;
            public CH_bypass_data f_CH_bypass;
        }
        //5段
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_data_5
        {
            /// <summary>
            /// 5 bands make 66 bytes; RD_Q12D hands filters and f_CH_bypass to RD_Active.getEQ10 as
            /// two separate arguments rather than passing the struct.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public filter_data[] filters;
            public CH_bypass_data f_CH_bypass;
        }
        /// <summary>
        /// 与 out_filter_data 字节相同，RD_All.Output_eq 直接按字节转换
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_data_7
        {
            /// <summary>
            /// Both layouts are 7 × 13 + 1 = 92 bytes.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 7)]
            public filter_data[] filters;
            public CH_bypass_data f_CH_bypass;
        }
        #endregion

        #region 限幅 动态EQ
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RMS_Limiter_Attack
        {
            public Int16 RMS_Limiter_Attacks;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RMS_Limiter_Release
        {
            public byte RMS_Limiter_Releases;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RMS_Limiter_Threshold
        {
            public float RMS_Limiter_Thresholds;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RMS_Limiter_Bypass
        {
            public byte RMS_Limiter_bypass;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RMS_Limiter_Auto
        {
            public byte RMS_Limiter_auto;
        }
        //RMS限幅，与 StruLimiter_R_P 的RMS部分同序
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct RMS_Limiter_data
        {
            /// <summary>
            /// 13 bytes: attack 2, release 1, threshold 4, bypass 1, auto 1, and the float maximum,
            /// which sits at offset 9.
            /// </summary>
            public RMS_Limiter_Attack f_RMS_Limiter_Attack;
            public RMS_Limiter_Release f_RMS_Limiter_Release;
            public RMS_Limiter_Threshold f_RMS_Limiter_Threshold;
            public RMS_Limiter_Bypass f_RMS_Limiter_Bypass;
            public RMS_Limiter_Auto f_RMS_Limiter_Auto;
            public float RMS_Limiter_max;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct peak_Limiter_hold
        {
            public Int16 peak_Limiter_holds;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct peak_Limiter_Decay
        {
            public Int16 peak_Limiter_Decays;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct peak_Limiter_Threshold
        {
            public float peak_Limiter_Thresholds;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct peak_Limiter_Bypass
        {
            public byte peak_Limiter_bypass;
        }
        //Peak限幅，与 StruLimiter_R_P 的Peak部分同序
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct peak_Limiter_data
        {
            /// <summary>
            /// Also 13 bytes: hold 2, decay 2, threshold 4, bypass 1, and peak_Limiter_max at
            /// offset 9.
            /// </summary>
            public peak_Limiter_hold f_peak_Limiter_hold;
            public peak_Limiter_Decay f_peak_Limiter_Decay;
            public peak_Limiter_Threshold f_peak_Limiter_Threshold;
            public peak_Limiter_Bypass f_peak_Limiter_Bypass;
            /// <summary>
            /// RD_Q12D passes this value, together with Out_400_100.maxV, to RD_44.setLimiter_max.
            /// </summary>
            public float peak_Limiter_max;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_Attack_data
        {
            public Int16 filter_Attacks;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_hold_data
        {
            public Int16 filter_hold;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_Release_data
        {
            public Int16 filter_Release;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_Knee_data
        {
            public byte filter_Knee;
        }
        //扩展点 门限点 限幅点
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct filter_Point_data
        {
            /// <summary>
            /// Index 0 to 2 follow the order named above; 12 bytes in total.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public float[] filter_Point;
        }
        //输入动态EQ
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Dynamics_Processors_filter_compressor
        {
            /// <summary>
            /// 20 bytes: attack, hold and release as Int16, knee as one byte, the 12-byte point
            /// array, then the bypass byte at offset 19.
            /// </summary>
            public filter_Attack_data filter_Attack;
            public filter_hold_data filter_hold;
            public filter_Release_data filter_Release;
            public filter_Knee_data filter_Knee;
            public filter_Point_data filter_Point;
            public CH_bypass_data filter_bypass;
        }
        #endregion

        #region FIR 场景 升级
        //512阶FIR
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct FIR_DATA512
        {
            /// <summary>
            /// 512 floats make 2048 bytes, the same size as one IOS_send_data payload.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 512)]
            public float[] fir_data;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Save_Recall_Name
        {
            /// <summary>
            /// Names are raw bytes, not strings, so any text encoding and terminator handling
            /// happen outside this struct.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] name;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Save_Recall_NameS
        {
            /// <summary>
            /// 16 names make 512 bytes; the 24-name form below makes 768.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
            public Save_Recall_Name[] Names;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Save_Recall_NameS_24
        {
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 24)]
            public Save_Recall_Name[] Names;
        }
        /// <summary>
        /// 分包传送：除最后一包外每包2048字节，packets_lenth 为最后一包的有效长度
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct IOS_send_data
        {
            /// <summary>
            /// The header fields take 12 bytes, so every packet marshals to 2060 bytes. For
            /// example, 5000 bytes go out as 2048 + 2048 + 904, and the last packet carries
            /// packets_lenth 904.
            /// </summary>
            public Int32 sum_packets_count;
            public Int32 step_count;
            public Int32 packets_lenth;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2048)]
            public byte[] send_data;
        }
        #endregion

        #region 心跳
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Voltage_data
        {
            public float Voltage_all;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Current_data
        {
            public float Current_all;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct temperature_data
        {
            public float temperature_all;
        }
        /// <summary>
        /// 4通道心跳，56字节；Ts 最后一个为电源温度。92字节的心跳前56字节即此结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct T_V_I_C_F_information_44
        {
            /// <summary>
            /// Offsets: Vs at 0, As at 16, Ts at 32, States at 52.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public Voltage_data[] Vs;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public Current_data[] As;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public temperature_data[] Ts;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] States;
        }
        //2通道心跳
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct T_V_I_C_F_information
        {
            /// <summary>
            /// 30 bytes: two voltages, two currents, three temperatures and two state bytes.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public Voltage_data[] Vs;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public Current_data[] As;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public temperature_data[] Ts;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] States;
        }
        //3通道心跳
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct T_Inf_400_100
        {
            /// <summary>
            /// 43 bytes; Ts has four entries while the other arrays have three, and RD_Q12D.setBasc
            /// reads Ts[3] as the power temperature.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Voltage_data[] Vs;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Current_data[] As;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public temperature_data[] Ts;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] States;
        }
        #endregion

        #region 同步数据
        //Q12D旧输入
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Input_400_100
        {
            /// <summary>
            /// 244 bytes in all; the seven vols and mutes entries are written by RD_Q12D to input
            /// slots 1 to 7.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 7)]
            public float[] vols;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] mutes;
            /// <summary>
            /// Three 66-byte 5-band blocks in a row; RD_Q12D sends them to inputs 0, 1 and 2 in
            /// this order.
            /// </summary>
            public filter_data_5 EQ5_xianlu;
            public filter_data_5 EQ5_huatong1;
            public filter_data_5 EQ5_huatong2;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public float[] Reverb_delays;
            /// <summary>
            /// FeedBack is signed, so negative settings fit in its one byte; these three bytes
            /// close the 244-byte block.
            /// </summary>
            public SByte FeedBack;
            public byte FeedBack_ByPass;
            public byte SignalType;
        }
        //Q12D旧输出
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Out_400_100
        {
            /// <summary>
            /// 93 bytes. The EQ comes first and the mute last, unlike Syncdata_ch where volume
            /// leads, so the two output layouts cannot be read as each other.
            /// </summary>
            public filter_data_5 EQ5_out;
            public float vol_out;
            public byte Inverted_data_out;
            public float delay_out;
            /// <summary>
            /// maxV is a float handed to RD_44.setLimiter_max together with
            /// peak_data_out.peak_Limiter_max.
            /// </summary>
            public float maxV;
            public peak_Limiter_data peak_data_out;
            public byte mute_out;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Syncdata_400_100
        {
            /// <summary>
            /// 844 bytes in all: name 32, standby 1, input 244, three 93-byte outputs, scene name
            /// 32 and 256 padding bytes.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            public Input_400_100 Input;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Out_400_100[] Outs;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
            public Byte[] Padding_Data;
        }
        //1进2出旧机型
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Synchronous_data
        {
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            /// <summary>
            /// A signed one-byte gain, so values run from -128 to 127.
            /// </summary>
            public SByte gain_in;
            public Source_data Source_in;
            public vol_data vol_in;
            public mute_data mute_in;
            public delay_data delay_in;
            public input_filter_data filter_in;
            /// <summary>
            /// 0 高音，1 低音
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public SynData_DK_CHOut[] Syn_out;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
            public Byte[] Padding_Data;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Synchronous_data1
        {
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            /// <summary>
            /// The rotary lock and bridge bytes inserted here are the only difference from
            /// Synchronous_data, so every later field sits 2 bytes further on than there.
            /// </summary>
            public Rotary_encoder_to_lock encoder_to_lock;
            public Bridge_data bridge;
            public SByte gain_in;
            public Source_data Source_in;
            public vol_data vol_in;
            public mute_data mute_in;
            public delay_data delay_in;
            public input_filter_data filter_in;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public SynData_DK_CHOut[] Syn_out;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
            public Byte[] Padding_Data;
        }
        //1进3出
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Synchronous_data_hs13
        {
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            public Rotary_encoder_to_lock encoder_to_lock;
            /// <summary>
            /// Unlike Synchronous_data1 there is no gain, source or bridge byte. A 20-byte input
            /// dynamic EQ follows the input EQ, and three DK output blocks come after it.
            /// </summary>
            public vol_data vol_in;
            public mute_data mute_in;
            public delay_data delay_in;
            public input_filter_data filter_in;
            public Dynamics_Processors_filter_compressor DEQ_in;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public SynData_DK_CHOut[] Syn_out;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
            public Byte[] Padding_Data;
        }
        //一个输入和一个输出通道，通道复制也用此结构
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Syncdata_ch
        {
            /// <summary>
            /// 322 bytes per channel. The input part is 10 bytes plus the 131-byte EQ and the
            /// 20-byte dynamic EQ. The output part is 10 bytes plus two 13-byte limiters, the noise
            /// byte and the 92-byte 7-band EQ. Two 16-byte names close the block.
            /// </summary>
            public vol_data vol_in;
            public mute_data mute_in;
            public delay_data delay_in;
            public Inverted_data Inverted_in;
            public input_filter_data filter_in;
            public Dynamics_Processors_filter_compressor DEQ_in;
            public vol_data vol_out;
            public mute_data mute_out;
            public delay_data delay_out;
            public Inverted_data Inverted_data_out;
            public RMS_Limiter_data RMS_Limiter_out;
            public peak_Limiter_data peak_data_out;
            public CH_bypass_data Noise_out;
            public out_filter_data filter_out;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Source_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] speaker_name;
        }
        //输出为10段EQ，带FIR直通和输出动态EQ
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Syncdata_ch_IAG
        {
            /// <summary>
            /// Same order as Syncdata_ch up to Noise_out, so the first 198 bytes line up. From
            /// filter_out on it differs: a 131-byte 10-band output EQ replaces the 92-byte one,
            /// followed by the FIR bypass byte and the output dynamic EQ block.
            /// </summary>
            public vol_data vol_in;
            public mute_data mute_in;
            public delay_data delay_in;
            public Inverted_data Inverted_in;
            public input_filter_data filter_in;
            public Dynamics_Processors_filter_compressor DEQ_in;
            public vol_data vol_out;
            public mute_data mute_out;
            public delay_data delay_out;
            public Inverted_data Inverted_data_out;
            public RMS_Limiter_data RMS_Limiter_out;
            public peak_Limiter_data peak_data_out;
            public CH_bypass_data Noise_out;
            /// <summary>
            /// RD_YW23 sends this block to RD_All.Output23_eq for each of its three channels.
            /// </summary>
            public input_filter_data filter_out;
            public FIR_Bypass fir_bypass;
            public SynDEQ_Data deq_out;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Source_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] speaker_name;
        }
        //4进4出
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Syncdata_44
        {
            /// <summary>
            /// 1676 bytes: name 32, standby and lock 2, two bridge bytes, four 322-byte channels,
            /// two 8-int link tables of 32 bytes each, scene name 32 and 256 padding bytes.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            public Rotary_encoder_to_lock encoder_to_lock;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public Bridge_data[] bridges;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public Syncdata_ch[] Syncs;
            /// <summary>
            /// Eight Int32 entries each for input and output links, handed as whole arrays to
            /// RD_44.setLinks by the DK and YW23 readers.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_input;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_output;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
            public Byte[] Padding_Data;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Syncdata_44_IAG
        {
            /// <summary>
            /// Same outer layout as Syncdata_44, with Syncdata_ch_IAG channel blocks in place of
            /// Syncdata_ch, so the total differs by four times the channel size difference.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            public Rotary_encoder_to_lock encoder_to_lock;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public Bridge_data[] bridges;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public Syncdata_ch_IAG[] Syncs;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_input;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_output;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
            public Byte[] Padding_Data;
        }
        //2进3出
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct Syncdata_YW23
        {
            /// <summary>
            /// Like Syncdata_44_IAG but without bridge bytes and with three channel blocks; RD_YW23
            /// loops over exactly three.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            public Rotary_encoder_to_lock encoder_to_lock;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Syncdata_ch_IAG[] Syncs;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_input;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_output;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
            public Byte[] Padding_Data;
        }
        //2进3出新版
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct YW_Syn23
        {
            /// <summary>
            /// Identical to Syncdata_YW23 up to Scene_mode_name, so the early offsets match. After
            /// that come the priority entries, the two auto-standby bytes and a 200-byte pad,
            /// instead of 256 bytes of padding.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] Machine_Dname;
            public Standby_data Standbys;
            public Rotary_encoder_to_lock encoder_to_lock;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public Syncdata_ch_IAG[] Syncs;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_input;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] link_output;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public Byte[] Scene_mode_name;
            /// <summary>
            /// One priority entry per channel; RD_YW23.setSync_new applies entry i to channel i.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
            public StruPriority[] SourcePrioritys;
            public byte AutoStandby;
            public byte AutoStandbyTime;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 200)]
            public Byte[] Padding_Data;
        }
        #endregion
    }
}
