namespace 上位机控制程序1.Page
{
    /// <summary>
    /// 一个输入通道到各输出的混音（通道的 sound_Mix），即 MatrixUserControl1Class 的一行：
    /// Vol_MixN/Mute_MixN 改变时按 TDNums 发给设备
    /// </summary>
    public class Sound_Mixing : MatrixUserControl1Class
    {
    }
}
