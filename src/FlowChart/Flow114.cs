namespace 上位机控制程序1.FlowChart.Flow114
{
    /// <summary>
    /// 4进4出输入，版本112以上
    /// </summary>
    public class CH4To4_input_114 : IXRATRA.XC44Input { }

    /// <summary>
    /// 4进4出输出，版本112以上
    /// </summary>
    public class CH4To4_output_114 : IXRATRA.IxratraOutput_117 { }
}
