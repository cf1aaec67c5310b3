/*
 * Wraps the EQ editor for an output channel. H is the visible editor, built with in_out 1 so its
 * writes target output channels. The public constructor adds a hidden seven-band L editor whose
 * type lists come from QuanJu.EqMath_L. The properties and Init_TypeH simply forward to H.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// 输出通道的EQ页：H组为该通道的EQ（高通、EQ1..EQ5、低通）；L组用短的分频类型表，不显示（10段的页没有L组）
    /// </summary>
    public class Page_Output_Tongdao_one : UserControl
    {
        public Page_Input_Tongdao_one H;
        public Page_Input_Tongdao_one L;

        public Page_Output_Tongdao_one() : this(7)
        {
            // The protected constructor has already set Content to a Grid, so the cast finds it
            // and L shares its cell.
            L = new Page_Input_Tongdao_one(7) { in_out = 1, Type_math = QuanJu.EqMath_L, Visibility = Visibility.Collapsed };
            (Content as Grid).Children.Add(L);
        }
        protected Page_Output_Tongdao_one(int num)
        {
            H = new Page_Input_Tongdao_one(num) { in_out = 1 };
            Grid grid = new Grid();
            grid.Children.Add(H);
            Content = grid;
        }
        public Canvas canvas1
        {
            get { return H.canvas1; }
        }
        public EQ_Math EqMath_H
        {
            get { return H.eq_math; }
        }
        public Thumb[] thumbs_H
        {
            get { return H.thumbs; }
        }
        public int senddata_flag
        {
            get { return H.senddata_flag; }
            set { H.senddata_flag = value; }
        }
        public void Init_TypeH()
        {
            H.Init_Type();
        }
    }
}
