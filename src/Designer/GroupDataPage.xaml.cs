/*
 * Lets the user pick a group from the shared collection and send a saved EQ file to it. The file
 * bytes are used only when their length equals the size of input_filter_data. They are then turned
 * into that struct and passed to the group's sendGroup with Gongneng.EQ_CH, and a tip reports the
 * result.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Designer_Page
{
    /// <summary>
    /// GroupDataPage.xaml 的交互逻辑
    /// </summary>
    public partial class GroupDataPage : UserControl
    {
        public GroupDataPage()
        {
            InitializeComponent();
        }
        public void InitData(ObservableCollection<EQGroup_Table> eqgts)
        {
            // This is the same collection DesignerWindow edits, so groups added or deleted there
            // appear here.
            cb_group.ItemsSource = eqgts;
        }
        /// <summary>
        /// 打开保存的EQ文件（*.eq8，10段），发给组里每个输入通道
        /// </summary>
        private void bt_EQ_Click(object sender, RoutedEventArgs e)
        {
            EQGroup_Table group = cb_group.SelectedItem as EQGroup_Table;
            if (group == null) return;
            byte[] readDatas = Clipboard.Opendata_Stream("(*.eq8)|*.eq8");
            // When Opendata_Stream returns null, the method ends without showing a tip.
            if (readDatas == null) return;
            // The size check is the only test of the file contents; a file of any other length
            // sends nothing and shows the failure tip.
            if (readDatas.Length == Marshal.SizeOf(typeof(input_filter_data)))
            {
                group.sendGroup(Gongneng.EQ_CH, UDP_tool.BytesToStuct(readDatas, typeof(input_filter_data)));
                UDP_tool.showTip(4, true);
            }
            else
            {
                UDP_tool.showTip(4, false);
            }
        }
    }
}
