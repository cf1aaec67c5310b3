/*
 * Writes the 4-channel sync layouts whose outputs use the 10-band EQ page. setSyncCH_IAG fills one
 * input and output pair, and setSync44 applies the part shared by every version. Each public
 * handler passes its struct's fields to setSync44 and then writes the extras of its version, such
 * as priorities, analog input selection, auto standby or the standby gate.
 */
namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 4进4出整机，版本114~116和IXRATRA的同步数据：输出为10段EQ，带FIR直通和输出动态EQ。ch从0开始
    /// </summary>
    class RD_44_IAG
    {
        /// <summary>
        /// 一个输入和一个输出通道（输出EQ由调用者按机型写入）
        /// </summary>
        public static void setSyncCH_IAG(Struct_test.Syncdata_ch_IAG syn, int ch)
        {
            // Same order as RD_44.setSyncCH, but the 7-band output EQ is left out and FIR bypass
            // and output dynamic EQ are added.
            RD_44.setCHIn(syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in, ch);
            RD_All.setPhase(syn.Inverted_in.Inverted_datas == 1, (byte)ch, 0);
            RD_All.setDEQ(syn.DEQ_in, ch);
            RD_44.setCHOut(syn.vol_out.vol, syn.mute_out.mute, syn.delay_out.delay, syn.Inverted_data_out.Inverted_datas, ch);
            RD_44.setLimiter(syn.RMS_Limiter_out, syn.peak_data_out, ch);
            //0为噪声门开
            RD_All.setNoiseGate(syn.Noise_out.bypass_datas == 0, (byte)ch);
            // FIR bypass is on only when the value is 1.
            RD_All.setFIR_Bypass(syn.fir_bypass.bypass_datas == 1, (byte)ch);
            // Input and output dynamic EQ both go through RD_All.setDEQ with the same channel; the
            // output one is written second.
            RD_All.setDEQ(syn.deq_out, ch);
            RD_44.setNames(syn.Source_name, syn.speaker_name, ch);
        }
        /// <summary>
        /// 各版本相同的部分：待机、旋钮锁定、桥接、4个通道、链接和场景名
        /// </summary>
        private static void setSync44(byte standby, byte rotary_lock, Struct_test.Bridge_data[] bridges, Struct_test.Syncdata_ch_IAG[] syncs, int[] link_input, int[] link_output, byte[] scene_mode_name)
        {
            RD_44.setDevice(standby, scene_mode_name);
            QuanJu.Basic1.RotaryLock = rotary_lock == 1;
            RD_44.setBridges(bridges);
            for (int i = 0; i < 4; i++)
            {
                setSyncCH_IAG(syncs[i], i);
                // The output EQ is written here as 10-band, straight after each channel's other
                // data.
                RD_All.Output10_eq(syncs[i].filter_out, (byte)i);
            }
            RD_44.setLinks(link_input, link_output);
            FalseSpeaker.SaveDeviceFNames();
        }
        public static void setSync_IAG(Struct_test.Syncdata_44_IAG syn)
        {
            setSync44(syn.Standbys.Standby, syn.encoder_to_lock.Rotary_lock, syn.bridges, syn.Syncs, syn.link_input, syn.link_output, syn.Scene_mode_name);
        }
        //115：另有音源优先权和自动待机
        public static void setSync_IAG(Syncdata_44_115 syn)
        {
            setSync44(syn.Standbys.Standby, syn.encoder_to_lock.Rotary_lock, syn.bridges, syn.Syncs, syn.link_input, syn.link_output, syn.Scene_mode_name);
            // Priorities for the four inputs are applied after the shared part, indexed the same
            // as the channels.
            for (int i = 0; i < 4; i++)
            {
                RD_44.setPriority(syn.SourcePrioritys[i].First, syn.SourcePrioritys[i].Second, syn.SourcePrioritys[i].Backup, syn.SourcePrioritys[i].Threshold, i);
            }
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
        }
        //114：另有模拟输入选择
        public static void setSync_114(Syncdata_44_114 syn)
        {
            setSync44(syn.Standbys.Standby, syn.encoder_to_lock.Rotary_lock, syn.bridges, syn.Syncs, syn.link_input, syn.link_output, syn.Scene_mode_name);
            for (int i = 0; i < 4; i++)
            {
                // Analog input selection per channel is applied after the shared part.
                RD_All.setAnalogType(syn.AnalogMatrix[i], (byte)i);
            }
        }
        //116：另有音源优先权、模拟输入选择、自动待机和待机门限
        public static void setSync_116(Syncdata_44_116 syn)
        {
            setSync44(syn.Standbys.Standby, syn.encoder_to_lock.Rotary_lock, syn.bridges, syn.Syncs, syn.link_input, syn.link_output, syn.Scene_mode_name);
            for (int i = 0; i < 4; i++)
            {
                RD_44.setPriority(syn.SourcePrioritys[i].First, syn.SourcePrioritys[i].Second, syn.SourcePrioritys[i].Backup, syn.SourcePrioritys[i].Threshold, i);
                RD_All.setAnalogType(syn.AnalogMatrix[i], (byte)i);
            }
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            // Only this version carries the standby gate.
            QuanJu.Basic1.setAutoStandbyGate(syn.AutoStandbyGate);
        }
        /// <summary>
        /// 输入加音箱数据（同117）
        /// </summary>
        public static void setSync_IXRATRA(Syncdata_Ixratra syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_44.setBridges(syn.bridges);
            for (int i = 0; i < 4; i++)
            {
                // Channels use the same per-channel writer as the 117 layout, with no per-version
                // extras.
                RD_44.setSynch_Ixratra117(syn.Syncs[i], i);
            }
            RD_44.setLinks(syn.link_input, syn.link_output);
            FalseSpeaker.SaveDeviceFNames();
        }
    }
}
