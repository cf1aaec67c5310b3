namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// 流程图里的输入电平表，即 InSignalView（界面由它的构造函数载入）
    /// </summary>
    public class InSignalMeter : InSignalView
    {
    }
}
