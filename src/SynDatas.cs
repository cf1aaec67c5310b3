/*
 * Declares byte-packed value types that mirror fixed binary records for several device models:
 * per-channel settings blocks, whole-device sync snapshots, heartbeat status readings and a few
 * configuration tables. Every struct uses sequential layout with Pack = 1, so fields sit back to
 * back in declaration order with no alignment gaps. Every array is laid inline as a fixed block
 * whose length comes from SizeConst. Larger snapshots nest the smaller channel structs defined
 * here and types from Struct_test, and some heartbeat structs embed a shorter heartbeat as their
 * first field so the longer record begins with the shorter one. Offsets and total sizes depend on
 * field order, array lengths and the size of each nested type, so any edit moves every byte that
 * follows it.
 */
using System;
using System.Runtime.InteropServices;

namespace 上位机控制程序1
{
    //FIR_DATA 512阶加32字节名称
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct FIR_DATA
    {
        /// <summary>
        /// Always 512 float slots, so 2048 bytes; with the 32-byte name after it the struct
        /// marshals to 2080 bytes however long the managed array is.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 512)]
        public float[] fir_data;
        /// <summary>
        /// Kept as raw bytes rather than a string, so CharSet.Ansi has no effect on it; any text
        /// encoding or terminator handling belongs to the code that fills or reads these 32 bytes.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] fir_name;
    }

    //PriorityDD
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct PriorityDD
    {
        /// <summary>
        /// Each of the first three fields is one unsigned byte (0 to 255), so the struct is exactly
        /// 4 bytes: First at offset 0, Second at 1, Backup at 2.
        /// </summary>
        public byte First;
        public byte Second;
        public byte Backup;
        /// <summary>
        /// Signed byte at offset 3, so Threshold spans -128 to 127; it is the only field here that
        /// can hold a negative value.
        /// </summary>
        public SByte Threshold;
    }

    //Synch_ADK
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Synch_ADK
    {
        /// <summary>
        /// The input block comes first, so the output block starts at an offset equal to the
        /// marshaled size of SynData_DK_CHIn.
        /// </summary>
        public SynData_DK_CHIn Syn_in;
        public SynData_DK_CHOut Syn_out;
    }

    //Synch_LT110C_A
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Synch_LT110C_A
    {
        /// <summary>
        /// Begins with the same input/output pair as Synch_ADK, so the leading bytes of both
        /// layouts match; only the two name arrays are extra.
        /// </summary>
        public SynData_DK_CHIn Syn_in;
        public SynData_DK_CHOut Syn_out;
        /// <summary>
        /// 16 raw bytes each for the source and speaker names; together they add 32 bytes after
        /// Syn_out.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker_name;
    }

    //Synch_FDBLC 每个输出
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Synch_FDBLC
    {
        /// <summary>
        /// Offsets trace as vol_out 0 to 3, mute_out 4, delay_out 5 to 8, Inverted_data_out 9, and
        /// filter_out from 10.
        /// </summary>
        public float vol_out;
        public byte mute_out;
        /// <summary>
        /// Starts at offset 5 because the 1-byte mute_out comes before it and Pack = 1 adds no
        /// padding, so floats in these structs are not always 4-byte aligned.
        /// </summary>
        public float delay_out;
        public byte Inverted_data_out;
        /// <summary>
        /// Everything from here on shifts with the sizes of the three Struct_test types, which are
        /// not fixed by this struct.
        /// </summary>
        public Struct_test.filter_data_5 filter_out;
        public Struct_test.peak_Limiter_data peak_data_out;
        public Struct_test.RMS_Limiter_data RMS_Limiter_out;
        /// <summary>
        /// Sits after both limiter blocks, so its offset depends on their sizes; the 16-byte
        /// speaker name then closes the record.
        /// </summary>
        public float load_data;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker_name;
    }

    //Synch_Active 一个输入和一个输出
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Synch_Active
    {
        /// <summary>
        /// Input settings come as separate Struct_test blocks in the order volume, mute, delay,
        /// inversion, filter, followed by one output block; reordering them changes the byte
        /// layout.
        /// </summary>
        public Struct_test.vol_data vol_in;
        public Struct_test.mute_data mute_in;
        public Struct_test.delay_data delay_in;
        public Struct_test.Inverted_data Inverted_in;
        public Struct_test.input_filter_data filter_in;
        public SynData_DK_CHOut Syn_out;
        /// <summary>
        /// Placed between the output block and the names, so the names start 4 bytes after Syn_out
        /// ends.
        /// </summary>
        public float load_data;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker_name;
    }

