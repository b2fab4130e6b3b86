using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HidSharp;
using Microsoft.Win32;

namespace HID
{
    /// <summary>
    /// Device I/O, bit helpers and the small file and picture helpers the screens share.
    /// Reports go out as HID feature reports of Length bytes, report id first:
    /// {0x0C, 0xDE, address low, address high, value} writes a byte, {0x0C, 0xDF, low, high}
    /// reads one (the reply holds it at [5]), {0x0C, 0xC4, 0} commits, {0x0C, 0xD0} reads the
    /// firmware version (at [5]) and {0x0C, 0xDA, profile} the 0x700 settings bytes of a profile
    /// (from [4] on). A get-feature report answers the report sent before it.
    /// </summary>
    public class Functions
    {
        /// <summary>
        /// Where devices are looked up by path.
        /// </summary>
        public static DeviceList Devices = DeviceList.Local;

        static Dictionary<string, HidStream> Streams = new Dictionary<string, HidStream>();

        static HidStream Open(string Device)
        {
            HidStream Stream;
            if (Device == null) return null;
            if (Streams.TryGetValue(Device, out Stream)) return Stream;
            HidDevice Hid = Devices.GetHidDevices().FirstOrDefault(d => string.Equals(d.DevicePath, Device, StringComparison.OrdinalIgnoreCase));
            if (Hid == null || !Hid.TryOpen(out Stream)) return null;
            Streams[Device] = Stream;
            return Stream;
        }

        static void Close(string Device)
        {
            HidStream Stream;
            if (Device != null && Streams.TryGetValue(Device, out Stream)) { Streams.Remove(Device); Stream.Dispose(); }
        }

        /// <summary>
        /// Sends Data as a feature report of Length bytes, then waits Delay ms. False when the
        /// device is missing or refuses the report.
        /// </summary>
        public static bool SetFeature(byte[] Data, string Device, uint Length, int Delay)
        {
            byte[] Buffer = new byte[Math.Max(Length, (uint)Data.Length)];
            Array.Copy(Data, Buffer, Data.Length);
            try
            {
                HidStream Stream = Open(Device);
                if (Stream == null) return false;
                Stream.SetFeature(Buffer);
            }
            catch (Exception)
            {
                Close(Device);
                return false;
            }
            DelayTime(Delay);
            return true;
        }

        /// <summary>
        /// Reads the feature report ReportID of Length bytes; all zeros past the id when it fails.
        /// </summary>
        public static byte[] GetFeature(int ReportID, string Device, uint Length)
        {
            byte[] Buffer = new byte[Length];
            Buffer[0] = (byte)ReportID;
            try
            {
                HidStream Stream = Open(Device);
                if (Stream != null) Stream.GetFeature(Buffer);
            }
            catch (Exception)
            {
                Close(Device);
            }
            return Buffer;
        }

        /// <summary>
        /// Sends Data to strHidDevice and returns the answer that strMouseDevice gives as report
        /// ReportID, from Offset on.
        /// </summary>
        public static byte[] HIDSetFeature(byte[] Data, string strHidDevice, string strMouseDevice, uint SetLength, int ReportID, int Offset, uint GetLength, uint Delay)
        {
            SetFeature(Data, strHidDevice, SetLength, (int)Delay);
            byte[] Reply = GetFeature(ReportID, strMouseDevice, GetLength);
            return Offset == 0 ? Reply : Reply.Skip(Offset).ToArray();
        }

        /// <summary>
        /// Makes the written settings take effect.
        /// </summary>
        public static void EnableSetting(string Device)
        {
            SetFeature(new byte[] { 0x0C, 0xC4, 0x00, 0x00, 0x00, 0x00 }, Device, 0x805, 150);
        }

        public static byte GetFirmwareVer(string Device)
        {
            return HIDSetFeature(new byte[] { 0x0C, 0xD0, 0x00, 0x00, 0x00, 0x00 }, Device, Device, 0x805, 0x0C, 0, 0x805, 7)[5];
        }

        /// <summary>
        /// Current profile: the low nibble of byte 0x19, whose high nibble is the profile count.
        /// </summary>
        public static byte GetProfileNum(string strHidDevice, string strMouseDevice)
        {
            return (byte)(HIDSetFeature(new byte[] { 0x0C, 0xDF, 0x19, 0x00, 0x00, 0x00 }, strHidDevice, strMouseDevice, 0x805, 0x0C, 0, 0x805, 7)[5] & 0x0F);
        }

