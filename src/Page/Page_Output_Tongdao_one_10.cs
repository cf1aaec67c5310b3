/*
 * A ten-band output EQ page. It calls only the protected base constructor, so L stays null. Its
 * Mute property dims the canvas to 0.4 opacity while set. Set_Type and UserControl_Loaded forward
 * to H.
 */
using System.Windows;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// 10段的输出EQ页（OutEQ10Window的各通道）
    /// </summary>
    public class Page_Output_Tongdao_one_10 : Page_Output_Tongdao_one
    {
        public static readonly DependencyProperty MuteProperty = DependencyProperty.Register("Mute", typeof(bool), typeof(Page_Output_Tongdao_one_10), new PropertyMetadata(false, MutePropertyChanged));
        public bool Mute
        {
            get { return (bool)GetValue(MuteProperty); }
            set { SetValue(MuteProperty, value); }
        }
        //静音时曲线变暗
        private static void MutePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as Page_Output_Tongdao_one_10).canvas1.Opacity = (bool)e.NewValue ? 0.4 : 1;
        }

        public Page_Output_Tongdao_one_10() : base(10)
        {
        }
        public void Set_Type(int segment)
        {
            H.Set_Type(segment);
        }
        /// <summary>
        /// 刷新该页的通道
        /// </summary>
        public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // H's handler refreshes its bands and sends the channel read when H is visible.
            H.UserControl_Loaded(sender, e);
        }
    }
}
