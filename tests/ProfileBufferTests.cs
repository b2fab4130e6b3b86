/*
 * Edits profile buffers in memory through the Set methods of ElbeDex, DalviRo and
 * PredatorCestus500 and reads them back through the same class's getters, with no device. The
 * buffers are either zeroed (five of ElbeDex.ProfileSize) or loaded from the default profile
 * files. These checks cover lighting, buttons and macros, DPI, polling rate, calibration and
 * profile names.
 */
using HID;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Edits of a profile buffer read back through the same protocol class.
    /// </summary>
    public class ProfileBufferTests
    {
        static string[] L = Language.LanguageArray[0];

        /// <summary>
        /// Five zeroed buffers, one per profile, each with room for the settings and the macro area
        /// that follows them.
        /// </summary>
        static byte[][] Profiles()
        {
            byte[][] Data = new byte[5][];
            for (int i = 0; i < 5; i++) Data[i] = new byte[ElbeDex.ProfileSize];
            return Data;
        }

        [Fact]
        public void ElbeDexLedColourReadsBack()
        {
            byte[][] Data = Profiles();
            ElbeDex.SetLEDMode(null, L[74], L[78], Data, 1, new byte[] { 10, 20, 30 });
            // The colour set after the mode replaces the one passed to SetLEDMode, and reads back
            // as decimal strings at entries 0x13 to 0x15.
            ElbeDex.SetLEDColor(null, L[74], L[78], Data, 1, new byte[] { 40, 50, 60 });
            string[] Setting = ElbeDex.GetLEDSetting(Data, 1);
            Assert.Equal(L[78], Setting[4]);
            Assert.Equal(new[] { "40", "50", "60" }, new[] { Setting[0x13], Setting[0x14], Setting[0x15] });
        }

        [Fact]
        public void ElbeDexBreathBrightnessAndSpeedReadBack()
        {
            byte[][] Data = Profiles();
            ElbeDex.SetLEDMode(null, L[72], L[79], Data, 0, new byte[] { 1, 2, 3 });
            ElbeDex.SetLEDBrightness(null, L[72], L[79], 60, Data, 0);
            ElbeDex.SetLEDSpeed(null, L[72], L[79], 3, Data, 0);
            string[] Setting = ElbeDex.GetLEDSetting(Data, 0);
            Assert.Equal(new[] { L[72], L[79], "60", "3" }, Setting[0..4]);
            DalviRo.SetLEDMode(null, L[72], L[79], Data, 1, new byte[] { 1, 2, 3 });
            Assert.Equal(new[] { L[72], L[79] }, DalviRo.GetLEDSetting(Data, 1)[0..2]);
        }

        [Fact]
        public void ElbeDexWheelEffectsKeepToTheWheel()
        {
            byte[][] Data = Profiles();
            // For this effect, the colour reads back at entries 0x1C to 0x1E of the setting.
            ElbeDex.SetLEDMode(null, L[73], L[79], Data, 0, new byte[] { 0, 174, 199 });
            Assert.Equal(new[] { "0", "174", "199" }, ElbeDex.GetLEDSetting(Data, 0)[0x1C..0x1F]);
            ElbeDex.SetLEDMode(null, L[73], L[85], Data, 0, new byte[] { 1, 2, 3 });
            // The second effect is expected to write 7 at 0xD1 and leave 0 at 0x72.
            Assert.Equal(new byte[] { 7, 0 }, new[] { Data[0][0xD1], Data[0][0x72] });
        }

        [Fact]
        public void MacroAssignedToButtonFillsItsSlot()
        {
            byte[][] Data = Profiles();
            // The file is written to the working directory, and the macro takes its name from the
            // file name without the extension.
            System.IO.File.WriteAllLines("Fire.pmac", new[] { "Key down,A,,Key down,30,False" });
            ElbeDex.SetMacroMethed("B1", "singlekey", "Fire.pmac", Data, 0);
            // The slot for B1 starts at 0x700. Byte 3 holds 1 action byte, byte 5 holds 8 name
            // bytes ("Fire" in UTF-16), and the name starts at byte 6.
            Assert.Equal(new byte[] { 1, 0, 3, 1, 0, 8, (byte)'F' }, Data[0][0x700..0x707]);
            PredatorCestus500.SetButton("B2", "singlekey", L[66], "", Data, 1, "", "Fire.pmac");
            Assert.Equal("Fire", PredatorCestus500.LoadKey(Data, 1, Language.Lan)[1][0]);
        }

        [Fact]
        public void ElbeDexSensitivityLevelsReadBack()
        {
            byte[][] Data = Profiles();
            ElbeDex.SetDPIValue(4, 0x140, Data, 0);
            ElbeDex.SetDPIONOFF(1, true, Data, 0);
            // 0x140 is stored little-endian as 0x40, 1, twice in a row.
            Assert.Equal(new byte[] { 0x40, 1, 0x40, 1 }, ElbeDex.GetDPIValue(4, Data, 0)[0x10..0x14]);
            Assert.Equal(new[] { false, true }, ElbeDex.GetDPIONOFF(Data, 0)[..2]);
        }

        [Fact]
        public void ElbeDexPollingRateAndCalibrationReadBack()
        {
            byte[][] Data = Profiles();
            // Only rates with the "Hz" prefix are accepted. A rejected name returns false.
            Assert.False(ElbeDex.SetPollingRate("500", Data, 0));
            Assert.True(ElbeDex.SetPollingRate("Hz250", Data, 0));
            // "Hz250" is stored as 4, where "Hz500" gives 2.
            Assert.Equal(4, Data[0][0]);
            ElbeDex.SetCalMan("H3mm", Data, 0);
            Assert.Equal(1, ElbeDex.GetCalbration(Data, 0)[0]);
            ElbeDex.SetCalPreset(1, Data, 0);
            Assert.Equal(new byte[] { 2, 1 }, ElbeDex.GetCalbration(Data, 0));
            ElbeDex.SetManualCalbration(Data, 0, new byte[] { 0x30, 0x28 });
            // Manual calibration values are expected to replace the preset byte with 0xFF.
            Assert.Equal(new byte[] { 2, 0xFF }, ElbeDex.GetCalbration(Data, 0));
        }

        [Fact]
        public void ProfileNamesReadBack()
        {
            byte[][] Data = Profiles();
            ElbeDex.SetProfileName("Work", Data, 2);
            DalviRo.SetProfileName("Game", Data, 1);
            Assert.Equal("Work", ElbeDex.GetProfileName(Data)[2]);
            Assert.Equal("Game", DalviRo.GetProfileName(Data)[1]);
        }

        [Fact]
        public void DalviRoDpiLevelsReadBack()
        {
            byte[][] Data = Profiles();
            DalviRo.SetDPIONOFF(2, false, Data, 0);
            DalviRo.SetDPIValue(3, 0x20, Data, 0);
            bool[] OnOff = DalviRo.GetDPIONOFF(Data, 0);
            Assert.False(OnOff[2]);
            Assert.Equal(0x20, DalviRo.GetDPIValue(3, Data, 0)[3]);
        }

        [Fact]
        public void PredatorButtonAssignmentReadsBack()
        {
            byte[][] Data = Profiles();
            PredatorCestus500.SetButton("B1", "singlekey", L[64], L[11], Data, 0, "", "");
            string[][] Keys = PredatorCestus500.LoadKey(Data, 0, Language.Lan);
            Assert.Equal(L[11], Keys[0][0]);
            Assert.Equal(L[64], Keys[0][1]);
        }

        [Fact]
        public void DefaultProfilesGiveWorkingButtonsDpiAndLighting()
        {
            byte[][] Data = Profiles();
            // The relative path climbs four levels from the test output folder to the resource
            // files.
            for (int p = 0; p < 5; p++) Data[p] = System.IO.File.ReadAllBytes("../../../../002_ElbeDex/Resources/DefaultP" + (p + 1) + ".bin");
            string[][] Keys = ElbeDex.LoadKey(Data, 4, Language.Lan);
            Assert.Equal(new[] { L[10], L[11], L[13] }, new[] { Keys[0][0], Keys[1][0], Keys[2][0] });
            Assert.All(ElbeDex.GetDPIONOFF(Data, 4), Assert.True);
            Assert.Equal(L[78], ElbeDex.GetLEDSetting(Data, 4)[1]);
            // The default profile name is the L[207] label followed by the profile number.
            Assert.Equal(L[207] + "5", ElbeDex.GetProfileName(Data)[4]);
        }
    }
}
