/*
 * Runs a picker for three profile slots, shown as the radios P0–P2, and for a dropdown list of
 * profiles saved as files under Define.ProfileFolder. Checking a radio calls DalviRo.ChangeProfile
 * and passes the slot index to the registered CallBack. Adding, deleting, renaming and
 * drag-and-drop between slots and the file list all work the same way. Each one moves the slot
 * byte rows in Define.ProfileData together with the per-slot link and button string tables, then
 * rewrites every link and button program register through DalviRo. The current selection and slot
 * count live in Define and are mirrored by the NowProfile and ProfileONOFF fields, which each
 * operation resyncs. Panel1 keeps HDDProfileShift fixed children at its start, followed by
 * alternating separator rectangles and file buttons, so drop targets map to child positions by
 * arithmetic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using HID;
using System.IO;

namespace DalviRo
{
    using DalviRo = HID.DalviRo;

    /// <summary>
    ///  ProfileControl.xaml 的互動邏輯
    /// </summary>
   
    public partial class ProfileControl : UserControl
    {
        #region 自訂變數
        
        /// <summary>
        /// Has a zero interval, so starting it runs Resize on a later dispatcher pass, after the
        /// current handler returns, instead of inline.
        /// </summary>
        private DispatcherTimer DeferredResize = new DispatcherTimer();
        private DispatcherTimer T1 = new DispatcherTimer();
        /// <summary>
        /// ScrollUp and ScrollDown start when a drag enters the Up or Down strip. Every 200 ms they
        /// move the dropdown by 20 pixels, which is 100 pixels a second. They stop on leave, on
        /// drop, or when DropDownVisibility is set.
        /// </summary>
        private DispatcherTimer ScrollUp = new DispatcherTimer();
        private DispatcherTimer ScrollDown = new DispatcherTimer();
        /// <summary>
        /// One-shot 150 ms delay between pressing a slot radio and starting its drag. Releasing the
        /// mouse sooner stops it in Profile_PreviewMouseLeftButtonUp, so a short click never starts
        /// a drag.
        /// </summary>
        private DispatcherTimer Drap = new DispatcherTimer();
        /// <summary>
        /// One-shot 10 ms timer started at the end of Drap_Tick to put the dragged radio back to
        /// its resting colours.
        /// </summary>
        private DispatcherTimer updateDrag = new DispatcherTimer();
        /// <summary>
        /// C191919 is the resting background of the Up and Down strips, and C999999 is the resting
        /// fill of the list separators.
        /// </summary>
        private SolidColorBrush C00AEC7 = new SolidColorBrush(Color.FromRgb(0x00, 0xAE, 0xC7));
        private SolidColorBrush C191919 = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
        private SolidColorBrush C999999 = new SolidColorBrush(Color.FromRgb(0x99, 0x99, 0x99));
        /// <summary>
        /// BG, Line and Text are shared brush instances. ProfileItemMove and ProfileItemDown assign
        /// these same objects to a control, so a later change to their Color by any hover or
        /// feedback handler also recolours whichever controls still hold them.
        /// </summary>
        private SolidColorBrush BG = new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff));
        private SolidColorBrush Line = new SolidColorBrush(Color.FromRgb(0xb2, 0xb2, 0xb2));
        private SolidColorBrush Text = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
        private Visibility DropDownMenu = Visibility.Collapsed;
        /// <summary>
        /// Link entries for each of the three slots: five entries per slot, each a string array.
        /// AppArray2 is a second load of the same values. It gives the unshifted rows for a source
        /// slot in P2_Drop, after AppArray's row references have been reassigned during a shift.
        /// </summary>
        private string[][][] AppArray = new string[3][][];
        private string[][][] AppArray2 = new string[3][][];
        /// <summary>
        /// Button entries for each of the three slots: ten per slot, paired with ButtonAppArray2 in
        /// the same way as AppArray and AppArray2.
        /// </summary>
        private string[][][] ButtonAppArray = new string[3][][];
        private string[][][] ButtonAppArray2 = new string[3][][];
        /// <summary>
        /// CallBack receives the index of the slot that was just checked. WriteCallBack is invoked
        /// after add, delete and several drop operations change the slots.
        /// </summary>
        public delegate void CallBack(byte Profile);
        public delegate void WriteCallBack();
        private CallBack CB;
        private WriteCallBack WCB;
        private bool mousedwon = false;
        /// <summary>
        /// While true, P2_Checked skips DalviRo.ChangeProfile. This lets radios be re-checked after
        /// a reorder without sending a profile change.
        /// </summary>
        private bool pflag = false;
        /// <summary>
        /// Count of Panel1 children that come before the file list. The separator named "_n" sits
        /// at child HDDProfileShift + 2n, and the file button after it at HDDProfileShift + 2n + 1.
        /// </summary>
        private const int HDDProfileShift = 11;
        /// <summary>
        /// Set to the pressed element when a drag is prepared, and cleared by Drap_Tick after the
        /// slot drag.
        /// </summary>
        public FrameworkElement m_draggedSource;
        /// <summary>
        /// DragRadio and DragRadioEvent hold the pressed radio and its mouse event from
        /// ProfileItemDown until Drap_Tick replays them into DraggableAdorner.Drag_MouseDown.
        /// updateDrag_Tick then clears DragRadio.
        /// </summary>
        private RadioButton DragRadio;
        private MouseButtonEventArgs DragRadioEvent;
        private Byte[][] ProfileData;
        public byte[][] Data { set { ProfileData = value; } }
        /// <summary>
        /// Local copy of the selected slot index, kept equal to Define.NowProfile by the setters,
        /// CheckNowProfile and P2_Checked.
        /// </summary>
        private byte NowProfile = 0;
        /// <summary>
        /// Stores the index in both places and checks the matching radio. Checking raises that
        /// radio's Checked event, so P2_Checked can run and call ChangeProfile unless pflag is set.
        /// </summary>
        public byte Profile
        {
            set
            {
                NowProfile = value;
                Define.NowProfile = NowProfile;
                switch (NowProfile)
                {
                    case 0:
                        P0.IsChecked = true;
                        break;
                    case 1:
                        P1.IsChecked = true;
                        break;
                    case 2:
                        P2.IsChecked = true;
                        break;
                    // An index above 2 changes no radio, but Define.NowProfile still takes the
                    // value.
                    default:
                        //無此Profile
                        break;
                }
            }
        }
        /// <summary>
        /// Shows or collapses each slot radio from the flags that DalviRo.GetProfileUIData returns
        /// for ProfileONOFF. The returned array is read at indices 0 to 2, so it needs at least
        /// three entries.
        /// </summary>
        private void CheckONOFF()
        {
            Boolean[] UIData = DalviRo.GetProfileUIData(ProfileONOFF);
            {
                if (UIData[0])
                { P0.Visibility = Visibility.Visible; }
                else
                { P0.Visibility = Visibility.Collapsed; }
                if (UIData[1])
                { P1.Visibility = Visibility.Visible; }
                else
                { P1.Visibility = Visibility.Collapsed; }
                if (UIData[2])
                { P2.Visibility = Visibility.Visible; }
                else
                { P2.Visibility = Visibility.Collapsed; }
            }
        }
        /// <summary>
        /// Number of active slots. The code holds it at 3 or below in most paths, and the ONOFF
        /// setter stores it and refreshes the radio visibility at once.
        /// </summary>
        private byte ProfileONOFF = 0;
        public byte ONOFF { set { ProfileONOFF = value; CheckONOFF(); } }
        /// <summary>
        /// Gives each of the three slots fresh five-row arrays in both tables, then fills them from
        /// DalviRo.GetAPP. GetAPP takes entry numbers 1 to 5, which are stored at row indices 0 to
        /// 4.
        /// </summary>
        private void LoadAllProfileApp()
        {
            for (int i = 0; AppArray.Length > i; i++)
            {
                AppArray[i] = new string[5][];
                AppArray2[i] = new string[5][];
            }
            // Allocation happens in the loop above first, so every slot has its row array before
            // any entry is written.
            for (byte i = 0; AppArray.Length > i; i++)
            {
                    AppArray[i][0] = DalviRo.GetAPP(i,1);
                    AppArray[i][1] = DalviRo.GetAPP(i,2);
                    AppArray[i][2] = DalviRo.GetAPP(i,3);
                    AppArray[i][3] = DalviRo.GetAPP(i,4);
                    AppArray[i][4] = DalviRo.GetAPP(i,5);

                    AppArray2[i][0] = DalviRo.GetAPP(i,1);
                    AppArray2[i][1] = DalviRo.GetAPP(i,2);
                    AppArray2[i][2] = DalviRo.GetAPP(i,3);
                    AppArray2[i][3] = DalviRo.GetAPP(i, 4);
                    AppArray2[i][4] = DalviRo.GetAPP(i, 5);
                
            }
        }
        /// <summary>
        /// Same pattern as LoadAllProfileApp, but with ten button entries per slot. Here
        /// GetButtonAPP takes the zero-based index directly.
        /// </summary>
        private void LoadButtonApp()
        {

            for (int i = 0; ButtonAppArray.Length > i; i++)
            {
                ButtonAppArray[i] = new string[10][];
                ButtonAppArray2[i] = new string[10][];
            }
            // If any GetButtonAPP call throws, that slot's remaining entries in both tables stay
            // null and the loop moves on to the next slot.
            for (byte i = 0; ButtonAppArray2.Length > i; i++)
            {
                // Each slot's twenty calls share one try, so a failure part-way leaves
                // ButtonAppArray filled further than ButtonAppArray2 for that slot.
                try{
                ButtonAppArray[i][0] = DalviRo.GetButtonAPP(i, 0);
                ButtonAppArray[i][1] = DalviRo.GetButtonAPP(i, 1);
                ButtonAppArray[i][2] = DalviRo.GetButtonAPP(i, 2);
                ButtonAppArray[i][3] = DalviRo.GetButtonAPP(i, 3);
                ButtonAppArray[i][4] = DalviRo.GetButtonAPP(i, 4);
                ButtonAppArray[i][5] = DalviRo.GetButtonAPP(i, 5);
                ButtonAppArray[i][6] = DalviRo.GetButtonAPP(i, 6);
                ButtonAppArray[i][7] = DalviRo.GetButtonAPP(i, 7);
                ButtonAppArray[i][8] = DalviRo.GetButtonAPP(i, 8);
                ButtonAppArray[i][9] = DalviRo.GetButtonAPP(i, 9);

                ButtonAppArray2[i][0] = DalviRo.GetButtonAPP(i, 0);
                ButtonAppArray2[i][1] = DalviRo.GetButtonAPP(i, 1);
                ButtonAppArray2[i][2] = DalviRo.GetButtonAPP(i, 2);
                ButtonAppArray2[i][3] = DalviRo.GetButtonAPP(i, 3);
                ButtonAppArray2[i][4] = DalviRo.GetButtonAPP(i, 4);
                ButtonAppArray2[i][5] = DalviRo.GetButtonAPP(i, 5);
                ButtonAppArray2[i][6] = DalviRo.GetButtonAPP(i, 6);
                ButtonAppArray2[i][7] = DalviRo.GetButtonAPP(i, 7);
                ButtonAppArray2[i][8] = DalviRo.GetButtonAPP(i, 8);
                ButtonAppArray2[i][9] = DalviRo.GetButtonAPP(i, 9);
                }
                catch (Exception) { }

            }
        }
        #endregion
        #region 自訂函式
        /// <summary>
        /// Clearing the delegate before adding means a later call replaces the earlier callback
        /// rather than adding to it.
        /// </summary>
        public void SetCallBack(CallBack C)
        {
            CB = null;
            CB += C;
        }
        /// <summary>
        /// Same replace-not-add rule as SetCallBack, for the write notification.
        /// </summary>
        public void SetWriteCallBack(WriteCallBack C)
        {
            WCB = null;
            WCB += C;
        }
		/// <summary>
		/// Unchecks all five radios, including P3 and P4, then checks the one for
		/// Define.NowProfile. With an index above 2, no radio is left checked.
		/// </summary>
		internal void CheckNowProfile()
        {
            NowProfile=Define.NowProfile;
			P0.IsChecked=false;
			P1.IsChecked=false;
			P2.IsChecked=false;
			P3.IsChecked=false;
			P4.IsChecked=false;
            // Checking the radio here can raise Checked and reach P2_Checked, which then calls
            // ChangeProfile unless pflag is set.
            switch (Define.NowProfile)
            {
                case 0:
                    P0.IsChecked = true;
                    break;
                case 1:
                    P1.IsChecked = true;
                    break;
                case 2:
                    P2.IsChecked = true;
                    break;
                default:
                    //無此Profile
                    break;
            }
        }
        /// <summary>
        /// Deletes the selected slot. It reloads the tables, asks for confirmation, shifts later
        /// slots down over the deleted one, and refills the freed last slot from the first profile
        /// in the file list, if there is one. It then pushes the new count, selection and all link
        /// and button entries to DalviRo.
        /// </summary>
        internal void DeleteProfile(){
            LoadAllProfileApp();
            LoadButtonApp();
            DropDown.Visibility = Visibility.Collapsed;
            // Counts the visible slots. With only one left, the method returns before asking, so
            // the last slot cannot be deleted here.
            Boolean[] UIData = DalviRo.GetProfileUIData(ProfileONOFF);
            byte more=0;
            for (int I = 0; UIData.Length > I; I++)
            {
                if (UIData[I])
                { more++; }
            }
            // DropDown was already collapsed above, so an early return still closes the list.
            if(more==1){return;}
            // An index outside 0 to 2 leaves the name empty, and the prompt then shows empty
            // quotes.
            String Name = "";
            switch (NowProfile)
            {
                case 0:
                    Name = P0.Content.ToString();
                    break;
                case 1:
                    Name = P1.Content.ToString();
                    break;
                case 2:
                    Name = P2.Content.ToString();
                    break;
                default:
                    break;
            }
            // The prompt text ends with the slot's name in quotes, for example a slot shown as
            // Profile001 ends in "Profile001" ?.
            MessageDialog2 dialog = new MessageDialog2(HID.Language.LanguageArray[0][210], HID.Language.LanguageArray[0][211] + " \"" + Name + "\" ?",true);
            dialog.Owner = Application.Current.MainWindow;
            // If ShowDialog throws a SystemException, the method returns and nothing is changed.
            try
            {
                dialog.ShowDialog();
            }
            catch (SystemException) { return; }
            if (dialog != null && dialog.DialogResult == true)
            {
                // Shifts down by copying bytes and reassigning row references. Deleting slot 0 of
                // A,B,C leaves B,C,C, deleting slot 1 leaves A,C,C, and deleting slot 2 needs no
                // shift.
                switch (NowProfile)
                {
                    case 0:
                        for (int i = 0; 2 > i; i++)
                        {
                            for (int j = 0; Define.ProfileData[0].Length > j; j++)
                            {
                                if (i == 2) { break; }
                                Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                            }
                        }
                        // AppArray and ButtonAppArray move by reference, so after the shift the
                        // last two slots point at the same row arrays until the freed slot is
                        // given its own rows below.
                        for (int i = 0; 2 > i; i++)
                        {
                            AppArray[i] = AppArray[i + 1];
                        }
                        for (int i = 0; 2 > i; i++)
                        {
                            ButtonAppArray[i] = ButtonAppArray[i + 1];
                        }
                        break;
                    case 1:
                        for (int i = 1; 2 > i; i++)
                        {
                            for (int j = 0; Define.ProfileData[0].Length > j; j++)
                            {
                                if (i == 2) { break; }
                                Define.ProfileData[i][j] = Define.ProfileData[i + 1][j];
                            }
                        }
                        for (int i = 1; 2 > i; i++)
                        {
                            AppArray[i] = AppArray[i + 1];
                        }
                        for (int i = 1; 2 > i; i++)
                        {
                            ButtonAppArray[i] = ButtonAppArray[i + 1];
                        }
                        break;
                }
                // Define.ProfileONOFF drops here, but the local ProfileONOFF still holds the old
                // count. This makes ProfileONOFF-1 below the index of the freed last slot; for
                // example, deleting from three slots gives Define 2 and a refill of slot 2.
                --Define.ProfileONOFF;
                String LoadName = "";
                // Walks Panel1 for the first Button, which is the first saved file. The break
                // after handling it means at most one saved profile is pulled into the freed slot.
                for (int i = 0; Panel1.Children.Count > i; i++)
                {
                    if (Panel1.Children[i].GetType() == typeof(Button))
                    {
                        LoadName = (Panel1.Children[i] as Button).Content.ToString();
                        // The file name is the button's label plus the folder and extension, which
                        // matches how createFileListItem built the label from the path.
                        Byte[] LoadData = File.ReadAllBytes(Define.ProfileFolder + LoadName + ".DalviRo");
                        String[] appData = new String[10] { "","","","","","","","","",""};
                        // The freed slot (the last one before the delete) gets rows of its own,
                        // holding these defaults, since after the shift it can share them with the
                        // slot below.
                        AppArray[ProfileONOFF-1] = new String[5][];
                        for (int k = 0; 5 > k; k++)
                            AppArray[ProfileONOFF-1][k] = new String[] { appData[2 * k], appData[2 * k + 1] };
                        // A missing .txt file keeps every entry at "". A file shorter than ten
                        // lines fills the entries it has, then the index error is swallowed and
                        // the rest stay "".
                        try
                        {
                            appData = File.ReadAllLines(Define.ProfileFolder + LoadName + ".txt");
                            AppArray[ProfileONOFF-1][0][0] = appData[0];
                            AppArray[ProfileONOFF-1][0][1] = appData[1];
                            AppArray[ProfileONOFF-1][1][0] = appData[2];
                            AppArray[ProfileONOFF-1][1][1] = appData[3];
                            AppArray[ProfileONOFF-1][2][0] = appData[4];
                            AppArray[ProfileONOFF-1][2][1] = appData[5];
                            AppArray[ProfileONOFF-1][3][0] = appData[6];
                            AppArray[ProfileONOFF-1][3][1] = appData[7];
                            AppArray[ProfileONOFF-1][4][0] = appData[8];
                            AppArray[ProfileONOFF-1][4][1] = appData[9];

                        }
                        catch (Exception) { }


                        // Twenty defaults for the ten button entries, kept when the Button.txt
                        // file is missing or short, in the same way as the link entries.
                        String[] buttonAppData = new String[20] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
                        ButtonAppArray[ProfileONOFF-1] = new String[10][];
                        for (int k = 0; 10 > k; k++)
                            ButtonAppArray[ProfileONOFF-1][k] = new String[] { buttonAppData[2 * k], buttonAppData[2 * k + 1] };
                        try
                        {
                            buttonAppData = File.ReadAllLines(Define.ProfileFolder + LoadName + "Button.txt");
                            ButtonAppArray[ProfileONOFF-1][0][0] = buttonAppData[0];
                            ButtonAppArray[ProfileONOFF-1][0][1] = buttonAppData[1];
                            ButtonAppArray[ProfileONOFF-1][1][0] = buttonAppData[2];
                            ButtonAppArray[ProfileONOFF-1][1][1] = buttonAppData[3];
                            ButtonAppArray[ProfileONOFF-1][2][0] = buttonAppData[4];
                            ButtonAppArray[ProfileONOFF-1][2][1] = buttonAppData[5];
                            ButtonAppArray[ProfileONOFF-1][3][0] = buttonAppData[6];
                            ButtonAppArray[ProfileONOFF-1][3][1] = buttonAppData[7];
                            ButtonAppArray[ProfileONOFF-1][4][0] = buttonAppData[8];
                            ButtonAppArray[ProfileONOFF-1][4][1] = buttonAppData[9];
                            ButtonAppArray[ProfileONOFF-1][5][0] = buttonAppData[10];
                            ButtonAppArray[ProfileONOFF-1][5][1] = buttonAppData[11];
                            ButtonAppArray[ProfileONOFF-1][6][0] = buttonAppData[12];
                            ButtonAppArray[ProfileONOFF-1][6][1] = buttonAppData[13];
                            ButtonAppArray[ProfileONOFF-1][7][0] = buttonAppData[14];
                            ButtonAppArray[ProfileONOFF-1][7][1] = buttonAppData[15];
                            ButtonAppArray[ProfileONOFF-1][8][0] = buttonAppData[16];
                            ButtonAppArray[ProfileONOFF-1][8][1] = buttonAppData[17];
                            ButtonAppArray[ProfileONOFF-1][9][0] = buttonAppData[18];
                            ButtonAppArray[ProfileONOFF-1][9][1] = buttonAppData[19];

                        }
                        catch (Exception) { }

                        // Copies as many bytes as the slot row holds, so the file must be at least
                        // that long.
                        for (int k = 0; Define.ProfileData[ProfileONOFF-1].Length > k; k++)
                        {
                                Define.ProfileData[ProfileONOFF-1][k] = LoadData[k];
                        }
                       
                        // Restores the count that was lowered before the load, because the freed
                        // slot is filled again. It is held at 3.
                        ++Define.ProfileONOFF;
                        ProfileONOFF = Define.ProfileONOFF;
                        if (ProfileONOFF > 3) { ProfileONOFF = 3; }
                        DalviRo.EnableLEDDemoMode(Define.HIDDEVICE, 0);
                         CheckONOFF();
                        CheckNowProfile();
                        // The three files are removed once their contents sit in the slot, so the
                        // profile is not listed twice. Any delete failure is ignored.
                        try
                        {
                          
                            File.Delete(Define.ProfileFolder + LoadName + ".DalviRo");
                            File.Delete(Define.ProfileFolder + LoadName + ".txt");
                            File.Delete(Define.ProfileFolder + LoadName + "Button.txt");
                            
                        }
                        catch (Exception) { }
                        
                        // Rebuilds the file list without the removed files. The loop breaks right
                        // after this because Panel1's children have just been replaced.
                        ListingHDDProfile();
                       

                        break;
                    }
                }
                if (ProfileONOFF > 3) { ProfileONOFF = 3; }
                // Takes the final count from Define, which reflects whether or not a saved profile
                // filled the freed slot.
                ProfileONOFF = Define.ProfileONOFF;
                // Keeps the selection inside the active slots. For example, going from three slots
                // to two with slot 2 selected moves the selection to slot 1.
                if (NowProfile >= ProfileONOFF) { NowProfile = (byte)(ProfileONOFF-1); Define.NowProfile = NowProfile; }
                DalviRo.EnableLEDDemoMode(Define.HIDDEVICE, 0);
                // Sends the final slot count and selection to the device together.
                DalviRo.SetProfileNum(Define.HIDDEVICE, ProfileONOFF, NowProfile);
                // Collapses all three radios and then shows the first ProfileONOFF of them. If the
                // checked radio becomes hidden, P0 is checked instead.
                P0.Visibility = Visibility.Collapsed;
                P1.Visibility = Visibility.Collapsed;
                P2.Visibility = Visibility.Collapsed;

                // Counts other than 1, 2 or 3 fall through and leave all three radios collapsed.
                switch (ProfileONOFF)
                {
                    case 1:
                        if (P1.IsChecked == true || P2.IsChecked == true)
                        {
                            P0.IsChecked = true;
                        }
                        P0.Visibility = Visibility.Visible;
                        break;
                    case 2:
                        if (P2.IsChecked == true)
                        {
                            P0.IsChecked = true;
                        }
                        P0.Visibility = Visibility.Visible;
                        P1.Visibility = Visibility.Visible;
                        break;
                    case 3:
                        P0.Visibility = Visibility.Visible;
                        P1.Visibility = Visibility.Visible;
                        P2.Visibility = Visibility.Visible;
                        break;
                }
                // Writes all fifteen link entries. Register numbers 1 to 5 correspond to row
                // indices 0 to 4, matching the numbering GetAPP used when loading.
                DalviRo.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                DalviRo.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                DalviRo.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                DalviRo.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                DalviRo.writeLinkProgramRegister(0, 5, AppArray[0][4]);
                DalviRo.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                DalviRo.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                DalviRo.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                DalviRo.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                DalviRo.writeLinkProgramRegister(1, 5, AppArray[1][4]);
                DalviRo.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                DalviRo.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                DalviRo.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                DalviRo.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                DalviRo.writeLinkProgramRegister(2, 5, AppArray[2][4]);


                // Writes all thirty button entries, ten per slot. Each entry is sent as a new
                // two-string array built from the row's first two values.
                for (int j = 0; 3 > j; j++)
                {
                    for (int i = 0; 10 > i; i++)
                    {
                        DalviRo.writeButtonProgramRegister(j, i, new String[] { ButtonAppArray[j][i][0], ButtonAppArray[j][i][1] });
                    }
                }
                
                // GetProfileName relabels the radios and rebuilds the file list, Resize refits the
                // dropdown, and WCB tells the owner that the slots changed.
                GetProfileName();
                Resize();
                WCB.Invoke();
            }
        }
        /// <summary>
        /// Renames the selected slot. The dialog receives the slot's radio, and after the dialog
        /// closes with true, that radio's Content is used as the new name for the header and for
        /// DalviRo.SetProfileName.
        /// </summary>
        internal void ReNameProfile()
        {
            // If NowProfile is outside 0–2, NowSelect stays a new radio that is not in the panel.
            RadioButton NowSelect = new RadioButton();
            switch (NowProfile)
            {
                case 0:
                    NowSelect = P0;
                    break;
                case 1:
                    NowSelect = P1;
                    break;
                case 2:
                    NowSelect = P2;
                    break;
                default:
                    break;
            }
            // ProfileReName is given the radio itself, so the name is read back from
            // NowSelect.Content rather than from the dialog.
            ProfileReName dialog = new ProfileReName(NowSelect);
            dialog.Owner = Application.Current.MainWindow;
            try
            {
                dialog.ShowDialog();
            }catch (SystemException) { return; }
            // SetProfileName receives the shared Define.ProfileData together with
            // Define.NowProfile, not the local NowProfile.
            if (dialog != null && dialog.DialogResult == true)
            {
                DropDownButton.Content = NowSelect.Content;
                DalviRo.SetProfileName(NowSelect.Content.ToString(), Define.ProfileData, Define.NowProfile);
            }
        }
        
        /// <summary>
        /// Labels the active slots with names read from Define.ProfileData, updates the header from
        /// the first checked radio, then rebuilds the file list.
        /// </summary>
        internal void GetProfileName()
        {
            String[] Name = DalviRo.GetProfileName(Define.ProfileData);

            // Inactive radios keep whatever Content they had before.
            Boolean[] UIData = DalviRo.GetProfileUIData(ProfileONOFF);
            {
                if (UIData[0])
                {  P0.Content = Name[0]; }
                if (UIData[1])
                { P1.Content = Name[1]; }
                if (UIData[2])
                { P2.Content = Name[2]; }

                // If no radio is checked, the header keeps its previous text.
                if (P0.IsChecked == true)
                {
                    DropDownButton.Content = P0.Content;
                }
                else if (P1.IsChecked == true)
                {
                    DropDownButton.Content = P1.Content;
                }
                else if (P2.IsChecked == true)
                {
                    DropDownButton.Content = P2.Content;
                }
            }
            // ListingHDDProfile also deletes any saved file whose name equals a slot label.
            // Relabelling first therefore decides which saved files survive.
            ListingHDDProfile();
        }
        #endregion
        #region 自訂屬性
        /// <summary>
        /// Stopping the scroll timers keeps a hidden list from continuing to scroll after a drag
        /// ends.
        /// </summary>
        public Visibility DropDownVisibility { set { DropDownMenu = value; DropDown.Visibility = value; ScrollUp.Stop(); ScrollDown.Stop(); } }
        #endregion

        #region 自訂事件
        /// <summary>
        /// Builds the control, applies the language table to its children, sets up the timers and
        /// styles, hooks mouse-down on the slot radios, makes sure the profile folder exists, and
        /// lists the saved profiles.
        /// </summary>
        public ProfileControl()
        {
            InitializeComponent();
            
            HID.Language.SetLanguage(this.Main.Children,0x0409,HID.Language.Lan);
            // Timer intervals: 0 ms for deferred resizing, 200 ms per scroll step, 150 ms before a
            // slot drag starts, and 10 ms before post-drag restyling.
            DeferredResize.Interval = new TimeSpan(0, 0, 0, 0, 0);
            DeferredResize.Tick += new EventHandler(DeferredResize_Tick);

            ScrollUp.Interval = new TimeSpan(0, 0, 0, 0, 200);
            ScrollUp.Tick += new EventHandler(ScrollUp_Tick);
            ScrollDown.Interval = new TimeSpan(0, 0, 0, 0, 200);
            ScrollDown.Tick += new EventHandler(ScrollDown_Tick);
            Drap.Interval = new TimeSpan(0, 0, 0, 0, 150);
            Drap.Tick += new EventHandler(Drap_Tick);
            updateDrag.Interval = new TimeSpan(0, 0, 0, 0, 10);
            updateDrag.Tick += new EventHandler(updateDrag_Tick);

            // Applies the DropMoveStyle resource to DropMoveCom. FindResource throws if the key
            // cannot be found.
            DropMoveCom.Style = (Style)this.FindResource("DropMoveStyle");

            // Passing true for handledEventsToo matters here. A RadioButton marks its own
            // left-button-down as handled, so without it ProfileItemDown would never run.
            P0.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true);
            P1.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true);
            P2.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true);
            P3.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true);
            P4.AddHandler(RadioButton.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemDown), true);
            // CreateDirectory does nothing when the folder already exists. It must run before
            // ListingHDDProfile, because Directory.GetFiles throws on a missing folder.
            Directory.CreateDirectory(Define.ProfileFolder);
            ListingHDDProfile();

        }

        /// <summary>
        /// Puts the dragged radio back to white, grey and dark colours using new brushes rather
        /// than the shared fields, so later changes to BG, Line or Text do not recolour it. A radio
        /// named anything other than P0 to P2 keeps DragRadio set.
        /// </summary>
        void updateDrag_Tick(object sender, EventArgs e)
        {
            updateDrag.Stop();
            // These locals hide the shared fields of the same names for the rest of this method.
            SolidColorBrush BG = new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff));
            SolidColorBrush Line = new SolidColorBrush(Color.FromRgb(0xb2, 0xb2, 0xb2));
            SolidColorBrush Text = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
            if (DragRadio.Name == "P0")
            {
                DragRadio = null;
                P0.Background = BG;
                P0.BorderBrush = Line;
                P0.Foreground = Text;
            }
            else if (DragRadio.Name == "P1")
            {
                DragRadio = null;
                P1.Background = BG;
                P1.BorderBrush = Line;
                P1.Foreground = Text;
            }
            else if (DragRadio.Name == "P2")
            {
                DragRadio = null;
                P2.Background = BG;
                P2.BorderBrush = Line;
                P2.Foreground = Text;
            }
        }

        /// <summary>
        /// Stops itself first, so the zero-interval timer runs Resize once per Start.
        /// </summary>
        private void DeferredResize_Tick(object sender, EventArgs e)
        {
            DeferredResize.Stop();
            Resize();
        }
        private void T1_Tick(object sender, EventArgs e)
        {
            T1.Stop();
            Resize();
        }
        /// <summary>
        /// ScrollUp_Tick and ScrollDown_Tick each move the dropdown 20 pixels per tick, in opposite
        /// directions.
        /// </summary>
        private void ScrollUp_Tick(object sender, EventArgs e)
        {
            DropDown.ScrollToVerticalOffset(DropDown.VerticalOffset - 20);
        }
        private void ScrollDown_Tick(object sender, EventArgs e)
        {
            DropDown.ScrollToVerticalOffset(DropDown.VerticalOffset + 20);
        }
        /// <summary>
        /// Caps the dropdown at 388 units so a long list scrolls. For example, a panel 500 high
        /// gives 388, and one 200 high gives 200.
        /// </summary>
        private void Resize()
        {
            double PanelHeight = Panel1.ActualHeight;
            if (PanelHeight > 388)
            { DropDown.Height = 388; }
            else
            { DropDown.Height = PanelHeight; }
        }
        /// <summary>
        /// Toggles the dropdown. The new-profile label is rebuilt from the language table on each
        /// click, so it follows the current language.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NewProfile.Content = "+ " + HID.Language.LanguageArray[0][207];
            // The open state is read from DropDown itself, which drops and mouse-leave also
            // change.
            if (DropDown.Visibility == Visibility.Visible)
            { DropDown.Visibility = Visibility.Collapsed; }
            else
            { DropDown.Visibility = Visibility.Visible; }
            // Resize is deferred to DeferredResize so it runs after the visibility change has been laid out.
            DeferredResize.Start();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Resize();
        }
        private void Profile_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mousedwon=true;
        }
        /// <summary>
        /// Stopping Drap here cancels a slot drag whose 150 ms delay has not yet elapsed.
        /// </summary>
        private void Profile_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Drap.Stop();
            mousedwon=false;
        }
        /// <summary>
        /// While a drag hovers over Up, the strip turns red and the list scrolls. Leaving or
        /// dropping restores C191919 and stops the scrolling, and the Down handlers do the same for
        /// ScrollDown.
        /// </summary>
        private void Up_DragEnter(object sender, DragEventArgs e)
        {
            Up.Background = Brushes.Red;
            ScrollUp.Start();
        }
        /// <summary>
        /// Resets the Up strip to its resting colour and stops scrolling.
        /// </summary>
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
        /// Mirrors Up_DragEnter for the Down strip and ScrollDown.
        /// </summary>
        private void Down_DragEnter(object sender, DragEventArgs e)
        {
            Down.Background = Brushes.Red;
            ScrollDown.Start();
        }
        #endregion
        #region profile control
        #region P
        /// <summary>
        /// Handles the Checked event for any slot radio. It gets the index by removing "P" from the
        /// name, so "P1" gives 1, then switches the device profile, closes the list, updates both
        /// copies of the selection and the header, and calls CB.
        /// </summary>
        private void P2_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton temp=sender as RadioButton;
            // A name that is not "P" followed by digits makes Convert.ToByte throw.
            byte i = Convert.ToByte(temp.Name.ToString().Replace("P", ""));
            // With pflag set, only the UI and CB are updated and no profile change is sent.
            if (!pflag)
            {
                DalviRo.ChangeProfile(Define.HIDDEVICE, ProfileONOFF, (i));
            }
            DropDown.Visibility = Visibility.Collapsed;
            Define.NowProfile = (i);
            NowProfile = (i);
            DropDownButton.Content = temp.Content;
            // CB must have been set through SetCallBack before any radio is checked.
            CB.Invoke(i);
           
        }
        /// <summary>
        /// Closes the list when the pointer leaves TopPanel. Drap_Tick and ProfileItemMove detach
        /// it during a drag so the list stays open while something is dragged out of it.
        /// </summary>
        private void DropDown_MouseLeave(object sender, MouseEventArgs e)
        {
            DropDown.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Creates a new profile named from the language table's base text plus a three-digit
        /// number. If a slot is free, the profile goes into the lowest free slot; otherwise it is
        /// saved as a new set of files.
        /// </summary>
        private void AddProfile(object sender, RoutedEventArgs e)
        {
            int ProfileNumber = 0;
            bool isExist;
            String FilePath;
            // Picks the first number that is used by neither a saved file nor a slot label. For
            // example, with a file for 001 and P1 showing 002, the result is 003.
            do
            {
                ++ProfileNumber;
                FilePath = Define.ProfileFolder + HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber) + ".DalviRo";
                isExist = System.IO.File.Exists(FilePath);
                if (HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber) == P0.Content.ToString() ||
                    HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber) == P1.Content.ToString() ||
                    HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber) == P2.Content.ToString()) { isExist = true; }

            } while (isExist);

            // The bytes for the new profile always start as a copy of the DefaultP1 resource,
            // whichever branch is taken.
            Boolean[] UIData = DalviRo.GetProfileUIData(ProfileONOFF);
            if (!UIData[0] || !UIData[1] || !UIData[2])
            {
                // Copies the resource so the name can be written into the copy rather than into
                // the resource array.
                byte[] Data = new byte[global::App.Properties.Resources.DefaultP1.Length];
                for (int i = 0; Data.Length > i; i++)
                { Data[i] = global::App.Properties.Resources.DefaultP1[i]; }
                // The name is stored as UTF-16 bytes after a length byte. A ten-character name
                // gives twenty bytes and stores 20; the cast keeps only the low eight bits of
                // longer lengths.
                byte[] byteName = System.Text.Encoding.Unicode.GetBytes(HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber));
                // Only the name bytes are written, so the rest of the block beyond them keeps the
                // default bytes.
                Data[1745] = (byte)byteName.Length;
                for (int i = 0; byteName.Length > i; i++)
                { Data[1746 + i] = byteName[i]; }
                // Fills the first inactive slot in order 0, 1, 2, and labels its radio at once so
                // the next numbering pass sees it.
                if (!UIData[0])
                {

                    for (int i = 0; Define.ProfileData[0].Length > i; i++)
                    {
                        Define.ProfileData[0][i] = Data[i];
                    }
                    P0.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }
                else if (!UIData[1])
                {

                    for (int i = 0; Define.ProfileData[1].Length > i; i++)
                    {
                        Define.ProfileData[1][i] = Data[i];
                    }
                    P1.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }
                else if (!UIData[2])
                {

                    for (int i = 0; Define.ProfileData[2].Length > i; i++)
                    {
                        Define.ProfileData[2][i] = Data[i];
                    }
                    P2.Content = HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber);
                }
                // Raises and caps the slot count, then reports the count with the unchanged
                // selection and notifies the owner.
                ++Define.ProfileONOFF;
                ProfileONOFF = Define.ProfileONOFF;
                if (ProfileONOFF > 3) { ProfileONOFF = 3; }
                // The selection is not moved to the new slot.
                DalviRo.SetProfileNum(Define.HIDDEVICE, ProfileONOFF, NowProfile);
                WCB.Invoke();
                CheckONOFF();
                CheckNowProfile();
            }else{
                 // All three slots are in use, so the profile is written to disk as three files
                 // instead.
                 byte[] Data = new byte[global::App.Properties.Resources.DefaultP1.Length];
                for (int i = 0; Data.Length > i; i++)
                { Data[i] = global::App.Properties.Resources.DefaultP1[i]; }
                byte[] byteName = System.Text.Encoding.Unicode.GetBytes(HID.Language.LanguageArray[0][207] + String.Format("{0:000}", ProfileNumber));
                Data[1745] = (byte)byteName.Length;
                for (int i = 0; byteName.Length > i; i++)
                { Data[1746 + i] = byteName[i]; }
                #region 按鈕預設
            
            String[] appData = new String[10] { "", "", "", "",
                                       "", "", "", "",
                                       "", ""
                                      };
            // The name is recovered from FilePath by stripping the folder and extension. The text files
            // are written empty, with ten and twenty lines, to match the layout read elsewhere.
            File.WriteAllLines(Define.ProfileFolder +
                               (FilePath.Replace("\\\\", "\\")).Replace(Define.ProfileFolder, "").Replace(".DalviRo", "")+".txt", appData);

            String[] buttonAppData = new String[20] { "", "", "", "", 
                                             "", "", "", "", "",
                                             "", "","", "", "", "",
                                             "", "","", "", "",
                                        };
            File.WriteAllLines(
                    Define.ProfileFolder +
                    (FilePath.Replace("\\\\", "\\")).Replace(Define.ProfileFolder, "").Replace(".DalviRo", "") + "Button.txt", buttonAppData);
                            #endregion
	            
                // The byte file is written last, after the two text files. The list is then
                // rebuilt and the resize deferred so the new button is included in the measured
                // height.
                File.WriteAllBytes(FilePath,Data);
                ListingHDDProfile();
                DeferredResize.Start();
            }
        }
        #endregion
        #region File Management
        /// <summary>
        /// Rebuilds the file list in Panel1. It drops the old list children, deletes every saved
        /// profile whose name equals a slot label (with its .txt and Button.txt), and lists the
        /// files that remain. As a result, a profile is either in a slot or on disk, not both.
        /// </summary>
        private void ListingHDDProfile()
        {
            // Everything from index HDDProfileShift onward belongs to the list. The fixed children
            // before it are never touched.
            if(HDDProfileShift < Panel1.Children.Count)
            {Panel1.Children.RemoveRange(HDDProfileShift, Panel1.Children.Count - HDDProfileShift); }
            String[] HddFileList = Directory.GetFiles(Define.ProfileFolder, "*.DalviRo", SearchOption.AllDirectories);
            for (int i = 0; HddFileList.Length > i; i++)
            {
                // A file's name is its path with the folder and the .DalviRo extension removed.
                // Because subfolders are searched too, a file in a subfolder keeps the subfolder
                // in its name and is not matched.
                if (P0.Content.ToString() == HddFileList[i].Replace("\\\\", "\\").Replace(Define.ProfileFolder, "").Replace(".DalviRo", "") ||
                    P1.Content.ToString() == HddFileList[i].Replace("\\\\", "\\").Replace(Define.ProfileFolder, "").Replace(".DalviRo", "") ||
                    P2.Content.ToString() == HddFileList[i].Replace("\\\\", "\\").Replace(Define.ProfileFolder, "").Replace(".DalviRo", ""))
                {
                    Functions.DeleteFile(HddFileList[i]);
                    Functions.DeleteFile(HddFileList[i].Replace(".DalviRo", "") + ".txt");		
                    Functions.DeleteFile(HddFileList[i].Replace(".DalviRo", "") + "Button.txt");
                }
            }
            // Rescans after the deletions, so only the surviving files get buttons.
            HddFileList = Directory.GetFiles(Define.ProfileFolder, "*.DalviRo", SearchOption.AllDirectories);
            for (int i = 0; HddFileList.Length > i; i++)
            {
                Rectangle MyRectangle = new Rectangle();
                MyRectangle.Width = 260;
                MyRectangle.Height = 2;
                MyRectangle.AllowDrop = false;
                MyRectangle.Fill = C999999;
                MyRectangle.Stretch = Stretch.Fill;
                MyRectangle.DragEnter += new DragEventHandler(Rectangle_DragEnter);
                MyRectangle.DragLeave += new DragEventHandler(Rectangle_DragLeave);
                MyRectangle.Drop += new DragEventHandler(Rectangle_Drop);
                // Separators are named "_0", "_1" and so on in list order. Rectangle_Drop parses
                // the number back out of the name.
                MyRectangle.Name = "_" + i;
                Panel1.Children.Add(MyRectangle);
                Panel1.Children.Add((Button)createFileListItem(HddFileList[i], ".DalviRo", i));

                // Adds one more separator after the last button, so N files give N + 1 separators.
                // For example, two files give children _0, button, _1, button, _2.
                if (i == HddFileList.Length - 1)
                {
                    Rectangle MyRectangle2 = new Rectangle();
                    MyRectangle2.Width = 260;
                    MyRectangle2.Height = 2;
                    MyRectangle2.AllowDrop = false;
                    MyRectangle2.Fill = C999999;
                    MyRectangle2.Stretch = Stretch.Fill;
                    MyRectangle2.DragEnter += new System.Windows.DragEventHandler(Rectangle_DragEnter);
                    MyRectangle2.DragLeave += new System.Windows.DragEventHandler(Rectangle_DragLeave);
                    MyRectangle2.Drop += new System.Windows.DragEventHandler(Rectangle_Drop);
                    MyRectangle2.Name = "_" + (i + 1);
                    Panel1.Children.Add(MyRectangle2);
                }
            }
        }
        /// <summary>
        /// Makes the list button for one saved profile, labelled with the file name without folder
        /// or extension. For example, the folder path plus Profile001.DalviRo gives Profile001.
        /// </summary>
        public Button createFileListItem(String Path, String extName, int Count)
        {
            Button newButton = new Button();
            // The label is also stored as DataContext. P2_Drop rebuilds the file paths from the
            // label.
            String Name=Path.Replace("\\\\", "\\").Replace(Define.ProfileFolder, "").Replace(extName, "");
            newButton.Style = (Style)TryFindResource("ButtonComboBoxItem_I");
            newButton.FontSize = 14;
            newButton.DataContext = Name;
            newButton.Content = Name;
            newButton.AllowDrop = true;
            newButton.Background = new SolidColorBrush(Color.FromRgb(0xda, 0xda, 0xda));
            newButton.BorderBrush = new SolidColorBrush(Color.FromRgb(0xb2, 0xb2, 0xb2));
            newButton.Foreground = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
            newButton.MouseEnter += new MouseEventHandler(ProfileItem_MouseEnter);
            newButton.MouseLeave += new MouseEventHandler(ProfileItem_MouseLeave);
            // Uses handledEventsToo so ProfileItemMove still runs after the Button has handled the
            // press itself.
            newButton.AddHandler(Button.MouseLeftButtonDownEvent, new MouseButtonEventHandler(ProfileItemMove), true);
            newButton.ToolTip = HID.Language.LanguageArray[0][212];
            newButton.GiveFeedback += new GiveFeedbackEventHandler(A_GiveFeedback);
            return newButton;
        }
        
        /// <summary>
        /// The hover handlers set the button's own brushes. They also change the shared BG, Line
        /// and Text colours, which recolours any control still holding those instances.
        /// </summary>
        private void ProfileItem_MouseEnter(object sender, MouseEventArgs e)
        {
            Button btn = sender as Button;
            // After a drag, ProfileItemMove leaves the shared BG on the button, so the hover
            // colour change also repaints that button.
            BG.Color = Color.FromRgb(0xb2, 0xb2, 0xb2);
            btn.Background = new SolidColorBrush(Color.FromRgb(0xb2, 0xb2, 0xb2));
            Line.Color = Color.FromRgb(0xc8, 0xc8, 0xc8);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(0xc8, 0xc8, 0xc8));
            Text.Color = Color.FromRgb(0x19, 0x19, 0x19);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
        }
        private void ProfileItem_MouseLeave(object sender, MouseEventArgs e)
        {
            Button btn = sender as Button;
            BG.Color = Color.FromRgb(0xb2, 0xb2, 0xb2);
            btn.Background = new SolidColorBrush(Color.FromRgb(0xda, 0xda, 0xda));
            Line.Color = Color.FromRgb(0xc8, 0xc8, 0xc8);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(0xb2, 0xb2, 0xb2));
            Text.Color = Color.FromRgb(0x19, 0x19, 0x19);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
        }
        /// <summary>
        /// ProfileActiveItem_MouseEnter and ProfileActiveItem_MouseLeave do the same for slot
        /// radios, with leave restoring a white background.
        /// </summary>
        private void ProfileActiveItem_MouseEnter(object sender, MouseEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            BG.Color = Color.FromRgb(0xb2, 0xb2, 0xb2);
            btn.Background = new SolidColorBrush(Color.FromRgb(0xb2, 0xb2, 0xb2));
            Line.Color = Color.FromRgb(0xc8, 0xc8, 0xc8);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(0xc8, 0xc8, 0xc8));
            Text.Color = Color.FromRgb(0x19, 0x19, 0x19);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
        }
        private void ProfileActiveItem_MouseLeave(object sender, MouseEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            BG.Color = Color.FromRgb(0xff, 0xff, 0xff);
            btn.Background = new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff));
            Line.Color = Color.FromRgb(0xc8, 0xc8, 0xc8);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(0xb2, 0xb2, 0xb2));
            Text.Color = Color.FromRgb(0x19, 0x19, 0x19);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(0x19, 0x19, 0x19));
        }
        /// <summary>
        /// While a list button is being dragged, keeps it in the highlight colours and passes the
        /// feedback to DraggableAdorner. Marking the event handled stops it from bubbling further.
        /// </summary>
        private void A_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            Button btn = sender as Button;
            BG.Color = Color.FromRgb(0xb2, 0xb2, 0xb2);
            btn.Background = new SolidColorBrush(Color.FromRgb(0x00, 0xae, 0xc7));
            Line.Color = Color.FromRgb(0xc8, 0xc8, 0xc8);
            btn.BorderBrush = new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff));
            Text.Color = Color.FromRgb(0x19, 0x19, 0x19);
            btn.Foreground = new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff));
            DraggableAdorner.Drag_GiveFeedbackEvent(sender, e);
            e.Handled = true;
        }
        /// <summary>
        /// Runs the delayed slot drag. It enables the list separators as drop targets only for the
        /// duration of the drag, detaches the list's mouse-leave handler, replays the stored press
        /// into DraggableAdorner, then restores the selection, notifies the owner and schedules
        /// restyling.
        /// </summary>
        private void Drap_Tick(object sender, EventArgs e)
        {
            Drap.Stop();
            // Stops before the last child, so the final separator keeps AllowDrop false.
            for (int i = HDDProfileShift; Panel1.Children.Count - 1 > i; i++)
            {
                if (Panel1.Children[i].GetType() == typeof(Rectangle))
                { (Panel1.Children[i] as Rectangle).AllowDrop = true; }
            }
            TopPanel.MouseLeave -= new MouseEventHandler(DropDown_MouseLeave);
            // ProfileItemDown unchecked every radio, so unless one was checked again in the
            // meantime, NowSelect stays a fresh radio. In that case, CheckNowProfile below
            // restores the check from Define.NowProfile.
            RadioButton NowSelect = new RadioButton();
            if ((bool)P1.IsChecked)
            {
                NowSelect = P1;
            }
            else if ((bool)P2.IsChecked)
            {
                NowSelect = P2;
            }
            else if ((bool)P0.IsChecked)
            {
                NowSelect = P0;
            }
            // The dragged radio refuses drops while the drag starts, so it cannot be dropped on
            // itself.
            DragRadio.AllowDrop = false;
            DraggableAdorner.Drag_MouseDown(DragRadio, DragRadioEvent, this, 34, 33, 34, 33);
            TopPanel.MouseLeave += new MouseEventHandler(DropDown_MouseLeave);

            DraggableAdorner.removeAdornerLayer();
            DragRadio.AllowDrop = true;
            // Detaches P2_Checked while IsChecked goes from false to true, so re-checking does not
            // send a profile change.
            NowSelect.Checked -= new RoutedEventHandler(P2_Checked);
            NowSelect.IsChecked = false;
            NowSelect.IsChecked = true;
            NowSelect.Checked += new RoutedEventHandler(P2_Checked);
            m_draggedSource = null;
            Mouse.OverrideCursor = null;

            // Restores the radio check from Define.NowProfile, which drops may have moved.
            CheckNowProfile();

            WCB.Invoke();
            // Restyling is deferred by 10 ms through updateDrag rather than done here.
            updateDrag.Start();

            // Turns the separators back off as drop targets, over the same range that was enabled
            // above.
            for (int i = HDDProfileShift; Panel1.Children.Count - 1 > i; i++)
            {
                if (Panel1.Children[i].GetType() == typeof(Rectangle))
                { (Panel1.Children[i] as Rectangle).AllowDrop = false; }
            }
        }

        /// <summary>
        /// Starts dragging a saved-profile button from the list. It paints the button with the
        /// shared highlight brushes, detaches the list's mouse-leave handler and the checked
        /// radio's Checked handler for the drag, then restores them and repaints the button through
        /// the same shared brushes.
        /// </summary>
        private void ProfileItemMove(object sender, MouseButtonEventArgs e)
        {
            Button btn = sender as Button;
            BG.Color = Color.FromRgb(0x00, 0xae, 0xc7);
            btn.Background = BG;
            Line.Color = Color.FromRgb(0xff, 0xff, 0xff);
            btn.BorderBrush = Line;
            Text.Color = Color.FromRgb(0xff, 0xff, 0xff);
            btn.Foreground = Text;
            e.Handled = true;

            // Marking the press handled above keeps the Button from continuing its own click
            // handling.
            m_draggedSource = btn;

            // Finds the checked slot by testing P1, then P2, then P0. With none checked, NowSelect
            // stays a fresh radio and the toggling below affects nothing visible.
            RadioButton NowSelect = new RadioButton();

            TopPanel.MouseLeave -= new MouseEventHandler(DropDown_MouseLeave);

            if ((bool)P1.IsChecked)
            {
                NowSelect = P1;
            }
            else if ((bool)P2.IsChecked)
            {
                NowSelect = P2;
            }
            else if ((bool)P0.IsChecked)
            {
                NowSelect = P0;
            }
            // The radio is unchecked during the drag and checked again afterwards without
            // P2_Checked running, so no profile change is sent.
            NowSelect.Checked -= new RoutedEventHandler(P2_Checked);
            NowSelect.IsChecked = false;
            DraggableAdorner.Drag_MouseDown(btn, e, this, 34, 33, 34, 33);
            TopPanel.MouseLeave += new MouseEventHandler(DropDown_MouseLeave);
            DraggableAdorner.removeAdornerLayer();
            NowSelect.IsChecked = true;
            NowSelect.Checked += new RoutedEventHandler(P2_Checked);

            // Writing new colours into the shared brushes also changes every other control that
            // currently holds them.
            BG.Color = Color.FromRgb(0xff, 0xff, 0xff);
            btn.Background = BG;
            Line.Color = Color.FromRgb(0xb2, 0xb2, 0xb2);
            btn.BorderBrush = Line;
            Text.Color = Color.FromRgb(0x19, 0x19, 0x19);
            btn.Foreground = Text;
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Handles a press on a slot radio. It paints the radio with the shared highlight brushes
        /// and unchecks all five radios, then, if more than one slot is active, stores the press
        /// and starts the 150 ms Drap delay.
        /// </summary>
        private void ProfileItemDown(object sender, MouseButtonEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            BG.Color = Color.FromRgb(0x00, 0xae, 0xc7);
            btn.Background = BG;
            Line.Color = Color.FromRgb(0xff, 0xff, 0xff);
            btn.BorderBrush = Line;
            Text.Color = Color.FromRgb(0xff, 0xff, 0xff);
            btn.Foreground = Text;
            // The radios are unchecked before the slot-count test, so even a single slot loses its
            // check here.
            P0.IsChecked = false;
            P1.IsChecked = false;
            P2.IsChecked = false;
            P3.IsChecked = false;
            P4.IsChecked = false;
            // With one slot or fewer there is nothing to reorder, so the press is left unhandled
            // and no drag starts.
            if (ProfileONOFF <= 1) { return; }
            e.Handled = true;
            m_draggedSource = btn;
            DragRadio = btn;
            DragRadioEvent = e;
            Drap.Start();
        }
        #endregion
        #region Rectangle
        /// <summary>
        /// Rectangle_DragEnter and Rectangle_DragLeave turn a separator red while a drag is over it
        /// and back to C999999 when the drag leaves.
        /// </summary>
        private void Rectangle_DragEnter(object sender, DragEventArgs e)
        {
            Rectangle temp = sender as Rectangle;
            temp.Fill = Brushes.Red;
        }

        private void Rectangle_DragLeave(object sender, DragEventArgs e)
        {
            Rectangle temp = sender as Rectangle;
            temp.Fill = C999999;
        }

        /// <summary>
        /// Handles a slot radio dropped onto a list separator. The slot is saved to disk at that
        /// list position and removed from the slots, the remaining slots shift down, and all link
        /// and button entries are written again.
        /// </summary>
        private void Rectangle_Drop(object sender, DragEventArgs e)
        {
            DropDown.Visibility = Visibility.Hidden;
            // Only radio data counts as a slot drag. Data that also carries a Button is ignored.
            if ((e.Data.GetDataPresent(typeof(Button))) == false && e.Data.GetDataPresent(typeof(RadioButton)))
            {
                // Reloads both tables so the rows written to disk reflect current values.
                LoadAllProfileApp();
                LoadButtonApp();

                RadioButton sourceObject = e.Data.GetData(typeof(RadioButton)) as RadioButton;
                Rectangle rt = sender as Rectangle;
                rt.Fill = C999999;
                Rectangle TargetObject = sender as Rectangle;
                byte SO = Convert.ToByte(sourceObject.Name.ToString().Replace("P", ""));
                // The target number comes from the separator name, so "_1" gives 1.
                byte TO = Convert.ToByte(TargetObject.Name.ToString().Replace("_", ""));

                Rectangle MyRectangle = new Rectangle();
                MyRectangle.Width = 260;
                MyRectangle.Height = 2;
                
                MyRectangle.AllowDrop = false;
                MyRectangle.Fill = C999999;
                MyRectangle.Stretch = Stretch.Fill;
                MyRectangle.DragEnter += new DragEventHandler(Rectangle_DragEnter);
                MyRectangle.DragLeave += new DragEventHandler(Rectangle_DragLeave);
                MyRectangle.Drop += new DragEventHandler(Rectangle_Drop);

                // Inserts the new button just after the target separator, followed by a new
                // separator. For example, target 1 sits at child 13, so the button goes to 14 and
                // the separator to 15.
                Panel1.Children.Insert(TO * 2 + 1 + HDDProfileShift, createFileListItem(sourceObject.Content.ToString(), ".DalviRo", 0));
                Panel1.Children.Insert(TO * 2 + 2 + HDDProfileShift, MyRectangle);

                // The separators are cleared and then renamed by position, so their numbers match
                // list order again after the insert.
                int i = 0;
                for (int j = HDDProfileShift; Panel1.Children.Count - 1 > j; j++)
                {
                    if (Panel1.Children[j].GetType() == typeof(Rectangle))
                    { (Panel1.Children[j] as Rectangle).Name = null; }
                }
                for (int j = HDDProfileShift; Panel1.Children.Count - 1 > j; j++)
                {
                    if (Panel1.Children[j].GetType() == typeof(Rectangle))
                    {
                        (Panel1.Children[j] as Rectangle).Name = "_" + i;
                        i++;
                    }
                }

                // Copies 4352 bytes from the slot row before the shift below overwrites it.
                Byte[] Temp=new Byte[4352];
                for (int j = 0; Temp.Length > j; j++)
                {
                    Temp[j] = Define.ProfileData[SO][j];
             
                }

                // On disk a profile is three files: name.DalviRo with 4352 profile bytes, name.txt
                // with ten link lines and nameButton.txt with twenty button lines. Each pair of
                // lines forms one entry.
                File.WriteAllBytes(Define.ProfileFolder + sourceObject.Content.ToString() + ".DalviRo",Temp);

                String[] appData = new String[10];
                appData[0] = AppArray[SO][0][0];
                appData[1] = AppArray[SO][0][1];
                appData[2] = AppArray[SO][1][0];
                appData[3] = AppArray[SO][1][1];
                appData[4] = AppArray[SO][2][0];
                appData[5] = AppArray[SO][2][1];
                appData[6] = AppArray[SO][3][0];
                appData[7] = AppArray[SO][3][1];
                appData[8] = AppArray[SO][4][0];
                appData[9] = AppArray[SO][4][1];
                File.WriteAllLines(Define.ProfileFolder + sourceObject.Content.ToString() + ".txt", appData);

                String[] appData2 = new String[20];
                appData2[0] = ButtonAppArray[SO][0][0];
                appData2[1] = ButtonAppArray[SO][0][1];
                appData2[2] = ButtonAppArray[SO][1][0];
                appData2[3] = ButtonAppArray[SO][1][1];
                appData2[4] = ButtonAppArray[SO][2][0];
                appData2[5] = ButtonAppArray[SO][2][1];
                appData2[6] = ButtonAppArray[SO][3][0];
                appData2[7] = ButtonAppArray[SO][3][1];
                appData2[8] = ButtonAppArray[SO][4][0];
                appData2[9] = ButtonAppArray[SO][4][1];
                appData2[10] = ButtonAppArray[SO][5][0];
                appData2[11] = ButtonAppArray[SO][5][1];
                appData2[12] = ButtonAppArray[SO][6][0];
                appData2[13] = ButtonAppArray[SO][6][1];
                appData2[14] = ButtonAppArray[SO][7][0];
                appData2[15] = ButtonAppArray[SO][7][1];
                appData2[16] = ButtonAppArray[SO][8][0];
                appData2[17] = ButtonAppArray[SO][8][1];
                appData2[18] = ButtonAppArray[SO][9][0];
                appData2[19] = ButtonAppArray[SO][9][1];
                File.WriteAllLines(Define.ProfileFolder + sourceObject.Content.ToString() + "Button.txt", appData2);

                 // The label is cleared before GetProfileName runs, so the file just written does
                 // not match a slot label when ListingHDDProfile runs.
                 sourceObject.Content = "";
                 // Same downward shift as DeleteProfile. For example, removing slot 0 from A,B,C
                 // leaves B,C,C with two active slots.
                 switch (SO)
                 {
                     case 0:
                         for (int j = 0; 2 > j; j++) { for (int k = 0; Define.ProfileData[0].Length > k; k++) { Define.ProfileData[j][k] = Define.ProfileData[j + 1][k]; } }
                         for (int j = 0; 2 > j; j++)
                         { AppArray[j] = AppArray[j + 1]; ButtonAppArray[j] = ButtonAppArray[j + 1];}
                         break;
                     case 1:
                         for (int j = 1; 2 > j; j++) { for (int k = 0; Define.ProfileData[0].Length > k; k++) { Define.ProfileData[j][k] = Define.ProfileData[j + 1][k]; } }
                         for (int j = 1; 2 > j; j++)
                         { AppArray[j] = AppArray[j + 1]; ButtonAppArray[j] = ButtonAppArray[j + 1]; }
                         break;
                     case 2:
                         break;
                 }
                // Lowers the count and moves the selection down if it now points past the active
                // slots.
                --Define.ProfileONOFF;
                ProfileONOFF = Define.ProfileONOFF;
                // For example, with three slots reduced to two and slot 2 selected, the selection
                // becomes 1.
                if (NowProfile >= ProfileONOFF) { NowProfile = (byte)(ProfileONOFF-1); Define.NowProfile = NowProfile; }
                // Writes all thirty button entries from the shifted table.
                for (int i2 = 0; 3 > i2; i2++)
                {
                    for (int j = 0; 10 > j; j++)
                    {
                        DalviRo.writeButtonProgramRegister(i2, j, new String[] { ButtonAppArray[i2][j][0], ButtonAppArray[i2][j][1] });
                    }
                }

                
                // Relabels the active slots and rebuilds the list, then shows only the active
                // radios as DeleteProfile does.
                GetProfileName();
                P0.Visibility = Visibility.Collapsed;
                P1.Visibility = Visibility.Collapsed;
                P2.Visibility = Visibility.Collapsed;
                // Counts other than 1, 2 or 3 leave all three radios collapsed.
                byte on=ProfileONOFF;
                 switch (on)
                {
                    case 1:
                        if (P1.IsChecked == true || P2.IsChecked == true)
                        {
                            P0.IsChecked = true;
                        }
                        P0.Visibility = Visibility.Visible;
                        break;
                    case 2:
                        if (P2.IsChecked == true)
                        {
                            P0.IsChecked = true;
                        }
                        P0.Visibility = Visibility.Visible;
                        P1.Visibility = Visibility.Visible;
                        break;
                    case 3:
                        P0.Visibility = Visibility.Visible;
                        P1.Visibility = Visibility.Visible;
                        P2.Visibility = Visibility.Visible;
                        break;
                }
                // Rewrites all fifteen link entries from the shifted table, then restores the
                // radio check from Define.NowProfile.
                DalviRo.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                DalviRo.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                DalviRo.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                DalviRo.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                DalviRo.writeLinkProgramRegister(0, 5, AppArray[0][4]);
                DalviRo.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                DalviRo.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                DalviRo.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                DalviRo.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                DalviRo.writeLinkProgramRegister(1, 5, AppArray[1][4]);
                DalviRo.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                DalviRo.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                DalviRo.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                DalviRo.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                DalviRo.writeLinkProgramRegister(2, 5, AppArray[2][4]);
                // Restores the radio check from Define.NowProfile after the slots have moved.
                CheckNowProfile();
            }
        }
        #endregion
        #region P-DropEvent
        /// <summary>
        /// Handles a drop onto a slot radio. A list button is loaded into the target slot, pushing
        /// later slots up. A slot radio is moved to just before the target slot.
        /// </summary>
        private void P2_Drop(object sender, DragEventArgs e)
        {
            DropDown.Visibility = Visibility.Hidden;
            Up.Background = Brushes.Transparent;
            P0L.Fill = Brushes.Transparent;
            P1L.Fill = Brushes.Transparent;
            P2L.Fill = Brushes.Transparent;
            P3L.Fill = Brushes.Transparent;
            // The target index is the radio's name with "P" and "L" removed, so "P1" gives 1. The
            // drop indicators are cleared first.
            byte TO = Convert.ToByte((sender as RadioButton).Name.ToString().Replace("P", "").Replace("L", ""));
            // File-list drops are tested first, so data that carries both a Button and a
            // RadioButton is treated as a file.
            if (e.Data.GetDataPresent(typeof(Button)))
            {
                Button sourceObject = e.Data.GetData(typeof(Button)) as Button;
                DalviRo.GetProfileUIData(ProfileONOFF);
                // Each file is read before it is deleted. A missing .txt or Button.txt falls back
                // to blank entries, with ten and twenty strings respectively.
                Byte[] data = File.ReadAllBytes(Define.ProfileFolder + sourceObject.Content + ".DalviRo");
                Functions.DeleteFile(Define.ProfileFolder + sourceObject.Content + ".DalviRo");
                String[] appData;
                String[] APPData2;
                // A missing link file is not an error here; the ten blank entries stand in for it.
                try
                {
                    appData = File.ReadAllLines(Define.ProfileFolder + sourceObject.Content + ".txt");
                }
                catch (SystemException)
                {
                    appData = new String[10] { "", "", "", "",
                                                   "", "", "", "",
                                                   "", ""
                                                  };
                }
                try
                {
                    APPData2 = File.ReadAllLines(Define.ProfileFolder + sourceObject.Content + "Button.txt");
                }
                catch (SystemException)
                {
                    APPData2 = new String[20] { "", "", "", "", 
                                             "", "", "", "", "",
                                             "", "","", "", "", "",
                                             "", "","", "", "",
                                        };
                }
                // All three files of the dropped profile are gone from disk once their contents
                // are in memory.
                Functions.DeleteFile(Define.ProfileFolder + sourceObject.Content + ".txt");
                Functions.DeleteFile(Define.ProfileFolder + sourceObject.Content + "Button.txt");
                // Reloads both tables with the current slot values before any shifting.
                LoadButtonApp();
                LoadAllProfileApp();

                // With all three slots full, slot 2 is pushed out by the insert, so it is first
                // saved to disk under its own label together with its text files.
                if (ProfileONOFF >= 3)
                {
                    File.WriteAllBytes(Define.ProfileFolder + P2.Content.ToString() + ".DalviRo", Define.ProfileData[2]);
                    String[] X = new String[10];
                    X[0] = AppArray[2][0][0];
                    X[1] = AppArray[2][0][1];
                    X[2] = AppArray[2][1][0];
                    X[3] = AppArray[2][1][1];
                    X[4] = AppArray[2][2][0];
                    X[5] = AppArray[2][2][1];
                    X[6] = AppArray[2][3][0];
                    X[7] = AppArray[2][3][1];
                    X[8] = AppArray[2][4][0];
                    X[9] = AppArray[2][4][1];
                    File.WriteAllLines(Define.ProfileFolder + P2.Content.ToString() + ".txt", X);
                    String[] appData2 = new String[20];
                    appData2[0] = ButtonAppArray[2][0][0];
                    appData2[1] = ButtonAppArray[2][0][1];
                    appData2[2] = ButtonAppArray[2][1][0];
                    appData2[3] = ButtonAppArray[2][1][1];
                    appData2[4] = ButtonAppArray[2][2][0];
                    appData2[5] = ButtonAppArray[2][2][1];
                    appData2[6] = ButtonAppArray[2][3][0];
                    appData2[7] = ButtonAppArray[2][3][1];
                    appData2[8] = ButtonAppArray[2][4][0];
                    appData2[9] = ButtonAppArray[2][4][1];
                    appData2[10] = ButtonAppArray[2][5][0];
                    appData2[11] = ButtonAppArray[2][5][1];
                    appData2[12] = ButtonAppArray[2][6][0];
                    appData2[13] = ButtonAppArray[2][6][1];
                    appData2[14] = ButtonAppArray[2][7][0];
                    appData2[15] = ButtonAppArray[2][7][1];
                    appData2[16] = ButtonAppArray[2][8][0];
                    appData2[17] = ButtonAppArray[2][8][1];
                    appData2[18] = ButtonAppArray[2][9][0];
                    appData2[19] = ButtonAppArray[2][9][1];
                    File.WriteAllLines(Define.ProfileFolder + P2.Content.ToString() + "Button.txt", appData2);
                    // Clearing the label keeps ListingHDDProfile from deleting the file just
                    // written, because that method removes saved files whose names match a slot
                    // label.
                    P2.Content = "";

                }
                // Rebuilds the list, which no longer has the dropped file and now includes any
                // slot saved above.
                ListingHDDProfile();
                // Shifts slots up from the target. Dropping X on slot 0 of A,B,C gives X,A,B.
                // Target 1 gives A,X,B, and target 2 just overwrites slot 2.
                switch (TO)
                {
                    case 0:
                        for (int j = 2; 0 < j; j--) { for (int i = 0; Define.ProfileData[1].Length > i; i++) { Define.ProfileData[j][i] = Define.ProfileData[j - 1][i]; } }
                        for (int j = 2; 0 < j; j--)
                        { AppArray[j] = AppArray[j - 1]; ButtonAppArray[j] = ButtonAppArray[j - 1]; }
                        break;
                    case 1:
                        for (int j = 2; 1 < j; j--) { for (int i = 0; Define.ProfileData[1].Length > i; i++) { Define.ProfileData[j][i] = Define.ProfileData[j - 1][i]; } }
                        for (int j = 2; 1 < j; j--)
                        { AppArray[j] = AppArray[j - 1]; ButtonAppArray[j] = ButtonAppArray[j - 1]; }
                        break;
                    case 2:
                        break;
                }
                // Installs the loaded bytes into the target slot. The file must be at least as
                // long as the slot row.
                for (int i = 0; Define.ProfileData[TO].Length > i; i++)
                {
                    Define.ProfileData[TO][i] = data[i];
                }

                // After the shift, the target slot's rows still reference the slot's old rows. The
                // target's entries are therefore rewritten just below from the file strings.
                for (int j = 0; 3 > j; j++)
                {
                    for (int i = 0; 10 > i; i++)
                    {
                        DalviRo.writeButtonProgramRegister(j, i, new String[] { ButtonAppArray[j][i][0], ButtonAppArray[j][i][1] });
                    }
                }
                // Overwrites the ten button entries of the target slot with the file's line pairs.
                DalviRo.writeButtonProgramRegister(TO, 0, new String[] { APPData2[0], APPData2[1] });
                DalviRo.writeButtonProgramRegister(TO, 1, new String[] { APPData2[2], APPData2[3] });
                DalviRo.writeButtonProgramRegister(TO, 2, new String[] { APPData2[4], APPData2[5] });
                DalviRo.writeButtonProgramRegister(TO, 3, new String[] { APPData2[6], APPData2[7] });
                DalviRo.writeButtonProgramRegister(TO, 4, new String[] { APPData2[8], APPData2[9] });
                DalviRo.writeButtonProgramRegister(TO, 5, new String[] { APPData2[10], APPData2[11] });
                DalviRo.writeButtonProgramRegister(TO, 6, new String[] { APPData2[12], APPData2[13] });
                DalviRo.writeButtonProgramRegister(TO, 7, new String[] { APPData2[14], APPData2[15] });
                DalviRo.writeButtonProgramRegister(TO, 8, new String[] { APPData2[16], APPData2[17] });
                DalviRo.writeButtonProgramRegister(TO, 9, new String[] { APPData2[18], APPData2[19] });
                DalviRo.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                DalviRo.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                DalviRo.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                DalviRo.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                DalviRo.writeLinkProgramRegister(0, 5, AppArray[0][4]);
                DalviRo.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                DalviRo.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                DalviRo.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                DalviRo.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                DalviRo.writeLinkProgramRegister(1, 5, AppArray[1][4]);
                DalviRo.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                DalviRo.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                DalviRo.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                DalviRo.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                DalviRo.writeLinkProgramRegister(2, 5, AppArray[2][4]);
                // Overwrites the five link entries of the target slot with the file's line pairs.
                DalviRo.writeLinkProgramRegister(TO, 1, new String[] { appData[0], appData[1] });
                DalviRo.writeLinkProgramRegister(TO, 2, new String[] { appData[2], appData[3] });
                DalviRo.writeLinkProgramRegister(TO, 3, new String[] { appData[4], appData[5] });
                DalviRo.writeLinkProgramRegister(TO, 4, new String[] { appData[6], appData[7] });
                DalviRo.writeLinkProgramRegister(TO, 5, new String[] { appData[8], appData[9] });
                // Increases the slot count before reporting it to the device.
                ++Define.ProfileONOFF;
                ProfileONOFF = Define.ProfileONOFF;
                if (ProfileONOFF > 3) { ProfileONOFF = 5; Define.ProfileONOFF = 3; }
                // Reports the count and the unchanged selection to the device.
                DalviRo.SetProfileNum(Define.HIDDEVICE, ProfileONOFF, NowProfile);
                CheckONOFF();
                Functions.DelayTime(200);
                Resize();
                GetProfileName();
                // While pflag is set, re-checking the selected radio updates the header and CB
                // without sending a profile change.
                pflag = true;
                switch (NowProfile)
                {
                    case 0:
                        P0.IsChecked = true;
                        DropDownButton.Content = P0.Content;
                        break;
                    case 1:
                        P1.IsChecked = true;
                        DropDownButton.Content = P1.Content;
                        break;
                    case 2:
                        P2.IsChecked = true;
                        DropDownButton.Content = P2.Content;
                        break;
                }
                Functions.DelayTime(200);
                pflag = false;
                // Notifies the owner only after pflag has been cleared and the selection restored.
                WCB.Invoke();
                sourceObject = null;
                
            }
            else if (e.Data.GetDataPresent(typeof(RadioButton)))
            {
                // A reorder between slots. The source index comes from the dragged radio's name in
                // the same way as the target.
                byte SO = Convert.ToByte((e.Data.GetData(typeof(RadioButton)) as RadioButton).Name.ToString().Replace("P", "").Replace("L", ""));
                LoadAllProfileApp();
                LoadButtonApp();
                // Saves the source bytes before the shift overwrites that row.
                Byte[] Temp = new Byte[4352];
                for (int i = 0; Temp.Length > i; i++)
                {
                    Temp[i] = Define.ProfileData[SO][i];
                }
                // Moving up the list shifts the slots between the target and the source down one
                // place, and puts the source at the target. For example, source 2 onto target 0
                // turns A,B,C into C,A,B.
                if (SO > TO)
                {
                    for (int k = 0; SO - TO > k; k++)
                    {
                        for (int i = 0; Define.ProfileData[0].Length > i; i++)
                        { Define.ProfileData[SO - k][i] = Define.ProfileData[SO - k - 1][i]; }
                    }
                    for (int k = 0; SO - TO > k; k++)
                    { AppArray[SO-k] = AppArray[SO-k-1]; }
                    // AppArray[SO] has already been reassigned by the shift, so the source rows
                    // come from AppArray2, which still holds them in their original place.
                    AppArray[TO] = AppArray2[SO];
                    for (int k = 0; SO - TO > k; k++)
                    { ButtonAppArray[SO - k] = ButtonAppArray[SO - k - 1]; }
                    ButtonAppArray[TO] = ButtonAppArray2[SO];

                    for (int i = 0; Define.ProfileData[TO].Length > i; i++)
                    {
                        Define.ProfileData[TO][i] = Temp[i];
                    }
                }
                else if (SO < TO)
                {

                    // Moving down places the source just before the target, at TO-1. For example,
                    // source 0 onto target 2 turns A,B,C into B,A,C. When the source is already
                    // just before the target, or is the target itself, nothing changes.
                    if (TO - SO != 1)
                    {
                        for (int k = 0; TO - SO > k; k++)
                        {
                            for (int i = 0; Define.ProfileData[0].Length > i; i++)
                            { Define.ProfileData[SO + k][i] = Define.ProfileData[SO + k + 1][i]; }
                        }
                        for (int k = 0; TO - SO > k; k++)
                        { for (int i = 0; AppArray.Length > i; i++) { AppArray[SO + k] = AppArray[SO + k + 1]; } }
                        // As in the upward case, the source rows come from AppArray2 because the
                        // shift has overwritten AppArray[SO].
                        AppArray[TO - 1] = AppArray2[SO];
                        for (int k = 0; TO - SO > k; k++)
                        { for (int i = 0; ButtonAppArray.Length > i; i++) { ButtonAppArray[SO + k] = ButtonAppArray[SO + k + 1]; } }
                        ButtonAppArray[TO - 1] = ButtonAppArray2[SO];

                        for (int i = 0; Define.ProfileData[TO].Length > i; i++)
                        {
                            Define.ProfileData[TO - 1][i] = Temp[i];
                        }
                    }
                    else { return; }
                }
                else { return; }

                // Writes every button and link entry in the new order, then relabels the radios.
                for (int j = 0; 3 > j; j++)
                {
                    for (int i = 0; 10 > i; i++)
                    {
                        DalviRo.writeButtonProgramRegister(j, i, new String[] { ButtonAppArray[j][i][0], ButtonAppArray[j][i][1] });
                    }
                }
                DalviRo.writeLinkProgramRegister(0, 1, AppArray[0][0]);
                DalviRo.writeLinkProgramRegister(0, 2, AppArray[0][1]);
                DalviRo.writeLinkProgramRegister(0, 3, AppArray[0][2]);
                DalviRo.writeLinkProgramRegister(0, 4, AppArray[0][3]);
                DalviRo.writeLinkProgramRegister(0, 5, AppArray[0][4]);
                DalviRo.writeLinkProgramRegister(1, 1, AppArray[1][0]);
                DalviRo.writeLinkProgramRegister(1, 2, AppArray[1][1]);
                DalviRo.writeLinkProgramRegister(1, 3, AppArray[1][2]);
                DalviRo.writeLinkProgramRegister(1, 4, AppArray[1][3]);
                DalviRo.writeLinkProgramRegister(1, 5, AppArray[1][4]);
                DalviRo.writeLinkProgramRegister(2, 1, AppArray[2][0]);
                DalviRo.writeLinkProgramRegister(2, 2, AppArray[2][1]);
                DalviRo.writeLinkProgramRegister(2, 3, AppArray[2][2]);
                DalviRo.writeLinkProgramRegister(2, 4, AppArray[2][3]);
                DalviRo.writeLinkProgramRegister(2, 5, AppArray[2][4]);
                GetProfileName();
                // Re-checks the selected slot by index with pflag set, so the radio at that
                // position is marked and no profile change is sent.
                pflag = true;
                switch (NowProfile)
                {
                    case 0:
                        P0.IsChecked = true;
                        break;
                    case 1:
                        P1.IsChecked = true;
                        break;
                    case 2:
                        P2.IsChecked = true;
                        break;
                }
                pflag = false;
            }
        }
        #endregion
        #region P-DragEvent
        /// <summary>
        /// Shows the insertion line above the radio under the drag. P0 uses the Up strip, P1 uses
        /// P0L and P2 uses P1L, matching drops that place a moved slot before its target.
        /// P0_DragLeave clears the same element.
        /// </summary>
        private void P0_DragEnter(object sender, DragEventArgs e)
        {
            RadioButton temp = (sender as RadioButton);
            if (temp.Name == "P0")
            {
                Up.Background = Brushes.Red;
            }
            else if (temp.Name == "P1")
            {
                P0L.Fill = Brushes.Red;
            }
            else if (temp.Name == "P2")
            {
                P1L.Fill = Brushes.Red;
            }
            temp = null;
        }

        private void P0_DragLeave(object sender, DragEventArgs e)
        {
            RadioButton temp = (sender as RadioButton);
            if (temp.Name == "P0")
            {
                Up.Background = Brushes.Transparent;
            }
            else if (temp.Name == "P1")
            {
                P0L.Fill = Brushes.Transparent;
            }
            else if (temp.Name == "P2")
            {
                P1L.Fill = Brushes.Transparent;
            }
            temp = null;
        }
        /// <summary>
        /// Clears the insertion line, paints the dragged radio in the highlight colours, and passes
        /// the feedback to DraggableAdorner, marking the event handled.
        /// </summary>
        private void P0_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            RadioButton temp = (sender as RadioButton);
            if (temp.Name == "P0")
            {
                Up.Background = Brushes.Transparent;
            }
            else if (temp.Name == "P1")
            {
                P0L.Fill = Brushes.Transparent;
            }
            else if (temp.Name == "P2")
            {
                P1L.Fill = Brushes.Transparent;
            }
            BG.Color = Color.FromRgb(0xb2, 0xb2, 0xb2);
            temp.Background = new SolidColorBrush(Color.FromRgb(0x00, 0xae, 0xc7));
            Line.Color = Color.FromRgb(0xc8, 0xc8, 0xc8);
            temp.BorderBrush = new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff));
            Text.Color = Color.FromRgb(0x19, 0x19, 0x19);

            temp.Foreground = new SolidColorBrush(Color.FromRgb(0xff, 0xff, 0xff));
            DraggableAdorner.Drag_GiveFeedbackEvent(sender, e);
            e.Handled = true;
            temp = null;
        }
        #endregion
        #endregion
    }
}
