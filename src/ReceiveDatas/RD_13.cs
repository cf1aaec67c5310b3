/*
 * Writes the 1-in-3-out sync. It sets device state and rotary lock, then input channel 0 with its
 * dynamic EQ, then three outputs through RD_DK.setCHOut, so Syn_out needs at least three entries.
 */
namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 1进3出（ModeNumber 103）的同步数据
    /// </summary>
    class RD_13
    {
        public static void setSync(Struct_test.Synchronous_data_hs13 syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_44.setCHIn(syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in, 0);
            RD_All.setDEQ(syn.DEQ_in, 0);
            for (int i = 0; i < 3; i++)
            {
                RD_DK.setCHOut(syn.Syn_out[i], i);
            }
        }
    }
}
