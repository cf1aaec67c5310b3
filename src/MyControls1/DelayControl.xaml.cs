/*
 * Edits a delay in milliseconds with a slider and a numeric box that both follow the delay
 * dependency property. The box writes delay directly through a two-way binding, while slider drags
 * and wheel steps return through sl_delay_ValueChanged. Max sets the upper limit of both through
 * setMax.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using 上位机控制程序1.Page;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// DelayControl.xaml 的交互逻辑
    /// 延时设置：滑条和数字框都双向绑定 delay，范围 0..Max（ms）
    /// </summary>
    public partial class DelayControl : UserControl
    {
        public DelayControl()
        {
            InitializeComponent();

            // 滑条单向显示，拖动的值由 sl_delay_ValueChanged 写回
            Binding b = new Binding("delay");
            b.Source = this;
            b.Mode = BindingMode.OneWay;
            sl_delay.SetBinding(Slider.ValueProperty, b);

            Binding b1 = new Binding("delay");
            b1.Source = this;
            b1.Mode = BindingMode.TwoWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            nb_delay.SetBinding(NumericBox.numberProperty, b1);

            // The Max callback only runs when Max changes, so the default 1000 has to be applied
            // here.
            setMax();
        }

        //绑定延时
        public static readonly DependencyProperty delayProperty =
            DependencyProperty.Register("delay", typeof(double), typeof(DelayControl), new UIPropertyMetadata(0.0));
        public double delay
        {
            get { return (double)GetValue(delayProperty); }
            set { SetValue(delayProperty, value); }
        }

        //最大延时，默认1000ms
        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(double), typeof(DelayControl), new UIPropertyMetadata(1000.0, MaxPropertyChanged));
        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        private static void MaxPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as DelayControl).setMax();
        }

        private void setMax()
        {
            sl_delay.Maximum = Max;
            nb_delay.min = 0;
            nb_delay.max = Max;
        }

        /// <summary>
        /// 只把拖动的值写回；delay 超出 Max 时（Max 还没设好）滑条只是停在边上，不写回
        /// </summary>
        private void sl_delay_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Example: with Max 1000 and delay 1500, the slider rests at 1000, which equals the
            // clamped delay, so delay stays 1500.
            if (sl_delay.Value == Math.Max(sl_delay.Minimum, Math.Min(sl_delay.Maximum, delay))) return;
            // A drag to 250.456 stores 250.46.
            delay = Math.Round(sl_delay.Value, 2);
        }

        private void sl_delay_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // 一格滚轮 0.1ms
            double v = Math.Round(sl_delay.Value + e.Delta / 120 * 0.1, 1);
            // The step computed above divides Delta by 120 as integers: one notch of 120 adds 0.1,
            // and -240 subtracts 0.2.
            if (v < sl_delay.Minimum) v = sl_delay.Minimum;
            if (v > sl_delay.Maximum) v = sl_delay.Maximum;
            // SetCurrentValue keeps the OneWay binding in place, and the value change it raises is
            // what writes delay back.
            sl_delay.SetCurrentValue(Slider.ValueProperty, v);
            // Handled keeps the wheel from also scrolling a parent.
            e.Handled = true;
        }
    }
}
