/*
 * Declares packed value types whose fields the interop marshaller lays out back to back in
 * declared order, with Pack = 1 so no alignment gaps are inserted. Fixed-size arrays use
 * ByValArray so their elements sit inline in the record. Nested types are embedded at their full
 * packed size: SpeakerData_Fentetro contains SynDEQ_Data, which contains four StruDEQ_Points. A
 * change to any inner type therefore shifts every later offset of the outer record.
 */
using System;
using System.Runtime.InteropServices;

namespace 上位机控制程序1
{
    //SpeakerData_Ixratra
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SpeakerData_Ixratra
    {
        /// <summary>
        /// The 32 bytes sit inline at offset 0 and are stored raw, with no string conversion. A new
        /// struct leaves this array null, so code filling the record must allocate it first.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        /// <summary>
        /// Nested structs are embedded inline at their packed size, so any change inside FIR_DATA
        /// or a Struct_test type moves the offset of every field after it.
        /// </summary>
        public FIR_DATA fir512_data;
        public Struct_test.FIR_Bypass fir_bypass;
        public Struct_test.input_filter_data filter_out;
        public Struct_test.vol_data vol_out;
        public Struct_test.delay_data delay_out;
        public Struct_test.Inverted_data Inverted_data_out;
        public Struct_test.RMS_Limiter_data RMS_Limiter_out;
        public Struct_test.peak_Limiter_data peak_data_out;
        public Struct_test.mute_data mute_out;
        public float load_data;

    };
    //SpeakerData_Ixratra


    //SpeakerData_Fentetro
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SpeakerData_Fentetro
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public FIR_DATA fir512_data;
        /// <summary>
        /// This model stores bypass, volume, delay, polarity and mute as plain bytes and floats
        /// rather than the Struct_test wrappers used by SpeakerData_Ixratra, so the two layouts
        /// differ.
        /// </summary>
        public byte fir_bypass;
        public Struct_test.input_filter_data filter_out;
        public float vol_out;
        public float delay_out;
        public byte Inverted_data_out;
        public Struct_test.RMS_Limiter_data RMS_Limiter_out;
        public Struct_test.peak_Limiter_data peak_data_out;
        public byte mute_out;
        public float load_data;
        /// <summary>
        /// A second, 16-byte inline name placed after load_data, separate from the 32-byte
        /// Machine_Dname at the start.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SpeakerName;
        public SynDEQ_Data deqData;




    };
    //SpeakerData_Fentetro

    //SpeakerData_GALVEMEX
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SpeakerData_GALVEMEX
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.out_filter_data filter_out;
        public float vol_out;
        /// <summary>
        /// With Pack = 1 the float after this single byte begins at an unaligned offset, because no
        /// filler byte is inserted.
        /// </summary>
        public byte mute_out;
        public float delay_out;
        public byte Inverted_data_out;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SpeakerName;
    };
    //SpeakerData_GALVEMEX


 //StruDEQ_Points
 [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1 )]
 public struct StruDEQ_Points
 {
     [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
     public float[] Points;
 }
 //StruDEQ_Points


    //StruLimiter_R_P
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct StruLimiter_R_P
    {
        /// <summary>
        /// Offsets under Pack = 1: RMS_Attack 0, RMS_Release 2, RMS_Threshold 3, RMS_Bypass 7,
        /// RMS_Auto 8, RMS_Max 9, peak_Keep 13, peak_Release 15, peak_Threshold 17, peak_Bypass 21,
        /// peak_Max 22 and LimterLoad 26. That gives 30 bytes in total, with several floats
        /// unaligned.
        /// </summary>
        public short RMS_Attack;
        public byte RMS_Release;
        public float RMS_Threshold;
        public byte RMS_Bypass;
        public byte RMS_Auto;
        public float RMS_Max;

        public short peak_Keep;
        public short peak_Release;
        public float peak_Threshold;
        public byte peak_Bypass;
        public float peak_Max;
        public float LimterLoad;
    }
    //StruLimiter_R_P


    //StruPriority
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct StruPriority
    {
        public byte First;
        public byte Second;
        public byte Backup;
        /// <summary>
        /// This is a signed byte ranging from -128 to 127, unlike the three unsigned bytes before
        /// it.
        /// </summary>
        public SByte Threshold;
    }
    //StruPriority
    //SynDEQ_Data
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynDEQ_Data
    {
        /// <summary>
        /// Packed size: three arrays of four shorts take 24 bytes, Knees 4, BandPoints 4 × 16 = 64,
        /// Frequencys 12 and bypass 1, for 105 bytes in total.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public short[] Attack_Times;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public short[] Hold_Times;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public short[] Release_Times;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Knees;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public StruDEQ_Points[] BandPoints;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] Frequencys;


        public byte bypass;
    }
    //SynDEQ_Data

    //SynDEQ_Data1701
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynDEQ_Data1701
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Points;
        public byte Knee;

        public byte bypass;

    }
    //SynDEQ_Data1701
}
