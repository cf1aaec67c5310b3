namespace 上位机控制程序1.Designer
{
    /// <summary>
    /// 功放软件的编组窗口，用DesignerWindow的界面和数据
    /// </summary>
    public class GroupWindow_AMP : DesignerWindow
    {
    }
}
