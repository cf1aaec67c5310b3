/*
 * Stores eight source names and eight output names for the current device as one config entry
 * keyed by its MAC. Saving joins all sixteen names with newlines, sources first and then outputs.
 * Reading splits that string and restores name i and name i+8 as a pair. When there is no current
 * device, both methods do nothing.
 */
using System;

namespace 上位机控制程序1
{
    /// <summary>
    /// 设备的音源名称和输出（音箱）名称，按设备MAC保存在配置文件里
    /// </summary>
    class FalseSpeaker
    {
        private const int NameNum = 8;
        private static string getKey()
        {
            if (QuanJu.Basic1.BasicDevice == null)
                return null;
            // The key depends only on the MAC, so each device keeps its own names.
            return "FNames_" + QuanJu.Basic1.BasicDevice.MAC;
        }
        /// <summary>
        /// 界面开启时读取当前设备的名称
        /// </summary>
        public static void ReadDeviceFNames()
        {
            string key = getKey();
            if (key == null)
                return;
            string value = new Configs().GetConfig(key);
            // When no entry is saved, the current names are left unchanged.
            if (value == null)
                return;
            string[] names = value.Split('\n');
            // Pairs are read only while index i+8 exists. A full 16-part string restores all 8
            // pairs; a string with 8 or fewer parts restores none.
            for (int i = 0; i < NameNum && i + NameNum < names.Length; i++)
            {
                QuanJu.SourceNames.setSourceName(i, names[i]);
                QuanJu.OutNames.setOutName(i, names[i + NameNum]);
            }
        }
        /// <summary>
        /// 保存当前设备的名称
        /// </summary>
        public static void SaveDeviceFNames()
        {
            string key = getKey();
            if (key == null)
                return;
            string[] names = new string[NameNum * 2];
            for (int i = 0; i < NameNum; i++)
            {
                names[i] = QuanJu.SourceNames.getSourceName(i);
                names[i + NameNum] = QuanJu.OutNames.getOutName(i);
            }
            // The whole entry is overwritten with all sixteen names.
            new Configs().UpdateConfig(key, String.Join("\n", names));
        }
    }
}
