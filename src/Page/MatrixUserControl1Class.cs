/*
 * Keeps one group's ten volume/mute pairs as WPF dependency properties and sends a UDP packet
 * whenever one of them changes. Each Vol_MixN and Mute_MixN property with N from 1 to 10 is
 * registered with a change callback: MyPropertyChanged for volumes, BoolPropertyChanged for mutes.
 * Either callback reads the other half of the pair from the same object, packs volume and mute
 * into a new Struct_test.routing_matrix, and calls UDP.SendStruct with Gongneng.matrix_code, the
 * group byte taken from TDNums, and channel index N-1. Both callbacks send only while YN is true
 * and the changed property has no data binding on this object.
 */
using System.Windows;
using 上位机控制程序1.Udp;
using System.Windows.Controls;
using static 上位机控制程序1.Struct_test;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace 上位机控制程序1.Page
{
    /// <summary>
    /// Derives from DependencyObject, not from a control, so it draws nothing; it only stores
    /// values and reacts to their changes. A UI can set these properties or bind to them, but the
    /// binding check in the callbacks decides whether a change reaches the network.
    /// </summary>
    public class MatrixUserControl1Class:DependencyObject
    {
        /// <summary>
        /// The wrapper is private, but YNProperty is public, so other code can still switch sending
        /// off or on with SetValue(YNProperty, ...). The callbacks read YNProperty directly. While
        /// it is false, values still change and are stored, but nothing is sent.
        /// </summary>
        private bool YN
        {
            set { SetValue(YNProperty, value); }
            get { return (bool)GetValue(YNProperty); }
        }
        /// <summary>
        /// Default true, so a new instance sends from its first change. Registered without a
        /// callback, so turning YN back on does not resend values that changed while it was off.
        /// </summary>
        public static readonly DependencyProperty YNProperty =
            DependencyProperty.Register
            (
                "YN",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(true)
            );
        /// <summary>
        /// Group number for every packet this object sends. It has no change callback, so changing
        /// TDNums sends nothing. The new group is used from the next volume or mute change onward.
        /// </summary>
        public int TDNums
        {
            set { SetValue(TDNumsProperty, value); }
            get { return (int)GetValue(TDNumsProperty); }
        }
        /// <summary>
        /// Default 0. The callbacks cast it to byte, so in the default unchecked context only the
        /// low 8 bits go out; for example, 258 is sent as group 2.
        /// </summary>
        public static readonly DependencyProperty TDNumsProperty =
            DependencyProperty.Register
            (
                "TDNums",
                typeof(int),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0)
            );
        /// <summary>
        /// Volume of channel 1. WPF calls MyPropertyChanged only when the value actually differs.
        /// Setting 0.0 again on a fresh instance, or assigning the same value twice, sends nothing.
        /// </summary>
        public double Vol_Mix1
        {
            set { SetValue(Vol_Mix1Property, value); }
            get { return (double)GetValue(Vol_Mix1Property); }
        }
        /// <summary>
        /// The default of 0.0 is never sent by itself; a packet goes out only after a real change.
        /// Every Vol_MixN registration shares this same callback, which tells the channels apart by
        /// the property name.
        /// </summary>
        public static readonly DependencyProperty Vol_Mix1Property =
            DependencyProperty.Register
            (
                "Vol_Mix1",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Same pattern as Vol_Mix1; a change here is sent with channel index 0x01 and paired with
        /// Mute_Mix2.
        /// </summary>
        public double Vol_Mix2
        {
            set { SetValue(Vol_Mix2Property, value); }
            get { return (double)GetValue(Vol_Mix2Property); }
        }
        public static readonly DependencyProperty Vol_Mix2Property =
            DependencyProperty.Register
            (
                "Vol_Mix2",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Sent with channel index 0x02, paired with Mute_Mix3.
        /// </summary>
        public double Vol_Mix3
        {
            set { SetValue(Vol_Mix3Property, value); }
            get { return (double)GetValue(Vol_Mix3Property); }
        }
        public static readonly DependencyProperty Vol_Mix3Property =
            DependencyProperty.Register
            (
                "Vol_Mix3",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );

        /// <summary>
        /// Sent with channel index 0x03, paired with Mute_Mix4.
        /// </summary>
        public double Vol_Mix4
        {
            set { SetValue(Vol_Mix4Property, value); }
            get { return (double)GetValue(Vol_Mix4Property); }
        }
        public static readonly DependencyProperty Vol_Mix4Property =
            DependencyProperty.Register
            (
                "Vol_Mix4",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );

        /// <summary>
        /// Sent with channel index 0x04, paired with Mute_Mix5.
        /// </summary>
        public double Vol_Mix5
        {
            set { SetValue(Vol_Mix5Property, value); }
            get { return (double)GetValue(Vol_Mix5Property); }
        }
        public static readonly DependencyProperty Vol_Mix5Property =
            DependencyProperty.Register
            (
                "Vol_Mix5",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Sent with channel index 0x05, paired with Mute_Mix6.
        /// </summary>
        public double Vol_Mix6
        {
            set { SetValue(Vol_Mix6Property, value); }
            get { return (double)GetValue(Vol_Mix6Property); }
        }
        public static readonly DependencyProperty Vol_Mix6Property =
            DependencyProperty.Register
            (
                "Vol_Mix6",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Sent with channel index 0x06, paired with Mute_Mix7.
        /// </summary>
        public double Vol_Mix7
        {
            set { SetValue(Vol_Mix7Property, value); }
            get { return (double)GetValue(Vol_Mix7Property); }
        }
        public static readonly DependencyProperty Vol_Mix7Property =
            DependencyProperty.Register
            (
                "Vol_Mix7",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Sent with channel index 0x07, paired with Mute_Mix8.
        /// </summary>
        public double Vol_Mix8
        {
            set { SetValue(Vol_Mix8Property, value); }
            get { return (double)GetValue(Vol_Mix8Property); }
        }
        public static readonly DependencyProperty Vol_Mix8Property =
            DependencyProperty.Register
            (
                "Vol_Mix8",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Sent with channel index 0x08, paired with Mute_Mix9.
        /// </summary>
        public double Vol_Mix9
        {
            set { SetValue(Vol_Mix9Property, value); }
            get { return (double)GetValue(Vol_Mix9Property); }
        }
        public static readonly DependencyProperty Vol_Mix9Property =
            DependencyProperty.Register
            (
                "Vol_Mix9",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Last channel, sent with index 0x09 and paired with Mute_Mix10. Adding an eleventh
        /// channel would need a new property pair and a new case in both switch statements.
        /// </summary>
        public double Vol_Mix10
        {
            set { SetValue(Vol_Mix10Property, value); }
            get { return (double)GetValue(Vol_Mix10Property); }
        }
        public static readonly DependencyProperty Vol_Mix10Property =
            DependencyProperty.Register
            (
                "Vol_Mix10",
                typeof(double),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(0.0, MyPropertyChanged)
            );
        /// <summary>
        /// Mute state of channel 1. A change sends the current Vol_Mix1 together with the new mute
        /// flag, so the device always receives the full pair.
        /// </summary>
        public bool Mute_Mix1
        {
            set { SetValue(Mute_Mix1Property, value); }
            get { return (bool)GetValue(Mute_Mix1Property); }
        }
        /// <summary>
        /// Default false; like the volumes, the default is not sent until the value actually
        /// changes.
        /// </summary>
        public static readonly DependencyProperty Mute_Mix1Property =
            DependencyProperty.Register
            (
                "Mute_Mix1",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        /// <summary>
        /// Toggling sends Vol_Mix2 with channel index 0x01.
        /// </summary>
        public bool Mute_Mix2
        {
            set { SetValue(Mute_Mix2Property, value); }
            get { return (bool)GetValue(Mute_Mix2Property); }
        }
        public static readonly DependencyProperty Mute_Mix2Property =
            DependencyProperty.Register
            (
                "Mute_Mix2",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        public bool Mute_Mix3
        {
            set { SetValue(Mute_Mix3Property, value); }
            get { return (bool)GetValue(Mute_Mix3Property); }
        }
        public static readonly DependencyProperty Mute_Mix3Property =
            DependencyProperty.Register
            (
                "Mute_Mix3",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        /// <summary>
        /// Toggling sends Vol_Mix4 with channel index 0x03.
        /// </summary>
        public bool Mute_Mix4
        {
            set { SetValue(Mute_Mix4Property, value); }
            get { return (bool)GetValue(Mute_Mix4Property); }
        }
        public static readonly DependencyProperty Mute_Mix4Property =
            DependencyProperty.Register
            (
                "Mute_Mix4",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        public bool Mute_Mix5
        {
            set { SetValue(Mute_Mix5Property, value); }
            get { return (bool)GetValue(Mute_Mix5Property); }
        }
        public static readonly DependencyProperty Mute_Mix5Property =
            DependencyProperty.Register
            (
                "Mute_Mix5",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        /// <summary>
        /// Toggling sends Vol_Mix6 with channel index 0x05.
        /// </summary>
        public bool Mute_Mix6
        {
            set { SetValue(Mute_Mix6Property, value); }
            get { return (bool)GetValue(Mute_Mix6Property); }
        }
        public static readonly DependencyProperty Mute_Mix6Property =
            DependencyProperty.Register
            (
                "Mute_Mix6",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        public bool Mute_Mix7
        {
            set { SetValue(Mute_Mix7Property, value); }
            get { return (bool)GetValue(Mute_Mix7Property); }
        }
        public static readonly DependencyProperty Mute_Mix7Property =
            DependencyProperty.Register
            (
                "Mute_Mix7",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        /// <summary>
        /// Toggling sends Vol_Mix8 with channel index 0x07.
        /// </summary>
        public bool Mute_Mix8
        {
            set { SetValue(Mute_Mix8Property, value); }
            get { return (bool)GetValue(Mute_Mix8Property); }
        }
        public static readonly DependencyProperty Mute_Mix8Property =
            DependencyProperty.Register
            (
                "Mute_Mix8",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        public bool Mute_Mix9
        {
            set { SetValue(Mute_Mix9Property, value); }
            get { return (bool)GetValue(Mute_Mix9Property); }
        }
        public static readonly DependencyProperty Mute_Mix9Property =
            DependencyProperty.Register
            (
                "Mute_Mix9",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );
        /// <summary>
        /// Toggling sends Vol_Mix10 with channel index 0x09.
        /// </summary>
        public bool Mute_Mix10
        {
            set { SetValue(Mute_Mix10Property, value); }
            get { return (bool)GetValue(Mute_Mix10Property); }
        }
        public static readonly DependencyProperty Mute_Mix10Property =
            DependencyProperty.Register
            (
                "Mute_Mix10",
                typeof(bool),
                typeof(MatrixUserControl1Class),
                new PropertyMetadata(false, BoolPropertyChanged)
            );

        /*--------------方法部分--------------*/
        private static void MyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {

            // obj is always a MatrixUserControl1Class, because the callback is only registered on
            // its properties, so reading YNProperty and TDNumsProperty from it is valid.
            if ((bool)obj.GetValue(YNProperty) == true)
            {
                // IsDataBound is true when the changed property has a binding on obj. Values that
                // change while a binding is attached are stored but not sent. For example, a bound
                // Vol_Mix3 moving from -10 to -5 sends nothing. Only unbound properties set
                // through SetValue or the wrapper produce packets.
                if (!BindingOperations.IsDataBound(obj, e.Property))
                {
                    // The group is read at the moment of the change, so it always matches the
                    // current TDNums value.
                    int Group = (int)obj.GetValue(TDNumsProperty);
                    // NewValue is already a double here; converting to text and back uses the
                    // current culture in both directions, so the result is the same number.
                    double Vol = double.Parse(e.NewValue.ToString());
                    // Starts unmuted and becomes 0x01 only if the matching Mute_MixN is currently
                    // true. A volume change therefore resends the existing mute state instead of
                    // clearing it.
                    byte Mute = 0x00;
                    Struct_test.routing_matrix routing_Matrix1;
                    // A fresh struct is created for every change. Only vol and mute are filled in,
                    // so no values carry over from an earlier send.
                    routing_Matrix1 = new Struct_test.routing_matrix();
                    // Matches on the registered property name string. If a name in Register is
                    // changed without changing its case here, the change falls into default and is
                    // never sent.
                    switch (e.Property.Name)
                    {
                        // Worked case: TDNums = 2, Mute_Mix1 = true, and Vol_Mix1 changes to
                        // -12.5. The call becomes SendStruct(matrix_code, 2, 0x00, ...) with vol =
                        // -12.5f and mute = 0x01.
                        case "Vol_Mix1":
                            if((bool)obj.GetValue(Mute_Mix1Property)== true)
                            {
                                Mute = 0x01;
                            }
                            // The double is narrowed to float for the packet. Values that need
                            // more than float precision are rounded.
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Argument order is function code, group byte, channel index, payload.
                            // Channel N always uses index N-1.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x00, routing_Matrix1);
                            break;
                        case "Vol_Mix2":
                            if ((bool)obj.GetValue(Mute_Mix2Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 2 maps to index 0x01.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x01, routing_Matrix1);
                            break;
                        case "Vol_Mix3":
                            if ((bool)obj.GetValue(Mute_Mix3Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 3 maps to index 0x02.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x02, routing_Matrix1);
                            break;
                        case "Vol_Mix4":
                            if ((bool)obj.GetValue(Mute_Mix4Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 4 maps to index 0x03.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x03, routing_Matrix1);
                            break;
                        case "Vol_Mix5":
                            if ((bool)obj.GetValue(Mute_Mix5Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 5 maps to index 0x04.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x04, routing_Matrix1);
                            break;
                        case "Vol_Mix6":
                            if ((bool)obj.GetValue(Mute_Mix6Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 6 maps to index 0x05.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x05, routing_Matrix1);
                            break;
                        case "Vol_Mix7":
                            if ((bool)obj.GetValue(Mute_Mix7Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 7 maps to index 0x06.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x06, routing_Matrix1);
                            break;
                        case "Vol_Mix8":
                            if ((bool)obj.GetValue(Mute_Mix8Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 8 maps to index 0x07.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x07, routing_Matrix1);
                            break;
                        case "Vol_Mix9":
                            if ((bool)obj.GetValue(Mute_Mix9Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 9 maps to index 0x08.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x08, routing_Matrix1);
                            break;
                        case "Vol_Mix10":
                            if ((bool)obj.GetValue(Mute_Mix10Property) == true)
                            {
                                Mute = 0x01;
                            }
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = Mute;
                            // Channel 10 maps to index 0x09, the highest index this class sends.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x09, routing_Matrix1);
                            break;
                        // Only the Vol_MixN properties register this callback, so every name they
                        // produce matches one of the cases above.
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of MyPropertyChanged for the mute flags: it uses the same YN and binding gates,
        /// the same group lookup and the same N-1 channel index. It takes the mute from the change
        /// and the volume from the matching Vol_MixN.
        /// </summary>
        private static void BoolPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // With YN false, a mute change is stored but not sent.
            if ((bool)obj.GetValue(YNProperty) == true)
            {
                // A mute property that is data-bound on this object sends nothing when it changes,
                // just as with the volumes.
                if (!BindingOperations.IsDataBound(obj, e.Property))
                {
                    int Group = (int)obj.GetValue(TDNumsProperty);
                    // NewValue is the boolean just assigned, so it can be cast directly, with no
                    // string conversion.
                    bool Mute = (bool)e.NewValue;
                    // The flag is encoded as one byte: 0x01 for muted, 0x00 for unmuted.
                    byte muteset = 0x00;
                    if(Mute == true)
                    {
                        muteset = 0x01;
                    }

                    // -80 is only an initial value. Every case below overwrites it with the stored
                    // volume before sending, so no shown path sends -80.
                    double Vol = -80;
                    Struct_test.routing_matrix routing_Matrix1;
                    // A new struct is created per change, as in the volume callback, with only vol
                    // and mute filled in.
                    routing_Matrix1 = new Struct_test.routing_matrix();
                    // Matches the registered Mute_MixN name; a renamed property without a matching
                    // case sends nothing.
                    switch (e.Property.Name)
                    {
                        case "Mute_Mix1":
                            // Reads the stored effective value of Vol_Mix1. Worked case: Vol_Mix1
                            // = -20 and Mute_Mix1 becomes true, which sends vol = -20f, mute =
                            // 0x01, channel 0x00.
                            Vol = (double)obj.GetValue(Vol_Mix1Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Same packet shape as a volume change, so the device cannot tell
                            // which half of the pair triggered the send.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x00, routing_Matrix1);
                            break;
                        case "Mute_Mix2":
                            Vol = (double)obj.GetValue(Vol_Mix2Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 2 maps to index 0x01.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x01, routing_Matrix1);
                            break;
                        case "Mute_Mix3":
                            Vol = (double)obj.GetValue(Vol_Mix3Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 3 maps to index 0x02.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x02, routing_Matrix1);
                            break;
                        case "Mute_Mix4":
                            Vol = (double)obj.GetValue(Vol_Mix4Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 4 maps to index 0x03.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x03, routing_Matrix1);
                            break;
                        case "Mute_Mix5":
                            Vol = (double)obj.GetValue(Vol_Mix5Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 5 maps to index 0x04.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x04, routing_Matrix1);
                            break;
                        case "Mute_Mix6":
                            Vol = (double)obj.GetValue(Vol_Mix6Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 6 maps to index 0x05.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x05, routing_Matrix1);
                            break;
                        case "Mute_Mix7":
                            Vol = (double)obj.GetValue(Vol_Mix7Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 7 maps to index 0x06.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x06, routing_Matrix1);
                            break;
                        case "Mute_Mix8":
                            Vol = (double)obj.GetValue(Vol_Mix8Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 8 maps to index 0x07.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x07, routing_Matrix1);
                            break;
                        case "Mute_Mix9":
                            Vol = (double)obj.GetValue(Vol_Mix9Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 9 maps to index 0x08.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x08, routing_Matrix1);
                            break;
                        case "Mute_Mix10":
                            Vol = (double)obj.GetValue(Vol_Mix10Property);
                            routing_Matrix1.vol_matrix.vol = (float)Vol;
                            routing_Matrix1.mute_matrix.mute = muteset;
                            // Channel 10 maps to index 0x09, the same index its volume uses.
                            UDP.SendStruct(Gongneng.matrix_code, (byte)Group, 0x09, routing_Matrix1);
                            break;
                        // Only the Mute_MixN properties register this callback, so in practice
                        // every change matches one of the cases above.
                        default:
                            break;
                    }
                }
            }
        }
    }
}
