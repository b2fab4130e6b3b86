using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace HID
{
    /// <summary>
    /// Caption table of the screens. LanguageArray[0] holds the captions of the current language
    /// (Lan); the markup is written in 1033 (English), whose captions are the entries below, so
    /// SetLanguage turns a 1033 caption into the entry of the same index in another table.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Current language id.
        /// </summary>
        public static int Lan = 1033;
        /// <summary>
        /// Tables by language id; only 1033 ships.
        /// </summary>
        static Dictionary<int, string[]> Tables = new Dictionary<int, string[]> { { 1033, English() } };
        /// <summary>
        /// [0] is the table of the current language.
        /// </summary>
        public static string[][] LanguageArray = new string[][] { Tables[Lan] };

        static string[] English()
        {
            string[] T = new string[213];
            T[10] = "Left Button"; T[11] = "Right Button"; T[13] = "Middle Button";
            T[14] = "DPI Up"; T[15] = "DPI Down"; T[16] = "DPI Cycle";
            T[17] = "Profile Up"; T[18] = "Profile Down"; T[19] = "Profile Cycle";
            T[20] = "Forward"; T[21] = "Backward"; T[22] = "Scroll Up"; T[23] = "Scroll Down";
            T[26] = "Sniper"; T[27] = "Volume Up"; T[28] = "Volume Down";
            T[31] = "Play/Pause"; T[32] = "Stop"; T[33] = "Next Track"; T[34] = "Previous Track";
            T[41] = "Rename"; T[43] = "Delete";
            T[62] = "Keyboard Function"; T[64] = "Mouse Function"; T[66] = "Macro"; T[67] = "Application";
            T[72] = "All LED"; T[73] = "Zone 2 Game Controller"; T[74] = "Zone 1 Logo"; T[75] = "Zone 3 Wheel";
            T[78] = "BasicMode"; T[79] = "Breath"; T[80] = "Color Cycle Fixed"; T[81] = "Color Cycle Monochrome";
            T[82] = "Color Cycle Monochrome CCW"; T[83] = "Color Cycle Rainbow";
            T[85] = "Flash Mode Fixed"; T[86] = "Flash Mode Rainbow";
            T[105] = "ON"; T[106] = "OFF";
            T[135] = "Updating the firmware, please do not unplug the device.";
            T[142] = "Import"; T[143] = "Export";
            T[185] = "Record"; T[186] = "Time Delay"; T[187] = "Key up"; T[188] = "Key down";
            T[190] = "Mute"; T[191] = "Disable";
            T[195] = "The firmware update is complete.";
            T[201] = "CANCEL";
            T[207] = "Profile"; T[210] = "Delete Profile"; T[211] = "Do you want to delete"; T[212] = "Drag to change the order";
            return T;
        }

        /// <summary>
        /// Sets the captions of the controls in Items, and of the controls inside them, from
        /// language Source to language Target.
        /// </summary>
        public static void SetLanguage(UIElementCollection Items, int Source, int Target)
        {
            string[] From, To;
            if (Source == Target || !Tables.TryGetValue(Source, out From) || !Tables.TryGetValue(Target, out To)) return;
            foreach (UIElement Item in Items) SetCaption(Item, From, To);
        }

        static void SetCaption(object Item, string[] From, string[] To)
        {
            if (Item is Panel) foreach (UIElement Child in ((Panel)Item).Children) SetCaption(Child, From, To);
            if (Item is TextBlock) ((TextBlock)Item).Text = Translate(((TextBlock)Item).Text, From, To);
            if (Item is HeaderedItemsControl && ((HeaderedItemsControl)Item).Header is string)
                ((HeaderedItemsControl)Item).Header = Translate((string)((HeaderedItemsControl)Item).Header, From, To);
            if (Item is ItemsControl) foreach (object Child in ((ItemsControl)Item).Items) SetCaption(Child, From, To);
            if (Item is Decorator) SetCaption(((Decorator)Item).Child, From, To);
            if (Item is ContentControl)
            {
                object Content = ((ContentControl)Item).Content;
                if (Content is string) ((ContentControl)Item).Content = Translate((string)Content, From, To);
                else SetCaption(Content, From, To);
            }
        }

        static string Translate(string Caption, string[] From, string[] To)
        {
            int i = Array.IndexOf(From, Caption);
            return i < 0 || To[i] == null ? Caption : To[i];
        }

        /// <summary>
        /// Text of a special-key name such as "COPY" or "ALT + TAB" in language lan. In 1033, the
        /// only language that ships, the names are their own text.
        /// </summary>
        public static string ReturnToolTipMultiLan(string Key, int lan)
        {
            return Key;
        }
    }
}
