/*
 * Edits one Channels object handed in through setCHdata. Analog gain, digital gain and auto
 * threshold are bound two-way to numeric boxes. Two radio buttons set IsBackup, and a button
 * toggles which source has priority. setCHdata must be called before the page loads: with no
 * channel at load time nothing is bound, and the handlers skip their writes.
 */
using 上位机控制程序1.Udp;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using static 上位机控制程序1.Variable.Struct;

using 上位机控制程序1.Variable;

namespace 上位机控制程序1.Mypages
{
    /// <summary>
    /// Interaction logic for DD_SourePage.xaml
    /// </summary>
    public partial class DD_SourePage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Null until setCHdata is called. The load and click handlers check for this.
        /// </summary>
        Channels chData;
       /// <summary>
       /// 优先权，0是模拟，1是数底
       /// </summary>
        int Priority = 0;
        public DD_SourePage()
        {
            InitializeComponent(); //这一行最重要

        }
        public void setCHdata(Channels chData)
        {
            this.chData = chData;
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (chData == null)
                return;
            //模拟增益
            Binding b2 = new Binding("Gain_Ana");
            b2.Source = chData;
            b2.Mode = BindingMode.TwoWay;
            b2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // A 50 ms delay holds back the write to the channel until the value has stopped
            // changing for that long.
            b2.Delay = 50;
            user_gain_Ana.SetBinding(Page.NumericBox.numberProperty, b2);
            //数字增益
            Binding b3 = new Binding("Gain_Dig");
            b3.Source = chData;
            b3.Mode = BindingMode.TwoWay;
            b3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b3.Delay = 50;
            user_gain_Dante.SetBinding(Page.NumericBox.numberProperty, b3);

            Binding b4 = new Binding("AutoThreshold");
            b4.Source = chData;
            b4.Mode = BindingMode.TwoWay;
            b4.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            b4.Delay = 50;
            user_AutoThreshold.SetBinding(Page.NumericBox.numberProperty, b4);

            // The radio buttons are set once here and are not bound, so a later change to IsBackup
            // from elsewhere does not move them.
            rb_1.IsChecked = !chData.IsBackup;
            rb_2.IsChecked = chData.IsBackup;

            // Priority starts from the channel's AutoPriority1, and the button text is set to
            // match.
            Priority = chData.AutoPriority1;
            setPriorityStr();

        }
        /// <summary>
        /// Toggles between 0 and 1: 0 -&gt; 1 -&gt; 0. Priority is read from chData when the page
        /// loads, so the first click sets the other value.
        /// </summary>
        private void Priority_Click(object sender, RoutedEventArgs e)
        {
            Priority++;
            if (Priority > 1)
                Priority = 0;
            setPriorityStr();
            if (chData != null) {
                chData.AutoPriority1 = Priority;
               // This runs only after AutoPriority1 has been written, and only when a channel is
               // attached.
               Clipboard.refrashDependencyProperty(chData, Channels.IsBackupProperty);
            }
            
        }
        void setPriorityStr()
        {
            // Any value other than 0 takes this else branch. For example, an AutoPriority1 of 2
            // read at load shows Dante first, the same as 1.
            if (Priority == 0)
            {//模拟优先，自动情况下，模拟断开后，启用数字，数字断开，关闭联锁
                bt_Priority1.Content = "Analog";
                bt_Priority2.Content = "Dante";
            }
            else
            {//数字优
                bt_Priority1.Content = "Dante";
                bt_Priority2.Content = "Analog";
            }
        }

        private void rb_Checked(object sender, RoutedEventArgs e)
        {
            if (chData == null )
                return;
            if (this.IsLoaded == false)
                return;
            RadioButton rb = sender as RadioButton;
            // The same handler serves both buttons: rb_1 clears IsBackup, rb_2 sets it, and any
            // other name changes nothing.
            switch (rb.Name)
            {
                case "rb_1"://自动
                    chData.IsBackup = false;
                    break;
                case "rb_2"://互斥
                    chData.IsBackup = true;
                    break;
            }
        }
    }
}
