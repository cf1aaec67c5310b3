/*
 * Drives a vertical meter in which LoadDisplaydB runs on every Loaded, so the readout and both
 * markers always use decibels on a 40 dB span. The readout is 20*log10(V/0.775) minus
 * 20*log10(MaxRMS/0.775), which reduces to 20*log10(V/MaxRMS): V equal to MaxRMS reads 0, and V
 * equal to MaxRMS/100 reads -40. Loaded measures the slider height and then hands off to
 * LoadDisplaydB. After that, the animation handler and the two marker handlers keep the slider and
 * the markers in step with V, RMSValue and PeakValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace 上位机控制程序1.MyControls
{
    /// <summary>
    /// LimiterLevel_XC44.xaml 的交互逻辑
    /// </summary>
    public partial class LimiterLevel_XC44 : UserControl
    {
        /// <summary>
        /// PeakValue and RMSValue share ValuePropertyChanged, which undoes any NaN write.
        /// </summary>
        public static readonly DependencyProperty PeakValueProperty =
            DependencyProperty.Register("PeakValue", typeof(double), typeof(LimiterLevel_XC44),
            new PropertyMetadata(15.0, new PropertyChangedCallback(ValuePropertyChanged)));

        public static readonly DependencyProperty RMSValueProperty =
            DependencyProperty.Register("RMSValue", typeof(double), typeof(LimiterLevel_XC44),
            new PropertyMetadata(10.0,new PropertyChangedCallback(ValuePropertyChanged)));

        /// <summary>
        /// Full-scale values have no change callback, so the layout code reads them only when a
        /// handler runs.
        /// </summary>
        public static readonly DependencyProperty MaxRMSProperty =
            DependencyProperty.Register("MaxRMS", typeof(double), typeof(LimiterLevel_XC44),
            new UIPropertyMetadata(71.0));

      

        public static readonly DependencyProperty MaxPeakProperty =
            DependencyProperty.Register("MaxPeak", typeof(double), typeof(LimiterLevel_XC44),
            new UIPropertyMetadata(89.0));

        public static readonly DependencyProperty peak_BypassProperty =
            DependencyProperty.Register("peak_Bypass", typeof(bool), typeof(LimiterLevel_XC44),
            new PropertyMetadata(false));

        public static readonly DependencyProperty RMS_BypassProperty =
            DependencyProperty.Register("RMS_Bypass", typeof(bool), typeof(LimiterLevel_XC44),
            new PropertyMetadata(false));

        /// <summary>
        /// Stays zero until Loaded; TextBox_TextChanged waits for a nonzero height.
        /// </summary>
        double height = 0;
        /// <summary>
        /// maxdBu starts at 38 and is replaced in LoadDisplaydB; for the default of 71 it becomes
        /// about 39.2.
        /// </summary>
        double minPeak = 14.1, minRMS = 10, maxdBu = 38;
        bool isOnlyPeak = false;


        /// <summary>
        /// Default -1 makes the readout start at the -40 floor.
        /// </summary>
        public static readonly DependencyProperty VProperty = DependencyProperty.Register
            ("V", typeof(double), typeof(LimiterLevel_XC44), new UIPropertyMetadata(-1.0));
            



        /// <summary>
        /// Formats V for the single-peak view: 10 becomes 14.1 followed by "Vp". ConvertBack
        /// throws, so only one-way bindings can use it.
        /// </summary>
        public class fromat_VtoVpString : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                double v=(double)value;
                v = Math.Round(v * 1.414, 1);
                return v + "Vp";
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }



        public LimiterLevel_XC44()
        {
            InitializeComponent();
            // Sets the control itself as the data context, so relative bindings beneath it read
            // its own properties.
            this.DataContext = this;
        }



        /// <summary>
        /// Only stores the new values; the markers move the next time a handler or Loaded runs.
        /// </summary>
        public void setMinNum(double min_Peak, double min_RMS)
        {
            minRMS = min_RMS; minPeak = min_Peak;
        }

        /// <summary>
        /// Collapses the meter to one narrow bar and shows V through the Vp converter in tb_value.
        /// </summary>
        public void setOnlyPeakLimiterView()
        {

            this.border_peak.Visibility = Visibility.Hidden;
            this.tb_RMS.Visibility = Visibility.Hidden;
            this.border_RMS.Width = 20;
            this.gds.Width = 60;

            this.tb_value.FontSize = 12;
            this.tb_value.Height = 19;

            // A one-way binding from V, so tb_value never writes back to V.
            Binding Bd = new Binding("V");
            Bd.Source = this;
            Bd.Mode = BindingMode.OneWay;
            Bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            Bd.Converter = new fromat_VtoVpString();
            this.tb_value.SetBinding(TextBox.TextProperty, Bd);

            isOnlyPeak = true;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight is only valid after layout; every marker margin is a fraction of it.
            height = this.sl_ani.ActualHeight;

            if (isOnlyPeak)
            {
                // Both branches set the same maximum, and LoadDisplaydB then replaces the range
                // with -40..0.
                sl_ani.Maximum = this.MaxRMS;
            }
            else
            { sl_ani.Maximum = this.MaxRMS; }

            // LoadDisplaydB recomputes both margins on the logarithmic scale right after this
            // linear placement.
            double offset = (RMSValue - minRMS) / (MaxRMS - minRMS) * height;
            this.border_RMS.Margin = new Thickness(0, 0, 0, offset);

            offset = (PeakValue - minPeak) / (MaxPeak - minPeak) * height;
            this.border_peak.Margin = new Thickness(0, 0, 0, offset);


            // The animation handler is called directly with null arguments to sync the slider once
            // the height is known.
            LoadDisplaydB();
            this.TextBox_TextChanged(null, null);
        }

        void LoadDisplaydB()
        {
            

            // Worked example with MaxRMS 71: 71/0.775 is about 91.6, so maxdBu is about 39.2.
            maxdBu = Math.Log10(MaxRMS/0.775) * 20;
               
            this.tb_value.Visibility = Visibility.Hidden;
            this.la_dB.Visibility = Visibility.Visible;

            this.sl_ani.Minimum = -40;
            this.sl_ani.Maximum = 0;


            // For V at or below zero the log gives NaN or negative infinity, which is why the
            // label falls back to -40.
            double dBu = Math.Round(Math.Log10(V / 0.775) * 20 - maxdBu, 1);
            if (V > 0)
                this.la_dB.Content = dBu;
            else this.la_dB.Content = -40;

            // Floors the label at -40 dB, the bottom of the slider range.
            if (dBu < -40) { this.la_dB.Content = -40; }
            
            double offset=0;
            offset = (RMSValue - minRMS) / (MaxRMS - minRMS)*height;

            // Volts are taken in dB below MaxRMS, as a fraction of the 40 dB span; non-positive
            // volts sit at the floor, like the bar.
            if (RMSValue <= 0)
            {offset =-1;}
            else
            offset = Math.Log10(RMSValue / MaxRMS) * 20 / 40;

            // The default RMS of 10/71 gives -0.426, so after the shift the margin is
            // 0.574*height.
            if (offset > 0) { offset = 0; }
            else if (offset < -1) { offset = -1; }

            offset = (offset+1)*height;

            this.border_RMS.Margin = new Thickness(0, 0, 0,offset);



            // The same mapping for the peak: 15/89 gives -0.386 and a margin of 0.614*height.
            if (PeakValue <= 0)
            { offset = -1; }
            else
                offset = Math.Log10(PeakValue / MaxPeak) * 20 / 40;

            if (offset > 0) { offset = 0; }
            else if (offset < -1) { offset = -1; }
            
            offset = (offset + 1) * height;
            
            this.border_peak.Margin = new Thickness(0, 0, 0, offset);

        }


        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the update until Loaded has stored a nonzero height.
            if (height == 0)
            {
                return;

            }

            // SnapshotAndReplace starts each 0.12 s animation from the current animated value;
            // HoldEnd keeps the slider at the target afterwards.
            DoubleAnimation Dui = new DoubleAnimation();
            Dui.Duration = new Duration(TimeSpan.FromSeconds(0.12));
            Dui.FillBehavior = FillBehavior.HoldEnd;
            
         
                // Clamped to -40..0 to match the slider range. V at or below zero skips the log
                // and stays at -40.
                double dBu = -40;
                if(V>0)
                    dBu=Math.Round(Math.Log10(V/0.775)*20 - maxdBu,1);
                if (dBu > 0)
                    dBu = 0;
                if (dBu < -40)
                    dBu = -40;
                this.la_dB.Content = dBu;
                Dui.To = dBu;
            

            sl_ani.BeginAnimation(RangeBase.ValueProperty, Dui, HandoffBehavior.SnapshotAndReplace);
        }


        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // Non-positive values go to the floor; other values use the logarithmic 40 dB mapping
            // that LoadDisplaydB uses.
            double offset = (RMSValue - minRMS) / (MaxRMS - minRMS) * height;

            if (RMSValue <= 0)
            { offset = -1; }
            else
                offset = Math.Log10(RMSValue / MaxRMS) * 20 / 40;

            if (offset > 0) { offset = 0; }
            else if (offset < -1) { offset = -1; }

            offset = (offset + 1) * height;

            this.border_RMS.Margin = new Thickness(0, 0, 0, offset);
        }

        private void TextBox_TextChanged_2(object sender, TextChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // The peak counterpart, with MaxPeak as the reference. The IsLoaded guard avoids
            // positioning the marker while the height is still zero.
            double offset = (PeakValue - minPeak) / (MaxPeak - minPeak) * height;

            if (PeakValue <= 0)
            { offset = -1; }
            else
                offset = Math.Log10(PeakValue / MaxPeak) * 20 / 40;

            if (offset > 0) { offset = 0; }
            else if (offset < -1) { offset = -1; }

            offset = (offset + 1) * height;

            this.border_peak.Margin = new Thickness(0, 0, 0, offset);
        }

        public double PeakValue
        {
            set 
            {
                this.SetValue(PeakValueProperty,value);
            }
            get 
            {
                return (double)this.GetValue(PeakValueProperty);
            }
        }



        public double RMSValue
        {
            set 
            {
                this.SetValue(RMSValueProperty, value);

            }
            get
            {
                return (double)this.GetValue(RMSValueProperty);
            }
        }

        public double MaxRMS
        {
            get { return (double)this.GetValue(MaxRMSProperty); }
            set { this.SetValue(MaxRMSProperty,value); }
        }

        public double MaxPeak
        {
            get { return (double)this.GetValue(MaxPeakProperty); }
            set { this.SetValue(MaxPeakProperty,value); }
        }

        public bool peak_Bypass
        {
            get { return (bool)this.GetValue(peak_BypassProperty); }
            set { this.SetValue(peak_BypassProperty, value); }
        }

        public bool RMS_Bypass
        {
            get { return (bool)this.GetValue(RMS_BypassProperty); }
            set { this.SetValue(RMS_BypassProperty, value); }
        }

        /// <summary>
        /// The wrappers only forward to the dependency properties; bindings bypass these setters.
        /// </summary>
        public double V
        {
            set
            {
                this.SetValue(VProperty, value);
            }
            get
            {
                return (double)this.GetValue(VProperty);
            }
        }


        /// <summary>
        /// Writing the old value back re-enters this callback with a number, so the recursion stops
        /// after one step.
        /// </summary>
        static void ValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

            double newV = double.Parse(e.NewValue.ToString());


            if (double.IsNaN(newV))
            {
                double oldV=double.Parse(e.OldValue.ToString());

                  // The property name picks which property to restore; the return skips the peak
                  // check.
                  if(e.Property.Name=="RMSValue"){
                      obj.SetValue(LimiterLevel_XC44.RMSValueProperty, oldV); return;

                  }
                  if (e.Property.Name == "PeakValue")
                  {
                      obj.SetValue(LimiterLevel_XC44.PeakValueProperty, oldV); 

                  }

                }
            }




        }
}
