/*
 * Holds fixed settings for this build of the program: constant flags and getters with constant
 * results, a table of byte codes, and a check that maps a code to the matching Uesr test.
 * VerifyDFlag switches on the code and returns that Uesr method's result, or false for any code
 * without a case. getDataFlag fixes the code this build reports. SoftwareUpdate downloads a file
 * over HTTPS and hands its bytes to the project's Clipboard class.
 */
using System;
using System.Windows.Forms;
using Clipboard = 上位机控制程序1.Clipboard;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using MouseEventHandler = System.Windows.Input.MouseEventHandler;

namespace 上位机控制程序1.MyTool
{
    /// <summary>
    /// All members are static or const, so this class is used without an instance.
    /// </summary>
    public class SoftwareTool
    {
        /// <summary>
        /// HH 是否紧靠L
        /// </summary>
        public const bool IsHnextToL = false;
        
        #region 软件授权
        /// <summary>
        /// Codes 0 to 26 each select one case in VerifyDFlag; they are byte constants but are
        /// compared as ints there.
        /// </summary>
        public const byte ORR_DFlag = 0;
        public const byte LF_DFlag = 1;
        public const byte Fentetro_DFlag = 2;
        public const byte IAG_DFlag = 3;
        public const byte YW_DFlag = 4;
        public const byte RF_DFlag = 5;
        public const byte SR_DFlag = 6;
        public const byte Elephant_DFlag = 7;
        public const byte DRALAVIO_DFlag = 8;
        public const byte Ixratra_DFlag = 9;
        public const byte BRIRELIO_DFlag = 10;
        public const byte EVNETIX_DFlag = 11;
        public const byte GALVEMEX_DFlag = 12;
        public const byte HZ_DFlag = 13;
        public const byte VALLALOR_DFlag = 14;
        public const byte ALLELOR_DFlag = 15;
        public const byte Ixderio_DFlag = 16;
        public const byte GALRITIX_DFlag = 17;
        public const byte YF_DFlag = 18;
        public const byte YK_DFlag = 19;
        public const byte DAP_DFlag = 20;
        public const byte FL_DFlag = 21;
        public const byte YC_DFlag = 22;
        public const byte WELLATRA_DFlag = 23;
        public const byte Welviza_DFlag = 24;
        public const byte Omega_DFlag = 25;
        public const byte JALBENEX_DFlag = 26;
        /// <summary>
        /// TY_DFlag has no case in VerifyDFlag, so checking it goes to the default branch and
        /// returns false.
        /// </summary>
        public const byte TY_DFlag = 0XFF;

        #endregion

        #region 软件额外功能  
        public static int SubRank = 0;
        public static bool IsNoACK10 = false; 
        #endregion

        #region 设备方法
        /// <summary>
        /// 验证是否满足此软件
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public static bool VerifyDFlag(int flag)
        {
            // Each case returns whatever its Uesr method reports; any code outside 0 to 26 is
            // rejected by the default branch.
            switch (flag)
            {
                case ORR_DFlag:
                    return Uesr.IsORR_Software();
                case LF_DFlag:
                    return Uesr.IsLF_Software();
                case Fentetro_DFlag:
                    return Uesr.IsFentetro_Software();
                case IAG_DFlag:
                    return Uesr.IsIAG_Software();
                case YW_DFlag:
                    return Uesr.IsYW_Software();
                case RF_DFlag:
                    return Uesr.IsRF_Software();
                case SR_DFlag:
                    return Uesr.IsSR_Software();
                case Elephant_DFlag:
                    return Uesr.IsElephant_Software();
                case DRALAVIO_DFlag:
                    return Uesr.IsDRALAVIO_Software();
                case Ixratra_DFlag:
                    return Uesr.IsIxratra_Software();
                case BRIRELIO_DFlag:
                    return Uesr.IsBRIRELIO_Software();
                case EVNETIX_DFlag:
                    return Uesr.IsEVNETIX_Software();
                case GALVEMEX_DFlag:
                    return Uesr.IsGALVEMEX_Software();
                case HZ_DFlag:
                    return Uesr.IsHZ_Software();
                case VALLALOR_DFlag:
                    return Uesr.IsVALLALOR_Software();
                case ALLELOR_DFlag:
                    return Uesr.IsALLELOR_Software();
                case Ixderio_DFlag:
                    return Uesr.IsIxderio_Software();
                case GALRITIX_DFlag:
                    return Uesr.IsGALRITIX_Software();
                case YF_DFlag:
                    return Uesr.IsYF_Software();
                case YK_DFlag:
                    return Uesr.IsYK_Software();
                case DAP_DFlag:
                    return Uesr.IsDAP_Software();
                case FL_DFlag:
                    return Uesr.IsFL_Software();
                case YC_DFlag:
                    return Uesr.IsYC_Software();
                case WELLATRA_DFlag:
                    return Uesr.IsWELLATRA_Software();
                case Welviza_DFlag:
                    return Uesr.IsWelviza_Software();
                case Omega_DFlag:
                    return Uesr.IsOmega_Software();
                case JALBENEX_DFlag:
                    return Uesr.IsJALBENEX_Software();
                default:
                    return false;
            }
        } 
        #endregion

        /// <summary>
        /// -1:是8,0：512,1：1024,2：2048
        /// </summary>
        /// <returns></returns>
        public static int getFIRLen_flag()
        {
            return -1;
        }

        public static byte getDataFlag()
        {
            // This build always reports JALBENEX_DFlag, code 26.
            return JALBENEX_DFlag;
        }

        public static bool IsBanExportFIR()
        {
            return false;
        }

        /// <summary>
        /// 无默认选择设备
        /// </summary>
        /// <returns></returns>
        public static bool IsNoDisplayTY()
        {
            return false;
        }

        /// <summary>
        /// 固定最小增益
        /// </summary>
        public static bool IsFixedMinGain()
        {
            return false;
        }

        public static double getMinGain()
        {
            // The minimum is 18 below QuanJu.Basic1.MaxGain, so a maximum of 12 gives -6.
            return QuanJu.Basic1.MaxGain - 18;
        }

        //软件自动升级 弹出保存对话框操作
        public static void SoftwareUpdate()
        {
            // A synchronous GET, so the calling thread waits for the whole download.
            var webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("https://203.0.113.10/Android_App/255/app-release.apk");
            webRequest.Method = "GET";//设置Web 访问的方法 post get
            Byte[] buffer;
            using (var webResponse = webRequest.GetResponse())
            using (var s = webResponse.GetResponseStream())
            {
                // The buffer is sized from the response's Content-Length, so the server must
                // report one. The loop fills the buffer in chunks and stops early if the stream
                // ends, leaving the rest as zeros.
                buffer = new Byte[webResponse.ContentLength];
                int offset = 0;
                while (offset < buffer.Length)
                {
                    int read = s.Read(buffer, offset, buffer.Length - offset);
                    if (read <= 0) break;
                    offset += read;
                }
            }
            // This Clipboard is the project class aliased at the top of the file, not the Windows
            // clipboard; it receives the bytes with the apk extension, the file filter and the
            // default name.
            Clipboard.Savedata_Stream(buffer, "apk", "(*.apk)|*.apk", "app-release.apk");
        }



    }
}
