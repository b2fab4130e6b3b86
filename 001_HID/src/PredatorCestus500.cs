/*
 * Keeps five mouse profiles in memory as 4352-byte arrays and turns UI choices (button actions,
 * macros, LED effects, DPI, polling rate, calibration, profile names) into bytes at fixed offsets
 * in those arrays, and turns those bytes back into labels and control states. Device traffic goes
 * through Functions.SetFeature and Functions.HIDSetFeature using buffers that start with 0x0C:
 * 0xDF requests take a 16-bit address and return the value in byte 5 of the reply, 0xDE requests
 * write one byte, and 0xC4 requests send control commands. ReadAllProifleData fills the arrays
 * from the mouse. Callers edit a working copy against an "old" copy, and WriteAllProifleData,
 * WriteAllMacroData or WriteRestoreData send the differences on a BackgroundWorker that publishes
 * progress in the static ProgressValue. Program links for buttons are kept in the current user's
 * registry, in the key that openModelRegistry opens.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Collections;

namespace HID
{
    public class PredatorCestus500
    {
        /// <summary>
        /// 4352 is 0x1100: 0x700 (1792) settings bytes followed by ten 0x100-byte macro slots
        /// (0x700 + 10·0x100 = 0x1100). Every offset in this class assumes this layout. The write
        /// workers send bytes below 0x700 to one device region and bytes from 0x700 on to another.
        /// </summary>
        public const int ProfileSize = 4352;
        /// <summary>
        /// The bound used by every per-profile loop here, so the jagged arrays passed in must hold
        /// at least five profiles of ProfileSize bytes.
        /// </summary>
        public const int ProfileMax = 5;
        /// <summary>
        /// Has the same value as ProfileMax; the loops in this class count with ProfileMax.
        /// </summary>
        public const int ProfileCount = 5;
        /// <summary>
        /// Ten buttons: each has a five-byte action entry starting at 0x650 and a 0x100-byte macro
        /// slot starting at 0x700. The same count drives the per-profile button loop in
        /// CheckAllRegister and the macro reads in ReadAllProifleData.
        /// </summary>
        private const int MaxButton = 10;
        /// <summary>
        /// 256 matches the 0x100 stride between macro slots, both in the profile array (0x700 +
        /// 0x100·button) and in device macro memory (0x3000 + 0xA00·profile + 0x100·button).
        /// </summary>
        private const int MacroLehgth = 256;
        /// <summary>
        /// Offset 0x00, the polling byte that SetPollingRate writes and GetPollingRate decodes.
        /// </summary>
        private const int PollingRate = 0;
        /// <summary>
        /// Offset 0x02, the byte that SetAngelSnap sets to 0x84 or 0 and that GetAngelSnapRate
        /// tests against 0x80.
        /// </summary>
        private const int AngelSnap = 2;
        /// <summary>
        /// 15 is 0x0F, the byte whose bits SetDPIONOFF toggles per DPI level and GetDPIONOFF reads
        /// back.
        /// </summary>
        private const int DPIONOFF = 15;
        /// <summary>
        /// DPI LED colours start at 24 (0x18). Each level's RGB takes three bytes of a four-byte
        /// stride, so level 6 sits at 44–46 (0x2C–0x2E), the same offsets SetDPIColor uses as
        /// literals.
        /// </summary>
        private const int DPILED1ColorR = 24;
        private const int DPILED1ColorG = 25;
        private const int DPILED1ColorB = 26;
        private const int DPILED2ColorR = 28;
        private const int DPILED2ColorG = 29;
        private const int DPILED2ColorB = 30;
        private const int DPILED3ColorR = 32;
        private const int DPILED3ColorG = 33;
        private const int DPILED3ColorB = 34;
        private const int DPILED4ColorR = 36;
        private const int DPILED4ColorG = 37;
        private const int DPILED4ColorB = 38;
        private const int DPILED5ColorR = 40;
        private const int DPILED5ColorG = 41;
        private const int DPILED5ColorB = 42;
        private const int DPILED6ColorR = 44;
        private const int DPILED6ColorG = 45;
        private const int DPILED6ColorB = 46;
        /// <summary>
        /// 16 is 0x10. SetDPIONOFF and SetDPIValue force its low four bits to a fixed pattern, and
        /// GetDPILevel reads a four-bit field from it.
        /// </summary>
        private const int DPILevel = 16;
        /// <summary>
        /// DPILevel1 to DPILevel6 are 0x11 to 0x16, one byte per level. GetDPICon shows a stored
        /// value multiplied by 50.
        /// </summary>
        private const int DPILevel1 = 17;
        private const int DPILevel2 = 18;
        private const int DPILevel3 = 19;
        private const int DPILevel4 = 20;
        private const int DPILevel5 = 21;
        private const int DPILevel6 = 22;
        /// <summary>
        /// 1616 is 0x650, the first byte of the ten five-byte button entries that SetButton writes
        /// and LoadKey decodes.
        /// </summary>
        private const int ButtonStartAddress = 1616;
        /// <summary>
        /// 1665 is 0x681 = 0x650 + 10·5 − 1, the last button-entry byte and the inclusive end used
        /// by CheckButtonRevert and ResetButton.
        /// </summary>
        private const int ButtonEndAddress = 1665;
        /// <summary>
        /// 48 is 0x30, the effect-code byte of the first LED block. The LOGOLED_ constants below
        /// match the literal offsets the LED methods use for it: 0x31 brightness, 0x32 colour, 0x35
        /// speed, 0x3C/0x3D for the mode-79 effect, and 0x64/0x67/0x68 for pattern effects.
        /// </summary>
        public const int LOGOLEDMethed = 48;
        private const int LOGOLED_Static_Brightness = 49;
        private const int LOGOLED_Static_Color = 50;
        private const int LOGOLED_BR_Speed = 53;
        private const int LOGOLED_BR_Brightness = 60;
        private const int LOGOLED_BR_Color = 61;
        /// <summary>
        /// Pattern effects keep a zero byte at 0x64 and the speed at 0x65, which is the order
        /// SetLEDSpeed writes and GetLED reads.
        /// </summary>
        private const int LOGOLED_SP_Speed = 100;
        private const int LOGOLED_SP_Brightness = 103;
        private const int LOGOLED_SP_Color = 104;
        /// <summary>
        /// 143 is 0x8F, the effect-code byte of the second LED block. Its fields follow at 0x90,
        /// 0x91, 0x94, 0x9B, 0x9C, 0xC3, 0xC6 and 0xC7, as the constants below list.
        /// </summary>
        public const int WHEELLEDMethed = 143;
        private const int WHEELLED_Static_Brightness = 144;
        private const int WHEELLED_Static_Color = 145;
        private const int WHEELLED_BR_Speed = 148;
        private const int WHEELLED_BR_Brightness = 155;
        private const int WHEELLED_BR_Color = 156;
        private const int WHEELLED_SP_Speed = 195;
        private const int WHEELLED_SP_Brightness = 198;
        private const int WHEELLED_SP_Color = 199;
        /// <summary>
        /// 238 is 0xEE, the effect-code byte of the first of ten segments that repeat every
        /// SideLEDSize bytes. The constants below give the offsets inside segment 0.
        /// </summary>
        public const int SideLEDMethed = 238;
        private const int SideLED_Static_Brightness = 239;
        private const int SideLED_Static_Color = 240;
        private const int SideLED_BR_Speed = 243;
        private const int SideLED_BR_Brightness = 250;
        private const int SideLED_BR_Color = 251;
        private const int SideLED_SP_Speed = 290;
        private const int SideLED_SP_Brightness = 293;
        private const int SideLED_SP_Color = 294;
        /// <summary>
        /// 95 is 0x5F, the stride between the ten segments of the third LED block. The loops that
        /// add i·0x5F to an offset use this step, so the last segment's effect byte is 0xEE +
        /// 9·0x5F = 0x445.
        /// </summary>
        private const int SideLEDSize = 95;
        /// <summary>
        /// 1188 is 0x4A4, the combined LED byte. Bit 7 is set while the combined latch is in use,
        /// and the value below it is the effect code SetLEDMode chose. The ALLLED_ constants that
        /// follow match the literals 0x4A5–0x531 that the brightness, speed and colour methods use.
        /// </summary>
        public const int ALLLEDMethed = 1188;
        private const int ALLLED_Static_Brightness = 1189;
        private const int ALLLED_Static_Color = 1190;
        private const int ALLLED_BR_Speed = 1193;
        private const int ALLLED_BR_Brightness = 1200;
        private const int ALLLED_BR_Color = 1201;
        private const int ALLLED_SP_Speed = 1240;
        private const int ALLLED_SP_Brightness = 1243;
        private const int ALLLED_SP_Color = 1244;
        /// <summary>
        /// The effect-6 and effect-5 labels share this block: SetLEDBrightness writes 0x506 (1286)
        /// and SetLEDSpeed writes 0x503/0x504 for both.
        /// </summary>
        private const int ALLLED_RB_Speed = 1283;
        private const int ALLLED_RB_Brightness = 1286;
        private const int ALLLED_RB_Color = 1287;
        /// <summary>
        /// Effects 7 and 8 share this block: brightness at 0x531 (1329) and speed at 0x52E/0x52F.
        /// </summary>
        private const int ALLLED_CC_Speed = 1326;
        private const int ALLLED_CC_Brightness = 1329;
        private const int ALLLED_CC_Color = 1334;
        private const int ALLLED_CC_ColorBG = 1330;
        /// <summary>
        /// 1616 is 0x650 here as well, the exclusive end of the LED range 0x30–0x64F that the LED
        /// revert, reset and raw-data methods cover.
        /// </summary>
        private const int LEDEndAddress = 1616;
        /// <summary>
        /// 7 is offset 0x07, the byte that SetCalMan, SetCalPreset and SetManualCalbration write
        /// and that GetCalbration returns first. It only shares its value with CommandDelay.
        /// </summary>
        private const int LiftoffMethed = 7;
        /// <summary>
        /// 1607 is 0x647: a preset index of 0 or 1 from SetCalPreset, or 0xFF after
        /// SetManualCalbration.
        /// </summary>
        private const int CalPreset = 1607;
        /// <summary>
        /// 1608 and 1609 are 0x648 and 0x649. SetManualCalbration fills them with 0xC4 and 0x09,
        /// which read low byte first give 0x09C4 = 2500.
        /// </summary>
        private const int CalTimeOutLow = 1608;
        private const int CalTimeOutHigh = 1609;
        /// <summary>
        /// 1610 is 0x64A, which SetManualCalbration sets to 0x28 (40).
        /// </summary>
        private const int CalMinTuneInch = 1610;
        /// <summary>
        /// 1611–1614 are 0x64B–0x64E. The presets and manual calibration write one pair twice: the
        /// first value goes to 0x64B and 0x64D, the second to 0x64C and 0x64E.
        /// </summary>
        private const int MinSQDefault = 1611;
        private const int SQDefault = 1612;
        private const int MinSQ = 1613;
        private const int SQ = 1614;
        /// <summary>
        /// 1745 is 0x6D1, the profile-name length in bytes. The UTF-16LE name bytes start at 1746
        /// (0x6D2), as SetProfileName and GetProfileName use them.
        /// </summary>
        private const int ProfileNameLen = 1745;
        private const int ProfileNameAdd = 1746;
        /// <summary>
        /// Passed as the final delay argument of most SetFeature and HIDSetFeature calls. The write
        /// workers also use it as the lower bound for their per-byte delay.
        /// </summary>
        private const int CommandDelay = 7;

        /// <summary>
        /// Set by WriteAllProifleData, WriteAllMacroData and WriteRestoreData before they start a
        /// worker. The worker bodies read it, so they target the device named in the most recent
        /// write call. Many methods have a parameter of the same name that hides this field.
        /// </summary>
        private static String HIDDEVICE;
        /// <summary>
        /// Each write entry point replaces its worker with a new instance before adding handlers.
        /// Handlers therefore never pile up on one worker across calls.
        /// </summary>
        private static BackgroundWorker WriteData = new BackgroundWorker();
        private static BackgroundWorker WriteMacroData = new BackgroundWorker();
        private static BackgroundWorker RestoreData = new BackgroundWorker();
        //                                                 R    G    B    R    G    B    R    G    B    R    G    B    R    G    B    R    G    B    R    G    B
        private static byte[] ColorPattern = new byte[] { 0xFF,0x00,0x00,0xFF,0x80,0x00,0xFF,0xFF,0x00,0x00,0xFF,0x00,0x00,0x00,0xFF,0x00,0xFF,0xFF,0xFF,0x00,0xFF };
        public static Boolean mousemove = false;

        public static byte[] loadmacrofile(String[] Z, String Mode)
        {
            String[] X;
            X = Z;
            // Holds boxed bytes so the header can be patched by index once all events are known.
            // The bytes are copied into a byte array at the end.
            ArrayList dataList = new ArrayList();
            // The mode becomes slot bytes 0 and 1: singlekey gives 01 00, doubleKey gives 08 01,
            // longpress gives 04 00. Any other string adds nothing, and then the length patch at
            // indices 3 and 4 lands on different fields, so callers must pass one of these three
            // strings.
            if (Mode == "singlekey")
            {
                dataList.Add((byte)0x1);
                dataList.Add((byte)0x0);
            }
            else if (Mode ==  "doubleKey")
            {
                dataList.Add((byte)0x8);
                dataList.Add((byte)0x1);
            }
            else if (Mode == "longpress")
            {
                dataList.Add((byte)0x4);
                dataList.Add((byte)0x0);
            }
            // Slot byte 2 is the constant 0x03. Bytes 3 and 4 are placeholders for the event-byte
            // count filled in at the end. 0x28 is the name-length byte, even though the name bytes
            // are all zero here.
            dataList.Add((byte)0x3);
            dataList.Add((byte)0x0);
            dataList.Add((byte)0x0);
            dataList.Add((byte)0x28);
            // Forty zero name bytes, so events start at slot byte 0x2E (2 mode + 3 fixed + 1
            // length + 40 name = 46). LoadKey and ReadAllProifleData use the same offsets.
            for (int i = 0; 0x28 > i; i++)
                dataList.Add((byte)0x00);
				
            for (int i = 0; X.Length > i; i++)
            {
                // Each line is split on commas. Field 1 is the key name or delay value, field 3
                // the event type, and field 4 a decimal scan code. A line with fewer than four
                // fields throws IndexOutOfRangeException, and a key event with fewer than five
                // fields throws as well.
                String[] temp = X[i].Split(',');
                // A seven-field line happens when the key is a comma, which splits into two empty
                // fields. Putting "," back into field 1 and moving fields 3–6 down by one restores
                // the usual layout before the event type is checked.
                if (temp.Length == 7)
                {
                    temp[1] = ",";
                    temp[2] = temp[3];
                    temp[3] = temp[4];
                    temp[4] = temp[5];
                    temp[5] = temp[6];
                }
                // A delay becomes three bytes: 0x01, then the value low byte first. For example,
                // 300 gives 01 2C 01. Values above 65535 lose their upper bits in the byte cast,
                // and non-numeric text throws FormatException.
                if (temp[3] == "Time Delay")
                {
                    dataList.Add((byte)0x1);
                    dataList.Add((byte)(Convert.ToInt32(temp[1]) % 256));
                    dataList.Add((byte)(Convert.ToInt32(temp[1]) / 256));
                }
                else if ((temp[3] == Macro.KeyDown) || (temp[3] == Macro.KeyUp))
                {
                    byte KeyCode = Macro.GetKeyScanCode(temp[1], temp[3], Convert.ToInt32(temp[4]));
                    dataList.Add(KeyCode);
                }
            }

            // The event-byte count is the total minus the 40 name bytes minus 6 header bytes. For
            // example, a 46-byte header plus one delay (3) and a down/up pair (2) gives 51 − 40 −
            // 6 = 5, stored low byte at index 3 and high byte at index 4.
            int D = dataList.Count - 0x28 - 6;
            dataList[3] = (byte)(D % 256);
            dataList[4] = (byte)(D / 256);
            byte[] dataBuffer = new byte[dataList.Count];
            for (int i = 0; dataList.Count > i; i++)
                dataBuffer[i] = Convert.ToByte(dataList[i]);
            return dataBuffer;
        }

        /// <summary>
        /// The file overload differs only in the name field: it takes the name from the file path
        /// and stores it as UTF-16LE text instead of forty zeros.
        /// </summary>
        internal static byte[] loadmacrofile(String Z, String Mode)
        {
            // The prefix is a macro folder under the user's documents folder
            // (SpecialFolder.Personal). It is removed from the path below so that only the file
            // name is used as the macro name.
            String localAppDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Acer\PredatorCestus500\Macro\";
            // No exception is caught here, so a missing or unreadable file propagates to
            // SetMacroMethed or SetButton and on to their caller.
            String[] linesArray = File.ReadAllLines(Z);

            ArrayList dataList = new ArrayList();
            if (Mode == "singlekey")
            {
                dataList.Add((byte)0x1);
                dataList.Add((byte)0x0);
            }
            else if (Mode ==  "doubleKey")
            {
                dataList.Add((byte)0x8);
                dataList.Add((byte)0x1);
            }
            else if (Mode == "longpress")
            {
                
                dataList.Add((byte)0x4);
                dataList.Add((byte)0x0);
            }
            dataList.Add((byte)0x3);
            dataList.Add((byte)0x0);
            dataList.Add((byte)0x0);

            // String.Replace removes every occurrence of ".pmac" and of the folder prefix, not
            // just those at the ends. A file outside that folder keeps its full path, which
            // usually exceeds 40 bytes and is cut below.
            Z = Z.Replace(".pmac", "");
            Z = Z.Replace(localAppDataFolder, "");
            // Encoding.Unicode is UTF-16LE, two bytes per UTF-16 unit. This is the encoding
            // GetMouseMacroName uses to decode the name.
            byte[] Temp = System.Text.Encoding.Unicode.GetBytes(Z);
            // A name over 40 bytes (more than 20 UTF-16 units) is cut to its first 40 bytes, and
            // the length byte is set to 0x28.
            if (Temp.Length > 0x28)
            {
                dataList.Add((byte)0x28);
                for (int i = 0; 0x28 > i; i++)
                    dataList.Add(Temp[i]);
            }
            else
            {
                // For shorter names the length is Z.Length·2, which equals Temp.Length because
                // each UTF-16 unit is two bytes. Zero padding to 40 keeps the events at slot byte
                // 0x2E. For example, "Fire" gives length 8, eight name bytes and 32 zeros.
                dataList.Add((byte)(Z.Length * 2));
                for (int i = 0; Temp.Length > i; i++)
                    dataList.Add(Temp[i]);
                if (Temp.Length < 0x28)
                    for (int i = 0; 0x28 - Temp.Length > i; i++)
                        dataList.Add((byte)0x00);
            }
			
            // The lines follow the same grammar as in the array overload: the seven-field comma
            // case, three-byte delays and one-byte key events.
            for (int i = 0; linesArray.Length > i; i++)
            {
                String[] temp = linesArray[i].Split(',');
                if (temp.Length == 7)
                {
                    temp[1] = ",";
                    temp[2] = temp[3];
                    temp[3] = temp[4];
                    temp[4] = temp[5];
                    temp[5] = temp[6];
                }
                if (temp[3] == "Time Delay")
                {
                    dataList.Add((byte)0x1);
                    dataList.Add((byte)(Convert.ToInt32(temp[1]) % 256));
                    dataList.Add((byte)(Convert.ToInt32(temp[1]) / 256));
                }
                else if ((temp[3] == Macro.KeyDown) || (temp[3] == Macro.KeyUp))
                {
                    byte KeyCode = Macro.GetKeyScanCode(temp[1], temp[3], Convert.ToInt32(temp[4]));
                    dataList.Add(KeyCode);
                }
            }

            // The event-byte count is patched the same way: total minus 40 name bytes minus the 6
            // header bytes.
            int D = dataList.Count - 0x28 - 6;
            dataList[3] = (byte)(D % 256);
            dataList[4] = (byte)(D / 256);
            byte[] dataBuffer = new byte[dataList.Count];
            for (int i = 0; dataList.Count > i; i++)
                dataBuffer[i] = Convert.ToByte(dataList[i]);
            return dataBuffer;
        }

        /// <summary>
        /// Creates empty-string values for every profile so that later reads find them: ten button
        /// pairs "ProfilepButtoniApp" and "…AppName", and five link entries. Values that already
        /// exist are left unchanged.
        /// </summary>
        public static void CheckAllRegister()
        {
            Microsoft.Win32.RegistryKey rk = openModelRegistry();
            for (int p = 0; ProfileMax > p; p++)
            {
                for (int i = 0; MaxButton > i; i++)
                {
                    String tempstring = "Profile" + p + "Button" + i + "App";
                    if ((String)rk.GetValue(tempstring) == null)
                        rk.SetValue(tempstring, "");
                    tempstring = "Profile" + p + "Button" + i.ToString() + "AppName";
                    if ((String)rk.GetValue(tempstring) == null)
                        rk.SetValue(tempstring, "");
                }
                // Link entries are numbered 1 to 5, as in GetLinkProfileData. The name of entry 3
                // in profile 0 uses the key "Profile0App3App3Name", the same key
                // writeLinkProgramRegister builds.
                for (int i = 1; 6 > i; i++)
                {
                    String tempstring = "Profile" + p + "App" + i;
                    if ((String)rk.GetValue(tempstring) == null)
                        rk.SetValue(tempstring, "");
                        // This if statement is the body of the unbraced if above it, so the name
                        // value is only created in a call where the app value was also missing.
                        if ((String)rk.GetValue(tempstring + "App" + i + "Name") == null)
                            rk.SetValue(tempstring + "App" + i + "Name", "");
                }
            }
        }

        public static String[] GetButtonAPP(String Profile, String Button)
        {
            // Returns [path, display name] for a button link, with "" for values that don't exist.
            // Button must parse as an integer. FormatException and registry errors both derive
            // from SystemException, are caught, and give two empty strings.
            try
            {
                int ButtonTemp = Convert.ToInt32(Button);
                Microsoft.Win32.RegistryKey rk = openModelRegistry();
                String tempstring = "Profile" + Profile + "Button" + ButtonTemp + "App";
                String FileName = (String)rk.GetValue(tempstring);

                tempstring = "Profile" + Profile + "Button" + ButtonTemp + "AppName";
                String FileNameTemp = (String)rk.GetValue(tempstring);
                if (FileName == null)
                    FileName = "";
                if (FileNameTemp == null)
                    FileNameTemp = "";
                return new String[2] {FileName, FileNameTemp};
            }
            catch (SystemException)
            {
            }
            return new String[2] { "", "" };
        }

        /// <summary>
        /// Builds the same key names as the string overload ("…App" and "…AppName"), so both
        /// overloads read what writeButtonProgramRegister stores. Nulls are replaced by "" in the
        /// same way.
        /// </summary>
        public static String[] GetButtonAPP(byte nProfile, int nButton)
        {
            try
            {
                Microsoft.Win32.RegistryKey rk = openModelRegistry();
                String tempstring = "Profile" + nProfile.ToString() + "Button" + nButton.ToString() + "App";
                String FileName = (String)rk.GetValue(tempstring);
                String FileNameTemp = (String)rk.GetValue(tempstring + "Name");
                if (FileName == null)
                    FileName = "";
                if (FileNameTemp == null)
                    FileNameTemp = "";
                return new String[2] { FileName, FileNameTemp };
            }
            catch (SystemException)
            {
            }
            return new String[2] { "", "" };
        }

        /// <summary>
        /// Reads a link entry written by writeLinkProgramRegister, using the same doubled key name.
        /// Unlike GetButtonAPP, values that don't exist come back as null rather than "".
        /// </summary>
        public static String[] GetAPP(byte nProfile, int nButton)
        {
            try
            {
                Microsoft.Win32.RegistryKey rk = openModelRegistry();
                String tempstring = "Profile" + nProfile.ToString() + "App" + nButton.ToString();
                String FileName = (String)rk.GetValue(tempstring);
                String FileNameTemp = (String)rk.GetValue(tempstring + "App" + nButton.ToString() + "Name");
                return new String[2] { FileName, FileNameTemp };
            }
            catch (SystemException)
            {
            }
            return new String[2] { "", "" };
        }

        /// <summary>
        /// Scans profiles 0–4 and returns the first one where any of its five link names equals
        /// AppName or AppName in upper case. Each entry k (0–4) fills three slots: [3k] path,
        /// [3k+1] name, [3k+2] profile number as text. With ForceReturn set, the first profile
        /// whose ten reads all succeed is returned without comparing names.
        /// </summary>
        public static String[] GetLinkProfileData(String AppName, Boolean ForceReturn)
        {
            Microsoft.Win32.RegistryKey rk = openModelRegistry();
            String[] temp = new String[15] {"", "", "", "", "", "", "", "", "", "", "", "", "", "", ""};
            for (int p = 0; ProfileMax > p; p++)
            {
                // A value that doesn't exist makes GetValue return null, and ToString then throws
                // NullReferenceException. The catch skips that profile and moves on; a null
                // AppName is handled the same way at ToUpper.
                try
                {
                    temp[0] = rk.GetValue("Profile" + p.ToString() + "App1").ToString();
                    temp[1] = rk.GetValue("Profile" + p.ToString() + "App1" + "App1" + "Name").ToString();
                    temp[2] = p.ToString();

                    temp[3] = rk.GetValue("Profile" + p.ToString() + "App2").ToString();
                    temp[4] = rk.GetValue("Profile" + p.ToString() + "App2" + "App2" + "Name").ToString();
                    temp[5] = p.ToString();

                    temp[6] = rk.GetValue("Profile" + p.ToString() + "App3").ToString();
                    temp[7] = rk.GetValue("Profile" + p.ToString() + "App3" + "App3" + "Name").ToString();
                    temp[8] = p.ToString();

                    temp[9] = rk.GetValue("Profile" + p.ToString() + "App4").ToString();
                    temp[10] = rk.GetValue("Profile" + p.ToString() + "App4" + "App4" + "Name").ToString();
                    temp[11] = p.ToString();

                    temp[12] = rk.GetValue("Profile" + p.ToString() + "App5").ToString();
                    temp[13] = rk.GetValue("Profile" + p.ToString() + "App5" + "App5" + "Name").ToString();
                    temp[14] = p.ToString();

                    // The forced return comes before any comparison, so AppName can be anything
                    // when ForceReturn is true.
                    if (ForceReturn == true)
                        return temp;

                    if ((temp[1] == AppName) || (temp[1] == AppName.ToUpper()))
                        return temp;
                    else if ((temp[4] == AppName) || (temp[4] == AppName.ToUpper()))
                        return temp;
                    else if ((temp[7] == AppName) || (temp[7] == AppName.ToUpper()))
                        return temp;
                    else if ((temp[10] == AppName) || (temp[10] == AppName.ToUpper()))
                        return temp;
                    else if ((temp[13] == AppName) || (temp[13] == AppName.ToUpper()))
                        return temp;
                }
                catch (SystemException)
                {
                }
            }
            // If nothing matched, a fresh array of fifteen empty strings is returned, dropping any
            // partial values left from the last profile scanned.
            temp = new String[15] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            return temp;
        }

        /// <summary>
        /// Any SystemException from Process.Start, such as a missing file or an empty name, is
        /// swallowed, so a failed launch gives no error.
        /// </summary>
        public static void RunAPP(String FileName)
        {
            try
            {
                Process.Start(FileName);
            }
            catch (SystemException)
            {
            }
        }

        /// <summary>
        /// Reads the path stored under the same key GetButtonAPP uses and starts it. A bad Button
        /// string, a value that doesn't exist, or a launch error is swallowed.
        /// </summary>
        public static void RunButtonAPP(String Profile, String Button)
        {
            try
            {
                int ButtonTemp = Convert.ToInt32(Button);
                Microsoft.Win32.RegistryKey rk = openModelRegistry();
                String tempstring = "Profile" + Profile + "Button" + ButtonTemp + "App";
                String FileName = (String)rk.GetValue(tempstring);
                Process.Start(FileName);
            }
            catch (SystemException)
            {
            }
        }

        /// <summary>
        /// Shows an open-file dialog limited to .exe and .com files and returns [full path, file
        /// name without extension, process name]. Cancel, an empty selection or any SystemException
        /// gives three empty strings.
        /// </summary>
        public static String[] SelectLinkFile(Boolean DereferenceLinks)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog OFD = new Microsoft.Win32.OpenFileDialog();
                // The same flag controls how the dialog handles shortcuts and whether a process
                // name is worked out. When it is false, element 2 is always "".
                OFD.DereferenceLinks = DereferenceLinks;
                OFD.Filter = "EXE File (*.exe)|*.exe|COM File (*.com)|*.com";
                OFD.ValidateNames = true;
                Boolean? rValue = OFD.ShowDialog();
                String ProcessName = "";
                if ((rValue == true) && (OFD.FileName != ""))
                {
                    if (DereferenceLinks == true)
                    {
                        // Both tests are case-sensitive substring checks on the directory path.
                        // For files in such a directory, a fixed list maps certain icon file names
                        // to process names, and any other name leaves the process name "".
                        if ((Path.GetDirectoryName(OFD.FileName).Contains("Windows") == true) && (Path.GetDirectoryName(OFD.FileName).Contains("Installer") == true))
                        {
                            if (Path.GetFileNameWithoutExtension(OFD.FileName) == "_E0F0F46487D781D752E746")
                            {
                                ProcessName = "bushound";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "accicons")
                            {
                                ProcessName = "MSACCESS";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "xlicons")
                            {
                                ProcessName = "EXCEL";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "inficon")
                            {
                                ProcessName = "INFOPATH";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "joticon")
                            {
                                ProcessName = "ONENOTE";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "outicon")
                            {
                                ProcessName = "OUTLOOK";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "pptico")
                            {
                                ProcessName = "POWERPNT";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "pubs")
                            {
                                ProcessName = "MSPUB";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "grvicons")
                            {
                                ProcessName = "GROOVE";
                            }
                            else if (Path.GetFileNameWithoutExtension(OFD.FileName) == "wordicon")
                            {
                                ProcessName = "WINWORD";
                            }
                        }
                        else
                        {
                            // Outside such directories the process name is the file name without
                            // extension; for example, a selected app.exe gives "app".
                            ProcessName = Path.GetFileNameWithoutExtension(OFD.FileName);
                        }
                    }
                }
                else
                    return new String[3] { "", "", "" };

                return new String[3] { OFD.FileName, Path.GetFileNameWithoutExtension(OFD.FileName), ProcessName };
            }
            catch (SystemException)
            {
                return new String[3] { "", "", "" };
            }
        }

        /// <summary>
        /// ProgramInfo[0] is stored as the path and ProgramInfo[1] as the name, so the array needs
        /// at least two elements. The method always returns true; registry exceptions propagate.
        /// </summary>
        public static Boolean writeLinkProgramRegister(int nProfile, int nButton, String[] ProgramInfo)
        {
            Microsoft.Win32.RegistryKey rk = openModelRegistry();
            String tempstring = "Profile" + nProfile.ToString() + "App" + nButton.ToString();
            rk.SetValue(tempstring, ProgramInfo[0]);
            rk.SetValue(tempstring + "App" + nButton.ToString() + "Name", ProgramInfo[1]);
            return true;
        }

        public static Boolean writeButtonProgramRegister(int nProfile, int nButton, String[] ProgramInfo)
        {
            Microsoft.Win32.RegistryKey rk = openModelRegistry();
            // The key prefix is kept in the static keyPath. For profile 1, button 3 it is
            // "Profile1Button3", giving values "Profile1Button3App" and "Profile1Button3AppName",
            // which GetButtonAPP and LoadKey read.
            keyPath = "Profile" + nProfile.ToString() + "Button" + nButton.ToString();
            rk.SetValue(keyPath + "App", ProgramInfo[0]);
            rk.SetValue(keyPath + "AppName", ProgramInfo[1]);
            return true;
        }

        /// <summary>
        /// Creates HKCU\Software\Alririo\PredatorQuarterMaster\PredatorCestus 500 if needed and
        /// opens it writable. Every registry helper here goes through it.
        /// </summary>
        internal static Microsoft.Win32.RegistryKey openModelRegistry()
        {
            String ProductName = @"PredatorCestus 500";
            // CreateSubKey opens a key that already exists and keeps its values, so repeated calls
            // only create what is absent. Each level is created before the next OpenSubKey,
            // because OpenSubKey returns null for a key that doesn't exist.
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Alririo");
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).CreateSubKey("PredatorQuarterMaster");
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).CreateSubKey(ProductName);
            // Passing true asks for write access, which the SetValue calls in the registry helpers
            // need.
            return Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).OpenSubKey(ProductName, true);
        }

        public static void WriteRestoreData(String strHidDevice, byte[][] ProfilDefaulteData, byte[][] ProfileData, byte[][] ProfileOLDData)
        {
            // Restores the settings area of all five profiles to defaults. The defaults go into
            // WriteTemp and the worker sends every settings byte, while the macro slots (from
            // 0x700 on) of the caller's arrays are neither changed nor sent.
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileMax][];
            WriteNOW = new byte[ProfileMax][];
            for (int j = 0; ProfileMax > j; j++)
            {
                WriteTemp[j] = new byte[4352];
                WriteNOW[j] = new byte[4352];
                // Array.Copy throws if a source array is longer than 4352 bytes. A shorter source
                // leaves trailing zeros in the snapshot.
                System.Array.Copy(ProfilDefaulteData[j], 0, WriteTemp[j], 0, ProfilDefaulteData[j].Length); //target 2 begin
                System.Array.Copy(ProfileData[j], 0, WriteNOW[j], 0, ProfileData[j].Length); //target 3 begin
                // WriteCount first becomes the total profile length, which is 21760 for five
                // 4352-byte profiles.
                for (int i = 0; ProfileData[j].Length > i; i++)
                    WriteCount++;
            }
            // Subtracting 256·50 (ten 256-byte slots times five profiles) leaves the settings-byte
            // count: 21760 − 12800 = 8960 = 5·1792, the number of bytes one worker pass sends.
            WriteCount -= 256 * 50;
            for (int j = 0; ProfileMax > j; j++)
            {
                for (int i = 0; ProfilDefaulteData[j].Length > i; i++)
                {
                    // Only bytes below 1792 (0x700) are reset in the working and old arrays, so
                    // the macro slots and their change tracking stay as they were.
                    if (i < 1792)
                    {
                        ProfileData[j][i] = ProfilDefaulteData[j][i];
                        ProfileOLDData[j][i] = ProfilDefaulteData[j][i];
                    }
                }
            }
            // With full 4352-byte profiles WriteCount is 8960 here, so this early return applies
            // only to other array lengths.
            if (WriteCount == 0)
            {
                ProgressValue = 100;
                return;
            }
            RestoreData = null;
            RestoreData = new BackgroundWorker();
            RestoreData.WorkerReportsProgress = true;
            RestoreData.WorkerSupportsCancellation = true;
            RestoreData.DoWork += new DoWorkEventHandler(RestoreDataProgress);
            RestoreData.ProgressChanged += new ProgressChangedEventHandler(RestoreDataProgressChanged);
            RestoreData.RunWorkerAsync();
        }

        public static byte[][] ReadAllProifleData(String strHidDevice, String strMouseDevice, ref byte NowProfile, ref byte ProfileONOFF)
        {
            // Every byte starts as 255, so bytes that are never read (slots of buttons without a
            // macro, and slot bytes past a macro's events) stay 0xFF in the result.
            byte[][] ReturnData = new byte[ProfileMax][];
            for (int i = 0; ProfileMax > i; i++)
                ReturnData[i] = new byte[4352];
            for (int j = 0; ProfileMax > j; j++)
            {
                for (int i = 0; ReturnData[j].Length > i; i++)
                    ReturnData[j][i] = 255;
            }
            // NowProfile comes from Functions.GetProfileNum with both device strings. ProfileONOFF
            // comes from this class's GetProfileNum, which parses the upper four bits of the byte
            // at address 0x19.
            NowProfile = Functions.GetProfileNum(strHidDevice, strMouseDevice);
            ProfileONOFF = GetProfileNum(strHidDevice);
            // 0x3005 is the macro region base 0x3000 plus 5, i.e. byte 5 (name length) of a slot.
            // Profile p, button i uses the slot at 0x3000 + 0xA00·p + 0x100·i, the same mapping
            // the write workers use.
            int MacroMemoryAdd = 0x3005;
            for (byte p = 0; ProfileMax > p; p++)
            {
                byte[] returntempbuffer = Functions.GetProfileData(strHidDevice, strMouseDevice, p);
                // The first four bytes of the settings reply are skipped. The next 1792 bytes fill
                // offsets 0x000–0x6FF, including the button entries checked below.
                Array.Copy(returntempbuffer, 4, ReturnData[p], 0, 1792);
                for (int i = 0; MaxButton > i; i++)
                {
                    // A read request is 0C DF, address low, address high, 00 00, and the value
                    // comes back in byte 5. For p = 1, i = 2 the address is 0x3005 + 0xA00 + 0x200
                    // = 0x3C05, sent as 05 3C.
                    returntempbuffer = Functions.HIDSetFeature(new byte[6] { 0x0c, 0xdf, (byte)((MacroMemoryAdd + (0x0A00 * p) + (i * 256)) % 256), (byte)((MacroMemoryAdd + (0x0A00 * p) + (i * 256)) / 256), (byte)(0x00), (byte)(0x00) }, strHidDevice, strHidDevice, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                    // A slot is read only when its name length is 1 to 0x28 and the button's entry
                    // type at 0x650 + 5·i is 6, the type SetButton writes for macros.
                    if ((returntempbuffer[5] != 0) && (returntempbuffer[5] <= 0x28) && (ReturnData[p][0x650 + 5 * i] == Convert.ToByte(6)))
                    {
                        ReturnData[p][0x705 + (0x100 * i)] = returntempbuffer[5];
                        // Reads slot bytes 0 through length+5, i.e. the header and the name, into
                        // 0x700 + 0x100·i onward. A name length of 8 gives 14 bytes.
                        for (int ch = 0; ReturnData[p][0x705 + (0x100 * i)] + 5 + 1 > ch; ch++)
                        {
                            returntempbuffer = Functions.HIDSetFeature(new byte[6] { 0x0c, 0xdf, (byte)((MacroMemoryAdd - 5 + (0x0A00 * p) + (i * 256) + ch) % 256), (byte)((MacroMemoryAdd - 5 + (0x0A00 * p) + (i * 256) + ch) / 256), (byte)(0x00), (byte)(0x00) }, strHidDevice, strHidDevice, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                            ReturnData[p][0x700 + (0x100 * i) + ch] = returntempbuffer[5];
                        }
                        // a and b are slot bytes 3 and 4, read from base−2 and base−1, and
                        // together give the event-byte count low byte first; for example, 05 00
                        // gives 5.
                        int a = 0;
                        int b = 0;
                        returntempbuffer = Functions.HIDSetFeature(new byte[6] { 0x0c, 0xdf, (byte)((MacroMemoryAdd - 2 + (0x0A00 * p) + (i * 256)) % 256), (byte)((MacroMemoryAdd - 2 + (0x0A00 * p) + (i * 256)) / 256), (byte)(0x00), (byte)(0x00) }, strHidDevice, strHidDevice, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                        a = returntempbuffer[5];
                        returntempbuffer = Functions.HIDSetFeature(new byte[6] { 0x0c, 0xdf, (byte)((MacroMemoryAdd - 1 + (0x0A00 * p) + (i * 256)) % 256), (byte)((MacroMemoryAdd - 1 + (0x0A00 * p) + (i * 256)) / 256), (byte)(0x00), (byte)(0x00) }, strHidDevice, strHidDevice, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                        b = returntempbuffer[5];
                        a += b * 256;
                        // Events are read from slot byte 0x2E (base + 0x29 = 0x3000 + 0x2E) and
                        // stored from 0x72E on, matching where loadmacrofile puts them.
                        for (int ch = 0; a > ch; ch++)
                        {
                            returntempbuffer = Functions.HIDSetFeature(new byte[6] { 0x0c, 0xdf, (byte)((MacroMemoryAdd + 0x29 + (0x0A00 * p) + (i * 256) + ch) % 256), (byte)((MacroMemoryAdd + 0x29 + (0x0A00 * p) + (i * 256) + ch) / 256), (byte)(0x00), (byte)(0x00) }, strHidDevice, strHidDevice, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                            ReturnData[p][0x72E + (0x100 * i) + ch] = returntempbuffer[5];
                        }
                    }
                }
            }
            return ReturnData;
        }

        public static Boolean ChangeProfile(String HIDDEVICE, byte Num, byte Profile)
        {
            byte[] profilebuf = new byte[6];
            // Byte 0x19 holds Num in the upper four bits and Profile in the lower four; for
            // example, Num 5 and Profile 2 give 0x52. The write is followed by a 0C C4 00 command
            // sent with a delay of 150. The method returns true in every case.
            profilebuf[0] = 0x0c; profilebuf[1] = 0xde; profilebuf[2] = 0x19; profilebuf[3] = 0x00; profilebuf[4] = (byte)(0x10 * Num + Profile); profilebuf[5] = 0x00;
            Functions.SetFeature(profilebuf, HIDDEVICE, 2053, CommandDelay);
            profilebuf = new byte[6];
            profilebuf[0] = 0x0c; profilebuf[1] = 0xc4; profilebuf[2] = 0x00; profilebuf[3] = 0x00; profilebuf[4] = 0x00; profilebuf[5] = 0x00;
            Functions.SetFeature(profilebuf, HIDDEVICE, 2053, 150);
            return true;
        }

        private static void RestoreDataProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Copies a reported percentage into ProgressValue.
            ProgressValue = e.ProgressPercentage;
        }

        private static void RestoreDataProgress(object sender, DoWorkEventArgs e)
        {
            // Sends every settings byte of every profile twice, whether or not it differs from
            // what the device holds.
            byte[] Data4 = new byte[7];
            // Each of the three worker bodies starts with this seven-byte 0C C4 0F 00 00 0F 00
            // command and ends with Functions.EnableSetting.
            Data4[0] = 0x0C; Data4[1] = 0xC4; Data4[2] = 0x0F; Data4[3] = 0x00; Data4[4] = 0x00; Data4[5] = 0x0F; Data4[6] = 0x00;
            Functions.SetFeature(Data4, HIDDEVICE, 2053, 100);
            int WriteStep = 0;
            // The per-byte delay is 500 / WriteCount with a minimum of 7. For 8960 the integer
            // division gives 0, so 7 is used; only counts up to 62 give more than 7.
            int mouseDelay = 500;
            if ((WriteCount) > 0)
                mouseDelay = 500 / (WriteCount);
            if (mouseDelay < 7)
                mouseDelay = 7;
            // Doubled because each profile is sent twice, so WriteStep reaches WriteCount on the
            // last byte and the percentage ends at 100.
            WriteCount *= 2;
            // Demo mode is switched off with argument 0 before any byte is written; the other two
            // workers do the same.
            PredatorCestus500.EnableLEDDemoMode(HIDDEVICE, 0x0);
            for (int j = 0; ProfileMax > j; j++)
            {
                for (int q = 0; 2 > q; q++)
                {
                    for (int i = 0; WriteTemp[j].Length > i; i++)
                    {
                        if (i < 0x700)
                        {
                            WriteStep += 1;
                            Data4 = new byte[6];
                            // Settings byte i of profile j goes to device address 0x100 + 0x700·j
                            // + i, low byte first. For j = 2, i = 0x10 the address is 0xF10, sent
                            // as 10 0F, which is the same address GetDPILevel reads.
                            Data4[0] = 0x0C; Data4[1] = 0xDE; Data4[2] = (byte)((i + 0x100 + 0x700 * j) % 256); Data4[3] = (byte)((i + 0x100 + 0x700 * j) / 256); Data4[4] = WriteTemp[j][i]; Data4[5] = 0x00;
                            Functions.SetFeature(Data4, HIDDEVICE, 2053, mouseDelay);
                            // Progress is assigned straight from the worker thread as an integer
                            // percentage, so a UI has to poll ProgressValue.
                            ProgressValue = (WriteStep * 100 / WriteCount);
                        }
                    }
                }
            }
            Functions.EnableSetting(HIDDEVICE);
        }

        /// <summary>
        /// Snapshot of the bytes to be sent, copied from the caller's working (or default) arrays.
        /// Later edits to the caller's arrays do not change a write in progress.
        /// </summary>
        private static byte[][] WriteTemp = new byte[ProfileMax][];
        /// <summary>
        /// Snapshot of what the caller believed the device held. The diff workers send a byte only
        /// where WriteTemp differs from it. It is not updated during a write, so each differing
        /// byte is sent again on every pass.
        /// </summary>
        private static byte[][] WriteNOW = new byte[ProfileMax][];
        /// <summary>
        /// Bytes per pass, shared by all workers, which multiply it by their pass count before
        /// computing percentages. A new write call resets it and the snapshots while a running
        /// worker still reads them, so write calls must not overlap.
        /// </summary>
        private static int WriteCount = 0;
        /// <summary>
        /// Runs from 0 to 100 during a write. It is set to 100 at once when a write finds nothing
        /// to send.
        /// </summary>
        public static int ProgressValue = 0;
        /// <summary>
        /// Holds the last key prefix writeButtonProgramRegister built, such as "Profile0Button2".
        /// </summary>
        private static String keyPath = "";
        private static void WriteProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressValue = e.ProgressPercentage;
        }
		
        private static void WriteDataProgress(object sender, DoWorkEventArgs e)
        {
            // Makes three passes over each profile and sends only the bytes that changed. Settings
            // bytes and macro bytes go to different device regions.
            byte[] Data4 = new byte[7];
            Data4[0] = 0x0C; Data4[1] = 0xC4; Data4[2] = 0x0F; Data4[3] = 0x00; Data4[4] = 0x00; Data4[5] = 0x0F; Data4[6] = 0x00;
            Functions.SetFeature(Data4, HIDDEVICE, 2053, 100);
            int WriteStep = 0;
            int mouseDelay = 500;
            if ((WriteCount) > 0)
                mouseDelay = 500 / (WriteCount);
            if (mouseDelay < 7)
                mouseDelay = 7;
            PredatorCestus500.EnableLEDDemoMode(HIDDEVICE, 0x0);
            // Tripled to match the three passes, since every differing byte is sent in each pass.
            WriteCount *= 3;
            for (int c = 0; ProfileMax > c; c++)
            {
                for (int q = 0; 3 > q; q++)
                {
                    for (int i = 0; WriteTemp[c].Length > i; i++)
                    {
                        // Offsets below 0x700 use the settings address mapping; all others use the
                        // macro-region mapping below.
                        if (i < 0x700)
                        {
                            if (WriteTemp[c][i] != WriteNOW[c][i])
                            {
                                WriteStep += 1;
                                Data4 = new byte[6];
                                Data4[0] = 0x0C; Data4[1] = 0xDE; Data4[2] = (byte)((i + 0x100 + 0x700 * c) % 256); Data4[3] = (byte)((i + 0x100 + 0x700 * c) / 256); Data4[4] = WriteTemp[c][i]; Data4[5] = 0x00;
                                Functions.SetFeature(Data4, HIDDEVICE, 2053, mouseDelay);
                                try
                                {
                                    ProgressValue = (WriteStep * 100 / WriteCount);
                                }
                                catch (SystemException)
                                {
                                }
                                // After the first settings byte the delay drops to 7, so only that
                                // first write uses the larger 500 / WriteCount value. The macro
                                // branch does not reset it, so macro bytes before any settings
                                // byte keep the larger delay.
                                mouseDelay = 7;
                            }
                        }
                        else
                        {
                            if (WriteTemp[c][i] != WriteNOW[c][i])
                            {
                                WriteStep += 1;
                                Data4 = new byte[6];
                                Data4[0] = 0x0C; Data4[1] = 0xDE;
                                // Macro byte i goes to 0x3000 + 0xA00·c + (i − 0x700). For profile
                                // 1, slot 2, byte 5 (i = 0x905) that is 0x3C05, the address
                                // ReadAllProifleData reads the name length from.
                                Data4[2] = (byte)((i - 0x700 + 0x3000 + 0xA00 * c) % 256);
                                Data4[3] = (byte)((i - 0x700 + 0x3000 + 0xA00 * c) / 256); Data4[4] = WriteTemp[c][i];
                                Data4[5] = 0x00;
                                Functions.SetFeature(Data4, HIDDEVICE, 2053, mouseDelay);
                                ProgressValue = (WriteStep * 100 / WriteCount);
                            }
                        }
                    }
                }
            }
            Functions.EnableSetting(HIDDEVICE);
        }
		
        private static void WriteAllMacroDataProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressValue = e.ProgressPercentage;
        }

        private static void WriteAllMacroDataProgress(object sender, DoWorkEventArgs e)
        {
            // The same three-pass diff as WriteDataProgress, limited to the macro region.
            byte[] Data4 = new byte[7];
            Data4[0] = 0x0C; Data4[1] = 0xC4; Data4[2] = 0x0F; Data4[3] = 0x00; Data4[4] = 0x00; Data4[5] = 0x0F; Data4[6] = 0x00;
            Functions.SetFeature(Data4, HIDDEVICE, 2053, 100);
            int WriteStep = 0;
            int mouseDelay = 500;
            if ((WriteCount) > 0)
                mouseDelay = 500 / (WriteCount);
            if (mouseDelay < 7)
                mouseDelay = 7;
            WriteCount *= 3;
            PredatorCestus500.EnableLEDDemoMode(HIDDEVICE, 0x0);
            for (int p = 0; ProfileMax > p; p++)
            {
                for (int q = 0; 3 > q; q++)
                {
                    // The loop starts at 0x700, so settings bytes are never sent here even if they
                    // differ. The count from WriteAllMacroData also starts at 0x700, so the
                    // percentage still reaches 100.
                    for (int i = 0x700; WriteTemp[p].Length > i; i++)
                    {
                        if (WriteTemp[p][i] != WriteNOW[p][i])
                        {
                            WriteStep += 1;
                            Data4 = new byte[6];
                            Data4[0] = 0x0C; Data4[1] = 0xDE;
                            Data4[2] = (byte)((i - 0x700 + 0x3000 + 0xA00 * p) % 256);
                            Data4[3] = (byte)((i - 0x700 + 0x3000 + 0xA00 * p) / 256); Data4[4] = WriteTemp[p][i];
                            Data4[5] = 0x00;
                            Functions.SetFeature(Data4, HIDDEVICE, 2053, mouseDelay);
                            ProgressValue = (WriteStep * 100 / WriteCount);
                        }
                    }
                }
            }
            Functions.EnableSetting(HIDDEVICE);
        }
    
        private static void WriteProgressComplete(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public static Boolean WriteAllProifleData(String strHidDevice, String strMouseDevice, ref byte[][] ProfileData, ref byte[][] ProfileOLDData)
        {
            // Takes snapshots of the working and old arrays, counts the differing bytes over the
            // whole profile, and marks them as written in ProfileOLDData before any worker runs.
            // It returns true at once; the device write happens on the worker.
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileMax][];
            WriteNOW = new byte[ProfileMax][];
            for (int p = 0; ProfileMax > p; p++)
            {
                WriteTemp[p] = new byte[4352];
                WriteNOW[p] = new byte[4352];
                // Snapshots are taken so the worker sends the state at call time, even if
                // ProfileData is edited while the write runs.
                System.Array.Copy(ProfileData[p], 0, WriteTemp[p], 0, ProfileData[p].Length); //target 2 begin
                System.Array.Copy(ProfileOLDData[p], 0, WriteNOW[p], 0, ProfileOLDData[p].Length); //target 3 begin
                for (int i = 0; ProfileData[p].Length > i; i++)
                {
                    // ProfileOLDData is updated when counting, so after the call it matches
                    // ProfileData even if the device write that follows does not finish.
                    if (ProfileData[p][i] != ProfileOLDData[p][i])
                    {
                        ProfileOLDData[p][i] = ProfileData[p][i];
                        WriteCount++;
                    }
                }
            }

            // With nothing to send, progress jumps straight to 100 and no worker starts, so a
            // caller polling ProgressValue sees completion at once.
            if (WriteCount == 0)
            {
                ProgressValue = 100;
            }
            else
            {
                WriteData = null;
                WriteData = new BackgroundWorker();
                WriteData.WorkerReportsProgress = true;
                WriteData.WorkerSupportsCancellation = true;
                WriteData.DoWork += new DoWorkEventHandler(WriteDataProgress);
                WriteData.ProgressChanged += new ProgressChangedEventHandler(WriteProgressChanged);
                WriteData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WriteProgressComplete);
                WriteData.RunWorkerAsync();
            }
            return true;
        }

        public static Boolean WriteAllMacroData(String strHidDevice, String strMouseDevice, ref byte[][] ProfileData, ref byte[][] ProfileOLDData)
        {
            // Same sequence as WriteAllProifleData, but only bytes from 0x700 on are counted and
            // marked as written. Differences in the settings area stay marked as pending in
            // ProfileOLDData.
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileMax][];
            WriteNOW = new byte[ProfileMax][];
            for (int p = 0; ProfileMax > p; p++)
            {
                WriteTemp[p] = new byte[4352];
                WriteNOW[p] = new byte[4352];
                System.Array.Copy(ProfileData[p], 0, WriteTemp[p], 0, ProfileData[p].Length); //target 2 begin
                System.Array.Copy(ProfileOLDData[p], 0, WriteNOW[p], 0, ProfileOLDData[p].Length); //target 3 begin
                for (int i = 0x700; ProfileData[p].Length > i; i++)
                {
                    if (ProfileData[p][i] != ProfileOLDData[p][i])
                    {
                        ProfileOLDData[p][i] = ProfileData[p][i];
                        WriteCount++;
                    }
                }
            }

            if (WriteCount == 0)
            {
                ProgressValue = 100;
            }
            else
            {
                WriteMacroData = null;
                WriteMacroData = new BackgroundWorker();
                WriteMacroData.WorkerReportsProgress = true;
                WriteMacroData.WorkerSupportsCancellation = true;
                WriteMacroData.DoWork += new DoWorkEventHandler(WriteAllMacroDataProgress);
                WriteMacroData.ProgressChanged += new ProgressChangedEventHandler(WriteAllMacroDataProgressChanged);
                WriteMacroData.RunWorkerAsync();
            }
            return true;
        }

        public static byte[] ReturnRawData(ArrayList[] RawData)
        {
            // Returns a 100-byte buffer: byte 0 from RawData[0][1], bytes 1–40 from the first
            // forty items of RawData[3], and the rest zero. Each item's text must parse as a
            // number from 0 to 255, or Convert.ToByte throws.
            byte[] cResult = new byte[100];     
            cResult[0] = Convert.ToByte(RawData[0][1].ToString());     
            for (int i = 0; 40 > i; i++)
                cResult[i+1] = Convert.ToByte(RawData[3][i].ToString());      
            return cResult;
        }

        public static byte[] GetMouseButtonData(String S, String Mode)
        {
            // Turns a mouse-function label into a five-byte button entry whose first byte is the
            // type LoadKey decodes. Types 0x00 and 0x01 take a function byte, type 0x03 a code low
            // byte then high byte (03 23 02 carries 0x0223), and types 0x09–0x0E and 0x10 stand
            // alone. Labels come from Language.LanguageArray[0].
            if (Mode == "singlekey")
            {
                if (S == "Disable")
                    return new byte[5] { 0xff, 0x00, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][10])
                    return new byte[5] { 0x01, 0x01, 0x00, 0x00, 0x00 }; 
                else if (S == Language.LanguageArray[0][11])
                    return new byte[5] { 0x01, 0x02, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][13])
                    return new byte[5] { 0x01, 0x04, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][21])
                    return new byte[5] { 0x01, 0x08, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][20])
                    return new byte[5] { 0x01, 0x10, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][22])
                    return new byte[5] { 0x00, 0x00, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][23])
                    return new byte[5] { 0x00, 0x01, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][28])
                    return new byte[5] { 0x03, 0xea, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][27])
                    return new byte[5] { 0x03, 0xe9, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][14])
                    return new byte[5] { 0x09, 0x00, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][15])
                    return new byte[5] { 0x0a, 0x00, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][16])
                    return new byte[5] { 0x0b, 0x00, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][17])
                    return new byte[5] { 0x0c, 0x00, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][18])
                    return new byte[5] { 0x0d, 0x00, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][19])
                    return new byte[5] { 0x0e, 0x00, 0x00, 0x00, 0x00 };
                else if (S == "WEB BROWSER")
                    return new byte[5] { 0x03, 0x23, 0x02, 0x00, 0x00 };
                else if (S == "MEDIA PLAYER")
                    return new byte[5] { 0x03, 0x83, 0x01, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][31])
                    return new byte[5] { 0x03, 0xcd, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][33])
                    return new byte[5] { 0x03, 0xb5, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][34])
                    return new byte[5] { 0x03, 0xb6, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][190])
                    return new byte[5] { 0x03, 0xe2, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][32])
                    return new byte[5] { 0x03, 0xb7, 0x00, 0x00, 0x00 };
                else if (S == Language.LanguageArray[0][26])
                    return new byte[5] { 0x10, 0x08, 0x08, 0x00, 0x00 };
            }
            else if (Mode == "doubleKey")
            {
                // Double press uses type 0x04, the same button bit (01, 02, 04, 08, 10) as single
                // type 0x01, byte 2 = 2 and bytes 3–4 = 05 05. LoadKey shows byte 2 in the mode
                // column and appends "*" to the label.
                if (S == Language.LanguageArray[0][10])
                    return new byte[5] { 0x04, 0x01, 0x02, 0x05, 0x05 };
                else if (S == Language.LanguageArray[0][11])
                    return new byte[5] { 0x04, 0x02, 0x02, 0x05, 0x05 };
                else if (S == Language.LanguageArray[0][13])
                    return new byte[5] { 0x04, 0x04, 0x02, 0x05, 0x05 };
                else if (S == Language.LanguageArray[0][21])
                    return new byte[5] { 0x04, 0x08, 0x02, 0x05, 0x05 };
                else if (S == Language.LanguageArray[0][20])
                    return new byte[5] { 0x04, 0x10, 0x02, 0x05, 0x05 };
            }
            else if (Mode == "longpress")
            {
                // Long press differs from double press only in byte 2 = 1 and bytes 3–4 = FF 01.
                if (S == Language.LanguageArray[0][10])
                    return new byte[5] { 0x04, 0x01, 0x01, 0xff, 0x01 };
                else if (S == Language.LanguageArray[0][11])
                    return new byte[5] { 0x04, 0x02, 0x01, 0xff, 0x01 };
                else if (S == Language.LanguageArray[0][13])
                    return new byte[5] { 0x04, 0x04, 0x01, 0xff, 0x01 };
                else if (S == Language.LanguageArray[0][21])
                    return new byte[5] { 0x04, 0x08, 0x01, 0xff, 0x01 };
                else if (S == Language.LanguageArray[0][20])
                    return new byte[5] { 0x04, 0x10, 0x01, 0xff, 0x01 };
            }
            // Any label or mode not matched above gives FF 00 00 00 00, the same entry as
            // "Disable".
            return new byte[5] { 0xff, 0x00, 0x00, 0x00, 0x00 };
        }

        /// <summary>
        /// Holds the code from the latest GetKeyboardData call. It is static, so it is shared
        /// across calls and threads.
        /// </summary>
        private static byte KeyCode;

        public static byte[] GetKeyboardData(String S, String Mode, String ScanCode)
        {
            // ScanCode is parsed as hexadecimal here, whereas macro files give it in decimal. Text
            // that isn't valid hex throws FormatException.
            KeyCode = Macro.GetKeyScanCode(S, Macro.KeyDown, Convert.ToInt32(ScanCode, 16));
            byte[] DataBuffer = new byte[5];
            DataBuffer[0] = 0x02;
            DataBuffer[1] = 0x00;
            DataBuffer[2] = 0x00;
            DataBuffer[3] = 0x00;
            DataBuffer[4] = 0x00;
            // Modifier names set one bit in byte 1 and leave byte 2 zero, from L-Ctrl 0x01 to
            // R-Win 0x80. LoadKey maps the bit back through Macro.GetKeyData(0x70 + bit index);
            // for example, 0x08 (L-Win) is looked up as 0x73.
            if (Mode == "singlekey")
            {
                if (S == "L-Ctrl")
                {
                    DataBuffer[1] = 0x01;
                    DataBuffer[2] = 0x00;
                }
                else if (S == "L-Shift")
                {
                    DataBuffer[1] = 0x02;
                    DataBuffer[2] = 0x00;
                }
                else if (S == "L-Alt")
                {
                    DataBuffer[1] = 0x04;
                    DataBuffer[2] = 0x00;
                }
                else if (S == "L-Win")
                {
                    DataBuffer[1] = 0x08;
                    DataBuffer[2] = 0x00;
                }
                else if (S == "R-Ctrl")
                {
                    DataBuffer[1] = 0x10;
                    DataBuffer[2] = 0x00;
                }
                else if (S == "R-Shift")
                {
                    DataBuffer[1] = 0x20;
                    DataBuffer[2] = 0x00;
                }
                else if (S == "R-Alt")
                {
                    DataBuffer[1] = 0x40;
                    DataBuffer[2] = 0x00;
                }
                else if (S == "R-Win")
                {
                    DataBuffer[1] = 0x80;
                    DataBuffer[2] = 0x00;
                }
                else
                {
                    // Any other key leaves byte 1 zero and puts the code in byte 2, the form
                    // LoadKey decodes through its byte-1-zero case.
                    DataBuffer[1] = 0x00;
                    DataBuffer[2] = KeyCode;
                }
            }
            else if (Mode == "doubleKey")
            {
                // Double and long press use type 0x05 with the key code in byte 1. Byte 2 (2 or 1)
                // is the mode LoadKey reports, and the last two bytes are 01 01 or FF 01.
                DataBuffer = new byte[5] { 0x05, KeyCode, 0x02, 0x01, 0x01 };
            }
            else if (Mode == "longpress")
            {
                DataBuffer = new byte[5] { 0x05, KeyCode, 0x01, 0xff, 0x01 };
            }

            // An unrecognised mode returns the initial 02 00 00 00 00.
            return DataBuffer;
        }

        public static byte GetButtonBum(String Button)
        {
            // Maps B1–B8 to entry indices, but not in order: B6 → 7, B7 → 5, B8 → 6. The index
            // picks the entry at 0x650 + 5·n and the slot at 0x700 + 0x100·n; for example, B6
            // gives 0x673 and 0xE00. An unknown name returns 0, so it edits B1's entry.
            if (Button == "B1")
                return 0x0;
            else if (Button == "B2")
                return 0x1;
            else if (Button == "B3")
                return 0x2;
            else if (Button == "B4")
                return 0x3;
            else if (Button == "B5")
                return 0x4;
            else if (Button == "B6")
                return 0x7;
            else if (Button == "B7")
                return 0x5;
            else if (Button == "B8")
                return 0x6;
            return 0x00;
        }
        
        private static String GetMouseMacroMode(int Button, byte NowProfile, byte[][] ProfileData)
        {
            // Returns slot byte 0 as decimal text. A singlekey macro written by SetMacroMethed
            // gives "1".
            return ProfileData[NowProfile][(0x700 + (0x100 * Button))].ToString();
        }

        private static String GetMouseMacroName(int Button, byte NowProfile, byte[][] ProfileData)
        {
            // The name length is slot byte 5 and the name starts at slot byte 6 (0x700 + 0x100·b +
            // 1 + i + 5). For button 2 the length is at 0x905 and the name starts at 0x906. The
            // bytes are decoded as UTF-16LE, as loadmacrofile encoded them.
            int HexNum = ProfileData[NowProfile][(0x705 + (0x100 * Button))];
            byte[] ReturnData = new byte[HexNum];
            for (int i = 0; HexNum > i; i++)
                ReturnData[i] = ProfileData[NowProfile][(0x700 + (0x100 * Button) + 1 + i+5)];
            return System.Text.Encoding.Unicode.GetString(ReturnData);
        }

        public static String[][] LoadKey(byte[][] ProfileData, byte NowProfile, int Lan)
        {
            // Decodes the ten button entries of one profile into rows of [label, category, mode,
            // scan code in hex]. The row index is the entry index, so B6 is row 7 (see
            // GetButtonBum). Columns no case sets stay "".
            String[][] TempString = new String[10][];
            for (int i = 0; TempString.Length > i; i++)
            {
                TempString[i] = new String[4] { "", "", "", "" };
                // Each entry is five bytes at 1616 + 5·i: the type byte that drives the switch,
                // then four data bytes.
                byte TempByte = ProfileData[NowProfile][(1616 + 5 * i)];
                byte TempByte1 = ProfileData[NowProfile][(1616 + 5 * i + 1)];
                byte TempByte2 = ProfileData[NowProfile][(1616 + 5 * i + 2)];
                byte TempByte3 = ProfileData[NowProfile][(1616 + 5 * i + 3)];
                byte TempByte4 = ProfileData[NowProfile][(1616 + 5 * i + 4)];
                switch (TempByte)
                {
                    // These types leave all four columns empty.
                    case 0x07:
                    case 0x08:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                        break;
                    case 0x00:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        switch (TempByte1)
                        {
                            case 0x00:
                                TempString[i][0] = Language.LanguageArray[0][22];
                                break;
                            case 0x01:
                                TempString[i][0] = Language.LanguageArray[0][23];
                                break;
                        }
                        // "255" in the mode column marks a single-press action. Types 0x04 and
                        // 0x05 put their byte 2 there instead.
                        TempString[i][2] = "255";
                        break;
                    case 0x01:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        switch (TempByte1)
                        {                          
                            case 0x01:
                                TempString[i][0] = Language.LanguageArray[0][10];
                                break;
                            case 0x02:
                                TempString[i][0] = Language.LanguageArray[0][11];
                                break;
                            case 0x04:
                                TempString[i][0] = Language.LanguageArray[0][13];
                                break;
                            case 0x08:
                                TempString[i][0] = Language.LanguageArray[0][21];
                                break;
                            case 0x10:
                                TempString[i][0] = Language.LanguageArray[0][20];
                                break;
                            default:
                                break;
                        }
                        TempString[i][2] = "255";
                        break;
                    // For keyboard entries, byte 1 zero means a plain key in byte 2; otherwise
                    // byte 1 holds a modifier bit. Two byte-2 values under 0x01, two under 0x04
                    // and one under 0x08 get fixed labels, and any other combination shows the
                    // modifier itself as the key.
                    case 0x02:
                        TempString[i][1] = Language.LanguageArray[0][62];
                        String[] SpecialCode = new String[2];
                        SpecialCode = Macro.GetKeyData(TempByte1);
                        TempString[i][2] = "255";
                        switch (TempByte1)
                        {
                            case 0x00:
                                SpecialCode = Macro.GetKeyData(TempByte2);
                                TempString[i][0] = SpecialCode[0];
                                // The scan code column is two upper-case hex digits; for example,
                                // 30 gives "1E". This is the form GetKeyboardData parses back with
                                // base 16.
                                TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(TempByte2, SpecialCode[0]));
                                break;
                            case 0x01:
                                if (TempByte2 == 0x06)
                                    TempString[i][0] = Language.ReturnToolTipMultiLan("COPY", Lan);
                                else if (TempByte2 == 0x19)
                                    TempString[i][0] = Language.ReturnToolTipMultiLan("PASTE", Lan);
                                else
                                {
                                    SpecialCode = Macro.GetKeyData(0x70);
                                    TempString[i][0] = SpecialCode[0];
                                    TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x70, SpecialCode[0]));
                                }
                                break;
                            case 0x02:
                                SpecialCode = Macro.GetKeyData(0x71);
                                TempString[i][0] = SpecialCode[0];
                                TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x71, SpecialCode[0]));
                                break;
                            case 0x04:
                                if (TempByte2 == 0x4a)
                                    TempString[i][0] = Language.ReturnToolTipMultiLan("WEB BROWSER HOME", Lan);
                                else if (TempByte2 == 0x2b)
                                    TempString[i][0] = Language.ReturnToolTipMultiLan("ALT + TAB", Lan);
                                else
                                {
                                    SpecialCode = Macro.GetKeyData(0x72);
                                    TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x72, SpecialCode[0]));
                                    TempString[i][0] = SpecialCode[0];
                                }
                                break;
                            case 0x08:
                                if (TempByte2 == 0x07)
                                    TempString[i][0] = Language.ReturnToolTipMultiLan("SHOW DESKTOP", Lan);
                                else
                                {
                                    SpecialCode = Macro.GetKeyData(0x73);
                                    TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x73, SpecialCode[0]));
                                    TempString[i][0] = SpecialCode[0];
                                }
                                break;
                            case 0x10:
                                SpecialCode = Macro.GetKeyData(0x74);
                                TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x74, SpecialCode[0]));
                                TempString[i][0] = SpecialCode[0];
                                break;
                            case 0x20:
                                SpecialCode = Macro.GetKeyData(0x75);
                                TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x75, SpecialCode[0]));
                                TempString[i][0] = SpecialCode[0];
                                break;
                            case 0x40:
                                SpecialCode = Macro.GetKeyData(0x76);
                                TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x76, SpecialCode[0]));
                                TempString[i][0] = SpecialCode[0];
                                break;
                            case 0x80:
                                SpecialCode = Macro.GetKeyData(0x77);
                                TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x77, SpecialCode[0]));
                                TempString[i][0] = SpecialCode[0];
                                break;
                        }
                        break;
                    case 0x03:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        // The two-byte code is stored low byte in byte 1 and high byte in byte 2.
                        // Byte 2 = 0 covers the one-byte codes, and 01 or 02 each match one code,
                        // as GetMouseButtonData writes them.
                        switch (TempByte2)
                        {
                            case 0x00:
                                switch (TempByte1)
                                {
                                    case 0xea:
                                        TempString[i][0] = Language.LanguageArray[0][28];
                                        break;
                                    case 0xe9:
                                        TempString[i][0] = Language.LanguageArray[0][27];
                                        break;
                                    case 0xb5:
                                        TempString[i][0] = Language.LanguageArray[0][33];
                                        break;
                                    case 0xb6:
                                        TempString[i][0] = Language.LanguageArray[0][34];
                                        break;
                                    case 0xb7:
                                        TempString[i][0] = Language.LanguageArray[0][32];
                                        break;
                                    case 0xcd:
                                        TempString[i][0] = Language.LanguageArray[0][31];
                                        break;
                                    case 0xe2:
                                        TempString[i][0] = Language.LanguageArray[0][190];
                                        break;
                                }
                                break;
                            case 0x01:
                                if (TempByte1 == 0x83)
                                    TempString[i][0] = Language.ReturnToolTipMultiLan("MEDIA PLAYER", Lan);
                                break;
                            case 0x02:
                                if (TempByte1 == 0x23)
                                    TempString[i][0] = Language.ReturnToolTipMultiLan("WEB BROWSER", Lan);
                                break;
                        }
                        break;
                    case 0x04:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        switch (TempByte1)
                        {
                            case 0x01:
                                TempString[i][0] = Language.LanguageArray[0][10];
                                break;
                            case 0x02:
                                TempString[i][0] = Language.LanguageArray[0][11];
                                break;
                            case 0x04:
                                TempString[i][0] = Language.LanguageArray[0][13];
                                break;
                            case 0x08:
                                TempString[i][0] = Language.LanguageArray[0][21];
                                break;
                            case 0x10:
                                TempString[i][0] = Language.LanguageArray[0][20];
                                break;
                            default:
                                break;
                        }
                        // The mode column carries byte 2 (2 for double press, 1 for long press
                        // from GetMouseButtonData), and "*" marks these rows in the label.
                        TempString[i][2] = TempByte2.ToString();
                        TempString[i][0] = TempString[i][0] + "*";
                        break;
                    case 0x05:
                        TempString[i][1] = Language.LanguageArray[0][62];
                        SpecialCode = Macro.GetKeyData(TempByte1);
                        TempString[i][0] = Language.ReturnToolTipMultiLan(SpecialCode[0], Lan);
                        TempString[i][2] = TempByte2.ToString();
                        TempString[i][3] = string.Format("{0:X2}", Macro.GetScanCode(TempByte1, SpecialCode[0]));        
                        TempString[i][0] = TempString[i][0] + "*";
                        break;
                    case 0x06:
                        TempString[i][1] = Language.LanguageArray[0][66];
                        // Macro rows take their label from the slot's stored name and their mode
                        // column from slot byte 0.
                        TempString[i][0] = GetMouseMacroName(i, NowProfile, ProfileData);
                        TempString[i][2] = GetMouseMacroMode(i, NowProfile, ProfileData);
                        break;
                    case 0x09:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][14];
                        break;
                    case 0x0a:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][15];
                        break;
                    case 0x0b:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][16];
                        break;
                    case 0x0c:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][17];
                        break;
                    case 0x0d:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][18];
                        break;
                    case 0x0e:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][19];
                        break;
                    case 0x0f:
                        // Program-link rows take their label from the registry value
                        // "ProfilepButtoniAppName". If that value doesn't exist, the label stays
                        // "" while the category is still set.
                        Microsoft.Win32.RegistryKey rk = openModelRegistry();
                        String tempstring = "Profile" + NowProfile + "Button" + i.ToString() + "AppName";
                        String FileName = (String)rk.GetValue(tempstring);
                        TempString[i][1] = Language.LanguageArray[0][67];
                        if (FileName != null)
                            TempString[i][0] = FileName;
                        break;
                    case 0x10:
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][26];
                        break;
                    case 0x15:
                        // On-the-fly entries set only the label, so the category column stays "".
                        TempString[i][0] = Language.ReturnToolTipMultiLan("ON THE FLY", Lan);
                        break;
                    default:
                        // Any type not listed above is shown with table entry 191 in the mouse
                        // category.
                        TempString[i][1] = Language.LanguageArray[0][64];
                        TempString[i][0] = Language.LanguageArray[0][191];
                        break;
                }
            }
            return TempString;
        }

        /// <summary>
        /// The macro bytes fill the button's 0x100-byte slot at 0x700 + 0x100·index.
        /// </summary>
        public static void SetMacroMethed(String Button, String Mode, String MacroFileName, byte[][] ProfileData, byte NowProfile)
        {
            // An unrecognised button name maps to index 0, so its macro lands in B1's slot.
            byte ButtonTemp = GetButtonBum(Button);
            // The file overload reads the events and takes the name from the path. File errors
            // propagate from here.
            byte[] ButtonData = PredatorCestus500.loadmacrofile(MacroFileName, Mode);
            // The whole buffer is copied, including slot byte 0, from 0x700 + 0x100·index. The
            // 46-byte header plus events must fit in 256 bytes, or the copy spills into the next
            // slot; for index 9 the slot ends exactly at 4352 and any excess throws
            // IndexOutOfRangeException.
            for (int i = 0; ButtonData.Length > i; i++)
            {
                ProfileData[NowProfile][(0x700 + (0x100 * ButtonTemp) + i)] = ButtonData[i];
            }
        }

        public static void SetButton(String Button, String Mode, String MouseorOther, String Function, byte[][] ProfileData, byte NowProfile, String ScanCode, String MacroFileName)
        {
            // Writes one five-byte entry at 0x650 + 5·index, chosen by category label: 64 mouse,
            // 62 keyboard, 66 macro, 67 program. Any other category writes five zeros, which
            // LoadKey decodes as type 0x00. The macro category also fills the slot.
            byte ButtonTemp = GetButtonBum(Button);
            byte[] ButtonData = new byte[5];
            if (MouseorOther == Language.LanguageArray[0][64])
                ButtonData = GetMouseButtonData(Function, Mode);
            else if (MouseorOther == Language.LanguageArray[0][62])
                ButtonData = GetKeyboardData(Function, Mode, ScanCode);
            else if (MouseorOther == Language.LanguageArray[0][66])
            {
                // Type 6 tells LoadKey to read the name from the slot and tells ReadAllProifleData
                // to fetch the slot from the device.
                ButtonData[0] = 0x06;
                byte[] MacroData = PredatorCestus500.loadmacrofile(MacroFileName, Mode);
                for (int i = 0; MacroData.Length > i; i++)
                {
                    // Slot byte 0 is skipped and keeps its earlier value; SetMacroMethed is the
                    // method that writes it.
                    if (i != 0)
                        ProfileData[NowProfile][(0x700 + (0x100 * ButtonTemp) + i)] = MacroData[i];
                }
            }
            else if (MouseorOther == Language.LanguageArray[0][67])
            {
                // Type 0x0F stores no path in the profile. LoadKey takes the label from the
                // registry, so the link itself has to be stored with writeButtonProgramRegister.
                ButtonData[0] = 0x0f;
            }
            ProfileData[NowProfile][1616 + 5 * ButtonTemp] = ButtonData[0];
            ProfileData[NowProfile][1617 + 5 * ButtonTemp] = ButtonData[1];
            ProfileData[NowProfile][1618 + 5 * ButtonTemp] = ButtonData[2];
            ProfileData[NowProfile][1619 + 5 * ButtonTemp] = ButtonData[3];
            ProfileData[NowProfile][1620 + 5 * ButtonTemp] = ButtonData[4];
        }

        public static void PreviewLED(String HIDDEVICE, byte NowProfile, byte[][] ProfileData)
        {
            // Sends the current LED settings for an immediate preview, without touching WriteTemp
            // or the old copy. The report is 0x805 bytes: 09 00 00, a checksum byte, then profile
            // bytes 0x30–0x647 (1560 bytes), with the rest zero.
            byte[] TC = new byte[2053];
            for (int i = 0; i < 1560; i++)
            {
                TC[4 + i] = ProfileData[NowProfile][(i + 0x30)];
            }
            TC[0] = 0x09; TC[1] = 0x00; TC[2] = 0x00;
            byte SUM = 0x00;
            // The byte sum wraps modulo 256. It runs a few bytes past the payload, but those bytes
            // are zero and don't change it.
            for (int i = 4; i < 1567; i++)
            {
                SUM += TC[i];
            }
            // Two's complement, so payload plus checksum is 0 modulo 256; for example, a sum of
            // 0x37 gives 0xC9. For a sum of 0 the formula would give 256, which Convert.ToByte
            // rejects, so 0 is kept instead.
            if (Convert.ToInt16(SUM) != 0)
                SUM = Convert.ToByte((0xff - SUM) + 1);
            TC[3] = Convert.ToByte(SUM);  //check sum
            Functions.SetFeature(TC, HIDDEVICE, Convert.ToUInt32(TC.Length), CommandDelay);
        }
        
        public static Boolean SetLEDMode(String HIDDEVICE, String Latch, String Mode, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            // Latch 72 is the combined setting: the effect code goes into 0x4A4 with bit 7 set,
            // and the three blocks are set through recursive calls. Latch 74 uses the 0x30 block,
            // 73 the 0x8F block, and 75 the ten 0x5F-byte segments from 0xEE.
            if (Latch == Language.LanguageArray[0][72])
            {
                byte LimitWheelandLOGOValue = 0;
                // Label 106 clears the effect codes at 0x30, 0x8F and 0xEE (segment 0 only) and
                // sets 0x4A4 to 0x80, so the combined flag stays set with code 0. No recursion
                // happens on this path.
                if (Mode == Language.LanguageArray[0][106])
                {
                    ProfileData[NowProfile][0x4A4] = 0x80;
                    ProfileData[NowProfile][0x8F] = 0x00;
                    ProfileData[NowProfile][0x30] = 0x00;
                    ProfileData[NowProfile][0xEE] = 0x00;
                }
                else
                {
                    if (Mode == Language.LanguageArray[0][78])
                    {
                        // 00 AE C7 is treated as the default colour. It selects effect code 4
                        // instead of 1 and stores per-zone preset bytes instead of the raw RGB.
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                            LimitWheelandLOGOValue = 0x84;
                        else
                            LimitWheelandLOGOValue = 0x81;
                    }
                    else if (Mode == Language.LanguageArray[0][79])
                    {
                        // Both branches give 0x82, so mode 79 has no separate default-colour code
                        // in the combined byte.
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                            LimitWheelandLOGOValue = 0x82;
                        else
                            LimitWheelandLOGOValue = 0x82;
                    }
                    else if (Mode == Language.LanguageArray[0][82])
                    {
                        // The remaining effect codes are 82 → 3, the counterclockwise text → 6, 83
                        // → 5, 80 → 7, 81 → 8, 85 → 9 and 86 → 0xA. An unmatched label leaves 0,
                        // so 0x4A4 ends as 0 with bit 7 clear.
                        LimitWheelandLOGOValue = 0x83;
                    }
                    else if (Mode == "Rainbow Direction Counterclockwise")
                    {
                        LimitWheelandLOGOValue = 0x86;
                    }
                    else if (Mode == Language.LanguageArray[0][83])
                    {                        
                        LimitWheelandLOGOValue = 0x85;
                    }
                    else if (Mode == Language.LanguageArray[0][80])                    
                    {
                        LimitWheelandLOGOValue = 0x87;
                    }
                    else if (Mode == Language.LanguageArray[0][81])
                    {
                        LimitWheelandLOGOValue = 0x88;
                    }
                    else if (Mode == Language.LanguageArray[0][85])
                    {
                        LimitWheelandLOGOValue = 0x89;
                    }
                    else if (Mode == Language.LanguageArray[0][86])
                    {
                        LimitWheelandLOGOValue = 0x8a;
                    }
                    // Each recursive call clears bit 7 of 0x4A4 and sends a preview. 0x4A4 must
                    // therefore be assigned after all three calls, or the combined flag would be
                    // lost. One combined change sends four preview reports.
                    PredatorCestus500.SetLEDMode(HIDDEVICE, Language.LanguageArray[0][74], Mode, ProfileData, NowProfile, RGB);
                    PredatorCestus500.SetLEDMode(HIDDEVICE, Language.LanguageArray[0][73], Mode, ProfileData, NowProfile, RGB);
                    PredatorCestus500.SetLEDMode(HIDDEVICE, Language.LanguageArray[0][75], Mode, ProfileData, NowProfile, RGB);
                    ProfileData[NowProfile][0x4A4] = LimitWheelandLOGOValue;
                    
                }

            }
            else
            {
                // RGBInd becomes the block's effect code. It stays 0 (off) if no mode branch
                // matches.
                byte RGBInd = 0x0;
                if (Latch == Language.LanguageArray[0][73])
                {
                    // Static writes the effect code and one colour triple at 0x91–0x93. The
                    // brightness byte at 0x90 is left to SetLEDBrightness.
                    if (Mode == Language.LanguageArray[0][78])
                    {
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                        {
                            RGBInd = 0x4;
                            ProfileData[NowProfile][0x91] = 0x00;
                            ProfileData[NowProfile][0x92] = 0x30;
                            ProfileData[NowProfile][0x93] = 0x1C;
                        }
                        else
                        {
                            RGBInd = 0x1;
                            ProfileData[NowProfile][0x91] = RGB[0];
                            ProfileData[NowProfile][0x92] = RGB[1];
                            ProfileData[NowProfile][0x93] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][79])
                    {
                        // Mode 79 sets the flag byte 0x9A to 1 and the colour at 0x9C–0x9E, and
                        // copies the colour into the combined triple 0x4B1–0x4B3 that GetLED
                        // reports for the combined setting.
                        ProfileData[NowProfile][0x9A] = 0x01;
                        RGBInd = 0x2;
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                        {
                            ProfileData[NowProfile][0x9C] = 0x00;
                            ProfileData[NowProfile][0x9D] = 0x30;
                            ProfileData[NowProfile][0x9E] = 0x1C;
                            ProfileData[NowProfile][0x4B1] = 0x00;
                            ProfileData[NowProfile][0x4B2] = 0xae;
                            ProfileData[NowProfile][0x4B3] = 0xc7;
                        }
                        else
                        {
                            ProfileData[NowProfile][0x9C] = RGB[0];
                            ProfileData[NowProfile][0x9D] = RGB[1];
                            ProfileData[NowProfile][0x9E] = RGB[2];
                            ProfileData[NowProfile][0x4B1] = RGB[0];
                            ProfileData[NowProfile][0x4B2] = RGB[1];
                            ProfileData[NowProfile][0x4B3] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][82])
                    {
                        // Pattern effects write a count of 7 at 0xC5 and the seven RGB triples of
                        // ColorPattern (21 bytes / 3) at 0xC7 + 4i. The skipped byte of each
                        // four-byte group, 0xC6 + 4i, is the brightness that SetLEDBrightness
                        // fills.
                        ProfileData[NowProfile][0xC5] = 0x07;
                        RGBInd = 0x3;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0xC7 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0xC8 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0xC9 + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][85])
                    {
                        ProfileData[NowProfile][0xC5] = 0x07;
                        RGBInd = 0x9;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0xC7 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0xC8 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0xC9 + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][86])
                    {
                        ProfileData[NowProfile][0xC5] = 0x07;
                        RGBInd = 0xA;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0xC7 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0xC8 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0xC9 + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    else if ((Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                    {
                        ProfileData[NowProfile][0xC5] = 0x07;
                        RGBInd = 0x3;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0xC7 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0xC8 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0xC9 + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    // Setting a single block clears bit 7 of 0x4A4, leaving combined mode, so
                    // GetLEDSetting then returns "unAll" in element 0.
                    ProfileData[NowProfile][0x8F] = RGBInd;
                    if (ProfileData[NowProfile][0x4A4] >= 128)
                        ProfileData[NowProfile][0x4A4] -= 128;
                }
                else if (Latch == Language.LanguageArray[0][74])
                {                    
                    // Same scheme as the 0x8F block, shifted: static colour at 0x32–0x34; mode 79
                    // flag at 0x3B and colour at 0x3D–0x3F; pattern count at 0x66 and triples at
                    // 0x68 + 4i.
                    if (Mode == Language.LanguageArray[0][78])
                    {
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                        {
                            RGBInd = 0x4;
                            ProfileData[NowProfile][0x32] = 0x00;
                            ProfileData[NowProfile][0x33] = 0x58;
                            ProfileData[NowProfile][0x34] = 0x38;
                        }
                        else
                        {
                            RGBInd = 0x1;
                            ProfileData[NowProfile][0x32] = RGB[0];
                            ProfileData[NowProfile][0x33] = RGB[1];
                            ProfileData[NowProfile][0x34] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][79])
                    {
                        ProfileData[NowProfile][0x3B] = 0x01;
                        RGBInd = 0x2;
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                        {
                            ProfileData[NowProfile][0x3D] = 0x00;
                            ProfileData[NowProfile][0x3E] = 0x58;
                            ProfileData[NowProfile][0x3F] = 0x38;
                            ProfileData[NowProfile][0x4B1] = 0x00;
                            ProfileData[NowProfile][0x4B2] = 0xae;
                            ProfileData[NowProfile][0x4B3] = 0xc7;
                        }
                        else
                        {
                            ProfileData[NowProfile][0x3D] = RGB[0];
                            ProfileData[NowProfile][0x3E] = RGB[1];
                            ProfileData[NowProfile][0x3F] = RGB[2];
                            ProfileData[NowProfile][0x4B1] = RGB[0];
                            ProfileData[NowProfile][0x4B2] = RGB[1];
                            ProfileData[NowProfile][0x4B3] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][82])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        RGBInd = 0x3;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0x68 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0x69 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0x6A + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][85])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        RGBInd = 0x9;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0x68 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0x69 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0x6A + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][86])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        RGBInd = 0xA;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0x68 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0x69 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0x6A + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    else if ((Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        RGBInd = 0x3;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0x68 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0x69 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0x6A + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    ProfileData[NowProfile][0x30] = RGBInd;
                    if (ProfileData[NowProfile][0x4A4] >= 128)
                        ProfileData[NowProfile][0x4A4] -= 128;
                }
                else if (Latch == Language.LanguageArray[0][75])
                {
                    
                    // The segmented block repeats its fields in ten segments 0x5F bytes apart. The
                    // effect code goes to all ten, but static and some pattern data only to
                    // segment 0.
                    if (Mode == Language.LanguageArray[0][78])
                    {
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                        {
                            RGBInd = 0x4;
                            ProfileData[NowProfile][0xF0] = 0x00;
                            ProfileData[NowProfile][0xF1] = 0xae;
                            ProfileData[NowProfile][0xF2] = 0xc7;
                        }
                        else
                        {
                            RGBInd = 0x1;
                            ProfileData[NowProfile][0xF0] = RGB[0];
                            ProfileData[NowProfile][0xF1] = RGB[1];
                            ProfileData[NowProfile][0xF2] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][79])
                    {
                        // The mode-79 flag is set in every segment: 0xF9, 0x158, … up to 0xF9 +
                        // 9·0x5F.
                        for (int i = 0; 10 > i; i++)
                            ProfileData[NowProfile][0xF9 + (i * 0x5F)] = 0x01;
                        RGBInd = 0x2;
                        if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                        {
                            // With the default colour, ten fixed triples are written at 0xFB + 4k
                            // inside segment 0 only, ending at 0x11F–0x121. A custom colour
                            // instead goes to 0xFB–0xFD of every segment.
                            ProfileData[NowProfile][0xFB] = 0x00;
                            ProfileData[NowProfile][0xFC] = 0x18;
                            ProfileData[NowProfile][0xFD] = 0x0e;
                            ProfileData[NowProfile][0xFF] = 0x00;
                            ProfileData[NowProfile][0x100] = 0x50;
                            ProfileData[NowProfile][0x101] = 0x48;
                            ProfileData[NowProfile][0x103] = 0x00;
                            ProfileData[NowProfile][0x104] = 0x18;
                            ProfileData[NowProfile][0x105] = 0x0e;
                            ProfileData[NowProfile][0x107] = 0x00;
                            ProfileData[NowProfile][0x108] = 0x0e;
                            ProfileData[NowProfile][0x109] = 0x0a;
                            ProfileData[NowProfile][0x10B] = 0x00;
                            ProfileData[NowProfile][0x10C] = 0x0e;
                            ProfileData[NowProfile][0x10D] = 0x0a;
                            ProfileData[NowProfile][0x10F] = 0x00;
                            ProfileData[NowProfile][0x110] = 0x0e;
                            ProfileData[NowProfile][0x111] = 0x0c;
                            ProfileData[NowProfile][0x113] = 0x00;
                            ProfileData[NowProfile][0x114] = 0x0e;
                            ProfileData[NowProfile][0x115] = 0x0c;
                            ProfileData[NowProfile][0x117] = 0x00;
                            ProfileData[NowProfile][0x118] = 0x18;
                            ProfileData[NowProfile][0x119] = 0x10;
                            ProfileData[NowProfile][0x11B] = 0x00;
                            ProfileData[NowProfile][0x11C] = 0x50;
                            ProfileData[NowProfile][0x11D] = 0x50;
                            ProfileData[NowProfile][0x11F] = 0x00;
                            ProfileData[NowProfile][0x120] = 0xff;
                            ProfileData[NowProfile][0x121] = 0xff;
                            ProfileData[NowProfile][0x4B1] = 0x00;
                            ProfileData[NowProfile][0x4B2] = 0xae;
                            ProfileData[NowProfile][0x4B3] = 0xc7;
                        }
                        else
                        {
                            for (int i = 0; 10 > i; i++)
                            {
                                ProfileData[NowProfile][0xFB + (i * 0x5F)] = RGB[0];
                                ProfileData[NowProfile][0xFC + (i * 0x5F)] = RGB[1];
                                ProfileData[NowProfile][0xFD + (i * 0x5F)] = RGB[2];
                            }
                            ProfileData[NowProfile][0x4B1] = RGB[0];
                            ProfileData[NowProfile][0x4B2] = RGB[1];
                            ProfileData[NowProfile][0x4B3] = RGB[2];
                        }
                    }
                    else if ((Mode == Language.LanguageArray[0][82]) || (Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]))
                    {
                        // Effects 82, 85 and 86 write count 7 and the seven triples into every
                        // segment at 0x124 and 0x126 + 4i + 0x5F·j. The inner loop writes the same
                        // count byte once per colour.
                        if (Mode == Language.LanguageArray[0][82])
                            RGBInd = 0x3;
                        else if (Mode == Language.LanguageArray[0][85])
                            RGBInd = 0x9;
                        else
                            RGBInd = 0xA;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            for (int j = 0; 10 > j; j++)
                            {
                                ProfileData[NowProfile][0x124 + (j * 0x5F)] = 0x07;
                                ProfileData[NowProfile][0x126 + (i * 0x4) + (j * 0x5F)] = ColorPattern[i * 0x3 + 0];
                                ProfileData[NowProfile][0x127 + (i * 0x4) + (j * 0x5F)] = ColorPattern[i * 0x3 + 1];
                                ProfileData[NowProfile][0x128 + (i * 0x4) + (j * 0x5F)] = ColorPattern[i * 0x3 + 2];
                            }
                        }
                    }
                    else if ((Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                    {
                        // Effects 83, 80 and 81 (codes 5, 7, 8) write the count and colours only
                        // into segment 0.
                        ProfileData[NowProfile][0x124] = 0x07;
                        if (Mode == Language.LanguageArray[0][83])
                            RGBInd = 0x5;
                        else if (Mode == Language.LanguageArray[0][80])
                            RGBInd = 0x7;
                        else
                            RGBInd = 0x8;
                        for (int i = 0; (ColorPattern.Length / 3) > i; i++)
                        {
                            ProfileData[NowProfile][0x126 + (i * 0x4)] = ColorPattern[i * 0x3 + 0];
                            ProfileData[NowProfile][0x127 + (i * 0x4)] = ColorPattern[i * 0x3 + 1];
                            ProfileData[NowProfile][0x128 + (i * 0x4)] = ColorPattern[i * 0x3 + 2];
                        }
                    }
                    // The effect code goes to all ten segment bytes 0xEE + 0x5F·i, from 0xEE to
                    // 0x445, the bytes GetLED and the preview report carry.
                    for (int i = 0; 10 > i; i++)
                        ProfileData[NowProfile][0xEE + (i * 0x5F)] = RGBInd;
                    if (ProfileData[NowProfile][0x4A4] >= 128)
                        ProfileData[NowProfile][0x4A4] -= 128;
                }
            }
            // The preview is sent from the current array. The method returns false on every path.
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return false;
        }

        public static Boolean SetLEDBrightness(String HIDDEVICE, String Latch, String Mode, byte Value, byte[][] ProfileData, byte NowProfile)
        {
            // Stores a brightness for the effect named by Mode. Latch 72 writes the combined field
            // and then the same value into all three blocks through recursion. A Mode not listed
            // leaves the bytes unchanged, but a preview is still sent. The method always returns
            // true.
            if (Latch == Language.LanguageArray[0][72])
            {                
                // Combined brightness offsets: 78 → 0x4A5, 79 → 0x4B0, 82/85/86 → 0x4DB, the
                // counterclockwise text or 83 → 0x506, 80/81 → 0x531. These are the offsets GetLED
                // reads back.
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][0x4A5] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][0x4B0] = Value;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    ProfileData[NowProfile][0x4DB] = Value;
                }
                else if ((Mode == "Rainbow Direction Counterclockwise") || (Mode == Language.LanguageArray[0][83]))
                {
                    ProfileData[NowProfile][0x506] = Value;
                }
                else if ((Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    ProfileData[NowProfile][0x531] = Value;
                }
                else if ((Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]))
                {
                    ProfileData[NowProfile][0x4DB] = Value;
                }
                PredatorCestus500.SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][74], Mode, Value, ProfileData, NowProfile);
                PredatorCestus500.SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][73], Mode, Value, ProfileData, NowProfile);
                PredatorCestus500.SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][75], Mode, Value, ProfileData, NowProfile);
            }
            else if (Latch == Language.LanguageArray[0][73])
            {                
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][0x90] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][0x9B] = Value;
                }
                else if ((Mode == Language.LanguageArray[0][82]) || (Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]) || (Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    // Writes ten groups, 0xC6 to 0xEA, although the pattern effects fill only
                    // seven colour triples. GetLED reads the first group, 0xC6.
                    for (int i = 0; 10 > i; i++)
                        ProfileData[NowProfile][0xC6 + (i * 0x4)] = Value;
                }
            }
            else if (Latch == Language.LanguageArray[0][74])
            {               
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][0x31] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][0x3C] = Value;
                }
                else if ((Mode == Language.LanguageArray[0][82]) || (Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]) || (Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    for (int i = 0; 10 > i; i++)
                        ProfileData[NowProfile][0x67 + (i * 0x4)] = Value;
                }
            }
            else if (Latch == Language.LanguageArray[0][75])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][0xEF] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    for (int i = 0; 10 > i; i++)
                        ProfileData[NowProfile][0xFA + (i * 0x5F)] = Value;
                }
                else if ((Mode == Language.LanguageArray[0][82]) || (Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]) || (Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    // Ten segments of ten groups each: 0x125 + 0x5F·i + 4j. The highest is 0x125 +
                    // 855 + 36 = 0x4A0, just below the combined byte 0x4A4.
                    for (int i = 0; 10 > i; i++)
                        for (int j = 0; 10 > j; j++)
                            ProfileData[NowProfile][0x125 + (i * 0x5F) + (j * 0x4)] = Value;
                }
            }
            PredatorCestus500.PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return true;
        }

        public static Boolean SetLEDSpeed(String HIDDEVICE, String Latch, String Mode, byte Value, byte[][] ProfileData, byte NowProfile)
        {
			// The stored speed is the inverse of the UI value, 9 − Value for 1–8, so UI 1 is
			// stored as 8 and UI 8 as 1. Any other value stores 0. speedDatareflash applies the
			// same inversion when reading.
			byte ValueToMouse=0;
			switch(Value)
			{
				case 1:
					ValueToMouse = 8;
					break;
				case 2:
					ValueToMouse = 7;
					break;
				case 3:
					ValueToMouse = 6;
					break;
				case 4:
					ValueToMouse = 5;
					break;
				case 5:
					ValueToMouse = 4;
					break;
				case 6:
					ValueToMouse = 3;
					break;
				case 7:
					ValueToMouse = 2;
					break;
				case 8:
					ValueToMouse = 1;
					break;
			}
            if (Latch == Language.LanguageArray[0][72])
            {                
                // Static effects have no speed, so the branches for label 78 write nothing.
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {                    
                    // Mode 79 stores the speed in the first byte of its pair and zero in the
                    // second; pattern effects use the reverse order (zero, then speed). GetLED
                    // reads the speed byte of each pair.
                    ProfileData[NowProfile][0x4A9] = ValueToMouse;
                    ProfileData[NowProfile][0x4AA] = 0x0;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {                    
                    ProfileData[NowProfile][0x4D8] = 0x0;
                    ProfileData[NowProfile][0x4D9] = ValueToMouse;
                }
                else if ((Mode == "Rainbow Direction Counterclockwise") || (Mode == Language.LanguageArray[0][83]))
                {
                    ProfileData[NowProfile][0x503] = 0x0;
                    ProfileData[NowProfile][0x504] = ValueToMouse;
                }
                else if ((Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    ProfileData[NowProfile][0x52E] = 0x0;
                    ProfileData[NowProfile][0x52F] = ValueToMouse;
                }
                else if ((Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]))
                {
                    ProfileData[NowProfile][0x4D8] = 0x0;
                    ProfileData[NowProfile][0x4D9] = ValueToMouse;
                }
                // The recursive calls receive the original UI value, and each block applies the
                // inversion again itself.
                PredatorCestus500.SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][74], Mode, Value, ProfileData, NowProfile);
                PredatorCestus500.SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][73], Mode, Value, ProfileData, NowProfile);
                PredatorCestus500.SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][75], Mode, Value, ProfileData, NowProfile);
            }
            else if (Latch == Language.LanguageArray[0][73])
            {                
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][0x94] = ValueToMouse;
                    ProfileData[NowProfile][0x95] = 0x0;
                }
                else if ((Mode == Language.LanguageArray[0][82]) || (Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]) || (Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    ProfileData[NowProfile][0xC3] = 0x0;
                    ProfileData[NowProfile][0xC4] = ValueToMouse;
                }
            }
            else if (Latch == Language.LanguageArray[0][74])
            {
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][0x35] = ValueToMouse;
                    ProfileData[NowProfile][0x36] = 0x0;
                }
                else if ((Mode == Language.LanguageArray[0][82]) || (Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]) || (Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    ProfileData[NowProfile][0x64] = 0x0;
                    ProfileData[NowProfile][0x65] = ValueToMouse;
                }
            }
            else if (Latch == Language.LanguageArray[0][75])
            {
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    // Mode-79 speed is written into every segment at 0xF3 + 0x5F·i, with 0xF4 +
                    // 0x5F·i set to zero.
                    for (int i = 0; 10 > i; i++)
                    {
                        ProfileData[NowProfile][0xF3 + (i * 0x5F)] = ValueToMouse;
                        ProfileData[NowProfile][0xF4 + (i * 0x5F)] = 0x0;
                    }
                }
                else if ((Mode == Language.LanguageArray[0][82]) || (Mode == Language.LanguageArray[0][85]) || (Mode == Language.LanguageArray[0][86]) || (Mode == Language.LanguageArray[0][83]) || (Mode == Language.LanguageArray[0][80]) || (Mode == Language.LanguageArray[0][81]))
                {
                    for (int i = 0; 10 > i; i++)
                    {
                        ProfileData[NowProfile][0x122 + (i * 0x5F)] = 0x0;
                        ProfileData[NowProfile][0x123 + (i * 0x5F)] = ValueToMouse;
                    }
                }
            }
            PredatorCestus500.PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return true;
        }

        /// <summary>
        /// Stores 125, 250, 500 and 1000 as 8, 4, 2 and 1 at offset 0x00 (stored value × rate =
        /// 1000 each time). Any other string leaves the byte unchanged and returns false.
        /// </summary>
        public static Boolean SetPollingRate(String Hz, byte[][] ProfileData, byte NowProfile)
        {
            if (Hz == "Hz125")
            {
                ProfileData[NowProfile][0x00] = 8;
                return true;
            }
            else if (Hz == "Hz250")
            {
                ProfileData[NowProfile][0x00] = 4;
                return true;
            }
            else if (Hz == "Hz500")
            {
                ProfileData[NowProfile][0x00] = 2;
                return true;
            }
            else if (Hz == "Hz1000")
            {
                ProfileData[NowProfile][0x00] = 1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// On stores 0x84 and off stores 0. GetAngelSnapRate only tests for values of 0x80 and
        /// above.
        /// </summary>
        public static Boolean SetAngelSnap(Boolean Enable, byte[][] ProfileData, byte NowProfile)
        {
            if (Enable)
            {
                ProfileData[NowProfile][0x02] = 0x84;
                return true;
            }
            else
            {
                ProfileData[NowProfile][0x02] = 0x0;
                return true;
            }
        }

        public static Boolean SetDPIONOFF(byte Level, Boolean ONOFF, byte[][] ProfileData, byte NowProfile)
        {
            // Before every change the low four bits of 0x10 are forced to 0, 1, 1, 0 at positions
            // 0–3. This happens even when Level is out of range and the method returns false.
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 0, "0");
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 1, "1");
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 2, "1");
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 3, "0");
            // Level n (0–5) sets SetBitData position 7 − n of 0x0F, so level 0 uses position 7 and
            // level 5 uses position 2.
            switch (Level)
            {
                case 0:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 7, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 7, "0");
                    }
                    return true;
                case 1:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 6, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 6, "0");
                    }
                    return true;
                case 2:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 5, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 5, "0");
                    }
                    return true;
                case 3:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 4, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 4, "0");
                    }
                    return true;
                case 4:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 3, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 3, "0");
                    }
                    return true;
                case 5:
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 2, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x0F] = Functions.SetBitData(ProfileData[NowProfile][0x0F], 2, "0");
                    }
                    return true;
            }
            return false;
        }

        public static Boolean SetDPIValue(byte Level, byte Value, byte[][] ProfileData, byte NowProfile)
        {
            // Applies the same fixed bit pattern to 0x10 as SetDPIONOFF. Levels 0–5 then store the
            // value at 0x11–0x16; a higher level changes only 0x10 and returns false.
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 0, "0");
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 1, "1");
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 2, "1");
            ProfileData[NowProfile][0x10] = Functions.SetBitData(ProfileData[NowProfile][0x10], 3, "0");
            switch (Level)
            {
                case 0:
                    ProfileData[NowProfile][0x11] = Value;
                    return true;
                case 1:
                    ProfileData[NowProfile][0x12] = Value;
                    return true;
                case 2:
                    ProfileData[NowProfile][0x13] = Value;
                    return true;
                case 3:
                    ProfileData[NowProfile][0x14] = Value;
                    return true;
                case 4:
                    ProfileData[NowProfile][0x15] = Value;
                    return true;
                case 5:
                    ProfileData[NowProfile][0x16] = Value;
                    return true;
            }
            return false;
        }

        public static void GetDPICon(Label X, int Value)
        {
            // The "0,0" format adds group separators and shows at least two digits: a value of 32
            // becomes 1600, shown as "1,600" with the current culture's separator; 1 gives "50"
            // and 0 gives "00".
            X.Content = string.Format("{0:0,0}", (Value * 50));
        }

        public static byte[] GetDPIValue(byte DPILevel, byte[][] ProfileData, byte NowProfile)
        {
            // Returns the six stored values for levels 0–5 in order, from 0x11 to 0x16.
            return new byte[6] {
                ProfileData[NowProfile][0x11],
                ProfileData[NowProfile][0x12],
                ProfileData[NowProfile][0x13],
                ProfileData[NowProfile][0x14],
                ProfileData[NowProfile][0x15],
                ProfileData[NowProfile][0x16]
            };
        }

        public static Boolean[] GetDPIONOFF(byte[][] ProfileData, byte NowProfile)
        {
            // The binary text is padded to eight digits, and character 7 − n gives level n, i.e.
            // bit n counted from the least significant. For 0x05 ("00000101") levels 0 and 2 are
            // on.
            String ONOFFTemp = Convert.ToString(ProfileData[NowProfile][0x0F], 2);
            int ONOFFTemp_tp = 0;
            while (ONOFFTemp.Length < 8)
            {
                ONOFFTemp = "0" + ONOFFTemp;
                ONOFFTemp_tp += 1;
            }
            Boolean[] ReturnBool = new Boolean[6];
            if (ONOFFTemp.Substring(7 - 0, 1) == "1")
                ReturnBool[0] = true;
            else
                ReturnBool[0] = false;

            if (ONOFFTemp.Substring(7 - 1, 1) == "1")
                ReturnBool[1] = true;
            else
                ReturnBool[1] = false;

            if (ONOFFTemp.Substring(7 - 2, 1) == "1")
                ReturnBool[2] = true;
            else
                ReturnBool[2] = false;

            if (ONOFFTemp.Substring(7 - 3, 1) == "1")
                ReturnBool[3] = true;
            else
                ReturnBool[3] = false;

            if (ONOFFTemp.Substring(7 - 4, 1) == "1")
                ReturnBool[4] = true;
            else
                ReturnBool[4] = false;

            if (ONOFFTemp.Substring(7 - 5, 1) == "1")
                ReturnBool[5] = true;
            else
                ReturnBool[5] = false;

            return ReturnBool;
        }

        public static void GetPollingRate(byte[][] ProfileData, byte NowProfile, RadioButton[] X)
        {       
            // Checks the radio button for the stored byte: 8 → X[0], 4 → X[1], 2 → X[2], 1 → X[3],
            // so X needs four elements. Any other value checks nothing.
            switch (ProfileData[NowProfile][0x00])
            {
                case (0x1):
                    X[3].IsChecked = true;
                    break;
                case (0x2):
                    X[2].IsChecked = true;
                    break;
                case (0x4):
                    X[1].IsChecked = true;
                    break;
                case (0x8):
                    X[0].IsChecked = true;
                    break;
            }
        }

        public static void GetAngelSnapRate(byte[][] ProfileData, byte NowProfile, CheckBox X)
        {
            // Setting the opposite state first makes the final assignment always a change. WPF
            // raises Checked or Unchecked only on a change, so their handlers run even when the
            // box already showed the right state.
            if (ProfileData[NowProfile][0x02] >= 0x80)
            {
                if (X.IsChecked == true)
                    X.IsChecked = false;
                X.IsChecked = true;
            }
            else
            {
                if (X.IsChecked == false)
                    X.IsChecked = true;
                X.IsChecked = false;
            }
        }

        private static byte speedDatareflash(byte Value)
        {
            // Maps 1–8 to 9 − v, undoing SetLEDSpeed's inversion; for example, a stored 6 reads as
            // 3. Values outside 1–8 are returned unchanged.
            if (Value == 1)
                Value = 8;
            else if (Value == 2)
                Value = 7;
            else if (Value == 3)
                Value = 6;
            else if (Value == 4)
                Value = 5;
            else if (Value == 5)
                Value = 4;
            else if (Value == 6)
                Value = 3;
            else if (Value == 7)
                Value = 2;
            else if (Value == 8)
                Value = 1;
            return Value;
        }

        private static void GetLED(byte[][] ProfileData, byte NowProfile, ref String[] Data)
        {
            // The value Functions.GetBitData takes from 0x4A4 is matched against the effect codes
            // SetLEDMode stores below bit 7. Data layout: [1–3] combined mode, brightness, speed;
            // [4–6] block 0x30; [7–9] block 0x8F; [10–12] segmented block; [13–18] combined
            // colours; [19–36] two colour triples per block.
            byte TempData = Functions.GetBitData(ProfileData[NowProfile][0x4A4], 1, 7);
            switch (TempData)
            {
                case 0:
                    Data[1] = Language.LanguageArray[0][106];
                    break;
                case 1:
                    Data[1] = Language.LanguageArray[0][78];
                    Data[2] = ProfileData[NowProfile][0x4A5].ToString();
                    Data[13] = ProfileData[NowProfile][0x4A6].ToString();
                    Data[14] = ProfileData[NowProfile][0x4A7].ToString();
                    Data[15] = ProfileData[NowProfile][0x4A8].ToString();
                    break;
                case 4:
                    Data[1] = Language.LanguageArray[0][78];
                    Data[2] = ProfileData[NowProfile][0x4A5].ToString();
                    // Code 4 means the default colour, which is reported as "0", "174", "199" (the
                    // decimal form of 00 AE C7) instead of the bytes stored.
                    Data[13] = "0";
                    Data[14] = "174";
                    Data[15] = "199";
                    break;
                case 2:
                    Data[1] = Language.LanguageArray[0][79];
                    Data[2] = ProfileData[NowProfile][0x4B0].ToString();
                    int TempData2 = speedDatareflash(ProfileData[NowProfile][0x4A9]);
                    Data[3] = TempData2.ToString();
                    Data[16] = ProfileData[NowProfile][0x4B1].ToString();
                    Data[17] = ProfileData[NowProfile][0x4B2].ToString();
                    Data[18] = ProfileData[NowProfile][0x4B3].ToString();
                    break;
                case 3:
                    Data[1] = Language.LanguageArray[0][82];
                    Data[2] = ProfileData[NowProfile][0x4DB].ToString();
                    int TempData3 = speedDatareflash(ProfileData[NowProfile][0x4D9]);
                    Data[3] = TempData3.ToString();
                    break;
                case 6:
                    Data[1] = "Rainbow Direction Counterclockwise";
                    Data[2] = ProfileData[NowProfile][0x506].ToString();
                    int TempData5 = speedDatareflash(ProfileData[NowProfile][0x504]);
                    Data[3] = TempData5.ToString();
                    break;
                case 5:
                    Data[1] = Language.LanguageArray[0][83];
                    Data[2] = ProfileData[NowProfile][0x506].ToString();
                    int TempData4 = speedDatareflash(ProfileData[NowProfile][0x504]);
                    Data[3] = TempData4.ToString();
                    break;
                case 7:
                    Data[1] = Language.LanguageArray[0][80];
                    Data[2] = ProfileData[NowProfile][0x531].ToString();
                    int TempData6 = speedDatareflash(ProfileData[NowProfile][0x52F]);
                    Data[3] = TempData6.ToString();
                    break;
                case 8:
                    Data[1] = Language.LanguageArray[0][81];
                    Data[2] = ProfileData[NowProfile][0x531].ToString();
                    int TempData7 = speedDatareflash(ProfileData[NowProfile][0x52F]);
                    Data[3] = TempData7.ToString();
                    break;
                case 9:
                    Data[1] = Language.LanguageArray[0][85];
                    Data[2] = ProfileData[NowProfile][0x4DB].ToString();
                    int TempData8 = speedDatareflash(ProfileData[NowProfile][0x4D9]);
                    Data[3] = TempData8.ToString();
                    break;
                case 10:
                    Data[1] = Language.LanguageArray[0][86];
                    Data[2] = ProfileData[NowProfile][0x4DB].ToString();
                    int TempData9 = speedDatareflash(ProfileData[NowProfile][0x4D9]);
                    Data[3] = TempData9.ToString();
                    break;
            }
            TempData = ProfileData[NowProfile][0x30];
            switch (TempData)
            {
                case 0:
                    Data[4] = Language.LanguageArray[0][106];
                    break;
                case 1:
                    Data[4] = Language.LanguageArray[0][78];
                    Data[5] = ProfileData[NowProfile][0x31].ToString();
                    Data[19] = ProfileData[NowProfile][0x32].ToString();
                    Data[20] = ProfileData[NowProfile][0x33].ToString();
                    Data[21] = ProfileData[NowProfile][0x34].ToString();
                    break;
                case 4:
                    Data[4] = Language.LanguageArray[0][78];
                    Data[5] = ProfileData[NowProfile][0x31].ToString();
                    Data[19] = "0";
                    Data[20] = "174";
                    Data[21] = "199";
                    break;
                case 2:
                    Data[4] = Language.LanguageArray[0][79];
                    Data[5] = ProfileData[NowProfile][0x3C].ToString();
                    int TempData2 = speedDatareflash(ProfileData[NowProfile][0x35]);
                    Data[6] = TempData2.ToString();
                    // The block's fixed default bytes 00 58 38 are recognised here and reported as
                    // the default colour, so the UI shows 00 AE C7 and not the stored values.
                    if (ProfileData[NowProfile][0x3D] == 0x0 && ProfileData[NowProfile][0x3E] == 0x58 && ProfileData[NowProfile][0x3F] == 0x38)
                    {
                        Data[22] = "0";
                        Data[23] = "174";
                        Data[24] = "199";
                    }
                    else
                    {
                        Data[22] = ProfileData[NowProfile][0x3D].ToString();
                        Data[23] = ProfileData[NowProfile][0x3E].ToString();
                        Data[24] = ProfileData[NowProfile][0x3F].ToString();
                    }
                    break;
                case 3:
                    Data[4] = Language.LanguageArray[0][82];
                    Data[5] = ProfileData[NowProfile][0x67].ToString();
                    int TempData3 = speedDatareflash(ProfileData[NowProfile][0x65]);
                    Data[6] = TempData3.ToString();
                    break;
                case 9:
                    Data[4] = Language.LanguageArray[0][85];
                    Data[5] = ProfileData[NowProfile][0x67].ToString();
                    int TempData6 = speedDatareflash(ProfileData[NowProfile][0x65]);
                    Data[6] = TempData6.ToString();
                    break;
                case 10:
                    Data[4] = Language.LanguageArray[0][86];
                    Data[5] = ProfileData[NowProfile][0x67].ToString();
                    int TempData7 = speedDatareflash(ProfileData[NowProfile][0x65]);
                    Data[6] = TempData7.ToString();
                    break;
            }
            TempData = ProfileData[NowProfile][0x8F];
            switch (TempData)
            {
                case 0:
                    Data[7] = Language.LanguageArray[0][106];
                    break;
                case 1:
                    Data[7] = Language.LanguageArray[0][78];
                    Data[8] = ProfileData[NowProfile][0x90].ToString();
                    Data[25] = ProfileData[NowProfile][0x91].ToString();
                    Data[26] = ProfileData[NowProfile][0x92].ToString();
                    Data[27] = ProfileData[NowProfile][0x93].ToString();
                    break;
                case 4:
                    Data[7] = Language.LanguageArray[0][78];
                    Data[8] = ProfileData[NowProfile][0x90].ToString();
                    Data[25] = "0";
                    Data[26] = "174";
                    Data[27] = "199";
                    break;
                case 2:
                    Data[7] = Language.LanguageArray[0][79];
                    Data[8] = ProfileData[NowProfile][0x9B].ToString();
                    int TempData2 = speedDatareflash(ProfileData[NowProfile][0x94]);
                    Data[9] = TempData2.ToString();
                    // The same default-colour check as above, using this block's fixed bytes 00 30
                    // 1C.
                    if (ProfileData[NowProfile][0x9C] == 0x0 && ProfileData[NowProfile][0x9D] == 0x30 && ProfileData[NowProfile][0x9E] == 0x1C)
                    {
                        Data[28] = "0";
                        Data[29] = "174";
                        Data[30] = "199";
                    }
                    else
                    {
                        Data[28] = ProfileData[NowProfile][0x9C].ToString();
                        Data[29] = ProfileData[NowProfile][0x9D].ToString();
                        Data[30] = ProfileData[NowProfile][0x9E].ToString();
                    }
                    break;
                case 3:
                    Data[7] = Language.LanguageArray[0][82];
                    Data[8] = ProfileData[NowProfile][0xC6].ToString();
                    int TempData3 = speedDatareflash(ProfileData[NowProfile][0xC4]);
                    Data[9] = TempData3.ToString();
                    break;
                case 9:
                    Data[7] = Language.LanguageArray[0][85];
                    Data[8] = ProfileData[NowProfile][0xC6].ToString();
                    int TempData6 = speedDatareflash(ProfileData[NowProfile][0xC4]);
                    Data[9] = TempData6.ToString();
                    break;
                case 10:
                    Data[7] = Language.LanguageArray[0][86];
                    Data[8] = ProfileData[NowProfile][0xC6].ToString();
                    int TempData7 = speedDatareflash(ProfileData[NowProfile][0xC4]);
                    Data[9] = TempData7.ToString();
                    break;
            }
            // Only segment 0's effect code and fields are read, although several setters write all
            // ten segments.
            TempData = ProfileData[NowProfile][0xEE];
            switch (TempData)
            {
                case 0:
                    Data[10] = Language.LanguageArray[0][106];
                    break;
                case 1:
                    Data[10] = Language.LanguageArray[0][78];
                    Data[11] = ProfileData[NowProfile][0xEF].ToString();
                    Data[31] = ProfileData[NowProfile][0xF0].ToString();
                    Data[32] = ProfileData[NowProfile][0xF1].ToString();
                    Data[33] = ProfileData[NowProfile][0xF2].ToString();
                    break;
                case 4:
                    Data[10] = Language.LanguageArray[0][78];
                    Data[11] = ProfileData[NowProfile][0xEF].ToString();
                    Data[31] = "0";
                    Data[32] = "174";
                    Data[33] = "199";
                    break;
                case 2:
                    Data[10] = Language.LanguageArray[0][79];
                    Data[11] = ProfileData[NowProfile][0xFA].ToString();
                    int TempData2 = speedDatareflash(ProfileData[NowProfile][0xF3]);
                    Data[12] = TempData2.ToString();
                    // Segment 0's first default triple 00 18 0E is recognised as the default
                    // colour.
                    if (ProfileData[NowProfile][0xFB] == 0x0 && ProfileData[NowProfile][0xFC] == 0x18 && ProfileData[NowProfile][0xFD] == 0x0E)
                    {
                        Data[34] = "0";
                        Data[35] = "174";
                        Data[36] = "199";
                    }
                    else
                    {
                        Data[34] = ProfileData[NowProfile][0xFB].ToString();
                        Data[35] = ProfileData[NowProfile][0xFC].ToString();
                        Data[36] = ProfileData[NowProfile][0xFD].ToString();
                    }
                    break;
                case 3:
                    Data[10] = Language.LanguageArray[0][82];
                    Data[11] = ProfileData[NowProfile][0x125].ToString();
                    int TempData3 = speedDatareflash(ProfileData[NowProfile][0x123]);
                    Data[12] = TempData3.ToString();
                    break;
                case 5:
                    Data[10] = Language.LanguageArray[0][83];
                    Data[11] = ProfileData[NowProfile][0x125].ToString();
                    int TempData5 = speedDatareflash(ProfileData[NowProfile][0x123]);
                    Data[12] = TempData5.ToString();
                    break;
                case 7:
                    Data[10] = Language.LanguageArray[0][80];
                    Data[11] = ProfileData[NowProfile][0x125].ToString();
                    int TempData7 = speedDatareflash(ProfileData[NowProfile][0x123]);
                    Data[12] = TempData7.ToString();
                    break;
                case 8:
                    Data[10] = Language.LanguageArray[0][81];
                    Data[11] = ProfileData[NowProfile][0x125].ToString();
                    int TempData8 = speedDatareflash(ProfileData[NowProfile][0x123]);
                    Data[12] = TempData8.ToString();
                    break;
                case 9:
                    Data[10] = Language.LanguageArray[0][85];
                    Data[11] = ProfileData[NowProfile][0x125].ToString();
                    int TempData9 = speedDatareflash(ProfileData[NowProfile][0x123]);
                    Data[12] = TempData9.ToString();
                    break;
                case 10:
                    Data[10] = Language.LanguageArray[0][86];
                    Data[11] = ProfileData[NowProfile][0x125].ToString();
                    int TempData10 = speedDatareflash(ProfileData[NowProfile][0x123]);
                    Data[12] = TempData10.ToString();
                    break;
            }

        }
		
        public static String[] GetLEDSetting(byte[][] ProfileData, byte NowProfile)
        {
            // All 37 strings start as "" so that fields GetLED doesn't set stay empty. Element 0
            // is label 72 when bit 7 of 0x4A4 is set, otherwise the literal "unAll".
            String[] TempString = new String[37];
            for (int i = 0; TempString.Length > i; i++)
                TempString[i] = "";
			if (ProfileData[NowProfile][0x4A4] >= 128)
                TempString[0] = Language.LanguageArray[0][72];
            else
				TempString[0] = "unAll"; 
            GetLED(ProfileData, NowProfile, ref TempString);
            return TempString;
        }

        public static void CheckButtonRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            // Enables the button when any of the 50 button-entry bytes 0x650–0x681 differs from
            // the old copy. Macro slots are not compared.
            X.IsEnabled = false;
            for (int i = 0x650; 0x681 >= i; i++)
            {
                if (ProfileData[NowProfile][i] != ProfileOLDData[NowProfile][i])
                {
                    X.IsEnabled = true;
                }
            }
        }

        public static void ResetButton(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Restores only the ten five-byte entries from the defaults; macro slot contents are
            // left as they are.
            for (int i = 0x650; 0x681 >= i; i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }
        }

        public static void CheckLEDRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            // Compares 0x30–0x64F, a range that also holds the calibration bytes 0x647–0x64E, so a
            // calibration edit enables this button too.
            X.IsEnabled = false;
            for (int i = 0x30; 0x650 > i; i++)
            {
                if (ProfileData[NowProfile][i] != ProfileOLDData[NowProfile][i])
                {
                    X.IsEnabled = true;
                }
            }
        }

        public static void ResetLED(String HIDDEVICE, byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            // Restores the same range, calibration bytes included, then previews the result.
            for (int i = 0x30; 0x650 > i; i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
        }

        public static byte[] GetLEDRAWDATA(byte[][] ProfileData, byte NowProfile)
        {
            // The array is 0x650 bytes long, but only the first 0x620 hold profile bytes
            // 0x30–0x64F; the last 0x30 stay zero.
            byte[] ReturnData = new byte[0x650];
            for (int i = 0x30; 0x650 > i; i++)
            {
                ReturnData[i - 0x30] = ProfileData[NowProfile][i];
            }
            return ReturnData;
        }

        public static void SetLEDRAWDATA(String HIDDEVICE, byte[] Data, byte[][] ProfileData, byte NowProfile)
        {
            // The reverse of GetLEDRAWDATA: Data needs at least 0x620 bytes, and a preview
            // follows.
            for (int i = 0x30; 0x650 > i; i++)
            {
                ProfileData[NowProfile][i] = Data[i - 0x30];
            }
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
        }

        public static void CheckDPIRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            // 0x0F–0x2E inclusive covers the DPI enable bits, the byte 0x10, the six level values
            // and the six colour triples.
            for (int i = 0x0F; 0x2E >= i; i++)
            {
                if (ProfileData[NowProfile][i] != ProfileOLDData[NowProfile][i])
                {
                    X.IsEnabled = true;
                }
            }
        }

        public static void ResetDPI(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            for (int i = 0x0F; 0x2E >= i; i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }
        }

        public static void CheckPollingRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            // Only the polling byte 0x00 is compared.
            if (ProfileData[NowProfile][0x00] != ProfileOLDData[NowProfile][0x00])
            {
                X.IsEnabled = true;
            }
        }

        public static void ResetPolling(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            ProfileData[NowProfile][0x00] = ProfileDeafultData[NowProfile][0x00];
        }

        public static void CheckAngelSnapRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            // Only byte 0x02 is compared.
            if (ProfileData[NowProfile][0x02] != ProfileOLDData[NowProfile][0x02])
            {
                X.IsEnabled = true;
            }
        }

        public static void ResetAngelSnap(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            ProfileData[NowProfile][0x02] = ProfileDeafultData[NowProfile][0x02];
        }

        public static void CheckCalbrationRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            // The loop compares 0x648 through 0x64E (it stops before 0x64F), plus the mode byte
            // 0x07 checked below.
            for (int i = 0x648; 0x64f > i; i++)
            {
                if (ProfileData[NowProfile][i] != ProfileOLDData[NowProfile][i])
                {
                    X.IsEnabled = true;
                }
            }
            if (ProfileData[NowProfile][0x07] != ProfileOLDData[NowProfile][0x07])
            {
                X.IsEnabled = true;
            }
        }

        public static void ResetCalbration(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
                // Restores the mode byte 0x07 and 0x647–0x64E from the defaults.
                ProfileData[NowProfile][0x07] = ProfileDeafultData[NowProfile][0x07];
            for (int i = 0x647; 0x64f > i; i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }
        }

        public static void SetDPIColor(String DPI, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            // "D1Color" to "D6Color" write the triple at 0x18 + 4·(n − 1). Any other name changes
            // nothing. RGB needs three bytes.
            if (DPI == "D1Color")
            {
                ProfileData[NowProfile][0x18] = RGB[0];
                ProfileData[NowProfile][0x19] = RGB[1];
                ProfileData[NowProfile][0x1A] = RGB[2];
            }
            else if (DPI == "D2Color")
            {
                ProfileData[NowProfile][0x1C] = RGB[0];
                ProfileData[NowProfile][0x1D] = RGB[1];
                ProfileData[NowProfile][0x1E] = RGB[2];
            }
            else if (DPI == "D3Color")
            {
                ProfileData[NowProfile][0x20] = RGB[0];
                ProfileData[NowProfile][0x21] = RGB[1];
                ProfileData[NowProfile][0x22] = RGB[2];
            }
            else if (DPI == "D4Color")
            {
                ProfileData[NowProfile][0x24] = RGB[0];
                ProfileData[NowProfile][0x25] = RGB[1];
                ProfileData[NowProfile][0x26] = RGB[2];
            }
            else if (DPI == "D5Color")
            {
                ProfileData[NowProfile][0x28] = RGB[0];
                ProfileData[NowProfile][0x29] = RGB[1];
                ProfileData[NowProfile][0x2A] = RGB[2];
            }
            else if (DPI == "D6Color")
            {
                ProfileData[NowProfile][0x2C] = RGB[0];
                ProfileData[NowProfile][0x2D] = RGB[1];
                ProfileData[NowProfile][0x2E] = RGB[2];
            }
        }

        public static void GetDPIColor(byte[][] ProfileData, byte NowProfile, RadioButton[] DPI)
        {
            // Paints the six radio buttons with the colours at 0x18, 0x1C, … 0x2C, so DPI needs
            // six elements.
            DPI[0].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][0x18], ProfileData[NowProfile][0x19], ProfileData[NowProfile][0x1A]));
            DPI[1].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][0x1C], ProfileData[NowProfile][0x1D], ProfileData[NowProfile][0x1E]));
            DPI[2].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][0x20], ProfileData[NowProfile][0x21], ProfileData[NowProfile][0x22]));
            DPI[3].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][0x24], ProfileData[NowProfile][0x25], ProfileData[NowProfile][0x26]));
            DPI[4].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][0x28], ProfileData[NowProfile][0x29], ProfileData[NowProfile][0x2A]));
            DPI[5].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][0x2C], ProfileData[NowProfile][0x2D], ProfileData[NowProfile][0x2E]));
        }

        public static byte GetDPILevel(byte[][] ProfileData, byte NowProfile)
        {
            // Reads a four-bit field of 0x10 through Functions.GetBitData; SetDPIONOFF and
            // SetDPIValue fix the low four bits of the same byte.
            return Functions.GetBitData(ProfileData[NowProfile][0x10], 4, 4);
        }

        public static byte GetDPILevel(String HIDDEVICE, byte NowProfile)
        {
            byte[] DPIbuf = new byte[6];
            // Reads device address 0x100 + 0x700·NowProfile + 0x10 (profile 2 gives 0xF10), the
            // address the write workers use for offset 0x10, and returns the low four bits of the
            // reply.
            DPIbuf[0] = 0x0c; DPIbuf[1] = 0xdf; DPIbuf[2] = (byte)((0x100 + 0x700 * NowProfile + 0x10) % 256); DPIbuf[3] = (byte)((0x100 + 0x700 * NowProfile + 0x10) / 256); DPIbuf[4] = 0x00; DPIbuf[5] = 0x00;
            byte[] cResult = Functions.HIDSetFeature(DPIbuf, HIDDEVICE, HIDDEVICE, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
            return (byte)(cResult[5] & 0x0f);
        }

        public static Boolean SetLEDColor(String HIDDEVICE, String Latch, String Mode, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            // Changes colours without changing the effect, except under latch 72, which also sets
            // the effect codes. Only modes 78 and 79 have branches, any other mode only sends a
            // preview, and the method always returns false.
            if (Latch == Language.LanguageArray[0][72])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        // The combined static colour sets all block codes and 0x4A4 together;
                        // default and custom differ only in the block colour bytes. 0x4A6–0x4A8
                        // always get the raw RGB that GetLED reports for code 1.
                        ProfileData[NowProfile][0x4A4] = 0x84;
                        ProfileData[NowProfile][0x8F] = 0x4;
                        ProfileData[NowProfile][0x30] = 0x04;
                        for (int i = 0; 10 > i; i++)
                            ProfileData[NowProfile][0xEE + (i * 0x5f)] = 0x4;
                        ProfileData[NowProfile][0x32] = 0x00;
                        ProfileData[NowProfile][0x33] = 0x58;
                        ProfileData[NowProfile][0x34] = 0x38;

                        ProfileData[NowProfile][0x91] = 0x00;
                        ProfileData[NowProfile][0x92] = 0x30;
                        ProfileData[NowProfile][0x93] = 0x1C;

                        ProfileData[NowProfile][0xF0] = 0x00;
                        ProfileData[NowProfile][0xF1] = 0xae;
                        ProfileData[NowProfile][0xF2] = 0xc7;
                    }
                    else
                    {
                        ProfileData[NowProfile][0x4A4] = 0x81;
                        ProfileData[NowProfile][0x8F] = 0x1;
                        ProfileData[NowProfile][0x30] = 0x1;
                        for (int i = 0; 10 > i; i++)
                            ProfileData[NowProfile][0xEE + (i * 0x5f)] = 0x1;
                        ProfileData[NowProfile][0x32] = RGB[0];
                        ProfileData[NowProfile][0x33] = RGB[1];
                        ProfileData[NowProfile][0x34] = RGB[2];

                        ProfileData[NowProfile][0x91] = RGB[0];
                        ProfileData[NowProfile][0x92] = RGB[1];
                        ProfileData[NowProfile][0x93] = RGB[2];

                        ProfileData[NowProfile][0xF0] = RGB[0];
                        ProfileData[NowProfile][0xF1] = RGB[1];
                        ProfileData[NowProfile][0xF2] = RGB[2];
                    }
                    ProfileData[NowProfile][0x4A6] = RGB[0];
                    ProfileData[NowProfile][0x4A7] = RGB[1];
                    ProfileData[NowProfile][0x4A8] = RGB[2];
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    // Combined mode 79 sets code 2 in the 0x30 and 0x8F blocks but only in segment
                    // 0 (0xEE) of the segmented block. It also sets the flag bytes 0x4AF, 0x3B,
                    // 0x9A and all ten 0xF9 segment flags to 1.
                    ProfileData[NowProfile][0x4A4] = 0x82;
                    ProfileData[NowProfile][0x8F] = 0x2;
                    ProfileData[NowProfile][0x30] = 0x2;
                    ProfileData[NowProfile][0xEE] = 0x2;
                    
                    ProfileData[NowProfile][0x4AF] = 0x1;
                    ProfileData[NowProfile][0x3B] = 0x1;
                    ProfileData[NowProfile][0x9A] = 0x1;
                    for (int i = 0; 10 > i; i++)
                        ProfileData[NowProfile][0xF9 + (i * 0x5f)] = 0x1;
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        ProfileData[NowProfile][0x3D] = 0x00;
                        ProfileData[NowProfile][0x3E] = 0x58;
                        ProfileData[NowProfile][0x3F] = 0x38;
                        ProfileData[NowProfile][0x9C] = 0x00;
                        ProfileData[NowProfile][0x9D] = 0x30;
                        ProfileData[NowProfile][0x9E] = 0x1C;
                        ProfileData[NowProfile][0xFB] = 0x00;
                        ProfileData[NowProfile][0xFC] = 0x18;
                        ProfileData[NowProfile][0xFD] = 0x0e;
                        ProfileData[NowProfile][0xFF] = 0x00;
                        ProfileData[NowProfile][0x100] = 0x50;
                        ProfileData[NowProfile][0x101] = 0x48;
                        ProfileData[NowProfile][0x103] = 0x00;
                        ProfileData[NowProfile][0x104] = 0x18;
                        ProfileData[NowProfile][0x105] = 0x0e;
                        ProfileData[NowProfile][0x107] = 0x00;
                        ProfileData[NowProfile][0x108] = 0x0e;
                        ProfileData[NowProfile][0x109] = 0x0a;
                        ProfileData[NowProfile][0x10B] = 0x00;
                        ProfileData[NowProfile][0x10C] = 0x0e;
                        ProfileData[NowProfile][0x10D] = 0x0a;
                        ProfileData[NowProfile][0x10F] = 0x00;
                        ProfileData[NowProfile][0x110] = 0x0e;
                        ProfileData[NowProfile][0x111] = 0x0c;
                        ProfileData[NowProfile][0x113] = 0x00;
                        ProfileData[NowProfile][0x114] = 0x0e;
                        ProfileData[NowProfile][0x115] = 0x0c;
                        ProfileData[NowProfile][0x117] = 0x00;
                        ProfileData[NowProfile][0x118] = 0x18;
                        ProfileData[NowProfile][0x119] = 0x10;
                        ProfileData[NowProfile][0x11B] = 0x00;
                        ProfileData[NowProfile][0x11C] = 0x50;
                        ProfileData[NowProfile][0x11D] = 0x50;
                        ProfileData[NowProfile][0x11F] = 0x00;
                        ProfileData[NowProfile][0x120] = 0xff;
                        ProfileData[NowProfile][0x121] = 0xff;
                        ProfileData[NowProfile][0x4B1] = 0x00;
                        ProfileData[NowProfile][0x4B2] = 0xae;
                        ProfileData[NowProfile][0x4B3] = 0xc7;
                    }
                    else
                    {
                        ProfileData[NowProfile][0x3D] = RGB[0];
                        ProfileData[NowProfile][0x3E] = RGB[1];
                        ProfileData[NowProfile][0x3F] = RGB[2];
                        ProfileData[NowProfile][0x9C] = RGB[0];
                        ProfileData[NowProfile][0x9D] = RGB[1];
                        ProfileData[NowProfile][0x9E] = RGB[2];
                        for (int i = 0; 10 > i; i++)
                        {
                            ProfileData[NowProfile][0xFB + (i * 0x5f)] = RGB[0];
                            ProfileData[NowProfile][0xFC + (i * 0x5f)] = RGB[1];
                            ProfileData[NowProfile][0xFD + (i * 0x5f)] = RGB[2];
                        }
                        ProfileData[NowProfile][0x4B1] = RGB[0];
                        ProfileData[NowProfile][0x4B2] = RGB[1];
                        ProfileData[NowProfile][0x4B3] = RGB[2];
                    }
                }
            }
            else if (Mode == Language.LanguageArray[0][78])
            {
                if (Latch == Language.LanguageArray[0][73])
                {
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        ProfileData[NowProfile][0x8F] = 0x04;
                        ProfileData[NowProfile][0x91] = 0x00;
                        ProfileData[NowProfile][0x92] = 0x30;
                        ProfileData[NowProfile][0x93] = 0x1C;
                    }
                    else
                    {
                        ProfileData[NowProfile][0x8F] = 0x01;
                        ProfileData[NowProfile][0x91] = RGB[0];
                        ProfileData[NowProfile][0x92] = RGB[1];
                        ProfileData[NowProfile][0x93] = RGB[2];
                    }
                }
                else if (Latch == Language.LanguageArray[0][74])
                {
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        ProfileData[NowProfile][0x30] = 0x04;
                        ProfileData[NowProfile][0x32] = 0x00;
                        ProfileData[NowProfile][0x33] = 0x58;
                        ProfileData[NowProfile][0x34] = 0x38;
                    }
                    else
                    {
                        ProfileData[NowProfile][0x30] = 0x01;
                        ProfileData[NowProfile][0x32] = RGB[0];
                        ProfileData[NowProfile][0x33] = RGB[1];
                        ProfileData[NowProfile][0x34] = RGB[2];
                    }
                }
                else if (Latch == Language.LanguageArray[0][75])
                {
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        for (int i = 0; 10 > i; i++)
                            ProfileData[NowProfile][0xEE + (i * 0x5f)] = 0x4;
                        ProfileData[NowProfile][0xF0] = 0x00;
                        ProfileData[NowProfile][0xF1] = 0xae;
                        ProfileData[NowProfile][0xF2] = 0xc7;
                        
                    }
                    else
                    {
                        for (int i = 0; 10 > i; i++)
                            ProfileData[NowProfile][0xEE + (i * 0x5f)] = 0x1;
                        // A custom static colour is written here to all ten segments at 0xF0 +
                        // 0x5F·i, while SetLEDMode writes only segment 0.
                        for (int i = 0; 10 > i; i++)
                        {
                            ProfileData[NowProfile][0xF0 + (i * 0x5f)] = RGB[0];
                            ProfileData[NowProfile][0xF1 + (i * 0x5f)] = RGB[1];
                            ProfileData[NowProfile][0xF2 + (i * 0x5f)] = RGB[2];
                        }
                    }
                }
            }
            else if (Mode == Language.LanguageArray[0][79])
            {
                if (Latch == Language.LanguageArray[0][73])
                {
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        ProfileData[NowProfile][0x9C] = 0x00;
                        ProfileData[NowProfile][0x9D] = 0x30;
                        ProfileData[NowProfile][0x9E] = 0x1C;
                    }
                    else
                    {
                        ProfileData[NowProfile][0x9C] = RGB[0];
                        ProfileData[NowProfile][0x9D] = RGB[1];
                        ProfileData[NowProfile][0x9E] = RGB[2];
                    }
                }
                else if (Latch == Language.LanguageArray[0][74])
                {
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        ProfileData[NowProfile][0x3D] = 0x00;
                        ProfileData[NowProfile][0x3E] = 0x58;
                        ProfileData[NowProfile][0x3F] = 0x38;
                    }
                    else
                    {
                        ProfileData[NowProfile][0x3D] = RGB[0];
                        ProfileData[NowProfile][0x3E] = RGB[1];
                        ProfileData[NowProfile][0x3F] = RGB[2];
                    }
                }
                else if (Latch == Language.LanguageArray[0][75])
                {
                    if ((RGB[0] == 0x00) && (RGB[1] == 0xae) && (RGB[2] == 0xc7))
                    {
                        ProfileData[NowProfile][0xFB] = 0x00;
                        ProfileData[NowProfile][0xFC] = 0x18;
                        ProfileData[NowProfile][0xFD] = 0x0e;
                        ProfileData[NowProfile][0xFF] = 0x00;
                        ProfileData[NowProfile][0x100] = 0x50;
                        ProfileData[NowProfile][0x101] = 0x48;
                        ProfileData[NowProfile][0x103] = 0x00;
                        ProfileData[NowProfile][0x104] = 0x18;
                        ProfileData[NowProfile][0x105] = 0x0e;
                        ProfileData[NowProfile][0x107] = 0x00;
                        ProfileData[NowProfile][0x108] = 0x0e;
                        ProfileData[NowProfile][0x109] = 0x0a;
                        ProfileData[NowProfile][0x10B] = 0x00;
                        ProfileData[NowProfile][0x10C] = 0x0e;
                        ProfileData[NowProfile][0x10D] = 0x0a;
                        ProfileData[NowProfile][0x10F] = 0x00;
                        ProfileData[NowProfile][0x110] = 0x0e;
                        ProfileData[NowProfile][0x111] = 0x0c;
                        ProfileData[NowProfile][0x113] = 0x00;
                        ProfileData[NowProfile][0x114] = 0x0e;
                        ProfileData[NowProfile][0x115] = 0x0c;
                        ProfileData[NowProfile][0x117] = 0x00;
                        ProfileData[NowProfile][0x118] = 0x18;
                        ProfileData[NowProfile][0x119] = 0x10;
                        ProfileData[NowProfile][0x11B] = 0x00;
                        ProfileData[NowProfile][0x11C] = 0x50;
                        ProfileData[NowProfile][0x11D] = 0x50;
                        ProfileData[NowProfile][0x11F] = 0x00;
                        ProfileData[NowProfile][0x120] = 0xff;
                        ProfileData[NowProfile][0x121] = 0xff;
                    }
                    else
                    {
                        // A custom mode-79 colour on this path reaches only segment 0 at
                        // 0xFB–0xFD.
                        ProfileData[NowProfile][0xFB] = RGB[0];
                        ProfileData[NowProfile][0xFC] = RGB[1];
                        ProfileData[NowProfile][0xFD] = RGB[2];
                    }
                }
            }
            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return false;
        }

        public static void SetCalMan(String Data, byte[][] ProfileData, byte NowProfile)
        {
            // "H2mm" gives 0, "H3mm" 1 and "Manual" 2. Any other string stores 0xFF at 0x07.
            byte CalData = 0xff;
            if (Data == "H2mm")
                CalData = 0x0;
            else if (Data == "H3mm")
                CalData = 0x1;
            else if (Data == "Manual")
                CalData = 0x2;
            ProfileData[NowProfile][0x07] = CalData;
        }

        public static void SetCalMan(byte Data, byte[][] ProfileData, byte NowProfile)
        {
            ProfileData[NowProfile][0x07] = Data;
        }

        public static void SetCalPreset(byte Data, byte[][] ProfileData, byte NowProfile)
        {
            // 0x07 becomes 2 for any Data. Presets 0 and 1 also store the index at 0x647 and write
            // a pair twice, (0x2D, 0x23) or (0x2D, 0x25). Other values change only 0x07.
            ProfileData[NowProfile][0x07] = 0x2;
            switch (Data)
            {
                case 0:
                    ProfileData[NowProfile][0x647] = Data;
                    ProfileData[NowProfile][0x64B] = 0x2D;
                    ProfileData[NowProfile][0x64C] = 0x23;
                    ProfileData[NowProfile][0x64D] = 0x2D;
                    ProfileData[NowProfile][0x64E] = 0x23;
                    break;
                case 1:
                    ProfileData[NowProfile][0x647] = Data;
                    ProfileData[NowProfile][0x64B] = 0x2D;
                    ProfileData[NowProfile][0x64C] = 0x25;
                    ProfileData[NowProfile][0x64D] = 0x2D;
                    ProfileData[NowProfile][0x64E] = 0x25;
                    break;
            }
        }

        public static byte[] GetCalbration(byte[][] ProfileData, byte NowProfile)
        {
            // Returns the mode byte 0x07 and the preset index 0x647, which is 0xFF after manual
            // calibration.
            return new byte[2]
            {
                ProfileData[NowProfile][0x07],
                ProfileData[NowProfile][0x647]
            };
        }

        public static void SetManualCalbration(byte[][] ProfileData, byte NowProfile,byte[] Data)
        {
            // 0x647 = 0xFF tells GetCalbration callers this isn't one of the presets. Data[0] goes
            // to 0x64B and 0x64D, Data[1] to 0x64C and 0x64E, so Data needs two bytes.
            ProfileData[NowProfile][0x07] = 0x2;
            ProfileData[NowProfile][0x647] = 0xff;
            ProfileData[NowProfile][0x648] = 0xc4;
            ProfileData[NowProfile][0x649] = 0x09;
            ProfileData[NowProfile][0x64a] = 0x28;
            ProfileData[NowProfile][0x64b] = Data[0];
            ProfileData[NowProfile][0x64c] = Data[1];
            ProfileData[NowProfile][0x64d] = Data[0];
            ProfileData[NowProfile][0x64e] = Data[1];
        }


        public static void EnterCalibrationMode(String HIDDEVICE, String MOUSEDEVICE)
        {
            byte[] offledbuf = new byte[7];
            // Sends 0C C4 06 07 00 00 00. LeaveCalibrationMode sends the same command with byte 4
            // set to 1.
            offledbuf[0] = 0x0c; offledbuf[1] = 0xc4; offledbuf[2] = 0x06; offledbuf[3] = 0x07; offledbuf[4] = 0x00; offledbuf[5] = 0x00; offledbuf[6] = 0x00;
            Functions.SetFeature(offledbuf, HIDDEVICE, 2053, CommandDelay);
        }

        public static void LeaveCalibrationMode(String HIDDEVICE, String MOUSEDEVICE)
        {

            byte[] offledbuf = new byte[7];
            offledbuf[0] = 0x0c; offledbuf[1] = 0xc4; offledbuf[2] = 0x06; offledbuf[3] = 0x07; offledbuf[4] = 0x01; offledbuf[5] = 0x00; offledbuf[6] = 0x00;
            Functions.SetFeature(offledbuf, HIDDEVICE, 2053, CommandDelay);

        }

        public static void EnableLEDDemoMode(String HIDDEVICE, byte EN)
        {
            // Sends 0C C4 10 EN 00 00 00 with a fixed delay of 100. Every write worker calls it
            // with 0 before sending data.
            byte[] Data = new byte[7];
            Data[0] = 0x0c; Data[1] = 0xc4; Data[2] = 0x10; Data[3] = EN; Data[4] = 0x00; Data[5] = 0x00; Data[6] = 0x00;
            Functions.SetFeature(Data, HIDDEVICE, 2053, 100);
        }

        public static byte GetEEPROMFlag(String HIDDEVICE)
        {
            try
            {
                byte[] Data = new byte[6];
                // Reads device address 0x0012. Any exception returns 0, which looks the same as a
                // stored 0.
                Data[0] = 0x0C; Data[1] = 0xDF; Data[2] = (byte)(0x12); Data[3] = (byte)(0x00); Data[4] = 0x00; Data[5] = 0x00;
                byte[] cResult = Functions.HIDSetFeature(Data, HIDDEVICE, HIDDEVICE, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                return cResult[5];
            }
            catch
            {
                return 0;
            }
        }

        public static void SetEEPROMFlag(String HIDDEVICE, byte Flag)
        {
            byte[] Data = new byte[6];
            // Writes Flag to address 0x0012. Unlike the getter, this method lets exceptions
            // propagate.
            Data[0] = 0x0C; Data[1] = 0xDE; Data[2] = 0x12; Data[3] = 0x00; Data[4] = Flag; Data[5] = 0x00;
            Functions.SetFeature(Data, HIDDEVICE, 2053, CommandDelay);
        }

        public static byte GetSYSTEMFlag(String HIDDEVICE)
        {
            try
            {
                byte[] Data = new byte[6];
                // Same read as GetEEPROMFlag, at address 0x0014, also returning 0 on any
                // exception.
                Data[0] = 0x0C; Data[1] = 0xDF; Data[2] = (byte)(0x14); Data[3] = (byte)(0x00); Data[4] = 0x00; Data[5] = 0x00;
                byte[] cResult = Functions.HIDSetFeature(Data, HIDDEVICE, HIDDEVICE, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                return cResult[5];
            }
            catch
            {
                return 0;
            }
        }

        public static void SetSYSTEMFlag(String HIDDEVICE, byte Flag)
        {
            byte[] Data = new byte[6];
            // Writes Flag to address 0x0014; exceptions propagate.
            Data[0] = 0x0C; Data[1] = 0xDE; Data[2] = 0x14; Data[3] = 0x00; Data[4] = Flag; Data[5] = 0x00;
            Functions.SetFeature(Data, HIDDEVICE, 2053, CommandDelay);
        }

        public static byte GetProfileONOFF(String HIDDEVICE)
        {
            try
            {
                byte[] Data = new byte[6];
                // Reads address 0x0018, returning 0 on any exception.
                Data[0] = 0x0C; Data[1] = 0xDF; Data[2] = (byte)(0x18); Data[3] = (byte)(0x00); Data[4] = 0x00; Data[5] = 0x00;
                byte[] cResult = Functions.HIDSetFeature(Data, HIDDEVICE, HIDDEVICE, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                return cResult[5];
            }
            catch
            {
                return 0;
            }
        }

        public static byte SetProfileONOFF(String HIDDEVICE, byte ONOFF)
        {
            try
            {
                byte[] Data = new byte[6];
                // Writes ONOFF to address 0x0018, then calls Functions.EnableSetting. It returns
                // byte 5 of the reply, or 0 on any exception.
                Data[0] = 0x0C; Data[1] = 0xde; Data[2] = (byte)(0x18); Data[3] = (byte)(0x00); Data[4] = ONOFF; Data[5] = 0x00;
                byte[] cResult = Functions.HIDSetFeature(Data, HIDDEVICE, HIDDEVICE, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                Functions.EnableSetting(HIDDEVICE);
                return cResult[5];
            }
            catch
            {
                return 0;
            }
        }

        public static byte GetProfileNum(String HIDDEVICE)
        {
            try
            {
                byte[] profilebuf = new byte[6];
                // Reads byte 0x19 and parses the first four characters of Functions.GetBinary's
                // text as base 2. ChangeProfile and SetProfileNum write this byte as Num·0x10 +
                // profile. Any exception returns 0.
                profilebuf[0] = 0x0c; profilebuf[1] = 0xdf; profilebuf[2] = 0x19; profilebuf[3] = 0x00; profilebuf[4] = 0x00; profilebuf[5] = 0x00;
                byte[] cResult = Functions.HIDSetFeature(profilebuf, HIDDEVICE, HIDDEVICE, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
                String Temp11 = Functions.GetBinary(cResult[5]);
                return Convert.ToByte(Temp11.Substring(0, 4), 2);
            }
            catch
            {
                return 0;
            }

        }

        public static void SetProfileNum(String HIDDEVICE, byte Num, byte NowProfile)
        {
            try
            {
                byte[] profilebuf = new byte[7];
                // Writes the same value to byte 0x19 as ChangeProfile, but with a seven-byte
                // buffer through HIDSetFeature and no follow-up command. Errors are swallowed.
                // Num·0x10 + NowProfile wraps in the byte cast when Num is 16 or more.
                profilebuf[0] = 0x0c; profilebuf[1] = 0xde; profilebuf[2] = 0x19; profilebuf[3] = 0x00; profilebuf[4] = (byte)(Num * 0x10 + NowProfile); profilebuf[5] = 0x00; profilebuf[6] = 0x00;
                Functions.HIDSetFeature(profilebuf, HIDDEVICE, HIDDEVICE, 0x0805, 0x0C, 0x00, 0x0805, CommandDelay);
            }
            catch
            {
            }
        }

        public static Boolean[] GetProfileUIData(byte Data)
        {
            // Marks the first min(Data, 5) entries true: 3 gives true, true, true, false, false,
            // and 0 gives all false.
            Boolean[] TempBoll = new Boolean[5];
            if (Data > 5)
                Data = 5;
            for (int i = 0; Data > i; i++)
                TempBoll[i] = true;
            return TempBoll;
        }

        public static void SetProfileName(String ProfileName, byte[][] ProfileData, byte NowProfile)
        {
            // Stores the UTF-16LE byte length at 0x6D1 and the bytes from 0x6D2. Only 46 bytes (23
            // characters) fit before 0x700; a longer name runs into button 0's macro slot, and
            // lengths over 255 wrap in the byte cast.
            byte[] UnicodeName = System.Text.Encoding.Unicode.GetBytes(ProfileName);
            ProfileData[NowProfile][0x6d1] = (byte)UnicodeName.Length;
            for (int i = 0; UnicodeName.Length > i; i++)
                ProfileData[NowProfile][0x6d2 + i] = UnicodeName[i];
        }

        public static String[] GetProfileName(byte[][] ProfileData)
        {
            String[] TempStr = new String[5];
            for (int p = 0; ProfileMax > p; p++)
            {
                // Each name is decoded using its own stored length byte, so the array holds all
                // five names in profile order.
                byte[] UnicodeName = new byte[Convert.ToInt32(ProfileData[p][0x6d1])];
                for (int i = 0; Convert.ToInt32(ProfileData[p][0x6d1]) > i; i++)
                    UnicodeName[i] = ProfileData[p][0x6d2 + i];
                TempStr[p] = System.Text.Encoding.Unicode.GetString(UnicodeName);
            }
            return TempStr;
        }
    }
}
