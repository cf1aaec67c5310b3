/*
 * Shows, imports, exports, clears and bypasses the FIR filter of each output channel. On load it
 * builds one FIRInfo cache per output channel and sets the channel buttons' labels and visibility.
 * It then reads the selected channel's coefficients from the device, or from demo data in test
 * mode, by sending a UDP request and polling QuanJu.Copy_FIR until it is set or the wait runs out.
 * Checking a channel radio button switches TD, ch_in and firInfo together, and reads the device
 * only when that channel's cache is still empty. Import parses a text file of 128 to 512
 * coefficients, pads it to 512 and sends it with or without a 32-byte name; export writes the
 * cached coefficients one per line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using 上位机控制程序1.Variable;
using System.Windows.Threading;
using 上位机控制程序1.Udp;
using Microsoft.Win32;
using System.Management;
using 上位机控制程序1.MyTool;
using Newtonsoft.Json.Linq;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Window_FIR.xaml 的交互逻辑
    /// </summary>
    public partial class Window_FIR : Window
    {
        #region 成员变量
        ResourceDictionary dic = Application.Current.Resources.MergedDictionaries[0];
        /// <summary>
        /// Index of the selected channel, 0 to 3. It selects the FIRInfos entry and ch_in, and is
        /// the channel byte in every UDP request; it must stay below OutTDNum for FIRInfos[TD].
        /// </summary>
        public int TD = 2;
        private Variable.Channels ch_in;
        /// <summary>
        /// Coefficients parsed by ReadFIR_file; null means the last read failed or was cancelled,
        /// which is why the import handler clears it before reading.
        /// </summary>
        private float[] new_fir;
        private string danwei = "taps";//taps
        /// <summary>
        /// Cache of the selected channel, the same object as FIRInfos[TD]; it is null until a
        /// channel radio button has been checked once.
        /// </summary>
        private FIRInfo firInfo;
        private List<FIRInfo> FIRInfos = new List<FIRInfo>();
        /// <summary>
        /// Stays false during the first load, so that checking the initial radio button does not
        /// repeat the device read Window_Loaded has just done.
        /// </summary>
        private bool isload = false;
        /// <summary>
        /// One-way bound to ch_in.fir_Bypass in setCHData, so that a change to the channel's bypass
        /// flag reaches the checkbox.
        /// </summary>
        public int FIR_Bypass
        {
            get { return (int)GetValue(FIR_BypassProperty); }
            set { SetValue(FIR_BypassProperty, value); }
        }
        public static readonly DependencyProperty FIR_BypassProperty = DependencyProperty.Register("FIR_Bypass", typeof(int), typeof(Window_FIR), new PropertyMetadata(1, FIR_BypassPropertyChanged));
        /// <summary>
        /// The new value is not used; the checkbox is set from ch_in.fir_Bypass, the channel object
        /// currently bound.
        /// </summary>
        private static void FIR_BypassPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            Window_FIR fir = obj as Window_FIR;
            fir.Ck_bypass.IsChecked = (fir.ch_in.fir_Bypass);
        }
        #endregion

        #region 加载
        public Window_FIR()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            // A resource reference rather than a fixed value, so the Tag follows later changes to
            // the "Disable" resource.
            ck.SetResourceReference(FrameworkElement.TagProperty, "Disable");
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            ck.SetResourceReference(FrameworkElement.TagProperty, "Enable");
        }
        #endregion
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (SoftwareTool.IsBanExportFIR() == true)
            {
                bt_export.Visibility = Visibility.Collapsed;
            }
            if (Uesr.IsFentetro_Software() == true)
            {
                bt_delete.Visibility = Visibility.Visible;
            }
            setTitle();
            // The thread only hands work back through Dispatcher.Invoke, so the sleep, the device
            // read and the radio-button check all run on the UI thread in that order.
            new Thread(() =>
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    System.Threading.Thread.Sleep(20);
                    getDeviceData();
                    // Checking the button fires RBCH_Checked, which sets ch_in and firInfo and
                    // fills the controls; because isload is still false there, it does not read
                    // the device again.
                    switch (TD)
                    {
                        case 0:
                            rb1.IsChecked = true;
                            break;
                        case 1:
                            rb2.IsChecked = true;
                            break;
                        case 2:
                            rb3.IsChecked = true;
                            break;
                        case 3:
                            rb4.IsChecked = true;
                            break;
                    }
                    isload = true;
                }));
            }).Start();

        }
        private void setTitle()
        {
            // One FIRInfo per output channel, indexed by channel number, so with three outputs
            // FIRInfos[3] does not exist.
            int num=QuanJu.Basic1.OutTDNum;
            for (int i = 0; i < num; i++)
            {
                FIRInfos.Add(new FIRInfo(i));
            }

            if (Uesr.IsNoDispalyCh4() == true)
            {
                rb4.Visibility = Visibility.Collapsed;
            }
            // Buttons beyond the output count are hidden; for example three outputs hide only rb4,
            // and a single output hides the whole channel panel.
            if (num < 4)
            {
                rb4.Visibility = Visibility.Collapsed;
            }
            if (num < 3)
            {
                rb3.Visibility = Visibility.Collapsed;
            }
            if (num < 2)
            {
                SP_CH.Visibility = Visibility.Collapsed;
            }
            // Only the first matching user type relabels the buttons.
            if (Uesr.IsYW2to3() == true)
            {
                rb1.SetResourceReference(ContentControl.ContentProperty, "HF");
                rb2.SetResourceReference(ContentControl.ContentProperty, "MF");
                rb3.SetResourceReference(ContentControl.ContentProperty, "SUB");
            }
            else if (Uesr.IsFlow("b") == true)
            {
                rb1.SetResourceReference(ContentControl.ContentProperty, "HF");
                // With only two outputs the second button is the SUB channel rather than MF.
                if (num == 2)
                {
                    rb2.SetResourceReference(ContentControl.ContentProperty, "SUB");
                }
                else
                {
                    rb2.SetResourceReference(ContentControl.ContentProperty, "MF");
                }
                rb3.SetResourceReference(ContentControl.ContentProperty, "SUB");
            }
            else if (Uesr.ISVN(117))
            {
                rb1.Content = "A";
                rb2.Content = "B";
                rb3.Content = "C";
                rb4.Content = "D";
            }
            // For flows "n" and "q" the labels become fixed text, replacing the resource-based
            // labels above, and the method returns early so the "r" check is skipped. For example
            // "q" with two outputs gives rb1 "Full" and rb2 "SUB", the reverse of "n".
            if (Uesr.IsFlow("n")||Uesr.IsFlow("q"))
            {
                //HF MF --> SUB
                if (QuanJu.Basic1.InputTDNum == 1 || QuanJu.Basic1.OutTDNum == 3)
                {
                    switch (QuanJu.Basic1.OutTDNum)
                    {
                        case 1:
                            rb1.Content = "SUB";
                            break;
                        case 2:
                            rb1.Content = "SUB";
                            rb2.Content = "Full";
                            if (Uesr.IsFlow("q"))
                            {
                                rb1.Content = "Full";
                                rb2.Content = "SUB";
                            }
                            break;
                        case 3:
                            rb1.Content = "HF";
                            rb2.Content = "MF";
                            rb3.Content = "SUB";
                            break;
                        case 4:
                            rb1.Content = "HF";
                            rb2.Content = "MF";
                            rb3.Content = "SUB";
                            rb4.Content = "SUB";
                            break;
                    }
                }
                return;
            }
            if(Uesr.IsFlow("r"))
            {
                
                // All four channel buttons are hidden; TD keeps its current value.
                rb1.Visibility = Visibility.Collapsed;
                rb2.Visibility = Visibility.Collapsed;
                rb3.Visibility = Visibility.Collapsed;
                rb4.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Copies firInfo and ch_in to the controls, so both must be set first. The name row shows
        /// only for channels that carry names. Import and export are enabled only once data has
        /// arrived, and the order shows as, for example, "256taps".
        /// </summary>
        public void setCHData()
        {
            if(firInfo.isHasName)
            {
                SP_FName.Visibility = Visibility.Visible;
            }
            else
            {
                SP_FName.Visibility = Visibility.Collapsed;
            }
            Ck_bypass.IsChecked = (ch_in.fir_Bypass);
            device_order.Content = firInfo.Order+danwei;
            device_name.Text = firInfo.Name;
            bt_import.IsEnabled= firInfo.isEnable;
            bt_export.IsEnabled = firInfo.isEnable;
            // Each call replaces the previous binding on FIR_Bypass, so the bypass checkbox
            // follows the channel just selected.
            Binding b_FIR = new Binding("fir_Bypass") { Source = ch_in};
            b_FIR.Mode = BindingMode.OneWay;
            b_FIR.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(FIR_BypassProperty, b_FIR);
        }
        private void getDeviceData()
        {
            // The window is disabled for the whole read so that no other request can start.
            this.IsEnabled = false;
            if (QuanJu.TestFalge)
            {
                // Test mode takes demo coefficients and name for TD and always treats the channel
                // as carrying names.
                var fn = Clipboard.BytestoString( DemoData.getDemo_FIRName(TD));
                FIRInfos[TD].setFIRData(DemoData.getDemo_FIR(TD), fn,true);
            }
            else
            {
                // isRefresh is held false for the whole exchange and set back to true at the end.
                UDP.isRefresh = false;
                MainWindow.Sleep(20);
                UDP.SendStruct(Struct_test.Gongneng.FIRRelating, Struct_test.Responsed.Read, (byte)TD, Struct_test.in_out_flag.device, 0);
                int i = 0;
                // Copy_FIR is cleared so that the loop below ends only once something stores a new
                // reply.
                QuanJu.Copy_FIR = null;
                QuanJu.Copy_FIRName = "";
                // The wait is up to 200 polls of 20, or 400 polls when UDP.Rs485.isUse is set.
                int waittime = 200;
                if(UDP.Rs485.isUse)
                {
                    waittime = 400;
                }
                do
                {
                    MainWindow.Sleep(20);
                    i ++;
                } while (QuanJu.Copy_FIR == null && i < waittime);
                // On timeout Copy_FIR is still null, so setFIRData leaves the channel not enabled
                // and import and export stay disabled.
                if(TD<FIRInfos.Count&&TD>=0)
                {
                    bool hN = false;
                    if(QuanJu.Copy_FIR_bs!=null)
                    {
                        // A reply carries a name when it is 2080 bytes: 512 coefficients of 4
                        // bytes plus a 32-byte name.
                        hN = QuanJu.Copy_FIR_bs.Length == (4 * 512 + 32);
                    }
                    FIRInfos[TD].setFIRData(QuanJu.Copy_FIR, QuanJu.Copy_FIRName, hN);
                }
                UDP.isRefresh = true;
            }
            this.IsEnabled = true;
        }

        #region 导入文件
        private void bt_import_Click(object sender, RoutedEventArgs e)
        {
            // ReadFIR_file sets new_fir only on success, so this null check is how a failed or
            // cancelled read is detected.
            new_fir = null;
            string name=ReadFIR_file();
            if (new_fir == null)
            {
                return;
            }
            // The extension is removed, so "lp200.txt" becomes "lp200".
            name=name.Remove(name.LastIndexOf("."));
            if (QuanJu.TestFalge)
            {
                DemoData.setDemo_FIR(TD, new_fir, name);
                MainWindow.TipMessage(2, (string)dic["successfully"]);
                firInfo.setFIRData(new_fir, name);
                setCHData();
            }
            else
            {
                this.IsEnabled = false;
                UDP.isRefresh = false;
                MainWindow.Sleep(20);
                // Zeros pad the coefficients to 512. new_fir has 128 to 512 values, so the copy
                // stays in range, and trailing zeros are not counted in Order.
                float[] fir = new float[512];
                for (int i = 0; i < new_fir.Length; i++)
                {
                    fir[i] = new_fir[i];
                }
                // Cleared before sending, so that the check below reflects only this send after
                // waitSendSuccess(4) returns.
                UDP.isSendSuccess = false;
                var fn= sendFIRdata(fir, name);
                UDP_tool.waitSendSuccess(4);
                if (UDP.isSendSuccess == true)
                {
                    MainWindow.TipMessage(2, (string)dic["successfully"]);
                    // The cache keeps the unpadded array and the name as actually sent, which may
                    // be shorter than the file name.
                    firInfo.setFIRData(new_fir, fn);
                    setCHData();
                }
                else
                {
                    MainWindow.TipMessage(1, (string)dic["failure"]);
                }
                this.IsEnabled = true;
                UDP.isRefresh = true;
            }
        }
        //打开文件
        public string ReadFIR_file()
        {
            // Returns the chosen file's name with its extension and sets new_fir when 128 to 512
            // values parse. Otherwise, or on cancel, it returns "Null" and leaves new_fir
            // unchanged.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "(*.xls,*.text,*.csv)|*.xls;*.txt;*.csv";
            if ((bool)dlg.ShowDialog())
            {
                try
                {
                    using (StreamReader file = new StreamReader(dlg.FileName, Encoding.Default))
                    {
                        String name = dlg.SafeFileName;
                        List<float> fir = new List<float>() { };
                        String line;
                        float w = 2;
                        int i = 0;
                        while ((line = file.ReadLine()) != null)
                        {
                            // Each line's value is taken from after its last space or, if there is
                            // no space, after its first comma. Lines that then fail to parse, such
                            // as headers, are skipped. Values are read with a point as the decimal
                            // separator, as export writes them, whatever the system locale.
                            // Trailing blanks are dropped first.
                            line = line.TrimEnd();
                            if (line.LastIndexOf(" ") > -1)
                            {
                                // For example "12 -0.0031" and "12,-0.0031" both leave "-0.0031".
                                line = line.Substring(line.LastIndexOf(" ") + 1, line.Length - line.LastIndexOf(" ") - 1);
                            }
                            else if (line.IndexOf(",") > -1)
                            {
                                line = line.Substring(line.IndexOf(",") + 1, line.Length - line.IndexOf(",") - 1);
                            }
                            if (float.TryParse(line, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out w))
                            {
                                i++;
                                fir.Add(w);
                            }
                        }
                        // i counts only the lines that parsed; for example 100 values fail and 256
                        // pass.
                        if (i <= 512 && i >= 128)
                        {
                            new_fir = fir.ToArray();
                            return name;
                        }
                        else
                        {
                            ResourceDictionary dic = Application.Current.Resources.MergedDictionaries[0];
                            MainWindow.TipMessage(1, (string)dic["Read_failure"]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any read error shows its message and falls through to return "Null".
                    MainWindow.TipMessage(1, ex.Message);
                }
            }
            return "Null";
        }
        private string sendFIRdata(float[] fir,string name)
        {
            // Builds the request for channel TD with the link number LinkFunction gives for that
            // channel. Name-carrying channels send FIR_DATA with the name in the system default
            // encoding, shortened one character at a time until it fits 32 bytes, then zero-padded
            // to exactly 32. A 40-letter ASCII name keeps its first 32 letters. Other channels
            // send FIR_DATA512 and return "".
            int NUM = LinkFunction.getLinkNum(LinkFunction.LinkName.link_FIR, TD);
            if (firInfo.isHasName)
            {
                byte[] fnb = Encoding.Default.GetBytes(name);
                while (fnb.Length > 32)
                {
                    name = name.Remove(name.Length - 1);
                    fnb = Encoding.Default.GetBytes(name);
                }
                if (fnb.Length < 32)
                {
                    fnb = UDP_tool.byteMerger(fnb, new byte[32 - fnb.Length]);
                }
                FIR_DATA fd = new FIR_DATA();
                fd.fir_data = fir;
                fd.fir_name = fnb;
                UDP.SendStruct(Struct_test.Gongneng.FIRRelating, (byte)TD, Struct_test.in_out_flag.device, NUM, fd);
                return name;
            }
            else
            {
                Struct_test.FIR_DATA512 a = new Struct_test.FIR_DATA512();
                a.fir_data = fir;
                UDP.SendStruct(Struct_test.Gongneng.FIRRelating, (byte)TD, Struct_test.in_out_flag.device, NUM, a);
                return "";
            }
        }
        #endregion

        #region 导出文档
        private void bt_export_Click(object sender, RoutedEventArgs e)
        {
            // Export runs only when the channel holds data.
            if(firInfo.isEnable)
            {
                ExportFIR_file();
            }
        }
        //导出文件
        public void ExportFIR_file()
        {
            // Writes every element of firInfo.Data, trailing zeros included, with a point as
            // decimal separator, so import reads the file back unchanged. Named channels offer
            // their name as the file name. Any failure, including an open file, shows
            // "File_opened".
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Save FIR Files";
            dlg.DefaultExt = "txt";
            dlg.Filter = "(*.txt)|*.txt";
            dlg.FilterIndex = 1;
            if (firInfo.isHasName)
            {
                dlg.FileName = firInfo.Name;
            }
            dlg.RestoreDirectory = true;
            float[] fir = firInfo.Data;
            try
            {
                if (dlg.ShowDialog().Value)
                {
                    using (StreamWriter file = new StreamWriter(dlg.FileName, false, Encoding.Default))
                    {
                        foreach (var w in fir)
                        {
                            file.WriteLine(w.ToString(CultureInfo.InvariantCulture));
                        }
                        file.Close();
                        UDP_tool.showTip(3,true);
                    }
                }
            }
            catch
            {
                ResourceDictionary dic = Application.Current.Resources.MergedDictionaries[0];
                MainWindow.TipMessage(1, (string)dic["File_opened"]);

            }
        }
        #endregion

        #region Bypass
        private void Ck_bypass_Click(object sender, RoutedEventArgs e)
        {
            // Click, not Checked, so only user clicks write to ch_in; setting IsChecked from code
            // in setCHData does not write back.
            CheckBox ck = sender as CheckBox;
            ch_in.fir_Bypass = (bool)ck.IsChecked;
        }
        #endregion
        #region 通道选择

        private void RBCH_Checked(object sender, RoutedEventArgs e)
        {
            // Maps the checked button to TD, then loads that channel's input object and cache. The
            // device is read only after load and only for a channel not yet read, so returning to
            // a channel reuses its cache.
            RadioButton rb = sender as RadioButton;
            switch (rb.Name)
            {
                case "rb1":
                    TD = 0;
                    break;
                case "rb2":
                    TD = 1;
                    break;
                case "rb3":
                    TD = 2;
                    break;
                case "rb4":
                    TD = 3;
                    break;
            }
            ch_in = null;
            firInfo = null;
            ch_in=Clipboard.getCHInput(TD);
            firInfo = FIRInfos[TD];
            if (isload == true&&(firInfo.isEnable==false))
            {
                getDeviceData();
            }
            setCHData();
        }
        #endregion

        #region 通道FIR

        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            // After confirmation a Remove request is sent and, after 200 of waiting, the local
            // copy is reset without reading the device back.
            if (MainWindow.Show_isokWindow((string)FindResource("tip_to_remove")) == false)
            {
                return;
            }

            UDP.SendStruct(Struct_test.Gongneng.FIRRelating, Struct_test.Responsed.Remove, (byte)TD, Struct_test.in_out_flag.device, 0);
            MainWindow.Sleep(200);
            float[] fir = new float[512];
            // After a remove, the local copy becomes a unit impulse of 512 taps with an empty
            // name, so Order shows 1 and, on a channel that carries names, the name shows "---".
            fir[0] = 1;
            firInfo.setFIRData(fir, "",firInfo.isHasName);
            setCHData();
        }
        #endregion
    }
   
    /// <summary>
    /// Cache of one channel's coefficients. Order is the index of the last nonzero coefficient plus
    /// one, so 512 values whose last nonzero is at index 255 give 256, and all zeros give 0.
    /// </summary>
    class FIRInfo
    {
        public string Name = "";
        public int Order;
        public int TD;
        public float[] Data;
        public bool isEnable = false;
        public bool isHasName = false;
        public FIRInfo(int td)
        {
            TD = td;
        }
        public void setFIRData(float[] data,string name,bool hasName)
        {
            // isHasName is updated even when data is null; an empty name on a name-carrying
            // channel is shown as "---".
            setFIRData(data, name);
            isHasName = hasName;
            if (isHasName&&name=="")
            {
                Name="---";
            }
        }
        public void setFIRData(float[] data, string name)
        {
            setFIRData(data);
            // The name changes only when data arrived; with null data the previous name stays.
            if(isEnable)
            {
                Name = name;
            }
        }
        public void setFIRData(float[] data)
        {
            // Null data only clears isEnable and returns; Order, Data and Name keep their earlier
            // values.
            isEnable = (data == null) ? false : true;
            if (isEnable == false) return;
            Order = data.Length;
            for (int i = Order - 1; i >= 0; i--)
            {
                if (data[i] != 0) break;
                Order--;
            }
            // The caller's array itself is kept, not a copy.
            this.Data = data;
        }
    }
}
