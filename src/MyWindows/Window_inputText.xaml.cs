/*
 * A modal text prompt. Null means cancelled, and any string, even an empty one, means OK.
 */
using System.Windows;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Window_inputText.xaml 的交互逻辑
    /// </summary>
    public partial class Window_inputText : Window
    {
        public Window_inputText()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 输入文字，返回输入的内容；取消时返回null
        /// </summary>
        public string showTextMessage_null(string title, string tip, string text)
        {
            Title = title;
            tb_tip.Text = tip;
            tb_text.Text = text;
            // Selecting the text lets the user overwrite the suggested value just by typing.
            tb_text.SelectAll();
            // OK sets DialogResult, which closes the dialog and makes ShowDialog return true.
            if (ShowDialog() == true)
                return tb_text.Text;
            return null;
        }
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
