/*
 * Checks the key and macro translations with no device involved: key names to HID codes and scan
 * codes and back, macro file rows to the action bytes stored on the device, and recorded input
 * events to macro entries.
 */
using System.Collections;
using HID;
using Xunit;

namespace Tests
{
    public class MacroTests
    {
        [Fact]
        public void KeyNamesCodesAndScanCodesRoundTrip()
        {
            byte[] Button = ElbeDex.GetKeyboardData("A", "singlekey", "1E");
            // The key's HID usage code, 0x04 for A, sits at byte 2.
            Assert.Equal(new byte[] { 2, 0, 0x04, 0, 0 }, Button);
            Assert.Equal("A", Macro.GetKeyData(Button[2])[0]);
            Assert.Equal(0x1E, Macro.GetScanCode(Button[2], "A"));
            // A key-up action is the key code with the high bit set: 0x04 | 0x80 = 0x84.
            Assert.Equal(0x84, Macro.GetKeyScanCode("A", Macro.KeyUp, 0x1E));
            // An extended key is told from its plain twin by its scan code.
            Assert.Equal("R-Ctrl", Macro.GetKeyData(Macro.GetKeyScanCode("R-Ctrl", Macro.KeyDown, 0x9D))[0]);
        }

        [Fact]
        public void MacroFileRowsBecomeDeviceBytes()
        {
            byte[] Raw = ElbeDex.loadmacrofile(new[] { "Key down,A,,Key down,30,False", "Time Delay,300,ms,Time Delay,0,True", "Key up,A,,Key up,30,False" }, "singlekey");
            // A 300 ms delay is marker 1 followed by 300 = 0x012C as little-endian bytes 44, 1.
            Assert.Equal(new byte[] { 0x04, 1, 44, 1, 0x84 }, Raw[46..]);
            // Byte 3 counts the five action bytes.
            Assert.Equal(5, Raw[3]);
        }

        static ArrayList[] Event(int Type, params int[] Fields)
        {
            // Builds a raw event: the first list holds 0 and the type. Fields go into list 1 for
            // type 1, otherwise into list 2.
            ArrayList[] Raw = { new ArrayList { 0, Type }, new ArrayList(), new ArrayList(), new ArrayList() };
            Raw[Type == 1 ? 1 : 2].AddRange(Fields);
            return Raw;
        }

        [Fact]
        public void RecordMacroDecodesKeysAndButtons()
        {
            Macro.StartRecord(0);
            Macro.Macrox Key = Macro.RecordMacro(Event(1, 0x1D, 3, 0));
            Assert.Equal(new[] { "R-Ctrl", Macro.KeyUp, "9D", "0" }, new[] { Key.Button, Key.Action, Key.Kcode, Key.Delay });
            Macro.Macrox Click = Macro.RecordMacro(Event(0, 0x04, 0));
            Assert.Equal(new[] { "Right Click", Macro.KeyDown }, new[] { Click.Button, Click.Action });
            Assert.Equal("Scroll Down", Macro.RecordMacro(Event(0, 0x400, -120)).Button);
            Assert.Null(Macro.RecordMacro(Event(2)).Button);
            // Four events are recorded, and three are expected in the list.
            Assert.Equal(3, Macro.MacroList.Count);
        }
    }
}
