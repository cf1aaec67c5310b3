/*
 * Keeps one channel bitmask per link kind in a static array, with bit n standing for channel n+1.
 * A channel joins or leaves a link through setLink, or all channels do so through setLinkAll.
 * getLinkNum gives the mask to send for a channel, and getLinkTD expands a mask back into channel
 * indices. OutLinks holds the output checkbox state; FchooseAll keeps it in step with the masks,
 * and Clear_Link resets both.
 */
using System.Collections.Generic;
using 上位机控制程序1.Variable;

namespace 上位机控制程序1
{
    /// <summary>
    /// 通道链接：每种链接记一组通道位（bit0为通道1），发送时放在包头的Link里，设备同时修改链接的通道
    /// </summary>
    class LinkFunction
    {
        public enum LinkName
        {
            link_Involume,//输入音量
            link_FIR,
            link_OutEQ,//输出EQ
            link_OutRMS,
            link_Outpeak,
            link_Outmute,//输出静音
        }
        /// <summary>
        /// The array is indexed by the LinkName value, one entry per member, so the enum and the
        /// array length must stay the same size.
        /// </summary>
        private static int[] Links = new int[6];
        /// <summary>
        /// 输出通道1-8的链接勾选（限幅和EQ窗口）
        /// </summary>
        public static Lingks[] OutLinks = { new Lingks(0), new Lingks(1), new Lingks(2), new Lingks(3), new Lingks(4), new Lingks(5), new Lingks(6), new Lingks(7) };

        /// <summary>
        /// 链接的通道位。TD为-1时返回整组；通道不在链接里时返回0，只改本通道
        /// </summary>
        public static int getLinkNum(LinkName name, int TD = -1)
        {
            int links = Links[(int)name];
            // With mask 0b0101 (channels 1 and 3), TD 2 returns 5 and TD 1 returns 0.
            if (TD < 0 || (links & (1 << TD)) != 0)
                return links;
            return 0;
        }
        /// <summary>
        /// 通道位转通道号，从0开始由小到大
        /// </summary>
        public static int[] getLinkTD(int links)
        {
            List<int> tds = new List<int>();
            // Only the low 8 bits are read; higher bits are ignored.
            for (int i = 0; i < 8; i++)
            {
                if ((links & (1 << i)) != 0)
                    tds.Add(i);
            }
            return tds.ToArray();
        }
        /// <summary>
        /// 一个通道加入或退出链接
        /// </summary>
        public static void setLink(LinkName name, int TD, bool isLink)
        {
            if (isLink)
                Links[(int)name] |= 1 << TD;
            else
                Links[(int)name] &= ~(1 << TD);
        }
        /// <summary>
        /// 前num个通道全部链接或全部取消
        /// </summary>
        public static void setLinkAll(LinkName name, bool isAll, int num)
        {
            // num 4 gives 0b1111 = 15, and num 0 gives 0.
            Links[(int)name] = isAll ? (1 << num) - 1 : 0;
        }
        //全部输入音量链接
        public static void setLinkAll_InVol(bool isAll)
        {
            setLinkAll(LinkName.link_Involume, isAll, QuanJu.Basic1.InputTDNum);
        }
        //全部输出静音链接
        public static void setLinkAll_OutMute(bool isAll)
        {
            setLinkAll(LinkName.link_Outmute, isAll, QuanJu.Basic1.OutTDNum);
        }
        /// <summary>
        /// 反选：输出通道加入或退出EQ、RMS、Peak链接，结果写回勾选
        /// </summary>
        public static void FchooseAll(Lingks lingk)
        {
            // The toggle is decided by the EQ link alone. RMS and Peak are then set to match EQ,
            // even if they differed before.
            bool isLink = getLinkNum(LinkName.link_OutEQ, lingk.TD) == 0;
            setLink(LinkName.link_OutEQ, lingk.TD, isLink);
            setLink(LinkName.link_OutRMS, lingk.TD, isLink);
            setLink(LinkName.link_Outpeak, lingk.TD, isLink);
            lingk.out_RMS = isLink;
            lingk.out_All = isLink;
        }
        /// <summary>
        /// 退出设备时清除所有链接
        /// </summary>
        public static void Clear_Link()
        {
            // A fresh array replaces all masks at once.
            Links = new int[Links.Length];
            foreach (Lingks lingk in OutLinks)
            {
                lingk.out_RMS = false;
                lingk.out_All = false;
            }
        }
    }
}
