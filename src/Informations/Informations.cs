namespace 上位机控制程序1.Informations
{
    // 各型号的信息页：布局都在 Page.Information 里，按 OutTDNum 显示通道

    /// <summary>
    /// 1进2出 (ModeNumber 102, 流程 c)
    /// </summary>
    public class IFT1To2 : Page.Information { }

    /// <summary>
    /// 1进3出 (ModeNumber 103, 流程 a/b/e)
    /// </summary>
    public class IF1To3 : Page.Information { }

    /// <summary>
    /// 2进3出 (ModeNumber 203, 流程 d)
    /// </summary>
    public class IFT2To3 : Page.Information { }

    /// <summary>
    /// 4进4出
    /// </summary>
    public class IFT44 : Page.Information { }

    /// <summary>
    /// 4进4出，版本112以上
    /// </summary>
    public class IFT44_IAG : Page.Information { }

    /// <summary>
    /// 1进1出或1进2出 (流程 b/f/g)
    /// </summary>
    public class IF1To1_2 : Page.Information { }
}
