/*
 * Lets the user pick which device input feeds one output. The control is its own DataContext. When
 * loaded, it fills the combo box with one entry per input channel of the current device. The
 * chosen zero-based index is written back to SourceNum.
 */
using System.Windows;
using System.Windows.Controls;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// DanteOutBox.xaml 的交互逻辑
    /// 一路Dante输出的音源：SourceNum 为输入通道号（从0开始），下拉框列出设备的输入通道
    /// </summary>
    public partial class DanteOutBox : UserControl
    {
        public DanteOutBox()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        //打开设备后显示时列出该设备的输入通道，再按 SourceNum 选中
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            cb_source.Items.Clear();
            for (int i = 1; i <= QuanJu.Basic1.InputTDNum; i++)
            {
                // Entry i shows the "input" resource plus a one-based number, so entry index 0
                // reads "input 1" and matches SourceNum 0.
                cb_source.Items.Add(TryFindResource("input") + " " + i);
            }
            // The items only exist after this loop, so the SelectedIndex binding is pushed again
            // from SourceNum to select the matching entry.
            cb_source.GetBindingExpression(ComboBox.SelectedIndexProperty).UpdateTarget();
        }

        //绑定音源号
        public static readonly DependencyProperty SourceNumProperty =
            DependencyProperty.Register("SourceNum", typeof(int), typeof(DanteOutBox), new UIPropertyMetadata(0));
        public int SourceNum
        {
            get { return (int)GetValue(SourceNumProperty); }
            set { SetValue(SourceNumProperty, value); }
        }

        /// <summary>
        /// 只写回选中的通道；SourceNum 不在列表里时下拉框为空，不写回
        /// </summary>
        private void cb_source_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cb_source.SelectedIndex < 0) return;
            SourceNum = cb_source.SelectedIndex;
        }
    }
}
