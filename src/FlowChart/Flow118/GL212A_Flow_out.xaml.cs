/*
 * Drives a four-output flow-chart panel whose controls are data-bound to one QuanJu instance
 * created per control. On Loaded it reads the input and output channel counts, binds the delay,
 * gain, mute, phase, noise and name controls to the ch_out1 to ch_out4 and outNames paths, then
 * hides or rearranges parts of the layout to fit those counts. Buttons open modal FIR, EQ and
 * limiter windows for a channel, and the delay and gain toggles and four noise popups behave as a
 * group: ClosePup shuts them all, and the handlers reopen only the one clicked. Subclasses can
 * override showOutEQ to send output EQ to a different window.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace 上位机控制程序1.FlowChart.Flow118
{
    /// <summary>
    /// GL212A_Flow_out.xaml 的交互逻辑
    /// </summary>
    public partial class GL212A_Flow_out : UserControl
    {
        /// <summary>
        /// Binding source and DataContext for the whole control; every binding below uses this
        /// instance, not a shared one.
        /// </summary>
        QuanJu quan = new QuanJu();
        private double AH;//控件的实际高度
        private double AW;//控件的实际宽度

        /// <summary>
        /// Both counts default to 4 so all channels stay visible until UserControl_Loaded replaces
        /// them with the QuanJu values.
        /// </summary>
        private int InTD = 4;
        private int OutTD = 4;

        public GL212A_Flow_out()
        {
            InitializeComponent();
            this.DataContext = quan;
            InitNoiseGate();
        }


        /// <summary>
        /// Resets every popup state: unchecks the delay and gain toggles of all four outputs and
        /// closes all four noise popups. Most handlers call it first so that at most one of these
        /// stays open.
        /// </summary>
        public void ClosePup()
        {
            out1_delay.IsChecked = false;
            out1_Gain.IsChecked = false;
            out2_delay.IsChecked = false;
            out2_Gain.IsChecked = false;
            out3_delay.IsChecked = false;
            out3_Gain.IsChecked = false;
            out4_delay.IsChecked = false;
            out4_Gain.IsChecked = false;
            Popup_Noise1.IsOpen = false; Popup_Noise2.IsOpen = false; Popup_Noise3.IsOpen = false; Popup_Noise4.IsOpen = false;
        }

        //上按钮点击
        private void Buttons_Click(object sender, RoutedEventArgs e)
        {
            ClosePup();
            Button bt = sender as Button;
            // Dispatches on the button's XAML name. FIR windows take a 0-based channel in TD,
            // while showLimiter takes a 1-based number, so output 1 is TD 0 but showLimiter(1).
            switch (bt.Name)
            {
                case "input1_FIR":
                    MyWindows.Window_FIR fir1 = new MyWindows.Window_FIR();
                    fir1.TD = 0;
                    fir1.ShowDialog();
                    break;
                case "out1_EQ":
                    // If the subclass hook returns true it has already shown its own window, so
                    // the shared outputWindow10 is skipped.
                    if (showOutEQ(0)) { break; }
                    // outputWindow10 is a single shared window, so its title, tab,
                    // QuanJu.This_TONGDAO and setTongdao must all be set before ShowDialog, which
                    // blocks until the window closes.
                    QuanJu.outputWindow10.T_name.SetResourceReference(TextBlock.TextProperty, "out1");
                    QuanJu.outputWindow10.tabcontrol.SelectedIndex = 0;
                    // Of the four EQ cases, this one alone reruns out_tongdao1's Loaded handler
                    // before showing the window.
                    QuanJu.outputWindow10.out_tongdao1.UserControl_Loaded(null, null);
                    QuanJu.This_TONGDAO = 0;
                    QuanJu.outputWindow10.setTongdao();
                    QuanJu.outputWindow10.ShowDialog();
                    break;
                case "out1_limiter":
                    MyWindows1.LimiterWindow liw = new MyWindows1.LimiterWindow();
                    liw.showLimiter(1);
                    break;
                case "input2_FIR":
                    MyWindows.Window_FIR fir2 = new MyWindows.Window_FIR();
                    fir2.TD = 1;
                    fir2.ShowDialog();
                    break;
                case "out2_EQ":
                    if (showOutEQ(1)) { break; }
                    QuanJu.outputWindow10.T_name.SetResourceReference(TextBlock.TextProperty, "out2");
                    QuanJu.outputWindow10.tabcontrol.SelectedIndex = 1;
                    QuanJu.This_TONGDAO = 1;
                    QuanJu.outputWindow10.setTongdao();
                    QuanJu.outputWindow10.ShowDialog();
                    break;
                case "out2_limiter":
                    MyWindows1.LimiterWindow li2 = new MyWindows1.LimiterWindow();
                    li2.showLimiter(2);
                    break;
                case "input3_FIR":
                    MyWindows.Window_FIR fir3 = new MyWindows.Window_FIR();
                    fir3.TD = 2;
                    fir3.ShowDialog();
                    break;
                case "out3_EQ":
                    if (showOutEQ(2)) { break; }
                    QuanJu.outputWindow10.T_name.SetResourceReference(TextBlock.TextProperty, "out3");
                    QuanJu.outputWindow10.tabcontrol.SelectedIndex = 2;
                    QuanJu.This_TONGDAO = 2;
                    QuanJu.outputWindow10.setTongdao();
                    QuanJu.outputWindow10.ShowDialog();
                    break;
                case "out3_limiter":
                    MyWindows1.LimiterWindow li3 = new MyWindows1.LimiterWindow();
                    li3.showLimiter(3);
                    break;
                case "input4_FIR":
                    MyWindows.Window_FIR fir4 = new MyWindows.Window_FIR();
                    fir4.TD = 3;
                    fir4.ShowDialog();
                    break;
                case "out4_EQ":
                    if (showOutEQ(3)) { break; }
                    QuanJu.outputWindow10.T_name.SetResourceReference(TextBlock.TextProperty, "out4");
                    QuanJu.outputWindow10.tabcontrol.SelectedIndex = 3;
                    QuanJu.This_TONGDAO = 3;
                    QuanJu.outputWindow10.setTongdao();
                    QuanJu.outputWindow10.ShowDialog();
                    break;
                case "out4_limiter":
                    MyWindows1.LimiterWindow li4 = new MyWindows1.LimiterWindow();
                    li4.showLimiter(4);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 打开输出EQ窗口，td从0开始。返回false时打开10段的 QuanJu.outputWindow10（由 RD_All.Output10_eq 填入）；
        /// 输出EQ由别的窗口接收的机型在子类中打开那个窗口并返回true
        /// </summary>
        protected virtual bool showOutEQ(int td)
        {
            return false;
        }

        /// <summary>
        /// Wheel steps are finer near the top of the range: 0.1 above -20, 1 at or below. Example:
        /// at -10 one notch up (Delta 120) gives -10 + 1 * 0.1 = -9.9; at -30 one notch down gives
        /// -31. The result is clamped to the slider's Minimum and Maximum before assignment.
        /// </summary>
        private void gain_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Slider s = sender as Slider;
            double step = 1;
            if (s.Value > -20)
            {
                step = 0.1;
            }
            else
            {
                step = 1;
            }
            double value = s.Value + (e.Delta / 120) * step;
            if (value < s.Minimum)
            {
                value = s.Minimum;
            }
            if (value > s.Maximum)
            {
                value = s.Maximum;
            }
            s.Value = value;
        }

        /// <summary>
        /// Rounds each new value to one decimal place, so repeated 0.1 steps cannot drift into
        /// values like -9.899999. Setting Value here raises ValueChanged again, but the value is
        /// already rounded, so the second pass leaves it unchanged.
        /// </summary>
        private void gain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider ss = sender as Slider;
            ss.Value = Math.Round(ss.Value, 1);
        }


        /// <summary>
        /// Depends on InTD and OutTD having been set, which UserControl_Loaded does before calling
        /// it.
        /// </summary>
        public void TongDaoShow()
        {
            #region  输出通道显示
            // Collapses input labels and output rows above the actual counts; e.g. InTD 2
            // collapses In3 and In4, OutTD 3 collapses flow_SP4 only.
            if (InTD < 4)
            {
                lable_In4.Visibility = Visibility.Collapsed;
            }
            if (InTD < 3)
            {
                lable_In3.Visibility = Visibility.Collapsed;
            }
            if (InTD < 2)
            {
                lable_In2.Visibility = Visibility.Collapsed;
            }
            if (OutTD < 3)
            {
                flow_SP3.Visibility = Visibility.Collapsed;
            }
            if (OutTD < 2)
            {
                flow_SP2.Visibility = Visibility.Collapsed;
            }
            if (OutTD < 4)
            {
                flow_SP4.Visibility = Visibility.Collapsed;
            }
            #endregion

            // With a single input, one merge border joins all outputs: its height is 100 per gap
            // between outputs, e.g. OutTD 3 gives 200, and OutTD 4 is also fixed at 200 with the
            // fourth output drawn through boderLine34.
            if (InTD == 1)
            {
                lable_In1.SetResourceReference(ContentProperty, "input");
                if (OutTD == 4)
                {
                    boder_merge.Height = 200;
                    flow_SP4_1.Visibility = Visibility.Collapsed;
                    out4_arrow.Width = 40;
                    boderLine34.Visibility = Visibility.Visible;
                    lable_In1.Margin = new Thickness(0, 100, 0, 0);
                }
                else
                {
                    boder_merge.Height = 100 * (OutTD - 1);
                    inLable_SP.VerticalAlignment = VerticalAlignment.Center;
                    inLable_SP.Margin = new Thickness(0);
                }
                // Tags label each output's band by position; with two outputs the order is SUB
                // then Full unless Uesr.IsFlow("q") swaps it.
                switch (OutTD)
                {
                    case 4:
                        bt_out1.Tag = "HF";
                        bt_out2.Tag = "MF";
                        bt_out3.Tag = "SUB";
                        bt_out4.Tag = "SUB";
                        break;
                    case 3:
                        bt_out1.Tag = "HF";
                        bt_out2.Tag = "MF";
                        bt_out3.Tag = "SUB";
                        break;
                    case 2:
                        bt_out1.Tag = "SUB";
                        bt_out2.Tag = "Full";

                        if (Uesr.IsFlow("q"))
                        {
                            bt_out1.Tag = "Full";
                            bt_out2.Tag = "SUB";
                        }
                        break;
                    case 1:
                        bt_out1.Tag = "SUB";
                        break;
                    default:
                        break;
                }
            }
            else if (InTD == 2 && OutTD == 3)
            {
                // With OutTD fixed at 3 these give a merge height of 100, an In1 top margin of 50
                // and an In2 top margin of 90.
                boder_merge.Height = 100 * (OutTD - 2);
                lable_In1.Margin = new Thickness(0, 50 * (OutTD - 2), 0, 0);
                lable_In2.Margin = new Thickness(0, 40 + 50 * (OutTD - 2), 0, 0);
                bt_out1.Tag = "HF";
                bt_out2.Tag = "MF";
                bt_out3.Tag = "SUB";
            }
            else if (InTD == 2 && OutTD == 4)
            {
                // Re-shows In3 and In4, which the InTD < 4 and InTD < 3 checks above collapsed for
                // two inputs.
                lable_In3.Visibility = Visibility.Visible;
                lable_In4.Visibility = Visibility.Visible;
            }
            // Runs last so its model-specific changes override the generic layout above.
            setSR_CV318_218();
        }

        /// <summary>
        /// Applies only to a one-input, one-output setup and matches the model string exactly; both
        /// models hide the normal output button and arrow and show sp_SUB, and CV-218 additionally
        /// hides bt_out_sub3.
        /// </summary>
        private void setSR_CV318_218()
        {
            if (quan.Basic.InputTDNum == 1 && quan.Basic.OutTDNum == 1)
            {
                if (quan.Basic.Model == "CV-318")
                {
                    sp_SUB.Visibility = Visibility.Visible;
                    bt_out1.Visibility = Visibility.Hidden;
                    flow_SP1.Height = 200;
                    la_out1_arrow.Visibility = Visibility.Hidden;
                }
                else if (quan.Basic.Model == "CV-218")
                {
                    bt_out1.Visibility = Visibility.Hidden;
                    sp_SUB.Visibility = Visibility.Visible;
                    bt_out_sub3.Visibility = Visibility.Hidden;
                    flow_SP1.Height = 200;
                    la_out1_arrow.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Creates all code-side bindings against quan; it reads nothing from InTD or OutTD, so all
        /// four channels are bound regardless of how many are shown.
        /// </summary>
        private void Bindings()
        {
            // The 50 ms Delay holds back the write to the source until the delay value has been
            // still for that long, so dragging does not push every intermediate value.
            Binding b1 = new Binding("ch_out1.DelayOut") { Source = quan, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Delay = 50 };
            out1_delayControl.SetBinding(MyControls1.DelayControl.delayProperty, b1);

            Binding b2 = new Binding("ch_out2.DelayOut") { Source = quan, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Delay = 50 };
            out2_delayControl.SetBinding(MyControls1.DelayControl.delayProperty, b2);

            Binding b3 = new Binding("ch_out3.DelayOut") { Source = quan, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Delay = 50 };
            out3_delayControl.SetBinding(MyControls1.DelayControl.delayProperty, b3);

            Binding b4 = new Binding("ch_out4.DelayOut") { Source = quan, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Delay = 50 };
            out4_delayControl.SetBinding(MyControls1.DelayControl.delayProperty, b4);

            // The enabled state of outputs 2 and 4 follows bridgeOut of outputs 1 and 3 through
            // the contrary_bool converter.
            Binding b5 = new Binding("ch_out1.bridgeOut") { Source = quan, Mode = BindingMode.OneWay, Converter = new contrary_bool() };
            flow_SP2.SetBinding(IsEnabledProperty, b5);

            Binding b6 = new Binding("ch_out3.bridgeOut") { Source = quan, Mode = BindingMode.OneWay, Converter = new contrary_bool() };
            flow_SP4.SetBinding(IsEnabledProperty, b6);
            Binding bt1 = new Binding("outNames.Name1") { Source = quan, Mode = BindingMode.OneWay };
            bt_out1.SetBinding(ContentProperty, bt1);
            Binding bt2 = new Binding("outNames.Name2") { Source = quan, Mode = BindingMode.OneWay };
            bt_out2.SetBinding(ContentProperty, bt2);
            Binding bt3 = new Binding("outNames.Name3") { Source = quan, Mode = BindingMode.OneWay };
            bt_out3.SetBinding(ContentProperty, bt3);
            Binding bt4 = new Binding("outNames.Name4") { Source = quan, Mode = BindingMode.OneWay };
            bt_out4.SetBinding(ContentProperty, bt4);
            //增益、静音、相位、噪声门开关
            Slider[] gains = { PL_gain1, PL_gain2, PL_gain3, PL_gain4 };
            CheckBox[] mutes = { out1_mute, out2_mute, out3_mute, out4_mute };
            CheckBox[] phases = { out1_Pr, out2_Pr, out3_Pr, out4_Pr };
            CheckBox[] noises = { out1_noise, out2_noise, out3_noise, out4_noise };
            for (int i = 0; i < 4; i++)
            {
                // Paths are built from the loop index, so index 0 binds to ch_out1 and index 3 to
                // ch_out4; the arrays must list controls in channel order.
                gains[i].SetBinding(Slider.ValueProperty, new Binding("ch_out" + (i + 1) + ".VolumeOut") { Source = quan, Mode = BindingMode.TwoWay, Delay = 50 });
                mutes[i].SetBinding(CheckBox.IsCheckedProperty, new Binding("ch_out" + (i + 1) + ".muteOut") { Source = quan, Mode = BindingMode.TwoWay });
                phases[i].SetBinding(CheckBox.IsCheckedProperty, new Binding("ch_out" + (i + 1) + ".Polarity") { Source = quan, Mode = BindingMode.TwoWay });
                noises[i].SetBinding(CheckBox.IsCheckedProperty, new Binding("ch_out" + (i + 1) + ".NoiseSwitch") { Source = quan, Mode = BindingMode.TwoWay });
            }
        }

        //点击流程图空白
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClosePup();
            
        }

        /// <summary>
        /// Closes the popups only if the pointer leaves outside an inner band of 10 px left, 40 px
        /// top and 20 px right and bottom. AW and AH come from UserControl_SizeChanged; before that
        /// they are 0 and any exit position closes them.
        /// </summary>
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            var p = e.GetPosition(this);
            if (p.X >= 10 && p.X < AW - 20 && p.Y >= 40 && p.Y < AH - 20)
            {

            }
            else
            {
                ClosePup();
            }
        }

        //全局初始化
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Counts must be read before TongDaoShow, which uses them to choose the layout.
            InTD = quan.Basic.InputTDNum;
            OutTD = quan.Basic.OutTDNum;

            Bindings();
            TongDaoShow();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ClosePup();
        }

        //延时和GAIN
        private void ClearPClick(object sender, RoutedEventArgs e)
        {
            CheckBox a = sender as CheckBox;
            var ck = a.IsChecked.Value;
            ClosePup();
            a.IsChecked = ck;
        }

        /// <summary>
        /// Binds one limiter button's IsEnabled, chosen by a 0-based index, to myRankS.out_limiter;
        /// indexes outside 0 to 3 bind nothing.
        /// </summary>
        private void Binding_IsEnabled1(int num)
        {
            Binding bd = new Binding("myRankS.out_limiter") { Source = quan, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            switch (num)
            {
                case 0:
                    out1_limiter.SetBinding(IsEnabledProperty, bd);
                    break;
                case 1:
                    out2_limiter.SetBinding(IsEnabledProperty, bd);
                    break;
                case 2:
                    out3_limiter.SetBinding(IsEnabledProperty, bd);
                    break;
                case 3:
                    out4_limiter.SetBinding(IsEnabledProperty, bd);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Caches the size for the bounds test in UserControl_MouseLeave.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AH = this.ActualHeight;
            AW = this.ActualWidth;
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            ClosePup();
        }

        /// <summary>
        /// Shows the OEQ_cpcr_tip resource text; FindResource throws if the key cannot be found.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ClosePup();
            MainWindow.TipMessage(1, (string)FindResource("OEQ_cpcr_tip"));
        }

        /// <summary>
        /// Marking the event handled keeps it from bubbling on to UserControl_MouseDown, which
        /// would otherwise run ClosePup a second time.
        /// </summary>
        private void InputDown(object sender, MouseButtonEventArgs e)
        {
            ClosePup();
            FileTools.FlowChartTool.InputClick();
            e.Handled = true;
        }

        //噪声门
        private void InitNoiseGate()
        {
            if (!(Uesr.IsWELLATRA_Software() || Uesr.IsYW_Software()))
            {
                return;
            }
            setBindingNoise(0);
            setBindingNoise(1);
            setBindingNoise(2);
            setBindingNoise(3);
        }

        /// <summary>
        /// Pairs each output's noise check box with its threshold box by 0-based index; an index
        /// outside 0 to 3 returns without binding.
        /// </summary>
        private void setBindingNoise(int index)
        {
            CheckBox cb = null;
            上位机控制程序1.Page.NumericBox nb = null;

            switch (index)
            {
                case 0:
                    cb = out1_noise;
                    nb = nb_Nouse1;
                    break;
                case 1:
                    cb = out2_noise;
                    nb = nb_Nouse2;
                    break;
                case 2:
                    cb = out3_noise;
                    nb = nb_Nouse3;
                    break;
                case 3:
                    cb = out4_noise;
                    nb = nb_Nouse4;
                    break;
                default:
                    return;
            }
            Binding b1 = new Binding("ch_out" + (index + 1) + ".NoiseSwitch") { Source = quan, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };//开关
            Binding b2 = new Binding("ch_out" + (index + 1) + ".NoiseGate") { Source = quan, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };//门限
            // The check box Tag shows the switch and threshold together as text produced by
            // DisplayNoiseStr.
            MultiBinding b3 = new MultiBinding() { Converter = new DisplayNoiseStr() };
            b3.Bindings.Add(b1);
            b3.Bindings.Add(b2);
            cb.SetBinding(TagProperty, b3);

            Binding b4 = new Binding("ch_out" + (index + 1) + ".NoiseGate") { Source = quan, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Delay = 50 };
            nb.SetBinding(上位机控制程序1.Page.NumericBox.numberProperty, b4);

            // Attaching in PreviewMouseDown lets the handler act before the check box reacts to
            // the press.
            cb.PreviewMouseDown += new MouseButtonEventHandler(Noise_PreviewMouseDown);
        }

        private void Noise_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // The popups' states are read before ClosePup, so the clicked box can close its own.
            bool[] open = { Popup_Noise1.IsOpen, Popup_Noise2.IsOpen, Popup_Noise3.IsOpen, Popup_Noise4.IsOpen };
            // ClosePup only touches popups and toggles, so the IsOpen values saved just before are
            // still what the toggle below needs.
            ClosePup();
            switch (cb.Name)
            {
                case "out1_noise":
                    // Inverting the saved state lets a second click on the same box close its
                    // popup, while a click on another box opens that box's popup and leaves the
                    // others shut.
                    Popup_Noise1.IsOpen = !open[0];
                    break;
                case "out2_noise":
                    Popup_Noise2.IsOpen = !open[1];
                    break;
                case "out3_noise":
                    Popup_Noise3.IsOpen = !open[2];
                    break;
                case "out4_noise":
                    Popup_Noise4.IsOpen = !open[3];
                    break;                
                default:
                    break;
            }
            // Marks the press handled so it goes no further as an ordinary press on the check box;
            // its checked state is changed through the bindings rather than by this click.
            e.Handled = true;
        }

        /// <summary>
        /// Formats the noise switch and threshold for display only; ConvertBack returns null, so it
        /// is meant for one-way use.
        /// </summary>
        private class DisplayNoiseStr : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                // Returns plain "OFF" unless exactly the two bound values arrive.
                if (values == null || values.Length != 2)
                {
                    return "OFF";
                }
                // Expects the switch as a bool and the threshold as an int, in the order the
                // bindings were added. Example: true and -60 give "ON -60", false and -60 give
                // "OFF -60".
                bool onff = (bool)values[0];
                int gate = (int)values[1];
                if (onff)
                {
                    return "ON " + gate;
                }
                else
                {
                    return "OFF " + gate;
                }
            }
            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                return null;
            }
        }
    }
}
