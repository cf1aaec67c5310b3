/*
 * Builds the gain page of the front panel: up to four input meters and gain knobs plus four output
 * tiles, all bound in code to one QuanJu instance. When the control loads, BindingData wires
 * levels, signal state, gain, meters, mute, custom names and enable flags. It then applies the
 * layout for the device, where the flow letter, the software type and the channel counts collapse,
 * re-show or relabel controls. Later steps can undo earlier ones, so the call order in BindingData
 * matters. Renaming a channel sends the name to the device over UDP and stores it in the QuanJu
 * name lists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 上位机控制程序1.MyWindows;
using 上位机控制程序1.MyControls1;
using 上位机控制程序1.MyControls2;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;
using 上位机控制程序1.FileTools;

namespace 上位机控制程序1.MainViews
{
    /// <summary>
    /// Main_GainView.xaml 的交互逻辑
    /// </summary>
    public partial class Main_GainView : UserControl
    {
        /// <summary>
        /// Single data object for the whole view; every binding built below names it explicitly as
        /// Source.
        /// </summary>
        QuanJu quan = new QuanJu();
        public Main_GainView()
        {
            InitializeComponent();
            // Bindings that set no Source of their own resolve against this same object.
            this.DataContext = quan;
        }

        /// <summary>
        /// Bindings are built on Loaded rather than in the constructor. WPF can raise Loaded again
        /// when the control is re-attached; each run calls SetBinding again, which replaces the
        /// earlier binding on each property.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            BindingData();
        }
        /// <summary>
        /// Order matters: LoadFLow runs after the output bindings so that loadDevice_n can replace
        /// the output 4 mute binding. It also re-shows controls that the channel-count rules have
        /// just collapsed. setFDB, loadDevice_r and loadDevice_P run last, so their changes win.
        /// </summary>
        private void BindingData()
        {
            //-------------增益数据绑定-------------
            Binding_VolData();
            //-------------输入数据绑定-------------
            Binding_Input();
            //RF时，重新设置文字
            setRF_lable();
            //-------------输出数据绑定-------------
            Binding_OutData(OutV_1, 1);
            Binding_OutData(OutV_2, 2);
            Binding_OutData(OutV_3, 3);
            Binding_OutData(OutV_4, 4);
            //输出RMS最大值
            OutV_1.setMaxV(quan.ch_out1.RMS_max);
            // Each tile gets the RMS ceiling of its own output data set; this passes the value
            // once and sets up no binding.
            OutV_2.setMaxV(quan.ch_out2.RMS_max);
            OutV_3.setMaxV(quan.ch_out3.RMS_max);
            OutV_4.setMaxV(quan.ch_out4.RMS_max);
            //-------------输出桥接绑定--------------
            if (Uesr.IsWhole()) { Binding_bridge(); }
            //--------------控件Enabled绑定----------//
            Binding_IsEnabled();
            //-------------通道自定义名称-----------//
            Binding_CustomName();
            //-----------增益 信号类型 绑定--------
            Binding_Signal();
            //-----设备个性化，根据个流程--------
            LoadFLow();

            //FDB
            setFDB();
            // Flow-specific layouts; each returns at once unless its flow letter matches.
            loadDevice_r();
            loadDevice_P();
        }
        /// <summary>
        /// 适应RF软件
        /// </summary>
        public void setRF_lable()
        {
            // Only the RF software changes the source heading. SetResourceReference keeps the text
            // tied to the "input" resource key, so it follows a later change of that resource.
            if (!Uesr.IsRF_Software()) return;
            la_soureName.SetResourceReference(Label.ContentProperty, "input");
        }
        public void setFDB()
        {
            // Hides the first knob's gain only for the FDB software in flow n with one input and
            // two outputs; any other combination leaves the layout unchanged.
            if (!Uesr.IsFDB_Software()) return;
            if (Uesr.IsFlow("n")&&quan.Basic.InputTDNum == 1&&quan.Basic.OutTDNum==2) {
                MVV_1.hidenGain();
            }
        }
        private void LoadFLow()
        {
            // Collapses inputs and outputs above the device's channel counts. The tests cascade:
            // with inputNum 1 all three checks pass, hiding ISV2–4 and MVV_2–4; with 4 or more
            // nothing is hidden. Visibility is only set to Collapsed here, so a later step that
            // needs one of these controls must set it Visible again, as loadDevice_n and
            // setSR_CV318_218 do.
            int inputNum = quan.Basic.InputTDNum;
            int OutputNum = quan.Basic.OutTDNum;
            if (inputNum<4)
            {
                ISV4.Visibility = Visibility.Collapsed;
                MVV_4.Visibility = Visibility.Collapsed;
            }
            if (inputNum < 3)
            {
                ISV3.Visibility = Visibility.Collapsed;
                MVV_3.Visibility = Visibility.Collapsed;
            }
            if (inputNum < 2)
            {
                ISV2.Visibility = Visibility.Collapsed;
                MVV_2.Visibility = Visibility.Collapsed;
            }
            // Output tiles follow the same cascade; OutV_1 is never collapsed here, even when
            // OutputNum is 0.
            if (OutputNum < 4)
            {
                OutV_4.Visibility = Visibility.Collapsed;
            }
            if (OutputNum < 3)
            {
                OutV_3.Visibility = Visibility.Collapsed;
            }
            if (OutputNum < 2)
            {
                OutV_2.Visibility = Visibility.Collapsed;
            }

            // These run after the collapses above, which is what lets loadDevice_n bring MVV_3 and
            // MVV_4 back for the two-in, four-out case.
            loadDevice_K();
            loadDevice_n();
        }

        #region 前面板信号的绑定。电平，增益，信号类型
        private void Binding_Input()
        {
            //电平
            Binding bingListData = new Binding("ch1.SignalValue");
            // Input meters are display-only: OneWay bindings from chN.SignalValue feed the level
            // bar. UpdateSourceTrigger has no effect on a OneWay binding, since it never writes
            // back.
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV1.SetBinding(InSignal_TY.VProperty, bingListData);

            bingListData = new Binding("ch2.SignalValue");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV2.SetBinding(InSignal_TY.VProperty, bingListData);

            bingListData = new Binding("ch3.SignalValue");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV3.SetBinding(InSignal_TY.VProperty, bingListData);

            bingListData = new Binding("ch4.SignalValue");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV4.SetBinding(InSignal_TY.VProperty, bingListData);

            //信号（icon）
            bingListData = new Binding("ch1.SignalState");
            // Same four channels again, now from chN.SignalState for the signal icon.
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV1.SetBinding(InSignal_TY.StateProperty, bingListData);

            bingListData = new Binding("ch2.SignalState");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV2.SetBinding(InSignal_TY.StateProperty, bingListData);

            bingListData = new Binding("ch3.SignalState");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV3.SetBinding(InSignal_TY.StateProperty, bingListData);

            bingListData = new Binding("ch4.SignalState");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV4.SetBinding(InSignal_TY.StateProperty, bingListData);

        }

        private void Binding_OutData(OutSignalView_TY OutV, int CH)
        {
            // Tile CH shows the gain of input channel chN but the meters, clip and mute of output
            // data set ch_outN. The same chN.VolumeInput is also bound to knob MVV_N, so both
            // controls edit one value.
            string chName = "ch" + CH;
            string CH_outName = "ch_out" + CH;

            //增益
            Binding bingListData = new Binding(chName + ".VolumeInput");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.TwoWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // Delay is in milliseconds and only holds back target-to-source updates. While the
            // user drags, VolumeInput is written once the value has stayed unchanged for 50 ms,
            // not on every step.
            bingListData.Delay = 50;
            OutV.SetBinding(OutSignalView_TY.ValueProperty, bingListData);

            //CPCR
            bingListData = new Binding(CH_outName + ".CPCR");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.CPCRProperty, bingListData);

            //Volume
            bingListData = new Binding(CH_outName + ".CHV");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.VProperty, bingListData);

            //Peak,
            bingListData = new Binding(CH_outName + ".CHA");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.AProperty, bingListData);

            //ture peak
            bingListData = new Binding(CH_outName + ".CHT");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.TProperty, bingListData);

            //Clip
            bingListData = new Binding(CH_outName + ".Clip");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.StateProperty, bingListData);

            //mute
            bingListData = new Binding(CH_outName + ".muteOut");
            // Mute is TwoWay, so toggling it in the tile writes muteOut back. loadDevice_n and
            // setSR_CV318_218 later replace this binding on some tiles with one to another
            // output's muteOut.
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.TwoWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.isMuteProperty, bingListData);

            //hiz
            if (Uesr.IsFlow("K"))
            {
                // Runs once per tile, so in flow K the shared la_hiZ label is collapsed up to four
                // times, with the same result.
                OutV.la_Hi_Z.Visibility = Visibility.Collapsed;
                la_hiZ.Visibility = Visibility.Collapsed;
            }

        }

        //link链接 只有1/2 和 3/4
        private void Binding_bridge()
        {
            // Bridge state is read from the static QuanJu.CH_out1 and CH_out3, not from the quan
            // instance. One binding drives outputs 1 and 2 plus knob 2, the other drives outputs 3
            // and 4 plus knob 4, so bridging exists only per pair. It is bound only when
            // Uesr.IsWhole() holds.
            Binding bingListData = new Binding("bridgeOut");
            bingListData.Source = QuanJu.CH_out1;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            // One Binding object can serve several targets; WPF creates a separate binding
            // expression for each SetBinding call.
            OutV_1.SetBinding(OutSignalView_TY.BridgeProperty, bingListData);
            OutV_2.SetBinding(OutSignalView_TY.BridgeProperty, bingListData);
            MVV_2.SetBinding(MainVolGain.BridgeProperty, bingListData);

            Binding bingListData2 = new Binding("bridgeOut");
            bingListData2.Source = QuanJu.CH_out3;
            bingListData2.Mode = BindingMode.OneWay;
            bingListData2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            OutV_3.SetBinding(OutSignalView_TY.BridgeProperty, bingListData2);
            OutV_4.SetBinding(OutSignalView_TY.BridgeProperty, bingListData2);
            MVV_4.SetBinding(MainVolGain.BridgeProperty, bingListData2);

        }
        //output Enable选择
        private void Binding_IsEnabled()
        {
            //muteEnable
            Binding bingIsEnable_mute = new Binding("myRankS.out_mute");
            // Permission flags from myRankS apply to all channels at once. out_mute enables mute
            // on all four output tiles, and input_Vol enables volume on all four knobs.
            bingIsEnable_mute.Source = quan;
            bingIsEnable_mute.Mode = BindingMode.OneWay;
            bingIsEnable_mute.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV_1.SetBinding(OutSignalView_TY.MuteEnabledProperty, bingIsEnable_mute);
            OutV_2.SetBinding(OutSignalView_TY.MuteEnabledProperty, bingIsEnable_mute);
            OutV_3.SetBinding(OutSignalView_TY.MuteEnabledProperty, bingIsEnable_mute);
            OutV_4.SetBinding(OutSignalView_TY.MuteEnabledProperty, bingIsEnable_mute);

            //VolEnable
            Binding bingIsEnable_vol = new Binding("myRankS.input_Vol");
            bingIsEnable_vol.Source = quan;
            bingIsEnable_vol.Mode = BindingMode.OneWay;
            bingIsEnable_vol.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            MVV_1.SetBinding(MainVolGain.VolEnabledProperty, bingIsEnable_vol);
            MVV_2.SetBinding(MainVolGain.VolEnabledProperty, bingIsEnable_vol);
            MVV_3.SetBinding(MainVolGain.VolEnabledProperty, bingIsEnable_vol);
            MVV_4.SetBinding(MainVolGain.VolEnabledProperty, bingIsEnable_vol);
        }
        //自定义通道名称
        private void Binding_CustomName()
        {
            // Names come from quan.sourceNames and quan.outNames. The bindings are OneWay, so the
            // rename handlers below change names through setSourceName and setOutName on those
            // objects, not by writing to the tiles.
            Binding bingListData = new Binding("sourceNames.Name1");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV1.SetBinding(InSignal_TY.CustomNameProperty, bingListData);

            bingListData = new Binding("sourceNames.Name2");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV2.SetBinding(InSignal_TY.CustomNameProperty, bingListData);

            bingListData = new Binding("sourceNames.Name3");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV3.SetBinding(InSignal_TY.CustomNameProperty, bingListData);

            bingListData = new Binding("sourceNames.Name4");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISV4.SetBinding(InSignal_TY.CustomNameProperty, bingListData);

            //OUT
            bingListData = new Binding("outNames.Name1");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV_1.SetBinding(OutSignalView_TY.CustomNameProperty, bingListData);

            bingListData = new Binding("outNames.Name2");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV_2.SetBinding(OutSignalView_TY.CustomNameProperty, bingListData);

            bingListData = new Binding("outNames.Name3");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV_3.SetBinding(OutSignalView_TY.CustomNameProperty, bingListData);

            bingListData = new Binding("outNames.Name4");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV_4.SetBinding(OutSignalView_TY.CustomNameProperty, bingListData);

        }

        //上边部分 增益绑定 
        private void Binding_VolData()
        {

            Binding_VolData(MVV_1, 1);
            Binding_VolData(MVV_2, 2);
            Binding_VolData(MVV_3, 3);
            Binding_VolData(MVV_4, 4);
        }

        private void Binding_VolData(MainVolGain MVV, int CH)
        {
            // Paths are built from the channel number; for example, CH 3 gives ch3.VolumeInput,
            // ch3.GainSet and ch_out3.CPCR.
            string chName = "ch" + CH;
            string CH_outName = "ch_out" + CH;
            //volInput
            MVV.displayBridgeGain = IsGainAdd6(CH);

            Binding bingListData = new Binding(chName + ".VolumeInput");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.TwoWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // Same 50 ms source-update delay as the output tile; both controls are TwoWay on
            // chN.VolumeInput.
            bingListData.Delay = 50;
            MVV.SetBinding(MainVolGain.ValueProperty, bingListData);

            //GAINset,下边部分
            bingListData = new Binding(chName + ".GainSet");
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.TwoWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bingListData.Delay = 50;
            // displayBridgeGain was set above, before this binding, because it decides whether
            // convert_numAdd6 is attached. Only flow n, channel 1, on a two-in, four-out device
            // gets it, and a converter on a TwoWay binding is used in both directions.
            if (MVV.displayBridgeGain) { bingListData.Converter = new convert_numAdd6(); }
            MVV.SetBinding(MainVolGain.GainProperty, bingListData);

            //上边部分 CPCR
            bingListData = new Binding(CH_outName + ".CPCR");
            // Read-only CPCR from the output data set with the same number as the knob.
            bingListData.Source = quan;
            bingListData.Mode = BindingMode.OneWay;
            bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            MVV.SetBinding(MainVolGain.CPCRProperty, bingListData);
        }
        private void Binding_Signal()
        {
            Binding_Signal(1);
            Binding_Signal(2);
            Binding_Signal(3);
            Binding_Signal(4);
        }

        private void Binding_Signal(int CH)
        {
            string chName = "ch" + CH;

            //绑定信号-AES
            MultiBinding bingListDataMul = new MultiBinding();
            bingListDataMul.Mode = BindingMode.OneWay;
            bingListDataMul.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bingListDataMul.Converter = new MVC_SignalType();
            //typeValue
            Binding bingListData_1 = new Binding(chName + ".SignalType");
            bingListData_1.Source = quan;
            bingListData_1.Mode = BindingMode.OneWay;
            bingListData_1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            Binding bingListData_2 = new Binding(chName + ".SignalAutoType");
            bingListData_2.Source = quan;
            bingListData_2.Mode = BindingMode.OneWay;
            bingListData_2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bingListDataMul.Bindings.Add(bingListData_1);
            bingListDataMul.Bindings.Add(bingListData_2);
            // A CH outside 1–4 builds the MultiBinding but attaches it nowhere.
            switch (CH)
            {
                case 1:
                    SetBinding(SignalType1Property, bingListDataMul);
                    break;
                case 2:
                    SetBinding(SignalType2Property, bingListDataMul);
                    break;
                case 3:
                    SetBinding(SignalType3Property, bingListDataMul);
                    break;
                case 4:
                    SetBinding(SignalType4Property, bingListDataMul);
                    break;
            }

        }

        //修改input通道的名字
        private void ISV_CustomNameMouseLeftDown(object sender, RoutedEventArgs e)
        {
            //确定通道与index的关系
            InSignal_TY ISV = sender as InSignal_TY;
            Window_inputText wWin = new Window_inputText();
            // The dialog title is the localized "Source" resource plus the channel's InName,
            // prefilled with the current name. A null result or an unchanged name ends the handler
            // with nothing sent.
            string newCustomName = wWin.showTextMessage_null((string)FindResource("Source") + ISV.InName, (string)FindResource("Enter_a_name"), ISV.CustomName);
            if (newCustomName == null || newCustomName == ISV.CustomName) return;

            // The index comes from the tile's element name, ISV1 to ISV4 giving 0 to 3; any other
            // name leaves index 0.
            int index = 0;
            switch (ISV.Name)
            {
                case "ISV1":
                    index = 0; break;
                case "ISV2":
                    index = 1; break;
                case "ISV3":
                    index = 2; break;
                case "ISV4":
                    index = 3; break;
            }

            // The device field holds 16 bytes in the system default encoding. Longer names lose
            // characters from the end until they fit: nine characters at two bytes each make 18
            // bytes, and dropping one leaves 16. Bytes per character depend on the platform's
            // default code page.
            byte[] nameB = Encoding.Default.GetBytes(newCustomName);
            if (nameB.Length > 16)
            {
                do
                {
                    newCustomName = newCustomName.Remove(newCustomName.Length - 1);
                    nameB = Encoding.Default.GetBytes(newCustomName);

                } while (nameB.Length > 16);
            }
            // Pads the name with zero bytes to exactly 16: a 10-byte name gets 6 zeros and an
            // empty name gets 16. The local list is updated after the send, using the possibly
            // shortened name.
            UDP.SendStruct(Gongneng.G77IdNameIn, (byte)index, UDP_tool.byteMerger(nameB, new byte[16 - nameB.Length]));
            quan.sourceNames.setSourceName(index, newCustomName);
        }
        //修改output通道的名字
        private void CHV_CustomNameMouseLeftDown(object sender, RoutedEventArgs e)
        {
            OutSignalView_TY OutV = sender as OutSignalView_TY;
            Window_inputText wWin = new Window_inputText();
            // Mirrors the input rename, using the "output" resource in the title and keying the
            // index by OutV_1 to OutV_4.
            string newCustomName = wWin.showTextMessage_null((string)FindResource("output") + OutV.OutName, (string)FindResource("Enter_a_name"), OutV.CustomName);
            if (newCustomName == null || newCustomName == OutV.CustomName) return;

            int index = 0;
            switch (OutV.Name)
            {
                case "OutV_1":
                    index = 0; break;
                case "OutV_2":
                    index = 1; break;
                case "OutV_3":
                    index = 2; break;
                case "OutV_4":
                    index = 3; break;
            }

            byte[] nameB = Encoding.Default.GetBytes(newCustomName);
            if (nameB.Length > 16)
            {
                do
                {
                    newCustomName = newCustomName.Remove(newCustomName.Length - 1);
                    nameB = Encoding.Default.GetBytes(newCustomName);

                } while (nameB.Length > 16);
            }
            // Unlike the input path, this also passes the output flag, and after updating
            // quan.outNames it calls FalseSpeaker.SaveDeviceFNames.
            UDP.SendStruct(Gongneng.G77IdNameOut, (byte)index, in_out_flag.输出, UDP_tool.byteMerger(nameB, new byte[16 - nameB.Length]));
            quan.outNames.setOutName(index, newCustomName);
            FalseSpeaker.SaveDeviceFNames();

        }

        //暂时用不到
        private void CH_bridgeChange(object sender, RoutedEventArgs e)
        {

        }
        #endregion

        #region YW型号的特殊


        //增益是否不一致
        private bool IsGainAdd6(int CH)
        {
            // True only for flow n, channel 1, with exactly two inputs and four outputs; the same
            // device's channel 2, or flow q, returns false.
            if (Uesr.IsFlow("n") && CH == 1 && quan.Basic.InputTDNum == 2 && quan.Basic.OutTDNum == 4) return true;
            else return false;
        }

        private void loadDevice_n()
        {
            // Layout for flows n and q. Two-in, four-out devices get MVV_3 and MVV_4 back, since
            // LoadFLow collapsed them because 2 is below 3 and 4. Every other channel mix goes
            // through the mute, knob and naming rules below. All n and q devices end with the
            // label collapses and active-mode calls.
            if (!Uesr.IsFlow("n") && !Uesr.IsFlow("q")) return;

            if (quan.Basic.InputTDNum == 2 && quan.Basic.OutTDNum == 4)
            {
                MVV_3.Visibility = Visibility.Visible;
                MVV_4.Visibility = Visibility.Visible;
            }
            else
            {
                if (quan.Basic.InputTDNum == 1 && quan.Basic.OutTDNum == 4)
                {
                    //1通道4输出，这个4输出的mute绑定第2个数据集
                    Binding bingListData = new Binding("muteOut");
                    // With one input and four outputs, output 4 takes its TwoWay mute from ch_out3
                    // instead of ch_out4, so outputs 3 and 4 mute together. This replaces the
                    // binding made in Binding_OutData.
                    bingListData.Source = quan.ch_out3;
                    bingListData.Mode = BindingMode.TwoWay;
                    bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                    OutV_4.SetBinding(OutSignalView_TY.isMuteProperty, bingListData);
                }

                //锁定旋钮
                setXDCP_Button();


                //1/2=1 || 3/4 = 3 机器上只有一通道增益，增益不再使用(限制为1/4 || 2/4)
                if (quan.Basic.InputTDNum == 1 || quan.Basic.OutTDNum == 3)
                {
                    // Reached with one input or three outputs. The gain parts of knobs 1 and 2 and
                    // the gain headings are collapsed, and the tiles get fixed band names by
                    // output count; three outputs, for example, give HF, MF and SUB.
                    MVV_1.collapsedGain();
                    MVV_2.collapsedGain();
                    la_GainTitle.Visibility = Visibility.Collapsed;
                    la_GainUnit.Visibility = Visibility.Collapsed;
                    switch (quan.Basic.OutTDNum)
                    {
                        case 4:
                            OutV_1.OutName = "HF";
                            OutV_2.OutName = "MF";
                            OutV_3.OutName = "SUB";
                            OutV_4.OutName = "SUB";
                            break;
                        case 3:
                            OutV_1.OutName = "HF";
                            OutV_2.OutName = "MF";
                            OutV_3.OutName = "SUB";
                            break;
                        case 2:
                            OutV_1.OutName = "SUB";
                            OutV_2.OutName = "Full";
                            // Flow q reverses the two-output labels: OutV_1 becomes Full and
                            // OutV_2 becomes SUB.
                            if (Uesr.IsFlow("q"))
                            {
                                OutV_1.OutName = "Full";
                                OutV_2.OutName = "SUB";
                            }
                            break;
                        case 1:
                            OutV_1.OutName = "SUB";
                            break;
                        default:
                            break;
                    }
                }
            }

            //CV-318和CV-218
            if (quan.Basic.InputTDNum == 1) { MVV_1.InName = ""; }
            // With one input, knob 1 gets an empty InName first; setSR_CV318_218 itself only acts
            // on one-in, one-out devices.
            setSR_CV318_218();
            //只有3318不显示输出的Hi-Z,输出桥接标志
            la_brdige.Visibility = Visibility.Collapsed;
            // These collapses and the setActiveMode calls apply to every n or q device, whatever
            // its channel counts.
            la_hiZ.Visibility = Visibility.Collapsed;
            sp_powerT.Visibility = Visibility.Collapsed;
            la_T.Visibility = Visibility.Collapsed;
            la_T1.Visibility = Visibility.Collapsed;
            //主动模式动画
            OutV_1.setActiveMode();
            OutV_2.setActiveMode();
            OutV_3.setActiveMode();
            OutV_4.setActiveMode();
        }

        //CV-318和CV-218
        private void setSR_CV318_218()
        {
            // Only one-in, one-out devices whose Model string is exactly CV-318 or CV-218 change
            // here. LoadFLow has already collapsed OutV_2 and OutV_3, because OutputNum is 1, so
            // they are made visible again.
            if (quan.Basic.InputTDNum != 1) return;
            if (quan.Basic.OutTDNum != 1) return;
            if (quan.Basic.Model == "CV-318")
            {
                OutV_3.Visibility = Visibility.Visible;
                OutV_2.Visibility = Visibility.Visible;
                OutV_1.OutName = "SUB1";
                OutV_2.OutName = "SUB2";
                OutV_3.OutName = "SUB3";
                // The custom-name boxes are Hidden, not Collapsed, so they keep their layout
                // space.
                OutV_1.TB_Custom.Visibility = Visibility.Hidden;
                OutV_2.TB_Custom.Visibility = Visibility.Hidden;
                OutV_3.TB_Custom.Visibility = Visibility.Hidden;

                // The extra tiles' mute is rebound TwoWay to ch_out1, so they mute with output 1.
                // Their meter bindings from Binding_OutData stay on ch_out2 and ch_out3.
                Binding bingListData = new Binding("muteOut");
                bingListData.Source = quan.ch_out1;
                bingListData.Mode = BindingMode.TwoWay;
                bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                OutV_2.SetBinding(OutSignalView_TY.isMuteProperty, bingListData);
                OutV_3.SetBinding(OutSignalView_TY.isMuteProperty, bingListData);
            }
            else if (quan.Basic.Model == "CV-218")
            {
                OutV_2.Visibility = Visibility.Visible;
                OutV_1.OutName = "SUB1";
                OutV_2.OutName = "SUB2";
                OutV_1.TB_Custom.Visibility = Visibility.Hidden;
                OutV_2.TB_Custom.Visibility = Visibility.Hidden;

                Binding bingListData = new Binding("muteOut");
                bingListData.Source = quan.ch_out1;
                bingListData.Mode = BindingMode.TwoWay;
                bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                OutV_2.SetBinding(OutSignalView_TY.isMuteProperty, bingListData);
            }
        }

        //锁定 - 锁定 1/1 / 1/4
        private void setXDCP_Button()
        {
            // Does nothing unless Uesr.geDevcieVN1() returns 1. YW software with one input and
            // four outputs then gets the xcdp_vol1 knob, bound TwoWay to ch1.VolumeKnob. Every
            // other case disables volume setting on knobs 1 and 2, sets their Max to 0 and swaps
            // the volume bar and scale styles.
            if (Uesr.geDevcieVN1() != 1) return;

            //判断是否为CV-312 / CV-314机型
            if (Uesr.IsYW_Software() && quan.Basic.InputTDNum == 1 && quan.Basic.OutTDNum == 4)
            {
                xcdp_vol1.Visibility = Visibility.Visible;
                Binding bingListData = new Binding("ch1.VolumeKnob");
                bingListData.Source = quan;
                bingListData.Mode = BindingMode.TwoWay;
                bingListData.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                xcdp_vol1.SetBinding(XDCP_Button.ValueProperty, bingListData);
            }
            else
            {
                MVV_1.banSetVol();
                MVV_2.banSetVol();
                MVV_1.Max = 0;
                MVV_2.Max = 0;
                // Styles are set by resource key, so they are looked up when applied.
                la_volbar.SetResourceReference(StyleProperty, "lable_Vol0_TY");
                la_VolScale12.SetResourceReference(StyleProperty, "lable_VolScale0_TY");
            }
        }
        #endregion

        //K流程
        private void loadDevice_K()
        {
            // Flow K only: hides the panel heading and each tile's la_T, and relabels the source
            // heading with the Analog_Source resource. Flow K also hides Hi-Z in Binding_OutData
            // and controls input enabling in setSignalType.
            if (!Uesr.IsFlow("K")) return;
            sp_powerT.Visibility = Visibility.Collapsed;
            la_T.Visibility = Visibility.Collapsed;
            la_T1.Visibility = Visibility.Collapsed;

            OutV_1.la_T.Visibility = Visibility.Collapsed;
            OutV_2.la_T.Visibility = Visibility.Collapsed;
            OutV_3.la_T.Visibility = Visibility.Collapsed;
            OutV_4.la_T.Visibility = Visibility.Collapsed;
            la_soureName.SetResourceReference(ContentProperty, "Analog_Source");
        }
        //r流程
        private void loadDevice_r()
        {
            // Flow r treats knob 1 like the locked case in setXDCP_Button: no volume setting, Max
            // 0, swapped volume styles and collapsed gain.
            if (!Uesr.IsFlow("r")) return;

            MVV_1.banSetVol();
            MVV_1.Max = 0;
            la_volbar.SetResourceReference(StyleProperty, "lable_Vol0_TY");
            la_VolScale12.SetResourceReference(StyleProperty, "lable_VolScale0_TY");
            MVV_1.collapsedGain();
            la_GainTitle.Visibility = Visibility.Collapsed;
            la_GainUnit.Visibility = Visibility.Collapsed;

            la_brdige.Visibility = Visibility.Collapsed;
            la_hiZ.Visibility = Visibility.Collapsed;
            //1CH的AC2主界面第二个是空，第二个CH没有意义。将最后一行下移
            sp_powerT.Visibility = Visibility.Collapsed;
            la_T.Visibility = Visibility.Collapsed;
            la_T1.Visibility = Visibility.Collapsed;
            // SP_2 is collapsed and sp_trck gets a 10-unit left margin. Only OutV_1 and OutV_2
            // switch to active mode here, not all four as in loadDevice_n and loadDevice_P.
            SP_2.Visibility = Visibility.Collapsed;
            sp_trck.Margin = new Thickness(10, 0, 0, 0);
            OutV_1.setActiveMode();
            OutV_2.setActiveMode();
        }

        //P流程
        private void loadDevice_P()
        {
            // Flow P collapses Hi-Z and the panel headings, sets all four tiles to active mode and
            // makes each tile's la_Bridge visible.
            if (!Uesr.IsFlow("P")) return;

            sp_powerT.Visibility = Visibility.Collapsed;
            la_T.Visibility = Visibility.Collapsed;
            la_T1.Visibility = Visibility.Collapsed;
            OutV_1.setActiveMode();
            OutV_2.setActiveMode();
            OutV_3.setActiveMode();
            OutV_4.setActiveMode();
            la_hiZ.Visibility = Visibility.Collapsed;
            OutV_1.la_Bridge.Visibility = Visibility.Visible;
            OutV_2.la_Bridge.Visibility = Visibility.Visible;
            OutV_3.la_Bridge.Visibility = Visibility.Visible;
            OutV_4.la_Bridge.Visibility = Visibility.Visible;
        }

        public int SignalType1
        {
            get { return (int)GetValue(SignalType1Property); }
            set { SetValue(SignalType1Property, value); }
        }
        /// <summary>
        /// SignalType1–4 hold the converter's result for each input and give the MultiBinding a
        /// target whose change callback can act. The default is 0 and WPF calls the callback only
        /// when the value changes, so a first computed value of 0 triggers nothing.
        /// </summary>
        public static readonly DependencyProperty SignalType1Property =
            DependencyProperty.Register("SignalType1", typeof(int), typeof(Main_GainView), new UIPropertyMetadata(0, SignalTypePropertyChanged));

        public int SignalType2
        {
            get { return (int)GetValue(SignalType2Property); }
            set { SetValue(SignalType2Property, value); }
        }
        public static readonly DependencyProperty SignalType2Property =
            DependencyProperty.Register("SignalType2", typeof(int), typeof(Main_GainView), new UIPropertyMetadata(0, SignalTypePropertyChanged));

        public int SignalType3
        {
            get { return (int)GetValue(SignalType3Property); }
            set { SetValue(SignalType3Property, value); }
        }
        public static readonly DependencyProperty SignalType3Property =
            DependencyProperty.Register("SignalType3", typeof(int), typeof(Main_GainView), new UIPropertyMetadata(0, SignalTypePropertyChanged));

        public int SignalType4
        {
            get { return (int)GetValue(SignalType4Property); }
            set { SetValue(SignalType4Property, value); }
        }
        public static readonly DependencyProperty SignalType4Property =
            DependencyProperty.Register("SignalType4", typeof(int), typeof(Main_GainView), new UIPropertyMetadata(0, SignalTypePropertyChanged));


        private static void SignalTypePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // All four properties share this callback; the property name selects the channel index
            // 0–3 passed to setSignalType.
            Main_GainView Mgv = (Main_GainView)obj;

            switch (e.Property.Name)
            {
                case "SignalType1":
                    Mgv.setSignalType(0);
                    break;
                case "SignalType2":
                    Mgv.setSignalType(1);
                    break;
                case "SignalType3":
                    Mgv.setSignalType(2);
                    break;
                case "SignalType4":
                    Mgv.setSignalType(3);
                    break;
            }

        }
        private void setSignalType(int ch)
        {
            // Only flow K acts. The input tile is enabled when the combined type is 0 or 4 and
            // disabled otherwise. For example, SignalType 3 with SignalAutoType 1 gives 4 and
            // enables it, while SignalType 2 gives 2 and disables it.
            if (!Uesr.IsFlow("K")) return;
            InSignal_TY InSignal = null;
            // An index outside 0–3 leaves InSignal null, so nothing is changed and the -1 is never
            // used.
            int signalType = -1;
            switch (ch)
            {
                case 0:
                    InSignal = this.ISV1;
                    signalType = this.SignalType1;
                    break;
                case 1:
                    InSignal = this.ISV2;
                    signalType = this.SignalType2;
                    break;
                case 2:
                    InSignal = this.ISV3;
                    signalType = this.SignalType3;
                    break;
                case 3:
                    InSignal = this.ISV4;
                    signalType = this.SignalType4;
                    break;
                default:
                    break;
            }
            if (InSignal != null)
            {
                InSignal.setSignalEnable((signalType == 0 | signalType == 4));
            }
        }

        /// <summary>
        /// Merges SignalType (values[0]) and SignalAutoType (values[1]). Types 0–2 pass through
        /// unchanged, and larger types are offset by the auto type. Examples: 1 and 5 give 1; 3 and
        /// 0 give 3; 3 and 1 give 4.
        /// </summary>
        private class MVC_SignalType : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // A null array or a count other than two yields 0, the same as the target
                // properties' default.
                if (values == null || values.Length != 2)
                    return 0;
                int SourceValue = (int)values[0];
                int PreferenceValue = (int)values[1];
                if (SourceValue < 3)
                {
                    return SourceValue;
                }
                else
                {
                    return SourceValue + PreferenceValue;
                }
            }
            /// <summary>
            /// The MultiBinding is OneWay, so this is not called; converting back throws.
            /// </summary>
            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
