/*
 * A plain window titled Link that opens centred on the screen.
 */
using System.Windows;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// 流程图的联调窗口，流程图卸载时关闭
    /// </summary>
    public class LinkWindows : Window
    {
        public LinkWindows()
        {
            Title = "Link";
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
