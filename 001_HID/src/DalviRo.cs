/*	DalviRo Library
 *	Version				: 1.0.1.9
 *	Function			: Giveing Funciton API Interface
 */


using System;
using System.Collections;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace HID
{
    public class DalviRo
    {
        #region Const
        public const int ProfileSize = 0x1100;      //4352 byte
        public const int ProfileMax = 5;            //Max Profile

        #region 'Profile Setting Const'
        public const int ProfileCount = 5;          //5 Profiles
        #endregion

        #region  'Button  Const'
        const int MaxButton = 10;                   //Max Button
        const int MacroLehgth = 0x100;              //byte
        #endregion

        #region 'Polling Rate /Angle Rate Setting Const'
        const int PollingRate = 0;                  //Byte 0, Polling Rate
        const int AngelSnap = 2;                    //Byte 2, Angle Snap
        #endregion

        #region 'DPI Setting Const'
        const int DPIONOFF = 0x0f;                  //Byte 0x0F, DPI ON OFF
        const int DPILED1ColorR = 0x18;            //Byte 0x18, DPILED1 Color : R
        const int DPILED1ColorG = 0x19;             //Byte 0x19, DPILED1 Color : G
        const int DPILED1ColorB = 0x1a;             //Byte 0x1a, DPILED1 Color : B
        const int DPILED2ColorR = 0x1c;            //Byte 0x1c, DPILED2 Color : R
        const int DPILED2ColorG = 0x1d;             //Byte 0x1d, DPILED2 Color : G
        const int DPILED2ColorB = 0x1e;             //Byte 0x1e, DPILED2 Color : B
        const int DPILED3ColorR = 0x20;            //Byte 0x20, DPILED3 Color : R
        const int DPILED3ColorG = 0x21;             //Byte 0x21, DPILED3 Color : G
        const int DPILED3ColorB = 0x22;             //Byte 0x22, DPILED3 Color : B
        const int DPILED4ColorR = 0x24;            //Byte 0x24, DPILED4 Color : R
        const int DPILED4ColorG = 0x25;             //Byte 0x25, DPILED4 Color : G
        const int DPILED4ColorB = 0x26;             //Byte 0x26, DPILED4 Color : B
        const int DPILED5ColorR = 0x28;            //Byte 0x28, DPILED5 Color : R
        const int DPILED5ColorG = 0x29;             //Byte 0x29, DPILED5 Color : G
        const int DPILED5ColorB = 0x2A;             //Byte 0x2A, DPILED5 Color : B
        const int DPILED6ColorR = 0x2C;            //Byte 0x2C, DPILED6 Color : R
        const int DPILED6ColorG = 0x2D;             //Byte 0x2D, DPILED6 Color : G
        const int DPILED6ColorB = 0x2E;             //Byte 0x2E, DPILED6 Color : B
        const int DPILevel = 0x10;                  //Byte 0x10, DPI Level
        const int DPILevel1 = 0x11;                 //Byte 0x11, DPI Level 1
        const int DPILevel2 = 0x12;                 //Byte 0x12, DPI Level 2
        const int DPILevel3 = 0x13;                 //Byte 0x13, DPI Level 3
        const int DPILevel4 = 0x14;                 //Byte 0x14, DPI Level 4
        const int DPILevel5 = 0x15;                 //Byte 0x15, DPI Level 5
        const int DPILevel6 = 0x16;                 //Byte 0x16, DPI LEvel 6
        #endregion

        #region  'Button Setting Const'
        const int ButtonStartAddress = 0x0650;      //Byte 650,Button Start Address
        const int ButtonEndAddress = 0x0681;        //Byte 681,Button End Addrses 

        #endregion

        #region 'LED Setting Const'
        public const int LOGOLEDMethed = 0x30;
        const int LOGOLED_Static_Brightness = 0x31;
        const int LOGOLED_Static_Color = 0x32;
        const int LOGOLED_BR_Speed = 0x35;
        const int LOGOLED_BR_Brightness = 0x3c;
        const int LOGOLED_BR_Color = 0x3D;
        const int LOGOLED_SP_Speed = 0x64;
        const int LOGOLED_SP_Brightness = 0x67;
        const int LOGOLED_SP_Color = 0x68;
        public const int WHEELLEDMethed = 0x8f;
        const int WHEELLED_Static_Brightness = 0x90;
        const int WHEELLED_Static_Color = 0x91;
        const int WHEELLED_BR_Speed = 0x94;
        const int WHEELLED_BR_Brightness = 0x9b;
        const int WHEELLED_BR_Color = 0x9c;
        const int WHEELLED_SP_Speed = 0xc3;
        const int WHEELLED_SP_Brightness = 0xc6;
        const int WHEELLED_SP_Color = 0xc7;
        public const int SideLEDMethed = 0xee;
        const int SideLED_Static_Brightness = 0xef;
        const int SideLED_Static_Color = 0xf0;
        const int SideLED_BR_Speed = 0xf3;
        const int SideLED_BR_Brightness = 0xfa;
        const int SideLED_BR_Color = 0xfb;
        const int SideLED_SP_Speed = 0x122;
        const int SideLED_SP_Brightness = 0x125;
        const int SideLED_SP_Color = 0x126;
        const int SideLEDSize = 0x5f;
        public const int ALLLEDMethed = 0x04a4;
        const int ALLLED_Static_Brightness = 0x04a5;
        const int ALLLED_Static_Color = 0x04a6;
        const int ALLLED_BR_Speed = 0x04a9;
        const int ALLLED_BR_Brightness = 0x04b0;
        const int ALLLED_BR_Color = 0x04b1;
        const int ALLLED_SP_Speed = 0x04d8;
        const int ALLLED_SP_Brightness = 0x04db;
        const int ALLLED_SP_Color = 0x04dc;
        const int ALLLED_RB_Speed = 0x0503;
        const int ALLLED_RB_Brightness = 0x0506;
        const int ALLLED_RB_Color = 0x0507;
        const int ALLLED_CC_Speed = 0x052e;
        const int ALLLED_CC_Brightness = 0x0531;
        const int ALLLED_CC_Color = 0x0536;
        const int ALLLED_CC_ColorBG = 0x0532;
        const int LEDEndAddress = 0x0650;
        #endregion

        #region 'Calibration Const'
        const int LiftoffMethed = 0x07;
        const int CalPreset = 0x0647;
        const int CalTimeOutLow = 0x0648;
        const int CalTimeOutHigh = 0x0649;
        const int CalMinTuneInch = 0x064a;
        const int MinSQDefault = 0x064b;
        const int SQDefault = 0x064c;
        const int MinSQ = 0x064d;
        const int SQ = 0x064e;
        #endregion

        #region 'Name Const'
        const int ProfileNameLen = 0x06d1;
        const int ProfileNameAdd = 0x06d2;
        #endregion

        #endregion

        #region Global Variable   
        private static string HIDDEVICE;

        private static BackgroundWorker WriteData = new BackgroundWorker();
        private static BackgroundWorker WriteMacroData = new BackgroundWorker();
        private static BackgroundWorker RestoreData = new BackgroundWorker();

        private static byte[] ColorPattern = new byte[] 
        {
            0xFF,0x00,0x00,0xFF,0x80,0x00,0xFF,0xFF,0x00,0x00,
            0xFF,0x00,0x00,0x00,0xFF,0x00,0xFF,0xFF,0xFF,0x00,0xFF
        };

        public static bool mousemove = false;
        private static byte[][] WriteTemp = new byte[ProfileCount][];
        private static byte[][] WriteNOW = new byte[ProfileCount][];
        private static int WriteCount = 0;
        public static int ProgressValue = 0;

        private const int CommandDelay = 17;        //And Delay time = (17ms)
        #endregion

        public static Byte[] loadmacrofile(string[] Z, string Mode)
        {
            ArrayList a = new ArrayList();
            
            if (Mode == "singlekey")
            {
                //[Macro single key][Loop 0 times] 
                a.Add(1);
                a.Add(0);
            }
            else if (Mode == "doubleKey")
            {
                //[Macro double key][Loop 1 times]
                a.Add(8);
                a.Add(1);
            }
            else if (Mode == "longpress")
            {
                //[Macro long press][Loop 0 times.
                a.Add(4);
                a.Add(0);
            }
            // Header layout: [mode][loop][1][size low][size high][name length], followed by 40
            // name bytes. Bytes 3 and 4 are filled in once the events are known. This matches the
            // slot offsets 0x700 and 0x705 used when reading.
            a.Add(1);
            a.Add(0);
            a.Add(0);
            a.Add(0x28);
            for (int i = 0; i < 0x28; i++)
            {
                a.Add(0);
            }

            for (int i = 0; i < Z.Length; i++)
            {

                String[] sa = Z[i].Split(',');
                //Check
                if (sa.Length == 7)
                {
                    sa[1] = ",";
                    sa[2] = sa[3];
                    sa[3] = sa[4];
                    sa[4] = sa[5];
                    sa[5] = sa[6];

                }

                if (sa[3] == "Time Delay")
                {
                    a.Add(1);
                    // A delay is encoded as marker 1, then the milliseconds low byte and high
                    // byte. Example: 300 ms gives 1, 0x2C, 0x01.
                    a.Add(Convert.ToInt32(sa[1]) % 0x100);
                    a.Add(Convert.ToInt32(sa[1]) / 0x100);

                }
                else if (sa[3] == Macro.KeyDown || sa[3] == Macro.KeyUp)
                {
                    byte Send = Macro.GetKeyScanCode(sa[1], sa[3], Convert.ToInt32(sa[4]));
                    a.Add(Send);
                }

            }

            // The size covers only the event bytes: everything after the 6 header bytes and the 40
            // name bytes. Example: two delay entries (3 bytes each) give 52 - 40 - 6 = 6, stored
            // as 6 and 0.
            int Size = a.Count - 0x28 - 6;
            //[Macro Lehgth]
            a[3] = Size % 0x100;
            a[4] = Size / 0x100;
            byte[] SendData = new byte[a.Count];
            for (int i = 0; i < a.Count; i++)
            {
                SendData[i] = Convert.ToByte(a[i]);
            }

            return SendData;
        }

        internal static byte[] loadmacrofile(string Z, string Mode)
        {
            string New = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Alririo\\DalviRo\\Macro\\";
            string[] na = File.ReadAllLines(Z);
            ArrayList a = new ArrayList();
            if (Mode == "singlekey")
            {
                //[Macro single key][Loop 0 times] 
                a.Add(1);
                a.Add(0);
            }
            else if (Mode == "doubleKey")
            {
                //[Macro double key][Loop 1 times] 
                a.Add(8);
                a.Add(1);
            }
            else if (Mode == "longpress")
            {
                //[Macro long press][Loop 0 times] 
                a.Add(4);
                a.Add(0);
            }
            a.Add(1);
            a.Add(0);
            a.Add(0);
            // The macro name is the file path with ".pmac" and the macro folder removed, stored as
            // UTF-16 bytes.
            Z = Z.Replace(".pmac", "");
            Z = Z.Replace(New, "");
            byte[] sZ = Encoding.Unicode.GetBytes(Z);
            // The name field is fixed at 40 bytes. Longer names are cut to 40 bytes, 20
            // characters, and shorter ones are padded with zeros.
            if (sZ.Length > 0x28)
            {
                a.Add(0x28);
                for (int i = 0; i < 0x28; i++)
                {
                    a.Add(sZ[i]);
                }

            }
            else
            {
                a.Add(Z.Length * 2);
                for (int i = 0; i < sZ.Length; i++)
                {
                    a.Add(sZ[i]);
                }


                if (sZ.Length < 0x28)
                {
                    for (int i = 0; i < 0x28 - sZ.Length; i++)
                    {
                        a.Add(0);
                    }
                }

            }


            for (int i = 0; i < na.Length; i++)
            {

                String[] sa = na[i].Split(',');
                //Check
                if (sa.Length == 7)
                {
                    sa[1] = ",";
                    sa[2] = sa[3];
                    sa[3] = sa[4];
                    sa[4] = sa[5];
                    sa[5] = sa[6];

                }

                if (sa[3] == "Time Delay")
                {
                    a.Add(1);
                    a.Add(Convert.ToInt32(sa[1]) % 0x100);
                    a.Add(Convert.ToInt32(sa[1]) / 0x100);

                }
                else if (sa[3] == Macro.KeyDown || sa[3] == Macro.KeyUp)
                {
                    byte Send = Macro.GetKeyScanCode(sa[1], sa[3], Convert.ToInt32(sa[4]));
                    a.Add(Send);
                }

            }

            int Size = a.Count - 0x28 - 6;
            //[Macro Lehgth] 
            a[3] = Size % 0x100;
            a[4] = Size / 0x100;
            byte[] SendData = new byte[a.Count];
            for (int i = 0; i < a.Count; i++)
            {
                SendData[i] = Convert.ToByte(a[i]);
            }

            return SendData;
        }

        /// <summary>
        /// Ensures every value exists, holding at least an empty string. GetLinkProfileData calls
        /// ToString on each value, so a missing one would skip that whole profile.
        /// </summary>
        public static void CheckAllRegister()
        {

            RegistryKey keyAccess = openModelRegistry();

            for (int Profile = 0; Profile < ProfileCount; Profile++)
            {

                for (int j = 0; j < MaxButton; j++)
                {
                    string mypath = "Profile" + Profile + "Button" + j + "App";
                    if ((string)keyAccess.GetValue(mypath) == null)
                    {
                        keyAccess.SetValue(mypath, "");
                    }
                    mypath = "Profile" + Profile + "Button" + j.ToString() + "AppName";
                    if ((string)keyAccess.GetValue(mypath) == null)
                    {
                        keyAccess.SetValue(mypath, "");
                    }

                }
                for (int j = 1; j < 6; j++)
                {
                    string mypath = "Profile" + Profile.ToString() + "App" + j.ToString();
                    if ((string)keyAccess.GetValue(mypath) == null)
                    {
                        keyAccess.SetValue(mypath, "");
                    }
                    // App-link name values repeat the index twice. Example: profile 2, slot 3
                    // gives "Profile2App3App3Name".
                    if ((string)keyAccess.GetValue(mypath + "App" + j.ToString() + "Name") == null)
                    {
                        keyAccess.SetValue(mypath + "App" + j.ToString() + "Name", "");
                    }
                }
            }
        }

        public static string[] GetButtonAPP(string Profile, string Button)
        {
            try
            {
                int Butt = Convert.ToInt32(Button);
                RegistryKey keyAccess = openModelRegistry();
                string myKey = "Profile" + Profile + "Button" + Butt + "App";
                string S = (string)keyAccess.GetValue(myKey);
                myKey = "Profile" + Profile + "Button" + Butt + "AppName";
                string SN = (string)keyAccess.GetValue(myKey);
                if (S == null)
                {
                    S = "";
                }
                if (SN == null)
                {
                    SN = "";
                }

                return new string[] { S, SN };
            }
            catch (SystemException)
            {
            }

            return new string[] { "", "" };
        }

        public static string[] GetButtonAPP(byte nProfile, int nButton)
        {
            try
            {
                RegistryKey keyAccess = openModelRegistry();
                string myKey = "Profile" + nProfile.ToString() + "Button" + nButton.ToString() + "App";
                string S = (string)keyAccess.GetValue(myKey);
                string SN = (string)keyAccess.GetValue(myKey + "Name");
                if (S == null)
                {
                    S = "";
                }
                if (SN == null)
                {
                    SN = "";
                }

                return new string[] { S, SN };
            }
            catch (SystemException)
            {
            }

            return new string[] { "", "" };
        }

        public static string[] GetAPP(byte nProfile, int nButton)
        {
            try
            {
                RegistryKey keyAccess = openModelRegistry();
                string myKey = "Profile" + nProfile.ToString() + "App" + nButton.ToString();
                string S = (string)keyAccess.GetValue(myKey);
                string SN = (string)keyAccess.GetValue(myKey + "App" + nButton.ToString() + "Name");
                // Unlike GetButtonAPP, missing values come back as null here, not as empty
                // strings.
                return new string[] { S, SN };

            }
            catch (SystemException)
            {

            }
            return new string[] { "", "" };
        }

        /// <summary>
        /// Returns the 15 entries of the first profile whose app names match AppName exactly or in
        /// upper case, as three entries per slot: path, name, profile index. With ForceReturn set,
        /// profile 0's entries are always returned.
        /// </summary>
        public static string[] GetLinkProfileData(string AppName, bool ForceReturn)
        {
            RegistryKey keyAccess = openModelRegistry();
            string[] Data = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            for (int i = 0; i < ProfileCount; i++)
            {
                try
                {
                    Data[0] = keyAccess.GetValue("Profile" + i.ToString() + "App1").ToString();
                    Data[1] = keyAccess.GetValue("Profile" + i.ToString() + "App1App1Name").ToString();
                    Data[2] = i.ToString();
                    Data[3] = keyAccess.GetValue("Profile" + i.ToString() + "App2").ToString();
                    Data[4] = keyAccess.GetValue("Profile" + i.ToString() + "App2App2Name").ToString();
                    Data[5] = i.ToString();
                    Data[6] = keyAccess.GetValue("Profile" + i.ToString() + "App3").ToString();
                    Data[7] = keyAccess.GetValue("Profile" + i.ToString() + "App3App3Name").ToString();
                    Data[8] = i.ToString();
                    Data[9] = keyAccess.GetValue("Profile" + i.ToString() + "App4").ToString();
                    Data[10] = keyAccess.GetValue("Profile" + i.ToString() + "App4App4Name").ToString();
                    Data[11] = i.ToString();
                    Data[12] = keyAccess.GetValue("Profile" + i.ToString() + "App5").ToString();
                    Data[13] = keyAccess.GetValue("Profile" + i.ToString() + "App5App5Name").ToString();
                    Data[14] = i.ToString();
                    if (ForceReturn)
                    {
                        return Data;
                    }

                    if (Data[1] == AppName || Data[1] == AppName.ToUpper())
                    {
                        return Data;
                    }

                    if (Data[4] == AppName || Data[4] == AppName.ToUpper())
                    {
                        return Data;
                    }

                    if (Data[7] == AppName || Data[7] == AppName.ToUpper())
                    {
                        return Data;
                    }

                    if (Data[10] == AppName || Data[10] == AppName.ToUpper())
                    {
                        return Data;
                    }

                    if (Data[13] == AppName || Data[13] == AppName.ToUpper())
                    {
                        return Data;
                    }

                }
                catch (SystemException)
                {

                }
            }
            Data = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
            return Data;
        }

        public static void RunAPP(string FileName)
        {
            try
            {
                Process.Start(FileName);
            }
            catch (SystemException)
            {

            }
        }

        public static void RunButtonAPP(string Profile, string Button)
        {
            try
            {

                int Butt = Convert.ToInt32(Button);
                RegistryKey keyAccess = openModelRegistry();
                string myKey = "Profile" + Profile + "Button" + Butt + "App";
                Process.Start((string)keyAccess.GetValue(myKey));
            }
            catch (SystemException)
            {

            }
        }

        /// <summary>
        /// Returns [full path, file name without extension, executable name]. The executable name
        /// is filled in only when DereferenceLinks is true. Cancel or any error returns three empty
        /// strings.
        /// </summary>
        public static string[] SelectLinkFile(bool DereferenceLinks)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog OPF = new Microsoft.Win32.OpenFileDialog();
                OPF.DereferenceLinks = DereferenceLinks;
                OPF.Filter = "EXE File (*.exe)|*.exe|COM File (*.com)|*.com";
                OPF.ValidateNames = true;
                Nullable<bool> D = OPF.ShowDialog();
                bool Ok = D.Value;
                string ExeName = "";
                if (Ok)
                {
                    if (OPF.FileName != "")
                    {
                        if (DereferenceLinks)
                        {
                            // Shortcuts that point into the Windows Installer folder resolve to
                            // icon files. Known icon names are mapped back to the executable they
                            // stand for, and unknown ones leave the name empty.
                            if (Path.GetDirectoryName(OPF.FileName).Contains("Windows") && Path.GetDirectoryName(OPF.FileName).Contains("Installer"))
                            {
                                if (Path.GetFileNameWithoutExtension(OPF.FileName) == "_E0F0F46487D781D752E746")
                                {
                                    ExeName = "bushound";//外部程式: bushound.exe -> _E0F0F46487D781D752E746.exe
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "accicons")
                                {
                                    ExeName = "MSACCESS";//外部程式: MSACCESS.exe -> access.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "xlicons")
                                {
                                    ExeName = "EXCEL";//外部程式: EXCEL.exe -> excel.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "inficon")
                                {
                                    ExeName = "INFOPATH";//外部程式: INFOPATH.exe -> infopath.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "joticon")
                                {
                                    ExeName = "ONENOTE";//外部程式: ONENOTE.exe -> onenote.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "outicon")
                                {
                                    ExeName = "OUTLOOK";//外部程式: OUTLOOK.exe -> outlook.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "pptico")
                                {
                                    ExeName = "POWERPNT";//外部程式: POWERPNT.exe -> powerpnt.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "pubs")
                                {
                                    ExeName = "MSPUB";//外部程式: MSPUB.exe -> pubib.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "grvicons")
                                {
                                    ExeName = "GROOVE";//外部程式: GROOVE.exe -> groove.ico
                                }
                                else if (Path.GetFileNameWithoutExtension(OPF.FileName) == "wordicon")
                                {
                                    ExeName = "WINWORD";//外部程式: WINWORD.exe -> word.ico
                                }

                            }
                            else
                            {
                                ExeName = Path.GetFileNameWithoutExtension(OPF.FileName);
                            }
                        }
                    }
                    else
                    {
                        return new string[] { "", "", "" };
                    }


                    return new string[] { OPF.FileName, Path.GetFileNameWithoutExtension(OPF.FileName), ExeName };
                }


            }
            catch (SystemException)
            {

            }
            return new string[] { "", "", "" };

        }

        public static bool writeLinkProgramRegister(int nProfile, int nButton, string[] ProgramInfo)
        {
            RegistryKey keyAccess = openModelRegistry();
            string myKey = "Profile" + nProfile.ToString() + "App" + nButton.ToString();
            keyAccess.SetValue(myKey, ProgramInfo[0]);
            keyAccess.SetValue(myKey + "App" + nButton.ToString() + "Name", ProgramInfo[1]);
            return true;
        }

        public static bool writeButtonProgramRegister(int nProfile, int nButton, string[] ProgramInfo)
        {
            RegistryKey keyAccess = openModelRegistry();
            string myKey = "Profile" + nProfile.ToString() + "Button" + nButton.ToString();
            keyAccess.SetValue(myKey + "App", ProgramInfo[0]);
            keyAccess.SetValue(myKey + "AppName", ProgramInfo[1]);
            return true;
        }
        internal static RegistryKey openModelRegistry()
        {
            string _SubKeyName = ("PredatorCestus 300");
            // Each level is created before it is opened, so the chain of OpenSubKey calls never
            // returns null. The values live under
            // HKCU\Software\Alririo\PredatorQuarterMaster\PredatorCestus 300.
            Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Alririo");
            Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).CreateSubKey("PredatorQuarterMaster");
            Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).CreateSubKey(_SubKeyName);
            return Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).OpenSubKey(_SubKeyName, true);
        }

        private static void WriteProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressValue = e.ProgressPercentage;
        }

        private static void WriteDataProgress(object sender, DoWorkEventArgs e)
        {

            byte[] R;

            int count = 0;
            int delay = 500;
            // Spreads roughly 500 ms across the changed bytes, but never less than 17 ms per
            // report. Example: 10 changes give 50 ms each, 100 changes give 5, raised to 17.
            // WriteCount is never 0 here, because callers return early on 0.
            delay = 500 / WriteCount;
            if (delay < 17)
            {
                delay = 17;
            }

            EnableLEDDemoMode(HIDDEVICE, 0);

            #region 樣式區
            for (int i = 0; i < ProfileCount; i++)
            {

                for (int j = 0; j < 1792; j++)
                {
                    if (WriteTemp[i][j] != WriteNOW[i][j])
                    {
                        if (!mousemove)
                        {
                            count++;
                            // Settings byte j of profile i is sent to device address j + 0x100 +
                            // 0x700 * i. Example: profile 2, j = 0x10 gives 0x10 + 0x100 + 0xE00 =
                            // 0xF10, sent as low byte 0x10 and high byte 0x0F.
                            Functions.SetFeature(new byte[] { 12, 222, (byte)((j + MacroLehgth + 1792 * i) % 0x100), (byte)((j + MacroLehgth + 1792 * i) / 0x100), WriteTemp[i][j], 0x00 }, HIDDEVICE, 2053, delay);
                            ProgressValue = (count * 100) / WriteCount;
                        }
                        else
                        {
                            mousemove = false;
                            j--;
                            System.Threading.Thread.Sleep(5);
                        }
                    }
                }

                for (int j = 0x700; j < WriteTemp[i].Length; j++)
                {
                    if (WriteTemp[i][j] != WriteNOW[i][j])
                    {
                        if (!mousemove)
                        {
                            count++;
                            // Macro bytes start at buffer offset 0x700, but on the device they
                            // start at 0x3000 with 0xA00 (2560) bytes per profile. Example:
                            // profile 1, j = 0x705 gives 0x05 + 0x3000 + 0xA00 = 0x3A05.
                            Functions.SetFeature(new byte[] { 12, 222, (byte)((j - 1792 * 1 + 0x3000 + 2560 * i) % 0x100), (byte)((j - 1792 * 1 + 0x3000 + 2560 * i) / 0x100), WriteTemp[i][j], 0x00 }, HIDDEVICE, 2053, delay);
                            ProgressValue = (count * 100) / WriteCount;
                        }
                        else
                        {
                            mousemove = false;
                            j--;
                            System.Threading.Thread.Sleep(5);
                        }
                    }
                }
                
            }
            #endregion

            Functions.EnableSetting(HIDDEVICE);
        }

        public static void WriteRestoreData(string strHidDevice, byte[][] ProfilDefaulteData, byte[][] ProfileData, byte[][] ProfileOLDData)
        {
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileCount][];
            WriteNOW = new byte[ProfileCount][];

            for (int i = 0; i < ProfileCount; i++)
            {
                WriteTemp[i] = new byte[ProfileSize];
                WriteNOW[i] = new byte[ProfileSize];
                Array.Copy(ProfilDefaulteData[i], 0, WriteTemp[i], 0, ProfilDefaulteData[i].Length);
                Array.Copy(ProfileData[i], 0, WriteNOW[i], 0, ProfileData[i].Length);

                for (int j = 0; j < ProfileData[i].Length; j++)
                {
                    {
                        WriteCount++;
                    }
                }
            }

            // Every byte of every profile was counted above: 5 * 0x1100 = 21760. Subtracting 12800
            // (50 macro slots of 0x100) leaves 8960 = 5 * 1792, the number of settings bytes
            // RestoreDataProgress sends.
            WriteCount = WriteCount - (0x100 * 50);

            for (int i = 0; i < ProfileCount; i++)
            {

                for (int j = 0; j < ProfilDefaulteData[i].Length; j++)
                {
                    if (j < 1792)
                    {
                        ProfileData[i][j] = ProfilDefaulteData[i][j];
                        ProfileOLDData[i][j] = ProfilDefaulteData[i][j];
                    }

                }
            }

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

        public static byte[][] ReadAllProifleData(string strHidDevice, string strMouseDevice, ref byte NowProfile, ref byte ProfileONOFF)
        {
            byte[][] Data = new byte[ProfileCount][];
            for (int Profile = 0; Profile < ProfileCount; Profile++)
            {
                Data[Profile] = new byte[ProfileSize];
            }

            for (int Profile = 0; Profile < ProfileCount; Profile++)
            {
                for (int j = 0; j < Data[Profile].Length; j++)
                {
                    Data[Profile][j] = 255;
                }
            }

            ProfileONOFF = HID.DalviRo.GetProfileNum(strHidDevice);
            NowProfile = Functions.GetProfileNum(strHidDevice, strMouseDevice);

            int SendAddress = 0x3005;
            for (byte Profile = 0; Profile < ProfileCount; Profile++)
            {
                byte[] R = Functions.GetProfileData(strHidDevice, strMouseDevice, Profile);
                Array.Copy(R, 4, Data[Profile], 0, 1792);
                for (byte j = 0; j < MaxButton; j++)//0x0650 ~ 0x0680
                {
                    // This reads the byte at offset 5 of each button's macro slot on the device,
                    // the name length byte. Example: profile 1, button 2 gives 0x3005 + 0xA00 +
                    // 0x200 = 0x3C05.
                    R = Functions.HIDSetFeature(new byte[] { 0x0c, 0xdf, (byte)((SendAddress + 2560 * Profile + (j * 0x100)) % 0x100), (byte)((SendAddress + 2560 * Profile + (j * 0x100)) / 0x100), 0x00, 0x00 }, strHidDevice, strHidDevice, 2053, 12, 0, 2053, CommandDelay);
                    // A slot is read only when the name length is between 1 and 0x28 and the
                    // button record says type 0x06. Otherwise the slot keeps the 0xFF fill from
                    // above.
                    if (R[5] != 0 && R[5] <= 0x28)
                    {

                        if (Data[Profile][0x0650 + j * 5] == 0x06)
                        {
                            Data[Profile][0x0705 + j * 0x100] = R[5];
                            // The slot is read from its start (0x3000 base): 5 header bytes, the
                            // length byte, then as many name bytes as the length says. Example:
                            // length 8 reads 8 + 5 + 1 = 14 bytes.
                            for (int k = 0; k < (Data[Profile][0x0705 + j * 0x100] + 5 + 1); k++)
                            {
                                R = Functions.HIDSetFeature(new byte[] { 0x0c, 0xdf, (byte)((SendAddress - 5 + 2560 * Profile + (j * 0x100) + k) % 0x100), (byte)((SendAddress - 5 + 2560 * Profile + (j * 0x100) + k) / 0x100), 0x00, 0x00 }, strHidDevice, strHidDevice, 2053, 12, 0, 2053, CommandDelay);
                                Data[Profile][0x0700 + j * 0x100 + k] = R[5];
                            }
                        }
                    }
                }
            }

            return Data;
        }

        public static bool ChangeProfile(string HIDDEVICE, byte Num, byte Profile)
        {
            // Writes the profile count and the selected profile to device byte 0x19, then sends
            // command 0xC4 with a longer 150 ms wait.
            Functions.SetFeature(new byte[] { 0x0c, 0xde, 0x19, 0x00, (byte)((Num * 0x10) + Profile), 0x00 }, HIDDEVICE, 2053, CommandDelay);
            Functions.SetFeature(new byte[] { 0x0c, 0xc4, 0x00, 0x00, 0x00, 0x00 }, HIDDEVICE, 2053, 150);
            return true;
        }
        private static void RestoreDataProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressValue = e.ProgressPercentage;
        }

        private static void RestoreDataProgress(object sender, DoWorkEventArgs e)
        {
            byte[] R;

            int count = 0;
            int delay = 500;
            delay = 500 / WriteCount;
            if (delay < 17)
            {
                delay = 17;
            }
            EnableLEDDemoMode(HIDDEVICE, 0);
            for (int i = 0; i < ProfileCount; i++)
            {

                for (int j = 0; j < 1792; j++)
                {
                    if (!mousemove)
                    {
                        count = count + 1;
                        Functions.SetFeature(new byte[] { 12, 222, (byte)((j + MacroLehgth + 1792 * i) % 0x100), (byte)((j + MacroLehgth + 1792 * i) / 0x100), WriteTemp[i][j], 0x00 }, HIDDEVICE, 2053, delay);
                        ProgressValue = (count * 100) / WriteCount;
                    }
                    else
                    {
                        mousemove = false;
                        j--;
                        System.Threading.Thread.Sleep(5);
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


            byte[] R;

            int count = 0;
            int delay = 500;
            delay = 500 / WriteCount;
            if (delay < 17)
            {
                delay = 17;
            }
            EnableLEDDemoMode(HIDDEVICE, 0);
            for (int i = 0; i < ProfileCount; i++)
            {
                for (int j = 1792; j < WriteTemp[i].Length; j++)
                {
                    if (WriteTemp[i][j] != WriteNOW[i][j])
                    {
                        if (!mousemove)
                        {
                            count++;
                            Functions.SetFeature(new byte[] { 12, 222, (byte)((j - 1792 * 1 + 12288 + 2560 * i) % 0x100), (byte)((j - 1792 * 1 + 12288 + 2560 * i) / 0x100), WriteTemp[i][j], 0x00 }, HIDDEVICE, 2053, delay);
                            ProgressValue = (count * 100) / WriteCount;
                        }
                        else
                        {
                            mousemove = false;
                            j--;
                            System.Threading.Thread.Sleep(5);
                        }
                    }
                }
            }
            Functions.EnableSetting(HIDDEVICE);
        }

        private static void WriteProgressComplete(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public static bool WriteAllProifleData(string strHidDevice, string strMouseDevice, ref byte[][] ProfileData, ref byte[][] ProfileOLDData)
        {
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileCount][];
            WriteNOW = new byte[ProfileCount][];

            for (int i = 0; i < ProfileCount; i++)
            {
                WriteTemp[i] = new byte[ProfileSize];
                WriteNOW[i] = new byte[ProfileSize];
                // The worker gets its own copies, so edits made to ProfileData while the write is
                // running do not change what is sent.
                Array.Copy(ProfileData[i], 0, WriteTemp[i], 0, ProfileData[i].Length);
                Array.Copy(ProfileOLDData[i], 0, WriteNOW[i], 0, ProfileOLDData[i].Length);

                for (int j = 0; j < ProfileData[i].Length; j++)
                {
                    if (ProfileData[i][j] != ProfileOLDData[i][j])
                    {
                        // The OLD buffer is updated while changes are counted, so after this call
                        // it already holds the values being written.
                        ProfileOLDData[i][j] = ProfileData[i][j];
                        WriteCount++;
                    }

                }
            }

            if (WriteCount == 0)
            {
                ProgressValue = 100;
                return true;
            }

            WriteData = null;
            WriteData = new BackgroundWorker();
            WriteData.WorkerReportsProgress = true;
            WriteData.WorkerSupportsCancellation = true;
            WriteData.DoWork += new DoWorkEventHandler(WriteDataProgress);
            WriteData.ProgressChanged += new ProgressChangedEventHandler(WriteProgressChanged);
            WriteData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WriteProgressComplete);
            WriteData.RunWorkerAsync();

            return true;
        }

        public static bool WriteAllMacroData(string strHidDevice, string strMouseDevice, ref byte[][] ProfileData, ref byte[][] ProfileOLDData)
        {
            HIDDEVICE = strHidDevice;
            ProgressValue = 0;
            WriteCount = 0;
            WriteTemp = new byte[ProfileCount][];
            WriteNOW = new byte[ProfileCount][];

            for (int i = 0; i < ProfileCount; i++)
            {
                WriteTemp[i] = new byte[ProfileSize];
                WriteNOW[i] = new byte[ProfileSize];
                Array.Copy(ProfileData[i], 0, WriteTemp[i], 0, ProfileData[i].Length);
                Array.Copy(ProfileOLDData[i], 0, WriteNOW[i], 0, ProfileOLDData[i].Length);

                // Only the macro area from 0x700 on is compared and counted here. The settings
                // bytes are neither counted nor written.
                for (int j = 0x0700; j < ProfileData[i].Length; j++)
                {
                    if (ProfileData[i][j] != ProfileOLDData[i][j])
                    {
                        ProfileOLDData[i][j] = ProfileData[i][j];
                        WriteCount++;
                    }

                }
            }

            if (WriteCount == 0)
            {
                ProgressValue = 100;
                return true;
            }

            WriteMacroData = null;
            WriteMacroData = new BackgroundWorker();
            WriteMacroData.WorkerReportsProgress = true;
            WriteMacroData.WorkerSupportsCancellation = true;
            WriteMacroData.DoWork += new DoWorkEventHandler(WriteAllMacroDataProgress);
            WriteMacroData.ProgressChanged += new ProgressChangedEventHandler(WriteAllMacroDataProgressChanged);
            WriteMacroData.RunWorkerAsync();

            return true;
        }

        public static Byte[] ReturnRawData(ArrayList[] RawData)
        {
            // The result is a 100-byte buffer: byte 0 comes from RawData[0][1] and bytes 1 to 40
            // from the first 40 entries of RawData[3].
            byte[] Temp = new byte[0x64];

            Temp[0] = Convert.ToByte(RawData[0][1].ToString());
            for (int i = 0; i < 0x28; i++)
            {
                Temp[i + 1] = Convert.ToByte(RawData[3][i].ToString());
            }

            return Temp;
        }

        /// <summary>
        /// Builds a 5-byte button record of [type][code][extra bytes]. Type 0x01 carries the mouse
        /// button as a bit mask. Types 0x04 (mouse) and 0x05 (keyboard) carry the double-click and
        /// long-press records. Unmatched text falls back to the 0xFF disabled record.
        /// </summary>
        public static byte[] GetMouseButtonData(string S, string Mode)
        {
            if (Mode == "singlekey")
            {
                if (S == "Disable")
                {
                    return new byte[5] { 0xff, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][10])
                {
                    return new byte[5] { 0x01, 0x01, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][11])
                {
                    return new byte[5] { 0x01, 0x02, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][13])
                {
                    return new byte[5] { 0x01, 0x04, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][21])
                {
                    return new byte[5] { 0x01, 0x08, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][20])
                {
                    return new byte[5] { 0x01, 0x10, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][22])
                {
                    return new byte[5] { 0x00, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][23])
                {
                    return new byte[5] { 0x00, 0x01, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][28])
                {
                    return new byte[5] { 0x03, 0xea, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][27])
                {
                    return new byte[5] { 0x03, 0xe9, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][14])
                {
                    return new byte[5] { 0x09, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][15])
                {
                    return new byte[5] { 0x0a, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][16])
                {
                    return new byte[5] { 0x0b, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][17])
                {
                    return new byte[5] { 0x0c, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][18])
                {
                    return new byte[5] { 0x0d, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][19])
                {
                    return new byte[5] { 0x0e, 0x00, 0x00, 0x00, 0x00 };
                }
                if (S == "WEB BROWSER")
                {
                    return new byte[5] { 0x03, 0x23, 0x02, 0x00, 0x00 };
                }
                if (S == "MEDIA PLAYER")
                {
                    return new byte[5] { 0x03, 0x83, 0x01, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][31])
                {
                    return new byte[5] { 0x03, 0xcd, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][33])
                {
                    return new byte[5] { 0x03, 0xb5, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][34])
                {
                    return new byte[5] { 0x03, 0xb6, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][190])
                {
                    return new byte[5] { 0x03, 0xE2, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][32])
                {
                    return new byte[5] { 0x03, 0xB7, 0x00, 0x00, 0x00 };
                }
                if (S == Language.LanguageArray[0][26])
                {
                    return new byte[5] { 0x10, 0x08, 0x08, 0x00, 0x00 };
                }
            }
            else if (Mode == "doubleKey")
            {
                if (S == Language.LanguageArray[0][10])
                {
                    return new byte[5] { 0x04, 0x01, 0x02, 0x05, 0x05 };
                }
                if (S == Language.LanguageArray[0][11])
                {
                    return new byte[5] { 0x04, 0x02, 0x02, 0x05, 0x05 };
                }
                if (S == Language.LanguageArray[0][13])
                {
                    return new byte[5] { 0x04, 0x04, 0x02, 0x05, 0x05 };
                }
                if (S == Language.LanguageArray[0][21])
                {
                    return new byte[5] { 0x04, 0x08, 0x02, 0x05, 0x05 };

                }
                if (S == Language.LanguageArray[0][20])
                {
                    return new byte[5] { 0x04, 0x10, 0x02, 0x05, 0x05 };

                }
            }
            else if (Mode == "longpress")
            {
                if (S == Language.LanguageArray[0][10])
                {
                    return new byte[5] { 0x04, 0x01, 0x01, 0xff, 0x01 };
                }
                if (S == Language.LanguageArray[0][11])
                {
                    return new byte[5] { 0x04, 0x02, 0x01, 0xff, 0x01 };
                }
                if (S == Language.LanguageArray[0][13])
                {
                    return new byte[5] { 0x04, 0x04, 0x01, 0xff, 0x01 };
                }
                if (S == Language.LanguageArray[0][21])
                {
                    return new byte[5] { 0x04, 0x08, 0x01, 0xff, 0x01 };
                }
                if (S == Language.LanguageArray[0][20])
                {
                    return new byte[5] { 0x04, 0x10, 0x01, 0xff, 0x01 };
                }
            }

            return new byte[5] { 0xff, 0x00, 0x00, 0x00, 0x00 };
        }

        private static byte KeyCode;
        /// <summary>
        /// Type 0x02 is a single key: a modifier bit mask goes in byte 1, running from L-Ctrl 0x01
        /// to R-Win 0x80, and any other key's code goes in byte 2. ScanCode is parsed as
        /// hexadecimal.
        /// </summary>
        public static byte[] GetKeyboardData(string S, string Mode, string ScanCode)
        {
            KeyCode = Macro.GetKeyScanCode(S, Macro.KeyDown, Convert.ToInt32(ScanCode, 16));
            byte[] Send = new byte[5] { 02, 0, 0, 0, 0 };
            if (Mode == "singlekey")
            {
                Send = new byte[5] { 02, 0, 0, 0, 0 };
                if (S == "L-Ctrl")
                {
                    Send[1] = 0x01;
                    Send[2] = 0x00;
                }
                else if (S == "L-Shift")
                {
                    Send[1] = 0x02;
                    Send[2] = 0x00;
                }
                else if (S == "L-Alt")
                {
                    Send[1] = 0x04;
                    Send[2] = 0x00;
                }
                else if (S == "L-Win")
                {
                    Send[1] = 0x08;
                    Send[2] = 0x00;
                }
                else if (S == "R-Ctrl")
                {
                    Send[1] = 0x10;
                    Send[2] = 0x00;
                }
                else if (S == "R-Shift")
                {
                    Send[1] = 0x20;
                    Send[2] = 0x00;
                }
                else if (S == "R-Alt")
                {
                    Send[1] = 0x40;
                    Send[2] = 0x00;
                }
                else if (S == "R-Win")
                {
                    Send[1] = 0x80;
                    Send[2] = 0x00;
                }
                else
                {
                    Send[1] = 0x00;
                    Send[2] = KeyCode;
                }
            }
            else if (Mode == "doubleKey")
            {
                Send = new byte[5] { 0x05, KeyCode, 2, 1, 1 };
            }
            else if (Mode == "longpress")
            {
                Send = new byte[5] { 0x05, KeyCode, 0x01, 0xff, 0x01 };
            }

            return Send;
        }

        /// <summary>
        /// The button labels do not map in order: B6 maps to slot 7, B7 to 5 and B8 to 6. Any
        /// unknown label falls back to slot 0, the same slot as B1.
        /// </summary>
        public static byte GetButtonBum(string Button)
        {
            if (Button == "B1")
            {
                return 0;
            }
            else if (Button == "B2")
            {
                return 1;
            }
            else if (Button == "B3")
            {
                return 2;
            }
            else if (Button == "B4")
            {
                return 3;
            }
            else if (Button == "B5")
            {
                return 4;
            }
            else if (Button == "B6")
            {
                return 7;
            }
            else if (Button == "B7")
            {
                return 5;
            }
            else if (Button == "B8")
            {
                return 6;
            }
            else
            {
                return 0;
            }
        }

        private static string GetMouseMacroMode(int Button, byte NowProfile, byte[][] ProfileData)
        {
            return ProfileData[NowProfile][0x0700 + MacroLehgth * Button].ToString();
        }

        private static string GetMouseMacroName(int Button, byte NowProfile, byte[][] ProfileData)
        {
            // The name length is at slot offset 5 and the UTF-16 name follows it. A length byte of
            // 0xFF, left over from the read fill, would read 255 bytes.
            int Length = ProfileData[NowProfile][0x0705 + MacroLehgth * Button];
            byte[] sZ = new byte[Length];
            for (int i = 0; i < Length; i++)
            {
                sZ[i] = ProfileData[NowProfile][0x0705 + MacroLehgth * Button + 1 + i];
            }

            return Encoding.Unicode.GetString(sZ);

        }

        /// <summary>
        /// Builds 10 rows of [label, category, mode or "255", hex key code] from the 5-byte button
        /// records. Types 0x07, 0x08 and 0x11 to 0x14 leave the row empty.
        /// </summary>
        public static string[][] LoadKey(byte[][] ProfileData, byte NowProfile, int Lan)
        {
            string[][] Key;
            Key = new string[MaxButton][];
            for (int i = 0; i < Key.Length; i++)
            {
                Key[i] = new string[4] { "", "", "", "" };
                byte Button = ProfileData[NowProfile][0x0650 + 5 * i];
                byte bButtonRight = ProfileData[NowProfile][0x0651 + 5 * i];
                byte Code = ProfileData[NowProfile][0x0652 + 5 * i];

                switch (Button)
                {
                    case 0x07:
                    case 0x08:
                    case 0x11:
                    case 0x12:
                    case 0x13:
                    case 0x14:
                        break;

                    case 0x00: //Mouse Button
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        switch (bButtonRight)
                        {
                            case 0x00:
                                Key[i][0] = Language.LanguageArray[0][22];

                                break;
                            case 0x01:
                                Key[i][0] = Language.LanguageArray[0][23];
                                break;

                        }
                        Key[i][2] = "255";
                        break;

                    case 0x01: //Mouse Button
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        switch (bButtonRight)
                        {
                            case 0x01:
                                Key[i][0] = Language.LanguageArray[0][10];//Left
                                break;
                            case 0x02:
                                Key[i][0] = Language.LanguageArray[0][11];//Wheel
                                break;
                            case 0x04:
                                Key[i][0] = Language.LanguageArray[0][13];//Right
                                break;
                            case 0x08:
                                Key[i][0] = Language.LanguageArray[0][21];//B4
                                break;
                            case 0x10:
                                Key[i][0] = Language.LanguageArray[0][20];//B5
                                break;

                        }
                        Key[i][2] = "255";
                        break;

                    case 0x02: //Keyboard Button

                        Key[i][1] = Language.LanguageArray[0][0x3e];
                        string[] sab;
                        sab = new string[2];
                        sab = Macro.GetKeyData(bButtonRight);
                        Key[i][2] = "255";
                        switch (bButtonRight)
                        {
                            case 0x00:
                                sab = Macro.GetKeyData(Code);
                                Key[i][0] = sab[0];
                                Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(Code, sab[0]));
                                break;
                            case 0x01://L-
                                if (Code == 0x06)
                                {
                                    Key[i][0] = Language.ReturnToolTipMultiLan("COPY", Lan);
                                }
                                else if (Code == 0x19)
                                {
                                    Key[i][0] = Language.ReturnToolTipMultiLan("PASTE", Lan);

                                }
                                else
                                {
                                    sab = Macro.GetKeyData(0x70);
                                    Key[i][0] = sab[0];
                                    Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x70, sab[0]));
                                }
                                break;
                            case 0x02://R-
                                sab = Macro.GetKeyData(0x71);
                                Key[i][0] = sab[0];
                                Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x71, sab[0]));
                                break;
                            case 0x04://Alt
                                if (Code == 0x4a)
                                {
                                    Key[i][0] = Language.ReturnToolTipMultiLan("WEB BROWSER HOME", Lan);
                                }
                                else if (Code == 0x2b)
                                {
                                    Key[i][0] = Language.ReturnToolTipMultiLan("ALT + TAB", Lan);

                                }
                                else
                                {
                                    sab = Macro.GetKeyData(0x72);
                                    Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x72, sab[0]));
                                    Key[i][0] = sab[0];
                                }
                                break;
                            case 0x08://Shift
                                if (Code == 0x07)
                                {
                                    Key[i][0] = Language.ReturnToolTipMultiLan("SHOW DESKTOP", Lan);
                                }
                                else
                                {
                                    sab = Macro.GetKeyData(0x73);
                                    Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x73, sab[0]));
                                    Key[i][0] = sab[0];
                                }
                                break;
                            case 0x10://Win
                                sab = Macro.GetKeyData(0x74);
                                Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x74, sab[0]));
                                Key[i][0] = sab[0];
                                break;
                            case 0x20://R-
                                sab = Macro.GetKeyData(0x75);
                                Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x75, sab[0]));
                                Key[i][0] = sab[0];
                                break;
                            case 0x40://R-A
                                sab = Macro.GetKeyData(0x76);
                                Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x76, sab[0]));
                                Key[i][0] = sab[0];
                                break;
                            case 0x80://R-W
                                sab = Macro.GetKeyData(0x77);
                                Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(0x77, sab[0]));
                                Key[i][0] = sab[0];
                                break;
                        }

                        break;
                    case 0x03://HotKey Button
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        switch (Code)
                        {
                            case 0x00:
                                switch (bButtonRight)
                                {
                                    case 0xea:
                                        Key[i][0] = Language.LanguageArray[0][28];
                                        break;
                                    case 0xe9:
                                        Key[i][0] = Language.LanguageArray[0][27];
                                        break;
                                    case 0xb5:
                                        Key[i][0] = Language.LanguageArray[0][33];
                                        break;
                                    case 0xb6:
                                        Key[i][0] = Language.LanguageArray[0][34];
                                        break;
                                    case 0xb7:
                                        Key[i][0] = Language.LanguageArray[0][32];
                                        break;
                                    case 0xcd:
                                        Key[i][0] = Language.LanguageArray[0][31];
                                        break;
                                    case 0xE2:
                                        Key[i][0] = Language.LanguageArray[0][190];
                                        break;
                                }
                                break;
                            case 0x01:
                                if (bButtonRight == 0x83)
                                {
                                    Key[i][0] = Language.ReturnToolTipMultiLan("MEDIA PLAYER", Lan);
                                }
                                break;
                            case 0x02:
                                if (bButtonRight == 0x23)
                                {
                                    Key[i][0] = Language.ReturnToolTipMultiLan("WEB BROWSER", Lan);
                                }
                                break;
                        }
                        break;
                    case 0x04://Combo Button
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        switch (bButtonRight)
                        {
                            case 0x01:
                                Key[i][0] = Language.LanguageArray[0][10];//Left
                                break;
                            case 0x02:
                                Key[i][0] = Language.LanguageArray[0][11];//Wheel
                                break;
                            case 0x04:
                                Key[i][0] = Language.LanguageArray[0][13];//Right
                                break;
                            case 0x08:
                                Key[i][0] = Language.LanguageArray[0][21];//B4
                                break;
                            case 0x10:
                                Key[i][0] = Language.LanguageArray[0][20];//B5
                                break;

                        }
                        // For combo types, the third entry is the record's third byte. In
                        // GetMouseButtonData that byte is 2 for double-click and 1 for long-press.
                        Key[i][2] = Code.ToString();
                        Key[i][0] = Key[i][0] + "*";
                        break;
                    case 0x05://Combo Button
                        Key[i][1] = Language.LanguageArray[0][0x3e];
                        sab = Macro.GetKeyData(bButtonRight);
                        Key[i][0] = Language.ReturnToolTipMultiLan(sab[0], Lan);
                        Key[i][2] = Code.ToString();
                        Key[i][3] = string.Format("{0:X2}", Macro.GetScanCode(bButtonRight, sab[0]));
                        Key[i][0] = Key[i][0] + "*";
                        break;
                    case 0x06://Macros Button
                        Key[i][1] = Language.LanguageArray[0][0x42];
                        Key[i][0] = GetMouseMacroName(i, NowProfile, ProfileData);
                        Key[i][2] = GetMouseMacroMode(i, NowProfile, ProfileData);
                        break;
                    case 0x09://Precison +
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][14];
                        break;
                    case 0x0a://Precison -
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][15];
                        break;
                    case 0x0b://DPI -
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][16];
                        break;
                    case 0x0c://DPI +
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][17];
                        break;
                    case 0x0d://DPI 下一頁 (1-2-3)
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][18];
                        break;
                    case 0x0e://DPI 上一頁 (3-2-1)
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][19];
                        break;
                    case 0x0f:

                        int APPNuber = i;
                        RegistryKey keyAccess = openModelRegistry();
                        string myKey = "Profile" + NowProfile + "Button" + APPNuber + "AppName";

                        string AppName = (string)keyAccess.GetValue(myKey);
                        Key[i][1] = Language.LanguageArray[0][0x43];
                        if (AppName == null)
                        {
                            ;
                        }
                        else
                        {
                            Key[i][0] = AppName;

                        }

                        break;

                    case 0x10:
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][26];
                        break;
                    case 0x15:
                        Key[i][0] = Language.ReturnToolTipMultiLan("ON THE FLY", Lan);
                        break;
                    default:
                        Key[i][1] = Language.LanguageArray[0][0x40];
                        Key[i][0] = Language.LanguageArray[0][191];
                        break;
                }

            }




            return Key;
        }

        public static void SetMacroMethed(string Button, string Mode, string MacroFileName, byte[][] ProfileData, byte NowProfile)
        {

            byte Butt = GetButtonBum(Button);
            byte[] MSend = loadmacrofile(MacroFileName, Mode);
            for (int i = 0; i < MSend.Length; i++)
            {
                ProfileData[NowProfile][0x0700 + MacroLehgth * Butt + i] = MSend[i];
            }
        }

        public static void SetButton(string Button, string Mode, string MouseorOther, string Function, byte[][] ProfileData, byte NowProfile, string ScanCode, string MacroFileName)
        {
            byte Butt = GetButtonBum(Button);
            byte[] Send = new byte[5];
            if (MouseorOther == Language.LanguageArray[0][0x40])
            {
                Send = GetMouseButtonData(Function, Mode);
            }
            else if (MouseorOther == Language.LanguageArray[0][0x3e])
            {
                Send = GetKeyboardData(Function, Mode, ScanCode);

            }
            else if (MouseorOther == Language.LanguageArray[0][0x42])
            {
                Send[0] = 0x06;
                byte[] MSend = loadmacrofile(MacroFileName, Mode);

                for (int i = 0; i < MSend.Length; i++)
                {
                    // Byte 0 of the built macro is left out of the slot. The button record's type
                    // byte 0x06 is what marks the button as a macro.
                    if (i != 0)
                    {
                        ProfileData[NowProfile][0x0700 + MacroLehgth * Butt + i] = MSend[i];
                    }

                }

            }
            else if (MouseorOther == Language.LanguageArray[0][0x43])
            {
                Send[0] = 0x0f;
            }

            // Each button owns 5 bytes starting at 0x650. Ten buttons span 0x650 to 0x681, the
            // range that ButtonStartAddress and ButtonEndAddress bound.
            ProfileData[NowProfile][0x0650 + 5 * Butt] = Send[0];
            ProfileData[NowProfile][0x0651 + 5 * Butt] = Send[1];
            ProfileData[NowProfile][0x0652 + 5 * Butt] = Send[2];
            ProfileData[NowProfile][0x0653 + 5 * Butt] = Send[3];
            ProfileData[NowProfile][0x0654 + 5 * Butt] = Send[4];

        }

        public static void PreviewLED(string HIDDEVICE, byte NowProfile, byte[][] ProfileData)
        {
            byte[] SendData = new byte[2053];
            for (int i = 0; i < 0x68 * 15; i++)
            {
                // Copies 0x68 * 15 = 1560 bytes from offset 0x30, which covers the LED area up to
                // offset 0x647, into the report starting at byte 4.
                SendData[4 + i] = ProfileData[NowProfile][i + LOGOLEDMethed];
            }
            SendData[0] = 0x09;
            SendData[1] = 0x00;
            SendData[2] = 0x00;
            byte Checksum = 0x00;
            // Sums report bytes 4 to 1566, which includes the three bytes after the copied block.
            // The byte is then the two's complement, so the sum plus byte 3 is 0 mod 256. Example:
            // a sum of 0x37 stores 0xC9.
            for (int i = 4; i < 0x68 * 15 + 7; i++)
            {
                Checksum += SendData[i];
            }
            if (Convert.ToInt16(Checksum) != 0)
            {
                Checksum = (byte)(255 - Checksum + 1);
            }
            SendData[3] = Convert.ToByte(Checksum);

            byte[] R = new byte[17];
            Functions.SetFeature(SendData, HIDDEVICE, (uint)SendData.Length, 17);
        }

        public static bool SetLEDMode(string HIDDEVICE, string Latch, string Mode, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            if (Latch == Language.LanguageArray[0][72])
            {
                byte BOX = 0x00;
                if (Mode == Language.LanguageArray[0][106])
                {
                    ProfileData[NowProfile][0x04a4] = 0x80;
                    ProfileData[NowProfile][WHEELLEDMethed] = 0x00;
                    ProfileData[NowProfile][LOGOLEDMethed] = 0x00;
                    ProfileData[NowProfile][SideLEDMethed] = 0x00;
                }
                else if (Mode == Language.LanguageArray[0][78])
                {
                    // RGB (0, 174, 199) is used as the random-colour marker. It selects the 0x04
                    // and 0x84 mode values instead of plain static, and GetLED maps those back to
                    // this triple.
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        BOX = 0x84;
                    }
                    else
                    {
                        BOX = 0x81;
                    }
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        BOX = 0x82;

                    }
                    else
                    {
                        BOX = 0x82;
                    }
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    BOX = 0x83;
                }
                else if (Mode == "Rainbow Direction Counterclockwise")
                {
                    BOX = 0x86;
                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    BOX = 0x85;
                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    BOX = 0x87;
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    BOX = 0x88;
                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    BOX = 0x89;
                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    BOX = 0x8a;
                }

                if (Mode != Language.LanguageArray[0][106])
                {
                    SetLEDMode(HIDDEVICE, Language.LanguageArray[0][74], Mode, ProfileData, NowProfile, RGB);
                    SetLEDMode(HIDDEVICE, Language.LanguageArray[0][73], Mode, ProfileData, NowProfile, RGB);
                    SetLEDMode(HIDDEVICE, Language.LanguageArray[0][75], Mode, ProfileData, NowProfile, RGB);



                    // This must come after the three per-zone calls, because each of them clears
                    // bit 7 of this byte. Writing it last keeps the all-zones flag (0x80 and up)
                    // set.
                    ProfileData[NowProfile][0x04a4] = BOX;
                }

            }
            else
            {
                byte BOX = 0x00;
                if (Latch == Language.LanguageArray[0][73])
                {

                    if (Mode == Language.LanguageArray[0][78])
                    {
                        if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                        {
                            BOX = 0x04;
                            ProfileData[NowProfile][WHEELLED_Static_Color] = 0x00;//Radom
                            ProfileData[NowProfile][0x92] = 0x50;//Radom
                            ProfileData[NowProfile][0x93] = 0x40;//Radom

                        }
                        else
                        {
                            BOX = 0x01;
                            ProfileData[NowProfile][WHEELLED_Static_Color] = RGB[0];

                            ProfileData[NowProfile][0x92] = RGB[1];
                            ProfileData[NowProfile][0x93] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][79])
                    {
                        ProfileData[NowProfile][0x9a] = 0x01;
                        BOX = 0x02;
                        if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                        {
                            ProfileData[NowProfile][WHEELLED_BR_Color] = 0x00;//Radom
                            ProfileData[NowProfile][0x9D] = 0x50;//Radom
                            ProfileData[NowProfile][0x9E] = 0x40;//Radom

                            ProfileData[NowProfile][ALLLED_BR_Color] = 0x00;
                            ProfileData[NowProfile][0x04c2] = 0xae;
                            ProfileData[NowProfile][0x04c3] = 0xc7;
                        }
                        else
                        {
                            ProfileData[NowProfile][WHEELLED_BR_Color] = RGB[0];

                            ProfileData[NowProfile][0x9D] = RGB[1];
                            ProfileData[NowProfile][0x9E] = RGB[2];

                            ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0];
                            ProfileData[NowProfile][0x04C2] = RGB[1];
                            ProfileData[NowProfile][0x04C3] = RGB[2];

                        }

                    }
                    else if (Mode == Language.LanguageArray[0][82])
                    {
                        ProfileData[NowProfile][0x00c5] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x00c7 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x00c8 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x00c9 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][85])
                    {
                        ProfileData[NowProfile][0x00c5] = 0x07;
                        BOX = 0x09;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x00c7 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x00c8 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x00c9 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][86])
                    {
                        ProfileData[NowProfile][0x00c5] = 0x07;
                        BOX = 0x0a;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x00c7 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x00c8 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x00c9 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][83])
                    {
                        ProfileData[NowProfile][0x00c5] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x00c7 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x00c8 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x00c9 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][80])
                    {
                        ProfileData[NowProfile][0x00c5] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x00c7 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x00c8 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x00c9 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][81])
                    {
                        ProfileData[NowProfile][0x00c5] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x00c7 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x00c8 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x00c9 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    ProfileData[NowProfile][WHEELLEDMethed] = BOX;
                    // Changing one zone drops the all-zones flag (bit 7) so the zones are no
                    // longer treated as linked.
                    if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)
                    {
                        ProfileData[NowProfile][ALLLEDMethed] = (byte)(ProfileData[NowProfile][ALLLEDMethed] - 0x80);
                    }
                }
                else if (Latch == Language.LanguageArray[0][74])
                {

                    if (Mode == Language.LanguageArray[0][78])
                    {
                        if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                        {
                            BOX = 0x04;
                            ProfileData[NowProfile][LOGOLED_Static_Color] = 0x00;
                            ProfileData[NowProfile][0x33] = 0x48;
                            ProfileData[NowProfile][0x34] = 0x38;
                        }
                        else
                        {
                            BOX = 0x01;
                            ProfileData[NowProfile][LOGOLED_Static_Color] = RGB[0];

                            ProfileData[NowProfile][0x33] = RGB[1];
                            ProfileData[NowProfile][0x34] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][79])
                    {
                        ProfileData[NowProfile][0x3b] = 0x01;
                        BOX = 0x02;

                        if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                        {
                            ProfileData[NowProfile][LOGOLED_BR_Color] = 0x00;//Radom
                            ProfileData[NowProfile][0x3E] = 0x48;//Radom
                            ProfileData[NowProfile][0x3F] = 0x38;//Radom

                            ProfileData[NowProfile][ALLLED_BR_Color] = 0x00;
                            ProfileData[NowProfile][0x04C2] = 0xae;
                            ProfileData[NowProfile][0x04C3] = 0xc7;

                        }
                        else
                        {
                            ProfileData[NowProfile][LOGOLED_BR_Color] = RGB[0];
                            ProfileData[NowProfile][0x3E] = RGB[1];
                            ProfileData[NowProfile][0x3F] = RGB[2];

                            ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0];
                            ProfileData[NowProfile][0x04C2] = RGB[1];
                            ProfileData[NowProfile][0x04C3] = RGB[2];


                        }
                    }
                    else if (Mode == Language.LanguageArray[0][82])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x0068 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x0069 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x006a + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][85])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        BOX = 0x09;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x0068 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x0069 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x006a + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][86])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        BOX = 0x0a;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x0068 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x0069 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x006a + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][83])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x0068 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x0069 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x006a + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][80])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x0068 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x0069 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x006a + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][81])
                    {
                        ProfileData[NowProfile][0x66] = 0x07;
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][0x0068 + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x0069 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x006a + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    ProfileData[NowProfile][LOGOLEDMethed] = BOX;
                    if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)
                    {
                        ProfileData[NowProfile][ALLLEDMethed] = (byte)(ProfileData[NowProfile][ALLLEDMethed] - 0x80);
                    }

                }
                else if (Latch == Language.LanguageArray[0][75])
                {
                    if (Mode == Language.LanguageArray[0][78])
                    {
                        if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                        {
                            BOX = 0x04;
                            ProfileData[NowProfile][SideLED_Static_Color] = 0x00;//Radom
                            ProfileData[NowProfile][0xf1] = 0xae;//Radom
                            ProfileData[NowProfile][0xf2] = 0xc7;//Radom
                        }
                        else
                        {
                            BOX = 0x1;

                            ProfileData[NowProfile][SideLED_Static_Color] = RGB[0];
                            ProfileData[NowProfile][0xF1] = RGB[1];
                            ProfileData[NowProfile][0xF2] = RGB[2];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][79])
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize + 0x0b] = 0x01;
                        }
                        BOX = 0x02;
                        if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                        {
                            ProfileData[NowProfile][SideLED_BR_Color] = 0x00;//Radom
                            ProfileData[NowProfile][0xFC] = 0x18;//Radom
                            ProfileData[NowProfile][0xFD] = 0x0e;//Radom

                            ProfileData[NowProfile][0x15a] = 0x00;
                            ProfileData[NowProfile][0x15b] = 0x50;
                            ProfileData[NowProfile][0x15c] = 0x48;

                            ProfileData[NowProfile][0x1b9] = 0x00;
                            ProfileData[NowProfile][0x1ba] = 0x18;
                            ProfileData[NowProfile][0x1bb] = 0x0e;

                            ProfileData[NowProfile][0x218] = 0x00;
                            ProfileData[NowProfile][0x219] = 0x0e;
                            ProfileData[NowProfile][0x21a] = 0x0a;

                            ProfileData[NowProfile][0x277] = 0x00;
                            ProfileData[NowProfile][0x278] = 0x0e;
                            ProfileData[NowProfile][0x279] = 0x0a;

                            ProfileData[NowProfile][0x2d6] = 0x00;
                            ProfileData[NowProfile][0x2d7] = 0x0e;
                            ProfileData[NowProfile][0x2d8] = 0x0c;

                            ProfileData[NowProfile][0x335] = 0x00;
                            ProfileData[NowProfile][0x336] = 0x0e;
                            ProfileData[NowProfile][0x337] = 0x0c;

                            ProfileData[NowProfile][0x394] = 0x00;
                            ProfileData[NowProfile][0x395] = 0x18;
                            ProfileData[NowProfile][0x396] = 0x10;

                            ProfileData[NowProfile][0x3f3] = 0x00;
                            ProfileData[NowProfile][0x3f4] = 0x50;
                            ProfileData[NowProfile][0x3f5] = 0x50;

                            ProfileData[NowProfile][0x452] = 0x00;
                            ProfileData[NowProfile][0x453] = 0xff;
                            ProfileData[NowProfile][0x454] = 0xff;

                            ProfileData[NowProfile][ALLLED_BR_Color] = 0x00;
                            ProfileData[NowProfile][0x04c2] = 0xae;
                            ProfileData[NowProfile][0x04c3] = 0xc7;

                        }
                        else
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                ProfileData[NowProfile][SideLED_BR_Color + i * SideLEDSize] = RGB[0];
                                ProfileData[NowProfile][0xFC + i * SideLEDSize] = RGB[1];
                                ProfileData[NowProfile][0xFD + i * SideLEDSize] = RGB[2];
                            }

                            ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0];
                            ProfileData[NowProfile][0x04C2] = RGB[1];
                            ProfileData[NowProfile][0x04C3] = RGB[2];


                        }
                    }
                    else if (Mode == Language.LanguageArray[0][82])
                    {
                        BOX = 0x03;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                ProfileData[NowProfile][0x0124 + j * SideLEDSize] = 0x07;
                                ProfileData[NowProfile][SideLED_SP_Color + i * 4 + j * SideLEDSize] = ColorPattern[i * 3];
                                ProfileData[NowProfile][0x127 + i * 4 + j * SideLEDSize] = ColorPattern[1 + i * 3];
                                ProfileData[NowProfile][0x128 + i * 4 + j * SideLEDSize] = ColorPattern[2 + i * 3];
                            }
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][85])
                    {
                        BOX = 0x09;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                ProfileData[NowProfile][0x0124 + j * SideLEDSize] = 0x07;
                                ProfileData[NowProfile][SideLED_SP_Color + i * 4 + j * SideLEDSize] = ColorPattern[i * 3];
                                ProfileData[NowProfile][0x127 + i * 4 + j * SideLEDSize] = ColorPattern[1 + i * 3];
                                ProfileData[NowProfile][0x128 + i * 4 + j * SideLEDSize] = ColorPattern[2 + i * 3];
                            }
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][86])
                    {
                        BOX = 0x0a;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                ProfileData[NowProfile][0x0124 + j * SideLEDSize] = 0x07;
                                ProfileData[NowProfile][SideLED_SP_Color + i * 4 + j * SideLEDSize] = ColorPattern[i * 3];
                                ProfileData[NowProfile][0x127 + i * 4 + j * SideLEDSize] = ColorPattern[1 + i * 3];
                                ProfileData[NowProfile][0x128 + i * 4 + j * SideLEDSize] = ColorPattern[2 + i * 3];
                            }
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][83])
                    {
                        ProfileData[NowProfile][0x0124] = 0x07;
                        BOX = 0x05;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Color + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x127 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x128 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][80])
                    {
                        ProfileData[NowProfile][0x0124] = 0x07;
                        BOX = 0x07;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Color + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x127 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x128 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }
                    else if (Mode == Language.LanguageArray[0][81])
                    {
                        ProfileData[NowProfile][0x0124] = 0x07;
                        BOX = 0x08;
                        for (int i = 0; i < ((ColorPattern.Length) / 3); i++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Color + i * 4] = ColorPattern[i * 3];
                            ProfileData[NowProfile][0x127 + i * 4] = ColorPattern[1 + i * 3];
                            ProfileData[NowProfile][0x128 + i * 4] = ColorPattern[2 + i * 3];
                        }
                    }

                    // The side strip is 10 records of 0x5F bytes from 0xEE. 0xEE + 10 * 0x5F =
                    // 0x4A4, which is where ALLLEDMethed starts.
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLEDMethed + SideLEDSize * i] = BOX;
                    }

                    if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)
                    {
                        ProfileData[NowProfile][ALLLEDMethed] = (byte)(ProfileData[NowProfile][ALLLEDMethed] - 0x80);
                    }
                }

            }



            PreviewLED(HIDDEVICE, NowProfile, ProfileData);

            return false;

        }

        public static bool SetLEDBrightness(string HIDDEVICE, string Latch, string Mode, byte Value, byte[][] ProfileData, byte NowProfile)
        {
            if (Latch == Language.LanguageArray[0][72])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][0x04a5] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][0x04b0] = Value;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    ProfileData[NowProfile][0x04db] = Value;
                }
                else if (Mode == "Rainbow Direction Counterclockwise")
                {
                    ProfileData[NowProfile][0x0506] = Value;
                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    ProfileData[NowProfile][0x0506] = Value;
                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    ProfileData[NowProfile][0x0531] = Value;
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    ProfileData[NowProfile][0x0531] = Value;
                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    ProfileData[NowProfile][0x04db] = Value;
                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    ProfileData[NowProfile][0x04db] = Value;
                }

                SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][74], Mode, Value, ProfileData, NowProfile);
                SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][73], Mode, Value, ProfileData, NowProfile);
                SetLEDBrightness(HIDDEVICE, Language.LanguageArray[0][75], Mode, Value, ProfileData, NowProfile);



            }
            else if (Latch == Language.LanguageArray[0][73])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][WHEELLED_Static_Brightness] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][WHEELLED_BR_Brightness] = Value;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][WHEELLED_SP_Brightness + i * 4] = Value;
                    }
                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][WHEELLED_SP_Brightness + i * 4] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][WHEELLED_SP_Brightness + i * 4] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][WHEELLED_SP_Brightness + i * 4] = Value;
                    }
                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][WHEELLED_SP_Brightness + i * 4] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][WHEELLED_SP_Brightness + i * 4] = Value;
                    }
                }



            }
            else if (Latch == Language.LanguageArray[0][74])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][LOGOLED_Static_Brightness] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][LOGOLED_BR_Brightness] = Value;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][LOGOLED_SP_Brightness + i * 4] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][LOGOLED_SP_Brightness + i * 4] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][LOGOLED_SP_Brightness + i * 4] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][LOGOLED_SP_Brightness + i * 4] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][LOGOLED_SP_Brightness + i * 4] = Value;
                    }
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][LOGOLED_SP_Brightness + i * 4] = Value;
                    }

                }



            }
            else if (Latch == Language.LanguageArray[0][75])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    ProfileData[NowProfile][SideLED_Static_Brightness] = Value;
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_BR_Brightness + i * 0x5f] = Value;
                    }

                }
                else if (Mode == Language.LanguageArray[0][82])
                {

                    for (int i = 0; i < 10; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Brightness + i * 0x5f + j * 4] = Value;
                        }
                    }
                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Brightness + i * 0x5f + j * 4] = Value;
                        }
                    }

                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Brightness + i * 0x5f + j * 4] = Value;
                        }
                    }

                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Brightness + i * 0x5f + j * 4] = Value;
                        }
                    }
                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Brightness + i * 0x5f + j * 4] = Value;
                        }

                    }
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLED_SP_Brightness + i * 0x5f + j * 4] = Value;
                        }

                    }
                }
            }

            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
            return true;

        }

        public static bool SetLEDSpeed(string HIDDEVICE, string Latch, string Mode, byte Value, byte[][] ProfileData, byte NowProfile)
        {
            // The UI speed is reversed for the device: 1 becomes 8 and 8 becomes 1. Example: 3
            // becomes 6. Values outside 1 to 8 leave Speed at 0.
            byte Speed = 0;
            switch (Value)
            {
                case 1:
                    Speed = 8;
                    break;
                case 2:
                    Speed = 7;
                    break;
                case 3:
                    Speed = 6;
                    break;
                case 4:
                    Speed = 5;
                    break;
                case 5:
                    Speed = 4;
                    break;
                case 6:
                    Speed = 3;
                    break;
                case 7:
                    Speed = 2;
                    break;
                case 8:
                    Speed = 1;
                    break;


            }
            if (Latch == Language.LanguageArray[0][72])
            {
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][0x04a9] = Speed;
                    ProfileData[NowProfile][0x04aa] = 0x00;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    ProfileData[NowProfile][0x04d8] = 0x00;
                    ProfileData[NowProfile][0x04d9] = Speed;
                }
                else if (Mode == "Rainbow Direction Counterclockwise")
                {
                    ProfileData[NowProfile][0x0503] = 0x00;
                    ProfileData[NowProfile][0x0504] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    ProfileData[NowProfile][0x0503] = 0x00;
                    ProfileData[NowProfile][0x0504] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    ProfileData[NowProfile][0x52e] = 0x00;
                    ProfileData[NowProfile][0x052f] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    ProfileData[NowProfile][0x52e] = 0x00;
                    ProfileData[NowProfile][0x052f] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    ProfileData[NowProfile][0x04d8] = 0x00;
                    ProfileData[NowProfile][0x04d9] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    ProfileData[NowProfile][0x04d8] = 0x00;
                    ProfileData[NowProfile][0x04d9] = Speed;
                }

                SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][74], Mode, Value, ProfileData, NowProfile);
                SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][73], Mode, Value, ProfileData, NowProfile);
                SetLEDSpeed(HIDDEVICE, Language.LanguageArray[0][75], Mode, Value, ProfileData, NowProfile);


            }
            else if (Latch == Language.LanguageArray[0][73])
            {
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][WHEELLED_BR_Speed] = Speed;
                    ProfileData[NowProfile][0x95] = 0x00;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    ProfileData[NowProfile][WHEELLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0xc4] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    ProfileData[NowProfile][WHEELLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0xc4] = Speed;

                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    ProfileData[NowProfile][WHEELLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0xc4] = Speed;

                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    ProfileData[NowProfile][WHEELLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0xc4] = Speed;

                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    ProfileData[NowProfile][WHEELLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0xc4] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    ProfileData[NowProfile][WHEELLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0xc4] = Speed;

                }


            }
            else if (Latch == Language.LanguageArray[0][74])
            {
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][LOGOLED_BR_Speed] = Speed;
                    ProfileData[NowProfile][0x36] = 0x00;
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0x65] = Speed;

                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0x65] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0x65] = Speed;

                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0x65] = Speed;

                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0x65] = Speed;
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    ProfileData[NowProfile][LOGOLED_SP_Speed] = 0x00;
                    ProfileData[NowProfile][0x65] = Speed;
                }



            }
            else if (Latch == Language.LanguageArray[0][75])
            {
                if (Mode == Language.LanguageArray[0][78])
                {

                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_BR_Speed + i * 0x5f] = Speed;
                        ProfileData[NowProfile][0xf4 + i * 0x5f] = 0x00;
                    }
                }
                else if (Mode == Language.LanguageArray[0][82])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_SP_Speed + i * 0x5f] = 0x00;
                        ProfileData[NowProfile][0x123 + i * 0x5f] = Speed;
                    }
                }
                else if (Mode == Language.LanguageArray[0][85])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_SP_Speed + i * 0x5f] = 0x00;
                        ProfileData[NowProfile][0x123 + i * 0x5f] = Speed;
                    }

                }
                else if (Mode == Language.LanguageArray[0][86])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_SP_Speed + i * 0x5f] = 0x00;
                        ProfileData[NowProfile][0x123 + i * 0x5f] = Speed;
                    }

                }
                else if (Mode == Language.LanguageArray[0][83])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_SP_Speed + i * 0x5f] = 0x00;
                        ProfileData[NowProfile][0x123 + i * 0x5f] = Speed;
                    }
                }
                else if (Mode == Language.LanguageArray[0][80])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_SP_Speed + i * 0x5f] = 0x00;
                        ProfileData[NowProfile][0x123 + i * 0x5f] = Speed;
                    }
                }
                else if (Mode == Language.LanguageArray[0][81])
                {
                    for (int i = 0; i < 10; i++)
                    {
                        ProfileData[NowProfile][SideLED_SP_Speed + i * 0x5f] = 0x00;
                        ProfileData[NowProfile][0x123 + i * 0x5f] = Speed;
                    }
                }
            }

            PreviewLED(HIDDEVICE, NowProfile, ProfileData);

            return true;

        }

        public static bool SetPollingRate(string Hz, byte[][] ProfileData, byte NowProfile)
        {
            // The polling byte is a divisor of 1000 Hz: 8 gives 125, 4 gives 250, 2 gives 500 and
            // 1 gives 1000. Any other text changes nothing and returns false.
            if (Hz == "Hz125")
            {
                ProfileData[NowProfile][0x0000] = 0x08;
                return true;
            }
            if (Hz == "Hz250")
            {
                ProfileData[NowProfile][0x0000] = 0x04;
                return true;
            }
            if (Hz == "Hz500")
            {
                ProfileData[NowProfile][0x0000] = 0x02;
                return true;
            }
            if (Hz == "Hz1000")
            {
                ProfileData[NowProfile][0x0000] = 0x01;
                return true;
            }

            return false;
        }

        public static bool SetAngelSnap(bool Enable, byte[][] ProfileData, byte NowProfile)
        {
            if (Enable)
            {
                // Snapping on is stored as 0x84. GetAngelSnapRate tests only for 0x80 or more.
                ProfileData[NowProfile][0x0002] = 0x84;
                return true;
            }
            else
            {
                ProfileData[NowProfile][0x0002] = 0x00;
                return true;
            }

        }

        public static bool SetDPIONOFF(byte Level, bool ONOFF, byte[][] ProfileData, byte NowProfile)
        {
            // Every DPI change forces bits 0 to 3 of byte 0x10 to the pattern 0, 1, 0, 1 before
            // the level is changed.
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 0, "0");
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 1, "1");
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 2, "0");
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 3, "1");
            switch (Level)
            {
                case 0://DPI 1
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 7, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 7, "0");
                    }
                    return true;
                case 1://DPI 2
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 6, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 6, "0");
                    }
                    return true;
                case 2://DPI 3
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 5, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 5, "0");
                    }
                    return true;
                case 3://DPI 4
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 4, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 4, "0");
                    }
                    return true;
                case 4://DPI 5
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 3, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 3, "0");
                    }
                    return true;
                case 5://DPI 6
                    if (ONOFF)
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 2, "1");
                    }
                    else
                    {
                        ProfileData[NowProfile][0x000f] = HID.Functions.SetBitData(ProfileData[NowProfile][0x000f], 2, "0");
                    }
                    return true;
                default:
                    return false;
            }
        }

        public static bool SetDPIValue(byte Level, byte Value, byte[][] ProfileData, byte NowProfile)
        {
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 0, "0");
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 1, "1");
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 2, "0");
            ProfileData[NowProfile][0x0010] = HID.Functions.SetBitData(ProfileData[NowProfile][0x0010], 3, "1");
            switch (Level)
            {
                case 0://DPI 1
                    ProfileData[NowProfile][0x0011] = Value;
                    return true;
                case 1://DPI 2
                    ProfileData[NowProfile][0x0012] = Value;
                    return true;
                case 2://DPI 3
                    ProfileData[NowProfile][0x0013] = Value;
                    return true;
                case 3://DPI 4
                    ProfileData[NowProfile][0x0014] = Value;
                    return true;
                case 4://DPI 5
                    ProfileData[NowProfile][0x0015] = Value;
                    return true;
                case 5://DPI 6
                    ProfileData[NowProfile][0x0016] = Value;
                    return true;
                default:
                    return false;
            }
        }

        public static void GetDPICon(Label X, int Value)
        {
            // Each DPI step is 100. Example: 16 is shown as "1,600".
            X.Content = string.Format("{0:0,0}", Value * 100);
        }

        public static Byte[] GetDPIValue(byte DPILevel, byte[][] ProfileData, byte NowProfile)
        {
            return new byte[6]{
            ProfileData[NowProfile][0x0011],
            ProfileData[NowProfile][0x0012],
            ProfileData[NowProfile][0x0013],
            ProfileData[NowProfile][0x0014],
            ProfileData[NowProfile][0x0015],
            ProfileData[NowProfile][0x0016]
            };
        }

        public static Boolean[] GetDPIONOFF(byte[][] ProfileData, byte NowProfile)
        {
            string R = Convert.ToString(ProfileData[NowProfile][0x000F], 2);
            int j = 0;
            // Pads the binary string to 8 characters, so index 7 is bit 0. ONOFF[0] therefore
            // comes from the lowest bit and ONOFF[5] from bit 5.
            while (R.Length < 8)
            {
                R = "0" + R;
                j++;
            }

            Boolean[] ONOFF = new Boolean[6];
            if (R.Substring(7, 1) == "1")
            {
                ONOFF[0] = true;
            }
            else
            {
                ONOFF[0] = false;
            }

            if (R.Substring(6, 1) == "1")
            {
                ONOFF[1] = true;
            }
            else
            {
                ONOFF[1] = false;
            }

            if (R.Substring(5, 1) == "1")
            {
                ONOFF[2] = true;
            }
            else
            {
                ONOFF[2] = false;
            }

            if (R.Substring(4, 1) == "1")
            {
                ONOFF[3] = true;
            }
            else
            {
                ONOFF[3] = false;
            }

            if (R.Substring(3, 1) == "1")
            {
                ONOFF[4] = true;
            }
            else
            {
                ONOFF[4] = false;
            }

            if (R.Substring(2, 1) == "1")
            {
                ONOFF[5] = true;
            }
            else
            {
                ONOFF[5] = false;
            }

            return ONOFF;
        }

        public static void GetPollingRate(byte[][] ProfileData, byte NowProfile, RadioButton[] X)
        {
            switch (ProfileData[NowProfile][0x00])
            {
                case 1:
                    X[3].IsChecked = true;
                    break;
                case 2:
                    X[2].IsChecked = true;
                    break;
                case 4:
                    X[1].IsChecked = true;
                    break;
                case 8:
                    X[0].IsChecked = true;
                    break;
            }
        }

        public static void GetAngelSnapRate(byte[][] ProfileData, byte NowProfile, CheckBox X)
        {
            if (ProfileData[NowProfile][0x02] >= 0x80)
            {
                // The box is flipped first because setting IsChecked to its current value raises
                // no Checked or Unchecked event. The flip makes the handlers run every time.
                if (X.IsChecked == true)
                {
                    X.IsChecked = false;
                }
                X.IsChecked = true;
            }
            else
            {
                if (X.IsChecked == false)
                {
                    X.IsChecked = true;
                }
                X.IsChecked = false;
            }
        }



        /// <summary>
        /// This is the same 1-to-8 reversal as in SetLEDSpeed, so it also turns stored values back
        /// into UI values. Values outside 1 to 8 pass through unchanged.
        /// </summary>
        private static byte speedDatareflash(byte Value)
        {
            switch (Value)
            {
                case 1:
                    Value = 8;
                    break;
                case 2:
                    Value = 7;
                    break;
                case 3:
                    Value = 6;
                    break;
                case 4:
                    Value = 5;
                    break;
                case 5:
                    Value = 4;
                    break;
                case 6:
                    Value = 3;
                    break;
                case 7:
                    Value = 2;
                    break;
                case 8:
                    Value = 1;
                    break;
            }

            return Value;
        }
        private static void GetLED(byte[][] ProfileData, byte NowProfile, ref string[] Data)
        {
            byte GetData;
            GetData = HID.Functions.GetBitData(ProfileData[NowProfile][ALLLEDMethed], 1, 7);

            switch (GetData)//RAW0
            {
                case 0x00:
                    Data[1] = Language.LanguageArray[0][106];
                    //LED ALL Off
                    break;
                case 0x01:
                    Data[1] = Language.LanguageArray[0][78];
                    Data[2] = ProfileData[NowProfile][ALLLED_Static_Brightness].ToString();

                    Data[13] = ProfileData[NowProfile][ALLLED_Static_Color].ToString();
                    Data[14] = ProfileData[NowProfile][0x04a7].ToString();
                    Data[15] = ProfileData[NowProfile][0x04a8].ToString();
                    break;
                case 0x04:
                    Data[1] = Language.LanguageArray[0][78];
                    Data[2] = ProfileData[NowProfile][ALLLED_Static_Brightness].ToString();
                    Data[13] = "0";
                    Data[14] = "174";
                    Data[15] = "199";
                    //LED ALL Setting
                    break;
                case 0x02:
                    Data[1] = Language.LanguageArray[0][79];
                    Data[2] = ProfileData[NowProfile][ALLLED_BR_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][ALLLED_BR_Speed]).ToString();
                    Data[16] = ProfileData[NowProfile][ALLLED_BR_Color].ToString();
                    Data[17] = ProfileData[NowProfile][0x04c2].ToString();
                    Data[18] = ProfileData[NowProfile][0x04c3].ToString();
                    break;
                case 0x03:
                    Data[1] = Language.LanguageArray[0][82];
                    Data[2] = ProfileData[NowProfile][ALLLED_SP_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][0x04d9]).ToString();
                    break;
                case 0x06:
                    Data[1] = "Rainbow Direction Counterclockwise";
                    Data[2] = ProfileData[NowProfile][ALLLED_RB_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][0x0504]).ToString();
                    break;
                case 0x05:
                    Data[1] = Language.LanguageArray[0][83];
                    Data[2] = ProfileData[NowProfile][ALLLED_RB_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][0x0504]).ToString();
                    break;
                case 0x07:
                    Data[1] = Language.LanguageArray[0][80];
                    Data[2] = ProfileData[NowProfile][ALLLED_CC_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][0x052f]).ToString();
                    break;
                case 0x08:
                    Data[1] = Language.LanguageArray[0][81];
                    Data[2] = ProfileData[NowProfile][ALLLED_CC_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][0x052f]).ToString();
                    break;
                case 0x09:
                    Data[1] = Language.LanguageArray[0][85];
                    Data[2] = ProfileData[NowProfile][ALLLED_SP_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][0x04d9]).ToString();
                    break;
                case 0x0a:
                    Data[1] = Language.LanguageArray[0][86];
                    Data[2] = ProfileData[NowProfile][ALLLED_SP_Brightness].ToString();
                    Data[3] = speedDatareflash(ProfileData[NowProfile][0x04d9]).ToString();
                    break;

            }
            //LOGO LED

            GetData = ProfileData[NowProfile][LOGOLEDMethed];

            switch (GetData)
            {
                case 0x00:
                    Data[4] = Language.LanguageArray[0][106];
                    //LED ALL Off
                    break;
                case 0x01:
                    Data[4] = Language.LanguageArray[0][78];
                    Data[5] = ProfileData[NowProfile][LOGOLED_Static_Brightness].ToString();

                    Data[19] = ProfileData[NowProfile][LOGOLED_Static_Color].ToString();
                    Data[20] = ProfileData[NowProfile][0x33].ToString();
                    Data[21] = ProfileData[NowProfile][0x34].ToString();
                    break;
                case 0x04:
                    Data[4] = Language.LanguageArray[0][78];
                    Data[5] = ProfileData[NowProfile][LOGOLED_Static_Brightness].ToString();
                    Data[19] = "0";
                    Data[20] = "174";
                    Data[21] = "199";
                    //LED ALL Setting
                    break;
                case 0x02:
                    Data[4] = Language.LanguageArray[0][79];
                    Data[5] = ProfileData[NowProfile][LOGOLED_BR_Brightness].ToString();
                    Data[6] = speedDatareflash(ProfileData[NowProfile][LOGOLED_BR_Speed]).ToString();
                    if (ProfileData[NowProfile][LOGOLED_BR_Color] == 0 && ProfileData[NowProfile][0x3E] == 0x48 && ProfileData[NowProfile][0x3F] == 0x38)
                    {

                        Data[22] = "0";//Random
                        Data[23] = "174";
                        Data[24] = "199";
                    }
                    else
                    {
                        Data[22] = ProfileData[NowProfile][LOGOLED_BR_Color].ToString();
                        Data[23] = ProfileData[NowProfile][0x3E].ToString();
                        Data[24] = ProfileData[NowProfile][0x3F].ToString();
                    }
                    //LED ALL Setting
                    break;
                case 0x03:
                    Data[4] = Language.LanguageArray[0][82];
                    Data[5] = ProfileData[NowProfile][LOGOLED_SP_Brightness].ToString();
                    Data[6] = speedDatareflash(ProfileData[NowProfile][0x65]).ToString();
                    break;
                case 0x09:
                    Data[4] = Language.LanguageArray[0][85];
                    Data[5] = ProfileData[NowProfile][LOGOLED_SP_Brightness].ToString();
                    Data[6] = speedDatareflash(ProfileData[NowProfile][0x65]).ToString();
                    break;
                case 0x0a:
                    Data[4] = Language.LanguageArray[0][86];
                    Data[5] = ProfileData[NowProfile][LOGOLED_SP_Brightness].ToString();
                    Data[6] = speedDatareflash(ProfileData[NowProfile][0x65]).ToString();
                    break;
            }

            //WHEEL
            GetData = ProfileData[NowProfile][WHEELLEDMethed];

            switch (GetData)
            {
                case 0x00:
                    Data[7] = Language.LanguageArray[0][106];
                    //LED ALL Off
                    break;
                case 0x01:
                    Data[7] = Language.LanguageArray[0][78];
                    Data[8] = ProfileData[NowProfile][WHEELLED_Static_Brightness].ToString();

                    Data[25] = ProfileData[NowProfile][WHEELLED_Static_Color].ToString();
                    Data[26] = ProfileData[NowProfile][0x92].ToString();
                    Data[27] = ProfileData[NowProfile][0x93].ToString();
                    break;
                case 0x04:
                    Data[7] = Language.LanguageArray[0][78];
                    Data[8] = ProfileData[NowProfile][WHEELLED_Static_Brightness].ToString();
                    Data[25] = "0";
                    Data[26] = "174";
                    Data[27] = "199";
                    //LED ALL Setting
                    break;
                case 0x02:
                    Data[7] = Language.LanguageArray[0][79];
                    Data[8] = ProfileData[NowProfile][WHEELLED_BR_Brightness].ToString();
                    Data[9] = speedDatareflash(ProfileData[NowProfile][WHEELLED_BR_Speed]).ToString();
                    if (ProfileData[NowProfile][WHEELLED_BR_Color] == 0 && ProfileData[NowProfile][0x9D] == 0x50 && ProfileData[NowProfile][0x9E] == 0x40)
                    {
                        Data[28] = "0";//Random
                        Data[29] = "174";
                        Data[30] = "199";
                    }
                    else
                    {
                        Data[28] = ProfileData[NowProfile][WHEELLED_BR_Color].ToString();
                        Data[29] = ProfileData[NowProfile][0x9d].ToString();
                        Data[30] = ProfileData[NowProfile][0x9e].ToString();
                    }
                    //LED ALL Setting
                    break;
                case 0x03:
                    Data[7] = Language.LanguageArray[0][82];
                    Data[8] = ProfileData[NowProfile][WHEELLED_SP_Brightness].ToString();
                    Data[9] = speedDatareflash(ProfileData[NowProfile][0xc4]).ToString();
                    break;
                case 0x09:
                    Data[7] = Language.LanguageArray[0][85];
                    Data[8] = ProfileData[NowProfile][WHEELLED_SP_Brightness].ToString();
                    Data[9] = speedDatareflash(ProfileData[NowProfile][0xc4]).ToString();
                    break;
                case 0x0A:
                    Data[7] = Language.LanguageArray[0][86];
                    Data[8] = ProfileData[NowProfile][WHEELLED_SP_Brightness].ToString();
                    Data[9] = speedDatareflash(ProfileData[NowProfile][0xc4]).ToString();
                    break;

            }

            //SIDE
            GetData = ProfileData[NowProfile][SideLEDMethed];

            switch (GetData)
            {
                case 0x00:
                    Data[10] = Language.LanguageArray[0][106];
                    //LED ALL Off
                    break;
                case 0x01:
                    Data[10] = Language.LanguageArray[0][78];
                    Data[11] = ProfileData[NowProfile][SideLED_Static_Brightness].ToString();

                    Data[31] = ProfileData[NowProfile][SideLED_Static_Color].ToString();
                    Data[32] = ProfileData[NowProfile][0xf1].ToString();
                    Data[33] = ProfileData[NowProfile][0xf2].ToString();
                    break;
                case 0x04:
                    Data[10] = Language.LanguageArray[0][78];
                    Data[11] = ProfileData[NowProfile][SideLED_Static_Brightness].ToString();
                    Data[31] = "0";
                    Data[32] = "174";
                    Data[33] = "199";
                    //LED ALL Setting
                    break;
                case 0x02:
                    Data[10] = Language.LanguageArray[0][79];
                    Data[11] = ProfileData[NowProfile][SideLED_BR_Brightness].ToString();
                    Data[12] = speedDatareflash(ProfileData[NowProfile][SideLED_BR_Speed]).ToString();
                    if (ProfileData[NowProfile][SideLED_BR_Color] == 0 && ProfileData[NowProfile][0xFC] == 0x18 && ProfileData[NowProfile][0xFD] == 0x0e)
                    {
                        Data[34] = "0";//Random
                        Data[35] = "174";
                        Data[36] = "199";
                    }
                    else
                    {
                        Data[34] = ProfileData[NowProfile][SideLED_BR_Color].ToString();
                        Data[35] = ProfileData[NowProfile][0xfc].ToString();
                        Data[36] = ProfileData[NowProfile][0xfd].ToString();
                    }
                    //LED ALL Setting
                    break;
                case 0x03:
                    Data[10] = Language.LanguageArray[0][82];
                    Data[11] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString();
                    Data[12] = speedDatareflash(ProfileData[NowProfile][0x123]).ToString();
                    break;
                case 0x07:
                    Data[10] = Language.LanguageArray[0][80];
                    Data[11] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString();
                    Data[12] = speedDatareflash(ProfileData[NowProfile][0x0123]).ToString();
                    break;
                case 0x08:
                    Data[10] = Language.LanguageArray[0][81];
                    Data[11] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString();
                    Data[12] = speedDatareflash(ProfileData[NowProfile][0x0123]).ToString();
                    break;
                case 0x09:
                    Data[10] = Language.LanguageArray[0][85];
                    Data[11] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString();
                    Data[12] = speedDatareflash(ProfileData[NowProfile][0x123]).ToString();
                    break;
                case 0x0A:
                    Data[10] = Language.LanguageArray[0][86];
                    Data[11] = ProfileData[NowProfile][SideLED_SP_Brightness].ToString();
                    Data[12] = speedDatareflash(ProfileData[NowProfile][0x123]).ToString();
                    break;

            }
        }

        public static string[] GetLEDSetting(byte[][] ProfileData, byte NowProfile)
        {
            String[] Data = new String[37];
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = "";
            }

            if (ProfileData[NowProfile][ALLLEDMethed] >= 0x80)//RAW1 ALL LED
            {
                Data[0] = Language.LanguageArray[0][72];
            }
            else
            {
                Data[0] = "unAll";
            }

            GetLED(ProfileData, NowProfile, ref Data);

            return Data;
        }

        public static void CheckButtonRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            for (int i = ButtonStartAddress; i <= ButtonEndAddress; i++)
            {
                if (ProfileData[NowProfile][i] != ProfileOLDData[NowProfile][i])
                {
                    X.IsEnabled = true;
                }
            }



        }

        public static void ResetButton(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            for (int i = ButtonStartAddress; i <= ButtonEndAddress; i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }
        }

        public static void CheckLEDRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            for (int i = LOGOLEDMethed; i < ButtonStartAddress; i++)
            {
                if (ProfileData[NowProfile][i] != ProfileOLDData[NowProfile][i])
                {
                    X.IsEnabled = true;
                }
            }



        }

        public static void ResetLED(string HIDDEVICE, byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            for (int i = LOGOLEDMethed; i < ButtonStartAddress; i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }

            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
        }

        public static Byte[] GetLEDRAWDATA(byte[][] ProfileData, byte NowProfile)
        {
            // The returned buffer is 0x650 bytes long, but only the first 0x620 bytes are filled,
            // from offset 0x30. The rest stays zero. SetLEDRAWDATA reads back the same 0x620
            // bytes.
            byte[] LEDPattern = new Byte[ButtonStartAddress];
            for (int i = LOGOLEDMethed; i < ButtonStartAddress; i++)
            {
                LEDPattern[i - LOGOLEDMethed] = ProfileData[NowProfile][i];
            }
            return LEDPattern;
        }

        public static void SetLEDRAWDATA(string HIDDEVICE, byte[] Data, byte[][] ProfileData, byte NowProfile)
        {
            for (int i = LOGOLEDMethed; i < ButtonStartAddress; i++)
            {
                ProfileData[NowProfile][i] = Data[i - LOGOLEDMethed];
            }

            PreviewLED(HIDDEVICE, NowProfile, ProfileData);
        }

        public static void CheckDPIRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            for (int i = 0x0f; i <= (DPILED6ColorB); i++)
            {

                if (ProfileData[NowProfile][i] != ProfileOLDData[NowProfile][i])
                {
                    X.IsEnabled = true;
                }
            }
        }

        public static void ResetDPI(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            for (int i = 0x0f; i <= (DPILED6ColorB); i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }
        }

        public static void CheckPollingRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            if (ProfileData[NowProfile][0x0000] != ProfileOLDData[NowProfile][0x0000])
            {
                X.IsEnabled = true;
            }


        }

        public static void ResetPolling(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            ProfileData[NowProfile][0x0000] = ProfileDeafultData[NowProfile][0x0000];
        }

        public static void CheckAngelSnapRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            if (ProfileData[NowProfile][0x0002] != ProfileOLDData[NowProfile][0x0002])
            {
                X.IsEnabled = true;
            }


        }

        public static void ResetAngelSnap(byte[][] ProfileDeafultData, byte[][] ProfileData, byte NowProfile)
        {
            ProfileData[NowProfile][0x0002] = ProfileDeafultData[NowProfile][0x0002];
        }

        public static void CheckCalbrationRevert(byte[][] ProfileOLDData, byte[][] ProfileData, byte NowProfile, Button X)
        {
            X.IsEnabled = false;
            // The calibration range is 0x648 to 0x64E, plus the lift-off method byte at 0x07. The
            // preset byte 0x647 is not included.
            for (int i = CalTimeOutLow; i <= SQ; i++)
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
            ProfileData[NowProfile][0x07] = ProfileDeafultData[NowProfile][0x07];
            for (int i = CalPreset; i <= SQ; i++)
            {
                ProfileData[NowProfile][i] = ProfileDeafultData[NowProfile][i];
            }
        }

        public static void SetDPIColor(string DPI, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            if (DPI == "D1Color")
            {
                ProfileData[NowProfile][DPILED1ColorR] = RGB[0];
                ProfileData[NowProfile][DPILED1ColorG] = RGB[1];
                ProfileData[NowProfile][DPILED1ColorB] = RGB[2];
            }
            else if (DPI == "D2Color")
            {
                ProfileData[NowProfile][DPILED2ColorR] = RGB[0];
                ProfileData[NowProfile][DPILED2ColorG] = RGB[1];
                ProfileData[NowProfile][DPILED2ColorB] = RGB[2];
            }
            else if (DPI == "D3Color")
            {
                ProfileData[NowProfile][DPILED3ColorR] = RGB[0];
                ProfileData[NowProfile][DPILED3ColorG] = RGB[1];
                ProfileData[NowProfile][DPILED3ColorB] = RGB[2];
            }
            else if (DPI == "D4Color")
            {
                ProfileData[NowProfile][DPILED4ColorR] = RGB[0];
                ProfileData[NowProfile][DPILED4ColorG] = RGB[1];
                ProfileData[NowProfile][DPILED4ColorB] = RGB[2];
            }
            else if (DPI == "D5Color")
            {
                ProfileData[NowProfile][DPILED5ColorR] = RGB[0];
                ProfileData[NowProfile][DPILED5ColorG] = RGB[1];
                ProfileData[NowProfile][DPILED5ColorB] = RGB[2];
            }
            else if (DPI == "D6Color")
            {
                ProfileData[NowProfile][DPILED6ColorR] = RGB[0];
                ProfileData[NowProfile][DPILED6ColorG] = RGB[1];
                ProfileData[NowProfile][DPILED6ColorB] = RGB[2];
            }


        }

        public static void GetDPIColor(byte[][] ProfileData, byte NowProfile, RadioButton[] DPI)
        {
            DPI[0].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][DPILED1ColorR], ProfileData[NowProfile][DPILED1ColorG], ProfileData[NowProfile][DPILED1ColorB]));
            DPI[1].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][DPILED2ColorR], ProfileData[NowProfile][DPILED2ColorG], ProfileData[NowProfile][DPILED2ColorB]));
            DPI[2].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][DPILED3ColorR], ProfileData[NowProfile][DPILED3ColorG], ProfileData[NowProfile][DPILED3ColorB]));
            DPI[3].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][DPILED4ColorR], ProfileData[NowProfile][DPILED4ColorG], ProfileData[NowProfile][DPILED4ColorB]));
            DPI[4].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][DPILED5ColorR], ProfileData[NowProfile][DPILED5ColorG], ProfileData[NowProfile][DPILED5ColorB]));
            DPI[5].Background = new SolidColorBrush(Color.FromRgb(ProfileData[NowProfile][DPILED6ColorR], ProfileData[NowProfile][DPILED6ColorG], ProfileData[NowProfile][DPILED6ColorB]));



        }

        public static byte GetDPILevel(byte[][] ProfileData, byte NowProfile)
        {
            return Functions.GetBitData(ProfileData[NowProfile][DPILevel], 4, 4);
        }

        public static byte GetDPILevel(string HIDDEVICE, byte NowProfile)
        {
            // Reads settings byte 0x10 of the given profile from the device at 0x100 + 0x700 *
            // profile + 0x10. Example: profile 1 gives 0x810. Only the low four bits of the reply
            // are kept.
            byte[] R = Functions.HIDSetFeature(new byte[] { 0x0c, 0xdf, (byte)((0x100 + (0x700 * NowProfile) + 0x10) % 0x100), (byte)((0x100 + (0x700 * NowProfile) + 0x10) / 0x100), 0x00, 0x00 }, HIDDEVICE, HIDDEVICE, 2053, 12, 0, 2053, CommandDelay);
            return (byte)(R[5] & DPIONOFF);
        }

        public static bool SetLEDColor(string HIDDEVICE, string Latch, string Mode, byte[][] ProfileData, byte NowProfile, byte[] RGB)
        {
            if (Latch == Language.LanguageArray[0][72])
            {
                if (Mode == Language.LanguageArray[0][78])
                {
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        ProfileData[NowProfile][ALLLEDMethed] = 0x84;
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x04;
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x04;
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLEDMethed + j * SideLEDSize] = 0x04;
                        }
                        ProfileData[NowProfile][LOGOLED_Static_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x33] = 0x48;//Radom
                        ProfileData[NowProfile][0x34] = 0x38;//Radom

                        ProfileData[NowProfile][WHEELLED_Static_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x92] = 0x50;//Radom
                        ProfileData[NowProfile][0x93] = 0x40;//Radom

                        ProfileData[NowProfile][SideLED_Static_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0xF1] = 0xae;//Radom
                        ProfileData[NowProfile][0xF2] = 0xc7;//Radom

                    }
                    else
                    {
                        ProfileData[NowProfile][ALLLEDMethed] = 0x81;
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x01;
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x01;
                        for (int j = 0; j < 10; j++)
                        {
                            ProfileData[NowProfile][SideLEDMethed + j * SideLEDSize] = 0x01;
                        }
                        ProfileData[NowProfile][LOGOLED_Static_Color] = RGB[0];

                        ProfileData[NowProfile][0x33] = RGB[1];
                        ProfileData[NowProfile][0x34] = RGB[2];

                        ProfileData[NowProfile][WHEELLED_Static_Color] = RGB[0];
                        ProfileData[NowProfile][0x92] = RGB[1];
                        ProfileData[NowProfile][0x93] = RGB[2];

                        ProfileData[NowProfile][SideLED_Static_Color] = RGB[0];
                        ProfileData[NowProfile][0xf1] = RGB[1];
                        ProfileData[NowProfile][0xf2] = RGB[2];

                    }

                    ProfileData[NowProfile][ALLLED_Static_Color] = RGB[0];
                    ProfileData[NowProfile][0x04a7] = RGB[1];
                    ProfileData[NowProfile][0x04a8] = RGB[2];
                }
                else if (Mode == Language.LanguageArray[0][79])
                {
                    ProfileData[NowProfile][ALLLEDMethed] = 0x82;
                    ProfileData[NowProfile][WHEELLEDMethed] = 0x02;
                    ProfileData[NowProfile][LOGOLEDMethed] = 0x02;
                    ProfileData[NowProfile][SideLEDMethed] = 0x02;
                    ProfileData[NowProfile][0x04af] = 0x01;
                    ProfileData[NowProfile][0x3b] = 0x01;
                    ProfileData[NowProfile][0x9a] = 0x01;
                    for (int j = 0; j < 10; j++)
                    {
                        ProfileData[NowProfile][0xF9 + j * SideLEDSize] = 0x01;
                    }
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x3E] = 0x48;//Radom
                        ProfileData[NowProfile][0x3F] = 0x38;//Radom

                        ProfileData[NowProfile][WHEELLED_BR_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x9D] = 0x50;//Radom
                        ProfileData[NowProfile][0x9E] = 0x40;//Radom

                        ProfileData[NowProfile][SideLED_BR_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0xFC] = 0x18;//Radom
                        ProfileData[NowProfile][0xFD] = 0x0e;//Radom

                        ProfileData[NowProfile][0xFF] = 0x00;//Radom
                        ProfileData[NowProfile][0x100] = 0x50;//Radom
                        ProfileData[NowProfile][0x101] = 0x48;//Radom

                        ProfileData[NowProfile][0x103] = 0x00;//Radom
                        ProfileData[NowProfile][0x104] = 0x18;//Radom
                        ProfileData[NowProfile][0x105] = 0x0e;//Radom

                        ProfileData[NowProfile][0x107] = 0x00;//Radom
                        ProfileData[NowProfile][0x108] = 0x0e;//Radom
                        ProfileData[NowProfile][0x109] = 0x0a;//Radom

                        ProfileData[NowProfile][0x10b] = 0x00;//Radom
                        ProfileData[NowProfile][0x10c] = 0x0e;//Radom
                        ProfileData[NowProfile][0x10d] = 0x0a;//Radom

                        ProfileData[NowProfile][0x10f] = 0x00;//Radom
                        ProfileData[NowProfile][0x110] = 0x0e;//Radom
                        ProfileData[NowProfile][0x111] = 0x0c;//Radom

                        ProfileData[NowProfile][0x113] = 0x00;//Radom
                        ProfileData[NowProfile][0x114] = 0x0e;//Radom
                        ProfileData[NowProfile][0x115] = 0x0c;//Radom

                        ProfileData[NowProfile][0x117] = 0x00;//Radom
                        ProfileData[NowProfile][0x118] = 0x18;//Radom
                        ProfileData[NowProfile][0x119] = 0x10;//Radom

                        ProfileData[NowProfile][0x11b] = 0x00;//Radom
                        ProfileData[NowProfile][0x11c] = 0x50;//Radom
                        ProfileData[NowProfile][0x11d] = 0x50;//Radom

                        ProfileData[NowProfile][0x11f] = 0x00;//Radom
                        ProfileData[NowProfile][0x120] = 0xff;//Radom
                        ProfileData[NowProfile][0x121] = 0xff;//Radom

                        ProfileData[NowProfile][ALLLED_BR_Color] = 0x00;
                        ProfileData[NowProfile][0x04C2] = 0xae;
                        ProfileData[NowProfile][0x04C3] = 0xc7;

                    }
                    else
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = RGB[0];
                        ProfileData[NowProfile][0x3E] = RGB[1];
                        ProfileData[NowProfile][0x3F] = RGB[2];

                        ProfileData[NowProfile][WHEELLED_BR_Color] = RGB[0];
                        ProfileData[NowProfile][0x9D] = RGB[1];
                        ProfileData[NowProfile][0x9E] = RGB[2];

                        for (int j = 0; j < 10; j++)
                        {

                            ProfileData[NowProfile][SideLED_BR_Color + j * (0x5f)] = RGB[0];
                            ProfileData[NowProfile][0xFC + j * (0x5f)] = RGB[1];
                            ProfileData[NowProfile][0xFD + j * (0x5f)] = RGB[2];
                        }

                        ProfileData[NowProfile][ALLLED_BR_Color] = RGB[0];
                        ProfileData[NowProfile][0x04C2] = RGB[1];
                        ProfileData[NowProfile][0x04C3] = RGB[2];
                    }
                }

            }
            else if (Mode == Language.LanguageArray[0][78])
            {
                if (Latch == Language.LanguageArray[0][73])
                {
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x04;
                        ProfileData[NowProfile][WHEELLED_Static_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x92] = 0x50;//Radom
                        ProfileData[NowProfile][0x93] = 0x40;//Radom

                    }
                    else
                    {
                        ProfileData[NowProfile][WHEELLEDMethed] = 0x01;
                        ProfileData[NowProfile][WHEELLED_Static_Color] = RGB[0];
                        ProfileData[NowProfile][0x92] = RGB[1];
                        ProfileData[NowProfile][0x93] = RGB[2];


                    }

                }
                else if (Latch == Language.LanguageArray[0][74])
                {

                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x04;
                        ProfileData[NowProfile][LOGOLED_Static_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x33] = 0x48;//Radom
                        ProfileData[NowProfile][0x34] = 0x38;//Radom
                    }
                    else
                    {
                        ProfileData[NowProfile][LOGOLEDMethed] = 0x01;
                        ProfileData[NowProfile][LOGOLED_Static_Color] = RGB[0];

                        ProfileData[NowProfile][0x33] = RGB[1];
                        ProfileData[NowProfile][0x34] = RGB[2];

                    }

                }
                else if (Latch == Language.LanguageArray[0][75])
                {

                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x04;
                        }
                        ProfileData[NowProfile][SideLED_Static_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0xF1] = 0xae;//Radom
                        ProfileData[NowProfile][0xF2] = 0xc7;//Radom
                    }
                    else
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            ProfileData[NowProfile][SideLEDMethed + i * SideLEDSize] = 0x01;
                        }
                        for (int i = 0; i < 10; i++)
                        {
                            ProfileData[NowProfile][SideLED_Static_Color + i * SideLEDSize] = RGB[0];
                            ProfileData[NowProfile][0xF1 + i * SideLEDSize] = RGB[1];
                            ProfileData[NowProfile][0xF2 + i * SideLEDSize] = RGB[2];
                        }
                    }
                }
            }
            else if (Mode == Language.LanguageArray[0][79])
            {
                if (Latch == Language.LanguageArray[0][73])
                {
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        ProfileData[NowProfile][WHEELLED_BR_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x9D] = 0x50;//Radom
                        ProfileData[NowProfile][0x9E] = 0x40;//Radom

                    }
                    else
                    {
                        ProfileData[NowProfile][WHEELLED_BR_Color] = RGB[0];
                        ProfileData[NowProfile][0x9D] = RGB[1];
                        ProfileData[NowProfile][0x9E] = RGB[2];

                    }


                }
                else if (Latch == Language.LanguageArray[0][74])
                {
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0x3E] = 0x48;//Radom
                        ProfileData[NowProfile][0x3F] = 0x38;//Radom

                    }
                    else
                    {
                        ProfileData[NowProfile][LOGOLED_BR_Color] = RGB[0];
                        ProfileData[NowProfile][0x3E] = RGB[1];
                        ProfileData[NowProfile][0x3F] = RGB[2];

                    }

                }
                else if (Latch == Language.LanguageArray[0][75])
                {
                    if (RGB[0] == 0 && RGB[1] == 174 && RGB[2] == 199)
                    {
                        ProfileData[NowProfile][SideLED_BR_Color] = 0x00;//Radom
                        ProfileData[NowProfile][0xFC] = 0x18;//Radom
                        ProfileData[NowProfile][0xFD] = 0x0e;//Radom

                        ProfileData[NowProfile][0xFF] = 0x00;//Radom
                        ProfileData[NowProfile][0x100] = 0x50;//Radom
                        ProfileData[NowProfile][0x101] = 0x48;//Radom

                        ProfileData[NowProfile][0x103] = 0x00;//Radom
                        ProfileData[NowProfile][0x104] = 0x18;//Radom
                        ProfileData[NowProfile][0x105] = 0x0e;//Radom

                        ProfileData[NowProfile][0x107] = 0x00;//Radom
                        ProfileData[NowProfile][0x108] = 0x0e;//Radom
                        ProfileData[NowProfile][0x109] = 0x0a;//Radom

                        ProfileData[NowProfile][0x10b] = 0x00;//Radom
                        ProfileData[NowProfile][0x10c] = 0x0e;//Radom
                        ProfileData[NowProfile][0x10d] = 0x0a;//Radom

                        ProfileData[NowProfile][0x10f] = 0x00;//Radom
                        ProfileData[NowProfile][0x110] = 0x0e;//Radom
                        ProfileData[NowProfile][0x111] = 0x0c;//Radom

                        ProfileData[NowProfile][0x113] = 0x00;//Radom
                        ProfileData[NowProfile][0x114] = 0x0e;//Radom
                        ProfileData[NowProfile][0x115] = 0x0c;//Radom

                        ProfileData[NowProfile][0x117] = 0x00;//Radom
                        ProfileData[NowProfile][0x118] = 0x18;//Radom
                        ProfileData[NowProfile][0x119] = 0x10;//Radom

                        ProfileData[NowProfile][0x11b] = 0x00;//Radom
                        ProfileData[NowProfile][0x11c] = 0x50;//Radom
                        ProfileData[NowProfile][0x11d] = 0x50;//Radom

                        ProfileData[NowProfile][0x11f] = 0x00;//Radom
                        ProfileData[NowProfile][0x120] = 0xff;//Radom
                        ProfileData[NowProfile][0x121] = 0xff;//Radom
                    }
                    else
                    {
                        ProfileData[NowProfile][SideLED_BR_Color] = RGB[0];
                        ProfileData[NowProfile][0xFC] = RGB[1];
                        ProfileData[NowProfile][0xFD] = RGB[2];

                    }
                }
            }


            PreviewLED(HIDDEVICE, NowProfile, ProfileData);

            return false;
        }

        public static void SetCalMan(string Data, byte[][] ProfileData, byte NowProfile)
        {
            byte Value = 0xff;
            // Any text other than these three options stores 0xFF as the lift-off method.
            if (Data == "H2mm")
            {
                Value = 0x00;
            }
            else if (Data == "H3mm")
            {
                Value = 0x01;
            }
            else if (Data == "Manual")
            {
                Value = 0x02;
            }
            ProfileData[NowProfile][LiftoffMethed] = Value;
        }
        public static void SetCalMan(byte Data, byte[][] ProfileData, byte NowProfile)
        {
            ProfileData[NowProfile][LiftoffMethed] = Data;
        }

        public static void SetCalPreset(byte Data, byte[][] ProfileData, byte NowProfile)
        {
            // Choosing a preset always switches the lift-off method to 0x02. A preset value other
            // than 0 or 1 leaves all other calibration bytes untouched.
            ProfileData[NowProfile][LiftoffMethed] = 0x02;
            switch (Data)
            {
                case 0x00:
                    ProfileData[NowProfile][CalPreset] = Data;
                    ProfileData[NowProfile][MinSQDefault] = 0x2d;
                    ProfileData[NowProfile][SQDefault] = 0x23;
                    ProfileData[NowProfile][MinSQ] = 0x2d;
                    ProfileData[NowProfile][SQ] = 0x23;
                    break;
                case 0x01:
                    ProfileData[NowProfile][CalPreset] = Data;
                    ProfileData[NowProfile][MinSQDefault] = 0x2d;
                    ProfileData[NowProfile][SQDefault] = 0x25;
                    ProfileData[NowProfile][MinSQ] = 0x2d;
                    ProfileData[NowProfile][SQ] = 0x25;
                    break;
            }
        }
        public static byte[] GetCalbration(byte[][] ProfileData, byte NowProfile)
        {
            return new byte[2] { ProfileData[NowProfile][LiftoffMethed], ProfileData[NowProfile][CalPreset] }; ;
        }

        public static void SetManualCalbration(byte[][] ProfileData, byte NowProfile, byte[] Data)
        {
            ProfileData[NowProfile][LiftoffMethed] = 0x02;
            // 0xFF in the preset byte marks manual values. SetCalPreset stores only 0 or 1 there.
            ProfileData[NowProfile][CalPreset] = 0xff;
            ProfileData[NowProfile][CalTimeOutLow] = 0xc4;
            // The timeout bytes 0xC4 (low) and 0x09 (high) together mean 0x09C4 = 2500.
            ProfileData[NowProfile][CalTimeOutHigh] = 0x09;
            ProfileData[NowProfile][CalMinTuneInch] = 0x28;
            ProfileData[NowProfile][MinSQDefault] = Data[0];
            ProfileData[NowProfile][SQDefault] = Data[1];
            ProfileData[NowProfile][MinSQ] = Data[0];
            ProfileData[NowProfile][SQ] = Data[1];

        }

        public static void EnterCalibrationMode(string HIDDEVICE, string MOUSEDEVICE)
        {
            Functions.SetFeature(new byte[] { 0x0c, 0xc4, 0x06, 0x07, 0x00, 0x00, 0x00 }, HIDDEVICE, 2053, CommandDelay);
        }

        public static void LeaveCalibrationMode(string HIDDEVICE, string MOUSEDEVICE)
        {
            Functions.SetFeature(new byte[] { 0x0c, 0xc4, 0x06, 0x07, 0x01, 0x00, 0x00 }, HIDDEVICE, 2053, CommandDelay);
        }

        public static void EnableLEDDemoMode(string HIDDEVICE, byte EN)
        {
            // LED demo mode is set to 0 before every bulk write in the workers.
            Functions.SetFeature(new byte[] { 0x0c, 0xc4, 0x10, EN, 0x00, 0x00, 0x00 }, HIDDEVICE, 2053, 100);
        }

        public static byte GetEEPROMFlag(string HIDDEVICE)
        {
            try
            {
                byte[] R = Functions.HIDSetFeature(new byte[] { 0x0C, 0xDF, 0x12, 0x00, 0x00, 0x00 }, HIDDEVICE, HIDDEVICE, 2053, 12, 0, 2053, CommandDelay);
                // A failed read returns 0, so callers cannot tell a failed read from a stored 0.
                return R[5];
            }
            catch
            {
                return 0x00;
            }
        }

        public static void SetEEPROMFlag(string HIDDEVICE, byte Flag)
        {
            Functions.SetFeature(new byte[] { 0x0c, 0xde, 0x12, 0x00, Flag, 0x00 }, HIDDEVICE, 2053, CommandDelay);
        }

        public static byte GetSYSTEMFlag(string HIDDEVICE)
        {
            try
            {
                byte[] R = Functions.HIDSetFeature(new byte[] { 0x0C, 0xDF, 0x14, 0x00, 0x00, 0x00 }, HIDDEVICE, HIDDEVICE, 2053, 12, 0, 2053, CommandDelay);
                return R[5];
            }
            catch
            {
                return 0x00;
            }
        }

        public static void SetSYSTEMFlag(string HIDDEVICE, byte Flag)
        {
            Functions.SetFeature(new byte[] { 0x0c, 0xde, 0x14, 0x00, Flag, 0x00 }, HIDDEVICE, 2053, CommandDelay);
        }

        public static byte GetProfileONOFF(string HIDDEVICE)
        {
            try
            {
                byte[] R = Functions.HIDSetFeature(new byte[] { 0x0C, 0xDF, 0x18, 0x00, 0x00, 0x00 }, HIDDEVICE, HIDDEVICE, 2053, 12, 0, 2053, CommandDelay);
                return R[5];
            }
            catch
            {
                return 0x00;
            }
        }

        public static byte SetProfileONOFF(string HIDDEVICE, byte ONOFF)
        {
            try
            {
                byte[] R = Functions.HIDSetFeature(new byte[] { 0x0C, 0xDE, 0x18, 0x00, ONOFF, 0x00 }, HIDDEVICE, HIDDEVICE, 2053, 12, 0, 2053, CommandDelay);
                HID.Functions.EnableSetting(HIDDEVICE);
                return R[5];
            }
            catch
            {
                return 0x00;
            }
        }

        public static byte GetProfileNum(string HIDDEVICE)
        {
            try
            {
                byte[] R = Functions.HIDSetFeature(new byte[] { 0x0C, 0xDF, 0x19, 0x00, 0x00, 0x00 }, HIDDEVICE, HIDDEVICE, 2053, 12, 0, 2053, CommandDelay);
                string RR = Functions.GetBinary(R[5]);
                // The first four characters of the binary form give the profile count. A count
                // above 3 is written back as 3, with the current profile reset to 0.
                byte ProfileCount = Convert.ToByte(RR.Substring(0, 4), 2);
                if (ProfileCount > 3)
                {
                    ProfileCount = 3;
                    SetProfileNum(HIDDEVICE, 3, 0x00);
                }
                return ProfileCount;
            }
            catch
            {
                return 0x00;
            }
        }

        public static void SetProfileNum(string HIDDEVICE, byte Num, byte NowProfile)
        {
            try
            {
                // The count goes in the high nibble and the profile in the low nibble. Example: 3
                // profiles, profile 2 gives 0x32.
                Functions.HIDSetFeature(new byte[] { 0x0C, 0xDE, 0x19, 0x00, (byte)((Num * 0x10) + NowProfile), 0x00, 0x00 }, HIDDEVICE, HIDDEVICE, 2053, 12, 0, 2053, CommandDelay);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns three flags, with the first Data of them true. 0 gives all false, and anything
        /// above 3 is capped at 3.
        /// </summary>
        public static bool[] GetProfileUIData(byte Data)
        {
            bool[] R = new bool[3];
            if (Data > 3)
            {
                Data = 3;
            }
            for (int i = 0; i < Data; i++)
            {
                R[i] = true;
            }
            return R;
        }

        public static void SetProfileName(string ProfileName, byte[][] ProfileData, byte NowProfile)
        {
            byte[] sa = Encoding.Unicode.GetBytes(ProfileName);
            // Name bytes are UTF-16, so their length is twice the character count. Example: "Game"
            // stores 8. Only 46 bytes lie between 0x6D2 and 0x700, so up to 23 characters fit
            // before the macro area.
            ProfileData[NowProfile][ProfileNameLen] = (byte)sa.Length;
            for (int i = 0; i < sa.Length; i++)
            {
                ProfileData[NowProfile][ProfileNameAdd + i] = sa[i];
            }
        }

        public static string[] GetProfileName(byte[][] ProfileData)
        {
            string[] R = new string[ProfileCount];

            for (int Profile = 0; Profile < ProfileCount; Profile++)
            {
                // Names are read using each profile's own length byte at 0x6D1, so profiles whose
                // length byte is 0 give empty strings.
                byte[] TX = new byte[ProfileData[Profile][ProfileNameLen]];
                for (int i = 0; i < ProfileData[Profile][ProfileNameLen]; i++)
                {
                    TX[i] = ProfileData[Profile][ProfileNameAdd + i];
                }

                R[Profile] = Encoding.Unicode.GetString(TX);


            }

            return R;
        }

    }
}
