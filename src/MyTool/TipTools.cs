/*
 * Shows firmware-version messages whose text comes from the first merged resource dictionary. One
 * is a plain tip shown through MainWindow.TipMessage, and the other is a question whose result
 * from MainWindow.Show_isokWindow is returned.
 */
using System.Windows;
using 上位机控制程序1.Mypages;
using 上位机控制程序1.MyWindows1;

namespace 上位机控制程序1.MyTool
{
    class TipTools
    {
        public static void showFirmwareVersionTip()
        {
            // Index 0 must exist, and a missing key gives null text because of the as cast.
            ResourceDictionary skinDictionary = Application.Current.Resources.MergedDictionaries[0];

            string application = skinDictionary["FirmwareV_tip"] as string;
            MainWindow.TipMessage((int)Window_IsOk.Window_Tip_status.ok, application);
        }
        public static bool showFirmwareVersionTip_ask()
        {
            ResourceDictionary skinDictionary = Application.Current.Resources.MergedDictionaries[0];

            string application = skinDictionary["FirmwareV_ask_tip"] as string;
            return MainWindow.Show_isokWindow(application);
        }
    }
}
