using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace HID
{
    /// <summary>
    /// Key names, the key codes the mouse stores (HID usage codes, with the modifiers at 0x70 to
    /// 0x77) and the scan codes a recording delivers, and the recorder that turns raw input events
    /// into macro rows.
    /// </summary>
    public class Macro
    {
        /// <summary>
        /// One recorded event: key or button name, "Key down" or "Key up", milliseconds since the
        /// event before, and the scan code in hex.
        /// </summary>
        public class Macrox
        {
            public string Button;
            public string Action;
            public string Delay;
            public string Kcode;
        }

        /// <summary>
        /// Action names of a key row in a macro file.
        /// </summary>
        public const string KeyDown = "Key down";
        public const string KeyUp = "Key up";

        /// <summary>
        /// Events recorded since the last StartRecord.
        /// </summary>
        public static List<Macrox> MacroList = new List<Macrox>();

        class Key
        {
            public string Name;
            public byte Code;
            public byte Scan;
            public Key(string name, byte code, byte scan) { Name = name; Code = code; Scan = scan; }
        }

        /// <summary>
        /// Scan codes are set-1 make codes; an extended (E0) key has 0x80 added. The mouse buttons
        /// take 0xF0 and up, which no key uses.
        /// </summary>
        static List<Key> Keys = NewKeys();

        static List<Key> NewKeys()
        {
            List<Key> K = new List<Key>();
            string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            byte[] LetterScan = { 0x1E, 0x30, 0x2E, 0x20, 0x12, 0x21, 0x22, 0x23, 0x17, 0x24, 0x25, 0x26, 0x32, 0x31, 0x18, 0x19, 0x10, 0x13, 0x1F, 0x14, 0x16, 0x2F, 0x11, 0x2D, 0x15, 0x2C };
            for (int i = 0; i < 26; i++) K.Add(new Key(Letters[i].ToString(), (byte)(0x04 + i), LetterScan[i]));
            for (int i = 0; i < 10; i++) K.Add(new Key(((i + 1) % 10).ToString(), (byte)(0x1E + i), (byte)(0x02 + i)));
            string[] Names = { "Enter", "Esc", "Backspace", "Tab", "Space", "-", "=", "[", "]", "\\", "", ";", "'", "`", ",", ".", "/", "CapsLock" };
            byte[] Scans = { 0x1C, 0x01, 0x0E, 0x0F, 0x39, 0x0C, 0x0D, 0x1A, 0x1B, 0x2B, 0, 0x27, 0x28, 0x29, 0x33, 0x34, 0x35, 0x3A };
            for (int i = 0; i < Names.Length; i++) if (Names[i] != "") K.Add(new Key(Names[i], (byte)(0x28 + i), Scans[i]));
            for (int i = 0; i < 12; i++) K.Add(new Key("F" + (i + 1), (byte)(0x3A + i), (byte)(i < 10 ? 0x3B + i : 0x57 + i - 10)));
            Names = new string[] { "PrintScreen", "ScrollLock", "Pause", "Insert", "Home", "PageUp", "Delete", "End", "PageDown", "Right", "Left", "Down", "Up", "NumLock",
                "KeyPad/", "KeyPad*", "KeyPad-", "KeyPad+", "KeyPadEnter", "KeyPad1", "KeyPad2", "KeyPad3", "KeyPad4", "KeyPad5", "KeyPad6", "KeyPad7", "KeyPad8", "KeyPad9", "KeyPad0", "KeyPad." };
            Scans = new byte[] { 0xB7, 0x46, 0xC5, 0xD2, 0xC7, 0xC9, 0xD3, 0xCF, 0xD1, 0xCD, 0xCB, 0xD0, 0xC8, 0x45,
                0xB5, 0x37, 0x4A, 0x4E, 0x9C, 0x4F, 0x50, 0x51, 0x4B, 0x4C, 0x4D, 0x47, 0x48, 0x49, 0x52, 0x53 };
            for (int i = 0; i < Names.Length; i++) K.Add(new Key(Names[i], (byte)(0x46 + i), Scans[i]));
            K.Add(new Key("App", 0x65, 0xDD));
            Names = new string[] { "L-Ctrl", "L-Shift", "L-Alt", "L-Win", "R-Ctrl", "R-Shift", "R-Alt", "R-Win" };
            Scans = new byte[] { 0x1D, 0x2A, 0x38, 0xDB, 0x9D, 0x36, 0xB8, 0xDC };
            for (int i = 0; i < Names.Length; i++) K.Add(new Key(Names[i], (byte)(0x70 + i), Scans[i]));
            Names = new string[] { "Left Click", "Right Click", "Scroll Click", "Backward", "Forward", "Scroll Up", "Scroll Down" };
            for (int i = 0; i < Names.Length; i++) K.Add(new Key(Names[i], (byte)(0x78 + i), (byte)(0xF0 + i)));
            return K;
        }

        /// <summary>
        /// Name and scan code (hex) of a key code; an unknown code gives empty strings.
        /// </summary>
        public static string[] GetKeyData(byte Code)
        {
            Key K = Keys.Find(k => k.Code == Code);
            return K == null ? new string[2] { "", "" } : new string[2] { K.Name, string.Format("{0:X2}", K.Scan) };
        }

        /// <summary>
        /// Scan code of a key, by its name and else by its key code.
        /// </summary>
        public static byte GetScanCode(byte Code, string Name)
        {
            Key K = Keys.Find(k => k.Name == Name) ?? Keys.Find(k => k.Code == Code);
            return K == null ? (byte)0 : K.Scan;
        }

        /// <summary>
        /// Key code the mouse stores for a key row: the code of the key with that scan code (or,
        /// failing that, name), with 0x80 added for "Key up".
        /// </summary>
        public static byte GetKeyScanCode(string Name, string Action, int ScanCode)
        {
            Key K = Keys.Find(k => k.Scan == ScanCode) ?? Keys.Find(k => k.Name == Name);
            if (K == null) return 0;
            return (byte)(Action == KeyUp ? K.Code | 0x80 : K.Code);
        }

        static Stopwatch Clock = new Stopwatch();
        static bool First;

        /// <summary>
        /// Clears the last recording.
        /// </summary>
        public static void initKeyDatax()
        {
            MacroList.Clear();
            Clock.Reset();
        }

        /// <summary>
        /// Starts a recording that continues a list of Count rows; only then does the first event
        /// get the delay since the start.
        /// </summary>
        public static void StartRecord(int Count)
        {
            MacroList.Clear();
            First = Count == 0;
            Clock.Restart();
        }

        public static void StopRecord()
        {
            Clock.Stop();
        }

        /// <summary>
        /// Decodes one raw input event as the host hands it on: RawData[0][1] is the type (0 mouse,
        /// 1 keyboard, 2 HID), RawData[1] a keyboard's make code, flags (1 break, 2 E0) and
        /// virtual key, RawData[2] a mouse's button flags and button data (the wheel delta).
        /// An event that is no key or button change gives empty fields.
        /// </summary>
        public static Macrox RecordMacro(ArrayList[] RawData)
        {
            Macrox Event = new Macrox();
            Key K = null;
            int Type = Convert.ToInt32(RawData[0][1]);
            if (Type == 1)
            {
                int Flags = Convert.ToInt32(RawData[1][1]);
                int Scan = Convert.ToInt32(RawData[1][0]) + ((Flags & 2) != 0 ? 0x80 : 0);
                K = Keys.Find(k => k.Scan == Scan);
                Event.Action = (Flags & 1) != 0 ? KeyUp : KeyDown;
            }
            else if (Type == 0)
            {
                int Flags = Convert.ToInt32(RawData[2][0]);
                // Down and up flags of the five buttons alternate from bit 0; 0x400 is the wheel.
                for (int i = 0; i < 5 && K == null; i++)
                {
                    if ((Flags & (1 << (2 * i))) != 0) { K = Keys[Keys.Count - 7 + i]; Event.Action = KeyDown; }
                    else if ((Flags & (2 << (2 * i))) != 0) { K = Keys[Keys.Count - 7 + i]; Event.Action = KeyUp; }
                }
                if (K == null && (Flags & 0x400) != 0)
                {
                    K = Keys[Keys.Count - (Convert.ToInt16(RawData[2][1]) > 0 ? 2 : 1)];
                    Event.Action = KeyDown;
                }
            }
            if (K == null) return new Macrox();
            Event.Button = K.Name;
            Event.Kcode = string.Format("{0:X2}", K.Scan);
            // Outside a recording (the clock stopped) an event has no delay and is not kept.
            Event.Delay = First || !Clock.IsRunning ? "0" : Clock.ElapsedMilliseconds.ToString();
            if (!Clock.IsRunning) return Event;
            First = false;
            Clock.Restart();
            MacroList.Add(Event);
            return Event;
        }
    }
}
