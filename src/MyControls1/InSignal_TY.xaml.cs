/*
 * Shows an input level on the slider sl_ani as an animated meter, and dims a clip indicator by
 * State. Each V change calls startAnimation, which asks getAnimationValue for a decibel target.
 * setSignalEnable fades the meter, clip label and title, and sets isSignalEnable. While that flag
 * is false, the target is held at the floor. A click on the custom name is re-raised as the
 * bubbling CustomNameMouseLeftDown routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// InSignal_TY.xaml 的交互逻辑
    /// </summary>
    public partial class InSignal_TY : UserControl
    {
        /// <summary>
        /// Read by getAnimationValue on each animation; false pins the target at -40.
        /// </summary>
        bool isSignalEnable = true;

        private double maxdB;
        public InSignal_TY()
        {
            InitializeComponent();
            // Lets the XAML bind directly to this control's own dependency properties.
            this.DataContext = this;
        }





        public static readonly DependencyProperty VProperty =
           DependencyProperty.Register("V", typeof(Double), typeof(InSignal_TY), new UIPropertyMetadata(0.0, VPropertyChanged));

        /// <summary>
        /// The -1 default shows State as unset; since the callback runs only on a change, the clip
        /// opacity keeps its XAML value until State is first set.
        /// </summary>
        public static readonly DependencyProperty StateProperty =
DependencyProperty.Register("State", typeof(int), typeof(InSignal_TY), new UIPropertyMetadata(-1, StatePropertyChanged));
        public static readonly DependencyProperty InNameProperty =
  DependencyProperty.Register("InName", typeof(String), typeof(InSignal_TY), new UIPropertyMetadata("Input"));
        public static readonly DependencyProperty CustomNameProperty =
  DependencyProperty.Register("CustomName", typeof(String), typeof(InSignal_TY), new UIPropertyMetadata(""));

        /// <summary>
        /// Raised with the control as source and bubbles, so a container can tell which input was
        /// clicked.
        /// </summary>
        public static readonly RoutedEvent CustomNameMouseLeftDownEvent = EventManager.RegisterRoutedEvent("CustomNameMouseLeftDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InSignal_TY));

        public Double V
        {
            get { return (Double)GetValue(VProperty); }
            set { SetValue(VProperty, value); }
        }

        public int State
        {
            get { return (int)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }
        public String InName
        {
            get { return (String)GetValue(InNameProperty); }
            set { SetValue(InNameProperty, value); }
        }
        public String CustomName
        {
            get { return (String)GetValue(CustomNameProperty); }
            set { SetValue(CustomNameProperty, value); }
        }

        public event RoutedEventHandler CustomNameMouseLeftDown
        {
            add { AddHandler(CustomNameMouseLeftDownEvent, value); }
            remove { RemoveHandler(CustomNameMouseLeftDownEvent, value); }
        }

        void Raise_CustomNameMouseLeftDownEvent(Object Soure)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(InSignal_TY.CustomNameMouseLeftDownEvent, Soure);
            this.RaiseEvent(newEventArgs);
        }

        static void VPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            InSignal_TY lvm = obj as InSignal_TY;

            lvm.startAnimation();
        }

        static void StatePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            InSignal_TY lvm = obj as InSignal_TY;
            lvm.setState();
        }


        void startAnimation()
        {
            DoubleAnimation animation = new DoubleAnimation();
            // The short duration with HoldEnd makes the slider glide to the new level and stay
            // there.
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.12));
            animation.FillBehavior = FillBehavior.HoldEnd;
            animation.To = getAnimationValue();

            // SnapshotAndReplace continues from the present animated value, so rapid V updates do
            // not snap back first.
            sl_ani.BeginAnimation(Slider.ValueProperty, animation, HandoffBehavior.SnapshotAndReplace);
        }
        /// <summary>
        /// When enabled and V &gt; 0 the target is 20·log10(V) + maxdB, so V = 0.01 with maxdB = 0
        /// gives -40. Otherwise it is the -40 floor.
        /// </summary>
        double getAnimationValue()
        {
            if (isSignalEnable)
            {
                if (V > 0)
                {
                    // V = 1 gives 0 + maxdB, and each tenfold drop in V lowers the target by 20.
                    return Math.Log10(V) * 20 + maxdB;

                }
                else
                {
                    return -40;
                }
            }
            else
            {
                return -40;
            }

        }

        /// <summary>
        /// Passes this control rather than the clicked element as source of the routed event.
        /// </summary>
        private void CustomName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Raise_CustomNameMouseLeftDownEvent(this);
        }

        void setState()
        {
            // Only State 0 shows the clip marker fully; any other value, including the -1 default,
            // leaves it at 0.1.
            if (State == 0)
            {
                SCB_Clip.Opacity = 1d;
            }
            else
            {
                SCB_Clip.Opacity = 0.1;
            }
        }

        public void setSignalEnable(bool b)
        {
            // Disabling fades the three elements to 0.3 opacity; enabling restores full opacity.
            if (!b)
            {
                sl_ani.Opacity = 0.3;
                la_clip.Opacity = 0.3;
                tb_title.Opacity = 0.3;

            }
            else
            {
                sl_ani.Opacity = 1;
                la_clip.Opacity = 1;
                tb_title.Opacity = 1;
            }
            // The flag takes effect only at the next V change, since no animation is started here;
            // the meter stays where it is until then.
            isSignalEnable = b;
        }
    }
}
