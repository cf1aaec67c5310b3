/*
 * Holds the state of one connected device and of the application as WPF dependency properties that
 * views can bind to, and turns selected property changes into outgoing commands. Most properties
 * only store a value. The others name one of five static change handlers, which switch on the
 * registered property name and then send a packet, swap a resource dictionary or react to a lost
 * connection. The instance field isSend is shared between the public set helpers and the handlers.
 * A helper clears it, assigns the property and restores it, so the handler skips sending, and the
 * RunNum handler uses the same pattern when it derives RunState.
 */
using System;
using System.Windows;
using 上位机控制程序1.Udp;
using static 上位机控制程序1.Struct_test;

namespace 上位机控制程序1.Variable
{
    class Basic : DependencyObject
    {
        public string FlowNum = "0";
        /// <summary>
        /// Backed by byte, so each member casts to a single byte without truncation. Both sets
        /// start with input at 0x00 and number their outputs upward from there.
        /// </summary>
        public enum Ch1To2Nums : byte
        {
            input = 0x00,
            out_H = 0x01,
            out_L = 0x02
        }
        public enum Ch1To3Nums : byte
        {
            input = 0x00,
            out_H = 0x01,
            out_A = 0x02,
            out_L = 0x03
        }
        public int Device_VN = 0;//芯片VN值
        public int DVN_Number = 0;//解析DVN标志符
        public int OutTDNum = 0;
        public int ModeNumber = 0;//模式计算种类
        public const int BD_delaty = 50;//波动死区
        public const int PC_VN = 118;//上位机VN
        public int InputTDNum = 0;
        public Device_Info BasicDevice;
        /// <summary>
        /// Evaluated left to right as string concatenation: "1.1.8." plus the int 351816 plus 0x1a
        /// formatted as two upper-case hex digits gives "1.1.8.3518161A", with no dot between the
        /// last two parts.
        /// </summary>
        public static string version = "1.1.8." + 351816 + 0x1a.ToString("X2");//软件版本

