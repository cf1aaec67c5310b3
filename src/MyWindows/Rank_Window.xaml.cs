/*
 * Lets the user switch access level, with a password check for any level above 0.
 */
using System.Windows;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Rank_Window.xaml 的交互逻辑
    /// </summary>
    public partial class Rank_Window : Window
    {
        public Rank_Window()
        {
            InitializeComponent();
            // The combo box index is the level itself, so level 2 selects the third entry.
            cb_rank.SelectedIndex = Uesr.Rank;
        }
        /// <summary>
        /// 切换权限：0级不需要密码，其他级别须通过该级密码
        /// </summary>
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            int rank = cb_rank.SelectedIndex;
            if (rank == 0 || Uesr.judgeRankPwd(rank, pb_pwd.Password))
            {
                Uesr.Rank = rank;
                //按新权限更新可用功能
                QuanJu.MyRankS.setRank(Uesr.getRank());
                DialogResult = true;
                return;
            }
            tb_tip.Text = "Wrong password";
            // A wrong password leaves the window open with the box cleared for another try.
            pb_pwd.Clear();
        }
    }
}
