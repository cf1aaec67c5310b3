/*
 * Lets the user edit which devices belong to one group and saves the result. `InitData` must run
 * before the control loads; it supplies the shared device table `GTable` and the collection of
 * groups. `GroupID` is a 1-based index into that collection and is driven by code-built
 * radio-button bindings. Picking a group re-ticks its members, marks devices already held by other
 * groups, and limits what can be ticked by flow type. `ChangeGroup` turns the ticks into add and
 * remove lists against the stored group, then saves every group together.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using 上位机控制程序1.Variable;
using System.Windows.Data;
using 上位机控制程序1.Udp;
using System.Collections.Generic;

namespace 上位机控制程序1.Desiger_Control
{
    /// <summary>
    /// DC_ChangeGroupData.xaml 的交互逻辑
    /// </summary>
    public partial class DC_ChangeGroupData : UserControl
    {
        /// <summary>
        /// Shared device table whose `groupData` rows carry the tick, not-grouped and allow-grouped
        /// flags that the checkbox rows bind to; null until `InitData`.
        /// </summary>
        public Group_Table GTable;
        ObservableCollection<EQGroup_Table> EQGTables;
        public DC_ChangeGroupData()
        {
            InitializeComponent();

            // Points the control's own bindings at its properties, such as `GroupID`.
            this.DataContext = this;

        }
        #region
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading before `InitData` leaves both lists unbound. Setting `ItemsSource` to null
            // before reassigning forces the grid and list to rebind even when the same collections
            // are passed again.
            if (GTable != null)
            {
                DataGrid_GroupDevice.ItemsSource = null;
                DataGrid_GroupDevice.ItemsSource = GTable.deiveDatas;

                LB_group.ItemsSource = null;
                LB_group.ItemsSource = EQGTables;
            }

            DataGrid_GroupDevice.Visibility = Visibility.Visible;
          
        }

        /// <summary>
        /// Must precede loading. Clearing ticks here keeps selections from a previous use of the
        /// table from carrying into this edit.
        /// </summary>
        public void InitData(Group_Table gTable, ObservableCollection<EQGroup_Table> eqgts)
        {
            GTable = gTable;
            GTable.ClearCheck();
            EQGTables = eqgts;
        }
        public int GroupID
        {
            get { return (int)this.GetValue(GroupIDProperty); }
            set { this.SetValue(GroupIDProperty, value); }
        }
        /// <summary>
        /// Defaults to 1, so the first group is selected when nothing else sets it.
        /// </summary>
        public static readonly DependencyProperty GroupIDProperty =
            DependencyProperty.Register("GroupID", typeof(int), typeof(DC_ChangeGroupData), new UIPropertyMetadata(1));

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var s = sender as Button;
            switch (s.Tag.ToString())
            {
                case "Recovery":
                    selectGroupItem();
                    break;
                case "Select_All":
                    GTable.CheckAll();
                    break;
                case "Select_Invert":
                    GTable.InvertCheck();
                    break;
                case "Change":
                    ChangeGroup();
                    break;
            }
        }

        /// <summary>
        /// Handles selecting a group: it ticks that group's stored members, flags devices owned by
        /// other groups, and restricts choices by the flow of the group's first member. An empty
        /// group removes all restrictions.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            selectGroupItem();
            setGroupItem_NotGrouped();
            if (EQGTables[GroupID - 1].groupData.Count > 0)
            {
                JudgeGroupInfoIsAllow(EQGTables[GroupID - 1].groupData[0].SGInfo.Flow);
            }
            else
            {
                JudgeGroupInfoIsAllow(null);
            }
        }
        private void selectGroupItem()
        {
            // A `GroupID` past the end of the collection leaves the ticks unchanged.
            if (GroupID > EQGTables.Count) return;
            GTable.ClearCheck();
            IEnumerable<EQGroup_Info> iqs;
            foreach (var gi in GTable.groupData)
            {
                // A row is ticked when its `EQItem` equals any stored member of the selected
                // group.
                iqs = EQGTables[GroupID - 1].groupData.Where(item => item.Equals(gi.EQItem));
                if (iqs.Count() > 0)
                {
                    gi.IsCheck = true;
                }

            }
        }
        /// <summary>
        /// `IsNotGrouped` stays true unless another group, not the selected one, already holds the
        /// row's item. For example, a device in groups 1 and 3 stays selectable while group 1 is
        /// open but is blocked while group 2 is open.
        /// </summary>
        private void setGroupItem_NotGrouped()
        {
            IEnumerable<EQGroup_Info> iqs;
            foreach (var gi in GTable.groupData)
            {
                gi.IsNotGrouped = true;
                foreach (var item in EQGTables)
                {
                    if (item != EQGTables[GroupID - 1])
                    {
                        iqs = item.groupData.Where(item1 => item1.Equals(gi.EQItem));
                        if (iqs.Count() > 0)
                        {
                            gi.IsNotGrouped = false;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Selects a group from code; the two-way radio bindings follow the property.
        /// </summary>
        public void selectGroupID(int id)
        {
            GroupID = id;
        }

        /// <summary>
        /// Each radio button is bound at load time, with its integer Tag as the converter
        /// parameter, so one `GroupID` value decides which button shows as checked.
        /// </summary>
        private void RadioButton_Loaded(object sender, RoutedEventArgs e)
        {
            var s = sender as RadioButton;
            var gid = (int)s.Tag;
            Binding binding = new Binding("GroupID");
            binding.Source = this;
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            binding.Converter = new fromat_radio();
            binding.ConverterParameter = gid;
            s.SetBinding(RadioButton.IsCheckedProperty, binding);

            if (s.DataContext is EQGroup_Table)
            {
                var item = (EQGroup_Table)(s.DataContext);
                // The label joins the group's Id and Name, for example "G2 Hall".
                if (item != null)
                    s.Content = "G" + item.Id + " " + item.Name;
            }
        }
        #endregion
        #region 编组
        /// <summary>
        /// Compares the ticks with the selected group's stored members.
        /// </summary>
        private void ChangeGroup()
        {
            if (GroupID > EQGTables.Count) return;

            // The control is disabled while the confirmation dialog and save run, which blocks
            // repeated clicks.
            this.IsEnabled = false;
            List<EQGroup_Info> gdata_remove = new List<EQGroup_Info>();
            List<EQGroup_Info> gdata_add = new List<EQGroup_Info>();


            IEnumerable<EQGroup_Info> iqs;
            foreach (var gi in GTable.groupData)
            {
                iqs = EQGTables[GroupID - 1].groupData.Where(item => item.Equals(gi.EQItem));

                if (gi.IsCheck)
                {
                    if (iqs.Count() <= 0)
                    {
                        gdata_add.Add(gi.EQItem);
                    }
                }
                else
                {
                    // The stored instance found by `Equals` is removed, not the row's own
                    // `EQItem`.
                    if (iqs.Count() > 0) gdata_remove.Add(iqs.First());

                }

            }
            if (gdata_add.Count == 0 && gdata_remove.Count == 0)
            {
                MainWindow.TipMessage(1, (string)this.FindResource("No_Change"));
            }
            else
            {

                // Nothing changes in memory unless the user confirms.
                if (MainWindow.Show_isokWindow((string)this.FindResource("save_tip")))
                {
                    // Removals run before additions. Every group is then saved, not only the
                    // edited one.
                    foreach (var item in gdata_remove)
                    {
                        EQGTables[GroupID - 1].RemoveEQItem(item);
                    }

                    foreach (var item in gdata_add)
                    {
                        EQGTables[GroupID - 1].AddEQItem(item);
                    }
                    SaveGroup_Table.SaveGroupData(EQGTables.Select(item => item.getSaveData()).ToList());
                    UDP_tool.showTip(4, true);
                }
            }
            gdata_add = null;
            gdata_remove = null;

            this.IsEnabled = true;
        }
        #endregion

        private void User_this_Unloaded(object sender, RoutedEventArgs e)
        {
            DataGrid_GroupDevice.Visibility = Visibility.Collapsed;
            // Leaving the panel clears every tick so the next load starts from the selected
            // group's stored members; before InitData there is nothing to clear.
            if (GTable != null)
                foreach (var ep in GTable.groupData)
                    ep.IsCheck = false;
        }
        /// <summary>
        /// Handles the bubbling `CHItemClick` from the channel checkboxes, whose `OriginalSource`
        /// is the clicked `Group_Info`.
        /// </summary>
        private void DC_CheckCH_CHItemClick(object sender, RoutedEventArgs e)
        {
            IEnumerable<Group_Info> checkedItems = GTable.groupData.Where(item => item.IsCheck == true);
            // With no ticks left, every restriction is lifted.
            if (checkedItems.Count() == 0)
            {
                JudgeGroupInfoIsAllow(null);
                return;
            }
            // Only the first tick sets the flow restriction. With two or more ticks, the
            // restriction from the first one stays in place.
            if (checkedItems.Count() == 1 && (e.OriginalSource as Group_Info) != null)
            {
                var item = e.OriginalSource as Group_Info;
                JudgeGroupInfoIsAllow(item.SGInfo.Flow);
            }

        }

        /// <summary>
        /// 判断DC_CheckCH组件，当前项能否组播。
        /// </summary>
        /// <param name="flow">灯具类型</param>
        private void JudgeGroupInfoIsAllow(string flow)
        {
            // Every row is allowed first, so restrictions left from an earlier call are cleared.
            foreach (var item in GTable.groupData)
            {
                item.IsAllowGrouped = true;
            }
            if (flow == null) return;
            // Only the first character's code point decides the mode.
            int flow_utf32 = char.ConvertToUtf32(flow, 0);

            // A flow starting at code point 97 or higher allows only rows with exactly the same
            // flow string. For example, with "c1", rows "c2" and "B" are blocked.
            if (flow_utf32 >= 97)
            {
                var otherItems = GTable.groupData.Where(item => item.SGInfo.Flow != flow);
                otherItems.ToList().ForEach(ite => ite.IsAllowGrouped = false);
            }
            else
            {
                // Any other flow blocks only rows whose flow starts at 97 or higher. For example,
                // with "B", rows "A" stay allowed and rows "c1" are blocked.
                foreach (var item in GTable.groupData)
                {
                    if (char.ConvertToUtf32(item.SGInfo.Flow, 0) >= 97)
                    {
                        item.IsAllowGrouped = false;
                    }
                }
            }
        }
    }
}
