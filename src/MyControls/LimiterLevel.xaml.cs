/*
 * Drives a vertical level meter: a slider (sl_ani) animated toward the live value V, plus two
 * markers (border_RMS and border_peak) placed by their bottom margins from RMSValue and PeakValue.
 * Loaded records the slider's rendered height, sets the slider range and places both markers.
 * Until Loaded has run the height stays zero and the animation handler does nothing. When
 * IsDisplaydB is set before loading, the slider uses a -40..0 range, the readout shows decibels
 * relative to MaxRMS, and the markers move on a logarithmic 40 dB span instead of the linear
 * min..max span.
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
    /// LimiterLevel.xaml 的交互逻辑
    /// </summary>
    public partial class LimiterLevel : UserControl
    {
        /// <summary>
        /// PeakValue and RMSValue share ValuePropertyChanged, which rejects NaN by restoring the
        /// previous value. Their defaults are 15 and 10.
        /// </summary>
        public static readonly DependencyProperty PeakValueProperty =
            DependencyProperty.Register("PeakValue", typeof(double), typeof(LimiterLevel),
            new PropertyMetadata(15.0, new PropertyChangedCallback(ValuePropertyChanged)));

        public static readonly DependencyProperty RMSValueProperty =
            DependencyProperty.Register("RMSValue", typeof(double), typeof(LimiterLevel),
            new PropertyMetadata(10.0,new PropertyChangedCallback(ValuePropertyChanged)));

        /// <summary>
        /// Full-scale values have no change callback, so the layout code reads them only when
        /// Loaded or one of the handlers runs.
        /// </summary>
        public static readonly DependencyProperty MaxRMSProperty =
            DependencyProperty.Register("MaxRMS", typeof(double), typeof(LimiterLevel),
            new UIPropertyMetadata(71.0));

        public static readonly DependencyProperty MaxPeakProperty =
            DependencyProperty.Register("MaxPeak", typeof(double), typeof(LimiterLevel),
            new UIPropertyMetadata(89.0));

        public static readonly DependencyProperty peak_BypassProperty =
            DependencyProperty.Register("peak_Bypass", typeof(bool), typeof(LimiterLevel),
            new PropertyMetadata(false));

        public static readonly DependencyProperty RMS_BypassProperty =
            DependencyProperty.Register("RMS_Bypass", typeof(bool), typeof(LimiterLevel),
            new PropertyMetadata(false));

        /// <summary>
        /// Rendered slider height in pixels, captured in Loaded; zero means the control has not
        /// loaded yet. Every marker offset is a fraction of this height.
        /// </summary>
        double height = 0;
        /// <summary>
        /// minPeak and minRMS are the bottoms of the linear marker scales. In dB mode, maxdB is
        /// replaced by 20*log10(MaxRMS), which is about 37.03 for the default of 71.
        /// </summary>
        double minPeak = 14.1, minRMS = 10, maxdB = 38;
        bool isOnlyPeak = false;


        /// <summary>
        /// A plain field rather than a dependency property, read only in Loaded and the handlers,
        /// so it must be set before the control loads to take effect.
        /// </summary>
        public bool IsDisplaydB = false;

        /// <summary>
        /// Default -1 makes dB mode start at the -40 floor, because values of V at or below zero
        /// read as -40.
        /// </summary>
        public static readonly DependencyProperty VProperty = DependencyProperty.Register
            ("V", typeof(double), typeof(LimiterLevel), new UIPropertyMetadata(-1.0));
            



        /// <summary>
        /// Formats V for the single-peak view: 10 becomes 10*1.414=14.14, rounded to 14.1, then
        /// "Vp" is appended. The conversion is one-way and ConvertBack throws.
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



        public LimiterLevel()
        {
            InitializeComponent();
            this.DataContext = this;
        }



        /// <summary>
        /// Only stores the new scale bottoms; the markers move the next time Loaded or a marker
        /// handler runs.
        /// </summary>
        public void setMinNum(double min_Peak, double min_RMS)
        {
            minRMS = min_RMS; minPeak = min_Peak;
        }

        /// <summary>
        /// Collapses the meter to one narrow bar, hiding the peak marker and the RMS text box, and
        /// shows V through the Vp converter in tb_value.
        /// </summary>
        public void setOnlyPeakLimiterView()
        {

            this.border_peak.Visibility = Visibility.Hidden;
            this.tb_RMS.Visibility = Visibility.Hidden;
            this.border_RMS.Width = 20;
            this.gds.Width = 60;

            this.tb_value.FontSize = 12;
            this.tb_value.Height = 19;

            // A one-way binding from V, so typing into tb_value never writes back to V.
            Binding Bd = new Binding("V");
            Bd.Source = this;
            Bd.Mode = BindingMode.OneWay;
            Bd.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            Bd.Converter = new fromat_VtoVpString();
            this.tb_value.SetBinding(TextBox.TextProperty, Bd);

            // Loaded reads this flag to pick the lower slider maximum, so this method must run
            // before the control loads.
            isOnlyPeak = true;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight is only valid after layout, which is why all positioning starts here
            // and not in the constructor.
            height = this.sl_ani.ActualHeight;

            if (isOnlyPeak)
            {
                // In the single-peak view, the default maximum becomes 71/1.414, or about 50.2.
                sl_ani.Maximum = this.MaxRMS / 1.414;
            }
            else
            { sl_ani.Maximum = this.MaxRMS; }

            // Linear placement: the defaults give (10-10)/(71-10)=0, so the RMS marker sits at the
            // bottom, and the peak gives (15-14.1)/(89-14.1), about 0.012 of the height. Values
            // outside min..max are not clamped on this path.
            double offset = (RMSValue - minRMS) / (MaxRMS - minRMS) * height;
            this.border_RMS.Margin = new Thickness(0, 0, 0, offset);

            offset = (PeakValue - minPeak) / (MaxPeak - minPeak) * height;
            this.border_peak.Margin = new Thickness(0, 0, 0, offset);


            // Runs after the linear placement so that dB mode can overwrite the margins and the
            // slider range. The animation handler is then called directly with null arguments to
            // sync the slider to the current V.
            LoadDisplaydB();
            this.TextBox_TextChanged(null, null);
        }

        void LoadDisplaydB()
        {
            if (!IsDisplaydB) { return; }

            // The readout is 20*log10(V) minus this value, so V equal to MaxRMS reads 0 and V
            // equal to MaxRMS/10 reads -20.
            maxdB = Math.Log10(MaxRMS) * 20;
               
            this.tb_value.Visibility = Visibility.Hidden;
            this.la_dB.Visibility = Visibility.Visible;

            this.sl_ani.Minimum = -40;
            this.sl_ani.Maximum = 0;

            // Log is undefined at or below zero, so such values show the -40 floor.
            if(V>0)
                this.la_dB.Content = Math.Round(Math.Log10(V)*20 - maxdB,1);
            else this.la_dB.Content = -40;

            
            double offset=0;
            // The ratio to full scale becomes dB divided by 40, is clamped to -1..0, then is
            // shifted to 0..1 of the height. The default 10/71 gives -17.0 dB, then -0.426, then a
            // margin of 0.574*height. A zero ratio gives negative infinity, which clamps to the
            // bottom.
            offset = (RMSValue / MaxRMS);

            offset = Math.Log10(offset)*20/40;
           
            if (offset > 0) { offset = 0; }
            else if (offset < -1) { offset = -1; }


            this.border_RMS.Margin = new Thickness(0, 0, 0,(offset + 1) * height);
            // The same mapping for the peak: 15/89 gives -15.5 dB, then -0.386, then a margin of
            // 0.614*height.
            offset = (PeakValue / MaxPeak);
           
            offset = Math.Log10(offset)*20/40;

            if (offset > 0) { offset = 0; }
            else if (offset < -1) { offset = -1; }

            
            this.border_peak.Margin = new Thickness(0, 0, 0, (offset + 1) * height);

        }


        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The height is zero until Loaded has measured the slider, so nothing is animated
            // before layout.
            if (height == 0)
            {
                return;

            }

            // A 0.12 s animation holds its end value. SnapshotAndReplace starts each new animation
            // from the slider's current animated value, so rapid updates continue smoothly instead
            // of jumping.
            DoubleAnimation Dui = new DoubleAnimation();
            Dui.Duration = new Duration(TimeSpan.FromSeconds(0.12));
            Dui.FillBehavior = FillBehavior.HoldEnd;
            
            if (!IsDisplaydB)
                Dui.To = V;
            else
            {
                // dB is capped at 0 from above; V at or below zero gives -40.
                double dB = -40;
                if(V>0)
                    dB=Math.Round(Math.Log10(V)*20 - maxdB,1);
                if (dB > 0)
                    dB = 0;
                this.la_dB.Content = dB;
                Dui.To = dB;
            }

            sl_ani.BeginAnimation(RangeBase.ValueProperty, Dui, HandoffBehavior.SnapshotAndReplace);
        }


        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // Recomputes the RMS marker with the same linear or dB mapping that Loaded uses. The
            // IsLoaded guard avoids placing the marker while the height is still zero.
            double offset = (RMSValue - minRMS) / (MaxRMS - minRMS) * height;
            if (IsDisplaydB)
            {
                offset = Math.Log10(RMSValue / MaxRMS) * 20 / 40;

                if (offset > 0) { offset = 0; }
                else if (offset < -1) { offset = -1; }

                offset = (offset + 1) * height;
            }

            this.border_RMS.Margin = new Thickness(0, 0, 0, offset);
        }

        private void TextBox_TextChanged_2(object sender, TextChangedEventArgs e)
        {
            if (!this.IsLoaded)
            {
                return;
            }

            // The peak counterpart of the RMS marker update, using minPeak and MaxPeak.
            double offset = (PeakValue - minPeak) / (MaxPeak - minPeak) * height;
            if (IsDisplaydB)
            {
                offset = Math.Log10(PeakValue / MaxPeak) * 20 / 40;

                if (offset > 0) { offset = 0; }
                else if (offset < -1) { offset = -1; }

                offset = (offset + 1) * height;
            }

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
        /// The wrappers only forward to the dependency properties. Bindings and styles bypass these
        /// setters, so any logic belongs in the callbacks.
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
        /// Values are round-tripped through ToString and double.Parse. Writing the old value back
        /// re-enters this callback with a number, so the recursion ends after one step.
        /// </summary>
        static void ValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

            double newV = double.Parse(e.NewValue.ToString());


            if (double.IsNaN(newV))
            {
                double oldV=double.Parse(e.OldValue.ToString());

                  // The property name selects which property to restore; the return skips the peak
                  // check.
                  if(e.Property.Name=="RMSValue"){
                      obj.SetValue(LimiterLevel.RMSValueProperty, oldV); return;

                  }
                  if (e.Property.Name == "PeakValue")
                  {
                      obj.SetValue(LimiterLevel.PeakValueProperty, oldV); 

                  }

                }
            }




        }
}
