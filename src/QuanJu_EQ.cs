/*
 * Holds the program-wide EQ state. It covers the EQ windows, the template pages that supply EQ
 * type tables, and two 7-band EQ_Math tables filled from those templates. It also holds
 * per-channel 32-band EQ_Math arrays for inputs and outputs. The data arrays exist as soon as the
 * class is first used, while the windows and template pages stay null until InitEQData runs.
 */
using 上位机控制程序1.MyWindows1;
using 上位机控制程序1.Page;

namespace 上位机控制程序1
{
    /// <summary>
    /// 全局的EQ窗口、EQ模板和各通道EQ数据
    /// </summary>
    partial class QuanJu
    {
        public static EQWindow_Input_TongDao inputWindow;
        public static EQWindow_Output_TongDao outputWindow;
        public static OutEQ10Window outputWindow10;
        /// <summary>
        /// 二进三出机型的输出EQ（10段，与输入EQ页相同）
        /// </summary>
        public static EQWindow_Input_TongDao outputWindow_YW;
        /// <summary>
        /// EQ类型表模板：init12EQ把Output_tongdao.H/L的各段加入EqMath_H/EqMath_L并填写类型，各EQ页从这里取类型表
        /// </summary>
        public static Page_Input_Tongdao_one allInput_tongdao_one;
        public static Page_Output_Tongdao_one Output_tongdao;
        public static EQ_Math EqMath_H = new EQ_Math(7);
        public static EQ_Math EqMath_L = new EQ_Math(7);
        /// <summary>
        /// 各通道32段EQ数据（设备的10段：0~8段对应0~8，第9段对应31）
        /// </summary>
        public static EQ_Math[] All_eq_math_input = newEQ_Maths(8, 32);
        /// <summary>
        /// Same shape as the input array: 8 channels of 32 bands each, built by newEQ_Maths.
        /// </summary>
        public static EQ_Math[] All_eq_math_output = newEQ_Maths(8, 32);

        /// <summary>
        /// Builds ch separate EQ_Math objects of num bands each, so no two channels share band
        /// data. A ch of 0 gives an empty array.
        /// </summary>
        private static EQ_Math[] newEQ_Maths(int ch, int num)
        {
            EQ_Math[] maths = new EQ_Math[ch];
            for (int i = 0; i < ch; i++)
            {
                maths[i] = new EQ_Math(num);
            }
            return maths;
        }

        /// <summary>
        /// 创建EQ窗口和模板页（在界面线程调用一次）
        /// </summary>
        public static void InitEQData()
        {
            // The template pages are created before the windows because the EQ pages take their
            // type tables from these templates.
            allInput_tongdao_one = new Page_Input_Tongdao_one();
            Output_tongdao = new Page_Output_Tongdao_one();
            inputWindow = new EQWindow_Input_TongDao();
            outputWindow = new EQWindow_Output_TongDao();
            outputWindow10 = new OutEQ10Window();
            // Built with the argument 1, unlike inputWindow, which uses the parameterless
            // constructor.
            outputWindow_YW = new EQWindow_Input_TongDao(1);
        }
    }
}
