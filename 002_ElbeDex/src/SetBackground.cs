/*
 * Applies images from URIs as backgrounds of WPF controls and keeps page and button selection
 * flags as shared static state. Each BackGround overload loads a BitmapImage from the Uri and
 * wraps it in an ImageBrush for the control's Background, except the Image overload, which sets
 * Source directly. A null Uri makes the BitmapImage constructor throw ArgumentNullException, which
 * is caught, so the control is left unchanged. Page_Select and Button_Select overwrite all six
 * page flags or all eight button flags in a single call, and other code can read the fields
 * directly.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;

namespace ElbeDex
{
    static class SetBackground
    {
        /// <summary>
        /// Six flags, assigned in order from P1 to P6 by Page_Select.
        /// </summary>
        internal static bool Page1S, Page2S, Page3S, Page4S, Page5S, Page6S;
        /// <summary>
        /// Eight flags, assigned in order from P1 to P8 by Button_Select.
        /// </summary>
        internal static bool B1C, B2C, B3C, B4C, B5C, B6C, B7C, B8C;

        /// <summary>
        /// The brush is created before the try, so on a null Uri it is simply discarded and
        /// Control.Background keeps its previous value.
        /// </summary>
        internal static void BackGround(Label Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                // Nulling the local only drops this method's reference; the control still holds
                // the brush.
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(Window Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        /// <summary>
        /// Image is painted through Source rather than Background, so no brush is created here.
        /// </summary>
        internal static void BackGround(System.Windows.Controls.Image Control, Uri Source)
        {
            try {
                Control.Source = new BitmapImage(Source);
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(Slider Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(CheckBox Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(Grid Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(ComboBox Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(RadioButton Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        /// <summary>
        /// Also sets Foreground to LC; since that assignment sits inside the try after the image
        /// load, a null Uri leaves both Background and Foreground unchanged.
        /// </summary>
        internal static void BackGround(TextBox Control, Uri Source, SolidColorBrush LC)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                Control.Foreground = LC;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(TextBox Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        internal static void BackGround(TextBlock Control, Uri Source)
        {
            ImageBrush MyBrush = new ImageBrush();
            try {
                MyBrush.ImageSource = new BitmapImage(Source);
                Control.Background = MyBrush;
                MyBrush = null;
            } catch (ArgumentNullException) { }
        }

        /// <summary>
        /// Replaces every page flag at once, so Page_Select(false, false, true, false, false,
        /// false) leaves Page3S as the only true flag; nothing here stops several arguments from
        /// being true together.
        /// </summary>
        internal static void Page_Select(bool P1, bool P2, bool P3, bool P4, bool P5, bool P6)
        {
            Page1S = P1;
            Page2S = P2;
            Page3S = P3;
            Page4S = P4;
            Page5S = P5;
            Page6S = P6;
        }

        /// <summary>
        /// Replaces all eight button flags in one call, in the same argument-to-field order as
        /// Page_Select, with no check that only one is true.
        /// </summary>
        internal static void Button_Select(
            bool P1, bool P2, bool P3, bool P4, bool P5, bool P6, bool P7, bool P8)
        {
            B1C = P1;
            B2C = P2;
            B3C = P3;
            B4C = P4;
            B5C = P5;
            B6C = P6;
            B7C = P7;
            B8C = P8;
        }
    }
}
