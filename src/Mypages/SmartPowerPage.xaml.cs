/*
 * Edits the power allocation of the first four outputs in a grid built in code, with two-way
 * bindings to each channel's Allot values. Edits made in the page set isChange. While it is set,
 * the device read on load is skipped so the edits are not overwritten. Saving sends all four
 * channels in one packet and clears the flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using 上位机控制程序1.Udp;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1.Mypages
{
    /// <summary>
    /// 功率分配(前4个输出)：定阻/定压、负载、电压、灵敏度，改动后保存才发送到设备
    /// </summary>
    public partial class SmartPowerPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// 界面上改过而还没保存
        /// </summary>
        public bool isChange = false;
        public SmartPowerPage()
        {
            InitializeComponent();
            // The layout is fixed at four outputs, whatever the device's output count.
            for (int i = 0; i < 4; i++)
            {
                Channels_out ch = Clipboard.getCHOutput(i);
                Label la = new Label();
                la.SetResourceReference(Label.ContentProperty, "out" + (i + 1));
                addCell(la, i, 0);

                // Entry 0 is Lo-Z and entry 1 is Hi-Z. The selected index is written into
                // AllotDzDy as it stands.
                ComboBox cb = new ComboBox();
                cb.Items.Add("Lo-Z");
                cb.Items.Add("Hi-Z");
                cb.SetBinding(ComboBox.SelectedIndexProperty, newBinding(ch, "AllotDzDy"));
                addCell(cb, i, 1);
                addCell(newTextBox(ch, "AllotLoad"), i, 2);
                addCell(newTextBox(ch, "AllotVoltage"), i, 3);
                addCell(newTextBox(ch, "AllotSEN"), i, 4);
            }
        }

        private void addCell(UIElement element, int ch, int column)
        {
            // Output i goes in row i + 1.
            Grid.SetRow(element, ch + 1);
            Grid.SetColumn(element, column);
            grid_allot.Children.Add(element);
        }

        private TextBox newTextBox(Channels_out ch, string path)
        {
            TextBox tb = new TextBox();
            tb.SetBinding(TextBox.TextProperty, newBinding(ch, path));
            return tb;
        }

        // 界面改动即写入通道数据，并通知SourceUpdated(只有界面改动才有)
        private Binding newBinding(Channels_out ch, string path)
        {
            Binding b = new Binding(path);
            b.Source = ch;
            b.Mode = BindingMode.TwoWay;
            // Every keystroke or pick is written to the channel at once, not when the box loses
            // focus.
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // SourceUpdated fires only when the page writes to the source. Replies that update the
            // channel data do not set isChange.
            b.NotifyOnSourceUpdated = true;
            return b;
        }

        private void grid_allot_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            isChange = true;
        }

        /// <summary>
        /// 没有未保存的改动时，向设备读取当前的功率分配
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsaved edits would be overwritten by the device's reply, so the read is skipped
            // while they exist.
            if (isChange) return;
            UDP.SendStruct(Struct_test.Gongneng.PowerAllot, Struct_test.Responsed.Read, 0, Struct_test.in_out_flag.Out, 0, null);
        }

        /// <summary>
        /// 是否有未保存的改动
        /// </summary>
        public bool getIsChange()
        {
            return isChange;
        }

        /// <summary>
        /// 保存：4个输出的功率分配一起发送到设备
        /// </summary>
        public void bt_saveClick(object sender, RoutedEventArgs e)
        {
            Power_Allot allot = new Power_Allot()
            {
                DZDY_Mode = new byte[4],
                Load = new float[4],
                Voltage = new float[4],
                SEN = new byte[4]
            };
            for (int i = 0; i < 4; i++)
            {
                Channels_out ch = Clipboard.getCHOutput(i);
                // Each value is cast to the packet's type. Mode and sensitivity are narrowed to a
                // byte and load and voltage to float.
                allot.DZDY_Mode[i] = (byte)ch.AllotDzDy;
                allot.Load[i] = (float)ch.AllotLoad;
                allot.Voltage[i] = (float)ch.AllotVoltage;
                allot.SEN[i] = (byte)ch.AllotSEN;
            }
            UDP.SendStruct(Struct_test.Gongneng.PowerAllot, Struct_test.Responsed.Write, 0, Struct_test.in_out_flag.Out, 0, allot);
            // The flag is cleared as soon as the packet is sent. It does not wait for any reply
            // from the device.
            isChange = false;
        }
    }
}
