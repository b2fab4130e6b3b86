using System;
using System.Windows;

namespace ElbeDex
{
    /// <summary>
    /// Manual calibration: while the mouse is in calibration mode it reports the surface quality
    /// (0x03 0xAB reports, minimum at byte 3 and current at byte 4); OK stores the last values in
    /// the current profile. Closing ends calibration mode.
    /// </summary>
    public partial class CalbrationManual : Window
    {
        byte[] Value;

        public CalbrationManual()
        {
            InitializeComponent();
            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);
        }

        public void GetHIDRawData(byte[] Data)
        {
            Value = new byte[] { Data[3], Data[4] };
            MinSQ.Text = Data[3].ToString();
            SQ.Text = Data[4].ToString();
            OK.IsEnabled = true;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.SetManualCalbration(Define.ProfileData, Define.NowProfile, Value);
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            HID.ElbeDex.LeaveCalibrationMode(Define.HIDDEVICE, Define.HIDDEVICE);
        }
    }
}
