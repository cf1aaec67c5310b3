namespace 上位机控制程序1.FlowChart.Fentetro
{
    /// <summary>
    /// 版本118整机输出 (流程 H)
    /// </summary>
    public class FentetroOutput_118 : IXRATRA.IxratraOutput_117 { }
}
