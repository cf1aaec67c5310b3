/*
 * Holds the channel writers that every model's sync handler reuses, and the 4-in-4-out sync and
 * heartbeat handlers built on them. Each sync handler keeps the same order: device state, rotary
 * lock and bridges first. Then come the per-channel writes for channels 0 to 3, then links and
 * whole-device extras. Last, FalseSpeaker.SaveDeviceFNames saves the names written during the pass
 * once. Heartbeat parsers compare the byte count with the marshalled struct size and return false
 * without touching any state when it differs.
 */
using System;
using System.Runtime.InteropServices;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 4进4出整机的同步数据和心跳，以及各机型同步数据共用的通道写入。ch从0开始
    /// </summary>
    class RD_44
    {
        #region 共用
        /// <summary>
        /// 待机和场景名
        /// </summary>
        public static void setDevice(byte standby, byte[] scene_mode_name)
        {
            // Only a standby value of 1 is passed as true to RD_All.setRunState; every other value
            // is passed as false.
            RD_All.setRunState(standby == 1);
            QuanJu.Basic1.ScenarioModeName = Clipboard.BytestoString(scene_mode_name);
        }
        /// <summary>
        /// 桥接，每个值对应一对输出
        /// </summary>
        public static void setBridges(Struct_test.Bridge_data[] bridges)
        {
            // Bridge i is passed as index i, so the array length decides how many output pairs are
            // written.
            for (int i = 0; i < bridges.Length; i++)
            {
                RD_All.setBridge(bridges[i].Bridge_datas, (byte)i);
            }
        }
        /// <summary>
        /// 输入通道的音量、静音、延时和EQ
        /// </summary>
        public static void setCHIn(float vol, byte mute, float delay, Struct_test.input_filter_data filter_in, int ch)
        {
            RD_All.setVol(vol, (byte)ch, 0);
            RD_All.setMute(mute, (byte)ch, 0);
            RD_All.setDealy(delay, (byte)ch, 0);
            RD_All.Input_eq(filter_in, (byte)ch);
        }
        /// <summary>
        /// 输出通道的音量、静音、延时和相位，直接写入输出通道（RD_All.setVol/setDealy 在Q12D和老款1进2出时写的是别的数据）
        /// </summary>
        public static void setCHOut(float vol, byte mute, float delay, byte inverted, int ch)
        {
            Channels_out chOut = Clipboard.getCHOutput(ch);
            // Volume and delay are rounded to two decimals; for example, -3.456 becomes -3.46.
            chOut.VolumeOut = Math.Round(vol, 2);
            //0为静音
            chOut.muteOut = mute == 0;
            chOut.DelayOut = Math.Round(delay, 2);
            // Polarity is true only when the inverted value is 1.
            chOut.Polarity = inverted == 1;
        }
        /// <summary>
        /// 输出的RMS和Peak限幅，连同最大值
        /// </summary>
        public static void setLimiter(Struct_test.RMS_Limiter_data rms, Struct_test.peak_Limiter_data peak, int ch)
        {
            RD_All.setRMS(rms, ch);
            RD_All.setPeak(peak, ch);
            // The maxima go through setLimiter_max, so values of 10 or below leave the stored
            // maxima unchanged.
            setLimiter_max(rms.RMS_Limiter_max, peak.peak_Limiter_max, ch);
        }
        /// <summary>
        /// 限幅最大值：四舍五入到1位后不大于10时不改，保留原来的（同 RD_HS.setSync_M_One）
        /// </summary>
        public static void setLimiter_max(float rms_max, float peak_max, int ch)
        {
            Channels_out chOut = Clipboard.getCHOutput(ch);
            // For example, 10.04 rounds to 10.0 and is ignored, while 10.06 rounds to 10.1 and is
            // stored.
            if (Math.Round(rms_max, 1) > 10)
            {
                chOut.RMS_max = (float)Math.Round(rms_max, 1);
            }
            if (Math.Round(peak_max, 1) > 10)
            {
                chOut.peak_max = (float)Math.Round(peak_max, 1);
            }
        }
        /// <summary>
        /// 音源名称和输出（音箱）名称，写完后由同步数据的处理保存（FalseSpeaker.SaveDeviceFNames）
        /// </summary>
        public static void setNames(byte[] source_name, byte[] speaker_name, int ch)
        {
            QuanJu.SourceNames.setSourceName(ch, Clipboard.BytestoString(source_name));
            QuanJu.OutNames.setOutName(ch, Clipboard.BytestoString(speaker_name));
        }
        /// <summary>
        /// 输入音源的优先权和门限（同 RD_All.setInputPriority）
        /// </summary>
        public static void setPriority(byte first, byte second, byte backup, sbyte threshold, int ch)
        {
            Channels chIn = Clipboard.getCHInput(ch);
            // Backup is true only when the byte is 1; the priorities and threshold are copied as
            // received.
            chIn.IsBackup = backup == 1;
            chIn.AutoPriority1 = first;
            chIn.AutoPriority2 = second;
            chIn.AutoThreshold = threshold;
        }
        /// <summary>
        /// 自动待机（0为开）和进入待机的时长
        /// </summary>
        public static void setAutoStandby(byte autoStandby, byte autoStandbyTime)
        {
            QuanJu.Basic1.setAutoStandby(autoStandby == 0);
            // The standby time byte is passed on unchanged.
            QuanJu.Basic1.setAutoStandbyTime(autoStandbyTime);
        }
        /// <summary>
        /// 设备保存的链接，每个值为通道位（bit0为通道1）：
        /// 输入 0音量 1FIR；输出 0EQ 1RMS 2Peak 3静音。输出的EQ和RMS链接同时写回链接勾选
        /// </summary>
        public static void setLinks(int[] link_input, int[] link_output)
        {
            // Array order matches the bit words: ins[i] reads link_input[i] and outs[i] reads
            // link_output[i]. So link_input needs at least two entries and link_output at least
            // four.
            LinkFunction.LinkName[] ins = { LinkFunction.LinkName.link_Involume, LinkFunction.LinkName.link_FIR };
            LinkFunction.LinkName[] outs = { LinkFunction.LinkName.link_OutEQ, LinkFunction.LinkName.link_OutRMS, LinkFunction.LinkName.link_Outpeak, LinkFunction.LinkName.link_Outmute };
            // All eight channel bits are applied. For example, link_output[0] = 5 (binary 101)
            // links output EQ on channels 0 and 2 and unlinks it on the other six.
            for (int td = 0; td < 8; td++)
            {
                for (int i = 0; i < ins.Length; i++)
                {
                    LinkFunction.setLink(ins[i], td, (link_input[i] & (1 << td)) != 0);
                }
                for (int i = 0; i < outs.Length; i++)
                {
                    LinkFunction.setLink(outs[i], td, (link_output[i] & (1 << td)) != 0);
                }
            }
            // Runs after every setLink, so each check box reflects the final link count; a nonzero
            // count for the channel means checked.
            foreach (Lingks lingk in LinkFunction.OutLinks)
            {
                lingk.out_All = LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutEQ, lingk.TD) != 0;
                lingk.out_RMS = LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutRMS, lingk.TD) != 0;
            }
        }
        /// <summary>
        /// 一个输出的电压、电流和状态。信息页(Page.Information)按输入通道对象显示每路的电压电流温度，也写入
        /// </summary>
        public static void setCH_V_A(int ch, float v, float a, byte state)
        {
            Channels_out chOut = Clipboard.getCHOutput(ch);
            // Rounded to one decimal; for example, 48.27 becomes 48.3.
            chOut.CHV = Math.Round(v, 1);
            chOut.CHA = Math.Round(a, 1);
            chOut.Clip = state;
            Clipboard.getCHInput(ch).CHV = chOut.CHV;
            Clipboard.getCHInput(ch).CHA = chOut.CHA;
        }
        /// <summary>
        /// 一个输出的温度
        /// </summary>
        public static void setCH_T(int ch, float t)
        {
            // Rounded to whole degrees for both the output and the input object.
            Clipboard.getCHOutput(ch).CHT = Math.Round(t, 0);
            Clipboard.getCHInput(ch).CHT = Math.Round(t, 0);
        }
        /// <summary>
        /// 电源温度和整机状态（各输出的状态写完后调用）
        /// </summary>
        public static void setPowrT(float t)
        {
            QuanJu.Basic1.PowrT = Math.Round(t, 0);
            // MAX_T is reset to the power temperature here. setHeart_Inf118Plus then overwrites it
            // with the device's own value.
            QuanJu.Basic1.MAX_T = QuanJu.Basic1.PowrT;
            QuanJu.Basic1.PowrState = RD_All.getState();
        }
        #endregion

        #region 同步数据
        /// <summary>
        /// 一个输入和一个输出通道：输入音量、静音、延时、相位、EQ、动态EQ，输出音量、静音、延时、相位、限幅、噪声门、7段EQ，名称
        /// </summary>
        public static void setSyncCH(Struct_test.Syncdata_ch syn, int ch)
        {
            setCHIn(syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in, ch);
            // Input phase is inverted only when the received value is 1.
            RD_All.setPhase(syn.Inverted_in.Inverted_datas == 1, (byte)ch, 0);
            RD_All.setDEQ(syn.DEQ_in, ch);
            setCHOut(syn.vol_out.vol, syn.mute_out.mute, syn.delay_out.delay, syn.Inverted_data_out.Inverted_datas, ch);
            setLimiter(syn.RMS_Limiter_out, syn.peak_data_out, ch);
            //0为噪声门开
            RD_All.setNoiseGate(syn.Noise_out.bypass_datas == 0, (byte)ch);
            // This layout writes the output EQ through Output_eq, while the speaker layouts below
            // use Output10_eq.
            RD_All.Output_eq(syn.filter_out, (byte)ch);
            setNames(syn.Source_name, syn.speaker_name, ch);
        }
        public static void setSync(Struct_test.Syncdata_44 syn)
        {
            setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setBridges(syn.bridges);
            // Exactly four channel blocks are read, so Syncs must hold at least four.
            for (int i = 0; i < 4; i++)
            {
                setSyncCH(syn.Syncs[i], i);
            }
            setLinks(syn.link_input, syn.link_output);
            // Saved last, after setSyncCH has written the names of all four channels.
            FalseSpeaker.SaveDeviceFNames();
        }
        /// <summary>
        /// 输入通道和它的音箱（同号输出）：音箱带FIR直通、10段EQ、限幅和负载，音箱型号名作为输出名称
        /// </summary>
        public static void setSynch_Ixratra117(Synch_Ixratra117 syn, int ch)
        {
            setCHIn(syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in, ch);
            RD_All.setPhase(syn.Inverted_in.Inverted_datas == 1, (byte)ch, 0);
            RD_All.setRouting(syn.Source_in.Source, (byte)ch);
            SpeakerData_Ixratra speaker = syn.speaker;
            // FIR bypass is on only when the value is 1.
            RD_All.setFIR_Bypass(speaker.fir_bypass.bypass_datas == 1, (byte)ch);
            setCHOut(speaker.vol_out.vol, speaker.mute_out.mute, speaker.delay_out.delay, speaker.Inverted_data_out.Inverted_datas, ch);
            setLimiter(speaker.RMS_Limiter_out, speaker.peak_data_out, ch);
            Clipboard.getCHOutput(ch).LoadData = Math.Round(speaker.load_data, 1);
            RD_All.Output10_eq(speaker.filter_out, (byte)ch);
            // The speaker's Machine_Dname becomes the output name for this channel.
            setNames(syn.Source_name, speaker.Machine_Dname, ch);
        }
        /// <summary>
        /// 同 setSynch_Ixratra117，音箱另有名称和输出动态EQ
        /// </summary>
        public static void setSynch_Fentetro118(Synch_Fentetro118 syn, int ch)
        {
            setCHIn(syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in, ch);
            RD_All.setPhase(syn.Inverted_in.Inverted_datas == 1, (byte)ch, 0);
            RD_All.setRouting(syn.Source_in.Source, (byte)ch);
            SpeakerData_Fentetro speaker = syn.speaker;
            RD_All.setFIR_Bypass(speaker.fir_bypass == 1, (byte)ch);
            setCHOut(speaker.vol_out, speaker.mute_out, speaker.delay_out, speaker.Inverted_data_out, ch);
            setLimiter(speaker.RMS_Limiter_out, speaker.peak_data_out, ch);
            Clipboard.getCHOutput(ch).LoadData = Math.Round(speaker.load_data, 1);
            RD_All.Output10_eq(speaker.filter_out, (byte)ch);
            RD_All.setDEQ(speaker.deqData, ch);
            setNames(syn.Source_name, speaker.SpeakerName, ch);
        }
        /// <summary>
        /// 整机的输入静音和模拟输入选择，在通道数据之后写入
        /// </summary>
        public static void setMutes_Analog(byte[] mutes_in, byte[] analogMatrix)
        {
            // Callers run this after the channel blocks, so these input mutes replace the ones
            // setCHIn wrote.
            for (int i = 0; i < 4; i++)
            {
                RD_All.setMute(mutes_in[i], (byte)i, 0);
                RD_All.setAnalogType(analogMatrix[i], (byte)i);
            }
        }
        public static void setSynData_IXRATRA117(SynData_Ixratra117 syn)
        {
            setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setBridges(syn.bridges);
            for (int i = 0; i < 4; i++)
            {
                setSynch_Ixratra117(syn.Syncs[i], i);
            }
            setLinks(syn.link_input, syn.link_output);
            // Comes after the channel loop so the whole-device input mutes are the values kept.
            setMutes_Analog(syn.Mutes_in, syn.AnalogMatrix);
            FalseSpeaker.SaveDeviceFNames();
        }
        public static void setSynData_Fentetro118(SynData_Fentetro118 syn)
        {
            setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setBridges(syn.bridges);
            for (int i = 0; i < 4; i++)
            {
                setSynch_Fentetro118(syn.Syncs[i], i);
            }
            setLinks(syn.link_input, syn.link_output);
            setMutes_Analog(syn.Mutes_in, syn.AnalogMatrix);
            FalseSpeaker.SaveDeviceFNames();
        }
        /// <summary>
        /// 4个输入，4个音箱（7段EQ），输出限幅单独成组
        /// </summary>
        public static void setSynData_GALVEMEX(SynData_GALVEMEX syn)
        {
            setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setBridges(syn.bridges);
            for (int i = 0; i < 4; i++)
            {
                setCHIn(syn.vols_in[i], syn.mutes_in[i], syn.delays_in[i], syn.filters_in[i], i);
                SpeakerData_GALVEMEX speaker = syn.speakers[i];
                setCHOut(speaker.vol_out, speaker.mute_out, speaker.delay_out, speaker.Inverted_data_out, i);
                RD_All.Output_eq(speaker.filter_out, (byte)i);
                // Limiters come from separate arrays indexed like the speakers.
                setLimiter(syn.RMS_datas[i], syn.peak_datas[i], i);
                // Only output names are written here; source names keep their previous values.
                QuanJu.OutNames.setOutName(i, Clipboard.BytestoString(speaker.SpeakerName));
            }
            setLinks(syn.link_input, syn.link_output);
            FalseSpeaker.SaveDeviceFNames();
        }
        /// <summary>
        /// 4个输入输出；每个输入另有音源类型、模拟/Dante选择和增益、优先权和输入Peak限幅
        /// </summary>
        public static void setSynData_DD(SynData_DD syn)
        {
            setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setBridges(syn.bridges);
            for (int i = 0; i < 4; i++)
            {
                Synch_DD synch = syn.Syncs[i];
                setCHIn(synch.vol_in.vol, synch.mute_in.mute, synch.delay_in.delay, synch.filter_in, i);
                // Outputs use the RD_DK block writer rather than setCHOut.
                RD_DK.setCHOut(synch.Syn_out, i);
                Clipboard.getCHOutput(i).LoadData = Math.Round(synch.load_data, 1);
                setNames(synch.Source_name, synch.speaker_name, i);

                RD_All.setInputPeakLimiter(syn.peak_datas[i], i);
                RD_All.setSigna(syn.SourceType[i], (byte)i);
                RD_All.setAnalogType(syn.AnalogMatrix[i], (byte)i);
                Channels chIn = Clipboard.getCHInput(i);
                chIn.SignalAutoType = syn.SourceAutoType[i];
                chIn.DanteOutSourceNum = syn.DanteMatrix[i];
                // Analog and digital gains are each rounded to one decimal.
                chIn.Gain_Ana = Math.Round(syn.Ana_gains[i], 1);
                chIn.Gain_Dig = Math.Round(syn.Dante_gains[i], 1);
                setPriority(syn.Prioritys[i].First, syn.Prioritys[i].Second, syn.Prioritys[i].Backup, syn.Prioritys[i].Threshold, i);
            }
            setLinks(syn.link_input, syn.link_output);
            setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            FalseSpeaker.SaveDeviceFNames();
        }
        #endregion

        #region 心跳
        /// <summary>
        /// 4通道心跳：各输出的电压、电流、温度和状态，Ts最后一个为电源温度
        /// </summary>
        public static void setBasc(Struct_test.T_V_I_C_F_information_44 tvInf)
        {
            for (int i = 0; i < 4; i++)
            {
                setCH_V_A(i, tvInf.Vs[i].Voltage_all, tvInf.As[i].Current_all, tvInf.States[i]);
                setCH_T(i, tvInf.Ts[i].temperature_all);
            }
            // The power temperature is read from the last Ts entry after all four channels are
            // written.
            setPowrT(tvInf.Ts[tvInf.Ts.Length - 1].temperature_all);
        }
        /// <summary>
        /// 4通道心跳加输入电平、输入信号状态和各输出的限幅量
        /// </summary>
        private static void setHeart(Heart_Inf_117 inf)
        {
            // Writes the basic 4-channel heartbeat first, then the input levels, input states and
            // limit amounts it lacks.
            setBasc(inf.Inf);
            for (int i = 0; i < 4; i++)
            {
                Channels chIn = Clipboard.getCHInput(i);
                chIn.SignalValue = Math.Round(inf.Vs_In[i], 1);
                chIn.SignalState = inf.States_In[i];
                Clipboard.getCHOutput(i).LimitdB = Math.Round(inf.LimitdBs[i], 1);
            }
        }
        public static bool setHeart_Inf117(byte[] data)
        {
            // A size mismatch means the bytes are not this layout, so nothing is written and the
            // caller gets false.
            if (Marshal.SizeOf(typeof(Heart_Inf_117)) != data.Length)
            {
                return false;
            }
            setHeart((Heart_Inf_117)UDP_tool.BytesToStuct(data, typeof(Heart_Inf_117)));
            return true;
        }
        public static bool setHeart_Inf118(byte[] data)
        {
            if (Marshal.SizeOf(typeof(Heart_Inf_118)) != data.Length)
            {
                return false;
            }
            Heart_Inf_118 inf = (Heart_Inf_118)UDP_tool.BytesToStuct(data, typeof(Heart_Inf_118));
            setHeart(inf.Inf117);
            // Fan percentage is rounded to a whole number.
            QuanJu.Basic1.FanPercent = Math.Round(inf.FanPercent, 0);
            return true;
        }
        public static bool setHeart_Inf118Plus(byte[] data)
        {
            if (Marshal.SizeOf(typeof(Heart_Inf_118Plus)) != data.Length)
            {
                return false;
            }
            Heart_Inf_118Plus inf = (Heart_Inf_118Plus)UDP_tool.BytesToStuct(data, typeof(Heart_Inf_118Plus));
            setHeart(inf.Inf118.Inf117);
            QuanJu.Basic1.FanPercent = Math.Round(inf.Inf118.FanPercent, 0);
            // Written after setHeart, whose setPowrT call set MAX_T to the power temperature, so
            // the device's own maximum is the value kept.
            QuanJu.Basic1.MAX_T = Math.Round(inf.MAX_T, 0);
            return true;
        }
        #endregion
    }
}
