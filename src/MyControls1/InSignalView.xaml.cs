/*
 * Shows an input signal level on the slider sl_ani as a meter, moving it with a short animation
 * whenever the level V or the gain Volume changes. Both property callbacks end in startAnimation,
 * which asks getAnimationValue for the target. getAnimationValue turns V into decibels, adding
 * maxdB. setFixedGain keeps maxdB as Volume clamped at zero. A click on the custom name is passed
 * on as the bubbling CustomNameMouseLeftDown routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// InSignalView.xaml 的交互逻辑
    /// </summary>
    public partial class InSignalView : UserControl
    {
        bool isFixedGain = true;

        /// <summary>
        /// Gain offset in dB added to the level outside the "M" branch; setFixedGain keeps it at
        /// Volume or 0, whichever is larger.
        /// </summary>
        private double maxdB;
        public InSignalView()
        {
            InitializeComponent();
            // Makes the XAML bindings resolve against this control's own dependency properties.
            this.DataContext = this;

            // The same Uesr.IsFlow("M") check also picks the formula in getAnimationValue.
            if (Uesr.IsFlow("M"))
            {
                sl_ani.Minimum = -40;
            }
        }





        /// <summary>
        /// Every change of V restarts the meter animation through VPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty VProperty =
           DependencyProperty.Register("V", typeof(Double), typeof(InSignalView), new UIPropertyMetadata(0.0, VPropertyChanged));

        /// <summary>
        /// Changes to Volume only move the meter when they change the clamped maxdB.
        /// </summary>
        public static readonly DependencyProperty VolumeProperty =
          DependencyProperty.Register("Volume", typeof(Double), typeof(InSignalView), new UIPropertyMetadata(0.0, VolPropertyChanged));
        public static readonly DependencyProperty StateProperty =
  DependencyProperty.Register("State", typeof(int), typeof(InSignalView), new UIPropertyMetadata(-1));      
        public static readonly DependencyProperty InNameProperty =
  DependencyProperty.Register("InName", typeof(String), typeof(InSignalView), new UIPropertyMetadata("Input"));
        public static readonly DependencyProperty CustomNameProperty =
  DependencyProperty.Register("CustomName", typeof(String), typeof(InSignalView), new UIPropertyMetadata(""));

        /// <summary>
        /// Bubbles up the element tree, so a parent can handle it for any instance it contains.
        /// </summary>
        public static readonly RoutedEvent CustomNameMouseLeftDownEvent = EventManager.RegisterRoutedEvent("CustomNameMouseLeftDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InSignalView));

        public Double V
        {
            get { return (Double)GetValue(VProperty); }
            set { SetValue(VProperty, value); }
        }
        public Double Volume
        {
            get { return (Double)GetValue(VolumeProperty); }
            set { SetValue(VolumeProperty, value); }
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
            RoutedEventArgs newEventArgs = new RoutedEventArgs(InSignalView.CustomNameMouseLeftDownEvent, Soure);
            this.RaiseEvent(newEventArgs);
        }

        void setFixedGain()
        {
            // The old value is kept so an animation starts only when the clamped gain really
            // changes.
            double maxdB0 = maxdB;

            if (Volume > 0)
            {
                maxdB = Volume;
            }
            else
            {
                maxdB = 0;
            }

            // For example, Volume going from -5 to -2 leaves maxdB at 0, so nothing is animated.
            if (maxdB0 != maxdB)
            {
                startAnimation();
            }
        }

        void startAnimation()
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.12));
            // HoldEnd keeps the slider at the target after 0.12 s, so the shown value is the
            // animated one, not the slider's base Value.
            animation.FillBehavior = FillBehavior.HoldEnd;
            animation.To = getAnimationValue();

            // SnapshotAndReplace starts from the current animated position, so quick successive
            // updates glide on instead of jumping back.
            sl_ani.BeginAnimation(Slider.ValueProperty, animation, HandoffBehavior.SnapshotAndReplace);
        }
        double getAnimationValue()
        {
            if (Uesr.IsFlow("M"))
            {
                if (V > 0)
                {
                    // The two log terms reduce to 20·log10(V): V = 0.5 gives about -6.02, and
                    // maxdB is not added here.
                    return Math.Log10(V / 0.775) * 20 - Math.Log10(1 / 0.775) * 20;
                }
                else
                {
                    // Zero or negative V has no logarithm, so a fixed floor is returned.
                    return -42;
                }
            }
            else
            {
                if (V > 0)
                {
                    // For example, V = 0.1 with maxdB = 6 gives -20 + 6 = -14.
                    return Math.Log10(V) * 20 + maxdB;

                }
                else
                {
                    // Zero or negative V goes to the floor value instead of taking a logarithm.
                    return -40;
                }
            }
        }

        static void VPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            InSignalView lvm = obj as InSignalView;
            lvm.startAnimation();
        }

        static void VolPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            InSignalView lvm = obj as InSignalView;
            lvm.setFixedGain();
        }



        /// <summary>
        /// The control itself is passed as source, so handlers see this view and not the inner
        /// element that was clicked.
        /// </summary>
        private void CustomName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Raise_CustomNameMouseLeftDownEvent(this);
        }
    }
}
