/*
 * Holds the fields of one measurement packet as plain properties with no behaviour: a header of
 * signature, packet size, versions, message and command IDs, error code and parameter size, then a
 * parameter string. Four data buffers follow, each with a type, a size and a float array, for
 * frequencies, magnitudes, phases and coherences; Num_Data_Buffers gives how many buffers the
 * packet carries.
 */
using System;

namespace 上位机控制程序1.MyTool
{
    class SmaartClass
    {
#region 测试数据
        public UInt32 Signature { get; set; }
        public UInt32 Packet_Size { get; set; }
        public int Message_Hdr_Version { get; set; }
        public int API_Version { get; set; }
        public int Message_ID { get; set; }
        public int Command_ID { get; set; }
        public int Error_Code { get; set; }
        public UInt32 Params_Size { get; set; }
        public string Params { get; set; }
        public UInt32 Num_Data_Buffers { get; set; }
        public int Data_TypeFreqs { get; set; }
        public UInt32 Data_SizeFreqs { get; set; }
        public float[] DataFreqs { get; set; }
        public int Data_TypeMags { get; set; }
        public UInt32 Data_SizeMags { get; set; }
        public float[] DataMags { get; set; }
        public int Data_TypePhases { get; set; }
        public UInt32 Data_SizePhases { get; set; }
        public float[] DataPhases { get; set; }
        public int Data_TypeCoherences { get; set; }
        public UInt32 Data_SizeCoherences { get; set; }
        public float[] DataCoherences { get; set; }
#endregion
    }
}
