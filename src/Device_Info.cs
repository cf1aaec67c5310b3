/*
 * Holds one device row for data binding. Each settable property raises PropertyChanged with its
 * own name so bound views refresh. TDs and ModeNumber are computed from the input and output
 * channel counts. FlowNum, V_devcie, DVN_Number and HV_num are plain fields that raise no
 * notification, so a bound view does not see later changes to them.
 */
using System.ComponentModel;

namespace 上位机控制程序1
{
    /// <summary>
    /// 设备列表的一行：搜索回复、RS485轮询或演示模式加入。界面绑定，属性改变时通知
    /// </summary>
    public class Device_Info : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private int id;
        private string autoName = "";
        private string mode = "";
        private string state = "";
        private bool online = false;
        private string mac = "";
        private string ip = "";
        private int v_num = 0;
        private int inputTD = 0;
        private int outputTD = 0;

        //序号，从1开始，与表格顺序相同
        public int ID { get { return id; } set { id = value; OnPropertyChanged("ID"); } }
        //设备名称
        public string AutoName { get { return autoName; } set { autoName = value; OnPropertyChanged("AutoName"); } }
        //型号
        public string Mode { get { return mode; } set { mode = value; OnPropertyChanged("Mode"); } }
        //通道数，输入x输出
        public string TDs { get { return inputTD + "x" + outputTD; } }
        //运行状态
        public string State { get { return state; } set { state = value; OnPropertyChanged("State"); } }
        public bool Online { get { return online; } set { online = value; OnPropertyChanged("Online"); } }
        public string MAC { get { return mac; } set { mac = value; OnPropertyChanged("MAC"); } }
        //网络设备为IP地址，485设备为"RS485-地址"，演示设备为"Demo"
        public string IP { get { return ip; } set { ip = value; OnPropertyChanged("IP"); } }
        //设备版本号（与上位机VN比较）
        public int V_num { get { return v_num; } set { v_num = value; OnPropertyChanged("V_num"); } }
        /// <summary>
        /// TDs depends on both counts, so changing either count also raises "TDs". For example, 4
        /// inputs and 8 outputs read "4x8".
        /// </summary>
        public int InputTD { get { return inputTD; } set { inputTD = value; OnPropertyChanged("InputTD"); OnPropertyChanged("TDs"); } }
        /// <summary>
        /// The same double notification as InputTD. ModeNumber for 4 inputs and 8 outputs is
        /// 4*100+8 = 408.
        /// </summary>
        public int OutputTD { get { return outputTD; } set { outputTD = value; OnPropertyChanged("OutputTD"); OnPropertyChanged("TDs"); } }
        //流程图字母，"0"为无
        public string FlowNum = "0";
        //内部命令串号码，如"005"
        public string V_devcie = "";
        //解析DVN标志符
        public int DVN_Number = 0;
        //硬件版本号
        public int HV_num = 0;
        //模式计算种类：输入通道数*100+输出通道数，如4进4出为404
        public int ModeNumber { get { return inputTD * 100 + outputTD; } }

        private void OnPropertyChanged(string name)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
