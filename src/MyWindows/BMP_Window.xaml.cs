/*
 * Captures the control window's current content as an image, previews it, and saves it as a BMP
 * file on request.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace 上位机控制程序1.MyWindows
{
    /// <summary>
    /// 控制窗口当前画面的截图，可保存为BMP文件
    /// </summary>
    public partial class BMP_Window : Window
    {
        BitmapSource bmp;
        public BMP_Window()
        {
            InitializeComponent();
            FrameworkElement view = MainWindow.cw.Content as FrameworkElement;
            // The size is the content's laid-out size truncated to whole pixels, rendered at 96
            // DPI so one pixel matches one device-independent unit.
            RenderTargetBitmap rtb = new RenderTargetBitmap((int)view.ActualWidth, (int)view.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            rtb.Render(view);
            bmp = rtb;
            img.Source = bmp;
        }

        private void bt_save_Click(object sender, RoutedEventArgs e)
        {
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            MemoryStream ms = new MemoryStream();
            encoder.Save(ms);
            // The device model serves as the suggested file name.
            Clipboard.Savedata_Stream(ms.ToArray(), ".bmp", "BMP|*.bmp", QuanJu.Basic1.Model);
        }
    }
}
