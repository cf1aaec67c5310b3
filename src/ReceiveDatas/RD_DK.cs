/*
 * Unpacks a two-in, two-out sync snapshot and hands each piece to the RD_All and RD_44 writers.
 * The order is device fields first, then each channel's input and output block, then links.
 * setSync and setADKSynData share the per-channel writers setCHIn and setCHOut. They differ in
 * where the channel blocks sit and in the single gain that the ADK path also writes.
 */
namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 2进2出整机（DK、ADK）的同步数据，以及 SynData_DK_CHIn/SynData_DK_CHOut 通道块的写入。ch从0开始
    /// </summary>
    class RD_DK
    {
        /// <summary>
        /// 输入通道块：到两个输出的混音、延时、EQ和音量
        /// </summary>
        public static void setCHIn(SynData_DK_CHIn syn_in, int ch)
        {
            // matrix1 is written with target 0 and matrix2 with target 1, so each input's two mix
            // blocks map to the two outputs in that order.
            RD_All.setSound_MixData(syn_in.matrix1, ch, 0);
            RD_All.setSound_MixData(syn_in.matrix2, ch, 1);
            RD_All.setDealy(syn_in.delay_in.delay, (byte)ch, 0);
            RD_All.Input_eq(syn_in.filter_in, (byte)ch);
            RD_All.setVol(syn_in.vol_in.vol, (byte)ch, 0);
        }
        /// <summary>
        /// 输出通道块：音量、静音、延时、相位、限幅、噪声门和7段EQ
        /// </summary>
        public static void setCHOut(SynData_DK_CHOut syn_out, int ch)
        {
            RD_44.setCHOut(syn_out.vol_out.vol, syn_out.mute_out.mute, syn_out.delay_out.delay, syn_out.Inverted_data_out.Inverted_datas, ch);
            RD_44.setLimiter(syn_out.RMS_Limiter_out, syn_out.peak_data_out, ch);
            //0为噪声门开
            RD_All.setNoiseGate(syn_out.Noise_out.bypass_datas == 0, (byte)ch);
            RD_All.Output_eq(syn_out.filter_out, (byte)ch);
        }
        public static void setSync(SynData_DK syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            // Only the exact byte 1 locks; 0, 2 or any other value leaves the rotary unlocked.
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_All.setBridge(syn.bridge.Bridge_datas, 0);
            for (int i = 0; i < 2; i++)
            {
                setCHIn(syn.Syn_in[i], i);
                setCHOut(syn.Syn_out[i], i);
            }
            RD_44.setLinks(syn.link_input, syn.link_output);
        }
        /// <summary>
        /// 增益只有一个，两个输入相同
        /// </summary>
        public static void setADKSynData(SynData_ADK syn)
        {
            RD_44.setDevice(syn.Standbys, syn.Scene_mode_name);
            RD_All.setBridge(syn.bridge, 0);
            for (int i = 0; i < 2; i++)
            {
                setCHIn(syn.Synchs[i].Syn_in, i);
                setCHOut(syn.Synchs[i].Syn_out, i);
                // The one gain_in value is cast to sbyte and written for channel 0 and channel 1
                // alike, once on each pass of the loop.
                RD_All.setGain((sbyte)syn.gain_in, (byte)i);
            }
        }
    }
}
