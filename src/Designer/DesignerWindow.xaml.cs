/*
 * Loads the saved group tables, wraps each in an EQGroup_Table, and passes that one observable
 * collection to the group selector dc_group and to page_data, so both show the same groups. The
 * buttons are told apart by their Tag: "add" appends a group, "delete" removes the selected group
 * and renumbers the rest, and "save" writes every group's save data.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.Designer
{
    /// <summary>
    /// DesignerWindow.xaml 的交互逻辑：建组、选通道编组、改组数据、保存
    /// </summary>
    public partial class DesignerWindow : Window
    {
        ObservableCollection<EQGroup_Table> EQGTables = new ObservableCollection<EQGroup_Table>();
        public DesignerWindow()
        {
            InitializeComponent();
            foreach (var table in SaveGroup_Table.ReadGroupTables())
            {
                EQGTables.Add(new EQGroup_Table(table));
            }
            dc_group.InitData(new Group_Table(MainWindow.main_Table.Main_DeivesData), EQGTables);
            page_data.InitData(EQGTables);
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            switch ((sender as Button).Tag.ToString())
            {
                case "add":
                    // Id is Count+1. For example, with 3 groups the new one gets 4. This keeps Id
                    // equal to index+1 only while the ids stay contiguous, which the delete branch
                    // restores.
                    EQGTables.Add(new EQGroup_Table() { Id = EQGTables.Count + 1, Name = tb_name.Text });
                    break;
                case "delete":
                    if (dc_group.GroupID > EQGTables.Count) return;
                    // GroupID is 1-based, so deleting group 2 removes index 1.
                    EQGTables.RemoveAt(dc_group.GroupID - 1);
                    // 组号是序号+1，删除后重新编号，重建单选按钮并选回第一组
                    for (int i = 0; i < EQGTables.Count; i++)
                    {
                        EQGTables[i].Id = i + 1;
                    }
                    dc_group.GTable.ClearCheck();
                    dc_group.selectGroupID(1);
                    // Setting ItemsSource to null and back makes the list box rebuild its items
                    // from the renumbered collection.
                    dc_group.LB_group.ItemsSource = null;
                    dc_group.LB_group.ItemsSource = EQGTables;
                    break;
                case "save":
                    SaveGroup_Table.SaveGroupData(EQGTables.Select(item => item.getSaveData()).ToList());
                    UDP_tool.showTip(4, true);
                    break;
            }
        }
    }
}
