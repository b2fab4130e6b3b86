/*
 * Keeps the control's state and device lifecycle. The first time the control becomes visible, it
 * reads all profiles and offers a firmware update. When device flags ask for it, it rewrites the
 * system table or restores default profiles. It then starts one timer that repaints the lighting
 * preview from LED reports and another that switches to the profile linked to the foreground
 * program. Device reports arrive through GetHIDRawData, routed by their leading bytes. APPLYEN
 * compares Define.ProfileData with Define.ProfileOLDData to set APPLY and notify the host through
 * WS. SetDevicePath must run before first show.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace ElbeDex
{
    public partial class MainUserControl : UserControl
    {
        #region Var
        /// <summary>
        /// Set from SetDevicePath's MCUVER; because it is static, it holds whatever value the most
        /// recent call on any instance passed.
        /// </summary>
        private static int MCUSN = 0;
        /// <summary>
        /// Version number handed to the FirmwareUpdate dialog on first show, together with the
        /// firmware image from the resources.
        /// </summary>
        private const int FWVER = 9;
        /// <summary>
        /// Counts timer ticks that found write progress at 100. Write_Tick finishes at 2 and
        /// Restore_Tick at 3, and each resets it to 0, so the two timers must not run at the same
        /// time.
        /// </summary>
        private int Flag = 0;
        /// <summary>
        /// Value passed to EnableLEDDemoMode once a read or write has finished; 0x00 is passed
        /// before them.
        /// </summary>
        private const byte LEDDemoMode = 0x01;
        /// <summary>
        /// The nine user swatches S_1..S_9 and the nine basic swatches B_1..B_9, filled in the
        /// constructor; all eighteen share the LEDColor radio group in the markup.
        /// </summary>
        RadioButton[] UserColor = new RadioButton[9];
        RadioButton[] BasicColor = new RadioButton[9];
        /// <summary>
        /// B1..B8 in name order, which is not their top-to-bottom order in the markup, so index a
        /// always means button B(a+1).
        /// </summary>
        Button[] ButtonAssign = new Button[8];
        /// <summary>
        /// Fixed brushes named after their RGB hex: 3C3C3C with a 00DFFF point is the idle
        /// leader-line look, 00AEC7 with white is the pressed look, and 191919 is the menu text
        /// colour.
        /// </summary>
        System.Windows.Media.SolidColorBrush C191919 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0x19, 0x19, 0x19));
        System.Windows.Media.SolidColorBrush C00AEC7 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0x00, 0xAE, 0xC7));
        System.Windows.Media.SolidColorBrush CFFFFFF = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0xFF, 0xFF, 0xFF));
        System.Windows.Media.SolidColorBrush C3C3C3C = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0x3C, 0x3C, 0x3C));
        System.Windows.Media.SolidColorBrush C00DFFF = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0x00, 0xDF, 0xFF));
        /// <summary>
        /// Process names of the foreground window from the previous and the current LinkFunction
        /// pass; a linked profile is applied only when they differ.
        /// </summary>
        private string CurrentApp = "", NowApp = "";
        /// <summary>
        /// Intervals and handlers are set in the constructor. DispatcherTimer ticks on the UI
        /// thread, so these handlers touch controls directly.
        /// </summary>
        private readonly DispatcherTimer StartAnime = new DispatcherTimer();
        private readonly DispatcherTimer Write = new DispatcherTimer();
        private readonly DispatcherTimer Restore = new DispatcherTimer();
        private readonly DispatcherTimer LinkProgram = new DispatcherTimer();
        private readonly DispatcherTimer LEDColorUpdate = new DispatcherTimer();
        /// <summary>
        /// The latest LED demo report: 36 bytes read as twelve R, G, B triples.
        /// ProcessLEDDemoeReport copies them from report offset 5, and LEDColorUpdate_Tick draws
        /// them.
        /// </summary>
        private byte[] LEDData = new byte[36];
        /// <summary>
        /// AppArray[profile][slot] is the string array GetAPP returns. Element 0 is shown as the
        /// slot button content and icon; element 1 is its tooltip and the key AppAddRun checks for
        /// duplicates.
        /// </summary>
        private string[][][] AppArray = new string[5][][];
        /// <summary>
        /// Preview brushes reused on every tick: LogoBrush for bytes 33 to 35, WheelBrush for 30
        /// to 32, LeftBrush for 12 to 14 and RightBrush for 15 to 17.
        /// </summary>
        private System.Windows.Media.SolidColorBrush LogoBrush = new System.Windows.Media.SolidColorBrush(), WheelBrush = new System.Windows.Media.SolidColorBrush(), LeftBrush = new System.Windows.Media.SolidColorBrush(), RightBrush = new System.Windows.Media.SolidColorBrush();
        /// <summary>
        /// This control's copies of the Define profile buffers, saved while it is hidden and copied
        /// back when it is shown; the first successful profile read replaces them.
        /// </summary>
        private byte[][] ProfileData = Define.NewProfiles();
        private byte[][] ProfileOLDData = Define.NewProfiles();
        /// <summary>
        /// Device path of this control. It is written into Define.HIDDEVICE whenever the control
        /// becomes visible, so the shared value follows the visible control. Report routing
        /// compares it with a lower-cased PID.
        /// </summary>
        private string HIDDEVICE = Define.HIDDEVICE;
        /// <summary>
        /// Lighting settings from GetLEDSetting, stored as strings. Index 0 is the zone name.
        /// Indices 1, 4, 7 and 10 are the effect names of zones 0 to 3, each followed by brightness
        /// and speed. Indices 13 to 36 are eight R, G, B triples, two per zone: fixed colour, then
        /// breathing colour.
        /// </summary>
        private string[] LEDSetting = new string[50];
        /// <summary>
        /// One raw LED snapshot per profile, taken when the lights are switched off and sent back
        /// when they are switched on; null until the first switch-off.
        /// </summary>
        private byte[][] LEDRAWDATA = new byte[5][];
        /// <summary>
        /// Host callback that is told whether unsaved changes exist. SetDevicePath sets it, and
        /// APPLYEN and Button_Click invoke it without a null check.
        /// </summary>
        private WriteStatus WS;
        #endregion Var

        #region Delegate declaration
        /// <summary>
        /// Signature of that callback: true when APPLY is enabled, false when it is disabled.
        /// </summary>
        public delegate void WriteStatus(bool B);
        #endregion Delegate declaration

        #region Constructor
        /// <summary>
        /// Builds the control: the markup elements, the arrays that index them, the code-attached
        /// handlers, default profile data, timers, background, profile list callbacks, the profile
        /// edit menu and the saved user colours.
        /// </summary>
        public MainUserControl()
        {
            // Must come first, because it creates every named element the rest of the constructor
            // uses.
            InitializeComponent();

            #region Application
            // Each profile gets five slot entries; the slot arrays themselves come from GetAPP in
            // LoadAllProfileApp.
            for (int a = 0; AppArray.Length > a; a++)
            {
                AppArray[a] = new string[5][];
            }
            #endregion Application

            #region Event add
            // Attached in code. EffectLoad, LoadEffectGroupPage and LoadAngelSnapPage later detach
            // and reattach the lighting and angle snap handlers around their own control changes,
            // while the sensitivity handlers stay attached.
            LightEffect.SelectionChanged += new SelectionChangedEventHandler(LightEffect_SelectionChanged);
            BrightnessSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(BrightnessSlider_ValueChanged);
            SPEEDSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(SPEEDSlider_ValueChanged);
            this.ALLLEDON.Checked += new RoutedEventHandler(ALLLEDON_Checked);
            this.ALLLEDON.Unchecked += new RoutedEventHandler(ALLLEDON_Unchecked);
            this.AngelSnap.Checked += new RoutedEventHandler(AngelSnap_Checked);
            this.AngelSnap.Unchecked += new RoutedEventHandler(AngelSnap_Unchecked);
            this.DPI1CheckBox.Checked += new RoutedEventHandler(DPILevelON);
            this.DPI1CheckBox.Unchecked += new RoutedEventHandler(DPILevelOFF);
            this.DPI2CheckBox.Checked += new RoutedEventHandler(DPILevelON);
            this.DPI2CheckBox.Unchecked += new RoutedEventHandler(DPILevelOFF);
            this.DPI3CheckBox.Checked += new RoutedEventHandler(DPILevelON);
            this.DPI3CheckBox.Unchecked += new RoutedEventHandler(DPILevelOFF);
            this.DPI4CheckBox.Checked += new RoutedEventHandler(DPILevelON);
            this.DPI4CheckBox.Unchecked += new RoutedEventHandler(DPILevelOFF);
            this.DPI5CheckBox.Checked += new RoutedEventHandler(DPILevelON);
            this.DPI5CheckBox.Unchecked += new RoutedEventHandler(DPILevelOFF);
            this.DPI6CheckBox.Checked += new RoutedEventHandler(DPILevelON);
            this.DPI6CheckBox.Unchecked += new RoutedEventHandler(DPILevelOFF);
            this.DPI1Slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(DPIValueUpdate);
            this.DPI2Slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(DPIValueUpdate);
            this.DPI3Slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(DPIValueUpdate);
            this.DPI4Slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(DPIValueUpdate);
            this.DPI5Slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(DPIValueUpdate);
            this.DPI6Slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(DPIValueUpdate);

            #endregion

            #region Language
            // Main1 is the outer grid, which also holds the application buttons; UpdateUILanguage
            // later passes the inner grid Main.
            HID.Language.SetLanguage(Main1.Children, 1033, HID.Language.Lan);
            #endregion

            #region Default Data
            // Default data for the five profiles, taken from the embedded resources and used by
            // every Reset call and revert check.
            Define.ProfileDefaultData[0] = global::App.Properties.Resources.DefaultP1;
            Define.ProfileDefaultData[1] = global::App.Properties.Resources.DefaultP2;
            Define.ProfileDefaultData[2] = global::App.Properties.Resources.DefaultP3;
            Define.ProfileDefaultData[3] = global::App.Properties.Resources.DefaultP4;
            Define.ProfileDefaultData[4] = global::App.Properties.Resources.DefaultP5;
            #endregion

            // All device setup runs from this handler the first time the control becomes visible.
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(UserControl_IsVisibleChanged);
            #region Timer Setting
            // Intervals: StartAnime 10 ms, Write and Restore 200 ms, LinkProgram 1 s 500 ms,
            // LEDColorUpdate 15 ms.
            this.StartAnime.Interval = new TimeSpan(0, 0, 0, 0, 10);
            this.StartAnime.Tick += new EventHandler(StartAnime_Tick);
            this.Write.Interval = new TimeSpan(0, 0, 0, 0, 200);
            this.Write.Tick += new EventHandler(Write_Tick);
            this.Restore.Interval = new TimeSpan(0, 0, 0, 0, 200);
            this.Restore.Tick += new EventHandler(Restore_Tick);
            this.LinkProgram.Interval = new TimeSpan(0, 0, 0, 1, 500);
            this.LinkProgram.Tick += new EventHandler(this.LinkProgram_Tick);
            this.LEDColorUpdate.Interval = new TimeSpan(0, 0, 0, 0, 15);
            this.LEDColorUpdate.Tick += new EventHandler(LEDColorUpdate_Tick);
            #endregion           

            #region Main Back Ground
            SetBackground.BackGround(Main, new System.Uri("pack://application:,,,/ElbeDex;component/Resources/PredatorCestus_BG_top.png", UriKind.Absolute));
            this.Background = null;
            #endregion

            #region ProfileControl
            // Registers GetProfileControlData and ProfileWriteCallBack with the profile list; the
            // write callback is registered again during first-show setup.
            ProfileList.SetCallBack(new ProfileControl.CallBack(GetProfileControlData));
            ProfileList.SetWriteCallBack(new ProfileControl.WriteCallBack(ProfileWriteCallBack));
            #endregion

            #region Button & Component Pass
            // The swatch arrays are filled before LoadUserColor below receives UserColor.
            UserColor[0] = this.S_1;
            UserColor[1] = this.S_2;
            UserColor[2] = this.S_3;
            UserColor[3] = this.S_4;
            UserColor[4] = this.S_5;
            UserColor[5] = this.S_6;
            UserColor[6] = this.S_7;
            UserColor[7] = this.S_8;
            UserColor[8] = this.S_9;
            BasicColor[0] = this.B_1;
            BasicColor[1] = this.B_2;
            BasicColor[2] = this.B_3;
            BasicColor[3] = this.B_4;
            BasicColor[4] = this.B_5;
            BasicColor[5] = this.B_6;
            BasicColor[6] = this.B_7;
            BasicColor[7] = this.B_8;
            BasicColor[8] = this.B_9;

            ButtonAssign[0] = this.B1;
            ButtonAssign[1] = this.B2;
            ButtonAssign[2] = this.B3;
            ButtonAssign[3] = this.B4;
            ButtonAssign[4] = this.B5;
            ButtonAssign[5] = this.B6;
            ButtonAssign[6] = this.B7;
            ButtonAssign[7] = this.B8;
            #endregion

            #region Profile Edit Context Menu
            // Built once; UpdateUILanguage relies on its item order, with rename first and delete
            // second.
            SetProfileEditContextMenu();
            #endregion

            #region Load User Color
            Functions.LoadUserColor(UserColor);
            #endregion
        }
        #endregion

        #region UI Language
        /// <summary>
        /// Switches the control's texts from one language to another and reloads ButtonData in the
        /// current language. It also renames the two profile menu items by position, using the same
        /// entries 41 and 43 as SetProfileEditContextMenu.
        /// </summary>
        public void UpdateUILanguage(int OldLan, int NewLan)
        {
            HID.Language.SetLanguage(Main.Children, OldLan, NewLan);
            ButtonData = HID.ElbeDex.LoadKey(Define.ProfileData, Define.NowProfile, HID.Language.Lan);
            ((MenuItem)PEdit.ContextMenu.Items[0]).Header = HID.Language.LanguageArray[0][41];
            ((MenuItem)PEdit.ContextMenu.Items[1]).Header = HID.Language.LanguageArray[0][43];
        }
        #endregion

        #region Event
        /// <summary>
        /// Runs every 15 ms while the control is visible. It paints the preview shapes from LEDData
        /// and sets each shape's opacity to its triple's brightest channel over 255, plus 0.3, so a
        /// black triple still shows at 0.3. For a logo triple of 0, 174, 199, the largest channel
        /// is 199, giving 199 / 255 + 0.3, about 1.08.
        /// </summary>
        private void LEDColorUpdate_Tick(object sender, EventArgs e)
        {
            // The same brushes serve shapes on both the lighting and the assignment pictures:
            // LogoBrush for LightLOGO and Path_3, WheelBrush for LightWheel and Path_0, and
            // LeftBrush for LightLeft and Path.
            LogoBrush.Color = System.Windows.Media.Color.FromRgb(LEDData[33], LEDData[34], LEDData[35]);
            WheelBrush.Color = System.Windows.Media.Color.FromRgb(LEDData[30], LEDData[31], LEDData[32]);
            LeftBrush.Color = System.Windows.Media.Color.FromRgb(LEDData[12], LEDData[13], LEDData[14]);
            RightBrush.Color = System.Windows.Media.Color.FromRgb(LEDData[15], LEDData[16], LEDData[17]);

            LightLOGO.Fill = LogoBrush;
            LightWheel.Fill = WheelBrush;
            LightLeft.Fill = LeftBrush;
            LightRight.Fill = RightBrush;
            Path_3.Fill = LogoBrush;
            Path.Fill = LeftBrush;
            Path_0.Fill = WheelBrush;

            double R1 = 0.0F, R2 = 0.0F, R3 = 0.0F, R4 = 0.0F;
            // Each chain picks the largest of the three channels. Thanks to the >= tests, exactly
            // one branch matches; ties pick the first channel listed, which has the same value
            // anyway.
            if (LEDData[33] >= LEDData[34] && LEDData[33] >= LEDData[35])
            {
                R1 = LEDData[33] / 255.0;
            }
            else if (LEDData[34] >= LEDData[33] && LEDData[34] >= LEDData[35])
            {
                R1 = LEDData[34] / 255.0;
            }
            else if (LEDData[35] >= LEDData[34] && LEDData[35] >= LEDData[33])
            {
                R1 = LEDData[35] / 255.0;
            }
            if (LEDData[30] >= LEDData[31] && LEDData[30] >= LEDData[32])
            {
                R2 = LEDData[30] / 255.0;
            }
            else if (LEDData[31] >= LEDData[30] && LEDData[31] >= LEDData[32])
            {
                R2 = LEDData[31] / 255.0;
            }
            else if (LEDData[32] >= LEDData[31] && LEDData[32] >= LEDData[30])
            {
                R2 = LEDData[32] / 255.0;
            }

            if (LEDData[12] >= LEDData[13] && LEDData[12] >= LEDData[14])
            {
                R3 = LEDData[12] / 255.0;
            }
            else if (LEDData[13] >= LEDData[12] && LEDData[13] >= LEDData[14])
            {
                R3 = LEDData[13] / 255.0;
            }
            else if (LEDData[14] >= LEDData[13] && LEDData[14] >= LEDData[12])
            {
                R3 = LEDData[14] / 255.0;
            }

            if (LEDData[15] >= LEDData[16] && LEDData[15] >= LEDData[17])
            {
                R4 = LEDData[15] / 255.0;
            }
            else if (LEDData[16] >= LEDData[15] && LEDData[16] >= LEDData[17])
            {
                R4 = LEDData[16] / 255.0;
            }
            else if (LEDData[17] >= LEDData[16] && LEDData[17] >= LEDData[15])
            {
                R4 = LEDData[17] / 255.0;
            }
            LightLOGO.Opacity = R1 + 0.300;
            LightWheel.Opacity = R2 + 0.300;
            LightLeft.Opacity = R3 + 0.300;
            LightRight.Opacity = R4 + 0.300;
            Path_3.Opacity = R1 + 0.300;
            Path_0.Opacity = R2 + 0.300;
            Path.Opacity = R3 + 0.300;
        }//LED 改變時的顏色
        /// <summary>
        /// Finds the process behind the foreground window and, when it differs from the one seen
        /// last time, switches ProfileList to a profile linked to it. The switch happens only when
        /// the foreground process changes, so the user can pick another profile by hand while the
        /// same program stays in front.
        /// </summary>
        private void LinkFunction()
        {
            Process pc;
            try
            {
                // A full garbage collection is forced on every tick before the lookup.
                System.GC.Collect();
                uint DWID;
                // The window handle yields a process id through the native helpers, and the id
                // yields the process name passed to GetLinkProfileData.
                HID.NativeMethods.GetWindowThreadProcessId(HID.NativeMethods.GetForegroundWindow(), out DWID);
                pc = Process.GetProcessById((int)DWID);
                // GetProcessById throws ArgumentException when no process with that id is running;
                // the catch below absorbs it.
                NowApp = pc.ProcessName;
                if (pc != null)
                {
                    // A non-empty entry at 1, 4, 7, 10 or 13 of the returned array comes with a
                    // profile number at the next index. All five are tested in order, so when
                    // several are set, the last one wins.
                    string[] EXEPC = HID.ElbeDex.GetLinkProfileData
                        (NowApp,false);
                    if (EXEPC[1] != "" && CurrentApp != NowApp)
                    {
                        // Convert.ToByte throws FormatException on a non-numeric entry. The catch
                        // swallows it, and CurrentApp keeps its old value, so the switch is tried
                        // again on the next tick.
                        ProfileList.Profile = Convert.ToByte(EXEPC[2]);
                    }
                    if (EXEPC[4] != "" && CurrentApp != NowApp)
                    {
                        ProfileList.Profile = Convert.ToByte(EXEPC[5]);
                    }
                    if (EXEPC[7] != "" && CurrentApp != NowApp)
                    {
                        ProfileList.Profile = Convert.ToByte(EXEPC[8]);
                    }
                    if (EXEPC[10] != "" && CurrentApp != NowApp)
                    {
                        ProfileList.Profile = Convert.ToByte(EXEPC[11]);
                    }
                    if (EXEPC[13] != "" && CurrentApp != NowApp)
                    {
                        ProfileList.Profile = Convert.ToByte(EXEPC[14]);
                    }
                    // Remembering the name makes later ticks skip the switch until another program
                    // comes to the front.
                    CurrentApp = NowApp;
                    pc = null;
                }
            }
            catch (SystemException e) { }
        }
        /// <summary>
        /// Fires every 1.5 s while the control is visible.
        /// </summary>
        private void LinkProgram_Tick(object sender, EventArgs e)
        {
            LinkFunction();
        }
        /// <summary>
        /// Called by the host to wind down: returns to the assignment tab, stops the preview and
        /// link timers, and sends one fixed feature report to the device.
        /// </summary>
        public void StopAllThreading()
        {
            BTab.IsChecked = true;
            LEDColorUpdate.Stop();
            LinkProgram.Stop();
            HID.Functions.SetFeature(new byte[] { 0x0C, 0xC4, 0x00, 0x00, 0x00 }, Define.HIDDEVICE,
                2053,
                -1);
        }
        /// <summary>
        /// Entry point for device reports; they are ignored until first-show setup sets firstRun.
        /// The first byte of the flattened report picks the route. 0x00 and 0x01 go to an open
        /// assignment dialog. 0x02 is handled only when the lower-cased PID equals HIDDEVICE, and
        /// its next two bytes select the case. Anything unmatched is dropped.
        /// </summary>
        public void GetHIDRawData(ArrayList[] RawData, string PID)
        {
            if (firstRun)
            {
                // ReturnRawData flattens the report lists into one byte array whose leading bytes
                // drive the routing below.
                byte[] Data = HID.ElbeDex.ReturnRawData(RawData);
                switch (Data[0])
                {
                    case 0x00:
                    case 0x01:
                        {
                            if (this.ButtonPage != null)
                            {
                                ButtonPage.GetHIDRawData(RawData);
                                return;
                            }
                            break;
                        }
                    case 0x02:
                        // HIDDEVICE is compared as stored, so a path kept with upper-case letters
                        // never matches, and every 0x02 report is dropped.
                        if (PID.ToLower() == HIDDEVICE)
                        {
                            if (Data[1] == 0x07 && Data[2] == 0x00)
                            {
                                // 07 00 carries the LED bytes the preview draws.
                                ProcessLEDDemoeReport(Data);
                                return;
                            }
                            else if (Data[1] == 0x03 && Data[2] == 0xA3)//裝置狀態
                            {
                                // The device reports its active sensitivity level, 0 to 5, which
                                // checks D1 to D6. Other values change no radio but are still
                                // stored below.
                                switch (Data[3])
                                {
                                    case 0x00:
                                        { D1.IsChecked = true; break; }
                                    case 0x01:
                                        { D2.IsChecked = true; break; }
                                    case 0x02:
                                        { D3.IsChecked = true; break; }
                                    case 0x03:
                                        { D4.IsChecked = true; break; }
                                    case 0x04:
                                        { D5.IsChecked = true; break; }
                                    case 0x05:
                                        { D6.IsChecked = true; break; }
                                }
                                // Byte 16 of the current profile becomes 0x60 plus the level, so
                                // level 2 gives 0x62. The same value goes into the old copy, so
                                // this device-side change does not count as an unsaved edit in
                                // APPLYEN's comparison.
                                Define.ProfileData[Define.NowProfile][16] = (byte)(0x60 + Data[3]);
                                Define.ProfileOLDData[Define.NowProfile][16] = Define.ProfileData[Define.NowProfile][16];
                                return;
                            }
                            else if (Data[1] == 0x03 && Data[2] == 0xA2)//Profile切換狀態
                            {
                                // After a 200 ms delay, ProfileList receives the profile number
                                // from byte 3.
                                HID.Functions.DelayTime(200);
                                ProfileList.Profile = Data[3];
                                return;
                            }
                            else if (Data[1] == 0x03 && Data[2] == 0xA5)
                            {
                                // Bytes 3 and 4 are passed as decimal strings, so 2 and 10 become
                                // "2" and "10".
                                HID.ElbeDex.RunButtonAPP(Data[3].ToString(), Data[4].ToString());
                                return;
                            }
                            else if (Data[1] == 0x03 && Data[2] == 0xAB && this.CalbrationPage != null)
                            {
                                // Calibration reports reach the manual calibration window only
                                // while CalbrationPage refers to one.
                                CalbrationPage.GetHIDRawData(Data);
                                return;
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Copies the 36 LED bytes out of the report. When a zone is set to 00 AE C7 with the
        /// lights on, the reported values are overwritten to follow that colour before the preview
        /// draws them. For breathing, each green and blue byte is scaled by its reported value over
        /// a per-zone divisor; for a fixed colour, the triple is set outright. The tests read D, so
        /// D must be current for the profile.
        /// </summary>
        private void ProcessLEDDemoeReport(byte[] Data)
        {
            // Report bytes 5 to 40 become LEDData 0 to 35, so the report must hold at least 41
            // bytes.
            for (int a = 0; LEDData.Length > a; a++) { LEDData[a] = Data[a + 5]; }

            // Zone 0 also requires B_1, the 00AEC7 basic swatch, to be checked and enabled; the
            // other zones check only the stored colour.
            if (LightZone.SelectedIndex == 0)
            {
                if (BasicColor[0].IsChecked == true && BasicColor[0].IsEnabled == true)
                {
                    if (LightEffect.SelectedIndex == 1)
                    {
                        if (LEDSetting[1] == HID.Language.LanguageArray[0][79] && LEDSetting[16] != "")           //Effect:Breathing Effect Color (R, G ,B)
                        {
                            if (ALLLEDON.IsChecked == true)
                            {
                                if (Convert.ToByte(LEDSetting[16]) == 0x00
                                    && Convert.ToByte(LEDSetting[17]) == 0xAE
                                    && Convert.ToByte(LEDSetting[18]) == 0xC7)
                                {
                                    // Scaling example: a reported green byte of 44 with divisor 88
                                    // gives 174 * 44 / 88 = 87, while a reported 88 gives the full
                                    // 174. Red is forced to 0.
                                    LEDData[33] = (byte)(0x00); LEDData[34] = (byte)(0xAE * (LEDData[34] / 88.0)); LEDData[35] = (byte)(0xC7 * (LEDData[35] / 56.0));
                                    LEDData[30] = (byte)(0x00); LEDData[31] = (byte)(0xAE * (LEDData[31] / 48.0)); LEDData[32] = (byte)(0xC7 * (LEDData[32] / 28.0));
                                    LEDData[12] = (byte)(0x00); LEDData[13] = (byte)(0xAE * (LEDData[13] / 22.0)); LEDData[14] = (byte)(0xC7 * (LEDData[14] / 13.0));
                                    LEDData[15] = (byte)(0x00); LEDData[16] = (byte)(0xAE * (LEDData[16] / 22.0)); LEDData[17] = (byte)(0xC7 * (LEDData[17] / 13.0));
                                    return;
                                }
                            }
                        }
                    }
                    else if (LightEffect.SelectedIndex == 0)
                    {
                        if (LEDSetting[13] != "")                                                        //Effect:BasicMode Fixed Color (R, G ,B)
                        {
                            if (ALLLEDON.IsChecked == true)
                            {
                                if (Convert.ToByte(LEDSetting[13]) == 0x00
                                    && Convert.ToByte(LEDSetting[14]) == 0xAE
                                    && Convert.ToByte(LEDSetting[15]) == 0xC7)
                                {
                                    // All twelve triples are set to 00 AE C7.
                                    for (int b = 0; 12 > b; b++)
                                    {
                                        LEDData[b * 3 + 0] = 0x00;
                                        LEDData[b * 3 + 1] = 0xAE;
                                        LEDData[b * 3 + 2] = 0xC7;
                                    }
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For zones 1 to 3, and also with no zone selected, each zone's effect is tested
                // on its own. LEDSetting[4], with colours at 19 or 22, drives bytes 33 to 35; LEDSetting[7], with 25
                // or 28, drives 30 to 32; LEDSetting[10], with 31 or 34, drives 12 to 17. Entry 79 scales
                // as above, and entry 78 sets the colour outright. For LEDSetting[10] with entry 78, the
                // first ten triples, bytes 0 to 29, are set.
                if (LEDSetting[4] == HID.Language.LanguageArray[0][79]) { if (LEDSetting[22] != "") { if (ALLLEDON.IsChecked == true) { if (Convert.ToByte(LEDSetting[22]) == 0x00 && Convert.ToByte(LEDSetting[23]) == 0xAE && Convert.ToByte(LEDSetting[24]) == 0xC7) { LEDData[33] = (byte)(0x00); LEDData[34] = (byte)(0xAE * (LEDData[34] / 88.0)); LEDData[35] = (byte)(0xC7 * (LEDData[35] / 56.0)); } } } }
                else if (LEDSetting[4] == HID.Language.LanguageArray[0][78]) { if (ALLLEDON.IsChecked == true) { if (LEDSetting[19] != "" && Convert.ToByte(LEDSetting[19]) == 0x00 && Convert.ToByte(LEDSetting[20]) == 0xAE && Convert.ToByte(LEDSetting[21]) == 0xC7) { LEDData[33] = (byte)(0x00); LEDData[34] = (byte)(0xAE); LEDData[35] = (byte)(0xC7); } } }
                if (LEDSetting[7] == HID.Language.LanguageArray[0][79]) { if (LEDSetting[28] != "") { if (ALLLEDON.IsChecked == true) { if (Convert.ToByte(LEDSetting[28]) == 0x00 && Convert.ToByte(LEDSetting[29]) == 0xAE && Convert.ToByte(LEDSetting[30]) == 0xC7) { LEDData[30] = (byte)(0x00); LEDData[31] = (byte)(0xAE * (LEDData[31] / 48.0)); LEDData[32] = (byte)(0xC7 * (LEDData[32] / 28.0)); } } } }
                else if (LEDSetting[7] == HID.Language.LanguageArray[0][78]) { if (LEDSetting[25] != "") { if (ALLLEDON.IsChecked == true) { if (Convert.ToByte(LEDSetting[25]) == 0x00 && Convert.ToByte(LEDSetting[26]) == 0xAE && Convert.ToByte(LEDSetting[27]) == 0xC7) { LEDData[30] = (byte)(0x00); LEDData[31] = (byte)(0xAE); LEDData[32] = (byte)(0xC7); } } } }
                if (LEDSetting[10] == HID.Language.LanguageArray[0][79]) { if (LEDSetting[34] != "") { if (ALLLEDON.IsChecked == true) { if (Convert.ToByte(LEDSetting[34]) == 0x00 && Convert.ToByte(LEDSetting[35]) == 0xAE && Convert.ToByte(LEDSetting[36]) == 0xC7) { LEDData[12] = (byte)(0x00); LEDData[13] = (byte)(0xAE * (LEDData[13] / 22.0)); LEDData[14] = (byte)(0xC7 * (LEDData[14] / 13.0)); LEDData[15] = (byte)(0x00); LEDData[16] = (byte)(0xAE * (LEDData[16] / 22.0)); LEDData[17] = (byte)(0xC7 * (LEDData[17] / 13.0)); } } } }
                else if (LEDSetting[10] == HID.Language.LanguageArray[0][78]) { if (LEDSetting[31] != "") { if (ALLLEDON.IsChecked == true) { if (Convert.ToByte(LEDSetting[31]) == 0x00 && Convert.ToByte(LEDSetting[32]) == 0xAE && Convert.ToByte(LEDSetting[33]) == 0xC7) { for (int b = 0; 10 > b; b++) { LEDData[b * 3 + 0] = (byte)(0x00); LEDData[b * 3 + 1] = (byte)(0xAE); LEDData[b * 3 + 2] = (byte)(0xC7); } } } } }
            }
        }
        /// <summary>
        /// Profile list callback that reloads every tab for the now-current profile.
        /// LoadAllProfileApp must run before LoadButtonPage, which reads AppArray.
        /// </summary>
        private void GetProfileControlData(byte NowProfile)
        {
            LoadAllProfileApp();
            LoadButtonPage();
            LoadEffectGroupPage();
            LoadSensitivityPage();
            LoadPollingRatePage();
            LoadAngelSnapPage();
            LoadCalbrationPage();
        }
        /// <summary>
        /// The same reload, followed by a write of all profiles to the device through APPLYSetting.
        /// </summary>
        private void ProfileWriteCallBack()
        {
            LoadAllProfileApp();
            LoadButtonPage();
            LoadEffectGroupPage();
            LoadSensitivityPage();
            LoadPollingRatePage();
            LoadAngelSnapPage();
            LoadCalbrationPage();
            APPLYSetting(null, null);
        }
        /// <summary>
        /// Builds the profile edit menu under PEdit: two items, rename then delete, in the order
        /// UpdateUILanguage depends on. FindResource throws if the ContextMenu_I or MenuItem_I
        /// style is missing.
        /// </summary>
        private void SetProfileEditContextMenu()
        {
            ContextMenu CM = new ContextMenu();
            CM.PlacementTarget = (UIElement)PEdit;
            CM.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            CM.Style = (System.Windows.Style)this.FindResource("ContextMenu_I");
            CM.FontFamily = new System.Windows.Media.FontFamily("Predator");
            MenuItem MIR = new MenuItem(), MID = new MenuItem();
            MIR.Foreground = C191919;
            MID.Foreground = C191919;
            // 0x90 by 0x24 is 144 by 36.
            MIR.Width = 0x90; MID.Width = MIR.Width;
            MIR.Height = 0x24; MID.Height = MIR.Height;
            MID.Margin = new Thickness(0, 1, 0, 0);
            MIR.Background = System.Windows.Media.Brushes.Red;
            // Shifts the menu left by half the button's width: -18 for the 36-wide PEdit in the
            // markup.
            CM.HorizontalOffset = 0.0 - PEdit.Width / 2.0;
            MIR.Header = HID.Language.LanguageArray[0][41];
            MID.Header = HID.Language.LanguageArray[0][43];
            MIR.Style = (System.Windows.Style)this.FindResource("MenuItem_I");
            MID.Style = (System.Windows.Style)this.FindResource("MenuItem_I");
            MIR.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(ProfileRename);
            MID.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(ProfileDelete);
            CM.Items.Add(MIR);
            CM.Items.Add(MID);
            PEdit.ContextMenu = CM;
        }
        /// <summary>
        /// Renames through the profile list, then writes to the device if any profile byte differs
        /// from the last written copy. The break leaves only the inner loop, so each profile with a
        /// difference calls APPLYSetting. The inner bound is profile 0's length, so every profile
        /// array must be at least that long.
        /// </summary>
        private void ProfileRename(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ProfileList.ReNameProfile();
            for (int a = 0; 5 > a; a++)
            {
                for (int b = 0; Define.ProfileData[0].Length > b; b++)
                {
                    if (Define.ProfileData[a][b] != Define.ProfileOLDData[a][b])
                    {
                        APPLYSetting(null,null);
                        break;
                    }
                }
            }
        }
        private void ProfileDelete(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ProfileList.DeleteProfile();
        }
        /// <summary>
        /// Sets the six APPLY buttons and tells the host through WS. With EN true, it looks across
        /// the five profiles for any byte where Define.ProfileData differs from
        /// Define.ProfileOLDData; the first difference enables APPLY and ends the scan, and no
        /// difference disables it. EN false disables APPLY without looking, as is done right after
        /// a write. Every path then refreshes the revert indicators RVB to RVB5 and ResetLED.
        /// </summary>
        private void APPLYEN(bool EN)
        {
            if (EN == true)
            {
                for (int b = 0; 5 > b; b++)
                {
                    // Example: if only byte 20 of profile 3 differs, the scan reaches b = 3, a =
                    // 20, enables APPLY and returns. The inner bound is profile 0's length, as in
                    // ProfileRename.
                    for (int a = 0; Define.ProfileData[0].Length > a; a++)
                    {
                        if (Define.ProfileData[b][a] != Define.ProfileOLDData[b][a])
                        { 
                            APPLY1.IsEnabled = EN; APPLY2.IsEnabled = EN; APPLY3.IsEnabled = EN;
                            APPLY4.IsEnabled = EN; APPLY5.IsEnabled = EN; APPLY6.IsEnabled = EN;
                            WS.Invoke(EN);

                            // The revert checks are repeated here because the early return skips
                            // those at the end of the method.
                            HID.ElbeDex.CheckButtonRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, RVB);
                            HID.ElbeDex.CheckLEDRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.ResetLED);
                            HID.ElbeDex.CheckDPIRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB2);
                            HID.ElbeDex.CheckPollingRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB3);
                            HID.ElbeDex.CheckAngelSnapRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB4);
                            HID.ElbeDex.CheckCalbrationRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB5);
                            return;
                        }
                    }
                }
                APPLY1.IsEnabled = !EN; APPLY2.IsEnabled = !EN;
                APPLY3.IsEnabled = !EN; APPLY4.IsEnabled = !EN; APPLY5.IsEnabled = !EN;
                APPLY6.IsEnabled = !EN;
                WS.Invoke(!EN);
            }
            else
            {
                APPLY1.IsEnabled = EN; APPLY2.IsEnabled = EN; APPLY3.IsEnabled = EN;
                APPLY4.IsEnabled = EN; APPLY5.IsEnabled = EN; APPLY6.IsEnabled = EN;
                WS.Invoke(EN);
            }

            HID.ElbeDex.CheckButtonRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, RVB);
            HID.ElbeDex.CheckLEDRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.ResetLED);
            HID.ElbeDex.CheckDPIRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB2);
            HID.ElbeDex.CheckPollingRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB3);
            HID.ElbeDex.CheckAngelSnapRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB4);
            HID.ElbeDex.CheckCalbrationRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB5);
        }
        /// <summary>
        /// Writes all five profiles to the device, switching LED demo mode off first. If
        /// ProgressValue already reads 100 when the write call returns, APPLY is simply disabled.
        /// Otherwise the mask and progress bar stay up while the Write timer polls progress, and
        /// Write_Tick turns demo mode back on at the end. The method takes event-handler arguments,
        /// so the APPLY buttons in the markup and the callbacks here, which pass nulls, share it.
        /// </summary>
        public void APPLYSetting(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, 0x00);
            // Both buffer sets are passed by ref, so the write call may replace the arrays that
            // Define holds.
            HID.ElbeDex.WriteAllProifleData(Define.HIDDEVICE, Define.HIDDEVICE, ref Define.ProfileData, ref Define.ProfileOLDData);
            if (HID.ElbeDex.ProgressValue == 100)
            {
                APPLYEN(false);
                return;
            }
            SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png", UriKind.Absolute));
            Write.Start();
            APPLYEN(false);
        }
        /// <summary>
        /// Fades the control in by 0.01 per 10 ms tick, about one second from 0 to 1, and stops
        /// once opacity reaches 1.
        /// </summary>
        private void StartAnime_Tick(object sender, EventArgs e)
        {
            this.Opacity += 0.01;
            if (this.Opacity >= 1.0F)
            {
                StartAnime.Stop();
            }
        }
        /// <summary>
        /// Polls write progress every 200 ms and finishes on the second tick that sees 100 or more,
        /// so the full bar stays up for at least one more tick. On finishing it hides the bar and
        /// mask, reads the device's active sensitivity level into D1..D6, copies the Define buffers
        /// into this control's copies, and turns LED demo mode back on.
        /// </summary>
        private void Write_Tick(object sender, EventArgs e)
        {
            // The bar width scales progress to the 460-pixel grid: 45 percent gives 460 * 45 / 100
            // = 207.
            ProgressBar.Width = 460 * HID.ElbeDex.ProgressValue / 100.0;
            ProgressGrid.Visibility = Visibility.Visible;
            if (HID.ElbeDex.ProgressValue >= 100)
            {
                Flag++;
            }
            if (Flag >= 2)
            {
                Flag = 0;
                ProgressGrid.Visibility = Visibility.Collapsed;
                Mask.Background = null;
                Write.Stop();
                // The level is read from the device itself, not from the profile data, once the
                // write is done.
                byte RTS = HID.ElbeDex.GetDPILevel(Define.HIDDEVICE, Define.NowProfile);
                switch(RTS)
                {
                    case 0x00: { D1.IsChecked = true; break; }  
                    case 0x01: { D2.IsChecked = true; break; }
                    case 0x02: { D3.IsChecked = true; break; }
                    case 0x03: { D4.IsChecked = true; break; }
                    case 0x04: { D5.IsChecked = true; break; }
                    case 0x05: { D6.IsChecked = true; break; }
                }
                // Keeps this control's copies equal to what was just written; the inner arrays
                // must already exist from first-show setup.
                for (int a = 0; Define.ProfileData.Length > a; a++)
                {
                    for (int b = 0; Define.ProfileData[a].Length > b; b++)
                    {
                        ProfileData[a][b] = Define.ProfileData[a][b];
                        ProfileOLDData[a][b] = Define.ProfileOLDData[a][b];
                    }
                }
                // Demo mode comes back on only after the copies are updated.
                HID.ElbeDex.EnableLEDDemoMode(HIDDEVICE, LEDDemoMode);
            }
        }
        /// <summary>
        /// The same polling, for the default-profile restore started on first show, finishing on
        /// the third tick at 100. It then waits 50 ms, turns LED demo mode on, and starts the
        /// preview and link timers, which the restore path of first-show setup leaves stopped.
        /// </summary>
        private void Restore_Tick(object sender, EventArgs e)
        {
            ProgressBar.Width = 460 * HID.ElbeDex.ProgressValue / 100.0;
            ProgressGrid.Visibility = Visibility.Visible;
            if (HID.ElbeDex.ProgressValue >= 100)
            {
                Flag++;
            }
            if (Flag >= 3)
            {
                Flag = 0;
                ProgressGrid.Visibility = Visibility.Collapsed;
                Mask.Background = null;
                Restore.Stop();
                // A short pause before LED demo mode is re-enabled.
                HID.Functions.DelayTime(50);
                HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, LEDDemoMode);
                LEDColorUpdate.Start();
                LinkProgram.Start();
            }
        }
        /// <summary>
        /// The host supplies the device path, MCU version and write-status callback. This must run
        /// before the control is first shown, because first-show setup calls APPLYEN, which invokes
        /// WS. The path goes into both the shared Define.HIDDEVICE and this control's HIDDEVICE.
        /// </summary>
        public void SetDevicePath(string strDevicePath, int MCUVER, WriteStatus W)
        {
            WS = null;
            WS = W;
            MCUSN = MCUVER;
            Define.HIDDEVICE = strDevicePath;
            HIDDEVICE = Define.HIDDEVICE;
        }
        /// <summary>
        /// Drives the device lifecycle. On show, this control's path becomes the shared one. The
        /// first show also runs full setup. Every show copies the saved buffers back into Define,
        /// reloads application links, starts both timers and previews the lighting. On hide,
        /// Define's buffers are saved into this control's copies and both timers stop.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                Define.HIDDEVICE = HIDDEVICE;
                if (firstRun == false)
                {
                    // After a one-second pause, firstRun is set, which lets GetHIDRawData handle
                    // device reports from this point on, even while the firmware dialog below is
                    // up.
                    HID.Functions.DelayTime(1000);
                    firstRun = true;
                    // LED demo mode is switched off before the register check, the firmware dialog
                    // and the profile read.
                    HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, 0x00);
                    HID.Functions.DelayTime(50);
                    // Content stays invisible until setup reaches one of the Opacity = 1 lines.
                    this.Opacity = 0;
                    HID.ElbeDex.CheckAllRegister();
                    // Modal firmware dialog whose result decides the path: true continues setup,
                    // false returns, and no result hides and re-shows the control.
                    FirmwareUpdate.FirmwareUpdate FU = new FirmwareUpdate.FirmwareUpdate(Define.HIDDEVICE, Define.HIDDEVICE, FWVER, global::App.Properties.Resources.Firmware, false);
                    FU.Owner = Application.Current.MainWindow;
                    FU.ShowDialog();
                    if (FU.DialogResult.HasValue)
                    {
                        if (FU.DialogResult.Value == true)
                        {
                            // The read also fills the current profile number and the profile
                            // on/off value through ref. The old copy and this control's copies are
                            // then allocated at the same lengths and filled byte for byte, so
                            // nothing counts as changed yet.
                            Define.ProfileData = HID.ElbeDex.ReadAllProifleData(Define.HIDDEVICE, Define.HIDDEVICE, ref Define.NowProfile, ref Define.ProfileONOFF);
                            for (int a = 0; Define.ProfileData.Length > a; a++)
                            {
                                Define.ProfileOLDData[a] = new byte[Define.ProfileData[a].Length];
                                ProfileData[a] = new byte[Define.ProfileData[a].Length];
                                ProfileOLDData[a] = new byte[Define.ProfileData[a].Length];
                                for (int b = 0; Define.ProfileData[a].Length > b; b++)
                                {
                                    Define.ProfileOLDData[a][b] = Define.ProfileData[a][b];
                                    ProfileData[a][b] = Define.ProfileData[a][b];
                                    ProfileOLDData[a][b] = Define.ProfileData[a][b];
                                }
                            }
                            HID.Functions.DelayTime(25);
                            // S is 1, the value both device flags are compared with.
                            byte S = 0x01, PS = HID.ElbeDex.GetEEPROMFlag(Define.HIDDEVICE);
                            if(HID.ElbeDex.GetSYSTEMFlag(Define.HIDDEVICE) != S)
                            {
                                // When the system flag is not 1, the 256-byte SystemSetting table
                                // is written one byte per feature report, as address low byte,
                                // address high byte, then value, and read back with a second
                                // report. For a = 0x35 the address bytes are 0x35 and 0x00; the
                                // high byte is 0 for all 256 addresses.
                                for (int a = 0; 256 > a; a++)
                                {
                                    for (int b = 0; ; b++)
                                    {
                                        HID.Functions.SetFeature(new byte[] { 0x0C, 0xDE, (byte)(a % 256), (byte)(a / 256), global::App.Properties.Resources.SystemSetting[a] }
                                        , Define.HIDDEVICE, 2053, 10);
                                        byte[] Return = HID.Functions.HIDSetFeature(new byte[] { 0x0C, 0xDF, (byte)(a % 256), (byte)(a / 256), 0x00 ,0x00}
                                        ,HIDDEVICE,HIDDEVICE,2053,0x0C,0x00, 2053, 5);
                                        // Retries end after the attempt with b = 20, which makes
                                        // 21 attempts in all, or as soon as any one of the four
                                        // listed response tests holds.
                                        if(b==20 || Return[1]==0xB0 || Return[2] == (byte)(a% 256) || Return[3] == (byte)(a/256) || Return[4] == global::App.Properties.Resources.SystemSetting[a])
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // When the EEPROM flag is not 1, all five profiles are enabled,
                            // profile 0 becomes current, WriteRestoreData writes the defaults, and
                            // the tabs reload while the Restore timer finishes the job. The return
                            // skips the copy-back and timer starts below; Restore_Tick starts the
                            // timers instead.
                            if (PS != S)
                            {
                                LoadAllProfileApp();
                                Define.ProfileONOFF = 0x05;
                                Define.NowProfile = 0x00;
                                this.ProfileList.ONOFF = Define.ProfileONOFF;
                                this.ProfileList.SetWriteCallBack(new ProfileControl.WriteCallBack(ProfileWriteCallBack));
                                this.ProfileList.CheckNowProfile(true);
                                HID.ElbeDex.WriteRestoreData(Define.HIDDEVICE, Define.ProfileDefaultData, Define.ProfileData, Define.ProfileOLDData);
                                SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png", UriKind.Absolute));
                                BTab.IsChecked = true;
                                ProfileList.GetProfileName();
                                LoadButtonPage();
                                LoadEffectGroupPage();
                                LoadSensitivityPage();
                                LoadPollingRatePage();
                                LoadAngelSnapPage();
                                LoadCalbrationPage();
                                this.Opacity = 1;
                                APPLYEN(false);
                                Restore.Start();
                                return;
                            }
                            else { BTab.IsChecked = true; }
                        }
                        else { return; }
                    }
                    else
                    {
                        // Collapsing and then showing again raises this handler once for the hide
                        // and once for the show; firstRun is already true at that point.
                        this.Visibility = Visibility.Collapsed;
                        this.Visibility = Visibility.Visible;
                        return;
                    }
                    // The normal first-show finish: links and profile list are loaded, the control
                    // becomes visible, APPLY starts disabled, and after 100 ms LED demo mode and
                    // both timers start.
                    LoadAllProfileApp();
                    this.ProfileList.ONOFF = Define.ProfileONOFF;
                    ProfileList.GetProfileName();
                    this.ProfileList.SetWriteCallBack(new ProfileControl.WriteCallBack(ProfileWriteCallBack));
                    this.ProfileList.CheckNowProfile(false);
                    this.Opacity = 1;
                    APPLYEN(false);
                    HID.Functions.DelayTime(100);
                    HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, LEDDemoMode);
                    LEDColorUpdate.Start();
                    LinkProgram.Start();
                }
                // On every show, the buffers saved at the last hide are copied back into Define,
                // so Define holds this control's profiles again; on the first show they equal what
                // was just read.
                for (int a = 0; Define.ProfileData.Length > a; a++)
                {
                    for (int b = 0; Define.ProfileData[a].Length > b; b++)
                    {
                        Define.ProfileData[a][b] = ProfileData[a][b];
                        Define.ProfileOLDData[a][b] = ProfileOLDData[a][b];
                    }
                }
                LoadAllProfileApp();
                LEDColorUpdate.Start();
                LinkProgram.Start();
                HID.ElbeDex.PreviewLED(HIDDEVICE, Define.NowProfile, Define.ProfileData);
            }
            else
            {
                // On hide: save Define's buffers into this control's copies and stop the preview
                // and link timers.
                for (int a = 0; Define.ProfileData.Length > a; a++)
                {
                    for (int b = 0; Define.ProfileData[a].Length > b; b++)
                    {
                        ProfileData[a][b] = Define.ProfileData[a][b];
                        ProfileOLDData[a][b] = Define.ProfileOLDData[a][b];
                    }
                }
                LEDColorUpdate.Stop();
                LinkProgram.Stop();
            }
        }
        #endregion

        #region App Button
        /// <summary>
        /// Rebuilds AppArray from GetAPP for all five profiles. AppArray[0].Length, which is 5,
        /// doubles as the profile count, and GetAPP slots are 1-based, so slot 1 lands in index 0.
        /// </summary>
        private void LoadAllProfileApp()
        {
            for (byte Count = 0; AppArray[0].Length > Count; Count++)
            {
                AppArray[Count][0] = HID.ElbeDex.GetAPP(Count, 1);
                AppArray[Count][1] = HID.ElbeDex.GetAPP(Count, 2);
                AppArray[Count][2] = HID.ElbeDex.GetAPP(Count, 3);
                AppArray[Count][3] = HID.ElbeDex.GetAPP(Count, 4);
                AppArray[Count][4] = HID.ElbeDex.GetAPP(Count, 5);
            }
        }
        #endregion App Button

        #region Load UI

        /// <summary>
        /// Redraws the five application buttons and the eight assignment labels for the current
        /// profile. Only the first application button starts visible, and each filled slot reveals
        /// the next one. With slots 1 and 2 filled, AppIAdd and AppIIAdd show icons, AppIIIAdd
        /// shows empty, and AppIVAdd and AppVAdd stay hidden.
        /// </summary>
        private void LoadButtonPage()
        {
            AppIAdd.Visibility = Visibility.Visible;
            AppIIAdd.Visibility = Visibility.Collapsed;
            AppIIIAdd.Visibility = Visibility.Collapsed;
            AppIVAdd.Visibility = Visibility.Collapsed;
            AppVAdd.Visibility = Visibility.Collapsed;

            #region Application Icon
            // A null or empty program name clears the button. An icon that fails to load leaves a
            // transparent background but keeps the name and tooltip already set.
            if (AppArray[Define.NowProfile][0][0] != null)
            {
                try
                {
                    if (AppArray[Define.NowProfile][0][0] != "")
                    {
                        AppIAdd.ToolTip = AppArray[Define.NowProfile][0][1];
                        AppIAdd.Content = AppArray[Define.NowProfile][0][0];
                        AppIAdd.Background = Functions.LoadIcon(AppArray[Define.NowProfile][0][0]);
                    }
                    else
                    {
                        AppIAdd.ToolTip = null;
                        AppIAdd.Content = "";
                        AppIAdd.Background = System.Windows.Media.Brushes.Transparent;
                    }
                }
                catch (System.Exception e) { AppIAdd.Background = System.Windows.Media.Brushes.Transparent; }
            }
            else { AppIAdd.ToolTip = null; AppIAdd.Content = ""; AppIAdd.Background = System.Windows.Media.Brushes.Transparent; }
            // Content.ToString() here relies on the branches above having set Content to a string.
            if (AppIAdd.Content.ToString() != "") { AppIIAdd.Visibility = Visibility.Visible; }
            if (AppArray[Define.NowProfile][1][0] != null)
            {
                try
                {
                    if (AppArray[Define.NowProfile][1][0] != "")
                    {
                        AppIIAdd.ToolTip = AppArray[Define.NowProfile][1][1];
                        AppIIAdd.Content = AppArray[Define.NowProfile][1][0];
                        AppIIAdd.Background = Functions.LoadIcon(AppArray[Define.NowProfile][1][0]);
                    }
                    else
                    {
                        AppIIAdd.ToolTip = null;
                        AppIIAdd.Content = "";
                        AppIIAdd.Background = System.Windows.Media.Brushes.Transparent;
                    }
                }
                catch (System.Exception e) { AppIIAdd.Background = System.Windows.Media.Brushes.Transparent; }
            }
            else { AppIIAdd.ToolTip = null; AppIIAdd.Content = ""; AppIIAdd.Background = System.Windows.Media.Brushes.Transparent; }
            if (AppIIAdd.Content.ToString() != "") { AppIIIAdd.Visibility = Visibility.Visible; }
            if (AppArray[Define.NowProfile][2][0] != null)
            {
                try
                {
                    if (AppArray[Define.NowProfile][2][0] != "")
                    {
                        AppIIIAdd.ToolTip = AppArray[Define.NowProfile][2][1];
                        AppIIIAdd.Content = AppArray[Define.NowProfile][2][0];
                        AppIIIAdd.Background = Functions.LoadIcon(AppArray[Define.NowProfile][2][0]);
                    }
                    else
                    {
                        AppIIIAdd.ToolTip = null;
                        AppIIIAdd.Content = "";
                        AppIIIAdd.Background = System.Windows.Media.Brushes.Transparent;
                    }
                }
                catch (System.Exception e) { AppIIIAdd.Background = System.Windows.Media.Brushes.Transparent; }
            }
            else { AppIIIAdd.ToolTip = null; AppIIIAdd.Content = ""; AppIIIAdd.Background = System.Windows.Media.Brushes.Transparent; }
            if (AppIIIAdd.Content.ToString() != "") { AppIVAdd.Visibility = Visibility.Visible; }
            if (AppArray[Define.NowProfile][3][0] != null)
            {
                try
                {
                    if (AppArray[Define.NowProfile][3][0] != "")
                    {
                        AppIVAdd.ToolTip = AppArray[Define.NowProfile][3][1];
                        AppIVAdd.Content = AppArray[Define.NowProfile][3][0];
                        AppIVAdd.Background = Functions.LoadIcon(AppArray[Define.NowProfile][3][0]);
                    }
                    else
                    {
                        AppIVAdd.ToolTip = null;
                        AppIVAdd.Content = "";
                        AppIVAdd.Background = System.Windows.Media.Brushes.Transparent;
                    }
                }
                catch (System.Exception e) { AppIVAdd.Background = System.Windows.Media.Brushes.Transparent; }
            }
            else { AppIVAdd.ToolTip = null; AppIVAdd.Content = ""; AppIVAdd.Background = System.Windows.Media.Brushes.Transparent; }
            if (AppIVAdd.Content.ToString() != "") { AppVAdd.Visibility = Visibility.Visible; }
            if (AppArray[Define.NowProfile][4][0] != null)
            {
                try
                {
                    if (AppArray[Define.NowProfile][4][0] != "")
                    {
                        AppVAdd.ToolTip = AppArray[Define.NowProfile][4][1];
                        AppVAdd.Content = AppArray[Define.NowProfile][4][0];
                        AppVAdd.Background = Functions.LoadIcon(AppArray[Define.NowProfile][4][0]);
                    }
                    else
                    {
                        AppVAdd.ToolTip = null;
                        AppVAdd.Content = "";
                        AppVAdd.Background = System.Windows.Media.Brushes.Transparent;
                    }
                }
                catch (System.Exception e) { AppVAdd.Background = System.Windows.Media.Brushes.Transparent; }
            }
            else { AppVAdd.ToolTip = null; AppVAdd.Content = ""; AppVAdd.Background = System.Windows.Media.Brushes.Transparent; }
            #endregion

            #region Button Assignment
            // Each button's row in ButtonData is found with GetButtonBum from the button's name,
            // and element 0 of that row is the label shown.
            ButtonData = HID.ElbeDex.LoadKey(Define.ProfileData, Define.NowProfile, HID.Language.Lan);
            ButtonAssign[0].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B1.Name)][0];
            ButtonAssign[1].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B2.Name)][0];
            ButtonAssign[2].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B3.Name)][0];
            ButtonAssign[3].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B4.Name)][0];
            ButtonAssign[4].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B5.Name)][0];
            ButtonAssign[5].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B6.Name)][0];
            ButtonAssign[6].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B7.Name)][0];
            ButtonAssign[7].Content
                = ButtonData[HID.ElbeDex.GetButtonBum(B8.Name)][0];

            // All eight buttons are enabled first; the block below may then disable one.
            for (int a = 0; ButtonAssign.Length > a; a++)
            {
                ButtonAssign[a].IsEnabled = true;
            }

            // If exactly one button's label equals language entry 10, that button is disabled,
            // which keeps Button_Click from opening its dialog. With no such button, or two or
            // more, all stay enabled.
            byte DPINULL = 0;
            for (int a = 0; ButtonAssign.Length > a; a++)
            {
                if (ButtonAssign[a].Content.ToString() == HID.Language.LanguageArray[0][10])
                {
                    DPINULL++;
                }
            }
            if (DPINULL == 1)
            {
                for (int b = 0; ButtonAssign.Length > b; b++)
                {
                    if (ButtonAssign[b].Content.ToString() == HID.Language.LanguageArray[0][10])
                    {
                        ButtonAssign[b].IsEnabled = false;
                    }
                }
            }
            #endregion

            HID.ElbeDex.CheckButtonRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, RVB);
        }

        /// <summary>
        /// Checks the swatch whose RGB exactly equals DColor and unchecks the rest, ignoring alpha.
        /// User swatches are handled first, skipping any without a brush. Basic swatches follow and
        /// must each have a SolidColorBrush, which the markup gives all nine. All eighteen share
        /// one radio group, so a basic match checked last unchecks a user swatch with the same
        /// colour; 00 AE C7 therefore ends on B_1.
        /// </summary>
        private void CheckColorRadioButton(byte[] DColor)
        {
            SolidColorBrush COLOR;
            for (int a = 0; UserColor.Length > a; a++)
            {
                COLOR = (SolidColorBrush)UserColor[a].Background;
                if (COLOR != null)
                {
                    if (COLOR.Color.R == DColor[0])
                    {
                        if (COLOR.Color.G == DColor[1])
                        {
                            if (COLOR.Color.B == DColor[2])
                            {
                                UserColor[a].IsChecked = true;
                                continue;
                            }
                        }
                    }
                    UserColor[a].IsChecked = false;
                }
            }

            for (int b = 0; BasicColor.Length > b; b++)
            {
                COLOR = (SolidColorBrush)BasicColor[b].Background;
                if (COLOR.Color.R == DColor[0])
                {
                    if (COLOR.Color.G == DColor[1])
                    {
                        if (COLOR.Color.B == DColor[2])
                        {
                            // A matching basic swatch is set false and then true, so it passes
                            // through unchecked even if it was already checked.
                            BasicColor[b].IsChecked = false;
                            BasicColor[b].IsChecked = true;
                            continue;
                        }
                    }
                }
                BasicColor[b].IsChecked = false;
            }
        }

        /// <summary>
        /// Sets the lighting controls from the stored settings of one zone, 0 to 3. It rereads D
        /// and detaches the effect and slider handlers. It then maps the zone's stored effect name
        /// to a LightEffect index, sets swatch, brightness and speed, and reattaches the handlers.
        /// It also turns LED demo mode on and sets ALLLEDON to checked, which runs ALLLEDON_Checked
        /// if the box was unchecked and the caller has not detached that handler.
        /// </summary>
        private void EffectLoad(int Index)
        {
            HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, LEDDemoMode);
            this.ALLLEDON.IsChecked = true;
            ALLLEDON.Content = HID.Language.LanguageArray[0][105];
            // Defaults before the zone branch: both sliders enabled and More fully shown. Effects
            // without a colour then dim and disable More, and the fixed colour disables the speed
            // slider.
            SPEEDSlider.IsEnabled = true;
            BrightnessSlider.IsEnabled = true;
            More.Opacity = 1;
            More.IsEnabled = true;
            byte[] DCOLOR = new byte[3];
            LEDSetting = HID.ElbeDex.GetLEDSetting(Define.ProfileData, Define.NowProfile);
            // Removing through a new delegate works because delegates compare equal when they wrap
            // the same method on the same object. Detaching keeps the SelectedIndex and Value
            // assignments below from sending settings.
            LightEffect.SelectionChanged -= new SelectionChangedEventHandler(LightEffect_SelectionChanged);
            BrightnessSlider.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(BrightnessSlider_ValueChanged);
            SPEEDSlider.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(SPEEDSlider_ValueChanged);
            switch (Index)
            {
                #region Zone01
                // Zone 0 maps effect entries 78, 79, 82, 83, 80, 81, 85 and 86 to indices 0, 1, 2,
                // 3, 4, 5, 6 and 7, and the literal name "Rainbow Direction Counterclockwise" to
                // 4. A name matching none leaves the selection and sliders as they were.
                case 0:
                    {
                        // LED off: clear every swatch, dim More and uncheck ALLLEDON, which runs
                        // ALLLEDON_Unchecked if that handler is attached. The handlers are then
                        // reattached and the method returns, skipping the labels and the revert
                        // check at the end.
                        if (LEDSetting[1] == HID.Language.LanguageArray[0][106])                  //Effect: LED Off
                        {
                            for (int r = 0; UserColor.Length > r; r++) { UserColor[r].IsChecked = false; }
                            for (int r = 0; BasicColor.Length > r; r++) { BasicColor[r].IsChecked = false; }
                            More.Opacity = 0.4;
                            ALLLEDON.Content = HID.Language.LanguageArray[0][106];
                            ALLLEDON.IsChecked = false;
                            LightEffect.SelectionChanged += new SelectionChangedEventHandler(LightEffect_SelectionChanged);
                            BrightnessSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(BrightnessSlider_ValueChanged);
                            SPEEDSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(SPEEDSlider_ValueChanged);
                            return;
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][78])         //Effect: BasicMode Fixed Color (R, G, B)
                        {
                            // Convert.ToByte throws on an empty or non-numeric colour entry.
                            DCOLOR[0] = Convert.ToByte(LEDSetting[13]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[14]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[15]);
                            CheckColorRadioButton(DCOLOR);
                            SPEEDSlider.IsEnabled = false;
                            LightEffect.SelectedIndex = 0;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][79])        //Effect: Breathing Effect Color (R, G ,B)
                        {
                            DCOLOR[0] = Convert.ToByte(LEDSetting[16]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[17]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[18]);
                            CheckColorRadioButton(DCOLOR);
                            LightEffect.SelectedIndex = 1;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][82])
                        {
                            // Disabling More also disables the swatches and the custom colour
                            // button inside it.
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 2;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        else if (LEDSetting[1] == "Rainbow Direction Counterclockwise")          //Effect: Color Cycle Rainbow CC
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 4;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][83])            //Effect: Color Cycle Rainbow
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 3;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][80])
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 4;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][81])
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 5;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][85])            //Effect: Flash Mode Fixed
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 6;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        else if (LEDSetting[1] == HID.Language.LanguageArray[0][86])            //Effect: Flash Mode Rainbow
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 7;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[2]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[3]);
                        }
                        break;
                    }
                #endregion

                #region Zone02
                // Zones 1 and 2 map entries 78, 79, 82, 85 and 86 to 0, 1, 2, 6 and 7, the five
                // effects LightZone_SelectionChanged leaves visible for them. Brightness and speed
                // come from LEDSetting[5] and LEDSetting[6] for zone 1 and from LEDSetting[8] and LEDSetting[9] for zone 2.
                case 1:
                    {
                        if (LEDSetting[4] == HID.Language.LanguageArray[0][78])  //Effect: BasicMode Fixed Color (R, G, B)
                        {
                            DCOLOR[0] = Convert.ToByte(LEDSetting[19]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[20]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[21]);
                            CheckColorRadioButton(DCOLOR);
                            SPEEDSlider.IsEnabled = false;
                            LightEffect.SelectedIndex = 0;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[5]);
                        }
                        else if (LEDSetting[4] == HID.Language.LanguageArray[0][79]) //Effect: Breathing Effect Color (R, G ,B)
                        {
                            DCOLOR[0] = Convert.ToByte(LEDSetting[22]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[23]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[24]);
                            CheckColorRadioButton(DCOLOR);
                            LightEffect.SelectedIndex = 1;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[5]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[6]);
                        }
                        else if (LEDSetting[4] == HID.Language.LanguageArray[0][82])
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 2;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[5]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[6]);
                        }
                        else if (LEDSetting[4] == HID.Language.LanguageArray[0][85]) //Effect: Flash Mode Fixed
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 6;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[5]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[6]);
                        }
                        else if (LEDSetting[4] == HID.Language.LanguageArray[0][86]) //Effect: Flash Mode Rainbow
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 7;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[5]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[6]);
                        }
                        break;
                    }
                #endregion

                #region Zone03
                case 2:
                    {
                        if (LEDSetting[7] == HID.Language.LanguageArray[0][78]) //Effect: BasicMode Fixed Color (R, G, B)
                        {
                            DCOLOR[0] = Convert.ToByte(LEDSetting[25]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[26]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[27]);
                            CheckColorRadioButton(DCOLOR);
                            SPEEDSlider.IsEnabled = false;
                            LightEffect.SelectedIndex = 0;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[8]);
                        }
                        else if (LEDSetting[7] == HID.Language.LanguageArray[0][79]) //Effect: Breathing Effect Color (R, G ,B)
                        {
                            DCOLOR[0] = Convert.ToByte(LEDSetting[28]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[29]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[30]);
                            CheckColorRadioButton(DCOLOR);
                            LightEffect.SelectedIndex = 1;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[8]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[9]);
                        }
                        else if (LEDSetting[7] == HID.Language.LanguageArray[0][82])
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 2;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[8]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[9]);
                        }
                        else if (LEDSetting[7] == HID.Language.LanguageArray[0][85]) //Effect: Flash Mode Fixed
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 6;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[8]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[9]);
                        }
                        else if (LEDSetting[7] == HID.Language.LanguageArray[0][86]) //Effect: Flash Mode Rainbow
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 7;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[8]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[9]);
                        }
                        break;
                    }
                #endregion

                #region Zone04
                // Zone 3 maps entries 78, 79, 80, 81, 82, 83, 85 and 86 to 0, 1, 4, 5, 2, 3, 6 and
                // 7, with brightness and speed at LEDSetting[11] and LEDSetting[12].
                case 3:
                    {
                        if (LEDSetting[10] == HID.Language.LanguageArray[0][78])//Effect: BasicMode Fixed Color (R, G, B)
                        {
                            DCOLOR[0] = Convert.ToByte(LEDSetting[31]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[32]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[33]);
                            CheckColorRadioButton(DCOLOR);
                            SPEEDSlider.IsEnabled = false;
                            LightEffect.SelectedIndex = 0;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                        }
                        else if (LEDSetting[10] == HID.Language.LanguageArray[0][79])//Effect: Breathing Effect Color (R, G ,B)
                        {
                            DCOLOR[0] = Convert.ToByte(LEDSetting[34]);
                            DCOLOR[1] = Convert.ToByte(LEDSetting[35]);
                            DCOLOR[2] = Convert.ToByte(LEDSetting[36]);
                            CheckColorRadioButton(DCOLOR);
                            LightEffect.SelectedIndex = 1;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[12]);
                        }
                        else if (LEDSetting[10] == HID.Language.LanguageArray[0][80])
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 4;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[12]);
                        }
                        else if (LEDSetting[10] == HID.Language.LanguageArray[0][81])
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 5;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[12]);
                        }
                        else if (LEDSetting[10] == HID.Language.LanguageArray[0][82])
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 2;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[12]);
                        }
                        else if (LEDSetting[10] == HID.Language.LanguageArray[0][83]) //Effect: Color Cycle Rainbow
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 3;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[12]);
                        }
                        else if (LEDSetting[10] == HID.Language.LanguageArray[0][85]) //Effect: Flash Mode Fixed
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 6;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[12]);
                        }
                        else if (LEDSetting[10] == HID.Language.LanguageArray[0][86]) //Effect: Flash Mode Rainbow
                        {
                            More.Opacity = 0.4;
                            More.IsEnabled = false;
                            LightEffect.SelectedIndex = 7;
                            BrightnessSlider.Value = Convert.ToByte(LEDSetting[11]);
                            SPEEDSlider.Value = Convert.ToByte(LEDSetting[12]);
                        }
                        break;
                    }
                    #endregion
            }

            if (LightEffect.SelectedIndex == -1) { return; }
            #region 小於100%亮度處理
            // Brightness is locked only for the fixed effect in exactly 00 AE C7, the same test
            // UpdateColor makes.
            if (((ComboBoxItem)LightEffect.Items[LightEffect.SelectedIndex]).Content.ToString() == HID.Language.LanguageArray[0][78])
            {
                if (DCOLOR[0] == 0x00 && DCOLOR[1] == 0xAE && DCOLOR[2] == 0xC7)
                { BrightnessSlider.IsEnabled = false; }
                else { BrightnessSlider.IsEnabled = true; }
            }
            else { BrightnessSlider.IsEnabled = true; }
            #endregion
            // Labels show each slider as a truncated percentage of its maximum; brightness 200 of
            // 255 shows 78%.
            BPER.Content = "  " +
                ((int)(BrightnessSlider.Value * 100.0f / BrightnessSlider.Maximum)).ToString() + "%";
            SPER.Content = "  " +
                ((int)(SPEEDSlider.Value * 100.0f / SPEEDSlider.Maximum)).ToString() + "%";
            // The handlers are reattached only after all programmatic changes, so later user edits
            // are sent again.
            LightEffect.SelectionChanged += new SelectionChangedEventHandler(LightEffect_SelectionChanged);
            BrightnessSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(BrightnessSlider_ValueChanged);
            SPEEDSlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(SPEEDSlider_ValueChanged);
            HID.ElbeDex.CheckLEDRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.ResetLED);
        }

        /// <summary>
        /// Reloads the lighting tab for the current profile. The ALLLEDON and LightZone handlers
        /// are detached, so setting the zone and EffectLoad's change to ALLLEDON send nothing. When
        /// LEDSetting[0] is language entry 72, the zone name ALLLEDON_Unchecked sends, zone 0 is shown.
        /// </summary>
        private void LoadEffectGroupPage()
        {
            LEDSetting = HID.ElbeDex.GetLEDSetting(Define.ProfileData, Define.NowProfile);
            ALLLEDON.Checked -= new RoutedEventHandler(ALLLEDON_Checked);
            ALLLEDON.Unchecked -= new RoutedEventHandler(ALLLEDON_Unchecked);
            LightZone.SelectionChanged -= new SelectionChangedEventHandler(LightZone_SelectionChanged);
            if (LEDSetting[0] == HID.Language.LanguageArray[0][72])
            {
                LightZone.SelectedIndex = 0;
                EffectLoad(LightZone.SelectedIndex);
            }
            else
            {
                // Otherwise the current zone is kept if it is 1 to 3, while zone 0 or no selection
                // becomes zone 1.
                if (LightZone.SelectedIndex < 0 || LightZone.SelectedIndex == 0) { LightZone.SelectedIndex = 1; }
                EffectLoad(LightZone.SelectedIndex);
            }
            ALLLEDON.Checked += new RoutedEventHandler(ALLLEDON_Checked);
            ALLLEDON.Unchecked += new RoutedEventHandler(ALLLEDON_Unchecked);
            LightZone.SelectionChanged += new SelectionChangedEventHandler(LightZone_SelectionChanged);
        }

        /// <summary>
        /// Reloads the sensitivity tab. Each level's value is two bytes, low then high, at offsets
        /// 0, 4, 8, 12, 16 and 20 of the GetDPIValue result. Setting a slider runs DPIValueUpdate,
        /// which sends the value back and refreshes the label; the GetDPICon calls here repeat the
        /// label work with the full int.
        /// </summary>
        private void LoadSensitivityPage()
        {
            byte[] DPIValue = HID.ElbeDex.GetDPIValue(0,
                Define.ProfileData,
                Define.NowProfile);
            // Example: bytes 0x40 and 0x01 give 64 + 1 * 256 = 320, the slider maximum.
            DPI1Slider.Value =
                DPIValue[0] + DPIValue[1] * 256;
            HID.ElbeDex.GetDPICon(DPI1Con, (int)DPI1Slider.Value);
            DPI2Slider.Value =
                DPIValue[4] + DPIValue[5] * 256;
            HID.ElbeDex.GetDPICon(DPI2Con, (int)DPI2Slider.Value);
            DPI3Slider.Value =
                DPIValue[8] + DPIValue[9] * 256;
            HID.ElbeDex.GetDPICon(DPI3Con, (int)DPI3Slider.Value);
            DPI4Slider.Value =
                DPIValue[12] + DPIValue[13] * 256;
            HID.ElbeDex.GetDPICon(DPI4Con, (int)DPI4Slider.Value);
            DPI5Slider.Value =
                DPIValue[16] + DPIValue[17] * 256;
            HID.ElbeDex.GetDPICon(DPI5Con, (int)DPI5Slider.Value);
            DPI6Slider.Value =
                DPIValue[20] + DPIValue[21] * 256;
            HID.ElbeDex.GetDPICon(DPI6Con, (int)DPI6Slider.Value);
            bool[] DPIONOFF = HID.ElbeDex.GetDPIONOFF(Define.ProfileData, Define.NowProfile);
            // If a box already shows the wanted state, it is flipped and flipped back, so Checked
            // or Unchecked still fires and SetDPIONOFF receives the stored value; otherwise one
            // assignment fires it. Level 0's box, DPI1CheckBox, is not set here.
            if (DPI2CheckBox.IsChecked == DPIONOFF[1]) { DPI2CheckBox.IsChecked = !DPIONOFF[1]; DPI2CheckBox.IsChecked = DPIONOFF[1]; }
            else { DPI2CheckBox.IsChecked = DPIONOFF[1]; }
            if (DPI3CheckBox.IsChecked == DPIONOFF[2]) { DPI3CheckBox.IsChecked = !DPIONOFF[2]; DPI3CheckBox.IsChecked = DPIONOFF[2]; }
            else { DPI3CheckBox.IsChecked = DPIONOFF[2]; }
            if (DPI4CheckBox.IsChecked == DPIONOFF[3]) { DPI4CheckBox.IsChecked = !DPIONOFF[3]; DPI4CheckBox.IsChecked = DPIONOFF[3]; }
            else { DPI4CheckBox.IsChecked = DPIONOFF[3]; }
            if (DPI5CheckBox.IsChecked == DPIONOFF[4]) { DPI5CheckBox.IsChecked = !DPIONOFF[4]; DPI5CheckBox.IsChecked = DPIONOFF[4]; }
            else { DPI5CheckBox.IsChecked = DPIONOFF[4]; }
            if (DPI6CheckBox.IsChecked == DPIONOFF[5]) { DPI6CheckBox.IsChecked = !DPIONOFF[5]; DPI6CheckBox.IsChecked = DPIONOFF[5]; }
            else { DPI6CheckBox.IsChecked = DPIONOFF[5]; }
            // The active level, 0 to 5, taken from the profile data, checks D1 to D6; any other
            // value leaves the radios as they are.
            switch (HID.ElbeDex.GetDPILevel(Define.ProfileData, Define.NowProfile))
            {
                case 0x00:
                    D1.IsChecked = true; break;
                case 0x01:
                    D2.IsChecked = true; break;
                case 0x02:
                    D3.IsChecked = true; break;
                case 0x03:
                    D4.IsChecked = true; break;
                case 0x04:
                    D5.IsChecked = true; break;
                case 0x05:
                    D6.IsChecked = true; break;
            }
            // GetDPIColor receives the six level swatches in order, starting with D1Color.
            HID.ElbeDex.GetDPIColor(Define.ProfileData, Define.NowProfile, new System.Windows.Controls.RadioButton[] { this.D1Color, this.D2Color, this.D3Color, this.D4Color, this.D5Color, this.D6Color });
            HID.ElbeDex.CheckDPIRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, RVB2);
        }

        /// <summary>
        /// GetPollingRate receives the four rate radios in ascending order; they are bound to
        /// Checked in the markup, so checking one runs PollingRate.
        /// </summary>
        private void LoadPollingRatePage()
        {
            HID.ElbeDex.GetPollingRate(Define.ProfileData, Define.NowProfile, new RadioButton[] { this.Hz125, this.Hz250, this.Hz500, this.Hz1000 });
            HID.ElbeDex.CheckPollingRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB3);
        }

        /// <summary>
        /// The angle snap handlers are detached while GetAngelSnapRate sets the box, so loading
        /// neither sends the value back nor relabels the box.
        /// </summary>
        private void LoadAngelSnapPage()
        {
            AngelSnap.Checked -= AngelSnap_Checked;
            AngelSnap.Unchecked -= AngelSnap_Unchecked;
            HID.ElbeDex.GetAngelSnapRate(Define.ProfileData, Define.NowProfile, this.AngelSnap);
            AngelSnap.Checked += AngelSnap_Checked;
            AngelSnap.Unchecked += AngelSnap_Unchecked;
            HID.ElbeDex.CheckAngelSnapRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, this.RVB4);
        }

        /// <summary>
        /// Reloads the calibration tab from two bytes: RET[0] is the mode and RET[1] the preset.
        /// Mode 0 or 1 checks CalAuto and writes the mode back with SetCalMan. Mode 2 with preset 0
        /// or 1 selects that surface and checks CalPres; mode 2 with 0xFF checks CalMan. Any other
        /// combination changes no control. When a radio's state changes, its Checked handler from
        /// the markup runs.
        /// </summary>
        private void LoadCalbrationPage()
        {
            byte[] RET = HID.ElbeDex.GetCalbration(Define.ProfileData, Define.NowProfile);
            switch (RET[0])
            {
                //Auto
                case 0x00:
                case 0x01:
                    CalAuto.IsChecked = true;
                    // The same mode byte is written back.
                    HID.ElbeDex.SetCalMan(RET[0], Define.ProfileData, Define.NowProfile);
                    break;
                //Manual
                case 0x02:
                    switch (RET[1])
                    {
                        case 0x00:
                        case 0x01:
                            // Setting the index runs SurfaceList_SelectionChanged, which sends
                            // that preset.
                            SurfaceList.SelectedIndex = RET[1];
                            CalPres.IsChecked = true;
                            HID.ElbeDex.SetCalPreset(RET[0], Define.ProfileData, Define.NowProfile);
                            break;
                        case 0xFF:
                            CalMan.IsChecked = true;
                            break;
                    }
                    break;
            }
            HID.ElbeDex.CheckCalbrationRevert(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile, RVB5);
        }
        #endregion Load UI 
    }
}
