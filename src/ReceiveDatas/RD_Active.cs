/*
 * Parses raw sync and heartbeat bodies for the active-speaker and 118-family models. Each method
 * compares the body length with the marshalled size of its struct and returns false at once if
 * they differ. Otherwise it converts the bytes with UDP_tool.BytesToStuct and writes device state,
 * channels, names and links through the RD_44, RD_All and RD_DK writers. It then ends with
 * FalseSpeaker.SaveDeviceFNames. getEQ10 adapts 5- and 7-band filter arrays to the 10-band EQ page
 * layout.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 有源音箱和118各机型的同步数据和心跳。收到的数据按长度认出机型，不是该机型的返回false。ch从0开始
    /// </summary>
    class RD_Active
    {
        /// <summary>
        /// 5段、7段（没有高低通）的EQ放在10段页的EQ1起各段，高通、低通和其余各段为直通（类型-1即第0个类型直通）
        /// </summary>
        public static Struct_test.input_filter_data getEQ10(Struct_test.filter_data[] filters, Struct_test.CH_bypass_data bypass)
        {
            // A new struct starts with every field zero, and all ten bands are filled below.
            Struct_test.input_filter_data eq = new Struct_test.input_filter_data();
            eq.input = new Struct_test.filter_data[10];
            eq.f_CH_bypass = bypass;
            for (int i = 0; i < 10; i++)
            {
                // Slot i takes filters[i-1], so 7 filters fill slots 1–7 and 5 filters fill slots
                // 1–5. Slot 0 and the slots past the filters become bypass bands. At most 9
                // filters are used, because the loop stops at slot 9.
                if (i >= 1 && i <= filters.Length)
                {
                    eq.input[i] = filters[i - 1];
                    continue;
                }
                //直通的段按20Hz~20kHz对数分布
                eq.input[i].f_freq.freq_datas = (float)Math.Round(20 * Math.Pow(1000, i / 9.0));
                eq.input[i].f_Q.Q_datas = 1;
                eq.input[i].f_Type.type_datas = -1;
            }
            return eq;
        }
        /// <summary>
        /// 7段EQ，没有高低通（流程k）：放在输出的10段页
        /// </summary>
        public static void setCH_EQLND(byte ch, Struct_test.filter_data_7 data)
        {
            // The 7 bands land in slots 1–7; slots 0, 8 and 9 become bypass bands.
            RD_All.Output10_eq(getEQ10(data.filters, data.f_CH_bypass), ch);
        }

        /// <summary>
        /// 心跳：2个输入的电平和信号状态，4个输出的电压、电流、温度、状态和限幅量，电源温度
        /// </summary>
        public static bool setHeart_Inf(byte[] data)
        {
            if (Marshal.SizeOf(typeof(Heart_Inf_Active)) != data.Length)
            {
                return false;
            }
            Heart_Inf_Active inf = (Heart_Inf_Active)UDP_tool.BytesToStuct(data, typeof(Heart_Inf_Active));
            // This heartbeat has only two inputs; levels are rounded to one decimal.
            for (int i = 0; i < 2; i++)
            {
                Channels chIn = Clipboard.getCHInput(i);
                chIn.SignalValue = Math.Round(inf.Vs_In[i], 1);
                chIn.SignalState = inf.States_In[i];
            }
            for (int i = 0; i < 4; i++)
            {
                RD_44.setCH_V_A(i, inf.Vs[i], inf.As[i], inf.States[i]);
                RD_44.setCH_T(i, inf.Ts[i]);
                Clipboard.getCHOutput(i).LimitdB = Math.Round(inf.LimitdBs[i], 1);
            }
            // The power temperature is the last Ts entry, read after the four outputs are written.
            RD_44.setPowrT(inf.Ts[inf.Ts.Length - 1]);
            return true;
        }

        /// <summary>
        /// 4个输入和4个输出（有源音箱），另有混音模式
        /// </summary>
        public static bool setSynData_Active(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_Active)) != body.Length)
            {
                return false;
            }
            SynData_Active syn = (SynData_Active)UDP_tool.BytesToStuct(body, typeof(SynData_Active));
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_44.setBridges(syn.bridges);
            for (int i = 0; i < 4; i++)
            {
                Synch_Active synch = syn.Syncs[i];
                RD_44.setCHIn(synch.vol_in.vol, synch.mute_in.mute, synch.delay_in.delay, synch.filter_in, i);
                // Input phase is inverted only when the value is 1.
                RD_All.setPhase(synch.Inverted_in.Inverted_datas == 1, (byte)i, 0);
                RD_DK.setCHOut(synch.Syn_out, i);
                Clipboard.getCHOutput(i).LoadData = Math.Round(synch.load_data, 1);
                RD_44.setNames(synch.Source_name, synch.speaker_name, i);
            }
            RD_44.setLinks(syn.link_input, syn.link_output);
            // Mono mode is copied as received.
            QuanJu.Basic1.MonoMode = syn.mono_mode;
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
        /// <summary>
        /// 流程n：通道同118，另有音源优先权、增益、噪声门、旋钮音量、输入相位和自动待机
        /// </summary>
        public static bool setSynData_Flow_n(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_Flow_n)) != body.Length)
            {
                return false;
            }
            SynData_Flow_n syn = (SynData_Flow_n)UDP_tool.BytesToStuct(body, typeof(SynData_Flow_n));
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_44.setBridges(syn.bridges);
            for (int i = 0; i < 4; i++)
            {
                // Channel blocks reuse the 118 speaker writer, including its input phase.
                RD_44.setSynch_Fentetro118(syn.Syncs[i], i);
            }
            RD_44.setLinks(syn.link_input, syn.link_output);
            // Input mutes and analog selection come after the channel blocks, replacing the mutes
            // written there.
            RD_44.setMutes_Analog(syn.Mutes_in, syn.AnalogMatrix);
            for (int i = 0; i < 4; i++)
            {
                RD_44.setPriority(syn.SourcePrioritys[i].First, syn.SourcePrioritys[i].Second, syn.SourcePrioritys[i].Backup, syn.SourcePrioritys[i].Threshold, i);
                RD_All.setGainset(syn.Gains[i], (byte)i);
                Clipboard.getCHOutput(i).NoiseGate = syn.NoiseGates[i];
                RD_All.setKnobVol(syn.VolumeKnobvols[i], (byte)i);
                // Input phase is written again from InputPolarityS after the channel writer set it
                // from each Inverted_in, so this value is the one kept.
                RD_All.setPhase(syn.InputPolarityS[i] == 1, (byte)i, 0);
            }
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            QuanJu.Basic1.setAutoStandbyGate(syn.AutoStandbyGate);
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
        /// <summary>
        /// DP-1：1个输入（带FIR直通和增益），2个输出
        /// </summary>
        public static bool setSynData_DP_1(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_DP_1)) != body.Length)
            {
                return false;
            }
            SynData_DP_1 syn = (SynData_DP_1)UDP_tool.BytesToStuct(body, typeof(SynData_DP_1));
            // This layout stores standby and similar fields as plain values instead of the wrapper
            // structs used elsewhere.
            RD_44.setDevice(syn.Standby, syn.Scene_mode_name);
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            // The single input is channel 0, with FIR bypass on only for value 1.
            RD_44.setCHIn(syn.vol_in, syn.mute_in, syn.delay_in, syn.filter_in, 0);
            RD_All.setFIR_Bypass(syn.fir_bypass == 1, 0);
            RD_All.setGainset(syn.gain_set, 0);
            for (int i = 0; i < 2; i++)
            {
                // Each output's volume comes from vol_Trims.
                RD_44.setCHOut(syn.vol_Trims[i], syn.mutes_out[i], syn.delay_outs[i], syn.Inverted_data_out[i], i);
                RD_All.Output_eq(syn.filter_outs[i], (byte)i);
                RD_44.setLimiter(syn.RMSLimiters[i], syn.peakLimiters[i], i);
                // limiterLoads gives each output's load, rounded to one decimal.
                Clipboard.getCHOutput(i).LoadData = Math.Round(syn.limiterLoads[i], 1);
            }
            QuanJu.SourceNames.setSourceName(0, Clipboard.BytestoString(syn.Source_name));
            QuanJu.OutNames.setOutName(0, Clipboard.BytestoString(syn.Speaker_name1));
            QuanJu.OutNames.setOutName(1, Clipboard.BytestoString(syn.Speaker_name2));
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
        /// <summary>
        /// AT1800D：1个输入，3个输出；Links前8个为输入链接，后8个为输出链接
        /// </summary>
        public static bool setSynData_AT1800D(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_AT1800D)) != body.Length)
            {
                return false;
            }
            SynData_AT1800D syn = (SynData_AT1800D)UDP_tool.BytesToStuct(body, typeof(SynData_AT1800D));
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            // Input volume and mute go straight to RD_All; no input delay is written for this
            // layout.
            RD_All.setVol(syn.volIn, 0, 0);
            RD_All.setMute(syn.muteIn, 0, 0);
            RD_All.Input_eq(syn.filter_in, 0);
            for (int i = 0; i < 3; i++)
            {
                RD_44.setCHOut(syn.vols_Out[i], syn.mutes_Out[i], syn.delays[i], syn.Phases[i], i);
                RD_All.Output_eq(syn.Filters[i], (byte)i);
                RD_44.setLimiter(syn.RMS_datas[i], syn.peak_datas[i], i);
                //0为噪声门开
                RD_All.setNoiseGate(syn.Noises[i] == 0, (byte)i);
                Clipboard.getCHOutput(i).LoadData = Math.Round(syn.load_datas[i], 1);
            }
            QuanJu.SourceNames.setSourceName(0, Clipboard.BytestoString(syn.Source_name));
            QuanJu.OutNames.setOutName(0, Clipboard.BytestoString(syn.speaker1_name));
            QuanJu.OutNames.setOutName(1, Clipboard.BytestoString(syn.speaker2_name));
            QuanJu.OutNames.setOutName(2, Clipboard.BytestoString(syn.speaker3_name));
            // setLinks reads Links[0] and Links[1] as input words and Links[8] to Links[11] as
            // output words through Skip(8). So Links must hold at least 12 entries.
            RD_44.setLinks(syn.Links, syn.Links.Skip(8).ToArray());
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
        /// <summary>
        /// FDB_LC：主音量、增益、主延时和输入5段EQ两个输入共用；2个输出（5段EQ）。DelaySwitch没有对应的数据，不写
        /// </summary>
        public static bool setSynData_FDBLC(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_FDBLC)) != body.Length)
            {
                return false;
            }
            SynData_FDBLC syn = (SynData_FDBLC)UDP_tool.BytesToStuct(body, typeof(SynData_FDBLC));
            RD_44.setDevice(syn.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.Rotary_lock == 1;
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            // The shared 5-band input EQ is converted once and the same struct is written to both
            // inputs.
            Struct_test.input_filter_data filter_in = getEQ10(syn.filter_input.filters, syn.filter_input.f_CH_bypass);
            for (int i = 0; i < 2; i++)
            {
                // Main volume, gain and delay are the same for both inputs; only the knob trim
                // differs per input.
                RD_All.setVol(syn.vol_Main, (byte)i, 0);
                RD_All.setGainset(syn.gain, (byte)i);
                RD_All.setDealy(syn.delay_main, (byte)i, 0);
                RD_All.Input_eq(filter_in, (byte)i);
                RD_All.setKnobVol(syn.vol_Trims[i], (byte)i);

                Synch_FDBLC synch = syn.Syncs[i];
                RD_44.setCHOut(synch.vol_out, synch.mute_out, synch.delay_out, synch.Inverted_data_out, i);
                // Each output's 5-band EQ goes to slots 1–5 of the 10-band page.
                RD_All.Output10_eq(getEQ10(synch.filter_out.filters, synch.filter_out.f_CH_bypass), (byte)i);
                RD_44.setLimiter(synch.RMS_Limiter_out, synch.peak_data_out, i);
                Clipboard.getCHOutput(i).LoadData = Math.Round(synch.load_data, 1);
                QuanJu.OutNames.setOutName(i, Clipboard.BytestoString(synch.speaker_name));
            }
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
        /// <summary>
        /// LND118：音量、静音、相位的第0个为输入，其后4个为输出；输出为7段EQ（没有高低通）和Peak限幅
        /// </summary>
        public static bool setSynData_LND118(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_LND118)) != body.Length)
            {
                return false;
            }
            SynData_LND118 syn = (SynData_LND118)UDP_tool.BytesToStuct(body, typeof(SynData_LND118));
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            // The routing source goes to input 0.
            RD_All.setRouting(syn.Source, 0);
            RD_All.setVol(syn.vols[0], 0, 0);
            RD_All.setMute(syn.mutes[0], 0, 0);
            RD_All.setPhase(syn.Phases[0] == 1, 0, 0);
            for (int i = 0; i < 4; i++)
            {
                // Index 0 of vols, mutes and Phases is the input, so outputs read index i+1, while
                // delays, limiters, loads and filters are indexed by i.
                RD_44.setCHOut(syn.vols[i + 1], syn.mutes[i + 1], syn.delays[i], syn.Phases[i + 1], i);
                RD_All.setPeak(syn.peak_datas[i], i);
                // An RMS maximum of 0 never passes the greater-than-10 check, so only the peak
                // maximum can change.
                RD_44.setLimiter_max(0, syn.peak_datas[i].peak_Limiter_max, i);
                // The noise gate is open when the byte is 0.
                RD_All.setNoiseGate(syn.Noises[i] == 0, (byte)i);
                Clipboard.getCHOutput(i).LoadData = Math.Round(syn.load_datas[i], 1);
                setCH_EQLND((byte)i, syn.Filters[i]);
            }
            // In this layout, bridges are written after the channels.
            RD_44.setBridges(syn.bridges);
            QuanJu.SourceNames.setSourceName(0, Clipboard.BytestoString(syn.Source1_name));
            QuanJu.SourceNames.setSourceName(1, Clipboard.BytestoString(syn.Source2_name));
            QuanJu.OutNames.setOutName(0, Clipboard.BytestoString(syn.speaker1_name));
            QuanJu.OutNames.setOutName(1, Clipboard.BytestoString(syn.speaker2_name));
            QuanJu.OutNames.setOutName(2, Clipboard.BytestoString(syn.speaker3_name));
            QuanJu.OutNames.setOutName(3, Clipboard.BytestoString(syn.speaker4_name));
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
        /// <summary>
        /// LT110C-A：2个通道块（输入、输出、名称）和反馈抑制。混响的音量、静音和延时没有对应的数据，不写
        /// </summary>
        public static bool setSynData_LT110C_A(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_LT110C_A)) != body.Length)
            {
                return false;
            }
            SynData_LT110C_A syn = (SynData_LT110C_A)UDP_tool.BytesToStuct(body, typeof(SynData_LT110C_A));
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            // Feedback suppression is written to index 0.
            RD_All.setFeedBack(syn.feedback, 0);
            for (int i = 0; i < 2; i++)
            {
                // Each of the two blocks holds one input, one output and their names, all written
                // for the same index.
                RD_DK.setCHIn(syn.Syncs[i].Syn_in, i);
                RD_DK.setCHOut(syn.Syncs[i].Syn_out, i);
                RD_44.setNames(syn.Syncs[i].Source_name, syn.Syncs[i].speaker_name, i);
            }
            RD_44.setLinks(syn.link_input, syn.link_output);
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
        /// <summary>
        /// Q12F：3个输入（带信号类型），2个输出
        /// </summary>
        public static bool setSynData_Q12F(byte[] body)
        {
            if (Marshal.SizeOf(typeof(SynData_Q12F)) != body.Length)
            {
                return false;
            }
            SynData_Q12F syn = (SynData_Q12F)UDP_tool.BytesToStuct(body, typeof(SynData_Q12F));
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            for (int i = 0; i < 3; i++)
            {
                RD_44.setCHIn(syn.vols_in[i], syn.mutes_in[i], syn.delays_in[i], syn.filters_in[i], i);
                RD_All.setPhase(syn.Phases_in[i] == 1, (byte)i, 0);
                // Signal type is set for each of the three inputs.
                RD_All.setSigna(syn.SignalTypes[i], (byte)i);
            }
            for (int i = 0; i < 2; i++)
            {
                // The two outputs use the RD_DK block writer, plus a load rounded to one decimal.
                RD_DK.setCHOut(syn.Syn_out[i], i);
                Clipboard.getCHOutput(i).LoadData = Math.Round(syn.load_datas[i], 1);
            }
            QuanJu.SourceNames.setSourceName(0, Clipboard.BytestoString(syn.Source1_name));
            QuanJu.SourceNames.setSourceName(1, Clipboard.BytestoString(syn.Source2_name));
            QuanJu.SourceNames.setSourceName(2, Clipboard.BytestoString(syn.Source3_name));
            QuanJu.OutNames.setOutName(0, Clipboard.BytestoString(syn.speaker1_name));
            QuanJu.OutNames.setOutName(1, Clipboard.BytestoString(syn.speaker2_name));
            RD_44.setLinks(syn.link_input, syn.link_output);
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            FalseSpeaker.SaveDeviceFNames();
            return true;
        }
    }
}
