/*
 * An information-page channel view that hides the Hi-Z label and exposes OutName under the name
 * text.
 */
using System.Windows;
using 上位机控制程序1.MyControls1;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// 信息页的一个通道：音量、静音和电平、峰值、温度（OutSignalView_TY），text 为通道名
    /// </summary>
    public class TongDaos : OutSignalView_TY
    {
        public TongDaos()
        {
            // 信息页不绑定CPCR，不显示Hi-Z
            la_Hi_Z.Visibility = Visibility.Collapsed;
        }

        public string text
        {
            get { return OutName; }
            set { OutName = value; }
        }
    }
}
