/*
 * Shows a volume in dB on a knob-style slider and keeps it in step with the Value dependency
 * property. The slider follows Value through a OneWay binding, and user drags are copied back by
 * sl_knob_ValueChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// XDCP_Button.xaml 的交互逻辑
    /// 旋钮音量：显示并设置 Value（dB，-80..0）
    /// </summary>
    public partial class XDCP_Button : UserControl
    {
        public XDCP_Button()
        {
            InitializeComponent();
            this.DataContext = this;
            // 滑条单向显示，拖动的值由 sl_knob_ValueChanged 写回
            sl_knob.SetBinding(Slider.ValueProperty, new Binding("Value") { Source = this, Mode = BindingMode.OneWay });
        }

        //绑定旋钮音量
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(XDCP_Button), new UIPropertyMetadata(0.0));
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// 只把拖动的值写回（0.1dB），超出范围的值只是停在边上，不写回
        /// </summary>
        private void sl_knob_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // If the slider equals the clamped Value, the binding moved it, so nothing is written.
            if (sl_knob.Value == Math.Max(sl_knob.Minimum, Math.Min(sl_knob.Maximum, Value))) return;
            // A drag to -20.26 stores -20.3.
            Value = Math.Round(sl_knob.Value, 1);
        }
    }
}
