/*
 * Turns the sync and heartbeat structures of the one-input and two-channel models into channel and
 * device state. Each setSync variant writes device state first, through RD_44.setDevice. Next it
 * writes the input through setInput or RD_DK.setCHIn, then both output blocks through setSyn_out.
 * The richer variants add rotary lock, bridge, loads and names. The heartbeat methods write
 * per-output values for two outputs and finish with RD_44.setPowrT, which is meant to run after
 * the output states are written.
 */
using System;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 1进1或2出、2进2出机型（ModeNumber 101/102）的同步数据和心跳。老款1进2出的输入和静音、限幅由 RD_All 写入 QuanJu.CH1To2s，转到界面绑定的 CH1 和 CH_out1、CH_out2
    /// </summary>
    class RD_12
    {
        /// <summary>
        /// 两个输出块，0高音 1低音
        /// </summary>
        private static void setSyn_out(SynData_DK_CHOut[] syn_out)
        {
            // Exactly two output blocks are read, so syn_out must hold at least two entries.
            for (int i = 0; i < 2; i++)
            {
                RD_DK.setCHOut(syn_out[i], i);
                // For the old 1-to-2 model, the mute is also passed to RD_All.setMute with 1 as
                // the third argument, the path the class note describes for that model.
                if (Uesr.IsOld1to2())
                {
                    RD_All.setMute(syn_out[i].mute_out.mute, (byte)i, 1);
                }
            }
        }
        //一个输入：增益、音源、音量、静音、延时和EQ
        private static void setInput(sbyte gain_in, byte source, float vol, byte mute, float delay, Struct_test.input_filter_data filter_in)
        {
            // The single input is always channel 0. Gain and source go through RD_All; volume,
            // mute, delay and EQ go through RD_44.setCHIn.
            RD_All.setGain(gain_in, 0);
            RD_All.setRouting(source, 0);
            RD_44.setCHIn(vol, mute, delay, filter_in, 0);
        }
        public static void setSync(Struct_test.Synchronous_data syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            setInput(syn.gain_in, syn.Source_in.Source, syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in);
            setSyn_out(syn.Syn_out);
        }
        //另有旋钮锁定和桥接
        public static void setSync1(Struct_test.Synchronous_data1 syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_All.setBridge(syn.bridge.Bridge_datas, 0);
            setInput(syn.gain_in, syn.Source_in.Source, syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in);
            setSyn_out(syn.Syn_out);
        }
        //另有负载和名称
        public static void setSync_1To1_2(Syncdata_1To1_2 syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_All.setBridge(syn.bridge.Bridge_datas, 0);
            setInput(syn.gain_in, syn.Source_in.Source, syn.vol_in.vol, syn.mute_in.mute, syn.delay_in.delay, syn.filter_in);
            setSyn_out(syn.Syn_out);
            // Loads are rounded to one decimal; for example, 7.96 becomes 8.0.
            for (int i = 0; i < 2; i++)
            {
                Clipboard.getCHOutput(i).LoadData = Math.Round(syn.load_datas[i], 1);
            }
            QuanJu.SourceNames.setSourceName(0, Clipboard.BytestoString(syn.Source_name));
            QuanJu.OutNames.setOutName(0, Clipboard.BytestoString(syn.speaker1_name));
            QuanJu.OutNames.setOutName(1, Clipboard.BytestoString(syn.speaker2_name));
            // Runs after the source and both output names are written, so the saved names match
            // this sync.
            FalseSpeaker.SaveDeviceFNames();
        }
        //2进2出
        public static void setSync_g(Syncdata_g syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            RD_All.setBridge(syn.bridge.Bridge_datas, 0);
            // This layout carries two full input blocks, written by RD_DK.setCHIn instead of
            // setInput.
            for (int i = 0; i < 2; i++)
            {
                RD_DK.setCHIn(syn.Syn_in[i], i);
            }
            setSyn_out(syn.Syn_out);
        }

        /// <summary>
        /// 2通道心跳：各输出的电压、电流、温度和状态，Ts最后一个为电源温度
        /// </summary>
        public static void setBasc(Struct_test.T_V_I_C_F_information tvInf)
        {
            for (int i = 0; i < 2; i++)
            {
                RD_44.setCH_V_A(i, tvInf.Vs[i].Voltage_all, tvInf.As[i].Current_all, tvInf.States[i]);
                RD_44.setCH_T(i, tvInf.Ts[i].temperature_all);
            }
            // Runs after both channels, so the state it reads includes this heartbeat's values.
            RD_44.setPowrT(tvInf.Ts[tvInf.Ts.Length - 1].temperature_all);
        }
        //输入电平，两个输出的电压、电流和状态，电源温度
        public static void setBasc_T_V(Heart_Inf_1To1_2 tvInf)
        {
            // The input level is stored unrounded, unlike the per-output values below.
            QuanJu.CH1.SignalValue = tvInf.Vs_In;
            for (int i = 0; i < 2; i++)
            {
                RD_44.setCH_V_A(i, tvInf.Vs[i], tvInf.As[i], tvInf.States[i]);
            }
            RD_44.setPowrT(tvInf.powerT);
        }
        //两个输出的电压和状态，电源温度
        public static void setBasc_T_V(T_V_information_g tvInf)
        {
            for (int i = 0; i < 2; i++)
            {
                // This heartbeat has no current or temperature. Only the voltage, rounded to one
                // decimal, and the clip state are written, and the voltage is mirrored to the
                // input object of the same index.
                Channels_out chOut = Clipboard.getCHOutput(i);
                chOut.CHV = Math.Round(tvInf.Vs[i], 1);
                chOut.Clip = tvInf.States[i];
                Clipboard.getCHInput(i).CHV = chOut.CHV;
            }
            RD_44.setPowrT(tvInf.powerT);
        }
    }
}