        /// <summary>
        /// The report holding a profile's 0x700 settings bytes after a 4-byte header.
        /// </summary>
        public static byte[] GetProfileData(string strHidDevice, string strMouseDevice, int Profile)
        {
            return HIDSetFeature(new byte[] { 0x0C, 0xDA, (byte)Profile, 0x00, 0x00, 0x00 }, strHidDevice, strMouseDevice, 0x805, 0x0C, 0, 0x805, 7);
        }

        /// <summary>
        /// Eight binary digits of Data, the highest bit first.
        /// </summary>
        public static string GetBinary(byte Data)
        {
            return Convert.ToString(Data, 2).PadLeft(8, '0');
        }

        /// <summary>
        /// Length bits from digit Start of GetBinary (0 is the highest bit) as a number.
        /// </summary>
        public static byte GetBitData(byte Data, int Start, int Length)
        {
            return Convert.ToByte(GetBinary(Data).Substring(Start, Length), 2);
        }

        /// <summary>
        /// Data with digit Bit of GetBinary (0 is the highest bit) set to Value, "0" or "1".
        /// </summary>
        public static byte SetBitData(byte Data, int Bit, string Value)
        {
            char[] Digits = GetBinary(Data).ToCharArray();
            Digits[Bit] = Value[0];
            return Convert.ToByte(new string(Digits), 2);
        }

        public static void DelayTime(int Time)
        {
            if (Time > 0) System.Threading.Thread.Sleep(Time);
        }

        public static void DeleteFile(string Path)
        {
            if (File.Exists(Path)) File.Delete(Path);
        }

        /// <summary>
        /// Creates an empty macro file with the first free name in Folder and returns that name.
        /// </summary>
        public static string NewMacroFile(string Folder)
        {
            Directory.CreateDirectory(Folder);
            string Name;
            int n = 1;
            do Name = Language.LanguageArray[0][66] + string.Format("{0:000}", n++);
            while (File.Exists(Folder + Name + ".pmac"));
            File.WriteAllText(Folder + Name + ".pmac", "");
            return Name;
        }

        /// <summary>
        /// Path and file name of a macro file the user picks; empty strings when none is picked.
        /// </summary>
        public static string[] OpenFileDialog()
        {
            OpenFileDialog Dialog = new OpenFileDialog();
            Dialog.Filter = "Macro (*.pmac)|*.pmac";
            return Dialog.ShowDialog() == true ? new string[] { Dialog.FileName, Dialog.SafeFileName } : new string[] { "", "" };
        }

        /// <summary>
        /// Path and file name where the user saves the file Path; empty strings when cancelled.
        /// </summary>
        public static string[] SaveFileDialog(string Path)
        {
            SaveFileDialog Dialog = new SaveFileDialog();
            Dialog.Filter = "Macro (*.pmac)|*.pmac";
            Dialog.FileName = System.IO.Path.GetFileName(Path);
            return Dialog.ShowDialog() == true ? new string[] { Dialog.FileName, Dialog.SafeFileName } : new string[] { "", "" };
        }

        /// <summary>
        /// The icon of a program file as a brush; none when the file has no icon.
        /// </summary>
        public static Brush LoadIcon(string Path)
        {
            try
            {
                using (System.Drawing.Icon Icon = System.Drawing.Icon.ExtractAssociatedIcon(Path))
                    return new ImageBrush(Imaging.CreateBitmapSourceFromHIcon(Icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fills the user swatches from the colours WriteUserColor saved; a slot without one is
        /// disabled.
        /// </summary>
        public static void LoadUserColor(RadioButton[] UserColor)
        {
            RegistryKey Key = ElbeDex.openModelRegistry();
            for (int i = 0; UserColor.Length > i; i++)
            {
                string Value = Key.GetValue("UserColor" + i) as string;
                UserColor[i].IsEnabled = !string.IsNullOrEmpty(Value);
                if (UserColor[i].IsEnabled)
                {
                    byte[] RGB = Value.Split(',').Select(byte.Parse).ToArray();
                    UserColor[i].Background = new SolidColorBrush(Color.FromRgb(RGB[0], RGB[1], RGB[2]));
                }
            }
        }

        /// <summary>
        /// Saves the colours of the enabled user swatches as "R,G,B".
        /// </summary>
        public static void WriteUserColor(RadioButton[] UserColor)
        {
            RegistryKey Key = ElbeDex.openModelRegistry();
            for (int i = 0; UserColor.Length > i; i++)
            {
                SolidColorBrush Brush = UserColor[i].Background as SolidColorBrush;
                Key.SetValue("UserColor" + i, UserColor[i].IsEnabled && Brush != null ? Brush.Color.R + "," + Brush.Color.G + "," + Brush.Color.B : "");
            }
        }
    }
}
