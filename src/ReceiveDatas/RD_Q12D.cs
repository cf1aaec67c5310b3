/*
 * Turns Q12D and Q12F data into program state through the RD_All and RD_44 writers. Size-checked
 * byte arrays are first marshalled into structs, then inputs, three outputs and device fields are
 * written. The older 400_100 snapshot and the newer Q12D snapshot share setInput and setOut, so
 * both fill the same input and output slots. Heartbeat methods write per-channel voltage, current,
 * temperature and state, with the last temperature entry going to the power supply.
 */
using System;
using System.Runtime.InteropServices;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// Q12D(400_100)和Q12F的同步数据和心跳。Q12D时 RD_All 把输入序号0~7的音量、静音写入 QuanJu.CH400_100s，转到界面绑定的 CH1~CH8
    /// </summary>
    class RD_Q12D
    {
        /// <summary>
        /// 7路音量和静音（序号1~7），线路和两个话筒的5段EQ（输入0~2的EQ页），两个混响延时，反馈抑制和信号类型
        /// </summary>
        private static void setInput(Struct_test.Input_400_100 input)
        {
            // Index i of vols and mutes lands on input slot i + 1, so vols[0] goes to slot 1 and
            // vols[6] to slot 7; slot 0 is not written by this loop.
            for (int i = 0; i < 7; i++)
            {
                RD_All.setVol(input.vols[i], (byte)(i + 1), 0);
                RD_All.setMute(input.mutes[i], (byte)(i + 1), 0);
            }
            // Each 5-band block is passed through RD_Active.getEQ10 together with its bypass byte
            // before writing: EQ5_xianlu goes to input 0, EQ5_huatong1 to input 1 and EQ5_huatong2
            // to input 2.
            RD_All.Input_eq(RD_Active.getEQ10(input.EQ5_xianlu.filters, input.EQ5_xianlu.f_CH_bypass), 0);
            RD_All.Input_eq(RD_Active.getEQ10(input.EQ5_huatong1.filters, input.EQ5_huatong1.f_CH_bypass), 1);
            RD_All.Input_eq(RD_Active.getEQ10(input.EQ5_huatong2.filters, input.EQ5_huatong2.f_CH_bypass), 2);
            RD_All.setDealy(input.Reverb_delays[0], 0, 0);
            RD_All.setDealy(input.Reverb_delays[1], 1, 0);
            RD_All.setFeedBack(input.FeedBack, 0);
            RD_All.setFeedBack_ByPass(input.FeedBack_ByPass);
            RD_All.setSigna(input.SignalType, 0);
        }
        /// <summary>
        /// 一个输出：音量、静音、延时、相位、5段EQ和Peak限幅；最大电压作为RMS限幅的最大值
        /// </summary>
        private static void setOut(Struct_test.Out_400_100 syn_out, int ch)
        {
            RD_44.setCHOut(syn_out.vol_out, syn_out.mute_out, syn_out.delay_out, syn_out.Inverted_data_out, ch);
            RD_All.Output10_eq(RD_Active.getEQ10(syn_out.EQ5_out.filters, syn_out.EQ5_out.f_CH_bypass), (byte)ch);
            RD_All.setPeak(syn_out.peak_data_out, ch);
            RD_44.setLimiter_max(syn_out.maxV, syn_out.peak_data_out.peak_Limiter_max, ch);
        }
        public static void setSync_400_100(Struct_test.Syncdata_400_100 syn)
        {
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            setInput(syn.Input);
            for (int i = 0; i < 3; i++)
            {
                setOut(syn.Outs[i], i);
            }
        }
        /// <summary>
        /// 新版Q12D：同400_100，另有旋钮锁定和自动待机
        /// </summary>
        public static bool setSync_Q12D(byte[] body)
        {
            // A length mismatch returns false before anything is parsed or written, so a short or
            // oversized packet changes nothing here.
            if (Marshal.SizeOf(typeof(Syncdata_Q12D)) != body.Length)
            {
                return false;
            }
            Syncdata_Q12D syn = (Syncdata_Q12D)UDP_tool.BytesToStuct(body, typeof(Syncdata_Q12D));
            RD_44.setDevice(syn.Standbys.Standby, syn.Scene_mode_name);
            QuanJu.Basic1.RotaryLock = syn.encoder_to_lock.Rotary_lock == 1;
            setInput(syn.Input);
            for (int i = 0; i < 3; i++)
            {
                setOut(syn.Outs[i], i);
            }
            RD_44.setAutoStandby(syn.AutoStandby, syn.AutoStandbyTime);
            return true;
        }

        /// <summary>
        /// 3通道心跳：各输出的电压、电流、温度和状态，Ts最后一个为电源温度
        /// </summary>
        public static void setBasc(Struct_test.T_Inf_400_100 tvInf)
        {
            // Channels 0 to 2 take Vs, As, States and the first three Ts entries; with the
            // four-entry Ts of T_Inf_400_100, the power temperature read below is Ts[3].
            for (int i = 0; i < 3; i++)
            {
                RD_44.setCH_V_A(i, tvInf.Vs[i].Voltage_all, tvInf.As[i].Current_all, tvInf.States[i]);
                RD_44.setCH_T(i, tvInf.Ts[i].temperature_all);
            }
            RD_44.setPowrT(tvInf.Ts[tvInf.Ts.Length - 1].temperature_all);
        }
        /// <summary>
        /// Q12F心跳：3个输入的电平和信号状态，2个输出的电压、电流、温度和状态，电源温度
        /// </summary>
        public static bool setHeartInf_Q12F(byte[] data)
        {
            // Same length guard as setSync_Q12D: a mismatched packet returns false with nothing
            // written.
            if (Marshal.SizeOf(typeof(Heart_Inf_Q12F)) != data.Length)
            {
                return false;
            }
            Heart_Inf_Q12F inf = (Heart_Inf_Q12F)UDP_tool.BytesToStuct(data, typeof(Heart_Inf_Q12F));
            for (int i = 0; i < 3; i++)
            {
                Channels chIn = Clipboard.getCHInput(i);
                // Rounded to one decimal, e.g. 3.14159 shows as 3.1; Math.Round rounds midpoints
                // to even by default.
                chIn.SignalValue = Math.Round(inf.Vs_In[i], 1);
                chIn.SignalState = inf.States_In[i];
            }
            for (int i = 0; i < 2; i++)
            {
                RD_44.setCH_V_A(i, inf.Vs[i], inf.As[i], inf.States[i]);
                RD_44.setCH_T(i, inf.Ts[i]);
            }
            // The output loop reads only Ts[0] and Ts[1]; the final entry, whatever the array
            // length, becomes the power temperature.
            RD_44.setPowrT(inf.Ts[inf.Ts.Length - 1]);
            return true;
        }
    }
}
