/*
 * A modal drop-down picker that returns the chosen position, or the starting one if the user
 * cancels.
 */
using System.Collections.Generic;
using System.Windows;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// Window_Combox.xaml 的交互逻辑
    /// </summary>
    public partial class Window_Combox : Window
    {
        public Window_Combox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 下拉选择，返回选中的序号；取消时返回原来的index
        /// </summary>
        public int showComboxW(string title, int index, List<int> items)
        {
            Title = title;
            cb_items.ItemsSource = items;
            // The index must lie within items for this to preselect anything.
            cb_items.SelectedIndex = index;
            // Returns the original index when the dialog is cancelled or closed, or when nothing
            // is selected.
            if (ShowDialog() == true && cb_items.SelectedIndex > -1)
                return cb_items.SelectedIndex;
            return index;
        }
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
