/*
 * Lets the user view, import, export and clear the FIR filter of the current input channel. On
 * load it takes the channel from QuanJu.This_TONGDAO and fetches the coefficients, either from
 * demo data or by a UDP request whose answer lands in QuanJu.Copy_FIR. It then shows them through
 * firInfo. Import parses a text file into new_fir, pads it to 512 taps and sends it, with a
 * 32-byte name when the device stores names. UDP.isRefresh is off during each exchange, and the
 * control is disabled while waiting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.UserControls
{
    /// <summary>
    /// UserControl_FIR.xaml 的交互逻辑
    /// </summary>
    public partial class UserControl_FIR : UserControl
    {
        /// <summary>
        /// Localized tip strings come from the first merged resource dictionary.
        /// </summary>
        private System.Windows.ResourceDictionary dic = Application.Current.Resources.MergedDictionaries[0];
        /// <summary>
        /// The default 2 is replaced by QuanJu.This_TONGDAO on load.
        /// </summary>
        public int TD = 2;
        /// <summary>
        /// Built from This_TONGDAO when the control is constructed, before UserControl_Loaded sets
        /// TD.
        /// </summary>
        private MyWindows.FIRInfo firInfo = new MyWindows.FIRInfo(QuanJu.This_TONGDAO);
        string danwei = "taps";
        /// <summary>
        /// ReadFIR_file sets this as a side result. It stays null when reading fails, which
        /// bt_import_Click checks.
        /// </summary>
        float[] new_fir;
        private Variable.Channels ch_in;
        //Day:090401  Time:19:55:14
        public UserControl_FIR()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if(Uesr.IsSpecificDevice())
            {
                bt_export.Visibility = Visibility.Collapsed;
            }
            if(Uesr.IsFentetro_Software())
            {
                bt_delete.Visibility = Visibility.Visible;
            }
            TD = QuanJu.This_TONGDAO;
            ch_in = null;
            // Must be loaded before setCHData, which reads its fir_Bypass.
            ch_in = Clipboard.getCHInput(TD);
            getDeviceData();
            setCHData();
        }
        private void Ck_bypass_Click(object sender, RoutedEventArgs e)
        {
            // Only the local channel settings change; no UDP message is sent here.
            ch_in.fir_Bypass = (bool)Ck_bypass.IsChecked;
        }
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox bt = sender as CheckBox;
            // The Tag takes a resource reference, Disable when checked and Enable when unchecked,
            // which styles can use.
            bt.SetResourceReference(FrameworkElement.TagProperty, "Disable");
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox bt = sender as CheckBox;
            bt.SetResourceReference(FrameworkElement.TagProperty, "Enable");
        }

        private void getDeviceData()
        {
            this.IsEnabled = false;
            if (QuanJu.TestFalge)
            {
                string name = Clipboard.BytestoString(DemoData.getDemo_FIRName(TD));
                firInfo.setFIRData(DemoData.getDemo_FIR(TD), name, true);
            }
            else
            {
                UDP.isRefresh = false;
                MainWindow.Sleep(20);
                try
                {
                    // Send failures are only logged, and the wait below then runs to its limit.
                    UDP.SendStruct(Struct_test.Gongneng.FIR_all, Struct_test.Responsed.Request_response, (byte)TD, Struct_test.in_out_flag.in_flag);
                }
                catch (Exception e) { Console.WriteLine(e); }
                 int i = 0;
                // Clears the shared buffers that the receive path fills, so the loop below waits
                // for a fresh answer.
                QuanJu.Copy_FIR = null;
                QuanJu.Copy_FIRName = "";
                // Polls every 20 ms for up to 200 rounds (about 4 s), or 400 rounds (about 8 s)
                // over RS485. On timeout Copy_FIR stays null and is passed on as is.
                int waittime = 200;
                if (UDP.Rs485.isUse)
                    waittime = 400;
                do
                {
                    MainWindow.Sleep(20);
                    i++;
                }
                while (QuanJu.Copy_FIR == null && i < waittime);
                bool hasName = false;
                if (QuanJu.Copy_FIR_bs != null)
                    hasName = QuanJu.Copy_FIR_bs.Length == 2080;
                firInfo.setFIRData(QuanJu.Copy_FIR, QuanJu.Copy_FIRName, hasName);
                UDP.isRefresh = true;
            }
            this.IsEnabled = true;
        }

        private void bt_import_Click(object sender, RoutedEventArgs e)
        {
            new_fir = null;
            string name = ReadFIR_file();
            if (new_fir == null)
                return;
            // Drops the extension, e.g. "room.txt" becomes "room".
            name = name.Remove(name.LastIndexOf("."));
            if (QuanJu.TestFalge)
            {
                DemoData.setDemo_FIR(TD, new_fir, name);
                MainWindow.TipMessage(2, dic["successfully"].ToString());
                firInfo.setFIRData(new_fir, name);
                setCHData();
                return;
            }
            this.IsEnabled = false;
            UDP.isRefresh = false;
            MainWindow.Sleep(20);
            // ReadFIR_file accepts 128 to 512 values, so they always fit, and the remaining taps
            // stay zero.
            float[] ts = new float[512];
            for(int i =0;i<new_fir.Length;i++)
            {
                ts[i] = new_fir[i];
            }
            UDP.isSendSuccess = false;
            string sendName = sendFIRdata(ts,name);
            // The result comes back through UDP.isSendSuccess, reset just before sending, and the
            // display updates only on success.
            UDP_tool.waitSendSuccess(4);
            if (UDP.isSendSuccess)
            {
                MainWindow.TipMessage(2, dic["successfully"].ToString());
                firInfo.setFIRData(new_fir,sendName);
                setCHData();
            }
            else
                MainWindow.TipMessage(1, dic["failure"].ToString());
            this.IsEnabled = true;
            UDP.isRefresh = true;
        }

        private void bt_export_Click(object sender, RoutedEventArgs e)
        {
            if(firInfo.isEnable)
                ExportFIR_file();
        }

        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            if (!MainWindow.Show_isokWindow((string)this.FindResource("tip_to_remove")))
                return;
            // The no-response form of FIR_all is sent. After 200 ms the display is reset to a
            // single 1 followed by zeros, a pass-through impulse, and the current name setting is
            // kept.
            UDP.SendStruct(Struct_test.Gongneng.FIR_all, Struct_test.Responsed.Request_not_response, (byte)TD, Struct_test.in_out_flag.in_flag);
            MainWindow.Sleep(200);
            float[] ts = new float[512];
            ts[0] = 1f;
            firInfo.setFIRData(ts, "",firInfo.isHasName);
            setCHData();
        }
        /// <summary>  
        ///读取FIR文件   
        /// </summary>  
        //Day:090401  Time:19:23:57
        public string ReadFIR_file()
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            openFileDialog1.Filter = "(*.xls,*.text,*.csv)|*.xls;*.txt;*.csv";
            Nullable<bool> result = openFileDialog1.ShowDialog();
            if (result == true)
            {
                try
                {
                    using (StreamReader mstream = new StreamReader(openFileDialog1.FileName, System.Text.Encoding.Default))
                    {
                        string name = openFileDialog1.SafeFileName;
                        List<float> f = new List<float>();
                        String line;
                        float value = 2;
                        int i = 0;
                        while ((line = mstream.ReadLine()) != null)
                        {
                            line = line.TrimEnd();
                            // Takes the text after the last space, or else after the first comma,
                            // so "3 0.25" and "3,0.25" both give 0.25. Lines that then fail to
                            // parse are skipped.
                            if(line.LastIndexOf(" ") > -1)
                                line = line.Substring(line.LastIndexOf(" ") + 1, line.Length - line.LastIndexOf(" ") - 1);
                            else if(line.IndexOf(",") >-1)
                                line = line.Substring(line.IndexOf(",") + 1, line.Length - line.IndexOf(",") - 1);
                            if (float.TryParse(line, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                            {
                                i++;
                                f.Add(value);
                            }
                        }
                        // Only 128 to 512 numbers are accepted. Otherwise a tip is shown and
                        // "Null" is returned with new_fir left null.
                        if (i <= 512 && i >= 128)
                        {
                            new_fir = f.ToArray();
                            return name;
                        }
                        var dic = Application.Current.Resources.MergedDictionaries[0];
                        MainWindow.TipMessage(1, dic["Read_failure"].ToString());
                        mstream.Close();
                        
                    }
                }
                catch (Exception error)
                {
                    MainWindow.TipMessage(1, error.Message);
                }
            }
            // Also returned when the dialog is cancelled or reading throws.
            return "Null";
        }
        public void setCHData()
        {
            if (firInfo.isHasName)
            {
                SP_FName.Visibility = Visibility.Visible;
            }
            else
            {
                SP_FName.Visibility = Visibility.Collapsed;
            }
            Ck_bypass.IsChecked = ch_in.fir_Bypass;
            device_order.Content = firInfo.Order + danwei;
            device_name.Text = firInfo.Name;
            bt_import.IsEnabled = firInfo.isEnable;
            bt_export.IsEnabled = firInfo.isEnable;
            // Delay in ms is taps / 2 / 48000 × 1000, so 512 taps give 5.33 ms.
            delay.Content = Math.Round(firInfo.Order / 2.0 / 48000 * 1000, 2) + "ms";
        }

        string sendFIRdata(float[] fir,  string name)
        {

            // The link number for this channel's FIR is sent along with the data.
            int num = LinkFunction.getLinkNum(LinkFunction.LinkName.link_FIR, TD);
            if (firInfo.isHasName)
            {
                byte[] buffer = System.Text.Encoding.Default.GetBytes(name);
                // Characters are dropped from the end until the Encoding.Default bytes fit in 32,
                // then the buffer is zero-padded to exactly 32 bytes.
                while (buffer.Length > 32)
                {
                    name = name.Remove(name.Length - 1);
                    buffer = System.Text.Encoding.Default.GetBytes(name);
                }
                if (buffer.Length < 32)
                {
                    buffer = UDP_tool.byteMerger(buffer, new byte[32 - buffer.Length]);
                }
                FIR_DATA fdata = new FIR_DATA();
                fdata.fir_data = fir;
                fdata.fir_name = buffer;
                UDP.SendStruct(Struct_test.Gongneng.FIR_all, (byte)TD, Struct_test.in_out_flag.in_flag, num, fdata);
                // Returns the possibly shortened name so the display matches what was sent.
                // Without names it returns "".
                return name;
            }
            else
            {
                Struct_test.FIR_DATA512 fdata = new Struct_test.FIR_DATA512();
                fdata.fir_data = fir;
                UDP.SendStruct(Struct_test.Gongneng.FIR_all, (byte)TD, Struct_test.in_out_flag.in_flag, num, fdata);
                return "";
            }
        }
        /// <summary>  
        /// FIR导出
        /// </summary>  
        //Day:090401  Time:19:49:26
        public void ExportFIR_file()
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog1.Title = "Save FIR Files";
            saveFileDialog1.DefaultExt = "txt";
            saveFileDialog1.Filter = "(*.txt)|*.txt";
            saveFileDialog1.FilterIndex = 1;

            // The FIR name is offered as the file name only when the device stores names.
            if (firInfo.isHasName)
                saveFileDialog1.FileName = firInfo.Name;
            saveFileDialog1.RestoreDirectory = true;
            float[] fir = firInfo.Data;
            try
            {
                if (saveFileDialog1.ShowDialog().Value)
                {
                    using (FileStream fs = new FileStream(saveFileDialog1.FileName, FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default))
                        {
                            foreach (float num in fir)
                            {
                                // One coefficient per line in invariant culture, the format
                                // ReadFIR_file parses back.
                                sw.WriteLine(num.ToString(CultureInfo.InvariantCulture));
                            }
                            sw.Close();
                            UDP_tool.showTip(3, true);
                        }
                    };
                }
            }
            catch
            {
                // Any failure while saving shows the File_opened tip.
                var dic = Application.Current.Resources.MergedDictionaries[0];
                MainWindow.TipMessage(1, dic["File_opened"].ToString());
            }
        }

        private void bt_setting_Click(object sender, RoutedEventArgs e)
        {
            // firInfo.Data is handed to a modal FIR_Window.
            new MyWindows1.FIR_Window() { data = firInfo.Data }.ShowDialog();
        }
    }
}
