/*
 * Extends the generic output-channel view with a volume slider, Hi-Z and Bridge indicator labels
 * and a red state light. The extra controls are appended to the StackPanel that the base class
 * sets as Content, so the base constructor must run first and its Content must be a StackPanel.
 * CPCR and Bridge dim or light their labels through change callbacks. State comes from the base
 * class and gains a callback here that colours boder_state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// 通用输出通道：OutSignalView 加上音量、定阻定压（CPCR）、桥接和状态灯。
    /// 没有自己的XAML，界面由 OutSignalView 的构造函数载入，再在后面加上音量滑条和 Hi-Z、Bridge 标签。
    /// </summary>
    public class OutSignalView_TY : OutSignalView
    {
        public Label la_Hi_Z = new Label() { Content = "Hi-Z" };
        public Label la_Bridge = new Label() { Content = "Bridge", Visibility = Visibility.Collapsed };
        Slider sl_vol = new Slider() { Orientation = Orientation.Vertical, Height = 100, Minimum = -80, Maximum = 18, HorizontalAlignment = HorizontalAlignment.Center };

        /// <summary>
        /// Overriding the metadata only for this type attaches the callback without changing plain
        /// OutSignalView instances.
        /// </summary>
        static OutSignalView_TY()
        {
            // State 在 OutSignalView 里没有回调，这里加上状态灯
            StateProperty.OverrideMetadata(typeof(OutSignalView_TY), new UIPropertyMetadata(0, StatePropertyChanged));
        }

        public OutSignalView_TY()
        {
            StackPanel sp = (StackPanel)Content;
            sp.Children.Add(sl_vol);
            sp.Children.Add(la_Hi_Z);
            sp.Children.Add(la_Bridge);

            // 滑条单向显示，拖动的值由 sl_vol_ValueChanged 写回
            sl_vol.SetBinding(Slider.ValueProperty, new Binding("Value") { Source = this, Mode = BindingMode.OneWay });
            sl_vol.ValueChanged += sl_vol_ValueChanged;

            // Callbacks do not fire for default values, so the labels get their first opacity
            // here: CPCR 0 and Bridge false both give 0.2.
            setCPCR();
            setBridge();
        }

        //绑定音量
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(OutSignalView_TY), new UIPropertyMetadata(0.0));
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        //绑定CPCR，0为定阻，其他为定压(Hi-Z)
        public static readonly DependencyProperty CPCRProperty =
            DependencyProperty.Register("CPCR", typeof(byte), typeof(OutSignalView_TY), new PropertyMetadata((byte)0, CPCRPropertyChanged));
        public byte CPCR
        {
            get { return (byte)GetValue(CPCRProperty); }
            set { SetValue(CPCRProperty, value); }
        }

        //绑定Bridge
        public static readonly DependencyProperty BridgeProperty =
            DependencyProperty.Register("Bridge", typeof(bool), typeof(OutSignalView_TY), new PropertyMetadata(false, BridgePropertyChanged));
        public bool Bridge
        {
            get { return (bool)GetValue(BridgeProperty); }
            set { SetValue(BridgeProperty, value); }
        }

        /// <summary>
        /// 只把拖动的值写回（0.1dB），超出范围的音量只是停在边上，不写回
        /// </summary>
        private void sl_vol_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // If the slider equals Value clamped to -80..18, the binding moved it. A Value of 25
            // leaves the slider at 18 and Value untouched.
            if (sl_vol.Value == Math.Max(sl_vol.Minimum, Math.Min(sl_vol.Maximum, Value))) return;
            // A drag to -12.34 stores -12.3.
            Value = Math.Round(sl_vol.Value, 1);
        }

        private static void CPCRPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as OutSignalView_TY).setCPCR();
        }

        private static void BridgePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as OutSignalView_TY).setBridge();
        }

        private static void StatePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast succeeds because the callback is registered only for this type and its
            // subclasses.
            OutSignalView_TY control = obj as OutSignalView_TY;
            // 0为正常，其他状态码点亮状态灯，提示里显示状态码
            if (control.State == 0)
            {
                control.boder_state.Background = Brushes.Transparent;
            }
            else
            {
                control.boder_state.Background = Brushes.Red;
            }
            // The tooltip carries the raw state code, including 0.
            control.boder_state.ToolTip = control.State;
        }

        /// <summary>
        /// Hi-Z 标签只在定压模式下点亮，显示与否由调用者决定
        /// </summary>
        private void setCPCR()
        {
            // Any non-zero CPCR, such as 1 or 2, lights Hi-Z at full opacity.
            la_Hi_Z.Opacity = CPCR != 0 ? 1.0 : 0.2;
        }

        private void setBridge()
        {
            la_Bridge.Opacity = Bridge ? 1.0 : 0.2;
        }

        /// <summary>
        /// 主动模式（有源音箱）：不显示温度、Hi-Z、桥接和音量滑条，只留电平、峰值和静音
        /// </summary>
        public void setActiveMode()
        {
            // Collapsed, so the removed controls leave no gap; la_T belongs to the base view.
            la_T.Visibility = Visibility.Collapsed;
            la_Hi_Z.Visibility = Visibility.Collapsed;
            la_Bridge.Visibility = Visibility.Collapsed;
            sl_vol.Visibility = Visibility.Collapsed;
        }
    }
}
