/*
 * Shows a short, non-modal result popup with an icon and a message, and closes it by itself after
 * two seconds.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// TipWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TipWindow : Window
    {
        public TipWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 弹出提示，2秒后自动关闭。Icon：1失败，2成功，其他为提示
        /// </summary>
        public void PopupMessage(int Icon, string Tip)
        {
            // Icon 1 shows a red cross and icon 2 a green tick. Any other value, including 0,
            // falls to the orange exclamation mark.
            switch (Icon)
            {
                case 1:
                    tb_icon.Text = "×";
                    tb_icon.Foreground = Brushes.Red;
                    break;
                case 2:
                    tb_icon.Text = "√";
                    tb_icon.Foreground = Brushes.Green;
                    break;
                default:
                    tb_icon.Text = "!";
                    tb_icon.Foreground = Brushes.Orange;
                    break;
            }
            tb_tip.Text = Tip;
            // Each call gets its own timer. The lambda captures that timer, so the first Tick
            // stops it and closes the window, and the timer never fires twice.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(2);
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Close();
            };
            timer.Start();
            // Show returns at once. The caller is not blocked and the window closes from the
            // timer.
            Show();
        }
    }
}
