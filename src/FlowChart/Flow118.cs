using System.Windows.Controls;
using System.Windows.Navigation;

namespace 上位机控制程序1.FlowChart.Flow118
{
    /// <summary>
    /// GALVEMEX 输入 (流程 I/J)
    /// </summary>
    public class GALVEMEX_Flow_in : IXRATRA.XC44Input { }

    /// <summary>
    /// GALVEMEX 输出 (流程 I/J)
    /// </summary>
    public class GALVEMEX_Flow_out : IXRATRA.IxratraOutput_117
    {
        //输出EQ由 RD_44.setSynData_GALVEMEX 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// GL212A 输入 (流程 n/q)
    /// </summary>
    public class GL212A_Flow_in : IXRATRA.XC44Input { }

    /// <summary>
    /// DP-1 输入 (流程 r)
    /// </summary>
    public class DP1_Flow_In : IXRATRA.XC44Input { }

    /// <summary>
    /// DP-1 输出 (流程 r)
    /// </summary>
    public class DP1_Flow_Out : GL212A_Flow_out
    {
        //输出EQ由 RD_Active.setSynData_DP_1 填入7段窗口
        protected override bool showOutEQ(int td) { return FileTools.FlowChartTool.ShowOutputEQ7(td); }
    }

    /// <summary>
    /// DD (流程 K) 只有一页流程图：输入，每个输入旁边是它的音源页(模拟/Dante)，下方是输出
    /// </summary>
    public class DD_Flow : IXRATRA.XC44Input
    {
        public DD_Flow()
        {
            addSourePage(source1, QuanJu.CH1);
            addSourePage(source2, QuanJu.CH2);
            addSourePage(source3, QuanJu.CH3);
            addSourePage(source4, QuanJu.CH4);
            //输出为DK的输出块（RD_DK.setCHOut），输出EQ同DK
            FileTools.FlowChartTool.AddBelow(this, new Device_DK_Output());
        }

        private void addSourePage(MyControls1.SoundSoureBox box, Variable.Channels ch)
        {
            Mypages.DD_SourePage page = new Mypages.DD_SourePage();
            page.setCHdata(ch);
            Frame fr = new Frame() { Content = page, NavigationUIVisibility = NavigationUIVisibility.Hidden };
            (box.Parent as Panel).Children.Insert(1, fr);
        }
    }

    /// <summary>
    /// LND (流程 k) 只有一页流程图：输入，下方是输出
    /// </summary>
    public class FlowLND : IXRATRA.XC44Input
    {
        public FlowLND()
        {
            FileTools.FlowChartTool.AddBelow(this, new GL212A_Flow_out());
        }
    }

    /// <summary>
    /// FDB_LC (流程 o) 只有一页流程图：输入，下方是输出
    /// </summary>
    public class FDB_LC_Flow : IXRATRA.XC44Input
    {
        public FDB_LC_Flow()
        {
            FileTools.FlowChartTool.AddBelow(this, new GL212A_Flow_out());
        }
    }
}
