/*
 * Takes parameter values and sync snapshots that arrive from the device and writes them into the
 * application's shared state: the static QuanJu channel objects, the channel objects that
 * Clipboard returns, and the EQ pages with their curve models. Each public static method handles
 * one kind of received data. It picks a target by a channel index, by a Uesr model test, or by
 * comparing the payload's byte length with Marshal.SizeOf of a candidate struct. setSync and
 * setBasc take whole snapshots and status data; they try model-specific parsers in a fixed order
 * and then fall back to a switch on the mode number. Several methods also fill shared copy buffers
 * in QuanJu, but only while a field of that buffer holds one particular value.
 */
using 上位机控制程序1.Page;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Controls;

namespace 上位机控制程序1.ReceiveDatas
{
   /// <summary>
   /// Holds only static setters and keeps no fields of its own. Every effect lands in QuanJu, in
   /// channel objects obtained through Clipboard, in UI pages, or in UDP_tool flags, so calls from
   /// any receive path share that single state.
   /// </summary>
   internal class RD_All
    {
       /// <summary>
       /// Stores the flag as QuanJu.Basic1.RunState. getState returns 2 whenever this is true,
       /// before it checks any output clip value.
       /// </summary>
       public static void setRunState(bool isStandby)
       {
           QuanJu.Basic1.RunState = isStandby;

       }

       /// <summary>
       /// Writes the raw byte into the input channel that Clipboard.getCHInput resolves for ch. No
       /// range check is made here, so getCHInput decides what happens with an index outside the
       /// channel count.
       /// </summary>
       public static void setAnalogType(Byte data, Byte ch)
       {
           Channels ch1 = Clipboard.getCHInput(ch);
           ch1.AnalogType = data;
        
       }

       /// <summary>
       /// Applies a signal-source byte and picks the target in a fixed order: the old one-to-two
       /// model first, then mode number 103, then the per-channel input object. Each of the first
       /// two paths returns, and only the last path splits the byte into two fields.
       /// </summary>
       public static void setSigna(Byte data, Byte ch)
       {

           if (Uesr.IsOld1to2())
           {
               QuanJu.CH1To2s.SignalInput = data;
               return;
           }

           // Mode 103 keeps a single signal type on CH400_100s, so ch is not used on this path and
           // every channel index writes the same field.
           if (QuanJu.Basic1.ModeNumber == 103)
           {
               QuanJu.CH400_100s.SignalType = data;
               return;
           }
           //修改AES输入数据为 自动 锁定 输入1 输入2
           Channels ch1 = Clipboard.getCHInput(ch);
           // The auto type is the byte modulo 3, and the type is the byte capped at 3. Worked
           // values: data 2 gives auto 2 and type 2; data 3 gives auto 0 and type 3; data 4 gives
           // auto 1 and type 3; data 5 gives auto 2 and type 3.
           ch1.SignalAutoType = data % 3;
           if (data > 3)
           {
               ch1.SignalType = 3;
           }
           else
           {
               ch1.SignalType = data;
           }
       }




