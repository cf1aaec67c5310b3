/*
 * Applies a sync packet and heartbeat readings to the shared QuanJu state and to the input and
 * output EQ pages. setSync_M_One first clears the global filter lists. It then sets the run state,
 * the scene name and the settings of the two inputs, and fills two output channels with names,
 * limiters, levels and seven EQ bands, including thumb positions and curves. It then fills the
 * input page with ten EQ bands and saves the device names. setBasc_T_V refreshes voltages,
 * currents and temperature on every call but clip states only on every fifth call, counted by
 * stepT_V.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Page;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using 上位机控制程序1.FileTools;




namespace 上位机控制程序1.ReceiveDatas
{
    /// <summary>
    /// 处理回复心跳和主从模式心跳
    /// </summary>
    class RD_HS
    {
        /// <summary>
        /// Call counter cycling 0 to 4; clip states are copied only when it is 0.
        /// </summary>
        private static int stepT_V;
        public RD_HS()
        {
        }
        public static void setSync_M_One(Syncdata_M_One Syns)
        {
            // Cleared so the lists hold only this packet's filters. Afterwards output_Data has two
            // entries, one per output, and input_Data has one.
            QuanJu.input_Data.Clear();
            QuanJu.output_Data.Clear();
            SynInput_M_One input = Syns.Input;
            // A Standby value of 1 means running.
            QuanJu.Basic1.RunState = Syns.Standby == 1 ? true : false;
            QuanJu.Basic1.ScenarioModeName = Clipboard.BytestoString(Syns.Scene_mode_name);
            
            

            Clipboard.getCHInput(0).DelayInput = Math.Round(input.delay_Analog, 2);
            Clipboard.getCHInput(0).VolumeKnob = Math.Round(input.vol_knob, 1);
            // Mute flags use inverted sense: a wire 0 means muted. The same holds for mute_HS and
            // for the outputs' mute_out.
            Clipboard.getCHInput(0).muteInput = input.mute_Analog == 0 ? true : false;
            Clipboard.getCHInput(0).EQ_HP_Fre = input.filter_in.input[0].f_freq.freq_datas;
            QuanJu.SourceNames.setSourceName(0, Clipboard.BytestoString(input.Source1_name));
            Clipboard.getCHInput(0).VolumeInput = Math.Round(input.vol_Analog, 1);

            Clipboard.getCHInput(1).VolumeInput = Math.Round(input.vol_HS, 1);
            Clipboard.getCHInput(1).muteInput = input.mute_HS == 0 ? true : false;
            QuanJu.SourceNames.setSourceName(1, Clipboard.BytestoString(input.Source2_name));

            // The DEQ block is applied to index 0 only.
            RD_All.setDEQ(input.DEQ, 0);
            
            
            for (int i = 0; i < 2; i++)
            {
                Channels_out chOut;
                Page_Output_Tongdao_one out_tongdao;
                switch (i)
                {
                    case 0:
                        chOut = QuanJu.CH_out1;
                        out_tongdao = QuanJu.outputWindow.out_tongdao1;
                        break;
                    case 1:
                        chOut = QuanJu.CH_out2;
                        out_tongdao = QuanJu.outputWindow.out_tongdao2;
                        break;
                    default:
                        return;
                }
                // Outs[i] pairs with CH_out1 or CH_out2 and the matching output page chosen by the
                // switch above.
                SynOutput_M_One syn_out = Syns.Outs[i];

                QuanJu.OutNames.setOutName(i, Clipboard.BytestoString(syn_out.speaker_name));
                chOut.RMS_Value =           syn_out.RMS_Limiter_out.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds;
                chOut.RMS_endTime =         syn_out.RMS_Limiter_out.f_RMS_Limiter_Release.RMS_Limiter_Releases;
                chOut.RMS_StartTime =       syn_out.RMS_Limiter_out.f_RMS_Limiter_Attack.RMS_Limiter_Attacks;
                chOut.RMS_Bypass =          syn_out.RMS_Limiter_out.f_RMS_Limiter_Bypass.RMS_Limiter_bypass == 1;
                // Auto is true on a wire 0, while bypass is true on a wire 1.
                chOut.RMS_Auto =            syn_out.RMS_Limiter_out.f_RMS_Limiter_Auto.RMS_Limiter_auto == 0;
                double rms_max =           Math.Round(syn_out.RMS_Limiter_out.RMS_Limiter_max,1);
                // The maximum is taken only when it exceeds 10 after rounding to one decimal. For
                // example, 9.96 rounds to 10.0 and is ignored, leaving the previous RMS_max. The
                // peak maximum below follows the same rule.
                if (rms_max > 10)
                {
                    chOut.RMS_max = (float)rms_max;
                }
                chOut.Peak_Value =          syn_out.peak_data_out.f_peak_Limiter_Threshold.peak_Limiter_Thresholds;
                chOut.Peak_endTime =        syn_out.peak_data_out.f_peak_Limiter_Decay.peak_Limiter_Decays;
                chOut.Peak_KeepTime =       syn_out.peak_data_out.f_peak_Limiter_hold.peak_Limiter_holds;
                chOut.Peak_Bypass =         syn_out.peak_data_out.f_peak_Limiter_Bypass.peak_Limiter_bypass == 1;
                double peak_max =          Math.Round(syn_out.peak_data_out.peak_Limiter_max,1);
                if (peak_max > 10)
                {
                    chOut.peak_max = (float)peak_max;
                }
                chOut.VolumeOut =           Math.Round(syn_out.vol_out, 1);
                chOut.Polarity =            syn_out.Inverted == 1;
                chOut.NoiseSwitch =         syn_out.Noise_out == 0;
                chOut.DelayOut =            Math.Round(syn_out.delay_out, 2);
                chOut.muteOut =             syn_out.mute_out == 0;

                chOut.LoadData =            Math.Round(syn_out.load_data, 1);
                QuanJu.output_Data.Add(syn_out.filter_out);

                // A bypassed channel also disables its EQ canvas so its thumbs cannot be dragged.
                out_tongdao.H.tongdaoBypass.IsChecked = syn_out.filter_out.f_CH_bypass.bypass_datas == 1;
                if ((bool)out_tongdao.H.tongdaoBypass.IsChecked)
                {
                    out_tongdao.canvas1.IsEnabled = false;
                }
                else
                {
                    out_tongdao.canvas1.IsEnabled = true;
                }
                // senddata_flag stays at 1 while band values and the type initialisation are
                // written, and is cleared only before the curves are redrawn.
                out_tongdao.senddata_flag = 1;
                // Seven output bands. dBForY and HzForX turn gain and frequency into canvas
                // coordinates, while the text boxes show raw values with frequency truncated, so
                // 1000.7 Hz shows as "1000".
                for (int j = 0; j < 7; j++)
                {
                    out_tongdao.EqMath_H.EQ_duan_list[j].EQduan_Boost =
                        out_tongdao.EqMath_H.dBForY(syn_out.filter_out.output[j].f_boost.boost_datas);
                    out_tongdao.EqMath_H.EQ_duan_list[j].EQduan_Hz =
                        out_tongdao.EqMath_H.HzForX(syn_out.filter_out.output[j].f_freq.freq_datas);
                    out_tongdao.EqMath_H.EQ_duan_list[j].EQduan_Q =
                        Math.Round(syn_out.filter_out.output[j].f_Q.Q_datas, 2);
                    out_tongdao.EqMath_H.EQ_duan_list[j].EQduan_type =
                        syn_out.filter_out.output[j].f_Type.type_datas;
                    out_tongdao.EqMath_H.My_EQs[j].Boost.Text =
                        syn_out.filter_out.output[j].f_boost.boost_datas.ToString();
                    out_tongdao.EqMath_H.My_EQs[j].Fre.Text =
                        ((int)syn_out.filter_out.output[j].f_freq.freq_datas).ToString();
                    out_tongdao.EqMath_H.My_EQs[j].Q.Text =
                        syn_out.filter_out.output[j].f_Q.Q_datas.ToString();

                    // Centres each thumb on its point; the vertical value is offset by half the
                    // canvas height. For example, a Boost y of -20, a thumb height of 10 and a
                    // canvas height of 200 give a top of -20 - 5 + 100 = 75.
                    Canvas.SetTop(out_tongdao.thumbs_H[j],
                       out_tongdao.EqMath_H.EQ_duan_list[j].EQduan_Boost -
                       out_tongdao.thumbs_H[j].Height / 2 + out_tongdao.EqMath_H.canvas_ActualHeight / 2);
                    Canvas.SetLeft(out_tongdao.thumbs_H[j],
                       out_tongdao.EqMath_H.EQ_duan_list[j].EQduan_Hz -
                       out_tongdao.thumbs_H[j].Width / 2);
                }
                out_tongdao.Init_TypeH();
                out_tongdao.senddata_flag = 0;
                // The whole curves are rebuilt for all seven bands, then the single-band curve for
                // band 0, after the thumbs are placed.
                out_tongdao.EqMath_H.setPloyLine2(7);
                out_tongdao.EqMath_H.setPloyLine(7);
                out_tongdao.EqMath_H.setPloyLine_one2(0);
                out_tongdao.EqMath_H.ChangePolyline();
                out_tongdao.EqMath_H.ChangePloy_one(0);
            }
            // Only the first input page is refreshed, using filter_in with ten bands, unlike the
            // seven on each output.
            Page_Input_Tongdao_one input_out = QuanJu.inputWindow.input_tongdao1;
            QuanJu.input_Data.Add(input.filter_in);
            input_out.tongdaoBypass.IsChecked = input.filter_in.f_CH_bypass.bypass_datas == 1;
            if ((bool)input_out.tongdaoBypass.IsChecked)
            {
                input_out.canvas1.IsEnabled = false;
            }
            else
            {
                input_out.canvas1.IsEnabled = true;
            }
            input_out.senddata_flag = 1;
            for (int i = 0; i < 10; i++)
            {
               input_out.eq_math.EQ_duan_list[i].EQduan_Boost =
                  input_out.eq_math.dBForY(input.filter_in.input[i].f_boost.boost_datas);
               input_out.eq_math.EQ_duan_list[i].EQduan_Hz =
                  input_out.eq_math.HzForX(input.filter_in.input[i].f_freq.freq_datas);
               input_out.eq_math.EQ_duan_list[i].EQduan_Q =
                  Math.Round(input.filter_in.input[i].f_Q.Q_datas, 2);
               input_out.eq_math.EQ_duan_list[i].EQduan_type =
                  input.filter_in.input[i].f_Type.type_datas;
               input_out.eq_math.My_EQs[i].Boost.Text =
                  input.filter_in.input[i].f_boost.boost_datas.ToString();
               input_out.eq_math.My_EQs[i].Fre.Text =
                  ((int)input.filter_in.input[i].f_freq.freq_datas).ToString();
               input_out.eq_math.My_EQs[i].Q.Text =
                  input.filter_in.input[i].f_Q.Q_datas.ToString();

               Canvas.SetTop(input_out.thumbs[i],
                  input_out.eq_math.EQ_duan_list[i].EQduan_Boost -
                  input_out.thumbs[i].Height / 2 + input_out.eq_math.canvas_ActualHeight / 2);
               Canvas.SetLeft(input_out.thumbs[i],
                  input_out.eq_math.EQ_duan_list[i].EQduan_Hz -
                  input_out.thumbs[i].Width / 2);
            }
            // Type setup and the flag reset happen in the same order as for the outputs, before
            // the curves are redrawn with ten bands.
            input_out.Init_Type();
            input_out.senddata_flag = 0;
            input_out.eq_math.setPloyLine2(10);
            input_out.eq_math.setPloyLine(10);
            input_out.eq_math.setPloyLine_one2(0);
            input_out.eq_math.ChangePolyline();
            input_out.eq_math.ChangePloy_one(0);

            // Runs after both source names and both output names have been set from the packet.
            FalseSpeaker.SaveDeviceFNames();
        }
        // 设置主界面电压电流
        public static void setBasc_T_V(Heart_Inf_M_One tvInf)
        {
            // Signal level and state for the two inputs come from Vs_In and States_In at indexes 0
            // and 1.
            QuanJu.CH1.SignalValue = tvInf.Vs_In[0];
            QuanJu.CH1.SignalState = tvInf.States_In[0];
            QuanJu.CH2.SignalValue = tvInf.Vs_In[1];
            QuanJu.CH2.SignalState = tvInf.States_In[1];

            QuanJu.CH_out1.CHV = Math.Round(tvInf.Vs[0], 1);
            QuanJu.CH_out2.CHV = Math.Round(tvInf.Vs[1], 1);
            QuanJu.CH_out1.CHA = Math.Round(tvInf.As[0], 1);
            QuanJu.CH_out2.CHA = Math.Round(tvInf.As[1], 1);
            // Clip is refreshed on the first call and then on every fifth call, such as calls 1, 6
            // and 11. Between those calls the earlier clip states are kept.
            if (stepT_V == 0)
            {
                QuanJu.CH_out1.Clip = tvInf.States[0];
                QuanJu.CH_out2.Clip = tvInf.States[1];
            }
            QuanJu.Basic1.PowrT = Math.Round(tvInf.powerT, 0);
            // MAX_T is set to the same rounded power temperature.
            QuanJu.Basic1.MAX_T = QuanJu.Basic1.PowrT;
            QuanJu.Basic1.PowrState = RD_All.getState();
            stepT_V++;
            // The counter wraps from 5 back to 0, so the cycle has five calls.
            if (stepT_V >= 5)
            {
                stepT_V = 0;
            }

        }
    }
}
