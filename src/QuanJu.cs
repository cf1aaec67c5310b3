/*
 * Holds the program-wide state for the open device in static fields: basic device info, eight
 * input, eight output and eight DEQ channel objects, name and rank tables, copy buffers, and sync
 * bookkeeping. InitData runs at startup, setBasicDevice when a device is chosen, and
 * ResetInputState when leaving it. The instance properties return the same static objects, so any
 * new QuanJu() used as a binding source sees the shared data.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using static 上位机控制程序1.Variable.Struct;

namespace 上位机控制程序1
{
    /// <summary>
    /// 全局数据：当前设备的通道、复制缓存和同步数据。静态成员全局使用；
    /// 实例属性指向同一批对象，new QuanJu() 作为界面绑定的数据源
    /// </summary>
    partial class QuanJu
    {
        public static bool TestFalge = false;//演示模式
        /// <summary>
        /// Pages read device limits from here, such as InputTDNum for the input list and MinGain
        /// and MaxGain for gain sliders.
        /// </summary>
        public static Basic Basic1 = new Basic();
        public static int TongDaoNum = 0;//当前设备输入通道数
        public static sbyte This_TONGDAO = 0;//当前打开的通道，从0开始
        public static XQBW_tcpSever XQBW_tcpSever = new XQBW_tcpSever();

        #region 通道
        /// <summary>
        /// The constructors take zero-based channel numbers, so CH1 is channel 0 and CH8 is channel
        /// 7.
        /// </summary>
        public static Channels CH1 = new Channels(0);
        public static Channels CH2 = new Channels(1);
        public static Channels CH3 = new Channels(2);
        public static Channels CH4 = new Channels(3);
        public static Channels CH5 = new Channels(4);
        public static Channels CH6 = new Channels(5);
        public static Channels CH7 = new Channels(6);
        public static Channels CH8 = new Channels(7);
        public static Channels_out CH_out1 = new Channels_out(0);
        public static Channels_out CH_out2 = new Channels_out(1);
        public static Channels_out CH_out3 = new Channels_out(2);
        public static Channels_out CH_out4 = new Channels_out(3);
        public static Channels_out CH_out5 = new Channels_out(4);
        public static Channels_out CH_out6 = new Channels_out(5);
        public static Channels_out CH_out7 = new Channels_out(6);
        public static Channels_out CH_out8 = new Channels_out(7);
        public static DEQ_CH CH1_DEQ = new DEQ_CH(0);
        public static DEQ_CH CH2_DEQ = new DEQ_CH(1);
        public static DEQ_CH CH3_DEQ = new DEQ_CH(2);
        public static DEQ_CH CH4_DEQ = new DEQ_CH(3);
        public static DEQ_CH CH5_DEQ = new DEQ_CH(4);
        public static DEQ_CH CH6_DEQ = new DEQ_CH(5);
        public static DEQ_CH CH7_DEQ = new DEQ_CH(6);
        public static DEQ_CH CH8_DEQ = new DEQ_CH(7);
        public static CH1To2 CH1To2s = new CH1To2();//老款1进2出
        public static CH400_100 CH400_100s = new CH400_100();//Q12D
        #endregion

        #region 名称 权限
        public static OutNames OutNames = new OutNames();
        public static SourceNames SourceNames = new SourceNames();
        public static SaveNames SaveNames = new SaveNames();
        public static MyRankS MyRankS = new MyRankS();
        public static SNumber_table SNumber_table = new SNumber_table();
        /// <summary>
        /// Only scopes the SignalType enum, whose default value None is 0.
        /// </summary>
        public class myClass
        {
            //输入信号类型
            public enum SignalType
            {
                None,
                XLR,
                RCA,
                Mic
            }
        }
        #endregion

        #region 复制缓存
        /// <summary>
        /// These copy buffers are structs and so never null. Emptiness is marked instead by the
        /// sentinel value that InitData writes into one field of each.
        /// </summary>
        public static Struct_test.input_filter_data inEQ_Copydata;//bypass_datas为110时为空
        public static Struct_test.out_filter_data outEQ_Copydata;//bypass_datas为110时为空
        public static Struct_test.RMS_Limiter_data RMS_Copydata;//阈值为12345时为空
        public static Struct_test.peak_Limiter_data Peak_Copydata;//阈值为12345时为空
        public static Struct_test.Dynamics_Processors_filter_compressor DEQ_Copydata;//filter_Knee为120时为空
        public static byte[] Limiter_ConpyData;
        public static byte[] ChOut_Copydata;//音箱数据
        public static float[] Copy_FIR;
        public static byte[] Copy_FIR_bs;
        public static string Copy_FIRName;
        public static Struct_test.Syncdata_ch synch_Copydata;//通道复制
        public static byte[] synch_Copydata_bs;
        #endregion

        #region 同步数据
        public static byte[] Initial_Sync;//进入设备后第一次收到的同步数据，退出时比较
        public static byte[] Last_Sync;//退出前最后请求的同步数据
        public static bool IsRD_SynData = false;//已收到同步数据
        public static List<byte> BsTongbu;
        /// <summary>
        /// These lists start empty rather than null, so they can be appended to before any device
        /// data arrives.
        /// </summary>
        public static List<Struct_test.input_filter_data> input_Data = new List<Struct_test.input_filter_data>();
        public static List<Struct_test.out_filter_data> output_Data = new List<Struct_test.out_filter_data>();
        //IOS分包数据，IOS_Step为4804435时接收完整
        public static byte[] IOS_Data;
        public static int IOS_Step;
        public static int IOS_MaxStep;
        //各机型音箱数据的长度，115-117没有音箱数据结构，不接收
        public static int Speakerlenth_Ixratra = Marshal.SizeOf(typeof(SpeakerData_Ixratra));
        public static int Speakerlenth_Fentetro = Marshal.SizeOf(typeof(SpeakerData_Fentetro));
        public static int Speakerlenth_GALVEMEX = Marshal.SizeOf(typeof(SpeakerData_GALVEMEX));
        public static int Speakerlenth_115 = -1;
        public static int Speakerlenth_116 = -1;
        public static int Speakerlenth_117 = -1;
        #endregion

        /// <summary>
        /// 启动时调用：复制缓存置为空，按读到的权限设置可用功能
        /// </summary>
        public static void InitData()
        {
            // Without these writes the buffers would hold all-zero default structs, which do not
            // carry the empty markers.
            inEQ_Copydata.f_CH_bypass.bypass_datas = 110;
            outEQ_Copydata.f_CH_bypass.bypass_datas = 110;
            RMS_Copydata.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds = 12345;
            Peak_Copydata.f_peak_Limiter_Threshold.peak_Limiter_Thresholds = 12345;
            DEQ_Copydata.filter_Knee.filter_Knee = 120;
            RankConfig.ReadData();
            MyRankS.setRank(Uesr.getRank());
        }
        /// <summary>
        /// 选中的设备作为当前设备
        /// </summary>
        public static void setBasicDevice(Device_Info device_Info)
        {
            // Copies each field into the shared Basic1, so every page that reads Basic1 afterwards
            // sees the new device.
            Basic1.BasicDevice = device_Info;
            Basic1.ModeNumber = device_Info.ModeNumber;
            Basic1.DVN_Number = device_Info.DVN_Number;
            Basic1.LineMode = device_Info.DVN_Number;//XC44的DVN值是线路模式：5 Dante，6 AES3
            Basic1.Device_VN = device_Info.V_num;
            Basic1.FlowNum = device_Info.FlowNum;
            Basic1.InputTDNum = device_Info.InputTD;
            Basic1.OutTDNum = device_Info.OutputTD;
            Basic1.Model = device_Info.Mode;
            Basic1.DeviceName = device_Info.AutoName;
            Basic1.IPString = device_Info.IP;
        }
        /// <summary>
        /// 退出设备时清除从设备收到的同步状态，下次进入重新记录
        /// </summary>
        public static void ResetInputState()
        {
            // With the received flag cleared, the next device entry records its first sync block
            // as Initial_Sync again, and no earlier device's data is compared.
            Initial_Sync = null;
            Last_Sync = null;
            IsRD_SynData = false;
            BsTongbu = null;
        }

        #region 绑定用的实例属性
        /// <summary>
        /// Each getter returns the static object itself, so edits made through a binding reach the
        /// shared data.
        /// </summary>
        public Basic Basic { get { return Basic1; } }
        public Channels ch1 { get { return CH1; } }
        public Channels ch2 { get { return CH2; } }
        public Channels ch3 { get { return CH3; } }
        public Channels ch4 { get { return CH4; } }
        public Channels ch5 { get { return CH5; } }
        public Channels ch6 { get { return CH6; } }
        public Channels ch7 { get { return CH7; } }
        public Channels ch8 { get { return CH8; } }
        public Channels_out ch_out1 { get { return CH_out1; } }
        public Channels_out ch_out2 { get { return CH_out2; } }
        public Channels_out ch_out3 { get { return CH_out3; } }
        public Channels_out ch_out4 { get { return CH_out4; } }
        public Channels_out ch_out5 { get { return CH_out5; } }
        public Channels_out ch_out6 { get { return CH_out6; } }
        public Channels_out ch_out7 { get { return CH_out7; } }
        public Channels_out ch_out8 { get { return CH_out8; } }
        /// <summary>
        /// These index LinkFunction.OutLinks 0..7, so that list needs at least eight entries
        /// whenever a binding reads them.
        /// </summary>
        public Lingks link1 { get { return LinkFunction.OutLinks[0]; } }
        public Lingks link2 { get { return LinkFunction.OutLinks[1]; } }
        public Lingks link3 { get { return LinkFunction.OutLinks[2]; } }
        public Lingks link4 { get { return LinkFunction.OutLinks[3]; } }
        public Lingks link5 { get { return LinkFunction.OutLinks[4]; } }
        public Lingks link6 { get { return LinkFunction.OutLinks[5]; } }
        public Lingks link7 { get { return LinkFunction.OutLinks[6]; } }
        public Lingks link8 { get { return LinkFunction.OutLinks[7]; } }
        public OutNames outNames { get { return OutNames; } }
        public SourceNames sourceNames { get { return SourceNames; } }
        public SaveNames saveNames { get { return SaveNames; } }
        public MyRankS myRankS { get { return MyRankS; } }
        #endregion
    }
}
