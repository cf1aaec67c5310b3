/*
 * Builds the mix matrix in code. Row 0 and column 0 hold labels, and cell (i+1, o+1) holds a
 * NumericBox and a Mute checkbox bound two-way to input i's sound_Mix.Vol_Mix and Mute_Mix for
 * output o+1. Setting TD_Input or TD_Output tears down the whole grid and rebuilds it, so the
 * bindings point at the channel objects that Clipboard.getCHInput returns at that moment. The
 * constructor builds the default 4×4 matrix.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using 上位机控制程序1.Page;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.MyControls
{
    /// <summary>
    /// Sound_Mixing.xaml 的交互逻辑
    /// 混音矩阵：每个输入一行、每个输出一列，每格是该输入到该输出的静音和音量，
    /// 双向绑定输入通道的 sound_Mix（Mute_MixN、Vol_MixN），由 sound_Mix 发给设备
    /// </summary>
    public partial class Sound_Mixing : UserControl
    {
        private int td_Input = 4;
        private int td_Output = 4;

        public Sound_Mixing()
        {
            InitializeComponent();
            setMix();
        }

        /// <summary>
        /// 输入通道数，设置后重建矩阵
        /// </summary>
        public int TD_Input
        {
            get { return td_Input; }
            // Every set rebuilds the grid, even when the value is unchanged, so setting both
            // counts rebuilds twice.
            set { td_Input = value; setMix(); }
        }

        /// <summary>
        /// 输出通道数，设置后重建矩阵
        /// </summary>
        public int TD_Output
        {
            get { return td_Output; }
            set { td_Output = value; setMix(); }
        }

        private void setMix()
        {
            // The old controls are removed along with their bindings before the new ones are made.
            grid_mix.Children.Clear();
            grid_mix.RowDefinitions.Clear();
            grid_mix.ColumnDefinitions.Clear();
            // 第0行、第0列是通道名
            for (int i = 0; i <= td_Input; i++)
            {
                // There is one label row plus one row per input; for example, 4 inputs give 5
                // rows.
                grid_mix.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }
            for (int o = 0; o <= td_Output; o++)
            {
                grid_mix.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            }
            for (int o = 0; o < td_Output; o++)
            {
                // When the resource is missing, TryFindResource returns null and the label shows
                // only " 1", " 2", and so on.
                Label la = new Label() { Content = TryFindResource("output") + " " + (o + 1) };
                Grid.SetColumn(la, o + 1);
                grid_mix.Children.Add(la);
            }
            for (int i = 0; i < td_Input; i++)
            {
                Label la = new Label() { Content = TryFindResource("input") + " " + (i + 1) };
                Grid.SetRow(la, i + 1);
                grid_mix.Children.Add(la);

                // All cells in a row bind to the same channel object, which is read once per
                // input.
                Channels ch = Clipboard.getCHInput(i);
                for (int o = 0; o < td_Output; o++)
                {
                    CheckBox cb = new CheckBox() { Content = "Mute", VerticalAlignment = VerticalAlignment.Center };
                    // The path is built from the output number; for example, output index 2 gives
                    // "sound_Mix.Mute_Mix3". The sound_Mix object needs properties up to the
                    // current output count, and the PropertyChanged trigger pushes each click to
                    // the source at once.
                    cb.SetBinding(ToggleButton.IsCheckedProperty, new Binding("sound_Mix.Mute_Mix" + (o + 1)) { Source = ch, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

                    NumericBox nb = new NumericBox() { Width = 50 };
                    // This uses the same numbering as the mute binding, for example
                    // "sound_Mix.Vol_Mix3" for output index 2.
                    nb.SetBinding(NumericBox.numberProperty, new Binding("sound_Mix.Vol_Mix" + (o + 1)) { Source = ch, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

                    StackPanel sp = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
                    sp.Children.Add(nb);
                    sp.Children.Add(cb);
                    Grid.SetRow(sp, i + 1);
                    Grid.SetColumn(sp, o + 1);
                    grid_mix.Children.Add(sp);
                }
            }
        }
    }
}
