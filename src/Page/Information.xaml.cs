/*
 * Shows up to eight output channel strips and binds each strip, and each gain control for a
 * channel pair, two-way to the shared static channel objects QuanJu.CH1 to QuanJu.CH8. It then
 * hides the strips beyond the configured output channel count. The control's own QuanJu instance
 * is its DataContext and supplies that count through Basic.OutTDNum, while every binding made in
 * code names a static channel as its Source. When the grid loads, all bindings are created first
 * and TongDaoShow runs last, so strips that are later removed have already been bound.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// Information.xaml 的交互逻辑
    /// </summary>
    public partial class Information : UserControl
    {
        /// <summary>
        /// Per-instance state used for Basic.OutTDNum and as DataContext; the channel data comes
        /// instead from the static CH1 to CH8 members, which are the same for every QuanJu
        /// instance.
        /// </summary>
        QuanJu quanju = new QuanJu();
        public Information() 
        {
            InitializeComponent();
            // XAML bindings that give no Source resolve against quanju; the bindings made in
            // Grid_Loaded set their own static sources instead.
            this.DataContext = quanju;
        }
        /// <summary>
        /// 和选项对应的显示通道数
        /// </summary>
        public void TongDaoShow() 
        {

            // The branches below are cumulative, so every test that holds runs, in order. For
            // example, a = 4 passes a<=7, a<=6, a<=5 and a<=4, which removes CH8, gain78, CH7,
            // boder_CH7, CH6, gain56, CH5 and boder_CH5 and ends with MinWidth 600. With a of 8 or
            // more no branch runs and the layout stays as the XAML defines it.
            int a = quanju.Basic.OutTDNum;
            // Removes Count - a column definitions, always at index 0, which leaves a columns:
            // with 8 columns and a = 3 the loop runs for i = 7 down to 3, which is five removals.
            // When Count is already at or below a nothing is removed, so a repeat call does not
            // shrink the grid further.
            for (int i = grid_row1.ColumnDefinitions.Count - 1; i >= a; i--)
            {
                grid_row1.ColumnDefinitions.RemoveAt(0);


            }

            // Odd counts keep the first channel of the last pair: CH8 goes, and gain78 shrinks to
            // the single column over CH7.
            if (a <= 7)
            {
                grid_row1.Children.Remove(CH8);
                // MinWidth ends at the value set by the last matching branch: 750 for 5 to 7
                // channels, 600 for 4, 550 for 3 and 400 for 1 or 2.
                grid_row1.MinWidth = 750;
                Grid.SetColumnSpan(gain78, 1);
            }
            if (a <= 6)
            {
                // Even counts drop the whole pair: its gain control, both channel strips and the
                // border for the pair.
                grid_row1.Children.Remove(gain78);
                grid_row1.Children.Remove(CH8);
                grid_row1.Children.Remove(CH7);
                grid_row1.Children.Remove(boder_CH7);
                grid_row1.MinWidth = 750;
            }
            // With CH6 gone, the 5/6 gain control spans only CH5's column, as with 7/8.
            if (a <= 5)
            {
                grid_row1.Children.Remove(CH6);
                Grid.SetColumnSpan(gain56, 1);
            }
            if (a <= 4)
            {
                // For a = 4 the 5/6 pair disappears entirely, including the CH6 that the a <= 5
                // branch already removed.
                grid_row1.Children.Remove(gain56);
                grid_row1.Children.Remove(CH6);
                grid_row1.Children.Remove(CH5);
                grid_row1.Children.Remove(boder_CH5);
                grid_row1.MinWidth = 600;

            }
            if (a <= 3)
            {
                // For a = 3, CH3 stays alone under gain34, which now spans one column.
                grid_row1.Children.Remove(CH4);
                Grid.SetColumnSpan(gain34, 1);
                grid_row1.MinWidth = 550;
            }
            if (a <= 2)
            {
                // For a = 2 only the 1/2 pair is left; CH4 was already removed by the a <= 3
                // branch, and here gain34, CH3 and boder_CH3 go.
                grid_row1.Children.Remove(gain34);
                grid_row1.Children.Remove(CH3);
                grid_row1.Children.Remove(boder_CH3);
                grid_row1.MinWidth = 400;
            }
            if (a == 1)
            {
                // Only a value of exactly 1 reaches this branch: CH2 is removed, gain12 covers CH1
                // alone and CH1's text is cleared. No branch removes CH1 or gain12.
                grid_row1.Children.Remove(CH2);
                Grid.SetColumnSpan(gain12, 1);
                grid_row1.MinWidth = 400;
                
                CH1.text = "";
            }
          
        }


        //将增益和通道音量绑定在对应的类上
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            #region 增益绑定
            // Each gain control serves two channels but binds only to the odd channel's GainInput.
            // For example, gain12 reads and writes CH1.GainInput, and no gain control is bound to
            // CH2.GainInput. With TwoWay and the PropertyChanged trigger, each change of
            // GaIn_Value is written back to the channel object at once.
            var GaInBinding1 = new Binding("GainInput")
            {
                Source = QuanJu.CH1,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            gain12.SetBinding(Page_Gian.GaIn_ValueProperty, GaInBinding1);


            var GaInBinding2 = new Binding("GainInput")
            {
                Source = QuanJu.CH3,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            gain34.SetBinding(Page_Gian.GaIn_ValueProperty, GaInBinding2);


            var GaInBinding3 = new Binding("GainInput")
            {
                Source = QuanJu.CH5,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            gain56.SetBinding(Page_Gian.GaIn_ValueProperty, GaInBinding3);



            var GaInBinding4 = new Binding("GainInput")
            {
                Source = QuanJu.CH7,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            gain78.SetBinding(Page_Gian.GaIn_ValueProperty, GaInBinding4);
            #endregion
            #region 音量绑定
            // Each strip CHn gets five two-way bindings to QuanJu.CHn: VolumeInput to Value,
            // muteInput to isMute, and CHV, CHA and CHT to V, A and T. All eight strips are bound
            // whatever OutTDNum holds, because the trimming comes afterwards.
            var VolumeBinding1 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH1,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH1.SetBinding(TongDaos.ValueProperty, VolumeBinding1);


            var muteBinding1 = new Binding("muteInput")
            {
                Source = QuanJu.CH1,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH1.SetBinding(TongDaos.isMuteProperty, muteBinding1);

            // CHV, CHA and CHT use the same two-way, immediate-update pattern as volume and mute,
            // so the strip's V, A and T properties and the channel object follow each other both
            // ways.
            var DanteOutBinding1 = new Binding("CHV")
            {
                Source = QuanJu.CH1,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH1.SetBinding(TongDaos.VProperty, DanteOutBinding1);

            var DanteOutBinding2 = new Binding("CHA")
            {
                Source = QuanJu.CH1,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH1.SetBinding(TongDaos.AProperty, DanteOutBinding2);

            var DanteOutBinding3 = new Binding("CHT")
            {
                Source = QuanJu.CH1,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH1.SetBinding(TongDaos.TProperty, DanteOutBinding3);


            // CH2 binds volume, mute and the three CH values to QuanJu.CH2, while its pair's gain
            // lives on QuanJu.CH1 through gain12.
            var VolumeBinding2 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH2,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH2.SetBinding(TongDaos.ValueProperty, VolumeBinding2);


            var muteBinding2 = new Binding("muteInput")
            {
                Source = QuanJu.CH2,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH2.SetBinding(TongDaos.isMuteProperty, muteBinding2);

            var DanteOutBinding21 = new Binding("CHV")
            {
                Source = QuanJu.CH2,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH2.SetBinding(TongDaos.VProperty, DanteOutBinding21);

            var DanteOutBinding22 = new Binding("CHA")
            {
                Source = QuanJu.CH2,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH2.SetBinding(TongDaos.AProperty, DanteOutBinding22);

            var DanteOutBinding23 = new Binding("CHT")
            {
                Source = QuanJu.CH2,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH2.SetBinding(TongDaos.TProperty, DanteOutBinding23);


            // CH3 shares QuanJu.CH3 with gain34, so the gain for pair 3/4 and CH3's own volume sit
            // on the same object.
            var VolumeBinding3 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH3,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH3.SetBinding(TongDaos.ValueProperty, VolumeBinding3);


            var muteBinding3 = new Binding("muteInput")
            {
                Source = QuanJu.CH3,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH3.SetBinding(TongDaos.isMuteProperty, muteBinding3);

            var DanteOutBinding31 = new Binding("CHV")
            {
                Source = QuanJu.CH3,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH3.SetBinding(TongDaos.VProperty, DanteOutBinding31);

            var DanteOutBinding32 = new Binding("CHA")
            {
                Source = QuanJu.CH3,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH3.SetBinding(TongDaos.AProperty, DanteOutBinding32);

            var DanteOutBinding33 = new Binding("CHT")
            {
                Source = QuanJu.CH3,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH3.SetBinding(TongDaos.TProperty, DanteOutBinding33);

            // CH4 has no gain binding of its own; the gain for its pair is QuanJu.CH3.GainInput.
            var VolumeBinding4 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH4,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH4.SetBinding(TongDaos.ValueProperty, VolumeBinding4);


            var muteBinding4 = new Binding("muteInput")
            {
                Source = QuanJu.CH4,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH4.SetBinding(TongDaos.isMuteProperty, muteBinding4);

            var DanteOutBinding41 = new Binding("CHV")
            {
                Source = QuanJu.CH4,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH4.SetBinding(TongDaos.VProperty, DanteOutBinding41);

            var DanteOutBinding42 = new Binding("CHA")
            {
                Source = QuanJu.CH4,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH4.SetBinding(TongDaos.AProperty, DanteOutBinding42);

            var DanteOutBinding43 = new Binding("CHT")
            {
                Source = QuanJu.CH4,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH4.SetBinding(TongDaos.TProperty, DanteOutBinding43);


            // CH5 shares QuanJu.CH5 with gain56, which holds the gain for pair 5/6.
            var VolumeBinding5 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH5,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH5.SetBinding(TongDaos.ValueProperty, VolumeBinding5);


            var muteBinding5 = new Binding("muteInput")
            {
                Source = QuanJu.CH5,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH5.SetBinding(TongDaos.isMuteProperty, muteBinding5);

            var DanteOutBinding51 = new Binding("CHV")
            {
                Source = QuanJu.CH5,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH5.SetBinding(TongDaos.VProperty, DanteOutBinding51);

            var DanteOutBinding52 = new Binding("CHA")
            {
                Source = QuanJu.CH5,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH5.SetBinding(TongDaos.AProperty, DanteOutBinding52);

            var DanteOutBinding53 = new Binding("CHT")
            {
                Source = QuanJu.CH5,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH5.SetBinding(TongDaos.TProperty, DanteOutBinding53);


            // CH6 gets only its own five bindings; the gain for its pair is on QuanJu.CH5.
            var VolumeBinding6 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH6,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH6.SetBinding(TongDaos.ValueProperty, VolumeBinding6);


            var muteBinding6 = new Binding("muteInput")
            {
                Source = QuanJu.CH6,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH6.SetBinding(TongDaos.isMuteProperty, muteBinding6);

            var DanteOutBinding61 = new Binding("CHV")
            {
                Source = QuanJu.CH6,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH6.SetBinding(TongDaos.VProperty, DanteOutBinding61);

            var DanteOutBinding62 = new Binding("CHA")
            {
                Source = QuanJu.CH6,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH6.SetBinding(TongDaos.AProperty, DanteOutBinding62);

            var DanteOutBinding63 = new Binding("CHT")
            {
                Source = QuanJu.CH6,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH6.SetBinding(TongDaos.TProperty, DanteOutBinding63);

            // CH7 shares QuanJu.CH7 with gain78, which holds the gain for pair 7/8.
            var VolumeBinding7 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH7,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH7.SetBinding(TongDaos.ValueProperty, VolumeBinding7);


            var muteBinding7 = new Binding("muteInput")
            {
                Source = QuanJu.CH7,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH7.SetBinding(TongDaos.isMuteProperty, muteBinding7);

            var DanteOutBinding71 = new Binding("CHV")
            {
                Source = QuanJu.CH7,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH7.SetBinding(TongDaos.VProperty, DanteOutBinding71);

            var DanteOutBinding72 = new Binding("CHA")
            {
                Source = QuanJu.CH7,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH7.SetBinding(TongDaos.AProperty, DanteOutBinding72);

            var DanteOutBinding73 = new Binding("CHT")
            {
                Source = QuanJu.CH7,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH7.SetBinding(TongDaos.TProperty, DanteOutBinding73);


            // CH8 is bound even when OutTDNum is below 8, because it is removed from the grid only
            // by the TongDaoShow call that follows.
            var VolumeBinding8 = new Binding("VolumeInput")
            {
                Source = QuanJu.CH8,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH8.SetBinding(TongDaos.ValueProperty, VolumeBinding8);


            var muteBinding8 = new Binding("muteInput")
            {
                Source = QuanJu.CH8,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH8.SetBinding(TongDaos.isMuteProperty, muteBinding8);

            var DanteOutBinding81 = new Binding("CHV")
            {
                Source = QuanJu.CH8,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH8.SetBinding(TongDaos.VProperty, DanteOutBinding81);

            var DanteOutBinding82 = new Binding("CHA")
            {
                Source = QuanJu.CH8,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH8.SetBinding(TongDaos.AProperty, DanteOutBinding82);

            var DanteOutBinding83 = new Binding("CHT")
            {
                Source = QuanJu.CH8,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            CH8.SetBinding(TongDaos.TProperty, DanteOutBinding83); 
            #endregion
            // Runs after every binding exists. Loaded can fire again when the control re-enters
            // the visual tree; the bindings are then replaced, and TongDaoShow works on a grid
            // that is already trimmed, where the column loop removes nothing.
            TongDaoShow();

            
        }

    }
}
