/*
 * A WPF drop-down that shows up to five device profile slots as the radio buttons P0–P4, with a
 * list of profile files kept in Define.ProfileFolder below them. Checking a slot sends
 * ChangeProfile to the device and reports the index through CB. Adding, deleting, renaming and
 * drag-and-drop moves edit three things: the bytes in Define.ProfileData, the per-slot link and
 * button tables (AppArray, ButtonAppArray), and the file triple (.ElbeDex, .txt, Button.txt). The
 * tables are then written back through HID.ElbeDex. ProfileONOFF, mirrored in Define.ProfileONOFF,
 * sets which slots GetProfileUIData marks visible. SetCallBack and SetWriteCallBack must run
 * before any selection, drop or delete, because CB and WCB are invoked directly.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;
using System.IO;
using System.Windows.Shapes;
using System.Windows.Threading;
using HID;
using App;

namespace ElbeDex
{
    /// <summary>
    /// ProfileControl.xaml 的互動邏輯
    /// </summary>
    public partial class ProfileControl : UserControl
    {
        /// <summary>
        /// One-shot and repeating timers. The tick handlers of DeferredResize, Drap and updateDrag
        /// each stop their own timer first, so Start schedules exactly one run. ScrollUp and
        /// ScrollDown keep ticking until a drag-leave, a drop or the DropDownVisibility setter
        /// stops them.
        /// </summary>
        DispatcherTimer DeferredResize = new DispatcherTimer();
        DispatcherTimer T1 = new DispatcherTimer();
        DispatcherTimer ScrollUp = new DispatcherTimer();
        DispatcherTimer ScrollDown = new DispatcherTimer();
        DispatcherTimer Drap = new DispatcherTimer();
        DispatcherTimer updateDrag = new DispatcherTimer();

        /// <summary>
        /// C00AEC7, C191919 and C999999 are never recoloured. BG, Line and Text are: hover and drag
        /// handlers change their Color. ProfileItemMove and ProfileItemDown assign these same
        /// instances to a button, so every later change of their Color also repaints any element
        /// still holding them.
        /// </summary>
        System.Windows.Media.SolidColorBrush C00AEC7 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 174, 199));
        System.Windows.Media.SolidColorBrush C191919 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(25, 25, 25));
        System.Windows.Media.SolidColorBrush C999999 = new SolidColorBrush(System.Windows.Media.Color.FromRgb(153, 153, 153));
        System.Windows.Media.SolidColorBrush BG = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        System.Windows.Media.SolidColorBrush Line = new SolidColorBrush(System.Windows.Media.Color.FromRgb(178, 178, 178));
        System.Windows.Media.SolidColorBrush Text = new SolidColorBrush(System.Windows.Media.Color.FromRgb(25, 25, 25));

        /// <summary>
        /// CB receives the 0–4 index of the slot that P2_Checked just handled. WCB takes no
        /// arguments and is called after deletes, adds, slot drags and file-to-slot drops.
        /// </summary>
        public delegate void CallBack(byte Profile);
        CallBack CB;
        public delegate void WriteCallBack();
        WriteCallBack WCB;

        bool mousedwon = false;
        
        System.Windows.Visibility DropDownMenu = System.Windows.Visibility.Collapsed;
        byte[][] ProfileData;
        /// <summary>
        /// NowProfile is the index of the active slot, 0–4. Every method that changes it also
        /// writes Define.NowProfile, so the two stay equal.
        /// </summary>
        byte NowProfile = 0;
        /// <summary>
        /// ProfileONOFF is the number of occupied slots. It starts at 5, is passed to
        /// GetProfileUIData to get one visibility flag per slot, and is clamped to 5 after each
        /// increment.
        /// </summary>
        byte ProfileONOFF = 5;
        /// <summary>
        /// m_draggedSource holds the element whose mouse-down started a drag (a slot radio or a
        /// file button). Drap_Tick sets it back to null once the drag returns.
        /// </summary>
        public System.Windows.FrameworkElement m_draggedSource = null;
        /// <summary>
        /// pflag is true while radios are being checked from code. P2_Checked then updates the UI
        /// and calls CB but does not send ChangeProfile. CheckNowProfile, P2_Drop and the
        /// device-side state all rely on this switch.
        /// </summary>
        bool pflag = false;

        /// <summary>
        /// Panel1 children from index 11 up form the file list that ListingHDDProfile builds.
        /// Separator "_k" sits at 11 + 2k and file button k at 12 + 2k. For example, with two
        /// files: _0 at 11, file 0 at 12, _1 at 13, file 1 at 14, _2 at 15.
        /// </summary>
        const int HDDProfileShift = 11;
        /// <summary>
        /// ProfileItemDown captures the pressed slot and its mouse event here. Drap_Tick, 150 ms
        /// later, uses them to start the drag with the original event.
        /// </summary>
        RadioButton DragRadio;
        MouseButtonEventArgs DragRadioEvent;

        string[] ProfileFilePath;

        /// <summary>
        /// AppArray[slot][entry] holds 5 link entries per slot, taken from GetAPP. Each entry is
        /// written to a .txt file as two lines, so a slot's file has 10 lines. AppArray2 is filled
        /// by separate, identical GetAPP calls; it keeps each slot's rows at their original index
        /// while AppArray is being shifted. ButtonAppArray and ButtonAppArray2 do the same with 10
        /// entries per slot, from GetButtonAPP, stored as 20 lines.
        /// </summary>
        string[][][] AppArray = new string[5][][];
        string[][][] AppArray2 = new string[5][][];
        string[][][] ButtonAppArray = new string[5][][];
        string[][][] ButtonAppArray2 = new string[5][][];
        #region Initial

        /// <summary>
        /// UI multi-language
        /// </summary>
        public ProfileControl()
        {
            InitializeComponent();
            // Applies the language tables to the controls under Main before the timers and
            // handlers are set up.
            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);

            // A zero interval lets the tick run on the next dispatcher pass, after layout, rather
            // than at once.
            DeferredResize.Interval = new System.TimeSpan(0, 0, 0, 0, 0);
            DeferredResize.Tick += new EventHandler(DeferredResize_Tick);

            // The scroll timers move the list 20 units every 200 ms, that is 100 units per second,
            // while a drag hovers over Up or Down.
            ScrollUp.Interval = new System.TimeSpan(0, 0, 0, 0, 200);
            ScrollUp.Tick += new EventHandler(ScrollUp_Tick);

            ScrollDown.Interval = new System.TimeSpan(0, 0, 0, 0, 200);
            ScrollDown.Tick += new EventHandler(ScrollDown_Tick);

            // Drap waits 150 ms after a slot mouse-down. Releasing the button earlier
            // (Profile_PreviewMouseLeftButtonUp) stops it, so a plain click never starts a drag.
            Drap.Interval = new System.TimeSpan(0, 0, 0, 0, 150);
            Drap.Tick += new EventHandler(Drap_Tick);

            // updateDrag runs 10 ms after a slot drag finishes and restores the dragged slot's
            // colours.
            updateDrag.Interval = new System.TimeSpan(0, 0, 0, 0, 10);
            updateDrag.Tick += new EventHandler(updateDrag_Tick);

            DropMoveCom.Style = (Style)FindResource("DropMoveStyle");

            // Passing true (handledEventsToo) makes ProfileItemDown run even though the
            // RadioButton marks left-button-down as handled itself.
            P0.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true); // 事件往上傳，自定義事件方法
            P1.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true); // 事件往上傳，自定義事件方法
            P2.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true); // 事件往上傳，自定義事件方法
            P3.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true); // 事件往上傳，自定義事件方法
            P4.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true); // 事件往上傳，自定義事件方法

            // CreateDirectory does nothing when the folder already exists. It must run before
            // ListingHDDProfile, because Directory.GetFiles throws when the folder is missing.
            System.IO.Directory.CreateDirectory(Define.ProfileFolder);
            ListingHDDProfile();
        }

        /// <summary>
        /// Write-only. It stores the jagged array in ProfileData, while the methods below read and
        /// write Define.ProfileData.
        /// </summary>
        public byte[][] Data
        {
            set
            {
                ProfileData = value;
            }
        }
        /// <summary>
        /// Stores the index in both NowProfile and Define.NowProfile, then checks the matching
        /// radio. A value above 4 is stored but checks nothing. Checking a radio raises its Checked
        /// event; where P2_Checked handles it, ChangeProfile is sent unless pflag is set.
        /// </summary>
        public byte Profile
        {
            set
            {
                NowProfile = value;
                Define.NowProfile = NowProfile;

                switch (NowProfile)
                {
                    case 0: P0.IsChecked = true; break;
                    case 1: P1.IsChecked = true; break;
                    case 2: P2.IsChecked = true; break;
                    case 3: P3.IsChecked = true; break;
                    case 4: P4.IsChecked = true; break;
                    default: break;
                }
            }
        }

        #region CheckONOFF

        /// <summary>
        /// Shows or collapses each of P0–P4 from the flag GetProfileUIData returns for the current
        /// count. It assumes at least five flags are returned.
        /// </summary>
        private void CheckONOFF()
        {
            bool[] TrueSetArray = HID.ElbeDex.GetProfileUIData(ProfileONOFF);

            if (TrueSetArray[0])
                P0.Visibility = System.Windows.Visibility.Visible;
            else
                P0.Visibility = System.Windows.Visibility.Collapsed;

            if (TrueSetArray[1])
                P1.Visibility = System.Windows.Visibility.Visible;
            else
                P1.Visibility = System.Windows.Visibility.Collapsed;

            if (TrueSetArray[2])
                P2.Visibility = System.Windows.Visibility.Visible;
            else
                P2.Visibility = System.Windows.Visibility.Collapsed;

            if (TrueSetArray[3])
                P3.Visibility = System.Windows.Visibility.Visible;
            else
                P3.Visibility = System.Windows.Visibility.Collapsed;

            if (TrueSetArray[4])
                P4.Visibility = System.Windows.Visibility.Visible;
            else
                P4.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Profile ONOFF
        /// </summary>
        public byte ONOFF
        {
            // Stores the new count and immediately recomputes which slots are visible.
            set
            {
                this.ProfileONOFF = value;

                CheckONOFF();
            }
        }

        #endregion

        #region LoadProfileApp

        /// <summary>
        /// 載入所有Profile
        /// </summary>
        private void LoadAllProfileApp()
        {
            // Allocates fresh rows on each call, so any earlier in-memory shifts are discarded and
            // both arrays match the device again. GetAPP is called with entry numbers 1–5, which
            // fill array positions 0–4. The second loop uses AppArray[0].Length, which is 5, as
            // the slot count.
            for (int i = 0; i < AppArray.Length; i++)
            {
                AppArray[i] = new string[5][];
                AppArray2[i] = new string[5][];
            }

            for (byte i = 0; i < AppArray[0].Length; i++)
            {
                AppArray[i][0] = HID.ElbeDex.GetAPP(i, 1);
                AppArray[i][1] = HID.ElbeDex.GetAPP(i, 2);
                AppArray[i][2] = HID.ElbeDex.GetAPP(i, 3);
                AppArray[i][3] = HID.ElbeDex.GetAPP(i, 4);
                AppArray[i][4] = HID.ElbeDex.GetAPP(i, 5);

                AppArray2[i][0] = HID.ElbeDex.GetAPP(i, 1);
                AppArray2[i][1] = HID.ElbeDex.GetAPP(i, 2);
                AppArray2[i][2] = HID.ElbeDex.GetAPP(i, 3);
                AppArray2[i][3] = HID.ElbeDex.GetAPP(i, 4);
                AppArray2[i][4] = HID.ElbeDex.GetAPP(i, 5);
            }
        }

        /// <summary>
        /// GetButtonAPP is called with entry numbers 0–9, which match the array positions. Each
        /// slot has its own try. If a call throws, the rest of that slot's entries stay null and
        /// the loop moves on to the next slot.
        /// </summary>
        private void LoadButtonApp()
        {
            for (int i = 0; i < ButtonAppArray.Length; i++)
            {
                ButtonAppArray[i] = new string[10][];
                ButtonAppArray2[i] = new string[10][];
            }

            for (byte i = 0; i < ButtonAppArray2.Length; i++)
            {
                try
                {
                    ButtonAppArray[i][0] = HID.ElbeDex.GetButtonAPP(i, 0);
                    ButtonAppArray[i][1] = HID.ElbeDex.GetButtonAPP(i, 1);
                    ButtonAppArray[i][2] = HID.ElbeDex.GetButtonAPP(i, 2);
                    ButtonAppArray[i][3] = HID.ElbeDex.GetButtonAPP(i, 3);
                    ButtonAppArray[i][4] = HID.ElbeDex.GetButtonAPP(i, 4);
                    ButtonAppArray[i][5] = HID.ElbeDex.GetButtonAPP(i, 5);
                    ButtonAppArray[i][6] = HID.ElbeDex.GetButtonAPP(i, 6);
                    ButtonAppArray[i][7] = HID.ElbeDex.GetButtonAPP(i, 7);
                    ButtonAppArray[i][8] = HID.ElbeDex.GetButtonAPP(i, 8);
                    ButtonAppArray[i][9] = HID.ElbeDex.GetButtonAPP(i, 9);

                    ButtonAppArray2[i][0] = HID.ElbeDex.GetButtonAPP(i, 0);
                    ButtonAppArray2[i][1] = HID.ElbeDex.GetButtonAPP(i, 1);
                    ButtonAppArray2[i][2] = HID.ElbeDex.GetButtonAPP(i, 2);
                    ButtonAppArray2[i][3] = HID.ElbeDex.GetButtonAPP(i, 3);
                    ButtonAppArray2[i][4] = HID.ElbeDex.GetButtonAPP(i, 4);
                    ButtonAppArray2[i][5] = HID.ElbeDex.GetButtonAPP(i, 5);
                    ButtonAppArray2[i][6] = HID.ElbeDex.GetButtonAPP(i, 6);
                    ButtonAppArray2[i][7] = HID.ElbeDex.GetButtonAPP(i, 7);
                    ButtonAppArray2[i][8] = HID.ElbeDex.GetButtonAPP(i, 8);
                    ButtonAppArray2[i][9] = HID.ElbeDex.GetButtonAPP(i, 9);
                }
                catch (Exception e) { }
            }
        }

        #endregion

        #region CheckNowProfile

        /// <summary>
        /// Pass false to refresh the radios from Define.NowProfile without sending ChangeProfile.
        /// Pass true to let P2_Checked send it. All radios are unchecked first, so the target
        /// raises Checked even when it was already checked. pflag always ends as false.
        /// </summary>
        internal void CheckNowProfile(bool bActivatingProfile = true)
        {
            pflag = !bActivatingProfile;

            NowProfile = Define.NowProfile;

            P0.IsChecked = false;
            P1.IsChecked = false;
            P2.IsChecked = false;
            P3.IsChecked = false;
            P4.IsChecked = false;

            switch (Define.NowProfile)
            {
                case 0: P0.IsChecked = true; break;
                case 1: P1.IsChecked = true; break;
                case 2: P2.IsChecked = true; break;
                case 3: P3.IsChecked = true; break;
                case 4: P4.IsChecked = true; break;
                default: break;
            }

            // reactivate the logic for applying them
            pflag = false;
        }
        #endregion

        #region DeleteProfile
        /// <summary>
        /// Deletes the active slot after the user confirms. First it reloads the tables from the
        /// device. Next it shifts every higher slot down by one. If a stored file exists, the first
        /// one fills the freed last slot and its files are removed. Finally the count, active slot,
        /// visibility, tables and names are pushed to the device and WCB is called.
        /// </summary>
        internal void DeleteProfile()
        {
            LoadAllProfileApp();
            LoadButtonApp();

            DropDown.Visibility = Visibility.Collapsed;
            bool[] isVisableArray = HID.ElbeDex.GetProfileUIData(ProfileONOFF);
            byte Count = 0;
            for (int j = 0; j < isVisableArray.Length; j++)
                if (isVisableArray[j])
                    ++Count;
            // The last visible slot cannot be deleted. The method returns without showing a
            // dialog.
            if (Count == 1) return;

            string NowProfileName = "";
            switch (NowProfile)
            {
                case 0: NowProfileName = P0.Content.ToString(); break;
                case 1: NowProfileName = P1.Content.ToString(); break;
                case 2: NowProfileName = P2.Content.ToString(); break;
                case 3: NowProfileName = P3.Content.ToString(); break;
                case 4: NowProfileName = P4.Content.ToString(); break;
                default: break;
            }

            // The dialog text is built from language entries 210 and 211 and the quoted name of
            // the active slot.
            MessageDialog2 M0 = new MessageDialog2(HID.Language.LanguageArray[0][210],
                                                    HID.Language.LanguageArray[0][211] + " \"" + NowProfileName + "\" ?", true);
            M0.Owner = System.Windows.Application.Current.MainWindow;
            // If ShowDialog throws a SystemException, the delete is abandoned with nothing
            // changed.
            try
            {
                M0.ShowDialog();
            }
            catch (SystemException ex)
            { return; }

            if (M0 != null)
                if (M0.DialogResult == true)
                {
                    // Shift Profile
                    switch (NowProfile)
                    {
                        // Each case moves slots NowProfile+1..4 down by one. Bytes are copied
                        // element by element, while table rows are moved by reference. For
                        // example, deleting slot 1 of 5 moves rows 2, 3 and 4 into 1, 2 and 3.
                        // Slot 4 keeps its old bytes, and AppArray[3] and AppArray[4] then refer
                        // to the same row. Deleting slot 4 shifts nothing.
                        case 0:
                            for (int i = 0; i < 4; i++)
                            {
                                for (int j = 0; j < Define.ProfileData[0].Length; j++)
                                {
                                    if (i == 4) break;
                                    Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                                }
                            }
                            for (int i = 0; i < 4; i++)
                            {
                                AppArray[i] = AppArray[i + 1];
                            }
                            for (int i = 0; i < 4; i++)
                            {
                                ButtonAppArray[i] = ButtonAppArray[i + 1];
                            }
                            break;
                        case 1:
                            for (int i = 1; i < 4; i++)
                            {
                                for (int j = 0; j < Define.ProfileData[0].Length; j++)
                                {
                                    if (i == 4) break;
                                    Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                                }
                            }
                            for (int i = 1; i < 4; i++)
                            {
                                AppArray[i] = AppArray[i + 1];
                            }
                            for (int i = 1; i < 4; i++)
                            {
                                ButtonAppArray[i] = ButtonAppArray[i + 1];
                            }
                            break;
                        case 2:
                            for (int i = 2; i < 4; i++)
                            {
                                for (int j = 0; j < Define.ProfileData[0].Length; j++)
                                {
                                    if (i == 4) break;
                                    Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                                }
                            }
                            for (int i = 2; i < 4; i++)
                            {
                                AppArray[i] = AppArray[i + 1];
                            }
                            for (int i = 2; i < 4; i++)
                            {
                                ButtonAppArray[i] = ButtonAppArray[i + 1];
                            }
                            break;
                        case 3:
                            for (int i = 3; i < 4; i++)
                            {
                                for (int j = 0; j < Define.ProfileData[0].Length; j++)
                                {
                                    if (i == 4) break;
                                    Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                                }
                            }
                            for (int i = 3; i < 4; i++)
                            {
                                AppArray[i] = AppArray[i + 1];
                            }
                            for (int i = 3; i < 4; i++)
                            {
                                ButtonAppArray[i] = ButtonAppArray[i + 1];
                            }
                            break;
                        case 4: break;
                        default: break;
                    }

                    // Only Define.ProfileONOFF drops here. The ProfileONOFF field still holds the
                    // count from before the delete, so ProfileONOFF - 1 below is the last slot as
                    // it was before.
                    Define.ProfileONOFF--;
                    string TempName = "";

                    // Only the first Button child of Panel1 is used. Its content is taken as a
                    // stored profile name, and the loop breaks after handling it. If no Button is
                    // found, the count stays decremented and no file is loaded.
                    for (int j = 0; j < Panel1.Children.Count; j++)
                    {
                        if (Panel1.Children[j].GetType() == typeof(Button))
                        {
                            TempName = ((Button)Panel1.Children[j]).Content.ToString();

                            //設定檔路徑
                            string ProfilePath = Define.ProfileFolder + TempName + ".ElbeDex";
                            // Reads the stored profile bytes before anything else, so a missing
                            // .ElbeDex file leaves the slot tables as they were.
                            byte[] TempByte = System.IO.File.ReadAllBytes(ProfilePath);

                            //載入應用程式檔案
                            string AppPath = TempName + ".txt";
                            string[] TempString = new string[]{ "", "", "", "", "", "", "", "", "", "" };
                            // The freed slot (the last one before the delete) gets rows of its own,
                            // holding those defaults, since after the shift it can share them with
                            // the slot below.
                            AppArray[ProfileONOFF - 1] = new string[5][];
                            for (int k = 0; k < 5; k++)
                                AppArray[ProfileONOFF - 1][k] = new string[] { TempString[2 * k], TempString[2 * k + 1] };
                            // If the .txt file is missing, or has fewer than 10 lines, the
                            // exception is swallowed. The pairs not yet assigned keep the empty
                            // defaults set above.
                            try
                            {
                                TempString = System.IO.File.ReadAllLines(Define.ProfileFolder + AppPath);
                                AppArray[ProfileONOFF - 1][0][0] = TempString[0];
                                AppArray[ProfileONOFF - 1][0][1] = TempString[1];
                                AppArray[ProfileONOFF - 1][1][0] = TempString[2];
                                AppArray[ProfileONOFF - 1][1][1] = TempString[3];
                                AppArray[ProfileONOFF - 1][2][0] = TempString[4];
                                AppArray[ProfileONOFF - 1][2][1] = TempString[5];
                                AppArray[ProfileONOFF - 1][3][0] = TempString[6];
                                AppArray[ProfileONOFF - 1][3][1] = TempString[7];
                                AppArray[ProfileONOFF - 1][4][0] = TempString[8];
                                AppArray[ProfileONOFF - 1][4][1] = TempString[9];
                            }
                            catch (Exception e)
                            {
                            }

                            //載入Button檔案
                            string ButtonPath = TempName + "Button.txt";
                            // The button table of the freed slot gets 10 new two-string rows of
                            // empty defaults. The Button.txt lines then replace them pair by pair,
                            // as far as the read gets.
                            string[] TempString2 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                            ButtonAppArray[ProfileONOFF - 1] = new string[10][];
                            for (int k = 0; k < 10; k++)
                                ButtonAppArray[ProfileONOFF - 1][k] = new string[] { TempString2[2 * k], TempString2[2 * k + 1] };
                            try
                            {
                                TempString2 = System.IO.File.ReadAllLines(Define.ProfileFolder + ButtonPath);
                                ButtonAppArray[ProfileONOFF - 1][0][0] = TempString2[0];
                                ButtonAppArray[ProfileONOFF - 1][0][1] = TempString2[1];
                                ButtonAppArray[ProfileONOFF - 1][1][0] = TempString2[2];
                                ButtonAppArray[ProfileONOFF - 1][1][1] = TempString2[3];
                                ButtonAppArray[ProfileONOFF - 1][2][0] = TempString2[4];
                                ButtonAppArray[ProfileONOFF - 1][2][1] = TempString2[5];
                                ButtonAppArray[ProfileONOFF - 1][3][0] = TempString2[6];
                                ButtonAppArray[ProfileONOFF - 1][3][1] = TempString2[7];
                                ButtonAppArray[ProfileONOFF - 1][4][0] = TempString2[8];
                                ButtonAppArray[ProfileONOFF - 1][4][1] = TempString2[9];
                                ButtonAppArray[ProfileONOFF - 1][5][0] = TempString2[10];
                                ButtonAppArray[ProfileONOFF - 1][5][1] = TempString2[11];
                                ButtonAppArray[ProfileONOFF - 1][6][0] = TempString2[12];
                                ButtonAppArray[ProfileONOFF - 1][6][1] = TempString2[13];
                                ButtonAppArray[ProfileONOFF - 1][7][0] = TempString2[14];
                                ButtonAppArray[ProfileONOFF - 1][7][1] = TempString2[15];
                                ButtonAppArray[ProfileONOFF - 1][8][0] = TempString2[16];
                                ButtonAppArray[ProfileONOFF - 1][8][1] = TempString2[17];
                                ButtonAppArray[ProfileONOFF - 1][9][0] = TempString2[18];
                                ButtonAppArray[ProfileONOFF - 1][9][1] = TempString2[19];
                            }
                            catch (Exception e)
                            {
                            }
                            

                            // Copies exactly as many bytes as the slot row holds, so the stored
                            // file must be at least that long.
                            for (int ii = 0; ii < Define.ProfileData[ProfileONOFF - 1].Length; ii++)
                                Define.ProfileData[ProfileONOFF - 1][ii] = TempByte[ii];

                            // The count goes back up because the file has filled the slot the
                            // delete freed. It is then clamped to 5.
                            Define.ProfileONOFF++;
                            ProfileONOFF = Define.ProfileONOFF;
                            if (ProfileONOFF > 5)
                                ProfileONOFF = 5;
                            // The value 0 is passed for demo mode before the slot visibility and
                            // radios are refreshed.
                            HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, 0);

                            CheckONOFF();
                            // Re-checks the active slot with pflag clear, so the device receives
                            // ChangeProfile for it.
                            CheckNowProfile(true);

                            // The three files are deleted one by one, each in its own try. One
                            // failure does not stop the others.
                            try
                            {
                                System.IO.File.Delete(Define.ProfileFolder + TempName + ".ElbeDex");
                            }
                            catch (Exception e) { }

                            try
                            {
                                System.IO.File.Delete(Define.ProfileFolder + TempName + ".txt");
                            }
                            catch (Exception e) { }

                            try
                            {
                                System.IO.File.Delete(Define.ProfileFolder + TempName + "Button.txt");
                            }
                            catch (Exception e) { }

                            // Rebuilds the file list so the name just moved into a slot no longer
                            // appears there.
                            ListingHDDProfile();
                            break;
                        }
                    }

                    if (ProfileONOFF > 5)
                        ProfileONOFF = 5;

                    // Reloads the count from Define.ProfileONOFF, which covers both paths: a file
                    // filled the slot, or none was found.
                    ProfileONOFF = Define.ProfileONOFF;
                    // If the active slot now lies beyond the count, the last slot becomes active.
                    // For example, with a count of 4 and NowProfile 4, NowProfile becomes 3.
                    if (NowProfile >= ProfileONOFF)
                    {
                        NowProfile = (byte)(ProfileONOFF - 1);
                        Define.NowProfile = NowProfile;
                    }

                    HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, 0); // stop lighting demo mode
                    // Sends the new slot count and active slot index to the device.
                    HID.ElbeDex.SetProfileNum(Define.HIDDEVICE, ProfileONOFF, NowProfile);
                    // All slots are hidden, then the first N are shown. If a checked radio falls
                    // beyond N, P0 is checked instead. For example, with N = 3 and P4 checked, P0
                    // becomes checked and P0–P2 are shown.
                    P0.Visibility = System.Windows.Visibility.Collapsed;
                    P1.Visibility = System.Windows.Visibility.Collapsed;
                    P2.Visibility = System.Windows.Visibility.Collapsed;
                    P3.Visibility = System.Windows.Visibility.Collapsed;
                    P4.Visibility = System.Windows.Visibility.Collapsed;
                    switch (ProfileONOFF)
                    {
                        case 1: if (((bool)P1.IsChecked) || ((bool)P2.IsChecked) || ((bool)P3.IsChecked) || ((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; break;
                        case 2: if (((bool)P2.IsChecked) || ((bool)P3.IsChecked) || ((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; break;
                        case 3: if (((bool)P3.IsChecked) || ((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; P2.Visibility = System.Windows.Visibility.Visible; break;
                        case 4: if (((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; P2.Visibility = System.Windows.Visibility.Visible; P3.Visibility = System.Windows.Visibility.Visible; break;
                        case 5: P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; P2.Visibility = System.Windows.Visibility.Visible; P3.Visibility = System.Windows.Visibility.Visible; P4.Visibility = System.Windows.Visibility.Visible; break;
                        default: break;
                    }

                    // Writes all 25 link entries back to the device, using link entry numbers 1–5
                    // for positions 0–4.
                    HID.ElbeDex.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                    HID.ElbeDex.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                    HID.ElbeDex.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                    HID.ElbeDex.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                    HID.ElbeDex.writeLinkProgramRegister(0, 5, AppArray[0][4]);
                    HID.ElbeDex.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                    HID.ElbeDex.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                    HID.ElbeDex.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                    HID.ElbeDex.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                    HID.ElbeDex.writeLinkProgramRegister(1, 5, AppArray[1][4]);
                    HID.ElbeDex.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                    HID.ElbeDex.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                    HID.ElbeDex.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                    HID.ElbeDex.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                    HID.ElbeDex.writeLinkProgramRegister(2, 5, AppArray[2][4]);
                    HID.ElbeDex.writeLinkProgramRegister(3, 1, AppArray[3][0]);
                    HID.ElbeDex.writeLinkProgramRegister(3, 2, AppArray[3][1]);
                    HID.ElbeDex.writeLinkProgramRegister(3, 3, AppArray[3][2]);
                    HID.ElbeDex.writeLinkProgramRegister(3, 4, AppArray[3][3]);
                    HID.ElbeDex.writeLinkProgramRegister(3, 5, AppArray[3][4]);
                    HID.ElbeDex.writeLinkProgramRegister(4, 1, AppArray[4][0]);
                    HID.ElbeDex.writeLinkProgramRegister(4, 2, AppArray[4][1]);
                    HID.ElbeDex.writeLinkProgramRegister(4, 3, AppArray[4][2]);
                    HID.ElbeDex.writeLinkProgramRegister(4, 4, AppArray[4][3]);
                    HID.ElbeDex.writeLinkProgramRegister(4, 5, AppArray[4][4]);

                    // Writes all 50 button entries back to the device. Each call sends the two
                    // strings of one entry.
                    for (int i = 0; i < 5; i++)
                    {
                        for(int j = 0; j < 10; j++)
                        {
                            HID.ElbeDex.writeButtonProgramRegister(i, j, new string[] { ButtonAppArray[i][j][0], ButtonAppArray[i][j][1] });
                        }
                    }

                    // Reads the names back from the profile bytes, fits the drop-down height, then
                    // notifies the owner through WCB.
                    GetProfileName();
                    Resize();
                    WCB();
                }
        }
        #endregion

        #region ReNameProfile
        /// <summary>
        /// Opens ProfileReName for the active slot's radio. If NowProfile is outside 0–4, the
        /// dialog gets a new RadioButton that is not part of this control.
        /// </summary>
        internal void ReNameProfile()
        {
            RadioButton NowSelect = new RadioButton();
            switch (NowProfile)
            {
                case 0: NowSelect = P0; break;
                case 1: NowSelect = P1; break;
                case 2: NowSelect = P2; break;
                case 3: NowSelect = P3; break;
                case 4: NowSelect = P4; break;
                default: break;
            }

            ProfileReName D0 = new ProfileReName(NowSelect);
            D0.Owner = System.Windows.Application.Current.MainWindow;
            try
            {
                D0.ShowDialog();
            }
            catch (SystemException ex)
            { return; }

            // On OK, the header takes the radio's content. SetProfileName then writes that name
            // into the Define.ProfileData entry of Define.NowProfile.
            if (D0 != null)
                if (D0.DialogResult == true)
                {
                    DropDownButton.Content = NowSelect.Content;
                    HID.ElbeDex.SetProfileName(NowSelect.Content.ToString(), Define.ProfileData, Define.NowProfile);
                }

        }
        #endregion

        #region GetProfileName
        /// <summary>
        /// Updates the content of visible slots only, using the names taken from the profile bytes.
        /// Hidden slots keep their previous content. The header copies the first checked slot, in
        /// order P0 to P4.
        /// </summary>
        internal void GetProfileName()
        {
            string[] NN = HID.ElbeDex.GetProfileName(Define.ProfileData);
            bool[] isVisableArray = HID.ElbeDex.GetProfileUIData(ProfileONOFF);
            if (isVisableArray[0])
                P0.Content = NN[0];
            if (isVisableArray[1])
                P1.Content = NN[1];
            if (isVisableArray[2])
                P2.Content = NN[2];
            if (isVisableArray[3])
                P3.Content = NN[3];
            if (isVisableArray[4])
                P4.Content = NN[4];

            if (P0.IsChecked == true)
                DropDownButton.Content = P0.Content;
            else if (P1.IsChecked == true)
                DropDownButton.Content = P1.Content;
            else if (P2.IsChecked == true)
                DropDownButton.Content = P2.Content;
            else if (P3.IsChecked == true)
                DropDownButton.Content = P3.Content;
            else if (P4.IsChecked == true)
                DropDownButton.Content = P4.Content;
            // ListingHDDProfile deletes every stored file whose name equals a slot's content.
            // Calling this method therefore also removes those files from disk.
            ListingHDDProfile();
        }
        #endregion
        #endregion

        /// <summary>
        /// Hiding or showing the menu from outside also stops both scroll timers, so auto-scroll
        /// cannot continue after a close.
        /// </summary>
        public Visibility DropDownVisibility
        {
            set
            {
                DropDownMenu = value;
                DropDown.Visibility = value;

                ScrollUp.Stop();
                ScrollDown.Stop();
            }
        }

        /// <summary>
        /// Setting to null and then adding leaves exactly one handler, C, replacing any earlier
        /// one.
        /// </summary>
        internal void SetCallBack(CallBack C)
        {
            CB = null;
            CB += C;
        }

        internal void SetWriteCallBack(WriteCallBack C)
        {
            WCB = null;
            WCB += C;
        }

        #region Method
        /// <summary>
        /// Restores the dragged slot to white, grey and dark using new brushes rather than the
        /// shared BG, Line and Text. Later hover changes to those shared brushes then no longer
        /// affect it. DragRadio must still be set from ProfileItemDown, and it is cleared here.
        /// </summary>
        private void updateDrag_Tick(object sender, EventArgs e)
        {
            updateDrag.Stop();

            System.Windows.Media.SolidColorBrush bg = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
            System.Windows.Media.SolidColorBrush line = new SolidColorBrush(System.Windows.Media.Color.FromRgb(178, 178, 178));
            System.Windows.Media.SolidColorBrush text = new SolidColorBrush(System.Windows.Media.Color.FromRgb(25, 25, 25));

            if (DragRadio.Name == "P0")
            {
                DragRadio = null;
                P0.Background = bg;
                P0.BorderBrush = line;
                P0.Foreground = text;
            }
            else if (DragRadio.Name == "P1")
            {
                DragRadio = null;
                P1.Background = bg;
                P1.BorderBrush = line;
                P1.Foreground = text;
            }
            else if (DragRadio.Name == "P2")
            {
                DragRadio = null;
                P2.Background = bg;
                P2.BorderBrush = line;
                P2.Foreground = text;
            }
            else if (DragRadio.Name == "P3")
            {
                DragRadio = null;
                P3.Background = bg;
                P3.BorderBrush = line;
                P3.Foreground = text;
            }
            else if (DragRadio.Name == "P4")
            {
                DragRadio = null;
                P4.Background = bg;
                P4.BorderBrush = line;
                P4.Foreground = text;
            }
        }

        /// <summary>
        /// DeferredResize has a zero interval. Its tick runs after the dispatcher's layout pass, so
        /// Resize reads Panel1.ActualHeight after the visibility change.
        /// </summary>
        private void DeferredResize_Tick(object sender, EventArgs e)
        {
            DeferredResize.Stop();
            Resize();
        }

        /// <summary>
        /// Stops itself and fits the drop-down height once.
        /// </summary>
        private void T1_Tick(object sender, EventArgs e)
        {
            T1.Stop();
            Resize();
        }

        /// <summary>
        /// Each tick moves the list 20 units toward the top.
        /// </summary>
        private void ScrollUp_Tick(object sender, EventArgs e)
        {
            DropDown.ScrollToVerticalOffset(DropDown.VerticalOffset - 20);
        }
        /// <summary>
        /// Each tick moves the list 20 units toward the bottom.
        /// </summary>
        private void ScrollDown_Tick(object sender, EventArgs e)
        {
            DropDown.ScrollToVerticalOffset(DropDown.VerticalOffset + 20);
        }

        /// <summary>
        /// Caps the drop-down at 388 units and scrolls the content beyond that. For example, a
        /// panel 500 tall gives a height of 388, and a panel 200 tall gives 200.
        /// </summary>
        private void Resize()
        {
            double Height = Panel1.ActualHeight;
            if (Height > 388)
            {
                DropDown.Height = 388;
            }
            else
            {
                DropDown.Height = Height;
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Toggles the menu and refreshes the new-profile label from language entry 207. The height
        /// is measured on the next dispatcher pass, after layout has applied the new visibility.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NewProfile.Content = "+ " + HID.Language.LanguageArray[0][207];
            if (DropDown.Visibility == Visibility.Visible)
                DropDown.Visibility = Visibility.Collapsed;
            else
                DropDown.Visibility = Visibility.Visible;
            DeferredResize.Start();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Resize();
        }

        /// <summary>
        /// mousedwon is set on press and cleared on release, together with the drag timer.
        /// </summary>
        private void Profile_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mousedwon = true;
        }

        /// <summary>
        /// Releasing the button within 150 ms stops Drap before it fires, so no slot drag starts.
        /// </summary>
        private void Profile_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Drap.Stop();
            mousedwon = false;
        }

        /// <summary>
        /// Hovering a drag over Up turns it red and starts the repeating upward scroll. Leaving or
        /// dropping resets its colour and stops the timer.
        /// </summary>
        private void Up_DragEnter(object sender, DragEventArgs e)
        {
            Up.Background = Brushes.Red;
            ScrollUp.Start();
        }

        private void Up_DragLeave(object sender, DragEventArgs e)
        {
            Up.Background = C191919;
            ScrollUp.Stop();
        }

        private void Up_Drop(object sender, DragEventArgs e)
        {
            Up.Background = C191919;
            ScrollUp.Stop();
        }

        private void Down_DragLeave(object sender, DragEventArgs e)
        {
            Down.Background = C191919;
            ScrollDown.Stop();
        }

        private void Down_Drop(object sender, DragEventArgs e)
        {
            Down.Background = C191919;
            ScrollDown.Stop();
        }

        /// <summary>
        /// Hovering a drag over Down turns it red and starts the repeating downward scroll.
        /// </summary>
        private void Down_DragEnter(object sender, DragEventArgs e)
        {
            Down.Background = Brushes.Red;
            ScrollDown.Start();
        }

        /// <summary>
        /// Parses the slot index from the radio's name: "P3" gives 3. ChangeProfile is sent only
        /// when pflag is false. The menu then closes, both active-slot fields and the header are
        /// updated, and CB is called with the index.
        /// </summary>
        private void P2_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton RB = sender as RadioButton;
            byte Profile = Convert.ToByte(RB.Name.ToString().Replace("P", ""));
            if (!pflag)
                HID.ElbeDex.ChangeProfile(Define.HIDDEVICE, ProfileONOFF, Profile);
            
            DropDown.Visibility = Visibility.Collapsed;
            Define.NowProfile = Profile;
            NowProfile = Profile;

            DropDownButton.Content = RB.Content;
            CB(Profile);
        }

        /// <summary>
        /// Collapses the menu. The drag code detaches this handler from TopPanel.MouseLeave while
        /// DraggableAdorner.Drag_MouseDown runs, so leaving the panel mid-drag does not close the
        /// menu.
        /// </summary>
        private void DropDown_MouseLeave(object sender, MouseEventArgs e)
        {
            DropDown.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Creates a profile named from language entry 207 plus a number of at least three digits.
        /// It goes into the first hidden slot if there is one, otherwise into a new file set. The
        /// template bytes come from the DefaultP1 resource.
        /// </summary>
        private void AddProfile(object sender, RoutedEventArgs e)
        {
            int ProfileNumber = 0;
            bool isExist = false;
            string FilePath;
            // Numbers are counted up from 1 until the name is neither a stored file nor any slot's
            // content. For example, if file "…001" exists and P1 is named "…002", the result is
            // "…003". Formatting 1000 gives four digits.
            do
            {
                ProfileNumber++;
                FilePath = Define.ProfileFolder + HID.Language.LanguageArray[0][207] + string.Format("{0:000}", ProfileNumber) + ".ElbeDex";
                isExist = System.IO.File.Exists(FilePath);

                if (((HID.Language.LanguageArray[0][207] + string.Format("{0:000}", ProfileNumber)) == P0.Content.ToString()) ||
                    ((HID.Language.LanguageArray[0][207] + string.Format("{0:000}", ProfileNumber)) == P1.Content.ToString()) ||
                    ((HID.Language.LanguageArray[0][207] + string.Format("{0:000}", ProfileNumber)) == P2.Content.ToString()) ||
                    ((HID.Language.LanguageArray[0][207] + string.Format("{0:000}", ProfileNumber)) == P3.Content.ToString()) ||
                    ((HID.Language.LanguageArray[0][207] + string.Format("{0:000}", ProfileNumber)) == P4.Content.ToString()))
                    isExist = true;
            } while (isExist);
        
            bool[] isVisableArray = HID.ElbeDex.GetProfileUIData(ProfileONOFF);

            // Any hidden slot means there is room on the device, so the profile goes into a slot
            // instead of a file.
            if (!isVisableArray[0] || !isVisableArray[1] || !isVisableArray[2] || !isVisableArray[3] || !isVisableArray[4]) // has room for a new one
            {
                byte[] b = new byte[global::App.Properties.Resources.DefaultP1.Length];

                for (int i = 0; i < b.Length; i++)
                {
                    b[i] = global::App.Properties.Resources.DefaultP1[i]; 
                }
                // The name is encoded as UTF-16. Byte 1745 holds its byte length and the bytes
                // follow from 1746. For example, a 6-character name gives 12 bytes: b[1745] = 12
                // and the name fills 1746–1757. The cast to byte wraps any length above 255.
                byte[] TempByte = System.Text.Encoding.Unicode.GetBytes(HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber));
                b[1745] = (byte)TempByte.Length;
                for (int i = 0; i < TempByte.Length; i++)
                {
                    b[1746 + i] = TempByte[i];
                }

                // Only the first hidden slot, in order P0 to P4, receives the template. Only as
                // many bytes as that slot's row holds are copied.
                if (!isVisableArray[0])
                {
                    for (int i = 0; i < Define.ProfileData[0].Length; i++)
                        Define.ProfileData[0][i] = b[i];
                    P0.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }
                else if (!isVisableArray[1])
                {
                    for (int i = 0; i < Define.ProfileData[1].Length; i++)
                        Define.ProfileData[1][i] = b[i];
                    P1.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }
                else if (!isVisableArray[2])
                {
                    for (int i = 0; i < Define.ProfileData[2].Length; i++)
                        Define.ProfileData[2][i] = b[i];
                    P2.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }
                else if (!isVisableArray[3])
                {
                    for (int i = 0; i < Define.ProfileData[3].Length; i++)
                        Define.ProfileData[3][i] = b[i];
                    P3.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }
                else if (!isVisableArray[4])
                {
                    for (int i = 0; i < Define.ProfileData[4].Length; i++)
                        Define.ProfileData[4][i] = b[i];
                    P4.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }

                // The count grows by one and is clamped to 5. The device receives the count with
                // the unchanged active slot, and the owner is notified before the radios are
                // refreshed.
                Define.ProfileONOFF++;
                ProfileONOFF = Define.ProfileONOFF;
                if (ProfileONOFF > 5)
                    ProfileONOFF = 5;
                HID.ElbeDex.SetProfileNum(Define.HIDDEVICE, ProfileONOFF, NowProfile);
                WCB();

                CheckONOFF();
                // Re-raises Checked for the active slot with pflag clear, so ChangeProfile is sent
                // again.
                CheckNowProfile(true);
            }

            else // store the new one as a file
            {

                byte[] b = new byte[global::App.Properties.Resources.DefaultP1.Length];

                for (int i = 0; i < b.Length; i++)
                {
                    b[i] = global::App.Properties.Resources.DefaultP1[i];
                }
                byte[] TempByte = System.Text.Encoding.Unicode.GetBytes(HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber));
                b[1745] = (byte)TempByte.Length;
                for (int i = 0; i < TempByte.Length; i++)
                {
                    b[1746 + i] = TempByte[i];
                }


                string[] AppStr = new string[]{ "", "", "", "", "", "", "", "", "", "" };
                // The companion file's name comes from FilePath with the folder prefix and the
                // extension removed, then the folder prepended again. It gets 10 empty lines for
                // the link table and, next, 20 for the button table.
                System.IO.File.WriteAllLines(Define.ProfileFolder + FilePath.Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(".ElbeDex", "") + ".txt", AppStr);

                string[] ButtonStr = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                System.IO.File.WriteAllLines(Define.ProfileFolder + FilePath.Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(".ElbeDex", "") + "Button.txt", ButtonStr);

                //input new File
                System.IO.File.WriteAllBytes(FilePath, b);

                // Relists the files and schedules a resize after layout, so the new file appears
                // in the list.
                ListingHDDProfile();

                DeferredResize.Start();
            }
        }

        /// <summary>
        /// List the stored profile files in the drop-down
        /// </summary>
        private void ListingHDDProfile()
        {
            // Removes the previous file list (all children from index 11 on) before enumerating
            // the folder again. AllDirectories includes subfolders, and a name found there keeps
            // its subfolder part after the folder prefix is removed.
            if (HDDProfileShift < Panel1.Children.Count)
                Panel1.Children.RemoveRange(HDDProfileShift, Panel1.Children.Count - HDDProfileShift);
            ProfileFilePath = Directory.GetFiles(Define.ProfileFolder, "*.ElbeDex", SearchOption.AllDirectories);

            // A stored file whose name equals any slot's content is deleted together with its .txt
            // and Button.txt files. As a result, a name never appears both in a slot and in the
            // list.
            for (int i = 0; i < ProfileFilePath.Length; i++)
                if (P0.Content.ToString() == ProfileFilePath[i].Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(".ElbeDex", "") ||
                    P1.Content.ToString() == ProfileFilePath[i].Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(".ElbeDex", "") ||
                    P2.Content.ToString() == ProfileFilePath[i].Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(".ElbeDex", "") ||
                    P3.Content.ToString() == ProfileFilePath[i].Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(".ElbeDex", "") ||
                    P4.Content.ToString() == ProfileFilePath[i].Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(".ElbeDex", ""))
                {
                    Functions.DeleteFile(ProfileFilePath[i]);
                    Functions.DeleteFile(ProfileFilePath[i].Replace(".ElbeDex", "") + ".txt");
                    Functions.DeleteFile(ProfileFilePath[i].Replace(".ElbeDex", "") + "Button.txt");
                }

            ProfileFilePath = Directory.GetFiles(Define.ProfileFolder, "*.ElbeDex", SearchOption.AllDirectories);

            // Each file is preceded by a separator named "_i", and one extra "_n" follows the
            // last. Rectangle_Drop reads that number as the insert position. Separators accept
            // drops only while Drap_Tick has enabled them. An empty folder adds nothing.
            for (int i = 0; i < ProfileFilePath.Length; i++)
            {
                Rectangle MyRectangle = new Rectangle();
                MyRectangle.Width = 260;
                MyRectangle.Height = 2;
                MyRectangle.AllowDrop = false;
                MyRectangle.Fill = C999999;
                MyRectangle.Stretch = Stretch.Fill;
                MyRectangle.DragEnter += Rectangle_DragEnter;
                MyRectangle.DragLeave += Rectangle_DragLeave;
                MyRectangle.Drop += Rectangle_Drop;
                MyRectangle.Name = "_" + i;
                Panel1.Children.Add(MyRectangle);
                Panel1.Children.Add(createFileListItem(ProfileFilePath[i], ".ElbeDex", i));
                if (i == ProfileFilePath.Length - 1)
                {
                    Rectangle MyRectangle2 = new Rectangle();
                    MyRectangle2.Width = 260;
                    MyRectangle2.Height = 2;
                    MyRectangle2.AllowDrop = false;
                    MyRectangle2.Fill = C999999;
                    MyRectangle2.Stretch = Stretch.Fill;
                    MyRectangle2.DragEnter += Rectangle_DragEnter;
                    MyRectangle2.DragLeave += Rectangle_DragLeave;
                    MyRectangle2.Drop += Rectangle_Drop;
                    MyRectangle2.Name = "_" + (i + 1);
                    Panel1.Children.Add(MyRectangle2);
                }
            }
        }

        /// <summary>
        /// Builds a file list item whose content and DataContext are the name with folder and
        /// extension removed. P2_Drop uses that content to find the files. Rectangle_Drop passes a
        /// bare slot name, which the Replace calls leave unchanged. The Count parameter does not
        /// affect the button.
        /// </summary>
        public Button createFileListItem(string Path, string extName, int Count)
        {
            Button newButton = new Button();
            string tTest = Path.Replace(@"\\", @"\").Replace(Define.ProfileFolder, "").Replace(extName, "");
            newButton.Style = (Style)(this.TryFindResource("ButtonComboBoxItem_I"));
            newButton.FontSize = 14;
            newButton.DataContext = tTest;
            newButton.Content = tTest;
            newButton.AllowDrop = true;
            newButton.Background = new SolidColorBrush(Color.FromRgb(218, 218, 218));
            newButton.BorderBrush = new SolidColorBrush(Color.FromRgb(178, 178, 178));
            newButton.Foreground = new SolidColorBrush(Color.FromRgb(25, 25, 25));

            newButton.MouseEnter += ProfileItem_MouseEnter;
            newButton.MouseLeave += ProfileItem_MouseLeave;

            // handledEventsToo is true, so ProfileItemMove runs even though the Button handles
            // left-button-down itself.
            newButton.AddHandler(Button.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemMove), true); // 事件往上傳，自定義事件方法

            newButton.ToolTip = HID.Language.LanguageArray[0][212];

            newButton.GiveFeedback += A_GiveFeedback;

            return newButton;
        }

        /// <summary>
        /// The hovered item gets its own new brushes. The shared BG, Line and Text colours are
        /// changed as well, which repaints any element still holding those brushes.
        /// </summary>
        private void ProfileItem_MouseEnter(object sender, MouseEventArgs e)
        {
            Button btn = sender as Button;

            BG.Color = Color.FromRgb(178, 178, 178);
            btn.Background = new SolidColorBrush(Color.FromRgb(178, 178, 178));

            Line.Color = Color.FromRgb(200, 200, 200);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(200, 200, 200));

            Text.Color = Color.FromRgb(25, 25, 25);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(25, 25, 25));
        }
        /// <summary>
        /// Restores the item's light grey fill, grey border and dark text with new brushes. The
        /// shared brushes are set as in MouseEnter.
        /// </summary>
        private void ProfileItem_MouseLeave(object sender, MouseEventArgs e)
        {
            Button btn = sender as Button;

            BG.Color = Color.FromRgb(178, 178, 178);
            btn.Background = new SolidColorBrush(Color.FromRgb(218, 218, 218));

            Line.Color = Color.FromRgb(200, 200, 200);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(178, 178, 178));

            Text.Color = Color.FromRgb(25, 25, 25);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(25, 25, 25));
        }

        /// <summary>
        /// The same hover colours as file items, applied to a slot radio.
        /// </summary>
        private void ProfileActiveItem_MouseEnter(object sender, MouseEventArgs e)
        {
            RadioButton btn = sender as RadioButton;

            BG.Color = Color.FromRgb(178, 178, 178);
            btn.Background = new SolidColorBrush(Color.FromRgb(178, 178, 178));

            Line.Color = Color.FromRgb(200, 200, 200);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(200, 200, 200));

            Text.Color = Color.FromRgb(25, 25, 25);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(25, 25, 25));
        }

        /// <summary>
        /// Restores a slot radio to white, grey and dark. The shared BG goes back to white here.
        /// </summary>
        private void ProfileActiveItem_MouseLeave(object sender, MouseEventArgs e)
        {
            RadioButton btn = sender as RadioButton;

            BG.Color = Color.FromRgb(255, 255, 255);
            btn.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

            Line.Color = Color.FromRgb(200, 200, 200);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(178, 178, 178));

            Text.Color = Color.FromRgb(25, 25, 25);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(25, 25, 25));
        }

        /// <summary>
        /// While a file item is dragged, it is painted with the highlight fill and white border and
        /// text. Cursor feedback is then passed to DraggableAdorner and the event is marked
        /// handled, which replaces the default cursors.
        /// </summary>
        private void A_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            Button btn = sender as Button;

            BG.Color = Color.FromRgb(178, 178, 178);
            btn.Background = new SolidColorBrush(Color.FromRgb(0, 174, 199));

            Line.Color = Color.FromRgb(200, 200, 200);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(255, 255, 255));

            Text.Color = Color.FromRgb(25, 25, 25);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));

            DraggableAdorner.Drag_GiveFeedbackEvent(sender, e);
            e.Handled = true;
        }

        /// <summary>
        /// Starts the slot drag 150 ms after the mouse-down. Separators in the file list accept
        /// drops only for the duration of this call. DraggableAdorner.Drag_MouseDown runs with the
        /// captured slot and mouse event, and the code after it treats the drag as finished.
        /// </summary>
        private void Drap_Tick(object sender, EventArgs e)
        {
            Drap.Stop();

            for (int i = HDDProfileShift; i < Panel1.Children.Count; i++)
                if (Panel1.Children[i].GetType() == typeof(Rectangle))
                    ((Rectangle)Panel1.Children[i]).AllowDrop = true;

            TopPanel.MouseLeave -= DropDown_MouseLeave;
            RadioButton NowSelect = new RadioButton();

            // Searches P1 to P4 first and P0 last. If none is checked, NowSelect stays a new
            // RadioButton that is not part of this control.
            if ((bool)P1.IsChecked) NowSelect = P1;
            else if ((bool)P2.IsChecked) NowSelect = P2;
            else if ((bool)P3.IsChecked) NowSelect = P3;
            else if ((bool)P4.IsChecked) NowSelect = P4;
            else if ((bool)P0.IsChecked) NowSelect = P0;
            
            // The dragged slot refuses drops while it is the source, so it cannot be dropped onto
            // itself. It accepts drops again afterwards.
            DragRadio.AllowDrop = false;
            DraggableAdorner.Drag_MouseDown(DragRadio, DragRadioEvent, this, 34, 33, 34, 33);
            TopPanel.MouseLeave += DropDown_MouseLeave;
            DraggableAdorner.removeAdornerLayer();

            DragRadio.AllowDrop = true;
            // Re-checks the selected radio with P2_Checked detached, so neither ChangeProfile nor
            // CB runs during this toggle.
            NowSelect.Checked -= P2_Checked;
            NowSelect.IsChecked = false;
            NowSelect.IsChecked = true;
            NowSelect.Checked += P2_Checked;
            m_draggedSource = null;
            Mouse.OverrideCursor = null;

            // Re-checks the slot from Define.NowProfile with pflag clear, notifies the owner, and
            // schedules the colour reset 10 ms later.
            CheckNowProfile(true);
            WCB();
            updateDrag.Start();

            for (int i = HDDProfileShift; i < Panel1.Children.Count; i++)
                if (Panel1.Children[i].GetType() == typeof(Rectangle))
                    ((Rectangle)Panel1.Children[i]).AllowDrop = false;
        }

        /// <summary>
        /// Mouse-down on a file item. The item is painted through the shared brushes, the checked
        /// slot is unchecked, the drag runs, and then the slot is re-checked. P2_Checked stays
        /// detached throughout, so the device and CB see no profile change.
        /// </summary>
        private void ProfileItemMove(object sender, MouseButtonEventArgs e)
        {
            Button btn = sender as Button;

            BG.Color = Color.FromRgb(0, 174, 199);
            btn.Background = BG;

            Line.Color = Color.FromRgb(255, 255, 255);
            btn.BorderBrush = Line;

            Text.Color = Color.FromRgb(255, 255, 255);
            btn.Foreground = Text;
            // Marking the event handled keeps the Button from processing this press itself.
            e.Handled = true;
            m_draggedSource = btn;

            TopPanel.MouseLeave -= DropDown_MouseLeave;
            RadioButton NowSelect = new RadioButton();

            if ((bool)P1.IsChecked) NowSelect = P1;
            else if ((bool)P2.IsChecked) NowSelect = P2;
            else if ((bool)P3.IsChecked) NowSelect = P3;
            else if ((bool)P4.IsChecked) NowSelect = P4;
            else if ((bool)P0.IsChecked) NowSelect = P0;

            NowSelect.Checked -= P2_Checked;
            NowSelect.IsChecked = false;

            DraggableAdorner.Drag_MouseDown(btn, e, this, 34, 33, 34, 33);
            TopPanel.MouseLeave += DropDown_MouseLeave;
            DraggableAdorner.removeAdornerLayer();

            NowSelect.IsChecked = true;
            NowSelect.Checked += P2_Checked;

            // Resets the shared brushes to white, grey and dark. Every element still holding BG,
            // Line or Text takes these colours too.
            BG.Color = Color.FromRgb(255, 255, 255);
            btn.Background = BG;

            Line.Color = Color.FromRgb(178, 178, 178);
            btn.BorderBrush = Line;

            Text.Color = Color.FromRgb(25, 25, 25);
            btn.Foreground = Text;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Mouse-down on a slot radio. It paints the radio through the shared brushes and unchecks
        /// all five slots; unchecking raises Unchecked, not Checked, so P2_Checked does not run.
        /// With one slot or fewer, nothing can be dragged: the event is left unhandled and no timer
        /// starts. Otherwise the radio and event are stored for Drap_Tick.
        /// </summary>
        private void ProfileItemDown(object sender, MouseButtonEventArgs e)
        {
            RadioButton btn = sender as RadioButton;

            BG.Color = Color.FromRgb(0, 174, 199);
            btn.Background = BG;

            Line.Color = Color.FromRgb(255, 255, 255);
            btn.BorderBrush = Line;

            Text.Color = Color.FromRgb(255, 255, 255);
            btn.Foreground = Text;

            P0.IsChecked = false;
            P1.IsChecked = false;
            P2.IsChecked = false;
            P3.IsChecked = false;
            P4.IsChecked = false;
            if (ProfileONOFF <= 1) return;
            e.Handled = true;
            m_draggedSource = btn;
            DragRadio = btn;
            DragRadioEvent = e;
            Drap.Start();

        }

        /// <summary>
        /// Turns the separator under a drag red to mark the insert position.
        /// </summary>
        private void Rectangle_DragEnter(object sender, DragEventArgs e)
        {
            (sender as Rectangle).Fill = Brushes.Red;
        }

        /// <summary>
        /// Returns the separator to its grey fill when the drag leaves it.
        /// </summary>
        private void Rectangle_DragLeave(object sender, DragEventArgs e)
        {
            (sender as Rectangle).Fill = C999999;
        }

        /// <summary>
        /// Handles a slot dropped onto a file-list separator. The slot is saved as a file set at
        /// that list position and then removed from the slots, so every higher slot moves down by
        /// one. Only RadioButton data without Button data is handled. Either way the menu is
        /// hidden.
        /// </summary>
        private void Rectangle_Drop(object sender, DragEventArgs e)
        {
            DropDown.Visibility = System.Windows.Visibility.Hidden;

            if (!e.Data.GetDataPresent(typeof(Button)) && e.Data.GetDataPresent(typeof(RadioButton)))
            {
                // Reloads the tables from the device, so the files written below reflect the
                // device state and not earlier in-memory shifts.
                LoadAllProfileApp();
                LoadButtonApp();

                RadioButton SourceRadioButton = (e.Data.GetData(typeof(RadioButton))) as RadioButton;

                (sender as Rectangle).Fill = C999999;
                Rectangle sourceRadioRectangle = sender as Rectangle;

                // The source slot comes from the radio name ("P2" gives 2). The position comes
                // from the separator name ("_3" gives 3).
                byte Source = Convert.ToByte(SourceRadioButton.Name.ToString().Replace("P", ""));
                byte Dest = Convert.ToByte(sourceRadioRectangle.Name.ToString().Replace("_", ""));
                
                Rectangle MyRectangle = new Rectangle();
                MyRectangle.Width = 260;
                MyRectangle.Height = 2;
                MyRectangle.AllowDrop = false;
                MyRectangle.Fill = C999999;
                MyRectangle.Stretch = Stretch.Fill;
                MyRectangle.DragEnter += Rectangle_DragEnter;
                MyRectangle.DragLeave += Rectangle_DragLeave;
                MyRectangle.Drop += Rectangle_Drop;
                // The new item goes right after separator "_Dest", and a new separator follows it.
                // For example, with two files, dropping on "_1" inserts the item at 14 and the
                // separator at 15.
                Panel1.Children.Insert(Dest * 2 + 1 + HDDProfileShift, createFileListItem(SourceRadioButton.Content.ToString(), ".ElbeDex", 0));
                Panel1.Children.Insert(Dest * 2 + 2 + HDDProfileShift, MyRectangle);

                // All separator names are cleared and then renumbered "_0", "_1", … in panel
                // order, so the numbers stay consecutive after the insert.
                int Count = 0;
                for (int i = HDDProfileShift; i < Panel1.Children.Count; i++)
                    if (Panel1.Children[i].GetType() == typeof(Rectangle))
                        ((Rectangle)Panel1.Children[i]).Name = null;
                for (int i = HDDProfileShift; i < Panel1.Children.Count; i++)
                    if (Panel1.Children[i].GetType() == typeof(Rectangle))
                    {
                        ((Rectangle)Panel1.Children[i]).Name = "_" + Count;
                        Count++;
                    }

                // Copies 4352 bytes from the source slot, so that slot's row must hold at least
                // that many. The three files are then named after the slot's content.
                byte[] TempByte = new byte[4352];
                for (int i = 0; i < TempByte.Length; i++)
                    TempByte[i] = Define.ProfileData[Source][i];
                System.IO.File.WriteAllBytes(Define.ProfileFolder + SourceRadioButton.Content.ToString() + ".ElbeDex", TempByte);

                string[] AppStr = new string[] { AppArray[Source][0][0], AppArray[Source][0][1], AppArray[Source][1][0], AppArray[Source][1][1], AppArray[Source][2][0], AppArray[Source][2][1], AppArray[Source][3][0], AppArray[Source][3][1], AppArray[Source][4][0], AppArray[Source][4][1] };
                System.IO.File.WriteAllLines(Define.ProfileFolder + SourceRadioButton.Content.ToString() + ".txt", AppStr);

                string[] ButtonStr = new string[] { ButtonAppArray[Source][0][0], ButtonAppArray[Source][0][1], ButtonAppArray[Source][1][0], ButtonAppArray[Source][1][1],
                                                    ButtonAppArray[Source][2][0], ButtonAppArray[Source][2][1], ButtonAppArray[Source][3][0], ButtonAppArray[Source][3][1],
                                                    ButtonAppArray[Source][4][0], ButtonAppArray[Source][4][1], ButtonAppArray[Source][5][0], ButtonAppArray[Source][5][1],
                                                    ButtonAppArray[Source][6][0], ButtonAppArray[Source][6][1], ButtonAppArray[Source][7][0], ButtonAppArray[Source][7][1],
                                                    ButtonAppArray[Source][8][0], ButtonAppArray[Source][8][1], ButtonAppArray[Source][9][0], ButtonAppArray[Source][9][1] };
                System.IO.File.WriteAllLines(Define.ProfileFolder + SourceRadioButton.Content.ToString() + "Button.txt", ButtonStr);

                // The source slot's content is cleared, and slots Source+1..4 move down by one.
                // Bytes are copied, while rows are moved by reference. Dropping slot 4 shifts
                // nothing.
                SourceRadioButton.Content = "";
                switch (Source)
                {
                    case 0:
                        for (int i = 0; i < 4; i++)
                        {
                            for (int j = 0; j < Define.ProfileData[0].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                            }
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            AppArray[i] = AppArray[i + 1];
                            ButtonAppArray[i] = ButtonAppArray[i + 1];
                        }
                        break;
                    case 1:
                        for (int i = 1; i < 4; i++)
                        {
                            for (int j = 0; j < Define.ProfileData[0].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                            }
                        }
                        for (int i = 1; i < 4; i++)
                        {
                            AppArray[i] = AppArray[i + 1];
                            ButtonAppArray[i] = ButtonAppArray[i + 1];
                        }
                        break;
                    case 2:
                        for (int i = 2; i < 4; i++)
                        {
                            for (int j = 0; j < Define.ProfileData[0].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                            }
                        }
                        for (int i = 2; i < 4; i++)
                        {
                            AppArray[i] = AppArray[i + 1];
                            ButtonAppArray[i] = ButtonAppArray[i + 1];
                        }
                        break;
                    case 3:
                        for (int i = 3; i < 4; i++)
                        {
                            for (int j = 0; j < Define.ProfileData[0].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                            }
                        }
                        for (int i = 3; i < 4; i++)
                        {
                            AppArray[i] = AppArray[i + 1];
                            ButtonAppArray[i] = ButtonAppArray[i + 1];
                        }
                        break;
                    case 4:
                        break;
                    default: break;
                }

                // Decrements the count. If the active slot now lies beyond it, the last slot
                // becomes active.
                Define.ProfileONOFF--;
                ProfileONOFF = Define.ProfileONOFF;
                if (NowProfile >= ProfileONOFF)
                {
                    NowProfile = (byte)(ProfileONOFF - 1);
                    Define.NowProfile = NowProfile;
                }
                
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        HID.ElbeDex.writeButtonProgramRegister(i, j, new string[] { ButtonAppArray[i][j][0], ButtonAppArray[i][j][1] });
                    }
                }

                GetProfileName();

                P0.Visibility = System.Windows.Visibility.Collapsed;
                P1.Visibility = System.Windows.Visibility.Collapsed;
                P2.Visibility = System.Windows.Visibility.Collapsed;
                P3.Visibility = System.Windows.Visibility.Collapsed;
                P4.Visibility = System.Windows.Visibility.Collapsed;

                // Hidden slots beyond the count get empty content. If a checked radio falls beyond
                // the count, P0 is checked instead.
                byte OnOffCount = ProfileONOFF;
                switch (OnOffCount)
                {
                    case 1:  if (((bool)P1.IsChecked) || ((bool)P2.IsChecked) || ((bool)P3.IsChecked) || ((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; P1.Content = ""; P2.Content = ""; P3.Content = ""; P4.Content = ""; break;
                    case 2:  if (((bool)P2.IsChecked) || ((bool)P3.IsChecked) || ((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; P2.Content = ""; P3.Content = ""; P4.Content = ""; break;
                    case 3:  if (((bool)P3.IsChecked) || ((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; P2.Visibility = System.Windows.Visibility.Visible; P3.Content = ""; P4.Content = ""; break;
                    case 4:  if (((bool)P4.IsChecked)) { P0.IsChecked = true; } P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; P2.Visibility = System.Windows.Visibility.Visible; P3.Visibility = System.Windows.Visibility.Visible; P4.Content = ""; break;
                    case 5:  P0.Visibility = System.Windows.Visibility.Visible; P1.Visibility = System.Windows.Visibility.Visible; P2.Visibility = System.Windows.Visibility.Visible; P3.Visibility = System.Windows.Visibility.Visible; P4.Visibility = System.Windows.Visibility.Visible; break;
                    default: break;
                }

                HID.ElbeDex.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                HID.ElbeDex.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                HID.ElbeDex.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                HID.ElbeDex.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                HID.ElbeDex.writeLinkProgramRegister(0, 5, AppArray[0][4]);
                HID.ElbeDex.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                HID.ElbeDex.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                HID.ElbeDex.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                HID.ElbeDex.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                HID.ElbeDex.writeLinkProgramRegister(1, 5, AppArray[1][4]);
                HID.ElbeDex.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                HID.ElbeDex.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                HID.ElbeDex.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                HID.ElbeDex.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                HID.ElbeDex.writeLinkProgramRegister(2, 5, AppArray[2][4]);
                HID.ElbeDex.writeLinkProgramRegister(3, 1, AppArray[3][0]);
                HID.ElbeDex.writeLinkProgramRegister(3, 2, AppArray[3][1]);
                HID.ElbeDex.writeLinkProgramRegister(3, 3, AppArray[3][2]);
                HID.ElbeDex.writeLinkProgramRegister(3, 4, AppArray[3][3]);
                HID.ElbeDex.writeLinkProgramRegister(3, 5, AppArray[3][4]);
                HID.ElbeDex.writeLinkProgramRegister(4, 1, AppArray[4][0]);
                HID.ElbeDex.writeLinkProgramRegister(4, 2, AppArray[4][1]);
                HID.ElbeDex.writeLinkProgramRegister(4, 3, AppArray[4][2]);
                HID.ElbeDex.writeLinkProgramRegister(4, 4, AppArray[4][3]);
                HID.ElbeDex.writeLinkProgramRegister(4, 5, AppArray[4][4]);
                // Re-checks the active slot with pflag clear, so ChangeProfile is sent for it.
                CheckNowProfile(true);

            }
        }

        /// <summary>
        /// Handles a drop onto a slot radio. Button data means a stored file is inserted at that
        /// slot. RadioButton data means slots are reordered. The target index comes from the
        /// radio's name: "P3" gives 3.
        /// </summary>
        private void P2_Drop(object sender, DragEventArgs e)
        {
            DropDown.Visibility = System.Windows.Visibility.Hidden;
            Up.Background = Brushes.Transparent;
            P0L.Fill = Brushes.Transparent;
            P1L.Fill = Brushes.Transparent;
            P2L.Fill = Brushes.Transparent;
            P3L.Fill = Brushes.Transparent;

            byte Source = 0;

            byte Dest = Convert.ToByte((sender as RadioButton).Name.ToString().Replace("P", "").Replace("L", ""));

            // 非Profile變數拖曳
            if (e.Data.GetDataPresent(typeof(Button)))
            {

                Button Button = (e.Data.GetData(typeof(Button))) as Button;

                bool[] isVisableArray = HID.ElbeDex.GetProfileUIData(ProfileONOFF);

                // The profile file is read and deleted at once. A missing .txt or Button.txt falls
                // back to empty lines. The .txt file must hold at least 10 lines and Button.txt at
                // least 20, because the writes below index them directly.
                byte[] TempByte = File.ReadAllBytes(Define.ProfileFolder + Button.Content + ".ElbeDex"); //Profile
                Functions.DeleteFile(Define.ProfileFolder + Button.Content + ".ElbeDex");

                string[] TempString;
                try
                {
                    TempString = File.ReadAllLines(Define.ProfileFolder + Button.Content + ".txt"); //LinkTable
                }
                catch (SystemException ex)
                {
                    TempString = new string[] { "", "", "", "", "", "", "", "", "", "" };
                }
                string[] TempString2;
                try
                {
                    TempString2 = File.ReadAllLines(Define.ProfileFolder + Button.Content + "Button.txt"); //ButtonTable
                }
                catch (SystemException ex)
                {
                    TempString2 = new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                }
                Functions.DeleteFile(Define.ProfileFolder + Button.Content + ".txt");

                Functions.DeleteFile(Define.ProfileFolder + Button.Content + "Button.txt");
                LoadButtonApp();
                LoadAllProfileApp();

                // With all five slots in use, the last slot is saved out as a file set under its
                // own name and its content is cleared. The ListingHDDProfile call that follows
                // then shows it in the file list.
                if (ProfileONOFF >= 5)
                {
                    File.WriteAllBytes(Define.ProfileFolder + P4.Content + ".ElbeDex", Define.ProfileData[4]);
                
                    string[] AppStr = new string[] { AppArray[4][0][0], AppArray[4][0][1], AppArray[4][1][0], AppArray[4][1][1], AppArray[4][2][0], AppArray[4][2][1], AppArray[4][3][0], AppArray[4][3][1], AppArray[4][4][0], AppArray[4][4][1] };
                    File.WriteAllLines(Define.ProfileFolder + P4.Content + ".txt", AppStr);

                    string[] ButtonStr = new string[] { ButtonAppArray[4][0][0], ButtonAppArray[4][0][1], ButtonAppArray[4][1][0], ButtonAppArray[4][1][1], ButtonAppArray[4][2][0], ButtonAppArray[4][2][1], ButtonAppArray[4][3][0], ButtonAppArray[4][3][1], ButtonAppArray[4][4][0], ButtonAppArray[4][4][1],
                                                        ButtonAppArray[4][5][0], ButtonAppArray[4][5][1], ButtonAppArray[4][6][0], ButtonAppArray[4][6][1], ButtonAppArray[4][7][0], ButtonAppArray[4][7][1], ButtonAppArray[4][8][0], ButtonAppArray[4][8][1], ButtonAppArray[4][9][0], ButtonAppArray[4][9][1] };
                    File.WriteAllLines(Define.ProfileFolder + P4.Content + "Button.txt", ButtonStr);
                    P4.Content = "";

                }

                ListingHDDProfile();
                // Slots Dest..3 move up by one, working from the top down so no row is overwritten
                // before it is copied. Rows are moved by reference and bytes are copied. For
                // example, Dest 1 moves 3→4, 2→3 and 1→2. Dest 4 moves nothing.
                switch (Dest)
                {
                    case 0:
                        for (int i = 4; i > 0; i--)
                        {
                            for (int j = 0; j < Define.ProfileData[1].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i - 1][j];
                            }
                        }
                        for (int i = 4; i > 0; i--)
                        {
                            AppArray[i] = AppArray[i - 1];
                            ButtonAppArray[i] = ButtonAppArray[i - 1];
                        }
                        break;
                    case 1:
                        for (int i = 4; i > 1; i--)
                        {
                            for (int j = 0; j < Define.ProfileData[1].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i - 1][j];
                            }
                        }
                        for (int i = 4; i > 1; i--)
                        {
                            AppArray[i] = AppArray[i - 1];
                            ButtonAppArray[i] = ButtonAppArray[i - 1];
                        }
                        break;
                    case 2:
                        for (int i = 4; i > 2; i--)
                        {
                            for (int j = 0; j < Define.ProfileData[1].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i - 1][j];
                            }
                        }
                        for (int i = 4; i > 2; i--)
                        {
                            AppArray[i] = AppArray[i - 1];
                            ButtonAppArray[i] = ButtonAppArray[i - 1];
                        }
                        break;
                    case 3:
                        for (int i = 4; i > 3; i--)
                        {
                            for (int j = 0; j < Define.ProfileData[1].Length; j++)
                            {
                                Define.ProfileData[i][j] = Define.ProfileData[i - 1][j];
                            }
                        }
                        for (int i = 4; i > 3; i--)
                        {
                            AppArray[i] = AppArray[i - 1];
                            ButtonAppArray[i] = ButtonAppArray[i - 1];
                        }
                        break;
                    case 4:
                        break;
                    default: break;
                }
                // Copies the stored bytes into the target slot, up to the length of that slot's
                // row.
                for (int i = 0; i < Define.ProfileData[Dest].Length; i++)
                    Define.ProfileData[Dest][i] = TempByte[i];

                // All button rows are written first. The target slot's 10 entries are then
                // overwritten with the pairs read from Button.txt.
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        HID.ElbeDex.writeButtonProgramRegister(i, j, new string[] { ButtonAppArray[i][j][0], ButtonAppArray[i][j][1] });
                    }
                }

                HID.ElbeDex.writeButtonProgramRegister(Dest, 0, new string[] { TempString2[0], TempString2[1] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 1, new string[] { TempString2[2], TempString2[3] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 2, new string[] { TempString2[4], TempString2[5] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 3, new string[] { TempString2[6], TempString2[7] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 4, new string[] { TempString2[8], TempString2[9] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 5, new string[] { TempString2[10], TempString2[11] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 6, new string[] { TempString2[12], TempString2[13] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 7, new string[] { TempString2[14], TempString2[15] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 8, new string[] { TempString2[16], TempString2[17] });
                HID.ElbeDex.writeButtonProgramRegister(Dest, 9, new string[] { TempString2[18], TempString2[19] });

                // All link rows are written first. The target slot's 5 entries are then
                // overwritten with the pairs read from the .txt file, using entry numbers 1–5.
                HID.ElbeDex.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                HID.ElbeDex.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                HID.ElbeDex.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                HID.ElbeDex.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                HID.ElbeDex.writeLinkProgramRegister(0, 5, AppArray[0][4]);
                HID.ElbeDex.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                HID.ElbeDex.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                HID.ElbeDex.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                HID.ElbeDex.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                HID.ElbeDex.writeLinkProgramRegister(1, 5, AppArray[1][4]);
                HID.ElbeDex.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                HID.ElbeDex.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                HID.ElbeDex.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                HID.ElbeDex.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                HID.ElbeDex.writeLinkProgramRegister(2, 5, AppArray[2][4]);
                HID.ElbeDex.writeLinkProgramRegister(3, 1, AppArray[3][0]);
                HID.ElbeDex.writeLinkProgramRegister(3, 2, AppArray[3][1]);
                HID.ElbeDex.writeLinkProgramRegister(3, 3, AppArray[3][2]);
                HID.ElbeDex.writeLinkProgramRegister(3, 4, AppArray[3][3]);
                HID.ElbeDex.writeLinkProgramRegister(3, 5, AppArray[3][4]);
                HID.ElbeDex.writeLinkProgramRegister(4, 1, AppArray[4][0]);
                HID.ElbeDex.writeLinkProgramRegister(4, 2, AppArray[4][1]);
                HID.ElbeDex.writeLinkProgramRegister(4, 3, AppArray[4][2]);
                HID.ElbeDex.writeLinkProgramRegister(4, 4, AppArray[4][3]);
                HID.ElbeDex.writeLinkProgramRegister(4, 5, AppArray[4][4]);

                HID.ElbeDex.writeLinkProgramRegister(Dest, 1, new string[] { TempString[0], TempString[1] });
                HID.ElbeDex.writeLinkProgramRegister(Dest, 2, new string[] { TempString[2], TempString[3] });
                HID.ElbeDex.writeLinkProgramRegister(Dest, 3, new string[] { TempString[4], TempString[5] });
                HID.ElbeDex.writeLinkProgramRegister(Dest, 4, new string[] { TempString[6], TempString[7] });
                HID.ElbeDex.writeLinkProgramRegister(Dest, 5, new string[] { TempString[8], TempString[9] });

                // The count grows by one and is clamped to 5 in both the field and
                // Define.ProfileONOFF. The device receives the count with the unchanged active
                // slot.
                Define.ProfileONOFF++;
                ProfileONOFF = Define.ProfileONOFF;
                if (ProfileONOFF > 5)
                {
                    ProfileONOFF = 5;
                    Define.ProfileONOFF = 5;
                }
                HID.ElbeDex.SetProfileNum(Define.HIDDEVICE, ProfileONOFF, NowProfile);
                CheckONOFF();
                Functions.DelayTime(200);
                Resize();

                GetProfileName(); 
                // pflag is set while the active slot's radio is re-checked, so the UI and CB
                // follow but no ChangeProfile is sent. The owner is notified once pflag is
                // cleared.
                pflag = true;
                switch (NowProfile)
                {
                    case 0: P0.IsChecked = true; DropDownButton.Content = P0.Content; break;
                    case 1: P1.IsChecked = true; DropDownButton.Content = P1.Content; break;
                    case 2: P2.IsChecked = true; DropDownButton.Content = P2.Content; break;
                    case 3: P3.IsChecked = true; DropDownButton.Content = P3.Content; break;
                    case 4: P4.IsChecked = true; DropDownButton.Content = P4.Content; break;
                    default: break;
                }
                Functions.DelayTime(200);
                pflag = false;
                WCB();

                Button = null;
            }
            // Profile變數拖曳
            else if (e.Data.GetDataPresent(typeof(RadioButton)))
            {
                // Slot-to-slot reorder. The source index is parsed from the dragged radio's name,
                // and its 4352 bytes are copied before any row moves.
                Source = Convert.ToByte(((e.Data.GetData(typeof(RadioButton))) as RadioButton).Name.ToString().Replace("P", "").Replace("L", ""));
               
                LoadAllProfileApp();
                LoadButtonApp();
 
                byte[] SourceByteProfileData = new byte[4352];
                for (int i = 0; i < SourceByteProfileData.Length; i++)
                    SourceByteProfileData[i] = Define.ProfileData[Source][i];

                // Moving up: slots Dest..Source-1 move down one place and Dest receives the
                // source. For example, Source 3 and Dest 1 give slot 3 ← 2, slot 2 ← 1, slot 1 ←
                // old 3. AppArray2 and ButtonAppArray2 supply the source rows, because the shift
                // has already overwritten AppArray[Source].
                if (Source > Dest)
                {
                    for (int i = 0; i < Source - Dest; i++)
                    {
                        for (int j = 0; j < Define.ProfileData[0].Length; j++)
                        {
                            Define.ProfileData[Source - i][j] = Define.ProfileData[Source - i - 1][j];
                        }
                    }
                    for (int i = 0; i < Source - Dest; i++)
                    {
                        AppArray[Source - i] = AppArray[Source - i - 1];
                    }
                    AppArray[Dest] = AppArray2[Source];
                    for (int i = 0; i < Source - Dest; i++)
                    {
                        ButtonAppArray[Source - i] = ButtonAppArray[Source - i - 1];
                    }
                    ButtonAppArray[Dest] = ButtonAppArray2[Source];
                    for (int i = 0; i < Define.ProfileData[Dest].Length; i++)
                        Define.ProfileData[Dest][i] = SourceByteProfileData[i];
                }
                else if (Source < Dest)
                {
                    // Moving down: the profile lands just before Dest, at Dest - 1. Slots
                    // Source+1..Dest-1 move up one place. For example, Source 0 and Dest 3 give
                    // the order 1, 2, 0, 3, 4. If Dest is Source + 1, or equal to Source, the
                    // position would not change and the method returns before any device write.
                    if (Dest - Source != 1)
                    {
                        for (int i = 0; i < Dest - Source; i++)
                        {
                            for (int j = 0; j < Define.ProfileData[0].Length; j++)
                            {
                                Define.ProfileData[Source + i][j] = Define.ProfileData[Source + i + 1][j];
                            }
                        }
                        for (int i = 0; i < Dest - Source; i++)
                        {
                            for (int j = 0; j < AppArray.Length; j++)
                                AppArray[Source + i] = AppArray[Source + i + 1];
                        }

                        AppArray[Dest - 1] = AppArray2[Source];

                        for (int i = 0; i < Dest - Source; i++)
                        {
                            for (int j = 0; j < ButtonAppArray.Length; j++)
                                ButtonAppArray[Source + i] = ButtonAppArray[Source + i + 1];
                        }
                        ButtonAppArray[Dest - 1] = ButtonAppArray2[Source];

                        for (int i = 0; i < Define.ProfileData[Dest].Length; i++)
                            Define.ProfileData[Dest - 1][i] = SourceByteProfileData[i];
                    }
                    else return;
                }
                else return;

                // All button and link rows are written back to the device in their new order.
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        HID.ElbeDex.writeButtonProgramRegister(i, j, new string[] { ButtonAppArray[i][j][0], ButtonAppArray[i][j][1] });
                    }
                }

                HID.ElbeDex.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                HID.ElbeDex.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                HID.ElbeDex.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                HID.ElbeDex.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                HID.ElbeDex.writeLinkProgramRegister(0, 5, AppArray[0][4]);

                HID.ElbeDex.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                HID.ElbeDex.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                HID.ElbeDex.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                HID.ElbeDex.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                HID.ElbeDex.writeLinkProgramRegister(1, 5, AppArray[1][4]);

                HID.ElbeDex.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                HID.ElbeDex.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                HID.ElbeDex.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                HID.ElbeDex.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                HID.ElbeDex.writeLinkProgramRegister(2, 5, AppArray[2][4]);

                HID.ElbeDex.writeLinkProgramRegister(3, 1, AppArray[3][0]);
                HID.ElbeDex.writeLinkProgramRegister(3, 2, AppArray[3][1]);
                HID.ElbeDex.writeLinkProgramRegister(3, 3, AppArray[3][2]);
                HID.ElbeDex.writeLinkProgramRegister(3, 4, AppArray[3][3]);
                HID.ElbeDex.writeLinkProgramRegister(3, 5, AppArray[3][4]);

                HID.ElbeDex.writeLinkProgramRegister(4, 1, AppArray[4][0]);
                HID.ElbeDex.writeLinkProgramRegister(4, 2, AppArray[4][1]);
                HID.ElbeDex.writeLinkProgramRegister(4, 3, AppArray[4][2]);
                HID.ElbeDex.writeLinkProgramRegister(4, 4, AppArray[4][3]);
                HID.ElbeDex.writeLinkProgramRegister(4, 5, AppArray[4][4]);
                
                GetProfileName();
                // pflag is set while the radio at NowProfile is re-checked, so the UI follows
                // without sending ChangeProfile.
                pflag = true;
                switch (NowProfile)
                {
                    case 0: P0.IsChecked = true; break;
                    case 1: P1.IsChecked = true; break;
                    case 2: P2.IsChecked = true; break;
                    case 3: P3.IsChecked = true; break;
                    case 4: P4.IsChecked = true; break;
                    default: break;
                }
                pflag = false;
            }
        }

        /// <summary>
        /// Dropping on a slot inserts before it, so the line above the slot turns red: Up for P0,
        /// and P(n-1)L for Pn.
        /// </summary>
        private void P0_DragEnter(object sender, DragEventArgs e)
        {
            RadioButton RB = sender as RadioButton;

            if (RB.Name == "P0")
                Up.Background = Brushes.Red;
            else if (RB.Name == "P1")
                P0L.Fill = Brushes.Red;
            else if (RB.Name == "P2")
                P1L.Fill = Brushes.Red;
            else if (RB.Name == "P3")
                P2L.Fill = Brushes.Red;
            else if (RB.Name == "P4")
                P3L.Fill = Brushes.Red;
        }

        /// <summary>
        /// Clears the insertion line above the slot when the drag leaves it.
        /// </summary>
        private void P0_DragLeave(object sender, DragEventArgs e)
        {
            RadioButton RB = sender as RadioButton;

            if (RB.Name == "P0")
                Up.Background = Brushes.Transparent;
            else if (RB.Name == "P1")
                P0L.Fill = Brushes.Transparent;
            else if (RB.Name == "P2")
                P1L.Fill = Brushes.Transparent;
            else if (RB.Name == "P3")
                P2L.Fill = Brushes.Transparent;
            else if (RB.Name == "P4")
                P3L.Fill = Brushes.Transparent;
        }

        /// <summary>
        /// Raised on the slot being dragged. It clears the line above it and paints it with the
        /// highlight fill and white border and text. Cursor feedback is passed to DraggableAdorner,
        /// and the event is marked handled so the default cursors are not used.
        /// </summary>
        private void P0_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            RadioButton RB = sender as RadioButton;

            if (RB.Name == "P0")
                Up.Background = Brushes.Transparent;
            else if (RB.Name == "P1")
                P0L.Fill = Brushes.Transparent;
            else if (RB.Name == "P2")
                P1L.Fill = Brushes.Transparent;
            else if (RB.Name == "P3")
                P2L.Fill = Brushes.Transparent;
            else if (RB.Name == "P4")
                P3L.Fill = Brushes.Transparent;

            BG.Color = Color.FromRgb(178, 178, 178);
            RB.Background = new SolidColorBrush(Color.FromRgb(0, 174, 199));

            Line.Color = Color.FromRgb(200, 200, 200);
            RB.BorderBrush = new SolidColorBrush(Color.FromRgb(255, 255, 255));

            Text.Color = Color.FromRgb(25, 25, 25);
            RB.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));

            DraggableAdorner.Drag_GiveFeedbackEvent(sender, e);
            e.Handled = true;
        }
        #endregion
    }
}
