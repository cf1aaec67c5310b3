/*
 * Changes one rank's password after checking the old one. The new value is stored through Uesr.
 */
using System.Windows;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Window_setPwd.xaml 的交互逻辑
    /// </summary>
    public partial class Window_setPwd : Window
    {
        public Window_setPwd()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 修改某级密码：旧密码须通过，新密码两次一致且不为空（最长16位，超出无法保存）
        /// </summary>
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            // The combo box index starts at 0 and ranks start at 1, so the first entry means rank
            // 1.
            int rank = cb_rank.SelectedIndex + 1;
            // The old password is checked for the chosen rank before the new ones are looked at.
            if (!Uesr.judgeRankPwd(rank, pb_old.Password))
            {
                tb_tip.Text = "Wrong password";
                return;
            }
            if (pb_new.Password.Length == 0 || pb_new.Password != pb_new2.Password)
            {
                tb_tip.Text = "The new passwords do not match";
                return;
            }
            //关闭软件时由Uesr.Write_PWD保存
            Uesr.setRankPwd(rank, pb_new.Password);
            DialogResult = true;
        }
    }
}
