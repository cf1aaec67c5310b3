/*
 * Holds the eight output EQ pages in tabs, shows only as many tabs as the device has outputs,
 * keeps QuanJu.This_TONGDAO on the selected tab, and opens the limiter dialog for it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Page;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// 输出通道的EQ窗口（7段）
    /// </summary>
    public partial class EQWindow_Output_TongDao : Window
    {
        public EQWindow_Output_TongDao()
        {
            InitializeComponent();
            //标签页序号即通道号
            Page_Output_Tongdao_one[] pages = { out_tongdao1, out_tongdao2, out_tongdao3, out_tongdao4, out_tongdao5, out_tongdao6, out_tongdao7, out_tongdao8 };
            for (int i = 0; i < pages.Length; i++)
            {
                // The channel number is set on each page's H member, not on the page itself.
                pages[i].H.TD = i;
            }
        }
        /// <summary>
        /// 显示时按设备的输出通道数显示标签页
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The tab count is worked out again every time the window becomes visible, so a device
            // with a different output count is shown correctly.
            if (!IsVisible)
                return;
            TabItem[] items = { ti_1, ti_2, ti_3, ti_4, ti_5, ti_6, ti_7, ti_8 };
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Visibility = i < QuanJu.Basic1.OutTDNum ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        private void tabcontrol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != tabcontrol)
                return;
            //标签页序号即通道号
            QuanJu.This_TONGDAO = (sbyte)tabcontrol.SelectedIndex;
        }
        /// <summary>
        /// 当前输出的限幅器
        /// </summary>
        private void bt_limiter_Click(object sender, RoutedEventArgs e)
        {
            // Sets the channel again before the modal limiter dialog opens, so it reads the tab
            // that is currently visible.
            QuanJu.This_TONGDAO = (sbyte)tabcontrol.SelectedIndex;
            new AllLimiterWindow() { Owner = this }.ShowDialog();
        }
        /// <summary>
        /// QuanJu中的窗口只隐藏，下次再显示
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Only the instance stored as QuanJu.outputWindow survives closing. Other instances
            // close normally.
            if (this == QuanJu.outputWindow)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
