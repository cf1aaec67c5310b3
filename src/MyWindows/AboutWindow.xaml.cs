/*
 * Shows the about dialog, with the version text formed as "V" plus Basic.version.
 */
using System.Windows;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// AboutWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            //软件版本
            tb_version.Text = "V" + Basic.version;
        }
    }
}
