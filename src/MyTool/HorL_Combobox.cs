/*
 * Two plain pairs of a full name and a shorthand, with no behaviour of their own.
 */
namespace 上位机控制程序1.MyTool
{
    public class HorL_Combobox
    {
        public string fullname { get; set; }
        public string shorthand { get; set; }
    }
    public class Duan_Combobox
    {
        public string fullname { get; set; }
        public string shorthand { get; set; }
    }

}
