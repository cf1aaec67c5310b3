/*
 * Keeps the program-wide access rank and the per-rank passwords, stores them in Configs through a
 * reversible hex text encoding, and answers many yes/no questions about the connected device from
 * QuanJu.Basic1, chiefly its FlowNum letter and ModeNumber. read_PWD must run before judgeRankPwd
 * or getRank for stored values to replace the defaults, and Write_PWD persists anything changed
 * with setRankPwd. A large set of brand flags return fixed values, and isHasSpeaker, isHasMirror
 * and getRank consult some of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace 上位机控制程序1
{
    class Uesr
    {
        /// <summary>
        /// read_PWD sets this to 2 when no rank is stored and to 0 when the stored text does not
        /// parse.
        /// </summary>
        public static int Rank = 0;
        public static string PWD_rank1 = Default1_pwd;
        public static string PWD_rank2 = Default2_pwd;
        public static string PWD_rank3 = "222222";

        public static int delayType = 0;
        /// <summary>
        /// Read and written only through getDebugNum and setDebugNum.
        /// </summary>
        private static int debugNum = 0;

        public const string Default1_pwd = "000000";
        public const string Default2_pwd = "111111";
        /// <summary>
        /// A password equal to this constant passes judgeRankPwd for every rank.
        /// </summary>
        public const string PWD_ranks = "<MASTER_PASSWORD>";
        //Day:090401  Time:17:28:51
        public const byte UesrID = 26;
        private const byte SubUserID = 0;
        public const bool isOldRank = false;
        public const bool isCustomRank = false;
        private const bool isEasyGroup = false;
        /// <summary>  
        /// 解密算法  
        /// </summary>  
        /// <param name="pwd_code">密文</param>  
        public static string cracking_PWD(string pwd_code)
        {
            // This inverts encryption_PWD. Input is read in five-hex-digit chunks, each giving two
            // bytes, and a shorter final chunk gives one byte. Fewer than two characters return
            // "".
            if (pwd_code == null || pwd_code.Length < 2)
                return "";
            string pwd = "";
            System.Collections.Generic.List<byte> lb = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < pwd_code.Length; i += 5)
            {

                string s = "";
                if ((i + 4) < pwd_code.Length)
                {
                    s = pwd_code.Substring(i, 5);
                    // Example: "0FE2A" is 65066, which gives bytes 65 (65066 / 1000) and 66 (65066
                    // % 1000).
                    long l = Convert.ToInt64(s, 16);
                    long First = l / 1000;
                    long Last = l % 1000;
                    lb.Add((byte)First);
                    lb.Add((byte)Last);
                }
                else
                {
                    s = pwd_code.Substring(i, pwd_code.Length - i);
                    // A trailing chunk holds byte × 123, e.g. "1806" is 6150, and 6150 / 123 gives
                    // byte 50.
                    long First = Convert.ToInt64(s, 16) / 123;
                    lb.Add((byte)First);
                }
            }
            byte[] ss = lb.ToArray<byte>();
            // The bytes are decoded with Encoding.Default and trailing NUL characters are dropped.
            pwd = System.Text.Encoding.Default.GetString(ss);
            pwd = pwd.TrimEnd('\0');
            return pwd;
        }
        /// <summary>  
        /// 加密算法  
        /// </summary>  
        /// <param name="pwd">明文</param>  
        public static string encryption_PWD(string pwd)
        {
            // Only text of 1 to 16 characters is encoded; null, empty or longer input returns "".
            if (pwd == null || pwd.Length < 1 || pwd.Length>16)
                return "";
            string Pwd = "";
            byte[] ss = System.Text.Encoding.Default.GetBytes(pwd);
            for (int i = 0; i < ss.Length; i += 2)
            {
                string s = "";
                if ((i + 1) < ss.Length)
                {
                    // Each byte pair becomes two three-digit decimals joined into one number, e.g.
                    // bytes 65 and 66 give "065066", that is 65066, written in hex as FE2A.
                    s = ss[i].ToString("D3") + ss[i + 1].ToString("D3");
                    s = Convert.ToInt64(s).ToString("X");
                    // A four-digit hex result gets one leading zero so the decoder can read
                    // five-digit chunks, turning FE2A into 0FE2A.
                    if (s.Length < 5)
                        s = "0" + s;
                }
                else
                    s = (ss[i] * 123).ToString("X");
                Pwd += s;
            }
            return Pwd;
        }
        /// <summary>  
        /// 从软件读取密码  
        /// </summary>  
        public static void read_PWD()
        {
            // A missing rank1 or rank2 entry falls back to its default, while a missing rank3
            // leaves the current PWD_rank3 as it is.
            Configs c = new Configs();
            string rp = c.GetConfig("rank1");
            if(rp == null)
                PWD_rank1 = Default1_pwd;
            else
                PWD_rank1 = cracking_PWD(rp);
            string rp2 = c.GetConfig("rank2");
            if (rp2 == null)
                PWD_rank2 = Default2_pwd;
            else
                PWD_rank2 = cracking_PWD(rp2);

            string rp3 = c.GetConfig("rank3");
            if (rp3 != null)
                PWD_rank3 = cracking_PWD(rp3);

            // The rank is stored encoded too, e.g. rank 2 is stored as "1806"; with no entry the
            // rank becomes 2.
            string rank = c.GetConfig("rank");
            if(rank == null)
            {
                Rank = 2;
                return;
            }
            int rankint = 0;
            rank = Uesr.cracking_PWD(rank);
            // If the decoded text is not a number, TryParse leaves 0, so Rank becomes 0.
            Int32.TryParse(rank, out rankint);
            Rank = rankint;
        }
        /// <summary>  
        /// 保存密码到软件  
        /// </summary>  
        public static void Write_PWD()
        {
            Configs c = new Configs();
            // Every value is encoded before saving; encryption_PWD returns "" for passwords over
            // 16 characters, so such a value is saved as an empty entry.
            string rank =encryption_PWD(Rank+"");
            c.UpdateConfig("rank", rank);
            string rp = encryption_PWD(PWD_rank1);
            c.UpdateConfig("rank1", rp);
            string rp2 = encryption_PWD(PWD_rank2);
            c.UpdateConfig("rank2", rp2);
            string rp3 = encryption_PWD(PWD_rank3);
            c.UpdateConfig("rank3", rp3);
        }
        public static string getRankPwd(int rank)
        {
            // Rank 3 has no case here and returns null, while setRankPwd and judgeRankPwd accept
            // ranks 1 to 3.
            switch (rank)
            {
                case 1:
                    {
                        return PWD_rank1;
                    }
                case 2:
                    {
                        return PWD_rank2;
                    }
            }
            return null;
        }
        public static void setRankPwd(int rank, string pwd)
        {
            // Other ranks are ignored, and nothing is saved until Write_PWD runs.
            switch (rank)
            {
                case 1:
                    {
                        PWD_rank1 = pwd;
                        return;
                    }
                case 2:
                    {
                        PWD_rank2 = pwd;
                        return;
                    }
                case 3:
                    {
                        PWD_rank3 = pwd;
                        return;
                    }
            }
        }
        public static bool judgeRankPwd(int rank,string pwd)
        {
            // The PWD_ranks constant is checked first and passes for any rank, even one without a
            // case; otherwise an unknown rank returns false.
            if(PWD_ranks.Equals(pwd))
            {
                return true;
            }
            switch(rank)
            {
                case 1:
                    {
                        return PWD_rank1.Equals(pwd);
                    }
                case 2:
                    {
                        return PWD_rank2.Equals(pwd);
                    }
                case 3:
                    {
                        return PWD_rank3.Equals(pwd);
                    }
            }
            return false;
        }
        /// <summary>  
        /// 门限器|限幅器|压缩器3个模型
        /// </summary>  
        //Day:090401  Time:17:38:36
        public static bool IsYW2to3()
        {
            // Without a flow code, the model prefix "YW-" and mode number 203 decide; with a flow
            // code, only flow "d" qualifies.
            if(!IsHasFlow())
            {
                if (QuanJu.Basic1.Model.StartsWith("YW-") &&QuanJu.Basic1.ModeNumber == 203)
                    return true;
            }
            else if (QuanJu.Basic1.FlowNum.Equals("d"))
                return true;
            return false;
        }
        /// <summary>  
        /// 46 FIR品牌机
        /// </summary>  
        //Day:090401  Time:17:38:36
        public static bool IsHS1to3()
        {
            // True only for mode number 103 together with flow a, b or e.
            if (QuanJu.Basic1.ModeNumber == 103)
            {
                if (IsFlow("a"))
                    return true;
                if (IsFlow("b"))
                    return true;
                if (IsFlow("e"))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 门限器|限幅器|压缩器单路
        /// </summary>  
        //Day:090401  Time:17:38:36
        public static bool IsQ12D()
        {
            if(IsHS1to3())
            {
                if (!IsHasFlow())
                    return isDVN_Number(0);
                else
                    return IsFlow("a");
            }
            return false;
        }
        public static bool IsOld1to2()
        {
            // Flow "0" means no flow code, so this is true only for a mode-102 device without one.
            if(IsFlow("0") && QuanJu.Basic1.ModeNumber == 102)
            {
                return true;
            }
            return false;
        }
        /// <summary>  
        /// 扩展24段均衡器
        /// </summary>  
        //Day:090401  Time:17:38:36
        public static bool IsEQ24dB()
        {
            // Every IsQ12D device also counts. Otherwise the listed flow letters decide,
            // case-sensitively, so "C" and "c" differ.
            if(IsQ12D())
            {
                return true;
            }
            switch (QuanJu.Basic1.FlowNum)
            {
                case "C":
                case "K":
                case "f":
                case "i":
                case "j":
                case "k":
                case "l":
                case "m":
                case "r":
                    return true;
            }
            return false;
        }
        /// <summary>  
        /// 判断一个设备的内部芯片的版本号是否等于vn
        /// </summary>  
        //Day:090401  Time:17:38:36
        public static bool isDVN_Number(int dvn_n)
        {
            // This is an exact comparison, while ISVN accepts any device version at or above vn.
            if(QuanJu.Basic1.DVN_Number == dvn_n)
            {
                return true;
            }
            return false;
        }
        /// <summary>  
        /// 判断一个设备的版本号是否大于等于vn
        /// </summary>  
        //Day:090401  Time:17:38:36
        public static bool ISVN(int vn)
        {
            if (QuanJu.Basic1.Device_VN >= vn)
            {
                return true;
            }
            return false;
        }
        public static bool IsWhole()
        {
            if(!IsHasFlow())
            {
                if(QuanJu.Basic1.ModeNumber.Equals(404) || QuanJu.Basic1.ModeNumber.Equals(202))
                    return true;
            }
            else
            {
                // The code point of the first FlowNum character is tested. Values 65 to 90 are the
                // ASCII capitals A to Z, so "C" (67) counts and "d" (100) does not.
                int cc = Char.ConvertToUtf32(QuanJu.Basic1.FlowNum, 0);
                if (cc >= 65 && cc <= 90)
                    return true;
            }
            return false;
        }
        public static bool IsFlow(string flow)
        {
            // This is an ordinal, case-sensitive string comparison.
            return QuanJu.Basic1.FlowNum.Equals(flow);
        }
        //Day:090401  Time:17:38:36
        public static bool IsRS485Duplex()
        {
            switch (QuanJu.Basic1.FlowNum)
            {
                case "i":
                case "f":
                case "j":
                    {
                        return true;
                    }
            }
            return false;
        }
        public static bool IsHasFlow()
        {
            // Only flow "0" counts as having no flow code.
            return !QuanJu.Basic1.FlowNum.Equals("0");
        }
        /// <summary>
        /// 是否有FIR
        /// </summary>  
        //Day:080401  Time:16:03:05
        public static bool IsHasFIR(string flow)
        {
            // The flow comes in as an argument instead of from FlowNum. The listed letters return
            // false, and any other value, unknown ones included, returns true.
            switch (flow)
            {
                case "C":
                case "I":
                case "J":
                case "K":
                case "a":
                case "f":
                case "g":
                case "i":
                case "j":
                case "k":
                case "l":
                case "o":
                    return false;
            }
            return true;
        }
        public static bool IsHasScenarioMode()
        {
            switch (QuanJu.Basic1.FlowNum)
            {
                case "C":
                case "d":
                    return true;
            }
            return false;
        }
        public static bool isHasSpeaker()
        {
            // The brand check runs first and overrides the flow list.
            if (IsRF_Software())
                return false;
            switch (QuanJu.Basic1.FlowNum)
            {
                case "B":
                case "D":
                case "E":
                case "G":
                case "H":
                case "J":
                case "b":
                case "e":
                case "h":
                case "n":
                case "q":
                case "M":
                case "P":
                    {
                        return true;
                    }
            }

            return false;
        }
        public static bool isHasMirror()
        {
            // IsRF_Software and IsIAG_Software return false as shown, so only a virtual device
            // removes the mirror.
            if (IsRF_Software())
                return false;
            if (IsIAG_Software())
                return false;
            if (IsVirtualDevice())
                return false;
            return true;
        }
        public static bool IsVirtualDevice()
        {
            if (QuanJu.Basic1.BasicDevice == null)
                return false;
            // With no BasicDevice the result is false; otherwise it depends on whether its MAC
            // text contains "MAC".
            return QuanJu.Basic1.BasicDevice.MAC.Contains("MAC");
        }

        public static bool IsNoDispalyCh4()
        {
            if(IsFlow("n"))
            {
                // True only for flow "n" with exactly one input and four outputs.
                if(QuanJu.Basic1.InputTDNum == 1 && QuanJu.Basic1.OutTDNum == 4)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool IsEQ7_NoHL()
        {
            switch (QuanJu.Basic1.FlowNum)
            {
                case "k"://7段均衡器，无高低频滤波器，logo名称：Q7
                    {
                        return true;
                    }
            }
            return false;
        }
        public static bool IsEQ1_6_HL()
        {
            return false;
        }
        public static bool IsPreset40()
        {
            // Membership is by exact flow letter, and any letter not listed returns false.
            switch (QuanJu.Basic1.FlowNum)
            {
                case "G":
                case "I":
                case "J":
                case "K":
                case "H":
                case "P":
                case "i":
                case "n":
                case "q":
                case "r":
                case "M":
                    return true;
            }
            return false;
        }
        public static int geDevcieVN1()
        {
            if (QuanJu.Basic1.BasicDevice == null)
                return 0;
            int n = 0;
            // Only the first character of V_devcie is parsed, so "3…" gives 3, while a non-digit
            // or missing value gives 0.
            if (QuanJu.Basic1.BasicDevice.V_devcie != null && QuanJu.Basic1.BasicDevice.V_devcie.Length > 0)
                Int32.TryParse(QuanJu.Basic1.BasicDevice.V_devcie.Substring(0, 1), out n);
            return n;
        }
        public static bool IsAutoMatchIP(string deviceName)
        {
            return false;
        }

        public static bool IsIntoCW()
        {
            // This reads MainWindow.cw, which must already exist.
            return MainWindow.cw.IsVisible;
        }
        /// <summary>
        /// 内部命令串号码，也方便判断是什么机器型号
        /// </summary>
        /// <param name="vd"></param>
        /// <returns></returns>
        public static bool IsV_device(string vd)
        {
            // False when no device is loaded; otherwise an exact, case-sensitive match with
            // V_devcie.
            return QuanJu.Basic1.BasicDevice != null && vd.Equals(QuanJu.Basic1.BasicDevice.V_devcie);
        }
        /// <summary>  
        /// 获取当前权限
        /// </summary>  
        //Day:090401  Time:17:38:36
        public static int getRank()
        {
            // Under the YW brand any nonzero rank is capped at 2. IsYW_Software returns false as
            // shown, so the stored Rank is returned.
            if (Rank > 0 && IsYW_Software())
                return 2;

            return Rank;
        }
        //Day:090401  Time:17:38:36
        public static int getDebugNum()
        {
            return debugNum;
        }
        //Day:090401  Time:17:38:36
        public static void setDebugNum(int num)
        {
            debugNum = num;
        }
        public static bool IsSpecificDevice()
        {
            return false;
        }
        public static bool IsEasyGroup()
        {
            return isEasyGroup; //Day:090401  Time:17:38:36
        }
        //Day:090401  Time:17:38:36
        public static int getSubUserID()
        {
            return SubUserID;
        }
        public static bool IsYW_Software()
        {
            return false;
        }
        public static bool IsORR_Software()
        {
            return false;
        }
        public static bool IsRF_Software()
        {
            return false;
        }
        public static bool IsSR_Software()
        {
            return false;
        }
        public static bool IsLF_Software()
        {
            return false;
        }
        public static bool IsIAG_Software()
        {
            return false;
        }

        public static bool IsFentetro_Software()
        {
            return false;
        }
        public static bool IsElephant_Software()
        {
            return false;
        }
        public static bool IsDRALAVIO_Software()
        {
            return false;
        }
        public static bool IsIxratra_Software()
        {
            return false;
        }
        public static bool IsBRIRELIO_Software()
        {
            return false;
        }
        public static bool IsEVNETIX_Software()
        {
            return false;
        }
        public static bool IsGALVEMEX_Software()
        {
            return false;
        }
        public static bool IsHZ_Software()
        {
            return false;
        }
        public static bool IsVALLALOR_Software()
        {
            return false;
        }
        
        public static bool IsALLELOR_Software()
        {
            return false;
        }

        public static bool IsIxderio_Software()
        {
            return false;
        }
        public static bool IsFDB_Software()
        {
            return false;
        }
        public static bool IsYF_Software()
        {
            return false;
        }
        public static bool IsYK_Software()
        {
            return false;
        }
        public static bool IsDAP_Software()
        {
            return false;
        }
        public static bool IsFL_Software()
        {
            return false;
        }
        public static bool IsYC_Software()
        {
            return false;
        }
        public static bool IsIBO_Software()
        {
            return false;
        }
        public static bool IsBeta3_Software()
        {
            return false;
        }

        public static bool IsOmega_Software()
        {
            return false;
        }
        public static bool IsWS_QT_Software()
        {
            // This is the only brand flag in this class that returns true.
            return true;
        }

        public static bool IsTY_Software()
        {
            return false;
        }
        public static bool IsGALRITIX_Software()
        {
            return false;
        }
        public static bool IsJALBENEX_Software()
        {
            return false;
        }
        public static bool IsMIDARA_Software()
        {
            return false;
        }
        public static bool IsWELLATRA_Software()
        {
            return false;
        }
        public static bool IsWelviza_Software()
        {
            return false;
        }
    }
}
