/*
 * Splash and progress windows that either close themselves when a progress-bar animation finishes
 * or stay open until told to close. The time value set before the window is shown decides the mode
 * in Window_Loaded, so callers set it first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Loading.xaml 的交互逻辑
    /// </summary>
    public partial class Loading : Window
    {
        /// <summary>
        /// 显示的秒数，进度条走完即关闭；0为一直显示，由closeLoadTip关闭
        /// </summary>
        protected double time = 1.5;
        public Loading()
        {
            InitializeComponent();
            tb_tip1.Text = (string)FindResource("APPName");
            tb_tip2.Text = "V" + Basic.version;
        }
        /// <summary>
        /// 显示Load动画s秒后关闭
        /// </summary>
        public void LoadingAnimation(double s, string tip1, string tip2)
        {
            time = s;
            tb_tip1.Text = tip1;
            tb_tip2.Text = tip2;
            // ShowDialog blocks the caller until the animation closes the window.
            ShowDialog();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Zero or negative time means no countdown: the bar runs indeterminate and the window
            // waits for an explicit Close.
            if (time <= 0)
            {
                pb.IsIndeterminate = true;
                return;
            }
            // With the default 1.5, the bar fills from 0 to 100 in 1.5 seconds.
            DoubleAnimation animation = new DoubleAnimation(0, 100, TimeSpan.FromSeconds(time));
            animation.Completed += (s, e1) => Close();
            pb.BeginAnimation(ProgressBar.ValueProperty, animation);
        }
    }
    /// <summary>
    /// 启动动画：软件名和版本
    /// </summary>
    public class Loading1 : Loading
    {
        public void LoadingAnimation()
        {
            ShowDialog();
        }
    }
    /// <summary>
    /// 定制软件的启动界面，与启动动画相同
    /// </summary>
    public class StartWindow : Loading
    {
    }
    /// <summary>
    /// 加载中提示，直到closeLoadTip
    /// </summary>
    public class LoadingWindow_Dot : Loading
    {
        public void showLoadTip_loading()
        {
            // Set before Show so Window_Loaded picks the indeterminate mode. Show, unlike
            // ShowDialog, returns, so the caller can keep working and later call closeLoadTip.
            time = 0;
            tb_tip2.Text = "Loading...";
            Show();
        }
        public void closeLoadTip()
        {
            Close();
        }
    }
}
