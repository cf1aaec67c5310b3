/*
 * Builds one channel's EQ editor and keeps three views in step: the EQ_duan data in eq_math, a row
 * of My_EQ parameter boxes, and one draggable Thumb per band on the curve canvas. Text boxes, type
 * boxes, bypass checkboxes and drags all update the band first. changeDuan then moves the thumb,
 * rewrites the boxes and redraws both polylines, and sendEQ sends a UDP write for that band. On
 * load the page asks the device for the whole channel. While senddata_flag is 1, controls are
 * being filled from device data and nothing is sent.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using 上位机控制程序1.MyTool;
using 上位机控制程序1.Udp;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// 一个通道的EQ页：曲线画布、各段拖动点和参数，编辑的段发送到设备
    /// </summary>
    public partial class Page_Input_Tongdao_one : UserControl
    {
        public EQ_Math eq_math;
        /// <summary>
        /// One thumb per band, indexed like EQ_duan_list; each Thumb's Tag holds its band index.
        /// </summary>
        public Thumb[] thumbs;
        /// <summary>
        /// 为1时控件由设备数据填写，不发送
        /// </summary>
        public int senddata_flag = 0;
        /// <summary>
        /// 通道，从0开始，为所在标签页的序号（EQ窗口创建时填写）
        /// </summary>
        public int TD = 0;
        /// <summary>
        /// 0输入 1输出
        /// </summary>
        public byte in_out = 0;
        /// <summary>
        /// 类型表来源（MainWindow.init12EQ填写），为null时用QuanJu.EqMath_H
        /// </summary>
        public EQ_Math Type_math;

        /// <summary>
        /// The parameterless form, used by XAML, builds ten bands.
        /// </summary>
        public Page_Input_Tongdao_one() : this(10)
        {
        }
        /// <summary>
        /// num段：高通、EQ1..EQ(num-2)、低通
        /// </summary>
        public Page_Input_Tongdao_one(int num)
        {
            InitializeComponent();
            eq_math = new EQ_Math(num);
            // The curve math works in canvas coordinates and takes the canvas's fixed Width and
            // Height, because ActualWidth and ActualHeight are still zero before layout.
            eq_math.canvas_ActualWidth = canvas1.Width;
            eq_math.canvas_ActualHeight = canvas1.Height;
            eq_math.polyline_one = new Polyline() { Stroke = Brushes.Gray, StrokeThickness = 1 };
            eq_math.polyline = new Polyline() { Stroke = Brushes.DeepSkyBlue, StrokeThickness = 2 };
            // The gray single-band curve is added before the blue sum curve, so blue draws on top,
            // and both sit under the thumbs added later.
            canvas1.Children.Add(eq_math.polyline_one);
            canvas1.Children.Add(eq_math.polyline);
            thumbs = new Thumb[num];
            List<object> duans = new List<object>();
            for (int i = 0; i < num; i++)
            {
                // Each band gets a name and a start frequency. Example with num 10: band i starts
                // at MinHz*(MaxHz/MinHz)^(i/9), so band 0 is MinHz and band 9 is MaxHz. Math.Max
                // keeps num 1 from dividing by zero.
                EQ_duan duan = eq_math.EQ_duan_list[i];
                //段名：高低通用HorL_Combobox，EQ段用Duan_Combobox
                string fullname, shorthand;
                if (duan.isHP || duan.isLP)
                {
                    HorL_Combobox hl = new HorL_Combobox() { fullname = duan.isHP ? "High Pass" : "Low Pass", shorthand = duan.isHP ? "HP" : "LP" };
                    duans.Add(hl);
                    fullname = hl.fullname; shorthand = hl.shorthand;
                }
                else
                {
                    Duan_Combobox d = new Duan_Combobox() { fullname = "EQ " + i, shorthand = i.ToString() };
                    duans.Add(d);
                    fullname = d.fullname; shorthand = d.shorthand;
                }
                //初始频率在20Hz~20kHz按对数分布
                duan.EQduan_Hz_value = Math.Round(EQ_Math.MinHz * Math.Pow(EQ_Math.MaxHz / EQ_Math.MinHz, (double)i / Math.Max(1, num - 1)));

                My_EQ eq = new My_EQ();
                eq.la_name.Content = shorthand;
                // Every editor control carries its band index in Tag, which the shared handlers
                // cast back to int to find the band.
                eq.EQ_Type.Tag = i; eq.ck_bypass.Tag = i; eq.Fre.Tag = i; eq.Boost.Tag = i; eq.Q.Tag = i;
                eq.EQ_Type.SelectionChanged += EQ_Type_SelectionChanged;
                eq.ck_bypass.Click += ck_bypass_Click;
                foreach (TextBox tb in new TextBox[] { eq.Fre, eq.Boost, eq.Q })
                {
                    tb.LostFocus += TextBox_LostFocus;
                    tb.KeyDown += TextBox_KeyDown;
                }
                SP_EQ.Children.Add(eq);
                eq_math.My_EQs.Add(eq);

                Thumb t = new Thumb() { Width = 14, Height = 14, Tag = i, ToolTip = fullname, Background = Brushes.Orange };
                t.DragStarted += Thumb_DragStarted;
                t.DragDelta += Thumb_DragDelta;
                t.DragCompleted += Thumb_DragCompleted;
                canvas1.Children.Add(t);
                thumbs[i] = t;
                // Places the thumb and fills the text boxes before any device data arrives.
                showDuan(i);
            }
            cb_duan.ItemsSource = duans;
            // Selects band 0 so the gray single-band curve has a band to show.
            cb_duan.SelectedIndex = 0;
        }

        #region 各段控件
        public My_EQ HP { get { return eq_math.My_EQs[0]; } }
        public My_EQ EQ1 { get { return getEQ(1); } }
        public My_EQ EQ2 { get { return getEQ(2); } }
        public My_EQ EQ3 { get { return getEQ(3); } }
        public My_EQ EQ4 { get { return getEQ(4); } }
        public My_EQ EQ5 { get { return getEQ(5); } }
        public My_EQ EQ6 { get { return getEQ(6); } }
        public My_EQ EQ7 { get { return getEQ(7); } }
        public My_EQ EQ8 { get { return getEQ(8); } }
        public My_EQ LP { get { return eq_math.My_EQs[eq_math.My_EQs.Count - 1]; } }
        private My_EQ getEQ(int index)
        {
            // Returns null from the LP band's index onward. With 7 bands, EQ1..EQ5 exist and
            // EQ6..EQ8 are null.
            return index < eq_math.My_EQs.Count - 1 ? eq_math.My_EQs[index] : null;
        }
        #endregion

        /// <summary>
        /// 显示时刷新各段，并向设备读取该通道的EQ（回复由RD_All填入）
        /// </summary>
        public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Type lists are filled here rather than in the constructor, so a Type_math set by an
            // object initializer after construction is used.
            Init_Type();
            for (int i = 0; i < thumbs.Length; i++)
            {
                showDuan(i);
            }
            redraw();
            // In demo mode, or while this page is hidden, as the collapsed L editor is, no read
            // request is sent.
            if (QuanJu.TestFalge || Visibility != Visibility.Visible)
                return;
            Struct_test.structHeader header = new Struct_test.structHeader();
            header.Function_code = (byte)Struct_test.Gongneng.EQ_CH;
            header.Status_code = (byte)Struct_test.Responsed.Read;
            header.chx = (byte)TD;
            header.in_out_flag = in_out;
            // A read carries no payload; the header alone names the function, channel and
            // input/output side.
            UDP.send(header, null);
        }

        #region 类型
        /// <summary>
        /// 按EQduan_type设置各段的类型框（设备数据填完后调用）
        /// </summary>
        public void Init_Type()
        {
            for (int i = 0; i < eq_math.EQ_duan_list.Count; i++)
            {
                setType(i);
            }
        }
        /// <summary>
        /// 设置一段的类型框并重画曲线
        /// </summary>
        public void Set_Type(int segment)
        {
            setType(segment);
            redraw();
        }
        private void setType(int i)
        {
            EQ_duan duan = eq_math.EQ_duan_list[i];
            My_EQ eq = eq_math.My_EQs[i];
            setTypeItems(i);
            //负数为该段直通：-(t+1)即类型t
            duan.bypass = duan.EQduan_type < 0;
            // Example: EQduan_type -3 means type 2 bypassed, while 2 means type 2 active.
            int type = duan.bypass ? -duan.EQduan_type - 1 : duan.EQduan_type;
            int old = senddata_flag;
            // Setting the flag stops the SelectionChanged handler from treating this fill as a
            // user edit and sending it back.
            senddata_flag = 1;
            // A type the list does not contain leaves the box with no selection.
            eq.EQ_Type.SelectedIndex = type < eq.EQ_Type.Items.Count ? type : -1;
            eq.ck_bypass.IsChecked = duan.bypass;
            senddata_flag = old;
            duan.EQduan_typeName = eq.EQ_Type.SelectedItem as string;
        }
        /// <summary>
        /// 类型表取自模板：第0个为高通、第6个为低通、第1个为EQ段
        /// </summary>
        private void setTypeItems(int i)
        {
            ComboBox cb = eq_math.My_EQs[i].EQ_Type;
            EQ_Math m = Type_math ?? QuanJu.EqMath_H;
            // The list is filled only once per combo box, and only when the template has at least
            // seven bands, since index 6 is read.
            if (cb.Items.Count > 0 || m.My_EQs.Count < 7)
                return;
            // Example with 10 bands: band 0 copies template band 0, band 9 copies template band 6,
            // and bands 1..8 copy template band 1.
            int k = i == 0 ? 0 : (i == eq_math.EQ_duan_list.Count - 1 ? 6 : 1);
            foreach (object o in m.My_EQs[k].EQ_Type.Items)
            {
                cb.Items.Add(o);
            }
        }
        private void EQ_Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            //不冒泡到窗口的标签页
            e.Handled = true;
            // Ignores fills from device data and the -1 of a cleared selection.
            if (senddata_flag == 1 || cb.SelectedIndex < 0)
                return;
            int i = (int)cb.Tag;
            EQ_duan duan = eq_math.EQ_duan_list[i];
            duan.EQduan_typeName = cb.SelectedItem as string;
            // Keeps the sign encoding: with bypass on, choosing type 1 stores -2.
            duan.EQduan_type = duan.bypass ? -cb.SelectedIndex - 1 : cb.SelectedIndex;
            changeDuan(i);
            sendType(i);
        }
        private void ck_bypass_Click(object sender, RoutedEventArgs e)
        {
            int i = (int)(sender as CheckBox).Tag;
            EQ_duan duan = eq_math.EQ_duan_list[i];
            // The type is decoded before bypass changes and encoded again afterwards, so the
            // chosen type survives the toggle.
            int type = duan.bypass ? -duan.EQduan_type - 1 : duan.EQduan_type;
            duan.bypass = (sender as CheckBox).IsChecked == true;
            duan.EQduan_type = duan.bypass ? -type - 1 : type;
            changeDuan(i);
            sendType(i);
        }
        private void sendType(int i)
        {
            Struct_test.type_data data = new Struct_test.type_data();
            // The signed code is sent as-is, so the device sees bypass as a negative type.
            data.type_datas = (sbyte)eq_math.EQ_duan_list[i].EQduan_type;
            sendEQ(Struct_test.Gongneng.EQ_Type, i, data);
        }
        #endregion

        #region 频率 增益 Q
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                applyText(sender as TextBox);
        }
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            applyText(sender as TextBox);
        }
        /// <summary>
        /// 输入的值限制在范围内，改变时发送该段
        /// </summary>
        private void applyText(TextBox tb)
        {
            int i = (int)tb.Tag;
            EQ_duan duan = eq_math.EQ_duan_list[i];
            My_EQ eq = eq_math.My_EQs[i];
            double v;
            // Text that does not parse is replaced with the band's current values.
            if (!double.TryParse(tb.Text, out v))
            {
                showDuan(i);
                return;
            }
            if (tb == eq.Fre)
            {
                // Frequency is whole hertz within MinHz..MaxHz. If the rounded value equals the
                // stored one, the box is only redrawn and nothing is sent.
                v = Math.Max(EQ_Math.MinHz, Math.Min(EQ_Math.MaxHz, Math.Round(v)));
                if (v == Math.Round(duan.EQduan_Hz_value)) { showDuan(i); return; }
                duan.EQduan_Hz_value = v;
                Struct_test.freq_data data = new Struct_test.freq_data();
                data.freq_datas = (float)v;
                changeDuan(i);
                sendEQ(Struct_test.Gongneng.EQ_Freq, i, data);
            }
            else if (tb == eq.Boost)
            {
                // Gain is kept to one decimal within ±MaxdB; typing 3.46 gives 3.5.
                v = Math.Max(-EQ_Math.MaxdB, Math.Min(EQ_Math.MaxdB, Math.Round(v, 1)));
                if (v == Math.Round(duan.EQduan_Boost_value, 1)) { showDuan(i); return; }
                duan.EQduan_Boost_value = v;
                changeDuan(i);
                //增益和频率一起发送，收到时页面跟随（RD_All.setFreq_and_Boost）
                sendFreq_and_Boost(i);
            }
            else
            {
                // Q is kept between 0.1 and 20 at two decimals; typing 25 gives 20.
                v = Math.Max(0.1, Math.Min(20, Math.Round(v, 2)));
                if (v == Math.Round(duan.EQduan_Q, 2)) { showDuan(i); return; }
                duan.EQduan_Q = v;
                Struct_test.Q_data data = new Struct_test.Q_data();
                data.Q_datas = (float)v;
                changeDuan(i);
                sendEQ(Struct_test.Gongneng.EQ_Q, i, data);
            }
        }
        #endregion

        #region 拖动
        private void Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Selecting the dragged band in cb_duan makes the gray curve follow it during the
            // drag.
            cb_duan.SelectedIndex = (int)(sender as Thumb).Tag;
        }
        /// <summary>
        /// 横向改频率，纵向改增益，曲线跟随
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            int i = (int)(sender as Thumb).Tag;
            EQ_duan duan = eq_math.EQ_duan_list[i];
            // EQduan_Boost is a pixel offset from the canvas middle, so it is held within half the
            // canvas height either way. EQduan_Hz is held within the canvas width.
            double h = eq_math.canvas_ActualHeight / 2;
            duan.EQduan_Hz = Math.Max(0, Math.Min(eq_math.canvas_ActualWidth, duan.EQduan_Hz + e.HorizontalChange));
            duan.EQduan_Boost = Math.Max(-h, Math.Min(h, duan.EQduan_Boost + e.VerticalChange));
            changeDuan(i);
        }
        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The device is written once at the end of a drag, not on every move.
            sendFreq_and_Boost((int)(sender as Thumb).Tag);
        }
        private void sendFreq_and_Boost(int i)
        {
            EQ_duan duan = eq_math.EQ_duan_list[i];
            Struct_test.filter_freq_and_boost_data data = new Struct_test.filter_freq_and_boost_data();
            // Uses the same rounding as the text boxes, so a drag and typed input send comparable
            // values.
            data.f_freq.freq_datas = (float)Math.Round(duan.EQduan_Hz_value);
            data.f_boost.boost_datas = (float)Math.Round(duan.EQduan_Boost_value, 1);
            sendEQ(Struct_test.Gongneng.EQ_Freq_and_Boost, i, data);
        }
        #endregion

        #region 通道直通
        private void tongdaoBypass_Click(object sender, RoutedEventArgs e)
        {
            bool b = tongdaoBypass.IsChecked == true;
            // Disabling the canvas stops thumb drags while the whole channel is bypassed.
            canvas1.IsEnabled = !b;
            if (b)
                eq_math.CH_bypass_ON(eq_math.EQ_duan_list.Count);
            else
                eq_math.CH_bypass_OFF(eq_math.EQ_duan_list.Count);
            // The whole channel is sent with segment 0, because channel bypass travels in the full
            // filter block.
            sendEQ(Struct_test.Gongneng.EQ_CH, 0, getFilterData());
        }
        /// <summary>
        /// 整个通道的EQ：7段为out_filter_data，其余为input_filter_data
        /// </summary>
        private object getFilterData()
        {
            // The band count picks the structure: 7 bands gives the output layout, any other count
            // the input layout.
            int n = eq_math.EQ_duan_list.Count;
            Struct_test.filter_data[] filters = new Struct_test.filter_data[n];
            for (int i = 0; i < n; i++)
            {
                EQ_duan duan = eq_math.EQ_duan_list[i];
                filters[i].f_freq.freq_datas = (float)Math.Round(duan.EQduan_Hz_value);
                filters[i].f_boost.boost_datas = (float)Math.Round(duan.EQduan_Boost_value, 1);
                filters[i].f_Q.Q_datas = (float)Math.Round(duan.EQduan_Q, 2);
                filters[i].f_Type.type_datas = (sbyte)duan.EQduan_type;
            }
            Struct_test.CH_bypass_data bypass = new Struct_test.CH_bypass_data();
            bypass.bypass_datas = (byte)(tongdaoBypass.IsChecked == true ? 1 : 0);
            if (n == 7)
            {
                Struct_test.out_filter_data data7 = new Struct_test.out_filter_data();
                data7.output = filters;
                data7.f_CH_bypass = bypass;
                return data7;
            }
            Struct_test.input_filter_data data = new Struct_test.input_filter_data();
            data.input = filters;
            data.f_CH_bypass = bypass;
            return data;
        }
        #endregion

        private void cb_duan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            eq_math.ChangePloy_one(cb_duan.SelectedIndex);
        }

        /// <summary>
        /// 一段改变后：拖动点、参数和曲线跟随
        /// </summary>
        private void changeDuan(int i)
        {
            showDuan(i);
            // Only a different band is selected, so cb_duan's SelectionChanged is not raised for
            // nothing.
            if (cb_duan.SelectedIndex != i)
                cb_duan.SelectedIndex = i;
            redraw();
        }
        private void showDuan(int i)
        {
            EQ_duan duan = eq_math.EQ_duan_list[i];
            My_EQ eq = eq_math.My_EQs[i];
            // Thumbs are centered on the band point. The top adds half the canvas height because
            // EQduan_Boost is measured from the middle.
            Canvas.SetLeft(thumbs[i], duan.EQduan_Hz - thumbs[i].Width / 2);
            Canvas.SetTop(thumbs[i], duan.EQduan_Boost - thumbs[i].Height / 2 + eq_math.canvas_ActualHeight / 2);
            eq.Fre.Text = ((int)Math.Round(duan.EQduan_Hz_value)).ToString();
            eq.Boost.Text = Math.Round(duan.EQduan_Boost_value, 1).ToString();
            eq.Q.Text = Math.Round(duan.EQduan_Q, 2).ToString();
        }
        private void redraw()
        {
            eq_math.ChangePolyline();
            eq_math.ChangePloy_one(cb_duan.SelectedIndex);
        }

        /// <summary>
        /// 发送一段（segment）或整个通道
        /// </summary>
        private void sendEQ(Struct_test.Gongneng gongneng, int segment, object data)
        {
            // Every send path ends here, so senddata_flag 1 blocks all writes at once.
            if (senddata_flag == 1)
                return;
            Struct_test.structHeader header = new Struct_test.structHeader();
            header.Function_code = (byte)gongneng;
            header.Status_code = (byte)Struct_test.Responsed.Write;
            header.chx = (byte)TD;
            header.in_out_flag = in_out;
            header.Segment = (byte)segment;
            //输出按EQ链接发送到链接的通道
            if (in_out == 1)
                header.Link = LinkFunction.getLinkNum(LinkFunction.LinkName.link_OutEQ, TD);
            // On an output page the header also carries LinkFunction's link number for this
            // channel's output EQ.
            UDP.send(header, data);
        }
    }
}
