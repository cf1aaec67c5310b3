/*
 * Code-behind for a window that shows a LimiterPage in its frame once loaded, moves when the left
 * mouse button is pressed and dragged on it, and closes from its button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using 上位机控制程序1.Mypages;
using 上位机控制程序1.MyTool;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// AllLimiterWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AllLimiterWindow : Window
    {
        public AllLimiterWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           Frame_main.Content = new LimiterPage();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is valid here because this handler runs while the left button is down.
            DragMove();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
