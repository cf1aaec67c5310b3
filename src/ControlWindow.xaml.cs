/*
 * Hosts the per-device control window. setCH fills the information panel and the two flow-chart
 * panels with views picked by the device's mode number or flow letter, then rebuilds the preset
 * page, applies rank bindings to the info-bar toggles and reads device names. The window draws its
 * own chrome: buttons tagged h1 or h3 close or minimize, other buttons toggle maximize, and a
 * left-button press anywhere drags the window. Closing usually runs close_save, where a worker
 * thread requests a sync packet, compares it with the initial one and may prompt before closing on
 * the UI thread. OnClosing then cancels the close and hides the window, so the same instance is
 * reused for the next device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Threading;
using 上位机控制程序1.MainViews;
using 上位机控制程序1.Mypages;
using 上位机控制程序1.MyWindows;
using System.ComponentModel;
using 上位机控制程序1.FileTools;
using 上位机控制程序1.Udp;
using System.Windows.Threading;
using 上位机控制程序1.MyWindows1;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.Page;

namespace 上位机控制程序1
{
    /// <summary>
    /// ControlWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ControlWindow : Window
    {
        MyWindows.Save_Recall_Window srw;
        /// <summary>
        /// Preset page created by loadPages on each setCH; the "preset" command calls it and checks
        /// it for null, since it stays null until the first load.
        /// </summary>
        Mypages.PresetPage PrePage;

        Grid allInputgrid = new Grid();

        Grid Out_grid = new Grid();

        TabItem alltabitem = new TabItem();

        TabItem Out_tabitem = new TabItem();

        Information information=new Information();

        /// <summary>
        /// Window-owned QuanJu instance: its Basic settings pick the flow layout and drive closing,
        /// and it is the data context of the IP label.
        /// </summary>
        QuanJu quanju1 = new QuanJu();

        /// <summary>
        /// Set to false by the first setFirst call, so the one-time delay in setFirst runs once per
        /// true value; it is public and can be set again from outside.
        /// </summary>
        public bool first_show = true;

        public ControlWindow()
        {
            InitializeComponent();
            // The window binds to its own members, while the IP label is given quanju1 next so its
            // bindings resolve against the shared settings.
            DataContext = this;
            la_IpString.DataContext = quanju1;

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        /// <summary>
        /// 处理消息队列中的所有消息
        /// </summary>
        public static void DoEvents()
        {
            // Runs pending dispatcher work synchronously: a nested frame is pushed, and ExitFrames
            // is queued at Background priority so it runs only after queued work of higher
            // priority.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);
            try
            {
                // PushFrame blocks here until ExitFrames clears Continue; an
                // InvalidOperationException from pushing the frame is swallowed, so the call then
                // just returns without pumping.
                Dispatcher.PushFrame(frame);
            }
            catch (InvalidOperationException)
            {

            }
        }

        /// <summary>
        /// Dispatcher callback for DoEvents; setting Continue to false ends the nested frame that
        /// DoEvents pushed.
        /// </summary>
        private static object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }

        #region 窗口加载和关闭
        private void tabControl_Selected(object sender, SelectionChangedEventArgs e)
        {
            // Returns early when the selection is not a TabItem, for example while the selected
            // index is briefly -1 during the rank refresh in MenuItem_Click.
            TabItem tem = tabcontrol.SelectedItem as TabItem;
            if (tem == null) return;
            string tabHeader = tem.Header as string;
        }

        /// <summary>
        /// 关闭窗口按钮
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag picks the action: "h1" closes, "h3" minimizes, and any other tag
            // toggles between maximized and normal.
            Button bt = sender as Button;

            if (bt.Tag.ToString() == "h1")
            {
                //退出设备
                UDP.isRefresh = false;
                // Device polling stops and RunNum is reset before either close path runs, so no
                // refresh traffic overlaps the close.
                quanju1.Basic.RunNum = 0;
                // For IAG software or in test mode the window closes right away, with no
                // sync-packet comparison and no save prompt.
                if (Uesr.IsIAG_Software() || QuanJu.TestFalge)
                {
                    上位机控制程序1.Virtuals.VirtualTool.CloseSaveData();
                    上位机控制程序1.LinkFunction.Clear_Link();
                    // The first tab is selected before closing so the next device opens on the
                    // main tab; Close lands in OnClosing, which hides the window.
                    tabcontrol.SelectedIndex = 0;
                    this.Close();
                }
                else
                {
                    // Every other session goes through the asynchronous close that compares device
                    // state and can ask the user to save.
                    close_save();
                }
            }
            else if (bt.Tag.ToString() == "h3")
            {
                this.WindowState = WindowState.Minimized;
            }
            else
            {
                //最大化切换
                if (this.WindowState != WindowState.Maximized)
                {
                    // Only the state changes here; the taskbar margin and the restore glyph are
                    // applied in contrlWindow_SizeChanged, which runs after the resize.
                    this.WindowState = WindowState.Maximized;
                }
                else
                {
                    this.WindowState = WindowState.Normal;
                    // Restoring removes the taskbar margin set while maximized and puts back the
                    // maximize glyph.
                    grid_main.Margin = new Thickness(0);
                    bt.Content = "◻";
                }
            }
        }

        /// <summary>
        /// 窗体鼠标左键按下
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Keyboard focus moves to the menu button first, so a focused control in the window
            // loses focus before the drag begins.
            btnM.Focus();
            try
            {
                // DragMove throws an InvalidOperationException when the left button is no longer
                // down; any exception is swallowed so a quick click does nothing.
                this.DragMove();
            }catch(Exception er)
            {

            }
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The menu bindings are made once per load; the device views come later, from setCH.
            Bingd();
            if (QuanJu.TestFalge && !Uesr.IsVirtualDevice())
            {
                // Demo data is loaded only in test mode and only for a device that is not virtual.
                DemoData.setDemo();
            }
        }

        /// <summary>
        /// 界面接受第一次UDP包，消除大小异常
        /// </summary>
        public void setFirst()
        {
            if (first_show)
            {
                first_show = false;
                // Waits 100 ms via MainWindow.Sleep on the first packet only; later calls return
                // at once while first_show is false.
                上位机控制程序1.MainWindow.Sleep(100);
            }
        }
        #endregion

        #region 加载页面
        /// <summary>
        /// 通过设备编号加载不同的页面
        /// </summary>
        public void setCH()
        {
            // setFirst runs before any view is built, so the first-packet delay comes before the
            // panels are filled.
            setFirst();
            // All three panels are emptied because setCH can run again on the same hidden window
            // for another device; without this the old views would stay.
            informations.Children.Clear();
            liuchengtu.Children.Clear();
            liuchengtu1.Children.Clear();
            // Setting a local IsEnabled replaces any binding made by an earlier Rank_set, so both
            // toggles start enabled; the flow builders may disable the lock toggle, and Rank_set
            // binds only toggles that are still enabled.
            infoBar.cb_sock.IsEnabled = true;
            infoBar.cb_power.IsEnabled = true;
            // Extra tab and Dante output panel start hidden; flows "J" and "M" show them again.
            TI_5.Visibility = Visibility.Collapsed;
            DanteOut.Visibility = Visibility.Collapsed;
            // Devices without a flow letter are laid out by mode number; the rest by flow letter.
            if (!Uesr.IsHasFlow())
            {
                setFlowChart1();
            }
            else
            {
                setFlowChart2();
            }
            // For flow "N" the IP label is shown and a space query is sent to the device.
            if (Uesr.IsFlow("N"))
            {
                la_IpString.Visibility = Visibility.Visible;
                UDP.SendStruct(Struct_test.Gongneng.上位机查询空间, Struct_test.Responsed.查询, 0, Struct_test.in_out_flag.OUT, 0, null);
            }
            else
            {
                la_IpString.Visibility = Visibility.Collapsed;
            }
            // These three steps run after the flow builders because Rank_set reads the IsEnabled
            // values those builders leave on the info-bar toggles.
            loadPages();
            Rank_set();
            readFile();
        }

        /// <summary>
        /// Chooses views by quanju1.Basic.ModeNumber: 102, 103, 203 and 80 have fixed sets, and any
        /// other value falls to the 4-in/4-out layout.
        /// </summary>
        private void setFlowChart1()
        {
            switch (quanju1.Basic.ModeNumber)
            {
                case 102:
                    {
                        Informations.IFT1To2 if12 = new Informations.IFT1To2();
                        informations.Children.Add(if12);
                        FlowChart.CH1To2_input chin1 = new FlowChart.CH1To2_input();
                        liuchengtu.Children.Add(chin1);
                        FlowChart.CH1To2_output chout1 = new FlowChart.CH1To2_output();
                        liuchengtu1.Children.Add(chout1);
                        break;
                    }
                // Mode 103 disables the lock toggle; isDVN_Number(0) then picks the Charge400_100
                // chart pair over the CH1To3 pair, while the information view is IF1To3 in both
                // cases.
                case 103:
                    {
                        infoBar.cb_sock.IsEnabled = false;
                        if (Uesr.isDVN_Number(0))
                        {
                            Informations.IF1To3 if13 = new Informations.IF1To3();
                            informations.Children.Add(if13);
                            FlowChart.Charge400_100_input chin2 = new FlowChart.Charge400_100_input();
                            liuchengtu.Children.Add(chin2);
                            FlowChart.Charge400_100_output chout2 = new FlowChart.Charge400_100_output();
                            liuchengtu1.Children.Add(chout2);
                        }
                        else
                        {
                            Informations.IF1To3 if13 = new Informations.IF1To3();
                            informations.Children.Add(if13);
                            FlowChart.CH1To3_input chin2 = new FlowChart.CH1To3_input();
                            liuchengtu.Children.Add(chin2);
                            FlowChart.CH1To3_output chout2 = new FlowChart.CH1To3_output();
                            liuchengtu1.Children.Add(chout2);
                        }
                        break;
                    }
                case 203:
                    {
                        Informations.IFT2To3 ift23 = new Informations.IFT2To3();
                        informations.Children.Add(ift23);
                        FlowChart.CH2To3_input chin3 = new FlowChart.CH2To3_input();
                        liuchengtu.Children.Add(chin3);
                        FlowChart.CH2To3_output chout3 = new FlowChart.CH2To3_output();
                        liuchengtu1.Children.Add(chout3);
                        break;
                    }
                case 80:
                    {
                        // Mode 80 is the only mode using the Page.Information view with the CH8To8
                        // charts.
                        Page.Information page = new Page.Information();  //放页面
                        informations.Children.Add(page);
                        FlowChart.CH8To8_User chin4 = new FlowChart.CH8To8_User();
                        liuchengtu.Children.Add(chin4);
                        FlowChart.Ch8To8 chout4 = new FlowChart.Ch8To8();
                        liuchengtu1.Children.Add(chout4);
                        break;
                    }
                // Any unlisted mode number gets a 4x4 layout: IAG views with Flow114 charts when
                // ISVN(112) is true, otherwise the plain CH4To4 set.
                default:
                    {
                        if (Uesr.ISVN(112))
                        {
                            Informations.IFT44_IAG ift12 = new Informations.IFT44_IAG();
                            informations.Children.Add(ift12);
                            FlowChart.Flow114.CH4To4_input_114 chin1 = new FlowChart.Flow114.CH4To4_input_114();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow114.CH4To4_output_114 chout1 = new FlowChart.Flow114.CH4To4_output_114();
                            liuchengtu1.Children.Add(chout1);
                        }
                        else
                        {
                            Informations.IFT44 ift12 = new Informations.IFT44();
                            informations.Children.Add(ift12);
                            FlowChart.CH4To4_input chin1 = new FlowChart.CH4To4_input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.CH4To4_output chout1 = new FlowChart.CH4To4_output();
                            liuchengtu1.Children.Add(chout1);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds views by flow letter: uppercase letters are used when IsWhole is true and
        /// lowercase ones otherwise. An unknown letter hits the default branch, which adds nothing
        /// and leaves all three panels empty.
        /// </summary>
        private void setFlowChart2()
        {
            if (Uesr.IsWhole())
            {
                switch (quanju1.Basic.FlowNum)
                {
                    case "A":
                        {
                            Informations.IFT44 ift12 = new Informations.IFT44();
                            informations.Children.Add(ift12);
                            FlowChart.CH4To4_input chin1 = new FlowChart.CH4To4_input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.CH4To4_output chout1 = new FlowChart.CH4To4_output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    // Flow "B" branches on the version checks in this order: 117, then 116, then
                    // the plain IAG charts; when ISVN(115) is false the Flow114 views are used.
                    case "B":
                        {
                            if (Uesr.ISVN(115))
                            {
                                if (Uesr.ISVN(117))
                                {
                                    // Main_Whole_TY is the default view here; it is replaced by
                                    // Main_Whole_Special when IsFixedMinGain is true, or else by
                                    // Main_Whole_TY_Gain for IBO or DAP software.
                                    UserControl ift12 = new MainViews.Main_Whole_TY();
                                    if (SoftwareTool.IsFixedMinGain())
                                    {
                                        ift12 = new MainViews.Main_Whole_Special();
                                    }
                                    else if (Uesr.IsIBO_Software() ||
                                        Uesr.IsDAP_Software())
                                    {
                                        ift12 = new MainViews.Main_Whole_TY_Gain();
                                    }
                                    informations.Children.Add(ift12);
                                    FlowChart.IXRATRA.IxratraInput_117 chin1 = new FlowChart.IXRATRA.IxratraInput_117();
                                    liuchengtu.Children.Add(chin1);
                                    FlowChart.IXRATRA.IxratraOutput_117 chout1 = new FlowChart.IXRATRA.IxratraOutput_117();
                                    liuchengtu1.Children.Add(chout1);
                                }
                                else if (Uesr.ISVN(116))
                                {
                                    Informations.IFT44 ift12 = new Informations.IFT44();
                                    informations.Children.Add(ift12);
                                    FlowChart.CH4To4_input_IAG chin1 = new FlowChart.CH4To4_input_IAG();
                                    liuchengtu.Children.Add(chin1);
                                    FlowChart.Flow116.CH4To4_output_116 chout1 = new FlowChart.Flow116.CH4To4_output_116();
                                    liuchengtu1.Children.Add(chout1);
                                }
                                else
                                {
                                    Informations.IFT44 ift12 = new Informations.IFT44();
                                    informations.Children.Add(ift12);
                                    FlowChart.CH4To4_input_IAG chin1 = new FlowChart.CH4To4_input_IAG();
                                    liuchengtu.Children.Add(chin1);
                                    FlowChart.CH4To4_output_IAG chout1 = new FlowChart.CH4To4_output_IAG();
                                    liuchengtu1.Children.Add(chout1);

                                }
                            }
                            else
                            {
                                Informations.IFT44_IAG ift12 = new Informations.IFT44_IAG();
                                informations.Children.Add(ift12);
                                FlowChart.Flow114.CH4To4_input_114 chin1 = new FlowChart.Flow114.CH4To4_input_114();
                                liuchengtu.Children.Add(chin1);
                                FlowChart.Flow114.CH4To4_output_114 chout1 = new FlowChart.Flow114.CH4To4_output_114();
                                liuchengtu1.Children.Add(chout1);
                            }
                            break;
                        }
                    case "C":
                        {
                            Informations.IFT44 ift12 = new Informations.IFT44();
                            informations.Children.Add(ift12);
                            FlowChart.Device_DK_Input chin1 = new FlowChart.Device_DK_Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Device_DK_Output chout1 = new FlowChart.Device_DK_Output();
                            liuchengtu1.Children.Add(chout1);

                            break;
                        }
                    case "D":
                        {
                            Informations.IFT44 ift12 = new Informations.IFT44();
                            informations.Children.Add(ift12);
                            FlowChart.IXRATRA.Ixratra44Input chin1 = new FlowChart.IXRATRA.Ixratra44Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.IXRATRA.Ixratra44Output chout1 = new FlowChart.IXRATRA.Ixratra44Output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "E":
                        {
                            // Flow "E" turns the lock toggle off, so Rank_set leaves it disabled
                            // and unbound.
                            infoBar.cb_sock.IsEnabled = false;
                            Informations.IFT44 ift12 = new Informations.IFT44();
                            informations.Children.Add(ift12);
                            FlowChart.HS.Device_ADK_Input chin1 = new FlowChart.HS.Device_ADK_Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.HS.Device_ADK_Output chout1 = new FlowChart.HS.Device_ADK_Output();
                            liuchengtu1.Children.Add(chout1);

                            break;
                        }
                    case "F":
                        {
                            Informations.IFT44 ift12 = new Informations.IFT44();
                            informations.Children.Add(ift12);
                            FlowChart.Flow117.Whole1701_Input_117 chin1 = new FlowChart.Flow117.Whole1701_Input_117();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow117.Whole1701_Output_117 chout1 = new FlowChart.Flow117.Whole1701_Output_117();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "G":
                        {
                            UserControl ift12 = new MainViews.Main_Whole_TY();
                            informations.Children.Add(ift12);
                            FlowChart.IXRATRA.IxratraInput_117 chin1 = new FlowChart.IXRATRA.IxratraInput_117();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.IXRATRA.IxratraOutput_117 chout1 = new FlowChart.IXRATRA.IxratraOutput_117();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "H":
                        {
                            UserControl ift12 = new MainViews.Main_Whole_Special();
                            informations.Children.Add(ift12);
                            FlowChart.IXRATRA.IxratraInput_117 chin1 = new FlowChart.IXRATRA.IxratraInput_117();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Fentetro.FentetroOutput_118 chout1 = new FlowChart.Fentetro.FentetroOutput_118();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    // Flows "I" and "J" share the GALVEMEX flow charts; only the information view
                    // differs, and "J" also shows the TI_5 tab.
                    case "I"://ICP-T
                    case "J":
                        {
                            UserControl ift12;
                            if (quanju1.Basic.FlowNum == "J")
                            {
                                TI_5.Visibility = Visibility.Visible;
                                ift12 = new MainViews.Main_GALVEMEX();
                            }
                            else
                            {
                                ift12 = new MainViews.Main_GainView_NoInput();
                            }
                            informations.Children.Add(ift12);
                            FlowChart.Flow118.GALVEMEX_Flow_in chin1 = new FlowChart.Flow118.GALVEMEX_Flow_in();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow118.GALVEMEX_Flow_out chout1 = new FlowChart.Flow118.GALVEMEX_Flow_out();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    // Flow "K" fills only the first flow panel; Rank_set collapses the second flow
                    // tab for "K", so its empty panel is never shown.
                    case "K":
                        {
                            UserControl main_gain = new MainViews.Main_GainView();
                            informations.Children.Add(main_gain);
                            FlowChart.Flow118.DD_Flow chout1 = new FlowChart.Flow118.DD_Flow();
                            liuchengtu.Children.Add(chout1);
                            break;
                        }
                    case "M":
                        {
                            UserControl ift12 = new MainViews.Main_XC44();
                            informations.Children.Add(ift12);
                            FlowChart.IXRATRA.XC44Input xc = new FlowChart.IXRATRA.XC44Input();
                            liuchengtu.Children.Add(xc);
                            FlowChart.IXRATRA.XC44Output xcout = new FlowChart.IXRATRA.XC44Output();
                            liuchengtu1.Children.Add(xcout);
                            // Line mode 5 is the only case where the Dante output panel is shown;
                            // the loop sends four reads, for outputs 0 to 3.
                            if (QuanJu.Basic1.LineMode == 5)
                            {
                                DanteOut.Visibility = Visibility.Visible;
                                // The flow "M" sync carries no Dante routing: each output's source is read.
                                for (byte i = 0; i < 4; i++)
                                    UDP.SendStruct(Struct_test.Gongneng.DanteSourceNum, Struct_test.Responsed.Read, i, Struct_test.in_out_flag.in_flag);
                            }
                            break;
                        }
                    case "N":
                        {
                            UserControl ift12 = new MainViews.Main_Whole_TY();
                            informations.Children.Add(ift12);
                            FlowChart.IXRATRA.IxratraInput_117 chin1 = new FlowChart.IXRATRA.IxratraInput_117();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.IXRATRA.IxratraOutput_117 chout1 = new FlowChart.IXRATRA.IxratraOutput_117();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "P":
                        {
                            UserControl main_gain = new MainViews.Main_GainView();
                            informations.Children.Add(main_gain);
                            FlowChart.IXRATRA.IxratraInput_117 chin1 = new FlowChart.IXRATRA.IxratraInput_117();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.IXRATRA.IxratraOutput_117 chout1 = new FlowChart.IXRATRA.IxratraOutput_117();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    // An unknown uppercase letter adds no views.
                    default:
                        break;
                }
            }
            else
            {
                // The lock toggle is disabled for every lowercase flow first; cases "d", "h", "i",
                // "o" and "r" enable it again, and "n" and "q" do so only when geDevcieVN1() is 2
                // or 3.
                infoBar.cb_sock.IsEnabled = false;
                switch (quanju1.Basic.FlowNum)
                {
                    case "a":
                        {
                            Informations.IF1To3 if13 = new Informations.IF1To3();
                            informations.Children.Add(if13);
                            UserControl chin1;
                            // Flow "a" swaps only the input chart, taking Q12D_input when
                            // ISVN(116) is true; the information view and the output chart are
                            // fixed.
                            if (Uesr.ISVN(116))
                            {
                                chin1 = new FlowChart.Flow116.Q12D_input();
                            }
                            else
                            {
                                chin1 = new FlowChart.Charge400_100_input();
                            }
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Charge400_100_output chout1 = new FlowChart.Charge400_100_output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "b":
                        {
                            UserControl info;
                            // Flow "b" uses the 1-to-2 information view when OutTDNum is 2 and
                            // IF1To3 for any other count, with the CH1To3 charts either way.
                            if (quanju1.Basic.OutTDNum == 2)
                            {
                                info = new Informations.IF1To1_2();
                            }
                            else
                            {
                                info = new Informations.IF1To3();
                            }
                            informations.Children.Add(info);
                            FlowChart.CH1To3_input chin1 = new FlowChart.CH1To3_input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.CH1To3_output chout1 = new FlowChart.CH1To3_output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "c":
                        {
                            Informations.IFT1To2 if12 = new Informations.IFT1To2();
                            informations.Children.Add(if12);
                            FlowChart.CH1To2_input chin1 = new FlowChart.CH1To2_input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.CH1To2_output chout1 = new FlowChart.CH1To2_output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "d":
                        {
                            infoBar.cb_sock.IsEnabled = true;
                            Informations.IFT2To3 ift23 = new Informations.IFT2To3();
                            informations.Children.Add(ift23);
                            FlowChart.CH2To3_input chin1 = new FlowChart.CH2To3_input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.CH2To3_output chout1 = new FlowChart.CH2To3_output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "e":
                        {
                            Informations.IF1To3 if13 = new Informations.IF1To3();
                            informations.Children.Add(if13);
                            FlowChart.APF.BetaThree13_in chin1 = new FlowChart.APF.BetaThree13_in();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.APF.BetaThree13_out chout1 = new FlowChart.APF.BetaThree13_out();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "f":
                        {
                            UserControl info = new Informations.IF1To1_2();
                            // The view ends up as Main_UniversalActive when ISVN(117) is true and
                            // IF1To1_2 otherwise; the Flow116 1-to-2 charts are used in both
                            // cases.
                            if (Uesr.ISVN(117))
                            {
                                info = new MainViews.Main_UniversalActive();
                            }
                            else
                            {
                                info = new Informations.IF1To1_2();
                            }
                            informations.Children.Add(info);
                            FlowChart.Flow116.CH1To2_input_116 chin1 = new FlowChart.Flow116.CH1To2_input_116();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow116.CH1To2_output_116 chout1 = new FlowChart.Flow116.CH1To2_output_116();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "g":
                        {
                            Informations.IF1To1_2 if112 = new Informations.IF1To1_2();
                            informations.Children.Add(if112);
                            FlowChart.HS.Device_g_Input chin1 = new FlowChart.HS.Device_g_Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow116.CH1To2_output_116 chout1 = new FlowChart.Flow116.CH1To2_output_116();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "h":
                        {
                            infoBar.cb_sock.IsEnabled = true;
                            UserControl info = new MainViews.Main_UniversalActive();
                            informations.Children.Add(info);
                            FlowChart.Flow117.UniversalActive_Input_117 chin1 = new FlowChart.Flow117.UniversalActive_Input_117();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow117.UniversalActive_Output117 chout1 = new FlowChart.Flow117.UniversalActive_Output117();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "i":
                        {
                            infoBar.cb_sock.IsEnabled = true;
                            UserControl info = new MainViews.Main_LT110C_A();
                            informations.Children.Add(info);
                            FlowChart.HS.LT110C_A_Input chin1 = new FlowChart.HS.LT110C_A_Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.HS.LT110C_A_Output chout1 = new FlowChart.HS.LT110C_A_Output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "j":
                        {
                            UserControl info = new MainViews.Main_M_One();
                            informations.Children.Add(info);
                            FlowChart.HS.HSM_One_Input chin1 = new FlowChart.HS.HSM_One_Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow116.CH1To2_output_116 chout1 = new FlowChart.Flow116.CH1To2_output_116();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    // Like "K", flow "k" fills only the first flow panel, and Rank_set hides the
                    // second flow tab for it.
                    case "k":
                        {
                            UserControl info = new MainViews.Main_Flow_k();
                            informations.Children.Add(info);
                            UserControl flow = new FlowChart.Flow118.FlowLND();
                            liuchengtu.Children.Add(flow);
                            break;
                        }
                    case "l":
                        {
                            UserControl info = new MainViews.Main_UniversalActive();
                            informations.Children.Add(info);
                            FlowChart.HS.AT1800D_Input chin1 = new FlowChart.HS.AT1800D_Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.HS.AT1800D_Output chout1 = new FlowChart.HS.AT1800D_Output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "m":
                        {
                            UserControl info = new MainViews.Main_Q12F();
                            informations.Children.Add(info);
                            FlowChart.HS.Q12F_Input chin1 = new FlowChart.HS.Q12F_Input();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.HS.Q12F_Output chout1 = new FlowChart.HS.Q12F_Output();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "n":
                        {
                            // geDevcieVN1 is called up to twice here; a value of 2 or 3 brings
                            // back the lock toggle that was disabled above.
                            if (Uesr.geDevcieVN1() == 2 || Uesr.geDevcieVN1() == 3)
                            {
                                infoBar.cb_sock.IsEnabled = true;
                            }
                            UserControl main_gain = new MainViews.Main_GainView();
                            informations.Children.Add(main_gain);
                            FlowChart.Flow118.GL212A_Flow_in chin1 = new FlowChart.Flow118.GL212A_Flow_in();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow118.GL212A_Flow_out chout1 = new FlowChart.Flow118.GL212A_Flow_out();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    // Flow "o" enables the lock toggle and fills only the first flow panel;
                    // Rank_set hides the second flow tab for it as well.
                    case "o":
                        {
                            infoBar.cb_sock.IsEnabled = true;
                            UserControl info = new MainViews.Main_Flow_o();
                            informations.Children.Add(info);
                            UserControl flow = new FlowChart.Flow118.FDB_LC_Flow();
                            liuchengtu.Children.Add(flow);
                            break;
                        }
                    // Flow "q" builds the same views and toggle rule as flow "n".
                    case "q":
                        {
                            if (Uesr.geDevcieVN1() == 2 || Uesr.geDevcieVN1() == 3)
                            {
                                infoBar.cb_sock.IsEnabled = true;
                            }
                            UserControl main_gain = new MainViews.Main_GainView();
                            informations.Children.Add(main_gain);
                            FlowChart.Flow118.GL212A_Flow_in chin1 = new FlowChart.Flow118.GL212A_Flow_in();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow118.GL212A_Flow_out chout1 = new FlowChart.Flow118.GL212A_Flow_out();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    case "r":
                        {
                            infoBar.cb_sock.IsEnabled = true;
                            UserControl main_gain = new MainViews.Main_GainView();
                            informations.Children.Add(main_gain);
                            FlowChart.Flow118.DP1_Flow_In chin1 = new FlowChart.Flow118.DP1_Flow_In();
                            liuchengtu.Children.Add(chin1);
                            FlowChart.Flow118.DP1_Flow_Out chout1 = new FlowChart.Flow118.DP1_Flow_Out();
                            liuchengtu1.Children.Add(chout1);
                            break;
                        }
                    // An unknown lowercase letter adds no views, but the lock toggle stays
                    // disabled.
                    default:
                        break;
                }
            }
        }
        #endregion

        //加载prepage页面
        public void loadPages()
        {
            // A new Frame and PresetPage are made on each call, so preset state from the last
            // device is not kept; PrePage points at the new page.
            Frame contentFrame = new Frame();
            PrePage = new PresetPage();
            contentFrame.Content = PrePage;
            // Content is cleared before the new frame is set, which drops the previous frame from
            // the preset tab.
            TI_preset.Content = null;
            TI_preset.Content = contentFrame;
            
        }

        /// <summary>
        /// 菜单按钮
        /// </summary>
        private void btnM_Click(object sender, RoutedEventArgs e)
        {
            // The context menu opens positioned on the menu button instead of the mouse location.
            Menu.PlacementTarget = btnM;
            Menu.IsOpen = true;

        }

        #region 菜单选项处理
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;

            // The clicked item's Tag picks the action; a null Tag would throw here, so every item
            // wired to this handler needs one.
            switch (mi.Tag.ToString())
            {

                case "Permission":

                    // The rank is stored before the modal dialog so a change can be detected once
                    // ShowDialog returns.
                    int beforRank = Uesr.getRank();
                    Rank_Window r = new Rank_Window();
                    MainWindow.setOwner(r);
                    r.ShowDialog();
                    if (beforRank != Uesr.getRank())
                    {
                        // When the rank changed, the tab selection is cleared and then restored
                        // after a 20 ms pause, which forces a real selection change so the current
                        // tab's content reacts to the new rank.
                        int index = tabcontrol.SelectedIndex;
                        tabcontrol.SelectedIndex = -1;
                        MainWindow.Sleep(20);
                        tabcontrol.SelectedIndex = index;

                    }
                    break;

                default:
                    // Language and theme items only need to become checked; the TwoWay bindings
                    // made in Bingd pass that change through the fromat_radio converter to
                    // QuanJu.Basic1.
                    mi.IsChecked = true;
                    break;
            }
        }
        #endregion

        #region CommandBinding
        /// <summary>
		/// 此方法处理命令处理程序的执行。
		/// </summary>
		private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter's string form picks the action, so each binding to this
            // handler must pass a non-null parameter; unknown values do nothing.
            switch (e.Parameter.ToString())
            {
                // "switch" and "test" both toggle test mode on the window's settings.
                case "switch":
                case "test":
                    {
                        quanju1.Basic.isTestModle=!quanju1.Basic.isTestModle;
                        break;
                    }
                case "preset":
                    {
                        if (PrePage != null)
                        {
                            PrePage.setPreVisibility();
                        }
                        break;
                    }
                case "BMP":
                    {
                        // Ranks of 1 or lower cannot open the BMP window.
                        if (Uesr.getRank() <= 1) break;
                        BMP_Window bmp = new BMP_Window();
                        bmp.ShowDialog();
                    }
                    break;
                case "Remote_down":
                    {
                        // The update window opens only while a remote connection is active.
                        if (!UDP.Is_Remote)
                        {
                            break;
                        }
                        // Device refresh is paused while the modal update window is open and
                        // resumes when it closes, since ShowDialog blocks until then.
                        UDP.isRefresh = false;
                        UpdateWindow_User upw = new UpdateWindow_User();
                        MainWindow.setOwner(upw);
                        upw.init(quanju1.Basic.BasicDevice.IP,
                            quanju1.Basic.BasicDevice.AutoName);
                        upw.ShowDialog();
                        UDP.isRefresh = true;
                        break;
                    }
                default: break;
            } 
        }
        #endregion

        private void contrlWindow_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closing is always cancelled and the window is only hidden, so this instance is reused.
        /// Per-session state is reset first: the scenario name, saved names and input state. Every
        /// other open window is closed except those titled "AB Control" (the main window) or "DesignerWindow".
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The reset happens before the other windows are closed, so the next device starts
            // with a blank scenario name and no saved names or input state.
            quanju1.Basic.ScenarioModeName = "---";
            quanju1.saveNames.RestSaveNames();
            QuanJu.ResetInputState();//清除输入相关的状态
            sPowerPage1.isChange = false;//下一台设备的功率分配页重新读取
            // Windows named neither "AB Control" nor "DesignerWindow" are closed, so pop-out
            // windows opened for this device, such as the EQ windows, do not outlive the session.
            foreach (Window window in Application.Current.Windows)
            {
                if (window != this && !"AB Control".Equals(window.Title) && !"DesignerWindow".Equals(window.Title))
                {
                    window.Close();
                }
            }
            this.Hide();
            // Cancelling keeps this instance alive; Hide has already removed it from the screen.
            e.Cancel = true;
        }

        /// <summary>
        /// 窗口大小改变
        /// </summary>
        private void contrlWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            List<My_EQ> myEQs = new List<My_EQ>(); 
            myEQs.Add(QuanJu.allInput_tongdao_one.HP);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ1);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ2);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ3);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ4);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ5);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ6);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ7);
            myEQs.Add(QuanJu.allInput_tongdao_one.EQ8);
            myEQs.Add(QuanJu.allInput_tongdao_one.LP);

            // Only the maximized case is handled here; the restore path in Button_Click resets the
            // margin and glyph.
            if (WindowState == WindowState.Maximized)
            {
                // While maximized the main grid gets the taskbar's thickness as a margin, so the
                // borderless window's content is not hidden under the taskbar.
                grid_main.Margin = Clipboard.getTaskbarThickness() ;

                bt_max.Content = "▣";
            }
        }


        /// <summary>
        /// 窗体失去焦点时关闭所有弹出框
        /// </summary>
        private void contrlWindow_Deactivated(object sender, EventArgs e)
        {
            // Finds open popups in the whole application: for each HwndSource, it takes the root
            // visual as a FrameworkElement and keeps the ones whose parent is an open Popup.
            var popups = PresentationSource.CurrentSources.OfType<HwndSource>()
           .Select(h => h.RootVisual).OfType<FrameworkElement>()
           .Select(f => f.Parent).OfType<Popup>().Where(p => p.IsOpen);
            // The query is copied to a list first because closing a popup removes its source from
            // CurrentSources, which would change the sequence being enumerated.
            popups.ToList().ForEach(pop => pop.IsOpen = false);
        }

        //窗口关闭是保存数据，注意Windows关闭顺序
        private void close_save()
        {
            // Last_Sync is cleared so the wait loop below only picks up a sync packet that arrives
            // after this request.
            QuanJu.Last_Sync = null;
            // The window is disabled for the whole close sequence and enabled again just before
            // Close.
            IsEnabled = false;
            if (Uesr.IsFlow("J"))
            {
                // For flow "J" unsaved power allocation is settled on the UI thread before the
                // background close begins.
                SavePowerAllocation();
            }

            // The wait runs on a worker thread so the UI thread stays free to process the incoming
            // packet and any dispatched prompts.
            new Thread(() =>
            {
                Thread.Sleep(100);
                // The sync request is sent 100 ms after the thread starts; the reply is expected
                // to fill QuanJu.Last_Sync.
                上位机控制程序1.Udp.UDP.sendSync();
                int time_del = 0;

                // The wait is polled in 20 ms steps: 50 steps give about 1 s, and the 100 steps
                // used over RS485 give about 2 s.
                int time_all = 50;//获取psdpp数据 超时时间

                if(上位机控制程序1.Udp.UDP.Rs485.isUse)
                {
                    time_all = 100;
                }

                // The loop ends once the packet arrives or time_del reaches time_all; for example
                // with time_all = 50 it exits after the 50th 20 ms sleep.
                while (QuanJu.Last_Sync == null)
                {
                    time_del++;
                    Thread.Sleep(20);
                    if (time_del >= time_all)
                    {
                        break;
                    }
                }
                // If no packet arrived, or there is no initial packet, or the lengths differ, no
                // prompt appears and the close continues.
                if (QuanJu.Last_Sync != null)
                {
                    if (QuanJu.Initial_Sync != null)
                    {
                        if (QuanJu.Last_Sync.Length == QuanJu.Initial_Sync.Length)
                        {
                            // The prompt appears only when the current packet differs from the one
                            // taken at the start of the session.
                            if (!Clipboard.compare_byteArr(QuanJu.Last_Sync, QuanJu.Initial_Sync))//相同返回ture
                            {
                                // The prompt text is read from the first merged resource
                                // dictionary under the key "save_tip".
                                ResourceDictionary d_rd = Application.Current.Resources.MergedDictionaries[0];
                                string save_str = (string)d_rd["save_tip"];

                                // Invoke is synchronous, so the worker waits for the user's answer
                                // before the close step below is dispatched.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    // Flow "f" sends the current packet back when the user
                                    // accepts; every other flow sends the initial packet when the
                                    // user declines, returning the device to its starting state.
                                    if (上位机控制程序1.Uesr.IsFlow("f"))
                                    {
                                        if (上位机控制程序1.MainWindow.Show_isokWindow(save_str))
                                        {
                                            上位机控制程序1.Udp.UDP.SendStruct(Struct_test.Gongneng.跨通路和同步输入控件, 0, QuanJu.Last_Sync);
                                        }
                                    }
                                    else
                                    {
                                        if (!上位机控制程序1.MainWindow.Show_isokWindow(save_str))
                                        {
                                            上位机控制程序1.Udp.UDP.SendStruct(Struct_test.Gongneng.跨通路和同步输入控件, 0, QuanJu.Initial_Sync);
                                        }
                                    }

                                }));

                            }
                        }
                    }

                }



                // The final step runs on the UI thread: links are cleared, the first tab is
                // selected, the window is enabled, and Close hides it through OnClosing.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // Any exception in this final step is swallowed, which also skips the rest of
                    // it and can leave the window disabled.
                    try
                    {
                        LinkFunction.Clear_Link();
                        tabcontrol.SelectedIndex = 0;
                        MainWindow.Sleep(10);
                        IsEnabled = true;
                        Close();
                    }
                    catch
                    {
                       
                    }

                }));
            }).Start();
        }

        private void Rank_set()
        {
            // Both flow tabs are first shown with the "Input_Control" header; flows "k", "K" and
            // "o" then hide the second tab and use the "Control" header.
            tabi_liucheng1.Visibility =  Visibility.Visible;
            // SetResourceReference keeps the header tied to the resource key, so it follows a
            // change of the resource dictionary, such as a language switch.
            tabi_liucheng.SetResourceReference(HeaderedContentControl.HeaderProperty, "Input_Control");
            if (Uesr.IsFlow("k") || Uesr.IsFlow("K") || Uesr.IsFlow("o"))
            {
                tabi_liucheng1.Visibility = Visibility.Collapsed;
                tabi_liucheng.SetResourceReference(HeaderedContentControl.HeaderProperty, "Control");
            }
            // Only toggles left enabled by the flow builders are bound, so a toggle a flow
            // disabled stays off regardless of rank.
            if (infoBar.cb_sock != null && infoBar.cb_sock.IsEnabled)
            {
                // The lock toggle's IsEnabled follows QuanJu.MyRankS.basic_Lock one way; the
                // standby toggle below follows basic_Standby in the same way.
                Binding myBinding5 = new Binding("basic_Lock");
                myBinding5.Source = QuanJu.MyRankS;
                myBinding5.Mode = BindingMode.OneWay;
                myBinding5.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                infoBar.cb_sock.SetBinding(UIElement.IsEnabledProperty, myBinding5);
            }
            if (infoBar.cb_power != null && infoBar.cb_power.IsEnabled)
            {
                Binding myBinding6 = new Binding("basic_Standby");
                myBinding6.Source = QuanJu.MyRankS;
                myBinding6.Mode = BindingMode.OneWay;
                myBinding6.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                infoBar.cb_power.SetBinding(UIElement.IsEnabledProperty, myBinding6);
            }
        }

        public void Bingd()
        {
            // The language and theme menu items are bound in pairs to the same QuanJu.Basic1
            // property, with ConverterParameter 1 or 2 as the only difference between the two
            // items of a pair.
            Binding myBinding = new Binding("Language");
            myBinding.Source = QuanJu.Basic1;
            myBinding.Mode = BindingMode.TwoWay;
            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            myBinding.Converter = new fromat_radio();
            myBinding.ConverterParameter = 1;
            // The Chinese item gets parameter 1 and the English item parameter 2; TwoWay mode lets
            // a click on either item reach Language through the converter.
            MI_zh.SetBinding(MenuItem.IsCheckedProperty, myBinding);
            Binding myBinding2 = new Binding("Language");
            myBinding2.Source = QuanJu.Basic1;
            myBinding2.Mode = BindingMode.TwoWay;
            myBinding2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            myBinding2.Converter = new fromat_radio();
            myBinding2.ConverterParameter = 2;
            MI_en.SetBinding(MenuItem.IsCheckedProperty, myBinding2);

            // The two theme items use Theme with parameters 1 and 2, in the same pattern as the
            // language items.
            Binding myBinding_tm1 = new Binding("Theme");
            myBinding_tm1.Source = QuanJu.Basic1;
            myBinding_tm1.Mode = BindingMode.TwoWay;
            myBinding_tm1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            myBinding_tm1.Converter = new fromat_radio();
            myBinding_tm1.ConverterParameter = 1;
            MI_tm1.SetBinding(MenuItem.IsCheckedProperty, myBinding_tm1);
            Binding myBinding_tm2 = new Binding("Theme");
            myBinding_tm2.Source = QuanJu.Basic1;
            myBinding_tm2.Mode = BindingMode.TwoWay;
            myBinding_tm2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            myBinding_tm2.Converter = new fromat_radio();
            myBinding_tm2.ConverterParameter = 2;
            MI_tm2.SetBinding(MenuItem.IsCheckedProperty, myBinding_tm2);

        }

        /// <summary>
        /// 界面开启的时候，读取设备名称信息
        /// </summary>
        private void readFile()
        {
            // Runs last in setCH, after the views for the new device have been built.
            FalseSpeaker.ReadDeviceFNames();
        }

        private void MenuItem6666_Click(object sender, RoutedEventArgs e)
        {
            // Each click opens another non-modal output EQ window; OnClosing closes any left open
            // when this window closes.
            EQWindow_Output_TongDao eqWindow = new EQWindow_Output_TongDao();
            eqWindow.Show();
        }

        private void MenuItemtest2_Click(object sender, RoutedEventArgs e)
        {
            // Each click opens another non-modal input EQ window.
            EQWindow_Input_TongDao eqWindow = new EQWindow_Input_TongDao();
            eqWindow.Show();
        }

        private void TabItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Tab clicks are intercepted only for flow "J", and only while the power allocation
            // page has unsaved changes.
            if (上位机控制程序1.Uesr.IsFlow("J"))
            {
                if (sPowerPage1 != null && sPowerPage1.getIsChange())
                {
                    // Marking the event handled stops the tab control from switching by itself, so
                    // the save prompt can come first.
                    e.Handled = true;


                    TabItem item = sender as TabItem;
                    int index = 0;
                    // Tab names map to positions 0 to 3; any other name keeps index 0 and selects
                    // the first tab.
                    switch (item.Name)
                    {
                        case "tabi_main":
                            index = 0;
                            break;
                        case "tabi_liucheng":
                            index = 1;
                            break;
                        case "tabi_liucheng1":
                            index = 2;
                            break;
                        case "TI_preset":
                            index = 3;
                            break;
                    }
                    SavePowerAllocation();

                    // The clicked tab is selected by hand after the prompt, whatever the user
                    // answered.
                    tabcontrol.SelectedIndex = index;
                }

            }
        }


        //判断是否需要选择保存
        private void SavePowerAllocation()
        {

            // The prompt appears only when the page reports changes. Declining drops those
            // changes, so the page reads the unit again when it is next shown.
            if (sPowerPage1 != null && sPowerPage1.getIsChange())
            {
                // The prompt text comes from the "Tip_SavePowerAllocation" resource; FindResource
                // throws if that key is missing.
                if (MainWindow.Show_isokWindow((string)this.FindResource("Tip_SavePowerAllocation")))
                {
                    // On confirmation the page's save handler is called directly with null sender
                    // and arguments.
                    sPowerPage1.bt_saveClick(null, null);
                }
                // The change flag is cleared after either answer, so the prompt does not come back
                // for the same edits.
                sPowerPage1.isChange = false;
            }
        }
    }
}
