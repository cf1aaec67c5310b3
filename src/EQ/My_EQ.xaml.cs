/*
 * Hosts the controls for one EQ band; it only loads its XAML, and the owning page handles the
 * edits.
 */
using System.Windows.Controls;

namespace 上位机控制程序1
{
    /// <summary>
    /// EQ一段的参数：类型、频率、增益、Q和直通，由所在页面处理编辑
    /// </summary>
    public partial class My_EQ : UserControl
    {
        public My_EQ()
        {
            InitializeComponent();
        }
    }
}