        /// <summary>
        /// Each handler below switches on e.Property.Name, so the name string in every Register
        /// call must match its case label exactly; renaming one side silently stops that property's
        /// reaction. Properties registered without a callback only hold a value for bindings.
        /// </summary>
        public static readonly DependencyProperty LineModeProperty =
            DependencyProperty.Register("LineMode", typeof(int), typeof(Basic), new PropertyMetadata(1));
        public static readonly DependencyProperty TongDaoStringProperty =
            DependencyProperty.Register("TongDaoString", typeof(string), typeof(Basic), new PropertyMetadata(""));
        /// <summary>
        /// The default literal must match the registered type: 34.0 is a double, whereas a plain 34
        /// would box as an int and make Register throw when the type initializes.
        /// </summary>
        public static readonly DependencyProperty MaxGainProperty =
            DependencyProperty.Register("MaxGain", typeof(double), typeof(Basic), new PropertyMetadata(34.0));
        public static readonly DependencyProperty MinGainProperty =
            DependencyProperty.Register("MinGain", typeof(double), typeof(Basic), new PropertyMetadata(16.0));
        public static readonly DependencyProperty PowrTProperty =
            DependencyProperty.Register("PowrT", typeof(double), typeof(Basic), new PropertyMetadata(10.0));
        public static readonly DependencyProperty PowrStateProperty =
            DependencyProperty.Register("PowrState", typeof(double), typeof(Basic), new PropertyMetadata(0.0));
        public static readonly DependencyProperty MAX_TProperty =
            DependencyProperty.Register("MAX_T", typeof(double), typeof(Basic), new PropertyMetadata(10.0));
        public static readonly DependencyProperty FanPercentProperty =
            DependencyProperty.Register("FanPercent", typeof(double), typeof(Basic), new PropertyMetadata(10.0));
        public static readonly DependencyProperty DeviceNameProperty =
            DependencyProperty.Register("DeviceName", typeof(string), typeof(Basic), new PropertyMetadata("DSP", new PropertyChangedCallback(StringPropertyChanged)));
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(string), typeof(Basic), new PropertyMetadata("TDSP_LiteA_LM", new PropertyChangedCallback(StringPropertyChanged)));
        public static readonly DependencyProperty IPStringProperty =
            DependencyProperty.Register("IPString", typeof(string), typeof(Basic), new PropertyMetadata("", new PropertyChangedCallback(StringPropertyChanged)));
        public static readonly DependencyProperty ConnectionStateProperty =
            DependencyProperty.Register("ConnectionState", typeof(bool), typeof(Basic), new PropertyMetadata(true, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty RunStateProperty =
            DependencyProperty.Register("RunState", typeof(bool), typeof(Basic), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty IsBanRunStateProperty =
            DependencyProperty.Register("IsBanRunState", typeof(bool), typeof(Basic), new PropertyMetadata(false));
        public static readonly DependencyProperty RunNumProperty =
            DependencyProperty.Register("RunNum", typeof(int), typeof(Basic), new PropertyMetadata(0, new PropertyChangedCallback(intPropertyChanged)));
        public static readonly DependencyProperty AutoStandbyProperty =
            DependencyProperty.Register("AutoStandby", typeof(bool), typeof(Basic), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty AutoStandbyTimeProperty =
            DependencyProperty.Register("AutoStandbyTime", typeof(int), typeof(Basic), new PropertyMetadata(0, new PropertyChangedCallback(intPropertyChanged)));
        public static readonly DependencyProperty AutoStandbyGateProperty =
            DependencyProperty.Register("AutoStandbyGate", typeof(int), typeof(Basic), new PropertyMetadata(-80, new PropertyChangedCallback(intPropertyChanged)));
        public static readonly DependencyProperty RotaryLockProperty =
            DependencyProperty.Register("RotaryLock", typeof(bool), typeof(Basic), new PropertyMetadata(false, new PropertyChangedCallback(BoolPropertyChanged)));
        public static readonly DependencyProperty IsRefreshProperty =
            DependencyProperty.Register("IsRefresh", typeof(bool), typeof(Basic), new PropertyMetadata(false));
        public static readonly DependencyProperty isTestModleProperty =
            DependencyProperty.Register("isTestModle", typeof(bool), typeof(Basic), new PropertyMetadata(false));
        public static readonly DependencyProperty LanguageProperty =
            DependencyProperty.Register("Language", typeof(int), typeof(Basic), new PropertyMetadata(0, new PropertyChangedCallback(intPropertyChanged)));
        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.Register("Theme", typeof(int), typeof(Basic), new PropertyMetadata(0, new PropertyChangedCallback(intPropertyChanged)));
        public static readonly DependencyProperty ScenarioModeNameProperty =
            DependencyProperty.Register("ScenarioModeName", typeof(string), typeof(Basic), new PropertyMetadata("---", new PropertyChangedCallback(StringPropertyChanged)));
        /// <summary>
        /// The cast to byte is required because a bare 0x00 is an int, and a default that does not
        /// match typeof(byte) is rejected at registration.
        /// </summary>
        public static readonly DependencyProperty MonoModeProperty =
            DependencyProperty.Register("MonoMode", typeof(byte), typeof(Basic), new PropertyMetadata((byte)0x00, new PropertyChangedCallback(BytePropertyChanged)));
        /// <summary>
        /// Starts at 87.0, and WPF does not invoke the change callback for a default, so nothing is
        /// sent until the value actually changes.
        /// </summary>
        public static readonly DependencyProperty FM_HzProperty =
            DependencyProperty.Register("FM_Hz", typeof(double), typeof(Basic), new PropertyMetadata(87.0, new PropertyChangedCallback(FM_HzPropertyChanged)));

        private static Action mq;
        /// <summary>
        /// Bindings and styles call SetValue directly and bypass these wrappers, so any reaction to
        /// a change must live in the registered callbacks rather than in the set accessors.
        /// </summary>
        public int LineMode
        {
            get
            {
                return (int)GetValue(LineModeProperty);
            }
            set
            {
                SetValue(LineModeProperty, value);
            }
        }

        public string TongDaoString
        {
            get
            {
                return (string)GetValue(TongDaoStringProperty);
            }
            set
            {
                SetValue(TongDaoStringProperty, value);
            }
        }
        public double MaxGain
        {
            get
            {
                return (double)GetValue(MaxGainProperty);
            }
            set
            {
                SetValue(MaxGainProperty, value);
            }
        }
        public double MinGain
        {
            get
            {
                return (double)GetValue(MinGainProperty);
            }
            set
            {
                SetValue(MinGainProperty, value);
            }
        }
        public double PowrT
        {
            get
            {
                return (double)GetValue(PowrTProperty);
            }
            set
            {
                SetValue(PowrTProperty, value);
            }
        }
        public double PowrState
        {
            get
            {
                return (double)GetValue(PowrStateProperty);
            }
            set
            {
                SetValue(PowrStateProperty, value);
            }
        }
        public double MAX_T
        {
            get
            {
                return (double)GetValue(MAX_TProperty);
            }
            set
            {
                SetValue(MAX_TProperty, value);
            }
        }
        public double FanPercent
        {
            get
            {
                return (double)GetValue(FanPercentProperty);
            }
            set
            {
                SetValue(FanPercentProperty, value);
            }
        }

        public string DeviceName
        {
            get
            {
                return (string)GetValue(DeviceNameProperty);
            }
            set
            {
                SetValue(DeviceNameProperty, value);
            }
        }
        public string Model
        {
            get
            {
                return (string)GetValue(ModelProperty);
            }
            set
            {
                SetValue(ModelProperty, value);
            }
        }
        public string IPString
        {
            get
            {
                return (string)GetValue(IPStringProperty);
            }
            set
            {
                SetValue(IPStringProperty, value);
            }
        }
        public bool ConnectionState
        {
            //设备连接状态
            get
            {
                return (bool)GetValue(ConnectionStateProperty);
            }
            set
            {
                SetValue(ConnectionStateProperty, value);
            }
        }
        public bool RunState
        {
            //设备开机状态
            get
            {
                return (bool)GetValue(RunStateProperty);
            }
            set
            {
                SetValue(RunStateProperty, value);
            }
        }
        public bool IsBanRunState
        {
            //无法设定运放状态
            get
            {
                return (bool)GetValue(IsBanRunStateProperty);
            }
            set
            {
                SetValue(IsBanRunStateProperty, value);
            }
        }
        public int RunNum
        {
            //设备运放状态数 
            get
            {
                return (int)GetValue(RunNumProperty);
            }
            set
            {
                SetValue(RunNumProperty, value);
            }
        }
        public bool AutoStandby
        {
            //是否进入睡眠状态
            get
            {
                return (bool)GetValue(AutoStandbyProperty);
            }
            set
            {
                SetValue(AutoStandbyProperty, value);
            }
        }
        public int AutoStandbyTime
        {
            //睡眠状态时间0-30
            get
            {
                return (int)GetValue(AutoStandbyTimeProperty);
            }
            set
            {
                SetValue(AutoStandbyTimeProperty, value);
            }
        }
        public int AutoStandbyGate
        {
            //睡眠门限 -100-0
            get
            {
                return (int)GetValue(AutoStandbyGateProperty);
            }
            set
            {
                SetValue(AutoStandbyGateProperty, value);
            }
        }

        public bool RotaryLock
        {
            //面板旋钮锁定
            get
            {
                return (bool)GetValue(RotaryLockProperty);
            }
            set
            {
                SetValue(RotaryLockProperty, value);
            }
        }
        public bool IsRefresh
        {
            //设备重启Reboot刷新
            get
            {
                return (bool)GetValue(IsRefreshProperty);
            }
            set
            {
                SetValue(IsRefreshProperty, value);
            }
        }
        public bool isTestModle
        {
            //测试模式
            get
            {
                return (bool)GetValue(isTestModleProperty);
            }
            set
            {
                SetValue(isTestModleProperty, value);
            }
        }

        public int Language
        {
            //软件语言:0x00:中文 0x01:英文
            get
            {
                return (int)GetValue(LanguageProperty);
            }
            set
            {
                SetValue(LanguageProperty, value);
            }
        }

        public int Theme
        {
            //软件风格:0x00:白；0x01:黑
            get
            {
                return (int)GetValue(ThemeProperty);
            }
            set
            {
                SetValue(ThemeProperty, value);
            }
        }

        public string ScenarioModeName
        {
            //情景模式名
            get
            {
                return (string)GetValue(ScenarioModeNameProperty);
            }
            set
            {
                SetValue(ScenarioModeNameProperty, value);
            }
        }
        public byte MonoMode
        {
            get
            {
                return (byte)GetValue(MonoModeProperty);
            }
            set
            {
                SetValue(MonoModeProperty, value);
            }
        }
        /// <summary>
        /// Read by the static handlers through the obj argument. While it is false, the RunState,
        /// AutoStandby, AutoStandbyTime, AutoStandbyGate and FM_Hz handlers return without sending,
        /// while RotaryLock and MonoMode send regardless.
        /// </summary>
        private bool isSend = true;
        /// <summary>
        /// The flag is restored after the assignment returns, and the change callback runs
        /// synchronously inside that assignment, so it sees false. If b equals the current value,
        /// no callback runs at all.
        /// </summary>
        public void setAutoStandby(bool b)
        {//进入睡眠状态
            isSend = false;//不进行发送
            AutoStandby = b;
            isSend = true;//允许发送
        }
        /// <summary>
        /// The byte widens to int unchanged, so any value from 0 to 255 is stored as it is; the
        /// 0-30 range is not enforced here.
        /// </summary>
        public void setAutoStandbyTime(byte b)
        {//进入睡眠状态稳定时长 0-30
            isSend = false;
            AutoStandbyTime = b;
            isSend = true;
        }
        /// <summary>
        /// The sbyte widens to int with its sign kept, so -80 is stored as -80; the accepted range
        /// is -128 to 127.
        /// </summary>
        public void setAutoStandbyGate(sbyte b)
        {// 睡眠门限 -100-0
            isSend = false;
            AutoStandbyGate = b;
            isSend = true;
        }
        public double FM_Hz
        {
            get
            {
                return (double)GetValue(FM_HzProperty);
            }
            set
            {
                SetValue(FM_HzProperty, value);
            }
        }

        //设备开机状态变化监听
        private static void BoolPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Handles the four bool properties. The new value is first turned into a wire byte,
            // 0x01 for true and 0x00 for false. Only RunState and AutoStandby respect isSend,
            // ConnectionState sends nothing, and any other name falls through to default.
            Clipboard c = new Clipboard();
            bool b = (bool)e.NewValue;
            byte b1 = 0x00;
            if (b)
            {
                b1 = 0x01;
            }
            switch (e.Property.Name)
            {
                // Returning early on a cleared isSend is what lets the RunNum handler change
                // RunState without sending a standby command.
                case "RunState":
                    //设备开机，关机事件,设备待机，工作状态
                    if (!(obj as Basic).isSend) return;//不进行发送
                    Standby_data STANDBY_Data = new Standby_data()
                    {
                        Standby = b1
                    };
                    // Sent with Responsed.Response, unlike the rotary lock command below, which is
                    // sent with NOT_Response.
                    c.SendStruct(Gongneng.STANDBY, Responsed.Response, 0, 0, STANDBY_Data);
                    break;

                // Acts only on a change to false, and only when MainWindow.cw exists, is visible
                // and QuanJu.TestFalge is off. Because the default is true, the first transition
                // to false triggers this branch.
                case "ConnectionState":
                    //设备连接状态变化
                    if (!b && MainWindow.cw != null && !QuanJu.TestFalge && MainWindow.cw.IsVisible)
                    {//连接失败
                        // BeginInvoke queues the teardown on the UI dispatcher and returns at
                        // once. The property callback finishes before the window is closed, and
                        // the steps run in order on the dispatcher thread.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            //刷新设备列表
                            UDP.isRefresh = false;
                            //刷新
                            UDP.refrash();
                            //弹窗提示
                            MainWindow.TipMessage(1, "connection failed");
                            //清除画布上面的设备信息
                            LinkFunction.Clear_Link();
                            // The tab is reset to index 0 before the window closes, so the next
                            // time the window is shown it opens on its first tab.
                            MainWindow.cw.tabcontrol.SelectedIndex = 0;
                            // Pauses briefly on the dispatcher thread between resetting the tab
                            // and closing the window.
                            MainWindow.Sleep(20);
                            //界面关闭
                            MainWindow.cw.Close();
                        }));
                    }
                    break;
                // No isSend check here, so every change, whether made through code or a binding,
                // sends the lock byte.
                case "RotaryLock":
                    //面板旋钮锁定
                    Rotary_encoder_to_lock lock_data = new Rotary_encoder_to_lock()
                    {
                        Rotary_lock = b1
                    };
                    c.SendStruct(Gongneng.ROTARY_LOCK, Responsed.NOT_Response, 0, 0, lock_data);
                    break;
                case "AutoStandby":
                    //进入睡眠状态
                    if (!(obj as Basic).isSend) return;//不进行发送
                    // The wire value is inverted relative to the property: true sends 0x00 and
                    // false sends 0x01. The trailing comment notes that 0x02 is not sent.
                    UDP.SendStruct(Gongneng.AUDIO_AUTO_SLEEP, 0, b ? (byte)0x00 : (byte)0x01);//等于1则不进入睡眠状态  不送0x02
                    break;
                default:
                    break;
            }
        }
        //设备基础描述改变
        private static void StringPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            //新属性值
            string s = (string)e.NewValue;
            // Only ScenarioModeName has behavior. DeviceName and Model have empty cases, and
            // IPString matches no case, so changes to those three only update the stored value.
            switch (e.Property.Name)
            {
                case "DeviceName":
                    break;
                case "Model":
                    break;
                case "ScenarioModeName":
                    // The comparison is exact and case-sensitive, so "Null", "null" and "" are
                    // replaced, while "NULL" or "  " are kept as given.
                    if (s.Equals("Null") || s.Equals("null") || s.Equals(""))
                    {//默认值
                        // SetCurrentValue replaces the value without removing a binding on the
                        // property. It also fires this callback again with "---", which matches
                        // none of the three strings, so the recursion stops there.
                        obj.SetCurrentValue(ScenarioModeNameProperty, "---");
                    }
                    break;
            }
        }
        //int属性监听
        private static void intPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            //新属性值
            int i = (int)e.NewValue;
            // A fresh dictionary is built on every call, even for cases that never use it. For
            // Language and Theme, the new dictionary replaces a slot in the application's merged
            // list.
            ResourceDictionary r = new ResourceDictionary();

            switch (e.Property.Name)
            {
                case "Language":
                    // The integer is appended to the file name, for example Language 1 gives
                    // "Resources/Dictionary_font1.xaml". The relative URI resolves against the
                    // application, so a file for every possible value must exist.
                    r.Source = new Uri("Resources/Dictionary_font" + i + ".xaml", UriKind.Relative);
                    // Slot 0 of the merged dictionaries is reserved for the language file and slot
                    // 1 for the colour file, so at least two merged dictionaries must already
                    // exist in that order.
                    Application.Current.Resources.MergedDictionaries[0] = r;
                    break;
                case "Theme":
                    // Theme 0 resolves to "Resources/Dictionary_color0.xaml", which replaces slot
                    // 1 and leaves the language slot untouched.
                    r.Source = new Uri("Resources/Dictionary_color" + i + ".xaml", UriKind.Relative);
                    Application.Current.Resources.MergedDictionaries[1] = r;
                    break;
                case "RunNum":
                    //运放状态数改变
                    var basic = (obj as Basic);
                    // Clearing isSend makes the RunState assignment below update the display only,
                    // without sending a standby packet; the flag is restored at the end of this
                    // case.
                    basic.isSend = false;//不进行发送
                    // Values map as follows: 0 gives off, 1 and 2 give on, and 3 or more gives
                    // off. Any negative value differs from 0, so it also gives on.
                    if (i > 2)
                    {
                        basic.RunState = false;//关机
                    }
                    else
                    {
                        basic.RunState = i != 0 ? true : false;
                    }
                    // Only the value 2 sets the ban. For example, RunNum 2 sets RunState true and
                    // IsBanRunState true, while RunNum 3 sets both to false.
                    basic.IsBanRunState = i != 2 ? false : true;//状态2时，禁止开机，唤醒操作
                    basic.isSend = true;//允许发送
                    break;
                case "AutoStandbyTime":
                    //进入睡眠状态稳定时长
                    if (!(obj as Basic).isSend) return;//不进行发送
                    // The cast keeps only the low eight bits, so values from 0 to 255 pass through
                    // unchanged.
                    UDP.SendStruct(Gongneng.AUDIO_AUTO_SLEEP_TIME, 0, (byte)i);
                    break;
                case "AutoStandbyGate":
                    // 睡眠门限
                    if (!(obj as Basic).isSend) return;//不进行发送
                    // A negative threshold is sent in two's complement: the default -80 casts
                    // unchecked to byte 176 (0xB0), and -100 becomes 156.
                    UDP.SendStruct(Gongneng.AUDIO_AUTO_SLEEP_Gate, 0, (byte)i);
                    break;
                default:
                    break;
            }
        }
        //byte属性变化
        private static void BytePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The unboxing cast requires the stored value to be a byte, which the registration
            // default guarantees.
            byte b = (byte)e.NewValue;
            switch (e.Property.Name)
            {
                // This case has no isSend guard, so every change to MonoMode is sent, including
                // one applied from a binding.
                case "MonoMode":
                    //MaixMile混音模式
                    UDP.SendStruct(Gongneng.AUDIO_MONO_MODE, 0, in_out_flag.NOT_FLAG_INTOROUT, 0, b);
                    break;
            }
        }

        /// <summary>
        /// The float widens to double on assignment. With isSend cleared, the change callback skips
        /// sending and only the displayed frequency changes.
        /// </summary>
        public void setFM_Hz(float hz)
        {
            isSend = false;//不进行发送
            FM_Hz = hz;
            isSend = true;//允许发送

        }
        //FM基带频率
        private static void FM_HzPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Runs only when the value actually changes and isSend is set, so a value applied
            // through setFM_Hz is never echoed back.
            if (!(obj as Basic).isSend) return;//不进行发送
            // The value is rounded to one decimal before narrowing to float, for example 98.14
            // becomes 98.1 and 98.16 becomes 98.2. Math.Round without a mode rounds exact
            // midpoints to even.
            float fm = (float)Math.Round((double)(e.NewValue), 1);
            // Sends the rounded float rather than the stored double, so the device receives the
            // one-decimal value even though the property keeps the unrounded number.
            UDP.SendStruct(Gongneng.SET_FM_HZ, 0, in_out_flag.NOT_FLAG_INTOROUT, 0, fm);
        }
    }
    


    }
