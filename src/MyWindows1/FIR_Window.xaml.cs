/*
 * Draws the magnitude response of a set of FIR taps on a canvas. The response is computed directly
 * at each plotted frequency, using the same x-to-Hz and dB-to-y mapping as the EQ curves.
 */
using System;
using System.Numerics;
using System.Windows;
using System.Windows.Media;

namespace 上位机控制程序1.MyWindows1
{
    /// <summary>
    /// 显示FIR系数的幅频响应（48kHz），坐标与EQ曲线相同
    /// </summary>
    public partial class FIR_Window : Window
    {
        /// <summary>
        /// The taps must be set before the window loads. If they are still null, nothing is drawn.
        /// </summary>
        public float[] data;
        public FIR_Window()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (data == null)
                return;
            EQ_Math eq_math = new EQ_Math(0) { canvas_ActualWidth = canvas1.Width, canvas_ActualHeight = canvas1.Height };
            PointCollection points = new PointCollection();
            // Samples every 2 pixels. Each x is turned into a frequency and the sum of taps times
            // e^(-j2πfk/48000) is taken. Example: taps {0.5, 0.5} at 12000 Hz give 0.5 − 0.5j,
            // with magnitude 0.707, about −3 dB.
            for (double x = 0; x <= canvas1.Width; x += 2)
            {
                double hz = eq_math.XForHz(x);
                Complex sum = 0;
                for (int k = 0; k < data.Length; k++)
                {
                    sum += data[k] * Complex.FromPolarCoordinates(1, -2 * Math.PI * hz * k / 48000);
                }
                // The 1e-10 floor caps a null at −200 dB instead of taking the log of zero. The y
                // value is then clamped to the canvas height.
                double y = eq_math.dBForY(20 * Math.Log10(Math.Max(sum.Magnitude, 1e-10))) + canvas1.Height / 2;
                points.Add(new Point(x, Math.Max(0, Math.Min(canvas1.Height, y))));
            }
            polyline.Points = points;
        }
    }
}
