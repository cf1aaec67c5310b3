/*
 * Ties the DanteOutSourceNum value of the static channel objects QuanJu.CH1 to QuanJu.CH4 to the
 * SourceNum of four DanteOutBox controls once the control has loaded, and a button logs CH1's
 * value. The bindings are two-way, so a change in a box is written straight into the same static
 * channel objects that the Information control binds for volume, mute and gain.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// MatrixUserControl1.xaml 的交互逻辑
    /// </summary>
    public partial class MatrixUserControl1 : UserControl
    {
        QuanJu quan = new QuanJu();
        public MatrixUserControl1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bindings are made on Loaded, after InitializeComponent has created DanteOutBox1 to
        /// DanteOutBox4; if Loaded fires again, they are replaced.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SourceNumBingding();
        }

        private void SourceNumBingding()
        {
            var DanteOutBinding1 = new Binding("DanteOutSourceNum")
            {
                Source = QuanJu.CH1,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            DanteOutBox1.SetBinding(DanteOutBox.SourceNumProperty, DanteOutBinding1);

            var DanteOutBinding2 = new Binding("DanteOutSourceNum")
            {
                Source = QuanJu.CH2,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            DanteOutBox2.SetBinding(DanteOutBox.SourceNumProperty, DanteOutBinding2);

            var DanteOutBinding3 = new Binding("DanteOutSourceNum")
            {
                Source = QuanJu.CH3,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            DanteOutBox3.SetBinding(DanteOutBox.SourceNumProperty, DanteOutBinding3);


            var DanteOutBinding4 = new Binding("DanteOutSourceNum")
            {
                Source = QuanJu.CH4,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            DanteOutBox4.SetBinding(DanteOutBox.SourceNumProperty, DanteOutBinding4);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Reads the static CH1 directly, so it prints whatever DanteOutBox1 last wrote through
            // its binding, or whatever other code set.
            Console.WriteLine(QuanJu.CH1.DanteOutSourceNum);
        }
    }
}
