/*
 * A limiter level view tied to one output channel. It shows that channel's voltage, RMS and peak
 * levels, their maxima and the bypass flags through one-way bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 上位机控制程序1.MyControls;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// 当前输出通道（QuanJu.This_TONGDAO）的限幅器：电压与RMS、Peak门限和最大值
    /// </summary>
    public class LimiterPage : LimiterLevel
    {
        public LimiterPage()
        {
            // The channel is read once, at construction. A page made for output 2 stays on output
            // 2 even if QuanJu.This_TONGDAO changes later.
            int td = QuanJu.This_TONGDAO;
            Channels_out ch = Clipboard.getCHOutput(td);
            // Uses the 1-based resource key, so channel index 0 takes its title from "out1".
            la_title.SetResourceReference(ContentControl.ContentProperty, "out" + (td + 1));
            bind(VProperty, ch, "CHV");
            bind(RMSValueProperty, ch, "RMS_Value");
            bind(PeakValueProperty, ch, "Peak_Value");
            bind(MaxRMSProperty, ch, "RMS_max");
            bind(MaxPeakProperty, ch, "peak_max");
            bind(RMS_BypassProperty, ch, "RMS_Bypass");
            bind(peak_BypassProperty, ch, "Peak_Bypass");
        }
        private void bind(DependencyProperty dp, Channels_out ch, string path)
        {
            // One-way binding means the page follows the channel data but never writes changes
            // back into it.
            Binding binding = new Binding(path) { Source = ch, Mode = BindingMode.OneWay };
            SetBinding(dp, binding);
        }
    }
}
