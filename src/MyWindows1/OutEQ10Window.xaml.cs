/*
 * Hosts the output EQ editor: one tab page per output channel (up to eight), plus link checkboxes,
 * copy/paste and file save/import of one channel's EQ block, a measurement-curve overlay and an
 * optional side panel for delay, trim, polarity and mute. setTongdao fits the tabs and link
 * columns to the device's output count, then calls setTitle, which labels the tabs for the current
 * flow or variant and sets up the side panel. A tab change updates the static QuanJu.This_TONGDAO,
 * reloads that page, moves the SmaartTool curves onto its canvas and rebinds the side panel. Copy
 * and save read the channel's EQ over UDP into the shared QuanJu.inEQ_Copydata; paste and import
 * write a block to the selected channel. When QuanJu.TestFalge is set, DemoData and
 * RD_All.Output10_eq are used instead of the UDP exchange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.Page;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using 上位机控制程序1.ReceiveDatas;
using System.Windows.Threading;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// OutEQ10Window.xaml 的交互逻辑
    /// </summary>
    public partial class OutEQ10Window : Window
    {
        /// <summary>
        /// Serves as the window's DataContext. Its link1..link8 objects back the link checkboxes,
        /// and its outNames and Basic values feed the channel names, titles and window height.
        /// </summary>
        private QuanJu quanju = new QuanJu();
        /// <summary>
        /// Page on which the SmaartTool curves are drawn. It is null until the tab control first
        /// reports a selection. Window_Loaded uses it without a null check, so the initial
        /// selection must already have set it.
        /// </summary>
        private Page_Output_Tongdao_one_10 out_tongdao_select;
        /// <summary>
        /// Created in Window_Loaded from the canvas size and handed to SmaartWindow, so the window
        /// and the overlay panel draw the same polyline objects.
        /// </summary>
        private SmaartTool smaarttool;
        /// <summary>
        /// -1 means no device copy is held. Otherwise it is the CPCR value of the channel that was
        /// copied, and tab changes use it to decide whether paste is allowed.
        /// </summary>
        private int Copy_Mode = -1;
        public OutEQ10Window()
        {
            this.InitializeComponent();
            // The measurement toggle is shown only for the IAG software edition.
            this.bt_Smaart.Visibility = Visibility.Collapsed;
            if (Uesr.IsIAG_Software())
            {
                this.bt_Smaart.Visibility = Visibility.Visible;
            }
            else
            {
                this.bt_Smaart.Visibility = Visibility.Collapsed;
            }
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            // Binding against quanju rather than the window lets the XAML reach the link objects
            // and names directly.
            this.DataContext = this.quanju;
            //标签页序号即通道号
            Page_Output_Tongdao_one_10[] pages = { out_tongdao1, out_tongdao2, out_tongdao3, out_tongdao4, out_tongdao5, out_tongdao6, out_tongdao7, out_tongdao8 };
            for (int i = 0; i < pages.Length; i++)
            {
                // The array order has to match the tab order, because SelectedIndex is used as the
                // channel number throughout this window.
                pages[i].H.TD = i;
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Window_Closing cancels this close and hides the window instead, so the same instance
            // can be shown again with its state kept.
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is valid only while the left button is down, which is why it is called only
            // from this handler.
            this.DragMove();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The close is cancelled and the window is hidden, so the pages, bindings and
            // SmaartTool survive for the next time it is shown.
            this.Hide();
            // Setting IsChecked from code does not raise Click, so bt_smaart_Click does not run
            // and the overlay panel has to be collapsed explicitly below.
            this.bt_Smaart.IsChecked = false;
            SmaartWindow.Visibility = Visibility.Collapsed;
            e.Cancel = true;
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            Lingks lingk = this.quanju.link1;
            // Tags "1" to "8" select link1 to link8. Any other tag keeps the link1 default, so a
            // missing tag still yields a valid object.
            switch (ck.Tag.ToString())
            {
                case "1": lingk = this.quanju.link1; break;
                case "2": lingk = this.quanju.link2; break;
                case "3": lingk = this.quanju.link3; break;
                case "4": lingk = this.quanju.link4; break;
                case "5": lingk = this.quanju.link5; break;
                case "6": lingk = this.quanju.link6; break;
                case "7": lingk = this.quanju.link7; break;
                case "8": lingk = this.quanju.link8; break;
            }
            // out_All is cleared while isSend is false, and isSend is turned back on before
            // FchooseAll processes the link group.
            lingk.isSend = false;
            lingk.out_All = false;
            lingk.isSend = true;
            LinkFunction.FchooseAll(lingk);
            // Link membership has just changed, so the clickability of every link checkbox is
            // worked out again.
            setLinkEnabled();
        }

        private void tabcontrol_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The shared current-channel index is updated before the page for that channel is
            // reloaded.
            QuanJu.This_TONGDAO = (sbyte)this.tabcontrol.SelectedIndex;
            this.T_name.Text = (this.tabcontrol.SelectedItem as TabItem).Header.ToString();
            this.T_name1.Text = quanju.outNames.getOutName(this.tabcontrol.SelectedIndex);
            // The curves must be removed from the old page's canvas before they are added to the
            // new one, because a WPF element can have only one visual parent and adding it while
            // still attached throws. On the first selection out_tongdao_select is null, so these
            // removals are skipped.
            if (out_tongdao_select != null && out_tongdao_select.canvas1.Children.Contains(smaarttool.polyline))
            {
                out_tongdao_select.canvas1.Children.Remove(smaarttool.polyline);
            }
            if (out_tongdao_select != null && out_tongdao_select.canvas1.Children.Contains(smaarttool.polyline_phase))
            {
                out_tongdao_select.canvas1.Children.Remove(smaarttool.polyline_phase);
            }
            // UserControl_Loaded is called with null arguments to refresh the page from current
            // data. An index outside 0 to 7, such as -1, leaves the previous page selected.
            switch (this.tabcontrol.SelectedIndex)
            {
                case 0:
                    out_tongdao1.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao1;
                    break;
                case 1:
                    out_tongdao2.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao2;
                    break;
                case 2:
                    out_tongdao3.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao3;
                    break;
                case 3:
                    out_tongdao4.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao4;
                    break;
                case 4:
                    out_tongdao5.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao5;
                    break;
                case 5:
                    out_tongdao6.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao6;
                    break;
                case 6:
                    out_tongdao7.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao7;
                    break;
                case 7:
                    out_tongdao8.UserControl_Loaded(null, null); out_tongdao_select = out_tongdao8;
                    break;
            }
            // Index 0 puts each curve at the back of the canvas, behind the page's own drawing.
            // The phase line is inserted second, so it ends up below the magnitude line.
            if (out_tongdao_select != null && smaarttool != null)
            {
                if (!out_tongdao_select.canvas1.Children.Contains(smaarttool.polyline))
                {
                    out_tongdao_select.canvas1.Children.Insert(0, smaarttool.polyline);
                }
                if (!out_tongdao_select.canvas1.Children.Contains(smaarttool.polyline_phase))
                {
                    out_tongdao_select.canvas1.Children.Insert(0, smaarttool.polyline_phase);
                }
            }
            // Paste is allowed when the CPCR values are equal or both are nonzero. For example,
            // Copy_Mode 2 with a target of 3 enables it, and Copy_Mode 0 with a target of 1
            // disables it.
            if (Copy_Mode != -1)
            {
                int targetCom = Clipboard.getCHOutput(this.tabcontrol.SelectedIndex).CPCR;
                bool EqualCPorCR = Copy_Mode == targetCom || (Copy_Mode != 0 && targetCom != 0);
                this.bt_past.IsEnabled = EqualCPorCR;
            }
            // The Fentetro controls are rebound to the newly selected channel.
            InitFentetroData(this.tabcontrol.SelectedIndex);
        }

        public void setTongdao()
        {
            // Number of output channels the device reports; all tab and link-column visibility
            // below is derived from it.
            int td = QuanJu.Basic1.OutTDNum;
            this.gd_Links.Visibility = System.Windows.Visibility.Visible;
            this.SP_copy.Visibility = System.Windows.Visibility.Visible;
            // The channel set may have changed, so any copied EQ is no longer offered for paste.
            this.Copy_Mode = -1;
            this.bt_past.IsEnabled = false;
            // The blocks below cascade. For td = 3, the first block is skipped, td < 5 hides tabs
            // 5 to 8 and shows 1 to 4, and td < 4 then hides tab 4 and column 4, leaving tabs 1 to
            // 3. For td from 5 to 7, neither of the first two blocks runs, so tab visibility stays
            // as it was before.
            if (td >= 8)
            {
                this.ti_outputEQ8.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ7.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ6.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ5.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ4.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ3.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ2.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ1.Visibility = System.Windows.Visibility.Visible;

                // Link-grid columns 2 to 8 are widened or zeroed together with tabs 2 to 8, so a
                // hidden channel leaves no gap in the link row.
                this.gd_Links.ColumnDefinitions[8].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[7].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[6].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[5].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[4].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[3].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[2].Width = new GridLength(30);
            }
            if (td < 5)
            {
                this.ti_outputEQ8.Visibility = System.Windows.Visibility.Collapsed;
                this.ti_outputEQ7.Visibility = System.Windows.Visibility.Collapsed;
                this.ti_outputEQ6.Visibility = System.Windows.Visibility.Collapsed;
                this.ti_outputEQ5.Visibility = System.Windows.Visibility.Collapsed;

                this.gd_Links.ColumnDefinitions[8].Width = new GridLength(0);
                this.gd_Links.ColumnDefinitions[7].Width = new GridLength(0);
                this.gd_Links.ColumnDefinitions[6].Width = new GridLength(0);
                this.gd_Links.ColumnDefinitions[5].Width = new GridLength(0);

                this.ti_outputEQ4.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ3.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ2.Visibility = System.Windows.Visibility.Visible;
                this.ti_outputEQ1.Visibility = System.Windows.Visibility.Visible;

                this.gd_Links.ColumnDefinitions[4].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[3].Width = new GridLength(30);
                this.gd_Links.ColumnDefinitions[2].Width = new GridLength(30);
            }
            if (td < 4)
            {
                this.ti_outputEQ4.Visibility = System.Windows.Visibility.Collapsed;
                this.gd_Links.ColumnDefinitions[4].Width = new GridLength(0);
            }
            if (td < 3)
            {
                this.ti_outputEQ3.Visibility = System.Windows.Visibility.Collapsed;
                this.gd_Links.ColumnDefinitions[3].Width = new GridLength(0);
            }
            if (td < 2)
            {
                this.ti_outputEQ2.Visibility = System.Windows.Visibility.Collapsed;
                // Tab 1 is Hidden rather than Collapsed, so it keeps its layout space. Linking has
                // no meaning with one output, so the link grid goes. The copy panel stays only for
                // variant 117.
                this.ti_outputEQ1.Visibility = System.Windows.Visibility.Hidden;
                this.gd_Links.Visibility = System.Windows.Visibility.Collapsed;
                if (!Uesr.ISVN(117))
                {
                    this.SP_copy.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            // Called after the visibility changes, because setTitle may override them for
            // particular flows, such as collapsing the link grid.
            this.setLinkEnabled();
            this.setTitle();
            switch (this.tabcontrol.SelectedIndex)
            {
                case 0:
                    out_tongdao1.UserControl_Loaded(null, null);
                    break;
                case 1:
                    out_tongdao2.UserControl_Loaded(null, null);
                    break;
                case 2:
                    out_tongdao3.UserControl_Loaded(null, null);
                    break;
                case 3:
                    out_tongdao4.UserControl_Loaded(null, null);
                    break;
                case 4:
                    out_tongdao5.UserControl_Loaded(null, null);
                    break;
                case 5:
                    out_tongdao6.UserControl_Loaded(null, null);
                    break;
                case 6:
                    out_tongdao7.UserControl_Loaded(null, null);
                    break;
                case 7:
                    out_tongdao8.UserControl_Loaded(null, null);
                    break;
            }
        }



        /// <summary>
        /// Copy reads the selected channel from the device into QuanJu.inEQ_Copydata; paste later
        /// writes that buffer to whichever channel is then selected.
        /// </summary>
        private void bt_copy_Click(object sender, RoutedEventArgs e)
        {
            if (!QuanJu.TestFalge)
            {
                this.bt_past.IsEnabled = false;
                this.Copy_Mode = -1;
                // requestEQData blocks for up to about 2 s. Paste stays disabled until the reply
                // has arrived, and after a timeout a tab change does not enable it again.
                bool flage = this.requestEQData();
                UDP_tool.showTip(0, flage);
                this.bt_past.IsEnabled = flage;
                if (flage)
                {
                    // Copy_Mode is recorded only after a successful read. In test mode it stays
                    // -1, so later tab changes leave the paste button's state as it is.
                    this.Copy_Mode = Clipboard.getCHOutput(this.tabcontrol.SelectedIndex).CPCR;
                }
            }
            else
            {
                QuanJu.inEQ_Copydata = DemoData.getOutput10_eq(this.tabcontrol.SelectedIndex);
                UDP_tool.showTip(0, true);
                this.bt_past.IsEnabled = true;
            }
        }

        private void bt_past_Click(object sender, RoutedEventArgs e)
        {
            if (!QuanJu.TestFalge)
            {
                // The shared buffer is written to the currently selected channel, which can differ
                // from the channel it was copied from.
                bool flage = this.sendEQData(QuanJu.inEQ_Copydata);
                UDP_tool.showTip(1, flage);
            }
            else
            {
                RD_All.Output10_eq(QuanJu.inEQ_Copydata, (byte)this.tabcontrol.SelectedIndex);
                UDP_tool.showTip(1, true);
            }
        }

        private void bt_save_Click(object sender, RoutedEventArgs e)
        {
            // Save reuses the shared copy buffer to hold the read data, so paste is disabled and
            // the copy mode is cleared to stop that data from being pasted as if it had been
            // copied.
            this.bt_past.IsEnabled = false;
            this.Copy_Mode = -1;
            bool flage = false;
            if (!QuanJu.TestFalge)
            {
                flage = this.requestEQData();
            }
            else
            {
                QuanJu.inEQ_Copydata = DemoData.getOutput10_eq(this.tabcontrol.SelectedIndex);
                flage = true;
            }
            if (flage)
            {
                // The struct is turned into raw bytes and written as a .eq8 file. The success tip
                // appears only when the save succeeds; a cancelled or failed save shows nothing,
                // while a failed read shows the failure tip.
                byte[] datas = UDP_tool.StructToBytes(QuanJu.inEQ_Copydata);
                flage = Clipboard.Savedata_Stream(datas, "eq8", "(*.eq8)|*.eq8");
                if (flage)
                {
                    UDP_tool.showTip(4, flage);
                }
            }
            else
            {
                UDP_tool.showTip(4, false);
            }
        }

        private void bt_import_Click(object sender, RoutedEventArgs e)
        {
            byte[] readDatas = Clipboard.Opendata_Stream("(*.eq8)|*.eq8");
            // A null result is treated as a cancelled dialog, and the method returns with no tip.
            if (readDatas == null)
            {
                return;
            }
            // Only a file whose length equals the marshalled size of input_filter_data is
            // accepted; any other size shows the failure tip without being converted. The imported
            // block goes straight to the selected channel and does not touch the copy buffer.
            if (readDatas.Length == System.Runtime.InteropServices.Marshal.SizeOf(typeof(input_filter_data)))
            {
                input_filter_data data = (input_filter_data)UDP_tool.BytesToStuct(readDatas, typeof(input_filter_data));
                bool flage = true;
                if (!QuanJu.TestFalge)
                {
                    flage = this.sendEQData(data);
                }
                else
                {
                    RD_All.Output10_eq(data, (byte)this.tabcontrol.SelectedIndex);
                }
                UDP_tool.showTip(4, flage);
            }
            else
            {
                UDP_tool.showTip(4, false);
            }
        }

        /// <summary>
        /// Reads the selected output channel's EQ from the device. Success is detected by a marker
        /// field in QuanJu.inEQ_Copydata changing, so the reply must be written into that shared
        /// struct while this method waits.
        /// </summary>
        private bool requestEQData()
        {
            structHeader header = new structHeader();
            // A Read request for the EQ_CH function on an output channel, sent without a payload.
            header.chx = (byte)this.tabcontrol.SelectedIndex; header.Function_code = (byte)Gongneng.EQ_CH; header.Status_code = (byte)Responsed.Read; header.in_out_flag = (byte)in_out_flag.Out;
            UDP.send(header, null);
            // The window is disabled so no other button can be used while the poll runs.
            this.IsEnabled = false;
            // 110 is used only as a marker value. If the field still holds it after the wait, no
            // reply arrived.
            QuanJu.inEQ_Copydata.f_CH_bypass.bypass_datas = 110;
            // Up to 100 waits of 20 ms each gives a limit of about 2 s, and the loop stops early
            // as soon as the marker changes.
            for (int i = 0; i < 100; i++)
            {
                MainWindow.Sleep(20);
                if (QuanJu.inEQ_Copydata.f_CH_bypass.bypass_datas != 110)
                {
                    break;
                }
            }
            this.IsEnabled = true;
            return (!(QuanJu.inEQ_Copydata.f_CH_bypass.bypass_datas == 110));
        }

        /// <summary>
        /// Writes an EQ block to the selected output channel. data is passed through as the payload
        /// of the Write request. The result is UDP.isSendSuccess after waitSendSuccess(2).
        /// </summary>
        private bool sendEQData(object data)
        {
            structHeader header = new structHeader();
            header.chx = (byte)this.tabcontrol.SelectedIndex;
            header.Status_code = (byte)Responsed.Write;
            header.Function_code = (byte)Gongneng.EQ_CH;
            // The header carries the selected channel's output-EQ link number.
            header.Link = LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutEQ, this.tabcontrol.SelectedIndex);
            header.in_out_flag = (byte)in_out_flag.Out;
            UDP.send(header, data);
            UDP_tool.waitSendSuccess(2);
            return UDP.isSendSuccess;
        }

        /// <summary>
        /// Makes a link checkbox clickable only when that channel's CPCR matches the first linked
        /// channel's CPCR, or when both are nonzero. With no linked channels, EqualCPorCR stays
        /// true and all eight checkboxes are clickable.
        /// </summary>
        private void setLinkEnabled()
        {
            // Passing -1 gets the output-EQ link value without picking a channel, and getLinkTD
            // expands it into the list of linked channel numbers.
            int links = LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutEQ, -1);
            int[] tongdao = LinkFunction.getLinkTD(links);
            int tongdao_now = 0;
            int comORcr_now = 0;
            int TongDaoLength = tongdao.Length;
            bool EqualCPorCR = true;
            if (TongDaoLength > 0)
            {
                tongdao_now = tongdao[0];
                comORcr_now = Clipboard.getCHOutput(tongdao_now).CPCR;
            }
            for (int i = 0; i < 8; i++)
            {
                int targetCom;
                if (TongDaoLength > 0)
                {
                    targetCom = Clipboard.getCHOutput(i).CPCR;
                    // For example, if the first linked channel has CPCR 0, a channel with CPCR 2
                    // becomes unclickable and a channel with CPCR 0 stays clickable.
                    EqualCPorCR = comORcr_now == targetCom || (comORcr_now != 0 && targetCom != 0);
                }
                switch (i)
                {
                    case 0:
                        // IsHitTestVisible blocks mouse clicks but leaves IsEnabled and the
                        // checkbox's look unchanged.
                        this.ckl1.IsHitTestVisible = EqualCPorCR;
                        break;
                    case 1:
                        this.ckl2.IsHitTestVisible = EqualCPorCR;
                        break;
                    case 2:
                        this.ckl3.IsHitTestVisible = EqualCPorCR;
                        break;
                    case 3:
                        this.ckl4.IsHitTestVisible = EqualCPorCR;
                        break;
                    case 4:
                        this.ckl5.IsHitTestVisible = EqualCPorCR;
                        break;
                    case 5:
                        this.ckl6.IsHitTestVisible = EqualCPorCR;
                        break;
                    case 6:
                        this.ckl7.IsHitTestVisible = EqualCPorCR;
                        break;
                    case 7:
                        this.ckl8.IsHitTestVisible = EqualCPorCR;
                        break;
                }
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The overlay is sized from the selected page's canvas as laid out at load time; later
            // resizes do not change the SmaartTool.
            this.smaarttool = new SmaartTool(this.out_tongdao_select.canvas1.ActualWidth, this.out_tongdao_select.canvas1.ActualHeight);
            // SmaartWindow and this window share one tool, so both work with the same polyline
            // objects.
            this.SmaartWindow.smaarttool = this.smaarttool;
            // FindResource throws if the Color_green resource is missing.
            this.smaarttool.polyline.Stroke = (SolidColorBrush)this.FindResource("Color_green");
            this.smaarttool.polyline_phase.Stroke = new SolidColorBrush(System.Windows.Media.Colors.OrangeRed);
            // Only the page selected at load gets the curves here. Later moves are done in
            // tabcontrol_SelectionChanged.
            this.out_tongdao_select.canvas1.Children.Insert(0, this.smaarttool.polyline);
            this.out_tongdao_select.canvas1.Children.Insert(0, this.smaarttool.polyline_phase);
        }

        public void setTitle()
        {
            // A single-output device gets the shorter window; some flow branches below force 745
            // as well.
            if (quanju.Basic.OutTDNum == 1)
            {
                this.Height = 745;
            }
            else
            {
                this.Height = 785;
            }
            if (Uesr.IsYW2to3())
            {
                // SetResourceReference makes the headers follow the active language dictionary,
                // while the direct Header assignments elsewhere are fixed text.
                this.ti_outputEQ1.SetResourceReference(HeaderedContentControl.HeaderProperty, "HF");
                this.ti_outputEQ2.SetResourceReference(HeaderedContentControl.HeaderProperty, "MF");
                this.ti_outputEQ3.SetResourceReference(HeaderedContentControl.HeaderProperty, "SUB");
            }
            else if (Uesr.IsHS1to3())
            {
                this.ti_outputEQ1.SetResourceReference(HeaderedContentControl.HeaderProperty, "HF");
                this.ti_outputEQ2.SetResourceReference(HeaderedContentControl.HeaderProperty, "MF");
                this.ti_outputEQ3.SetResourceReference(HeaderedContentControl.HeaderProperty, "SUB");
                this.gd_Links.Visibility = System.Windows.Visibility.Collapsed;
                this.SP_copy.Visibility = System.Windows.Visibility.Collapsed;
                this.Height = 745;
            }
            else if (Uesr.IsFlow("f"))
            {
                if (quanju.Basic.OutTDNum == 1)
                {
                    this.ti_outputEQ1.SetResourceReference(HeaderedContentControl.HeaderProperty, "output");
                }
                else
                {
                    this.ti_outputEQ1.SetResourceReference(HeaderedContentControl.HeaderProperty, "HF");
                    this.ti_outputEQ2.SetResourceReference(HeaderedContentControl.HeaderProperty, "SUB");
                }
                this.gd_Links.Visibility = System.Windows.Visibility.Collapsed;
                this.Height = 745;
            }
            else if (Uesr.IsFlow("M"))
            {
                this.gd_Links.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                if (Uesr.ISVN(117))
                {
                    this.ti_outputEQ1.Header = "A";
                    this.ti_outputEQ2.Header = "B";
                    this.ti_outputEQ3.Header = "C";
                    this.ti_outputEQ4.Header = "D";
                }
                else
                {
                    this.ti_outputEQ1.SetResourceReference(TabItem.HeaderProperty, "out1");
                    this.ti_outputEQ2.SetResourceReference(TabItem.HeaderProperty, "out2");
                    this.ti_outputEQ3.SetResourceReference(TabItem.HeaderProperty, "out3");
                }
                if (quanju.Basic.OutTDNum != 1)
                {
                    this.gd_Links.Visibility = System.Windows.Visibility.Visible;
                }
                // These flows never show the link grid, even when there are several outputs.
                if (Uesr.IsFlow("C") || Uesr.IsFlow("h") || Uesr.IsFlow("n") || Uesr.IsFlow("o") || Uesr.IsFlow("q"))
                {
                    this.gd_Links.Visibility = System.Windows.Visibility.Collapsed;
                    this.Height = 745;
                }
                if (Uesr.IsNoDispalyCh4())
                {
                    this.ti_outputEQ4.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            // Runs after the branches above, so its direct Header assignments replace any resource
            // reference set there for flows n, q and o.
            this.setTitle1();
            this.T_name1.Visibility = Uesr.ISVN(117) ? Visibility.Visible : Visibility.Collapsed;
            if (!Uesr.IsWhole())
            {
                la_Type.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The name box copies the selected tab's header, which has to be set first.
            this.T_name.Text = (this.tabcontrol.SelectedItem as TabItem).Header.ToString();
            this.T_name1.Text = quanju.outNames.getOutName(this.tabcontrol.SelectedIndex);
            InitIsShowFentetroData();
        }

        private void setTitle1()
        {
            // Headers are relabelled only when the device has one input or exactly three outputs.
            // For example, with three outputs they become HF, MF and SUB; with two outputs they
            // become SUB and Full, and flow q swaps them to Full and SUB.
            if (Uesr.IsFlow("n") || Uesr.IsFlow("q"))
            {
                if (QuanJu.Basic1.InputTDNum == 1 || QuanJu.Basic1.OutTDNum == 3)
                {
                    switch (QuanJu.Basic1.OutTDNum)
                    {
                        case 4:
                            this.ti_outputEQ1.Header = "HF";
                            this.ti_outputEQ2.Header = "MF";
                            this.ti_outputEQ3.Header = "SUB";
                            this.ti_outputEQ4.Header = "SUB";
                            break;
                        case 3:
                            this.ti_outputEQ1.Header = "HF";
                            this.ti_outputEQ2.Header = "MF";
                            this.ti_outputEQ3.Header = "SUB";
                            break;
                        case 2:
                            this.ti_outputEQ1.Header = "SUB";
                            this.ti_outputEQ2.Header = "Full";
                            if (Uesr.IsFlow("q"))
                            {
                                this.ti_outputEQ1.Header = "Full";
                                this.ti_outputEQ2.Header = "SUB";
                            }
                            break;
                        case 1:
                            this.ti_outputEQ1.Header = "SUB";
                            break;
                    }
                }
            }
            else if (Uesr.IsFlow("o"))
            {
                this.ti_outputEQ1.Header = "HF";
                this.ti_outputEQ2.Header = "LF";
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ResourceDictionary dir = Application.Current.Resources.MergedDictionaries[0];
            // The tip text comes from the first merged resource dictionary, so it follows
            // whichever language dictionary is loaded first.
            MainWindow.TipMessage(1, (string)dir["EQ_cpcr_tip1"]);
        }

        private void InitIsShowFentetroData()
        {
            // The side panel shows only for the Fentetro edition on flow "H". Otherwise the
            // default width and margins are restored, since this can run again after a change.
            if (!Uesr.IsFentetro_Software() || !Uesr.IsFlow("H"))
            {
                this.Width = 1171;
                this.SP_Fentetro.Visibility = System.Windows.Visibility.Collapsed;
                this.gd_Links.Margin = new Thickness(0, 10, 650, 0);
                this.SP_copy.Margin = new Thickness(650, 10, 0, 0);
                return;
            }
            // The window is widened by 100 and both margins are moved by 100 to make room for the
            // side panel.
            this.Width = 1271;
            this.SP_Fentetro.Visibility = System.Windows.Visibility.Visible;
            this.gd_Links.Margin = new Thickness(0, 10, 750, 0);
            this.SP_copy.Margin = new Thickness(750, 10, 0, 0);
            InitFentetroData(this.tabcontrol.SelectedIndex);
        }
        /// <summary>
        /// The same edition and flow check is repeated here because tabcontrol_SelectionChanged
        /// calls this method directly.
        /// </summary>
        public void InitFentetroData(int td)
        {
            if (!Uesr.IsFentetro_Software() || !Uesr.IsFlow("H"))
            {
                return;
            }
            Channels_out ch = Clipboard.getCHOutput(td);
            // Each SetBinding replaces the control's earlier binding, so a tab change points the
            // panel at the new channel's Channels_out. Delay 50 holds each source update until 50
            // ms after the last change, which limits updates while a value is dragged.
            Binding binding1 = new System.Windows.Data.Binding("DelayOut") { Source = ch };
            binding1.Mode = BindingMode.TwoWay;
            binding1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding1.Delay = 50;
            this.delay_numB.SetBinding(NumericBox.numberProperty, binding1);

            Binding binding2 = new System.Windows.Data.Binding("VolumeOut") { Source = ch };
            binding2.Mode = BindingMode.TwoWay;
            binding2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding2.Delay = 50;
            this.slider_trim.SetBinding(Slider.ValueProperty, binding2);

            Binding binding3 = new System.Windows.Data.Binding("Polarity") { Source = ch };
            binding3.Mode = BindingMode.TwoWay;
            binding3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.cb_phase.SetBinding(CheckBox.IsCheckedProperty, binding3);

            Binding binding4 = new System.Windows.Data.Binding("muteOut") { Source = ch };
            binding4.Mode = BindingMode.TwoWay;
            binding4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.cb_mute.SetBinding(CheckBox.IsCheckedProperty, binding4);
        }

        private void slider_trim_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Slider slide = sender as Slider;
            // e.Delta / 120 is integer division, so each wheel notch changes the value by 0.1. For
            // example, a Delta of 240 adds 0.2, -120 subtracts 0.1, and 60 changes nothing.
            double value = slide.Value + (e.Delta / 120) * 0.1;
            if (value < slide.Minimum)
            {
                value = slide.Minimum;
            }
            if (value > slide.Maximum)
            {
                value = slide.Maximum;
            }
            // The value is clamped to the slider's range, then rounded to one decimal so repeated
            // 0.1 steps do not build up floating-point error.
            value = Math.Round(value, 1);
            slide.Value = value;
            // Marking the event handled stops a parent scroll viewer from also scrolling.
            e.Handled = true;
        }

        /// <summary>
        /// Binds the chosen page's Mute property two-way to that channel's muteOut, with a 50 ms
        /// delay. An index outside 0 to 7 leaves every page unchanged.
        /// </summary>
        private void setBindingData(int index)
        {
            Page_Output_Tongdao_one_10 tdControl = null;
            switch (index)
            {
                case 0:
                    tdControl = this.out_tongdao1;
                    break;
                case 1:
                    tdControl = this.out_tongdao2;
                    break;
                case 2:
                    tdControl = this.out_tongdao3;
                    break;
                case 3:
                    tdControl = this.out_tongdao4;
                    break;
                case 4:
                    tdControl = this.out_tongdao5;
                    break;
                case 5:
                    tdControl = this.out_tongdao6;
                    break;
                case 6:
                    tdControl = this.out_tongdao7;
                    break;
                case 7:
                    tdControl = this.out_tongdao8;
                    break;
            }
            if (tdControl == null)
            {
                return;
            }
            Binding binding = new System.Windows.Data.Binding("muteOut") { Source = Clipboard.getCHOutput(index) };
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding.Delay = 50;
            tdControl.SetBinding(Page_Output_Tongdao_one_10.MuteProperty, binding);
        }

        private void bt_smaart_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so only an explicit true shows the panel.
            if (this.bt_Smaart.IsChecked == true)
            {
                SmaartWindow.Visibility = Visibility.Visible;
            }
            else
            {
                SmaartWindow.Visibility = Visibility.Collapsed;
            }
        }
    }
}
