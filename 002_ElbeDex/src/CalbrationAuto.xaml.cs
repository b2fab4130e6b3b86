/*
 * Shows and sets the current profile's lift-off distance: 3 mm is checked when the first
 * calibration byte of that profile is 0x01, and OK hands the checked button's name to SetCalMan
 * for the same profile.
 */
using System.Windows;

namespace ElbeDex
{
    /// <summary>
    /// Lift-off distance of the current profile: 2 mm or 3 mm, stored on OK.
    /// </summary>
    public partial class CalbrationAuto : Window
    {
        public CalbrationAuto()
        {
            InitializeComponent();
            H3mm.IsChecked = HID.ElbeDex.GetCalbration(Define.ProfileData, Define.NowProfile)[0] == 0x01;
            // Any other byte value, zero included, shows as 2 mm.
            H2mm.IsChecked = !H3mm.IsChecked;
            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.SetCalMan(H3mm.IsChecked == true ? H3mm.Name : H2mm.Name, Define.ProfileData, Define.NowProfile);
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
