/*
 * Models one channel's EQ as an ordered list of bands and draws its magnitude response.
 * EQ_duan.dBAt gives a band's gain in dB at a frequency from an analog prototype chosen by type
 * name. EQ_Math samples each band at one point per two pixels along a log-frequency axis, caches
 * each band's curve, adds the curves in dB for the total, and maps dB to canvas points. The page
 * sets the canvas size and creates polyline and polyline_one, then calls ChangePolyline for the
 * total curve or ChangePloy_one for one band. The band coordinate properties convert through the
 * owning EQ_Math, so they follow the current canvas size.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace 上位机控制程序1
{
    /// <summary>
    /// 一个通道的EQ：各段参数、画布坐标换算和曲线（各段dB之和）
    /// 画布横轴为20Hz~20kHz对数，纵轴以中线为0dB，上下各MaxdB
    /// </summary>
    public class EQ_Math
    {
        /// <summary>
        /// The axis spans three decades. ±MaxdB fills half the canvas height on each side of the
        /// middle.
        /// </summary>
        public const double MinHz = 20, MaxHz = 20000, MaxdB = 20;
        //画布大小，页面按canvas1设置
        public double canvas_ActualWidth = 900;
        /// <summary>
        /// After a size change, setPloyLine recomputes any cached band curve whose length no longer
        /// matches PointNum.
        /// </summary>
        public double canvas_ActualHeight = 300;
        /// <summary>
        /// 通道直通：为true时曲线为0dB直线
        /// </summary>
        public bool CH_bypass = false;
        public List<EQ_duan> EQ_duan_list = new List<EQ_duan>();
        //各段曲线和总曲线（每2个像素一个点，单位dB）
        private double[][] duan_curves;
        /// <summary>
        /// curve is rebuilt from scratch on every setPloyLine. A duan_curves slot stays null until
        /// its band is first computed.
        /// </summary>
        private double[] curve;
        //由页面创建并放入画布
        public Polyline polyline;
        public Polyline polyline_one;
        private List<My_EQ> my_EQs;

        /// <summary>
        /// num段，第一段为高通，最后一段为低通，其余为EQ
        /// </summary>
        public EQ_Math(int num)
        {
            for (int i = 0; i < num; i++)
            {
                EQ_duan duan = new EQ_duan(this);
                // A single band is neither high-pass nor low-pass, so a crossover type on it gives
                // 0 dB.
                duan.isHP = i == 0 && num > 1;
                duan.isLP = i == num - 1 && num > 1;
                EQ_duan_list.Add(duan);
            }
            duan_curves = new double[num][];
        }

        /// <summary>
        /// 各段的控件，与EQ_duan_list同序
        /// </summary>
        public List<My_EQ> My_EQs
        {
            get
            {
                if (my_EQs == null)
                    my_EQs = new List<My_EQ>();
                return my_EQs;
            }
        }

        #region 坐标换算
        public double HzForX(double hz)
        {
            // With width 900, 2000 Hz gives 900*log10(100)/log10(1000) = 600, and 20 Hz gives 0.
            return canvas_ActualWidth * Math.Log10(hz / MinHz) / Math.Log10(MaxHz / MinHz);
        }
        public double XForHz(double x)
        {
            // This is the inverse of HzForX. With width 900, x = 450 gives 20*1000^0.5, about 632
            // Hz.
            return MinHz * Math.Pow(MaxHz / MinHz, x / canvas_ActualWidth);
        }
        /// <summary>
        /// 相对中线的Y，增益为正时在中线上方（Y为负）
        /// </summary>
        public double dBForY(double dB)
        {
            // With height 300, +10 dB gives -10/20*150 = -75, which is 75 px above the middle.
            return -dB / MaxdB * canvas_ActualHeight / 2;
        }
        public double YFordB(double y)
        {
            return -y / (canvas_ActualHeight / 2) * MaxdB;
        }
        /// <summary>
        /// 相位：±180度对应上下半个画布
        /// </summary>
        public double DegreesForY(double degrees)
        {
            // With height 300, +90 degrees gives -75.
            return -degrees / 180 * canvas_ActualHeight / 2;
        }
        #endregion

        #region 曲线
        private int PointNum()
        {
            // Width 900 gives 451 points at x = 0, 2, …, 900, so both edges are covered.
            return (int)(canvas_ActualWidth / 2) + 1;
        }
        /// <summary>
        /// 计算第index段的曲线
        /// </summary>
        public void setPloyLine_one2(int index)
        {
            if (index < 0 || index >= EQ_duan_list.Count)
                return;
            double[] c = new double[PointNum()];
            for (int k = 0; k < c.Length; k++)
            {
                // Pixel steps become frequencies, so the samples are evenly spaced in log
                // frequency.
                c[k] = EQ_duan_list[index].dBAt(XForHz(k * 2));
            }
            duan_curves[index] = c;
        }
        /// <summary>
        /// 计算前num段的曲线
        /// </summary>
        public void setPloyLine2(int num)
        {
            for (int i = 0; i < num && i < EQ_duan_list.Count; i++)
            {
                setPloyLine_one2(i);
            }
        }
        /// <summary>
        /// 总曲线为前num段之和（dB），未计算的段先计算
        /// </summary>
        public void setPloyLine(int num)
        {
            // When bypass is on, curve stays all zeros and draws a flat 0 dB line.
            curve = new double[PointNum()];
            if (CH_bypass)
                return;
            for (int i = 0; i < num && i < EQ_duan_list.Count; i++)
            {
                // A cached curve is reused unless it is missing or its length no longer matches. A
                // changed band parameter alone does not trigger a recompute here.
                if (duan_curves[i] == null || duan_curves[i].Length != curve.Length)
                    setPloyLine_one2(i);
                for (int k = 0; k < curve.Length; k++)
                {
                    // Adding dB values equals multiplying the magnitudes of bands in series.
                    curve[k] += duan_curves[i][k];
                }
            }
        }
        /// <summary>
        /// 重算各段和总曲线并画出
        /// </summary>
        public void ChangePolyline()
        {
            // Every band is recomputed before summing, so the sum never uses a stale curve after a
            // parameter edit.
            setPloyLine2(EQ_duan_list.Count);
            setPloyLine(EQ_duan_list.Count);
            if (polyline != null)
                polyline.Points = toPoints(curve);
        }
        /// <summary>
        /// 重算并画出第index段自己的曲线
        /// </summary>
        public void ChangePloy_one(int index)
        {
            if (polyline_one == null || index < 0 || index >= EQ_duan_list.Count)
                return;
            setPloyLine_one2(index);
            // Only polyline_one is redrawn; the total curve keeps its old points.
            polyline_one.Points = toPoints(duan_curves[index]);
        }
        private PointCollection toPoints(double[] c)
        {
            PointCollection points = new PointCollection();
            for (int k = 0; k < c.Length; k++)
            {
                //限制在画布附近，避免极小值
                double y = Math.Max(-canvas_ActualHeight, Math.Min(canvas_ActualHeight, dBForY(c[k])));
                // This shifts from middle-relative Y to canvas coordinates with 0 at the top.
                points.Add(new Point(k * 2, y + canvas_ActualHeight / 2));
            }
            return points;
        }
        public void CH_bypass_ON(int num)
        {
            CH_bypass = true;
            // num only matters when turning bypass off; while bypass is on, the curve is flat
            // whatever num is.
            setPloyLine(num);
            if (polyline != null)
                polyline.Points = toPoints(curve);
        }
        public void CH_bypass_OFF(int num)
        {
            CH_bypass = false;
            // When num is below the band count, only the first num bands are summed.
            setPloyLine(num);
            if (polyline != null)
                polyline.Points = toPoints(curve);
        }
        #endregion
    }

    /// <summary>
    /// EQ的一段，按类型名、频率、增益和Q计算响应（模拟原型，s=j·f/f0）
    /// </summary>
    public class EQ_duan
    {
        /// <summary>
        /// The _value fields are in Hz and dB. EQduan_Hz and EQduan_Boost are canvas views of these
        /// same values.
        /// </summary>
        public double EQduan_Hz_value = 1000;
        public double EQduan_Boost_value = 0;
        public double EQduan_Q = 1;
        /// <summary>
        /// 类型序号（类型表中的位置），负数见type_data
        /// </summary>
        public int EQduan_type = 0;
        /// <summary>
        /// 类型名，如"Peaking"、"24dB_L-R"，由页面按类型表设置
        /// </summary>
        public string EQduan_typeName;
        public bool bypass = false;
        public bool isHP = false;
        public bool isLP = false;
        private EQ_Math eq_math;
        //贝塞尔各阶-3dB归一化系数
        private static double[] besselNorm = new double[9];

        public EQ_duan(EQ_Math math)
        {
            eq_math = math;
        }

        /// <summary>
        /// 画布X坐标
        /// </summary>
        public double EQduan_Hz
        {
            get { return eq_math.HzForX(EQduan_Hz_value); }
            // A canvas X is converted back to Hz using the current canvas width.
            set { EQduan_Hz_value = eq_math.XForHz(value); }
        }
        /// <summary>
        /// 相对画布中线的Y坐标
        /// </summary>
        public double EQduan_Boost
        {
            get { return eq_math.dBForY(EQduan_Boost_value); }
            set { EQduan_Boost_value = eq_math.YFordB(value); }
        }

        /// <summary>
        /// 该段在hz处的增益(dB)
        /// </summary>
        public double dBAt(double hz)
        {
            // A bypassed or untyped band returns 0 dB and adds nothing to the channel sum.
            if (bypass || string.IsNullOrEmpty(EQduan_typeName))
                return 0;
            // w is the frequency relative to the band frequency, so w = 1 at the band's own
            // frequency.
            double w = hz / EQduan_Hz_value;
            Complex s = new Complex(0, w);
            // A Q of zero or below is replaced by 0.01 so the divisions by q stay finite.
            double q = EQduan_Q > 0 ? EQduan_Q : 0.01;
            // A = 10^(gain/40), so A² is the linear gain. For example, +6 dB gives A ≈ 1.41.
            double A = Math.Pow(10, EQduan_Boost_value / 40);
            Complex h;
            switch (EQduan_typeName)
            {
                case "Peaking":
                    // At w = 1, s² + 1 = 0, so |H| = (A/q)/(1/(Aq)) = A², the full boost. Far from
                    // the center, H tends to 1 (0 dB).
                    h = (s * s + s * A / q + 1) / (s * s + s / (A * q) + 1);
                    break;
                case "Low_Shelf":
                    // As w tends to 0, H tends to A·A = A², the full gain. As w tends to infinity,
                    // H tends to A·1/A = 1 (0 dB).
                    h = A * (s * s + s * Math.Sqrt(A) / q + A) / (A * s * s + s * Math.Sqrt(A) / q + 1);
                    break;
                case "High_Shelf":
                    // This is the mirror of Low_Shelf: 0 dB at low w and A² at high w.
                    h = A * (A * s * s + s * Math.Sqrt(A) / q + 1) / (s * s + s * Math.Sqrt(A) / q + A);
                    break;
                case "All_Pass-1st":
                case "All_Pass-2nd":
                    //全通只改变相位
                    return 0;
                case "General_Low":
                    // At w = 1, |H| = q, so a Q above about 0.707 makes a peak.
                    h = 1 / (s * s + s / q + 1);
                    break;
                case "General_High":
                    h = s * s / (s * s + s / q + 1);
                    break;
                case "Butterworth_Low":
                    return butterworth(w, 2);
                case "Butterworth_High":
                    // Passing 1/w mirrors the low-pass formula into a high-pass with the same
                    // corner.
                    return butterworth(1 / w, 2);
                case "Bessel_Low":
                    return bessel(w, 2);
                case "Bessel_High":
                    return bessel(1 / w, 2);
                default:
                    // Any other name is tried as a crossover; a name that does not parse gives 0
                    // dB.
                    return crossover(w);
            }
            return toDB(h.Magnitude);
        }

        /// <summary>
        /// 分频器："12dB_Bworth"、"24dB_L-R"等，每6dB/oct一阶；首段高通，末段低通
        /// </summary>
        private double crossover(double w)
        {
            string name = EQduan_typeName;
            // A name such as "24dB_L-R" splits at "dB_": "24" is parsed as the slope and "L-R"
            // selects the family.
            int i = name.IndexOf("dB_");
            int slope;
            if (i < 0 || !int.TryParse(name.Substring(0, i), out slope) || (!isHP && !isLP))
                return 0;
            // 24 dB/oct gives order 4, and 12 gives order 2.
            int order = slope / 6;
            // The first band uses f0/f, which turns the low-pass prototype into a high-pass.
            double x = isHP ? 1 / w : w;
            switch (name.Substring(i + 3))
            {
                case "Bworth":
                    return butterworth(x, order);
                case "Bessel":
                    return bessel(x, order);
                case "L-R":
                    //两个order/2阶巴特沃斯串联，f0处-6dB
                    return 2 * butterworth(x, order / 2);
                default:
                    return 0;
            }
        }
        //低通原型，x为f/f0（高通传f0/f）
        private static double butterworth(double x, int order)
        {
            // |H| = 1/sqrt(1+x^(2n)). At x = 1 this is -3.01 dB for every order. For order 2 at x
            // = 2 it is 1/sqrt(17), about -12.3 dB.
            return toDB(1 / Math.Sqrt(1 + Math.Pow(x, 2 * order)));
        }
        private static double bessel(double x, int order)
        {
            if (besselNorm[order] == 0)
            {
                //找|H|=-3dB的频率，使截止频率为f0
                double lo = 0.1, hi = 10;
                // The search bisects geometrically between 0.1 and 10 for 60 steps. The magnitude
                // falls as w rises, so while it is above -3 dB the crossing lies higher.
                for (int k = 0; k < 60; k++)
                {
                    double mid = Math.Sqrt(lo * hi);
                    if (besselMagnitude(mid, order) > 1 / Math.Sqrt(2)) lo = mid; else hi = mid;
                }
                // Scaling x by the -3 dB frequency puts the cutoff at x = 1, the band frequency.
                besselNorm[order] = lo;
            }
            return toDB(besselMagnitude(x * besselNorm[order], order));
        }
        //反向贝塞尔多项式 θn(s)=Σ(2n-k)!/(2^(n-k)k!(n-k)!)s^k，|H|=θn(0)/|θn(jw)|
        private static double besselMagnitude(double w, int order)
        {
            Complex sum = 0;
            Complex sk = 1;
            double a0 = 0;
            for (int k = 0; k <= order; k++)
            {
                // For order 2 this gives 3, 3 and 1, which is the polynomial s²+3s+3.
                double a = factorial(2 * order - k) / (Math.Pow(2, order - k) * factorial(k) * factorial(order - k));
                if (k == 0) a0 = a;
                sum += a * sk;
                sk *= new Complex(0, w);
            }
            // Dividing by the constant term makes the gain 1 (0 dB) at w = 0.
            return a0 / sum.Magnitude;
        }
        private static double factorial(int n)
        {
            double r = 1;
            for (int i = 2; i <= n; i++) r *= i;
            return r;
        }
        private static double toDB(double magnitude)
        {
            // The result is floored at -200 dB, which also catches log10(0) = -infinity.
            return Math.Max(-200, 20 * Math.Log10(magnitude));
        }
    }
}
