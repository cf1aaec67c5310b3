/*
 * Builds device data in code for demo mode. setDemo picks a sync-record builder by the current
 * flow letter and converts the record to bytes where the RD_* reader expects bytes. It then passes
 * the record and one heartbeat to the matching RD_* setter, as if a device had replied. The
 * builders compose shared pieces (EQ bands from the Hz10 and Hz7 tables, limiters, names, bridges)
 * into zero-filled records from newRecord. Imported FIRs and their names live in static
 * per-channel arrays that setDemo clears, and the limiter getters read back the current
 * output-channel globals so copying works without a device.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using 上位机控制程序1.ReceiveDatas;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1
{
    /// <summary>
    /// 演示模式的设备数据：没有设备时按当前设备的流程图字母在代码里做一份该机型的同步数据和一次心跳，
    /// 交给该机型的 RD_* 写入全局数据，界面和连接设备时一样显示。
    /// 演示值：音量0dB、不静音、延时0、平直EQ、限幅不直通。EQ、FIR、限幅窗口在演示模式下也从这里取数据
    /// </summary>
    class DemoData
    {
        //演示通道的FIR和名称，导入的FIR保存在这里；打开演示设备时清空
        private static float[][] FIRs = new float[8][];
        /// <summary>
        /// Both arrays have eight slots, indexed by channel 0 to 7; a null slot means nothing was
        /// imported, and the getters then supply defaults.
        /// </summary>
        private static byte[][] FIRNames = new byte[8][];
        //10段和7段EQ各段的频率：高通、各EQ段、低通
        private static readonly float[] Hz10 = { 20, 63, 125, 250, 500, 1000, 2000, 4000, 8000, 20000 };
        /// <summary>
        /// getEQ10 and getOutput loop a fixed 10 and 7 times over these tables, so each table must
        /// keep exactly that many entries.
        /// </summary>
        private static readonly float[] Hz7 = { 20, 125, 250, 1000, 4000, 8000, 20000 };

        /// <summary>
        /// 打开演示设备时调用：按流程图字母选机型的同步数据（其余机型用4进4出的），再给一次心跳。
        /// 写入期间不发送
        /// </summary>
        public static void setDemo()
        {
            //演示设备的地址（"Demo"）不是IP：Basic等不看isSend的写入也不会发到上一台打开过的设备
            UDP.setSendIP(QuanJu.Basic1.IPString);
            // Turned off so the RD_* setters below only fill the global data instead of sending
            // each change; it is turned back on after the heartbeat.
            Channels.isSend = false;
            // Fresh arrays drop any FIR imported for the previous demo device.
            FIRs = new float[8][];
            FIRNames = new byte[8][];
            // Letters are case-sensitive: "M" and "m" pick different builders.
            switch (QuanJu.Basic1.FlowNum)
            {
                case "l":
                    // The RD_Active setters take raw bytes, so the struct is marshalled first; the
                    // RD_44 setters below take the structs directly.
                    RD_Active.setSynData_AT1800D(UDP_tool.StructToBytes(getAT1800D()));
                    break;
                case "f":
                case "h":
                    RD_Active.setSynData_Active(UDP_tool.StructToBytes(getActive()));
                    break;
                case "r":
                    RD_Active.setSynData_DP_1(UDP_tool.StructToBytes(getDP_1()));
                    break;
                case "M":
                case "n":
                case "q":
                    RD_Active.setSynData_Flow_n(UDP_tool.StructToBytes(getFlow_n()));
                    break;
                case "m":
                    RD_Active.setSynData_Q12F(UDP_tool.StructToBytes(getQ12F()));
                    break;
                case "o":
                    RD_Active.setSynData_FDBLC(UDP_tool.StructToBytes(getFDBLC()));
                    break;
                case "B":
                case "G":
                case "N":
                case "P":
                    RD_44.setSynData_IXRATRA117(getIxratra117());
                    break;
                case "H":
                    RD_44.setSynData_Fentetro118(getFentetro118());
                    break;
                case "I":
                case "J":
                    RD_44.setSynData_GALVEMEX(getGALVEMEX());
                    RD_All.setPowerAllot(UDP_tool.StructToBytes(getPowerAllot()));
                    break;
                case "K":
                    RD_44.setSynData_DD(getDD());
                    break;
                default:
                    // Any letter not listed falls back to the 4-in 4-out record.
                    RD_44.setSync(get44());
                    break;
            }
            // The heartbeat comes after the sync data, while sending is still off.
            setHeart();
            Channels.isSend = true;
        }

        #region EQ FIR 限幅窗口
        /// <summary>
        /// 演示的10段EQ（输入和10段的输出），各通道相同
        /// </summary>
        public static Struct_test.input_filter_data getOutput10_eq(int ch)
        {
            // ch is not used; each call builds a new record, so a caller may change it without
            // affecting other channels.
            return getEQ10();
        }
        /// <summary>
        /// 演示的7段输出EQ
        /// </summary>
        public static Struct_test.out_filter_data getOutput()
        {
            Struct_test.out_filter_data eq = new Struct_test.out_filter_data();
            eq.output = new Struct_test.filter_data[7];
            for (int i = 0; i < 7; i++)
            {
                // Band i gets Hz7[i]: 20 Hz for the first band, 20000 Hz for the last.
                eq.output[i] = getBand(Hz7[i]);
            }
            return eq;
        }
        /// <summary>
        /// 演示通道的FIR，没有导入过时为512阶的单位冲激（直通）
        /// </summary>
        public static float[] getDemo_FIR(int td)
        {
            // td must be 0 to 7; the default is created once and then kept, so edits to the
            // returned array persist for that channel.
            if (FIRs[td] == null)
            {
                FIRs[td] = new float[512];
                // A single 1 at tap 0 followed by 511 zeros passes the signal unchanged.
                FIRs[td][0] = 1;
            }
            return FIRs[td];
        }
        /// <summary>
        /// 演示通道的FIR名称（32字节），没有时为空
        /// </summary>
        public static byte[] getDemo_FIRName(int td)
        {
            // A fresh zeroed buffer is returned on each call without filling the slot, so the
            // channel still counts as having no imported name.
            return FIRNames[td] ?? new byte[32];
        }
        /// <summary>
        /// 演示模式下导入的FIR作为该通道的FIR
        /// </summary>
        public static void setDemo_FIR(int td, float[] fir, string name)
        {
            // The array reference is stored as passed; the name is cut or zero-padded to 32 bytes.
            FIRs[td] = fir;
            FIRNames[td] = getName(name, 32);
        }
        /// <summary>
        /// 复制时代替设备的回复：输出通道现在的RMS限幅
        /// </summary>
        public static Struct_test.RMS_Limiter_data getRMS_Struct(int ch)
        {
            // ch must be 0 to 7, because Clipboard.getCHOutput returns null otherwise.
            Channels_out chOut = Clipboard.getCHOutput(ch);
            Struct_test.RMS_Limiter_data rms = new Struct_test.RMS_Limiter_data();
            // Each channel value is cast to the width of its record field (short, byte, float).
            rms.f_RMS_Limiter_Attack.RMS_Limiter_Attacks = (short)chOut.RMS_StartTime;
            rms.f_RMS_Limiter_Release.RMS_Limiter_Releases = (byte)chOut.RMS_endTime;
            rms.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds = (float)chOut.RMS_Value;
            // Bypass true becomes 1, false becomes 0.
            rms.f_RMS_Limiter_Bypass.RMS_Limiter_bypass = chOut.RMS_Bypass ? (byte)1 : (byte)0;
            //0为自动
            rms.f_RMS_Limiter_Auto.RMS_Limiter_auto = chOut.RMS_Auto ? (byte)0 : (byte)1;
            rms.RMS_Limiter_max = chOut.RMS_max;
            return rms;
        }
        /// <summary>
        /// 复制时代替设备的回复：输出通道现在的Peak限幅
        /// </summary>
        public static Struct_test.peak_Limiter_data getPeak_Struct(int ch)
        {
            Channels_out chOut = Clipboard.getCHOutput(ch);
            Struct_test.peak_Limiter_data peak = new Struct_test.peak_Limiter_data();
            // Hold, decay and threshold are cast the same way, and bypass true becomes 1.
            peak.f_peak_Limiter_hold.peak_Limiter_holds = (short)chOut.Peak_KeepTime;
            peak.f_peak_Limiter_Decay.peak_Limiter_Decays = (short)chOut.Peak_endTime;
            peak.f_peak_Limiter_Threshold.peak_Limiter_Thresholds = (float)chOut.Peak_Value;
            peak.f_peak_Limiter_Bypass.peak_Limiter_bypass = chOut.Peak_Bypass ? (byte)1 : (byte)0;
            peak.peak_Limiter_max = chOut.peak_max;
            return peak;
        }
        /// <summary>
        /// 复制时代替设备的回复：输出通道现在的整组限幅数据
        /// </summary>
        public static StruLimiter_R_P getLimiterStruct(int ch)
        {
            // The output channel builds the whole limiter record itself.
            return Clipboard.getCHOutput(ch).getLimiter();
        }
        #endregion

        #region 各部分的演示值
        //全0的记录（数组都按长度建好），再填演示值
        private static T newRecord<T>()
        {
            // A zero-filled buffer of the struct's marshalled size is unpacked into the struct,
            // which sizes every fixed-length array field. Records whose arrays are indexed
            // afterwards (Syncs[i], Load[i], Attack_Times[i]) are therefore created here.
            return (T)UDP_tool.BytesToStuct(new byte[Marshal.SizeOf(typeof(T))], typeof(T));
        }
        //名称转为定长字节，多出的截掉
        private static byte[] getName(string name, int length)
        {
            byte[] bytes = new byte[length];
            byte[] s = Encoding.Default.GetBytes(name);
            // E.g. "IN1" with length 16 gives its 3 bytes followed by 13 zeros; text longer than
            // length is cut at the byte count.
            Array.Copy(s, bytes, Math.Min(s.Length, length));
            return bytes;
        }
        private static byte[] inName(int ch)
        {
            // ch is 0-based, so channel 0 is named IN1.
            return getName("IN" + (ch + 1), 16);
        }
        private static byte[] outName(int ch)
        {
            return getName("OUT" + (ch + 1), 16);
        }
        //一段EQ：0dB，Q为1，类型为类型表的第0个（高低通12dB_Bworth，EQ段Peaking）
        private static Struct_test.filter_data getBand(float hz)
        {
            Struct_test.filter_data band = new Struct_test.filter_data();
            band.f_freq.freq_datas = hz;
            // Q is 1 for every band, so the demo bands differ only in frequency.
            band.f_Q.Q_datas = 1;
            return band;
        }
        private static Struct_test.input_filter_data getEQ10()
        {
            Struct_test.input_filter_data eq = new Struct_test.input_filter_data();
            // Ten bands, matching Hz10; the same record serves the inputs and the 10-band outputs.
            eq.input = new Struct_test.filter_data[10];
            for (int i = 0; i < 10; i++)
            {
                eq.input[i] = getBand(Hz10[i]);
            }
            return eq;
        }
        //5段EQ，用7段的中间5个频率
        private static Struct_test.filter_data_5 getEQ5()
        {
            Struct_test.filter_data_5 eq = new Struct_test.filter_data_5();
            eq.filters = new Struct_test.filter_data[5];
            for (int i = 0; i < 5; i++)
            {
                // Offset by one, so Hz7[1] to Hz7[5] are used: 125, 250, 1000, 4000 and 8000 Hz.
                eq.filters[i] = getBand(Hz7[i + 1]);
            }
            return eq;
        }
        //RMS限幅：阈值60，启动50，释放10，不直通，手动，最大71
        private static Struct_test.RMS_Limiter_data getRMS()
        {
            Struct_test.RMS_Limiter_data rms = new Struct_test.RMS_Limiter_data();
            rms.f_RMS_Limiter_Attack.RMS_Limiter_Attacks = 50;
            rms.f_RMS_Limiter_Release.RMS_Limiter_Releases = 10;
            rms.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds = 60;
            //0为自动
            rms.f_RMS_Limiter_Auto.RMS_Limiter_auto = 1;
            rms.RMS_Limiter_max = 71;
            return rms;
        }
        //Peak限幅：阈值80，保持10，释放100，不直通，最大89
        private static Struct_test.peak_Limiter_data getPeak()
        {
            Struct_test.peak_Limiter_data peak = new Struct_test.peak_Limiter_data();
            peak.f_peak_Limiter_hold.peak_Limiter_holds = 10;
            peak.f_peak_Limiter_Decay.peak_Limiter_Decays = 100;
            peak.f_peak_Limiter_Threshold.peak_Limiter_Thresholds = 80;
            peak.peak_Limiter_max = 89;
            return peak;
        }
        //输入动态EQ：直通，扩展点-135、门限-40、限幅点21（扩展比和压缩比都为1）
        private static Struct_test.Dynamics_Processors_filter_compressor getDEQ()
        {
            Struct_test.Dynamics_Processors_filter_compressor deq = new Struct_test.Dynamics_Processors_filter_compressor();
            deq.filter_Attack.filter_Attacks = 10;
            deq.filter_hold.filter_hold = 10;
            deq.filter_Release.filter_Release = 100;
            deq.filter_Point.filter_Point = new float[] { -135, -40, 21 };
            // A bypass value of 1 on the input DEQ contrasts with the output DEQ, whose bypass
            // stays 0.
            deq.filter_bypass.bypass_datas = 1;
            return deq;
        }
        //输出动态EQ：直通（bypass为0），低中高分频250、2000、8000Hz
        private static SynDEQ_Data getDEQ_Out()
        {
            // Created through newRecord so the four-entry arrays indexed below already exist.
            SynDEQ_Data deq = newRecord<SynDEQ_Data>();
            for (int i = 0; i < 4; i++)
            {
                deq.Attack_Times[i] = 10;
                deq.Hold_Times[i] = 10;
                deq.Release_Times[i] = 100;
                // Each of the four bands gets its own new point array rather than one shared
                // instance.
                deq.BandPoints[i].Points = new float[] { -80, -40, -20, 0 };
            }
            // Three crossover frequencies split the four bands.
            deq.Frequencys = new float[] { 250, 2000, 8000 };
            return deq;
        }
        //桥接：1为不桥接
        private static Struct_test.Bridge_data[] getBridges()
        {
            Struct_test.Bridge_data[] bridges = new Struct_test.Bridge_data[2];
            bridges[0].Bridge_datas = 1;
            bridges[1].Bridge_datas = 1;
            return bridges;
        }
        //输出通道块：不静音（1），噪声门关（1），7段EQ
        private static SynData_DK_CHOut getDK_CHOut()
        {
            SynData_DK_CHOut syn_out = new SynData_DK_CHOut();
            syn_out.mute_out.mute = 1;
            syn_out.RMS_Limiter_out = getRMS();
            syn_out.peak_data_out = getPeak();
            syn_out.Noise_out.bypass_datas = 1;
            syn_out.filter_out = getOutput();
            return syn_out;
        }
        #endregion

        #region 各机型的同步数据
        //默认：4进4出
        private static Struct_test.Syncdata_44 get44()
        {
            // newRecord sizes Syncs and the name arrays before they are filled.
            Struct_test.Syncdata_44 syn = newRecord<Struct_test.Syncdata_44>();
            syn.bridges = getBridges();
            for (int i = 0; i < 4; i++)
            {
                // Each block holds one input and one output, so both sides are set together.
                syn.Syncs[i].mute_in.mute = 1;
                syn.Syncs[i].filter_in = getEQ10();
                syn.Syncs[i].DEQ_in = getDEQ();
                syn.Syncs[i].mute_out.mute = 1;
                syn.Syncs[i].RMS_Limiter_out = getRMS();
                syn.Syncs[i].peak_data_out = getPeak();
                syn.Syncs[i].Noise_out.bypass_datas = 1;
                syn.Syncs[i].filter_out = getOutput();
                // The name fields are replaced with 16-byte buffers.
                syn.Syncs[i].Source_name = inName(i);
                syn.Syncs[i].speaker_name = outName(i);
            }
            // The scene name uses a 32-byte field, twice the channel-name length.
            syn.Scene_mode_name = getName("Demo", 32);
            return syn;
        }
        //流程l：1进3出
        private static SynData_AT1800D getAT1800D()
        {
            SynData_AT1800D syn = newRecord<SynData_AT1800D>();
            syn.muteIn = 1;
            syn.filter_in = getEQ10();
            // Three outputs share one input, so only the per-output arrays are filled in the loop.
            for (int i = 0; i < 3; i++)
            {
                syn.Filters[i] = getOutput();
                syn.mutes_Out[i] = 1;
                syn.peak_datas[i] = getPeak();
                syn.RMS_datas[i] = getRMS();
                syn.Noises[i] = 1;
                // Every demo output in every model gets load 8.
                syn.load_datas[i] = 8;
            }
            syn.Source_name = inName(0);
            syn.speaker1_name = outName(0);
            syn.speaker2_name = outName(1);
            syn.speaker3_name = outName(2);
            syn.Scene_mode_name = getName("Demo", 32);
            return syn;
        }
        //流程f、h：有源音箱
        private static SynData_Active getActive()
        {
            SynData_Active syn = newRecord<SynData_Active>();
            syn.bridges = getBridges();
            for (int i = 0; i < 4; i++)
            {
                syn.Syncs[i].mute_in.mute = 1;
                syn.Syncs[i].filter_in = getEQ10();
                // Each channel's output comes from getDK_CHOut, so outputs have 7-band EQ while
                // inputs have 10.
                syn.Syncs[i].Syn_out = getDK_CHOut();
                syn.Syncs[i].load_data = 8;
                syn.Syncs[i].Source_name = inName(i);
                syn.Syncs[i].speaker_name = outName(i);
            }
            syn.Scene_mode_name = getName("Demo", 32);
            return syn;
        }
        //流程r：DP-1，自动待机关（1），时长10
        private static SynData_DP_1 getDP_1()
        {
            SynData_DP_1 syn = newRecord<SynData_DP_1>();
            // The same AutoStandby 1 and AutoStandbyTime 10 recur in several builders below.
            syn.AutoStandby = 1;
            syn.AutoStandbyTime = 10;
            syn.Scene_mode_name = getName("Demo", 32);
            syn.Source_name = inName(0);
            syn.Speaker_name1 = outName(0);
            syn.Speaker_name2 = outName(1);
            syn.mute_in = 1;
            syn.filter_in = getEQ10();
            // Two outputs; the name fields above cover IN1, OUT1 and OUT2.
            for (int i = 0; i < 2; i++)
            {
                syn.filter_outs[i] = getOutput();
                syn.peakLimiters[i] = getPeak();
                syn.mutes_out[i] = 1;
                syn.limiterLoads[i] = 8;
                syn.RMSLimiters[i] = getRMS();
            }
            return syn;
        }
        //输入和它的音箱（带FIR、10段EQ、输出动态EQ）
        private static Synch_Fentetro118 getSynch_Fentetro118(int ch)
        {
            // Shared by the Flow_n and Fentetro118 builders, so both models get identical channel
            // blocks; the speaker has a 10-band output EQ rather than getOutput's 7.
            Synch_Fentetro118 syn = newRecord<Synch_Fentetro118>();
            syn.mute_in.mute = 1;
            syn.filter_in = getEQ10();
            syn.Source_name = inName(ch);
            syn.speaker.filter_out = getEQ10();
            syn.speaker.RMS_Limiter_out = getRMS();
            syn.speaker.peak_data_out = getPeak();
            syn.speaker.mute_out = 1;
            syn.speaker.load_data = 8;
            syn.speaker.SpeakerName = outName(ch);
            // The output DEQ needs its arrays sized, which getDEQ_Out does through newRecord.
            syn.speaker.deqData = getDEQ_Out();
            return syn;
        }
        //流程M、n、q：音源优先权1、2，门限-40；噪声门-80；自动待机关
        private static SynData_Flow_n getFlow_n()
        {
            SynData_Flow_n syn = newRecord<SynData_Flow_n>();
            syn.bridges = getBridges();
            for (int i = 0; i < 4; i++)
            {
                // Each channel block is built afresh, so no arrays are shared between channels.
                syn.Syncs[i] = getSynch_Fentetro118(i);
                syn.Mutes_in[i] = 1;
                // Every channel gets Second 1, Threshold -40 and noise gate -80.
                syn.SourcePrioritys[i].Second = 1;
                syn.SourcePrioritys[i].Threshold = -40;
                syn.NoiseGates[i] = -80;
            }
            syn.Scene_mode_name = getName("Demo", 32);
            syn.AutoStandby = 1;
            syn.AutoStandbyTime = 10;
            // AutoStandbyGate is set only in this flow group.
            syn.AutoStandbyGate = -60;
            return syn;
        }
        //流程m：3进2出
        private static SynData_Q12F getQ12F()
        {
            SynData_Q12F syn = newRecord<SynData_Q12F>();
            // Inputs and outputs are looped separately because this model has three inputs and two
            // outputs.
            for (int i = 0; i < 3; i++)
            {
                syn.mutes_in[i] = 1;
                syn.filters_in[i] = getEQ10();
            }
            for (int i = 0; i < 2; i++)
            {
                syn.Syn_out[i] = getDK_CHOut();
                syn.load_datas[i] = 8;
            }
            syn.Source1_name = inName(0);
            syn.Source2_name = inName(1);
            syn.Source3_name = inName(2);
            syn.speaker1_name = outName(0);
            syn.speaker2_name = outName(1);
            syn.Scene_mode_name = getName("Demo", 32);
            syn.AutoStandby = 1;
            syn.AutoStandbyTime = 10;
            return syn;
        }
        //流程o：FDB_LC，2进2出，5段EQ
        private static SynData_FDBLC getFDBLC()
        {
            SynData_FDBLC syn = newRecord<SynData_FDBLC>();
            // A single input EQ record rather than an array; both outputs use the same 5-band
            // layout.
            syn.filter_input = getEQ5();
            for (int i = 0; i < 2; i++)
            {
                syn.Syncs[i].mute_out = 1;
                syn.Syncs[i].filter_out = getEQ5();
                syn.Syncs[i].peak_data_out = getPeak();
                syn.Syncs[i].RMS_Limiter_out = getRMS();
                syn.Syncs[i].load_data = 8;
                syn.Syncs[i].speaker_name = outName(i);
            }
            syn.Scene_mode_name = getName("Demo", 32);
            syn.AutoStandby = 1;
            syn.AutoStandbyTime = 10;
            return syn;
        }
        //流程B、G、N、P：输入和它的音箱（带FIR、10段EQ），音箱型号名作为输出名称
        private static SynData_Ixratra117 getIxratra117()
        {
            SynData_Ixratra117 syn = newRecord<SynData_Ixratra117>();
            syn.bridges = getBridges();
            for (int i = 0; i < 4; i++)
            {
                syn.Syncs[i].mute_in.mute = 1;
                syn.Syncs[i].filter_in = getEQ10();
                syn.Syncs[i].Source_name = inName(i);
                // The speaker name goes into a 32-byte Machine_Dname field rather than the 16-byte
                // buffer from outName.
                syn.Syncs[i].speaker.Machine_Dname = getName("OUT" + (i + 1), 32);
                syn.Syncs[i].speaker.filter_out = getEQ10();
                syn.Syncs[i].speaker.RMS_Limiter_out = getRMS();
                syn.Syncs[i].speaker.peak_data_out = getPeak();
                syn.Syncs[i].speaker.mute_out.mute = 1;
                syn.Syncs[i].speaker.load_data = 8;
                // Input mute is set both in the channel block and in the model-level Mutes_in
                // array.
                syn.Mutes_in[i] = 1;
            }
            syn.Scene_mode_name = getName("Demo", 32);
            return syn;
        }
        //流程H
        private static SynData_Fentetro118 getFentetro118()
        {
            SynData_Fentetro118 syn = newRecord<SynData_Fentetro118>();
            syn.bridges = getBridges();
            for (int i = 0; i < 4; i++)
            {
                syn.Syncs[i] = getSynch_Fentetro118(i);
                syn.Mutes_in[i] = 1;
            }
            syn.Scene_mode_name = getName("Demo", 32);
            return syn;
        }
        //流程I、J：4个输入，4个音箱（7段EQ）
        private static SynData_GALVEMEX getGALVEMEX()
        {
            SynData_GALVEMEX syn = newRecord<SynData_GALVEMEX>();
            syn.bridges = getBridges();
            for (int i = 0; i < 4; i++)
            {
                syn.mutes_in[i] = 1;
                syn.filters_in[i] = getEQ10();
                // Outputs use the 7-band getOutput while inputs use 10 bands; the limiters sit in
                // model-level arrays rather than in each speaker.
                syn.speakers[i].filter_out = getOutput();
                syn.speakers[i].mute_out = 1;
                syn.speakers[i].SpeakerName = outName(i);
                syn.peak_datas[i] = getPeak();
                syn.RMS_datas[i] = getRMS();
            }
            syn.Scene_mode_name = getName("Demo", 32);
            return syn;
        }
        //功率分配：低阻，负载8，电压70
        private static Power_Allot getPowerAllot()
        {
            Power_Allot allot = newRecord<Power_Allot>();
            for (int i = 0; i < 4; i++)
            {
                // Each of the four channels gets load 8 and voltage 70.
                allot.Load[i] = 8;
                allot.Voltage[i] = 70;
            }
            return allot;
        }
        //流程K：音源为模拟（0），优先权1、2，门限-40；输入Peak限幅；自动待机关
        private static SynData_DD getDD()
        {
            SynData_DD syn = newRecord<SynData_DD>();
            syn.bridges = getBridges();
            for (int i = 0; i < 4; i++)
            {
                syn.Syncs[i].mute_in.mute = 1;
                syn.Syncs[i].filter_in = getEQ10();
                syn.Syncs[i].Syn_out = getDK_CHOut();
                syn.Syncs[i].load_data = 8;
                syn.Syncs[i].Source_name = inName(i);
                syn.Syncs[i].speaker_name = outName(i);
                // Besides the limiters inside each output block, a separate per-channel peak
                // limiter record is filled.
                syn.peak_datas[i] = getPeak();
                syn.Prioritys[i].Second = 1;
                syn.Prioritys[i].Threshold = -40;
            }
            syn.Scene_mode_name = getName("Demo", 32);
            syn.AutoStandby = 1;
            syn.AutoStandbyTime = 10;
            return syn;
        }
        #endregion

        /// <summary>
        /// 一次心跳：整机用118的，Q12F用自己的，其余用有源机型的。各通道30℃，电源35℃，没有信号
        /// </summary>
        private static void setHeart()
        {
            // Flow m is tested before the whole-device check, so Q12F always gets its own
            // heartbeat record.
            if (Uesr.IsFlow("m"))
            {
                Heart_Inf_Q12F inf = newRecord<Heart_Inf_Q12F>();
                // setTs writes into the record's own temperature array, so inf is updated before
                // it is marshalled.
                setTs(inf.Ts);
                RD_Q12D.setHeartInf_Q12F(UDP_tool.StructToBytes(inf));
            }
            else if (Uesr.IsWhole())
            {
                Heart_Inf_118 inf = newRecord<Heart_Inf_118>();
                // ts refers to the array inside inf, so writing its elements updates inf itself.
                Struct_test.temperature_data[] ts = inf.Inf117.Inf.Ts;
                for (int i = 0; i < ts.Length; i++)
                {
                    // E.g. with five entries: 30, 30, 30, 30, 35.
                    ts[i].temperature_all = i < ts.Length - 1 ? 30 : 35;
                }
                // Only this heartbeat variant carries a fan value.
                inf.FanPercent = 30;
                RD_44.setHeart_Inf118(UDP_tool.StructToBytes(inf));
            }
            else
            {
                Heart_Inf_Active inf = newRecord<Heart_Inf_Active>();
                setTs(inf.Ts);
                RD_Active.setHeart_Inf(UDP_tool.StructToBytes(inf));
            }
        }
        //各通道30℃，最后一个（电源）35℃
        private static void setTs(float[] ts)
        {
            for (int i = 0; i < ts.Length; i++)
            {
                // E.g. an eight-entry array becomes seven 30s and a final 35; an empty array is
                // left unchanged.
                ts[i] = i < ts.Length - 1 ? 30 : 35;
            }
        }
    }
}
