/*
 * A WPF volume control for one input channel, in which a slider and a click-to-edit text box set
 * the level held in Value. From that level, gain, SEN and SEN1 are derived and announced through
 * the GainSEN_Set routed event. Changes to CPCR or Bridge recompute those values through one
 * shared change callback, and a Bridge change also blocks mouse input and raises BridgeChange.
 * SignalType decides which of the la_SEN and la_SEN1 labels show a bound number and which show
 * '---'. After setFixedGain sets its flag, gain stays at QuanJu.Basic1.MaxGain and later
 * recalculations only re-raise GainSEN_Set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Speech.Synthesis;
using System.Speech.Synthesis.TtsEngine;


namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// MainVolTY.xaml 的交互逻辑
    /// </summary>
    public partial class MainVolTY : UserControl
    {
        /// <summary>
        /// Set by setFixedGain. While it is true, setGain_SEN skips the CPCR-based calculation and
        /// keeps gain and SEN as setFixedGain left them, but still raises GainSEN_Set.
        /// </summary>
        private bool isFixedGain;//标记是否为固定增益，请使用setFixedGain()
        #region 以下控件
        public MainVolTY()
        {
            InitializeComponent();

            // Makes the control its own DataContext, so bindings in its XAML that name no source
            // resolve against the dependency properties declared below.
            this.DataContext = this;
        }

        //绑定最大值
        public static readonly DependencyProperty MaxProperty =
          DependencyProperty.Register("Max", typeof(double), typeof(MainVolTY), new UIPropertyMetadata(18.0));
        /// <summary>
        /// Upper limit, default 18, applied when a typed value is committed in text_LostFocus; the
        /// slider's own range is not set in this file.
        /// </summary>
        public double  Max
        {
            get
            {
                return (double)GetValue(MaxProperty);
            }
            set
            {
                SetValue(MaxProperty, value);
            }
        }

        //绑定值
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value", typeof(double), typeof(MainVolTY), new UIPropertyMetadata(0.0));
        /// <summary>
        /// The level that the slider and the text box edit. It has no change callback, so setting
        /// it does not by itself recompute gain and SEN; that happens only when setGain_SEN is
        /// reached from TextBox_TextChanged_1 or MyPropertyChanged.
        /// </summary>
        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        //绑定gain
        public static readonly DependencyProperty gainProperty =
          DependencyProperty.Register("gain", typeof(double), typeof(MainVolTY), new UIPropertyMetadata(0.0));
        /// <summary>
        /// Written by setGain_SEN (the chosen minimum plus the clamped Value, possibly less 30) and
        /// by setFixedGain (QuanJu.Basic1.MaxGain).
        /// </summary>
        public double gain
        {
            get
            {
                return (double)GetValue(gainProperty);
            }
            set
            {
                SetValue(gainProperty, value);
            }
        }

        //绑定SEN
        public static readonly DependencyProperty SENProperty =
          DependencyProperty.Register("SEN", typeof(double), typeof(MainVolTY), new UIPropertyMetadata(1.0));
        /// <summary>
        /// Defaults to 1 and is reset to 1 by setFixedGain; otherwise setGain_SEN derives it from
        /// Value. It is shown in la_SEN for the Mic type and for any type the switch does not list.
        /// </summary>
        public double SEN
        {
            get
            {
                return (double)GetValue(SENProperty);
            }
            set
            {
                SetValue(SENProperty, value);
            }
        }
        //绑定SEN1
        public static readonly DependencyProperty SEN1Property =
          DependencyProperty.Register("SEN1", typeof(double), typeof(MainVolTY), new UIPropertyMetadata(1.0));
        /// <summary>
        /// Holds the negated Value after negatives are clamped to zero, e.g. Value 6 gives -6. It
        /// is shown in la_SEN1 for the XLR, RCA and Mic types.
        /// </summary>
        public double SEN1
        {
            get
            {
                return (double)GetValue(SEN1Property);
            }
            set
            {
                SetValue(SEN1Property, value);
            }
        }
        //绑定信号类型

        public static readonly DependencyProperty SignalTypeProperty =
         DependencyProperty.Register("SignalType", typeof(int), typeof(MainVolTY), new PropertyMetadata(0, SignalTypePropertyChanged));
        /// <summary>
        /// Its change callback rebinds or blanks la_SEN and la_SEN1. The callback fires only when
        /// the value actually changes, so while the default 0 stays in place the labels keep
        /// whatever content the XAML gives them.
        /// </summary>
        public int SignalType
        {
            get
            {
                return (int)GetValue(SignalTypeProperty);
            }
            set
            {
                SetValue(SignalTypeProperty, value);
            }
        }
        //绑定VolEnabled
        public static readonly DependencyProperty VolEnabledProperty =
          DependencyProperty.Register("VolEnabled", typeof(bool), typeof(MainVolTY), new UIPropertyMetadata(true));
        public bool VolEnabled
        {
            get
            {
                return (bool)GetValue(VolEnabledProperty);
            }
            set
            {
                SetValue(VolEnabledProperty, value);
            }
        }
        //绑定CPCR
        public static readonly DependencyProperty CPCRProperty =
            DependencyProperty.Register("CPCR", typeof(byte), typeof(MainVolTY), new PropertyMetadata((byte)0, MyPropertyChanged));
        /// <summary>
        /// Shares MyPropertyChanged with Bridge, so each change recomputes gain. Value 1 selects a
        /// minimum of 19 and value 2 a minimum of 22 in setGain_SEN; any other value uses
        /// QuanJu.Basic1.MinGain.
        /// </summary>
        public byte CPCR
        {
            get
            {
                return (byte)GetValue(CPCRProperty);
            }
            set
            {
                SetValue(CPCRProperty, value);
            }
        }
            //绑定Bridge
        public static readonly DependencyProperty BridgeProperty =
            DependencyProperty.Register("Bridge", typeof(bool), typeof(MainVolTY), new PropertyMetadata(false, MyPropertyChanged));
        /// <summary>
        /// When true, MyPropertyChanged first recomputes gain, then blocks mouse input on the
        /// volume elements, dims the control and raises BridgeChange.
        /// </summary>
        public bool Bridge
        {
            get
            {
                return (bool)GetValue(BridgeProperty);
            }
            set
            {
                SetValue(BridgeProperty, value);
            }
        }
        //绑定InName
        public static readonly DependencyProperty InNameProperty =
          DependencyProperty.Register("InName", typeof(string), typeof(MainVolTY), new UIPropertyMetadata(""));
        public string InName
        {
            get
            {
                return (string)GetValue(InNameProperty);
            }
            set
            {
                SetValue(InNameProperty, value);
            }
        }

        //绑定是否显示自定义名称
        public static readonly DependencyProperty IsCustomNameVisProperty =
            DependencyProperty.Register("IsCustomNameVis", typeof(bool), typeof(MainVolTY), new PropertyMetadata(false, IsCustomNameVisPropertyChanged));
        /// <summary>
        /// Toggles TB_Custom between Visible and Hidden; Hidden still reserves its layout space, so
        /// the control's size does not change.
        /// </summary>
        public bool IsCustomNameVis
        {
            get
            {
                return (bool)GetValue(IsCustomNameVisProperty);
            }
            set
            {
                SetValue(IsCustomNameVisProperty, value);
            }
        }


        //绑定自定义名称（是否显示看IsCustomNameVis）
        public static readonly DependencyProperty CustomNameProperty =
          DependencyProperty.Register("CustomName", typeof(string), typeof(MainVolTY), new UIPropertyMetadata(""));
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


        /// <summary>
        /// Bubbling, so any ancestor can handle it; the event source is this control, not the
        /// element that was clicked.
        /// </summary>
        public static readonly RoutedEvent CustomNameMouseLeftDownEvent =
          EventManager.RegisterRoutedEvent("CustomNameMouseLeftDown", RoutingStrategy.Bubble,
          typeof(RoutedEventHandler), typeof(MainVolTY));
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
        //桥接改变时发生
        public static readonly RoutedEvent BridgeChangeEvent =
          EventManager.RegisterRoutedEvent("BridgeChange", RoutingStrategy.Bubble,
          typeof(RoutedEventHandler), typeof(MainVolTY));
        /// <summary>
        /// Raised from MyPropertyChanged only after hit testing and opacity already reflect the new
        /// Bridge value.
        /// </summary>
        public event RoutedEventHandler BridgeChange
        {
            add
            {
                AddHandler(BridgeChangeEvent, value);
            }
            remove
            {
                RemoveHandler(BridgeChangeEvent, value);
            }

        }

        private void RaiseBridgeChangeEvent(object Soure)
        {
            RoutedEventArgs EventArg = new RoutedEventArgs(BridgeChangeEvent, Soure);
            RaiseEvent(EventArg);
        }

        //gain和SEN变化时发生
        public static readonly RoutedEvent GainSEN_SetEvent =
          EventManager.RegisterRoutedEvent("GainSEN_Set", RoutingStrategy.Bubble,
          typeof(RoutedEventHandler), typeof(MainVolTY));
        /// <summary>
        /// Raised at the end of both paths of setGain_SEN, including fixed-gain calls that
        /// recompute nothing.
        /// </summary>
        public event RoutedEventHandler GainSEN_Set
        {
            add
            {
                AddHandler(GainSEN_SetEvent, value);
            }
            remove
            {
                RemoveHandler(GainSEN_SetEvent, value);
            }
        }

        private void RaiseGainSEN_SetEvent(object Soure)
        {
            RoutedEventArgs EventArg = new RoutedEventArgs(GainSEN_SetEvent,Soure);
            RaiseEvent(EventArg);
        }
        #endregion
        /// <summary>
        /// 设置增益固定，清楚之前绑定增益
        /// </summary>
        public void setFixedGain()
        {
            isFixedGain = true;
            // The flag is set before gain and SEN are written, so any later setGain_SEN call
            // leaves these two values alone.
            gain = QuanJu.Basic1.MaxGain;
            SEN = 1;
        }

        /// <summary>
        /// 隐藏增益控件，并调用setFixedGain()
        /// </summary>
        public void setHideGain()
        {
            setFixedGain();
            // Replaces whatever la_gain showed with a placeholder; the gain property itself still
            // holds MaxGain.
            la_gain.Content= "---";
        }

        private void slider_value_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            // Above -20 the tick spacing becomes 0.1 and the slider position is copied to Value
            // rounded to one decimal, so 3.14 becomes 3.1. At or below -20, only the tick spacing
            // changes (to 1), and Value is not written here.
            if (slider.Value > -20)//标尺
            {
                Value = Math.Round(slider.Value, 1);
                slider.TickFrequency = 0.1;//0.1
                slider.TickFrequency = 0.1;
            }
            else
            {
                slider.TickFrequency = 1;
                slider.TickFrequency = 1;
            }
            
        }
        private void VOl_MouseWheel(object sender, MouseWheelEventArgs e)//鼠标滚轮
        {
            Slider slider = (sender as Slider);
            double dNumber = 1;
            if (slider.Value > -20)//标尺
                dNumber = 0.1;
            else
                dNumber = 1;
            // One wheel notch reports a Delta of 120, so a notch moves the level by 0.1 above -20
            // and by 1 at or below it. The result is clamped to the slider's Minimum and Maximum
            // before it is applied.
            double dValue = slider.Value + (e.Delta / 120 * dNumber);
            if (dValue < slider.Minimum) dValue = slider.Minimum;
            if (dValue > slider.Maximum) dValue = slider.Maximum;


            slider.Value = dValue;
            // Marking the wheel event handled stops it from bubbling on to an enclosing scrollable
            // container.
            e.Handled = true;
        }
        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            setGain_SEN();
        }
        /// <summary>
        /// 根据信号类型和value计算增益和声压系数
        /// </summary>
        private void setGain_SEN()
        {
            // Raised after gain, SEN and SEN1 are set, so listeners read the new values; with a
            // fixed gain nothing is recalculated and listeners are still notified.
            if (isFixedGain) { RaiseGainSEN_SetEvent(this); return; }
            // Negative levels count as 0, so before the 30 subtraction gain never drops below the
            // chosen minimum, and SEN never exceeds 10^(18/20), about 7.94.
            double v = Value; 
            if (v < 0)
                v = 0;
            double min = QuanJu.Basic1.MinGain;
            switch (CPCR)
            {
                case 1://平衡转不平衡，-6db
                    min = 19;
                    break;
                case 2://平衡有特定gain
                    min = 22;
                    break;
                default:
                    break;
            }
            // Example: Value 6 with CPCR 1 gives gain 19 + 6 = 25, SEN = round(10^((18-6)/20), 2)
            // = 3.98 and SEN1 -6. A Value of 18 gives SEN 1.
            gain = min + v;   //gain值
            SEN = Math.Round(Math.Pow(10, (18 - v) / 20), 2);//声压系数 
            SEN1 = -v;
            //判断两位数的矩阵
            if (QuanJu.Basic1.MaxGain > 45 && CPCR == 0)
                gain -= 30;
            RaiseGainSEN_SetEvent(this);
        }

        private void SignalTypeChanged()
        {
            // None blanks both labels, XLR and RCA show only SEN1, Mic shows both, and any other
            // value shows only SEN. Assigning Content replaces a binding made by an earlier call,
            // and SetBinding replaces an earlier placeholder, so switching types back and forth
            // keeps the labels consistent.
            int signalType = SignalType;
            switch (signalType)
            {
                case (int)QuanJu.myClass.SignalType.None:
                    la_SEN.Content = "---";
                    la_SEN1.Content = "---";
                    break;
                case (int)QuanJu.myClass.SignalType.XLR:
                case (int)QuanJu.myClass.SignalType.RCA:
                    la_SEN.Content = "---";
                    la_SEN1.SetBinding(Label.ContentProperty, new Binding("SEN1") { Source = this });
                    break;
                case (int)QuanJu.myClass.SignalType.Mic:
                    la_SEN.SetBinding(Label.ContentProperty, new Binding("SEN") { Source = this });
                    la_SEN1.SetBinding(Label.ContentProperty, new Binding("SEN1") { Source = this });
                    break;
                default:
                    la_SEN.SetBinding(Label.ContentProperty, new Binding("SEN") { Source = this });
                    la_SEN1.Content = "---";
                    break;
            }
        }

        private void text_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string s = tb.Text;
             s=s.Replace(",",".");//杜绝中文
            // The caret position is saved so it can be put back after Text is rewritten below,
            // which would otherwise move the caret.
            int n = tb.SelectionStart;
            double f = -80;
            // Empty text, 'NaN' and a lone '-' are left as typed so editing can continue; they are
            // resolved when focus is lost in text_LostFocus.
            if (s!=""&s!=null&s !="NaN"&s!="-")
            {
                if (!Double.TryParse(tb.Text, out f))
                {
                    // On a failed parse, the character just before the caret is removed, i.e. the
                    // one just typed; with the caret at 0, the first character is removed instead.
                    if(n>=1)
                    n = n - 1;
                    s = s.Remove(n, 1);
                    //错误检查
                }
                else
                {
                    // dd counts the digits after the decimal point. More than one is rounded to a
                    // single decimal, so '3.14' becomes '3.1'.
                    int dd = f.ToString().Length - f.ToString().IndexOf('.') - 1;
                    if (dd > 1 && f.ToString().IndexOf('.') != -1)
                    {
                        s = f.ToString("f1");
                        f = double.Parse(s);
                        s = f.ToString();
                    }
                }
            }
            // Text longer than 10 characters is replaced by f formatted with one decimal.
            if (s.Length > 10)
            {
                s = f.ToString("f1");
            }
                // Assigning changed text raises TextChanged again; on that pass, text that is
                // already valid with one decimal goes through unchanged.
                tb.Text = s;
            
            tb.SelectionStart = n;
        }

        private void text_KeyDown(object sender, KeyEventArgs e)
        {
            Key k = e.Key;
            if (k.ToString() == "Return")
            {
                // Enter moves focus to the slider, which makes the text box lose focus and so
                // commits the typed value in text_LostFocus.
                slider_value.Focus();
            }
        }

        private void text_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Empty or placeholder text commits -80, the lowest level. Anything else is clamped to
            // [-80, Max], e.g. 25 with the default Max becomes 18.
            if (tb.Text == "" || tb.Text == null||tb.Text=="NaN"||tb.Text=="-")
            {
                Value = -80;
            }
            else
            {
                double z = Double.Parse(tb.Text);
                if (z > Max)
                    z = Max;
                else if (z < -80)
                    z = -80;
                Value = z;
            }
            // Clearing the box and showing bt_vol and tb_vol again undoes what bt_vol_Click hid,
            // which ends the edit.
            tb.Text = "";
            bt_vol.Visibility = Visibility.Visible;
            tb_vol.Visibility = Visibility.Visible;
        }

        private void bt_vol_Click(object sender, RoutedEventArgs e)
        {
            // Starts an edit: the current Value is copied into TB_value and fully selected, so
            // typing replaces it. bt_vol and tb_vol stay collapsed until text_LostFocus restores
            // them.
            TB_value.Text = Value.ToString();
            TB_value.Focus();
            this.TB_value.SelectAll();
            bt_vol.Visibility = Visibility.Collapsed;
            tb_vol.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 设置可响应鼠标与否
        /// </summary>
        /// <param name="b"></param>
        private void setHitTestVisible(bool b)
        {
            // Only mouse hit testing is switched, not IsEnabled, so the elements keep their normal
            // look apart from the 0.6 opacity applied to the whole control.
            slider_value.IsHitTestVisible = b;
            bt_vol.IsHitTestVisible = b;
            tb_vol.IsHitTestVisible = b;
            TB_value.IsHitTestVisible = b;
            if (b)
                Opacity = 1.0;
            else
                Opacity = 0.6;
        }
        /// <summary>
        /// PropertyChanged，主要监听绑定属性被改变
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private static void MyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            MainVolTY control = obj as MainVolTY;
            // Runs for both CPCR and Bridge. Gain is recomputed first, so BridgeChange listeners
            // already see the updated gain values.
            control.setGain_SEN();
            if (e.Property.Name.Equals("Bridge"))
            {
                control.setHitTestVisible(!control.Bridge);
                control.RaiseBridgeChangeEvent(obj);
            }
        }
        private static void SignalTypePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            MainVolTY control = obj as MainVolTY;
            control.SignalTypeChanged();
        }
        private static void IsCustomNameVisPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            MainVolTY control = obj as MainVolTY;
            control.setCustomNameVis();
        }
        private void setCustomNameVis()
        {
            if (IsCustomNameVis)
            {
                TB_Custom.Visibility = Visibility.Visible;
            }
            else
                TB_Custom.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// 禁止增益设置，增益也绑定
        /// </summary>
        public void banSetVol()
        {
            // Disables slider_value, bt_vol and tb_vol. TB_value and the dependency properties are
            // untouched, so bindings can still change Value.
            slider_value.IsEnabled = false;
            bt_vol.IsEnabled = false;
            tb_vol.IsEnabled = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void CustomName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Re-raises the click as CustomNameMouseLeftDown, with this control as the source.
            Raise_CustomNameMouseLeftDownEvent(this);
        }
    }
}
