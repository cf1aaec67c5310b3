namespace 上位机控制程序1.FlowChart.Flow117
{
    /// <summary>
    /// 1701 整机输入 (流程 F)
    /// </summary>
    public class Whole1701_Input_117 : IXRATRA.XC44Input { }

    /// <summary>
    /// 1701 整机输出 (流程 F)
    /// </summary>
    public class Whole1701_Output_117 : IXRATRA.IxratraOutput_117 { }

    /// <summary>
    /// 有源音箱输入 (流程 h)
    /// </summary>
    public class UniversalActive_Input_117 : IXRATRA.XC44Input { }

    /// <summary>
    /// 有源音箱输出 (流程 h)
    /// </summary>
    public class UniversalActive_Output117 : Flow118.GL212A_Flow_out
    {
        //输出EQ由 RD_Active.setSynData_Active 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }
}