       /// <summary>
       /// Stores the routing byte as SignalInput of one of the eight QuanJu input channels, with
       /// index 0 to 7 mapping to CH1 to CH8. On the old one-to-two model the single CH1To2s object
       /// takes it whatever ch is, which is the same field setSigna writes on that model.
       /// </summary>
       public static void setRouting(Byte data, Byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               QuanJu.CH1To2s.SignalInput = data;
               return;
           }
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH1.SignalInput = data;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH2.SignalInput = data;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH3.SignalInput = data;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH4.SignalInput = data;
                       break;
                   }
               case 4:
                   {
                       QuanJu.CH5.SignalInput = data;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH6.SignalInput = data;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH7.SignalInput = data;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH8.SignalInput = data;
                       break;
                   }
               // An index above 7 matches no case, so the packet changes nothing.
               default:
                   break;
           }
       }

       /// <summary>
       /// Same dispatch as setRouting, but for the signed input gain. Because the parameter is
       /// SByte, a received byte 0xF6 arrives as -10 and is stored as that negative value.
       /// </summary>
       public static void setGain(SByte data, Byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               QuanJu.CH1To2s.GainInput = data;
               return;
           }
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH1.GainInput = data;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH2.GainInput = data;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH3.GainInput = data;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH4.GainInput = data;
                       break;
                   }
               case 4:
                   {
                       QuanJu.CH5.GainInput = data;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH6.GainInput = data;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH7.GainInput = data;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH8.GainInput = data;
                       break;
                   }
               default:
                   break;
           }

       }

       /// <summary>
       /// Rounds the gain to one decimal place before storing it; for example 3.14159 becomes 3.1.
       /// Only channels 0 to 3 are handled. There is no old one-to-two branch, so on that model a
       /// ch of 0 still writes CH1.
       /// </summary>
       public static void setGainset(float data, byte ch)
       {
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH1.GainSet = Math.Round(data, 1);
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH2.GainSet = Math.Round(data, 1);
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH3.GainSet = Math.Round(data, 1);
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH4.GainSet = Math.Round(data, 1);
                       break;
                   }

               default:
                   break;
           }
       }

       /// <summary>
       /// Applies a mute byte in which 0 means muted: flag is true only when data is 0. An
       /// input_flag of 0 selects inputs and any other value selects outputs. Three model paths are
       /// tried in order and each returns, so exactly one of them applies.
       /// </summary>
       public static void setMute(byte data, byte ch, byte input_flag)
       {
           bool flag = data == 0;
           bool isInput = input_flag == 0;
           if (Uesr.IsOld1to2())
           {
               // The old one-to-two model has one input mute. For outputs, ch 0 is the high side
               // and every other ch value is the bass side.
               if (isInput)
               {
                   QuanJu.CH1To2s.muteInput = flag;
               }
               else
               {

                   if (ch == 0)
                   {
                       QuanJu.CH1To2s.HighMute = flag;
                       return;
                   }
                   QuanJu.CH1To2s.BassMute = flag;
               }
               return;
           }
           // On Q12D only input-flag packets are applied: ch 0 goes to muteOut and ch 1 to 7 go to
           // mute1 to mute7. Output-flag packets fall through to the return below and have no
           // effect.
           if (Uesr.IsQ12D())
           {
               if (isInput)
               {
                   switch (ch)
                   {
                       case 0:
                           {
                               QuanJu.CH400_100s.muteOut = flag;
                               break;
                           }
                       case 1:
                           {
                               QuanJu.CH400_100s.mute1 = flag;
                               break;
                           }
                       case 2:
                           {
                               QuanJu.CH400_100s.mute2 = flag;
                               break;
                           }
                       case 3:
                           {
                               QuanJu.CH400_100s.mute3 = flag;
                               break;
                           }
                       case 4:
                           {
                               QuanJu.CH400_100s.mute4 = flag;
                               break;
                           }
                       case 5:
                           {
                               QuanJu.CH400_100s.mute5 = flag;
                               break;
                           }
                       case 6:
                           {
                               QuanJu.CH400_100s.mute6 = flag;
                               break;
                           }
                       case 7:
                           {
                               QuanJu.CH400_100s.mute7 = flag;
                               break;
                           }

                       default:
                           break;
                   }
               }
               return;

           }

           // General case: ch 0 to 7 selects inputs CH1 to CH8 or outputs CH_out1 to CH_out8,
           // depending on the input flag.
           if (isInput)
           {
               switch (ch)
               {
                   case 0:
                       {
                           QuanJu.CH1.muteInput = flag;
                           break;
                       }
                   case 1:
                       {
                           QuanJu.CH2.muteInput = flag;
                           break;
                       }
                   case 2:
                       {
                           QuanJu.CH3.muteInput = flag;
                           break;
                       }
                   case 3:
                       {
                           QuanJu.CH4.muteInput = flag;
                           break;
                       }
                   case 4:
                       {
                           QuanJu.CH5.muteInput = flag;
                           break;
                       }
                   case 5:
                       {
                           QuanJu.CH6.muteInput = flag;
                           break;
                       }
                   case 6:
                       {
                           QuanJu.CH7.muteInput = flag;
                           break;
                       }
                   case 7:
                       {
                           QuanJu.CH8.muteInput = flag;
                           break;
                       }

                   default:
                       break;
               }
           }
           else
           {
               switch (ch)
               {
                   case 0:
                       {
                           QuanJu.CH_out1.muteOut = flag;
                           break;
                       }
                   case 1:
                       {
                           QuanJu.CH_out2.muteOut = flag;
                           break;
                       }
                   case 2:
                       {
                           QuanJu.CH_out3.muteOut = flag;
                           break;
                       }
                   case 3:
                       {
                           QuanJu.CH_out4.muteOut = flag;
                           break;
                       }

                   case 4:
                       {
                           QuanJu.CH_out5.muteOut = flag;
                           break;
                       }
                   case 5:
                       {
                           QuanJu.CH_out6.muteOut = flag;
                           break;
                       }
                   case 6:
                       {
                           QuanJu.CH_out7.muteOut = flag;
                           break;
                       }
                   case 7:
                       {
                           QuanJu.CH_out8.muteOut = flag;
                           break;
                       }
                   default:
                       break;
               }
           }
       }

       /// <summary>
       /// Copies an RMS limiter block into the Limiter of input channel td. Bypass is on when its
       /// raw field is 1, but Auto is on when its raw field is 0, so the two flags use opposite
       /// encodings.
       /// </summary>
       public static void setInputRMSLimiter(Struct_test.RMS_Limiter_data RMS_In, Int32 td)
        {
            上位机控制程序1.Variable.Limiters RMS = Clipboard.getCHInput(td).Limiter;
            RMS.RMS_Value = RMS_In.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds;
            RMS.RMS_endTime = RMS_In.f_RMS_Limiter_Release.RMS_Limiter_Releases;
            RMS.RMS_StartTime = RMS_In.f_RMS_Limiter_Attack.RMS_Limiter_Attacks;
            RMS.RMS_Bypass = (RMS_In.f_RMS_Limiter_Bypass.RMS_Limiter_bypass == 1) ? true : false;
            RMS.RMS_Auto = (RMS_In.f_RMS_Limiter_Auto.RMS_Limiter_auto == 0);
            // The maximum is rounded to one decimal and replaces the stored one only when the
            // result is above 10. For example, 24.06 becomes 24.1 and is stored, while 9.97 rounds
            // to 10.0 and the previous maximum is kept.
            float max = (float)Math.Round(RMS_In.RMS_Limiter_max, 1);
            if (max > 10)
            {
                RMS.RMS_max = max;
            }
        }

       /// <summary>
       /// Peak counterpart of setInputRMSLimiter, writing to the same Limiter object. Decay goes to
       /// Peak_endTime and hold goes to Peak_KeepTime, bypass is on when its field is 1, and the
       /// same rounded-above-10 rule guards peak_max.
       /// </summary>
       public static void setInputPeakLimiter(Struct_test.peak_Limiter_data Peak_In, Int32 td)
        {
            上位机控制程序1.Variable.Limiters Peak = Clipboard.getCHInput(td).Limiter;
            Peak.Peak_Value = Peak_In.f_peak_Limiter_Threshold.peak_Limiter_Thresholds;
            Peak.Peak_endTime = Peak_In.f_peak_Limiter_Decay.peak_Limiter_Decays;
            Peak.Peak_KeepTime = Peak_In.f_peak_Limiter_hold.peak_Limiter_holds;
            Peak.Peak_Bypass = (Peak_In.f_peak_Limiter_Bypass.peak_Limiter_bypass == 1) ? true : false;
            float max = (float)Math.Round(Peak_In.peak_Limiter_max, 1);
            if (max > 10)
            {
                Peak.peak_max = max;
            }

        }

       /// <summary>
       /// When Uesr.IsFlow("a") holds, the value goes to the single CH400_100s object and td is not
       /// used. Otherwise it goes to input channel td through Clipboard.
       /// </summary>
       public static void setFeedBack(SByte data, Int32 td)
       {
           if (Uesr.IsFlow("a"))
           {
               QuanJu.CH400_100s.FeedBack = data;
               return;
           }
           Clipboard.getCHInput(td).FeedBack = data;
       }

       /// <summary>
       /// Feedback bypass uses the inverted encoding: a byte of 0 sets FeedBack_ByPass to true, and
       /// any other value sets it to false.
       /// </summary>
       public static void setFeedBack_ByPass(byte data)
        {
            bool flag = (data == 0) ? true : false;
            QuanJu.CH400_100s.FeedBack_ByPass = flag;
        }

       /// <summary>
       /// Stores a delay, rounded to two decimals, into an input channel, an output channel, or one
       /// of two reverb delays on Q12D. An input_flag of 0 means input.
       /// </summary>
       public static void setDealy(float data, Byte ch, byte input_flag)
       {
           double _delay = data;
           bool isInput = input_flag == 0;
           // Rounding is applied only when it changes the value. For example, 1.2345 becomes 1.23
           // while 2.5 passes through unchanged; either way _delay ends up holding the two-decimal
           // figure as a double.
           if (Math.Round(data, 2) != data)
           {
               _delay = Math.Round(data, 2);
           }
           // The old one-to-two model receives data itself rather than _delay, and it uses neither
           // ch nor input_flag.
           if (Uesr.IsOld1to2())
           {

               QuanJu.CH1To2s.DelayInput = data;
               return;
           }

           if (isInput)
           {
               // On Q12D, input delay packets feed the two reverb delays for ch 0 and 1, rounded
               // again to whole numbers, so 12.6 becomes 13; other ch values are dropped.
               // Math.Round with no mode rounds halves to even, so 12.5 becomes 12 and 13.5
               // becomes 14.
               if (Uesr.IsQ12D())
               {
                   switch (ch)
                   {
                       case 0:
                           {
                               QuanJu.CH400_100s.Reverb_delay1 = Math.Round(_delay,0);
                               break;
                           }
                       case 1:
                           {
                               QuanJu.CH400_100s.Reverb_delay2 = Math.Round(_delay, 0);
                               break;
                           }
                       default:
                           break;
                   }
               }
               else
               {
                   switch (ch)
                   {
                       case 0:
                           {
                               QuanJu.CH1.DelayInput = _delay;
                               break;
                           }
                       case 1:
                           {
                               QuanJu.CH2.DelayInput = _delay;
                               break;
                           }
                       case 2:
                           {
                               QuanJu.CH3.DelayInput = _delay;
                               break;
                           }
                       case 3:
                           {
                               QuanJu.CH4.DelayInput = _delay;
                               break;
                           }
                       case 4:
                           {
                               QuanJu.CH5.DelayInput = _delay;
                               break;
                           }
                       case 5:
                           {
                               QuanJu.CH6.DelayInput = _delay;
                               break;
                           }
                       case 6:
                           {
                               QuanJu.CH7.DelayInput = _delay;
                               break;
                           }
                       case 7:
                           {
                               QuanJu.CH8.DelayInput = _delay;
                               break;
                           }
                       default:
                           break;
                   }
               }

           }
           else
           {
               // Output delays go to CH_out1 to CH_out8. This branch has no Q12D case, so on Q12D
               // an output-flag delay still lands in the CH_out objects.
               switch (ch)
               {
                   case 0:
                       {
                           QuanJu.CH_out1.DelayOut = (_delay);
                           break;
                       }
                   case 1:
                       {
                           QuanJu.CH_out2.DelayOut = (_delay);
                           break;
                       }
                   case 2:
                       {
                           QuanJu.CH_out3.DelayOut = (_delay);
                           break;
                       }
                   case 3:
                       {
                           QuanJu.CH_out4.DelayOut = (_delay);
                           break;
                       }
                   case 4:
                       {
                           QuanJu.CH_out5.DelayOut = (_delay);
                           break;
                       }
                   case 5:
                       {
                           QuanJu.CH_out6.DelayOut = (_delay);
                           break;
                       }
                   case 6:
                       {
                           QuanJu.CH_out7.DelayOut = (_delay);
                           break;
                       }
                   case 7:
                       {
                           QuanJu.CH_out8.DelayOut = (_delay);
                           break;
                       }
                   default:
                       break;
               }
           }
       }

       /// <summary>
       /// Volume handler that applies the same two-decimal rounding rule as setDealy. The old
       /// one-to-two model again receives the unrounded float.
       /// </summary>
       public static void setVol(float data, Byte ch, byte input_flag)
       {
           double _vol = data;
           if (Math.Round(data, 2) != data)
           {
               _vol = Math.Round(data, 2);
           }
           if (Uesr.IsOld1to2())
           {
               QuanJu.CH1To2s.VolumeInput = data;
               return;
           }
           // On Q12D the input_flag is never read: ch 0 is the output volume and ch 1 to 7 are
           // Volume1 to Volume7 of CH400_100s. The return keeps the general input/output switch
           // below from also running for the same packet.
           if (Uesr.IsQ12D())
           {
               switch (ch)
               {
                   case 0:
                       {
                           QuanJu.CH400_100s.VolumeOut = (_vol);
                           break;
                       }
                   case 1:
                       {
                           QuanJu.CH400_100s.Volume1 = (_vol);
                           break;
                       }
                   case 2:
                       {
                           QuanJu.CH400_100s.Volume2 = (_vol);
                           break;
                       }
                   case 3:
                       {
                           QuanJu.CH400_100s.Volume3 = (_vol);
                           break;
                       }
                   case 4:
                       {
                           QuanJu.CH400_100s.Volume4 = (_vol);
                           break;
                       }
                   case 5:
                       {
                           QuanJu.CH400_100s.Volume5 = (_vol);
                           break;
                       }
                   case 6:
                       {
                           QuanJu.CH400_100s.Volume6 = (_vol);
                           break;
                       }
                   case 7:
                       {
                           QuanJu.CH400_100s.Volume7 = (_vol);
                           break;
                       }
                   default:
                       break;
               }
               return;
           }

           // General case: an input_flag of 0 picks CH1 to CH8 and any other value picks CH_out1
           // to CH_out8, each by ch 0 to 7.
           bool isInput = input_flag == 0;
           if (isInput)
           {
               switch (ch)
               {
                   case 0:
                       {
                           QuanJu.CH1.VolumeInput = (_vol);
                           break;
                       }
                   case 1:
                       {
                           QuanJu.CH2.VolumeInput = (_vol);
                           break;
                       }
                   case 2:
                       {
                           QuanJu.CH3.VolumeInput = (_vol);
                           break;
                       }
                   case 3:
                       {
                           QuanJu.CH4.VolumeInput = (_vol);
                           break;
                       }
                   case 4:
                       {
                           QuanJu.CH5.VolumeInput = (_vol);
                           break;
                       }
                   case 5:
                       {
                           QuanJu.CH6.VolumeInput = (_vol);
                           break;
                       }
                   case 6:
                       {
                           QuanJu.CH7.VolumeInput = (_vol);
                           break;
                       }
                   case 7:
                       {
                           QuanJu.CH8.VolumeInput = (_vol);
                           break;
                       }
                   default:
                       break;
               }
           }
           else
           {
               switch (ch)
               {
                   case 0:
                       {
                           QuanJu.CH_out1.VolumeOut = (_vol);
                           break;
                       }
                   case 1:
                       {
                           QuanJu.CH_out2.VolumeOut = (_vol);
                           break;
                       }
                   case 2:
                       {
                           QuanJu.CH_out3.VolumeOut = (_vol);
                           break;
                       }
                   case 3:
                       {
                           QuanJu.CH_out4.VolumeOut = (_vol);
                           break;
                       }

                   case 4:
                       {
                           QuanJu.CH_out5.VolumeOut = (_vol);
                           break;
                       }
                   case 5:
                       {
                           QuanJu.CH_out6.VolumeOut = (_vol);
                           break;
                       }
                   case 6:
                       {
                           QuanJu.CH_out7.VolumeOut = (_vol);
                           break;
                       }
                   case 7:
                       {
                           QuanJu.CH_out8.VolumeOut = (_vol);
                           break;
                       }
                   default:
                       break;
               }
           }
       }

       /// <summary>
       /// Stores the raw byte as CPCR of output channel ch (0 to 7). No model check is made, and
       /// indexes above 7 are dropped.
       /// </summary>
       public static void setDzDy(byte data, byte ch)
        {
            switch (ch)
            {
                case 0:
                    {
                        QuanJu.CH_out1.CPCR = data;
                        break;
                    }
                case 1:
                    {
                        QuanJu.CH_out2.CPCR = data;
                        break;
                    }
                case 2:
                    {
                        QuanJu.CH_out3.CPCR = data;
                        break;
                    }
                case 3:
                    {
                        QuanJu.CH_out4.CPCR = data;
                        break;
                    }
                case 4:
                    {
                        QuanJu.CH_out5.CPCR = data;
                        break;
                    }
                case 5:
                    {
                        QuanJu.CH_out6.CPCR = data;
                        break;
                    }
                case 6:
                    {
                        QuanJu.CH_out7.CPCR = data;
                        break;
                    }
                case 7:
                    {
                        QuanJu.CH_out8.CPCR = data;
                        break;
                    }
                default:
                    break;
            }
        }

       /// <summary>
       /// Input phase goes through Clipboard.getCHInput, so that method decides how the index is
       /// handled. Output polarity uses a switch with no default branch, so a ch above 7 changes
       /// nothing.
       /// </summary>
       public static void setPhase(bool data, Byte ch, byte input_flag)
       {

           if (input_flag == 0)
           {
               Clipboard.getCHInput(ch).Phase = data;
           }
           else
           {
               switch (ch)
               {
                   case 0:
                       {
                           QuanJu.CH_out1.Polarity = data;
                           break;
                       }
                   case 1:
                       {
                           QuanJu.CH_out2.Polarity = data;
                           break;
                       }
                   case 2:
                       {
                           QuanJu.CH_out3.Polarity = data;
                           break;
                       }
                   case 3:
                       {
                           QuanJu.CH_out4.Polarity = data;
                           break;
                       }

                   case 4:
                       {
                           QuanJu.CH_out5.Polarity = data;
                           break;
                       }
                   case 5:
                       {
                           QuanJu.CH_out6.Polarity = data;
                           break;
                       }
                   case 6:
                       {
                           QuanJu.CH_out7.Polarity = data;
                           break;
                       }
                   case 7:
                       {
                           QuanJu.CH_out8.Polarity = data;
                           break;
                       }
               }

           }
       }

       /// <summary>
       /// Knob volume for inputs CH1 to CH8, rounded to two decimals only when rounding changes the
       /// value, as in setVol. This method has no model-specific branch.
       /// </summary>
       public static void setKnobVol(float data, Byte ch)
       {
           double _vol = data;
           if (Math.Round(data, 2) != data)
           {
               _vol = Math.Round(data, 2);
           }
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH1.VolumeKnob = _vol;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH2.VolumeKnob = _vol;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH3.VolumeKnob = _vol;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH4.VolumeKnob = _vol;
                       break;
                   }

               case 4:
                   {
                       QuanJu.CH5.VolumeKnob = _vol;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH6.VolumeKnob = _vol;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH7.VolumeKnob = _vol;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH8.VolumeKnob = _vol;
                       break;
                   }
               default:
                   break;
           }
       }

       /// <summary>
       /// Peak hold time for an output. The old one-to-two model has only two outputs, so ch 0 is
       /// the high side and any other ch is the bass side. On other models ch 0 to 7 map to CH_out1
       /// to CH_out8.
       /// </summary>
       public static void setPeak_Hold(Int16 data, Byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               if (ch == 0)
               {
                   QuanJu.CH1To2s.HighClip_KeepTime = data;
                   return;
               }
               QuanJu.CH1To2s.BassClip_KeepTime = data;
               return;
           }
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.Peak_KeepTime = data;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out2.Peak_KeepTime = data;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out3.Peak_KeepTime = data;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH_out4.Peak_KeepTime = data;
                       break;
                   }
               case 4:
                   {
                       QuanJu.CH_out5.Peak_KeepTime = data;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH_out6.Peak_KeepTime = data;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH_out7.Peak_KeepTime = data;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH_out8.Peak_KeepTime = data;
                       break;
                   }
               default:
                   break;
           }
       }

       /// <summary>
       /// Same dispatch as setPeak_Hold, writing the release time into the endTime fields instead.
       /// </summary>
       public static void setPeak_Release(Int16 data, Byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               if (ch == 0)
               {
                   QuanJu.CH1To2s.HighClip_endTime = data;
                   return;
               }
               QuanJu.CH1To2s.BassClip_endTime = data;
               return;
           }
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.Peak_endTime = data;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out2.Peak_endTime = data;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out3.Peak_endTime = data;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH_out4.Peak_endTime = data;
                       break;
                   }
               case 4:
                   {
                       QuanJu.CH_out5.Peak_endTime = data;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH_out6.Peak_endTime = data;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH_out7.Peak_endTime = data;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH_out8.Peak_endTime = data;
                       break;
                   }
               default:
                   break;
           }
       }

       /// <summary>
       /// Same dispatch again, for the threshold. Unlike setPeak, this method stores the value
       /// without rounding it.
       /// </summary>
       public static void setPeak_Threshold(float data, Byte ch)
       {
           if (Uesr.IsOld1to2())
           {

               if (ch == 0)
               {
                   QuanJu.CH1To2s.HighClip = (data);
                   return;
               }
               QuanJu.CH1To2s.BassClip = (data);
               return;
           }
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.Peak_Value = (data);
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out2.Peak_Value = (data);
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out3.Peak_Value = (data);
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH_out4.Peak_Value = (data);
                       break;
                   }
               case 4:
                   {
                       QuanJu.CH_out5.Peak_Value = (data);
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH_out6.Peak_Value = (data);
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH_out7.Peak_Value = (data);
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH_out8.Peak_Value = (data);
                       break;
                   }
               default:
                   break;
           }
       }

       /// <summary>
       /// Same dispatch, for the bypass flag; the caller has already decoded it to a bool.
       /// </summary>
       public static void setPeak_Bypass(Boolean data, Byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               if (ch == 0)
               {
                   QuanJu.CH1To2s.High_peakPass = data;
                   return;
               }
               QuanJu.CH1To2s.Bass_peakPass = data;
               return;
           }
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.Peak_Bypass = data;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out2.Peak_Bypass = data;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out3.Peak_Bypass = data;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH_out4.Peak_Bypass = data;
                       break;
                   }
               case 4:
                   {
                       QuanJu.CH_out5.Peak_Bypass = data;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH_out6.Peak_Bypass = data;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH_out7.Peak_Bypass = data;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH_out8.Peak_Bypass = data;
                       break;
                   }
               default:
                   break;
           }
       }

       /// <summary>
       /// Stores the RMS threshold, unrounded, for CH_out1 to CH_out8. There is no old one-to-two
       /// branch, so the CH1To2s fields of that model are never written here.
       /// </summary>
       public static void setRMS_Threshold(float data, Byte ch)
       {
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.RMS_Value = (data);
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out2.RMS_Value = (data);
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out3.RMS_Value = (data);
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH_out4.RMS_Value = (data);
                       break;
                   }

               case 4:
                   {
                       QuanJu.CH_out5.RMS_Value = (data);
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH_out6.RMS_Value = (data);
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH_out7.RMS_Value = (data);
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH_out8.RMS_Value = (data);
                       break;
                   }
               default:
                   break;
           }
       }

       /// <summary>
       /// Each byte-array setter from here on first checks the exact payload length and does
       /// nothing on null or a wrong size. This one expects one byte, and a value of 1 turns bypass
       /// on.
       /// </summary>
       public static void setRMS_Bypass( Byte[] data, Byte ch)
       {

           if (data == null || data.Length != 1)
           {
               return;
           }
           Channels_out CH_out = Clipboard.getCHOutput(ch);
           CH_out.RMS_Bypass = (data[0] == 1);
       }

       public static void setRMS_Attack( Byte[] data, Byte ch)
       {
           if (data == null || data.Length != 2)
           {
               return;
           }
           // The two bytes are read little-endian, low byte first. For example, {0x10, 0x02} gives
           // 0x10 + 0x200 = 528.
           int d = data[0] + (data[1] << 8);
           Channels_out CH_out = Clipboard.getCHOutput(ch);
           CH_out.RMS_StartTime = d;
       }

       /// <summary>
       /// The release time is a single unsigned byte, so the stored value ranges from 0 to 255.
       /// </summary>
       public static void setRMS_Release(Byte[] data, Byte ch)
       {
           if (data == null || data.Length != 1)
           {
               return;
           }
           Channels_out CH_out = Clipboard.getCHOutput(ch);
           CH_out.RMS_endTime = data[0];
       }

       /// <summary>
       /// Auto uses the inverted encoding: a byte of 0 turns it on, and any other value turns it
       /// off.
       /// </summary>
       public static void setRMS_Auto( Byte[] data, Byte ch)
       {
           if (data == null || data.Length != 1)
           {
               return;
           }
           Channels_out CH_out = Clipboard.getCHOutput(ch);
           CH_out.RMS_Auto = (data[0] == 0);
       }


       /// <summary>
       /// Noise gate switch for CH_out1 to CH_out8 by ch 0 to 7. Other indexes are dropped.
       /// </summary>
       public static void setNoiseGate(Boolean data, Byte ch)
       {
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.NoiseSwitch = data;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out2.NoiseSwitch = data;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out3.NoiseSwitch = data;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH_out4.NoiseSwitch = data;
                       break;
                   }

               case 4:
                   {
                       QuanJu.CH_out5.NoiseSwitch = data;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH_out6.NoiseSwitch = data;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH_out7.NoiseSwitch = data;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH_out8.NoiseSwitch = data;
                       break;
                   }
               default:
                   break;
           }
       }


       /// <summary>
       /// Bridge settings apply to output pairs: ch 0, 1, 2 and 3 address CH_out1, CH_out3, CH_out5
       /// and CH_out7, that is output 2×ch+1. The raw byte is stored as BridgeType, and a second
       /// switch stores bridgeOut, which is true only when the byte is 0. A ch above 3 leaves both
       /// fields untouched.
       /// </summary>
       public static void setBridge(Byte Bridge, Byte ch)
       {
          switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.BridgeType = Bridge;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out3.BridgeType = Bridge;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out5.BridgeType = Bridge;
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH_out7.BridgeType = Bridge;
                       break;
                   }


               default:
                   break;
           }

          Boolean flag = (Bridge == 0);

           
           switch (ch)
           {
               case 0:
                   {
                
                       QuanJu.CH_out1.bridgeOut = flag;
                       break;
                   }
               
               case 1:
                   {
                     
                       QuanJu.CH_out3.bridgeOut = flag;
                       break;
                   }
               case 2:
                   {
                     
                       QuanJu.CH_out5.bridgeOut = flag;
                       break;
                   }
               case 3:
                   {
                
                       QuanJu.CH_out7.bridgeOut = flag;
                       break;
                   }
             
               default:
                   break;


           }

       }

       /// <summary>
       /// Stores the raw filter type byte for CH_out1 to CH_out8 by ch 0 to 7, with no model check.
       /// </summary>
       public static void setFilter(Byte type, Byte ch)
       {
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH_out1.FilterType = type;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH_out2.FilterType = type;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH_out3.FilterType = type;
                       break;
                   }

               case 3:
                   {
                       QuanJu.CH_out4.FilterType = type;
                       break;
                   }

               case 4:
                   {
                       QuanJu.CH_out5.FilterType = type;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH_out6.FilterType = type;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH_out7.FilterType = type;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH_out8.FilterType = type;
                       break;
                   }

               default:
                   break;


           }
       }


       /// <summary>
       /// Redraws the ten-band input EQ page of channel ch from a received filter block. The order
       /// matters: band fields and thumb positions are set first, then Init_Type and the polyline
       /// calls rebuild the curves from those fields, and only then is the per-band bypass drawing
       /// applied. The method does nothing on the old one-to-two model or for a ch outside 0 to 7.
       /// </summary>
       public static void Input_eq(Struct_test.input_filter_data data, byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               return;
           }
           Page_Input_Tongdao_one CH_out;
           switch (ch)
           {
               case 0:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao1;
                       break;
                   }
               case 1:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao2;
                       break;
                   }
               case 2:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao3;
                       break;
                   }
               case 3:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao4;
                       break;
                   }
               case 4:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao5;
                       break;
                   }
               case 5:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao6;
                       break;
                   }
               case 6:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao7;
                       break;
                   }
               case 7:
                   {
                       CH_out = QuanJu.inputWindow.input_tongdao8;
                       break;
                   }
               default:
                   {
                       return;
                   }
           }
           // The channel bypass box is checked when the received field is 1. While the box is
           // checked, canvas1 is disabled, so WPF stops delivering user input to it.
           CH_out.tongdaoBypass.IsChecked = data.f_CH_bypass.bypass_datas == 1;
           Boolean? isChecked = CH_out.tongdaoBypass.IsChecked;
           // A null IsChecked, the indeterminate state, counts as not bypassed and leaves the
           // canvas enabled.
           if (isChecked.GetValueOrDefault() && isChecked != null)
           {
               CH_out.canvas1.IsEnabled = false;
           }
           else
           {
               CH_out.canvas1.IsEnabled = true;
           }

           int i;
           // dBForY and HzForX turn gain and frequency into canvas coordinates, and the text boxes
           // show the raw numbers, with the frequency rounded to a whole number. Each thumb is
           // then centred on its point, with its Y measured from the canvas's vertical middle. For
           // example, with a canvas height of 300, a thumb height of 20 and a gain Y of -50, the
           // top is -50 - 10 + 150 = 90. Left is the frequency X minus half the thumb width.
           for (i = 0; i < 10; i++)
           {
               CH_out.eq_math.EQ_duan_list[i].EQduan_Boost = CH_out.eq_math.dBForY(data.input[i].f_boost.boost_datas);
               CH_out.eq_math.EQ_duan_list[i].EQduan_Hz = CH_out.eq_math.HzForX(data.input[i].f_freq.freq_datas);
               CH_out.eq_math.EQ_duan_list[i].EQduan_Q = (Math.Round(data.input[i].f_Q.Q_datas, 2));
               CH_out.eq_math.EQ_duan_list[i].EQduan_type =data.input[i].f_Type.type_datas;

               CH_out.eq_math.My_EQs[i].Boost.Text = (data.input[i].f_boost.boost_datas).ToString();
               CH_out.eq_math.My_EQs[i].Fre.Text = ( ((int)Math.Round(data.input[i].f_freq.freq_datas, 0))).ToString();
               CH_out.eq_math.My_EQs[i].Q.Text = (data.input[i].f_Q.Q_datas).ToString();

               Canvas.SetTop(CH_out.thumbs[i], CH_out.eq_math.EQ_duan_list[i].EQduan_Boost - CH_out.thumbs[i].Height / 2 + CH_out.eq_math.canvas_ActualHeight / 2);
               Canvas.SetLeft(CH_out.thumbs[i], CH_out.eq_math.EQ_duan_list[i].EQduan_Hz - CH_out.thumbs[i].Width / 2);

           }
           // The curves are rebuilt only after all ten bands have been written. setPloyLine2 and
           // setPloyLine receive the band count, and the _one calls receive band 0.
           CH_out.Init_Type();
           CH_out.eq_math.setPloyLine2(10);
           CH_out.eq_math.setPloyLine(10);


           CH_out.eq_math.setPloyLine_one2(0);
           CH_out.eq_math.ChangePolyline();
           CH_out.eq_math.ChangePloy_one(0);

           // The shared input EQ copy buffer takes this packet only while its channel bypass field
           // holds 110. After that it holds the received value, so later packets leave it alone
           // unless that value also happens to be 110.
           if (QuanJu.inEQ_Copydata.f_CH_bypass.bypass_datas == 110)
           {
               QuanJu.inEQ_Copydata = data;
           }

           // Bypass is read back from the box rather than from data, so the per-band bypass
           // drawing follows the checkbox state set above.
           isChecked = CH_out.tongdaoBypass.IsChecked;
           if (isChecked.GetValueOrDefault() && isChecked != null)
           {

               CH_out.eq_math.CH_bypass_ON(10);
           }
           else
           {

               CH_out.eq_math.CH_bypass_OFF(10);
           }
       }


       /// <summary>
       /// Copies a received ten-band block into the shared input model for channel ch without
       /// touching any page. Bands 0 to 8 go to slots 0 to 8 and band 9 goes to slot 31; slot 9 and
       /// slots 10 to 30 are skipped and keep whatever they held. For example, i = 31 reads
       /// data.input[9], while i = 9 and i = 20 write nothing.
       /// </summary>
       public static void page_Input_eq(Struct_test.input_filter_data data, int ch)
       {


           QuanJu.All_eq_math_input[ch].CH_bypass = data.f_CH_bypass.bypass_datas == 1;
           int slots = 32;
           int bands = 10;
           for (int i = 0; i < slots; i++)
           {
               if (i != bands - 1)
               {
                   if (i == slots - 1)
                   {
                       QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_Boost_value = data.input[bands - 1].f_boost.boost_datas;
                       QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_Hz_value = (int)data.input[bands - 1].f_freq.freq_datas;
                       QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_Q = Math.Round(data.input[bands - 1].f_Q.Q_datas, 2);
                       // A negative type marks a bypassed band and is decoded as -type - 1: -1
                       // becomes type 0 with bypass on, and -4 becomes type 3 with bypass on.
                       // Non-negative types are stored as they are, with bypass off.
                       if (data.input[bands - 1].f_Type.type_datas < 0)
                       {
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_type = data.input[bands - 1].f_Type.type_datas * -1 - 1;
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].bypass = true;
                       }
                       else
                       {
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_type = data.input[bands - 1].f_Type.type_datas;
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].bypass = false;
                       }
                   }
                   else if (i < bands - 1)
                   {
                       QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_Boost_value = data.input[i].f_boost.boost_datas;
                       QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_Hz_value = (int)data.input[i].f_freq.freq_datas;
                       QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_Q = Math.Round(data.input[i].f_Q.Q_datas, 2);
                       if (data.input[i].f_Type.type_datas < 0)
                       {
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_type = data.input[i].f_Type.type_datas * -1 - 1;
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].bypass = true;
                       }
                       else
                       {
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].EQduan_type = data.input[i].f_Type.type_datas;
                           QuanJu.All_eq_math_input[ch].EQ_duan_list[i].bypass = false;
                       }
                   }
               }
           }
       }

       /// <summary>
       /// Output twin of page_Input_eq, writing into All_eq_math_output. It uses the same slot
       /// mapping (bands 0 to 8 to slots 0 to 8, band 9 to slot 31) and the same negative-type
       /// decoding, and no page is touched.
       /// </summary>
       public static void page_Output_eq(Struct_test.input_filter_data data, int ch)
       {


           QuanJu.All_eq_math_output[ch].CH_bypass = data.f_CH_bypass.bypass_datas == 1;
           int slots = 32;
           int bands = 10;
           for (int i = 0; i < slots; i++)
           {
               if (i != bands - 1)
               {
                   if (i == slots - 1)
                   {
                       QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_Boost_value = data.input[bands - 1].f_boost.boost_datas;
                       QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_Hz_value = (int)data.input[bands - 1].f_freq.freq_datas;
                       QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_Q = Math.Round(data.input[bands - 1].f_Q.Q_datas, 2);
                       if (data.input[bands - 1].f_Type.type_datas < 0)
                       {
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_type = data.input[bands - 1].f_Type.type_datas * -1 - 1;
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].bypass = true;
                       }
                       else
                       {
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_type = data.input[bands - 1].f_Type.type_datas;
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].bypass = false;
                       }
                   }
                   else if (i < bands - 1)
                   {
                       QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_Boost_value = data.input[i].f_boost.boost_datas;
                       QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_Hz_value = (int)data.input[i].f_freq.freq_datas;
                       QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_Q = Math.Round(data.input[i].f_Q.Q_datas, 2);
                       if (data.input[i].f_Type.type_datas < 0)
                       {
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_type = data.input[i].f_Type.type_datas * -1 - 1;
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].bypass = true;
                       }
                       else
                       {
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].EQduan_type = data.input[i].f_Type.type_datas;
                           QuanJu.All_eq_math_output[ch].EQ_duan_list[i].bypass = false;
                       }
                   }
               }
           }
       }

       /// <summary>
       /// Follows the same steps as Input_eq, but on the channel pages of outputWindow_YW, which
       /// are Page_Input_Tongdao_one instances. It also fills the input EQ copy buffer,
       /// inEQ_Copydata, under the same 110 rule.
       /// </summary>
       public static void Output23_eq(Struct_test.input_filter_data data, byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               return;
           }
           Page_Input_Tongdao_one CH_out;
           switch (ch)
           {
               case 0:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao1;
                       break;
                   }
               case 1:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao2;
                       break;
                   }
               case 2:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao3;
                       break;
                   }
               case 3:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao4;
                       break;
                   }
               case 4:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao5;
                       break;
                   }
               case 5:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao6;
                       break;
                   }
               case 6:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao7;
                       break;
                   }
               case 7:
                   {
                       CH_out = QuanJu.outputWindow_YW.input_tongdao8;
                       break;
                   }
               default:
                   {
                       return;
                   }
           }

           CH_out.tongdaoBypass.IsChecked = data.f_CH_bypass.bypass_datas == 1;
           Boolean? isChecked = CH_out.tongdaoBypass.IsChecked;
           if (isChecked.GetValueOrDefault() && isChecked != null)
           {
               CH_out.canvas1.IsEnabled = false;
           }
           else
           {
               CH_out.canvas1.IsEnabled = true;
           }

           int i;
           for (i = 0; i < 10; i++)
           {
               CH_out.eq_math.EQ_duan_list[i].EQduan_Boost = CH_out.eq_math.dBForY(data.input[i].f_boost.boost_datas);
               CH_out.eq_math.EQ_duan_list[i].EQduan_Hz = CH_out.eq_math.HzForX(data.input[i].f_freq.freq_datas);
               CH_out.eq_math.EQ_duan_list[i].EQduan_Q = (Math.Round(data.input[i].f_Q.Q_datas, 2));
               CH_out.eq_math.EQ_duan_list[i].EQduan_type = data.input[i].f_Type.type_datas;

               CH_out.eq_math.My_EQs[i].Boost.Text = (data.input[i].f_boost.boost_datas).ToString();
               CH_out.eq_math.My_EQs[i].Fre.Text = (((int)Math.Round(data.input[i].f_freq.freq_datas, 0))).ToString();
               CH_out.eq_math.My_EQs[i].Q.Text = (data.input[i].f_Q.Q_datas).ToString();

               Canvas.SetTop(CH_out.thumbs[i], CH_out.eq_math.EQ_duan_list[i].EQduan_Boost - CH_out.thumbs[i].Height / 2 + CH_out.eq_math.canvas_ActualHeight / 2);
               Canvas.SetLeft(CH_out.thumbs[i], CH_out.eq_math.EQ_duan_list[i].EQduan_Hz - CH_out.thumbs[i].Width / 2);

           }
           CH_out.Init_Type();
           CH_out.eq_math.setPloyLine2(10);
           CH_out.eq_math.setPloyLine(10);


           CH_out.eq_math.setPloyLine_one2(0);
           CH_out.eq_math.ChangePolyline();
           CH_out.eq_math.ChangePloy_one(0);

           if (QuanJu.inEQ_Copydata.f_CH_bypass.bypass_datas == 110)
           {
               QuanJu.inEQ_Copydata = data;
           }

           isChecked = CH_out.tongdaoBypass.IsChecked;
           if (isChecked.GetValueOrDefault() && isChecked != null)
           {

               CH_out.eq_math.CH_bypass_ON(10);
           }
           else
           {

               CH_out.eq_math.CH_bypass_OFF(10);
           }
       }


       /// <summary>
       /// Handles a seven-band output block in one of two ways. For models where Uesr.IsEQ7_NoHL
       /// holds, the block is re-marshalled into filter_data_7 and handed to RD_Active.setCH_EQLND.
       /// For all other models, the seven bands are redrawn on the outputWindow page of channel ch
       /// with the same steps as Input_eq, using EqMath_H and thumbs_H.
       /// </summary>
       public static void Output_eq(Struct_test.out_filter_data data, byte ch)
       {
           if (Uesr.IsOld1to2())
           {
               return;
           }

           if (QuanJu.Basic1.ModeNumber == 203 && !Uesr.IsFlow("h"))//AT1800D没有后置7段
           {
               return;
           }
           Page_Output_Tongdao_one CH_out;
           if (Uesr.IsEQ7_NoHL())
           {
               // On this path the output copy buffer is filled before the conversion, under the
               // same 110 rule as the page path below.
               if (QuanJu.outEQ_Copydata.f_CH_bypass.bypass_datas == 110)
               {
                   QuanJu.outEQ_Copydata = data;
               }
               // StructToBytes followed by BytesToStuct reads the same bytes as filter_data_7, so
               // the result depends on that struct's layout matching the bytes of out_filter_data.
               Struct_test.filter_data_7 EQ7_data = (Struct_test.filter_data_7)Udp.UDP_tool.BytesToStuct(Udp.UDP_tool.StructToBytes(data), typeof(Struct_test.filter_data_7));
               RD_Active.setCH_EQLND(ch, EQ7_data);

           }
           else
           {
               switch (ch)
               {
                   case 0:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao1;
                           break;
                       }
                   case 1:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao2;
                           break;
                       }
                   case 2:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao3;
                           break;
                       }

                   case 3:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao4;
                           break;
                       }

                   case 4:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao5;
                           break;
                       }
                   case 5:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao6;
                           break;
                       }
                   case 6:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao7;
                           break;
                       }
                   case 7:
                       {
                           CH_out = QuanJu.outputWindow.out_tongdao8;
                           break;
                       }
                   default:
                       {
                           return;
                       }
               }




               CH_out.H.tongdaoBypass.IsChecked = data.f_CH_bypass.bypass_datas == 1;
               Boolean? isChecked = CH_out.H.tongdaoBypass.IsChecked;
               if (isChecked.GetValueOrDefault() && isChecked != null)
               {
                   CH_out.canvas1.IsEnabled = false;
               }
               else
               {
                   CH_out.canvas1.IsEnabled = true;
               }

               int i;
               // Only seven bands are drawn; entries of data.output beyond index 6 are never read
               // here.
               for (i = 0; i < 7; i++)
               {
                   CH_out.EqMath_H.EQ_duan_list[i].EQduan_Boost = CH_out.EqMath_H.dBForY(data.output[i].f_boost.boost_datas);
                   CH_out.EqMath_H.EQ_duan_list[i].EQduan_Hz = CH_out.EqMath_H.HzForX(data.output[i].f_freq.freq_datas);
                   CH_out.EqMath_H.EQ_duan_list[i].EQduan_Q = (Math.Round(data.output[i].f_Q.Q_datas, 2));
                   CH_out.EqMath_H.EQ_duan_list[i].EQduan_type = (data.output[i].f_Type.type_datas);

                   CH_out.EqMath_H.My_EQs[i].Boost.Text = (data.output[i].f_boost.boost_datas).ToString();
                   CH_out.EqMath_H.My_EQs[i].Fre.Text = ( ((int)Math.Round(data.output[i].f_freq.freq_datas, 0))).ToString();
                   CH_out.EqMath_H.My_EQs[i].Q.Text = (data.output[i].f_Q.Q_datas).ToString();

                   Canvas.SetTop(CH_out.thumbs_H[i], CH_out.EqMath_H.EQ_duan_list[i].EQduan_Boost - CH_out.thumbs_H[i].Height / 2 + CH_out.EqMath_H.canvas_ActualHeight / 2);
                   Canvas.SetLeft(CH_out.thumbs_H[i], CH_out.EqMath_H.EQ_duan_list[i].EQduan_Hz - CH_out.thumbs_H[i].Width / 2);

               }
               CH_out.Init_TypeH();
               CH_out.EqMath_H.setPloyLine2(7);
               CH_out.EqMath_H.setPloyLine(7);


               CH_out.EqMath_H.setPloyLine_one2(0);
               CH_out.EqMath_H.ChangePolyline();
               CH_out.EqMath_H.ChangePloy_one(0);

               if (QuanJu.outEQ_Copydata.f_CH_bypass.bypass_datas == 110)
               {
                   QuanJu.outEQ_Copydata = data;
               }

               isChecked = CH_out.H.tongdaoBypass.IsChecked;
               if (isChecked.GetValueOrDefault() && isChecked != null)
               {

                   CH_out.EqMath_H.CH_bypass_ON(7);
               }
               else
               {

                   CH_out.EqMath_H.CH_bypass_OFF(7);
               }

           }

       }

       /// <summary>
       /// Updates the shared output model through page_Output_eq first, so that happens even on the
       /// old one-to-two model, where the page update is skipped. It then redraws ten bands on the
       /// outputWindow10 page of channel ch with the same steps as Input_eq. Like Output23_eq, it
       /// fills inEQ_Copydata rather than an output buffer.
       /// </summary>
       public static void Output10_eq(Struct_test.input_filter_data data, byte ch)
       {
           page_Output_eq(data, ch);
           if (Uesr.IsOld1to2())
           {
               return;
           }
           Page_Output_Tongdao_one_10 CH_out;
           switch (ch)
           {
               case 0:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao1;
                       break;
                   }
               case 1:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao2;
                       break;
                   }
               case 2:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao3;
                       break;
                   }
               case 3:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao4;
                       break;
                   }
               case 4:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao5;
                       break;
                   }
               case 5:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao6;
                       break;
                   }
               case 6:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao7;
                       break;
                   }
               case 7:
                   {
                       CH_out = QuanJu.outputWindow10.out_tongdao8;
                       break;
                   }
               default:
                   {
                       return;
                   }
           }

           CH_out.H.tongdaoBypass.IsChecked = data.f_CH_bypass.bypass_datas == 1;
           Boolean? isChecked = CH_out.H.tongdaoBypass.IsChecked;
           if (isChecked.GetValueOrDefault() && isChecked != null)
           {
               CH_out.canvas1.IsEnabled = false;
           }
           else
           {
               CH_out.canvas1.IsEnabled = true;
           }

           int i;
           for (i = 0; i < 10; i++)
           {
               CH_out.EqMath_H.EQ_duan_list[i].EQduan_Boost = CH_out.EqMath_H.dBForY(data.input[i].f_boost.boost_datas);
               CH_out.EqMath_H.EQ_duan_list[i].EQduan_Hz = CH_out.EqMath_H.HzForX(data.input[i].f_freq.freq_datas);
               CH_out.EqMath_H.EQ_duan_list[i].EQduan_Q = (Math.Round(data.input[i].f_Q.Q_datas, 2));
               CH_out.EqMath_H.EQ_duan_list[i].EQduan_type = (data.input[i].f_Type.type_datas);

               CH_out.EqMath_H.My_EQs[i].Boost.Text = (data.input[i].f_boost.boost_datas).ToString();
               CH_out.EqMath_H.My_EQs[i].Fre.Text = ((int)(Math.Round(data.input[i].f_freq.freq_datas, 0))).ToString();
               CH_out.EqMath_H.My_EQs[i].Q.Text = (data.input[i].f_Q.Q_datas).ToString();

               Canvas.SetTop(CH_out.thumbs_H[i], CH_out.EqMath_H.EQ_duan_list[i].EQduan_Boost - CH_out.thumbs_H[i].Height / 2 + CH_out.EqMath_H.canvas_ActualHeight / 2);
               Canvas.SetLeft(CH_out.thumbs_H[i], CH_out.EqMath_H.EQ_duan_list[i].EQduan_Hz - CH_out.thumbs_H[i].Width / 2);

           }
           CH_out.Init_TypeH();
           CH_out.EqMath_H.setPloyLine2(10);
           CH_out.EqMath_H.setPloyLine(10);


           CH_out.EqMath_H.setPloyLine_one2(0);
           CH_out.EqMath_H.ChangePolyline();
           CH_out.EqMath_H.ChangePloy_one(0);

           if (QuanJu.inEQ_Copydata.f_CH_bypass.bypass_datas == 110)
           {
               QuanJu.inEQ_Copydata = data;
           }

           isChecked = CH_out.H.tongdaoBypass.IsChecked;
           if (isChecked.GetValueOrDefault() && isChecked != null)
           {

               CH_out.EqMath_H.CH_bypass_ON(10);
           }
           else
           {

               CH_out.EqMath_H.CH_bypass_OFF(10);
           }
       }

       /// <summary>
       /// FIR bypass flag for inputs CH1 to CH8 by ch 0 to 7. There is no model check, and other
       /// indexes are dropped.
       /// </summary>
       public static void setFIR_Bypass(Boolean data, Byte ch)
       {
           switch (ch)
           {
               case 0:
                   {
                       QuanJu.CH1.fir_Bypass = data;
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH2.fir_Bypass = data;
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH3.fir_Bypass = data;
                       break;
                   }

               case 3:
                   {
                       QuanJu.CH4.fir_Bypass = data;
                       break;
                   }

               case 4:
                   {
                       QuanJu.CH5.fir_Bypass = data;
                       break;
                   }
               case 5:
                   {
                       QuanJu.CH6.fir_Bypass = data;
                       break;
                   }
               case 6:
                   {
                       QuanJu.CH7.fir_Bypass = data;
                       break;
                   }
               case 7:
                   {
                       QuanJu.CH8.fir_Bypass = data;
                       break;
                   }

               default:
                   break;


           }
       }
       /// <summary>
       /// Loads a dynamic EQ block into the input DEQ object of channel ch (CH1_DEQ to CH8_DEQ);
       /// other indexes return at once. The three entries of filter_Point are read as expander,
       /// threshold and limiter levels and turned into two ratios.
       /// </summary>
       public static void setDEQ(Struct_test.Dynamics_Processors_filter_compressor sdpf, int ch)
       {
           上位机控制程序1.Variable.DEQ_CH DEQ_ch;
           switch (ch)
           {

               case 0:
                   {
                       DEQ_ch = QuanJu.CH1_DEQ;
                       break;
                   }
               case 1:
                   {
                       DEQ_ch = QuanJu.CH2_DEQ;
                       break;
                   }
               case 2:
                   {
                       DEQ_ch = QuanJu.CH3_DEQ;
                       break;
                   }
               case 3:
                   {
                       DEQ_ch = QuanJu.CH4_DEQ;
                       break;
                   }
               case 4:
                   {
                       DEQ_ch = QuanJu.CH5_DEQ;
                       break;
                   }
               case 5:
                   {
                       DEQ_ch = QuanJu.CH6_DEQ;
                       break;
                   }
               case 6:
                   {
                       DEQ_ch = QuanJu.CH7_DEQ;
                       break;
                   }
               case 7:
                   {
                       DEQ_ch = QuanJu.CH8_DEQ;
                       break;
                   }

               default:
                   {
                       return;
                   }
           }

           // YN is held false while the fields are written and is then restored, so the value it
           // held before survives the update.
           Boolean Bypass_YN = DEQ_ch.YN;
           DEQ_ch.YN = false;
           DEQ_ch.AttackTime = sdpf.filter_Attack.filter_Attacks;
           DEQ_ch.HoldTime = sdpf.filter_hold.filter_hold;
           DEQ_ch.ReleaseTime = sdpf.filter_Release.filter_Release;
           DEQ_ch.Knee = sdpf.filter_Knee.filter_Knee;
           // The threshold is the middle point, index 1, and it also feeds both ratios below.
           DEQ_ch.Threshold =  sdpf.filter_Point.filter_Point[1];

           float expander = sdpf.filter_Point.filter_Point[0];
           float Threshold = sdpf.filter_Point.filter_Point[1];
           float limiter = sdpf.filter_Point.filter_Point[2];

           // Expander ratio = (threshold + 135) / (threshold − expander), rounded to two decimals.
           // For example, a threshold of −20 and an expander of −40 give 115 / 20 = 5.75. Equal
           // points would divide by zero, so 100 is stored instead.
           if (Threshold != expander)
           {
               DEQ_ch.Expander = Math.Round((Threshold + 135) / (Threshold - expander), 2);
           }
           else
           {
               DEQ_ch.Expander = 100;
           }

           // The limiter point is capped at 21 before use. Compressor ratio = (21 − threshold) /
           // (limiter − threshold): a threshold of −20 and a limiter of 0 give 41 / 20 = 2.05,
           // while a limiter of 30 is treated as 21 and gives 41 / 41 = 1. Equal points give 100.
           if (limiter > 21)
           {
               limiter = 21;
           }
           if (Threshold != limiter)
           {
               DEQ_ch.compressor = Math.Round((21 - Threshold) / (limiter - Threshold), 2);
           }
           else
           {
               DEQ_ch.compressor = 100;
           }
           DEQ_ch.isByPass = (sdpf.filter_bypass.bypass_datas == 1);
           DEQ_ch.YN = Bypass_YN;
           // The shared DEQ copy buffer is replaced only while its knee field holds 120.
           if (QuanJu.DEQ_Copydata.filter_Knee.filter_Knee == 120)
           {

               QuanJu.DEQ_Copydata = sdpf;
           }

       }


       /// <summary>
       /// Loads a four-band output dynamic EQ into the DEQData of output channel ch. A null
       /// Attack_Times makes the method return with no changes. The other arrays are indexed
       /// without checks, so each must hold at least four entries, and Frequencys at least three.
       /// </summary>
       public static void setDEQ(SynDEQ_Data deqData, int ch)
       {
           if (deqData.Attack_Times == null)
           {
               return;
           }
           Channels_out CH_out = Clipboard.getCHOutput(ch);
           上位机控制程序1.Variable.DEQ_Out DEQData = CH_out.DEQData;


           #region 数据


           // Frequencies are cast to Int16, which drops any fraction. Bypass uses the inverted
           // encoding: 0 sets ByPass to true.
           DEQData.LowHz = (Int16)deqData.Frequencys[0];
           DEQData.MidHz = (Int16)deqData.Frequencys[1];
           DEQData.HighHz = (Int16)deqData.Frequencys[2];
           DEQData.ByPass = (deqData.bypass == 0);

           DEQData.DEQ_Band1.AttackTime = deqData.Attack_Times[0];
           DEQData.DEQ_Band2.AttackTime = deqData.Attack_Times[1];
           DEQData.DEQ_Band3.AttackTime = deqData.Attack_Times[2];
           DEQData.DEQ_Band4.AttackTime = deqData.Attack_Times[3];

           DEQData.DEQ_Band1.HoldTime = deqData.Hold_Times[0];
           DEQData.DEQ_Band2.HoldTime = deqData.Hold_Times[1];
           DEQData.DEQ_Band3.HoldTime = deqData.Hold_Times[2];
           DEQData.DEQ_Band4.HoldTime = deqData.Hold_Times[3];

           DEQData.DEQ_Band1.ReleaseTime = deqData.Release_Times[0];
           DEQData.DEQ_Band2.ReleaseTime = deqData.Release_Times[1];
           DEQData.DEQ_Band3.ReleaseTime = deqData.Release_Times[2];
           DEQData.DEQ_Band4.ReleaseTime = deqData.Release_Times[3];

           DEQData.DEQ_Band1.Knee = deqData.Knees[0];
           DEQData.DEQ_Band2.Knee = deqData.Knees[1];
           DEQData.DEQ_Band3.Knee = deqData.Knees[2];
           DEQData.DEQ_Band4.Knee = deqData.Knees[3];


           DEQData.DEQ_Band1.P1Value = deqData.BandPoints[0].Points[0];
           DEQData.DEQ_Band1.P2Value = deqData.BandPoints[0].Points[1];
           DEQData.DEQ_Band1.P3Value = deqData.BandPoints[0].Points[2];
           DEQData.DEQ_Band1.P4Value = deqData.BandPoints[0].Points[3];

           DEQData.DEQ_Band2.P1Value = deqData.BandPoints[1].Points[0];
           DEQData.DEQ_Band2.P2Value = deqData.BandPoints[1].Points[1];
           DEQData.DEQ_Band2.P3Value = deqData.BandPoints[1].Points[2];
           DEQData.DEQ_Band2.P4Value = deqData.BandPoints[1].Points[3];

           DEQData.DEQ_Band3.P1Value = deqData.BandPoints[2].Points[0];
           DEQData.DEQ_Band3.P2Value = deqData.BandPoints[2].Points[1];
           DEQData.DEQ_Band3.P3Value = deqData.BandPoints[2].Points[2];
           DEQData.DEQ_Band3.P4Value = deqData.BandPoints[2].Points[3];

           DEQData.DEQ_Band4.P1Value = deqData.BandPoints[3].Points[0];
           DEQData.DEQ_Band4.P2Value = deqData.BandPoints[3].Points[1];
           DEQData.DEQ_Band4.P3Value = deqData.BandPoints[3].Points[2];
           DEQData.DEQ_Band4.P4Value = deqData.BandPoints[3].Points[3];

           #endregion

       }


       /// <summary>
       /// Single-band variant: only band 1's knee, its four points and the bypass flag are written,
       /// leaving the other bands and the frequencies as they were. Bypass again uses the inverted
       /// encoding.
       /// </summary>
       public static void setDEQ(SynDEQ_Data1701 deqData, int ch)
       {
           Channels_out CH_out = Clipboard.getCHOutput(ch);
           上位机控制程序1.Variable.DEQ_Out DEQData = CH_out.DEQData;


           #region 数据


           DEQData.ByPass = (deqData.bypass == 0);
           DEQData.DEQ_Band1.Knee = deqData.Knee;
           DEQData.DEQ_Band1.P1Value = deqData.Points[0];
           DEQData.DEQ_Band1.P2Value = deqData.Points[1];
           DEQData.DEQ_Band1.P3Value = deqData.Points[2];
           DEQData.DEQ_Band1.P4Value = deqData.Points[3];
           #endregion

       }

       /// <summary>
       /// Applies a full sync snapshot; a null body or one shorter than 100 bytes is ignored.
       /// Model-specific parsers run first, and the first that accepts the body sets modeNum to 0,
       /// so the mode switch does nothing further. Otherwise modeNum selects parsers that compare
       /// the body length with each candidate struct size. Finally the shared snapshot buffers and
       /// refresh flags are updated.
       /// </summary>
       public static void setSync(byte[] body, Int16 modeNum)
       {
           if (body == null || body.Length < 100)
           {
               return;
           }
           // When UDP.Rs485.isUse is false, sendSync_1 is called before the body is parsed.
           if (!UDP.Rs485.isUse)
           {

               UDP.sendSync_1();

           }
           // The scenario mode name is reset to "---" on every snapshot, before any parser runs.
           QuanJu.Basic1.ScenarioModeName = "---";
           // The order of these checks sets priority: a body that setSynData_Active accepts is
           // never offered to setSynData_Flow_n, setSynData_DA8300 or setSynData_DP_1.
           if (RD_Active.setSynData_Active(body))
           {
               modeNum = 0;
           }
           else if (RD_Active.setSynData_Flow_n(body))
           {
               modeNum = 0;
           }
           else if (RD_CS.setSynData_DA8300(body))
           {
               modeNum = 0;
               // The unit that syncs as DA8300 opens the 8-channel page (case 80 of setFlowChart1).
               if (QuanJu.Basic1.ModeNumber != 80 && !Uesr.IsHasFlow())
               {
                   QuanJu.Basic1.ModeNumber = 80;
                   MainWindow.cw.setCH();
               }
           }
           else if (RD_Active.setSynData_DP_1(body))
           {
               modeNum = 0;
           }
           // modeNum is the caller's mode value, or 0 after a parser above accepted the body. The
           // values 505 and 205, and any value not listed, do nothing here.
           switch (modeNum)
           {
               case 404:
                   {
                       setWholeSyn(body);
                       break;
                   }
               case 505:
                   {
                       break;
                   }
               // For 101 and 102, both set102Syn and setWholeSyn run. Each is an if-else chain on
               // body length, so at most one struct from each list is applied.
               case 101:
               case 102:
                   {
                       set102Syn(body);
                       setWholeSyn(body);
                       break;
                   }
               case 103:
                   {
                       // Layouts are told apart only by byte length, so each candidate struct
                       // needs a distinct Marshal.SizeOf for its branch to be reached. After these
                       // two checks, setSync_Q12D, setSynData_AT1800D and setWholeSyn are called
                       // whatever the length.
                       if (Marshal.SizeOf(typeof(Struct_test.Syncdata_400_100)) == body.Length)
                       {
                           Struct_test.Syncdata_400_100 syncdata = (Struct_test.Syncdata_400_100)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.Syncdata_400_100));
                           RD_Q12D.setSync_400_100(syncdata);
                       }
                       else if (Marshal.SizeOf(typeof(Struct_test.Synchronous_data_hs13)) == body.Length)
                       {
                           Struct_test.Synchronous_data_hs13 syncdata = (Struct_test.Synchronous_data_hs13)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.Synchronous_data_hs13));
                           RD_13.setSync(syncdata);
                       }
                       RD_Q12D.setSync_Q12D(body);
                       RD_Active.setSynData_AT1800D(body);
                       setWholeSyn(body);
                       break;
                   }
               case 104:
                   {
                       setWholeSyn(body);
                       break;
                   }
               case 202:
                   {
                       // For mode 202, the two boolean parsers get first pick. Only if both return
                       // false is the body matched against the DK, ADK and M_One sizes, with
                       // setWholeSyn as the fallback for any other length.
                       if (!RD_Active.setSynData_LT110C_A(body) && !RD_Active.setSynData_FDBLC(body))
                       {
                           if (Marshal.SizeOf(typeof(SynData_DK)) == body.Length)
                           {

                               SynData_DK syncdata = (SynData_DK)Udp.UDP_tool.BytesToStuct(body, typeof(SynData_DK));
                               RD_DK.setSync(syncdata);
                           }

                           else if (Marshal.SizeOf(typeof(SynData_ADK)) == body.Length)
                           {
                               SynData_ADK syncdata = (SynData_ADK)Udp.UDP_tool.BytesToStuct(body, typeof(SynData_ADK));
                               RD_DK.setADKSynData(syncdata);
                           }
                           else if (Marshal.SizeOf(typeof(Syncdata_M_One)) == body.Length)
                           {
                               Syncdata_M_One syncdata = (Syncdata_M_One)Udp.UDP_tool.BytesToStuct(body, typeof(Syncdata_M_One));
                               RD_HS.setSync_M_One(syncdata);
                           }

                           else
                           {
                               setWholeSyn(body);
                           }
                       }
                       break;

                   }
               case 203:
                   {
                       // Mode 203 accepts three layouts by size; a body of any other length is
                       // ignored.
                       if (Marshal.SizeOf(typeof(Struct_test.Syncdata_44)) == body.Length)
                       {
                           Struct_test.Syncdata_44 syncdata = (Struct_test.Syncdata_44)UDP_tool.BytesToStuct(body, typeof(Struct_test.Syncdata_44));
                           RD_44.setSync(syncdata);
                       }
                       else if (Marshal.SizeOf(typeof(Struct_test.Syncdata_YW23)) == body.Length)
                       {
                           Struct_test.Syncdata_YW23 syncdata = (Struct_test.Syncdata_YW23)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.Syncdata_YW23));
                           RD_YW23.setSync(syncdata);
                       }
                       else if (Marshal.SizeOf(typeof(Struct_test.YW_Syn23)) == body.Length)
                       {
                           Struct_test.YW_Syn23 syncdata = (Struct_test.YW_Syn23)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.YW_Syn23));
                           RD_YW23.setSync_new(syncdata);
                       }

                       break;
                   }
               case 204:
                   {
                       setWholeSyn(body);
                       break;
                   }
               case 205:
                   {
                       
                       break;
                   }
               case 206:
                   {
                       RD_Active.setSynData_LND118(body);
                       break;
                   }
               case 302:
                   {
                       RD_Active.setSynData_Q12F(body);
                       break;
                   }

               default:
                   {
                       break;
                   }
           }

           

           // Initial_Sync keeps the first body ever stored and is not replaced here. Last_Sync is
           // likewise filled only when null, so this method does not update it on later snapshots.
           if (QuanJu.Initial_Sync == null)
           {
               QuanJu.Initial_Sync = body;
           }
           if (QuanJu.Last_Sync == null)
           {
               QuanJu.Last_Sync = body;
           }
           // The copy buffer is filled only while UDP_tool.isReceiveSyn is false. setCopyData sets
           // that flag to true, so later snapshots skip this step as long as the flag stays true.
           if (!UDP_tool.isReceiveSyn)
           {
               setCopyData(body);
           }

           QuanJu.IsRD_SynData = true;
           // IsRefresh is flipped rather than set, so its value changes on every snapshot that
           // reaches this point.
           QuanJu.Basic1.IsRefresh = !QuanJu.Basic1.IsRefresh;

       }

       /// <summary>
       /// Picks one of nine layouts whose marshalled size equals the body length and hands the
       /// decoded struct to the matching RD_44 or RD_44_IAG setter. The first match wins, and a
       /// body that matches no size is ignored without error.
       /// </summary>
       private static void setWholeSyn(byte[] body)
       {
           if (Marshal.SizeOf(typeof(Struct_test.Syncdata_44)) == body.Length)
           {
               Struct_test.Syncdata_44 syncdata = (Struct_test.Syncdata_44)UDP_tool.BytesToStuct(body, typeof(Struct_test.Syncdata_44));
               RD_44.setSync(syncdata);
           }

           else if (Marshal.SizeOf(typeof(Syncdata_44_114)) == body.Length)
           {
               Syncdata_44_114 syncdata = (Syncdata_44_114)UDP_tool.BytesToStuct(body, typeof(Syncdata_44_114));
               RD_44_IAG.setSync_114(syncdata);
           }
           else if (Marshal.SizeOf(typeof(Struct_test.Syncdata_44_IAG)) == body.Length)
           {
               Struct_test.Syncdata_44_IAG syncdata = (Struct_test.Syncdata_44_IAG)UDP_tool.BytesToStuct(body, typeof(Struct_test.Syncdata_44_IAG));
               RD_44_IAG.setSync_IAG(syncdata);
           }

           else if (Marshal.SizeOf(typeof(Syncdata_44_115)) == body.Length)
           {
               Syncdata_44_115 syncdata = (Syncdata_44_115)UDP_tool.BytesToStuct(body, typeof(Syncdata_44_115));
               RD_44_IAG.setSync_IAG(syncdata);
           }

           else if (Marshal.SizeOf(typeof(Syncdata_44_116)) == body.Length)
           {
               Syncdata_44_116 syncdata = (Syncdata_44_116)UDP_tool.BytesToStuct(body, typeof(Syncdata_44_116));
               RD_44_IAG.setSync_116(syncdata);
           }
           else if (Marshal.SizeOf(typeof(Syncdata_Ixratra)) == body.Length)
           {
               Syncdata_Ixratra syncdata = (Syncdata_Ixratra)UDP_tool.BytesToStuct(body, typeof(Syncdata_Ixratra));
               RD_44_IAG.setSync_IXRATRA(syncdata);
           }

           else if (Marshal.SizeOf(typeof(SynData_Ixratra117)) == body.Length)
           {
               SynData_Ixratra117 syncdata = (SynData_Ixratra117)UDP_tool.BytesToStuct(body, typeof(SynData_Ixratra117));
               RD_44.setSynData_IXRATRA117(syncdata);
           }

           else if (Marshal.SizeOf(typeof(SynData_Fentetro118)) == body.Length)
           {
               SynData_Fentetro118 syncdata = (SynData_Fentetro118)UDP_tool.BytesToStuct(body, typeof(SynData_Fentetro118));
               RD_44.setSynData_Fentetro118(syncdata);
           }
           else if (Marshal.SizeOf(typeof(SynData_GALVEMEX)) == body.Length)
           {
               SynData_GALVEMEX syncdata = (SynData_GALVEMEX)UDP_tool.BytesToStuct(body, typeof(SynData_GALVEMEX));
               RD_44.setSynData_GALVEMEX(syncdata);
           }
           else if (Marshal.SizeOf(typeof(SynData_DD)) == body.Length)
           {
               SynData_DD syncdata = (SynData_DD)UDP_tool.BytesToStuct(body, typeof(SynData_DD));
               RD_44.setSynData_DD(syncdata);
           }
       }

       /// <summary>
       /// Same length-based selection over five layouts for modes 101 and 102. Four of them go to
       /// RD_12 setters and the hs13 layout goes to RD_13.setSync.
       /// </summary>
       private static void set102Syn(byte[] body)
       {
           if (Marshal.SizeOf(typeof(Syncdata_1To1_2)) == body.Length)
           {
               Syncdata_1To1_2 syncdata = (Syncdata_1To1_2)Udp.UDP_tool.BytesToStuct(body, typeof(Syncdata_1To1_2));
               RD_12.setSync_1To1_2(syncdata);
           }
           else if (Marshal.SizeOf(typeof(Syncdata_g)) == body.Length)
           {
               Syncdata_g syncdata = (Syncdata_g)Udp.UDP_tool.BytesToStuct(body, typeof(Syncdata_g));
               RD_12.setSync_g(syncdata);
           }
           else if (Marshal.SizeOf(typeof(Struct_test.Synchronous_data)) == body.Length)
           {
               Struct_test.Synchronous_data syncdata = (Struct_test.Synchronous_data)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.Synchronous_data));
               RD_12.setSync(syncdata);
           }
           else if (Marshal.SizeOf(typeof(Struct_test.Synchronous_data1)) == body.Length)
           {
               Struct_test.Synchronous_data1 syncdata = (Struct_test.Synchronous_data1)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.Synchronous_data1));
               RD_12.setSync1(syncdata);
           }
           else if (Marshal.SizeOf(typeof(Struct_test.Synchronous_data_hs13)) == body.Length)
           {
               Struct_test.Synchronous_data_hs13 syncdata = (Struct_test.Synchronous_data_hs13)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.Synchronous_data_hs13));
               RD_13.setSync(syncdata);
           }
       }

        /// <summary>
        /// Applies status data. Each model-specific parser returns true when it has consumed the
        /// body, which ends the call. After them, a body sized like T_V_I_C_F_information_44 is
        /// taken whatever the mode, and only then does modeNum pick a layout.
        /// </summary>
        public static void setBasc(byte[] body, Int16 modeNum)
        {

            if (RD_Active.setHeart_Inf(body))
            {
                return;
            }

            if (RD_44.setHeart_Inf117(body))
            {
                return;
            }

            if (RD_44.setHeart_Inf118(body))
            {
                return;
            }
            if (RD_44.setHeart_Inf118Plus(body))
            {
                return;
            }
            if (RD_CS.setHeart_InfDA8300(body))
            {
                return;
            }

            if (RD_Q12D.setHeartInf_Q12F(body))
            {
                return;
            }

            if (Marshal.SizeOf(typeof(Struct_test.T_V_I_C_F_information_44)) == body.Length)
            {
                Struct_test.T_V_I_C_F_information_44 baseData = (Struct_test.T_V_I_C_F_information_44)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.T_V_I_C_F_information_44));
                RD_44.setBasc(baseData);
            }
            else
            {
                switch (modeNum)
                {
                    case 101:
                    case 102:
                        {
                            // For modes 101 and 102, four layouts are tried by size; note that the
                            // T_Inf_400_100 layout reaches the same RD_Q12D.setBasc as mode 103.
                            if (Marshal.SizeOf(typeof(Heart_Inf_1To1_2)) == body.Length)
                            {
                                Heart_Inf_1To1_2 baseData = (Heart_Inf_1To1_2)Udp.UDP_tool.BytesToStuct(body, typeof(Heart_Inf_1To1_2));
                                RD_12.setBasc_T_V(baseData);
                            }
                            else if (Marshal.SizeOf(typeof(T_V_information_g)) == body.Length)
                            {
                                T_V_information_g baseData = (T_V_information_g)Udp.UDP_tool.BytesToStuct(body, typeof(T_V_information_g));
                                RD_12.setBasc_T_V(baseData);

                            }
                            else if (Marshal.SizeOf(typeof(Struct_test.T_V_I_C_F_information)) == body.Length)
                            {
                                Struct_test.T_V_I_C_F_information baseData = (Struct_test.T_V_I_C_F_information)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.T_V_I_C_F_information));
                                RD_12.setBasc(baseData);
                            }
                            else if (Marshal.SizeOf(typeof(Struct_test.T_Inf_400_100)) == body.Length)
                            {
                                Struct_test.T_Inf_400_100 baseData = (Struct_test.T_Inf_400_100)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.T_Inf_400_100));
                                RD_Q12D.setBasc(baseData);
                            }

                            break;
                        }
                    case 103:
                        {
                            // Mode 103 converts the body without a size check, unlike the other
                            // branches.
                            Struct_test.T_Inf_400_100 baseData = (Struct_test.T_Inf_400_100)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.T_Inf_400_100));
                            RD_Q12D.setBasc(baseData);
                            break;
                        }
                    case 202:
                        {
                            if (Marshal.SizeOf(typeof(Heart_Inf_M_One)) == body.Length)
                            {
                                Heart_Inf_M_One baseData = (Heart_Inf_M_One)Udp.UDP_tool.BytesToStuct(body, typeof(Heart_Inf_M_One));
                                RD_HS.setBasc_T_V(baseData);
                            }
                            break;
                        }
                    // These listed modes, and any mode not listed, take no action here.
                    case 203:
                    case 303:
                    case 404:
                    case 505:
                    case 606:
                    case 707:
                    case 708:
                        {
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
           
        }

       /// <summary>
       /// Sums up device state as one code. Standby (RunState true) returns 2 at once. A first pass
       /// over OutTDNum outputs returns 1 as soon as any Clip is 2, 6 or 7, and otherwise remembers
       /// 3 if any Clip is 3, 4 or 5. A second pass returns 4, 5 or 2 for the first output whose
       /// Clip is 9, 11 or 1; if none is found, the remembered value, 0 or 3, is returned.
       /// </summary>
       public static Int32 getState()
       {
           if (QuanJu.Basic1.RunState)
           {
               return 2;
           }
           int normal_type = 0;

           for (int i = 0; i < QuanJu.Basic1.OutTDNum; i++)
           {

               switch (Clipboard.getCHOutput(i).Clip)
               {
                   case 2:
                   case 6:
                   case 7:
                       {
                           return 1;
                       }
                   case 3:
                   case 4:
                   case 5:
                       {
                           normal_type = 3;
                           break;
                       }

                   default:
                       break;
               }
           }
           // Worked cases: clips {3, 9} give 3 in the first pass and then return 4 in the second;
           // clips {1, 6} return 1 because the first pass runs first; clips {4, 0} return 3; clips
           // {11, 9} return 5, because output 0 is checked first.
           for (int i = 0; i < QuanJu.Basic1.OutTDNum; i++)
           {
               if (Clipboard.getCHOutput(i).Clip == 9)
               {
                   return 4;
               }
               if (Clipboard.getCHOutput(i).Clip == 11)
               {
                   return 5;
               }
               if (Clipboard.getCHOutput(i).Clip == 1)
               {
                   return 2;
               }
           }
           return normal_type;

       }


       /// <summary>
       /// Stores the body as a list in QuanJu.BsTongbu and sets isReceiveSyn, which setSync checks
       /// before it calls this method.
       /// </summary>
       public static void setCopyData(byte[] body)
       {
           UDP_tool.isReceiveSyn = true;
           QuanJu.BsTongbu = body.ToList();
       }

	   /// <summary>
	   /// Reads the save/recall name table in one of three layouts, chosen by body length. Any
	   /// other length returns and leaves the stored names untouched. Names are decoded with
	   /// Encoding.Default, so their bytes are read in the system's default encoding.
	   /// </summary>
	   public static void setSave_Recall(Byte[] body)
	   {
           Struct_test.Save_Recall_Name[] names=null;
         if (Marshal.SizeOf(typeof(Struct_test.Save_Recall_NameS)) == body.Length)
           {

               names = ((Struct_test.Save_Recall_NameS)UDP_tool.BytesToStuct(body, typeof(Struct_test.Save_Recall_NameS))).Names;
           }
           else if (Marshal.SizeOf(typeof(Struct_test.Save_Recall_NameS_24)) == body.Length)
           {
               names = ((Struct_test.Save_Recall_NameS_24)UDP_tool.BytesToStuct(body, typeof(Struct_test.Save_Recall_NameS_24))).Names;
           }
           else if (Marshal.SizeOf(typeof(Save_Recall_NameS_40)) == body.Length)
           {
               names = ((Save_Recall_NameS_40)UDP_tool.BytesToStuct(body, typeof(Save_Recall_NameS_40))).Names;
           }

        if (names == null)
        {
            return;
        }
        // Num is set to the array length of the matched layout before the slots are filled, and
        // slots are numbered from 1, so names[0] becomes slot 1.
        QuanJu.SaveNames.Num = names.Length;
        for (int i = 0; i < names.Length; i++)
		{
             // TrimEnd removes only trailing NUL characters, so a name with an embedded NUL keeps
             // the characters that follow it.
             string na=Encoding.Default.GetString(names[i].name).TrimEnd(new char[] { '\0' });
             QuanJu.SaveNames.setSaveName(i + 1, na);
		   
		}
        
	   }

       /// <summary>
       /// Applies an RMS limiter block to an output. On the old one-to-two model, ch 0 is the high
       /// side and any other ch the bass side, and the maximum is stored exactly as received. On
       /// other models the threshold is rounded to one decimal and the maximum is not written.
       /// Bypass is on when its field is 1, and auto is on when its field is 0.
       /// </summary>
       public static void setRMS(Struct_test.RMS_Limiter_data RMS_data, int ch)
       {
           if (Uesr.IsOld1to2())
           {

               if (ch == 0)
               {
                   QuanJu.CH1To2s.HighPowerlimit = (RMS_data.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds);
                   QuanJu.CH1To2s.HighPowerlimit_endTime = RMS_data.f_RMS_Limiter_Release.RMS_Limiter_Releases;
                   QuanJu.CH1To2s.HighPowerlimit_StartTime = RMS_data.f_RMS_Limiter_Attack.RMS_Limiter_Attacks;
                   QuanJu.CH1To2s.High_RMSPass = (RMS_data.f_RMS_Limiter_Bypass.RMS_Limiter_bypass == 1);
                   QuanJu.CH1To2s.HighRMS_Auto =( RMS_data.f_RMS_Limiter_Auto.RMS_Limiter_auto == 0);
                   QuanJu.CH1To2s.RMS1_max = RMS_data.RMS_Limiter_max;
               }
               else
               {
                   QuanJu.CH1To2s.BassPowerlimit = (RMS_data.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds);
                   QuanJu.CH1To2s.BassPowerlimit_endTime = RMS_data.f_RMS_Limiter_Release.RMS_Limiter_Releases;
                   QuanJu.CH1To2s.BassPowerlimit_StartTime = RMS_data.f_RMS_Limiter_Attack.RMS_Limiter_Attacks;
                   QuanJu.CH1To2s.Bass_RMSPass = (RMS_data.f_RMS_Limiter_Bypass.RMS_Limiter_bypass == 1);
                   QuanJu.CH1To2s.BassRMS_Auto = (RMS_data.f_RMS_Limiter_Auto.RMS_Limiter_auto == 0);
                   QuanJu.CH1To2s.RMS2_max = RMS_data.RMS_Limiter_max;
               }



               return;
           }

           Channels_out CH_out = Clipboard.getCHOutput(ch);
           CH_out.RMS_Value = ((float)Math.Round(RMS_data.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds, 1));
           CH_out.RMS_endTime = RMS_data.f_RMS_Limiter_Release.RMS_Limiter_Releases;
           CH_out.RMS_StartTime = RMS_data.f_RMS_Limiter_Attack.RMS_Limiter_Attacks;
           CH_out.RMS_Bypass = RMS_data.f_RMS_Limiter_Bypass.RMS_Limiter_bypass == 1;
           CH_out.RMS_Auto = (RMS_data.f_RMS_Limiter_Auto.RMS_Limiter_auto == 0);

           // RMS_Copydata is replaced only while its threshold holds 12345.
           if (QuanJu.RMS_Copydata.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds == 12345)
           {
               QuanJu.RMS_Copydata = RMS_data;
           }

       }

       /// <summary>
       /// Peak counterpart of setRMS, with the same high/bass split on the old one-to-two model. On
       /// other models the threshold is rounded to one decimal, decay goes to Peak_endTime and hold
       /// to Peak_KeepTime, and the maximum is not written.
       /// </summary>
       public static void setPeak(Struct_test.peak_Limiter_data Peak_data, int ch)
       {
           if (Uesr.IsOld1to2())
           {

               if (ch == 0)
               {
                   QuanJu.CH1To2s.HighClip = (Peak_data.f_peak_Limiter_Threshold.peak_Limiter_Thresholds);
                   QuanJu.CH1To2s.HighClip_endTime = Peak_data.f_peak_Limiter_Decay.peak_Limiter_Decays;
                   QuanJu.CH1To2s.HighClip_KeepTime = Peak_data.f_peak_Limiter_hold.peak_Limiter_holds;
                   QuanJu.CH1To2s.High_peakPass = (Peak_data.f_peak_Limiter_Bypass.peak_Limiter_bypass == 1);
                   QuanJu.CH1To2s.peak1_max = Peak_data.peak_Limiter_max;
               }
               else
               {
                   QuanJu.CH1To2s.BassClip = (Peak_data.f_peak_Limiter_Threshold.peak_Limiter_Thresholds);
                   QuanJu.CH1To2s.BassClip_endTime = Peak_data.f_peak_Limiter_Decay.peak_Limiter_Decays;
                   QuanJu.CH1To2s.BassClip_KeepTime = Peak_data.f_peak_Limiter_hold.peak_Limiter_holds;
                   QuanJu.CH1To2s.Bass_peakPass = (Peak_data.f_peak_Limiter_Bypass.peak_Limiter_bypass == 1);
                   QuanJu.CH1To2s.peak2_max = Peak_data.peak_Limiter_max;
               }
               return;
           }

           Channels_out CH_out = Clipboard.getCHOutput(ch);
           CH_out.Peak_Value = ((float)Math.Round(Peak_data.f_peak_Limiter_Threshold.peak_Limiter_Thresholds, 1));
           CH_out.Peak_endTime = Peak_data.f_peak_Limiter_Decay.peak_Limiter_Decays;
           CH_out.Peak_KeepTime = Peak_data.f_peak_Limiter_hold.peak_Limiter_holds;
           CH_out.Peak_Bypass = Peak_data.f_peak_Limiter_Bypass.peak_Limiter_bypass == 1;

           // Peak_Copydata follows the same 12345 rule on its threshold field.
           if (QuanJu.Peak_Copydata.f_peak_Limiter_Threshold.peak_Limiter_Thresholds == 12345)
           {
               QuanJu.Peak_Copydata = Peak_data;
           }
       }


       /// <summary>
       /// Fills a channel copy buffer. A body of Syncdata_ch size is decoded and stored as a
       /// struct, a body of Syncdata_ch_IAG size is kept as raw bytes in a separate field, and any
       /// other length is ignored.
       /// </summary>
       public static void setCH_data(byte[] body)
       {
           if (Marshal.SizeOf(typeof(Struct_test.Syncdata_ch)) == body.Length)
           {
               Struct_test.Syncdata_ch synch_Copydata = (Struct_test.Syncdata_ch)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.Syncdata_ch));
               QuanJu.synch_Copydata = synch_Copydata;
           }
           else if (Marshal.SizeOf(typeof(Struct_test.Syncdata_ch_IAG)) == body.Length)
           {
               QuanJu.synch_Copydata_bs = body;
           }
       }


       /// <summary>
       /// Reassembles a multi-packet transfer into QuanJu.IOS_Data. step_count starts at 1: packet
       /// 1 starts a new buffer and records the total packet count, later packets are appended, and
       /// the last one is cut to packets_lenth bytes. Packets must arrive in order, because each is
       /// appended as it comes.
       /// </summary>
       public static void setIOS_data(byte[] body)
       {
           if (body == null || body.Length < Marshal.SizeOf(typeof(Struct_test.IOS_send_data)))
           {
               return;
           }
           Struct_test.IOS_send_data ios = (Struct_test.IOS_send_data)Udp.UDP_tool.BytesToStuct(body, typeof(Struct_test.IOS_send_data));

           // A null data array, a step below 1, or a step beyond the declared total causes the
           // packet to be dropped.
           if (ios.send_data == null || ios.step_count < 1 || ios.step_count > ios.sum_packets_count)
           {
               return;
           }
           // A packet other than the first is dropped when no buffer has been started yet.
           if (ios.step_count != 1 && QuanJu.IOS_Data == null)
           {
               return;
           }

           // Packet 1 always starts over, replacing any partial buffer that was left from an
           // earlier transfer.
           if (ios.step_count == 1)
           {

               QuanJu.IOS_MaxStep = ios.sum_packets_count;
               QuanJu.IOS_Data = ios.send_data;
           }
           else
           {
               byte[] data = ios.send_data;
               if (ios.step_count == ios.sum_packets_count)//最后一个数据包
               {
                   // A final length below 0 or larger than the packet's data resets IOS_Data to a
                   // one-byte array and returns without updating IOS_Step.
                   if (ios.packets_lenth < 0 || ios.packets_lenth > data.Length)
                   {
                       QuanJu.IOS_Data = new byte[1];
                       return;
                   }
                   data = Udp.UDP_tool.byteCut(data, 0, ios.packets_lenth);

               }
               QuanJu.IOS_Data = Udp.UDP_tool.byteMerger(QuanJu.IOS_Data, data);
           }
           

           QuanJu.IOS_Step = ios.step_count;
           if (ios.step_count == ios.sum_packets_count)
           {
               // The expected total counts each earlier packet as 2048 bytes. For example, 3
               // packets with packets_lenth 100 need 2 × 2048 + 100 = 4196 bytes. A match sets
               // IOS_Step to 4804435; a mismatch replaces the data with a one-byte array and
               // leaves IOS_Step at the last step.
               int retLen = (ios.sum_packets_count - 1) * 2048 + ios.packets_lenth;

               if (QuanJu.IOS_Data.Length == retLen)
               {
                   QuanJu.IOS_Step = 4804435;
               }
               else
               {
                   QuanJu.IOS_Data = new byte[1];
               }
           }


          

       }

       /// <summary>
       /// Forces the body to the size of Remote_server_struct before decoding. A short body gets a
       /// zero-filled array of the missing length merged after it, and a long one is cut to size.
       /// For example, with a size of 64, a 50-byte body gets 14 zero bytes appended.
       /// </summary>
       public static void setSN_table(byte[] body)
       {

           Int32 size = Marshal.SizeOf(typeof(Remote_server_struct));
           if (size > body.Length)
           {
               
               body = UDP_tool.byteMerger(body,new byte[size-body.Length]);

           }
           else if (body.Length > size)
           {
              body= UDP_tool.byteCut(body,0,size); 
           }

          // The final size check guards the decode; only a body of exactly the struct size reaches
          // setItemData.
          if (size == body.Length)
	       {
            Remote_server_struct rs = (Remote_server_struct)UDP_tool.BytesToStuct(body, typeof(Remote_server_struct));
            QuanJu.SNumber_table.setItemData(rs);
           }
           
       }



       /// <summary>
       /// Accepts FIR coefficient bodies of 2048 bytes (FIR_DATA512, with no name) or 2080 bytes
       /// (FIR_DATA, with a name). Copy_FIR_bs keeps the raw body for any length, even one that
       /// matched neither layout, and in that case Copy_FIR and Copy_FIRName keep their previous
       /// values.
       /// </summary>
       public static void setFirData(byte[] body)
       {

           if (body.Length == 2048)
           {
               QuanJu.Copy_FIR = ((Struct_test.FIR_DATA512)UDP_tool.BytesToStuct(body, typeof(Struct_test.FIR_DATA512))).fir_data;
           }
           else if (body.Length == 2080)
           {
               FIR_DATA data = (FIR_DATA)UDP_tool.BytesToStuct(body, typeof(FIR_DATA));
               QuanJu.Copy_FIR = data.fir_data;
               QuanJu.Copy_FIRName = Clipboard.BytestoString(data.fir_name);
           }


           QuanJu.Copy_FIR_bs = body;
       }


       /// <summary>
       /// Keeps the body as the output-channel copy only when its length equals one of the six
       /// speaker lengths held in QuanJu; any other length is ignored.
       /// </summary>
       public static void setSpeakerData(byte[] body)
       {
           if (QuanJu.Speakerlenth_117 == body.Length || QuanJu.Speakerlenth_116 == body.Length || QuanJu.Speakerlenth_115 == body.Length || QuanJu.Speakerlenth_Ixratra == body.Length || QuanJu.Speakerlenth_Fentetro == body.Length || QuanJu.Speakerlenth_GALVEMEX == body.Length)
           {
               QuanJu.ChOut_Copydata = body;
           }
       }
       /// <summary>
       /// Writes one mix slot (duan 0 to 3) of the input channel's sound_Mix: mute is on when its
       /// field is 1, and the volume is rounded to one decimal. Other duan values change nothing.
       /// </summary>
       public static void setSound_MixData(Struct_test.routing_matrix rmatrixData, int ch, int duan)
       {
           Sound_Mixing sound_Mix = Clipboard.getCHInput(ch).sound_Mix;
           switch (duan)
           {
               case 0:
                   {
                       sound_Mix.Mute_Mix1 = (rmatrixData.mute_matrix.mute == 1);
                       sound_Mix.Vol_Mix1 = Math.Round(rmatrixData.vol_matrix.vol, 1);
                       break;
                   }
               case 1:
                   {
                       sound_Mix.Mute_Mix2 = (rmatrixData.mute_matrix.mute == 1);
                       sound_Mix.Vol_Mix2 = Math.Round(rmatrixData.vol_matrix.vol, 1);
                       break;
                   }
               case 2:
                   {
                       sound_Mix.Mute_Mix3 = (rmatrixData.mute_matrix.mute == 1);
                       sound_Mix.Vol_Mix3 = Math.Round(rmatrixData.vol_matrix.vol, 1);
                       break;
                   }
               case 3:
                   {
                       sound_Mix.Mute_Mix4 = (rmatrixData.mute_matrix.mute == 1);
                       sound_Mix.Vol_Mix4 = Math.Round(rmatrixData.vol_matrix.vol, 1);
                       break;
                   }
               default:
                   {
                       break;
                   }
           }
       }

       /// <summary>
       /// Fills the power allotment of outputs 0 to 3 from a Power_Allot payload of exact size. The
       /// loop always indexes four entries, so each of the four arrays must hold at least four.
       /// </summary>
       public static void setPowerAllot(Byte[] data)
       {
           if (data == null || data.Length != Marshal.SizeOf(typeof(Power_Allot)))
           {
               return;
           }
           Power_Allot allot = (Power_Allot)UDP_tool.BytesToStuct(data, typeof(Power_Allot));
           for (int i = 0; i < 4; i++)
           {
               Channels_out CH_out = Clipboard.getCHOutput(i);
               CH_out.AllotDzDy = allot.DZDY_Mode[i];
               CH_out.AllotLoad = allot.Load[i];
               CH_out.AllotVoltage = allot.Voltage[i];
               CH_out.AllotSEN = allot.SEN[i];
           }
       }


       /// <summary>
       /// Only input packets (in_out_flag 0) with a payload of exactly StruPriority's size are
       /// taken, and header.chx picks the input channel. Backup is on when its byte is 1; the two
       /// priorities and the threshold are stored as received.
       /// </summary>
       public static void setInputPriority(Struct_test.structHeader header, Byte[] data)
       {

           if (header.in_out_flag != 0)
           {
               return;
           }

           if (data == null || data.Length != Marshal.SizeOf(typeof(StruPriority)))
           {
               return;
           }
           StruPriority priority = (StruPriority)UDP_tool.BytesToStuct(data, typeof(StruPriority));
           Int32 indx = header.chx;
           Clipboard.getCHInput(indx).IsBackup = (priority.Backup == 1);
           Clipboard.getCHInput(indx).AutoPriority1 = priority.First;
           Clipboard.getCHInput(indx).AutoPriority2 = priority.Second;
           Clipboard.getCHInput(indx).AutoThreshold = priority.Threshold;

       }

       

       /// <summary>
       /// Stores per-source delay and gain trims for input channel chx, chosen by header.Segment: 0
       /// analog, 1 digital, 2 AES. Other segments, output packets and wrong-sized payloads change
       /// nothing. Delays are rounded to two decimals and gains to one, so 3.456 becomes 3.46 and
       /// -2.04 becomes -2.0.
       /// </summary>
       public static void setSource_Delay_Gain(Struct_test.structHeader header, Byte[] data)
       {
           if (header.in_out_flag != 0)
           {
               return;
           }

           if (data == null || data.Length != Marshal.SizeOf(typeof(Struct_test.gain_matching_data)))
           {
               return;
           }
           Struct_test.gain_matching_data match = (Struct_test.gain_matching_data)UDP_tool.BytesToStuct(data, typeof(Struct_test.gain_matching_data));
           Channels ch = Clipboard.getCHInput(header.chx);
           
           switch (header.Segment)
           {
               case 0:
                   {
                       ch.Delay_Ana = Math.Round(match.delay_matching.delay, 2);
                       ch.Gain_Ana = Math.Round(match.vol_matching.vol, 1);
                       break;
                   }
               case 1:
                   {
                       ch.Delay_Dig = Math.Round(match.delay_matching.delay, 2);
                       ch.Gain_Dig = Math.Round(match.vol_matching.vol, 1);
                       break;
                   }
               case 2:
                   {
                       ch.Delay_AES = Math.Round(match.delay_matching.delay, 2);
                       ch.Gain_AES = Math.Round(match.vol_matching.vol, 1);
                       break;
                   }
               default:
                   {
                       break;
                   }
           }

       }


       /// <summary>
       /// Half-open range check, 0 ≤ segment &lt; count. A count of 10 accepts 0 to 9, and a count
       /// of 0 accepts nothing.
       /// </summary>
       private static bool isSegmentInRange(int segment, int count)
       {
           return segment >= 0 && segment < count;
       }

       /// <summary>
       /// Sets one band's filter type on an EQ page. An in_out_flag of 0 targets the input page
       /// from getCHInput_EQ and 1 the output page from getXC44CHOutput_EQ; other flags, a null
       /// page or an out-of-range segment do nothing. Set_Type is then called for that segment so
       /// the page applies the new type.
       /// </summary>
       public static void setType(Struct_test.structHeader header, Byte[] body)
       {
           if (header.in_out_flag == 0)
           {
               Page_Input_Tongdao_one Tongdao_EQ = Clipboard.getCHInput_EQ(header.chx);
               if (Tongdao_EQ == null || !isSegmentInRange(header.Segment, Tongdao_EQ.eq_math.EQ_duan_list.Count()))
               {
                   return;
               }
               Struct_test.type_data type = (Struct_test.type_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.type_data));
               Tongdao_EQ.eq_math.EQ_duan_list[header.Segment].EQduan_type = type.type_datas;
               Tongdao_EQ.Set_Type(header.Segment);
           }
           else if (header.in_out_flag == 1)
           {
               Page_Output_Tongdao_one_10 Tongdao_EQ = Clipboard.getXC44CHOutput_EQ(header.chx);
               if (Tongdao_EQ == null || !isSegmentInRange(header.Segment, Tongdao_EQ.EqMath_H.EQ_duan_list.Count()))
               {
                   return;
               }
               Struct_test.type_data type = (Struct_test.type_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.type_data));
               Tongdao_EQ.EqMath_H.EQ_duan_list[header.Segment].EQduan_type = type.type_datas;
               Tongdao_EQ.Set_Type(header.Segment);
           }
       }

       public static void setQ(Struct_test.structHeader header, Byte[] body)
       {
           if (header.in_out_flag == 0)
           {
               Page_Input_Tongdao_one Tongdao_EQ = Clipboard.getCHInput_EQ(header.chx);
               // The range check uses the smaller of the two list counts, because both lists are
               // indexed by the same segment below.
               if (Tongdao_EQ == null || !isSegmentInRange(header.Segment, Math.Min(Tongdao_EQ.eq_math.EQ_duan_list.Count(), Tongdao_EQ.eq_math.My_EQs.Count())))
               {
                   return;
               }
               // Q is rounded to two decimals for both the model and the text box, for example
               // 1.414 becomes 1.41. EQinvalidate is then called for that band.
               Struct_test.Q_data Q = (Struct_test.Q_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.Q_data));
               Tongdao_EQ.eq_math.EQ_duan_list[header.Segment].EQduan_Q = Math.Round(Q.Q_datas, 2);
               Tongdao_EQ.eq_math.My_EQs[header.Segment].Q.Text = Math.Round(Q.Q_datas, 2).ToString();
               Clipboard.EQinvalidate(Tongdao_EQ, header.Segment);

           }
           else if (header.in_out_flag == 1)
           {
               Page_Output_Tongdao_one_10 Tongdao_EQ = Clipboard.getXC44CHOutput_EQ(header.chx);
               if (Tongdao_EQ == null || !isSegmentInRange(header.Segment, Math.Min(Tongdao_EQ.EqMath_H.EQ_duan_list.Count(), Tongdao_EQ.EqMath_H.My_EQs.Count())))
               {
                   return;
               }
               Struct_test.Q_data Q = (Struct_test.Q_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.Q_data));
               Tongdao_EQ.EqMath_H.EQ_duan_list[header.Segment].EQduan_Q = Math.Round(Q.Q_datas, 2);
               Tongdao_EQ.EqMath_H.My_EQs[header.Segment].Q.Text = Math.Round(Q.Q_datas, 2).ToString();
               Clipboard.EQinvalidate_XC44Output(Tongdao_EQ, header.Segment);
           }
       }

       /// <summary>
       /// Frequency goes through HzForX to get the band's X position, while the text box shows it
       /// rounded to a whole number, so 999.6 shows as 1000. Flags other than 0 and 1 do nothing.
       /// </summary>
       public static void setFreq(Struct_test.structHeader header, Byte[] body)
       {
           if (header.in_out_flag == 0)
           {
               Page_Input_Tongdao_one Tongdao_EQ = Clipboard.getCHInput_EQ(header.chx);
               if (Tongdao_EQ == null || !isSegmentInRange(header.Segment, Math.Min(Tongdao_EQ.eq_math.EQ_duan_list.Count(), Tongdao_EQ.eq_math.My_EQs.Count())))
               {
                   return;
               }
               Struct_test.freq_data freq = (Struct_test.freq_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.freq_data));
               Tongdao_EQ.eq_math.EQ_duan_list[header.Segment].EQduan_Hz = Tongdao_EQ.eq_math.HzForX(freq.freq_datas);
               Tongdao_EQ.eq_math.My_EQs[header.Segment].Fre.Text = ((int)Math.Round(freq.freq_datas)).ToString();
               Clipboard.EQinvalidate(Tongdao_EQ, header.Segment);

           }
           else if (header.in_out_flag == 1)
           {
               Page_Output_Tongdao_one_10 Tongdao_EQ = Clipboard.getXC44CHOutput_EQ(header.chx);
               if (Tongdao_EQ == null || !isSegmentInRange(header.Segment, Math.Min(Tongdao_EQ.EqMath_H.EQ_duan_list.Count(), Tongdao_EQ.EqMath_H.My_EQs.Count())))
               {
                   return;
               }
               Struct_test.freq_data freq = (Struct_test.freq_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.freq_data));
               Tongdao_EQ.EqMath_H.EQ_duan_list[header.Segment].EQduan_Hz = Tongdao_EQ.EqMath_H.HzForX(freq.freq_datas);
               Tongdao_EQ.EqMath_H.My_EQs[header.Segment].Fre.Text = ((int)Math.Round(freq.freq_datas)).ToString();
               Clipboard.EQinvalidate_XC44Output(Tongdao_EQ, header.Segment);
           }

       }

       /// <summary>
       /// Unlike the neighbouring setters, boost updates the shared models in All_eq_math_input or
       /// All_eq_math_output rather than a page. It stores the raw dB value, and no invalidate call
       /// follows.
       /// </summary>
       public static void setBoost(Struct_test.structHeader header, Byte[] body)
       {
     

           if (header.in_out_flag == 0)
           {
               // Boost packets update the model of the addressed channel; the range is checked
               // against that model.
               if (!isSegmentInRange(header.Segment, QuanJu.All_eq_math_input[header.chx].EQ_duan_list.Count()))
               {
                   return;
               }
               Struct_test.boost_data boost = (Struct_test.boost_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.boost_data));
               QuanJu.All_eq_math_input[header.chx].EQ_duan_list[header.Segment].EQduan_Boost_value = boost.boost_datas;

           }
           else if (header.in_out_flag == 1)
           {
               if (!isSegmentInRange(header.Segment, QuanJu.All_eq_math_output[header.chx].EQ_duan_list.Count()))
               {
                   return;
               }
               Struct_test.boost_data boost = (Struct_test.boost_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.boost_data));
               QuanJu.All_eq_math_output[header.chx].EQ_duan_list[header.Segment].EQduan_Boost_value = boost.boost_datas;
           }
       }

       /// <summary>
       /// Combined update: the boost is rounded to two decimals before dBForY, the frequency goes
       /// through HzForX, both text boxes are set, and then EQinvalidate runs once for the band.
       /// </summary>
       public static void setFreq_and_Boost(Struct_test.structHeader header, Byte[] body)
       {
           if (header.in_out_flag == 0)
           {
               Page_Input_Tongdao_one out_EQ = Clipboard.getCHInput_EQ(header.chx);
               if (out_EQ == null || !isSegmentInRange(header.Segment, Math.Min(out_EQ.eq_math.EQ_duan_list.Count(), out_EQ.eq_math.My_EQs.Count())))
               {
                   return;
               }
               Struct_test.filter_freq_and_boost_data filter_freq_and_boost_data = (Struct_test.filter_freq_and_boost_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.filter_freq_and_boost_data));
               out_EQ.eq_math.EQ_duan_list[header.Segment].EQduan_Boost = out_EQ.eq_math.dBForY(Math.Round(filter_freq_and_boost_data.f_boost.boost_datas, 2));
               out_EQ.eq_math.EQ_duan_list[header.Segment].EQduan_Hz = out_EQ.eq_math.HzForX(filter_freq_and_boost_data.f_freq.freq_datas);
               out_EQ.eq_math.My_EQs[header.Segment].Boost.Text = Math.Round(filter_freq_and_boost_data.f_boost.boost_datas, 2).ToString();
               out_EQ.eq_math.My_EQs[header.Segment].Fre.Text = ((int)Math.Round(filter_freq_and_boost_data.f_freq.freq_datas)).ToString();
               Clipboard.EQinvalidate(out_EQ, header.Segment);
           }
           else if (header.in_out_flag == 1)
           {
               Page_Output_Tongdao_one_10 out_EQ = Clipboard.getXC44CHOutput_EQ(header.chx);
               if (out_EQ == null || !isSegmentInRange(header.Segment, Math.Min(out_EQ.EqMath_H.EQ_duan_list.Count(), out_EQ.EqMath_H.My_EQs.Count())))
               {
                   return;
               }
               Struct_test.filter_freq_and_boost_data filter_freq_and_boost_data = (Struct_test.filter_freq_and_boost_data)UDP_tool.BytesToStuct(body, typeof(Struct_test.filter_freq_and_boost_data));
               out_EQ.EqMath_H.EQ_duan_list[header.Segment].EQduan_Boost = out_EQ.EqMath_H.dBForY(Math.Round(filter_freq_and_boost_data.f_boost.boost_datas, 2));
               out_EQ.EqMath_H.EQ_duan_list[header.Segment].EQduan_Hz = out_EQ.EqMath_H.HzForX(filter_freq_and_boost_data.f_freq.freq_datas);
               out_EQ.EqMath_H.My_EQs[header.Segment].Boost.Text = Math.Round(filter_freq_and_boost_data.f_boost.boost_datas, 2).ToString();
               out_EQ.EqMath_H.My_EQs[header.Segment].Fre.Text = ((int)Math.Round(filter_freq_and_boost_data.f_freq.freq_datas)).ToString();
               Clipboard.EQinvalidate_XC44Output(out_EQ, header.Segment);
           }
       }

       /// <summary>
       /// Accepts exactly four bytes, decodes them through BytesToStuct as one float, and passes
       /// the result to setFM_Hz.
       /// </summary>
       public static void setFm_Hz(byte[] data)
       {
           if (data == null || data.Length != 4)
           {
               return;
           }
           float fm_hz = (float)UDP_tool.BytesToStuct(data, typeof(float));
           QuanJu.Basic1.setFM_Hz(fm_hz);
       }
       /// <summary>
       /// For in_out_flag 1 and a body of exactly DanteNetworkConfig_stru's size, builds a display
       /// string from the four master address bytes in dotted form. The slave address follows after
       /// three spaces, or "---" when Slave_State is 0. Other packets are ignored.
       /// </summary>
       public static void setNetConfig(Struct_test.structHeader header, byte[] body)
       {
           if (body == null)
           {
               return;
           }
           if (header.in_out_flag == 1)
           {
               if (Marshal.SizeOf(typeof(DanteNetworkConfig_stru)) == body.Length)
               {
                   DanteNetworkConfig_stru config = (DanteNetworkConfig_stru)UDP_tool.BytesToStuct(body, typeof(DanteNetworkConfig_stru));

                   string ip = "Master:" + config.Master_IP[0] + "." + config.Master_IP[1] + "."
                       + config.Master_IP[2] + "." + config.Master_IP[3];
                   if (config.Slave_State == 0)
                   {
                       ip += "   Slave:---";
                   }
                   else
                   {
                       ip += "   Slave:" + config.Slave_IP[0] + "." + config.Slave_IP[1] + "."
                      + config.Slave_IP[2] + "." + config.Slave_IP[3];
                   }
                   QuanJu.Basic1.IPString = ip;
               }
           }
       }

       /// <summary>
       /// Stores the first body byte as the Dante output source number of CH1 to CH4, chosen by
       /// header.chx 0 to 3. Other indexes or an empty body change nothing.
       /// </summary>
       public static void setDanteSourcenum(Struct_test.structHeader header, byte[] body)
       {
           if (body == null || body.Length < 1)
           {
               return;
           }
           int indx = header.chx;
           switch (indx)
           {
               case 0:
                   {
                       QuanJu.CH1.DanteOutSourceNum = body[0];
                       break;
                   }
               case 1:
                   {
                       QuanJu.CH2.DanteOutSourceNum = body[0];
                       break;
                   }
               case 2:
                   {
                       QuanJu.CH3.DanteOutSourceNum = body[0];
                       break;
                   }
               case 3:
                   {
                       QuanJu.CH4.DanteOutSourceNum = body[0];
                       break;
                   }
               default:
                   {
                       break;
                   }
           }
       }

       /// <summary>
       /// Applies combined RMS and peak limiter settings to output td from a body of exactly
       /// StruLimiter_R_P's size. The first accepted body is also kept as Limiter_ConpyData while
       /// that field is null.
       /// </summary>
       public static void setLimiterData(Int32 td, byte[] body)
       {
           if (Marshal.SizeOf(typeof(StruLimiter_R_P)) != body.Length)
           {
               return;
           }

           if (QuanJu.Limiter_ConpyData == null)
           {
               QuanJu.Limiter_ConpyData = body;
           }
           StruLimiter_R_P data = (StruLimiter_R_P)UDP_tool.BytesToStuct(body, typeof(StruLimiter_R_P));
           Channels_out CH_out = Clipboard.getCHOutput(td);
           CH_out.RMS_Value = data.RMS_Threshold;
           CH_out.RMS_endTime = data.RMS_Release;
           CH_out.RMS_StartTime = data.RMS_Attack;
           CH_out.RMS_Bypass = data.RMS_Bypass == 1;
           CH_out.RMS_Auto =( data.RMS_Auto == 0);

           // Each threshold is clamped to the channel's stored maximum after it is written. For
           // example, an RMS threshold of 30 with an RMS_max of 24 is stored as 24.
           if (CH_out.RMS_Value > CH_out.RMS_max)
           {
               CH_out.RMS_Value = CH_out.RMS_max;
           }

           CH_out.Peak_Value = data.peak_Threshold;
           CH_out.Peak_endTime = data.peak_Release;
           CH_out.Peak_KeepTime = data.peak_Keep;
           CH_out.Peak_Bypass = (data.peak_Bypass == 1);

           if (CH_out.Peak_Value > CH_out.peak_max)
           {
               CH_out.Peak_Value = CH_out.peak_max;
           }
           // The load value is rounded to one decimal, so 7.96 becomes 8.0.
           CH_out.LoadData = Math.Round(data.LimterLoad,1);
       }
    }

}
