/*
 * A modal yes/no confirmation that returns true only when OK is clicked.
 */
using System.Windows;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// Window_IsOk.xaml 的交互逻辑
    /// </summary>
    public partial class Window_IsOk : Window
    {
        /// <summary>
        /// 提示图标，值即MainWindow.TipMessage的Icon
        /// </summary>
        public enum Window_Tip_status
        {
            ok = 0
        }
        public Window_IsOk()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 确认弹窗，点确定返回true，取消或关闭返回false
        /// </summary>
        public bool showMessage(string Tip)
        {
            tb_tip.Text = Tip;
            // Closing the window or cancelling leaves DialogResult unset or false, so this returns
            // false.
            return ShowDialog() == true;
        }
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
