using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using HID;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The device jobs of the protocol classes, run against the stand-in mouse.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Expected labels are taken from the first language table, so the assertions follow
        /// whatever text that table holds.
        /// </summary>
        static string[] L = Language.LanguageArray[0];
        StubMouse Mouse;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own path and stub.
        /// </summary>
        string Path = "stub-" + Guid.NewGuid();

        public DeviceTests()
        {
            Mouse = new StubMouse(Path, 9);
            // After this, every path lookup through Functions finds only this stub; any other
            // path, such as "missing", finds nothing.
            Functions.Devices = new StubDeviceList(Mouse);
        }

        static void WaitFor(Func<bool> Done)
        {
            // Polls every 20 ms for up to 200 seconds, then asserts once more, so a write that
            // never finishes fails the test instead of hanging it.
            Stopwatch Clock = Stopwatch.StartNew();
            while (!Done() && Clock.Elapsed.TotalSeconds < 200) System.Threading.Thread.Sleep(20);
            Assert.True(Done());
        }

        /// <summary>
        /// Profile p's settings byte at offset i.
        /// </summary>
        int Settings(int p, int i) { return 0x100 + 0x700 * p + i; }

        [Fact]
        public void ReadAllProfilesWithCurrentProfileAndCount()
        {
            // The read is expected to unpack this system byte into Now = 2 (low nibble of 0x42)
            // and OnOff = 4 (high nibble).
            Mouse.Memory[0x19] = 0x42;
            Mouse.Memory[Settings(3, 0xB)] = 0x63;
            // Button 1 of profile 3 holds a macro named "M1" with one action byte.
            Mouse.Memory[Settings(3, 0x650 + 5)] = 6;
            // The second 0x100-byte slot of profile 3's macro area in device memory belongs to
            // button 1.
            int Slot = 0x3000 + 0xA00 * 3 + 0x100;
            // One action byte follows the name.
            Mouse.Memory[Slot + 3] = 1;
            // The name length is counted in bytes: "M1" in UTF-16 takes 4.
            Mouse.Memory[Slot + 5] = 4;
            Encoding.Unicode.GetBytes("M1").CopyTo(Mouse.Memory, Slot + 6);
            // Actions start 46 (0x2E) bytes into the slot. In the profile buffer, this slot's
            // actions land at 0x700 + 0x100 + 0x2E = 0x72E + 0x100, which is checked below.
            Mouse.Memory[Slot + 46] = 0x04;
            byte Now = 0, OnOff = 0;
            byte[][] Data = ElbeDex.ReadAllProifleData(Path, Path, ref Now, ref OnOff);
            Assert.Equal(2, Now);
            Assert.Equal(4, OnOff);
            Assert.Equal(0x63, Data[3][0xB]);
            Assert.Equal(3, ElbeDex.GetDPILevel(Data, 3));
            string[][] Keys = ElbeDex.LoadKey(Data, 3, Language.Lan);
            Assert.Equal(new[] { "M1", L[66] }, new[] { Keys[1][0], Keys[1][1] });
            Assert.Equal(0x04, Data[3][0x72E + 0x100]);
            // The stub holds 0 after the action, yet the byte read back is expected to be 0xFF.
            Assert.Equal(0xFF, Data[3][0x72F + 0x100]);
        }

        [Fact]
        public void ApplyWritesChangedProfilesAndReadsThemBack()
        {
            byte Now = 0, OnOff = 0;
            byte[][] Data = ElbeDex.ReadAllProifleData(Path, Path, ref Now, ref OnOff);
            // The untouched copies let the write compare old and new data for each profile.
            byte[][] Old = new byte[5][];
            for (int p = 0; p < 5; p++) Old[p] = (byte[])Data[p].Clone();
            ElbeDex.SetButton("B2", "singlekey", L[62], "A", Data, 1, "1E", "");
            ElbeDex.SetPollingRate("Hz500", Data, 4);
            // The counter grows on each 0xC4 0x00 report. Waiting for it to pass this value, and
            // not only for the progress to reach 100, makes sure the commit has arrived.
            int Commits = Mouse.Commits;
            ElbeDex.WriteAllProifleData(Path, Path, ref Data, ref Old);
            WaitFor(() => ElbeDex.ProgressValue >= 100 && Mouse.Commits > Commits);
            byte[][] Back = ElbeDex.ReadAllProifleData(Path, Path, ref Now, ref OnOff);
            // "Hz500" is stored as 2 in settings byte 0.
            Assert.Equal(2, Back[4][0]);
            Assert.Equal(Data[4][..0x700], Back[4][..0x700]);
            string[][] Keys = ElbeDex.LoadKey(Back, 1, Language.Lan);
            Assert.Equal(new[] { "A", L[62], "1E" }, new[] { Keys[1][0], Keys[1][1], Keys[1][3] });
        }

        [Fact]
        public void SwitchTheActiveProfile()
        {
            // The count 5 and the active profile 3 come back through different getters. Each
            // profile change sends one commit, which the count of 2 below checks.
            ElbeDex.ChangeProfile(Path, 5, 3);
            Assert.Equal(3, Functions.GetProfileNum(Path, Path));
            Assert.Equal(5, ElbeDex.GetProfileNum(Path));
            DalviRo.ChangeProfile(Path, 3, 2);
            Assert.Equal(2, Functions.GetProfileNum(Path, Path));
            Assert.Equal(3, DalviRo.GetProfileNum(Path));
            Assert.Equal(2, Mouse.Commits);
            // The DalviRo mouse has three profiles: a larger count is written back as 3, profile 0.
            DalviRo.SetProfileNum(Path, 4, 1);
            Assert.Equal(3, DalviRo.GetProfileNum(Path));
            Assert.Equal(0, Functions.GetProfileNum(Path, Path));
        }

        [Fact]
        public void MacroWrittenToAButtonReadsBack()
        {
            // LoadKey reports the macro under this path with ".pmac" stripped, so the full
            // temporary path becomes the expected button name.
            string File = System.IO.Path.GetTempPath() + "M" + Environment.ProcessId % 1000 + ".pmac";
            System.IO.File.WriteAllLines(File, new[] { "Key down,A,,Key down,30,False", "Time Delay,50,ms,Time Delay,0,True", "Key up,A,,Key up,30,False" });
            byte Now = 0, OnOff = 0;
            byte[][] Data = ElbeDex.ReadAllProifleData(Path, Path, ref Now, ref OnOff);
            byte[][] Old = new byte[5][];
            for (int p = 0; p < 5; p++) Old[p] = (byte[])Data[p].Clone();
            ElbeDex.SetButton("B3", "singlekey", L[66], "", Data, 0, "", File);
            ElbeDex.SetMacroMethed("B3", "singlekey", File, Data, 0);
            int Commits = Mouse.Commits;
            ElbeDex.WriteAllProifleData(Path, Path, ref Data, ref Old);
            WaitFor(() => ElbeDex.ProgressValue >= 100 && Mouse.Commits > Commits);
            // The file is deleted before reading back, so the checks rely only on what the stub
            // stored.
            System.IO.File.Delete(File);
            byte[][] Back = ElbeDex.ReadAllProifleData(Path, Path, ref Now, ref OnOff);
            string[][] Keys = ElbeDex.LoadKey(Back, 0, Language.Lan);
            Assert.Equal(new[] { File.Replace(".pmac", ""), L[66], "1" }, new[] { Keys[2][0], Keys[2][1], Keys[2][2] });
            // B3 is button index 2, so its actions sit at 0x72E + 0x200. The rows become key down
            // A (0x04), a delay of 1 followed by 50 as a little-endian 16-bit value (50, 0), and
            // key up A (0x04 | 0x80 = 0x84).
            Assert.Equal(new byte[] { 0x04, 1, 50, 0, 0x84 }, Back[0][(0x72E + 0x200)..(0x733 + 0x200)]);
        }

        [Fact]
        public void SystemFlagsAndLedDemoMode()
        {
            ElbeDex.SetSYSTEMFlag(Path, 1);
            ElbeDex.SetEEPROMFlag(Path, 1);
            ElbeDex.SetProfileONOFF(Path, 1);
            Assert.Equal(new byte[] { 1, 1, 1 }, new[] { ElbeDex.GetSYSTEMFlag(Path), ElbeDex.GetEEPROMFlag(Path), ElbeDex.GetProfileONOFF(Path) });
            // The stub starts with LedDemo true and clears it only when byte 3 of a 0xC4 0x10
            // report is zero.
            PredatorCestus500.EnableLEDDemoMode(Path, 0);
            Assert.False(Mouse.LedDemo);
            DalviRo.EnableLEDDemoMode(Path, 1);
            Assert.True(Mouse.LedDemo);
            // The stub answers 0xD0 with the version passed to its constructor.
            Assert.Equal(9, Functions.GetFirmwareVer(Path));
        }

        [Fact]
        public void RestoreWritesTheDefaultSettingsOfEveryProfile()
        {
            byte[][] Default = new byte[5][], Data = new byte[5][], Old = new byte[5][];
            for (int p = 0; p < 5; p++)
            {
                Default[p] = new byte[ElbeDex.ProfileSize];
                Data[p] = new byte[ElbeDex.ProfileSize];
                Old[p] = new byte[ElbeDex.ProfileSize];
                // Each profile gets a different marker, so profile 4 must show 0x64 both in stub
                // memory and in Data after the restore.
                Default[p][0x10] = (byte)(0x60 + p);
            }
            ElbeDex.WriteRestoreData(Path, Default, Data, Old);
            WaitFor(() => ElbeDex.ProgressValue >= 100 && Mouse.Commits > 0);
            Assert.Equal(0x64, Mouse.Memory[Settings(4, 0x10)]);
            Assert.Equal(0x64, Data[4][0x10]);
        }

        [Fact]
        public void FirmwareBlocksAreAcknowledged()
        {
            byte[] Block = new byte[2053];
            // The stub adds bytes 3 to 2052 modulo 256: 0xD0 + 0x30 = 0x100 gives 0, the sum it
            // accepts.
            Block[0] = 0x0A; Block[1] = 0x10; Block[4] = 0x30; Block[3] = 0xD0;
            // Puts the stub into download mode. Without it, every block is answered with 0xB1.
            Functions.SetFeature(new byte[] { 0x0c, 0xc4, 0x05, 0x00, 0x00 }, Path, 2053, -1);
            Assert.True(Functions.SetFeature(Block, Path, 2053, -1));
            Assert.Equal(0xB0, Functions.GetFeature(12, Path, 2053)[1]);
            // The block index is byte 2 (0), and the stored data starts at byte 4.
            Assert.Equal(0x30, Mouse.Firmware[0][0]);
        }

        [Fact]
        public void MissingDeviceFailsTheWrite()
        {
            // With no device under this path, SetFeature returns false and the flag read yields 0.
            Assert.False(Functions.SetFeature(new byte[] { 0x0C, 0xDE, 0x12, 0, 1 }, "missing", 0x805, 0));
            Assert.Equal(0, ElbeDex.GetEEPROMFlag("missing"));
        }
    }
}
