using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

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
        }
        /// <summary>
        /// 显示时按设备的输出通道数显示标签页
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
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
            QuanJu.This_TONGDAO = (sbyte)tabcontrol.SelectedIndex;
            new AllLimiterWindow() { Owner = this }.ShowDialog();
        }
        /// <summary>
        /// QuanJu中的窗口只隐藏，下次再显示
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (this == QuanJu.outputWindow)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
