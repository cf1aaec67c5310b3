/*
 * Tracks whether one output channel, numbered from 0 in TD, belongs to the full output link and to
 * the RMS link, raising PropertyChanged for the bound check boxes.
 */
using System.ComponentModel;

namespace 上位机控制程序1.Variable
{
    /// <summary>
    /// 一个输出通道的链接勾选，TD从0开始；链接的通道位记在LinkFunction里
    /// </summary>
    class Lingks : INotifyPropertyChanged
    {
        public readonly int TD;
        /// <summary>
        /// 为false时改动不通知界面，界面保持原来的勾选
        /// </summary>
        public bool isSend = true;
        private bool all;
        private bool rms;
        public event PropertyChangedEventHandler PropertyChanged;

        public Lingks(int td)
        {
            TD = td;
        }
        /// <summary>
        /// 该通道在输出链接里（EQ、RMS、Peak）
        /// </summary>
        public bool out_All
        {
            get { return all; }
            set { all = value; send("out_All"); }
        }
        /// <summary>
        /// 该通道在RMS链接里，链接时不能单独设自动RMS
        /// </summary>
        public bool out_RMS
        {
            get { return rms; }
            set { rms = value; send("out_RMS"); }
        }
        private void send(string name)
        {
            // With isSend false the fields still change but no event is raised, so bound controls
            // show the old state until a later notification.
            if (isSend && PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
