/*
 * Extends MainVolTY with a gain entry box, appended to the StackPanel that the base sets as
 * Content and two-way bound to the Gain dependency property. Two methods take the gain label and
 * box out of view, one freeing their space and one keeping it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 上位机控制程序1.MyControls1;
using 上位机控制程序1.Page;

namespace 上位机控制程序1.MyControls2
{
    /// <summary>
    /// 主界面的音量和增益：MainVolTY 加上下边部分的增益设置 Gain。
    /// 没有自己的XAML，界面由 MainVolTY 的构造函数载入，再在后面加上增益输入框。
    /// </summary>
    public class MainVolGain : MainVolTY
    {
        NumericBox nb_Gain = new NumericBox() { Width = 60 };

        /// <summary>
        /// 增益按桥接显示（+6dB），由调用者设置，绑定 Gain 时据此加转换
        /// </summary>
        public bool displayBridgeGain = false;

        public MainVolGain()
        {
            ((StackPanel)Content).Children.Add(nb_Gain);

            Binding b = new Binding("Gain");
            b.Source = this;
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // TwoWay with PropertyChanged pushes each typed change straight into Gain, and outside
            // changes to Gain refresh the box.
            nb_Gain.SetBinding(NumericBox.numberProperty, b);
        }

        //绑定增益设置
        public static readonly DependencyProperty GainProperty =
            DependencyProperty.Register("Gain", typeof(double), typeof(MainVolGain), new UIPropertyMetadata(0.0));
        public double Gain
        {
            get { return (double)GetValue(GainProperty); }
            set { SetValue(GainProperty, value); }
        }

        /// <summary>
        /// 不用增益：增益显示和设置都不占位置
        /// </summary>
        public void collapsedGain()
        {
            // Collapsed removes both from the layout, so the controls after them move up.
            la_gain.Visibility = Visibility.Collapsed;
            nb_Gain.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 隐藏增益，保留位置
        /// </summary>
        public void hidenGain()
        {
            // Hidden keeps their space, so the layout stays aligned with views that show gain.
            la_gain.Visibility = Visibility.Hidden;
            nb_Gain.Visibility = Visibility.Hidden;
        }
    }
}
