/*
 * Runs the main device list window: dg_main is bound to main_Table.Main_DeivesData, and clicks,
 * double-clicks, Enter and menu items on it open per-device dialogs, chiefly the shared
 * ControlWindow held in cw. Most dialogs that talk to devices are wrapped in
 * UDP.setIsBroadcast(false) and UDP.setIsBroadcast(true), so broadcasting pauses while the modal
 * window is open, and several call UDP.refrash() afterwards. Start-up runs in a fixed order: the
 * constructor reads config, shows the start screen and starts UDP, then Window_Loaded binds the
 * menu checks, starts the TCP client and hands EQ setup to the UI thread from a worker thread.
 * Static members (main_Table, cw, TipMessage, setOwner, Sleep) are used across the program, and
 * closing saves settings and ends the process. Several helpers rewrite saved sync-data files byte
 * by byte through open and save dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using 上位机控制程序1.FileTools;
using 上位机控制程序1.MyControls;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.MyWindows;
using 上位机控制程序1.MyWindows1;
using 上位机控制程序1.Page;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using 上位机控制程序1.Virtuals;
using 上位机控制程序1.Designer;
using 上位机控制程序1.Designer_Page;
namespace 上位机控制程序1
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static handle on the RS485-address menu item, so static code such as add_RSWindow can
        /// show or hide it; it stays null until the constructor assigns it, and add_RSWindow
        /// returns early while it is null.
        /// </summary>
        public static MenuItem addrs_mite;
        /// <summary>
        /// Keeps the grid's XAML context menu. The right-click handler sets dg_main.ContextMenu to
        /// null and puts this copy back only when a row under the mouse is found, so a click on
        /// empty grid space shows no menu.
        /// </summary>
        private ContextMenu dg_main_menuCopy=new ContextMenu();
        /// <summary>
        /// Row indexes returned by main_Table.seachName1 for findName; null means the last query
        /// found nothing. seachIndex is the cursor into this array and is -1 before the first step.
        /// </summary>
        private int[] SeachIndexs = null ;
        /// <summary>
        /// Text of the last query; seachName queries again only when the box text differs from it,
        /// and it is cleared when find_btn loses focus or a query finds nothing, which forces a
        /// fresh query.
        /// </summary>
        private string findName = "";
        private int seachIndex=-1;
        /// <summary>
        /// Name text compared on commit. dg_main_BeginningEdit sets it to a string of dashes at the
        /// start of every edit, so a commit is skipped only when the new text equals that dash
        /// string; after a sent rename it holds the committed text.
        /// </summary>
        private string Old_name = "";
        /// <summary>
        /// One ControlWindow created when the class loads and reused for every device opened from
        /// the list; MenuItem_Click_1 calls cw.setCH() before each ShowDialog so the reused window
        /// takes the newly chosen device.
        /// </summary>
        public static ControlWindow cw = new ControlWindow();
        /// <summary>
        /// Device table shared by the whole program; the grid binds to its Main_DeivesData, setDemo
        /// adds and removes demo rows in it, and deletions from the grid go through it.
        /// </summary>
        public static Main_Table main_Table = new Main_Table();
        public static Device_Info Remote_device = null;
        /// <summary>
        /// Table of virtual devices; MenuItem_Click_3 deletes the same selected rows here as in
        /// main_Table.
        /// </summary>
        public static VirtualDevice_Table VDevicesTable = new VirtualDevice_Table();
        /// <summary>
        /// The steps run in this order: the XAML menu is copied before any right-click can clear
        /// it, addrs_mite is set before UDP.initUDP because that call already changes the item, and
        /// the grid is bound last, after UDP and QuanJu data are ready.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            DataContext = this;
            // Taken straight after InitializeComponent, while the property still holds the menu
            // defined in XAML.
            dg_main_menuCopy = dg_main.ContextMenu;    //copy
            //窗口出场在中央
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Clipboard here is a class that can be instantiated, so it is the program's own type
            // and not the static System.Windows.Clipboard; ReadConfig loads saved settings that
            // OnClosing later writes back through WriteConfig.
            Clipboard clipboard = new Clipboard();
            clipboard.ReadConfig();
            // Runs before the main window is shown, so the start screen appears first; for one
            // software variant it is a modal StartWindow, otherwise a Loading1 animation.
            TipLoading1 ();
            addrs_mite = ite_Addrs;//initUDP already shows or hides the RS485 address item
            UDP.initUDP();  
            Uesr.read_PWD() ;
            QuanJu.InitData();
            NotifyIconTool.InitNotifyIcon(this);
            //绑定数据源
            dg_main.ItemsSource = null;
            dg_main.ItemsSource = main_Table.Main_DeivesData;
            // Gives the mPage control the same table instance, so both views work on one device
            // list.
            mPage.setMainTable(main_Table);
        }
        /// <summary>
        /// Fills EqMath_H and EqMath_L with seven filters each, in the order HP, EQ1 to EQ5, LP,
        /// and then gives each filter's EQ_Type combo box its list of types by position. Indexes 0
        /// to 6 line up with these filters only when My_EQs is empty before the call, because the
        /// lists are appended to and never cleared. It runs from Window_Loaded after
        /// QuanJu.InitEQData.
        /// </summary>
        private void init12EQ()
        {
            QuanJu.EqMath_H.My_EQs.Add(QuanJu.Output_tongdao.H.HP);
            QuanJu.EqMath_H.My_EQs.Add(QuanJu.Output_tongdao.H.EQ1);
            QuanJu.EqMath_H.My_EQs.Add(QuanJu.Output_tongdao.H.EQ2);
            QuanJu.EqMath_H.My_EQs.Add(QuanJu.Output_tongdao.H.EQ3);
            QuanJu.EqMath_H.My_EQs.Add(QuanJu.Output_tongdao.H.EQ4);
            QuanJu.EqMath_H.My_EQs.Add(QuanJu.Output_tongdao.H.EQ5);
            QuanJu.EqMath_H.My_EQs.Add(QuanJu.Output_tongdao.H.LP);
            QuanJu.EqMath_L.My_EQs.Add(QuanJu.Output_tongdao.L.HP);
            QuanJu.EqMath_L.My_EQs.Add(QuanJu.Output_tongdao.L.EQ1);
            QuanJu.EqMath_L.My_EQs.Add(QuanJu.Output_tongdao.L.EQ2);
            QuanJu.EqMath_L.My_EQs.Add(QuanJu.Output_tongdao.L.EQ3);
            QuanJu.EqMath_L.My_EQs.Add(QuanJu.Output_tongdao.L.EQ4);
            QuanJu.EqMath_L.My_EQs.Add(QuanJu.Output_tongdao.L.EQ5);
            QuanJu.EqMath_L.My_EQs.Add(QuanJu.Output_tongdao.L.LP);
            // Positions 0 and 6 are the HP and LP entries added above and get slope types;
            // positions 1 to 5 are EQ1 to EQ5 and get band types.
            for(int i = 0; i < 7; i++)
            {
                if(i==0|| i==6)//设置类型
                {
                    // The H list has eleven slope types, including 18dB_Bworth and 36dB_Bworth.
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("12dB_Bworth");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("12dB_Bessel");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("12dB_L-R");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("18dB_Bworth");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("24dB_Bworth");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("24dB_Bessel");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("24dB_L-R");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("36dB_Bworth");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("48dB_Bworth");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("48dB_Bessel");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("48dB_L-R");

                    // The L list has only nine slope types, without the 18dB and 36dB entries, so
                    // one combo index names different types in the two lists: index 3 is
                    // 18dB_Bworth for H but 24dB_Bworth for L, and index 7 is 36dB_Bworth for H
                    // but 48dB_Bessel for L.
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("12dB_Bworth");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("12dB_Bessel");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("12dB_L-R");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("24dB_Bworth");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("24dB_Bessel");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("24dB_L-R");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("48dB_Bworth");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("48dB_Bessel");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("48dB_L-R");
                }
                else
                {
                    // Both lists get the same eleven band types in the same order, so a band index
                    // means the same type for H and L.
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("Peaking");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("Low_Shelf");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("High_Shelf");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("All_Pass-1st");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("All_Pass-2nd");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("General_Low");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("General_High");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("Butterworth_Low");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("Butterworth_High");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("Bessel_Low");
                    QuanJu.EqMath_H.My_EQs[i].EQ_Type.Items.Add("Bessel_High");

                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("Peaking");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("Low_Shelf");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("High_Shelf");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("All_Pass-1st");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("All_Pass-2nd");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("General_Low");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("General_High");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("Butterworth_Low");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("Butterworth_High");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("Bessel_Low");
                    QuanJu.EqMath_L.My_EQs[i].EQ_Type.Items.Add("Bessel_High");
                }
            }
        }
        /// <summary>
        /// The menu is removed first so that a click where no row is found shows nothing; users
        /// with Uesr.Rank 0 never get the menu at all.
        /// </summary>
        private void dg_main_MouseRightDown(object sender, MouseButtonEventArgs e)
        {
            dg_main.ContextMenu = null;
            if (Uesr.Rank == 0)
                return;
            MouseRightDown(e);
        }
        /// <summary>
        /// Looks through the rows for the one under the mouse, selects it, sets which menu items
        /// are visible for that row, restores the saved menu and marks the event handled so the
        /// grid's own right-click handling does not run. If no realized row is under the mouse, the
        /// menu stays null.
        /// </summary>
        private void MouseRightDown(MouseButtonEventArgs e)
        {
            int i;
            for(i=0;i<dg_main.Items.Count;i++)
            {
                Device_Info device_Info = dg_main.Items[i] as Device_Info;
                // The row index comes from the device ID, not from the loop counter, so this
                // relies on IDs starting at 1 and following row order: ID 3 looks up row 2.
                // ContainerFromIndex returns null for rows the grid has not built, such as
                // virtualized rows scrolled out of view, and those are skipped.
                int index = device_Info.ID-1;
                //选中鼠标当前的行
                var v = dg_main.ItemContainerGenerator.ContainerFromIndex(index);
                if (v != null)
                {
                    DataGridRow r = (DataGridRow)v;
                    if (r.IsMouseOver)
                    {
                        dg_main.SelectedIndex = index;
                        
                        // The baud-rate item is shown only for rows whose IP text contains
                        // UDP.RS485_IP as a substring and whose FlowNum is not "f".
                        if(device_Info.IP.IndexOf(UDP.RS485_IP)>-1&& device_Info.FlowNum != "f")
                        {
                            Mi_BaudRate.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            Mi_BaudRate.Visibility = Visibility.Collapsed;
                        }
                        // Rename is offered only when the current column has DisplayIndex 1, the
                        // column that MenuItem_Click_8 edits.
                        if(dg_main.CurrentColumn!= null && dg_main.CurrentColumn.DisplayIndex == 1)
                        {
                            Mi_ReName.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            Mi_ReName.Visibility = Visibility.Collapsed;
                        }
                        dg_main.ContextMenu = dg_main_menuCopy;
                        // Marks the event handled and stops the scan at the first row found under
                        // the mouse.
                        e.Handled = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Closes the TCP server, then saves theme, language and delay type, the Clipboard config,
        /// the password and rank data, and finally calls Environment.Exit(0). That ends the whole
        /// process at once, so nothing after this handler runs and other windows and threads end
        /// with it.
        /// </summary>
        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            QuanJu.XQBW_tcpSever.CloseServer();
            Configs xML_Anasys = new Configs();
            Clipboard clipboard = new Clipboard();
            // Only Theme values 1, 2 and 3 are written; any other value leaves the saved theme
            // entry unchanged.
            switch (QuanJu.Basic1.Theme)
            {
                case 1: xML_Anasys.UpdateConfig("Theme", "White"); break;
                case 2: xML_Anasys.UpdateConfig("Theme", "Balck"); break;
                case 3: xML_Anasys.UpdateConfig("Theme", "GL"); break;
            }
            // The language saved is read from btnM.Tag: "English" saves English and any other tag
            // saves Chinese.
            if (btnM.Tag.ToString() == "English")
                xML_Anasys.UpdateConfig("Language", "English");
            else
                xML_Anasys.UpdateConfig("Language", "Chinese");
            xML_Anasys.UpdateConfig("delayType", Uesr.delayType + "");
            clipboard.WriteConfig();
            Uesr.Write_PWD();
            RankConfig.SaveData();
            Environment.Exit(0);
        }
        /// <summary>
        /// Handles the caption buttons by their glyph: × asks for confirmation and then calls
        /// Close, which reaches OnClosing; ◻ and ▣ switch between maximized and normal; any other
        /// button hides the window to the notification icon.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button.Content.ToString() == "×")
            {
                if(Show_isokWindow((string)FindResource("tip_to_close"))==true)
                    Close();
            }
            else if (button.Content.ToString() == "◻" || button.Content.ToString()== "▣")
            {
                // The glyph is swapped after each switch, so the next click takes the other
                // branch. When maximized, the grid margin comes from
                // Clipboard.getTaskbarThickness; in normal state it goes back to 0,0,10,10.
                if (WindowState != WindowState.Maximized)
                {
                    WindowState = WindowState.Maximized; 
                    grid_main.Margin=Clipboard.getTaskbarThickness();
                     button.Content = "▣";
                }
                else
                {
                    WindowState = WindowState.Normal;
                    grid_main.Margin = new Thickness(0,0,10,10);
                    button.Content = "◻";
                }
            }
            else
            {
                NotifyIconTool.showNotifyIcon();
            }
        }
        /// <summary>
        /// A double-click with the left button takes the same path as the Open menu item,
        /// MenuItem_Click_1, which opens the selected device.
        /// </summary>
        private void dg_main_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //双击事件
            if (e.LeftButton.Equals (MouseButtonState.Pressed))
            {
                MenuItem_Click_1(sender, e);
            }
        }
        /// <summary>
        /// Dispatches on the menu item's Tag. The entries that open device dialogs (RS485_adr,
        /// AddIP) pause UDP broadcasting while the modal dialog is open and resume it afterwards.
        /// Any Tag not listed only checks the item; where that item's IsChecked is bound as in
        /// Bingd, the two-way binding carries the change into QuanJu.Basic1.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem= sender as MenuItem;
            switch (menuItem.Tag.ToString())
            {
                case "About":
                    AboutWindow aboutWindow = new AboutWindow();
                    setOwner(aboutWindow);
                    aboutWindow.ShowDialog();
                    break;
                case "NwareServer":
                    NwareServer_Window nwareServer=new NwareServer_Window();
                    nwareServer.ShowDialog();
                    break;
                case "RS485_adr":
                    UDP.setIsBroadcast(false);
                    Window_AddRS485 window_AddRS485 = new Window_AddRS485();
                    window_AddRS485.ShowDialog();
                    UDP.setIsBroadcast(true);
                    break;
                case "Permission":
                    Rank_Window rank_Window = new Rank_Window();
                    setOwner(rank_Window);
                    rank_Window.ShowDialog();
                    break;
                case "BaudRate":
                    setBaudRates();
                    break;
                case "Demo":
                    // Flips demo mode. setDemo then adds the demo rows or removes them, and the
                    // header is set to the opposite action, so after entering demo mode the item
                    // reads as the exit action.
                    QuanJu.TestFalge = QuanJu.TestFalge==false;
                    setDemo();
                    string tip;
                    if (QuanJu.TestFalge == false)
                    {
                        tip = (string)FindResource("demo_Exit");
                        menuItem.SetResourceReference(HeaderedItemsControl.HeaderProperty, "demo_enter");
                    }
                    else
                    {
                        tip = (string)FindResource("demo_enter");
                        menuItem.SetResourceReference(HeaderedItemsControl.HeaderProperty, "demo_Exit");
                    }
                    // Icon 2 is the code this file passes with success and status tips, and 1 with
                    // failure tips.
                    TipMessage( 2, tip);
                    break;
                case "AddIP":
                    UDP.setIsBroadcast(false);
                    RemoteDeviceWindow candidateWindow = new RemoteDeviceWindow();
                    setOwner(candidateWindow);
                    candidateWindow.ShowDialog();
                    UDP.setIsBroadcast(true);
                    break;
                default: menuItem.IsChecked = true;
                   break;
            }
        }
        /// <summary>
        /// When QuanJu.TestFalge is true, adds a fixed list of demo rows to main_Table; otherwise
        /// removes them with deleteDemoDeives. addDemoDeives is called with two argument shapes:
        /// nine arguments with a string code and a trailing int, or eight arguments with 0 in place
        /// of the code.
        /// </summary>
        public static void setDemo()
        {
            if (QuanJu.TestFalge == true)
            {
                main_Table.addDemoDeives("1701", "1701", 1, 3, "102", 118, 39, "l", 0);
                main_Table.addDemoDeives("XC44", "4x4", 4, 4, "005", 118, 39, "M", 5);
                main_Table.addDemoDeives("Q12F", "m", 3, 2, 0, 118, 38, "m");
                main_Table.addDemoDeives("天雷测试设备", "ADG43PD", 4, 4, "005", 118, 40, "H", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "HDN4-1000", 4, 4, "005", 118, 39, "B", 5);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "HDN2-1000", 2, 2, "005", 118, 39, "B", 5);

                main_Table.addDemoDeives("Digital Audio Power Amplifier", "布鲁克林", 4, 4, "006", 118, 39, "N", 2);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "DA-1452", 4, 4, "006", 118, 39, "P", 2);
                main_Table.addDemoDeives("MP36", "h", 1, 2, 0, 117, 38, "h");
                main_Table.addDemoDeives("DP-1", "r", 1, 2, 0, 118, 38, "r");
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "GL212A", 1, 2, "102", 118, 39, "n", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "GL212A", 1, 3, "102", 118, 39, "n", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "GL212A", 1, 4, "102", 118, 39, "n", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "GL212A", 2, 4, 0, 118, 39, "n");
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "GALVEMEX", 4, 4, "005", 118, 40, "J", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "DN", 4, 4, "005", 118, 40, "I", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "DN", 2, 2, "005", 118, 40, "I", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "DD", 4, 4, "005", 118, 40, "K", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "DD", 2, 2, "005", 118, 40, "K", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "FDB_LC", 2, 2, "005", 118, 40, "o", 0);
                main_Table.addDemoDeives("Digital Audio Power Amplifier", "EDWLA2", 1, 2, "005", 118, 40, "q", 0);
            }
            else
            {
                main_Table.deleteDemoDeives();
            }

        }
        /// <summary>
        /// Opens the shared Menu popup anchored under btnM.
        /// </summary>
        private void btnM_Click(object sender, RoutedEventArgs e)
        {
            Menu.PlacementTarget =btnM;
            Menu.IsOpen=true;
        }
        /// <summary>
        /// Handles routed commands by their parameter. The update and serial-number windows pause
        /// broadcasting while open and call UDP.refrash() afterwards so the list is read again.
        /// "Demo" flips demo mode like the menu item but changes no header and shows no tip.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter.ToString() == "UpdadeWindow")
            {
                UDP.setIsBroadcast(false);
                UpdateWindow updateWindow= new UpdateWindow();
                setOwner(updateWindow);
                updateWindow.ShowDialog();
                UDP.setIsBroadcast(true);
                UDP.refrash();
            }
            else if (e.Parameter.ToString()== "SeriaNumber")
            {
                UDP.setIsBroadcast(false);
                SerialNumber_Window serialNumberWindow= new SerialNumber_Window();
                setOwner(serialNumberWindow);
                serialNumberWindow.ShowDialog();
                UDP.setIsBroadcast(true);
                UDP.refrash();
            }
            else if (e.Parameter.ToString() == "Demo")
            {
                QuanJu.TestFalge = QuanJu.TestFalge == false;
                setDemo();
            }
        }
        //提示弹窗
        public static void TipMessage(int Icon, string Tip)
        {
            TipWindow window = new TipWindow();
            setOwner(window);
            window.PopupMessage(Icon, Tip);
            if (window.Owner != null)window.Owner.Activate();
        }
        //显示Load动画
        public static void TipLoading(double s, string tip1, string tip2) {
            Loading window = new Loading();
            window.LoadingAnimation(s, tip1, tip2);
        }
        //提示确认弹窗
        public static Boolean Show_isokWindow(string Tip)
        {
            Window_IsOk window = new Window_IsOk();
            setOwner(window);
            return window.showMessage(Tip);
        }
        //启动界面
        public static void TipLoading1()
        {
            if (Uesr.IsFentetro_Software())
            {
                StartWindow tipWindow = new StartWindow();
                setOwner(tipWindow);
                tipWindow.ShowDialog();
            }
            else
            {
                Loading1 loading1 = new Loading1();
                setOwner(loading1);
                loading1.LoadingAnimation();
            }
        }

        /// <summary>
        /// Lets the borderless window be dragged by any left-button press that reaches this
        /// handler; DragMove is called only while the button is still down.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        /// <summary>
        /// Dispatches the toolbar buttons by Tag. "group" hides the main window and pauses
        /// broadcasting while the designer is open, then shows it again. "refresh" disables its
        /// button for the duration of the network refresh and the RS485 state refresh and resend.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            switch (button.Tag.ToString())
            {
                case "virtual":
                    VirtualWindow virtual1 = new VirtualWindow();
                    setOwner(virtual1);
                    virtual1.ShowDialog();break;
                case "general":
                    new FrameWindow().showUniversalControlPage(main_Table);break;
                case "group":
                    UDP.setIsBroadcast(false);
                    Window window = new DesignerWindow();
                    Hide();
                    window.ShowDialog();
                    UDP.setIsBroadcast(true);
                    Show();break;
                case "search":
                    // Each click steps to the next match of the search text; see seachName.
                    seachName();break;
                case "refresh":
                    button.IsEnabled = false;
                    UDP.refrashNetwork();
                    UDP.Rs485.RefrashState();
                    UDP.Rs485.Sendrefrash_RS485();
                    button.IsEnabled = true;
                    break;
                case "delete":
                    // Uses the same deletion as the context menu, acting on every selected row.
                    MenuItem_Click_3(sender, e);
                    break;
                case "find":
                    // Acts only when a row is selected; the row must also be online and its IP
                    // must parse.
                    if (dg_main.SelectedIndex >= 0)
                    {
                        Device_Info info = dg_main.SelectedItem as Device_Info;
                        IPAddress ip;
                        if (info.Online && IPAddress.TryParse(info.IP, out ip))
                        {
                            // The locate request goes straight to the unit's IP on port 45455 and
                            // is sent only to online units reached by IP (not demo, virtual or RS485
                            // rows). The Find button is enabled only for online units with FlowNum "q".
                            UDP.sendSpecifyIP(Struct_test.Gongneng.foundMe_code, Struct_test.Responsed.response, 1, 0, (byte)1,
                                new IPEndPoint(ip, UDP.port));
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Opens the selected device. QuanJu.TongDaoNum and the basic device are set before the
        /// channel check, so even a row that is then refused is left as QuanJu's current device.
        /// Rows with fewer than 1 input or output channel are ignored without a tip. In demo mode
        /// the connection is forced on and demo data loaded. Connected devices with V_num above 118
        /// are refused, so 118 opens and 119 does not.
        /// </summary>
        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            if (dg_main.SelectedIndex != -1)
            {
                Device_Info device_Info = dg_main.SelectedItem as Device_Info;
                QuanJu.TongDaoNum = device_Info.InputTD;
                QuanJu.setBasicDevice(device_Info);
                if (device_Info.InputTD < 1 || device_Info.OutputTD < 1)
                {
                    return;
                }
                if (QuanJu.TestFalge ==true)
                {
                    QuanJu.Basic1.ConnectionState = true;
                    QuanJu.Basic1.ScenarioModeName = "Demo";
                    DemoData.setDemo();
                }
                VirtualTool.InitVirtualDevice(device_Info);
                if (QuanJu.Basic1.ConnectionState)
                {
                    if (device_Info.V_num > 118)
                    {
                        TipMessage(1, (string)FindResource("Not_compatible"));
                        return;
                    }
                    // Broadcast target, grouping and the shared cw window are set up in this order
                    // before the main window hides. ShowDialog blocks until cw closes, and only
                    // then is the main window enabled and shown again and the UDP control mode
                    // left with intoCW(false).
                    GroupTool.initDeviceGrouped(device_Info);
                    IsEnabled = false;
                    UDP.intoCW(true, device_Info.IP);
                    // Clears the selection before cw opens, so the row is not still selected when
                    // the list returns.
                    dg_main.SelectedIndex = -1;
                    //初始化contorlWindow
                    cw.setCH();
                    Hide(); cw.ShowDialog(); IsEnabled = true; Show();
                    UDP.intoCW(false, device_Info.IP);
                }
                else
                {
                    string tip = (string)FindResource("No_connection");
                    TipMessage(1, tip);
                }

            }
        }
        /// <summary>
        /// Takes a copy of the selection into an array before deleting, so both tables get the same
        /// fixed list even as the grid's live SelectedItems shrinks during removal. With nothing
        /// selected both calls get an empty array.
        /// </summary>
        private void MenuItem_Click_3(object sender, RoutedEventArgs e)
        {
            int num=dg_main.SelectedItems.Count;
            Device_Info[] v_Selects=new Device_Info[num];
            dg_main.SelectedItems.CopyTo(v_Selects, 0);
            main_Table.deleteDeives(v_Selects);
            VDevicesTable.DeleteVDInfo(v_Selects);
        }
        //重命名
        private void MenuItem_Click_7(object sender, RoutedEventArgs e)
        {
            if (dg_main.SelectedIndex >= 0)
            {
                Device_Info device_Info = dg_main.SelectedItem as Device_Info;
                if (device_Info.Online)
                {
                    UDP.setIsBroadcast(false);
                    UpdateWindow_User renameWindow = new UpdateWindow_User();
                    setOwner(renameWindow);
                    renameWindow.init(device_Info.IP, device_Info.AutoName);
                    renameWindow.ShowDialog();
                    UDP.setIsBroadcast(true);
                    UDP.refrash();
                }
                else
                {
                    string Tip = (string)FindResource("No_connection");
                    TipMessage( 1, Tip);
                }
            }

        }
        /// <summary>
        /// Shows the No_search label when the grid has no rows and hides it otherwise; Hidden keeps
        /// the label's layout space.
        /// </summary>
        private void TipLable_TextChanged(object sender, TextChangedEventArgs e)
        {
            int count=dg_main.Items.Count;
            if(count==0)
            {
                TipLable.Visibility=Visibility.Visible;
                TipLable.SetResourceReference(ContentControl.ContentProperty, "No_search");
            }
            else TipLable.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Runs after the window is shown: it reassigns addrs_mite, binds the language and theme
        /// menu checks, and sets which left-hand buttons each software variant shows. It then
        /// starts the TCP client and waits 50 ms with Sleep, which keeps the UI responsive, before
        /// reading XQBW_TCPclient.isInit; if the client is ready, the server items are shown and
        /// the saved addresses read.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            addrs_mite = ite_Addrs;
            Bingd();
            if (!Uesr.IsIAG_Software())
                bt_general.Visibility = Visibility.Collapsed;
            if (Uesr.IsOmega_Software())
            {
                bt_set.Visibility = Visibility.Collapsed;
                bt_Password.Visibility = Visibility.Visible;
            }
            XQBW_TCPclient.init_TCPclient();
            Sleep(50);
            if (XQBW_TCPclient.isInit)
            {
                ite_NwareServer.Visibility = Visibility.Visible;
                bt_NwareServer.Visibility = Visibility.Visible;
                XQBW_TCPclient.Read_Add_IP();
            }
            // A worker thread returns at once when QuanJu.inputWindow is already set; otherwise it
            // waits 50 ms and marshals the EQ setup onto the UI thread, because the setup fills
            // WPF combo boxes. Dispatcher.Invoke blocks the worker until the setup finishes.
            new Thread(new ThreadStart(() =>
            {
                if (QuanJu.inputWindow != null)
                    return;
                Thread.Sleep(50);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // TestFalge is held true only for the span of the EQ setup and reset to false
                    // afterwards, so any earlier demo setting is overwritten. Sleep(10) gives the
                    // loading tip a moment to render before the setup work starts.
                    QuanJu.TestFalge = true;
                    LoadingWindow_Dot loadingWindow = new LoadingWindow_Dot();
                    loadingWindow.showLoadTip_loading();
                    Sleep(10);
                    QuanJu.InitEQData();
                    init12EQ();
                    loadingWindow.closeLoadTip();
                    QuanJu.TestFalge = false;
                }));
            })).Start();
        }
        /// <summary>
        /// Binds IsChecked of four menu items two-way to QuanJu.Basic1: MI_zh and MI_en to
        /// Language, MI_tm1 and MI_tm2 to Theme. Each pair shares the fromat_radio converter, and
        /// ConverterParameter 1 or 2 tells the converter which item of the pair it is dealing with.
        /// A Theme of 3, which OnClosing can save, has no bound item here.
        /// </summary>
        public void Bingd()
        {
            Binding binding = new Binding("Language");
            binding.Source = QuanJu.Basic1;
            // 数据绑定模型
            binding.Mode = BindingMode.TwoWay;
            //控件的属性更新源属性的值的步调
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding.Converter = new fromat_radio();
            // 绑定值 类似于 Binding="{Binding .....}"
            binding.ConverterParameter = 1;//一样的参数                                
            MI_zh.SetBinding(MenuItem.IsCheckedProperty, binding);

            Binding binding1 = new Binding("Language");
            binding1.Source = QuanJu.Basic1;
            // 数据绑定模型双向
            binding1.Mode = BindingMode.TwoWay;
            //控件的属性更新源属性的值的步调
            binding1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding1.Converter = new fromat_radio();
            // 绑定值 类似于 Binding="{Binding .....}"
            binding1.ConverterParameter = 2;//一样的参数  
            MI_en.SetBinding(MenuItem.IsCheckedProperty, binding1);

            Binding binding2 = new Binding("Theme");//数据相连
                                                    // 数据源
            binding2.Source = QuanJu.Basic1;
            // 数据绑定模型
            binding2.Mode = BindingMode.TwoWay;
            //控件的属性更新源属性的值的步调
            binding2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding2.Converter = new fromat_radio();
            // 绑定值 类似于 Binding="{Binding .....}"
            binding2.ConverterParameter = 1;//一样的参数                                
            MI_tm1.SetBinding(MenuItem.IsCheckedProperty, binding2);

            Binding binding3 = new Binding("Theme");//数据相连
            binding3.Source = QuanJu.Basic1;
            // 数据绑定模型双向
            binding3.Mode = BindingMode.TwoWay;
            //控件的属性更新源属性的值的步调
            binding3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding3.Converter = new fromat_radio();
            // 绑定值 类似于 Binding="{Binding .....}"
            binding3.ConverterParameter = 2;//一样的参数  
            MI_tm2.SetBinding(MenuItem.IsCheckedProperty, binding3);
        }
        /// <summary>
        /// Searches device names and steps through the matches. Empty box text does nothing. New
        /// text runs a new query and resets the cursor; each later call with the same text moves to
        /// the next match and wraps. With matches at rows 2, 5 and 7, calls select 2, 5, 7, 2 and
        /// so on, scrolling each into view.
        /// </summary>
        public void seachName()
        {
            if (FindValue.Text != "")
            {
                if (findName != FindValue.Text)
                {
                    findName = FindValue.Text;
                    SeachIndexs = main_Table.seachName1(findName);
                    seachIndex = -1;
                }
                if (SeachIndexs != null)
                {
                    // The wrap is done before the increment: at the last index the cursor goes
                    // back to -1 and then becomes 0.
                    if (seachIndex >= SeachIndexs.Length - 1)
                        seachIndex = -1;
                    seachIndex++;
                    dg_main.SelectedIndex = SeachIndexs[seachIndex];
                    dg_main.ScrollIntoView(dg_main.SelectedItem);
                }
                else
                {
                    // Clearing findName makes the next call query again even if the text is
                    // unchanged.
                    findName = "";
                    string tip = (string)FindResource("No_search");
                    TipMessage(1, tip);
                }
            }
        }
        /// <summary>
        /// When the box is empty on losing focus, the placeholder text comes back; the search
        /// button is shown in either case.
        /// </summary>
        private void FindValue_LostFocus(object sender, RoutedEventArgs e)
        {
            if (FindValue.Text == "")
                Find_tip.Visibility = Visibility.Visible;
            FindValue_button.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Hides the placeholder and the inline search button while the box has focus.
        /// </summary>
        private void FindValue_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Find_tip.Visibility == Visibility.Visible)
                Find_tip.Visibility = Visibility.Hidden;
            FindValue_button.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Runs the dispatcher until all work queued above Background priority, such as input and
        /// rendering, has been processed. DoEvents pushes a nested frame and queues ExitFrames at
        /// Background priority; when that callback runs it ends the frame and PushFrame returns. It
        /// must be called on a thread that has a dispatcher, in this file the UI thread.
        /// </summary>
        public static class DispatcherHelper
        {
            [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
            public static void DoEvents()
            {
                DispatcherFrame frame = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);
                try
                {
                    Dispatcher.PushFrame(frame);
                }
                catch (System.StackOverflowException ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
            }
            private static object ExitFrames(object frame)
            {
                ((DispatcherFrame)frame).Continue = false;
                return null;
            }
        }
        /// <summary>
        /// Waits for time milliseconds by wall clock while pumping the dispatcher, so the window
        /// keeps repainting and handling input. Other event handlers can therefore run in the
        /// middle of a caller's Sleep. Zero or a negative time returns at once; Sleep(60) returns
        /// after at least 60 ms, possibly later.
        /// </summary>
        public static void Sleep(int time)
        {
            DateTime now = DateTime.Now;
            DateTime dateTime = now.AddMilliseconds(time);
            while (DateTime.Now < dateTime)
            {
                DispatcherHelper.DoEvents();
            }
        }
        /// <summary>
        /// Moves focus to the search box with the caret at the start. If a text cell is being
        /// edited, it leaves edit mode by setting IsEditing false rather than by committing, then
        /// clears the selection.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            FindValue.Focus();
            FindValue.CaretIndex = 0;
            if (dg_main.CurrentCell.Item != null)
            {
                if (dg_main.CurrentCell.Column != null && dg_main.SelectedIndex > -1)
                {
                    var content = dg_main.CurrentCell.Column.GetCellContent(dg_main.CurrentCell.Item);
                    if (content != null)
                    {
                        DataGridCell cell = (DataGridCell)content.Parent;
                        if (content is TextBox t)
                        {
                            cell.IsEditing = false;
                        }
                    }
                }
            }
            dg_main.SelectedIndex = -1;
        }
        /// <summary>
        /// A click on the window background moves focus to find_btn and commits any text cell edit
        /// in progress; the commit raises dg_main_CellEditEnding with Commit, which can send a
        /// rename. The selection is then cleared.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            find_btn.Focus();
            if (dg_main.CurrentCell.Item != null)
            {
                if (dg_main.CurrentCell.Column != null && dg_main.SelectedIndex > -1)
                {
                    var content = dg_main.CurrentCell.Column.GetCellContent(dg_main.CurrentCell.Item);
                    if (content != null)
                    {
                        DataGridCell cell = (DataGridCell)content.Parent;
                        if (content is TextBox t)
                        {
                            dg_main.CommitEdit();
                        }
                    }
                }
            }
            dg_main.SelectedIndex = -1;
        }
        //在findValue中按回车触发
        private void FindValue_KeyDown(object sender, KeyEventArgs e)
        {
            Key iKey = e.Key;
            if (iKey.ToString()== "Return")
            {
                seachName();
                find_btn.Focus();
            }
        }
        //dg_main中按回车触发
        private void dg_main_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (dg_main.CurrentCell.Item != null)
                {
                    if (dg_main.CurrentCell.Column != null && dg_main.SelectedIndex > -1)
                    {
                        var content = dg_main.CurrentCell.Column.GetCellContent(dg_main.CurrentCell.Item);
                        if (content != null)
                        {
                            DataGridCell cell = (DataGridCell)content.Parent;
                            if (cell.IsEditing)
                                return;
                        }
                    }
                }
                MenuItem_Click_1(sender, e);
            }
        }
        /// <summary>
        /// Forgetting the last query here makes the next search rerun main_Table.seachName1 and
        /// start again from the first match.
        /// </summary>
        private void find_btn_LostFocus(object sender, RoutedEventArgs e)
        {
            findName = "";
        }
        /// <summary>
        /// Switches the dgtc_mac, dgtc_ip and dgtc_v columns together between Visible and Hidden;
        /// the button reads "&gt;&gt;" while they are hidden and "&lt;&lt;" while shown.
        /// </summary>
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (dgtc_mac.Visibility == Visibility.Visible)
            {
                dgtc_mac.Visibility = Visibility.Hidden;
                dgtc_ip.Visibility= Visibility.Hidden;
                dgtc_v.Visibility = Visibility.Hidden;
                button.Content = ">>";
            }
            else
            {
                dgtc_mac.Visibility = Visibility.Visible;
                dgtc_ip.Visibility = Visibility.Visible;
                dgtc_v.Visibility = Visibility.Visible;
                button.Content = "<<";
            }
        }
        /// <summary>
        /// Shows the RS485-address menu item only when isShow is true and main_Table holds no USB
        /// device; otherwise collapses it. Does nothing until addrs_mite has been set.
        /// </summary>
        public static void add_RSWindow(Boolean isShow)
        {
            if (addrs_mite == null) return;
            if (isShow && main_Table.isHasUSBdevice() == false)
                addrs_mite.Visibility = Visibility.Visible;
            else
                addrs_mite.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Sends a rename for a committed name edit. The name is cut to at most 32 bytes in
        /// Encoding.Default, padded with zero bytes to exactly 32 and sent to the row's IP. The
        /// column goes back to read-only and broadcasting resumes in every case, including
        /// cancelled edits, ending the pause begun in dg_main_BeginningEdit.
        /// </summary>
        private void dg_main_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            TextBox textBox = e.EditingElement as TextBox;
            // An edit cancelled with Escape sends nothing.
            if (textBox != null && e.EditAction == DataGridEditAction.Commit)
            {
                if (Old_name == textBox.Text) return;
                Device_Info device_Info = e.Row.Item as Device_Info;
                UDP.setSendIP(device_Info.IP);
                //如果长度大于32将实行裁剪
                string name = textBox.Text;
                // Byte count depends on the system's default code page, so it can be larger than
                // the character count. Characters are removed from the end one at a time until the
                // bytes fit; the box shows the shortened name.
                byte[] bytes = Encoding.Default.GetBytes(name);
                if (bytes.Length > 32)
                {
                    do
                    {
                        name = name.Remove(name.Length - 1);
                        bytes = Encoding.Default.GetBytes(name);
                    } while (bytes.Length > 32);
                    textBox.Text = name;
                }
                // The zero padding makes the payload a fixed 32 bytes: a 20-byte name gets 12 zero
                // bytes appended.
                UDP.SendStruct(Struct_test.Gongneng.rename_code, 0, UDP_tool.byteMerger(bytes, new byte[32-bytes.Length]));
                Old_name = textBox.Text;
            }
            dgtc_name.IsReadOnly = true;
            UDP.setIsBroadcast(true);
        }
        /// <summary>
        /// Every edit start sets Old_name to the dash string and pauses broadcasting until
        /// CellEditEnding resumes it.
        /// </summary>
        private void dg_main_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            Old_name = "----------------------------------------------";
            UDP.setIsBroadcast(false);
        }
        /// <summary>
        /// Runs each time the window is activated, including when a modal child window closes, and
        /// resets the refresh and acknowledgement flags and the channel grouping.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            UDP.isRefresh = false;
            SoftwareTool.IsNoACK10 = false;
            GroupTool.resetCH_Groupeds();
        }
        /// <summary>
        /// The first active window in Application.Current.Windows becomes the owner; if none is
        /// active, for example while the program is in the background, Owner is left unset.
        /// </summary>
        public static void setOwner(Window w)
        {
            foreach (Window window in Application.Current.Windows)
            {
                if (window.IsActive)
                {
                    w.Owner = window;
                    break;
                }

            }
        }
        /// <summary>
        /// Changes the RS485 baud rate; it does nothing unless the serial port exists and is open.
        /// The current rate's index in BaudRates is found (the last matching entry, or 0 when none
        /// matches) and offered as the default in a selection dialog. Choosing the same index
        /// changes nothing.
        /// </summary>
        public void setBaudRates()
        {
            if (UDP.Rs485.serialPort == null || UDP.Rs485.serialPort.IsOpen==false)//判断USB是否打开
                return;
            Window_Combox window = new Window_Combox();
            int index = 0;
            for(int i = 0; i < UDP.Rs485.BaudRates.Length; i++)
                if(UDP.Rs485.BaudRates[i]== UDP.Rs485.serialPort.BaudRate)
                {
                    index = i;
                }
            int index1= window.showComboxW(Mi_BaudRate.Header.ToString(),index,UDP.Rs485.BaudRates.ToList<int>());//选择波特率
            if (index != index1)
            {
                // Loop sending is stopped during the change. The change command carrying the new
                // rate is sent once at every rate in BaudRates, with a 60 ms pumped pause after
                // each, so units listening at any listed rate receive it. With eight rates this
                // takes about 480 ms, plus the 100 ms wait before the local port switches.
                UDP.Rs485.isLoopSend = false; //关闭循环发送
                Struct_test.usart_baudatrs usart_Baudatrs;
                usart_Baudatrs = new Struct_test.usart_baudatrs();
                usart_Baudatrs.usart_baudatr =UDP.Rs485.BaudRates[index1];
                UDP.Rs485.BaudRate_Index =index1;
                for (int i = 0; i < UDP.Rs485.BaudRates.Length; i++)
                {
                    UDP.Rs485.serialPort.BaudRate = UDP.Rs485.BaudRates[i];
                    UDP.Rs485.SendStruct(Struct_test.Gongneng.rs485_Brt_change_code, 0, usart_Baudatrs);
                    Sleep(60);
                }
                Sleep(100);
                UDP.Rs485.serialPort.BaudRate = UDP.Rs485.BaudRates[index1];//本机波特率改变
                // Entries after index 8 set waitDelay to 40, others to 20; loop sending resumes
                // only after the local port uses the new rate.
                if (index1 > 8)
                    UDP.Rs485.waitDelay = 40;
                else
                    UDP.Rs485.waitDelay = 20;
                TipMessage(2,"successful");
                UDP.Rs485.isLoopSend = true; //开启循环发送
            };
        }
        //修改SynData模式信息
        public void updateSynModel(string name)
        {
            byte[] bytes = Clipboard.Opendata_Stream("(*.sd)|*.sd|(*.txt)|*.txt");//命名
            Console.WriteLine(Encoding.Default.GetString(bytes, 16, 32)+" 修改同步数据  "+bytes.Length);
            byte[]  temp = Encoding.Default.GetBytes(name);
            for (int i = 0; i < 16; i++)
            {
                if (temp.Length > i)
                    bytes[16 + i] = temp[i];
                else bytes[16 + i] = 0;
            }
           
            Clipboard.Savedata_Stream(bytes, "txt", "(*.txt)|*.txt");
        }
        //修改SynData模式信息1
        public void updateSynModel1(string mode)
        {
            byte[] bytes = Clipboard.Opendata_Stream("(*.sd)|*.sd|(*.txt)|*.txt");//命名
            byte[] temp = Encoding.Default.GetBytes(mode);
            for (int i = 0; i < 5; i++)
            {
                if (temp.Length > i)
                    bytes[2+i] = temp[i];
            }
            Console.WriteLine(Encoding.Default.GetString(bytes,0,32));

            Clipboard.Savedata_Stream(bytes, "txt", "(*.txt)|*.txt");
        }
        //修改SynData模式信息到16通道
        public void updateSyn16VN(string name)
        {
            byte[] bytes = Clipboard.Opendata_Stream("(*.sd)|*.sd|(*.txt)|*.txt");//命名
            byte[] temp = Encoding.Default.GetBytes(name);
            for (int i = 0; i < 16; i++)
            {
                if (temp.Length > i)
                    bytes[i] = temp[i];
            }
            Console.WriteLine(Marshal.SizeOf(typeof(SynData_GALVEMEX))+" --1--  "+bytes.Length);
            Clipboard.Savedata_Stream(bytes, "sd", "(*.sd)|*.sd");
        }
        //修改SynData模式信息到16通道
        public void updateSm16VN(string name)
        {
            byte[] bytes = Clipboard.Opendata_Stream("(*.sm)|*.sm");//命名
            byte[] temp = Encoding.Default.GetBytes(name);
            for (int i = 0; i < 16; i++)
            {
                if (temp.Length > i)
                    bytes[i] = temp[i];
            }
            Console.WriteLine(Marshal.SizeOf(typeof(SynData_GALVEMEX)) + " --1--  " + bytes.Length);
            Clipboard.Savedata_Stream(bytes, "sm", "(*.sm)|*.sm");
        }
        //q12d新旧转换
        public void Q12D_old2new()
        {
            byte[] bytes = Clipboard.Opendata_Stream("(*.sd)|*.sd|(*.txt)|*.txt");//命名
            if (Marshal.SizeOf(typeof(Struct_test.Syncdata_400_100)) == bytes.Length)
            {
                Struct_test.Syncdata_400_100 syncdata = (Struct_test.Syncdata_400_100)UDP_tool.BytesToStuct(bytes, typeof(Struct_test.Syncdata_400_100));

                byte[] byteQ12d = Clipboard.Opendata_Stream("(*.sd)|*.sd|(*.txt)|*.txt");//命名

                if (Marshal.SizeOf(typeof(Syncdata_Q12D)) == byteQ12d.Length)
                {

                    Syncdata_Q12D new_syncdata = (Syncdata_Q12D)UDP_tool.BytesToStuct(byteQ12d, typeof(Syncdata_Q12D));
                    new_syncdata.Input.EQ5_xianlu = syncdata.Input.EQ5_xianlu;
                    new_syncdata.Input.EQ5_huatong1 = syncdata.Input.EQ5_huatong1;
                    new_syncdata.Input.EQ5_huatong2 = syncdata.Input.EQ5_huatong2;

                    for (int i = 0; i < 3; i++)
                    {
                        new_syncdata.Outs[i].EQ5_out = syncdata.Outs[i].EQ5_out;
                        new_syncdata.Outs[i].vol_out = syncdata.Outs[i].vol_out;
                        new_syncdata.Outs[i].Inverted_data_out = syncdata.Outs[i].Inverted_data_out;
                        new_syncdata.Outs[i].delay_out = syncdata.Outs[i].delay_out;
                        new_syncdata.Outs[i].maxV = syncdata.Outs[i].maxV;
                        new_syncdata.Outs[i].peak_data_out = syncdata.Outs[i].peak_data_out;
                        new_syncdata.Outs[i].mute_out = syncdata.Outs[i].mute_out;
                    }
                    byteQ12d = UDP_tool.StructToBytes(new_syncdata);
                    Clipboard.Savedata_Stream(byteQ12d, "sd", "(*.sd)|*.sd");
                }
            }
        }
        //修改SynData模式64通道转为118通道
        public void updateSyn118ToN()
        {
            byte[] bytes = Clipboard.Opendata_Stream("(*.sd)|*.sd|(*.txt)|*.txt");//命名
            Console.WriteLine(bytes.Length+"  数据大小 " + Marshal.SizeOf(typeof(SynData_Flow_n)));
            bytes[4] = 0x34;
            // Tail: everything after byte 2232. Its last 16 bytes are set aside, a 2080-byte zero
            // block with byte 32 set to 1 is appended, and then the 16 bytes go back on the end,
            // so the tail grows by 2080.
            byte[] opFile_Name = UDP_tool.byteCut(bytes, 2152 + 80, bytes.Length - 2152-80);//切去file_name
            byte[] end = UDP_tool.byteCut(opFile_Name, opFile_Name.Length - 16, 16);//全局通道
            opFile_Name = UDP_tool.byteCut(opFile_Name, 0, opFile_Name.Length- 16);//裁剪掉后16字节
            byte[] FDB_bytes = new byte[2080];
            FDB_bytes[32] = 1;//FDB全局数据
            opFile_Name = UDP_tool.byteMerger(opFile_Name, FDB_bytes);//再加上485FDB
            opFile_Name = UDP_tool.byteMerger(opFile_Name, end);

            // Head: the 16 bytes at 2216 are replaced by four floats of 33, 16 bytes in all. The
            // rest is rebuilt as the first 2216 bytes, three fixed bytes, the 16-byte float block
            // and 61 zero bytes, 2296 bytes in all, 64 more than the old head.
            bytes = UDP_tool.byteCut(bytes, 0, 2232);
            byte[] File_Name = UDP_tool.byteCut(bytes, 2216, 16);//2232
            int i;
            for (i = 0; i < 4; i++)
            {
                byte[] buffer = UDP_tool.StructToBytes((float)33);
                if (i == 0)
                    File_Name = buffer;
                else File_Name = UDP_tool.byteMerger(File_Name, buffer);
            }
            bytes= UDP_tool.byteCut(bytes, 0, 2216);


            bytes = UDP_tool.byteMerger(bytes, new byte[] {0, 3, 0xd8});
            bytes = UDP_tool.byteMerger(bytes, File_Name);
            bytes = UDP_tool.byteMerger(bytes, new byte[3 +16+42]);

            bytes = UDP_tool.byteMerger(bytes, opFile_Name);

            Console.WriteLine(bytes.Length + " 结束数据大小 " );
            Clipboard.Savedata_Stream(bytes, "sd", "(*.sd)|*.sd");
        }
        /// <summary>
        /// Starts an inline rename of the current cell: the name column is made editable, the cell
        /// selected and focused, and BeginEdit raises dg_main_BeginningEdit, which pauses
        /// broadcasting. CellEditEnding makes the column read-only again. If selecting the cell
        /// throws, the column is set read-only, but focus and BeginEdit still run.
        /// </summary>
        private void MenuItem_Click_8(object sender, RoutedEventArgs e)
        {
            if (dg_main.CurrentCell.Item != null)
            {
                if (dg_main.CurrentCell.Column != null && dg_main.SelectedIndex > -1)
                {
                    var content = dg_main.CurrentCell.Column.GetCellContent(dg_main.CurrentCell.Item);
                    if (content != null)
                    {
                        DataGridCell cell = (DataGridCell)content.Parent;
                        if (cell != null)
                        {
                            dgtc_name.IsReadOnly = false;
                            try
                            {
                                cell.IsSelected = true;
                            }
                            catch
                            {
                                dgtc_name.IsReadOnly = true;
                            }
                            cell.Focus();
                            dg_main.BeginEdit();
                        }
                    }
                }
            }

        }
        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
             Console.WriteLine(ComputeWebSocketAcceptString("1Q9fBR6tAGv35l40bwPtwQ=="));
        }
        public static string ComputeWebSocketAcceptString(string secWebSocketKey)
        {
            return "";
         }
        /// <summary>
        /// Opens the mirror-data window for the selected online device, passing its IP, name and
        /// FlowNum; broadcasting is paused while it is open and the list is refreshed afterwards.
        /// Offline devices get the no-connection tip.
        /// </summary>
        private void MenuItem_Click_IOS(object sender, RoutedEventArgs e)
        {
            if (dg_main.SelectedIndex >= 0)
            {
                Device_Info device_Info = dg_main.SelectedItem as Device_Info;
                if (device_Info.Online)
                {
                    UDP.setIsBroadcast(false);
                    Mirror_DataWindow mirrorWindow = new Mirror_DataWindow();
                    setOwner(mirrorWindow);
                    mirrorWindow.init(device_Info.IP, device_Info.AutoName,device_Info.FlowNum);
                    mirrorWindow.ShowDialog();
                    UDP.setIsBroadcast(true);
                    UDP.refrash();
                }
                else
                {
                    string Tip = (string)FindResource("No_connection");
                    TipMessage(1, Tip);
                }
            }
        }

        /// <summary>
        /// Shows the details window for the selected row whether or not the device is online;
        /// nothing happens without a selection.
        /// </summary>
        private void MenuItem_Details_Click(object sender, RoutedEventArgs e)
        {
            if (dg_main.SelectedIndex >= 0)
            {
                Device_Info device_Info = dg_main.SelectedItem as Device_Info;
                DeviceDetailsWindow displayWindow = new DeviceDetailsWindow();
                setOwner(displayWindow);
                displayWindow.ShowWindow(device_Info);
            }
        }
        //左侧btn点击事件
        private void Button_TY_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            switch (button.Name)
            {
                case "bt_about":
                    AboutWindow aboutWindow = new AboutWindow();
                    setOwner(aboutWindow);
                    aboutWindow.ShowDialog();
                    break;
                case "bt_groups":
                    UDP.setIsBroadcast(false);
                    Window window;

                    if(Uesr.IsIAG_Software() || Uesr.IsEasyGroup())
                    {
                        window = new DesignerWindow();
                    }
                    else
                    {
                        window = new GroupWindow_AMP();
                    }
                    Hide();
                    window.ShowDialog();
                    UDP.setIsBroadcast(true);
                    Show();
                    break;
                case "bt_set":
                    new FrameWindow().showAppSetPage();break;
                case "bt_reftesh":
                    button.IsEnabled = false;
                    UDP.refrashNetwork();
                    UDP.Rs485.RefrashState();
                    UDP.Rs485.Sendrefrash_RS485();
                    button.IsEnabled = true;
                    break;
                case "bt_remote":
                    UDP.setIsBroadcast(false);
                    RemoteDeviceWindow candidateWindow = new RemoteDeviceWindow();
                    setOwner(candidateWindow);
                    candidateWindow.ShowDialog();
                    UDP.setIsBroadcast(true);
                    break;
                case "bt_NwareServer":
                    NwareServer_Window nwareServer = new NwareServer_Window();
                    nwareServer.ShowDialog();
                    break;
                case "bt_Password":
                    Window_setPwd setPwd = new Window_setPwd();
                    setPwd.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// The Find button is disabled first, so a cleared selection, where SelectedItem is null,
        /// leaves it off.
        /// </summary>
        private void dg_main_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Device_Info device_Info = dg_main.SelectedItem as Device_Info;
            bt_Find.IsEnabled = false;
            if (device_Info == null) return;
            if (device_Info.FlowNum == "q" && device_Info.Online== true)
                bt_Find.IsEnabled = true;
        }
    }
}
