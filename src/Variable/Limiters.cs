/*
 * Holds one channel's limiter settings as WPF dependency properties so the UI can bind to them. No
 * property registers a change callback, so setting a value here has no side effect beyond
 * notifying bindings. The RMS part has a threshold, start and end times, bypass, auto and a
 * maximum. The peak part has a threshold, keep and end times, bypass and a maximum. Struct.CH1To2
 * reads and writes these through QuanJu.CH_out1 and QuanJu.CH_out2.
 */
using System;
using System.Windows;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// An input channel's RMS and peak limiter as the device reports it (Channels.Limiter).
    /// Nothing here sends: only the device fills these values.
    /// </summary>
    public class Limiters : DependencyObject
    {
        public static readonly DependencyProperty RMS_ValueProperty =
            DependencyProperty.Register("RMS_Value", typeof(double), typeof(Limiters), new PropertyMetadata(10.0));
        public static readonly DependencyProperty RMS_StartTimeProperty =
            DependencyProperty.Register("RMS_StartTime", typeof(double), typeof(Limiters), new PropertyMetadata(1.0));
        public static readonly DependencyProperty RMS_endTimeProperty =
            DependencyProperty.Register("RMS_endTime", typeof(double), typeof(Limiters), new PropertyMetadata(1.0));
        public static readonly DependencyProperty RMS_BypassProperty =
            DependencyProperty.Register("RMS_Bypass", typeof(bool), typeof(Limiters), new PropertyMetadata(false));
        public static readonly DependencyProperty RMS_AutoProperty =
            DependencyProperty.Register("RMS_Auto", typeof(bool), typeof(Limiters), new PropertyMetadata(false));
        public static readonly DependencyProperty RMS_maxProperty =
            DependencyProperty.Register("RMS_max", typeof(float), typeof(Limiters), new PropertyMetadata(71.0f));
        public static readonly DependencyProperty Peak_ValueProperty =
            DependencyProperty.Register("Peak_Value", typeof(double), typeof(Limiters), new PropertyMetadata(15.0));
        public static readonly DependencyProperty Peak_KeepTimeProperty =
            DependencyProperty.Register("Peak_KeepTime", typeof(double), typeof(Limiters), new PropertyMetadata(1.0));
        public static readonly DependencyProperty Peak_endTimeProperty =
            DependencyProperty.Register("Peak_endTime", typeof(double), typeof(Limiters), new PropertyMetadata(1.0));
        public static readonly DependencyProperty Peak_BypassProperty =
            DependencyProperty.Register("Peak_Bypass", typeof(bool), typeof(Limiters), new PropertyMetadata(false));
        public static readonly DependencyProperty peak_maxProperty =
            DependencyProperty.Register("peak_max", typeof(float), typeof(Limiters), new PropertyMetadata(89.0f));

        /// <summary>
        /// GetValue and SetValue resolve through the registered DependencyProperty, so bindings by
        /// name must use the strings given to Register, such as "RMS_Value".
        /// </summary>
        public double RMS_Value
        {
            //RMS限幅门限
            get { return (double)GetValue(RMS_ValueProperty); }
            set { SetValue(RMS_ValueProperty, value); }
        }
        public double RMS_StartTime
        {
            get { return (double)GetValue(RMS_StartTimeProperty); }
            set { SetValue(RMS_StartTimeProperty, value); }
        }
        public double RMS_endTime
        {
            get { return (double)GetValue(RMS_endTimeProperty); }
            set { SetValue(RMS_endTimeProperty, value); }
        }
        public bool RMS_Bypass
        {
            get { return (bool)GetValue(RMS_BypassProperty); }
            set { SetValue(RMS_BypassProperty, value); }
        }
        public bool RMS_Auto
        {
            get { return (bool)GetValue(RMS_AutoProperty); }
            set { SetValue(RMS_AutoProperty, value); }
        }
        public float RMS_max
        {
            // Unboxes straight to float; Struct.CH1To2 widens it to double for its bound
            // properties.
            get { return (float)GetValue(RMS_maxProperty); }
            set { SetValue(RMS_maxProperty, value); }
        }
        public double Peak_Value
        {
            //峰值限幅门限
            get { return (double)GetValue(Peak_ValueProperty); }
            set { SetValue(Peak_ValueProperty, value); }
        }
        public double Peak_KeepTime
        {
            get { return (double)GetValue(Peak_KeepTimeProperty); }
            set { SetValue(Peak_KeepTimeProperty, value); }
        }
        public double Peak_endTime
        {
            get { return (double)GetValue(Peak_endTimeProperty); }
            set { SetValue(Peak_endTimeProperty, value); }
        }
        public bool Peak_Bypass
        {
            get { return (bool)GetValue(Peak_BypassProperty); }
            set { SetValue(Peak_BypassProperty, value); }
        }
        public float peak_max
        {
            // Same float unboxing as RMS_max; the lower-case name is the registered one and must
            // be kept in bindings.
            get { return (float)GetValue(peak_maxProperty); }
            set { SetValue(peak_maxProperty, value); }
        }
    }
}
