/*
 * Shows the total number of devices and the number online for a device table, refreshed once a
 * second by a timer.
 */
using System;
using System.Linq;
using System.Windows.Threading;

namespace 上位机控制程序1.Mypages
{
    /// <summary>
    /// MainPage1.xaml 的交互逻辑：主界面左侧的设备统计
    /// </summary>
    public partial class MainPage1 : System.Windows.Controls.Page
    {
        private Main_Table main_Table;
        private DispatcherTimer timer = new DispatcherTimer();
        public MainPage1()
        {
            InitializeComponent();
            // The timer is set up here but does not run until setMainTable starts it, so
            // main_Table is never null when Tick fires.
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += (s, e) => refrashCount();
        }
        /// <summary>
        /// 统计这个设备表的设备数和在线数，每秒刷新
        /// </summary>
        public void setMainTable(Main_Table main_Table)
        {
            this.main_Table = main_Table;
            refrashCount();
            // Calling setMainTable again switches to the new table. Start on a timer that is
            // already running has no further effect.
            timer.Start();
        }
        private void refrashCount()
        {
            // Both counts come from one array snapshot, so they always agree with each other.
            Device_Info[] devices = main_Table.Main_DeivesData.ToArray();
            tb_count.Text = devices.Length + "";
            tb_online.Text = devices.Count(d => d.Online) + "";
        }
    }
}
