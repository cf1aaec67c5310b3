/*
 * Holds only a lookup table of three source labels, indexed from zero.
 */
namespace 上位机控制程序1.Udp
{
    /// <summary>
    /// 中控服务回复音源时用的名称，下标为Source_data.Source
    /// </summary>
    class VALLALOR_TCPServer
    {
        public static string[] Source_strs = { "模拟", "AES3", "Dante" };
    }
}
