using System.Windows.Controls;
using System.Windows.Data;

namespace 上位机控制程序1.FlowChart.HS
{
    /// <summary>
    /// ADK 整机输入 (流程 E)
    /// </summary>
    public class Device_ADK_Input : IXRATRA.XC44Input { }

    /// <summary>
    /// ADK 整机输出 (流程 E)
    /// </summary>
    public class Device_ADK_Output : IXRATRA.IxratraOutput_117
    {
        //输出EQ由 RD_DK.setADKSynData 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// 流程 g 的输入
    /// </summary>
    public class Device_g_Input : IXRATRA.XC44Input { }

    /// <summary>
    /// LT110C-A 输入 (流程 i)
    /// </summary>
    public class LT110C_A_Input : IXRATRA.XC44Input { }

    /// <summary>
    /// LT110C-A 输出 (流程 i)
    /// </summary>
    public class LT110C_A_Output : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_Active.setSynData_LT110C_A 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// AT1800D 输入 (流程 l)
    /// </summary>
    public class AT1800D_Input : IXRATRA.XC44Input { }

    /// <summary>
    /// AT1800D 输出 (流程 l)
    /// </summary>
    public class AT1800D_Output : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_Active.setSynData_AT1800D 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// Q12F 输入 (流程 m)
    /// </summary>
    public class Q12F_Input : IXRATRA.XC44Input { }

    /// <summary>
    /// Q12F 输出 (流程 m)
    /// </summary>
    public class Q12F_Output : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_Active.setSynData_Q12F 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// M_One 输入 (流程 j)：音源1(模拟)和音源2(HS)各有音量和静音，分别在通道1和通道2
    /// </summary>
    public class HSM_One_Input : IXRATRA.XC44Input
    {
        public HSM_One_Input()
        {
            addSource(source1, "ch1");
            addSource(source2, "ch2");
        }

        //音源旁边放音量和静音
        private void addSource(MyControls1.SoundSoureBox box, string ch)
        {
            Page.InputSourceSelects iss = new Page.InputSourceSelects();
            Binding b = new Binding(ch + ".VolumeInput") { Source = DataContext, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Delay = 50 };
            iss.SetBinding(Page.InputSourceSelects.SlidervalueProperty, b);
            Binding b1 = new Binding(ch + ".muteInput") { Source = DataContext, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            iss.SetBinding(Page.InputSourceSelects.MuteProperty, b1);
            (box.Parent as Panel).Children.Insert(1, iss);
        }
    }
}
