/*
 * A WPF user control for editing one limiter's peak and RMS thresholds, attack, hold and release
 * times, load and bypass flags through numeric boxes, sliders and the ll_out1 level display. On
 * load it sets the ranges from the stored maxima, binds the numeric boxes two-way and ll_out1
 * one-way to the dependency properties, and then sets isload. Until isload is set, the slider and
 * text handlers return early. The sliders keep PeakValue at or above RMSValue by moving the other
 * value. Power text boxes convert between the level scale and watts through dButoV, which uses
 * ll_out1.MaxRMS as the reference and LoadData as the load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using 上位机控制程序1.MyControls;
using 上位机控制程序1.Page;
using System.Windows.Threading;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// LimiterContol_XC44.xaml 的交互逻辑
    /// </summary>
    public partial class LimiterContol_XC44 : UserControl
    {
        /// <summary>
        /// The peak maximum is stored twice, in maxVp and maxV2, and the RMS maximum in maxVr and
        /// maxV1; setMAX and InitMax always assign each pair together. All four stay 0 until one of
        /// them runs, which gives sliders a range of -40 to 0.
        /// </summary>
        private double maxVp;
        QuanJu quanju = new QuanJu();
        private double maxVr;
        private double maxV1;
        private double maxV2;

        public LimiterContol_XC44()
        {
            InitializeComponent();
            this.DataContext = this;

        }

        private bool isload;

        /// <summary>
        /// The order matters. InitControlValue sets the slider minima to -40 before level_binding
        /// copies them into ll_out1. isload is set only after all bindings exist, so the first
        /// binding-driven value changes do not reach the handlers.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Uesr.IsIBO_Software())
            {
                RMS_powr_out1_copy.Visibility = Visibility.Visible;
                fengzhigonglv.Visibility = Visibility.Visible;
            }
            InitControlValue();

            BD1_2();

            level_binding();   
             
            isload = true;
            
           
            // Both limiter sections are disabled when MaxGain is above 45 or Uesr.IsWhole() is
            // false. A debug number of 1 overrides this and leaves them enabled.
            if (quanju.Basic.MaxGain > 45 || !Uesr.IsWhole())
            {
                if (Uesr.getDebugNum() != 1)
                {
                    RMS_limiter.IsEnabled = false;
                    peak_limiter.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// This stores the maxima only. The sliders and numeric boxes keep their old maxima until
        /// InitControlValue (on load) or InitMax runs.
        /// </summary>
        public void setMAX(double MVp,double MVr)
        {
            this.maxVp = this.maxV2 = Math.Round(MVp,1);
            this.maxVr = this.maxV1 = Math.Round(MVr,1);
        }
        /// <summary>
        /// Rounds like setMAX but also pushes the new maxima into the numeric boxes, sliders and
        /// ll_out1 at once, so it takes effect even after the control has loaded.
        /// </summary>
        public void InitMax(double MVp, double MVr)
        {
            maxVp = maxV2 = Math.Round(MVp, 1);
            maxVr = maxV1 = Math.Round(MVr, 1);
            // The slider and box maxima come from maxVp and maxVr, which InitControlValue reuses.
            peak_out1.max = maxVp;
            RMS_out1.max = maxVr;
            slider_peak_out1.Maximum = maxVp;
            slider_RMS_out1.Maximum = maxVr;
            
            ll_out1.MaxRMS = maxV1;
            ll_out1.MaxPeak = maxV2;

        }
       
        /// <summary>
        /// Applies the stored maxima and a fixed -40 minimum to both numeric boxes and both
        /// sliders. It then fills the RMS power box for the current RMSValue; the peak power box is
        /// filled only later, by load or slider changes.
        /// </summary>
        public void InitControlValue()
        {
            peak_out1.max = maxVp;
            RMS_out1.max = maxVr;
            slider_peak_out1.Maximum = maxVp;
            slider_RMS_out1.Maximum = maxVr;
            
            peak_out1.min = -40;
            RMS_out1.min = -40;
            slider_peak_out1.Minimum = -40;
            slider_RMS_out1.Minimum = -40;

            RMS_out1.text.FontSize = 13;
            peak_out1.text.FontSize = 13;
            RMS_powr_out1.Text = this.VptoW(RMSValue).ToString();
            // Power above 1 W is shown as a whole number, and smaller power with three decimals.
            // For example, 7.51 W shows "8" and 0.0937 W shows "0.094".
            if (VptoW(RMSValue) > 1)
            {
                RMS_powr_out1.Text = Math.Round(VptoW(RMSValue), 0).ToString();
            }
            else
            {
                RMS_powr_out1.Text = Math.Round(VptoW(RMSValue), 3).ToString();
            }
           
        }
        /// <summary>
        /// TwoWay with the PropertyChanged trigger means each edit in a numeric box writes straight
        /// into the matching dependency property. A code change to the property shows in the box.
        /// The LoadData binding is what fires LoadDataPropertyChanged from user input.
        /// </summary>
        public void BD1_2()
        {
            Binding bd = new Binding("LoadData");
            bd.Source = this;
            bd.Mode = BindingMode.TwoWay;
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            NumB_Load.SetBinding(NumericBox.numberProperty, bd);

            Binding bd1 = new Binding("PeakValue");
            bd1.Source = this;
            bd1.Mode = BindingMode.TwoWay;
            bd1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            peak_out1.SetBinding(NumericBox.numberProperty, bd1);

            Binding bd2 = new Binding("RMSValue");
            bd2.Source = this;
            bd2.Mode = BindingMode.TwoWay;
            bd2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            RMS_out1.SetBinding(NumericBox.numberProperty, bd2);

            Binding bd3 = new Binding("RMSStarttime");
            bd3.Source = this;
            bd3.Mode = BindingMode.TwoWay;
            bd3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            RMS_Attack_out1.SetBinding(NumericBox.numberProperty, bd3);

            Binding bd4 = new Binding("PeakKeeptime");
            bd4.Source = this;
            bd4.Mode = BindingMode.TwoWay;
            bd4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            peak_keep_out1.SetBinding(NumericBox.numberProperty, bd4);

            Binding bd5 = new Binding("PeakEndtime");
            bd5.Source = this;
            bd5.Mode = BindingMode.TwoWay;
            bd5.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            peak_end_out1.SetBinding(NumericBox.numberProperty, bd5);

            Binding bd6 = new Binding("RMSEndtime");
            bd6.Source = this;
            bd6.Mode = BindingMode.TwoWay;
            bd6.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            RMS_end_out1.SetBinding(NumericBox.numberProperty, bd6);
        }

        /// <summary>
        /// ll_out1 only displays values, so every binding here is OneWay. It follows V, both bypass
        /// flags and both thresholds, and never writes back to this control.
        /// </summary>
        public void level_binding()
        {
            ll_out1.setMinNum(slider_RMS_out1.Minimum, slider_peak_out1.Minimum);

            ll_out1.MaxRMS = maxV1;
            ll_out1.MaxPeak = maxV2;
          
            Binding bd = new Binding("V");
            bd.Source = this;
            bd.Mode = BindingMode.OneWay;
            bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ll_out1.SetBinding(MyControls.LimiterLevel_XC44.VProperty, bd);

            Binding bd1 = new Binding("RMS_Bypass");
            bd1.Source = this;
            bd1.Mode = BindingMode.OneWay;
            bd1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ll_out1.SetBinding(MyControls.LimiterLevel_XC44.RMS_BypassProperty, bd1);

            Binding bd2 = new Binding("peak_Bypass");
            bd2.Source = this;
            bd2.Mode = BindingMode.OneWay;
            bd2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ll_out1.SetBinding(MyControls.LimiterLevel_XC44.peak_BypassProperty, bd2);

            Binding bd3 = new Binding("RMSValue");
            bd3.Source = this;
            bd3.Mode = BindingMode.OneWay;
            bd3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ll_out1.SetBinding(MyControls.LimiterLevel_XC44.RMSValueProperty, bd3);

            Binding bd4 = new Binding("PeakValue");
            bd4.Source = this;
            bd4.Mode = BindingMode.OneWay;
            bd4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            ll_out1.SetBinding(MyControls.LimiterLevel_XC44.PeakValueProperty, bd4);
        }

        public double LoadData
        {
            get { return (double)GetValue(LoadDataProperty); }
            set { SetValue(LoadDataProperty, value); }
        }
        /// <summary>
        /// The default load is 8. VptoW and WtodBu divide or multiply by this value, so a load of 0
        /// would make every watt figure infinite or zero.
        /// </summary>
        public static readonly DependencyProperty LoadDataProperty =
           DependencyProperty.Register("LoadData", typeof(double), typeof(LimiterContol_XC44), new PropertyMetadata((double)8, new PropertyChangedCallback(LoadDataPropertyChanged)));


        public double PeakValue
        {
            get { return (double)GetValue(PeakValueProperty); }
            set { SetValue(PeakValueProperty, value); }
        }
        public static readonly DependencyProperty PeakValueProperty =
           DependencyProperty.Register("PeakValue", typeof(double), typeof(LimiterContol_XC44), new PropertyMetadata((double)15));


        public double PeakKeeptime
        {
            get { return (double)GetValue(PeakKeeptimeProperty); }
            set { SetValue(PeakKeeptimeProperty, value); }
        }
        public static readonly DependencyProperty PeakKeeptimeProperty =
           DependencyProperty.Register("PeakKeeptime", typeof(double), typeof(LimiterContol_XC44), new PropertyMetadata((double)1));

        public double PeakEndtime
        {
            get { return (double)GetValue(PeakEndtimeProperty); }
            set { SetValue(PeakEndtimeProperty, value); }
        }
        public static readonly DependencyProperty PeakEndtimeProperty =
           DependencyProperty.Register("PeakEndtime", typeof(double), typeof(LimiterContol_XC44), new PropertyMetadata((double)1));



        public double RMSValue
        {
            get { return (double)GetValue(RMSValueProperty); }
            set { SetValue(RMSValueProperty, value); }
        }
        /// <summary>
        /// The change callback registered here does nothing. Side effects of RMS changes come from
        /// the slider and text handlers instead.
        /// </summary>
        public static readonly DependencyProperty RMSValueProperty =
           DependencyProperty.Register("RMSValue", typeof(double), typeof(LimiterContol_XC44), new PropertyMetadata((double)10, new PropertyChangedCallback(RMSValuePropertyChanged)));


        public double RMSStarttime
        {
            get { return (double)GetValue(RMSStarttimeProperty); }
            set { SetValue(RMSStarttimeProperty, value); }
        }
        public static readonly DependencyProperty RMSStarttimeProperty =
           DependencyProperty.Register("RMSStarttime", typeof(double), typeof(LimiterContol_XC44), new PropertyMetadata((double)1));


        public double RMSEndtime
        {
            get { return (double)GetValue(RMSEndtimeProperty); }
            set { SetValue(RMSEndtimeProperty, value); }
        }
        public static readonly DependencyProperty RMSEndtimeProperty =
           DependencyProperty.Register("RMSEndtime", typeof(double), typeof(LimiterContol_XC44), new PropertyMetadata((double)1));

        public bool peak_Bypass
        {
            get { return (bool)GetValue(peak_BypassProperty); }
            set { SetValue(peak_BypassProperty, value); }
        }
        public static readonly DependencyProperty peak_BypassProperty =
           DependencyProperty.Register("peak_Bypass", typeof(bool), typeof(LimiterContol_XC44), new PropertyMetadata(false));
        public bool RMS_Bypass
        {
            get { return (bool)GetValue(RMS_BypassProperty); }
            set { SetValue(RMS_BypassProperty, value); }
        }
        public static readonly DependencyProperty RMS_BypassProperty =
           DependencyProperty.Register("RMS_Bypass", typeof(bool), typeof(LimiterContol_XC44), new PropertyMetadata(false));


        public bool RMS_isAuto
        {
            get { return (bool)GetValue(RMS_isAutoProperty); }
            set { SetValue(RMS_isAutoProperty, value); }
        }
        public static readonly DependencyProperty RMS_isAutoProperty =
           DependencyProperty.Register("RMS_isAuto", typeof(bool), typeof(LimiterContol_XC44), new PropertyMetadata(false));

        public bool RMSAuto_Enable
        {
            get { return (bool)GetValue(RMSAuto_EnableProperty); }
            set { SetValue(RMSAuto_EnableProperty, value); }
        }
        public static readonly DependencyProperty RMSAuto_EnableProperty =
           DependencyProperty.Register("RMSAuto_Enable", typeof(bool), typeof(LimiterContol_XC44), new PropertyMetadata(true));
        public double V
        {
            get { return (double)GetValue(VProperty); }
            set { SetValue(VProperty, value); }
        }
        public static readonly DependencyProperty VProperty =
           DependencyProperty.Register("V", typeof(double), typeof(LimiterContol_XC44), new UIPropertyMetadata((double)0));


        public double LimitdB
        {
            get { return (double)GetValue(LimitdBProperty); }
            set { SetValue(LimitdBProperty, value); }
        }
        public static readonly DependencyProperty LimitdBProperty =
           DependencyProperty.Register("LimitdB", typeof(double), typeof(LimiterContol_XC44), new UIPropertyMetadata((double)0, new PropertyChangedCallback(LimitdBPropertyChanged)));


        /// <summary>
        /// Before load this does nothing. After load it recomputes both power boxes for the new
        /// load. isPLoad_Change is raised around the writes so peak_TextChanged does not treat them
        /// as user input and write RMSValue back.
        /// </summary>
        private static void LoadDataPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            LimiterContol_XC44 cl = obj as LimiterContol_XC44;
            double newValue = double.Parse(e.NewValue.ToString());

            if (cl.isload)
            {
                cl.isPLoad_Change = true;
                cl.peak_powr_out1.Text = cl.VptoW(cl.PeakValue).ToString();
                cl.RMS_powr_out1.Text = cl.VptoW(cl.RMSValue).ToString();
                cl.isPLoad_Change = false;
            }
           
        }

        private bool isPLoad_Change;
        /// <summary>
        /// Animates sl_Limit's Value to the new LimitdB over 0.12 s. SnapshotAndReplace starts from
        /// the current animated value when a new change interrupts a running animation. HoldEnd
        /// keeps the final value in place, and that held value overrides any later local set of
        /// sl_Limit.Value.
        /// </summary>
        private static void LimitdBPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            LimiterContol_XC44 cl = obj as LimiterContol_XC44;
            DoubleAnimation da = new DoubleAnimation();
            da.Duration = new Duration(TimeSpan.FromSeconds(0.12));
            da.FillBehavior = FillBehavior.HoldEnd;
            da.To = cl.LimitdB;
            cl.sl_Limit.BeginAnimation(System.Windows.Controls.Primitives.RangeBase.ValueProperty, da, HandoffBehavior.SnapshotAndReplace);
        }

        private static void RMSValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Both sliders use this handler, and it switches on the slider name. Dragging peak below
        /// RMSValue pulls RMSValue down with it: with RMS at 10 and peak dragged to 6, RMSValue
        /// becomes 6, clamped to -40..maxVr.
        /// </summary>
        private void slider_peak_out1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!isload)
            {
                return;
            }

            Slider slider = sender as Slider;
            double val = slider.Value;
            switch (slider.Name)
            {
                case "slider_peak_out1":
                    if (PeakValue < -40)
                    {
                        return;
                    }
                    if (val < RMSValue)
                    {
                        double RMSVal = Math.Round(val, 2);
                        if (RMSVal < -40) { RMSVal = -40; }
                        else if (RMSVal > maxVr) { RMSVal = maxVr; }
                        RMSValue = RMSVal;
                    }

                    peak_powr_out1.Text = VptoW(val).ToString();
                    break;
                case "slider_RMS_out1":
                    if (RMSValue < -40)
                    {
                        return;
                    }
                    // This branch compares the RMSValue property, not the slider's val, against
                    // PeakValue. If RMS is above peak, peak is raised to it, capped at maxVp.
                    if (RMSValue > PeakValue)
                    {
                        double peak = Math.Round(RMSValue, 2);
                        if (peak > maxVp) { peak = maxVp; }
                        PeakValue = peak;
                    }
                    RMS_powr_out1.Text = VptoW(val).ToString();
                    break;
            }

        }
        //db转绝对电平法 RMS  观察法
        public double dBtoVp(double dB)
        {
            double Vp;
            // Worked example: 20 dB gives 10^(20/20) = 10, returned as 10.0, and 6 dB gives about
            // 1.995, returned as 2.0.
            Vp = Math.Pow(10, dB / 20);
            return Math.Round(Vp, 1);
        }
        /// <summary>
        /// dBu转电压法 
        /// </summary>
        public double dButoV(double dBu)
        {
            // u0 is the level of ll_out1.MaxRMS relative to 0.775 V, so an input of 0 maps to
            // exactly MaxRMS volts. With MaxRMS = 7.75, u0 = 20, so 0 gives 7.75 V and -20 gives
            // 0.775 V. A MaxRMS of 0 or below makes the logarithm non-finite.
            double u0 = Math.Log10(this.ll_out1.MaxRMS / 0.775) * 20;
            double v = Math.Pow(10, (dBu + u0) / 20) * 0.775;
            return v;
        }


        /// <summary>
        /// Converts a level on the slider scale to watts as V squared over LoadData. With MaxRMS
        /// 7.75 and load 8, level 0 gives 7.75² / 8 ≈ 7.51 W.
        /// </summary>
        private double VptoW(double v)
        {
            double j = dButoV(v);
            double w = Math.Pow(j, 2) / LoadData;
            return w;
        }

        public double WtoVp(double w)
        {

            // The result is rounded to 2 decimals and never returned below 1. With load 8, w =
            // 0.05 gives √0.4 ≈ 0.63, which is then raised to 1.
            double vp = Math.Round(Math.Sqrt(w * LoadData), 2);
            if (vp < 1)
            {
                vp = 1;
            }
            return vp;
        }

        /// <summary>
        /// This is the exact inverse of VptoW for the same MaxRMS and load. 7.5078 W at load 8
        /// gives √60.06 = 7.75 V, and with u0 = 20 that returns 0. Zero watts gives negative
        /// infinity before the caller's clamps.
        /// </summary>
        private double WtodBu(double w)
        {
            double u0 = Math.Log10(this.ll_out1.MaxRMS / 0.775) * 20;
            double vp = Math.Sqrt(w * LoadData);
            double dbu = Math.Log10(vp / 0.775) * 20 - u0;
            return dbu;
        }

        /// <summary>
        /// Clearing isload makes the slider and text handlers inert while the control is
        /// off-screen. A later Loaded sets it again after re-binding.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            isload = false;
        }

        /// <summary>
        /// This handler only acts when Uesr.IsIBO_Software() is true, and only for the
        /// RMS_powr_out1 box. Other box names fall through the switch with no effect.
        /// </summary>
        private void peak_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!isload || isPLoad_Change)
            {
                return;
            }
            System.Windows.Controls.TextBox textBox = sender as System.Windows.Controls.TextBox;
            
            // An empty or "NaN" box is refilled with the power for level 1. That assignment raises
            // this handler again, which then parses the new text normally.
            if (textBox.Text == "" || textBox.Text == null || textBox.Text == "NaN")
            {
                textBox.Text = VptoW(1).ToString();
                return;
            }
            double val;
            if (!double.TryParse(textBox.Text, out val))
            {
                return;
            }
            double valdB = 0;
            if (Uesr.IsIBO_Software())
                switch (textBox.Name)
                {
                    case "RMS_powr_out1":
                        // The typed watts are clamped to the power range that -40..maxVr spans
                        // before conversion, so the resulting level stays inside the slider's
                        // range.
                        if (val > VptoW(maxVr))
                        {
                            val = VptoW(maxVr);
                        }
                        else if (val < VptoW(-40))
                        {
                            val = VptoW(-40);
                        }
                        valdB = WtodBu(val);

                        if (valdB > maxVr)
                        {
                            valdB = maxVr;
                        }
                        // RMSValue is written only when the converted level differs by at least
                        // 0.01. This keeps rounding noise from text rewrites from nudging the
                        // threshold and firing its bindings again.
                        if (!equalsVp(valdB, RMSValue))
                        {
                            RMSValue = valdB;
                        }
                        if (RMSValue < -40)
                        {
                            RMSValue = -40;
                        }
                        // Rewriting the box with rounded text re-enters this handler. The reparsed
                        // value lands within 0.01 of RMSValue, so the second pass leaves RMSValue
                        // unchanged.
                        if (val > 1)
                        {
                            textBox.Text = Math.Round(val, 0).ToString();
                        }
                        else
                        {
                            textBox.Text = Math.Round(val, 3).ToString();
                        }
                        break;

                }
        }

        private void peak_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves keyboard focus to the peak slider, which takes focus off the text box
            // the user was typing in.
            if (e.Key == Key.Return)
            {
                this.slider_peak_out1.Focus();
            }
        }

        private void slider_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Slider slider = sender as Slider;
            double val = slider.Value;
            // e.Delta / 120 is integer division, so one notch of 120 moves the value by 1 and a
            // delta of -240 moves it by -2. A partial delta under 120 moves nothing. The result is
            // clamped to the slider's range.
            val = val + e.Delta / 120;
            if (val > slider.Maximum)
            {
                val = slider.Maximum;
            }
            else if (val < slider.Minimum)
            {
                val = slider.Minimum;
            }
            slider.Value = val;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // SetResourceReference makes Tag follow the "Disable" resource, including later
            // changes to that resource, instead of holding a copied value. Unchecking switches it
            // to "Enable".
            checkBox.SetResourceReference(FrameworkElement.TagProperty, "Disable");
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            checkBox.SetResourceReference(FrameworkElement.TagProperty, "Enable");
        }

        private void getAuto()
        {
            // The owner object is found through the binding on RMSEndtime: its resolved source is
            // cast to Channels_out, and RMS_Auto is set to the opposite of the checkbox. With no
            // such binding or a different source type, the call throws. The exception is caught
            // and only written to the console.
            BindingExpression be = BindingOperations.GetBindingExpression(this, LimiterContol_XC44.RMSEndtimeProperty);
            try
            {
                Channels_out c = (Channels_out)be.ResolvedSource;
                c.RMS_Auto = !ck_RMS_Auto.IsChecked.Value;

            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Data);
            }
        }

        public bool equalsVp(double a, double b)
        {
            bool set = false;
            // Two values count as equal when they differ by strictly less than 0.01. For example,
            // 1.005 and 1.0 compare equal, while 1.02 and 1.0 do not.
            if (a + 0.01 > b && a - 0.01 < b)
            {
                set = true;
            }
            return set;
        }
    }
}
