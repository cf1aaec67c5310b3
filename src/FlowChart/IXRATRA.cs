namespace 上位机控制程序1.FlowChart.IXRATRA
{
    /// <summary>
    /// 版本117整机输入 (流程 B/G/H/N/P)
    /// </summary>
    public class IxratraInput_117 : XC44Input { }

    /// <summary>
    /// 4进4出整机输入 (流程 D)
    /// </summary>
    public class Ixratra44Input : XC44Input { }

    /// <summary>
    /// 4进4出整机输出 (流程 D)
    /// </summary>
    public class Ixratra44Output : IxratraOutput_117 { }

    /// <summary>
    /// XC44 输出 (流程 M)
    /// </summary>
    public class XC44Output : IxratraOutput_117 { }
}
