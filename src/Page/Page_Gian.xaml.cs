/*
 * A slider for one gain value. Its range is the current device's MinGain..MaxGain. It reads
 * GaIn_Value only through a one-way binding, and user drags are copied back by the ValueChanged
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// Page_Gian.xaml 的交互逻辑
    /// 一对通道的增益，整数dB，范围为设备的 MinGain..MaxGain
    /// </summary>
    public partial class Page_Gian : UserControl
    {
        public Page_Gian()
        {
            InitializeComponent();
            this.DataContext = this;
            // 范围要在绑定之前设好，否则滑条会把设备值截到默认范围
            sl_gain.Minimum = QuanJu.Basic1.MinGain;
            sl_gain.Maximum = QuanJu.Basic1.MaxGain;
            // One-way, so the slider clamping an out-of-range value never flows back into
            // GaIn_Value by itself.
            sl_gain.SetBinding(Slider.ValueProperty, new Binding("GaIn_Value") { Source = this, Mode = BindingMode.OneWay });
        }

        //绑定增益
        public static readonly DependencyProperty GaIn_ValueProperty =
            DependencyProperty.Register("GaIn_Value", typeof(double), typeof(Page_Gian), new UIPropertyMetadata(0.0));
        public double GaIn_Value
        {
            get { return (double)GetValue(GaIn_ValueProperty); }
            set { SetValue(GaIn_ValueProperty, value); }
        }

        /// <summary>
        /// 只把拖动的值写回；增益超出范围时滑条只是停在边上，不写回
        /// </summary>
        private void sl_gain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Skips changes that only mirror the bound value. Example: with range -80..12 and
            // GaIn_Value 20, the slider sits at 12, which equals the clamped value, so 20 is kept.
            if (sl_gain.Value == Math.Max(sl_gain.Minimum, Math.Min(sl_gain.Maximum, GaIn_Value))) return;
            GaIn_Value = sl_gain.Value;
        }
    }
}
