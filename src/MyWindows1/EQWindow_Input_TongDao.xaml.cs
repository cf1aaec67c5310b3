/*
 * Holds the eight per-channel EQ pages in tabs and keeps QuanJu.This_TONGDAO in step with the
 * selected tab. in_out decides whether the pages and the visible tab count follow input or output
 * channels. Instances stored in QuanJu are hidden instead of closed so they can be shown again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Page;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// 输入通道的EQ窗口（10段）；二进三出机型的输出也用它（in_out为1）
    /// </summary>
    public partial class EQWindow_Input_TongDao : Window
    {
        /// <summary>
        /// 0输入 1输出
        /// </summary>
        private byte in_out;
        /// <summary>
        /// With no argument the window is built for inputs.
        /// </summary>
        public EQWindow_Input_TongDao() : this(0)
        {
        }
        /// <summary>
        /// in_out is copied into every page, so one window serves either inputs or outputs but
        /// never both.
        /// </summary>
        public EQWindow_Input_TongDao(byte in_out)
        {
            InitializeComponent();
            this.in_out = in_out;
            // Eight pages always exist. setTongdao only hides the tabs the device does not have.
            Page_Input_Tongdao_one[] pages = getPages();
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].in_out = in_out;
                //标签页序号即通道号
                pages[i].TD = i;
            }
        }
        private Page_Input_Tongdao_one[] getPages()
        {
            return new Page_Input_Tongdao_one[] { input_tongdao1, input_tongdao2, input_tongdao3, input_tongdao4, input_tongdao5, input_tongdao6, input_tongdao7, input_tongdao8 };
        }
        /// <summary>
        /// 按设备的通道数显示标签页，FIR只用于输入
        /// </summary>
        public void setTongdao()
        {
            // Example: when OutTDNum is 3 and in_out is 1, tabs 1–3 are visible and tabs 4–8 are
            // collapsed.
            int td = in_out == 0 ? QuanJu.Basic1.InputTDNum : QuanJu.Basic1.OutTDNum;
            TabItem[] items = { ti_1, ti_2, ti_3, ti_4, ti_5, ti_6, ti_7, ti_8 };
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Visibility = i < td ? Visibility.Visible : Visibility.Collapsed;
            }
            bt_FIR.Visibility = in_out == 0 ? Visibility.Visible : Visibility.Collapsed;
        }
        private void tabcontrol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors inside the pages. Only the tab control
            // itself may change the channel.
            if (e.OriginalSource != tabcontrol)
                return;
            //标签页序号即通道号
            QuanJu.This_TONGDAO = (sbyte)tabcontrol.SelectedIndex;
            // Unchecking FIR on a tab switch keeps it from staying on for a different channel.
            bt_FIR.IsChecked = false;
        }
        /// <summary>
        /// QuanJu中的窗口只隐藏，下次再显示
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            bt_FIR.IsChecked = false;
            // Any other instance closes for real.
            if (this == QuanJu.inputWindow || this == QuanJu.outputWindow_YW)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
