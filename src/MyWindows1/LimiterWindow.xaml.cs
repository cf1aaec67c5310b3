/*
 * Shows a modal dialog with one limiter tab per output channel, binding each LimiterContol's peak,
 * RMS, bypass and level properties to the matching ch_outN and linkN members of a QuanJu instance
 * that also serves as DataContext. showLimiter stores the 1-based tab to open and calls
 * ShowDialog. Window_Loaded then sets control maxima, creates the bindings, names tabs from the
 * Uesr flow checks, hides tabs and link columns beyond QuanJu.Basic1.OutTDNum and shows output
 * limits. In bridge flows BridgeCH1 and BridgeCH2 follow the bridgeOut flags of outputs 1 and 3,
 * and each change retitles tabs, resets maxima and rebinds the paired controls. Copy buttons read
 * one channel's RMS, peak or whole limiter data over UDP into a shared QuanJu buffer by polling,
 * and paste buttons write that buffer to the selected channel; with QuanJu.TestFalge set, DemoData
 * and ReceiveDatas are used instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 上位机控制程序1.MyControls1;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// LimiterWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LimiterWindow : Window
    {
        /// <summary>
        /// The one QuanJu instance used both as DataContext and as the explicit Source of every
        /// binding made in code, so paths such as "ch_out1.Peak_Value" resolve against its members;
        /// the copy buffers, TestFalge and Basic1 are reached through the QuanJu type itself.
        /// </summary>
        private QuanJu quanju=new QuanJu();
        /// <summary>
        /// 1-based channel number of the tab to show first. showLimiter sets it before ShowDialog
        /// and Window_Loaded subtracts one, so 3 selects tab index 2; a value of 0 gives index -1,
        /// which leaves the TabControl with no tab selected.
        /// </summary>
        public int openIndex;
        /// <summary>
        /// Bridge mode from getBridgeMode of the tab whose RMS settings were last copied: 1 for
        /// bridged, 0 for not bridged, and -1 when the copy failed or the source tab is index 4 or
        /// higher, which has no bridge pair.
        /// </summary>
        private int copyMode_RMS=-1;
        /// <summary>
        /// Same meaning as copyMode_RMS, for the peak copy buffer that TC_Limiter_SelectionChanged
        /// checks against Peak_P.
        /// </summary>
        private int copyMode_peak=-1;
        public LimiterWindow()
        {
            // Must run first, because it creates the named tabs, grids and LimiterContol instances
            // that every later method reaches.
            InitializeComponent();
            DataContext = quanju;//绑定
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        //绑定
        public void bindingLimiter(LimiterContol LC, string name)
        {
            // Makes twelve path bindings of the form name + ".Property", so name must be a QuanJu
            // member such as "ch_out2"; a path QuanJu lacks just leaves that property unbound. Ten
            // settings are TwoWay with the PropertyChanged trigger, and Delay holds back each
            // write from control to source. Calling it again for the same control replaces the
            // earlier bindings on those properties.
            Binding bind = new Binding(name + ".LoadData");
            bind.Source = quanju;
            bind.Mode = BindingMode.TwoWay;
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind.Delay = 50;
            LC.SetBinding(LimiterContol.LoadDataProperty,bind);

            Binding bind_Peak_Value = new Binding(name + ".Peak_Value");
            bind_Peak_Value.Source = quanju;
            bind_Peak_Value.Mode = BindingMode.TwoWay;
            bind_Peak_Value.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;//数据越界更新控件
            // Peak_Value alone waits 100 ms before writing back, twice the 50 ms used by the other
            // numeric settings in this method.
            bind_Peak_Value.Delay = 100;
            LC.SetBinding(LimiterContol.PeakValueProperty, bind_Peak_Value);

            Binding bind_Peak_KeepTime = new Binding(name + ".Peak_KeepTime");
            bind_Peak_KeepTime.Source = quanju;
            bind_Peak_KeepTime.Mode = BindingMode.TwoWay;
            bind_Peak_KeepTime.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_Peak_KeepTime.Delay = 50;
            LC.SetBinding(LimiterContol.PeakKeeptimeProperty, bind_Peak_KeepTime);

            Binding bind_Peak_EndTime = new Binding(name + ".Peak_endTime");
            bind_Peak_EndTime.Source = quanju;
            bind_Peak_EndTime.Mode = BindingMode.TwoWay;
            bind_Peak_EndTime.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_Peak_EndTime.Delay = 50;
            LC.SetBinding(LimiterContol.PeakEndtimeProperty, bind_Peak_EndTime);

            Binding bind_RMS_Value = new Binding(name + ".RMS_Value");
            bind_RMS_Value.Source = quanju;
            bind_RMS_Value.Mode = BindingMode.TwoWay;
            bind_RMS_Value.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_RMS_Value.Delay = 50;
            LC.SetBinding(LimiterContol.RMSValueProperty, bind_RMS_Value);

            Binding bind_RMS_StartTime = new Binding(name + ".RMS_StartTime");
            bind_RMS_StartTime.Source = quanju;
            bind_RMS_StartTime.Mode = BindingMode.TwoWay;
            bind_RMS_StartTime.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_RMS_StartTime.Delay = 50;
            LC.SetBinding(LimiterContol.RMSStarttimeProperty, bind_RMS_StartTime);

            Binding bind_RMS_EndTime = new Binding(name + ".RMS_endTime");
            bind_RMS_EndTime.Source = quanju;
            bind_RMS_EndTime.Mode = BindingMode.TwoWay;
            bind_RMS_EndTime.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_RMS_EndTime.Delay = 50;
            LC.SetBinding(LimiterContol.RMSEndtimeProperty, bind_RMS_EndTime);

            // The bypass and auto checkbox bindings have no Delay, so a click reaches QuanJu at
            // once.
            Binding bind_Peak_Bypass = new Binding(name + ".Peak_Bypass");
            bind_Peak_Bypass.Source = quanju;
            bind_Peak_Bypass.Mode = BindingMode.TwoWay;
            bind_Peak_Bypass.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            LC.SetBinding(LimiterContol.peak_BypassProperty, bind_Peak_Bypass);

            Binding bind_RMS_Bypass = new Binding(name + ".RMS_Bypass");
            bind_RMS_Bypass.Source = quanju;
            bind_RMS_Bypass.Mode = BindingMode.TwoWay;
            bind_RMS_Bypass.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            LC.SetBinding(LimiterContol.RMS_BypassProperty, bind_RMS_Bypass);

            Binding bind_RMS_Auto = new Binding(name + ".RMS_Auto");
            bind_RMS_Auto.Source = quanju;
            bind_RMS_Auto.Mode = BindingMode.TwoWay;
            bind_RMS_Auto.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            LC.SetBinding(LimiterContol.RMS_isAutoProperty, bind_RMS_Auto);

            // CHV and LimitdB are OneWay: the control only displays them and never pushes an edit
            // back to QuanJu.
            Binding bind_V = new Binding(name+ ".CHV");
            bind_V.Source = quanju;
            bind_V.Mode = BindingMode.OneWay;
            bind_V.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            LC.SetBinding(LimiterContol.VProperty, bind_V);

            Binding bind_Limitdb = new Binding(name + ".LimitdB");
            bind_Limitdb.Source = quanju;
            bind_Limitdb.Mode = BindingMode.OneWay;
            bind_Limitdb.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            LC.SetBinding(LimiterContol.LimitdBProperty, bind_Limitdb);
        }
        /// <summary>
        /// Links the control's RMSAuto_Enable property to the out_RMS flag of the named link object
        /// (e.g. "link3"), passing the value through a contrary_bool converter in both directions.
        /// </summary>
        public void bindingRMSAuto_Enable(LimiterContol limiter, string name)
        {
            Binding bind = new Binding(name+ ".out_RMS");
            bind.Source = quanju;
            bind.Mode = BindingMode.TwoWay;
            bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind.Converter = new contrary_bool();
            limiter.SetBinding(LimiterContol.RMSAuto_EnableProperty,bind);
        }
        //显示页面
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //设置书签值
            setLimiterMax();
            // Runs after setLimiterMax, so each control already has its maxima when the first
            // bound values arrive, and before the naming and layout steps below.
            bingding();
            //设置该列为选中列
            TC_Limiter.SelectedIndex = openIndex - 1;
            // Runs before the flow checks, so any header or Tag set by those branches replaces the
            // names given here.
            set117WindowTitle();
            // These branches form one else-if chain, so only the first matching flow test applies.
            // SetResourceReference keeps a header or Tag tied to a resource key and follows later
            // changes of that resource, unlike the literal strings used in the "n"/"q" branch.
            if (Uesr.IsYW2to3() || Uesr.IsHS1to3())
            {
                ti_Limiter1.SetResourceReference(TabItem.HeaderProperty, "HF");
                ti_Limiter2.SetResourceReference(TabItem.HeaderProperty, "MF");
                ti_Limiter3.SetResourceReference(TabItem.HeaderProperty, "SUB");

                ch1Limiter.SetResourceReference(UserControl.TagProperty, "HF");
                ch2Limiter.SetResourceReference(UserControl.TagProperty, "MF");
                ch3Limiter.SetResourceReference(UserControl.TagProperty, "SUB");
            }
            else if (Uesr.IsFlow("g"))
            {
                //如果是1000-G CH1 CH2  自带一个RMS 限制
                    ch1Limiter.RMS_isAuto = true;
                    ch2Limiter.RMS_isAuto = true;
                    // With RMS_isAuto already forced on for the first two channels, hiding their
                    // checkboxes stops the user from turning it off in this window.
                    ch1Limiter.ck_RMS_Auto.Visibility = Visibility.Hidden;
                    ch2Limiter.ck_RMS_Auto.Visibility = Visibility.Hidden;
                
                // Net result of the two OutTDNum tests that follow: with one output, tab 1 ends on
                // the "output" resource and tab 2 on "HF"; with any other count, tabs 1 and 2 get
                // "SUB" and "HF".
                if (quanju.Basic.OutTDNum == 1)
                {
                    ti_Limiter1.SetResourceReference(TabItem.HeaderProperty, "SUB");
                    ti_Limiter2.SetResourceReference(TabItem.HeaderProperty, "HF");

                    ch1Limiter.SetResourceReference(UserControl.TagProperty, "SUB");
                    ch2Limiter.SetResourceReference(UserControl.TagProperty, "HF");
                }
                //1000-H 如果是调节输出通道数量 1个的
                if (quanju.Basic.OutTDNum == 1)
                {
                    ti_Limiter1.SetResourceReference(TabItem.HeaderProperty, "output");
                    ch1Limiter.SetResourceReference(UserControl.TagProperty, "output"); 
                }
                else 
                {
                    ti_Limiter1.SetResourceReference(TabItem.HeaderProperty, "SUB");
                    ti_Limiter2.SetResourceReference(TabItem.HeaderProperty, "HF");

                    ch1Limiter.SetResourceReference(UserControl.TagProperty, "SUB");
                    ch2Limiter.SetResourceReference(UserControl.TagProperty, "HF");
                }
            }
            else if (Uesr.IsFlow("h"))
            {
                if (quanju.Basic.OutTDNum == 1)
                {
                    ti_Limiter1.SetResourceReference(TabItem.HeaderProperty, "output");
                    ch1Limiter.SetResourceReference(UserControl.TagProperty, "output"); 
                }
            }
            else if (Uesr.IsFlow("j"))
            {
                // Hides the SP_signal panel only on the first two controls; the other controls
                // keep theirs.
                ch1Limiter.SP_signal.Visibility = Visibility.Hidden;
                ch2Limiter.SP_signal.Visibility = Visibility.Hidden;
            }
            else if (Uesr.IsFlow("B")||Uesr.IsFlow("D")||Uesr.IsFlow("E"))
            {
                //桥接输出的情况下会让 Limiter的Tag不正确 0和1 还有 2和3变1个
                setWindowBridge();
                // Order matters: setWindowBridge has just bound BridgeCH1 and BridgeCH2 to the
                // current bridgeOut flags, so setBridgeTitle and the two bridge_Binding calls read
                // live values instead of the default false.
                setBridgeTitle();
                bridge_Binding(ch1Limiter, "ch_out1");
                bridge_Binding(ch3Limiter, "ch_out3");
               
            }
            else if (Uesr.IsFlow("n") || Uesr.IsFlow("q"))
            {
                // Names are set only when there is one input or exactly three outputs, and the
                // switch covers counts 1 to 4. Counts above 4 fall through with no change, so
                // set117WindowTitle's names or the XAML defaults remain.
                if (QuanJu.Basic1.InputTDNum == 1 || QuanJu.Basic1.OutTDNum == 3)
                {
                    switch(QuanJu.Basic1.OutTDNum)
                    {
                        case 4:
                            ti_Limiter1.Header="HF";
                            ti_Limiter2.Header="MF";
                            ti_Limiter3.Header = "SUB";
                            ti_Limiter4.Header = "SUB";
                            ch1Limiter.Tag = "HF";
                            ch2Limiter.Tag = "MF";
                            ch3Limiter.Tag = "SUB";
                            ch4Limiter.Tag = "SUB";
                            break;
                        case 3:
                            ti_Limiter1.Header = "HF";
                            ti_Limiter2.Header = "MF";
                            ti_Limiter3.Header = "SUB";
                            ch1Limiter.Tag = "HF";
                            ch2Limiter.Tag = "MF";
                            ch3Limiter.Tag = "SUB";
                            break;
                        case 2:
                            ti_Limiter1.Header = "SUB";
                            ti_Limiter2.Header = "Full";
                            ch1Limiter.Tag = "SUB";
                            ch2Limiter.Tag = "Full";
                            // In the "q" flow the two-output order is swapped after the defaults
                            // above, leaving tab 1 as "Full" and tab 2 as "SUB".
                            if (Uesr.IsFlow("q"))
                            {
                                ti_Limiter1.Header = "Full";
                                ti_Limiter2.Header = "SUB";
                                ch1Limiter.Tag = "Full";
                                ch2Limiter.Tag = "SUB";
                            }
                            break;
                        case 1:
                            ti_Limiter1.Header = "SUB";
                            ch1Limiter.Tag = "SUB";
                            break;
                    }
                }
            }

            //设置通道数量
            setTongdao();
            //输出链接限制值
            showOutputLimit();
        }

        //117窗口
        private void set117WindowTitle()
        {
            // Gives the first four tabs and their controls the letters A to D when the
            // Uesr.ISVN(117) test passes.
            if(Uesr.ISVN(117))
            {
                ti_Limiter1.Header = "A";
                ti_Limiter2.Header = "B";
                ti_Limiter3.Header = "C";
                ti_Limiter4.Header = "D";
                ch1Limiter.Tag = "A";
                ch2Limiter.Tag = "B";
                ch3Limiter.Tag = "C";
                ch4Limiter.Tag = "D";
            }
            // This test is separate from the one above, so when both pass, the first two names end
            // as HF and LF while C and D stay.
            if (Uesr.IsFlow("o"))
            {
                ti_Limiter1.Header = "HF";
                ti_Limiter2.Header = "LF";     
                ch1Limiter.Tag = "HF";
                ch2Limiter.Tag = "LF";
               
            }
        }

        /// <summary>
        /// Names the tabs of outputs 1 and 3 from the bridge flags and sets their maxima, hiding
        /// the partner tab of a bridged pair. Called from Window_Loaded and from setBridgeData on
        /// every change of BridgeCH1 or BridgeCH2.
        /// </summary>
        private void setBridgeTitle()
        {
            if (Uesr.ISVN(117))
            {
                if (BridgeCH1)
                {
                    ti_Limiter1.Header = "A+B";
                    ch1Limiter.Tag = "A+B";
                }
                else
                {
                    ti_Limiter1.Header = "A";
                    ch1Limiter.Tag = "A";
                }
                if (BridgeCH2)
                {
                    ti_Limiter3.Header = "C+D";
                    ch3Limiter.Tag = "C+D";
                }
                else
                {
                    ti_Limiter3.Header = "C";
                    ch3Limiter.Tag ="C";
                }
            }
            else
            {
                if (BridgeCH1)
                {
                    ti_Limiter1.SetResourceReference(TabItem.HeaderProperty, "out1_2");
                    ch1Limiter.SetResourceReference(UserControl.TagProperty, "out1_2");
                }
                else
                {
                    ti_Limiter1.SetResourceReference(TabItem.HeaderProperty, "out1");
                    ch1Limiter.SetResourceReference(UserControl.TagProperty, "out1");
                }
                if (BridgeCH2)
                {
                    ti_Limiter3.SetResourceReference(TabItem.HeaderProperty, "out3_4");
                    ch3Limiter.SetResourceReference(UserControl.TagProperty, "out3_4");
                }
                else
                {
                    ti_Limiter3.SetResourceReference(TabItem.HeaderProperty, "out3");
                    ch3Limiter.SetResourceReference(UserControl.TagProperty, "out3");
                }
            }
            // A bridged pair takes twice the output's maxima: with peak_max 100 and RMS_max 60,
            // ch1Limiter gets 200 and 120, and tab 2, the paired half, is hidden.
            if (BridgeCH1)
            {
                ch1Limiter.InitMax(quanju.ch_out1.peak_max * 2, quanju.ch_out1.RMS_max * 2);
                ti_Limiter2.Visibility = Visibility.Hidden;
            }
            else
            {
                ch1Limiter.InitMax(quanju.ch_out1.peak_max, quanju.ch_out1.RMS_max);
                // When unbridged, tab 2 is made visible only if OutTDNum is at least 2; otherwise
                // its visibility is left as it was.
                if (QuanJu.Basic1.OutTDNum >= 2)
                {
                    ti_Limiter2.Visibility = Visibility.Visible;
                }
            }
            if (BridgeCH2)
            {
                ch3Limiter.InitMax(quanju.ch_out3.peak_max * 2, quanju.ch_out3.RMS_max * 2);
                ti_Limiter4.Visibility = Visibility.Hidden;
            }
            else
            {
                ch3Limiter.InitMax(quanju.ch_out3.peak_max, quanju.ch_out3.RMS_max);
                // Tab 4 needs at least four outputs to reappear when output 3 is unbridged;
                // otherwise its visibility is left unchanged.
                if (QuanJu.Basic1.OutTDNum >= 4)
                {
                    ti_Limiter4.Visibility = Visibility.Visible;
                }
            }
        }
        //显示输出限制值
        private void showOutputLimit()
        {
            // Shows the limit panel and the dB display on the first four controls, either for flow
            // "B" when the Uesr.ISVN(118) test passes, or for flows "n" and "q".
            if ((Uesr.IsFlow("B") && Uesr.ISVN(118)) || (Uesr.IsFlow("n")|| Uesr.IsFlow("q")))
            {
                ch1Limiter.sp_limit.Visibility = Visibility.Visible;
                ch2Limiter.sp_limit.Visibility = Visibility.Visible;
                ch3Limiter.sp_limit.Visibility = Visibility.Visible;
                ch4Limiter.sp_limit.Visibility = Visibility.Visible;
                ch1Limiter.IsDispalydB(true);
                ch2Limiter.IsDispalydB(true);
                ch3Limiter.IsDispalydB(true);
                ch4Limiter.IsDispalydB(true);
            }

        }



        //关闭Limiter的Windows
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Close ends the ShowDialog call made in showLimiter.
            Close();
        }
        //重写 鼠标移动方法
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove lets the window be dragged by a left-button press anywhere on it. WPF only
            // allows it while the left button is down, which this handler ensures.
            DragMove();
        }

        //各控件绑定
        private void bingding()
        {
            // Binds controls only up to the output count, so unused tabs stay unbound. With TD =
            // 3, channels 1 to 3 get their ch_outN and linkN bindings and channel 4 is skipped.
            int TD = QuanJu.Basic1.OutTDNum;
            bindingLimiter(ch1Limiter, "ch_out1");
            bindingRMSAuto_Enable(ch1Limiter, "link1");
            if (TD >= 2)
            {
                bindingLimiter(ch2Limiter, "ch_out2");
                bindingRMSAuto_Enable(ch2Limiter, "link2");
            }
            if (TD >= 3)
            {
                bindingLimiter(ch3Limiter, "ch_out3");
                bindingRMSAuto_Enable(ch3Limiter, "link3");
            }
            if (TD >= 4)
            {
                bindingLimiter(ch4Limiter, "ch_out4");
                bindingRMSAuto_Enable(ch4Limiter, "link4");
            }
            // Channels 5 to 8 are bound as a group, so any count above four binds all of them.
            if (TD >= 5)
            {
                bindingLimiter(ch5Limiter, "ch_out5");
                bindingLimiter(ch6Limiter, "ch_out6");
                bindingLimiter(ch7Limiter, "ch_out7");
                bindingLimiter(ch8Limiter, "ch_out8");
                bindingRMSAuto_Enable(ch5Limiter, "link5");
                bindingRMSAuto_Enable(ch6Limiter, "link6");
                bindingRMSAuto_Enable(ch7Limiter, "link7");
                bindingRMSAuto_Enable(ch8Limiter, "link8");
            }

        }

        //设置MAX
        private void setLimiterMax()
        {
            // Sets peak and RMS maxima on all eight controls whatever the output count, so these
            // values are in place before any binding or tab hiding.
            ch1Limiter.setMAX(quanju.ch_out1.peak_max, quanju.ch_out1.RMS_max);
            ch2Limiter.setMAX(quanju.ch_out2.peak_max, quanju.ch_out2.RMS_max);
            ch3Limiter.setMAX(quanju.ch_out3.peak_max, quanju.ch_out3.RMS_max);
            ch4Limiter.setMAX(quanju.ch_out4.peak_max, quanju.ch_out4.RMS_max);
            ch5Limiter.setMAX(quanju.ch_out5.peak_max, quanju.ch_out5.RMS_max);
            ch6Limiter.setMAX(quanju.ch_out6.peak_max, quanju.ch_out6.RMS_max);
            ch7Limiter.setMAX(quanju.ch_out7.peak_max, quanju.ch_out7.RMS_max);
            ch8Limiter.setMAX(quanju.ch_out8.peak_max, quanju.ch_out8.RMS_max);
            
        }
        //设置tongdao
        private void setTongdao()
        {
            // Sizes the window and link grid to the output count. hidden_Link always runs and sets
            // the height to 555. Non-whole setups outside flow "n" also lose the copy grid and
            // drop to 500.
            double TD = QuanJu.Basic1.OutTDNum;
            hidden_Link();
            if (!Uesr.IsWhole() && !Uesr.IsFlow("n"))
            {
                hidden_Link_copy();
            }
            // contrlX starts at 60 and grows as columns vanish: TD = 4 gives 60 + 60 = 120, TD = 3
            // gives 135, TD = 2 gives 150 and TD = 1 gives 165.
            int contrlX = 60;
            if (TD > 4)
            {
                ti_Limiter5.Visibility = Visibility.Visible;
                ti_Limiter6.Visibility = Visibility.Visible;
                ti_Limiter7.Visibility = Visibility.Visible;
                ti_Limiter8.Visibility = Visibility.Visible;
            }
            // Below five outputs, grid columns 6 to 9 are collapsed to zero width; columns 5 and 4
            // follow at fewer than four and three outputs.
            if (TD < 5)
            {
                gd_Links.ColumnDefinitions[9].Width = new GridLength(0);
                gd_Links.ColumnDefinitions[8].Width = new GridLength(0);
                gd_Links.ColumnDefinitions[7].Width = new GridLength(0);
                gd_Links.ColumnDefinitions[6].Width = new GridLength(0);
                contrlX += 60;
            }
            if (TD < 4)
            {
                ti_Limiter4.Visibility = Visibility.Hidden;
                gd_Links.ColumnDefinitions[5].Width = new GridLength(0);
                contrlX += 15;
            }
            if (TD < 3)
            {
                ti_Limiter3.Visibility = Visibility.Hidden;
                gd_Links.ColumnDefinitions[4].Width = new GridLength(0);
                contrlX += 15;
            }
            // A single output hides both first tabs and both grids and shrinks the window to 500
            // by 355, replacing any height set by the hide helpers above.
            if (TD < 2)
            {
                ti_Limiter2.Visibility = Visibility.Hidden;
                ti_Limiter1.Visibility = Visibility.Hidden;
                gd_Links.Visibility = Visibility.Hidden;
                gd_copy.Visibility = Visibility.Hidden;

                Height = 500;
                Width = 355;
                contrlX += 15;
            }
            // Checked after the count tests, so this hides tab 4 even when four or more outputs
            // exist.
            if (Uesr.IsNoDispalyCh4())
            {
                ti_Limiter4.Visibility = Visibility.Hidden;
            }
            // la_link is shifted right by the contrlX computed above.
            la_link.Margin = new Thickness(contrlX, 0, 0, 0);
            //MIDARA
            setMIDARALoad();
        }

        /// <summary>
        /// Does nothing unless Uesr.IsMIDARA_Software passes. For version 118 in flow "B",
        /// SP_btLimiter takes over gd_copy's place.
        /// </summary>
        private void setMIDARALoad()
        {
            if(!Uesr.IsMIDARA_Software())
            {
                return;
            }
            if(Uesr.ISVN(118)&&Uesr.IsFlow("B"))
            {
                // Visibility and margin are copied from gd_copy before it is hidden. Hiding it
                // first would make SP_btLimiter hidden too.
                SP_btLimiter.Visibility = gd_copy.Visibility;
                SP_btLimiter.Margin = gd_copy.Margin;
                gd_copy.Visibility = Visibility.Hidden;
            }
        }

        // 复选框
        private void CheckBox_Click_1(object sender, RoutedEventArgs e)
        {
            // The checkbox Tag, "1" to "8", picks the link object; any other Tag leaves link1, the
            // starting value.
            CheckBox tag = sender as CheckBox;
            Lingks LINK = quanju.link1;

            switch (tag.Tag.ToString())
            {
                case "1":
                    LINK = quanju.link1;
                    break;
                case "2":
                    LINK = quanju.link2;
                    break;
                case "3":
                    LINK = quanju.link3;
                    break;
                case "4":
                    LINK = quanju.link4;
                    break;
                case "5":
                    LINK = quanju.link5;
                    break;
                case "6":
                    LINK = quanju.link6;
                    break;
                case "7":
                    LINK = quanju.link7;
                    break;
                case "8":
                    LINK = quanju.link8;
                    break;
            }
            // out_All is cleared while isSend is false, and isSend is set back to true before
            // LinkFunction.FchooseAll receives the link; this order is kept as is.
            LINK.isSend = false;
            LINK.out_All = false;
            LINK.isSend = true;
            LinkFunction.FchooseAll(LINK);

        }
        //左右通道复制粘贴参数
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Dispatches on the button Name: RMS_C and Peak_C copy the selected channel's
            // settings, and RMS_P and Peak_P paste the stored copy. Tip kind 0 is shown after a
            // copy and 1 after a paste.
            Button bt = sender as Button;
            switch (bt.Name)
            {
                case "RMS_C":
                    // QuanJu.TestFalge picks the simulated path: copies come from DemoData for the
                    // selected tab and always succeed, and pastes go straight to
                    // ReceiveDatas.RD_All instead of over UDP.
                    if (!QuanJu.TestFalge)
                    {
                        bool isCopy=send_Copy_request(0);
                        UDP_tool.showTip(0, isCopy);
                        RMS_P.IsEnabled = isCopy;
                    }
                    else
                    {
                        //模拟
                        QuanJu.RMS_Copydata = DemoData.getRMS_Struct(TC_Limiter.SelectedIndex);//赋值
                        UDP_tool.showTip(0, true);
                        RMS_P.IsEnabled = true;
                    }
                    // The bridge mode of the source tab is saved so paste can be limited to tabs
                    // with the same bridge mode; a failed copy clears it, so a tab change cannot
                    // turn paste back on for the marked buffer.
                    copyMode_RMS = -1;
                    if(RMS_P.IsEnabled)
                    {
                        // Example: copying from tab 0 while ch_out1.bridgeOut is true stores 1.
                        // Switching to tab 2 with ch_out3 unbridged gives 0, so
                        // TC_Limiter_SelectionChanged disables RMS_P there.
                        copyMode_RMS = getBridgeMode();
                    }

                    break;
                case "RMS_P":
                    if (!QuanJu.TestFalge)
                    {
                        // Paste targets the currently selected tab, which may differ from the tab
                        // copied from.
                        send_PastData(0);
                    }
                    else
                    {
                        //模拟
                        ReceiveDatas.RD_All.setRMS(QuanJu.RMS_Copydata, (byte)TC_Limiter.SelectedIndex);
                        UDP_tool.showTip(1, true);
                    }
                    break;
                case "Peak_C":
                    if (!QuanJu.TestFalge)
                    {
                        bool isCopy = send_Copy_request(1);
                        
                        UDP_tool.showTip(0, isCopy);
                        Peak_P.IsEnabled = isCopy;
                    }
                    else
                    {
                        QuanJu.Peak_Copydata = DemoData.getPeak_Struct(TC_Limiter.SelectedIndex);//赋值
                        UDP_tool.showTip(0, true);
                        Peak_P.IsEnabled = true;
                    }
                    copyMode_peak = -1;
                    if(Peak_P.IsEnabled)
                    {
                        copyMode_peak = getBridgeMode();
                    }

                    break;
                case "Peak_P":
                    if (!QuanJu.TestFalge)
                    {
                        send_PastData(1);
                    }
                    else
                    {
                        //模拟
                        ReceiveDatas.RD_All.setPeak(QuanJu.Peak_Copydata,(byte)TC_Limiter.SelectedIndex);
                        UDP_tool.showTip(1, true);
                    }
                    break;
            }
        }
        //复制
        private bool send_Copy_request(int index)
        {
            {
                // Sends a read request for the selected channel's RMS limiter (index 0) or peak
                // limiter (any other index) and waits for the copy buffer to change. It returns
                // true if the buffer changed within the polling limit.
                Struct_test.structHeader header = new Struct_test.structHeader();

                // chx is the zero-based tab index, so tab 1 addresses channel 0 in the header.
                header.chx = (byte)TC_Limiter.SelectedIndex;
                header.in_out_flag = (byte)Struct_test.in_out_flag.Out;
                header.Status_code = (byte)Struct_test.Responsed.Read;

                // The whole window stays disabled during the wait below, so no other button can
                // start a request meanwhile.
                this.IsEnabled = false;
                if (index == 0)
                {
                    header.Function_code = (byte)Struct_test.Gongneng.RMS_Limiter;
                    // 12345 is written into the threshold of the copy buffer as a marker, and the
                    // copy counts as done once the threshold holds any other value.
                    QuanJu.RMS_Copydata.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds = 12345;
                }
                else
                {
                    header.Function_code = (byte)Struct_test.Gongneng.Peak_Limiter;
                    QuanJu.Peak_Copydata.f_peak_Limiter_Threshold.peak_Limiter_Thresholds = 12345;
                }
                UDP.send(header, null);
                int j = 0;
                // Polls at most 100 times with MainWindow.Sleep(20) between checks and leaves
                // early as soon as the marker is gone.
                do
                {
                    MainWindow.Sleep(20);
                    j++;
                    if (index == 0 && QuanJu.RMS_Copydata.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds != 12345)
                    {
                        break;
                    }
                    else if (index != 0 && QuanJu.Peak_Copydata.f_peak_Limiter_Threshold.peak_Limiter_Thresholds != 12345)
                    {
                        break;
                    }
                } while (j < 100);
                // The window is re-enabled on both success and timeout; one last marker check then
                // decides the result.
                this.IsEnabled = true;
                if (index == 0 && QuanJu.RMS_Copydata.f_RMS_Limiter_Threshold.RMS_Limiter_Thresholds != 12345)
                {
                    //设置GUI
                    return true;
                }
                else if (index != 0 && QuanJu.Peak_Copydata.f_peak_Limiter_Threshold.peak_Limiter_Thresholds != 12345)
                {
                    //设置GUI
                    return true;
                }
                return false;
            }
        }
        private bool Test_Copy(int index)
        {
            return false;
        }
        //粘贴
        private void send_PastData(int index)
        {
            // Writes the RMS copy buffer (index 0) or the peak copy buffer (any other index) to
            // the selected channel, then shows a paste tip for the send result.
            Struct_test.structHeader header = new Struct_test.structHeader();

            header.chx = (byte)TC_Limiter.SelectedIndex;
            header.in_out_flag = (byte)Struct_test.in_out_flag.Out;
            header.Status_code = (byte)Struct_test.Responsed.Write;
            //1.判断复制的哪类型数据
            if (index == 0)
            {
                header.Function_code = (byte)Struct_test.Gongneng.RMS_Limiter;
                // header.Link comes from LinkFunction.getLinkNum for the selected channel, using
                // the link kind that matches the buffer being sent.
                header.Link = LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutRMS, header.chx);
                UDP.send(header, QuanJu.RMS_Copydata);
            }
            else
            {
                header.Function_code = (byte)Struct_test.Gongneng.Peak_Limiter;
                header.Link = LinkFunction.getLinkNum(LinkFunction.LinkName.link_Outpeak, header.chx);
                UDP.send(header, QuanJu.Peak_Copydata);
            }
            // The tip uses UDP.isSendSuccess as read after UDP_tool.waitSendSuccess(2) returns.
            UDP_tool.waitSendSuccess(2);
            UDP_tool.showTip(1, UDP.isSendSuccess);
        }

        //隐藏链接和复制控件
        public void hidden_Link_copy()
        {
            // Hides the link grid, its label and the copy grid, and sets the height to 500.
            gd_Links.Visibility = Visibility.Hidden;
            gd_copy.Visibility = Visibility.Hidden;
            la_link.Visibility = Visibility.Hidden;
            Height = 500;
        }
        //隐藏链接控件
        public void hidden_Link()
        {
            // Hides the link grid and label but keeps the copy grid, moving it to a top margin of
            // 35 with a height of 555.
            gd_Links.Visibility = Visibility.Hidden;
            la_link.Visibility = Visibility.Hidden;
            gd_copy.Margin = new Thickness(0, 35, 0, 0);
            Height = 555;
        }

        #region 桥接的限制器窗口
        /// <summary>
        /// When this value changes, MyPropertyChanged runs, so a binding set by setWindowBridge
        /// retitles and rebinds the window whenever the bound bridge flag changes.
        /// </summary>
        public static readonly DependencyProperty BridgeCH1Property = DependencyProperty.Register("BridgeCH1", typeof(bool), typeof(LimiterWindow), new PropertyMetadata(false, new PropertyChangedCallback(MyPropertyChanged)));
        public bool BridgeCH1//桥接
        {

            get { return (bool)this.GetValue(BridgeCH1Property); }
            set { this.SetValue(BridgeCH1Property, value); }
        }
        public static readonly DependencyProperty BridgeCH2Property = DependencyProperty.Register("BridgeCH2", typeof(bool), typeof(LimiterWindow), new PropertyMetadata(false, new PropertyChangedCallback(MyPropertyChanged)));
        public bool BridgeCH2//桥接
        {
            get { return (bool)this.GetValue(BridgeCH2Property); }
            set { this.SetValue(BridgeCH2Property, value); }
        }
        //桥接信息改变
        private static void MyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Routes by property name: a change of BridgeCH1 updates pair 0 (outputs 1/2) and
            // BridgeCH2 updates pair 1 (outputs 3/4) through setBridgeData.
            LimiterWindow limter = obj as LimiterWindow;
            switch (e.Property.Name)
            {
                case "BridgeCH1":
                    limter.setBridgeData(0);
                    break;
                case "BridgeCH2":
                    limter.setBridgeData(1);
                    break;
            }
        }
        //设置桥接
        private void setWindowBridge()
        {
            // Binds BridgeCH1 and BridgeCH2 OneWay to bridgeOut of QuanJu.CH_out1 and
            // QuanJu.CH_out3. Setting each binding can fire MyPropertyChanged right away if the
            // flag is already true.
            Binding bind_1_bit = new Binding("bridgeOut");
            bind_1_bit.Source = QuanJu.CH_out1;
            bind_1_bit.Mode = BindingMode.OneWay;
            bind_1_bit.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(BridgeCH1Property, bind_1_bit);
            Binding bind_3_bit = new Binding("bridgeOut");
            bind_3_bit.Source = QuanJu.CH_out3;
            bind_3_bit.Mode = BindingMode.OneWay;
            bind_3_bit.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(BridgeCH2Property, bind_3_bit);
        }
        /// <summary>
        /// Reapplies titles and maxima for both pairs, then rebinds the changed pair's control and
        /// moves the selection off a partner tab.
        /// </summary>
        private void setBridgeData(int num)
        {
            setBridgeTitle();
            switch (num)
            {
                case 0:
                    bridge_Binding(ch1Limiter, "ch_out1");
                    // Index 1 is tab 2, the half of the output 1 pair that setBridgeTitle hides
                    // when bridged, so the selection moves to tab 1. Index 3 moves to 2 for the
                    // output 3 pair in the same way.
                    if (TC_Limiter.SelectedIndex == 1)
                    {
                        TC_Limiter.SelectedIndex = 0;
                    }
                    break;
                case 1:
                    bridge_Binding(ch3Limiter, "ch_out3");
                    if (TC_Limiter.SelectedIndex == 3)
                    {
                        TC_Limiter.SelectedIndex = 2;
                    }
                    break;
            }
        }


        //桥接绑定
        public void bridge_Binding(LimiterContol LC, string name)
        {
            // Only ch1Limiter and ch3Limiter can be bridged, and each takes its own flag; any
            // other control gets plain bindings. With the flag set, convert_Expand2 sits on the
            // value and CHV bindings.
            bool isBridge=false;
            if (LC.Equals(ch1Limiter))
            {
                isBridge = BridgeCH1;
            }
            else if (LC.Equals(ch3Limiter))
            {
                isBridge = BridgeCH2;
            }

            // Only Peak_Value, RMS_Value and CHV are rebound, replacing bindingLimiter's versions,
            // and Peak_Value's delay drops to 50 ms. The other bindings stay.
            Binding bind_Peak_Value = new Binding(name + ".Peak_Value");
            bind_Peak_Value.Source = quanju;
            bind_Peak_Value.Mode = BindingMode.TwoWay;
            bind_Peak_Value.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;//数据越界更新控件
            bind_Peak_Value.Delay = 50;
            if (isBridge)
            {
                bind_Peak_Value.Converter = new convert_Expand2();
            }
            LC.SetBinding(LimiterContol.PeakValueProperty, bind_Peak_Value);

            Binding bind_RMS_Value = new Binding(name + ".RMS_Value");
            bind_RMS_Value.Source = quanju;
            bind_RMS_Value.Mode = BindingMode.TwoWay;
            bind_RMS_Value.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            bind_RMS_Value.Delay = 50;
            if (isBridge)
            {
                bind_RMS_Value.Converter = new convert_Expand2();
            }
            LC.SetBinding(LimiterContol.RMSValueProperty, bind_RMS_Value);

            Binding bind_V = new Binding(name + ".CHV");
            bind_V.Source = quanju;
            bind_V.Mode = BindingMode.OneWay;
            bind_V.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            if (isBridge)
            {
                bind_V.Converter = new convert_Expand2();
            }
            LC.SetBinding(LimiterContol.VProperty, bind_V);
        }
        #endregion

        /// <summary>
        /// Entry point: td is the 1-based channel to open. The DEQ button is shown only for the
        /// Uesr.IsMIDARA_Software check combined with flow "h".
        /// </summary>
        public void showLimiter(int td)
        {
            openIndex = td;
            if (Uesr.IsMIDARA_Software() && Uesr.IsFlow("h"))
            {
                bt_DEQ.Visibility = Visibility.Visible;
            }
            // The owner is set before ShowDialog, which blocks until the window closes.
            MainWindow.setOwner(this);
            ShowDialog();
        }

        /// <summary>
        /// Only whole setups compare bridge modes. A stored mode of -1 leaves the paste buttons as
        /// they are, while 0 or 1 enables paste only on tabs with the same mode, so tabs 5 to 8, at
        /// -1, lose paste after a copy from tabs 1 to 4.
        /// </summary>
        private void TC_Limiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Uesr.IsWhole())
            {
                return;
            }
            if(copyMode_RMS!=-1)
            {
                RMS_P.IsEnabled = (copyMode_RMS == getBridgeMode());
            }
            if(copyMode_peak !=-1)
            {
                Peak_P.IsEnabled = (copyMode_peak == getBridgeMode());
            }
        }

        //1是桥接 0不桥接  -1无桥接通道
        private int getBridgeMode()
        {
            // Tabs 0 and 1 share output 1's bridge flag and tabs 2 and 3 share output 3's. Any
            // other index, including -1 for no selection, gives -1.
            switch (TC_Limiter.SelectedIndex)
            {
                case 0:
                case 1:
                    return quanju.ch_out1.bridgeOut ? 1 : 0;
                case 2:
                case 3:
                    return quanju.ch_out3.bridgeOut ? 1 : 0;
                default:
                    return -1;
            }
        }

        #region MIDARA 的DEQ功能
        /// <summary>
        /// Closes this window before opening the DEQ view for the 1-based channel, e.g. tab index 2
        /// opens channel 3.
        /// </summary>
        private void bt_DEQ_Click(object sender, RoutedEventArgs e)
        {
            FrameWindow frame = new FrameWindow();
            Close();
            frame.ShowDEQ_MIDARA(TC_Limiter.SelectedIndex+1);
        }
        #endregion

        //数据复制和粘贴
        private void Limiter_Click(object sender, RoutedEventArgs e)
        {
            // A copy enables the paste button only when it succeeds; a failed copy turns it off.
            Button tag = sender as Button;
            switch(tag.Name)
            {
                case "bt_LimiterCopy":
                    bt_LimiterPast.IsEnabled = CopyLimiterData();
                    break;
                case "bt_LimiterPast":
                    PastLimerData();
                    break;
            }
        }

        //复制数据
        private bool CopyLimiterData()
        {
            // Reads the selected channel's whole limiter block into QuanJu.Limiter_ConpyData. Test
            // mode fills it from DemoData and always reports success.
            byte chx = (byte)TC_Limiter.SelectedIndex;
            if(QuanJu.TestFalge)
            {
                QuanJu.Limiter_ConpyData = UDP_tool.StructToBytes(DemoData.getLimiterStruct(chx));
                return true;
            }
            this.IsEnabled = false;
            // The buffer is cleared so that a non-null value after the request marks a reply;
            // polling stops at the first non-null value or after 100 passes of
            // MainWindow.Sleep(20).
            QuanJu.Limiter_ConpyData = null;
            UDP.SendStruct(Struct_test.Gongneng.Limiter, Struct_test.Responsed.Read, chx, Struct_test.in_out_flag.Out, 0, null);
            int i = 0;
            do
            {
                MainWindow.Sleep(20);
                i++;
            } while (QuanJu.Limiter_ConpyData == null && i < 100);
            this.IsEnabled = true;
            if(QuanJu.Limiter_ConpyData!=null)
            {
                return true;
            }
            return false;
        }
        //粘贴数据
        private void PastLimerData()
        {
            // Writes the stored limiter block to the selected channel over UDP and shows the paste
            // tip for the send result.
            byte chx = (byte)TC_Limiter.SelectedIndex;
            if (!QuanJu.TestFalge)
            {
                UDP.SendStruct(Struct_test.Gongneng.Limiter, Struct_test.Responsed.Write, chx, Struct_test.in_out_flag.Out, 0, QuanJu.Limiter_ConpyData);
                UDP_tool.waitSendSuccess(2);
                UDP_tool.showTip(1, UDP.isSendSuccess);
            }
            else
            {
                // In test mode the bytes go straight to ReceiveDatas.RD_All for the selected
                // channel, with no tip shown.
                ReceiveDatas.RD_All.setLimiterData(chx, QuanJu.Limiter_ConpyData);
            }
        }

    }
}
