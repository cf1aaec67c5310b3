/*
 * A WPF output meter that animates the sl_ani slider to the level of V in decibels, measured
 * relative to maxdB, and lets the bar fall more slowly than it rises. When Uesr.IsFlow("M") holds,
 * the constructor, setMaxV and startAnimation all switch together to a conversion that divides by
 * 0.775, a -72 floor and an alternate slider style; otherwise the floor is -40. isXC44 and
 * setOnlySignalBar collapse the mute, A, T and state elements around the bar, and setNoneA and
 * setNoneT replace bound labels with placeholders. A click on the custom name is re-raised as a
 * bubbling routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.TextFormatting;
using System.Windows.Controls.Primitives;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// OutSignalView.xaml 的交互逻辑
    /// </summary>
    public partial class OutSignalView : UserControl
    {
        /// <summary>
        /// Top of the meter scale, which startAnimation subtracts from each level so that a V
        /// matching it lands at 0. It stays 40 until setMaxV runs.
        /// </summary>
        double maxdB = 40;
        public OutSignalView()
        {
            InitializeComponent();
            this.DataContext = this;

            // Under the 'M' flow the slider minimum is -72, matching the value startAnimation
            // targets for V of 0 or less, and the alternate style is loaded; FindResource throws
            // if that style is missing.
            if (Uesr.IsFlow("M"))
            {
                sl_ani.Minimum = -72;
                sl_ani.Style = (Style)this.FindResource("SliderStyle_SignalXC44");
            }
               
        }
        //绑定判断是否为xc44
        public static readonly DependencyProperty isXC44Property =
            DependencyProperty.Register("isXC44", typeof(bool), typeof(OutSignalView), new UIPropertyMetadata(false, ISXC44PropertyChanged));
        /// <summary>
        /// Turning it on collapses the mute, A, T and state elements; turning it off makes all of
        /// them visible, which also undoes an earlier setOnlySignalBar.
        /// </summary>
        public bool isXC44
        {
            get
            {
                return (bool)GetValue(isXC44Property);
            }
            set
            {
                SetValue(isXC44Property, value);
            }
        }
        //绑定isMute
        public static readonly DependencyProperty isMuteProperty =
          DependencyProperty.Register("isMute", typeof(bool), typeof(OutSignalView), new UIPropertyMetadata(false));
        public bool isMute
        {
            get
            {
                return (bool)GetValue(isMuteProperty);
            }
            set
            {
                SetValue(isMuteProperty, value);
            }
        }

        //绑定MuteEnabled
        public static readonly DependencyProperty MuteEnabledProperty =
          DependencyProperty.Register("MuteEnabled", typeof(bool), typeof(OutSignalView), new UIPropertyMetadata(true));
        public bool MuteEnabled
        {
            get
            {
                return (bool)GetValue(MuteEnabledProperty);
            }
            set
            {
                SetValue(MuteEnabledProperty, value);
            }
        }


        //绑定V
        public static readonly DependencyProperty VProperty =
            DependencyProperty.Register("V", typeof(double), typeof(OutSignalView), new UIPropertyMetadata(0.0, VPropertyChanged));
        /// <summary>
        /// Each change restarts the meter animation through VPropertyChanged; the value itself is
        /// not clamped.
        /// </summary>
        public double V
        {
            get
            {
                return (double)GetValue(VProperty);
            }
            set
            {
                SetValue(VProperty, value);
            }
        }
        //绑定A
        public static readonly DependencyProperty AProperty =
          DependencyProperty.Register("A", typeof(double), typeof(OutSignalView), new UIPropertyMetadata(0.0));
        public double A
        {
            get
            {
                return (double)GetValue(AProperty);
            }
            set
            {
                SetValue(AProperty, value);
            }
        }
        //绑定T
        public static readonly DependencyProperty TProperty =
          DependencyProperty.Register("T", typeof(double), typeof(OutSignalView), new UIPropertyMetadata(0.0));
        public double T
        {
            get
            {
                return (double)GetValue(TProperty);
            }
            set
            {
                SetValue(TProperty, value);
            }
        }
        //绑定State
        public static readonly DependencyProperty StateProperty =
          DependencyProperty.Register("State", typeof(int), typeof(OutSignalView), new UIPropertyMetadata(0));
        public int State
        {
            get
            {
                return (int)GetValue(StateProperty);
            }
            set
            {
                SetValue(StateProperty, value);
            }
        }
        //绑定OutName
        public static readonly DependencyProperty OutNameProperty =
         DependencyProperty.Register("OutName", typeof(string), typeof(OutSignalView), new UIPropertyMetadata("Output"));
        public string OutName
        {
            get
            {
                return (string)GetValue(OutNameProperty);
            }
            set
            {
                SetValue(OutNameProperty, value);
            }
        }

        //绑定自定义名称（是否显示看IsCustomNameVis）
        public static readonly DependencyProperty CustomNameProperty =
          DependencyProperty.Register("CustomName", typeof(string), typeof(OutSignalView), new UIPropertyMetadata(""));
        public string CustomName
        {
            get
            {
                return (string)GetValue(CustomNameProperty);
            }
            set
            {
                SetValue(CustomNameProperty, value);
            }
        }

        public static readonly RoutedEvent CustomNameMouseLeftDownEvent =
          EventManager.RegisterRoutedEvent("CustomNameMouseLeftDown", RoutingStrategy.Bubble,
          typeof(RoutedEventHandler), typeof(OutSignalView));
        public event RoutedEventHandler CustomNameMouseLeftDown
        {
            add
            {
                AddHandler(CustomNameMouseLeftDownEvent, value);
            }
            remove
            {
                RemoveHandler(CustomNameMouseLeftDownEvent, value);
            }

        }

        private void Raise_CustomNameMouseLeftDownEvent(object Soure)
        {
            RoutedEventArgs EventArg = new RoutedEventArgs(CustomNameMouseLeftDownEvent, Soure);
            RaiseEvent(EventArg);
        }
        /// <summary>
        /// Converts a maximum voltage into the offset used by startAnimation: maxV 100 gives 40 and
        /// maxV 10 gives 20. Under the 'M' flow, maxV is divided by 0.775 first, so 77.5 gives 40.
        /// </summary>
        public void setMaxV(double maxV)
        {
            if(Uesr.IsFlow("M"))
            {
                maxdB = (Math.Log10(maxV / 0.775) * 20);
            }
            else
            {
                maxdB = (Math.Log10(maxV) * 20);
            }
        }
        public void setNoneT()
        {
            // Bindings are cleared first; otherwise a later T update arriving through the binding
            // would overwrite the placeholder.
            BindingOperations.ClearAllBindings(la_T);
            la_T.Content = "---";
        }
        public void setNoneA()
        {
            // Same as setNoneT: the binding is cleared first so later A updates cannot overwrite
            // the placeholder.
            BindingOperations.ClearAllBindings(la_A);
            la_A.Content = "---";
        }
        public void setOnlySignalBar()
        {
            // Collapses the state border, A, T and the mute check box but leaves border_mute
            // visible, unlike the isXC44 path.
            boder_state.Visibility = Visibility.Collapsed;
            la_A.Visibility = Visibility.Collapsed;
            la_T.Visibility = Visibility.Collapsed;
            cb_mute.Visibility = Visibility.Collapsed;
        }
        private void startAnimation()
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.12));
            // HoldEnd keeps the bar at the target after the animation finishes instead of
            // returning to the slider's base Value.
            animation.FillBehavior = FillBehavior.HoldEnd;
            if (Uesr.IsFlow("M"))
            { 
                // Example with maxdB 40: V 10 gives 20 - 40 = -20 and V 100 gives 0. A V of 0 or
                // less goes straight to the floor, which avoids taking the log of zero.
                if (V> 0)
                    animation.To = Math.Log10(V / 0.775) * 20-maxdB ;
                else
                    animation.To = -72;
            }
            else//通用
            {
                if (V > 0)
                    animation.To = Math.Log10(V) * 20 - maxdB;
                else
                    animation.To = -40;
            }
            // Reading sl_ani.Value returns the current animated value. When the new target is
            // below where the bar is now, the move takes 0.3 s instead of 0.12 s, so the meter
            // falls more slowly than it rises.
            if (sl_ani.Value > animation.To & animation.To != null)
            {

                animation.Duration = new Duration(TimeSpan.FromSeconds(0.3));
            }
            // SnapshotAndReplace starts the new animation from the bar's current animated
            // position, so frequent V updates move it smoothly instead of making it jump.
            sl_ani.BeginAnimation(Slider.ValueProperty, animation, HandoffBehavior.SnapshotAndReplace);
        }
        private static void ISXC44PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            OutSignalView control = obj as OutSignalView;
            if (control.isXC44)
            {
                control.border_mute.Visibility = Visibility.Collapsed;
                control.cb_mute.Visibility = Visibility.Collapsed;

                control.la_A.Visibility = Visibility.Collapsed;
                control.la_T.Visibility = Visibility.Collapsed;
                control.boder_state.Visibility = Visibility.Collapsed;
            }
            else
            {
                control.border_mute.Visibility = Visibility.Visible;
                control.cb_mute.Visibility = Visibility.Visible;
                control.la_A.Visibility = Visibility.Visible;
                control.la_T.Visibility = Visibility.Visible;
                control.boder_state.Visibility = Visibility.Visible;
            }
        }
        private static void VPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            OutSignalView control = obj as OutSignalView;
            control.startAnimation();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
        public void setHitTestVisible(bool b)
        {
            // Only the mute check box stops taking mouse input, while the whole view is dimmed to
            // 0.6 when b is false.
            cb_mute.IsHitTestVisible = b;
            if (b)
                Opacity = 1.0;
            else
                Opacity = 0.6;
        }

        private void CustomName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Raise_CustomNameMouseLeftDownEvent(this);
        }
    }
}
