using System.Windows;

namespace 上位机控制程序1.MainViews
{
    // 各型号的主页：布局都在 Main_GainView 里，按 InputTDNum/OutTDNum 和流程显示

    /// <summary>
    /// 整机主页 (流程 B/G/N)
    /// </summary>
    public class Main_Whole_TY : Main_GainView { }

    /// <summary>
    /// 整机主页，固定最小增益 (流程 B/H)
    /// </summary>
    public class Main_Whole_Special : Main_GainView { }

    /// <summary>
    /// 整机主页，IBO/DAP 软件 (流程 B)
    /// </summary>
    public class Main_Whole_TY_Gain : Main_GainView { }

    /// <summary>
    /// GALVEMEX 主页，带功率分配 (流程 J)
    /// </summary>
    public class Main_GALVEMEX : Main_GainView { }

    /// <summary>
    /// 无输入电平的主页 (流程 I)
    /// </summary>
    public class Main_GainView_NoInput : Main_GainView
    {
        public Main_GainView_NoInput()
        {
            SP_2.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// XC44 主页 (流程 M)
    /// </summary>
    public class Main_XC44 : Main_GainView { }

    /// <summary>
    /// 有源音箱主页 (流程 f/h/l)
    /// </summary>
    public class Main_UniversalActive : Main_GainView { }

    /// <summary>
    /// LT110C-A 主页 (流程 i)
    /// </summary>
    public class Main_LT110C_A : Main_GainView { }

    /// <summary>
    /// M_One 主页 (流程 j)
    /// </summary>
    public class Main_M_One : Main_GainView { }

    /// <summary>
    /// 流程 k 的主页
    /// </summary>
    public class Main_Flow_k : Main_GainView { }

    /// <summary>
    /// Q12F 主页 (流程 m)
    /// </summary>
    public class Main_Q12F : Main_GainView { }

    /// <summary>
    /// 流程 o 的主页
    /// </summary>
    public class Main_Flow_o : Main_GainView { }
}
