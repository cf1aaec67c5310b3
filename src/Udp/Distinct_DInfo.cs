/*
 * Stores device replies or online reports and compares them by IP and Order, so replies from one
 * device to one command count as duplicates.
 */
using System.Collections.Generic;

namespace 上位机控制程序1.Udp
{
    class deviceInfo
    {
        public  int Order = -1;
        public  string IP = "";
        public int CH = -1;
        public byte[] Data;
        public bool Online = true;
        public bool isProcessed = false;
        public deviceInfo(int order, int ch, string ip, byte[] data)
        {
            // A channel below 0, or 255 and above, is stored as 0.
            if (ch < 0 || ch >= 255) ch = 0;
            IP = ip;
            CH = ch;
            Order = order;
            Data = data;
        }
        public deviceInfo(int order, string ip, bool online)
        {
            IP = ip;
            Order = order;
            Online = online;
        }
    }
    class Distinct_DInfo : IEqualityComparer<deviceInfo>
    {
        /// <summary>
        /// A match also sets isProcessed on di2.
        /// </summary>
        public bool Equals(deviceInfo di1, deviceInfo di2)
        {
            bool a = di1.IP.Equals(di2.IP) && di1.Order == di2.Order;
            if (a)
                di2.isProcessed = true;
            return a;
        }

        /// <summary>
        /// A constant hash puts every pair through Equals, so only IP and Order decide.
        /// </summary>
        public int GetHashCode(deviceInfo obj)
        {
            return 0;
        }
    }
}
