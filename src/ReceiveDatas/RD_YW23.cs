/*
 * Writes a two-in, three-out sync snapshot into program state. Three channel blocks go through
 * RD_44_IAG, and each channel's 10-band output EQ goes through RD_All; then links are set and
 * device names are saved. setSync_new adds per-channel source priority and auto-standby ahead of
 * that save.
 */
namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 2进3出的同步数据：3个通道块，输入用前两个；输出为10段EQ，在 QuanJu.outputWindow_YW 里
    /// </summary>
    class RD_YW23
    {
        private static void setSyncs(Struct_test.Syncdata_ch_IAG[] syncs)
        {
            for (int i = 0; i < 3; i++)
            {
                RD_44_IAG.setSyncCH_IAG(syncs[i], i);
                RD_All.Output23_eq(syncs[i].filter_out, (byte)i);
            }
        }
        public static void setSync(Struct_test.Syncdata_YW23 syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setSyncs(syn.Syncs);
            RD_44.setLinks(syn.link_input, syn.link_output);
            // Runs after every channel block and the links have been written, in both versions.
            FalseSpeaker.SaveDeviceFNames();
        }
        //新版：另有音源优先权和自动待机
        public static void setSync_new(Struct_test.YW_Syn23 syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setSyncs(syn.Syncs);
            RD_44.setLinks(syn.link_input, syn.link_output);
            for (int i = 0; i < 3; i++)
            {
                // Priority entry i belongs to channel i, with First, Second, Backup and Threshold
                // passed in that order.
                RD_44.setPriority(syn.SourcePrioritys[i].First, syn.SourcePrioritys[i].Second, syn.SourcePrioritys[i].Backup, syn.SourcePrioritys[i].Threshold, i);
            }
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            FalseSpeaker.SaveDeviceFNames();
        }
    }
}
