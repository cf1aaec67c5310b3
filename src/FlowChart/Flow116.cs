namespace 上位机控制程序1.FlowChart.Flow116
{
    /// <summary>
    /// 4进4出输出，版本116 (流程 B)
    /// </summary>
    public class CH4To4_output_116 : IXRATRA.IxratraOutput_117 { }

    /// <summary>
    /// Q12D 输入，版本116 (流程 a)
    /// </summary>
    public class Q12D_input : IXRATRA.XC44Input { }

    /// <summary>
    /// 1进2出输入，版本116 (流程 f)
    /// </summary>
    public class CH1To2_input_116 : IXRATRA.XC44Input { }

    /// <summary>
    /// 1进2出输出，版本116 (流程 f/g/j)
    /// </summary>
    public class CH1To2_output_116 : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_12 或 RD_Active.setSynData_Active（流程 j 由 RD_HS.setSync_M_One）填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }
}
