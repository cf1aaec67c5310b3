namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// XC44输出的限幅器窗口，与LimiterWindow相同
    /// </summary>
    public class LimiterWindow_XC44 : LimiterWindow
    {
    }
}
