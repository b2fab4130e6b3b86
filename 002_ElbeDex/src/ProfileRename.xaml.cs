/*
 * Dialog that renames a profile radio button. It preloads the button's current label, filters what
 * the user types, and writes the new name back to the button's Content only when OK is pressed, so
 * Cancel leaves it unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ElbeDex
{
    /// <summary>
    /// ProfileReName.xaml 的交互逻辑
    /// </summary>
    public partial class ProfileReName : Window
    {
        /// <summary>
        /// The radio button being renamed, kept so OK_Click can write the new name back to it.
        /// </summary>
        RadioButton Profile;
        public ProfileReName(RadioButton P)
        {
            InitializeComponent();
            KeyBoardS.Text = P.Content.ToString();
            Profile = P;
            HID.Language.SetLanguage(this.Main.Children, 1033, HID.Language.Lan);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Profile.Content = KeyBoardS.Text;
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Removes characters that Windows forbids in file names, one kind per call. Each Replace
        /// changes Text, which raises TextChanged again, so the handler reruns until no forbidden
        /// character remains. Only then does it check the length and the OK button.
        /// </summary>
        private void KeyBoardS_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox KeyBoardT = (TextBox)sender;
            if (KeyBoardT.Text.Contains("\\"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace("\\", "");
                return;
            }
            if (KeyBoardT.Text.Contains("/"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace("/", "");
                return;
            }
            if (KeyBoardT.Text.Contains(":"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace(":", "");
                return;
            }
            if (KeyBoardT.Text.Contains("*"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace("*", "");
                return;
            }
            if (KeyBoardT.Text.Contains("?"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace("?", "");
                return;
            }
            if (KeyBoardT.Text.Contains('\"'))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace("\"", "");
                return;
            }
            if (KeyBoardT.Text.Contains("<"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace("<", "");
                return;
            }
            if (KeyBoardT.Text.Contains(">"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace(">", "");
                return;
            }
            if (KeyBoardT.Text.Contains("|"))
            {
                KeyBoardT.Text = KeyBoardT.Text.Replace("|", "");
                return;
            }
            // Long names are cut to 23 characters. For example, a 30-character paste keeps its
            // first 23, and the call this change sets off then enables OK.
            if (KeyBoardT.Text.Length > 23)
            {
                KeyBoardT.Text = KeyBoardT.Text.Substring(0, 23);
                return;
            }
            // An empty name disables OK, so a profile cannot be renamed to nothing.
            if (KeyBoardT.Text.Length == 0)
            {
                OK.IsEnabled = false;
                return;
            }
            OK.IsEnabled = true;
        }
    }
}
