/*
 * Writes a firmware image to a HID device in 2048-byte blocks, driven by two WPF dispatcher timers
 * on the UI thread. The Update timer sends one block per tick, then stops itself and hands over to
 * the GetCommandStatus timer. That timer reads the device's reply and restarts Update, stepping
 * the shared counter FwUpdateStatus[0] back by one when the block must be resent. CheckCMDOK
 * decides which of the two timers may act. Sending starts from the Start button, or on load
 * outside bootloader mode when the device version differs from mousever, and ends with a closing
 * command after the last block.
 */
using HID;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace FirmwareUpdate
{
    /// <summary>
    /// Interaction logic for FirmwareUpdate.xaml
    /// </summary>
    public partial class FirmwareUpdate : Window
    {
        /// <summary>
        /// Element 0 serves as the counter: below block it is the next block to send, and after
        /// that it counts ticks of the finishing phase.
        /// </summary>
        private int[] FwUpdateStatus = new int[2];
        private string MOUSEDEVICE;
        private string HIDDEVICE;
        private byte mousever;
        private byte[] FWData;
        private bool CheckCMDOK = true;
        private int FailedSends;
        private byte block;
        DispatcherTimer Update = new DispatcherTimer();
        DispatcherTimer GetCommandStatus = new DispatcherTimer();
        private bool loader;
        public FirmwareUpdate(string strHidDevice, string strMouseDevice, byte Ver, byte[] Data, bool bootloader)
        {
            InitializeComponent();
            this.Closed += this.Window_Closed;
            this.Loaded += this.Window_Loaded;
            MOUSEDEVICE = strMouseDevice;
            HIDDEVICE = strHidDevice;
            mousever = Ver;
            FWData = Data;
            loader = bootloader;
            // Integer division, so a 10240-byte image gives 5 blocks, indices 0 to 4.
            block = (byte)(FWData.Length / 2048);
            // Blocks go out at most every 100 ms, and the status check waits 800 ms after each
            // send before reading the reply.
            Update.Interval = new TimeSpan(0, 0, 0, 0, 100);
            Update.Tick += UpdateFirmwareTimer_Tick;
            GetCommandStatus.Interval = new TimeSpan(0, 0, 0, 0, 800);
            GetCommandStatus.Tick += GetCommandStatus_Tick;
            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            
            if (button.Name == "START")
            {
                button.IsEnabled = false;
                CANCEL.IsEnabled = false;
                MessageLabel.Text = "Downloading.....";
                // Outside bootloader mode a feature report goes to the device before the transfer,
                // while in bootloader mode blocks are sent directly.
                if (!loader)
                {
                    byte[] bytes = { 0x0c, 0xc4, 0x05, 0x00, 0x00 };
                    HID.Functions.SetFeature(bytes, HIDDEVICE, 2053, -1);
                }
                Update.Start();
                
            }
            else if (button.Name == "CANCEL")
            {
                // Returns true when the button's caption equals language entry 201 and false
                // otherwise; setting DialogResult closes the dialog.
                if (button.Content.ToString() == HID.Language.LanguageArray[0][201])
                {
                    this.DialogResult = true;
                }
                else
                {
                    this.DialogResult = false;
                }
            }
           
        }
        void GetCommandStatus_Tick(object sender, EventArgs e)
        {
            if (!CheckCMDOK)
            {
                // The status is read after every block, the last one included (index equal to
                // block), so a rejected last block is sent again too.
                if (FwUpdateStatus[0] <= block)
                {
                    byte[] result;
                    // Interface mi_00 is read with report ID 0, and other interfaces with report
                    // ID 12.
                    if (MOUSEDEVICE.Contains("mi_00"))
                    {
                        result = HID.Functions.GetFeature(0, MOUSEDEVICE, 2053);
                    }
                    else
                    {
                        result = HID.Functions.GetFeature(12, MOUSEDEVICE, 2053);
                    }
                    // Any reply other than 0xB0 counts as a rejection, so the counter steps back
                    // and the next Update tick resends the same block; for example, after block 3
                    // is rejected the counter goes from 4 back to 3.
                    if (result[1] != 0xB0)
                    {
                        FwUpdateStatus[0]--;
                        CheckCMDOK = true;
                        Update.Start();
                    }
                    else if (result[1] == 0xB0)
                    {
                        CheckCMDOK = true;
                        Update.Start();
                    }
                }
                else
                {
                    CheckCMDOK = true;
                    Update.Start();
                }
            }
        }
        private void Window_Closed(object sender, EventArgs e)
        {
            // Stopping both timers keeps their ticks from reaching the device or the controls
            // after the window has closed.
            Update.Stop();
            GetCommandStatus.Stop();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Functions.GetFirmwareVer(HIDDEVICE);
            if (!loader)
            {
                // When the device already reports the version passed in, the dialog closes with
                // true and nothing is sent.
                if (mousever == Functions.GetFirmwareVer(HIDDEVICE))
                {
                    this.DialogResult = true;
                    return;
                }
                START.IsEnabled = false;
                CANCEL.IsEnabled = false;
                MessageLabel.Text = HID.Language.LanguageArray[0][135];
                if (!loader)
                {
                    byte[] bytes = { 0x0c, 0xc4, 0x05, 0x00, 0x00 };
                    HID.Functions.SetFeature(bytes, HIDDEVICE, 2053, -1);
                }
                // Starting here sends blocks without waiting for the Start button.
                Update.Start();
            }
        }
        private void OK_Click(object sender, RoutedEventArgs e)
        {

        }
        private void UpdateFirmwareTimer_Tick(object sender, EventArgs e)
        {
            if (CheckCMDOK)
            {
                // While blocks remain, one is sent per tick; the progress bar counts the block
                // being sent, so with 4 blocks, block 0 shows 25 and the last block shows 100.
                if (FwUpdateStatus[0] < block)
                {
                    //更新率：进度条 progressBar
                    progressBar.Value = (int)((double)(FwUpdateStatus[0] + 1) / block * 100);
                    // Report layout: byte 0 is the report ID, byte 1 the command, byte 2 the block
                    // index, byte 3 the checksum, and bytes 4 to 2051 the block's data; byte 2052
                    // stays zero.
                    byte[] SendData = new byte[2053];
                    byte checksum = 0;
                    for (int d = 2048 * FwUpdateStatus[0]; d < 2048 * (FwUpdateStatus[0] + 1); d++)
                    {
                        SendData[d - 2048 * FwUpdateStatus[0] + 4] = FWData[d];
                    }
                    SendData[0] = 0x0A; //ReportID
                    SendData[1] = 0x10; //Command ID
                    SendData[2] = (byte)FwUpdateStatus[0]; //Block index
                    SendData[3] = 0x00;//Check sum
                    // Sums bytes 4 to 2052 modulo 256, then stores the two's complement so that
                    // these bytes plus the checksum total zero; for example, a sum of 0x30 gives
                    // 0xD0.
                    for (int d = 4; d < 2053; d++)
                    {
                        checksum += SendData[d];
                    }
                    // A zero sum skips the subtraction, because 0xff - 0 + 1 is 256 and would
                    // overflow Convert.ToByte.
                    if (checksum != 0)
                    {
                        checksum = Convert.ToByte(0xff - checksum + 1);
                    }

                    SendData[3] = checksum;
                    // A failed send leaves the counter unchanged, so the next tick retries the
                    // same block.
                    if (!HID.Functions.SetFeature(SendData, HIDDEVICE, 2053, -1))
                    {
                        // FailedSends counts every failed send in the session, not only
                        // consecutive ones. On the hundredth failure the update is abandoned.
                        FailedSends++;
                        if (FailedSends == 100)
                        {
                            Update.Stop();
                            GetCommandStatus.Stop();
                            MessageLabel.Text = "Please replug your device.";
                            CANCEL.IsEnabled = true;
                            return;
                        }
                    }
                    else
                    {
                        // After a successful send Update stops, and CheckCMDOK stays false until
                        // the status check has read the reply.
                        FwUpdateStatus[0] = FwUpdateStatus[0] + 1;
                        Per.Content = progressBar.Value + " / 100%";
                        GetCommandStatus.Start();
                        CheckCMDOK = false;
                        Update.Stop();
                    }
                }
                else
                {
                    // Once every block has been sent, the counter keeps rising by one on each 100
                    // ms tick as a finishing phase.
                    GetCommandStatus.Stop();
                    FwUpdateStatus[0]++;
                    // On the first tick after the last block, the closing command goes to the
                    // mouse interface: a 9-byte report with ID 0 for mi_00, or the 2053-byte
                    // report with ID 12 for other interfaces.
                    if (FwUpdateStatus[0] == block + 1)
                    {
                        if (MOUSEDEVICE.Contains("mi_00"))
                        {
                            byte[] HeadCmd = { 0x00, 0xC4, 0x01, 0x00, 0x00 };
                            HID.Functions.SetFeature(HeadCmd, MOUSEDEVICE, 9, -1);
                        }
                        else
                        {
                            byte[] HeadCmd = { 0x0c, 0xc4, 0x01, 0x00, 0x00 };
                            HID.Functions.SetFeature(HeadCmd, MOUSEDEVICE, 2053, -1);
                        }
                    }
                    // Twenty-nine ticks later, about 2.9 s, the timer stops and the Cancel button
                    // is enabled so the user can close the dialog.
                    if (FwUpdateStatus[0] == block + 30)
                    {
                        Update.Stop();
                        CANCEL.IsEnabled = true;
                        START.Visibility = Visibility.Hidden;
                        MessageLabel.Text = HID.Language.LanguageArray[0][195];
                    }
                }
            }
        }
    }
}
