namespace 上位机控制程序1.FlowChart.APF
{
    /// <summary>
    /// BetaThree 1进3出输入 (流程 e)
    /// </summary>
    public class BetaThree13_in : IXRATRA.XC44Input { }

    /// <summary>
    /// BetaThree 1进3出输出 (流程 e)
    /// </summary>
    public class BetaThree13_out : Flow118.GL212A_Flow_out { }
}