    //Synch_DD
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Synch_DD
    {
        public Struct_test.vol_data vol_in;
        public Struct_test.mute_data mute_in;
        public Struct_test.delay_data delay_in;
        /// <summary>
        /// Same fields as Synch_Active without Inverted_in, so from filter_in onward every offset
        /// is smaller by the size of Struct_test.Inverted_data and the two layouts do not line up.
        /// </summary>
        public Struct_test.input_filter_data filter_in;
        public SynData_DK_CHOut Syn_out;
        public float load_data;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker_name;
    }

    //Synch_Ixratra117 输入加音箱数据
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Synch_Ixratra117
    {
        /// <summary>
        /// Shares its first seven fields with Synch_Fentetro118, so both lay out identically up to
        /// the end of Source_name.
        /// </summary>
        public Struct_test.vol_data vol_in;
        public Struct_test.mute_data mute_in;
        public Struct_test.delay_data delay_in;
        public Struct_test.Inverted_data Inverted_in;
        public Struct_test.input_filter_data filter_in;
        /// <summary>
        /// Unlike Synch_Active and Synch_DD, the input carries a Source_data block and no output
        /// block; the speaker record stands in its place after the name.
        /// </summary>
        public Struct_test.Source_data Source_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source_name;
        /// <summary>
        /// The only field whose type differs from Synch_Fentetro118, so the two records differ in
        /// size only by the difference between their speaker types.
        /// </summary>
        public SpeakerData_Ixratra speaker;
    }

    //Synch_Fentetro118 输入加音箱数据
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Synch_Fentetro118
    {
        public Struct_test.vol_data vol_in;
        public Struct_test.mute_data mute_in;
        public Struct_test.delay_data delay_in;
        public Struct_test.Inverted_data Inverted_in;
        public Struct_test.input_filter_data filter_in;
        public Struct_test.Source_data Source_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source_name;
        /// <summary>
        /// Typed SpeakerData_Fentetro, which sets this record's size and therefore the stride of
        /// the Syncs array in SynData_Fentetro118.
        /// </summary>
        public SpeakerData_Fentetro speaker;
    }

    //SynData_Fentetro118
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_Fentetro118
    {
        /// <summary>
        /// The 32-byte machine name sits at offset 0 in every device snapshot here, so any of them
        /// can be told apart only by their later bytes.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        /// <summary>
        /// Exactly two bridge entries are laid inline, so the bridge block is twice the size of
        /// Struct_test.Bridge_data.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        /// <summary>
        /// Four channel records laid one after another, so channel n begins at n times the size of
        /// Synch_Fentetro118 past the start of this array.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Synch_Fentetro118[] Syncs;
        /// <summary>
        /// Eight 32-bit integers, 32 bytes per array; link_output follows directly.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        /// <summary>
        /// Two 4-byte arrays, one byte per entry, come before the padding; these 8 bytes are what
        /// this struct has that Syncdata_Ixratra lacks.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Mutes_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AnalogMatrix;
        /// <summary>
        /// 248 trailing bytes counted in the marshaled size; a field inserted before it moves its
        /// offset, and its length decides where the record ends.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 248)]
        public Byte[] Padding_Data;
    }

