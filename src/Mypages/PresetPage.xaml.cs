/*
 * Lists the preset slots on the device, recalls a selected one and opens the dialog to save one.
 * Names come from the shared QuanJu.SaveNames, which is refilled when the device replies. The list
 * is rebuilt on the UI thread whenever that object reports a change. A recall is followed by a
 * resync so the rest of the app shows the recalled settings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using 上位机控制程序1.MyWindows;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Mypages
{
    /// <summary>
    /// 场景(预设)：列出设备上的场景名称，调用选中的场景；Ctrl+Shift+P 显示保存按钮
    /// </summary>
    public partial class PresetPage : System.Windows.Controls.Page
    {
        public PresetPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 场景个数：设备回复的个数，还没有回复时按流程
        /// </summary>
        private int getPresetNum()
        {
            // Uses the count the device reported once it has answered. Before that it falls back
            // to 40 or 16 slots. Example: Num is 0 and IsPreset40 is false, so 16 slots are
            // listed.
            if (QuanJu.SaveNames.Num > 0) return QuanJu.SaveNames.Num;
            return Uesr.IsPreset40() ? 40 : 16;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing on load and unsubscribing on unload keeps handlers from piling up when
            // the page is loaded again.
            QuanJu.SaveNames.PropertyChanged += SaveNames_PropertyChanged;
            showNames();
            //向设备读取场景名称，回复由 RD_All.setSave_Recall 写入 SaveNames
            UDP.SendStruct(Gongneng.Save_Recall, Responsed.Read, 0, in_out_flag.device, 0, null);
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            QuanJu.SaveNames.PropertyChanged -= SaveNames_PropertyChanged;
        }

        // 名称可能在接收线程里改变
        private void SaveNames_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(showNames));
        }

        private void showNames()
        {
            // Clearing the items drops the selection, so the old index is saved and restored after
            // the rebuild.
            int index = lb_presets.SelectedIndex;
            lb_presets.Items.Clear();
            for (int i = 0; i < getPresetNum(); i++)
            {
                // Names must hold at least getPresetNum() entries.
                lb_presets.Items.Add((i + 1) + "  " + QuanJu.SaveNames.Names[i]);
            }
            lb_presets.SelectedIndex = index;
        }

        /// <summary>
        /// 显示或隐藏场景保存
        /// </summary>
        public void setPreVisibility()
        {
            bt_save.Visibility = bt_save.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// 调用选中的场景(编号从1开始)，然后重新同步设备数据
        /// </summary>
        private void bt_recall_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected the index is −1, which becomes 0, so nothing is sent.
            int num = lb_presets.SelectedIndex + 1;
            if (num < 1) return;
            UDP.SendStruct(Gongneng.Save_Recall, Responsed.Write, 0, in_out_flag.device, num, null);
            UDP.sendSync();
        }

        /// <summary>
        /// 把当前设置保存为场景
        /// </summary>
        private void bt_save_Click(object sender, RoutedEventArgs e)
        {
            Save_Recall_Window srw = new Save_Recall_Window();
            MainWindow.setOwner(srw);
            // The save dialog defaults to slot 1 when nothing is selected.
            srw.showSave(Math.Max(lb_presets.SelectedIndex + 1, 1), getPresetNum());
        }
    }
}
