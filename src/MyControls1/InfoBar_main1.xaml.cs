/*
 * Shows the device name and model from QuanJu.Basic1 and ties the panel-lock and power toggles to
 * its RotaryLock and RunState properties.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// InfoBar_main1.xaml 的交互逻辑
    /// 控制窗口的信息栏：设备名称、型号，面板锁定(cb_sock)和开机/待机(cb_power)
    /// </summary>
    public partial class InfoBar_main1 : UserControl
    {
        public InfoBar_main1()
        {
            InitializeComponent();

            // OneWay: the labels only follow Basic1 and never write to it.
            la_name.SetBinding(Label.ContentProperty, new Binding("DeviceName") { Source = QuanJu.Basic1, Mode = BindingMode.OneWay });
            la_model.SetBinding(Label.ContentProperty, new Binding("Model") { Source = QuanJu.Basic1, Mode = BindingMode.OneWay });

            // 勾选即写入 Basic1，由 Basic 的属性回调发给设备
            Binding b1 = new Binding("RotaryLock");
            b1.Source = QuanJu.Basic1;
            b1.Mode = BindingMode.TwoWay;
            // PropertyChanged makes a click reach Basic1 at once rather than when the toggle loses
            // focus.
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb_sock.SetBinding(ToggleButton.IsCheckedProperty, b1);

            Binding b2 = new Binding("RunState");
            b2.Source = QuanJu.Basic1;
            b2.Mode = BindingMode.TwoWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb_power.SetBinding(ToggleButton.IsCheckedProperty, b2);
        }
    }
}