    //Syncdata_Ixratra
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_Ixratra
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        /// <summary>
        /// Up to Syncs, the layout matches SynData_Fentetro118 field for field, but Syncs here
        /// holds Synch_Ixratra117 records.
        /// </summary>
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
        /// 200 trailing bytes, with no Mutes_in or AnalogMatrix before them.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 200)]
        public Byte[] Padding_Data;
    }

    //SynData_GALVEMEX
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_GALVEMEX
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        /// <summary>
        /// From here inputs are stored as parallel arrays rather than per-channel structs: all four
        /// volumes (16 bytes), then four mute bytes, then four delays (16 bytes), then four filter
        /// blocks.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] vols_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] mutes_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] delays_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.input_filter_data[] filters_in;
        /// <summary>
        /// Four speaker records in a row, followed by four peak-limiter and four RMS-limiter
        /// blocks, again grouped by kind rather than by channel.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public SpeakerData_GALVEMEX[] speakers;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.peak_Limiter_data[] peak_datas;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.RMS_Limiter_data[] RMS_datas;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        /// <summary>
        /// 256 trailing bytes end the record after the link arrays and scene name.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;
    }

    //Syncdata_44_114
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_44_114
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        /// <summary>
        /// Channels use Struct_test.Syncdata_ch_IAG, the same type in Syncdata_44_114,
        /// Syncdata_44_115 and Syncdata_44_116.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.Syncdata_ch_IAG[] Syncs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        /// <summary>
        /// Four bytes after the scene name, then 248 padding bytes; Syncdata_44_115 has
        /// SourcePrioritys and the auto-standby bytes in this position instead.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AnalogMatrix;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 248)]
        public Byte[] Padding_Data;
    }

    //Syncdata_44_115
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_44_115
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.Syncdata_ch_IAG[] Syncs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        /// <summary>
        /// Four StruPriority entries inline; from here on, this layout differs from
        /// Syncdata_44_114.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public StruPriority[] SourcePrioritys;
        /// <summary>
        /// Two unsigned bytes, each 0 to 255, placed directly after the priority array.
        /// </summary>
        public byte AutoStandby;
        public byte AutoStandbyTime;
        /// <summary>
        /// 236 trailing bytes close the record.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 236)]
        public Byte[] Padding_Data;
    }

    //Syncdata_44_116
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_44_116
    {
        /// <summary>
        /// Matches Syncdata_44_115 through SourcePrioritys, so any reader of either record can
        /// share the code for those leading fields.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public Struct_test.Bridge_data[] bridges;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public Struct_test.Syncdata_ch_IAG[] Syncs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public StruPriority[] SourcePrioritys;
        /// <summary>
        /// Inserted between SourcePrioritys and AutoStandby, so the auto-standby bytes sit 4 bytes
        /// later here than in Syncdata_44_115.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] AnalogMatrix;
        public byte AutoStandby;
        public byte AutoStandbyTime;
        /// <summary>
        /// Signed byte, -128 to 127, unlike the two unsigned auto-standby bytes before it.
        /// </summary>
        public SByte AutoStandbyGate;
        /// <summary>
        /// 220 trailing bytes follow AutoStandbyGate.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 220)]
        public Byte[] Padding_Data;
    }

    //Syncdata_1To1_2 1进1或2出
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_1To1_2
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        /// <summary>
        /// Signed byte, -128 to 127, placed before the source block; it is the only gain field in
        /// this record.
        /// </summary>
        public SByte gain_in;
        public Struct_test.Source_data Source_in;
        public Struct_test.vol_data vol_in;
        public Struct_test.mute_data mute_in;
        public Struct_test.delay_data delay_in;
        public Struct_test.input_filter_data filter_in;
        /// <summary>
        /// A single bridge entry rather than the two-element array used in the four-channel
        /// snapshots.
        /// </summary>
        public Struct_test.Bridge_data bridge;
        /// <summary>
        /// Two output blocks, then two load floats (8 bytes); load_datas[i] pairs with Syn_out[i]
        /// only by index, since nothing here links them.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public SynData_DK_CHOut[] Syn_out;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] load_datas;
        /// <summary>
        /// Three 16-byte names in a row: the source, then the first and second speaker.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker1_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker2_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;
    }

    //Syncdata_g 2进2出
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_g
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        /// <summary>
        /// Single bridge block, then two input blocks followed by two output blocks, grouped by
        /// direction rather than per channel.
        /// </summary>
        public Struct_test.Bridge_data bridge;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public SynData_DK_CHIn[] Syn_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public SynData_DK_CHOut[] Syn_out;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;
    }

    //Syncdata_Q12D 新版，输入输出与 Syncdata_400_100 同类型
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_Q12D
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        /// <summary>
        /// One input block and three output blocks of the Struct_test _400_100 types, so output n
        /// sits n times the size of Out_400_100 past the first.
        /// </summary>
        public Struct_test.Input_400_100 Input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public Struct_test.Out_400_100[] Outs;
        /// <summary>
        /// Two unsigned bytes between the outputs and the scene name, 0 to 255 each.
        /// </summary>
        public byte AutoStandby;
        public byte AutoStandbyTime;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;
    }

    //SynInput_M_One 模拟输入和HS输入
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynInput_M_One
    {
        /// <summary>
        /// Offsets trace as vol_Analog 0 to 3, mute_Analog 4, delay_Analog 5 to 8, vol_knob 9 to
        /// 12, vol_HS 13 to 16, mute_HS 17, and filter_in from 18.
        /// </summary>
        public float vol_Analog;
        public byte mute_Analog;
        public float delay_Analog;
        public float vol_knob;
        public float vol_HS;
        public byte mute_HS;
        public Struct_test.input_filter_data filter_in;
        /// <summary>
        /// The dynamics block follows the input filter, so the two source names start after both
        /// Struct_test blocks.
        /// </summary>
        public Struct_test.Dynamics_Processors_filter_compressor DEQ;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source1_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source2_name;
    }

    //SynOutput_M_One
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynOutput_M_One
    {
        /// <summary>
        /// Offsets trace as vol_out 0 to 3, mute_out 4, delay_out 5 to 8, Inverted 9, Noise_out 10,
        /// and the RMS limiter from 11.
        /// </summary>
        public float vol_out;
        public byte mute_out;
        public float delay_out;
        public byte Inverted;
        public byte Noise_out;
        /// <summary>
        /// In this struct the RMS limiter comes before the peak limiter, the reverse of
        /// Synch_FDBLC, so the two output records cannot be read as one another.
        /// </summary>
        public Struct_test.RMS_Limiter_data RMS_Limiter_out;
        public Struct_test.peak_Limiter_data peak_data_out;
        public float load_data;
        /// <summary>
        /// The filter sits after load_data here, whereas Synch_FDBLC puts its filter before the
        /// limiters.
        /// </summary>
        public Struct_test.out_filter_data filter_out;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker_name;
    }

    //Syncdata_M_One 1进2出
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Syncdata_M_One
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        /// <summary>
        /// A single byte at offset 32 rather than a Standby_data block, so Input starts at offset
        /// 33.
        /// </summary>
        public byte Standby;
        public SynInput_M_One Input;
        /// <summary>
        /// Two SynOutput_M_One records back to back after the one input.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public SynOutput_M_One[] Outs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;
    }

    //Heart_Inf_1To1_2
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_1To1_2
    {
        /// <summary>
        /// 26 bytes in all: Vs_In 0 to 3, Vs 4 to 11, As 12 to 19, States 20 to 21, powerT 22 to
        /// 25.
        /// </summary>
        public float Vs_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] Vs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] As;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] States;
        public float powerT;
    }

    //T_V_information_g
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct T_V_information_g
    {
        /// <summary>
        /// 14 bytes in all: Vs 0 to 7, powerT 8 to 11, States 12 to 13; powerT comes before States
        /// here, unlike in Heart_Inf_1To1_2.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] Vs;
        public float powerT;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] States;
    }

    //Heart_Inf_M_One
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_M_One
    {
        /// <summary>
        /// 32 bytes in all: Vs_In 0 to 7, States_In 8 to 9, Vs 10 to 17, As 18 to 25, States 26 to
        /// 27, powerT 28 to 31.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] Vs_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] States_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] Vs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] As;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] States;
        public float powerT;
    }

    //Heart_Inf_DA8300 Ts 最后一个为电源温度
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_DA8300
    {
        /// <summary>
        /// 108 bytes in all: Vs 0 to 31, As 32 to 63, Ts 64 to 99, States 100 to 107.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public float[] Vs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public float[] As;
        /// <summary>
        /// Nine slots against eight for the other arrays, so Ts[8] is the extra entry beyond the
        /// per-channel ones.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 9)]
        public float[] Ts;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] States;
    }

    //DanteNetworkConfig_stru
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct DanteNetworkConfig_stru
    {
        /// <summary>
        /// Four raw address bytes, then Slave_State at offset 4 and Slave_IP at 5 to 8, for 9 bytes
        /// in all; byte order inside each address is whatever the filler wrote.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Master_IP;
        public byte Slave_State;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Slave_IP;
    }

    //Remote_server_struct 序列号表的一项
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Remote_server_struct
    {
        /// <summary>
        /// 72 bytes in all: name 0 to 31, serial number 32 to 63, IP 64 to 67, Port 68 to 71.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Serial_Number;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] IP;
        /// <summary>
        /// A 32-bit signed value copied in the machine's native byte order when marshaled.
        /// </summary>
        public Int32 Port;
    }

    //Save_Recall_NameS_40
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Save_Recall_NameS_40
    {
        /// <summary>
        /// Forty entries inline, so the struct's size is forty times the size of
        /// Struct_test.Save_Recall_Name.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 40)]
        public Struct_test.Save_Recall_Name[] Names;
    }

    //Power_Allot 前4个输出
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Power_Allot
    {
        /// <summary>
        /// 40 bytes in all: DZDY_Mode 0 to 3, Load 4 to 19, Voltage 20 to 35, SEN 36 to 39.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] DZDY_Mode;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Load;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Voltage;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SEN;
    }

    //Heart_Inf_117 前56字节同 T_V_I_C_F_information_44，后加输入电平、输入信号状态和各输出的限幅量，共92字节
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_117
    {
        /// <summary>
        /// Embedded first, so a Heart_Inf_117 record begins with the bytes of a
        /// T_V_I_C_F_information_44.
        /// </summary>
        public Struct_test.T_V_I_C_F_information_44 Inf;
        /// <summary>
        /// Adds 36 bytes after Inf: Vs_In 16, States_In 4, LimitdBs 16, which with a 56-byte Inf
        /// gives the stated 92.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Vs_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] States_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] LimitdBs;
    }

    //Heart_Inf_118 117的心跳加风扇转速百分比
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_118
    {
        /// <summary>
        /// Embedding the 117 record first keeps its bytes at the start, so the first 92 bytes can
        /// be read as Heart_Inf_117.
        /// </summary>
        public Heart_Inf_117 Inf117;
        /// <summary>
        /// Offset 92, making the record 96 bytes.
        /// </summary>
        public float FanPercent;
    }

    //Heart_Inf_118Plus 118的心跳加最高温度
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_118Plus
    {
        /// <summary>
        /// Nests one more level, so the first 96 bytes are a Heart_Inf_118 and the first 92 a
        /// Heart_Inf_117.
        /// </summary>
        public Heart_Inf_118 Inf118;
        /// <summary>
        /// Offset 96, making the record 100 bytes.
        /// </summary>
        public float MAX_T;
    }

    //Heart_Inf_Active 有源机型：2个输入，4个输出，Ts 最后一个为电源温度
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_Active
    {
        /// <summary>
        /// 82 bytes in all: Vs_In 0 to 7, States_In 8 to 9, Vs 10 to 25, As 26 to 41, Ts 42 to 61,
        /// States 62 to 65, LimitdBs 66 to 81.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] Vs_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] States_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] Vs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] As;
        /// <summary>
        /// Five temperature slots for four outputs, so Ts[4] is the extra entry.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
        public float[] Ts;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] States;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public float[] LimitdBs;
    }

    //Heart_Inf_Q12F 3个输入，2个输出，Ts 最后一个为电源温度
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct Heart_Inf_Q12F
    {
        /// <summary>
        /// 45 bytes in all: Vs_In 0 to 11, States_In 12 to 14, Vs 15 to 22, As 23 to 30, Ts 31 to
        /// 42, States 43 to 44.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] Vs_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] States_In;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] Vs;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] As;
        /// <summary>
        /// Three slots for two outputs, so Ts[2] is the extra entry.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] Ts;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] States;
    }

    //SynData_Q12F 3进2出
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SynData_Q12F
    {
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Machine_Dname;
        public Struct_test.Standby_data Standbys;
        public Struct_test.Rotary_encoder_to_lock encoder_to_lock;
        /// <summary>
        /// Per-input values are parallel three-element arrays: volumes (12 bytes), mutes, delays
        /// (12 bytes), Phases_in, SignalTypes, then three filter blocks.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] vols_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] mutes_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public float[] delays_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] Phases_in;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] SignalTypes;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public Struct_test.input_filter_data[] filters_in;
        /// <summary>
        /// Two output blocks, then two load floats that line up with them only by index.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public SynData_DK_CHOut[] Syn_out;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] load_datas;
        /// <summary>
        /// Five 16-byte names follow (three sources, then two speakers), 80 bytes in all before the
        /// link arrays.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source1_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source2_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Source3_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker1_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] speaker2_name;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_input;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] link_output;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
        public Byte[] Scene_mode_name;
        /// <summary>
        /// Two unsigned bytes after the scene name, unlike Syncdata_Q12D where they come before it.
        /// </summary>
        public byte AutoStandby;
        public byte AutoStandbyTime;
        /// <summary>
        /// 256 trailing bytes end the record.
        /// </summary>
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 256)]
        public Byte[] Padding_Data;
    }
}
