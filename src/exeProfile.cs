/*
 * Declares several packed, sequential record types whose fields the interop marshaller places back
 * to back in declared order, with Pack = 1 so no alignment gaps appear. Nested Struct_test types
 * and the channel structs SynData_DK_CHIn and SynData_DK_CHOut are embedded inline. Every
 * fixed-size array uses ByValArray, so its elements sit inside the record rather than behind a
 * pointer. Most records end in a Padding_Data byte array whose length differs from record to
 * record. Adding, removing or reordering any field moves every later offset.
 */
using System;
using System.Runtime.InteropServices;

namespace 上位机控制程序1
{
    //SynData_ADK
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_ADK
    {
        /// <summary>
        /// Machine_Dname takes 32 inline raw bytes at offset 0, with no string conversion. A
        /// freshly created struct leaves the array null until code allocates it.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public byte Standbys;
        /// <summary>
        /// Standbys and bridge are single bytes here, whereas other records in this file use
        /// Struct_test.Standby_data and Bridge_data in the same position.
        /// </summary>
        public byte bridge;

        /// <summary>
        /// Two Synch_ADK values are embedded inline, so Scene_mode_name starts at 34 plus twice the
        /// packed size of Synch_ADK.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Synch_ADK[] Synchs;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        /// <summary>
        /// gain_in is the last field and this record has no padding array, so its size is exactly
        /// the sum of its fields.
        /// </summary>
        public byte gain_in;
    }


    //SynData_AT1800D
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_AT1800D
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;

        /// <summary>
        /// Standby_data and Rotary_encoder_to_lock are embedded inline, so their packed sizes
        /// decide where volIn begins.
        /// </summary>
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;

        public float volIn;
        public byte muteIn;

        public Struct_test.input_filter_data filter_in;

        /// <summary>
        /// Filters, vols_Out, mutes_Out, delays, Phases, peak_datas, RMS_datas, Noises and
        /// load_datas all hold three elements, so an index from 0 to 2 is valid in every one of
        /// them.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public Struct_test.out_filter_data[] Filters;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] vols_Out;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] mutes_Out;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] delays;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Phases;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public Struct_test.peak_Limiter_data[] peak_datas;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public Struct_test.RMS_Limiter_data[] RMS_datas;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Noises;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] load_datas;

        /// <summary>
        /// Four 16-byte name fields follow one another, 64 contiguous bytes in all, with
        /// Source_name first.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker1_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker2_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker3_name;

        /// <summary>
        /// Sixteen ints take 64 bytes, twice the 32 bytes of the eight-element link arrays in the
        /// other records here.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] Links;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;

