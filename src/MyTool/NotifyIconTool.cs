/*
 * Moves a WPF window into the system tray and back. InitNotifyIcon must run first: it keeps the
 * window and builds the tray icon with the application name from resources and the running
 * executable's icon. showNotifyIcon hides the window and shows the icon; clicking the icon
 * reverses this.
 */
using System;

namespace 上位机控制程序1.MyTool
{
    class NotifyIconTool
    {
        static System.Windows.Forms.NotifyIcon notifyIcon;
        static System.Windows.Window displayWidow;
        public static void InitNotifyIcon(System.Windows.Window wdow)
        {
            // The name is read from the first merged resource dictionary's "APPName" key; its
            // absence would fail the cast or lookup here.
            System.Windows.ResourceDictionary rd = System.Windows.Application.Current.Resources.MergedDictionaries[0];
            string APPName = (string)rd["APPName"];
            displayWidow = wdow;
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.Text = APPName;
            notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            notifyIcon.Click += NotifyIconClick;
        }
        static void NotifyIconClick(object sender, EventArgs e)
        {
            // Acts only while the icon is shown, so a click during a restore does nothing twice.
            if (notifyIcon.Visible == true)
            {
                notifyIcon.Visible = false;
                // ShowInTaskbar is restored before Show so the window reappears with its taskbar
                // button.
                displayWidow.ShowInTaskbar = true;
                displayWidow.Show();
                displayWidow.WindowState = System.Windows.WindowState.Normal;
            }
        }
        public static void showNotifyIcon()
        {
            notifyIcon.Visible = true;
            displayWidow.ShowInTaskbar = false;
            displayWidow.WindowState = System.Windows.WindowState.Minimized;
            displayWidow.Hide();
        }

    }
}
