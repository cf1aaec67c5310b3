/*
 * Renames one device. The typed name is trimmed and padded to a fixed 32-byte field, sent over
 * UDP, and the dialog closes only when the device acknowledges.
 */
using System.Text;
using System.Windows;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// UpdateWindow_User.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateWindow_User : Window
    {
        /// <summary>
        /// Set by init. It must be called before OK, or the rename goes to an empty address.
        /// </summary>
        private string IP = "";
        public UpdateWindow_User()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 修改这台设备的名称
        /// </summary>
        public void init(string IP, string AutoName)
        {
            this.IP = IP;
            Title = IP;
            tb_name.Text = AutoName;
            tb_name.SelectAll();
        }
        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            //名称32字节，超出时从末尾逐字裁剪，不足补0
            string name = tb_name.Text;
            // Encoding.Default can use more than one byte per character, so trimming is by bytes.
            // Example: 20 two-byte characters make 40 bytes, and four characters are removed to
            // reach 32.
            byte[] bytes = Encoding.Default.GetBytes(name);
            while (bytes.Length > 32)
            {
                name = name.Remove(name.Length - 1);
                bytes = Encoding.Default.GetBytes(name);
            }
            UDP.setSendIP(IP);
            // The flag is cleared first so the wait sees only the acknowledgement for this rename.
            UDP.isSendSuccess = false;
            // Pads with zeros to exactly 32 bytes. An empty name sends 32 zero bytes.
            UDP.SendStruct(Struct_test.Gongneng.rename_code, 0, UDP_tool.byteMerger(bytes, new byte[32 - bytes.Length]));
            UDP_tool.waitSendSuccess(2);
            //成功后关闭，列表刷新后显示新名称
            if (UDP.isSendSuccess)
                DialogResult = true;
            else
                MainWindow.TipMessage(1, (string)FindResource("failure"));
        }
    }
}
