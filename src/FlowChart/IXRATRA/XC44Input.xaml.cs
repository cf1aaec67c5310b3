/*
 * Provides the four-input page of the flow chart, tying each input channel's controls to the
 * per-channel settings held by one shared QuanJu instance. On load it reads the unit's input
 * count, creates bindings from code for signal type, mute, delay, volume, meters and names, then
 * hides the surplus rows and adjusts limits and labels for the variant checks on Uesr and the
 * grouping checks on MyTool. The per-channel volume and delay popups are toggles that ClosePup
 * unchecks together; almost every handler calls it first, so at most the toggle just clicked stays
 * open. EQ buttons open the shared input window on a 0-based channel, while DEQ buttons open a new
 * FrameWindow with a 1-based channel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using 上位机控制程序1.FileTools;
using 上位机控制程序1.MyControls1;
using 上位机控制程序1.MyWindows;
using 上位机控制程序1.MyWindows1;

namespace 上位机控制程序1.FlowChart.IXRATRA
{
    /// <summary>
    /// XC44Input.xaml 的交互逻辑
    /// </summary>
    public partial class XC44Input : UserControl
    {
        /// <summary>
        /// The same instance becomes the DataContext and the explicit Source of every binding made
        /// in code, so XAML and code-behind bindings read and write one object.
        /// </summary>
        QuanJu quan = new QuanJu();
        /// <summary>
        /// Height and width cached by UserControl_SizeChanged for the edge test in
        /// UserControl_MouseLeave; both stay 0 until the first size change.
        /// </summary>
        private double AH, AW;
        LinkWindows link = new LinkWindows();
        /// <summary>
        /// Number of input channels shown; 4 is only the start value, because UserControl_Loaded
        /// replaces it with quan.Basic.InputTDNum before any row is hidden.
        /// </summary>
        int Duannum_flag = 10;
        int TNums = 4;   // 计算通道
        public XC44Input()
        {
            InitializeComponent();
            // Set after InitializeComponent so bindings declared in the XAML resolve against quan.
            this.DataContext = quan;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Popups are closed before handing control to FlowChartTool so none stays open over
            // the next page.
            ClosePup();
            FlowChartTool.OutputClick();
        }

        private void Buttons_Click(object sender, RoutedEventArgs e)
        {
            ClosePup();
            Button bt = sender as Button;
            // Each EQ button name maps to a 0-based channel: for example input3_EQ selects tab 2
            // and sets This_TONGDAO to 2; any other name does nothing. The static channel and tab
            // are set before setTongdao and the modal ShowDialog, which blocks until the input
            // window closes.
            switch (bt.Name)
            {
                case "input1_EQ":
                    QuanJu.inputWindow.tabcontrol.SelectedIndex = 0;
                    QuanJu.This_TONGDAO = 0;
                    QuanJu.inputWindow.setTongdao();
                    QuanJu.inputWindow.ShowDialog();
                    break;
                case "input2_EQ":
                    QuanJu.inputWindow.tabcontrol.SelectedIndex = 1;
                    QuanJu.This_TONGDAO = 1;
                    QuanJu.inputWindow.setTongdao();
                    QuanJu.inputWindow.ShowDialog();
                    break;
                case "input3_EQ":
                    QuanJu.inputWindow.tabcontrol.SelectedIndex = 2;
                    QuanJu.This_TONGDAO = 2;
                    QuanJu.inputWindow.setTongdao();
                    QuanJu.inputWindow.ShowDialog();
                    break;
                case "input4_EQ":
                    QuanJu.inputWindow.tabcontrol.SelectedIndex = 3;
                    QuanJu.This_TONGDAO = 3;
                    QuanJu.inputWindow.setTongdao();
                    QuanJu.inputWindow.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// 切换通道
        /// </summary>
        public void TongDaoShow()
        {
            // Only a count of 2 is handled: rows 3 and 4 of both panels are hidden and any other
            // count leaves visibility unchanged.
            switch (TNums)
            {
                case 2:
                    Sp1TD3.Visibility = Visibility.Hidden;
                    Sp1TD4.Visibility = Visibility.Hidden;
                    Sp2TD3.Visibility = Visibility.Hidden;
                    Sp2TD4.Visibility = Visibility.Hidden;
                    break;
            }
        }

        private void delay_KeyDown(object sender, KeyEventArgs e)
        {
            // The Enter key reports as "Return", so pressing Enter in a delay field closes the
            // popups.
            if (e.Key.ToString() == "Return")
                ClosePup();
        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClosePup();
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            Point P1 = e.GetPosition(this);
            // Popups close only when the pointer leaves through a margin: within 10 px of the
            // left, above 40 px from the top, or within 20 px of the right or bottom. For example
            // with AW = 800, leaving at X = 790 closes them, while leaving at X = 400, Y = 300 of
            // a 600-high control keeps them open. Before the first size change AW and AH are 0, so
            // any leave closes them.
            if (P1.X < 10 || P1.X >= this.AW - 20 || P1.Y < 40 || P1.Y >= this.AH - 20)
            {
                ClosePup();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The link toggle starts checked when at least one input-volume link already exists.
            this.CB_showLink.IsChecked = LinkFunction.getLinkNum(LinkFunction.LinkName.link_Involume) > 0;
            // The channel count must be read before the bindings, the SMxing channel counts and
            // TongDaoShow, all of which use TNums.
            TNums = quan.Basic.InputTDNum;
            BindingSource();
            Binding_InSignal();
            this.SMxing.TD_Input = this.TNums;
            this.SMxing.TD_Output = this.TNums;
            TongDaoShow();
            // TongDaoShow trims only the two-input case: every row and output button past the unit's
            // inputs is hidden here, so 1- and 3-input units show their own inputs and no more.
            for (int i = TNums; i < 4; i++)
            {
                ((StackPanel)Sp1TD3.Parent).Children[i].Visibility = Visibility.Hidden;
                ((StackPanel)Sp2TD3.Parent).Children[i].Visibility = Visibility.Hidden;
            }
            // Mute is hidden on all four source boxes here; in the ISVN(118) case mute is still
            // bound to each box by BindingSource.
            this.source1.CollapsedSoureMute();
            this.source2.CollapsedSoureMute();
            this.source3.CollapsedSoureMute();
            this.source4.CollapsedSoureMute();
            // Without ISVN(118) the link-all toggle is hidden; with it the source boxes get the
            // "Backup" automatic label and, when the minimum gain is fixed, the volume sliders are
            // capped at 12.
            if (!Uesr.ISVN(118))
            {
                this.CB_showLink.Visibility = Visibility.Hidden;
            }
            else if (Uesr.ISVN(118))
            {
                this.source1.Str_Auto = "Backup";
                this.source2.Str_Auto = "Backup";
                this.source3.Str_Auto = "Backup";
                this.source4.Str_Auto = "Backup";
                if (MyTool.SoftwareTool.IsFixedMinGain())
                {
                    this.PL_vol1.Maximum = 12.0;
                    this.PL_vol2.Maximum = 12.0;
                    this.PL_vol3.Maximum = 12.0;
                    this.PL_vol4.Maximum = 12.0;
                }
            }

            // With LineMode 6 the third and fourth source boxes get AES3 labels "3" and "4"; other
            // modes keep their defaults.
            if (QuanJu.Basic1.LineMode == 6)
            {
                this.source3.Str_AES3 = "3";
                this.source4.Str_AES3 = "4";
            }
            // The two variant-specific steps run last, after bindings and visibility are set, so
            // their limits, hidden controls and labels apply on top of the generic setup.
            LoadDevice_G();
            //control software
            LoadIAG_Software();
        }
        private void LoadDevice_G()
        {
            // Runs only when IsFlow("G") holds: the delay limit of each channel is raised to 4000
            // and the automatic option of each source box is hidden.
            if (!Uesr.IsFlow("G")) return;
            this.in1_delayControl.Max = 4000;
            this.in2_delayControl.Max = 4000;
            this.in3_delayControl.Max = 4000;
            this.in4_delayControl.Max = 4000;
            source1.Ra_auto.Visibility = Visibility.Hidden;
            source2.Ra_auto.Visibility = Visibility.Hidden;
            source3.Ra_auto.Visibility = Visibility.Hidden;
            source4.Ra_auto.Visibility = Visibility.Hidden;
        }
        private void LoadIAG_Software()
        {
            // Channels that belong to a group get their delay toggle and EQ button disabled and a
            // lock label shown; volume and mute stay usable.
            if (!Uesr.IsIAG_Software())
            {
                return;
            }
            // The index runs 0 to 3 regardless of TNums, so grouping is checked even for channels
            // whose rows are hidden.
            for (int i = 0; i < 4; i++)
            {
                bool groupflag = MyTool.GroupTool.IsGrouped(i);
                switch (i)
                {
                    case 0:
                        if (groupflag)
                        {
                            this.input1_delay.IsEnabled = false;
                            this.input1_EQ.IsEnabled = false;
                            this.la_groupLock1.Visibility = Visibility.Visible;
                        }
                        break;
                    case 1:
                        if (groupflag)
                        {
                            this.input2_delay.IsEnabled = false;
                            this.input2_EQ.IsEnabled = false;
                            this.la_groupLock2.Visibility = Visibility.Visible;
                        }
                        break;
                    case 2:
                        if (groupflag)
                        {
                            this.input3_delay.IsEnabled = false;
                            this.input3_EQ.IsEnabled = false;
                            this.la_groupLock3.Visibility = Visibility.Visible;
                        }
                        break;
                    case 3:
                        if (groupflag)
                        {
                            this.input4_delay.IsEnabled = false;
                            this.input4_EQ.IsEnabled = false;
                            this.la_groupLock4.Visibility = Visibility.Visible;
                        }
                        break;
                }
            }
            // Sources 3 and 4 reuse the labels of sources 1 and 2, so the four boxes read AES/EBU
            // 1, 2, 1, 2.
            this.source1.setAESStr("AES/EBU 1");
            this.source2.setAESStr("AES/EBU 2");
            this.source3.setAESStr("AES/EBU 1");
            this.source4.setAESStr("AES/EBU 2");
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ClosePup();
            // The link window is closed only if it was shown and is still loaded.
            if (this.link.IsLoaded == true) this.link.Close();
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize closes the popups and refreshes the cached size so the MouseLeave margins
            // follow the new bounds.
            ClosePup();
            AH = ActualHeight;
            AW = ActualWidth;
        }
        public void BindingSource()
        {

            // Signal type is two-way with a 50 ms delay: the source is written 50 ms after the box
            // stops changing, so rapid changes push a single value to quan.
            Binding b = new Binding("ch1.SignalType");
            b.Source = quan;
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b.Delay = 50;
            source1.SetBinding(SoundSoureBox.SignalTypeProperty, b);

            Binding b1 = new Binding("ch2.SignalType");
            b1.Source = quan;
            b1.Mode = BindingMode.TwoWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b1.Delay = 50;
            source2.SetBinding(SoundSoureBox.SignalTypeProperty, b1);

            Binding b2 = new Binding("ch3.SignalType");
            b2.Source = quan;
            b2.Mode = BindingMode.TwoWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b2.Delay = 50;
            source3.SetBinding(SoundSoureBox.SignalTypeProperty, b2);

            Binding b3 = new Binding("ch4.SignalType");
            b3.Source = quan;
            b3.Mode = BindingMode.TwoWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b3.Delay = 50;
            source4.SetBinding(SoundSoureBox.SignalTypeProperty, b3);

            // Analog type and mute are bound on the source boxes only for ISVN(118); mute is bound
            // to ch*.muteInput, the same property the mute check boxes below use, so both controls
            // write one value.
            if (Uesr.ISVN(118))
            {
                Binding b_a = new Binding("ch1.AnalogType");
                b_a.Source = quan;
                b_a.Mode = BindingMode.TwoWay;
                b_a.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source1.SetBinding(SoundSoureBox.AnalogTypeProperty, b_a);

                Binding b_a1 = new Binding("ch2.AnalogType");
                b_a1.Source = quan;
                b_a1.Mode = BindingMode.TwoWay;
                b_a1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source2.SetBinding(SoundSoureBox.AnalogTypeProperty, b_a1);

                Binding b_a2 = new Binding("ch3.AnalogType");
                b_a2.Source = quan;
                b_a2.Mode = BindingMode.TwoWay;
                b_a2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source3.SetBinding(SoundSoureBox.AnalogTypeProperty, b_a2);

                Binding b_a3 = new Binding("ch4.AnalogType");
                b_a3.Source = quan;
                b_a3.Mode = BindingMode.TwoWay;
                b_a3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source4.SetBinding(SoundSoureBox.AnalogTypeProperty, b_a3);


                Binding b_m1 = new Binding("ch1.muteInput");
                b_m1.Source = quan;
                b_m1.Mode = BindingMode.TwoWay;
                b_m1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source1.SetBinding(SoundSoureBox.MuteProperty, b_m1);

                Binding b_m2 = new Binding("ch2.muteInput");
                b_m2.Source = quan;
                b_m2.Mode = BindingMode.TwoWay;
                b_m2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source2.SetBinding(SoundSoureBox.MuteProperty, b_m2);

                Binding b_m3 = new Binding("ch3.muteInput");
                b_m3.Source = quan;
                b_m3.Mode = BindingMode.TwoWay;
                b_m3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source3.SetBinding(SoundSoureBox.MuteProperty, b_m3);

                Binding b_m4 = new Binding("ch4.muteInput");
                b_m4.Source = quan;
                b_m4.Mode = BindingMode.TwoWay;
                b_m4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                source4.SetBinding(SoundSoureBox.MuteProperty, b_m4);
            }
            // Output button captions are one-way, so they follow quan.outNames and a button never
            // writes back.
            Binding bo1 = new Binding("outNames.Name1");
            bo1.Source = quan;
            bo1.Mode = BindingMode.OneWay;
            bt_out1.SetBinding(Button.ContentProperty, bo1);

            Binding bo2 = new Binding("outNames.Name2");
            bo2.Source = quan;
            bo2.Mode = BindingMode.OneWay;
            bt_out2.SetBinding(Button.ContentProperty, bo2);

            Binding bo3 = new Binding("outNames.Name3");
            bo3.Source = quan;
            bo3.Mode = BindingMode.OneWay;
            bt_out3.SetBinding(Button.ContentProperty, bo3);

            Binding bo4 = new Binding("outNames.Name4");
            bo4.Source = quan;
            bo4.Mode = BindingMode.OneWay;
            bt_out4.SetBinding(Button.ContentProperty, bo4);

            Binding bb1 = new Binding("ch1.DelayInput");
            bb1.Source = quan;
            bb1.Mode = BindingMode.TwoWay;
            bb1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bb1.Delay = 50;
            // Each delay control writes its channel's DelayInput two-way, with the same 50 ms
            // delay as the signal type.
            this.in1_delayControl.SetBinding(DelayControl.delayProperty, bb1);

            Binding bb2 = new Binding("ch2.DelayInput");
            bb2.Source = quan;
            bb2.Mode = BindingMode.TwoWay;
            bb2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bb2.Delay = 50;
            this.in2_delayControl.SetBinding(DelayControl.delayProperty, bb2);

            Binding bb3 = new Binding("ch3.DelayInput");
            bb3.Source = quan;
            bb3.Mode = BindingMode.TwoWay;
            bb3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bb3.Delay = 50;
            this.in3_delayControl.SetBinding(DelayControl.delayProperty, bb3);

            Binding bb4 = new Binding("ch4.DelayInput");
            bb4.Source = quan;
            bb4.Mode = BindingMode.TwoWay;
            bb4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bb4.Delay = 50;
            this.in4_delayControl.SetBinding(DelayControl.delayProperty, bb4);
            //音量、静音
            Slider[] vols = { PL_vol1, PL_vol2, PL_vol3, PL_vol4 };
            CheckBox[] mutes = { input1_mute, input2_mute, input3_mute, input4_mute };
            // Channel i gets the path "ch" + (i + 1), so index 0 maps to ch1 and index 3 to ch4.
            // Volume carries the 50 ms delay, while mute has none and writes on each change.
            for (int i = 0; i < 4; i++)
            {
                vols[i].SetBinding(Slider.ValueProperty, new Binding("ch" + (i + 1) + ".VolumeInput") { Source = quan, Mode = BindingMode.TwoWay, Delay = 50 });
                mutes[i].SetBinding(CheckBox.IsCheckedProperty, new Binding("ch" + (i + 1) + ".muteInput") { Source = quan, Mode = BindingMode.TwoWay });
            }

            // Enabled state and custom names are bound after the value bindings, and both are
            // one-way.
            BindingSource_IsEnabled();
            Binding_CustomName();

        }
        private void BindingSource_IsEnabled()
        {
            // One Binding description serves all four boxes; WPF creates a separate expression per
            // target, so all four boxes share the enabled state of myRankS.input_source.
            Binding b = new Binding("myRankS.input_source");
            b.Source = quan;
            b.Mode = BindingMode.OneWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            source1.SetBinding(SoundSoureBox.IsEnabledProperty, b);
            source2.SetBinding(SoundSoureBox.IsEnabledProperty, b);
            source3.SetBinding(SoundSoureBox.IsEnabledProperty, b);
            source4.SetBinding(SoundSoureBox.IsEnabledProperty, b);
        }
        private void Binding_CustomName()
        {
            // Source box names follow sourceNames one-way, one Name property per channel.
            Binding b = new Binding("sourceNames.Name1");
            b.Source = quan;
            b.Mode = BindingMode.OneWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            source1.SetBinding(SoundSoureBox.CustomNameProperty, b);

            Binding b1 = new Binding("sourceNames.Name2");
            b1.Source = quan;
            b1.Mode = BindingMode.OneWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            source2.SetBinding(SoundSoureBox.CustomNameProperty, b1);

            Binding b2 = new Binding("sourceNames.Name3");
            b2.Source = quan;
            b2.Mode = BindingMode.OneWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            source3.SetBinding(SoundSoureBox.CustomNameProperty, b2);

            Binding b3 = new Binding("sourceNames.Name4");
            b3.Source = quan;
            b3.Mode = BindingMode.OneWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            source4.SetBinding(SoundSoureBox.CustomNameProperty, b3);
        }

        private void Binding_InSignal()
        {
            // Each meter's V property is tied to its channel's SignalValue with immediate updates
            // and no delay.
            Binding ISM_1 = new Binding("ch1.SignalValue");
            ISM_1.Source = quan;
            ISM_1.Mode = BindingMode.TwoWay;
            ISM_1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISM1.SetBinding(InSignalMeter.VProperty, ISM_1);

            Binding ISM_2 = new Binding("ch2.SignalValue");
            ISM_2.Source = quan;
            ISM_2.Mode = BindingMode.TwoWay;
            ISM_2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISM2.SetBinding(InSignalMeter.VProperty, ISM_2);

            Binding ISM_3 = new Binding("ch3.SignalValue");
            ISM_3.Source = quan;
            ISM_3.Mode = BindingMode.TwoWay;
            ISM_3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISM3.SetBinding(InSignalMeter.VProperty, ISM_3);

            Binding ISM_4 = new Binding("ch4.SignalValue");
            ISM_4.Source = quan;
            ISM_4.Mode = BindingMode.TwoWay;
            ISM_4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ISM4.SetBinding(InSignalMeter.VProperty, ISM_4);
        }

        private void ClearPClick(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The clicked toggle's state is saved before ClosePup unchecks every popup toggle and
            // is restored afterwards, so clicking one popup closes the others and leaves the
            // clicked one as the user set it.
            Boolean flag = (Boolean)cb.IsChecked;
            ClosePup();
            cb.IsChecked = flag;

        }
        #region volume_changed
        private void volume_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Slider s = sender as Slider;
            // Step is 0.1 above -20 and 1.0 at or below it. Delta / 120 is integer division, so
            // one wheel notch of 120 moves one step: -10 becomes -9.9, while -30 becomes -29.
            double step = 1;
            if (s.Value > -20)
            {
                step = 0.1;
            }
            else
            {
                step = 1.0;
            }
            double v = s.Value + e.Delta / 120 * step;
            // The result is clamped to the slider's range, so a step past Minimum or Maximum stops
            // at that limit.
            if (v < s.Minimum)
            {
                v = s.Minimum;
            }
            if (v > s.Maximum)
            {
                v = s.Maximum;
            }
            s.Value = v;
        }

        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Double> e)
        {
            Slider s = sender as Slider;
            // Tick spacing follows the same -20 threshold as the wheel step: 0.1 above it and 1 at
            // or below it.
            if (s.Value > -20)
            {
                s.TickFrequency = 0.1;
                s.TickFrequency = 0.1;
            }
            else
            {
                s.TickFrequency = 1;
                s.TickFrequency = 1;
            }

            Double v = s.Value;
            v = Math.Abs(v);
            // Multiplying the absolute value by 100 and taking the remainder by 10 isolates the
            // hundredths digit; for -9.87 that gives 7, so the value is rounded to -9.9. Setting
            // Value raises ValueChanged again with the rounded value.
            v = v * 100 % 10;
            if (v > 0)
            {
                s.Value = Math.Round(s.Value, 1);
            }
        }
        #endregion
        public void ClosePup()
        {
            // Unchecks the volume and delay toggles of all four channels; the handlers above call
            // this first so opening one popup or leaving the page closes the rest.
            this.input1_vol.IsChecked = false;
            this.input2_vol.IsChecked = false;
            this.input3_vol.IsChecked = false;
            this.input4_vol.IsChecked = false;

            this.input1_delay.IsChecked = false;
            this.input2_delay.IsChecked = false;
            this.input3_delay.IsChecked = false;
            this.input4_delay.IsChecked = false;
        }
        #region link
        private void Link_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            bool c = (bool)cb.IsChecked;
            // Only checking asks for confirmation; when the dialog is declined the check box is
            // reverted and no link change is made, while unchecking removes the links without
            // asking.
            if (c)
            {
                bool flag = MainWindow.Show_isokWindow((string)this.FindResource("tip_LinkAll_vol"));
                if (!flag)
                {
                    cb.IsChecked = !c;
                    return;
                }
            }
            // The check box state decides whether the input volumes of all channels are linked or
            // unlinked.
            LinkFunction.setLinkAll_InVol(c);
        }
        #endregion
        private void Buttons_DEQClick(object sender, RoutedEventArgs e)
        {
            ClosePup();
            Button bt = sender as Button;
            // DEQ channels are 1-based, unlike the 0-based EQ index above; an unmatched button
            // name falls back to channel 1.
            int idx = 1;
            switch (bt.Name)
            {
                case "input1_DEQ":
                    idx = 1;
                    break;
                case "input2_DEQ":
                    idx = 2;
                    break;
                case "input3_DEQ":
                    idx = 3;
                    break;
                case "input4_DEQ":
                    idx = 4;
                    break;
            }
            // A new FrameWindow is created on each click and handed the 1-based channel.
            FrameWindow fr = new FrameWindow();
            fr.ShowDEQ_IAG(idx);
        }
    }
}
