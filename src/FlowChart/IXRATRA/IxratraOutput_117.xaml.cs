/*
 * Code-behind for a WPF panel that shows up to four output channels of a flow chart. It binds each
 * channel's delay, gain, mute, polarity, noise gate, bridge flag and name to a QuanJu instance,
 * and its buttons open FIR, EQ and limiter dialogs. On load it reads the channel count and maximum
 * gain from that instance, builds the bindings, removes the rows and controls of unused channels,
 * and hides controls according to checks on Uesr. The CPCR radio buttons and the two bridge boxes
 * enable or disable the limiter buttons and the 1-2 and 3-4 bridge pairs, and a bridge change can
 * rescale limiter values. Most interactions first call ClosePup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using 上位机控制程序1.FileTools;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.MyWindows;
using 上位机控制程序1.Variable;
using System.Windows.Input;
using System.Windows.Data;
using 上位机控制程序1.MyWindows1;
using 上位机控制程序1.MyControls1;

namespace 上位机控制程序1.FlowChart.IXRATRA
{
    /// <summary>
    /// IxratraOutput_117.xaml 的交互逻辑
    /// </summary>
    public partial class IxratraOutput_117 : UserControl
    {
        /// <summary>
        /// Per-control QuanJu instance that serves as both the DataContext and the explicit Source
        /// of every binding created in code, so XAML bindings and code bindings read the same
        /// object.
        /// </summary>
        QuanJu quan = new QuanJu();
        public IxratraOutput_117()
        {
            InitializeComponent();
            #region//加载数据
            this.DataContext = quan;
            #endregion
            
        }
        /// <summary>
        /// Unchecks the delay, gain and CPCR toggles of all four outputs, twelve controls in total.
        /// Clicks, mouse-down, mouse-leave and unload call it so that none of them stays checked
        /// after the user moves on.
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

            out1_CPCR.IsChecked = false;
            out2_CPCR.IsChecked = false;
            out3_CPCR.IsChecked = false;
            out4_CPCR.IsChecked = false;
        }
        /// <summary>
        /// Dispatches on the clicked button's Name, so a renamed button in the XAML silently falls
        /// into default and does nothing. FIR and EQ use 0-based channel indexes (0 to 3), while
        /// showLimiter receives 1-based numbers (1 to 4).
        /// </summary>
        private void Buttons_Click(object sender, RoutedEventArgs e)
        {
            // Runs before the dialog opens so that no toggle is left checked behind the modal
            // window.
            ClosePup();
            Button b = sender as Button;
            switch (b.Name)
            {
                case "input1_FIR":
                    Window_FIR fir = new Window_FIR();
                    fir.TD = 0;
                    fir.ShowDialog();
                    break;
                case "out1_EQ":
                    // A subclass can take over the EQ by returning true, which skips the shared
                    // ten-band window below entirely.
                    if (showOutEQ(0)) { break; }
                    // The title is set through a resource reference, so it follows the resource
                    // key "out1" and updates if the resource dictionary changes.
                    QuanJu.outputWindow10.T_name.SetResourceReference(TextBlock.TextProperty, "out1");
                    QuanJu.outputWindow10.tabcontrol.SelectedIndex = 0;
                    // Only this branch calls out_tongdao1.UserControl_Loaded directly with null
                    // arguments before the window is shown; the other three EQ branches go
                    // straight to setting the channel.
                    QuanJu.outputWindow10.out_tongdao1.UserControl_Loaded(null, null);

                    // QuanJu.This_TONGDAO must be assigned before setTongdao, which runs right
                    // after it on the shared window.
                    QuanJu.This_TONGDAO = 0;
                    QuanJu.outputWindow10.setTongdao();
                    QuanJu.outputWindow10.ShowDialog();
                    break;
                case "out1_limiter":
                    // The WELLATRA software check chooses the XC44 limiter window; otherwise the
                    // generic LimiterWindow is used. The same choice repeats for every output.
                    if (Uesr.IsWELLATRA_Software())
                    {
                        new LimiterWindow_XC44().showLimiter(1);
                    }
                    else
                    {
                        new LimiterWindow().showLimiter(1);
                    }
                    break;
                case "input2_FIR":
                    Window_FIR fir1 = new Window_FIR();
                    fir1.TD = 1;
                    fir1.ShowDialog();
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
                    if (Uesr.IsWELLATRA_Software())
                    {
                        new LimiterWindow_XC44().showLimiter(2);
                    }
                    else
                    {
                        new LimiterWindow().showLimiter(2);
                    }
                    break;
                case "input3_FIR":
                    Window_FIR fir2 = new Window_FIR();
                    fir2.TD = 2;
                    fir2.ShowDialog();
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
                    if (Uesr.IsWELLATRA_Software())
                    {
                        new LimiterWindow_XC44().showLimiter(3);
                    }
                    else
                    {
                        new LimiterWindow().showLimiter(3);
                    }
                    break;
                case "input4_FIR":
                    Window_FIR fir3 = new Window_FIR();
                    fir3.TD = 3;
                    fir3.ShowDialog();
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
                    if (Uesr.IsWELLATRA_Software())
                    {
                        new LimiterWindow_XC44().showLimiter(4);
                    }
                    else
                    {
                        new LimiterWindow().showLimiter(4);
                    }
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
        #region Slider配置
        /// <summary>
        /// Wheel step is 0.1 while the value is above -20 and 1 at or below it. Delta / 120 is
        /// integer division, so a wheel delta smaller than 120 moves nothing. For example, -10 with
        /// Delta 120 gives -9.9, and -25 with Delta -240 gives -27.
        /// </summary>
        private void gain_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Slider sl = (sender as Slider);
            double sw = 1;
            if (sl.Value > -20)
            {
                sw = 0.1;
            }
            else
            {
                sw = 1;
            }
            double sv = sl.Value + (e.Delta / 120) * (sw);
            // The result is clamped to the slider's own Minimum and Maximum before it is written,
            // because the raw sum can leave that range.
            if (sv < sl.Minimum)
            {
                sv = sl.Minimum;
            }
            if (sv > sl.Maximum)
            {
                sv = sl.Maximum;
            }
            sl.Value = sv;
        }
        private void gain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider sl = (sender as Slider);
            // Assigning Value inside ValueChanged raises the event again. This settles after one
            // extra pass because rounding an already rounded value gives the same number.
            sl.Value = Math.Round(sl.Value, 1);
        }


        /// <summary>
        /// Same stepping and clamping as gain_MouseWheel, kept as a separate handler for the volume
        /// sliders.
        /// </summary>
        private void volume_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Slider sl = (sender as Slider);
            double sw = 1;
            if (sl.Value > -20)
            {
                sw = 0.1;
            }
            else
            {
                sw = 1;
            }
            double sv = sl.Value + (e.Delta / 120) * (sw);
            if (sv < sl.Minimum)
            {
                sv = sl.Minimum;
            }
            if (sv > sl.Maximum)
            {
                sv = sl.Maximum;
            }
            sl.Value = sv;
        }
        private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider sl = (sender as Slider);
            // The tick spacing switches at the same -20 threshold as the wheel step, so dragging
            // snaps to 0.1 above -20 and to whole units at or below it.
            if (sl.Value > -20)
            {
                sl.TickFrequency = 0.1;
                sl.TickFrequency = 0.1;
            }
            else
            {
                sl.TickFrequency = 1;
                sl.TickFrequency = 1;
            }
            double a = sl.Value;
            a = Math.Abs(a);
            // Takes the second decimal digit of the absolute value; for example, -5.27 gives 527 %
            // 10 = 7, which is non-zero, so the value is rounded to -5.3. A value already at one
            // decimal gives 0 and is left untouched, apart from floating-point residue.
            a = (a * 100) % 10;
            if (a > 0)
            {
                sl.Value = Math.Round(sl.Value, 1);
            }
        }
        #endregion
        private void delay_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private int Duannum_flag = 10;
        /// <summary>
        /// Number of output channels to show. It starts at 4 and is replaced by quan.Basic.OutTDNum
        /// in UserControl_Loaded before TongDaoShow runs.
        /// </summary>
        private int TNums = 4;
        /// <summary>
        /// Shrinks the layout to TNums channels and then disables CPCR choices the device's maximum
        /// gain cannot support. It must run after TNums is set, and it removes elements from the
        /// visual tree rather than hiding them.
        /// </summary>
        public void TongDaoShow()
        {
            int N = this.TNums;
            // Each pass removes row 0, so Count - N rows go in total. With 4 rows and N = 2, two
            // rows are removed from both out_flow and grid_arrow1.
            for (int i = out_flow.RowDefinitions.Count - 1; i >= N; i--)
            {
                out_flow.RowDefinitions.RemoveAt(0);
                this.grid_arrow1.RowDefinitions.RemoveAt(0);
            }
            // The blocks run from channel 4 down to channel 2, so grid_arrow1.RemoveAt(3), then
            // (2), then (1) always target an index that still exists. The Children.Count guards
            // keep a repeated call from removing more.
            if (N <= 3 && out_flow.Children.Count > 3)
            {
                inLable_SP.Children.Remove(border_in4);
                outLable_SP.Children.Remove(bt_out4);

                out_flow.Children.Remove(flow_SP4);
                this.grid_arrow1.Children.RemoveAt(3);
            }
            if (N <= 2 && out_flow.Children.Count > 2)
            {
                inLable_SP.Children.Remove(border_in3);
                outLable_SP.Children.Remove(bt_out3);

                out_flow.Children.Remove(flow_SP3);
                this.grid_arrow1.Children.RemoveAt(2);
                bridge_SP.Children.Remove(bridge34);
            }
            if (N <= 1 && out_flow.Children.Count > 1)
            {
                this.grid_arrow1.Children.RemoveAt(1);

                inLable_SP.Children.Remove(border_in2);
                outLable_SP.Children.Remove(bt_out2);
                out_flow.Children.Remove(flow_SP2);

                // With a single channel there is no pair left to bridge, so the bridge panel, the
                // first outline and the link box are hidden.
                this.bridge_SP.Visibility = Visibility.Hidden;
                this.outline1.Visibility = Visibility.Hidden;
                CB_showLink.Visibility = Visibility.Hidden;
            }
            double maxGain = quan.Basic.MaxGain;
            // Threshold example: MaxGain 38 disables only the RB3 buttons, and MaxGain 36 disables
            // both RB3 and RB2 on all four channels.
            if (maxGain <= 39)
            {
                cpcr1_RB3.IsEnabled = false;
                cpcr2_RB3.IsEnabled = false;
                cpcr3_RB3.IsEnabled = false;
                cpcr4_RB3.IsEnabled = false;
            }
            if (maxGain < 37)
            {
                cpcr1_RB2.IsEnabled = false;
                cpcr2_RB2.IsEnabled = false;
                cpcr3_RB2.IsEnabled = false;
                cpcr4_RB2.IsEnabled = false;
            }
        }
        /// <summary>
        /// Creates the code-side bindings, all with quan as Source. The 50 ms Delay on the delay
        /// and volume bindings limits how often the source is written while the user is still
        /// dragging or typing.
        /// </summary>
        private void Bindings()
        {
            Binding bind_out1 = new Binding("ch_out1.DelayOut");
            bind_out1.Source = quan;
            bind_out1.Mode = BindingMode.TwoWay;
            bind_out1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_out1.Delay = 50;
            out1_delayControl.SetBinding(DelayControl.delayProperty, bind_out1);

            Binding bind_out2 = new Binding("ch_out2.DelayOut");
            bind_out2.Source = quan;
            bind_out2.Mode = BindingMode.TwoWay;
            bind_out2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_out2.Delay = 50;
            out2_delayControl.SetBinding(DelayControl.delayProperty, bind_out2);

            Binding bind_out3 = new Binding("ch_out3.DelayOut");
            bind_out3.Source = quan;
            bind_out3.Mode = BindingMode.TwoWay;
            bind_out3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_out3.Delay = 50;
            out3_delayControl.SetBinding(DelayControl.delayProperty, bind_out3);

            Binding bind_out4 = new Binding("ch_out4.DelayOut");
            bind_out4.Source = quan;
            bind_out4.Mode = BindingMode.TwoWay;
            bind_out4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_out4.Delay = 50;
            out4_delayControl.SetBinding(DelayControl.delayProperty, bind_out4);
            Binding bind_flow1 = new Binding("ch_out1.bridgeOut");
            bind_flow1.Source = quan;
            bind_flow1.Mode = BindingMode.OneWay;
            bind_flow1.Converter = new contrary_bool();
            // Channel 2's flow panel gets its enabled state from ch_out1.bridgeOut through
            // contrary_bool. Channel 4 is handled the same way from ch_out3 below.
            flow_SP2.SetBinding(IsEnabledProperty, bind_flow1);

            Binding bind_flow2 = new Binding("ch_out3.bridgeOut");
            bind_flow2.Source = quan;
            bind_flow2.Mode = BindingMode.OneWay;
            bind_flow2.Converter = new contrary_bool();
            flow_SP4.SetBinding(IsEnabledProperty, bind_flow2);
            //out_Name  show
            Binding bind_name1 = new Binding("outNames.Name1");
            bind_name1.Source = quan;
            bind_name1.Mode = BindingMode.OneWay;
            bt_out1.SetBinding(Button.ContentProperty, bind_name1);

            Binding bind_name2 = new Binding("outNames.Name2");
            bind_name2.Source = quan;
            bind_name2.Mode = BindingMode.OneWay;
            bt_out2.SetBinding(Button.ContentProperty, bind_name2);

            Binding bind_name3 = new Binding("outNames.Name3");
            bind_name3.Source = quan;
            bind_name3.Mode = BindingMode.OneWay;
            bt_out3.SetBinding(Button.ContentProperty, bind_name3);

            Binding bind_name4 = new Binding("outNames.Name4");
            bind_name4.Source = quan;
            bind_name4.Mode = BindingMode.OneWay;
            bt_out4.SetBinding(Button.ContentProperty, bind_name4);
            //增益、静音、相位、噪声门
            Slider[] gains = { PL_gain1, PL_gain2, PL_gain3, PL_gain4 };
            CheckBox[] mutes = { out1_mute, out2_mute, out3_mute, out4_mute };
            CheckBox[] phases = { out1_Pr, out2_Pr, out3_Pr, out4_Pr };
            CheckBox[] noises = { out1_noise, out2_noise, out3_noise, out4_noise };
            for (int i = 0; i < 4; i++)
            {
                gains[i].SetBinding(Slider.ValueProperty, new Binding("ch_out" + (i + 1) + ".VolumeOut") { Source = quan, Mode = BindingMode.TwoWay, Delay = 50 });
                mutes[i].SetBinding(CheckBox.IsCheckedProperty, new Binding("ch_out" + (i + 1) + ".muteOut") { Source = quan, Mode = BindingMode.TwoWay });
                phases[i].SetBinding(CheckBox.IsCheckedProperty, new Binding("ch_out" + (i + 1) + ".Polarity") { Source = quan, Mode = BindingMode.TwoWay });
                noises[i].SetBinding(CheckBox.IsCheckedProperty, new Binding("ch_out" + (i + 1) + ".NoiseSwitch") { Source = quan, Mode = BindingMode.TwoWay });
            }
        }


        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClosePup();
        }

        /// <summary>
        /// Closes the toggles only when the pointer exits through the border band: within 10 of the
        /// left, 20 of the right or bottom, or 40 of the top. AW and AH come from SizeChanged, and
        /// while they are still 0 every exit counts as passing the right edge.
        /// </summary>
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            Point p = e.GetPosition(this);
            if (p.X < 10 || p.X >= (AW - 20) || p.Y < 10 + 30 || p.Y >= (AH - 20))
            {
                ClosePup();
            }
        }
        /// <summary>
        /// Order matters here. TNums must be read before TongDaoShow, and LoadSoftwareSet runs last
        /// so that its hiding of the bridge and link controls overrides anything shown earlier.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The link box starts checked when at least one output-mute link exists for index 0.
            CB_showLink.IsChecked = LinkFunction.getLinkNum(LinkFunction.LinkName.link_Outmute, 0) > 0;

            // The link box stays visible only when Uesr.ISVN(118) is true. TongDaoShow and
            // LoadSoftwareSet can still hide it afterwards.
            if (!Uesr.ISVN(118))
            {
                CB_showLink.Visibility = Visibility.Hidden;
            }

            this.TNums = quan.Basic.OutTDNum;
            Bindings();
            TongDaoShow();
            LoadDevice_G();
            LoadDevice_P();

            LoadSoftwareSet();
        }
        /// <summary>
        /// When the device flow is "G", the upper limit of every delay control is raised to 2000.
        /// </summary>
        private void LoadDevice_G()
        {
            if (!Uesr.IsFlow("G"))
            {
                return;
            }
            out1_delayControl.Max = 2000;
            out2_delayControl.Max = 2000;
            out3_delayControl.Max = 2000;
            out4_delayControl.Max = 2000;
        }
        /// <summary>
        /// When the device flow is "P", all four CPCR toggles are hidden.
        /// </summary>
        public void LoadDevice_P()
        {
            if (!Uesr.IsFlow("P"))
            {
                return;
            }
            this.out1_CPCR.Visibility = Visibility.Hidden;
            this.out2_CPCR.Visibility = Visibility.Hidden;
            this.out3_CPCR.Visibility = Visibility.Hidden;
            this.out4_CPCR.Visibility = Visibility.Hidden;
        }
        private void setNoBridge()
        {
            bridge_SP.Visibility = Visibility.Hidden;
            outline1.Visibility = Visibility.Hidden;
            outline2.Visibility = Visibility.Hidden;
            outline3.Visibility = Visibility.Hidden;
            outline4.Visibility = Visibility.Hidden;
        }
        private void LoadSoftwareSet()
        {
            if (Uesr.IsOmega_Software())
            {
                setNoBridge();
                CB_showLink.Visibility = Visibility.Hidden;
            }
        }
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ClosePup();
        }

        /// <summary>
        /// Keeps the clicked box's own state while closing everything else, since ClosePup would
        /// otherwise also uncheck this box if it is one of the twelve toggles.
        /// </summary>
        private void ClearPClick(object sender, RoutedEventArgs e)
        {
            CheckBox ck = (sender as CheckBox);
            bool ck1 = ck.IsChecked.Value;
            ClosePup();
            ck.IsChecked = ck1;
        }

        /// <summary>
        /// Runs when an RB1 radio button becomes checked. It enables that output's limiter, and it
        /// enables the pair's bridge box only when the partner channel's RB1 is also checked.
        /// Binding_IsEnabled1 then replaces these direct settings with bindings to myRankS.
        /// </summary>
        private void out_CPCR_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            switch (btn.Name)
            {
                case "cpcr1_RB1":
                    out1_limiter.IsEnabled = true;
                    if (cpcr2_RB1.IsChecked.Value)
                    {
                        bridge12.IsEnabled = true;
                    }
                    Binding_IsEnabled1(0);
                    break;
                case "cpcr2_RB1":
                    out2_limiter.IsEnabled = true;
                    if (cpcr1_RB1.IsChecked.Value)
                    {
                        bridge12.IsEnabled = true;
                    }
                    Binding_IsEnabled1(1);
                    break;
                case "cpcr3_RB1":
                    out3_limiter.IsEnabled = true;
                    if (cpcr4_RB1.IsChecked.Value)
                    {
                        bridge34.IsEnabled = true;
                    }
                    Binding_IsEnabled1(2);
                    break;
                case "cpcr4_RB1":
                    out4_limiter.IsEnabled = true;
                    if (cpcr3_RB1.IsChecked.Value)
                    {
                        bridge34.IsEnabled = true;
                    }
                    Binding_IsEnabled1(3);
                    break;
                default:
                    break;
            }
            ClosePup();
        }
        /// <summary>
        /// Switches on Tag instead of Name. Assigning local IsEnabled and IsChecked values here
        /// clears any bindings those properties held, which is why out_CPCR_Checked and set_Bridge
        /// create them again.
        /// </summary>
        private void out_CPCR_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            // The bridge flags are captured before any change, so set_Bridge can tell whether the
            // model value actually flipped and rescale limiter values only in that case.
            bool was12 = quan.ch_out1.bridgeOut, was34 = quan.ch_out3.bridgeOut;
            switch (btn.Tag.ToString())
            {
                case "cpcr1":
                    out1_limiter.IsEnabled = false;
                    bridge12.IsChecked = false;
                    bridge12.IsEnabled = false;
                    break;
                case "cpcr2":
                    out2_limiter.IsEnabled = false;
                    bridge12.IsChecked = false;
                    bridge12.IsEnabled = false;
                    break;
                case "cpcr3":
                    out3_limiter.IsEnabled = false;
                    bridge34.IsChecked = false;
                    bridge34.IsEnabled = false;
                    break;
                case "cpcr4":
                    out4_limiter.IsEnabled = false;
                    bridge34.IsChecked = false;
                    bridge34.IsEnabled = false;
                    break;
                default:
                    break;
            }
            // The box states are copied into the model only when QuanJu.TestFalge is set;
            // otherwise the flags stay as they were, and the comparison below yields no change.
            if (QuanJu.TestFalge)
            {
                quan.ch_out1.bridgeOut = bridge12.IsChecked.Value;
                quan.ch_out3.bridgeOut = bridge34.IsChecked.Value;
            }
            set_Bridge(bridge12, was12 != quan.ch_out1.bridgeOut);
            set_Bridge(bridge34, was34 != quan.ch_out3.bridgeOut);

            ClosePup();
        }

        /// <summary>
        /// num is the 0-based channel. The limiter button always gets the out_limiter binding,
        /// while the bridge box is bound to out_bridge only when the partner channel's RB1 is
        /// checked.
        /// </summary>
        private void Binding_IsEnabled1(int num)
        {
            Binding bind1 = new Binding("myRankS.out_limiter");
            bind1.Source = quan;
            bind1.Mode = BindingMode.OneWay;
            bind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            Binding bind2 = new Binding("myRankS.out_bridge");
            bind2.Source = quan;
            bind2.Mode = BindingMode.OneWay;
            bind2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            switch (num)
            {
                case 0:
                    out1_limiter.SetBinding(Button.IsEnabledProperty, bind1);
                    if (cpcr2_RB1.IsChecked.Value)
                    {
                        bridge12.SetBinding(CheckBox.IsEnabledProperty, bind2);
                    }
                    break;
                case 1:
                    out2_limiter.SetBinding(Button.IsEnabledProperty, bind1);
                    if (cpcr1_RB1.IsChecked.Value)
                    {
                        bridge12.SetBinding(CheckBox.IsEnabledProperty, bind2);
                    }
                    break;
                case 2:
                    out3_limiter.SetBinding(Button.IsEnabledProperty, bind1);
                    if (cpcr4_RB1.IsChecked.Value)
                    {
                        bridge34.SetBinding(CheckBox.IsEnabledProperty, bind2);
                    }
                    break;
                case 3:
                    out4_limiter.SetBinding(Button.IsEnabledProperty, bind1);
                    if (cpcr3_RB1.IsChecked.Value)
                    {
                        bridge34.SetBinding(CheckBox.IsEnabledProperty, bind2);
                    }
                    break;
                default:
                    break;
            }
        }
        private double AH;
        private double AW;
        /// <summary>
        /// Caches the actual size because UserControl_MouseLeave needs it to find the border band.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.AH = this.ActualHeight;
            this.AW = this.ActualWidth;
        }
        /// <summary>
        /// By the time Click runs, WPF has already toggled IsChecked, so the prompt is chosen from
        /// the new state. The toggle is then reverted while the confirmation is shown and applied
        /// again only if it is accepted.
        /// </summary>
        private void bridge_Click(object sender, RoutedEventArgs e)
        {
            CheckBox ck = (sender as CheckBox);
            // Relies on the first merged dictionary containing tip_switch_Bridge and
            // tip_switch_Stereo; a missing key yields null as the tip.
            ResourceDictionary dictionaries = Application.Current.Resources.MergedDictionaries[0];
            string tip = "";
            bool r;
            if (ck.IsChecked.Value)
            {
                tip = dictionaries["tip_switch_Bridge"] as string;
            }
            else
            {
                tip = dictionaries["tip_switch_Stereo"] as string;
            }
            ck.IsChecked = !ck.IsChecked;
            r = MainWindow.Show_isokWindow(tip);
            if (r)
            {
                ck.IsChecked = !ck.IsChecked;
                switch (ck.Name)
                {
                    case "bridge12":
                        quan.ch_out1.bridgeOut = ck.IsChecked.Value;
                        break;
                    case "bridge34":
                        quan.ch_out3.bridgeOut = ck.IsChecked.Value;
                        break;
                    default:
                        break;
                }
            }
            // Called in both the accept and the cancel case to restore the OneWay binding that the
            // local IsChecked writes cleared. r is passed as changed, so limiter rescaling happens
            // only after confirmation.
            set_Bridge(ck, r);
        }
        /// <summary>
        /// Rebinds a bridge box to its pair's model flag and, when changed says that flag was just
        /// switched, adjusts the limiter values for that pair. Only "bridge12" (channel 0) and
        /// "bridge34" (channel 2) are handled.
        /// </summary>
        public void set_Bridge(CheckBox ck, bool changed)
        {
            Binding bind = null;
            switch (ck.Name)
            {
                case "bridge12":
                    bind = new Binding("ch_out1.bridgeOut");
                    bind.Source = quan;
                    if (changed) { LimiteSetIAG(0); }
                    break;
                case "bridge34":
                    bind = new Binding("ch_out3.bridgeOut");
                    bind.Source = quan;
                    if (changed) { LimiteSetIAG(2); }
                    break;
                default:
                    break;
            }

            if (bind != null)
            {
                bind.Mode = BindingMode.OneWay;
                bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                // OneWay binding, so the box only shows the model flag; the model itself is
                // written only by code in this class.
                ck.SetBinding(CheckBox.IsCheckedProperty, bind);
            }
        }
        /// <summary>
        /// Must run after the bridge flag has changed, because it reads ch.bridgeOut to decide the
        /// direction. Bridging halves the values. Unbridging doubles them, capped by the channel
        /// maxima: with peak_max 30, a Peak_Value of 20 becomes 30, not 40, so bridging and
        /// unbridging do not always restore the original value.
        /// </summary>
        private void LimiteSetIAG(int td)
        {
            // Applies only to IAG software and only when QuanJu.TestFalge is set; in every other
            // case the values stay unchanged.
            if (!Uesr.IsIAG_Software()) { return; }
            if (!QuanJu.TestFalge) { return; }
            Channels_out ch = Clipboard.getCHOutput(td);
            if (ch.bridgeOut)
            {
                ch.RMS_Value /= 2;
                ch.Peak_Value /= 2;
            }
            else
            {
                double a = ch.Peak_Value * 2;
                if (a > ch.peak_max) { a = ch.peak_max; }
                ch.Peak_Value = a;

                a = ch.RMS_Value * 2;
                if (a > ch.RMS_max) { a = ch.RMS_max; }
                ch.RMS_Value = a;
            }
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            ClosePup();
        }

        /// <summary>
        /// Closes the toggles and then shows the CPCR tip text from the first merged resource
        /// dictionary.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ClosePup();
            ResourceDictionary dictionaries = Application.Current.Resources.MergedDictionaries[0];
            MainWindow.TipMessage(1, (string)dictionaries["OEQ_cpcr_tip"]);
        }

        private void InputDown(object sender, MouseButtonEventArgs e)
        {
            ClosePup();
            FlowChartTool.InputClick();
            // Marks the event handled so it stops bubbling up, which keeps the control-level
            // mouse-down handler from running a second time for the same click.
            e.Handled = true;
        }

        /// <summary>
        /// A confirmation is shown only when turning the mute link on. If it is declined, the box
        /// reverts and nothing is applied, while turning the link off is applied without a prompt.
        /// </summary>
        private void Link_Click(object sender, RoutedEventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            bool ck1 = ck.IsChecked.Value;
            if (ck1)
            {
                string con = (string)this.FindResource("tip_LinkAll_mute");
                if (!MainWindow.Show_isokWindow(con))
                {
                    ck.IsChecked = !ck1;
                    return;
                }
            }
            LinkFunction.setLinkAll_OutMute(ck1);
        }

        private void Rank2_Click(object sender, RoutedEventArgs e)
        {
            ClosePup();
        }

        /// <summary>
        /// Only on Omega software and only below sub-rank 2: a click between X 40 and 556 in
        /// out_flow coordinates is swallowed before any child sees it, and passwords are requested
        /// instead.
        /// </summary>
        private void out_flow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!Uesr.IsOmega_Software())
            {
                return;
            }
            if (SoftwareTool.SubRank > 1)
            {
                return;
            }
            Point p = e.GetPosition(out_flow);
            if (p.X >= 40 && p.X <= 556)
            {
                // Handled is set before the prompts, so the click is consumed even if a password
                // is refused.
                e.Handled = true;
                Window_input_pwd win = null;
                // From rank 0 both passwords are needed in turn, and refusing the first stops
                // there. From rank 1 only the second is asked, and refusing it leaves the rank at
                // 1.
                if (SoftwareTool.SubRank < 1)
                {
                    win = new Window_input_pwd();
                    if (win.showboolMessage(Uesr.PWD_rank1, "UnLock Password 1")) { SoftwareTool.SubRank = 1; }
                    else { return; }
                }
                win = new Window_input_pwd();
                if (win.showboolMessage(Uesr.PWD_rank2, "UnLock Password 2")) { SoftwareTool.SubRank = 2; }
            }
        }
    }
}
