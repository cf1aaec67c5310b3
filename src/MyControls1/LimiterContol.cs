/*
 * Adds to LimiterContol_XC44 a switch between a dB readout and a voltage readout on the ll_out1
 * level meter.
 */
using System.Windows;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// 限幅窗口用的限幅器，即 LimiterContol_XC44（同样的依赖属性和控件，界面由它的构造函数载入）
    /// </summary>
    public class LimiterContol : LimiterContol_XC44
    {
        /// <summary>
        /// 电平表显示dB值（true）或电压值（false）
        /// </summary>
        public void IsDispalydB(bool b)
        {
            // Hidden rather than Collapsed keeps the meter's layout still while switching.
            ll_out1.la_dB.Visibility = b ? Visibility.Visible : Visibility.Hidden;
            ll_out1.tb_value.Visibility = b ? Visibility.Hidden : Visibility.Visible;
        }
    }
}
