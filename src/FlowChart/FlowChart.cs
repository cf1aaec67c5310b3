namespace 上位机控制程序1.FlowChart
{
    // 各型号的流程图：输入用 IXRATRA.XC44Input 的布局，输出用 IXRATRA.IxratraOutput_117 (整机，带桥接/CPCR)
    // 或 Flow118.GL212A_Flow_out (分频输出)，都按 InputTDNum/OutTDNum 显示通道

    /// <summary>
    /// 1进2出输入 (ModeNumber 102, 流程 c)
    /// </summary>
    public class CH1To2_input : IXRATRA.XC44Input { }

    /// <summary>
    /// 1进2出输出
    /// </summary>
    public class CH1To2_output : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_12 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// 1进3出输入 (ModeNumber 103, 流程 b)
    /// </summary>
    public class CH1To3_input : IXRATRA.XC44Input { }

    /// <summary>
    /// 1进3出输出
    /// </summary>
    public class CH1To3_output : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_13 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// 2进3出输入 (ModeNumber 203, 流程 d)
    /// </summary>
    public class CH2To3_input : IXRATRA.XC44Input { }

    /// <summary>
    /// 2进3出输出
    /// </summary>
    public class CH2To3_output : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_YW23 和 EQ_CH 的回复经 RD_All.Output23_eq 填入 QuanJu.outputWindow_YW
        protected override bool showOutEQ(int td)
        {
            QuanJu.outputWindow_YW.tabcontrol.SelectedIndex = td;
            QuanJu.This_TONGDAO = (sbyte)td;
            QuanJu.outputWindow_YW.setTongdao();
            QuanJu.outputWindow_YW.ShowDialog();
            return true;
        }
    }

    /// <summary>
    /// 400/100 一体机输入 (ModeNumber 103 DVN 0, 流程 a)
    /// </summary>
    public class Charge400_100_input : IXRATRA.XC44Input { }

    /// <summary>
    /// 400/100 一体机输出
    /// </summary>
    public class Charge400_100_output : Flow118.GL212A_Flow_out { }

    /// <summary>
    /// 4进4出输入 (流程 A 及其他 ModeNumber)
    /// </summary>
    public class CH4To4_input : IXRATRA.XC44Input { }

    /// <summary>
    /// 4进4出输出
    /// </summary>
    public class CH4To4_output : IXRATRA.IxratraOutput_117
    {
        //输出EQ由 RD_44.setSync 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// 4进4出输入，版本115 (流程 B)
    /// </summary>
    public class CH4To4_input_IAG : IXRATRA.XC44Input { }

    /// <summary>
    /// 4进4出输出，版本115 (流程 B)
    /// </summary>
    public class CH4To4_output_IAG : IXRATRA.IxratraOutput_117 { }

    /// <summary>
    /// 8进8出输入 (ModeNumber 80)
    /// </summary>
    public class CH8To8_User : IXRATRA.XC44Input { }

    /// <summary>
    /// 8进8出输出 (ModeNumber 80)，下方是 DA8300 一体机的输出页
    /// </summary>
    public class Ch8To8 : IXRATRA.IxratraOutput_117
    {
        public Ch8To8()
        {
            FileTools.FlowChartTool.AddBelow(this, new System.Windows.Controls.Frame() { Content = new Mypages.DA8300Page(), NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden });
        }
    }

    /// <summary>
    /// DK 输入 (流程 C)
    /// </summary>
    public class Device_DK_Input : IXRATRA.XC44Input { }

    /// <summary>
    /// DK 输出 (流程 C)
    /// </summary>
    public class Device_DK_Output : IXRATRA.IxratraOutput_117
    {
        //输出EQ由 RD_DK.setCHOut 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }
}
