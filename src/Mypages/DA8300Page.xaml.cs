/*
 * Shows eight output channel views and the bridge, SEN and temperature controls, all bound by
 * property path to objects reached through one QuanJu instance. The constructor puts each view in
 * active mode and hides its custom text box. Bindings are only made in Page_Loaded, so nothing
 * shows values before the page loads. Readings flow one way to the views, while mute, bridge and
 * polarity are two-way and write user changes back. The restore button asks for confirmation first
 * and then sends two UDP structs in a fixed order.
 */
using 上位机控制程序1.MyControls1;

using 上位机控制程序1.Udp;
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using static 上位机控制程序1.Udp.imp_Udp;
namespace 上位机控制程序1.Mypages
{
    /// <summary>
    /// Interaction logic for DA8300Page.xaml
    /// </summary>
    public partial class DA8300Page : System.Windows.Controls.Page
    {
        /// <summary>
        /// Every binding on this page uses this instance, or objects reached through it, as its
        /// source, so the views show only what is set on it.
        /// </summary>
        QuanJu quan = new QuanJu();
        public DA8300Page()
        {
            InitializeComponent(); //这一行最重要
            OutV_1.setActiveMode();
            OutV_2.setActiveMode();
            OutV_3.setActiveMode();
            OutV_4.setActiveMode();
            OutV_5.setActiveMode();
            OutV_6.setActiveMode();
            OutV_7.setActiveMode();
            OutV_8.setActiveMode();

            OutV_1.TB_Custom.Visibility = Visibility.Hidden;
            OutV_2.TB_Custom.Visibility = Visibility.Hidden;
            OutV_3.TB_Custom.Visibility = Visibility.Hidden;
            OutV_4.TB_Custom.Visibility = Visibility.Hidden;
            OutV_5.TB_Custom.Visibility = Visibility.Hidden;
            OutV_6.TB_Custom.Visibility = Visibility.Hidden;
            OutV_7.TB_Custom.Visibility = Visibility.Hidden;
            OutV_8.TB_Custom.Visibility = Visibility.Hidden;

        }

    
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Each channel number picks the property path for that view, so OutV_3 with 3 reads
            // ch_out3.CHV, ch_out3.CHA, ch_out3.Clip and ch_out3.muteOut.
            Binding_OutData(OutV_1, 1);
            Binding_OutData(OutV_2, 2);
            Binding_OutData(OutV_3, 3);
            Binding_OutData(OutV_4, 4);
            Binding_OutData(OutV_5, 5);
            Binding_OutData(OutV_6, 6);
            Binding_OutData(OutV_7, 7);
            Binding_OutData(OutV_8, 8);

