/*
 * A text box for one bound double. Every change of number rewrites the text at two decimals. Enter
 * or losing focus parses the text, clamps it to min..max, stores it in number and redraws the
 * text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// NumericBox.xaml 的交互逻辑
    /// 数字输入框：显示 number，回车或失去焦点时把输入写回 number（限制在 min..max）
    /// </summary>
    public partial class NumericBox : UserControl
    {
        /// <summary>
        /// 上下限，由调用者设置；不设置时不限制
        /// </summary>
        public double max = double.MaxValue;
        public double min = double.MinValue;

        public NumericBox()
        {
            InitializeComponent();
            // Shows the default 0 before any binding supplies a value.
            showNumber();
        }

        //绑定数值
        public static readonly DependencyProperty numberProperty =
            DependencyProperty.Register("number", typeof(double), typeof(NumericBox), new UIPropertyMetadata(0.0, numberPropertyChanged));
        public double number
        {
            get { return (double)GetValue(numberProperty); }
            set { SetValue(numberProperty, value); }
        }

        private static void numberPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            NumericBox nb = obj as NumericBox;
            // Runs both for outside updates through the binding and for setNumber, so the text
            // always follows the property.
            nb.showNumber();
        }

        private void showNumber()
        {
            // Only the display is rounded: 3.14159 shows as 3.14 while number keeps full
            // precision.
            text.Text = Math.Round(number, 2).ToString();
        }

        /// <summary>
        /// 读入输入框，超出范围取边界；读不出时恢复原值
        /// </summary>
        private void setNumber()
        {
            double v;
            if (double.TryParse(text.Text, out v))
            {
                // Example: with max 10, typing 15 stores 10.
                if (v > max) v = max;
                else if (v < min) v = min;
                number = v;
            }
            // Also runs when parsing fails, which puts back the last valid value. When the clamped
            // value equals the old one no property change fires, so this call is what redraws the
            // text.
            showNumber();
        }

        private void text_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                setNumber();
            }
        }

        private void text_LostFocus(object sender, RoutedEventArgs e)
        {
            setNumber();
        }
    }
}
