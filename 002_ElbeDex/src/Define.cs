using System;

namespace ElbeDex
{
    /// <summary>
    /// State the screens share: the mouse's device path, the profile buffers (as read, as last
    /// written, and the defaults), the current profile and profile count, and the folders of the
    /// profile and macro files.
    /// </summary>
    public static class Define
    {
        public static string HIDDEVICE = "";
        public static byte[][] ProfileData = NewProfiles();
        public static byte[][] ProfileOLDData = NewProfiles();
        public static byte[][] ProfileDefaultData = NewProfiles();
        public static byte ProfileONOFF = 5;
        public static byte NowProfile = 0;
        static string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Alririo\\PredatorCestus500\\";
        public static string ProfileFolder = Folder + "Profile\\";
        /// <summary>
        /// The folder HID.ElbeDex strips from a macro file's path to get the macro's name.
        /// </summary>
        public static string MacroFolder = Folder + "Macro\\";
        /// <summary>
        /// Name of the macro chosen last in the macro editor.
        /// </summary>
        public static string MacroSelectName = "";
        /// <summary>
        /// Caption of the button function chosen last in the button assignment.
        /// </summary>
        public static string ButtonFunction = "";

        internal static byte[][] NewProfiles()
        {
            byte[][] Data = new byte[HID.ElbeDex.ProfileMax][];
            for (int i = 0; Data.Length > i; i++) Data[i] = new byte[HID.ElbeDex.ProfileSize];
            return Data;
        }
    }
}
