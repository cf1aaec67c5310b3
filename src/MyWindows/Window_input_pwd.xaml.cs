/*
 * A modal password check that stays open until the typed password matches the expected one or the
 * user cancels.
 */
using System.Windows;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Window_input_pwd.xaml 的交互逻辑
    /// </summary>
    public partial class Window_input_pwd : Window
    {
        /// <summary>
        /// The expected password for this prompt. While it is null, OK can never succeed.
        /// </summary>
        private string pwd = null;
        public Window_input_pwd()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 输入密码，与pwd相同才返回true；取消返回false
        /// </summary>
        public bool showboolMessage(string pwd, string title)
        {
            this.pwd = pwd;
            Title = title;
            // Returns true only when Button_OK_Click has set DialogResult after a match.
            return ShowDialog() == true;
        }
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            // The comparison is exact and case-sensitive. An empty expected password matches an
            // empty box.
            if (pwd != null && pwd.Equals(pb_pwd.Password))
            {
                DialogResult = true;
                return;
            }
            //密码错误，清空重新输入
            tb_tip.Text = "Wrong password";
            pb_pwd.Clear();
        }
    }
}