            Binding_BridgeData();
            Binding_SENData();
            //温度绑定
            Binding b1 = new Binding("PowrT");
            // The temperature label reads PowrT from quan.Basic one way, so it only displays the
            // value and never writes it.
            b1.Source = quan.Basic;
            b1.Mode = BindingMode.OneWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            la_powerT.SetBinding(Label.ContentProperty, b1);
        }
        private void Binding_OutData(OutSignalView_TY OutV, int CH) {
           
            // The path is joined from text, so CH 5 gives "ch_out5.CHV". A number with no matching
            // ch_outN property leaves the binding unresolved without an exception, and the view
            // then shows nothing.
            string ch = "ch_out";
            Binding b1 = new Binding(ch + CH+".CHV");
            b1.Source = quan;
            b1.Mode = BindingMode.OneWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.VProperty, b1);
            Binding b2 = new Binding(ch + CH+ ".CHA");
            b2.Source = quan;
            b2.Mode = BindingMode.OneWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.AProperty, b2);
            Binding b3 = new Binding(ch + CH+ ".Clip");
            b3.Source = quan;
            b3.Mode = BindingMode.OneWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.StateProperty, b3);

            Binding b4 = new Binding(ch + CH + ".muteOut");
            b4.Source = quan;
            // Mute is the only two-way channel binding, so toggling mute in the view writes
            // muteOut back to the channel object. Voltage, current and clip state are display
            // only.
            b4.Mode = BindingMode.TwoWay;
            b4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            OutV.SetBinding(OutSignalView_TY.isMuteProperty, b4);

            // Every channel view gets the same maximum of 49, set after its bindings are made.
            OutV.setMaxV(49);
        }
        void Binding_BridgeData()
        {
      
            // Only the odd channels carry a bridge flag: cb_bridge1 goes to ch_out1, cb_bridge2 to
            // ch_out3, cb_bridge3 to ch_out5 and cb_bridge4 to ch_out7.
            Binding b1= new Binding("bridgeOut");
            b1.Source = quan.ch_out1;
            b1.Mode = BindingMode.TwoWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb_bridge1.SetBinding(CheckBox.IsCheckedProperty, b1);

            Binding b2 = new Binding("bridgeOut");
            b2.Source = quan.ch_out3;
            b2.Mode = BindingMode.TwoWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb_bridge2.SetBinding(CheckBox.IsCheckedProperty, b2);
            Binding b3 = new Binding("bridgeOut");
            b3.Source = quan.ch_out5;
            b3.Mode = BindingMode.TwoWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb_bridge3.SetBinding(CheckBox.IsCheckedProperty, b3);

            Binding b4 = new Binding("bridgeOut");
            b4.Source = quan.ch_out7;
            b4.Mode = BindingMode.TwoWay;
            b4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb_bridge4.SetBinding(CheckBox.IsCheckedProperty, b4);
        }
        void Binding_SENData() {

            // Only channels 1 to 4 have a SEN box. Each box binds its selected index to that
            // channel's Polarity through the converter, so index and flag stay in step both ways.
            Binding b1 = new Binding("Polarity");
            b1.Source = quan.ch_out1;
            b1.Mode = BindingMode.TwoWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b1.Converter = new fromat_DA8300SEN();
            cb_SEN1.SetBinding(ComboBox.SelectedIndexProperty, b1);

            Binding b2 = new Binding("Polarity");
            b2.Source = quan.ch_out2;
            b2.Mode = BindingMode.TwoWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b2.Converter = new fromat_DA8300SEN();
            cb_SEN2.SetBinding(ComboBox.SelectedIndexProperty, b2);

            Binding b3 = new Binding("Polarity");
            b3.Source = quan.ch_out3;
            b3.Mode = BindingMode.TwoWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b3.Converter = new fromat_DA8300SEN();
            cb_SEN3.SetBinding(ComboBox.SelectedIndexProperty, b3);

            Binding b4 = new Binding("Polarity");
            b4.Source = quan.ch_out4;
            b4.Mode = BindingMode.TwoWay;
            b4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b4.Converter = new fromat_DA8300SEN();
            cb_SEN4.SetBinding(ComboBox.SelectedIndexProperty, b4);
        }

        private class fromat_DA8300SEN : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // A boxed true gives index 1. False, null or any value that is not the boolean
                // true gives index 0.
                if (value == null||value.Equals(true)==false)
                    return 0;

                return 1;
            }
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value == null)
                    return false;
                // Index 1 maps back to true. Index 0, -1 for no selection, and any other value map
                // to false.
                if (value.Equals(1))
                    return true;
                return false;
            }

        }


        private void cbSEN_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox1 = sender as ComboBox;
            // The polarity change reaches the channel through the two-way SEN binding, not through
            // this handler.
            switch (comboBox1.Name) {
                case "cb_SEN1":
                    break;
                case "cb_SEN2":
                    break;
                case "cb_SEN3":
                    break;
                case "cb_SEN4":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The restore command and the second message are sent only when the user confirms.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // FindResource throws if the Restore_default_tip key is not in the page's resources.
            if (MainWindow.Show_isokWindow( (string)this.FindResource("Restore_default_tip")))
            {
                // The restore command carries the current tick count from UDP_tool.getTicks_S as
                // its value. The bequiet command with value 1 is sent right after it.
                Udp.UDP.SendStruct(Struct_test.Gongneng.DA8300_restore, 0, UDP_tool.getTicks_S());
                Udp.UDP.SendStruct(Struct_test.Gongneng.bequiet, 0, 1);
            }
            return;
        }
    }
}
