/*
 * Shared helpers used across the UI. ReadConfig runs at start-up and WriteConfig at close; between
 * them they move theme, language, delay unit and RS485 baud index between Config.xml (through
 * Configs) and the global QuanJu, Uesr and UDP state. The channel and EQ-page lookups map a
 * 0-based index onto the eight fixed globals, and EQinvalidate then moves a page's drag thumb and
 * redraws its curve from the band data. The remaining helpers keep no state of their own:
 * conversions, JSON round-tripping, a screen-margin helper and file-dialog helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Newtonsoft.Json;
using 上位机控制程序1.MyWindows1;
using 上位机控制程序1.Page;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1
{
    /// <summary>
    /// 公共工具：配置读写、通道查找、文件打开保存、数据比较
    /// </summary>
    class Clipboard
    {
        /// <summary>
        /// 启动时读取主题、语言、延时单位和RS485波特率
        /// </summary>
        public void ReadConfig()
        {
            Configs c = new Configs();
            // Any theme text other than the two handled values, including a missing key (null),
            // falls back to theme 1.
            switch (c.GetConfig("Theme"))
            {
                case "Balck": QuanJu.Basic1.Theme = 2; break;
                case "GL": QuanJu.Basic1.Theme = 3; break;
                default: QuanJu.Basic1.Theme = 1; break;
            }
            // Only the exact text "English" selects language 2; a missing key gives 1.
            QuanJu.Basic1.Language = "English".Equals(c.GetConfig("Language")) ? 2 : 1;
            int n;
            // A missing or non-numeric value leaves Uesr.delayType unchanged.
            if (Int32.TryParse(c.GetConfig("delayType"), out n))
                Uesr.delayType = n;
            // The stored index is used only if it lies inside UDP.Rs485.BaudRates; e.g. with 5
            // rates, 0 to 4 are taken and 7 keeps the current index.
            if (Int32.TryParse(c.GetConfig("BaudRate_Index"), out n) && n >= 0 && n < UDP.Rs485.BaudRates.Length)
                UDP.Rs485.BaudRate_Index = n;
        }
        /// <summary>
        /// 关闭时保存RS485波特率（主题、语言、延时单位由主界面保存）
        /// </summary>
        public void WriteConfig()
        {
            // Written as decimal text so ReadConfig can parse it back with Int32.TryParse; the key
            // is created if Config.xml lacks it.
            new Configs().UpdateConfig("BaudRate_Index", UDP.Rs485.BaudRate_Index + "");
        }
        /// <summary>
        /// 发送结构体，不分输入输出
        /// </summary>
        public void SendStruct(Gongneng gongneng, Responsed responsed, int ch, int segment, object data)
        {
            // Channel and segment each go out as a single byte, and the in/out flag is always
            // NOT_FLAG_INTOROUT.
            UDP.SendStruct(gongneng, responsed, (byte)ch, in_out_flag.NOT_FLAG_INTOROUT, (byte)segment, data);
        }
        /// <summary>
        /// 输入通道，ch从0开始
        /// </summary>
        public static Channels getCHInput(int ch)
        {
            // Indices 0 to 7 map to CH1 to CH8; anything else returns null, so callers must check
            // before use.
            switch (ch)
            {
                case 0: return QuanJu.CH1;
                case 1: return QuanJu.CH2;
                case 2: return QuanJu.CH3;
                case 3: return QuanJu.CH4;
                case 4: return QuanJu.CH5;
                case 5: return QuanJu.CH6;
                case 6: return QuanJu.CH7;
                case 7: return QuanJu.CH8;
            }
            return null;
        }
        /// <summary>
        /// 输出通道，ch从0开始
        /// </summary>
        public static Channels_out getCHOutput(int ch)
        {
            // Same 0 to 7 mapping onto CH_out1 to CH_out8, null otherwise.
            switch (ch)
            {
                case 0: return QuanJu.CH_out1;
                case 1: return QuanJu.CH_out2;
                case 2: return QuanJu.CH_out3;
                case 3: return QuanJu.CH_out4;
                case 4: return QuanJu.CH_out5;
                case 5: return QuanJu.CH_out6;
                case 6: return QuanJu.CH_out7;
                case 7: return QuanJu.CH_out8;
            }
            return null;
        }
        /// <summary>
        /// 输入EQ页，ch从0开始
        /// </summary>
        public static Page_Input_Tongdao_one getCHInput_EQ(int ch)
        {
            EQWindow_Input_TongDao w = QuanJu.inputWindow;
            // The array is rebuilt from the window's current page fields on every call, so it
            // reflects any page that was replaced.
            Page_Input_Tongdao_one[] pages = { w.input_tongdao1, w.input_tongdao2, w.input_tongdao3, w.input_tongdao4, w.input_tongdao5, w.input_tongdao6, w.input_tongdao7, w.input_tongdao8 };
            // Out-of-range indices give null instead of throwing.
            return ch >= 0 && ch < pages.Length ? pages[ch] : null;
        }
        /// <summary>
        /// 10段输出EQ页，ch从0开始
        /// </summary>
        public static Page_Output_Tongdao_one_10 getXC44CHOutput_EQ(int ch)
        {
            OutEQ10Window w = QuanJu.outputWindow10;
            Page_Output_Tongdao_one_10[] pages = { w.out_tongdao1, w.out_tongdao2, w.out_tongdao3, w.out_tongdao4, w.out_tongdao5, w.out_tongdao6, w.out_tongdao7, w.out_tongdao8 };
            return ch >= 0 && ch < pages.Length ? pages[ch] : null;
        }
        /// <summary>
        /// 设备改了一段EQ后，移动该段的拖点并重画曲线
        /// </summary>
        public static void EQinvalidate(Page_Input_Tongdao_one page, int segment)
        {
            // segment indexes both the page's thumbs and eq_math.EQ_duan_list, so it must be valid
            // for both.
            EQinvalidate(page.eq_math, page.thumbs[segment], segment);
        }
        public static void EQinvalidate_XC44Output(Page_Output_Tongdao_one_10 page, int segment)
        {
            EQinvalidate(page.EqMath_H, page.thumbs_H[segment], segment);
        }
        private static void EQinvalidate(EQ_Math eq_math, Thumb thumb, int segment)
        {
            // Boost is used as an offset from the canvas's vertical middle: with a 300-high
            // canvas, a 20-high thumb and boost 0, Top is 0 - 10 + 150 = 140, centring the thumb
            // at 150.
            Canvas.SetTop(thumb, eq_math.EQ_duan_list[segment].EQduan_Boost - thumb.Height / 2 + eq_math.canvas_ActualHeight / 2);
            // The band's EQduan_Hz value is used directly as the x of the thumb's centre;
            // subtracting half the width puts the thumb's middle there.
            Canvas.SetLeft(thumb, eq_math.EQ_duan_list[segment].EQduan_Hz - thumb.Width / 2);
            // The whole curve is redrawn before the single curve for this segment.
            eq_math.ChangePolyline();
            eq_math.ChangePloy_one(segment);
        }
        /// <summary>
        /// 设备名称字节转字符串，到第一个0为止
        /// </summary>
        public static string BytestoString(byte[] bytes)
        {
            if (bytes == null)
                return "";
            // Decoded with the system default code page, the same one DemoData.getName uses to
            // build such bytes.
            string s = Encoding.Default.GetString(bytes);
            int end = s.IndexOf('\0');
            // E.g. bytes I, N, 1, 0, 0 give "IN1"; with no zero byte the whole decoded text is
            // returned.
            return end < 0 ? s : s.Substring(0, end);
        }
        /// <summary>
        /// 相同返回true
        /// </summary>
        public static bool compare_byteArr(byte[] a, byte[] b)
        {
            // Two nulls count as equal; exactly one null counts as different.
            if (a == null || b == null)
                return a == b;
            // True only when the lengths match and every byte is equal.
            return a.SequenceEqual(b);
        }
        /// <summary>
        /// 由保存的字符串还原对象（带类型信息的JSON）
        /// </summary>
        public static object getObject_JsonString(string str)
        {
            // TypeNameHandling.All makes Json.NET read the $type entries written by
            // getJsonString_Object and rebuild the saved concrete types instead of generic JSON
            // objects.
            return JsonConvert.DeserializeObject(str, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All });
        }
        /// <summary>
        /// 对象保存为带类型信息的字符串，getObject_JsonString 可还原
        /// </summary>
        public static string getJsonString_Object(object obj)
        {
            return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All });
        }
        /// <summary>
        /// 最大化时留出任务栏的边距
        /// </summary>
        public static Thickness getTaskbarThickness()
        {
            Rect work = SystemParameters.WorkArea;
            // Each side is the gap between the primary screen and the work area; e.g. a 1920x1080
            // screen with a work area from 0,0 to 1920,1040 gives Thickness(0,0,0,40) for a bottom
            // taskbar.
            return new Thickness(work.Left, work.Top,
                SystemParameters.PrimaryScreenWidth - work.Right, SystemParameters.PrimaryScreenHeight - work.Bottom);
        }
        /// <summary>
        /// 重新执行属性的改变回调（值不变时也会发送）
        /// </summary>
        public static void refrashDependencyProperty(DependencyObject obj, DependencyProperty dp)
        {
            // The current value is passed as both old and new, so the callback runs even though
            // nothing changed.
            object value = obj.GetValue(dp);
            // Metadata is looked up for obj's own type; when that metadata has no callback,
            // nothing happens.
            PropertyChangedCallback callback = dp.GetMetadata(obj).PropertyChangedCallback;
            if (callback != null)
                callback(obj, new DependencyPropertyChangedEventArgs(dp, value, value));
        }
        /// <summary>
        /// 打开文件，取消时返回null
        /// </summary>
        public static byte[] Opendata_Stream(string filter)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = filter;
            // ShowDialog returns a nullable bool; both false and null (cancelled or closed) return
            // null.
            if (dialog.ShowDialog() != true)
                return null;
            // The whole file is read into memory at once.
            return File.ReadAllBytes(dialog.FileName);
        }
        /// <summary>
        /// 保存文件，保存成功返回true
        /// </summary>
        public static bool Savedata_Stream(byte[] data, string ext, string filter, string fileName = "")
        {
            // With nothing to save, the dialog is not shown.
            if (data == null)
                return false;
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            // DefaultExt is added when the user types a name with no extension.
            dialog.DefaultExt = ext;
            dialog.Filter = filter;
            dialog.FileName = fileName;
            if (dialog.ShowDialog() != true)
                return false;
            // An existing file at the chosen path is overwritten.
            File.WriteAllBytes(dialog.FileName, data);
            return true;
        }
    }
}
