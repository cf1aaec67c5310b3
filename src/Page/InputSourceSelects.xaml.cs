/*
 * A user control that exposes a slider value (a double, default 0.0) and a mute flag (a bool,
 * default false) as dependency properties, and is its own DataContext, so its XAML binds to these
 * properties directly while a parent can also bind to them from outside.
 */
using System.Windows;
using System.Windows.Controls;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// InputSourceSelects.xaml 的交互逻辑
    /// </summary>
    public partial class InputSourceSelects : UserControl
    {
        public InputSourceSelects()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        public static readonly DependencyProperty SlidervalueProperty =
            DependencyProperty.Register("Slidervalue", typeof(double), typeof(InputSourceSelects), new PropertyMetadata(0.0));
        public double Slidervalue
        {
            get { return (double)GetValue(SlidervalueProperty); }
            set { SetValue(SlidervalueProperty, value); }
        }

        public static readonly DependencyProperty MuteProperty =
            DependencyProperty.Register("Mute", typeof(bool), typeof(InputSourceSelects), new PropertyMetadata(false));
        public bool Mute
        {
            get { return (bool)GetValue(MuteProperty); }
            set { SetValue(MuteProperty, value); }
        }
    }
}
