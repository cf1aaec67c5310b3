/*
 * Keeps the minimum rank for each gated function in MinRanks and stores it in the config entry as
 * a comma-separated list. For example, the defaults are saved as 1,1,1,1,2,2,2.
 */
using System;
using System.Linq;

namespace 上位机控制程序1
{
    /// <summary>
    /// 权限配置：每个功能需要的最低权限，保存在配置文件的 RankConfig 项
    /// 顺序：输入音量、输入音源、输出静音、待机、输出限幅、输出桥接、面板锁
    /// </summary>
    class RankConfig
    {
        public static int[] MinRanks = { 1, 1, 1, 1, 2, 2, 2 };
        /// <summary>
        /// 启动时读取，没有保存过时用默认值
        /// </summary>
        public static void ReadData()
        {
            string value = new Configs().GetConfig("RankConfig");
            if (value == null)
                return;
            // Any piece that is not an integer becomes -1, so the check below rejects the whole
            // list.
            int[] ranks = value.Split(',').Select(s => { int n; return Int32.TryParse(s, out n) ? n : -1; }).ToArray();
            // The saved list replaces the defaults only if it has the same number of entries and
            // none is negative; otherwise the current values stay.
            if (ranks.Length == MinRanks.Length && ranks.All(n => n >= 0))
                MinRanks = ranks;
        }
        /// <summary>
        /// 关闭时保存
        /// </summary>
        public static void SaveData()
        {
            new Configs().UpdateConfig("RankConfig", String.Join(",", MinRanks));
        }
    }
}
