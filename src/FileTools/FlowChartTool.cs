/*
 * Static helpers for the flow-chart views. They switch the control window between the input and
 * output chart tabs, open the output EQ dialog on one channel, and stack an extra part under a
 * view. All of them use windows held in static fields (MainWindow.cw, QuanJu.outputWindow), which
 * must exist before these are called.
 */
using System.Windows;
using System.Windows.Controls;

namespace 上位机控制程序1.FileTools
{
    /// <summary>
    /// 流程图公用：在控制窗口的输入、输出流程图之间切换
    /// </summary>
    public class FlowChartTool
    {
        /// <summary>
        /// 点击输出流程图的输入端，切换到输入流程图
        /// </summary>
        public static void InputClick()
        {
            MainWindow.cw.tabcontrol.SelectedItem = MainWindow.cw.tabi_liucheng;
        }

        /// <summary>
        /// 点击输入流程图的输出端，切换到输出流程图。只有一页流程图的设备(输出页隐藏)不切换
        /// </summary>
        public static void OutputClick()
        {
            // A hidden output tab marks a device with only one chart page.
            if (MainWindow.cw.tabi_liucheng1.Visibility != Visibility.Visible) return;
            MainWindow.cw.tabcontrol.SelectedItem = MainWindow.cw.tabi_liucheng1;
        }

        /// <summary>
        /// 打开7段的输出EQ窗口 QuanJu.outputWindow（由 RD_All.Output_eq 和 RD_HS.setSync_M_One 填入）的第td个输出，td从0开始；返回true（输出流程图的 showOutEQ 用）
        /// </summary>
        public static bool ShowOutputEQ7(int td)
        {
            // The tab index equals the channel index, so td 0 opens the first output tab.
            QuanJu.outputWindow.tabcontrol.SelectedIndex = td;
            // This is set before the modal ShowDialog call, so the value is in place while the
            // dialog is open. td must fit in an sbyte.
            QuanJu.This_TONGDAO = (sbyte)td;
            QuanJu.outputWindow.ShowDialog();
            return true;
        }

        /// <summary>
        /// 在流程图下方加一部分(只有一页流程图的设备在输入下方放输出)
        /// </summary>
        public static void AddBelow(UserControl view, UIElement part)
        {
            // The current content is detached first, because a WPF element can have only one
            // logical parent. Adding it to the grid while it is still the view's content would
            // throw.
            UIElement top = view.Content as UIElement;
            view.Content = null;
            Grid grid = new Grid();
            // The two star rows share the height equally, with the original content in row 0.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.Children.Add(top);
            Grid.SetRow(part, 1);
            grid.Children.Add(part);
            view.Content = grid;
        }
    }
}
