/*
 * Edits keyboard and mouse macros stored as ".pmac" text files in Define.MacroFolder. A
 * radio-button list (MacroList) picks a file, and MacroSelect parses its lines into the shared
 * static list MacroUIData, which backs MacroListView. While recording, GetHIDRawData turns raw HID
 * reports from Macro.RecordMacro into key and delay rows, placed at the end or after the selected
 * row, and checkMacroLength stops recording once the encoded macro passes 256. In memory, rows
 * hold display-language labels; Save and checkMacroLength translate them back to fixed English
 * tokens. Save, rename and delete scan five layers by eight button slots of Define.ProfileData for
 * assignments naming the macro, write the profile to the device when one changes, and show
 * progress through the Write timer.
 */
using HID;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace ElbeDex
{
    /// <summary>
    /// MacroPage.xaml 的交互逻辑
    /// </summary>
    public partial class MacroPage : Window
    {
        /// <summary>
        /// Position of the row a drag last started from, found by matching the row's Data object in
        /// ListViewItem_MouseMove.
        /// </summary>
        int ItemsCount;
        /// <summary>
        /// Brushes named after the hex of their RGB channels, e.g. (0,174,199) is 00 AE C7; of
        /// these, only C191919 is applied in this class, as the import/export menu text colour.
        /// </summary>
        SolidColorBrush C191919 = new SolidColorBrush(Color.FromRgb(25, 25, 25));
        SolidColorBrush C00AEC7 = new SolidColorBrush(Color.FromRgb(0, 174, 199));
        SolidColorBrush CFFFFFF = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        SolidColorBrush C3C3C3C = new SolidColorBrush(Color.FromRgb(60, 60, 60));
        SolidColorBrush C00DFFF = new SolidColorBrush(Color.FromRgb(0, 223, 255));
        /// <summary>
        /// Macro name shown on the radio button before a rename began; it is restored when the edit
        /// is cancelled or left empty, and it locates both the old file and the profile slots bound
        /// to it.
        /// </summary>
        string NameTemp = "";
        /// <summary>
        /// Radio button currently being renamed; its Content is blanked while the Rename box sits
        /// over it.
        /// </summary>
        RadioButton F = new RadioButton();
        /// <summary>
        /// True while recording was started through InsertKey: new rows go after the selected row
        /// instead of at the end, and Record_Checked skips the clear-macro prompt.
        /// </summary>
        bool insertkey = false;
        /// <summary>
        /// Counts Write ticks seen at 100% progress; after three ticks (about 600 ms at the 200 ms
        /// interval) the progress overlay is hidden.
        /// </summary>
        int Flag = 0;
        /// <summary>
        /// Last event decoded by Macro.RecordMacro; GetHIDRawData reads its Button, Action, Delay
        /// and hex Kcode.
        /// </summary>
        static Macro.Macrox KeyData = new Macro.Macrox();
        /// <summary>
        /// Delay cell disabled when Enter was pressed in it, so that DelayCellEnable can enable it again.
        /// </summary>
        TextBox TextBoxTemp = new TextBox();
        /// <summary>
        /// Scratch row; each add path assigns a new Data before inserting, so rows in the list
        /// never share one object.
        /// </summary>
        Data D = new Data();
        /// <summary>
        /// Static and public, so it outlives a dialog instance; the constructor clears it so each
        /// dialog starts empty. It is a plain List, so the view sees changes only through
        /// Items.Refresh().
        /// </summary>
        public static List<Data> MacroUIData = new List<Data>();
        /// <summary>
        /// Import/export menu, built once by SetImportContextMenu and attached to IEXPORT only on
        /// left click.
        /// </summary>
        ContextMenu context = new ContextMenu();
        /// <summary>
        /// Timers: UIUpdate blinks the REC dot every 500 ms; DelayCellEnable and TextBoxSelect stop on
        /// their first 1 ms tick to defer focus and enable work; ScrollUp and ScrollDown scroll the
        /// step list while a drag hovers P3L or P3D; Write polls device write progress.
        /// </summary>
        DispatcherTimer UIUpdate = new DispatcherTimer();
        DispatcherTimer DelayCellEnable = new DispatcherTimer();
        DispatcherTimer ScrollUp = new DispatcherTimer();
        DispatcherTimer ScrollDown = new DispatcherTimer();
        DispatcherTimer Write = new DispatcherTimer();
        DispatcherTimer TextBoxSelect = new DispatcherTimer();
        /// <summary> UI定義 </summary>
        public MacroPage()
        {
            // Besides building the UI, the constructor resets the static macro state left by an
            // earlier dialog, sets up the rename box and timers, and loads the file list with the
            // previously chosen macro selected.
            InitializeComponent();
            HID.Language.SetLanguage(Main.Children, 0x0409, HID.Language.Lan);
            // CreateDirectory is a no-op when the folder exists; on first run it creates the
            // folder, so Directory.GetFiles in ListingMacroFiles has a folder to search.
            System.IO.Directory.CreateDirectory(Define.MacroFolder);
            MacroUIData.Clear();
            Macro.initKeyDatax();
            Macro.MacroList.Clear();
            // Must run before ItemsSource is assigned below, because WPF rejects direct changes to
            // Items once an ItemsSource is set.
            MacroListView.Items.Clear();
            Rename.Background = null;
            Rename.VerticalContentAlignment = VerticalAlignment.Center;
            Rename.Padding = new Thickness(15, 0, 0, 0);
            // The Rename box is one shared TextBox placed over whichever macro button is
            // double-clicked; Enter and losing focus both commit the new name.
            Rename.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            Rename.LostFocus += new RoutedEventHandler(this.TextBox_LostFocus);
            // The handler is attached before IsEnabled is set to false, so each later enable or
            // disable moves keyboard focus to the box.
            Rename.IsEnabledChanged += new DependencyPropertyChangedEventHandler(TextBox_IsEnabledChanged);
            Rename.IsEnabled = false;
            // Caps macro names, and so the ".pmac" file names, at 23 characters typed into the
            // box.
            Rename.MaxLength = 23;
            Rename.IsTabStop = false;
            // The DownOrUp and ms columns are bound here in code; the No and KeyOrDelay columns
            // are bound in XAML.
            xc.DisplayMemberBinding = new System.Windows.Data.Binding("DownOrUp");
            xe.DisplayMemberBinding = new System.Windows.Data.Binding("ms");
            UIUpdate.Interval = new TimeSpan(0, 0, 0, 0, 500);
            UIUpdate.Tick += new EventHandler(UIUpdate_Tick);
            DelayCellEnable.Interval = new TimeSpan(0, 0, 0, 0, 1);
            DelayCellEnable.Tick += new EventHandler(DelayCellEnable_Tick);
            ScrollUp.Interval = new TimeSpan(0, 0, 0, 0, 200);
            ScrollUp.Tick += new EventHandler(ScrollUp_Tick);
            ScrollDown.Interval = new TimeSpan(0, 0, 0, 0, 200);
            ScrollDown.Tick += new EventHandler(ScrollDown_Tick);
            Write.Interval = new TimeSpan(0, 0, 0, 0, 200);
            Write.Tick += new EventHandler(Write_Tick);
            TextBoxSelect.Interval = new TimeSpan(0, 0, 0, 0, 1);
            TextBoxSelect.Tick += new EventHandler(TextBoxSelect_Tick);
            // Set only after the Items.Clear above; every later change to MacroUIData is followed
            // by Items.Refresh so the view rereads the list.
            MacroListView.ItemsSource = MacroUIData;
            SetImportContextMenu();
            // Reselects the macro remembered by Button_Click when the dialog last closed; checking
            // its radio button fires MacroSelect, which loads the rows.
            ListingMacroFiles(Define.MacroSelectName);
        }

        /// <summary>
        /// Runs once after a double-click on a macro name; by then the Rename box is laid out and
        /// enabled, so focus holds, and the caret is placed after the existing text.
        /// </summary>
        private void TextBoxSelect_Tick(object sender, EventArgs e)
        {
            Rename.Focus();
            TextBoxSelect.Stop();
            Rename.SelectionStart = Rename.Text.Length;
        }

        /// <summary>
        /// Fires on both enable and disable of Rename; the enable in MacroReName_MouseDoubleClick
        /// is the case that gives the box focus.
        /// </summary>
        private void TextBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Rename.Focus();
        }

        /// <summary>
        /// Alternates the DOT fill between transparent and red on each 500 ms tick, so the dot
        /// blinks once a second while recording.
        /// </summary>
        private void UIUpdate_Tick(object sender, EventArgs e)
        {
            try
            {
                if (DOT.Fill != Brushes.Transparent) DOT.Fill = Brushes.Transparent;
                else DOT.Fill = Brushes.Red;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// One-shot. Disabling the delay cell on Enter took focus away from it, which is when a
        /// TextBox.Text binding writes to its source by default; this makes the cell editable
        /// again.
        /// </summary>
        private void DelayCellEnable_Tick(object sender, EventArgs e)
        {
            try
            {
                DelayCellEnable.Stop();
                TextBoxTemp.IsEnabled = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Scrolls the step list up 20 units per 200 ms tick while a drag hovers P3L, stopping at
        /// offset 0. P3L_Drop only acts once this timer has stopped, i.e. after the list reached
        /// the top.
        /// </summary>
        private void ScrollUp_Tick(object sender, EventArgs e)
        {
            try
            {
                if ((MacroListScrollViewer.VerticalOffset > 0)) MacroListScrollViewer.ScrollToVerticalOffset(MacroListScrollViewer.VerticalOffset - 20);
                else ScrollUp.Stop();
            }
            catch (SystemException) { P3L.Fill = Brushes.Transparent; ScrollUp.Stop(); }
        }

        /// <summary>
        /// Scrolls down 20 units per tick while the offset is below ActualHeight + 50 and the list
        /// is not at its end; for a 300-unit-high viewer it keeps stepping until the offset
        /// reaches 350. P3D_Drop acts only after this stops.
        /// </summary>
        private void ScrollDown_Tick(object sender, EventArgs e)
        {
            try
            {
                if ((MacroListScrollViewer.VerticalOffset < MacroListScrollViewer.ActualHeight + 50) && (MacroListScrollViewer.VerticalOffset < MacroListScrollViewer.ScrollableHeight)) MacroListScrollViewer.ScrollToVerticalOffset(MacroListScrollViewer.VerticalOffset + 20);
                else ScrollDown.Stop();
            }
            catch (SystemException) { P3D.Fill = Brushes.Transparent; ScrollDown.Stop(); }
        }

        /// <summary>
        /// Starts recording. A fresh recording (not InsertKey) over existing rows asks first and
        /// clears them on OK; declining keeps the rows and recording still starts, adding after
        /// them.
        /// </summary>
        private void Record_Checked(object sender, RoutedEventArgs e)
        {
            if (insertkey == false)
            {
                if (MacroUIData.Count > 0)
                {
                    MessageDialog2 dlg = new MessageDialog2("", "The existing macro will be cleared after starting a new record.", true);
                    dlg.Owner = Application.Current.MainWindow;
                    try { dlg.ShowDialog(); } 
                    catch (Exception) 
                    {
                        // Unchecking Record runs Record_Unchecked, which turns OK on; the backup
                        // keeps OK in the state it had before the failed prompt.
                        bool BackUp = OK.IsEnabled;
                        Record.IsChecked = false;
                        OK.IsEnabled = BackUp;
                        return; 
                    }
                    if (dlg != null)
                    {
                        if (dlg.DialogResult == true)
                        {
                            MacroUIData.Clear();
                            MacroListView.Items.Refresh();
                        }
                    }
                }
            }
            // The Record button label switches to language entry 32 while recording;
            // Record_Unchecked sets entry 185 back.
            Record.Content = HID.Language.LanguageArray[0][32];
            // A disabled Mode grid is the signal GetHIDRawData tests to know recording is active,
            // so this must stay paired with the re-enable in Record_Unchecked.
            Mode.IsEnabled = false;
            IK.IsEnabled = false;
            ID.IsEnabled = false;
            Delete.IsEnabled = false;
            OK.IsEnabled = false;
            // Reset here because InsertKey sets insertkey, checks Record (which lands here
            // synchronously), then sets insertkey again afterwards.
            insertkey = false;
            // Passes the current row count to the recorder, so a recording continues after rows
            // already in the list.
            Macro.StartRecord(MacroUIData.Count);
            REC.Visibility = Visibility.Visible;
            UIUpdate.Start();
        }

        /// <summary>
        /// Stops recording and unlocks the controls locked in Record_Checked.
        /// </summary>
        private void Record_Unchecked(object sender, RoutedEventArgs e)
        {
            Record.Content = HID.Language.LanguageArray[0][185];
            Macro.StopRecord();
            REC.Visibility = Visibility.Collapsed;
            UIUpdate.Stop();
            // Recorded rows that were added at the end or inserted after the selection carry no No
            // yet; renumbering 1..n here keeps No usable as DeleteCommand's index.
            for (int i = 0; MacroUIData.Count > i; i++)
            {
                MacroUIData[i].No = (i + 1).ToString();
            }
            MacroListView.UpdateLayout();
            MacroListView.Items.Refresh();
            Mode.IsEnabled = true;
            IK.IsEnabled = true;
            ID.IsEnabled = true;
            insertkey = false;
            Delete.IsEnabled = true;
            OK.IsEnabled = true;
        }

        private void MacroListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Each row's delete button has its Uid bound to the row's 1-based No, so row "3" removes
        /// index 2; this relies on No matching list position, hence the renumbering afterwards.
        /// </summary>
        private void DeleteCommand(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            MacroUIData.RemoveAt(Convert.ToInt32(btn.Uid) - 1);
            for (int i = 0; MacroUIData.Count > i; i++)
            {
                MacroUIData[i].No = (i + 1).ToString();
            }
            MacroListView.Items.Refresh();
            OK.IsEnabled = true;
        }

        /// <summary>
        /// Adds an editable delay row with value "0" and the DownOrUp label from language entry 186
        /// (the entry Save writes as "Time Delay"). It goes right after the selected row, at the
        /// top of an empty list, or at the end when nothing is selected, and then becomes the
        /// selection.
        /// </summary>
        private void InserDelay(object sender, RoutedEventArgs e)
        {
            int BackUp;
            D = new Data();
            D.TextEnable = true;
            D.KeyOrDelay = "0";
            D.DownOrUp = HID.Language.LanguageArray[0][186];
            D.ms = "ms";
            D.ScanCode = "";
            // Example: with index 2 selected, the delay is inserted at 3, rows are renumbered, and
            // selection moves to index 3.
            if (MacroListView.SelectedIndex != -1)
            {
                MacroUIData.Insert(MacroListView.SelectedIndex + 1, D);
                for (int i = 0; MacroUIData.Count > i; i++)
                {
                    MacroUIData[i].No = (i + 1).ToString();
                }
                // Captured after renumbering and before Refresh, so the new selection is computed
                // from the row the user had chosen.
                BackUp = MacroListView.SelectedIndex;
                MacroListView.Items.Refresh();
                MacroListView.SelectedIndex = BackUp + 1;
                MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
            }
            else if (MacroListView.SelectedIndex == -1)
            {
                if (MacroListView.Items.Count == 0)
                {
                    MacroUIData.Insert(0, D);
                    for (int i = 0; MacroUIData.Count > i; i++)
                    {
                        MacroUIData[i].No = (i + 1).ToString();
                    }
                    MacroListView.Items.Refresh();
                    MacroListView.SelectedIndex = 0;
                    MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                }
                else
                {
                    MacroUIData.Insert(MacroListView.Items.Count, D);
                    for (int i = 0; MacroUIData.Count > i; i++)
                    {
                        MacroUIData[i].No = (i + 1).ToString();
                    }
                    MacroListView.Items.Refresh();
                    MacroListView.SelectedIndex = MacroListView.Items.Count - 1;
                    MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                }
            }
            OK.IsEnabled = true;
        }

        /// <summary>
        /// Functions.NewMacroFile creates a file in the macro folder and returns its name; the list
        /// is rebuilt with that name selected, which loads its (empty) contents.
        /// </summary>
        private void AddMacroFile(object sender, RoutedEventArgs e)
        {
            string obj = Functions.NewMacroFile(Define.MacroFolder);
            MacroUIData.Clear();
            MacroListView.Items.Refresh();
            ListingMacroFiles(obj);
        }
        /// <summary>
        /// Asks for confirmation, clears every profile slot that uses the checked macro, deletes
        /// its file, and writes the profile to the device if any slot changed.
        /// </summary>
        private void DeleteMacroFile(object sender, RoutedEventArgs e)
        {
            RadioButton Select = new RadioButton();
            int i;
            // The checked radio button in MacroList is the macro being deleted.
            for (i = 0; MacroList.Children.Count > i; i++)
            {
                if ((bool)((MacroList.Children[i] as RadioButton).IsChecked))
                {
                    Select = MacroList.Children[i] as RadioButton; break;
                }
            }
            if (i == MacroList.Children.Count) return;

            MessageDialog2 dlg = new MessageDialog2("", HID.Language.LanguageArray[0][211] + " \"" + Select.Content.ToString() + "\" ?", true);
            dlg.Owner = Application.Current.MainWindow;
            try { dlg.ShowDialog(); }
            catch (SystemException) { return; }

            if (dlg != null)
            {
                if (dlg.DialogResult == true)
                {
                    bool Bingo = false;
                    try
                    {
                        // Five layers by eight slots. buff[j][0] holds the assigned name and
                        // buff[j][1] the assignment kind; only slots whose kind equals language
                        // entry 66 and whose name equals this macro are changed.
                        for (byte Layern = 0; 5 > Layern; Layern++)
                        {
                            string[][] buff = HID.ElbeDex.LoadKey(Define.ProfileData, Layern, HID.Language.Lan);
                            for (int j = 0; 8 > j; j++)
                            {
                                if (buff[j][0] == Select.Content.ToString() && buff[j][1] == HID.Language.LanguageArray[0][66])
                                {
                                    // Slots map to device button ids out of order: slots 0-4 are
                                    // B1-B5, slot 5 is B7, slot 6 is B8 and slot 7 is B6. Each
                                    // matched slot becomes a "singlekey" assignment with the
                                    // default label listed for it; slot 0 gets entry 10, which
                                    // MacroSelect maps from "Left Click".
                                    switch (j)
                                    {
                                        case 0:
                                            HID.ElbeDex.SetButton("B1", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][10], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                        case 1:
                                            HID.ElbeDex.SetButton("B2", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][11], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                        case 2:
                                            HID.ElbeDex.SetButton("B3", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][13], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                        case 3:
                                            HID.ElbeDex.SetButton("B4", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][21], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                        case 4:
                                            HID.ElbeDex.SetButton("B5", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][20], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                        case 5:
                                            HID.ElbeDex.SetButton("B7", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][21], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                        case 6:
                                            HID.ElbeDex.SetButton("B8", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][20], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                        case 7:
                                            HID.ElbeDex.SetButton("B6", "singlekey", HID.Language.LanguageArray[0][64], HID.Language.LanguageArray[0][16], Define.ProfileData, Layern, "", "");
                                            Bingo = true;
                                            break;
                                    }
                                }
                            }
                        }
                        // The file is deleted only after the in-memory profile is updated; the
                        // list is then rebuilt and its first macro checked, which loads that
                        // macro's rows.
                        File.Delete(Define.MacroFolder + Select.Content + ".pmac");
                        ListingMacroFiles();
                        if (MacroList.Children.Count > 0) ((RadioButton)MacroList.Children[0]).IsChecked = true;
                        // The device is written only when at least one slot referred to the
                        // deleted macro. The mask background and Write timer show progress until
                        // the write reports 100%.
                        if (Bingo)
                        {
                            HID.ElbeDex.WriteAllProifleData(Define.HIDDEVICE, Define.HIDDEVICE, ref Define.ProfileData, ref Define.ProfileOLDData);
                            SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png", UriKind.Absolute));
                            Write.Start();
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Checked handler of every macro radio button. It reads the .pmac file line by line into
        /// MacroUIData, one row per line, numbered from 1. Stored English tokens are turned into
        /// the current display language.
        /// </summary>
        private void MacroSelect(object sender, RoutedEventArgs e)
        {
            string Path = (sender as RadioButton).Content + ".pmac";
            string[] Data = System.IO.File.ReadAllLines(Define.MacroFolder + Path);
            MacroUIData.Clear();
            for (int i = 0; Data.Length > i; i++)
            {
                D = new Data();
                // Save writes six fields: action, key or delay value, "ms" or empty, action again,
                // scan code, editable flag.
                string[] a = Data[i].Split(',');
                // A comma key splits into two empty fields, giving seven. Example: "Key
                // down,,,,Key down,N,False" splits to [Key down,"","","",Key down,N,False];
                // restoring "," and shifting later fields left yields the six-field layout.
                if (a.Length == 7)
                {
                    a[1] = ",";
                    a[2] = a[3];
                    a[3] = a[4];
                    a[4] = a[5];
                    a[5] = a[6];
                }
                // Reverse of the mapping in Save; entries 186, 187 and 188 are the Time Delay, Key
                // up and Key down labels.
                if (a[3] == HID.Macro.KeyUp) a[3] = HID.Language.LanguageArray[0][187];
                else if (a[3] == HID.Macro.KeyDown) a[3] = HID.Language.LanguageArray[0][188];
                else if (a[3] == "Time Delay") a[3] = HID.Language.LanguageArray[0][186];
                // Mouse button names are translated the same way; any other value, such as a key
                // name or delay digits, is kept as stored.
                if (a[1] == "Left Click") a[1] = HID.Language.LanguageArray[0][10];
                else if (a[1] == "Right Click") a[1] = HID.Language.LanguageArray[0][11];
                else if (a[1] == "Scroll Click") a[1] = HID.Language.LanguageArray[0][13];
                else if (a[1] == "Forward") a[1] = HID.Language.LanguageArray[0][20];
                else if (a[1] == "Backward") a[1] = HID.Language.LanguageArray[0][21];
                else if (a[1] == "Scroll Up") a[1] = HID.Language.LanguageArray[0][22];
                else if (a[1] == "Scroll Down") a[1] = HID.Language.LanguageArray[0][23];
                D.Action = a[0];
                D.KeyOrDelay = a[1];
                D.ms = a[2];
                D.DownOrUp = a[3];
                // A scan code that is not a number (delay rows inserted through InserDelay save it
                // empty) leaves ScanCode null, which Save writes back as an empty field.
                try { D.ScanCode = Convert.ToInt32(a[4]).ToString(); } catch (SystemException) { }
                // Expects "True" or "False" as written by bool.ToString in Save.
                D.TextEnable = Convert.ToBoolean(a[5]);
                D.No = (i + 1).ToString();
                MacroUIData.Add(D);
            }
            MacroListView.Items.Refresh();
            if (MacroListView.Items.Count > 0)
                MacroListView.ScrollIntoView(MacroListView.Items[0]);
        }
        /// <summary>
        /// Closing: remembers the checked macro's name (DataContext, which a rename updates once its
        /// file is renamed, and which is not blanked while editing) in Define.MacroSelectName for the next opening; setting DialogResult ends the modal
        /// dialog.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; MacroList.Children.Count > i; i++)
            {
                RadioButton buff = (MacroList.Children[i] as RadioButton);
                if ((bool)buff.IsChecked)
                {
                    Define.MacroSelectName = buff.DataContext.ToString();
                    break;
                }
            }
            DialogResult = false;
        }
        /// <summary>
        /// Entry point for raw HID reports. It acts only while recording (Mode disabled) and when
        /// at least one macro file exists. Each key up or down event adds an optional delay row,
        /// then the key row.
        /// </summary>
        public void GetHIDRawData(System.Collections.ArrayList[] RawData)
        {
            if (Mode.IsEnabled == false && MacroList.Children.Count > 0)
            {
                KeyData = Macro.RecordMacro(RawData);
                // Skips the left click that lands on the Record button, so the click that stops
                // recording is not captured.
                if (KeyData.Button == "Left Click" && Record.IsMouseOver) return;
                if ((KeyData.Action == HID.Macro.KeyUp) || (KeyData.Action == HID.Macro.KeyDown))
                {
                    try
                    {
                        // A delay row is added only for a nonzero measured delay. "With" stores
                        // the measured value, "Fixed" stores the Time box value, and any other
                        // mode choice adds no delay row.
                        if ((KeyData.Delay != "0") && (KeyData.Delay != null))
                        {
                            D = new Data();
                            D.TextEnable = true;
                            D.Action = "";
                            D.ScanCode = "0";
                            D.DownOrUp = HID.Language.LanguageArray[0][186];
                            D.ms = "ms";
                            if (With.IsChecked == true)
                            {
                                D.KeyOrDelay = KeyData.Delay;
                                // With insertkey set, the row goes after the selection, at the top
                                // of an empty list, or at the end when nothing is selected.
                                // Selection advances to it, so delay and key land in order: with
                                // index 4 selected, the delay goes to 5 and the key to 6.
                                if (insertkey == true)
                                {
                                    if (MacroListView.SelectedIndex != -1)
                                    {
                                        MacroUIData.Insert(MacroListView.SelectedIndex + 1, D);
                                        MacroListView.Items.Refresh();
                                        MacroListView.SelectedIndex = MacroListView.SelectedIndex + 1;
                                        MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                        // checkMacroLength returning true means it has trimmed the
                                        // list and stopped recording, so the key row is not added.
                                        if (checkMacroLength()) return;
                                    }
                                    else if (MacroListView.SelectedIndex == -1)
                                    {
                                        if (MacroListView.Items.Count == 0)
                                        {
                                            MacroUIData.Insert(0, D);
                                            MacroListView.Items.Refresh();
                                            MacroListView.SelectedIndex = 0;
                                            MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                            if (checkMacroLength()) return;
                                        }
                                        else
                                        {
                                            MacroUIData.Insert(MacroListView.Items.Count, D);
                                            for (int i = 0; MacroUIData.Count > i; i++)
                                            {
                                                MacroUIData[i].No = (i + 1).ToString();
                                            }
                                            MacroListView.Items.Refresh();
                                            MacroListView.SelectedIndex = MacroListView.Items.Count - 1;
                                            MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                            if (checkMacroLength()) return;
                                        }
                                    }
                                }
                                else
                                {
                                    // Plain recording appends at the end; No is assigned later by
                                    // Record_Unchecked.
                                    MacroUIData.Add(D);
                                    MacroListView.Items.Refresh();
                                    MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.Items.Count - 1]);
                                    if (checkMacroLength()) return;
                                }
                            }
                            else if (Fixed.IsChecked == true)
                            {
                                D.KeyOrDelay = Time.Text;
                                if (insertkey == true)
                                {
                                    if (MacroListView.SelectedIndex != -1)
                                    {
                                        MacroUIData.Insert(MacroListView.SelectedIndex + 1, D);
                                        MacroListView.Items.Refresh();
                                        MacroListView.SelectedIndex = MacroListView.SelectedIndex + 1;
                                        MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                        if (checkMacroLength()) return;
                                    }
                                    else if (MacroListView.SelectedIndex == -1)
                                    {
                                        if (MacroListView.Items.Count == 0)
                                        {
                                            MacroUIData.Insert(0, D);
                                            MacroListView.Items.Refresh();
                                            MacroListView.SelectedIndex = 0;
                                            MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                            if (checkMacroLength()) return;
                                        }
                                        else
                                        {
                                            MacroUIData.Insert(MacroListView.Items.Count, D);
                                            for (int i = 0; MacroUIData.Count > i; i++)
                                            {
                                                MacroUIData[i].No = (i + 1).ToString();
                                            }
                                            MacroListView.Items.Refresh();
                                            MacroListView.SelectedIndex = MacroListView.Items.Count - 1;
                                            MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                            if (checkMacroLength()) return;
                                        }
                                    }
                                }
                                else
                                {
                                    MacroUIData.Add(D);
                                    MacroListView.Items.Refresh();
                                    MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.Items.Count - 1]);
                                    if (checkMacroLength()) return;
                                }
                            }
                        }
                        // The key row: DownOrUp takes the display label for the action, and mouse
                        // button names become display labels as in MacroSelect.
                        D = new Data();
                        if (KeyData.Action == HID.Macro.KeyUp) D.DownOrUp = HID.Language.LanguageArray[0][187];
                        else if (KeyData.Action == HID.Macro.KeyDown) D.DownOrUp = HID.Language.LanguageArray[0][188];
                        if (KeyData.Button == "Left Click") D.KeyOrDelay = HID.Language.LanguageArray[0][10];
                        else if (KeyData.Button == "Right Click") D.KeyOrDelay = HID.Language.LanguageArray[0][11];
                        else if (KeyData.Button == "Scroll Click") D.KeyOrDelay = HID.Language.LanguageArray[0][13];
                        else if (KeyData.Button == "Forward") D.KeyOrDelay = HID.Language.LanguageArray[0][20];
                        else if (KeyData.Button == "Backward") D.KeyOrDelay = HID.Language.LanguageArray[0][21];
                        else if (KeyData.Button == "Scroll Up") D.KeyOrDelay = HID.Language.LanguageArray[0][22];
                        else if (KeyData.Button == "Scroll Down") D.KeyOrDelay = HID.Language.LanguageArray[0][23];
                        else D.KeyOrDelay = KeyData.Button;
                        D.Action = KeyData.Action;
                        D.ms = "";
                        // Kcode arrives as hex text and is stored in decimal, e.g. "1E" becomes
                        // "30".
                        D.ScanCode = Convert.ToInt32(KeyData.Kcode, 16).ToString();
                        if (insertkey == true)
                        {
                            if (MacroListView.SelectedIndex != -1)
                            {
                                MacroUIData.Insert(MacroListView.SelectedIndex + 1, D);
                                MacroListView.Items.Refresh();
                                MacroListView.SelectedIndex = MacroListView.SelectedIndex + 1;
                                MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                if (checkMacroLength()) return;
                            }
                            else if (MacroListView.SelectedIndex == -1)
                            {
                                if (MacroListView.Items.Count == 0)
                                {
                                    MacroUIData.Insert(0, D);
                                    MacroListView.Items.Refresh();
                                    MacroListView.SelectedIndex = 0;
                                    MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                    if (checkMacroLength()) return;
                                }
                                else
                                {
                                    MacroUIData.Insert(MacroListView.Items.Count, D);
                                    for (int i = 0; MacroUIData.Count > i; i++)
                                    {
                                        MacroUIData[i].No = (i + 1).ToString();
                                    }
                                    MacroListView.Items.Refresh();
                                    MacroListView.SelectedIndex = MacroListView.Items.Count - 1;
                                    MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.SelectedIndex]);
                                    if (checkMacroLength()) return;
                                }
                            }
                        }
                        else
                        {
                            MacroUIData.Add(D);
                            MacroListView.Items.Refresh();
                            MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.Items.Count - 1]);
                            // The return value is not needed here, since nothing else follows in
                            // this path.
                            checkMacroLength();
                        }
                    }
                    catch (Exception) { }
                }
            }
        }
        /// <summary>
        /// Builds a two-item menu (Import, Export) that opens above IEXPORT and is shifted left by
        /// the button's width plus 15.
        /// </summary>
        private void SetImportContextMenu()
        {
            context.PlacementTarget = IEXPORT;
            context.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            context.Style = (Style)FindResource("ContextMenu_II");
            context.FontFamily = new FontFamily("Predator");
            MenuItem item_I = new MenuItem();
            MenuItem item_II = new MenuItem();
            item_I.Foreground = C191919;
            item_II.Foreground = C191919;
            item_I.Width = 144;
            item_II.Width = item_I.Width;
            item_I.Height = 36;
            item_II.Height = item_I.Height;
            item_II.Margin = new Thickness(0, 1, 0, 0);
            item_I.Background = Brushes.Red;
            context.HorizontalOffset = 0 - IEXPORT.Width - 15;
            item_I.Click += new RoutedEventHandler(Import_Click);
            item_II.Click += new RoutedEventHandler(Export_Click);
            item_I.Header = HID.Language.LanguageArray[0][142];
            item_II.Header = HID.Language.LanguageArray[0][143];
            item_I.Style = (Style)FindResource("MenuItem_I");
            item_II.Style = (Style)FindResource("MenuItem_I");
            context.Items.Add(item_I);
            context.Items.Add(item_II);
        }
        /// <summary>
        /// Functions.OpenFileDialog returns the chosen path and its file name; an empty path means
        /// nothing was picked. A file already in the macro folder is left alone, and a same-name
        /// file there is replaced only after confirmation.
        /// </summary>
        private void Import_Click(object sender, RoutedEventArgs e)
        {
            string[] Data = Functions.OpenFileDialog();
            if (Data[0] != "")
            {
                if (Data[0] == Define.MacroFolder + Data[1]) return;
                if (System.IO.File.Exists(Define.MacroFolder + Data[1]))
                {
                    MessageDialog2 dialogyn = new MessageDialog2("", "Do you want to replace \"" + Data[1].Replace(".pmac", "") + "\" ?", true);
                    dialogyn.Owner = Application.Current.MainWindow;
                    try { dialogyn.ShowDialog(); }
                    catch (SystemException) { return; }
                    if (dialogyn != null)
                    {
                        if (dialogyn.DialogResult == true)
                        {
                            System.IO.File.Delete(Define.MacroFolder + Data[1]);
                        }
                        else return;
                    }
                }
                // Copies into the macro folder and rebuilds the list with the imported macro
                // checked, which loads it.
                System.IO.File.Copy(Data[0], Define.MacroFolder + Data[1]);
                ListingMacroFiles(Data[1].Replace(".pmac", ""));
            }
        }
        /// <summary>
        /// Copies the checked macro's file to the path chosen in the save dialog, replacing an
        /// existing file there; choosing the source file itself does nothing.
        /// </summary>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            string Path = "";
            for (int i = 0; MacroList.Children.Count > i; i++)
            {
                if ((bool)((MacroList.Children[i] as RadioButton).IsChecked))
                {
                    Path = Define.MacroFolder + (MacroList.Children[i] as RadioButton).Content + ".pmac";
                    break;
                }
            }
            string[] Data = Functions.SaveFileDialog(Path);
            if (Data[0] != "")
            {
                if (Data[0] == Path) return;
                if (System.IO.File.Exists(Data[0])) System.IO.File.Delete(Data[0]);
                System.IO.File.Copy(Path, Data[0]);
            }
        }

        /// <summary>
        /// Rebuilds the macro radio list from every .pmac under the macro folder, subfolders
        /// included. When the folder has none, the editing and recording controls are disabled and
        /// the step list is emptied.
        /// </summary>
        private void ListingMacroFiles(string SelectName = null)
        {
            try
            {
                MacroList.Children.Clear();
                MacroUIData.Clear();
                string[] File_Dir = System.IO.Directory.GetFiles(Define.MacroFolder, "*.pmac", System.IO.SearchOption.AllDirectories);
                if (File_Dir.Length == 0)
                {
                    MacroListView.Items.Refresh();
                    IK.IsEnabled = false;
                    ID.IsEnabled = false;
                    Delete.IsEnabled = false;
                    Mode.IsEnabled = false;
                    Record.IsEnabled = false;
                }
                else
                {
                    IK.IsEnabled = true;
                    ID.IsEnabled = true;
                    Delete.IsEnabled = true;
                    Mode.IsEnabled = true;
                    Record.IsEnabled = true;
                    // Checking a button fires MacroSelect, which loads that file, so selection
                    // decides which macro the rows show.
                    for (int i = 0; i < File_Dir.Length; i++)
                    {
                        MacroList.Children.Add(createFileListItem(File_Dir[i]));
                    }
                    // Selection rule: one file is checked; with no name given, the first is
                    // checked; a given name is then looked up by DataContext. With several files
                    // and a name not in the list, none is checked.
                    if (MacroList.Children.Count == 1)
                        ((RadioButton)MacroList.Children[0]).IsChecked = true;
                    else if (SelectName == null)
                        ((RadioButton)MacroList.Children[0]).IsChecked = true;
                    for (int i = 0; MacroList.Children.Count > i; i++)
                    {
                        RadioButton buff = (RadioButton)MacroList.Children[i];
                        if (buff.DataContext.ToString() == SelectName)
                        {
                            Define.MacroSelectName = buff.DataContext.ToString();
                            buff.IsChecked = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Makes the radio button for one macro file. The name is the path with the folder prefix
        /// and ".pmac" removed, e.g. MacroFolder + "Jump.pmac" gives "Jump"; doubled backslashes
        /// are collapsed first so the prefix can match.
        /// </summary>
        public RadioButton createFileListItem(string Path)
        {
            RadioButton Template = new RadioButton();
            string MacroName = Path.Replace("\\\\", "\\").Replace(Define.MacroFolder, "").Replace(".pmac", "");

            Template.Style = (Style)TryFindResource("ButtonAssignRadio");
            Template.FontSize = 16;
            // Both hold the name; rename blanks Content while editing and sets DataContext only
            // once the file is renamed. Button_Click and ListingMacroFiles read DataContext.
            Template.DataContext = MacroName;
            Template.Content = MacroName;
            Template.Checked += new RoutedEventHandler(MacroSelect);
            Template.MouseDoubleClick += new MouseButtonEventHandler(MacroReName_MouseDoubleClick);
            return Template;
        }
        /// <summary>
        /// Left double-click opens the Rename box over the clicked button. The button's origin is
        /// translated into MacroList coordinates, and its Y becomes the box's top margin. MacroList
        /// is disabled so no other macro can be checked mid-edit.
        /// </summary>
        private void MacroReName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                F = (RadioButton)sender;
                Point p = F.TranslatePoint(new Point(0, 0), MacroList);
                Rename.IsEnabled = true;
                Rename.Visibility = Visibility.Visible;
                MacroList.IsEnabled = false;
                Rename.Margin = new Thickness(0, p.Y, 0, 0);
                Rename.Text = F.Content.ToString();
                NameTemp = F.Content.ToString();
                // Blanked so the old name does not show under the box; TextBox_LostFocus and
                // TextBox_KeyDown rely on Content being "" while editing.
                F.Content = "";
                TextBoxSelect.Start();
            }
        }
        /// <summary>
        /// Returns true when no macro button currently shows NewName; the button being renamed has
        /// blank Content, so it never counts.
        /// </summary>
        private bool checkFileName(string NewName)
        {
            for (int i = 0; MacroList.Children.Count > i; i++)
            {
                if ((MacroList.Children[i] as RadioButton).Content.ToString() == NewName) return false;
            }
            return true;
        }
        /// <summary>
        /// Commits or cancels a rename when the box loses focus. Since F.Content was blanked, the
        /// first branch catches an empty box and restores the old name; an unchanged name is also
        /// just restored.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Rename.IsEnabled == true)
            {
                if (Rename.Text == F.Content.ToString())
                {
                    Rename.Visibility = Visibility.Hidden;
                    Rename.IsEnabled = false;
                    MacroList.IsEnabled = true;
                    if (Rename.Text == "") F.Content = NameTemp;
                }
                else if (Rename.Text == NameTemp)
                {
                    F.Content = NameTemp;
                    Rename.Visibility = Visibility.Hidden;
                    Rename.IsEnabled = false;
                    MacroList.IsEnabled = true;
                }
                else if (Rename.Text == "")
                {
                    F.Content = NameTemp;
                    Rename.Visibility = Visibility.Hidden;
                    Rename.IsEnabled = false;
                    MacroList.IsEnabled = true;
                }
                else
                {
                    // A name already taken gets "(1)" appended; when that is taken too the old name
                    // stays. The file is copied to the new name and the old file removed, so the
                    // button label and the file name stay the same.
                    if (checkFileName(Rename.Text)) F.Content = Rename.Text;
                    else if (checkFileName(Rename.Text + "(1)")) F.Content = Rename.Text + "(1)";
                    else F.Content = NameTemp;
                    if (F.Content.ToString() != NameTemp)
                    {
                        File.Copy(Define.MacroFolder + NameTemp + ".pmac", Define.MacroFolder + F.Content + ".pmac");
                        File.Delete(Define.MacroFolder + NameTemp + ".pmac");
                        F.DataContext = F.Content;
                    }
                    Rename.Visibility = Visibility.Hidden;
                    Rename.IsEnabled = false;
                    MacroList.IsEnabled = true;
                    string NewFilename = Define.MacroFolder + F.Content + ".pmac";
                    bool Bingo = false;
                    // Slots bound to the old name are re-pointed to the new file's full path, with
                    // the same slot-to-button mapping as in DeleteMacroFile (5 is B7, 6 is B8, 7
                    // is B6, others B(j+1), e.g. slot 2 is B3).
                    for (byte Layern = 0; 5 > Layern; Layern++)
                    {
                        string[][] buff = HID.ElbeDex.LoadKey(Define.ProfileData, Layern, HID.Language.Lan);
                        for (int j = 0; 8 > j; j++)
                        {
                            if (j == 5 && (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66]))
                            {
                                HID.ElbeDex.SetButton("B7", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                            else if (j == 6 && (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66]))
                            {
                                HID.ElbeDex.SetButton("B8", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                            else if (j == 7 && (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66]))
                            {
                                HID.ElbeDex.SetButton("B6", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                            else if (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66])
                            {
                                HID.ElbeDex.SetButton("B" + (j + 1), "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                        }
                    }
                    // Only when some slot was re-pointed is the macro data written to the device,
                    // with the progress mask shown.
                    if (Bingo)
                    {
                        HID.ElbeDex.WriteAllMacroData(Define.HIDDEVICE, Define.HIDDEVICE, ref Define.ProfileData, ref Define.ProfileOLDData);
                        SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png", UriKind.Absolute));
                        Write.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Enter commits a rename with the same branches as TextBox_LostFocus, except that an empty
        /// box only restores the label and stays open; its later LostFocus is closed by the
        /// empty-text branch.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (Rename.Text == F.Content.ToString())
                {
                    Rename.Visibility = Visibility.Hidden;
                    Rename.IsEnabled = false;
                    MacroList.IsEnabled = true;
                    if (Rename.Text == "") F.Content = NameTemp;
                }
                else if (Rename.Text == NameTemp)
                {
                    F.Content = NameTemp;
                    Rename.Visibility = Visibility.Hidden;
                    Rename.IsEnabled = false;
                    MacroList.IsEnabled = true;
                }
                else if (Rename.Text == "")
                {
                    F.Content = NameTemp;
                }
                else
                {
                    if (checkFileName(Rename.Text)) F.Content = Rename.Text;
                    else if (checkFileName(Rename.Text + "(1)")) F.Content = Rename.Text + "(1)";
                    else F.Content = NameTemp;
                    if (F.Content.ToString() != NameTemp)
                    {
                        File.Copy(Define.MacroFolder + NameTemp + ".pmac", Define.MacroFolder + F.Content + ".pmac");
                        File.Delete(Define.MacroFolder + NameTemp + ".pmac");
                        F.DataContext = F.Content;
                    }
                    Rename.Visibility = Visibility.Hidden;
                    Rename.IsEnabled = false;
                    MacroList.IsEnabled = true;
                    string NewFilename = Define.MacroFolder + F.Content + ".pmac";
                    bool Bingo = false;
                    for (byte Layern = 0; 5 > Layern; Layern++)
                    {
                        string[][] buff = HID.ElbeDex.LoadKey(Define.ProfileData, Layern, HID.Language.Lan);
                        for (int j = 0; 8 > j; j++)
                        {
                            if (j == 5 && (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66]))
                            {
                                HID.ElbeDex.SetButton("B7", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                            else if (j == 6 && (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66]))
                            {
                                HID.ElbeDex.SetButton("B8", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                            else if (j == 7 && (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66]))
                            {
                                HID.ElbeDex.SetButton("B6", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                            else if (buff[j][0] == NameTemp && buff[j][1] == HID.Language.LanguageArray[0][66])
                            {
                                HID.ElbeDex.SetButton("B" + (j + 1), "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", NewFilename);
                                Bingo = true;
                            }
                        }
                    }
                    if (Bingo)
                    {
                        HID.ElbeDex.WriteAllMacroData(Define.HIDDEVICE, Define.HIDDEVICE, ref Define.ProfileData, ref Define.ProfileOLDData);
                        SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png", UriKind.Absolute));
                        Write.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Polls device write progress every 200 ms. The bar is 460 wide, the same as ProgressGrid,
        /// so a progress of 50 gives width 230.
        /// </summary>
        private void Write_Tick(object sender, EventArgs e)
        {
            ProgressBar.Width = 460 * HID.ElbeDex.ProgressValue / 100d;
            ProgressGrid.Visibility = Visibility.Visible;
            // Counts only ticks at 100% or more; the third such tick hides the overlay, clears the
            // mask, stops polling and sends EnableLEDDemoMode with 0x01 to the device.
            if (HID.ElbeDex.ProgressValue >= 100)
                Flag++;
            if (Flag >= 3)
            {
                Flag = 0;
                ProgressGrid.Visibility = Visibility.Hidden;
                Mask.Background = null;
                Write.Stop();
                HID.ElbeDex.EnableLEDDemoMode(Define.HIDDEVICE, 0x01);
            }
        }
        /// <summary>
        /// Writes the rows to the checked macro's file, turns OK off, and re-sends every profile
        /// slot bound to this macro so the device gets the new contents.
        /// </summary>
        private void Save(object sender, RoutedEventArgs e)
        {
            string[] Data = new string[MacroUIData.Count];
            for (int j = 0; Data.Length > j; j++)
            {
                string Action_buff = "";
                string Action_buff2 = "";
                // Display labels go back to the English tokens MacroSelect expects, the reverse of
                // its mapping; other values are written unchanged.
                if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][10]) Action_buff = "Left Click";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][11]) Action_buff = "Right Click";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][13]) Action_buff = "Scroll Click";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][20]) Action_buff = "Forward";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][21]) Action_buff = "Backward";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][22]) Action_buff = "Scroll Up";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][23]) Action_buff = "Scroll Down";
                else Action_buff = MacroUIData[j].KeyOrDelay;
                // A DownOrUp label matching none of the three entries leaves the token empty.
                if (MacroUIData[j].DownOrUp == HID.Language.LanguageArray[0][186]) Action_buff2 = "Time Delay";
                else if (MacroUIData[j].DownOrUp == HID.Language.LanguageArray[0][187]) Action_buff2 = HID.Macro.KeyUp;
                else if (MacroUIData[j].DownOrUp == HID.Language.LanguageArray[0][188]) Action_buff2 = HID.Macro.KeyDown;
                // The action token is written twice, as fields 0 and 3. Example key row: "Key
                // down,A,,Key down,30,False".
                Data[j] = Action_buff2 + "," + Action_buff + "," + MacroUIData[j].ms + "," + Action_buff2 + "," + MacroUIData[j].ScanCode + "," + MacroUIData[j].TextEnable;
            }
            string MacroFile_Name = "";
            for (int i = 0; MacroList.Children.Count > i; i++)
            {
                if ((bool)((MacroList.Children[i] as RadioButton).IsChecked))
                {
                    MacroFile_Name = (MacroList.Children[i] as RadioButton).Content + ".pmac";
                    break;
                }
            }
            // Overwrites the whole file with the current rows.
            System.IO.File.WriteAllLines(Define.MacroFolder + MacroFile_Name, Data);
            (sender as Button).IsEnabled = false;
            MacroFile_Name = Define.MacroFolder + MacroFile_Name;
            bool Bingo = false;
            for (byte Layern = 0; 5 > Layern; Layern++)
            {
                string[][] buff = HID.ElbeDex.LoadKey(Define.ProfileData, Layern, HID.Language.Lan);
                for (int j = 0; 8 > j; j++)
                {
                    // The macro name is recovered by stripping the folder and extension from the
                    // full path, then matched against each slot as in the rename handlers.
                    if (j == 5 && (buff[j][0] == MacroFile_Name.Replace(Define.MacroFolder, "").Replace(".pmac", "") && buff[j][1] == HID.Language.LanguageArray[0][66]))
                    {
                        HID.ElbeDex.SetButton("B7", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", MacroFile_Name);
                        Bingo = true;
                    }
                    else if (j == 6 && (buff[j][0] == MacroFile_Name.Replace(Define.MacroFolder, "").Replace(".pmac", "") && buff[j][1] == HID.Language.LanguageArray[0][66]))
                    {
                        HID.ElbeDex.SetButton("B8", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", MacroFile_Name);
                        Bingo = true;
                    }
                    else if (j == 7 && (buff[j][0] == MacroFile_Name.Replace(Define.MacroFolder, "").Replace(".pmac", "") && buff[j][1] == HID.Language.LanguageArray[0][66]))
                    {
                        HID.ElbeDex.SetButton("B6", "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", MacroFile_Name);
                        Bingo = true;
                    }
                    else if (buff[j][0] == MacroFile_Name.Replace(Define.MacroFolder, "").Replace(".pmac", "") && buff[j][1] == HID.Language.LanguageArray[0][66])
                    {
                        HID.ElbeDex.SetButton("B" + (j + 1), "singlekey", HID.Language.LanguageArray[0][66], "", Define.ProfileData, Layern, "", MacroFile_Name);
                        Bingo = true;
                    }
                }
            }
            // Only when a slot uses this macro is the macro data written to the device, with the
            // progress mask shown.
            if (Bingo)
            {
                HID.ElbeDex.WriteAllMacroData(Define.HIDDEVICE, Define.HIDDEVICE, ref Define.ProfileData, ref Define.ProfileOLDData);
                SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png", UriKind.Absolute));
                Write.Start();
            }
        }
        /// <summary>
        /// Starts recording in insert mode. Checking Record runs Record_Checked at once, which
        /// skips the clear prompt because insertkey is set but then resets it, so the flag is set
        /// again afterwards.
        /// </summary>
        private void InsertKey(object sender, RoutedEventArgs e)
        {
            insertkey = true;
            Record.IsChecked = true;
            insertkey = true;
            Macro.StartRecord(MacroUIData.Count);
            REC.Visibility = Visibility.Visible;
            UIUpdate.Start();
        }

        /// <summary>
        /// The menu is attached only here, so a left click opens it.
        /// </summary>
        private void IEXPORT_Click(object sender, RoutedEventArgs e)
        {
            IEXPORT.ContextMenu = context;
            IEXPORT.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Detaching the menu before a right click stops WPF's default right-click opening of the
        /// context menu.
        /// </summary>
        private void IEXPORT_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            IEXPORT.ContextMenu = null;
        }

        /// <summary>
        /// Enter in a delay cell disables it, which pushes the typed value into the row; DelayCellEnable
        /// enables it again on its next tick.
        /// </summary>
        private void TextBox_KeyDown_1(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBoxTemp = sender as TextBox;
                TextBoxTemp.IsEnabled = false;
                DelayCellEnable.Start();
            }
        }

        /// <summary>
        /// Keeps delay text to digits in 0..65535: "12a3" becomes "123", "" becomes "1", "70000"
        /// becomes "65535". A digit string too long for Int32 throws and also becomes "1".
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox R = (TextBox)sender;
            try
            {
                R.Text = new System.Text.RegularExpressions.Regex("[^0-9]").Replace(R.Text, "");
                if (R.Text == "") R.Text = "1";
                if (Convert.ToInt32(R.Text) > 65535) R.Text = "65535";
            }
            catch (Exception)
            {
                R.Text = "1";
            }
            OK.IsEnabled = true;
        }

        /// <summary>
        /// The "ms" label is highlighted while Fixed delay mode is chosen and greyed when it is
        /// not.
        /// </summary>
        private void Fixed_Checked(object sender, RoutedEventArgs e)
        {
            ms.Foreground = new SolidColorBrush(Color.FromRgb(0, 174, 199));
        }

        private void Fixed_Unchecked(object sender, RoutedEventArgs e)
        {
            ms.Foreground = new SolidColorBrush(Color.FromRgb(128, 128, 128));
        }
        /// <summary>
        /// Moves the dragged row to just after the row it was dropped on. Rows are found by
        /// reference to the Data objects. Example: source 5 on target 2 removes index 5 and inserts
        /// at 3.
        /// </summary>
        private void ListViewItem_Drop(object sender, DragEventArgs e)
        {
            int targetindex = 0;
            int Executors = 0;
            for (int i = 0; MacroListView.Items.Count > i; i++)
            {
                if ((sender as ListViewItem).Content == MacroListView.Items[i])
                {
                    targetindex = i;
                    break;
                }
            }
            for (int i = 0; MacroListView.Items.Count > i; i++)
            {
                if ((Data)e.Data.GetData(typeof(Data)) == (Data)MacroListView.Items[i])
                {
                    Executors = i;
                    break;
                }
            }
            // Source before target inserts first, so the earlier index is still valid, then
            // removes. Example: source 1 on target 4 inserts at 5, removes 1, and the row ends at
            // 4, right after the former target now at 3. Equal indices change nothing.
            if (Executors > targetindex)
            {
                MacroUIData.RemoveAt(Executors);
                MacroUIData.Insert(targetindex + 1, (Data)e.Data.GetData(typeof(Data)));
            }
            else if (Executors < targetindex)
            {
                MacroUIData.Insert(targetindex + 1, (Data)e.Data.GetData(typeof(Data)));
                MacroUIData.RemoveAt(Executors);
            }
            for (int i = 0; MacroUIData.Count > i; i++)
            {
                MacroUIData[i].No = (i + 1).ToString();
            }
            MacroListView.Items.Refresh();
            OK.IsEnabled = true;
        }

        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// Starts a drag of the row's Data while the left button is held. A pointer between x 42
        /// and 145, or past x 494, does not start a drag.
        /// </summary>
        private void ListViewItem_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    Point Pointer = Mouse.GetPosition(sender as UIElement);
                    if ((Pointer.X > 42) && (Pointer.X < 145)) return;
                    if (Pointer.X > 494) return;
                    UIElement Kbuff = sender as UIElement;
                    // The row refuses drops onto itself during the drag. DoDragDrop blocks until
                    // the drop ends, so AllowDrop is restored afterwards.
                    Kbuff.AllowDrop = false;
                    for (int i = 0; MacroListView.Items.Count > i; i++)
                    {
                        if ((Data)(sender as ListViewItem).Content == (Data)MacroListView.Items[i])
                        {
                            ItemsCount = i;
                            break;
                        }
                    }
                    DragDrop.DoDragDrop(sender as ListViewItem, (sender as ListViewItem).Content, DragDropEffects.Copy);
                    Kbuff.AllowDrop = true;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Leaving the top strip stops the upward auto-scroll and clears its highlight.
        /// </summary>
        private void P3L_DragLeave(object sender, DragEventArgs e)
        {
            P3L.Fill = Brushes.Transparent;
            ScrollUp.Stop();
        }

        private void P3L_DragEnter(object sender, DragEventArgs e)
        {
            P3L.Fill = Brushes.Red;
            ScrollUp.Start();
        }

        /// <summary>
        /// A drop while the upward scroll is still running is ignored. Otherwise targetindex -1
        /// moves the row to index 0; every source index exceeds -1, so only the first branch runs.
        /// </summary>
        private void P3L_Drop(object sender, DragEventArgs e)
        {
            if (ScrollUp.IsEnabled) { P3L.Fill = Brushes.Transparent; ScrollUp.Stop(); return; }
            else
            {
                P3L.Fill = Brushes.Transparent;
                int targetindex = -1;
                int Executors = 0;
                for (int i = 0; MacroListView.Items.Count > i; i++)
                {
                    if ((Data)e.Data.GetData(typeof(Data)) == (Data)MacroListView.Items[i])
                    {
                        Executors = i;
                        break;
                    }
                }
                if (Executors > targetindex)
                {
                    MacroUIData.RemoveAt(Executors);
                    MacroUIData.Insert(targetindex + 1, (Data)e.Data.GetData(typeof(Data)));
                }
                else if (Executors < targetindex)
                {
                    MacroUIData.Insert(targetindex + 1, (Data)e.Data.GetData(typeof(Data)));
                    MacroUIData.RemoveAt(Executors);
                }
                for (int i = 0; MacroUIData.Count > i; i++)
                {
                    MacroUIData[i].No = (i + 1).ToString();
                }
                MacroListView.Items.Refresh();
                OK.IsEnabled = true;
            }
        }
        /// <summary>
        /// Scrolls the outer ScrollViewer by the wheel delta, so a positive Delta scrolls up.
        /// Marking the event handled stops the ListView from scrolling too.
        /// </summary>
        private void MacroListView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MacroListScrollViewer.ScrollToVerticalOffset(MacroListScrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
        /// <summary>
        /// Hovering the bottom strip starts the downward auto-scroll.
        /// </summary>
        private void P3D_DragEnter(object sender, DragEventArgs e)
        {
            P3D.Fill = Brushes.Red;
            ScrollDown.Start();
        }
        private void P3D_DragLeave(object sender, DragEventArgs e)
        {
            P3D.Fill = Brushes.Transparent;
            ScrollDown.Stop();
        }

        /// <summary>
        /// A drop while the downward scroll is still running is ignored. Otherwise the target is
        /// the last index, so the row moves to the end: with 5 rows, source 1 inserts at 5, is
        /// removed from 1, and ends at 4. Dropping the last row changes nothing.
        /// </summary>
        private void P3D_Drop(object sender, DragEventArgs e)
        {
            if (ScrollDown.IsEnabled) { P3D.Fill = Brushes.Transparent; ScrollDown.Stop(); return; }
            else
            {
                P3D.Fill = Brushes.Transparent;
                int targetindex = MacroListView.Items.Count - 1;
                int Executors = 0;
                for (int i = 0; MacroListView.Items.Count > i; i++)
                {
                    if ((Data)e.Data.GetData(typeof(Data)) == (Data)MacroListView.Items[i])
                    {
                        Executors = i;
                        break;
                    }
                }
                if (Executors > targetindex)
                {
                    MacroUIData.RemoveAt(Executors);
                    MacroUIData.Insert(targetindex + 1, (Data)e.Data.GetData(typeof(Data)));
                }
                else if (Executors < targetindex)
                {
                    MacroUIData.Insert(targetindex + 1, (Data)e.Data.GetData(typeof(Data)));
                    MacroUIData.RemoveAt(Executors);
                }
                for (int i = 0; MacroUIData.Count > i; i++)
                {
                    MacroUIData[i].No = (i + 1).ToString();
                }
                MacroListView.Items.Refresh();
                OK.IsEnabled = true;
            }
        }
        /// <summary>
        /// Encodes the rows exactly as Save does and asks loadmacrofile for the device form. When
        /// that exceeds 256 entries, it unchecks Record (ending recording through
        /// Record_Unchecked), removes the row just added (D), scrolls to the end and returns true.
        /// </summary>
        private bool checkMacroLength()
        {
            string[] Data = new string[MacroUIData.Count];
            for (int j = 0; Data.Length > j; j++)
            {
                string Action_buff = "";
                string Action_buff2 = "";
                if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][10]) Action_buff = "Left Click";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][11]) Action_buff = "Right Click";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][13]) Action_buff = "Scroll Click";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][20]) Action_buff = "Forward";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][21]) Action_buff = "Backward";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][22]) Action_buff = "Scroll Up";
                else if (MacroUIData[j].KeyOrDelay == HID.Language.LanguageArray[0][23]) Action_buff = "Scroll Down";
                else Action_buff = MacroUIData[j].KeyOrDelay;
                if (MacroUIData[j].DownOrUp == HID.Language.LanguageArray[0][186]) Action_buff2 = "Time Delay";
                else if (MacroUIData[j].DownOrUp == HID.Language.LanguageArray[0][187]) Action_buff2 = HID.Macro.KeyUp;
                else if (MacroUIData[j].DownOrUp == HID.Language.LanguageArray[0][188]) Action_buff2 = HID.Macro.KeyDown;
                Data[j] = Action_buff2 + "," + Action_buff + "," + MacroUIData[j].ms + "," + Action_buff2 + "," + MacroUIData[j].ScanCode + "," + MacroUIData[j].TextEnable;
            }
            if (HID.ElbeDex.loadmacrofile(Data, "singlekey").Length > 256)
            {
                Record.IsChecked = false;
                MacroUIData.Remove(D);
                MacroListView.Items.Refresh();
                MacroListView.ScrollIntoView(MacroListView.Items[MacroListView.Items.Count - 1]);
                return true;
            }
            else return false;
        }
        /// <summary>
        /// One macro step in the list; the GridView binds No, KeyOrDelay, ms and DownOrUp, and each
        /// row's delete button binds No as its Uid.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// English action token from recording or file; recorded delay rows use "".
            /// </summary>
            public string Action { get; set; }
            /// <summary>
            /// Key or mouse button label for key rows, or delay value as digits for delay rows.
            /// </summary>
            public string KeyOrDelay { get; set; }
            /// <summary>
            /// "ms" for delay rows, "" for recorded key rows.
            /// </summary>
            public string ms { get; set; }
            /// <summary>
            /// Display-language label for Key up, Key down or Time Delay (entries 187, 188, 186).
            /// </summary>
            public string DownOrUp { get; set; }
            /// <summary>
            /// 1-based position as text; DeleteCommand uses it as an index, so it must match the
            /// list order.
            /// </summary>
            public string No { get; set; }
            /// <summary>
            /// Scan code in decimal text; "0" for recorded delays, "" for inserted delays.
            /// </summary>
            public string ScanCode { get; set; }
            /// <summary>
            /// Enables editing of the KeyOrDelay cell; delay rows set it true.
            /// </summary>
            public bool TextEnable { get; set; }
        }
    }
}
