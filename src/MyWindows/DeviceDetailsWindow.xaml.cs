/*
 * Shows the details of one device in a non-modal window.
 */
using System.Windows;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// DeviceDetailsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceDetailsWindow : Window
    {
        public DeviceDetailsWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 显示设备详情，与列表同一个对象，状态变化时跟着刷新
        /// </summary>
        public void ShowWindow(Device_Info device_Info)
        {
            // The XAML bindings read from this object. Show returns at once, leaving the window
            // open beside the caller.
            DataContext = device_Info;
            Show();
        }
    }
}