        /// <summary>
        /// These reserved trailing bytes carry no named field. Changing SizeConst changes the
        /// marshalled size of the record by the same number of bytes.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;

    }
    
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    //SynData_Active
    public struct SynData_Active
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
       
        /// <summary>
        /// bridges has two elements but Syncs has four, so loops over them need separate bounds.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Synch_Active[] Syncs;
       

        /// <summary>
        /// Each array holds eight ints, 32 bytes. link_input directly precedes link_output, so
        /// together they fill 64 contiguous bytes.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        public byte mono_mode;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;

    }


     //SynData_DA8300
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_DA8300
    {
        /// <summary>
        /// This record has no name field. Its settings fill the first 16 bytes (8 + 4 + 4), and the
        /// padding brings it to 272 bytes.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Mutes;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SENs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Bridges;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;

    }
    //SynData_DD
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_DD
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Synch_DD[] Syncs;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
       
        /// <summary>
        /// peak_datas and the seven arrays after AutoStandbyTime each hold four elements, so
        /// indices 0 to 3 are valid across all of them.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.peak_Limiter_data[] peak_datas;

        /// <summary>
        /// Plain unsigned bytes, so AutoStandbyTime can only store values from 0 to 255.
        /// </summary>
        public byte AutoStandby;
        public byte AutoStandbyTime;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SourceType;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AnalogMatrix;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] DanteMatrix;

        /// <summary>
        /// Four floats per array, 16 bytes each. Ana_gains lies directly before Dante_gains.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Ana_gains;
         [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Dante_gains;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public PriorityDD[] Prioritys;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SourceAutoType;

        /// <summary>
        /// This record has 198 padding bytes, against 256 in several other records. Resizing it
        /// changes the marshalled size by the same amount.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 198)]
        public Byte[] Padding_Data;
    }
    //SynData_DK
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_DK
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        /// <summary>
        /// Unlike the other records here, Scene_mode_name follows Machine_Dname immediately and
        /// occupies bytes 32 to 63.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;

        public Struct_test.Standby_data Standbys;
        /// <summary>
        /// A single Bridge_data is used here, rather than the two-element bridges array in
        /// SynData_Active and SynData_DD.
        /// </summary>
        public Struct_test.Bridge_data bridge;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;

        /// <summary>
        /// Two input and two output channel structs are embedded inline. Syn_out therefore starts
        /// at twice the packed size of SynData_DK_CHIn past Syn_in.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public SynData_DK_CHIn[] Syn_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public SynData_DK_CHOut[] Syn_out;


        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;

        /// <summary>
        /// link_output is the final field and there is no padding array, so the record size is the
        /// sum of all its fields.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;

    }
    //SynData_DK_CHIn
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_DK_CHIn
    {
        /// <summary>
        /// The two routing_matrix values open each input channel, and their packed sizes decide
        /// where delay_in begins.
        /// </summary>
        public Struct_test.routing_matrix matrix1;
        public Struct_test.routing_matrix matrix2;
        public Struct_test.delay_data delay_in;

        public Struct_test.input_filter_data filter_in;
        public Struct_test.vol_data vol_in;
    }
    //SynData_DK_CHOut
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_DK_CHOut
    {
        public Struct_test.vol_data vol_out;
        public Struct_test.mute_data mute_out;
        public Struct_test.delay_data delay_out;
        public Struct_test.Inverted_data Inverted_data_out;
        public Struct_test.RMS_Limiter_data RMS_Limiter_out;
        public Struct_test.peak_Limiter_data peak_data_out;
        public Struct_test.CH_bypass_data Noise_out;
        /// <summary>
        /// filter_out is the last of eight fields, so the start of the second Syn_out element
        /// depends on the packed size of all eight.
        /// </summary>
        public Struct_test.out_filter_data filter_out;



    }
    //SynData_DP_1
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_DP_1
    {
        /// <summary>
        /// Offsets of the fixed prefix: Standby 32, AutoStandby 33, AutoStandbyTime 34,
        /// Scene_mode_name 35 to 66, Source_name 67 to 82, Speaker_name1 83 to 98, Speaker_name2 99
        /// to 114, vol_in 115, mute_in 119, delay_in 120 and filter_in from 124.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public byte Standby;
        public byte AutoStandby;
        public byte AutoStandbyTime;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public Byte[] Source_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public Byte[] Speaker_name1;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public Byte[] Speaker_name2;

        public float vol_in;
        public byte mute_in;
        public float delay_in;
        public Struct_test.input_filter_data filter_in;
        public byte fir_bypass;
        public float gain_set;

        /// <summary>
        /// vol_Trims and the seven arrays after it each hold two elements, so only indices 0 and 1
        /// are valid throughout.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] vol_Trims;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] delay_outs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.out_filter_data[] filter_outs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Inverted_data_out;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.peak_Limiter_data[] peakLimiters;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] mutes_out;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] limiterLoads;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.RMS_Limiter_data[] RMSLimiters;

        /// <summary>
        /// 486 reserved bytes, the largest padding array in this file.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 486)]
        public byte[] Padding_Data;
    }
    //SynData_FDBLC
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_FDBLC
    {
        /// <summary>
        /// Offsets: Standby 32, Rotary_lock 33, vol_Main 34 to 37, gain 38 to 41 and delay_main 42
        /// to 45. Syncs begins at byte 46.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;

        public byte Standby;
        public byte Rotary_lock;
        public float vol_Main;
        public float gain;
        public float delay_main;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Synch_FDBLC[] Syncs;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        public byte AutoStandby;
        public byte AutoStandbyTime;
        /// <summary>
        /// filter_input uses Struct_test.filter_data_5 rather than input_filter_data. Its own
        /// layout decides where vol_Trims and later fields land.
        /// </summary>
        public Struct_test.filter_data_5 filter_input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] vol_Trims;
        /// <summary>
        /// DelaySwitch is a single byte and the last setting before 118 padding bytes.
        /// </summary>
        public byte DelaySwitch;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 118)]
        public Byte[] Padding_Data;
    }

    //SynData_Flow_n
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_Flow_n
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Synch_Fentetro118[] Syncs;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Mutes_in;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AnalogMatrix;
        /// <summary>
        /// Four StruPriority entries of 4 bytes each make 16 bytes, and each entry carries its own
        /// signed Threshold.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public StruPriority[] SourcePrioritys;

        public byte AutoStandby;
        public byte AutoStandbyTime;
        /// <summary>
        /// A signed byte ranging from -128 to 127, unlike the unsigned AutoStandby and
        /// AutoStandbyTime before it. NoiseGates below is signed in the same way.
        /// </summary>
        public SByte AutoStandbyGate;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Gains;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public SByte[] NoiseGates;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] VolumeKnobvols;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] InputPolarityS;

        /// <summary>
        /// Only 37 padding bytes follow in this record.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 37)]
        public Byte[] Padding_Data;
    }

    //SynData_LND118
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_LND118
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public byte Source;

        /// <summary>
        /// vols, mutes and Phases hold five entries, while delays, peak_datas, Noises, load_datas
        /// and Filters hold four. Index 4 is therefore valid only in the first three arrays.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
        public float[] vols;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] mutes;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Phases;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] delays;


        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.peak_Limiter_data[] peak_datas;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Noises;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] load_datas;

        /// <summary>
        /// Four Struct_test.filter_data_7 values are embedded inline, a different nested filter
        /// type from the other records.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.filter_data_7[] Filters;


        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;

        /// <summary>
        /// Six 16-byte name fields, two sources and four speakers, fill 96 contiguous bytes.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source1_name;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source2_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker1_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker2_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker3_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker4_name;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;
    }
    //SynData_LT110C_A
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_LT110C_A
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        /// <summary>
        /// feedback is a signed byte ranging from -128 to 127.
        /// </summary>
        public SByte feedback;
        public float reverb_vol;
        public byte reverb_mute;
        public float reverb_delay;

        /// <summary>
        /// Two Synch_LT110C_A entries here, compared with four Syncs entries in SynData_Active,
        /// SynData_DD, SynData_Flow_n and SynData_Ixratra117.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Synch_LT110C_A[] Syncs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;

    }
    //SynData_Ixratra117
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_Ixratra117
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Synch_Ixratra117[] Syncs;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;

        /// <summary>
        /// Mutes_in and AnalogMatrix take four bytes each, the same pair as in SynData_Flow_n. Here
        /// they lead straight into the padding.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Mutes_in;

        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AnalogMatrix;


        /// <summary>
        /// 248 reserved bytes close this record.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 248)]
        public Byte[] Padding_Data;

    }

}
