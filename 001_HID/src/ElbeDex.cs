/*
 * Edits, decodes and transfers a five-profile settings image for a HID mouse. Each profile is a
 * 0x1100-byte array: setting fields lie below 0x700 and ten 0x100-byte macro blocks lie above.
 * UI-facing setters and getters read or patch fixed offsets in the caller's ProfileData arrays,
 * and every LED change goes straight back to the device through PreviewLED so it shows at once.
 * ReadAllProifleData builds the image from the device. WriteAllProifleData, WriteAllMacroData and
 * WriteRestoreData fill the shared static buffers WriteTemp and WriteNOW, then start a
 * BackgroundWorker that sends one byte per request and publishes ProgressValue. Button programs
 * and linked applications are stored as string values in a per-user registry key opened by
 * openModelRegistry.
 */
using System;
using Microsoft.Win32;
using System.ComponentModel;//Background
using System.Collections;
using System.Diagnostics;
using System.Text;

namespace HID
{
    /// <summary>
    /// Every member is static, so the process has one shared set of write buffers, write counter,
    /// progress value, device path and scratch fields such as keyPath and KeyCode. The ProfileData,
    /// ProfileOLDData and default arrays passed into the methods belong to the caller and are
    /// edited in place. A profile array holds 0x700 setting bytes followed by 0xA00 macro bytes,
    /// which is ten buttons times 0x100.
    /// </summary>
    public class ElbeDex
    {
        /// <summary>
        /// 單一個Profile的值大小(Byte)
        /// </summary>
        public const int ProfileSize = 0x1100;
        /// <summary>
        /// 最大Profile數量(因會保留空間給下一個type,所以大部分Function都可直接用此變數作判斷,但要找實際存在的數量就要另外再讀寫)
        /// </summary>
        public const int ProfileMax = 5;
        /// <summary>
        /// 最大Profile數量(實際存在數)
        /// </summary>
        public const int ProfileCount = 5;
        /// <summary>
        /// 按鍵數量
        /// </summary>
        const int MaxButton = 0xA;
        /// <summary>
        /// Macro長度
        /// </summary>
        const int MacroLehgth = 0x100;
        /// <summary>
        /// 速率位置
        /// </summary>
        const int PollingRate = 0x0;
        /// <summary>
        /// 角度修正位置
        /// </summary>
        const int AngelSnap = 0x2;
        /// <summary>
        /// DPI ON OFF(6bit)位置
        /// </summary>
        const int DPIONOFF = 0xA;
        /// <summary>
        /// DPI1顏色R位置
        /// </summary>
        const int DPILED1ColorR = 0x25;
        /// <summary>
        /// DPI1顏色G位置
        /// </summary>
        const int DPILED1ColorG = 0x26;
        /// <summary>
        /// DPI1顏色B位置
        /// </summary>
        const int DPILED1ColorB = 0x27;
        /// <summary>
        /// DPI2顏色R位置
        /// </summary>
        const int DPILED2ColorR = 0x29;
        /// <summary>
        /// DPI2顏色G位置
        /// </summary>
        const int DPILED2ColorG = 0x2A;
        /// <summary>
        /// DPI2顏色B位置
        /// </summary>
        const int DPILED2ColorB = 0x2B;
        /// <summary>
        /// DPI3顏色R位置
        /// </summary>
        const int DPILED3ColorR = 0x2D;
        /// <summary>
        /// DPI3顏色G位置
        /// </summary>
        const int DPILED3ColorG = 0x2E;
        /// <summary>
        /// DPI3顏色B位置
        /// </summary>
        const int DPILED3ColorB = 0x2F;
        /// <summary>
        /// DPI4顏色R位置
        /// </summary>
        const int DPILED4ColorR = 0x31;
        /// <summary>
        /// DPI4顏色G位置
        /// </summary>
        const int DPILED4ColorG = 0x32;
        /// <summary>
        /// DPI4顏色B位置
        /// </summary>
        const int DPILED4ColorB = 0x33;
        /// <summary>
        /// DPI5顏色R位置
        /// </summary>
        const int DPILED5ColorR = 0x35;
        /// <summary>
        /// DPI5顏色G位置
        /// </summary>
        const int DPILED5ColorG = 0x36;
        /// <summary>
        /// DPI5顏色B位置
        /// </summary>
        const int DPILED5ColorB = 0x37;
        /// <summary>
        /// DPI6顏色R位置
        /// </summary>
        const int DPILED6ColorR = 0x39;
        /// <summary>
        /// DPI6顏色G位置
        /// </summary>
        const int DPILED6ColorG = 0x3A;
        /// <summary>
        /// DPI6顏色B位置
        /// </summary>
        const int DPILED6ColorB = 0x3B;
        /// <summary>
        /// DPI值區塊長度
        /// </summary>
        const int C_SZ_DPI_BLOCK = 50;
        /// <summary>
        /// DPI等級位置
        /// </summary>
        const int DPILevel = 0xB;
        /// <summary>
        /// DPI1值高位置
        /// </summary>
        const int DPILevel1 = 0xC;
        /// <summary>
        /// DPI2值高位置
        /// </summary>
        const int DPILevel2 = 0x10;
        /// <summary>
        /// DPI3值高位置
        /// </summary>
        const int DPILevel3 = 0x14;
        /// <summary>
        /// DPI4值高位置
        /// </summary>
        const int DPILevel4 = 0x18;
        /// <summary>
        /// DPI5值高位置
        /// </summary>
        const int DPILevel5 = 0x1C;
        /// <summary>
        /// DPI6值高位置
        /// </summary>
        const int DPILevel6 = 0x20;
        /// <summary>
        /// 按鍵值開始位置
        /// </summary>
        const int ButtonStartAddress = 0x650;
        /// <summary>
        /// 按鍵值結束位置
        /// </summary>
        const int ButtonEndAddress = 0x681;
        /// <summary>
        /// LOGOLED方式
        /// </summary>
        public const int LOGOLEDMethed = 0x3C;
        /// <summary>
        /// LOGOLED靜態亮度
        /// </summary>
        const int LOGOLED_Static_Brightness = 0x3D;
        /// <summary>
        /// LOGOLED靜態顏色
        /// </summary>
        const int LOGOLED_Static_Color = 0x3E;
        /// <summary>
        /// LOGOLED呼吸速度
        /// </summary>
        const int LOGOLED_BR_Speed = 0x41;
        /// <summary>
        /// LOGOLED呼吸亮度
        /// </summary>
        const int LOGOLED_BR_Brightness = 0x48;
        /// <summary>
        /// LOGOLED呼吸顏色
        /// </summary>
        const int LOGOLED_BR_Color = 0x49;
        /// <summary>
        /// LOGOLED流動移動速度
        /// </summary>
        const int LOGOLED_SP_Speed = 0x70;
        /// <summary>
        /// LOGOLED流動亮度
        /// </summary>
        const int LOGOLED_SP_Brightness = 0x73;
        /// <summary>
        /// LOGOLED流動顏色
        /// </summary>
        const int LOGOLED_SP_Color = 0x74;
        /// <summary>
        /// WHEELLED方式
        /// </summary>
        public const int WHEELLEDMethed = 0x9B;
        /// <summary>
        /// WHEELLED靜態亮度
        /// </summary>
        const int WHEELLED_Static_Brightness = 0x9C;
        /// <summary>
        /// WHEELLED靜態顏色
        /// </summary>
        const int WHEELLED_Static_Color = 0x9D;
        /// <summary>
        /// WHEELLED呼吸速度
        /// </summary>
        const int WHEELLED_BR_Speed = 0xA0;
        /// <summary>
        /// WHEELLED呼吸亮度
        /// </summary>
        const int WHEELLED_BR_Brightness = 0xA7;
        /// <summary>
        /// WHEELLED呼吸顏色
        /// </summary>
        const int WHEELLED_BR_Color = 0xA8;
        /// <summary>
        /// WHEELLED流動移動速度
        /// </summary>
        const int WHEELLED_SP_Speed = 0xCF;
        /// <summary>
        /// WHEELLED流動亮度
        /// </summary>
        const int WHEELLED_SP_Brightness = 0xD2;
        /// <summary>
        /// WHEELLED流動顏色
        /// </summary>
        const int WHEELLED_SP_Color = 0xD3;
        /// <summary>
        /// SideLED方式
        /// </summary>
        public const int SideLEDMethed = 0xFA;
        /// <summary>
        /// SideLED靜態亮度
        /// </summary>
        const int SideLED_Static_Brightness = 0xFB;
        /// <summary>
        /// SideLED靜態顏色
        /// </summary>
        const int SideLED_Static_Color = 0xFC;
        /// <summary>
        /// SideLED呼吸速度
        /// </summary>
        const int SideLED_BR_Speed = 0xFF;
        /// <summary>
        /// SideLED呼吸亮度
        /// </summary>
        const int SideLED_BR_Brightness = 0x106;
        /// <summary>
        /// SideLED呼吸顏色
        /// </summary>
        const int SideLED_BR_Color = 0x107;
        /// <summary>
        /// SideLED流動移動速度
        /// </summary>
        const int SideLED_SP_Speed = 0x12E;
        /// <summary>
        /// SideLED流動亮度
        /// </summary>
        const int SideLED_SP_Brightness = 0x131;
        /// <summary>
        /// SideLED流動顏色
        /// </summary>
        const int SideLED_SP_Color = 0x132;
        /// <summary>
        /// SideLED區塊長度
        /// </summary>
        const int SideLEDSize = 0x5F;
        /// <summary>
        /// ALLLED方式
        /// </summary>
        public const int ALLLEDMethed = 0x50F;
        /// <summary>
        /// ALLLED靜態亮度
        /// </summary>
        const int ALLLED_Static_Brightness = 0x510;
        /// <summary>
        /// ALLLED靜態顏色
        /// </summary>
        const int ALLLED_Static_Color = 0x511;
        /// <summary>
        /// ALLLED呼吸速度
        /// </summary>
        const int ALLLED_BR_Speed = 0x514;
        /// <summary>
        /// ALLLED呼吸亮度
        /// </summary>
        const int ALLLED_BR_Brightness = 0x51B;
        /// <summary>
        /// ALLLED呼吸顏色
        /// </summary>
        const int ALLLED_BR_Color = 0x51C;
        /// <summary>
        /// ALLLED流動移動速度
        /// </summary>
        const int ALLLED_SP_Speed = 0x53F;
        /// <summary>
        /// ALLLED流動亮度
        /// </summary>
        const int ALLLED_SP_Brightness = 0x546;
        /// <summary>
        /// ALLLED流動顏色
        /// </summary>
        const int ALLLED_SP_Color = 0x547;
        /// <summary>
        /// ALLLED彩虹移動速度
        /// </summary>
        const int ALLLED_RB_Speed = 0x56E;
        /// <summary>
        /// ALLLED彩虹亮度
        /// </summary>
        const int ALLLED_RB_Brightness = 0x571;
        /// <summary>
        /// ALLLED彩虹顏色
        /// </summary>
        const int ALLLED_RB_Color = 0x572;
        /// <summary>
        /// ALLLED漣波速度
        /// </summary>
        const int ALLLED_CC_Speed = 0x599;
        /// <summary>
        /// ALLLED漣波亮度
        /// </summary>
        const int ALLLED_CC_Brightness = 0x59C;
        /// <summary>
        /// ALLLED漣波背景顏色
        /// </summary>
        const int ALLLED_CC_ColorBG = 0x59D;
        /// <summary>
        /// ALLLED漣波鼠標最前方顏色
        /// </summary>
        const int ALLLED_CC_Color = 0x5A1;
        /// <summary>
        /// Liftoff方式
        /// </summary>
        const int LiftoffMethed = 0x7;
        /// <summary>
        /// 板子預設值
        /// </summary>
        const int CalPreset = 0x647;
        /// <summary>
        /// 板子off時間
        /// </summary>
        const int CalTimeOutLow = 0x648;
        /// <summary>
        /// 板子on時間
        /// </summary>
        const int CalTimeOutHigh = 0x649;
        /// <summary>
        /// 板子最好靈敏度
        /// </summary>
        const int CalMinTuneInch = 0x64A;
        /// <summary>
        /// 板子預設最小SQ值
        /// </summary>
        const int MinSQDefault = 0x64B;
        /// <summary>
        /// 板子SQ預設值
        /// </summary>
        const int SQDefault = 0x64C;
        /// <summary>
        /// 板子目前最小SQ值
        /// </summary>
        const int MinSQ = 0x64D;
        /// <summary>
        /// 板子SQ值
        /// </summary>
        const int SQ = 0x64E;
        /// <summary>
        /// LOGOLED顏色R
        /// </summary>
        const int C_CMCOLOR_LOGO_R = 0x0; //0
        /// <summary>
        /// LOGOLED顏色G
        /// </summary>
        const int C_CMCOLOR_LOGO_G = 0x58; //0x58
        /// <summary>
        /// LOGOLED顏色B
        /// </summary>
        const int C_CMCOLOR_LOGO_B = 0x38; //0x38
        /// <summary>
        /// WHEELLED顏色R
        /// </summary>
        const int C_CMCOLOR_WHEEL_R = 0x0; //0
        /// <summary>
        /// WHEELLED顏色G
        /// </summary>
        const int C_CMCOLOR_WHEEL_G = 0x30; //0x30
        /// <summary>
        /// WHEELLED顏色B
        /// </summary>
        const int C_CMCOLOR_WHEEL_B = 0x1C; //0x1C
        /// <summary>
        /// SideLED顏色R
        /// </summary>
        const int C_CMCOLOR_SIDE_R = 0x0; //0
        /// <summary>
        /// SideLED顏色G
        /// </summary>
        const int C_CMCOLOR_SIDE_G = 0xFF; //0xFF
        /// <summary>
        /// SideLED顏色B
        /// </summary>
        const int C_CMCOLOR_SIDE_B = 0xD8; //0xD8
        /// <summary>
        /// 默認顏色R
        /// </summary>
        const int C_CMCOLOR_R = 0x0; //0
        /// <summary>
        /// 默認顏色G
        /// </summary>
        const int C_CMCOLOR_G = 0xAE; //0xAE
        /// <summary>
        /// 默認顏色B
        /// </summary>
        const int C_CMCOLOR_B = 0xC7; //0xC7
        /// <summary>
        /// LEDPara結束位置
        /// </summary>
        const int LED_PARAMETER_END = 0x648;
        /// <summary>
        /// 彩虹流動的顏色
        /// </summary>
        static byte[] ColorPattern = new byte[21] {
            255,
            0,
            0, 
            255,
            128,
            0,
            255,
            255,
            0,
            0,
            255,
            0,
            0,
            0,
            255,
            0,
            255,
            255,
            255,
            0,
            255
        };
        /// <summary>
        /// LED預放封包大小
        /// </summary>
        const int C_SZ_LED_PREIVEW_BLOCK = 0x60C; 
        /// <summary>
        /// LED位置結束
        /// </summary>
        const int LEDEndAddress = 0x650;
        /// <summary>
        /// ProfileName長度儲存位置
        /// </summary>
        const int ProfileNameLen = 0x6D1;
        /// <summary>
        /// ProfileName開始位置
        /// </summary>
        const int ProfileNameAdd = 0x6D2;
        /// <summary>
        /// 指令延遲時間
        /// </summary>
        const int CommandDelay = 7;
        #region Var
        /// <summary>
        /// 行定時使用(GUI)用來當啟動WRITE DATA BACKGROUNDWORKER的判斷件
        /// </summary>
        public static bool mousemove = false;
        /// <summary>
        /// 用來判斷要用哪個HID(主要是某些舊的鼠標可能會需要看跟PC溝通的介面是用哪一個)
        /// </summary>
        static String HIDDEVICE;
        /// <summary>
        /// 寫入用的暫存(是基於所有BUTTON, LED, DPI, 角度修正, 速率, 的暫存,但只放有變動的值)
        /// </summary>
        static byte[][] WriteTemp = new byte[ProfileMax][];
        /// <summary>
        /// 寫入用的暫存(是基於所有BUTTON, LED, DPI, 角度修正, 速率, 的暫存,但只放有變動前的原來值值)
        /// </summary>
        static byte[][] WriteNOW = new byte[ProfileMax][];
        /// <summary>
        /// 判斷用的寫入計算長度
        /// </summary>
        static int WriteCount = 0;
        /// <summary>
        /// 讓GUI判斷此時寫入時的進度條
        /// </summary>
        public static int ProgressValue = 0;
        /// <summary>
        /// 寫入(全系統)DIP LED用的循序器
        /// </summary>
        static BackgroundWorker WriteData = new BackgroundWorker();
        /// <summary>
        /// 寫入(巨集)DIP LED用的循序器
        /// </summary>
        static BackgroundWorker WriteMacroData = new BackgroundWorker();
        /// <summary>
        /// 寫入(還原)DIP LED用的循序器
        /// </summary>
        static BackgroundWorker RestoreData = new BackgroundWorker();
        /// <summary>
        /// Register的完整地址
        /// </summary>
        static string keyPath = "";
        /// <summary>
        /// 轉換鍵碼
        /// </summary>
        static byte KeyCode = 0; 
        #endregion
        /// <summary>
        /// 載入巨集檔案
        /// </summary>
        /// <param name="Z">指定的檔案資料</param>
        /// <param name="Mode">巨集模式字串</param>
        /// <returns>傳回巨集內容byte</returns>
        public static byte[] loadmacrofile(String[] Z, String Mode)
        {
            // Builds a macro block from lines already in memory. The block holds two mode bytes,
            // then 0x3, then a two-byte event length at indices 3–4, then a zero at index 5, then
            // 40 zero bytes for the name, then one entry per line. The length is patched in after
            // the loop. For example, two key events and one delay give 1 + 1 + 3 = 5 event bytes,
            // stored as 5 and 0.
            ArrayList RawdataList = new ArrayList();
            #region 讀首6個值
            // The two leading bytes depend on the trigger: single key gives 1,0; double key gives
            // 8,1; long press gives 4,0. The comparison is exact and case-sensitive, so
            // "doubleKey" must keep its capital K. GetMouseMacroMode later reports the first of
            // these bytes.
            if (Mode == "singlekey")
            {
                RawdataList.Add((byte)(1));
                RawdataList.Add((byte)(0));
            }
            else if (Mode == "doubleKey")
            {
                RawdataList.Add((byte)(8));
                RawdataList.Add((byte)(1));
            }
            else if (Mode == "longpress")
            {
                RawdataList.Add((byte)(4));
                RawdataList.Add((byte)(0));
            }
            // Index 2 is fixed at 0x3. Indices 3 and 4 are placeholders that the length
            // computation below overwrites. In this overload index 5 stays 0, because no name is
            // written here.
            RawdataList.Add((byte)(0x3));
            RawdataList.Add((byte)(0));
            RawdataList.Add((byte)(0));
            RawdataList.Add((byte)(0));
            // Forty zero bytes reserve the name field, so event entries start at block offset 46.
            // ReadAllProifleData reads events from that same offset on the device (address base +
            // 0x3005 + 41).
            for (int j = 0; 40 > j; j++)
            {
                RawdataList.Add((byte)(0));
            }
            #endregion
            #region 讀後面的值
            // Each line gives at most three bytes. Lines that are neither a delay nor a key event
            // add nothing, so blank or unknown lines are skipped rather than rejected.
            for (int i = 0; Z.Length > i; i++)
            {
                String[] SB = Z[i].Split(',');
                // A line normally splits into six fields: the key or delay value in field 1, the
                // event kind in field 3 and a decimal scan code in field 4. When the key itself is
                // a comma, the split yields seven fields. Field 1 is then set back to "," and
                // fields 3–6 move down one place, so the kind and code land in fields 3 and 4
                // again.
                if (SB.Length == 7)
                {
                    SB[1] = ",";
                    SB[2] = SB[3];
                    SB[3] = SB[4];
                    SB[4] = SB[5];
                    SB[5] = SB[6];
                }

                // A delay is three bytes: marker 1, then the value of field 1 as low byte and high
                // byte. For example, 300 becomes 1, 0x2C, 0x01. Field 1 must parse as a decimal
                // integer, or Convert.ToInt32 throws out of this method.
                if (SB[3] == "Time Delay")
                {
                    RawdataList.Add((byte)(1));
                    RawdataList.Add((byte)((Convert.ToInt32(SB[1])) % 0x100));
                    RawdataList.Add((byte)((Convert.ToInt32(SB[1])) / 0x100));
                }
                else if (SB[3] == Macro.KeyDown || SB[3] == Macro.KeyUp)
                {
                    byte ScanCode = Macro.GetKeyScanCode(SB[1], SB[3], Convert.ToInt32(SB[4]));
                    RawdataList.Add(ScanCode);//Row
                }
            }
            #endregion
            #region 寫入
            // Subtracting the 6 header bytes and the 40-byte name field leaves only the event
            // bytes. With three key events and one delay the list holds 46 + 6 = 52 entries, so
            // the length is 6.
            int Lenth = RawdataList.Count - 40 - 6;
            // The count is split little-endian: 300 event bytes give 0x2C at index 3 and 0x01 at
            // index 4. ReadAllProifleData recombines the two as low + high·0x100.
            RawdataList[3] = (byte)((Lenth) % 0x100);//Low
            RawdataList[4] = (byte)((Lenth) / 0x100);//High

            //Length
            byte[] Raw = new byte[RawdataList.Count];
            // The ArrayList holds boxed bytes. Each entry is converted back into a plain byte
            // array whose length is the full block size, header included.
            for (int i = 0; RawdataList.Count > i; i++)
            {
                Raw[i] = Convert.ToByte(RawdataList[i]);
            }
            #endregion
            // The caller copies this array into a button's 0x100-byte block. The header plus name
            // take 46 bytes, which leaves 210 bytes for events.
            return Raw;
        }
        /// <summary>
        /// 載入巨集檔案
        /// </summary>
        /// <param name="Z">指定的檔案位置</param>
        /// <param name="Mode">巨集模式字串</param>
        /// <returns>傳回巨集內容byte</returns>
        internal static byte[] loadmacrofile(String Z, String Mode)
        {
            #region 開檔
            // The folder prefix below is removed from the path. A file that sits directly in the
            // user's macro folder therefore yields a bare name. A path outside that folder keeps
            // its directory part in the name, because Replace only removes an exact match of this
            // prefix.
            String MacroPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Alririo\\PredatorCestus500\\Macro\\";
            // File.ReadAllLines throws for a missing or unreadable file. Nothing in this method
            // catches the exception, so it reaches the caller; SetButton and SetMacroMethed do not
            // catch it either.
            String[] lines = System.IO.File.ReadAllLines(Z);
            #endregion
            // The block layout matches the in-memory overload. The only difference is that index 5
            // carries the name length and indices 6–45 carry the UTF-16 file name.
            ArrayList RawdataList = new ArrayList();
            #region 讀首3個值
            // The mode bytes are the same as in the other overload: single key 1,0; double key
            // 8,1; long press 4,0. An unknown mode adds neither byte.
            if (Mode == "singlekey")
            {
                RawdataList.Add((byte)(1));
                RawdataList.Add((byte)(0));
            }
            else if (Mode == "doubleKey")
            {
                RawdataList.Add((byte)(8));
                RawdataList.Add((byte)(1));
            }
            else if (Mode == "longpress")
            {
                RawdataList.Add((byte)(4));
                RawdataList.Add((byte)(0));
            }
            // Index 2 is 0x3, and indices 3–4 are the event-length placeholders patched at the
            // end. The next byte, index 5, is the name length.
            RawdataList.Add((byte)(0x3));
            RawdataList.Add((byte)(0));
            RawdataList.Add((byte)(0));
            #endregion
            #region 讀Name
            // The name is the file path with ".pmac" removed. Replace removes every occurrence,
            // not only a trailing extension, and it is case-sensitive.
            Z = Z.Replace(".pmac", "");
            Z = Z.Replace(MacroPath, "");
            // UTF-16 gives two bytes per character, so the 40-byte field holds at most 20
            // characters. GetMouseMacroName decodes the same bytes with Encoding.Unicode.
            byte[] name = Encoding.Unicode.GetBytes(Z);
            // A longer name is cut to its first 40 bytes and the length byte is set to 40. A
            // 25-character name (50 bytes) therefore keeps its first 20 characters. Because UTF-16
            // units are two bytes, an even cut never splits a unit.
            if (name.Length > 40)
            {
                RawdataList.Add((byte)(40));
                for (int j = 0; 40 > j; j++) RawdataList.Add(name[j]);
            }
            else
            {
                // For UTF-16, Z.Length * 2 equals name.Length. For example, "Reload" gives a
                // length byte of 12, then 12 name bytes, then 28 zero bytes, so events still begin
                // at index 46.
                RawdataList.Add((byte)(Z.Length * 2));
                for (int j = 0; name.Length > j; j++) RawdataList.Add(name[j]);
                if (name.Length < 40) for (int j = 0; 40 - name.Length > j; j++) RawdataList.Add((byte)(0));
            }
            #endregion
            #region 讀後面的值
            // Event parsing is the same as in the other overload: the comma-key repair for seven
            // fields, three bytes per delay and one byte per key event.
            for (int i = 0; lines.Length > i; i++)
            {
                String[] SB = lines[i].Split(',');
                if (SB.Length == 7)
                {
                    SB[1] = ",";
                    SB[2] = SB[3];
                    SB[3] = SB[4];
                    SB[4] = SB[5];
                    SB[5] = SB[6];
                }

                if (SB[3] == "Time Delay")
                {
                    RawdataList.Add((byte)(1));
                    RawdataList.Add((byte)((Convert.ToInt32(SB[1])) % 0x100));
                    RawdataList.Add((byte)((Convert.ToInt32(SB[1])) / 0x100));
                }
                else if (SB[3] == Macro.KeyDown || SB[3] == Macro.KeyUp)
                {
                    byte ScanCode = Macro.GetKeyScanCode(SB[1], SB[3], Convert.ToInt32(SB[4]));
                    RawdataList.Add(ScanCode);//Row
                }
            }
            #endregion
            #region 寫入
            // The length rule is the same: the total minus the 6 header bytes and the 40 name
            // bytes. A file with 100 key events and no delays therefore stores 100 and 0 at
            // indices 3 and 4.
            int Lenth = RawdataList.Count - 40 - 6;
            RawdataList[3] = (byte)((Lenth) % 0x100);//Low
            RawdataList[4] = (byte)((Lenth) / 0x100);//High

            //Length
            byte[] Raw = new byte[RawdataList.Count];
            for (int i = 0; RawdataList.Count > i; i++)
            {
                Raw[i] = Convert.ToByte(RawdataList[i]);
            }
            #endregion
            // The returned block is what SetButton and SetMacroMethed copy into the button's
            // 0x100-byte area. Its first byte is the mode byte.
            return Raw;
        }
        /// <summary>
        /// 確保Registry是否存在,否則寫入(允Key存正持結構加速下次讀取速度，之後沒這段不能正常執行)
        /// </summary>
        public static void CheckAllRegister()
        {
            // Creates every missing per-profile registry value and sets it to an empty string, so
            // later GetValue calls find a string instead of null. Values that already exist are
            // left untouched. Across 5 profiles × (10 buttons × 2 + 5 links × 2) that is 150
            // values.
            RegistryKey hClassKey = openModelRegistry();
            String ValueName = "";
            // ProfileMax is 5, so profiles 0–4 are covered. These are the same indices the write
            // and read loops use for the device image.
            for (int i_Profile = 0; ProfileMax > i_Profile; i_Profile++)
            {
                #region 按鍵
                for (int i_Button = 0; MaxButton > i_Button; i_Button++)
                {
                    #region 應用程式SCANCODE
                    // Button values are named Profile{p}Button{b}App for the program path and
                    // Profile{p}Button{b}AppName for the display name. For example, profile 2,
                    // button 7 gives Profile2Button7App.
                    ValueName = "Profile" + i_Profile + "Button" + i_Button + "App";
                    if ((String)hClassKey.GetValue(ValueName) == null)
                    {
                        hClassKey.SetValue(ValueName, "");
                    }
                    #endregion
                    #region 應用程式名稱
                    ValueName = "Profile" + i_Profile + "Button" + i_Button + "AppName";
                    if ((String)hClassKey.GetValue(ValueName) == null)
                    {
                        hClassKey.SetValue(ValueName, "");
                    }
                    #endregion
                }
                #endregion
                #region 李斷程式
                // Linked programs use slots 1 to 5; the loop stops before 6. These are the same
                // five groups GetLinkProfileData reads and writeLinkProgramRegister writes.
                for (int i_LinkApp = 1; 6 > i_LinkApp; i_LinkApp++)
                {
                    #region 應用程式路徑
                    // ValueName becomes the path key, for example Profile0App3 for profile 0, slot
                    // 3.
                    ValueName = "Profile" + i_Profile + "App" + i_LinkApp;
                    if ((String)hClassKey.GetValue(ValueName) == null)
                    {
                        hClassKey.SetValue(ValueName, "");
                    }
                    #endregion
                    #region 應用程式名稱
                    // The name key repeats the slot on top of a path key that already ends in
                    // App{n}. The result is, for example, Profile0App1App1Name, which is exactly
                    // the key writeLinkProgramRegister, GetAPP and GetLinkProfileData build.
                    if ((String)hClassKey.GetValue(ValueName + "App" + i_LinkApp + "Name") == null)
                    {
                        hClassKey.SetValue(ValueName + "App" + i_LinkApp + "Name", "");
                    }
                    #endregion
                }
                #endregion
            }
        }
        /// <summary>
        /// 取得存在Regisrty內的程式執行路徑(Profile Mode)
        /// </summary>
        /// <param name="Profile">檔案號碼</param>
        /// <param name="Button">Bottun 號碼</param>
        /// <returns>回傳系統檔名,Bottun模式名稱(找不到則回傳空字串)</returns>
        public static String[] GetButtonAPP(String Profile, String Button)
        {
            // Returns { path, name } for one button. The button text is parsed as a number first,
            // so "03" and "3" reach the same value name. Non-numeric text throws FormatException,
            // which is caught and gives two empty strings.
            try
            {
                //System
                Int32 BottunNum = Convert.ToInt32(Button);
                //System
                RegistryKey hClassKey = openModelRegistry();
                //Profile模式
                keyPath = "Profile" + Profile + "Button" + BottunNum + "App";
                // keyPath is a static field shared with the other registry helpers. Each helper
                // overwrites it, so it holds only the most recently built key name.
                String Value = (String)hClassKey.GetValue(keyPath);
                keyPath = "Profile" + Profile + "Button" + BottunNum + "AppName";
                String ValueName = (String)hClassKey.GetValue(keyPath);
                if (Value == null) Value = "";
                if (ValueName == null) ValueName = "";
                // Both strings are non-null at this point, because a missing value was replaced by
                // an empty string just above.
                return new String[] { Value, ValueName };
            }
            catch (SystemException e)
            {
                // The exception is only touched; it is neither logged nor rethrown. Execution
                // falls through to the empty pair below.
                e.GetBaseException();
            }
            return new String[] { "", "" };
        }
        /// <summary>
        /// 取得存在Regisrty內的程式執行路徑(Profile Mode)
        /// </summary>
        /// <param name="nProfile">檔案號碼</param>
        /// <param name="nButton">Bottun 號碼</param>
        /// <returns>回傳系統檔名,Bottun模式名稱(找不到則回傳空字串)</returns>
        public static String[] GetButtonAPP(Byte nProfile, Int32 nButton)
        {
            // Same lookup as the string overload, but the profile and button arrive as numbers, so
            // no parsing can fail. The name key is the path key with "Name" appended.
            try
            {
                //System
                RegistryKey hClassKey = openModelRegistry();
                //Profile模式
                keyPath = "Profile" + nProfile + "Button" + nButton + "App";
                // A missing value reads as null and is normalised to an empty string two lines
                // below. Callers therefore always get two non-null strings unless the registry
                // access throws.
                String Value = (String)hClassKey.GetValue(keyPath);
                String ValueName = (String)hClassKey.GetValue(keyPath + "Name");
                if (Value == null) Value = "";
                if (ValueName == null) ValueName = "";
                return new String[] { Value, ValueName };
            }
            catch (SystemException e)
            {
                e.GetBaseException();
            }
            return new String[] { "", "" };
        }
        /// <summary>
        /// 取得存在Regisrty內的程式執行路徑(PreferredAPP Mode)
        /// </summary>
        /// <param name="nProfile">檔案號碼</param>
        /// <param name="nButton">Bottun 號碼</param>
        /// <returns>回傳系統檔名,Bottun模式名稱(找不到則回傳空字串)</returns>
        public static String[] GetAPP(Byte nProfile, Int32 nButton)
        {
            // Reads one linked-program slot written by writeLinkProgramRegister. Unlike
            // GetButtonAPP there is no null check, so a missing value comes back as null rather
            // than an empty string.
            try
            {
                //System
                RegistryKey hClassKey = openModelRegistry();
                //Profile模式
                keyPath = "Profile" + nProfile + "App" + nButton;
                String Value = (String)hClassKey.GetValue(keyPath);
                // The name key is the path key plus "App", the slot number and "Name". For
                // example, Profile1App3 becomes Profile1App3App3Name, the same doubled form
                // CheckAllRegister creates.
                String ValueName = (String)hClassKey.GetValue(keyPath + "App" + nButton + "Name");
                return new String[] { Value, ValueName };
            }
            catch (SystemException e)
            {
                e.GetBaseException();
            }
            return new String[] { "", "" };
        }
        /// <summary>
        /// 取得存在Regisrty內的程式所Profile的值
        /// </summary>
        /// <param name="AppName">程式名稱</param>
        /// <param name="ForceReturn">強制回傳</param>
        /// <returns>回傳Profile(找不到則回傳空字串)</returns>
        public static String[] GetLinkProfileData(string AppName, bool ForceReturn)
        {
            // Searches profiles 0–4 in order for one whose five linked program names include
            // AppName, and returns that profile's 15 slots as five triples of path, name and
            // profile number. With ForceReturn set, the first profile whose ten values all read
            // without error is returned and no matching is done.
            RegistryKey hClassKey = openModelRegistry();
            String[] ReturnValue = new String[15] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            for (int j = 0; ProfileMax > j; j++)
            {
                #region 讀取 Link Mode
                // When any of the ten values is missing, GetValue returns null and ToString
                // throws. The catch then moves on to the next profile, so a profile counts only if
                // all its values exist, which CheckAllRegister sets up.
                try
                {
                    #region G1
                    ReturnValue[0] = hClassKey.GetValue("Profile" + j + "App1").ToString();//程式路徑
                    ReturnValue[1] = hClassKey.GetValue("Profile" + j + "App1App1Name").ToString();//程式檔名
                    // The third slot of every triple holds the profile index as text, so a caller
                    // can find the matching profile from whichever triple matched.
                    ReturnValue[2] = j.ToString();//Profile號碼
                    #endregion
                    #region G2
                    ReturnValue[3] = hClassKey.GetValue("Profile" + j + "App2").ToString();//程式路徑
                    ReturnValue[4] = hClassKey.GetValue("Profile" + j + "App2App2Name").ToString();//程式檔名
                    ReturnValue[5] = j.ToString();//Profile號碼
                    #endregion
                    #region G3
                    ReturnValue[6] = hClassKey.GetValue("Profile" + j + "App3").ToString();//程式路徑
                    ReturnValue[7] = hClassKey.GetValue("Profile" + j + "App3App3Name").ToString();//程式檔名
                    ReturnValue[8] = j.ToString();//Profile號碼
                    #endregion
                    #region G4
                    ReturnValue[9] = hClassKey.GetValue("Profile" + j + "App4").ToString();//程式路徑
                    ReturnValue[10] = hClassKey.GetValue("Profile" + j + "App4App4Name").ToString();//程式檔名
                    ReturnValue[11] = j.ToString();//Profile號碼
                    #endregion
                    #region G5
                    ReturnValue[12] = hClassKey.GetValue("Profile" + j + "App5").ToString();//程式路徑
                    ReturnValue[13] = hClassKey.GetValue("Profile" + j + "App5App5Name").ToString();//程式檔名
                    ReturnValue[14] = j.ToString();//Profile號碼
                    #endregion
                    #region 判斷式
                    // ForceReturn skips the name test completely. It returns the first profile
                    // that reads successfully, normally profile 0.
                    if (ForceReturn)
                    {
                        return ReturnValue;
                    }
                    // Matching is exact, or against AppName in upper case. "game" therefore
                    // matches a stored "game" or "GAME", but not "Game". The name checked is the
                    // second element of each triple.
                    if (ReturnValue[1] == AppName || ReturnValue[1] == AppName.ToUpper())
                    {
                        return ReturnValue;
                    }
                    else if (ReturnValue[4] == AppName || ReturnValue[4] == AppName.ToUpper())
                    {
                        return ReturnValue;
                    }
                    else if (ReturnValue[7] == AppName || ReturnValue[7] == AppName.ToUpper())
                    {
                        return ReturnValue;
                    }
                    else if (ReturnValue[10] == AppName || ReturnValue[10] == AppName.ToUpper())
                    {
                        return ReturnValue;
                    }
                    else if (ReturnValue[13] == AppName || ReturnValue[13] == AppName.ToUpper())
                    {
                        return ReturnValue;
                    }
                    #endregion
                }
                catch (SystemException e)
                {
                    e.GetBaseException();
                }
                #endregion
            }
            // No match in any profile gives 15 empty strings. The result has the same shape as a
            // match, so callers can index it either way.
            return new String[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        }
        /// <summary>
        /// 執行程式
        /// </summary>
        /// <param name="FileName">檔案路徑</param>
        public static void RunAPP(String FileName)
        {
            // Starts the given file with Process.Start. Failures derived from SystemException,
            // such as a missing file or an empty name, are swallowed, and the method just returns.
            try
            {
                System.Diagnostics.Process.Start(FileName);
                return;
            }
            catch (SystemException e)
            {
                e.GetBaseException();
            }
        }
        /// <summary>
        /// 執行程式(透過Button方式)
        /// </summary>
        /// <param name="Profile">檔案號碼</param>
        /// <param name="Button">Bottun 號碼</param>
        public static void RunButtonAPP(String Profile, string Button)
        {
            // Looks up the program path stored for the button and starts it. If the value is
            // missing, null reaches Process.Start, which throws. That failure, and any parse
            // failure of Button, ends in the catch with nothing started.
            try
            {
                //System
                Int32 BottunNum = Convert.ToInt32(Button);
                //System
                RegistryKey hClassKey = openModelRegistry();
                //Profile模式
                keyPath = "Profile" + Profile + "Button" + BottunNum + "App";
                // The value name is the same Profile{p}Button{b}App key that GetButtonAPP and
                // writeButtonProgramRegister use.
                System.Diagnostics.Process.Start((String)hClassKey.GetValue(keyPath));
                return;
            }
            catch (SystemException e)
            {
                e.GetBaseException();
            }
        }
        /// <summary>
        /// 設定「瀏覽」對話方塊
        /// DereferenceLinks設不設定捷徑
        /// </summary>
        /// <param name="DereferenceLinks">設不設定捷徑</param>
        /// <returns>回傳路徑位置與file name與捷徑程式的執行位置(無則回傳空字串)</returns>
        public static String[] SelectLinkFile(bool DereferenceLinks)
        {
            // Shows the WPF open-file dialog for .exe and .com files and returns { full path, file
            // name without extension, linked process name }. Cancel, an empty selection or any
            // SystemException gives three empty strings.
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                // DereferenceLinks controls whether choosing a shortcut returns the shortcut
                // itself or its target. The same flag also decides below whether the third element
                // is filled.
                dlg.DereferenceLinks = DereferenceLinks;
                dlg.Filter = "EXE File (*.exe)|*.exe|COM File (*.com)|*.com";
                dlg.ValidateNames = true;
                // ShowDialog returns a nullable bool. Only true counts as a selection; false and
                // null both take the empty-result path.
                bool? result = dlg.ShowDialog();
                String ConnectLinkAPP = "";
                // A successful pick with DereferenceLinks false still returns path and name, but
                // leaves the linked name empty.
                if (result == true && dlg.FileName != "")
                {
                    // The third element is filled only when shortcuts are resolved to their
                    // targets.
                    if (DereferenceLinks)
                    {
                        // If the target's directory contains both "Windows" and "Installer", a
                        // fixed table maps known icon-file base names to executable names. Any
                        // other name in such a directory leaves the linked name empty. Both checks
                        // are case-sensitive substring tests on the directory, not on the file
                        // name.
                        if (System.IO.Path.GetDirectoryName(dlg.FileName).Contains("Windows") && System.IO.Path.GetDirectoryName(dlg.FileName).Contains("Installer"))
                        {
                            //*檔案名稱去除副檔名之後為_E0F0F46487D781D752E746
                            if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "_E0F0F46487D781D752E746") ConnectLinkAPP = "bushound";
                            //*檔案名稱去除副檔名之後為accicons
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "accicons") ConnectLinkAPP = "MSACCESS";
                            //*檔案名稱去除副檔名之後為xlicons
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "xlicons") ConnectLinkAPP = "EXCEL";
                            //*檔案名稱去除副檔名之後為inficon
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "inficon") ConnectLinkAPP = "INFOPATH";
                            //*檔案名稱去除副檔名之後為joticon
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "joticon") ConnectLinkAPP = "ONENOTE";
                            //*檔案名稱去除副檔名之後為outicon
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "outicon") ConnectLinkAPP = "OUTLOOK";
                            //*檔案名稱去除副檔名之後為pptico
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "pptico") ConnectLinkAPP = "POWERPNT";
                            //*檔案名稱去除副檔名之後為pubs
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "pubs") ConnectLinkAPP = "MSPUB";
                            //*檔案名稱去除副檔名之後為grvicons
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "grvicons") ConnectLinkAPP = "GROOVE";
                            //*檔案名稱去除副檔名之後為wordicon
                            else if (System.IO.Path.GetFileNameWithoutExtension(dlg.FileName) == "wordicon") ConnectLinkAPP = "WINWORD";
                        }
                        else
                        {
                            // Outside that directory the linked name is simply the chosen file's
                            // name without extension. GetLinkProfileData later compares AppName
                            // against the second element, not this one.
                            ConnectLinkAPP = System.IO.Path.GetFileNameWithoutExtension(dlg.FileName);
                        }
                    }
                }
                else return new String[] { "", "", "" };
                // Element 1 is always the base file name, whether or not a linked name was found.
                return new String[] { dlg.FileName, System.IO.Path.GetFileNameWithoutExtension(dlg.FileName), ConnectLinkAPP };
            }
            catch (SystemException e)
            {
                // The exception is only touched, then three empty strings are returned, the same
                // shape as a cancelled dialog.
                e.GetBaseException();
                return new String[] { "", "", "" };
            }
        }
        /// <summary>
        /// 存檔Registry為Link Mode
        /// </summary>
        /// <param name="nProfile">模式代碼</param>
        /// <param name="nButton">Bottun代碼</param>
        /// <returns>true成功 false失敗</returns>
        public static bool writeLinkProgramRegister(int nProfile, int nButton, String[] ProgramInfo)
        {
            // Stores one linked-program slot: Profile{p}App{n} holds the path and
            // Profile{p}App{n}App{n}Name holds the name. These are the keys CheckAllRegister,
            // GetAPP and GetLinkProfileData use. ProgramInfo needs at least two elements. Registry
            // errors are not caught, so the method either returns true or throws.
            RegistryKey hClassKey = openModelRegistry();
            keyPath = "Profile" + nProfile + "App" + nButton;
            hClassKey.SetValue(keyPath, ProgramInfo[0]);
            hClassKey.SetValue(keyPath + "App" + nButton + "Name", ProgramInfo[1]);
            return true;
        }
        /// <summary>
        /// 存檔Registry為FPS Mode
        /// </summary>
        /// <param name="nProfile">模式代碼</param>
        /// <param name="nButton">Button代碼</param>
        /// <returns>true成功 false失敗</returns>
        public static bool writeButtonProgramRegister(int nProfile, int nButton, string[] ProgramInfo)
        {
            // Stores a button's program under Profile{p}Button{b}App and
            // Profile{p}Button{b}AppName, the keys GetButtonAPP, RunButtonAPP and LoadKey read.
            // ProgramInfo needs two elements. The method returns true or throws.
            RegistryKey hClassKey = openModelRegistry();
            keyPath = "Profile" + nProfile + "Button" + nButton;
            hClassKey.SetValue(keyPath + "App", ProgramInfo[0]);
            hClassKey.SetValue(keyPath + "AppName", ProgramInfo[1]);
            return true;
        }
        /// <summary>
        /// 開啟Registry
        /// </summary>
        /// <returns>Registry附值</returns>
        internal static RegistryKey openModelRegistry()
        {
            // Every call walks HKEY_CURRENT_USER\Software and creates three nested subkeys if they
            // are missing. CreateSubKey on an existing key just opens it, so repeated calls change
            // nothing. The final key is opened writable, which the SetValue callers rely on.
            String SoftwareName = "PredatorCestus 500";
            //建立廠商目錄
            Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Alririo");
            //建立PredatorQuarterMaster
            Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).CreateSubKey("PredatorQuarterMaster");
            //建立Model
            Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).CreateSubKey(SoftwareName);
            //回傳Value
            return Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).OpenSubKey(SoftwareName, true);
        }
        /// <summary>
        /// 還原資料
        /// </summary>
        /// <param name="strHidDevice">滑鼠HID位置</param>
        /// <param name="ProfilDefaulteData">還原資的DATA位置</param>
        /// <param name="ProfileData">程式機器目前的DATA位置</param>
        /// <param name="ProfileOLDData">程式目前資料的DATA位置</param>
        public static void WriteRestoreData(string strHidDevice, byte[][] ProfilDefaulteData, byte[][] ProfileData, byte[][] ProfileOLDData)
        {
            #region 複製暫存
            // Restore setup: the device path and counters are reset, the defaults go into
            // WriteTemp and the device's current data into WriteNOW, and RestoreDataProgress later
            // sends the defaults.
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileMax][];
            WriteNOW = new byte[ProfileMax][];
            // Each source array is copied into a new ProfileSize (0x1100) buffer. Every source
            // must therefore be no longer than 0x1100 bytes, or Array.Copy throws.
            for (int i = 0; ProfileMax > i; i++)
            {
                WriteTemp[i] = new byte[ProfileSize];
                WriteNOW[i] = new byte[ProfileSize];
                Array.Copy(ProfilDefaulteData[i], 0, WriteTemp[i], 0, ProfilDefaulteData[i].Length);
                Array.Copy(ProfileData[i], 0, WriteNOW[i], 0, ProfileData[i].Length);
                // The loop counts every byte of ProfileData. With five full-size profiles that is
                // 5 × 0x1100 = 0x5500.
                for (int j = 0; ProfileData[i].Length > j; j++)
                {
                    WriteCount++;
                }
            }
            // Subtracting 0x3200 leaves 0x5500 − 0x3200 = 0x2300 = 5 × 0x700, the number of
            // setting bytes below 0x700 that RestoreDataProgress sends in one pass. Profiles of
            // other lengths give a different count.
            WriteCount -= 0x3200;
            #endregion
            #region 複製到ProfilData(過濾掉空值)
            // Only the settings area is restored into the caller's arrays. Both ProfileData and
            // ProfileOLDData get the defaults, so the revert checks afterwards see no pending
            // difference.
            for (int i = 0; ProfileMax > i; i++)
            {
                for (int j = 0; ProfilDefaulteData[i].Length > j; j++)
                {
                    // Offsets from 0x700 upwards, the macro blocks, keep their current contents in
                    // both caller arrays during a restore.
                    if (j < 0x700)
                    {
                        ProfileData[i][j] = ProfilDefaulteData[i][j];
                        ProfileOLDData[i][j] = ProfilDefaulteData[i][j];
                    }
                }
            } 
            #endregion
            #region 寫入
            // WriteCount is zero only when the profile lengths sum to exactly 0x3200. In that case
            // progress is reported complete and no worker starts.
            if (WriteCount == 0)
            {
                ProgressValue = 100;
                return;
            }
            else
            {
                // A new BackgroundWorker is built for every restore, so DoWork and ProgressChanged
                // are attached to it exactly once. The previous instance is simply replaced.
                RestoreData = null;
                RestoreData = new BackgroundWorker();
                RestoreData.WorkerReportsProgress = true;
                RestoreData.WorkerSupportsCancellation = true;
                // RestoreDataProgress runs on a pool thread and reads the static WriteTemp,
                // WriteCount and HIDDEVICE set above. Those must not be replaced while it runs.
                RestoreData.DoWork += new DoWorkEventHandler(RestoreDataProgress);
                RestoreData.ProgressChanged += new ProgressChangedEventHandler(RestoreDataProgressChanged);
                RestoreData.RunWorkerAsync();
            }
            #endregion
        }
        /// <summary>
        /// 回讀glories所有DATA
        /// </summary>
        /// <param name="strHidDevice">HID位置(用來判斷要用哪個HID來讀BUTTON GUIDE內容)</param>
        /// <param name="strMouseDevice">HID位置(用來判斷要用哪個HID來傳送與接收指令判斷3389頻道是否忙線)</param>
        /// <param name="NowProfile">目前的Profile</param>
        /// <param name="ProfileONOFF">判斷是否為Profile模式</param>
        /// <returns></returns>
        public static byte[][] ReadAllProifleData(string strHidDevice, string strMouseDevice, ref byte NowProfile, ref byte ProfileONOFF)
        {
            // Reads all five profiles from the device into new 0x1100-byte arrays. The first 0x700
            // setting bytes come from one bulk call per profile; each stored macro is then read
            // one byte per request.
            byte[][] AllProifleData = new byte[ProfileMax][];
            for (int j = 0; ProfileMax > j; j++)
            {
                AllProifleData[j] = new byte[ProfileSize];
            }
            #region 把預設值全部塞成Null
            // Every byte starts as 0xFF, so macro blocks the loop below does not read stay 0xFF.
            for (int j = 0; ProfileMax > j; j++)
            {
                for (int i_ProfileData = 0; AllProifleData[j].Length > i_ProfileData; i_ProfileData++)
                {
                    AllProifleData[j][i_ProfileData] = 0xFF;
                }
            }
            #endregion
            // NowProfile comes from the shared Functions helper using both device paths.
            // ProfileONOFF comes from this class's GetProfileNum, that is, the high part of device
            // byte 25.
            NowProfile = Functions.GetProfileNum(strHidDevice, strMouseDevice);
            ProfileONOFF = GetProfileNum(strHidDevice);
            // 0x3005 is the device address of the name-length byte, at block offset 5, for profile
            // 0, button 0. Blocks lie 0x100 apart per button and 0xA00 apart per profile. For
            // example, profile 1, button 2 gives 0x3005 + 0xA00 + 0x200 = 0x3C05.
            int j2 = 0x3005;//按鍵說明開始位置
            // The byte loop variable is passed straight to Functions.GetProfileData as the profile
            // index.
            for (byte j = 0; j < ProfileMax; j++)
            {
                // The copy skips the first 4 bytes of the reply and takes exactly the 0x700
                // setting bytes. The reply must therefore be at least 0x704 bytes long.
                byte[] Temp = Functions.GetProfileData(strHidDevice, strMouseDevice, j);
                Array.Copy(Temp, 4, AllProifleData[j], 0, 0x700);
                //宏指令
                for (int i_Button = 0; MaxButton > i_Button; i_Button++)
                {
                    // Each request carries command 12 and 0xDF with the address as low byte then
                    // high byte. The value read comes back in byte 5 of the reply.
                    Temp = Functions.HIDSetFeature(new byte[6] {
                        12,
                        0xDF,
                        (byte)((j2 + 0xA00 * j + i_Button * 0x100) % 0x100),
                        (byte)((j2 + 0xA00 * j + i_Button * 0x100) / 0x100),
                        0,
                        0
                    }, strHidDevice, strHidDevice, 0x805, 12, 0, 0x805, CommandDelay);
                    // A macro is read only if its name length is between 1 and 40 and the button's
                    // type byte at 0x650 + 5·button is 6, the macro type SetButton writes. Both
                    // conditions keep stray lengths from driving long read loops.
                    if (Temp[5] != 0 && Temp[5] <= 40 && AllProifleData[j][0x650 + i_Button * 5] == 6)//有宏
                    {
                        // Buffer offset 0x700 + k inside a block mirrors device block offset k.
                        // Offset 0x705 therefore receives the same name-length byte just read.
                        AllProifleData[j][0x705 + i_Button * 0x100] = Temp[5];//長度
                        //名稱
                        for (int Lenth = 0; AllProifleData[j][0x705 + i_Button * 0x100] + (5 + 1) > Lenth; Lenth++)
                        {
                            // The loop copies the header plus the name. It starts 5 bytes before
                            // the length byte, and length + 6 bytes cover header bytes 0–4, the
                            // length byte and the name. For example, a length of 12 reads 18 bytes
                            // into block offsets 0–17.
                            Temp = Functions.HIDSetFeature(new byte[6] {
                                12,
                                0xDF,
                                (byte)((j2 - 5 + 0xA00 * j + i_Button * 0x100 + Lenth) % 0x100),
                                (byte)((j2 - 5 + 0xA00 * j + i_Button * 0x100 + Lenth) / 0x100),
                                0,
                                0
                            }, strHidDevice, strHidDevice, 0x805, 12, 0, 0x805, CommandDelay);
                            // Block offset 5 is rewritten with the same length value during this
                            // loop.
                            AllProifleData[j][0x700 + i_Button * 0x100 + Lenth] = Temp[5];
                        }
                        // Lenth1 ends as the 16-bit event count. macroLenth briefly holds its high
                        // byte.
                        int Lenth1 = 0;
                        int macroLenth = 0;
                        //動作
                        Temp = Functions.HIDSetFeature(new byte[6] {
                            12,
                            0xDF,
                            (byte)((j2 - 2 + 0xA00 * j + i_Button * 0x100) % 0x100),
                            (byte)((j2 - 2 + 0xA00 * j + i_Button * 0x100) / 0x100),
                            0,
                            0
                        }, strHidDevice, strHidDevice, 0x805, 12, 0, 0x805, CommandDelay);
                        // The event count sits at block offsets 3 (low byte) and 4 (high byte),
                        // the two bytes loadmacrofile patches. For example, 0x2C and 0x01 mean 300
                        // event bytes.
                        Lenth1 = Temp[5];
                        Temp = Functions.HIDSetFeature(new byte[6] {
                            12,
                            0xDF,
                            (byte)((j2 - 1 + 0xA00 * j + i_Button * 0x100) % 0x100),
                            (byte)((j2 - 1 + 0xA00 * j + i_Button * 0x100) / 0x100),
                            0,
                            0
                        }, strHidDevice, strHidDevice, 0x805, 12, 0, 0x805, CommandDelay);
                        // The high byte is read with a separate request.
                        macroLenth = Temp[5];
                        // The two bytes combine as low + high·0x100. Each unit of the count costs
                        // one request in the loop below.
                        Lenth1 += macroLenth * 0x100;
                        for (int Lenth = 0; Lenth1 > Lenth; Lenth++)
                        {
                            // Event bytes start at device block offset 46 (0x3005 + 41), after the
                            // header and the 40-byte name field. They are stored at buffer offset
                            // 0x72E + 0x100·button, the same position in the buffer.
                            Temp = Functions.HIDSetFeature(new byte[6] {
                                12,
                                0xDF,
                                (byte)((41 + j2 + 0xA00 * j + i_Button * 0x100 + Lenth) % 0x100),
                                (byte)((41 + j2 + 0xA00 * j + i_Button * 0x100 + Lenth) / 0x100),
                                0,
                                0
                            }, strHidDevice, strHidDevice, 0x805, 12, 0, 0x805, CommandDelay);
                            // The buffer index grows with the event count, so the count must stay
                            // within the 210 bytes left in the block.
                            AllProifleData[j][0x72E + i_Button * 0x100 + Lenth] = Temp[5];
                        }
                    }
                }
            }
            // Bytes that were not read stay 0xFF. This includes every block whose button type is
            // not 6.
            return AllProifleData;
        }
        /// <summary>
        /// 變更Profile
        /// </summary>
        /// <param name="HIDDEVICE">HID裝置位置</param>
        /// <param name="Num">Profile號碼</param>
        /// <param name="Profile">目前的Profile</param>
        /// <returns>回傳作業後結果</returns>
        public static bool ChangeProfile(String HIDDEVICE, byte Num, byte Profile)
        {
            // Byte 4 packs Num into the high nibble and the current profile into the low nibble.
            // For example, Num 5 and profile 2 give 0x52.
            Functions.SetFeature(new byte[6]
            {
                12,
                0xDE,
                25,
                0,
                (byte)(Num * 0x10 + Profile),
                0
            }, HIDDEVICE, 0x805, CommandDelay);
            // A second command, 0xC4 with zeros, follows with a longer wait of 150 instead of
            // CommandDelay. The method returns true regardless of either send.
            Functions.SetFeature(new byte[6]
            {
                12,
                0xC4,
                0,
                0,
                0,
                0
            }, HIDDEVICE, 0x805, 150);
            // Callers get true in every case, so the return value says nothing about the device's
            // answer.
            return true;
        }
        /// <summary>
        /// 顯示寫入還原版進度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void RestoreDataProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This handler only runs when the worker calls ReportProgress. RestoreDataProgress
            // writes ProgressValue directly instead.
            ProgressValue = e.ProgressPercentage; //進度條顯示進度(%)
        }
        /// <summary>
        /// 判斷寫入還原版進度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void RestoreDataProgress(object sender, DoWorkEventArgs e)
        {
            // Before any data bytes, the worker sends the same 0xC4 opening command that every
            // write worker in this class sends, with a wait of 100.
            Functions.SetFeature(new byte[7] {
                12,
                0xC4,
                15,
                0,
                0,
                15,
                0
            }, HIDDEVICE, 0x805, 100);
            int I = 0;
            int Delay = 500;
            // The delay spreads about 500 over the first pass but is never below 7. With the usual
            // 0x2300 bytes, 500 / 8960 is 0, so 7 is used. WriteCount is non-zero here because
            // WriteRestoreData only starts the worker in that case.
            Delay = 500 / WriteCount;
            if (Delay < 7) Delay = 7;
            // WriteCount is doubled because every byte is sent in two passes. I·100 / WriteCount
            // therefore reaches 100 exactly at the end of the second pass.
            WriteCount *= 2;
            // LED demo mode is called with 0 before writing, as it is in the other two workers.
            PredatorCestus500.EnableLEDDemoMode(HIDDEVICE, 0);
            // Every setting byte below 0x700 is sent twice per profile, whether or not it changed.
            // The device address is offset + 0x100 + 0x700·profile; for example, profile 2, offset
            // 0x10 gives 0xF10, sent as 0x10 and 0x0F. Macro bytes at 0x700 and above are not
            // sent.
            for (int j = 0; ProfileMax > j; j++)//最大profile
                for (int i = 0; 2 > i; i++)//第幾個Time
                    for (int i_ProfileData = 0; WriteTemp[j].Length > i_ProfileData; i_ProfileData++)//滑鼠內容
                        if (i_ProfileData < 0x700)
                        {
                            I++;
                            // The first failed send ends the restore at once. Later bytes and
                            // profiles are not written, ProgressValue stays below 100 and
                            // EnableSetting is not called.
                            if (!Functions.SetFeature(new byte[6] {
                                12,
                                0xDE,
                                (byte)((i_ProfileData + 0x100 + 0x700 * j) % 0x100),
                                (byte)((i_ProfileData + 0x100 + 0x700 * j) / 0x100),
                                WriteTemp[j][i_ProfileData],
                                0
                            }, HIDDEVICE, 0x805, Delay))
                            {
                                e.Result = true;
                                return;
                            }
                            // Progress is written directly on the worker thread, so readers of
                            // ProgressValue must poll it.
                            ProgressValue = (I * 100) / WriteCount; //進度條顯示進度(%)
                        }
            // EnableSetting is reached only after every send has succeeded.
            Functions.EnableSetting(HIDDEVICE);
            e.Result = true;
        }
        /// <summary>
        /// 顯示寫入(全系統)進度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void WriteProgressChanged(object sender, ProgressChangedEventArgs e)
        { ProgressValue = e.ProgressPercentage; //進度條顯示進度(%)
        }
        /// <summary>
        /// 判斷寫入(全系統)進度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void WriteDataProgress(object sender, DoWorkEventArgs e)
        {
            // Sends only the bytes that differ between WriteTemp and WriteNOW, in three passes per
            // profile. After a changed setting byte is sent, Delay drops to 7. A changed macro
            // byte is sent with whatever value Delay holds at that moment.
            Functions.SetFeature(new byte[7] {
                12,
                0xC4,
                15,
                0,
                0,
                15,
                0
            }, HIDDEVICE, 0x805, 100);
            int I = 0;
            int Delay = 500;
            //預計時間500MS可做完(非100%精準)
            Delay = 500 / WriteCount;
            // The minimum wait is 7, the same as CommandDelay. For example, 20 changed bytes give
            // 500 / 20 = 25 for the first send.
            if (Delay < 7) Delay = 7;
            PredatorCestus500.EnableLEDDemoMode(HIDDEVICE, 0);
            // WriteCount is tripled to match the three passes. Because WriteAllProifleData counted
            // exactly the differing bytes, I·100 / WriteCount ends at 100.
            WriteCount *= 3;
            // Offsets run over the whole 0x1100-byte profile. The branch below picks the device
            // address range: setting area or macro area.
            for (int j = 0; ProfileMax > j; j++)//最大profile
                for (int i = 0; 3 > i; i++)//第幾個Time
                    for (int i_ProfileData = 0; WriteTemp[j].Length > i_ProfileData; i_ProfileData++)//滑鼠內容
                        if (i_ProfileData < 0x700)
                        {
                            // A changed setting byte goes to address offset + 0x100 +
                            // 0x700·profile, the mapping RestoreDataProgress and
                            // GetDPILevel(String, byte) also use.
                            if (WriteTemp[j][i_ProfileData] != WriteNOW[j][i_ProfileData])
                            {
                                I++;
                                Functions.SetFeature(new byte[6] {
                                    12,
                                    0xDE,
                                    (byte)((i_ProfileData + 0x100 + 0x700*j) % 0x100),
                                    (byte)((i_ProfileData + 0x100 + 0x700*j) / 0x100),
                                    WriteTemp[j][i_ProfileData],
                                    0
                                }, HIDDEVICE, 0x805, Delay);
                                // The percentage update is wrapped so that an arithmetic error
                                // cannot stop the remaining sends.
                                try
                                {
                                    ProgressValue = (I * 100) / WriteCount; //進度條顯示進度(%)
                                }
                                catch (SystemException e2)
                                {
                                    e2.GetBaseException();
                                }
                                // After the first changed setting byte, every later send in this
                                // worker waits only 7.
                                Delay = 7;
                            }
                        }
                        else
                        {
                            // A changed macro byte maps to the device macro area: offset − 0x700 +
                            // 0x3000 + 0xA00·profile. For example, profile 1, offset 0x705 gives
                            // 0x3A05, the name-length byte ReadAllProifleData reads for button 0
                            // of that profile.
                            if (WriteTemp[j][i_ProfileData] != WriteNOW[j][i_ProfileData])
                            {
                                I++;
                                Functions.SetFeature(new byte[6] {
                                    12,
                                    0xDE,
                                    (byte)((i_ProfileData - 0x700 + 0x3000 + 0xA00 * j) % 0x100),
                                    (byte)((i_ProfileData - 0x700 + 0x3000 + 0xA00 * j) / 0x100),
                                    WriteTemp[j][i_ProfileData],
                                    0
                                }, HIDDEVICE, 0x805, Delay);
                                ProgressValue = (I * 100) / WriteCount; //進度條顯示進度(%)
                            }
                        }
            // EnableSetting runs after all three passes, whether or not the individual sends
            // succeeded.
            Functions.EnableSetting(HIDDEVICE);
        }
        /// <summary>
        /// 顯示寫入(全系統中的巨集)進度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void WriteAllMacroDataProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The macro worker writes ProgressValue directly, so this handler is not the path
            // progress takes.
            ProgressValue = e.ProgressPercentage; //進度條顯示進度(%)
        }
        /// <summary>
        /// 判斷寫入(全系統中的巨集)進度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void WriteAllMacroDataProgress(object sender, DoWorkEventArgs e)
        {
            // Same opening command as the other workers. After it, only the macro area from 0x700
            // upwards is compared and sent.
            Functions.SetFeature(new byte[7] {
                12,
                0xC4,
                15,
                0,
                0,
                15,
                0
            }, HIDDEVICE, 0x805, 100);
            int j = 0;
            int Delay = 500;
            // Delay is computed once and used for every send, unlike WriteDataProgress. For
            // example, 50 changed bytes give 500 / 50 = 10.
            Delay = 500 / WriteCount;
            if (Delay < 7) Delay = 7;
            // WriteCount is tripled for three passes, so j·100 / WriteCount ends at 100.
            WriteCount *= 3;
            PredatorCestus500.EnableLEDDemoMode(HIDDEVICE, 0);
            // The outer loop here uses i for the profile and j for the send counter, the reverse
            // of WriteDataProgress.
            for (int i = 0; ProfileMax > i; i++)//最大profile
                for (int i_Time = 0; 3 > i_Time; i_Time++)//第幾個Time
                    for (int i_ProfileData = 0x700; WriteTemp[i].Length > i_ProfileData; i_ProfileData++)//滑鼠內容
                        if (WriteTemp[i][i_ProfileData] != WriteNOW[i][i_ProfileData])
                        {
                            j++;
                            // A macro byte goes to offset − 0x700 + 0x3000 + 0xA00·profile. For
                            // example, profile 0, offset 0x72E gives 0x302E, the first event byte
                            // of button 0.
                            Functions.SetFeature(new byte[6] {
                                12,
                                0xDE,
                                (byte)((i_ProfileData - 0x700 + 0x3000 + 0xA00 * i) % 0x100),
                                (byte)((i_ProfileData - 0x700 + 0x3000 + 0xA00 * i) / 0x100),
                                WriteTemp[i][i_ProfileData],
                                0
                            }, HIDDEVICE, 0x805, Delay);
                            ProgressValue = (j * 100) / WriteCount; //進度條顯示進度(%)
                        }
            // EnableSetting runs once after all passes.
            Functions.EnableSetting(HIDDEVICE);
        }
        /// <summary>
        /// 顯示寫入(後台背景)進度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void WriteProgressComplete(object sender, RunWorkerCompletedEventArgs e)
        { }
        /// <summary>
        /// 寫入(全系統)DIP LED
        /// </summary>
        /// <param name="strHidDevice">滑鼠HID位置</param>
        /// <param name="strMouseDevice">滑鼠執行位置</param>
        /// <param name="ProfileData">連結表</param>
        /// <param name="ProfileOLDData">寫入備用表</param>
        /// <returns>傳回成功或失敗結果</returns>
        public static bool WriteAllProifleData(string strHidDevice, string strMouseDevice, ref byte[][] ProfileData, ref byte[][] ProfileOLDData)
        {
            #region 複製暫存
            // Full-write setup: WriteTemp gets the new values and WriteNOW the last values
            // written. The worker later sends only where the two differ.
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileMax][];
            WriteNOW = new byte[ProfileMax][];
            // Both source arrays must be no longer than 0x1100 bytes. ProfileOLDData must also be
            // at least as long as ProfileData, since the comparison indexes both.
            for (int i = 0; ProfileMax > i; i++)
            {
                WriteTemp[i] = new byte[ProfileSize];
                WriteNOW[i] = new byte[ProfileSize];
                Array.Copy(ProfileData[i], 0, WriteTemp[i], 0, ProfileData[i].Length);
                Array.Copy(ProfileOLDData[i], 0, WriteNOW[i], 0, ProfileOLDData[i].Length);
                // Counts the differing bytes for the progress bar. In the same step it makes
                // ProfileOLDData equal to ProfileData, so the caller's old copy already holds the
                // values being written before the background send has finished.
                for (int j = 0; ProfileData[i].Length > j; j++)
                {
                    //進度條使用
                    if (ProfileData[i][j] != ProfileOLDData[i][j])
                    {
                        // The differences were already captured in WriteTemp and WriteNOW above,
                        // so updating the caller's old copy here does not change what the worker
                        // sends.
                        ProfileOLDData[i][j] = ProfileData[i][j];
                        WriteCount++;
                    }
                }
            }
            #endregion
            #region 寫入
            // With no differences there is nothing to send: progress is set to 100 and no worker
            // starts.
            if (WriteCount == 0)
            {
                ProgressValue = 100;
                return true;
            }
            else
            {
                // A new worker is built for each write, so each handler is attached once.
                // WriteProgressComplete has an empty body.
                WriteData = null;
                WriteData = new BackgroundWorker();
                WriteData.WorkerReportsProgress = true;
                WriteData.WorkerSupportsCancellation = true;
                // WriteDataProgress reads WriteTemp, WriteNOW, WriteCount and HIDDEVICE from the
                // static fields set above.
                WriteData.DoWork += new DoWorkEventHandler(WriteDataProgress);
                WriteData.ProgressChanged += new ProgressChangedEventHandler(WriteProgressChanged);
                WriteData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WriteProgressComplete);
                WriteData.RunWorkerAsync();
            }
            #endregion
            // Returns true whether or not the background send later succeeds. Callers watch
            // ProgressValue to see completion.
            return true;
        }
        /// <summary>
        /// 寫入(全系統中的巨集)DIP LED
        /// </summary>
        /// <param name="strHidDevice">滑鼠HID位置</param>
        /// <param name="strMouseDevice">滑鼠執行位置</param>
        /// <param name="ProfileData">連結表</param>
        /// <param name="ProfileOLDData">寫入備用表</param>
        /// <returns>傳回成功或失敗結果</returns>
        public static bool WriteAllMacroData(string strHidDevice, string strMouseDevice, ref byte[][] ProfileData, ref byte[][] ProfileOLDData)
        {
            #region 複製暫存
            // Same as WriteAllProifleData, but differences are counted only from 0x700, the macro
            // blocks. Both arrays are still copied whole into the static buffers.
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileMax][];
            WriteNOW = new byte[ProfileMax][];
            for (int i = 0; ProfileMax > i; i++)
            {
                WriteTemp[i] = new byte[ProfileSize];
                WriteNOW[i] = new byte[ProfileSize];
                Array.Copy(ProfileData[i], 0, WriteTemp[i], 0, ProfileData[i].Length);
                Array.Copy(ProfileOLDData[i], 0, WriteNOW[i], 0, ProfileOLDData[i].Length);
                // Bytes below 0x700 are neither counted nor copied into ProfileOLDData here.
                // WriteAllMacroDataProgress does not send them either.
                for (int j = 0x700; ProfileData[i].Length > j; j++)
                {
                    //進度條使用
                    if (ProfileData[i][j] != ProfileOLDData[i][j])
                    {
                        // The old copy is made equal before sending, as in WriteAllProifleData.
                        ProfileOLDData[i][j] = ProfileData[i][j];
                        WriteCount++;
                    }
                }
            }
            #endregion
            #region 寫入
            // If no macro byte changed, the method finishes at once at 100 percent.
            if (WriteCount == 0)
            {
                ProgressValue = 100;
                return true;
            }
            else
            {
                // A new worker is built with DoWork and ProgressChanged handlers; no completion
                // handler is attached.
                WriteMacroData = null;
                WriteMacroData = new BackgroundWorker();
                WriteMacroData.WorkerReportsProgress = true;
                WriteMacroData.WorkerSupportsCancellation = true;
                WriteMacroData.DoWork += new DoWorkEventHandler(WriteAllMacroDataProgress);
                WriteMacroData.ProgressChanged += new ProgressChangedEventHandler(WriteAllMacroDataProgressChanged);
                WriteMacroData.RunWorkerAsync();
            }
            #endregion
            // Returns true even when the worker is still running or later fails.
            return true;
        }
        /// <summary>
        /// Packs a 100-byte buffer. Byte 0 takes element 1 of RawData[0], bytes 1–40 take the first
        /// 40 elements of RawData[3], and bytes 41–99 stay zero. Each element goes through its
        /// string form, so it must read as an integer from 0 to 255 or Convert.ToByte throws.
        /// </summary>
        public static byte[] ReturnRawData(ArrayList[] RawData)
        {
            byte[] j = new byte[100];
            // RawData needs at least four lists. The first list needs two elements and the fourth
            // needs forty.
            j[0] = Convert.ToByte(RawData[0][1].ToString());
            for (int i = 0; 40 > i; i++)
            {
                j[i + 1] = Convert.ToByte(RawData[3][i].ToString());
            }
            // The result has a fixed 100-byte length no matter how much of it was filled.
            return j;
        }
        /// <summary>
        /// 取滑鼠鍵盤紐設定
        /// </summary>
        /// <param name="S">名稱</param>
        /// <param name="Mode">模式</param>
        /// <returns>設定用資料</returns>
        public static byte[] GetMouseButtonData(string S, string Mode)
        {
            // Returns the five-byte descriptor stored at 0x650 + 5·slot; byte 0 is the type
            // LoadKey switches on. Type 1 carries a mask of 1, 2, 4, 8 or 0x10. Type 3 carries a
            // 16-bit value, low byte then high byte (for example, 0x223 as 0x23, 2). Types 0, 9–14
            // and 16 are fixed entries. Labels are localized strings, except the literals shown.
            if (Mode == "singlekey")
            {
                // "Disable" gives type 255, which LoadKey's default branch shows with label 191.
                if (S == "Disable") return new byte[5] { 255, 0, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][10]) return new byte[5] { 1, 1, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][11]) return new byte[5] { 1, 2, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][13]) return new byte[5] { 1, 4, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][21]) return new byte[5] { 1, 8, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][20]) return new byte[5] { 1, 0x10, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][22]) return new byte[5] { 0, 0, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][23]) return new byte[5] { 0, 1, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][28]) return new byte[5] { 3, 0xEA, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][27]) return new byte[5] { 3, 0xE9, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][14]) return new byte[5] { 9, 0, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][15]) return new byte[5] { 10, 0, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][16]) return new byte[5] { 11, 0, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][17]) return new byte[5] { 12, 0, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][18]) return new byte[5] { 13, 0, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][19]) return new byte[5] { 14, 0, 0, 0, 0 };
                else if (S == "WEB BROWSER") return new byte[5] { 3, 0x23, 2, 0, 0 };
                else if (S == "MEDIA PLAYER") return new byte[5] { 3, 0x83, 1, 0, 0 };
                else if (S == Language.LanguageArray[0][31]) return new byte[5] { 3, 0xCD, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][33]) return new byte[5] { 3, 0xB5, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][34]) return new byte[5] { 3, 0xB6, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][190]) return new byte[5] { 3, 0xE2, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][32]) return new byte[5] { 3, 0xB7, 0, 0, 0 };
                else if (S == Language.LanguageArray[0][26]) return new byte[5] { 16, 8, 8, 0, 0 };
            }
            else if (Mode == "doubleKey")
            {
                // Double-press variants use type 4 with the same masks. Byte 2 is 2 here and 1 for
                // long press, and LoadKey reports that byte as the third string. Bytes 3–4 are
                // fixed per variant.
                if (S == Language.LanguageArray[0][10]) return new byte[5] { 4, 1, 2, 5, 5 };
                else if (S == Language.LanguageArray[0][11]) return new byte[5] { 4, 2, 2, 5, 5 };
                else if (S == Language.LanguageArray[0][13]) return new byte[5] { 4, 4, 2, 5, 5 };
                else if (S == Language.LanguageArray[0][21]) return new byte[5] { 4, 8, 2, 5, 5 };
                else if (S == Language.LanguageArray[0][20]) return new byte[5] { 4, 0x10, 2, 5, 5 };
            }
            else if (Mode == "longpress")
            {
                // Long press differs from double press only in bytes 2–4: 1, 0xFF, 1 instead of 2,
                // 5, 5.
                if (S == Language.LanguageArray[0][10]) return new byte[5] { 4, 1, 1, 0xFF, 1 };
                else if (S == Language.LanguageArray[0][11]) return new byte[5] { 4, 2, 1, 0xFF, 1 };
                else if (S == Language.LanguageArray[0][13]) return new byte[5] { 4, 4, 1, 0xFF, 1 };
                else if (S == Language.LanguageArray[0][21]) return new byte[5] { 4, 8, 1, 0xFF, 1 };
                else if (S == Language.LanguageArray[0][20]) return new byte[5] { 4, 0x10, 1, 0xFF, 1 };
            }
            // An unmatched label or mode gives type 0xFF with zeros, the same descriptor as
            // "Disable".
            return new byte[5] { 0xFF, 0, 0, 0, 0 };
        }
        /// <summary>
        /// 取單純鍵盤設定
        /// </summary>
        /// <param name="S">名稱</param>
        /// <param name="Mode">模式</param>
        /// <param name="ScanCode">ScanCode</param>
        /// <returns>設定用資料</returns>
        public static byte[] GetKeyboardData(string S, string Mode, string ScanCode)
        {
            // The scan-code text is parsed as hexadecimal (for example, "1E" gives 30) before
            // lookup. The result is also kept in the static KeyCode field. Text that is not valid
            // hex throws FormatException to the caller.
            KeyCode = Macro.GetKeyScanCode(S, Macro.KeyDown, Convert.ToInt32(ScanCode, 16));
            // Type 2 is a plain keyboard entry: byte 1 holds a modifier mask and byte 2 the key
            // code. An unknown mode returns this starting value.
            byte[] Depart = new byte[5] { 2, 0, 0, 0, 0 };
            if (Mode == "singlekey")
            {
                Depart = new byte[5] { 2, 0, 0, 0, 0 };
                // Each modifier key sets one bit of byte 1 and no key code: L-Ctrl 0x01, L-Shift
                // 0x02, L-Alt 0x04, L-Win 0x08, R-Ctrl 0x10, R-Shift 0x20, R-Alt 0x40, R-Win 0x80.
                // "R-Shift" therefore gives {2, 0x20, 0, 0, 0}, which LoadKey maps back to key
                // code 0x75.
                if (S == "L-Ctrl")
                {
                    Depart[1] = 0x01;
                    Depart[2] = 0x00;
                }
                else if (S == "L-Shift")
                {
                    Depart[1] = 0x02;
                    Depart[2] = 0x00;
                }
                else if (S == "L-Alt")
                {
                    Depart[1] = 0x04;
                    Depart[2] = 0x00;
                }
                else if (S == "L-Win")
                {
                    Depart[1] = 0x08;
                    Depart[2] = 0x00;
                }
                else if (S == "R-Ctrl")
                {
                    Depart[1] = 0x10;
                    Depart[2] = 0x00;
                }
                else if (S == "R-Shift")
                {
                    Depart[1] = 0x20;
                    Depart[2] = 0x00;
                }
                else if (S == "R-Alt")
                {
                    Depart[1] = 0x40;
                    Depart[2] = 0x00;
                }
                else if (S == "R-Win")
                {
                    Depart[1] = 0x80;
                    Depart[2] = 0x00;
                }
                else
                {
                    // Any other key gets no modifier and its code in byte 2. For example, a code
                    // of 0x04 gives {2, 0, 0x04, 0, 0}.
                    Depart[1] = 0x00;
                    Depart[2] = KeyCode;
                }
            }
            else if (Mode == "doubleKey")
            {
                // Double press switches to type 5 with the key code in byte 1 and 2 in byte 2.
                // LoadKey shows byte 2 as the variant and marks the label with "*".
                Depart = new byte[5] { 5, KeyCode, 2, 1, 1 };
            }
            else if (Mode == "longpress")
            {
                // Long press uses 1 in byte 2 and 0xFF, 1 after it, mirroring the type 4 mouse
                // variants.
                Depart = new byte[5] { 5, KeyCode, 1, 0xFF, 1 };
            }
            // A mode other than the three known names still returns a type 2 descriptor with no
            // key.
            return Depart;
        }
        /// <summary>
        /// 取按鍵代碼
        /// </summary>
        /// <param name="Button"></param>
        /// <returns></returns>
        public static byte GetButtonBum(string Button)
        {
            // Maps a button label to its slot index. The order is not straight: B6 is slot 7, B7
            // slot 5 and B8 slot 6. The slot selects both the descriptor at 0x650 + 5·slot and the
            // macro block at 0x700 + 0x100·slot.
            if (Button == "B1") return 0x0;
            else if (Button == "B2") return 0x1;
            else if (Button == "B3") return 0x2;
            else if (Button == "B4") return 0x3;
            else if (Button == "B5") return 0x4;
            else if (Button == "B6") return 0x7;
            else if (Button == "B7") return 0x5;
            else if (Button == "B8") return 0x6;
            // Unknown labels fall back to slot 0, the same slot as B1, so a mistyped label edits
            // B1.
            return 0x0;
        }
        /// <summary>
        /// 取巨集模式(機式要特別主意，檔名因為存在記憶體內，最後再用真正檔名把資料讀出來)
        /// </summary>
        /// <param name="Button"></param>
        /// <param name="NowProfile"></param>
        /// <param name="ProfileData"></param>
        /// <returns></returns>
        static String GetMouseMacroMode(int Button, byte NowProfile, byte[][] ProfileData)
        {
            // Returns the first byte of the button's 0x100-byte macro block as decimal text;
            // loadmacrofile writes 1, 8 or 4 there for single, double or long press. Button is the
            // slot index, not the B-label.
            return ProfileData[NowProfile][0x700 + MacroLehgth * Button].ToString();
        }
        /// <summary>
        /// 取巨集程名(機式要特別主意，檔名因為存在記憶體內，最後再用真正檔名把資料讀出來)
        /// </summary>
        /// <param name="Button"></param>
        /// <param name="NowProfile"></param>
        /// <param name="ProfileData"></param>
        /// <returns></returns>
        static String GetMouseMacroName(int Button, byte NowProfile, byte[][] ProfileData)
        {
            // The name length is at block offset 5 and the UTF-16 name follows at offset 6. A
            // length of 12 decodes 12 bytes into six characters. A length of 0 gives an empty
            // string.
            int Lenth = ProfileData[NowProfile][0x705 + MacroLehgth * Button];
            byte[] Name = new byte[Lenth];
            for (int i = 0; Lenth > i; i++)
            {
                Name[i] = ProfileData[NowProfile][0x705 + MacroLehgth * Button + 1 + i];
            }
            // After ReadAllProifleData, a block that was not read holds 0xFF. Its length byte is
            // then 255 and 255 bytes are decoded.
            return Encoding.Unicode.GetString(Name);
        }
        /// <summary>
        /// 傳回按鍵每顆按鍵的值
        /// </summary>
        /// <param name="ProfileData">讀入的資料</param>
        /// <param name="NowProfile">目前Profile</param>
        /// <param name="Lan">語系</param>
        /// <returns></returns>
        public static String[][] LoadKey(byte[][] ProfileData, byte NowProfile, int Lan)
        {
            // Decodes ten button descriptors into four strings each. Index 0 is the label, index 1
            // the category (mouse, keyboard, macro or program label), index 2 the press variant or
            // macro mode, and index 3 a two-digit hex scan code. Every string starts empty, so
            // unhandled cases leave "".
            String[][] LoadKey = new String[10][];
            // 0 名稱
            // 1 類型(mouse etc.)
            // 2 宏設定
            // 3 Scancode
            for (int i = 0; LoadKey.Length > i; i++)
            {
                // Slots are numbered 0–9, the same indices GetButtonBum returns and SetButton
                // writes.
                LoadKey[i] = new String[4];
                LoadKey[i][0] = "";
                LoadKey[i][1] = "";
                LoadKey[i][2] = "";
                LoadKey[i][3] = "";
                // Only bytes 0–2 of each five-byte descriptor are read; bytes 3–4 do not affect
                // the text.
                byte i1 = ProfileData[NowProfile][0x650 + 0x5 * i];
                byte i2 = ProfileData[NowProfile][0x650 + 0x5 * i + 0x1];
                byte i3 = ProfileData[NowProfile][0x650 + 0x5 * i + 0x2];
                // The switch on byte 0 mirrors the type codes that GetMouseButtonData,
                // GetKeyboardData and SetButton write.
                switch (i1)
                {
                    // These types leave all four strings empty.
                    case 7:
                    case 8:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                        break;
                    // Type 0 has two entries, selected by byte 1 (0 or 1). Other values of byte 1
                    // leave the label empty.
                    case 0:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        switch (i2)
                        {
                            case 0:
                                LoadKey[i][0] = Language.LanguageArray[0][22];
                                break;
                            case 1:
                                LoadKey[i][0] = Language.LanguageArray[0][23];
                                break;
                        }
                        // "255" in index 2 marks a single-press entry, as opposed to the 1 or 2
                        // variant byte of types 4 and 5.
                        LoadKey[i][2] = "255";
                        break;
                    // Type 1 decodes the mask written by GetMouseButtonData. A mask of 3, or any
                    // unlisted mask, leaves the label empty.
                    case 1:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        switch (i2)
                        {
                            case 1:
                                LoadKey[i][0] = Language.LanguageArray[0][10];
                                break;
                            case 2:
                                LoadKey[i][0] = Language.LanguageArray[0][11];
                                break;
                            case 4:
                                LoadKey[i][0] = Language.LanguageArray[0][13];
                                break;
                            case 8:
                                LoadKey[i][0] = Language.LanguageArray[0][21];
                                break;
                            case 0x10:
                                LoadKey[i][0] = Language.LanguageArray[0][20];
                                break;
                            case 3:
                                break;
                        }
                        LoadKey[i][2] = "255";
                        break;
                    // Keyboard entry: byte 1 is the modifier mask and byte 2 the key. With no
                    // modifier, the key code itself is shown. A lone modifier is shown as its own
                    // key through codes 0x70–0x77: 0x01 maps to 0x70, 0x02 to 0x71, and so on up
                    // to 0x80 mapping to 0x77.
                    case 2:
                        LoadKey[i][1] = Language.LanguageArray[0][62];
                        string[] ScanCodeData = new string[2];
                        // This first lookup is replaced in every branch below that sets a label.
                        ScanCodeData = Macro.GetKeyData(i2);
                        LoadKey[i][2] = "255";
                        switch (i2)
                        {
                            // No modifier: label and scan code both come from byte 2.
                            case 0:
                                ScanCodeData = Macro.GetKeyData(i3);
                                LoadKey[i][0] = ScanCodeData[0];
                                LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(i3, ScanCodeData[0]));
                                break;
                            case 1:
                                // Mask 0x01 with key 6 or 0x19 is shown as the named "COPY" or
                                // "PASTE" entry instead of the modifier key. Mask 0x01 with any
                                // other key shows only the modifier key.
                                if (i3 == 6)
                                {
                                    LoadKey[i][0] = Language.ReturnToolTipMultiLan("COPY", Lan);
                                }
                                else if (i3 == 0x19)
                                {
                                    LoadKey[i][0] = Language.ReturnToolTipMultiLan("PASTE", Lan);
                                }
                                else
                                {
                                    ScanCodeData = Macro.GetKeyData(0x70);
                                    LoadKey[i][0] = ScanCodeData[0];
                                    LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x70, ScanCodeData[0]));
                                }
                                break;
                            // Mask 0x02 has no named combinations and always shows its modifier
                            // key.
                            case 2:
                                ScanCodeData = Macro.GetKeyData(0x71);
                                LoadKey[i][0] = ScanCodeData[0];
                                LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x71, ScanCodeData[0]));
                                break;
                            // Mask 0x04 with key 74 or 0x2B, and mask 0x08 with key 7, also have
                            // named entries. Other combinations with those masks show the modifier
                            // key alone, and index 3 is set only in that fallback.
                            case 4:
                                if (i3 == 74)
                                {
                                    LoadKey[i][0] = Language.ReturnToolTipMultiLan("WEB BROWSER HOME", Lan);
                                }
                                else if (i3 == 0x2B)
                                {
                                    LoadKey[i][0] = Language.ReturnToolTipMultiLan("ALT + TAB", Lan);
                                }
                                else
                                {
                                    ScanCodeData = Macro.GetKeyData(0x72);
                                    LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x72, ScanCodeData[0]));
                                    LoadKey[i][0] = ScanCodeData[0];
                                }
                                break;
                            // Masks 0x08 to 0x80 follow the same pattern, each with its own fixed
                            // code from 0x73 to 0x77.
                            case 8:
                                if (i3 == 7)
                                {
                                    LoadKey[i][0] = Language.ReturnToolTipMultiLan("SHOW DESKTOP", Lan);
                                }
                                else
                                {
                                    ScanCodeData = Macro.GetKeyData(0x73);
                                    LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x73, ScanCodeData[0]));
                                    LoadKey[i][0] = ScanCodeData[0];
                                }
                                break;
                            case 0x10:
                                ScanCodeData = Macro.GetKeyData(0x74);
                                LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x74, ScanCodeData[0]));
                                LoadKey[i][0] = ScanCodeData[0];
                                break;
                            case 0x20:
                                ScanCodeData = Macro.GetKeyData(0x75);
                                LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x75, ScanCodeData[0]));
                                LoadKey[i][0] = ScanCodeData[0];
                                break;
                            case 0x40:
                                ScanCodeData = Macro.GetKeyData(0x76);
                                LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x76, ScanCodeData[0]));
                                LoadKey[i][0] = ScanCodeData[0];
                                break;
                            case 0x80:
                                ScanCodeData = Macro.GetKeyData(0x77);
                                LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x77, ScanCodeData[0]));
                                LoadKey[i][0] = ScanCodeData[0];
                                break;
                        }
                        break;
                    // Type 3 holds a 16-bit value, low byte first: i3 is the high byte and i2 the
                    // low byte. For example, {3, 0x23, 2} is 0x223 and shows the "WEB BROWSER"
                    // entry. Unlisted values leave the label empty.
                    case 3:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        switch (i3)
                        {
                            case 0:
                                switch (i2)
                                {
                                    case 0xEA:
                                        LoadKey[i][0] = Language.LanguageArray[0][28];
                                        break;
                                    case 0xE9:
                                        LoadKey[i][0] = Language.LanguageArray[0][27];
                                        break;
                                    case 0xB5:
                                        LoadKey[i][0] = Language.LanguageArray[0][33];
                                        break;
                                    case 0xB6:
                                        LoadKey[i][0] = Language.LanguageArray[0][34];
                                        break;
                                    case 0xB7:
                                        LoadKey[i][0] = Language.LanguageArray[0][32];
                                        break;
                                    case 0xCD:
                                        LoadKey[i][0] = Language.LanguageArray[0][31];
                                        break;
                                    case 0xE2:
                                        LoadKey[i][0] = Language.LanguageArray[0][190];
                                        break;
                                }
                                break;
                            // A high byte of 1 is recognised only with low byte 0x83, and a high
                            // byte of 2 only with 0x23.
                            case 1:
                                if (i2 == 0x83)
                                {
                                    LoadKey[i][0] = Language.ReturnToolTipMultiLan("MEDIA PLAYER", Lan);
                                }
                                break;
                            case 2:
                                if (i2 == 0x23)
                                {
                                    LoadKey[i][0] = Language.ReturnToolTipMultiLan("WEB BROWSER", Lan);
                                }
                                break;
                        }
                        break;
                    // Type 4 is a mouse mask with a press variant. Byte 2 (2 for double, 1 for
                    // long press) goes to index 2 and the label gets a trailing "*". An unknown
                    // mask shows just "*".
                    case 4:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        switch (i2)
                        {
                            case 1:
                                LoadKey[i][0] = Language.LanguageArray[0][10];
                                break;
                            case 2:
                                LoadKey[i][0] = Language.LanguageArray[0][11];
                                break;
                            case 4:
                                LoadKey[i][0] = Language.LanguageArray[0][13];
                                break;
                            case 8:
                                LoadKey[i][0] = Language.LanguageArray[0][21];
                                break;
                            case 0x10:
                                LoadKey[i][0] = Language.LanguageArray[0][20];
                                break;
                            case 3:
                                break;
                        }
                        // The variant is stored as decimal text, "1" or "2", not as "255".
                        LoadKey[i][2] = i3.ToString();
                        LoadKey[i][0] = LoadKey[i][0] + "*";
                        break;
                    // Type 5 is a keyboard key with a press variant. Byte 1 is the key code and
                    // byte 2 the variant, and the label is marked with "*" as for type 4.
                    case 5:
                        LoadKey[i][1] = Language.LanguageArray[0][62];
                        String[] ScanCodeData2 = Macro.GetKeyData(i2);
                        LoadKey[i][0] = Language.ReturnToolTipMultiLan(ScanCodeData2[0], Lan);
                        LoadKey[i][2] = i3.ToString();
                        LoadKey[i][3] = string.Format("{0:X2}", Macro.GetScanCode(i2, ScanCodeData2[0]));
                        LoadKey[i][0] = LoadKey[i][0] + "*";
                        break;
                    // A macro slot reads its name and mode from the button's own block in
                    // ProfileData. The block must have been filled by ReadAllProifleData,
                    // SetButton or SetMacroMethed.
                    case 6://宏設定
                        LoadKey[i][1] = Language.LanguageArray[0][66];
                        LoadKey[i][0] = GetMouseMacroName(i, NowProfile, ProfileData);
                        LoadKey[i][2] = GetMouseMacroMode(i, NowProfile, ProfileData);
                        break;
                    case 9:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][14];
                        break;
                    case 10:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][15];
                        break;
                    case 11:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][16];
                        break;
                    case 12:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][17];
                        break;
                    case 13:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][18];
                        break;
                    case 14:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][19];
                        break;
                    case 15:
                        // A program slot shows the name stored in the registry under
                        // Profile{p}Button{b}AppName for this slot index.
                        int Button = i;
                        RegistryKey hClassKey = openModelRegistry();
                        keyPath = "Profile" + NowProfile + "Button" + Button + "AppName";
                        string FileName = (string)hClassKey.GetValue(keyPath);
                        LoadKey[i][1] = Language.LanguageArray[0][67];
                        // If the value is missing, the label stays empty but the program category
                        // is still set.
                        if (FileName == null) break;
                        LoadKey[i][0] = FileName;
                        break;
                    case 16:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][26];
                        break;
                    // Type 21 sets only the label; the category stays empty.
                    case 21:
                        LoadKey[i][0] = Language.ReturnToolTipMultiLan("ON THE FLY", Lan);
                        break;
                    // Any other type, including 0xFF from a disabled button, gets label 191 in the
                    // mouse category.
                    default:
                        LoadKey[i][1] = Language.LanguageArray[0][64];
                        LoadKey[i][0] = Language.LanguageArray[0][191];
                        break;
                }
            }
            // The outer array always has ten entries of four strings, whatever the data held.
            return LoadKey;
        }
        /// <summary>
        /// 設定巨集送進暫存方法
        /// </summary>
        /// <param name="Button">按鈕</param>
        /// <param name="Mode">模式</param>
        /// <param name="MacroFileName">巨集檔名</param>
        /// <param name="ProfileData">資料快取</param>
        /// <param name="NowProfile">目前的模式</param>
        public static void SetMacroMethed(String Button, String Mode, string MacroFileName, byte[][] ProfileData, byte NowProfile)
        {
            // Loads the macro file and copies all of it, including the mode byte at index 0, into
            // the button's block at 0x700 + 0x100·slot. The file's data must fit the 0x100-byte
            // block, or it runs into the next slot's block. The descriptor byte is not changed
            // here.
            byte ButtonName = GetButtonBum(Button);
            byte[] Data = loadmacrofile(MacroFileName, Mode);
            for (int i_Data = 0; Data.Length > i_Data; i_Data++)
            {
                // MacroLehgth is 0x100, so ButtonName doubles as the block number.
                ProfileData[NowProfile][0x700 + MacroLehgth * ButtonName + i_Data] = Data[i_Data];
            }
        }
        /// <summary>
        /// 設定按鍵內容
        /// </summary>
        /// <param name="Button">按鈕名稱</param>
        /// <param name="Mode">模式名稱</param>
        /// <param name="MouseorOther">設定Mouse or Other</param>
        /// <param name="Function">設定名稱</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前的Profile</param>
        /// <param name="ScanCode">設定的scancode</param>
        /// <param name="MacroFileName">巨集檔名</param>
        public static void SetButton(String Button, String Mode, String MouseorOther, String Function, byte[][] ProfileData, byte NowProfile, String ScanCode, string MacroFileName)
        {
            // Builds the five-byte descriptor from the category label and writes it at 0x650 +
            // 5·slot. Categories are compared with localized labels 64, 62, 66 and 67. An
            // unmatched category leaves all five bytes 0, which LoadKey reads as type 0.
            byte ButtonName = GetButtonBum(Button);
            byte[] Data = new byte[5];
            // Mouse and keyboard categories take the descriptor from the two helpers above. Macro
            // and program categories set only byte 0.
            if (MouseorOther == Language.LanguageArray[0][64]) Data = GetMouseButtonData(Function, Mode);
            else if (MouseorOther == Language.LanguageArray[0][62]) Data = GetKeyboardData(Function, Mode, ScanCode);
            else if (MouseorOther == Language.LanguageArray[0][66])
            {
                // A macro button gets type 6, the value ReadAllProifleData requires before it
                // reads a block back from the device.
                Data[0] = 6;
                byte[] WriteData = loadmacrofile(MacroFileName, Mode);
                for (int i_Data = 0; WriteData.Length > i_Data; i_Data++)
                {
                    // Index 0 is skipped, so the block's first byte keeps its previous value while
                    // the rest of the file data replaces the block contents. The data must fit the
                    // 0x100-byte block.
                    if (i_Data != 0) ProfileData[NowProfile][0x700 + MacroLehgth * ButtonName + i_Data] = WriteData[i_Data];
                }
            }
            else if (MouseorOther == Language.LanguageArray[0][67]) Data[0] = 15;
            // A program button gets type 15 only; its path lives in the registry through
            // writeButtonProgramRegister. All five descriptor bytes are then written, replacing
            // the whole entry.
            ProfileData[NowProfile][0x650 + 0x5 * ButtonName] = Data[0];
            ProfileData[NowProfile][0x650 + 0x5 * ButtonName + 0x1] = Data[1];
            ProfileData[NowProfile][0x650 + 0x5 * ButtonName + 0x2] = Data[2];
            ProfileData[NowProfile][0x650 + 0x5 * ButtonName + 0x3] = Data[3];
            ProfileData[NowProfile][0x650 + 0x5 * ButtonName + 0x4] = Data[4];
        }
        /// <summary>
        /// 預覽目前所有LED設定
        /// </summary>
        /// <param name="HIDDEVICE">HIDDEVICE位置</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="ProfileData">ProfileDATA表</param>
        public static void PreviewLED(String HIDDEVICE, byte NowProfile, byte[][] ProfileData)
        {
            // Sends the whole LED section of one profile to the device so that changes show at
            // once, without a full write. The buffer is 0x805 bytes, and bytes 4 to 0x60F carry
            // the 0x60C LED bytes taken from profile offsets 0x3C to 0x647.
            byte[] Temp = new byte[0x805];
            for (int i = 0; i < C_SZ_LED_PREIVEW_BLOCK; i++)
            {
                // 0x3C + 0x60C = 0x648 = LED_PARAMETER_END, so the copied range is exactly the one
                // CheckLEDRevert and ResetLED use.
                Temp[0x4 + i] = ProfileData[NowProfile][i + 0x3C];
            }
            // Byte 0 is 9 and bytes 1–2 are zero. Byte 3 receives the checksum below, and bytes
            // after 0x60F stay zero.
            Temp[0x0] = 0x9;
            Temp[0x1] = 0x0;
            Temp[0x2] = 0x0;
            // Byte arithmetic wraps, so CheckSum is the sum modulo 256 of the 0x60C LED bytes.
            byte CheckSum = 0;
            for (int i = 0x4; i < 0x610; i++)
            {
                CheckSum += Temp[i];
            }
            // The checksum is the two's complement, 0xFF − sum + 1 = 256 − sum, so data plus
            // checksum add to 0 modulo 256. For example, a sum of 0x37 gives 0xC9. A zero sum
            // keeps 0, which satisfies the same rule.
            if (Convert.ToInt16(CheckSum) != 0) CheckSum = Convert.ToByte(0xFF - CheckSum + 0x1);
            Temp[0x3] = Convert.ToByte(CheckSum);
            // The buffer length is passed as the report size, with a wait of 7.
            Functions.SetFeature(Temp, HIDDEVICE, (uint)Temp.Length, 0x7);
        }
        /// <summary>
        /// 設定LED模式
        /// </summary>
        /// <param name="HIDDEVICE">HID設備位置</param>
        /// <param name="Zone">區域</param>
        /// <param name="Mode">模式</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前的Profile</param>
        /// <param name="RGB">顏色資料</param>
        /// <returns>回傳設定成功與是</returns>
        public static bool SetLEDMode(String HIDDEVICE, String Zone, String Mode, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            // Zone and mode arrive as localized labels. Label 72 is the all-zone label; 73, 74 and
            // 75 select the WHEELLED, LOGOLED and SideLED fields. The all-zone byte at 0x50F keeps
            // its 0x80 bit set only while every zone runs one common mode.
            if (Zone == Language.LanguageArray[0][72])
            {
                byte j = 0x00;
                // Off (label 106) sets the all-zone byte to 0x80 and the zone mode bytes to 0.
                // Only the first side block's mode byte is cleared.
                if (Mode == Language.LanguageArray[0][106]) { j = 0x0; ProfileData[NowProfile][ALLLEDMethed] = 0x80; ProfileData[NowProfile][WHEELLEDMethed] = 0x0; ProfileData[NowProfile][LOGOLEDMethed] = 0x0; ProfileData[NowProfile][SideLEDMethed] = 0x0; }
                else
                {
                    // Each all-zone code is 0x80 plus the code the side zone receives for the same
                    // mode. For example, label 83 gives side code 5 and all-zone code 0x85, and
                    // label 80 gives 7 and 0x87. GetLED decodes the code with the 0x80 removed.
                    if (Mode == Language.LanguageArray[0][78])
                    {
                        // The default colour is stored with its own mode code (0x84 instead of
                        // 0x81), so a later read can tell the default from the same colour chosen
                        // by hand. Breathing is 0x82 either way.
                        if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                        {
                            j = 0x84;
                        }
                        else
                        {
                            j = 0x81;
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][79]) { if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B) { j = 0x82; } else { j = 0x82; } }
                    else if (Mode == Language.LanguageArray[0][82]) j = 0x83;
                    else if (Mode == "Rainbow Direction Counterclockwise") j = 0x86;
                    else if (Mode == Language.LanguageArray[0][83]) j = 0x85;
                    else if (Mode == Language.LanguageArray[0][80]) j = 0x87;
                    else if (Mode == Language.LanguageArray[0][81]) j = 0x88;
                    else if (Mode == Language.LanguageArray[0][85]) j = 0x89;
                    else if (Mode == Language.LanguageArray[0][86]) j = 0x8A;
                    // Each zone is set first with the same mode and colour. Each of those calls
                    // strips 0x80 from the all-zone byte and previews, so the all-zone byte must
                    // be written after them. An unmatched mode leaves j at 0, so the byte ends
                    // without the 0x80 flag.
                    SetLEDMode(HIDDEVICE, Language.LanguageArray[0][74], Mode, ProfileData, NowProfile, RGB);
                    SetLEDMode(HIDDEVICE, Language.LanguageArray[0][73], Mode, ProfileData, NowProfile, RGB);
                    SetLEDMode(HIDDEVICE, Language.LanguageArray[0][75], Mode, ProfileData, NowProfile, RGB);
                    // This is the last write of the method before the preview, so the common flag
                    // survives.
                    ProfileData[NowProfile][ALLLEDMethed] = j;
                }
            }
            else if (Zone == Language.LanguageArray[0][73])
            {
                // Wheel codes: 1 for custom static, 4 for default static, 2 for breathing, 3 for
                // labels 82, 83, 80 and 81, and 9 and 0xA for labels 85 and 86. An unmatched mode
                // writes 0, the off code.
                byte j = 0x0;
                // The default check compares with the shared default colour, but the value stored
                // is the wheel's own default (G 0x30, B 0x1C). GetLED shows code 4 as 0, 174, 199
                // again.
                if (Mode == Language.LanguageArray[0][78]) { if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B) { j = 0x04; ProfileData[NowProfile][WHEELLED_Static_Color] = 0x0; ProfileData[NowProfile][0x9E] = C_CMCOLOR_WHEEL_G; ProfileData[NowProfile][0x9F] = C_CMCOLOR_WHEEL_B; } else { j = 0x01; ProfileData[NowProfile][WHEELLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0x9E] = RGB[1]; ProfileData[NowProfile][0x9F] = RGB[2]; } }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    j = 0x02;
                    // Breathing sets flag byte 0xA6 to 1. It writes the colour to the wheel
                    // breathing colour and also to the all-zone breathing colour at 0x51C–0x51E.
                    ProfileData[NowProfile][0xA6] = 0x01;
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][WHEELLED_BR_Color] = 0x0; ProfileData[NowProfile][0xA9] = C_CMCOLOR_WHEEL_G; ProfileData[NowProfile][0xAA] = C_CMCOLOR_WHEEL_B;
                        ProfileData[NowProfile][ALLLED_BR_Color] = 0x0; ProfileData[NowProfile][0x51D] = C_CMCOLOR_G; ProfileData[NowProfile][0x51E] = C_CMCOLOR_B;
                    }
                    else { ProfileData[NowProfile][WHEELLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0xA9] = RGB[1]; ProfileData[NowProfile][0xAA] = RGB[2];
                    ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0x51D] = RGB[1]; ProfileData[NowProfile][0x51E] = RGB[2];
                    }
                }
                else if (Mode == Language.LanguageArray[0][82]) { j = 0x03; ProfileData[NowProfile][0xD1] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][WHEELLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0xD4 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0xD5 + i * 4] = ColorPattern[2 + i * 3]; } }
                else if (Mode == Language.LanguageArray[0][85]) { ProfileData[NowProfile][0xD1] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][WHEELLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0xD4 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0xD5 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x9; }
                else if (Mode == Language.LanguageArray[0][86]) { ProfileData[NowProfile][0xD1] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][WHEELLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0xD4 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0xD5 + i * 4] = ColorPattern[2 + i * 3]; } j = 0xA; }
                else if (Mode == Language.LanguageArray[0][83]) { ProfileData[NowProfile][0xD1] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][WHEELLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0xD4 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0xD5 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x03; }
                else if (Mode == Language.LanguageArray[0][80]) { ProfileData[NowProfile][0xD1] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][WHEELLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0xD4 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0xD5 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x03; }
                else if (Mode == Language.LanguageArray[0][81]) { ProfileData[NowProfile][0xD1] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][WHEELLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0xD4 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0xD5 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x03; }
                // The spectrum modes above store the seven ColorPattern colours from 0xD3 in
                // 4-byte steps, with the count 7 at 0xD1. Each step is a brightness byte (0xD2 +
                // 4k, set by SetLEDBrightness) followed by R, G and B. The mode code is stored
                // here.
                ProfileData[NowProfile][WHEELLEDMethed] = j;
                // Any single-zone change leaves common mode. 0x80 is subtracted from the all-zone
                // byte and its low code is kept, so 0x85 becomes 0x05.
                if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)
                {
                    ProfileData[NowProfile][ALLLEDMethed] = (byte)(ProfileData[NowProfile][ALLLEDMethed] - 0x80);
                }
            }
            else if (Zone == Language.LanguageArray[0][74])
            {
                // The logo zone mirrors the wheel branch with its own offsets: static colour at
                // 0x3E, breathing flag at 0x47 and colour at 0x49, spectrum count at 0x72 and
                // colours from 0x74. Its default static colour is the logo's own (G 0x58, B 0x38).
                byte j = 0x0;
                if (Mode == Language.LanguageArray[0][78]) { if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B) { j = 0x04; ProfileData[NowProfile][LOGOLED_Static_Color] = 0x0; ProfileData[NowProfile][0x3F] = C_CMCOLOR_LOGO_G; ProfileData[NowProfile][0x40] = C_CMCOLOR_LOGO_B; } else { j = 0x01; ProfileData[NowProfile][LOGOLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0x3F] = RGB[1]; ProfileData[NowProfile][0x40] = RGB[2]; } }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    // The breathing colour is mirrored into the all-zone breathing colour, as in
                    // the wheel branch.
                    ProfileData[NowProfile][0x47] = 0x01;
                    j = 0x02;
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = 0x0; ProfileData[NowProfile][0x4A] = C_CMCOLOR_LOGO_G; ProfileData[NowProfile][0x4B] = C_CMCOLOR_LOGO_B;
                        ProfileData[NowProfile][ALLLED_BR_Color] = 0x0; ProfileData[NowProfile][0x51D] = C_CMCOLOR_G; ProfileData[NowProfile][0x51E] = C_CMCOLOR_B;
                    }
                    else
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0x4A] = RGB[1]; ProfileData[NowProfile][0x4B] = RGB[2];
                        ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0x51D] = RGB[1]; ProfileData[NowProfile][0x51E] = RGB[2];
                    }
                }
                else if (Mode == Language.LanguageArray[0][82]) { ProfileData[NowProfile][0x72] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][LOGOLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x75 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x76 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x03; }
                else if (Mode == Language.LanguageArray[0][85]) { ProfileData[NowProfile][0x72] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][LOGOLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x75 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x76 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x9; }
                else if (Mode == Language.LanguageArray[0][86]) { ProfileData[NowProfile][0x72] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][LOGOLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x75 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x76 + i * 4] = ColorPattern[2 + i * 3]; } j = 0xA; }
                else if (Mode == Language.LanguageArray[0][83]) { ProfileData[NowProfile][0x72] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][LOGOLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x75 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x76 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x03; }
                else if (Mode == Language.LanguageArray[0][80]) { ProfileData[NowProfile][0x72] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][LOGOLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x75 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x76 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x03; }
                else if (Mode == Language.LanguageArray[0][81]) { ProfileData[NowProfile][0x72] = 0x7; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][LOGOLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x75 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x76 + i * 4] = ColorPattern[2 + i * 3]; } j = 0x03; }
                // Same rule as the wheel zone: store the code, then drop the common-mode flag.
                ProfileData[NowProfile][LOGOLEDMethed] = j;
                if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)
                {
                    ProfileData[NowProfile][ALLLEDMethed] = (byte)(ProfileData[NowProfile][ALLLEDMethed] - 0x80);
                }
            }
            else if (Zone == Language.LanguageArray[0][75])
            {
                // The side zone is ten blocks of SideLEDSize (0x5F) bytes starting at 0xFA, and
                // its fields repeat at that stride; block 3's mode byte is at 0xFA + 3·0x5F =
                // 0x217. The static colour is written only to the first block, and its default
                // uses the shared default G and B.
                byte j = 0x0;
                if (Mode == Language.LanguageArray[0][78]) { if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B) { j = 0x04; ProfileData[NowProfile][SideLED_Static_Color] = 0x0; ProfileData[NowProfile][0xFD] = C_CMCOLOR_G; ProfileData[NowProfile][0xFE] = C_CMCOLOR_B; } else { j = 0x01; ProfileData[NowProfile][SideLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0xFD] = RGB[1]; ProfileData[NowProfile][0xFE] = RGB[2]; } }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    // Breathing sets the flag at 0x105 + 0x5F·block in all ten blocks.
                    for (int i = 0; 10 > i; i++)
                    {
                        ProfileData[NowProfile][0x105 + i * SideLEDSize] = 0x01;
                    }
                    j = 0x02;
                    // The default breathing colour writes a fixed table at 4-byte steps from 0x107
                    // to 0x12D inside the first block. It also writes the shared default into the
                    // all-zone breathing colour.
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][SideLED_BR_Color] = 0x0; ProfileData[NowProfile][0x108] = 0x18; ProfileData[NowProfile][265] = 0x0E;
                        ProfileData[NowProfile][267] = 0x0; ProfileData[NowProfile][268] = 0x50; ProfileData[NowProfile][269] = 0x48;
                        ProfileData[NowProfile][271] = 0x0; ProfileData[NowProfile][272] = 0x18; ProfileData[NowProfile][273] = 0x0E;
                        ProfileData[NowProfile][275] = 0x0; ProfileData[NowProfile][276] = 0x0E; ProfileData[NowProfile][277] = 0x0A;
                        ProfileData[NowProfile][279] = 0x0; ProfileData[NowProfile][280] = 0x0E; ProfileData[NowProfile][281] = 0x0A;
                        ProfileData[NowProfile][283] = 0x0; ProfileData[NowProfile][284] = 0x0E; ProfileData[NowProfile][285] = 0x0C;
                        ProfileData[NowProfile][287] = 0x0; ProfileData[NowProfile][288] = 0x0E; ProfileData[NowProfile][289] = 0x0C;
                        ProfileData[NowProfile][291] = 0x0; ProfileData[NowProfile][292] = 0x18; ProfileData[NowProfile][293] = 0x10;
                        ProfileData[NowProfile][295] = 0x0; ProfileData[NowProfile][296] = 0x50; ProfileData[NowProfile][297] = 0x50;
                        ProfileData[NowProfile][299] = 0x0; ProfileData[NowProfile][300] = 0xFF; ProfileData[NowProfile][301] = 0xFF;
                        ProfileData[NowProfile][ALLLED_BR_Color] = 0x0; ProfileData[NowProfile][0x51D] = C_CMCOLOR_G; ProfileData[NowProfile][0x51E] = C_CMCOLOR_B;
                    }
                    else
                    {
                        // A custom colour goes to every block, at 0x107, 0x108 and 0x109 plus
                        // 0x5F·block.
                        for (int i = 0; 10 > i; i++)
                        {
                            ProfileData[NowProfile][SideLED_BR_Color + i * SideLEDSize] = RGB[0]; ProfileData[NowProfile][0x108 + i * SideLEDSize] = RGB[1]; ProfileData[NowProfile][0x109 + i * SideLEDSize] = RGB[2];
                        }
                        ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0x51D] = RGB[1]; ProfileData[NowProfile][0x51E] = RGB[2];
                    }
                }
                else if (Mode == Language.LanguageArray[0][82]) { j = 0x03; for (int i = 0; ColorPattern.Length / 3 > i; i++) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][0x130 + j1 * SideLEDSize] = 0x7; ProfileData[NowProfile][SideLED_SP_Color + i * 4 + j1 * SideLEDSize] = ColorPattern[i * 3]; ProfileData[NowProfile][0x133 + i * 4 + j1 * SideLEDSize] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x134 + i * 4 + j1 * SideLEDSize] = ColorPattern[2 + i * 3]; } } }
                else if (Mode == Language.LanguageArray[0][85]) { j = 0x9; for (int i = 0; ColorPattern.Length / 3 > i; i++) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][0x130 + j1 * SideLEDSize] = 0x7; ProfileData[NowProfile][SideLED_SP_Color + i * 4 + j1 * SideLEDSize] = ColorPattern[i * 3]; ProfileData[NowProfile][0x133 + i * 4 + j1 * SideLEDSize] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x134 + i * 4 + j1 * SideLEDSize] = ColorPattern[2 + i * 3]; } } }
                else if (Mode == Language.LanguageArray[0][86]) { j = 0xA; for (int i = 0; ColorPattern.Length / 3 > i; i++) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][0x130 + j1 * SideLEDSize] = 0x7; ProfileData[NowProfile][SideLED_SP_Color + i * 4 + j1 * SideLEDSize] = ColorPattern[i * 3]; ProfileData[NowProfile][0x133 + i * 4 + j1 * SideLEDSize] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x134 + i * 4 + j1 * SideLEDSize] = ColorPattern[2 + i * 3]; } } }
                else if (Mode == Language.LanguageArray[0][83]) { ProfileData[NowProfile][0x130] = 0x7; j = 0x05; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][SideLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x133 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x134 + i * 4] = ColorPattern[2 + i * 3]; } }
                else if (Mode == Language.LanguageArray[0][80]) { ProfileData[NowProfile][0x130] = 0x7; j = 0x07; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][SideLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x133 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x134 + i * 4] = ColorPattern[2 + i * 3]; } }
                else if (Mode == Language.LanguageArray[0][81]) { ProfileData[NowProfile][0x130] = 0x7; j = 0x08; for (int i = 0; ColorPattern.Length / 3 > i; i++) { ProfileData[NowProfile][SideLED_SP_Color + i * 4] = ColorPattern[i * 3]; ProfileData[NowProfile][0x133 + i * 4] = ColorPattern[1 + i * 3]; ProfileData[NowProfile][0x134 + i * 4] = ColorPattern[2 + i * 3]; } }
                // Spectrum labels 82, 85 and 86 fill colours and the count 7 in all ten blocks.
                // Labels 83, 80 and 81 fill only the first block and use codes 5, 7 and 8.
                // Whichever code was chosen is written to all ten mode bytes here.
                for (int i = 0; 10 > i; i++)
                {
                    ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = j;
                }
                // As for the other zones, a side-only change clears the common-mode flag.
                if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)
                {
                    ProfileData[NowProfile][ALLLEDMethed] = (byte)(ProfileData[NowProfile][ALLLEDMethed] - 0x80);
                }
            }
            // Every call previews on the device, including each recursive zone call, so an
            // all-zone change previews four times. The method always returns false.
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return false;
        }
        /// <summary>
        /// 設定LED亮度
        /// </summary>
        /// <param name="Zone">區域</param>
        /// <param name="Mode">模式</param>
        /// <param name="Value">模式</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前的Profile</param>
        /// <param name="HIDDEVICE">HID設備位置</param>
        /// <returns>回傳設定成功與是</returns>
        public static bool SetLEDBrightness(String HIDDEVICE, String Zone, String Mode, byte Value, byte[][] ProfileData, byte NowProfile)
        {
            // All zone: stores the brightness in the all-zone field for the mode, then applies the
            // same value to the three zones. Rainbow (label 83 and the counterclockwise literal)
            // and labels 80 and 81 have their own all-zone fields; 82, 85 and 86 share the
            // spectrum field.
            if (Zone == Language.LanguageArray[0][72])
            {
                if (Mode == Language.LanguageArray[0][78]) { ProfileData[NowProfile][ALLLED_Static_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][79]) { ProfileData[NowProfile][ALLLED_BR_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][82]) { ProfileData[NowProfile][ALLLED_SP_Brightness] = Value; }
                else if (Mode == "Rainbow Direction Counterclockwise") { ProfileData[NowProfile][ALLLED_RB_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][83]) { ProfileData[NowProfile][ALLLED_RB_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][80]) { ProfileData[NowProfile][ALLLED_CC_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][81]) { ProfileData[NowProfile][ALLLED_CC_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][85]) { ProfileData[NowProfile][ALLLED_SP_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][86]) { ProfileData[NowProfile][ALLLED_SP_Brightness] = Value; }
                // The zone calls receive the same mode label, so each writes its own field for
                // that mode and previews.
                SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][74], Mode, Value, ProfileData, NowProfile);
                SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][73], Mode, Value, ProfileData, NowProfile);
                SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][75], Mode, Value, ProfileData, NowProfile);
            }
            else if (Zone == Language.LanguageArray[0][73])
            {
                // Spectrum modes set the brightness byte of ten 4-byte colour steps, 0xD2 + 4k.
                // Static and breathing each have a single byte.
                if (Mode == Language.LanguageArray[0][78]) { ProfileData[NowProfile][WHEELLED_Static_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][79]) { ProfileData[NowProfile][WHEELLED_BR_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][82]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][WHEELLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][85]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][WHEELLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][86]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][WHEELLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][83]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][WHEELLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][80]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][WHEELLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][81]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][WHEELLED_SP_Brightness + j1 * 4] = Value; } }
            }
            else if (Zone == Language.LanguageArray[0][74])
            {
                // The logo zone uses 0x3D for static, 0x48 for breathing and 0x73 + 4k for
                // spectrum steps.
                if (Mode == Language.LanguageArray[0][78]) { ProfileData[NowProfile][LOGOLED_Static_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][79]) { ProfileData[NowProfile][LOGOLED_BR_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][82]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][LOGOLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][85]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][LOGOLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][86]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][LOGOLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][83]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][LOGOLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][80]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][LOGOLED_SP_Brightness + j1 * 4] = Value; } }
                else if (Mode == Language.LanguageArray[0][81]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][LOGOLED_SP_Brightness + j1 * 4] = Value; } }
            }
            else if (Zone == Language.LanguageArray[0][75])
            {
                // Side zone: static brightness goes only to the first block, and breathing to all
                // ten blocks at 0x106 + 0x5F·block. Spectrum writes 10 steps × 10 blocks, 100
                // bytes, at 0x131 + 0x5F·block + 4·step.
                if (Mode == Language.LanguageArray[0][78]) { ProfileData[NowProfile][SideLED_Static_Brightness] = Value; }
                else if (Mode == Language.LanguageArray[0][79]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][SideLED_BR_Brightness + j1 * SideLEDSize] = Value; } }
                else if (Mode == Language.LanguageArray[0][82]) { for (int j1 = 0; 10 > j1; j1++) { for (int j2 = 0; 10 > j2; j2++) { ProfileData[NowProfile][SideLED_SP_Brightness + j1 * SideLEDSize + j2 * 4] = Value; } } }
                else if (Mode == Language.LanguageArray[0][85]) { for (int j1 = 0; 10 > j1; j1++) { for (int j2 = 0; 10 > j2; j2++) { ProfileData[NowProfile][SideLED_SP_Brightness + j1 * SideLEDSize + j2 * 4] = Value; } } }
                else if (Mode == Language.LanguageArray[0][86]) { for (int j1 = 0; 10 > j1; j1++) { for (int j2 = 0; 10 > j2; j2++) { ProfileData[NowProfile][SideLED_SP_Brightness + j1 * SideLEDSize + j2 * 4] = Value; } } }
                else if (Mode == Language.LanguageArray[0][83]) { for (int j1 = 0; 10 > j1; j1++) { for (int j2 = 0; 10 > j2; j2++) { ProfileData[NowProfile][SideLED_SP_Brightness + j1 * SideLEDSize + j2 * 4] = Value; } } }
                else if (Mode == Language.LanguageArray[0][80]) { for (int j1 = 0; 10 > j1; j1++) { for (int j2 = 0; 10 > j2; j2++) { ProfileData[NowProfile][SideLED_SP_Brightness + j1 * SideLEDSize + j2 * 4] = Value; } } }
                else if (Mode == Language.LanguageArray[0][81]) { for (int j1 = 0; 10 > j1; j1++) { for (int j2 = 0; 10 > j2; j2++) { ProfileData[NowProfile][SideLED_SP_Brightness + j1 * SideLEDSize + j2 * 4] = Value; } } }
            }
            // Returns true even when no zone or mode matched; the preview is sent in every case.
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return true;
        }
        /// <summary>
        /// 設定LED速度
        /// </summary>
        /// <param name="Zone">區域</param>
        /// <param name="Mode">模式</param>
        /// <param name="Value">模式</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前的Profile</param>
        /// <param name="HIDDEVICE">HID設備位置</param>
        /// <returns>回傳設定成功與是</returns>
        public static bool SetLEDSpeed(String HIDDEVICE, String Zone, String Mode, byte Value, byte[][] ProfileData, byte NowProfile)
        {
            // The UI scale 1–8 is reversed for the device: 1 becomes 8 and 8 becomes 1, so a
            // higher UI value stores a smaller number. Any other value stores 0. speedDatareflash
            // undoes this when reading.
            byte ChangeValue = 0x0;
            switch (Value)
            {
                case 1: ChangeValue = 0x8; break;
                case 2: ChangeValue = 0x7; break;
                case 3: ChangeValue = 0x6; break;
                case 4: ChangeValue = 0x5; break;
                case 5: ChangeValue = 0x4; break;
                case 6: ChangeValue = 0x3; break;
                case 7: ChangeValue = 0x2; break;
                case 8: ChangeValue = 0x1; break;
            }
            // Static mode has no speed field in any zone, so that branch is empty.
            if (Zone == Language.LanguageArray[0][72])
            {
                // Breathing writes the speed into the first byte of a two-byte field and 0 into
                // the second. The moving modes write 0 first and the speed second. GetLED reads
                // back from the byte that holds the speed.
                if (Mode == Language.LanguageArray[0][78]) { }
                else if (Mode == Language.LanguageArray[0][79]) { ProfileData[NowProfile][ALLLED_BR_Speed] = ChangeValue; ProfileData[NowProfile][0x515] = 0x0; }
                else if (Mode == Language.LanguageArray[0][82]) { ProfileData[NowProfile][ALLLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x540] = ChangeValue; }
                else if (Mode == "Rainbow Direction Counterclockwise") { ProfileData[NowProfile][ALLLED_RB_Speed] = 0x0; ProfileData[NowProfile][0x56F] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][83]) { ProfileData[NowProfile][ALLLED_RB_Speed] = 0x0; ProfileData[NowProfile][0x56F] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][80]) { ProfileData[NowProfile][ALLLED_CC_Speed] = 0x0; ProfileData[NowProfile][0x59A] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][81]) { ProfileData[NowProfile][ALLLED_CC_Speed] = 0x0; ProfileData[NowProfile][0x59A] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][85]) { ProfileData[NowProfile][ALLLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x540] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][86]) { ProfileData[NowProfile][ALLLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x540] = ChangeValue; }
                // The zones get Value, not ChangeValue, so each call reverses it exactly once.
                SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][74], Mode, Value, ProfileData, NowProfile);
                SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][73], Mode, Value, ProfileData, NowProfile);
                SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][75], Mode, Value, ProfileData, NowProfile);
            }
            else if (Zone == Language.LanguageArray[0][73])
            {
                // Wheel fields: breathing uses 0xA0 and 0xA1, the moving modes 0xCF and 0xD0.
                if (Mode == Language.LanguageArray[0][78]) { }
                else if (Mode == Language.LanguageArray[0][79]) { ProfileData[NowProfile][WHEELLED_BR_Speed] = ChangeValue; ProfileData[NowProfile][0xA1] = 0x0; }
                else if (Mode == Language.LanguageArray[0][82]) { ProfileData[NowProfile][0xCF] = 0x0; ProfileData[NowProfile][0xD0] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][85]) { ProfileData[NowProfile][0xCF] = 0x0; ProfileData[NowProfile][0xD0] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][86]) { ProfileData[NowProfile][0xCF] = 0x0; ProfileData[NowProfile][0xD0] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][83]) { ProfileData[NowProfile][0xCF] = 0x0; ProfileData[NowProfile][0xD0] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][80]) { ProfileData[NowProfile][0xCF] = 0x0; ProfileData[NowProfile][0xD0] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][81]) { ProfileData[NowProfile][0xCF] = 0x0; ProfileData[NowProfile][0xD0] = ChangeValue; }
            }
            else if (Zone == Language.LanguageArray[0][74])
            {
                // Logo fields: breathing uses 0x41 and 0x42, the moving modes 0x70 and 0x71.
                if (Mode == Language.LanguageArray[0][78]) { }
                else if (Mode == Language.LanguageArray[0][79]) { ProfileData[NowProfile][LOGOLED_BR_Speed] = ChangeValue; ProfileData[NowProfile][0x42] = 0x0; }
                else if (Mode == Language.LanguageArray[0][82]) { ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x71] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][85]) { ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x71] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][86]) { ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x71] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][83]) { ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x71] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][80]) { ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x71] = ChangeValue; }
                else if (Mode == Language.LanguageArray[0][81]) { ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x0; ProfileData[NowProfile][0x71] = ChangeValue; }
            }
            else if (Zone == Language.LanguageArray[0][75])
            {
                // Side fields repeat per block: breathing at 0xFF/0x100 and moving modes at
                // 0x12E/0x12F, each plus 0x5F·block.
                if (Mode == Language.LanguageArray[0][78]) { }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    for (int j1 = 0; 10 > j1; j1++)
                    {
                        ProfileData[NowProfile][0xFF + j1 * SideLEDSize] = ChangeValue;
                        ProfileData[NowProfile][0x100 + j1 * SideLEDSize] = 0x0;
                    }
                }
                else if (Mode == Language.LanguageArray[0][82]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][SideLED_SP_Speed + j1 * SideLEDSize] = 0x0; ProfileData[NowProfile][0x12F + j1 * SideLEDSize] = ChangeValue; } }
                else if (Mode == Language.LanguageArray[0][85]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][SideLED_SP_Speed + j1 * SideLEDSize] = 0x0; ProfileData[NowProfile][0x12F + j1 * SideLEDSize] = ChangeValue; } }
                else if (Mode == Language.LanguageArray[0][86]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][SideLED_SP_Speed + j1 * SideLEDSize] = 0x0; ProfileData[NowProfile][0x12F + j1 * SideLEDSize] = ChangeValue; } }
                else if (Mode == Language.LanguageArray[0][83]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][SideLED_SP_Speed + j1 * SideLEDSize] = 0x0; ProfileData[NowProfile][0x12F + j1 * SideLEDSize] = ChangeValue; } }
                else if (Mode == Language.LanguageArray[0][80]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][SideLED_SP_Speed + j1 * SideLEDSize] = 0x0; ProfileData[NowProfile][0x12F + j1 * SideLEDSize] = ChangeValue; } }
                else if (Mode == Language.LanguageArray[0][81]) { for (int j1 = 0; 10 > j1; j1++) { ProfileData[NowProfile][SideLED_SP_Speed + j1 * SideLEDSize] = 0x0; ProfileData[NowProfile][0x12F + j1 * SideLEDSize] = ChangeValue; } }
            }
            // Previews and returns true whether or not anything matched.
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return true;
        }
        /// <summary>
        /// 傳口速率設定
        /// </summary>
        /// <param name="Hz">速度(字元)</param>
        /// <param name="ProfileData">資料</param>
        /// <param name="NowProfile">目前profile號碼</param>
        /// <returns>回傳成功或失敗</returns>
        public static bool SetPollingRate(String Hz, byte[][] ProfileData, byte NowProfile)
        {
            // Stores the rate code at byte 0: 125 Hz gives 8, 250 gives 4, 500 gives 2 and 1000
            // gives 1, so code × rate = 1000 in each case. Any other text leaves the byte
            // unchanged and returns false.
            if (Hz == "Hz125") { ProfileData[NowProfile][0x0] = 0x8; return true; }
            else if (Hz == "Hz250") { ProfileData[NowProfile][0x0] = 0x4; return true; }
            else if (Hz == "Hz500") { ProfileData[NowProfile][0x0] = 0x2; return true; }
            else if (Hz == "Hz1000") { ProfileData[NowProfile][0x0] = 0x1; return true; }
            // GetPollingRate decodes only these four codes.
            return false;
        }
        /// <summary>
        /// 傳口角度修正紐設定設定
        /// </summary>
        /// <param name="Enable">角度修正設定</param>
        /// <param name="ProfileData">資料</param>
        /// <param name="NowProfile">目前profile號碼</param>
        /// <returns>回傳成功或失敗</returns>
        public static bool SetAngelSnap(bool Enable, byte[][] ProfileData, byte NowProfile)
        {
            // Enabled is stored as 0x84 and disabled as 0. GetAngelSnapRate treats any value of
            // 0x80 or more as enabled.
            if (Enable) { ProfileData[NowProfile][AngelSnap] = 0x84; return true; }
            else { ProfileData[NowProfile][AngelSnap] = 0x0; return true; }
        }
        /// <summary>
        /// 設定DPI ONOFF
        /// </summary>
        /// <param name="Level">DPI等級</param>
        /// <param name="ONOFF">開關</param>
        /// <param name="ProfileData">Profile表單</param>
        /// <param name="NowProfile">Profile表單</param>
        /// <returns>回傳成功或失敗</returns>
        public static bool SetDPIONOFF(byte Level, bool ONOFF, byte[][] ProfileData, byte NowProfile)
        {
            #region DPI LEDMode/Level
            // Every DPI change first forces bits 0–3 of the level byte at 0xB to 0, 1, 1, 0, using
            // the bit numbering of Functions.SetBitData. The rest of the byte is kept.
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 0, "0");
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 1, "1");
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 2, "1");
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 3, "0");
            #endregion
            // Level n (0–5) sets bit 7 − n of the on/off byte at 0xA, using SetBitData's
            // numbering; level 2, for example, uses bit 5.
            switch (Level)
            {
                case 0:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 7, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 7, "0");
                    }
                    return true;
                case 1:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 6, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 6, "0");
                    }
                    return true;
                case 2:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 5, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 5, "0");
                    }
                    return true;
                case 3:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 4, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 4, "0");
                    }
                    return true;
                case 4:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 3, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 3, "0");
                    }
                    return true;
                case 5:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 2, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][DPIONOFF] = Functions.SetBitData(ProfileData[NowProfile][DPIONOFF], 2, "0");
                    }
                    return true;
            }
            // Levels above 5 return false, but the level byte was already changed above.
            return false;
        }
        /// <summary>
        /// 設定DPIValue
        /// </summary>
        /// <param name="Level">DPI等級</param>
        /// <param name="Value">數值</param>
        /// <param name="ProfileData">Profile表單</param>
        /// <param name="NowProfile">Profile表單</param>
        /// <returns>回傳成功或失敗</returns>
        public static bool SetDPIValue(byte Level, int Value, byte[][] ProfileData, byte NowProfile)
        {
            #region DPI LEDMode/Level
            // The same four-bit pattern is forced here as in SetDPIONOFF before any value is
            // stored.
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 0, "0");
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 1, "1");
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 2, "1");
            ProfileData[NowProfile][DPILevel] = Functions.SetBitData(ProfileData[NowProfile][DPILevel], 3, "0");
            #endregion
            // Each level owns four bytes starting at 0xC in steps of 4, and the value is written
            // twice as low byte then high byte. Level 1 with 1600 (0x640) writes 0x40, 0x06, 0x40,
            // 0x06 at 0x10–0x13. Only the low 16 bits are kept.
            switch (Level)
            {
                case 0:
                    ProfileData[NowProfile][DPILevel1] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0xD] = (byte)((Value >> 0x8) & 0xFF);
                    ProfileData[NowProfile][0xE] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0xF] = (byte)((Value >> 0x8) & 0xFF);
                    return true;
                case 1:
                    ProfileData[NowProfile][DPILevel2] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x11] = (byte)((Value >> 0x8) & 0xFF);
                    ProfileData[NowProfile][0x12] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x13] = (byte)((Value >> 0x8) & 0xFF);
                    return true;
                case 2:
                    ProfileData[NowProfile][DPILevel3] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x15] = (byte)((Value >> 0x8) & 0xFF);
                    ProfileData[NowProfile][0x16] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x17] = (byte)((Value >> 0x8) & 0xFF);
                    return true;
                case 3:
                    ProfileData[NowProfile][DPILevel4] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x19] = (byte)((Value >> 0x8) & 0xFF);
                    ProfileData[NowProfile][0x1A] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x1B] = (byte)((Value >> 0x8) & 0xFF);
                    return true;
                case 4:
                    // Level 4 starts at the literal 0x1C, the same offset as DPILevel5.
                    ProfileData[NowProfile][0x1C] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x1D] = (byte)((Value >> 0x8) & 0xFF);
                    ProfileData[NowProfile][0x1E] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x1F] = (byte)((Value >> 0x8) & 0xFF);
                    return true;
                case 5:
                    ProfileData[NowProfile][DPILevel6] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x21] = (byte)((Value >> 0x8) & 0xFF);
                    ProfileData[NowProfile][0x22] = (byte)(Value & 0xFF);
                    ProfileData[NowProfile][0x23] = (byte)((Value >> 0x8) & 0xFF);
                    return true;
            }
            // Levels above 5 store nothing and return false.
            return false;
        }
        /// <summary>
        /// 取DPIValue Label
        /// </summary>
        /// <param name="X">輸出Label</param>
        /// <param name="Value">DPI值</param>
        public static void GetDPICon(System.Windows.Controls.Label X, int Value)
        {
            // The label shows the stored step times C_SZ_DPI_BLOCK (50) with a group separator
            // from the current culture. A step of 32 shows as 1,600.
            X.Content = String.Format("{0:0,0}",(Value*C_SZ_DPI_BLOCK)) ;
        }
        /// <summary>
        /// 取DPIValue
        /// </summary>
        /// <param name="ProfileData">Profile表單</param>
        /// <param name="NowProfile">Profile表單</param>
        public static byte[] GetDPIValue(byte DPILevel, byte[][] ProfileData, byte NowProfile)
        {
            // Returns 24 bytes, six levels × four bytes in level order. DPILevel1 · 2 is 0x18,
            // which gives that size.
            byte[] ReadData = new byte[DPILevel1 * 2];
            for (int i = 0; 4 > i; i++)
            {
                ReadData[i] = ProfileData[NowProfile][DPILevel1 + i];//DPI current Level1
                ReadData[4 + i] = ProfileData[NowProfile][DPILevel2 + i];//DPI current Level2 
                ReadData[8 + i] = ProfileData[NowProfile][DPILevel3 + i];//DPI current Level3 
                ReadData[0xC + i] = ProfileData[NowProfile][DPILevel4 + i];//DPI current Level4 
                ReadData[0x10 + i] = ProfileData[NowProfile][DPILevel5 + i];//DPI current Level5
                ReadData[0x14 + i] = ProfileData[NowProfile][DPILevel6 + i];//DPI current Level6
            }
            // Each level's four bytes come out as stored: low, high, low, high.
            return ReadData;
        }
        /// <summary>
        /// 取DPI ONOFF
        /// </summary>
        /// <param name="ProfileData">Profile表單</param>
        /// <param name="NowProfile">Profile表單</param>
        public static bool[] GetDPIONOFF(byte[][] ProfileData, byte NowProfile)
        {
            // Convert.ToString(…, 2) drops leading zeros, so the text is padded to eight digits;
            // character 7 − k is then bit k. For example, 0x21 becomes "00100001", which makes
            // Return[0] and Return[5] true and the rest false.
            String Data = Convert.ToString(ProfileData[NowProfile][DPIONOFF], 2);
            //補0不足
            int j = 0;
            while (Data.Length < 8)
            {
                Data = "0" + Data;
                j++;
            }
            // Only bits 0–5 are reported; bits 6 and 7 are read but not returned.
            bool[] Return = new bool[6];
            if (Data.Substring(7, 1) == "1") { Return[0] = true; }
            else { Return[0] = false; }
            if (Data.Substring(6, 1) == "1") { Return[1] = true; }
            else { Return[1] = false; }
            if (Data.Substring(5, 1) == "1") { Return[2] = true; }
            else { Return[2] = false; }
            if (Data.Substring(4, 1) == "1") { Return[3] = true; }
            else { Return[3] = false; }
            if (Data.Substring(3, 1) == "1") { Return[4] = true; }
            else { Return[4] = false; }
            if (Data.Substring(2, 1) == "1") { Return[5] = true; }
            else { Return[5] = false; }
            return Return;
        }
        /// <summary>
        /// 設定PollingRate
        /// </summary>
        /// <param name="ProfileData">讀入的資料</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">欄位位置</param>
        public static void GetPollingRate(byte[][] ProfileData, byte NowProfile, System.Windows.Controls.RadioButton[] X)
        {
            // Reverse of SetPollingRate: codes 8, 4, 2 and 1 check radio buttons 0 to 3, for 125
            // up to 1000. Any other code changes nothing, so the previous selection stays.
            switch (ProfileData[NowProfile][PollingRate])
            {
                case 0x1: X[3].IsChecked = true; break;
                case 0x2: X[2].IsChecked = true; break;
                case 0x4: X[1].IsChecked = true; break;
                case 0x8: X[0].IsChecked = true; break;
            }
        }
        /// <summary>
        /// 設定角度修正紐
        /// </summary>
        /// <param name="ProfileData">讀入的資料</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">欄位位置</param>
        public static void GetAngelSnapRate(byte[][] ProfileData, byte NowProfile, System.Windows.Controls.CheckBox X)
        {
            // Setting a checkbox to the state it already has raises no WPF event. The state is
            // flipped first so the final assignment is a real change and fires Checked or
            // Unchecked.
            if (0x80 <= ProfileData[NowProfile][AngelSnap])
            {
                if (X.IsChecked == true) X.IsChecked = false;
                X.IsChecked = true;
            }
            else
            {
                if (X.IsChecked == false) X.IsChecked = true;
                X.IsChecked = false;
            }
        }
        /// <summary>
        /// 將速度值轉換(因為是反向所以特別處理)
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        static byte speedDatareflash(byte Value)
        {
            // Same reversal as SetLEDSpeed, 1 ↔ 8, 2 ↔ 7 and so on; it is its own inverse. Values
            // outside 1–8, such as 0, are returned unchanged.
            switch (Value)
            {
                case 1: Value = 0x8; break;
                case 2: Value = 0x7; break;
                case 3: Value = 0x6; break;
                case 4: Value = 0x5; break;
                case 5: Value = 0x4; break;
                case 6: Value = 0x3; break;
                case 7: Value = 0x2; break;
                case 8: Value = 0x1; break;
            }
            return Value;
        }
        /// <summary>
        /// 自動轉鷙和文字
        /// </summary>
        /// <param name="ProfileData">讀入的資料</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="Data">欄位設定值</param>
        static void GetLED(byte[][] ProfileData, byte NowProfile, ref String[] Data)
        {
            byte Value;
            // Decodes the all-zone mode with GetBitData(…, 1, 7); the cases are the codes
            // SetLEDMode writes, minus the 0x80 flag. Output indices 1–3 hold the all-zone mode,
            // brightness and speed, 4–6 the logo, 7–9 the wheel, 10–12 the side. Indices 13–36
            // hold RGB triples for each zone's static and breathing colours.
            Value = Functions.GetBitData(ProfileData[NowProfile][ALLLEDMethed], 0x1, 0x7);
            
            switch (Value)
            {
                case 0: Data[0x1] = Language.LanguageArray[0][106]; break;
                case 1: Data[0x1] = Language.LanguageArray[0][78]; Data[0x2] = ProfileData[NowProfile][ALLLED_Static_Brightness].ToString(); Data[0x0D] = ProfileData[NowProfile][ALLLED_Static_Color].ToString(); Data[0x0E] = ProfileData[NowProfile][0x512].ToString(); Data[0x0F] = ProfileData[NowProfile][0x513].ToString(); break;
                // Code 4 means the default static colour and is shown as 0, 174, 199 (0x00, 0xAE,
                // 0xC7), the shared default.
                case 0x4: Data[0x1] = Language.LanguageArray[0][78]; Data[0x2] = ProfileData[NowProfile][ALLLED_Static_Brightness].ToString(); Data[0x0D] = "0"; Data[0x0E] = C_CMCOLOR_G.ToString(); Data[0x0F] = C_CMCOLOR_B.ToString(); break;
                case 0x2: Data[0x1] = Language.LanguageArray[0][79]; Data[0x2] = ProfileData[NowProfile][ALLLED_BR_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][ALLLED_BR_Speed]).ToString(); Data[0x10] = ProfileData[NowProfile][ALLLED_BR_Color].ToString(); Data[0x11] = ProfileData[NowProfile][0x51D].ToString(); Data[0x12] = ProfileData[NowProfile][0x51E].ToString(); break;
                case 0x3: Data[0x1] = Language.LanguageArray[0][82]; Data[0x2] = ProfileData[NowProfile][ALLLED_SP_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][0x540]).ToString(); break;
                case 0x6: Data[0x1] = "Rainbow Direction Counterclockwise"; Data[0x2] = ProfileData[NowProfile][ALLLED_RB_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][0x56F]).ToString(); break;
                case 0x5: Data[0x1] = Language.LanguageArray[0][83]; Data[0x2] = ProfileData[NowProfile][ALLLED_RB_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][0x56F]).ToString(); break;
                case 0x7: Data[0x1] = Language.LanguageArray[0][80]; Data[0x2] = ProfileData[NowProfile][ALLLED_CC_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][0x59A]).ToString(); break;
                case 0x8: Data[0x1] = Language.LanguageArray[0][81]; Data[0x2] = ProfileData[NowProfile][ALLLED_CC_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][0x59A]).ToString(); break;
                case 0x9: Data[0x1] = Language.LanguageArray[0][85]; Data[0x2] = ProfileData[NowProfile][ALLLED_SP_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][0x540]).ToString(); break;
                case 0xA: Data[0x1] = Language.LanguageArray[0][86]; Data[0x2] = ProfileData[NowProfile][ALLLED_SP_Brightness].ToString(); Data[0x3] = speedDatareflash(ProfileData[NowProfile][0x540]).ToString(); break;
            }
            // The logo and wheel zones decode only codes 0, 1, 2, 3, 4, 9 and 0xA. A code of 5, 7
            // or 8 leaves their strings empty.
            Value = ProfileData[NowProfile][LOGOLEDMethed];
            switch (Value)
            {
                case 0: Data[0x4] = Language.LanguageArray[0][106]; break;
                case 1: Data[0x4] = Language.LanguageArray[0][78]; Data[0x5] = ProfileData[NowProfile][LOGOLED_Static_Brightness].ToString(); Data[0x13] = ProfileData[NowProfile][LOGOLED_Static_Color].ToString(); Data[0x14] = ProfileData[NowProfile][0x3F].ToString(); Data[0x15] = ProfileData[NowProfile][0x40].ToString(); break;
                case 0x4: Data[0x4] = Language.LanguageArray[0][78]; Data[0x5] = ProfileData[NowProfile][LOGOLED_Static_Brightness].ToString(); Data[0x13] = "0"; Data[0x14] = "174"; Data[0x15] = "199"; break;
                // A breathing colour equal to the logo's stored default (0, 0x58, 0x38) is shown
                // as the shared default 0, 174, 199.
                case 0x2: Data[0x4] = Language.LanguageArray[0][79]; Data[0x5] = ProfileData[NowProfile][LOGOLED_BR_Brightness].ToString(); Data[0x6] = speedDatareflash(ProfileData[NowProfile][LOGOLED_BR_Speed]).ToString(); if (ProfileData[NowProfile][LOGOLED_BR_Color] == 0 && ProfileData[NowProfile][0x4A] == C_CMCOLOR_LOGO_G && ProfileData[NowProfile][0x4B] == C_CMCOLOR_LOGO_B) { Data[0x16] = "0"; Data[0x17] = "174"; Data[0x18] = "199"; } else { Data[0x16] = ProfileData[NowProfile][LOGOLED_BR_Color].ToString(); Data[0x17] = ProfileData[NowProfile][0x4A].ToString(); Data[0x18] = ProfileData[NowProfile][0x4B].ToString(); } break;
                case 0x3: Data[0x4] = Language.LanguageArray[0][82]; Data[0x5] = ProfileData[NowProfile][LOGOLED_SP_Brightness].ToString(); Data[0x6] = speedDatareflash(ProfileData[NowProfile][0x71]).ToString(); break;
                case 0x9: Data[0x4] = Language.LanguageArray[0][85]; Data[0x5] = ProfileData[NowProfile][LOGOLED_SP_Brightness].ToString(); Data[0x6] = speedDatareflash(ProfileData[NowProfile][0x71]).ToString(); break;
                case 0xA: Data[0x4] = Language.LanguageArray[0][86]; Data[0x5] = ProfileData[NowProfile][LOGOLED_SP_Brightness].ToString(); Data[0x6] = speedDatareflash(ProfileData[NowProfile][0x71]).ToString(); break;
            }
            // The wheel uses the same cases, with its breathing default 0, 0x30, 0x1C shown as 0,
            // 174, 199.
            Value = ProfileData[NowProfile][WHEELLEDMethed];
            switch (Value)
            {
                case 0: Data[0x7] = Language.LanguageArray[0][106]; break;
                case 1: Data[0x7] = Language.LanguageArray[0][78]; Data[0x8] = ProfileData[NowProfile][WHEELLED_Static_Brightness].ToString(); Data[0x19] = ProfileData[NowProfile][WHEELLED_Static_Color].ToString(); Data[0x1A] = ProfileData[NowProfile][0x9E].ToString(); Data[0x1B] = ProfileData[NowProfile][0x9F].ToString(); break;
                case 0x4: Data[0x7] = Language.LanguageArray[0][78]; Data[0x8] = ProfileData[NowProfile][WHEELLED_Static_Brightness].ToString(); Data[0x19] = "0"; Data[0x1A] = "174"; Data[0x1B] = "199"; break;
                case 0x2: Data[0x7] = Language.LanguageArray[0][79]; Data[0x8] = ProfileData[NowProfile][WHEELLED_BR_Brightness].ToString(); Data[0x9] = speedDatareflash(ProfileData[NowProfile][WHEELLED_BR_Speed]).ToString(); if (ProfileData[NowProfile][WHEELLED_BR_Color] == 0 && ProfileData[NowProfile][0xA9] == C_CMCOLOR_WHEEL_G && ProfileData[NowProfile][0xAA] == C_CMCOLOR_WHEEL_B) { Data[0x1C] = "0"; Data[0x1D] = "174"; Data[0x1E] = "199"; } else { Data[0x1C] = ProfileData[NowProfile][WHEELLED_BR_Color].ToString(); Data[0x1D] = ProfileData[NowProfile][0xA9].ToString(); Data[0x1E] = ProfileData[NowProfile][0xAA].ToString(); } break;
                case 0x3: Data[0x7] = Language.LanguageArray[0][82]; Data[0x8] = ProfileData[NowProfile][WHEELLED_SP_Brightness].ToString(); Data[0x9] = speedDatareflash(ProfileData[NowProfile][0xD0]).ToString(); break;
                case 0x9: Data[0x7] = Language.LanguageArray[0][85]; Data[0x8] = ProfileData[NowProfile][WHEELLED_SP_Brightness].ToString(); Data[0x9] = speedDatareflash(ProfileData[NowProfile][0xD0]).ToString(); break;
                case 0xA: Data[0x7] = Language.LanguageArray[0][86]; Data[0x8] = ProfileData[NowProfile][WHEELLED_SP_Brightness].ToString(); Data[0x9] = speedDatareflash(ProfileData[NowProfile][0xD0]).ToString(); break;
            }
            // Side values come only from the first of the ten blocks. The side zone also decodes
            // 5, 7 and 8, and its breathing default is compared with the side defaults SetLEDColor
            // writes.
            Value = ProfileData[NowProfile][SideLEDMethed];

            switch (Value)
            {
                case 0: Data[0xA] = Language.LanguageArray[0][106]; break;
                case 1: Data[0xA] = Language.LanguageArray[0][78]; Data[0xB] = ProfileData[NowProfile][SideLED_Static_Brightness].ToString(); Data[0x1F] = ProfileData[NowProfile][SideLED_Static_Color].ToString(); Data[0x20] = ProfileData[NowProfile][0xFD].ToString(); Data[0x21] = ProfileData[NowProfile][0xFE].ToString(); break;
                case 0x4: Data[0xA] = Language.LanguageArray[0][78]; Data[0xB] = ProfileData[NowProfile][SideLED_Static_Brightness].ToString(); Data[0x1F] = "0"; Data[0x20] = "174"; Data[0x21] = "199"; break;
                case 0x2: Data[0xA] = Language.LanguageArray[0][79]; Data[0xB] = ProfileData[NowProfile][SideLED_BR_Brightness].ToString(); Data[0xC] = speedDatareflash(ProfileData[NowProfile][0xFF]).ToString(); if (ProfileData[NowProfile][SideLED_BR_Color] == 0 && ProfileData[NowProfile][0x108] == C_CMCOLOR_SIDE_G && ProfileData[NowProfile][0x109] == C_CMCOLOR_SIDE_B) { Data[0x22] = "0"; Data[0x23] = "174"; Data[0x24] = "199"; } else { Data[0x22] = ProfileData[NowProfile][SideLED_BR_Color].ToString(); Data[0x23] = ProfileData[NowProfile][0x108].ToString(); Data[0x24] = ProfileData[NowProfile][0x109].ToString(); } break;
                case 0x3: Data[0xA] = Language.LanguageArray[0][82]; Data[0xB] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString(); Data[0xC] = speedDatareflash(ProfileData[NowProfile][0x12F]).ToString(); break;
                case 0x5: Data[0xA] = Language.LanguageArray[0][83]; Data[0xB] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString(); Data[0xC] = speedDatareflash(ProfileData[NowProfile][0x12F]).ToString(); break;
                case 0x7: Data[0xA] = Language.LanguageArray[0][80]; Data[0xB] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString(); Data[0xC] = speedDatareflash(ProfileData[NowProfile][0x12F]).ToString(); break;
                case 0x8: Data[0xA] = Language.LanguageArray[0][81]; Data[0xB] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString(); Data[0xC] = speedDatareflash(ProfileData[NowProfile][0x12F]).ToString(); break;
                case 0x9: Data[0xA] = Language.LanguageArray[0][85]; Data[0xB] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString(); Data[0xC] = speedDatareflash(ProfileData[NowProfile][0x12F]).ToString(); break;
                case 0xA: Data[0xA] = Language.LanguageArray[0][86]; Data[0xB] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString(); Data[0xC] = speedDatareflash(ProfileData[NowProfile][0x12F]).ToString(); break;
            }
        }
        /// <summary>
        /// 取所有最後設定與值
        /// </summary>
        /// <param name="ProfileData">讀入的資料</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <returns>回傳設定的文字資料</returns>
        public static String[] GetLEDSetting(byte[][] ProfileData, byte NowProfile)
        {
            // 37 strings, all set to empty first so fields that are not decoded read as "" rather
            // than null.
            String[] Output = new String[37];
            for (int i = 0; Output.Length > i; i++)
            {
                Output[i] = "";
            }
            // Output[0] is the all-zone label while the common-mode flag 0x80 is set; otherwise it
            // is the marker "unAll".
            if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)
            {
                Output[0] = Language.LanguageArray[0][72];
            }
            else
            {
                Output[0] = "unAll";
            }
            // GetLED fills the remaining entries through the ref parameter.
            GetLED(ProfileData, NowProfile, ref Output);
            return Output;
        }
        /// <summary>
        /// 檢查Button目前的值有無改變回報
        /// </summary>
        /// <param name="ProfileOLDData">Profile原欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">目標位置</param>
        public static void CheckButtonRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, System.Windows.Controls.Button X)
        {
            // Enables the revert button if any of the 50 descriptor bytes 0x650–0x681 (ten buttons
            // × five bytes) differs between the current data and the last written data.
            X.IsEnabled = false;
            for (int i_ProfileData = ButtonStartAddress; ButtonEndAddress >= i_ProfileData; i_ProfileData++)
            {
                if (ProfileData[NowProfile][i_ProfileData] != ProfileOLDData[NowProfile][i_ProfileData]) X.IsEnabled = true;
            }
        }
        /// <summary>
        /// 重設目前所有的值
        /// </summary>
        /// <param name="ProfileDeafultData">內定欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void ResetButton(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Copies the same 50 descriptor bytes from the defaults. Macro blocks and registry
            // entries are left as they are.
            for (int i_ProfileData = ButtonStartAddress; ButtonEndAddress >= i_ProfileData; i_ProfileData++)
            {
                ProfileData[NowProfile][i_ProfileData] = ProfileDeafultData[NowProfile][i_ProfileData];
            }
        }
        /// <summary>
        /// 檢查LED目前的值有無改變回報
        /// </summary>
        /// <param name="ProfileOLDData">Profile原欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">目標位置</param>
        public static void CheckLEDRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, System.Windows.Controls.Button X)
        {
            // The LED range is 0x3C up to but excluding 0x648, exactly the 0x60C bytes PreviewLED
            // sends.
            X.IsEnabled = false;
            for (int i_ProfileData = LOGOLEDMethed; LED_PARAMETER_END > i_ProfileData; i_ProfileData++)
            {
                if (ProfileData[NowProfile][i_ProfileData] != ProfileOLDData[NowProfile][i_ProfileData]) X.IsEnabled = true;
            }
        }
        /// <summary>
        /// 重設目前所有的值
        /// </summary>
        /// <param name="ProfileDeafultData">內定欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void ResetLED(String HIDDEVICE, byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Restores the LED range from the defaults and previews it immediately.
            for (int i_ProfileData = LOGOLEDMethed; LED_PARAMETER_END > i_ProfileData; i_ProfileData++)
            {
                ProfileData[NowProfile][i_ProfileData] = ProfileDeafultData[NowProfile][i_ProfileData];
            }
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
        }
        /// <summary>
        /// 取LED所有欄位
        /// </summary>
        /// <param name="ProfileData">條設表</param>
        /// <param name="NowProfile">Profile表</param>
        /// <returns>回傳指定的值</returns>
        public static byte[] GetLEDRAWDATA(byte[][] ProfileData, byte NowProfile)
        {
            // The returned array is 0x648 long, but only its first 0x60C entries are filled, with
            // offset 0x3C moved to index 0. The tail stays 0.
            byte[] Return = new byte[LED_PARAMETER_END];
            for (int i_ProfileData = LOGOLEDMethed; LED_PARAMETER_END > i_ProfileData; i_ProfileData++)
            {
                Return[i_ProfileData - LOGOLEDMethed] = ProfileData[NowProfile][i_ProfileData];
            }
            return Return;
        }
        /// <summary>
        /// 設定LED所有欄位
        /// </summary>
        /// <param name="Data">LED欄位資料</param>
        /// <param name="ProfileData">條設表</param>
        /// <param name="NowProfile">Profile表</param>
        public static void SetLEDRAWDATA(String HIDDEVICE, byte[] Data, byte[][] ProfileData, byte NowProfile)
        {
            // Inverse of GetLEDRAWDATA: Data[k] goes to offset 0x3C + k, so Data needs at least
            // 0x60C bytes. The result is then previewed.
            for (int i_ProfileData = LOGOLEDMethed; LED_PARAMETER_END > i_ProfileData; i_ProfileData++)
            {
                ProfileData[NowProfile][i_ProfileData] = Data[i_ProfileData - LOGOLEDMethed];
            }
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
        }
        /// <summary>
        /// 檢查DPI目前的值有無改變回報
        /// </summary>
        /// <param name="ProfileOLDData">Profile原欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">目標位置</param>
        public static void CheckDPIRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, System.Windows.Controls.Button X)
        {
            X.IsEnabled = false;
            // The DPI range is 0xA up to 0x3B: the on/off byte, the level byte, six four-byte
            // values and six colours.
            for (int i_ProfileData = DPIONOFF; LOGOLEDMethed > i_ProfileData; i_ProfileData++)
            {
                if (ProfileData[NowProfile][i_ProfileData] != ProfileOLDData[NowProfile][i_ProfileData]) X.IsEnabled = true;
            }
        }
        /// <summary>
        /// 重設目前所有的值
        /// </summary>
        /// <param name="ProfileDeafultData">內定欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void ResetDPI(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Resets exactly the range CheckDPIRevert compares.
            for (int i_ProfileData = DPIONOFF; LOGOLEDMethed > i_ProfileData; i_ProfileData++)
            {
                ProfileData[NowProfile][i_ProfileData] = ProfileDeafultData[NowProfile][i_ProfileData];
            }
        }
        /// <summary>
        /// 檢查PollingRate目前的值有無改變回報
        /// </summary>
        /// <param name="ProfileOLDData">Profile原欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">目標位置</param>
        public static void CheckPollingRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, System.Windows.Controls.Button X)
        {
            X.IsEnabled = false;
            // The polling rate is the single byte at offset 0.
            if (ProfileData[NowProfile][PollingRate] != ProfileOLDData[NowProfile][PollingRate]) X.IsEnabled = true;
        }
        /// <summary>
        /// 重設目前所有的值
        /// </summary>
        /// <param name="ProfileDeafultData">內定欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void ResetPolling(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Only byte 0 is copied.
            ProfileData[NowProfile][PollingRate] = ProfileDeafultData[NowProfile][PollingRate];
        }
        /// <summary>
        /// 檢查AngelSnap目前的值有無改變回報
        /// </summary>
        /// <param name="ProfileOLDData">Profile原欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">目標位置</param>
        public static void CheckAngelSnapRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, System.Windows.Controls.Button X)
        {
            X.IsEnabled = false;
            // Angle snap is the single byte at offset 2.
            if (ProfileData[NowProfile][AngelSnap] != ProfileOLDData[NowProfile][AngelSnap]) X.IsEnabled = true;
        }
        /// <summary>
        /// 重設目前所有的值
        /// </summary>
        /// <param name="ProfileDeafultData">內定欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void ResetAngelSnap(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Only byte 2 is copied.
            ProfileData[NowProfile][AngelSnap] = ProfileDeafultData[NowProfile][AngelSnap];
        }
        /// <summary>
        /// 檢查CAL目前的值有無改變回報
        /// </summary>
        /// <param name="ProfileOLDData">Profile原欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="X">目標位置</param>
        public static void CheckCalbrationRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, System.Windows.Controls.Button X)
        {
            X.IsEnabled = false;
            // Compares 0x648–0x64E and the lift-off byte at offset 7. ResetCalbration's range
            // starts one byte earlier, at 0x647.
            for (int i_ProfileData = CalTimeOutLow; SQ >= i_ProfileData; i_ProfileData++)
            {
                if (ProfileData[NowProfile][i_ProfileData] != ProfileOLDData[NowProfile][i_ProfileData]) X.IsEnabled = true;
            }
            if (ProfileData[NowProfile][LiftoffMethed] != ProfileOLDData[NowProfile][LiftoffMethed]) X.IsEnabled = true;
        }
        /// <summary>
        /// 重設目前所有的值
        /// </summary>
        /// <param name="ProfileDeafultData">內定欄位</param>
        /// <param name="ProfileData">Profile傳過來的欄位</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void ResetCalbration(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Restores the lift-off byte and 0x647–0x64E, from preset through SQ.
            ProfileData[NowProfile][LiftoffMethed] = ProfileDeafultData[NowProfile][LiftoffMethed];
            for (int i_ProfileData = CalPreset; SQ >= i_ProfileData; i_ProfileData++)
            {
                ProfileData[NowProfile][i_ProfileData] = ProfileDeafultData[NowProfile][i_ProfileData];
            }
        }
        /// <summary>
        /// 設定DPI顏色
        /// </summary>
        /// <param name="DPI">DPI的等級</param>
        /// <param name="RGB">顏色資料</param>
        /// <param name="ProfileData">更新DATA位置</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void SetDPIColor(String DPI, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            // Each DPI colour is three bytes, R, G and B, starting at 0x25 in steps of 4 (0x25,
            // 0x29 … 0x39). Labels other than D1Color–D6Color change nothing.
            if (DPI == "D1Color")
            {
                ProfileData[NowProfile][DPILED1ColorR] = RGB[0]; ProfileData[NowProfile][DPILED1ColorG] = RGB[1]; ProfileData[NowProfile][DPILED1ColorB] = RGB[2];
            }
            else if (DPI == "D2Color")
            {
                ProfileData[NowProfile][DPILED2ColorR] = RGB[0]; ProfileData[NowProfile][DPILED2ColorG] = RGB[1]; ProfileData[NowProfile][DPILED2ColorB] = RGB[2];
            }
            else if (DPI == "D3Color")
            {
                ProfileData[NowProfile][DPILED3ColorR] = RGB[0]; ProfileData[NowProfile][DPILED3ColorG] = RGB[1]; ProfileData[NowProfile][DPILED3ColorB] = RGB[2];
            }
            else if (DPI == "D4Color")
            {
                ProfileData[NowProfile][DPILED4ColorR] = RGB[0]; ProfileData[NowProfile][DPILED4ColorG] = RGB[1]; ProfileData[NowProfile][DPILED4ColorB] = RGB[2];
            }
            else if (DPI == "D5Color")
            {
                ProfileData[NowProfile][DPILED5ColorR] = RGB[0]; ProfileData[NowProfile][DPILED5ColorG] = RGB[1]; ProfileData[NowProfile][DPILED5ColorB] = RGB[2];
            }
            else if (DPI == "D6Color")
            {
                ProfileData[NowProfile][DPILED6ColorR] = RGB[0]; ProfileData[NowProfile][DPILED6ColorG] = RGB[1]; ProfileData[NowProfile][DPILED6ColorB] = RGB[2];
            }
        }
        /// <summary>
        /// 取DPI顏色設定
        /// </summary>
        /// <param name="ProfileData">傳入的資料</param>
        /// <param name="NowProfile">Profile模式</param>
        /// <param name="DPI">輸出欄位</param>
        public static void GetDPIColor(byte[][] ProfileData, byte NowProfile, System.Windows.Controls.RadioButton[] DPI)
        {
            // Paints six radio buttons with the stored DPI colours, so the array needs at least
            // six entries.
            DPI[0].Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(ProfileData[NowProfile][DPILED1ColorR], ProfileData[NowProfile][DPILED1ColorG], ProfileData[NowProfile][DPILED1ColorB]));
            DPI[1].Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(ProfileData[NowProfile][DPILED2ColorR], ProfileData[NowProfile][DPILED2ColorG], ProfileData[NowProfile][DPILED2ColorB]));
            DPI[2].Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(ProfileData[NowProfile][DPILED3ColorR], ProfileData[NowProfile][DPILED3ColorG], ProfileData[NowProfile][DPILED3ColorB]));
            DPI[3].Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(ProfileData[NowProfile][DPILED4ColorR], ProfileData[NowProfile][DPILED4ColorG], ProfileData[NowProfile][DPILED4ColorB]));
            DPI[4].Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(ProfileData[NowProfile][DPILED5ColorR], ProfileData[NowProfile][DPILED5ColorG], ProfileData[NowProfile][DPILED5ColorB]));
            DPI[5].Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(ProfileData[NowProfile][DPILED6ColorR], ProfileData[NowProfile][DPILED6ColorG], ProfileData[NowProfile][DPILED6ColorB]));
        }
        /// <summary>
        /// 取DPILevel設定
        /// </summary>
        /// <param name="ProfileData">傳入的資料</param>
        /// <param name="NowProfile">Profile模式</param>
        public static byte GetDPILevel(byte[][] ProfileData, byte NowProfile)
        {
            // Reads the field of the level byte at 0xB that GetBitData selects with 4, 4.
            return Functions.GetBitData(ProfileData[NowProfile][DPILevel], 0x4, 0x4);
        }
        /// <summary>
        /// 取DPILevel設定
        /// </summary>
        /// <param name="HIDDEVICE">HID設備位置</param>
        /// <param name="NowProfile">Profile模式</param>
        public static byte GetDPILevel(String HIDDEVICE, byte NowProfile)
        {
            // Reads the level from the device. MacroLehgth (0x100) serves as the byte base, so the
            // address is 0x100 + 0x700·profile + 0x10, split into low and high bytes; profile 1
            // gives 0x810, sent as 0x10, 0x08. Only the low nibble of reply byte 5 is returned.
            return (byte)(Functions.HIDSetFeature(new byte[6]
            {
                12,
                0xDF,
                (byte)((MacroLehgth + 1792*NowProfile + DPILevel2) % MacroLehgth),
                (byte)((MacroLehgth + 1792*NowProfile + DPILevel2) / MacroLehgth),
                0,
                0
            }, HIDDEVICE, HIDDEVICE, 0x805, 12, 0, 0x805, 7)[5] & 0x0F);
        }
        /// <summary>
        /// 設定LED模式
        /// </summary>
        /// <param name="HIDDEVICE">HID設備位置</param>
        /// <param name="Zone">區域</param>
        /// <param name="Mode">模式</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前的Profile</param>
        /// <param name="RGB">顏色資料</param>
        /// <returns>回傳設定成功與是</returns>
        public static bool SetLEDColor(String HIDDEVICE, String Zone, String Mode, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            // Changes only colours, and the mode codes they imply, for static and breathing. The
            // all-zone static case writes every zone at once. A default colour gives codes 0x84
            // and 4 with each zone's own default colour; a custom colour gives 0x81 and 1 with
            // RGB.
            if (Zone == Language.LanguageArray[0][72])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        // The default case sets code 4 and the shared default in all ten side
                        // blocks.
                        ProfileData[NowProfile][ALLLEDMethed] = 0x84; ProfileData[NowProfile][WHEELLEDMethed] = 0x4; ProfileData[NowProfile][LOGOLEDMethed] = 0x4;
                        for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x4; ProfileData[NowProfile][SideLED_Static_Color + i * SideLEDSize] = 0x0; ProfileData[NowProfile][0xFD + i * SideLEDSize] = C_CMCOLOR_G; ProfileData[NowProfile][0xFE + i * SideLEDSize] = C_CMCOLOR_B; }
                        ProfileData[NowProfile][LOGOLED_Static_Color] = 0x0; ProfileData[NowProfile][0x3F] = C_CMCOLOR_LOGO_G; ProfileData[NowProfile][0x40] = C_CMCOLOR_LOGO_B;
                        ProfileData[NowProfile][WHEELLED_Static_Color] = 0x0; ProfileData[NowProfile][0x9E] = C_CMCOLOR_WHEEL_G; ProfileData[NowProfile][0x9F] = C_CMCOLOR_WHEEL_B;
                    }
                    else
                    {
                        ProfileData[NowProfile][ALLLEDMethed] = 0x81; ProfileData[NowProfile][WHEELLEDMethed] = 0x1; ProfileData[NowProfile][LOGOLEDMethed] = 0x1;
                        for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x1; ProfileData[NowProfile][SideLED_Static_Color + i * SideLEDSize] = RGB[0]; ProfileData[NowProfile][0xFD + i * SideLEDSize] = RGB[1]; ProfileData[NowProfile][0xFE + i * SideLEDSize] = RGB[2]; }
                        ProfileData[NowProfile][LOGOLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0x3F] = RGB[1]; ProfileData[NowProfile][0x40] = RGB[2];
                        ProfileData[NowProfile][WHEELLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0x9E] = RGB[1]; ProfileData[NowProfile][0x9F] = RGB[2];
                    }
                    // The all-zone static colour is stored as given, even when it is the default.
                    ProfileData[NowProfile][ALLLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0x512] = RGB[1]; ProfileData[NowProfile][0x513] = RGB[2];
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    // All-zone breathing sets code 0x82, each zone's code 2 (the side only in its
                    // first block) and the breathing flags 0x51A, 0x47, 0xA6 and 0x105 in every
                    // side block.
                    ProfileData[NowProfile][ALLLEDMethed] = 0x82; ProfileData[NowProfile][WHEELLEDMethed] = 0x2; ProfileData[NowProfile][LOGOLEDMethed] = 0x2; ProfileData[NowProfile][SideLEDMethed] = 0x2; ProfileData[NowProfile][0x51A] = 0x1;
                    ProfileData[NowProfile][0x47] = 0x1;
                    ProfileData[NowProfile][0xA6] = 0x1;
                    for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][0x105 + i * SideLEDSize] = 0x1; }
                    // Labels other than static and breathing change nothing in the all zone.
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = 0x0; ProfileData[NowProfile][0x4A] = C_CMCOLOR_LOGO_G; ProfileData[NowProfile][0x4B] = C_CMCOLOR_LOGO_B;
                        ProfileData[NowProfile][WHEELLED_BR_Color] = 0x0; ProfileData[NowProfile][0xA9] = C_CMCOLOR_WHEEL_G; ProfileData[NowProfile][0xAA] = C_CMCOLOR_WHEEL_B;
                        // For the default colour, the side blocks get fixed values one block
                        // (0x5F) apart, starting at 0x107. The all-zone breathing colour gets the
                        // shared default.
                        ProfileData[NowProfile][SideLED_BR_Color] = 0x0; ProfileData[NowProfile][0x108] = 0x18; ProfileData[NowProfile][265] = 0x0E;
                        ProfileData[NowProfile][358] = 0x0; ProfileData[NowProfile][359] = 0x50; ProfileData[NowProfile][360] = 0x48;
                        ProfileData[NowProfile][453] = 0x0; ProfileData[NowProfile][454] = 0x18; ProfileData[NowProfile][455] = 0x0E;
                        ProfileData[NowProfile][548] = 0x0; ProfileData[NowProfile][549] = 0x0E; ProfileData[NowProfile][550] = 0x0A;
                        ProfileData[NowProfile][643] = 0x0; ProfileData[NowProfile][644] = 0x0E; ProfileData[NowProfile][645] = 0x0A;
                        ProfileData[NowProfile][738] = 0x0; ProfileData[NowProfile][739] = 0x0E; ProfileData[NowProfile][740] = 0x0C;
                        ProfileData[NowProfile][833] = 0x0; ProfileData[NowProfile][834] = 0x0E; ProfileData[NowProfile][835] = 0x0C;
                        ProfileData[NowProfile][928] = 0x0; ProfileData[NowProfile][929] = 0x18; ProfileData[NowProfile][930] = 0x10;
                        ProfileData[NowProfile][1023] = 0x0; ProfileData[NowProfile][1024] = 0x50; ProfileData[NowProfile][1025] = 0x50;
                        ProfileData[NowProfile][1118] = 0x0; ProfileData[NowProfile][1119] = 0xFF; ProfileData[NowProfile][1120] = 0xFF;
                        ProfileData[NowProfile][ALLLED_BR_Color] = 0x0; ProfileData[NowProfile][0x51D] = C_CMCOLOR_G; ProfileData[NowProfile][0x51E] = C_CMCOLOR_B;
                    }
                    else
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0x4A] = RGB[1]; ProfileData[NowProfile][0x4B] = RGB[2];
                        ProfileData[NowProfile][WHEELLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0xA9] = RGB[1]; ProfileData[NowProfile][0xAA] = RGB[2];
                        for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][SideLED_BR_Color + i * SideLEDSize] = RGB[0]; ProfileData[NowProfile][0x108 + i * SideLEDSize] = RGB[1]; ProfileData[NowProfile][0x109 + i * SideLEDSize] = RGB[2]; }
                        ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0x51D] = RGB[1]; ProfileData[NowProfile][0x51E] = RGB[2];
                    }
                }
            }
            else if (Mode == Language.LanguageArray[0][78])
            {
                // A single-zone colour change sets that zone's code (4 or 1 for static, 2 for
                // breathing) and its colour. Unlike SetLEDMode, it leaves the all-zone byte as it
                // is.
                if (Zone == Language.LanguageArray[0][73])
                {
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x04; ProfileData[NowProfile][WHEELLED_Static_Color] = 0x0; ProfileData[NowProfile][0x9E] = C_CMCOLOR_WHEEL_G; ProfileData[NowProfile][0x9F] = C_CMCOLOR_WHEEL_B;
                    }
                    else
                    {
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x01; ProfileData[NowProfile][WHEELLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0x9E] = RGB[1]; ProfileData[NowProfile][0x9F] = RGB[2];
                    }
                }
                else if (Zone == Language.LanguageArray[0][74])
                {
                    // Logo static uses 0x3E–0x40, and its default is 0, 0x58, 0x38.
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x04; ProfileData[NowProfile][LOGOLED_Static_Color] = 0x0; ProfileData[NowProfile][0x3F] = C_CMCOLOR_LOGO_G; ProfileData[NowProfile][0x40] = C_CMCOLOR_LOGO_B;
                    }
                    else
                    {
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x01; ProfileData[NowProfile][LOGOLED_Static_Color] = RGB[0]; ProfileData[NowProfile][0x3F] = RGB[1]; ProfileData[NowProfile][0x40] = RGB[2];
                    }
                }
                else if (Zone == Language.LanguageArray[0][75])
                {
                    // The default side static colour sets code 4 in all ten blocks but the colour
                    // only in the first. A custom colour goes to every block.
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x4; }
                        ProfileData[NowProfile][SideLED_Static_Color] = 0x0; ProfileData[NowProfile][0xFD] = C_CMCOLOR_G; ProfileData[NowProfile][0xFE] = C_CMCOLOR_B;
                    }
                    else
                    {
                        for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x1; ProfileData[NowProfile][SideLED_Static_Color + i * SideLEDSize] = RGB[0]; ProfileData[NowProfile][0xFD + i * SideLEDSize] = RGB[1]; ProfileData[NowProfile][0xFE + i * SideLEDSize] = RGB[2]; }
                    }
                }
            }
            else if (Mode == Language.LanguageArray[0][79])
            {
                // Wheel breathing always uses code 2. Only the colour depends on the default
                // check.
                if (Zone == Language.LanguageArray[0][73])
                {
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x02; ProfileData[NowProfile][WHEELLED_BR_Color] = 0x0; ProfileData[NowProfile][0xA9] = C_CMCOLOR_WHEEL_G; ProfileData[NowProfile][0xAA] = C_CMCOLOR_WHEEL_B;
                    }
                    else
                    {
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x02; ProfileData[NowProfile][WHEELLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0xA9] = RGB[1]; ProfileData[NowProfile][0xAA] = RGB[2];
                    }
                }
                else if (Zone == Language.LanguageArray[0][74])
                {
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x02; ProfileData[NowProfile][LOGOLED_BR_Color] = 0x0; ProfileData[NowProfile][0x4A] = C_CMCOLOR_LOGO_G; ProfileData[NowProfile][0x4B] = C_CMCOLOR_LOGO_B;
                    }
                    else
                    {
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x02; ProfileData[NowProfile][LOGOLED_BR_Color] = RGB[0]; ProfileData[NowProfile][0x4A] = RGB[1]; ProfileData[NowProfile][0x4B] = RGB[2];
                    }
                }
                else if (Zone == Language.LanguageArray[0][75])
                {
                    // The default side breathing colour sets code 2 in all blocks. It writes the
                    // side defaults into the first block's colour and fixed values into the other
                    // nine blocks.
                    if (RGB[0] == C_CMCOLOR_R && RGB[1] == C_CMCOLOR_G && RGB[2] == C_CMCOLOR_B)
                    {
                        for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x2; }
                        ProfileData[NowProfile][SideLED_BR_Color] = 0x0; ProfileData[NowProfile][0x108] = C_CMCOLOR_SIDE_G; ProfileData[NowProfile][265] = C_CMCOLOR_SIDE_B;
                        ProfileData[NowProfile][358] = 0x0; ProfileData[NowProfile][359] = 0x50; ProfileData[NowProfile][360] = 0x48;
                        ProfileData[NowProfile][453] = 0x0; ProfileData[NowProfile][454] = 0x18; ProfileData[NowProfile][455] = 0x0E;
                        ProfileData[NowProfile][548] = 0x0; ProfileData[NowProfile][549] = 0x0E; ProfileData[NowProfile][550] = 0x0A;
                        ProfileData[NowProfile][643] = 0x0; ProfileData[NowProfile][644] = 0x0E; ProfileData[NowProfile][645] = 0x0A;
                        ProfileData[NowProfile][738] = 0x0; ProfileData[NowProfile][739] = 0x0E; ProfileData[NowProfile][740] = 0x0C;
                        ProfileData[NowProfile][833] = 0x0; ProfileData[NowProfile][834] = 0x0E; ProfileData[NowProfile][835] = 0x0C;
                        ProfileData[NowProfile][928] = 0x0; ProfileData[NowProfile][929] = 0x18; ProfileData[NowProfile][930] = 0x10;
                        ProfileData[NowProfile][1023] = 0x0; ProfileData[NowProfile][1024] = 0x50; ProfileData[NowProfile][1025] = 0x50;
                        ProfileData[NowProfile][1118] = 0x0; ProfileData[NowProfile][1119] = 0xFF; ProfileData[NowProfile][1120] = 0xFF;
                    }
                    else
                    {
                        // A custom breathing colour is written to every block at 0x107 +
                        // 0x5F·block.
                        for (int i = 0; 10 > i; i++) { ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x2; ProfileData[NowProfile][SideLED_BR_Color + i * SideLEDSize] = RGB[0]; ProfileData[NowProfile][SideLED_BR_Color + i * SideLEDSize + 1] = RGB[1]; ProfileData[NowProfile][SideLED_BR_Color + i * SideLEDSize + 2] = RGB[2]; }
                    }
                }
            }
            // Always previews and returns false.
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return false;
        }
        /// <summary>
        /// 設定校正
        /// </summary>
        /// <param name="Data">校正值</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void SetCalMan(String Data, byte[][] ProfileData, byte NowProfile)
        {
            // Maps the lift-off text to byte 7: "H2mm" gives 0, "H3mm" 1 and "Manual" 2; anything
            // else gives 0xFF.
            byte value = 0xFF;
            if (Data == "H2mm") value = 0x0;
            else if (Data == "H3mm") value = 0x1;
            else if (Data == "Manual") value = 0x2;
            ProfileData[NowProfile][LiftoffMethed] = value;
        }
        /// <summary>
        /// 設定校正
        /// </summary>
        /// <param name="Data">校正值</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void SetCalMan(byte Data, byte[][] ProfileData, byte NowProfile)
        {
            // Stores the raw lift-off code without a range check.
            ProfileData[NowProfile][LiftoffMethed] = Data;
        }
        /// <summary>
        /// 設杞預設模式
        /// </summary>
        /// <param name="Data">校正值</param>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static void SetCalPreset(byte Data, byte[][] ProfileData, byte NowProfile)
        {
            // Choosing a preset forces lift-off code 2. Preset 0 stores min SQ 0x2D and SQ 0x23;
            // preset 1 stores 0x2D and 0x25, each in both the default and the current fields. Any
            // other value changes only byte 7.
            ProfileData[NowProfile][LiftoffMethed] = 0x02;
            switch (Data)
            {
                case 0x0:
                    ProfileData[NowProfile][CalPreset] = Data;
                    ProfileData[NowProfile][MinSQDefault] = 0x2D;
                    ProfileData[NowProfile][SQDefault] = 0x23;
                    ProfileData[NowProfile][MinSQ] = 0x2D;
                    ProfileData[NowProfile][SQ] = 0x23;
                    break;
                case 0x1:
                    ProfileData[NowProfile][CalPreset] = Data;
                    ProfileData[NowProfile][MinSQDefault] = 0x2D;
                    ProfileData[NowProfile][SQDefault] = 0x25;
                    ProfileData[NowProfile][MinSQ] = 0x2D;
                    ProfileData[NowProfile][SQ] = 0x25;
                    break;
            }
        }
        /// <summary>
        /// 取k讀校正值
        /// </summary>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        public static byte[] GetCalbration(byte[][] ProfileData, byte NowProfile)
        {
            // Returns { lift-off code, preset }.
            return new byte[2] { ProfileData[NowProfile][LiftoffMethed], ProfileData[NowProfile][CalPreset] };
        }
        /// <summary>
        /// 設讀校正值
        /// </summary>
        /// <param name="ProfileData">連結data資料陣列</param>
        /// <param name="NowProfile">目前Profile號碼</param>
        /// <param name="Data">設定值</param>
        public static void SetManualCalbration(byte[][] ProfileData, byte NowProfile, byte[] Data)
        {
            // Manual calibration: code 2, preset 0xFF and fixed timeout and tune bytes. Data[0]
            // then goes into both min-SQ bytes and Data[1] into both SQ bytes, so Data needs at
            // least two elements.
            ProfileData[NowProfile][LiftoffMethed] = 0x2;
            ProfileData[NowProfile][CalPreset] = 0xff;
            ProfileData[NowProfile][CalTimeOutLow] = 0xc4;
            ProfileData[NowProfile][CalTimeOutHigh] = 0x9;
            ProfileData[NowProfile][CalMinTuneInch] = 0x28;
            ProfileData[NowProfile][MinSQDefault] = Data[0];
            ProfileData[NowProfile][SQDefault] = Data[1];
            ProfileData[NowProfile][MinSQ] = Data[0];
            ProfileData[NowProfile][SQ] = Data[1];
        }
        /// <summary>
        /// 進入校正模式
        /// </summary>
        /// <param name="HIDDEVICE">HID區域</param>
        /// <param name="MOUSEDEVICE">Mouse區域</param>
        public static void EnterCalibrationMode(String HIDDEVICE, String MOUSEDEVICE)
        {
            // Sends the 0xC4 command with 6, 7 and byte 4 = 0.
            Functions.SetFeature(new byte[7] { 12, 0xc4, 6, 7, 0, 0, 0 }, HIDDEVICE, 0x805, CommandDelay);
        }
        /// <summary>
        /// 離開校正模式
        /// </summary>
        /// <param name="HIDDEVICE">HID區域</param>
        /// <param name="MOUSEDEVICE">Mouse區域</param>
        public static void LeaveCalibrationMode(String HIDDEVICE, String MOUSEDEVICE)
        {
            // Same command as EnterCalibrationMode, with byte 4 set to 1.
            Functions.SetFeature(new byte[7] { 12, 0xc4, 6, 7, 1, 0, 0 }, HIDDEVICE, 0x805, CommandDelay);
        }
        /// <summary>
        /// 進入燈光展示模式
        /// </summary>
        /// <param name="HIDDEVICE">HID區域</param>
        public static void EnableLEDDemoMode(String HIDDEVICE, byte EN)
        {
            // Waits DelayTime(SideLEDMethed), that is DelayTime(250), first. The command is then
            // sent three times, with a wait of 100 and a DelayTime(30) pause each time.
            Functions.DelayTime(SideLEDMethed);
            for (int i = 0; i < 3; i++)
            {
                Functions.SetFeature(new byte[7] { 12, 0xc4, 0x10, EN, 0, 0, 0 }, HIDDEVICE, 0x805, 100);
                Functions.DelayTime(30);
            }
        }
        /// <summary>
        /// 取EEPROMFlag
        /// </summary>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        public static byte GetEEPROMFlag(String HIDDEVICE)
        {
            // Reads device byte 18 with the 0xDF request and returns reply byte 5. Any exception
            // returns 0, so a stored 0 cannot be told apart from a failed read.
            try
            {
                byte[] ReadData = Functions.HIDSetFeature(new byte[6] {
                    12,
                    0xDF,
                    18,
                    0,
                    0,
                    0
                }, HIDDEVICE, HIDDEVICE, 0x805, 12, 0, 0x805, CommandDelay);
                return ReadData[5];
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 設EEPROMFlag
        /// </summary>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        /// <param name="Flag">使用者設定的開關</param>
        public static void SetEEPROMFlag(String HIDDEVICE, byte Flag)
        {
            // Writes Flag to device byte 18 with the 0xDE request and CommandDelay.
            Functions.SetFeature(new byte[6] {
                    12,
                    0xDE,
                    18,
                    0,
                    Flag,
                    0
                }, HIDDEVICE, 0x805, CommandDelay);
        }
        /// <summary>
        /// 取切RUNAPP值
        /// </summary>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        public static byte GetSYSTEMFlag(String HIDDEVICE)
        {
            // Same read pattern at address 0x14: reply byte 5, or 0 on any exception.
            try
            {
                byte[] ReadData = Functions.HIDSetFeature(new byte[6] {
                    12,
                    0xDF,
                    0x14,
                    0,
                    0,
                    0
                }, HIDDEVICE, HIDDEVICE, 0x805, 12, 0, 0x805, CommandDelay);
                return ReadData[5];
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 設切RUNAPP值
        /// </summary>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        public static void SetSYSTEMFlag(String HIDDEVICE, byte Flag)
        {
            // Writes Flag to device byte 0x14.
            Functions.SetFeature(new byte[6] {
                    12,
                    0xDE,
                    0x14,
                    0,
                    Flag,
                    0
                }, HIDDEVICE, 0x805, CommandDelay);
        }
        /// <summary>
        /// 取Profile是否為模式
        /// </summary>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        public static byte GetProfileONOFF(String HIDDEVICE)
        {
            // Reads byte 0x18, or returns 0 on any exception.
            try
            {
                byte[] ReadData = Functions.HIDSetFeature(new byte[6] {
                    12,
                    0xDF,
                    0x18,
                    0,
                    0,
                    0
                }, HIDDEVICE, HIDDEVICE, 0x805, 12, 0, 0x805, CommandDelay);
                return ReadData[5];
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 切換Profile模式
        /// </summary>
        /// <param name="ONOFF">傳入的值</param>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        public static byte SetProfileONOFF(String HIDDEVICE, byte ONOFF)
        {
            try
            {
                // Writes ONOFF to 0x18 through the helper that also returns a reply, so reply byte
                // 5 is passed back, and then EnableSetting is called. Errors return 0 and skip
                // EnableSetting.
                byte[] ReadData = Functions.HIDSetFeature(new byte[6] {
                    12,
                    0xDE,
                    0x18,
                    0,
                    ONOFF,
                    0
                }, HIDDEVICE, HIDDEVICE, 0x805, 12, 0, 0x805, CommandDelay);
                Functions.EnableSetting(HIDDEVICE);
                return ReadData[5];
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 取Profile號碼
        /// </summary>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        public static byte GetProfileNum(String HIDDEVICE)
        {
            try
            {
                // Reads byte 25, the byte ChangeProfile writes as Num·0x10 + profile.
                byte[] ReadData = Functions.HIDSetFeature(new byte[6] {
                    12,
                    0xDF,
                    25,
                    0,
                    0,
                    0
                }, HIDDEVICE, HIDDEVICE, 0x805, 12, 0, 0x805, CommandDelay);
                // Parses the first four characters of Functions.GetBinary's text as base 2. For an
                // eight-digit string that is the high nibble, so 0x52 gives "01010010" and then 5.
                String Diff = Functions.GetBinary(ReadData[5]);
                return Convert.ToByte(Diff.Substring(0, 4), 2);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 設定Profile號碼
        /// </summary>
        /// <param name="HIDDEVICE">滑鼠HIDDEVICE代碼</param>
        /// <param name="Num">傳入的值</param>
        public static void SetProfileNum(String HIDDEVICE, byte Num, byte NowProfile)
        {
            try
            {
                // Same byte-25 write as ChangeProfile (Num 3 with profile 1 gives 0x31), but
                // without the 0xC4 follow-up command. Errors are swallowed.
                Functions.HIDSetFeature(new byte[7] {
                    12,
                    0xDE,
                    25,
                    0,
                    (byte)(Num * 0x10 + NowProfile),
                    0,
                    0
                }, HIDDEVICE, HIDDEVICE, 0x805, 12, 0, 0x805, CommandDelay);
            }
            catch
            { }
        }
        /// <summary>
        /// 剝析對應數字結果
        /// </summary>
        /// <param name="Data">Profile數量</param>
        /// <returns>回傳指定的值</returns>
        public static bool[] GetProfileUIData(byte Data)
        {
            // Marks the first Data profiles as present, capped at five. A value of 3 gives true,
            // true, true, false, false, and 0 gives all false.
            bool[] Output = new bool[ProfileMax];
            if (Data > ProfileMax)
            {
                Data = ProfileMax;
            }
            for (int i_ProfileData = 0; Data > i_ProfileData; i_ProfileData++)
            {
                Output[i_ProfileData] = true;
            }
            return Output;
        }
        /// <summary>
        /// 存取ProfileName
        /// </summary>
        /// <param name="ProfileName">Profile名稱</param>
        /// <param name="ProfileData">條設表</param>
        /// <param name="NowProfile">Profile表</param>
        public static void SetProfileName(String ProfileName, byte[][] ProfileData, byte NowProfile)
        {
            // Stores the UTF-16 name at 0x6D2 with its byte length at 0x6D1. Names of up to 23
            // characters (46 bytes) stay below the macro area at 0x700. The length byte keeps only
            // the low 8 bits.
            byte[] Name = Encoding.Unicode.GetBytes(ProfileName);
            ProfileData[NowProfile][ProfileNameLen] = (byte)Name.Length;
            for (int i_ProfileData = 0; Name.Length > i_ProfileData; i_ProfileData++)
            {
                ProfileData[NowProfile][ProfileNameAdd + i_ProfileData] = Name[i_ProfileData];
            }
        }
        /// <summary>
        /// 取ProfileName
        /// </summary>
        /// <param name="ProfileData">條設表</param>
        /// <returns>回傳指定的值</returns>
        public static String[] GetProfileName(byte[][] ProfileData)
        {
            // Decodes each profile's name from its length byte and UTF-16 bytes. A length of 0
            // gives an empty string, and every one of the five profiles is decoded.
            String[] Output = new String[ProfileMax];
            for (int i_ProfileData = 0; ProfileMax > i_ProfileData; i_ProfileData++)
            {
                byte[] Name = new byte[ProfileData[i_ProfileData][ProfileNameLen]];
                for (int i = 0; ProfileData[i_ProfileData][ProfileNameLen] > i; i++)
                {
                    Name[i] = ProfileData[i_ProfileData][ProfileNameAdd + i];
                }
                Output[i_ProfileData] = Encoding.Unicode.GetString(Name);
            }
            return Output;
        }
    }
}
