/*
 * Lets the user pick an input source (analogue, AES3, Dante or automatic) through radio buttons,
 * plus an analogue type from a combo box filled with QuanJu.myClass.SignalType values. The
 * SignalType and AnalogType callbacks update the radio buttons and the combo selection. The radio
 * and combo handlers write user choices back, so both directions meet in the same properties. The
 * labels of the AES3 and automatic options can be replaced from outside, and the mute box can be
 * removed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace 上位机控制程序1.MyControls1
{
    /// <summary>
    /// SoundSoureBox.xaml 的交互逻辑
    /// 输入音源选择：SignalType 0模拟 1 AES3 2 Dante 3自动（与设备的信号类型相同），
    /// AnalogType 为模拟类型（QuanJu.myClass.SignalType），Mute 为音源静音
    /// </summary>
    public partial class SoundSoureBox : UserControl
    {
        public SoundSoureBox()
        {
            InitializeComponent();
            // Bindings in the XAML without an explicit source resolve against this control.
            this.DataContext = this;
            cb_analog.ItemsSource = Enum.GetValues(typeof(QuanJu.myClass.SignalType));
            // Callbacks do not run for the defaults, so analogue (0) and the matching combo item
            // are selected here.
            setSignalType();
            setAnalogType();
        }

        //绑定信号类型
        public static readonly DependencyProperty SignalTypeProperty =
            DependencyProperty.Register("SignalType", typeof(int), typeof(SoundSoureBox), new UIPropertyMetadata(0, SignalTypePropertyChanged));
        public int SignalType
        {
            get { return (int)GetValue(SignalTypeProperty); }
            set { SetValue(SignalTypeProperty, value); }
        }

        //绑定模拟类型
        public static readonly DependencyProperty AnalogTypeProperty =
            DependencyProperty.Register("AnalogType", typeof(int), typeof(SoundSoureBox), new UIPropertyMetadata(0, AnalogTypePropertyChanged));
        public int AnalogType
        {
            get { return (int)GetValue(AnalogTypeProperty); }
            set { SetValue(AnalogTypeProperty, value); }
        }

        //绑定静音
        public static readonly DependencyProperty MuteProperty =
            DependencyProperty.Register("Mute", typeof(bool), typeof(SoundSoureBox), new UIPropertyMetadata(false));
        public bool Mute
        {
            get { return (bool)GetValue(MuteProperty); }
            set { SetValue(MuteProperty, value); }
        }

        //绑定自定义名称
        public static readonly DependencyProperty CustomNameProperty =
            DependencyProperty.Register("CustomName", typeof(string), typeof(SoundSoureBox), new UIPropertyMetadata(""));
        public string CustomName
        {
            get { return (string)GetValue(CustomNameProperty); }
            set { SetValue(CustomNameProperty, value); }
        }

        /// <summary>
        /// AES3 选项的编号，如 "3" 显示为 "AES3 3"
        /// </summary>
        public string Str_AES3
        {
            set { Ra_AES3.Content = "AES3 " + value; }
        }

        /// <summary>
        /// 自动选项的文字，如 "Backup"
        /// </summary>
        public string Str_Auto
        {
            set { Ra_auto.Content = value; }
        }

        /// <summary>
        /// AES3 选项的全部文字，如 "AES/EBU 1"
        /// </summary>
        public void setAESStr(string s)
        {
            // Unlike Str_AES3, no "AES3 " prefix is added.
            Ra_AES3.Content = s;
        }

        /// <summary>
        /// 不显示音源静音
        /// </summary>
        public void CollapsedSoureMute()
        {
            cb_mute.Visibility = Visibility.Collapsed;
        }

        private static void SignalTypePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as SoundSoureBox).setSignalType();
        }

        private static void AnalogTypePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as SoundSoureBox).setAnalogType();
        }

        /// <summary>
        /// 选中与 SignalType 对应的选项；没有对应的选项时都不选
        /// </summary>
        private void setSignalType()
        {
            // For example, SignalType 2 checks only Dante, and 4 checks none.
            Ra_analog.IsChecked = SignalType == 0;
            Ra_AES3.IsChecked = SignalType == 1;
            Ra_Dante.IsChecked = SignalType == 2;
            Ra_auto.IsChecked = SignalType == 3;
        }

        private void setAnalogType()
        {
            // Enum.ToObject accepts any int, so an AnalogType outside the enum still produces a
            // value, just not one found in the list.
            cb_analog.SelectedItem = Enum.ToObject(typeof(QuanJu.myClass.SignalType), AnalogType);
        }

        private void Ra_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Each radio button's Tag holds its number as text. When setSignalType checks a
            // button, this handler sets the same number again, which raises no callback, so there
            // is no loop.
            SignalType = int.Parse(rb.Tag.ToString());
        }

        private void cb_analog_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 模拟类型不在列表里时下拉框为空，不写回
            if (cb_analog.SelectedItem == null) return;
            // Convert.ToInt32 reads the enum member's underlying number and writes it back as
            // AnalogType.
            AnalogType = Convert.ToInt32(cb_analog.SelectedItem);
        }
    }
}
