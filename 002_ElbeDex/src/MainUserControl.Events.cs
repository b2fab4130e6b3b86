/*
 * Handles user edits on every tab of the settings control: lighting, angle snap, sensitivity,
 * button assignment, resets, tab switching, polling rate, the profile edit menu, surface
 * calibration and the linked-application buttons. Most handlers pass a control's value to a
 * HID.ElbeDex setter, together with the shared Define.ProfileData buffers and
 * Define.NowProfile. They then reload the affected page and end with APPLYEN(true), which enables
 * APPLY only while those buffers differ from Define.ProfileOLDData. Lighting handlers share the
 * field LEDSetting and the swatch arrays UserColor and BasicColor. Modal dialogs run over Mask, which holds
 * a background image only while they are open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace ElbeDex
{
    public partial class MainUserControl : UserControl
    {
        #region LED Event

        /// <summary>
        /// Runs when the user picks an effect, and also when ALLLEDON_Checked toggles the
        /// selection. EffectLoad detaches it while it sets LightEffect itself, so loading a profile
        /// does not come back through here. It sends the chosen effect for the chosen zone with one
        /// colour taken from the swatches, then lets EffectLoad resync every lighting control from
        /// the stored settings.
        /// </summary>
        private void LightEffect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both combo boxes must have a selection because their item text is passed as the zone
            // and effect names; the intermediate -1 that ALLLEDON_Checked sets stops at this guard
            // and does nothing.
            if (LightZone.SelectedIndex > -1 && LightEffect.SelectedIndex > -1)
            {
                System.Windows.Media.SolidColorBrush SCB = null;
                // All eighteen swatches share the LEDColor group in the markup, so normally at
                // most one is checked. The basic swatches are scanned second, so a checked basic
                // swatch overrides a user one. The loops do not break, so the last checked swatch
                // in each array is the one kept.
                for (int a = 0; UserColor.Length > a; a++)
                {
                    if (UserColor[a].IsChecked == true)
                    {
                        // A user swatch that was never given a brush has a null Background; the
                        // cast then yields null rather than throwing, and the fallback below
                        // applies.
                        SCB = (SolidColorBrush)UserColor[a].Background;
                    }
                }
                for (int a = 0; BasicColor.Length > a; a++)
                {
                    if (BasicColor[a].IsChecked == true)
                    {
                        SCB = (SolidColorBrush)BasicColor[a].Background;
                    }
                }
                // With no checked swatch, or one without a brush, the colour falls back to 00 AE
                // C7, the same value as the first basic swatch B_1 in the markup.
                if (SCB == null)
                { SCB = new System.Windows.Media.SolidColorBrush(); SCB.Color = System.Windows.Media.Color.FromRgb(0x00, 0xAE, 0xC7); }

                if (LightZone.SelectedIndex > -1 && LightEffect.SelectedIndex > -1)
                {
                    // Zone and effect travel as the visible item text, not as indices, and the
                    // colour is packed as three bytes in R, G, B order.
                    HID.ElbeDex.SetLEDMode(
                        Define.HIDDEVICE,
                    ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                    ((ComboBoxItem)LightEffect.Items[LightEffect.SelectedIndex]).Content.ToString(),
                    Define.ProfileData,
                    Define.NowProfile,
                    new byte[] { SCB.Color.R, SCB.Color.G, SCB.Color.B }
                    );
                }

                // EffectLoad rereads LEDSetting and sets the effect index, swatches and sliders for this
                // zone. It also sets ALLLEDON to checked, which runs ALLLEDON_Checked from here if
                // the box was unchecked.
                EffectLoad(LightZone.SelectedIndex);
                // APPLYEN(true) compares every profile byte with the last written copy and enables
                // APPLY only if something differs, so an edit that returns to the written value
                // leaves APPLY off.
                APPLYEN(true);
            }
        }

        /// <summary>
        /// Sends the brightness for the selected zone and effect and updates the percentage label.
        /// LEDSetting is reloaded even when nothing is selected, so later handlers see current values.
        /// EffectLoad detaches this handler while it sets the slider, so its own assignments never
        /// reach here.
        /// </summary>
        private void BrightnessSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (LightZone.SelectedIndex > -1 && LightEffect.SelectedIndex > -1)
            {
                // The slider range in the markup is 0 to 255, so the byte cast keeps the whole
                // value; fractional positions are truncated, for example 127.8 becomes 127.
                HID.ElbeDex.SetLEDBrightness(
                        Define.HIDDEVICE,
                    ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                    ((ComboBoxItem)LightEffect.Items[LightEffect.SelectedIndex]).Content.ToString(),
                    (byte)BrightnessSlider.Value,
                    Define.ProfileData,
                    Define.NowProfile
                    );

                // Percentage of the slider maximum, truncated: a value of 128 with maximum 255
                // gives 128 * 100 / 255 = 50.2, shown as "  50%".
                BPER.Content = "  " +
                    ((int)(BrightnessSlider.Value * 100.0f / BrightnessSlider.Maximum)).ToString() + "%";
            }

            LEDSetting = HID.ElbeDex.GetLEDSetting(Define.ProfileData, Define.NowProfile);
            APPLYEN(true);
        }

        /// <summary>
        /// Same flow as the brightness handler, but the slider value is first forced to a whole
        /// number.
        /// </summary>
        private void SPEEDSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Assigning Value inside its own ValueChanged raises the event again when the number
            // changes. A drag to 12.6 sets 12; the nested call finds 12 already whole and sends
            // speed 12, and the outer call then sends 12 again.
            SPEEDSlider.Value = (int)SPEEDSlider.Value;
            if (LightZone.SelectedIndex > -1 && LightEffect.SelectedIndex > -1)
            {
                HID.ElbeDex.SetLEDSpeed(
                        Define.HIDDEVICE,
                    ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                    ((ComboBoxItem)LightEffect.Items[LightEffect.SelectedIndex]).Content.ToString(),
                    (byte)SPEEDSlider.Value,
                    Define.ProfileData,
                    Define.NowProfile
                    );
                // Speed percentage label, computed the same way: 64 of 255 gives 25%.
                SPER.Content = "  " +
                    ((int)(SPEEDSlider.Value * 100.0f / SPEEDSlider.Maximum)).ToString() + "%";
            }

            LEDSetting = HID.ElbeDex.GetLEDSetting(Define.ProfileData, Define.NowProfile);
            APPLYEN(true);
        }

        /// <summary>
        /// Turning the lights back on. If a snapshot was taken when this profile's lights were
        /// switched off, that raw LED block is sent back and the effect page is reloaded from it.
        /// Otherwise the current effect is sent again by making LightEffect's selection change. The
        /// caption becomes language entry 105, the entry EffectLoad also uses for the on state.
        /// </summary>
        private void ALLLEDON_Checked(object sender, RoutedEventArgs e)
        {
            ALLLEDON.Content = HID.Language.LanguageArray[0][105];
            // LEDRAWDATA holds one snapshot per profile, filled only by ALLLEDON_Unchecked, so it
            // is null for a profile whose lights were never switched off since this control was
            // created.
            if (LEDRAWDATA[Define.NowProfile] != null)
            {
                HID.ElbeDex.SetLEDRAWDATA(
                        Define.HIDDEVICE,
                        LEDRAWDATA[Define.NowProfile], Define.ProfileData, Define.NowProfile);
                LoadEffectGroupPage();
            }
            else
            {
                // Any exception raised while re-selecting, including one from the handlers the
                // re-selection triggers, is discarded.
                try
                {
                    // Setting the index to -1 and back forces SelectionChanged even though the
                    // effect is unchanged: the -1 pass is ignored by
                    // LightEffect_SelectionChanged's guard, and the second pass resends the
                    // effect. With no zone or no effect selected, selecting index 0 raises the
                    // same events instead.
                    if (LightZone.SelectedIndex != -1 && LightEffect.SelectedIndex != -1)
                    {
                        int TMP = LightEffect.SelectedIndex;
                        ((ComboBox)LightEffect).SelectedIndex = -1;
                        ((ComboBox)LightEffect).SelectedIndex = TMP;
                    }
                    else if (LightZone.SelectedIndex == -1) { LightZone.SelectedIndex = 0; LightEffect.SelectedIndex = 0; }
                    else if (LightEffect.SelectedIndex == -1) { LightEffect.SelectedIndex = 0; }
                }
                catch (Exception) { }
            }
            APPLYEN(true);
        }

        /// <summary>
        /// Before switching off, the profile's current raw LED data is saved so that
        /// ALLLEDON_Checked can put it back. Switching off is sent as zone entry 72 with effect
        /// entry 106 and no colour. These are the same strings LoadEffectGroupPage and EffectLoad
        /// compare LEDSetting[0] and LEDSetting[1] against when they choose zone 0 and the off state.
        /// </summary>
        private void ALLLEDON_Unchecked(object sender, RoutedEventArgs e)
        {
            LEDRAWDATA[Define.NowProfile] = HID.ElbeDex.GetLEDRAWDATA(Define.ProfileData, Define.NowProfile);

            // More, the panel holding the custom colour button and the swatches, is dimmed to 0.4
            // opacity but stays enabled.
            More.Opacity = 0.4;
            ALLLEDON.Content = HID.Language.LanguageArray[0][106];
            HID.ElbeDex.SetLEDMode(
                    Define.HIDDEVICE,
                    HID.Language.LanguageArray[0][72],
                    HID.Language.LanguageArray[0][106],
                    Define.ProfileData,
                    Define.NowProfile,
                    null
                    );
            APPLYEN(true);
        }

        #endregion

        #region Angel Snap Event

        /// <summary>
        /// Angle snap on and off share one setter that receives the box's current state; the two
        /// handlers differ only in caption. LoadAngelSnapPage detaches both while it sets the box
        /// from profile data, so only user clicks send a value.
        /// </summary>
        private void AngelSnap_Checked(object sender, RoutedEventArgs e)
        {
            ((CheckBox)sender).Content = HID.Language.LanguageArray[0][105];
            HID.ElbeDex.SetAngelSnap(
                    AngelSnap.IsChecked.Value,
                    Define.ProfileData, Define.NowProfile
                );
            APPLYEN(true);
        }

        private void AngelSnap_Unchecked(object sender, RoutedEventArgs e)
        {
            ((CheckBox)sender).Content = HID.Language.LanguageArray[0][106];
            HID.ElbeDex.SetAngelSnap(
                    AngelSnap.IsChecked.Value,
                    Define.ProfileData, Define.NowProfile
                );
            APPLYEN(true);
        }

        #endregion

        #region Sensitivity Event

        /// <summary>
        /// Switches a sensitivity level on: the level index is the digit in the check box name
        /// minus one, so DPI4CheckBox gives 3. DPI1CheckBox only changes its caption, so level 0 is
        /// never sent from here. LoadSensitivityPage toggles boxes to force this handler, so
        /// loading a profile also calls SetDPIONOFF for levels 1 to 5.
        /// </summary>
        private void DPILevelON(object sender, RoutedEventArgs e)
        {
            CheckBox OB = (CheckBox)sender;

            OB.Content = HID.Language.LanguageArray[0][105];
            if (OB.Name == "DPI1CheckBox")
            {
            }
            else if (OB.Name == "DPI2CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(1, true, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI3CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(2, true, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI4CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(3, true, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI5CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(4, true, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI6CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(5, true, Define.ProfileData, Define.NowProfile);
            }
            APPLYEN(true);
        }

        /// <summary>
        /// Mirror of DPILevelON that sends false, with the same name-to-index mapping and caption
        /// entry 106.
        /// </summary>
        private void DPILevelOFF(object sender, RoutedEventArgs e)
        {
            CheckBox OB = (CheckBox)sender;

            OB.Content = HID.Language.LanguageArray[0][106];
            if (OB.Name == "DPI1CheckBox")
            {
            }
            else if (OB.Name == "DPI2CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(1, false, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI3CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(2, false, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI4CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(3, false, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI5CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(4, false, Define.ProfileData, Define.NowProfile);
            }
            else if (OB.Name == "DPI6CheckBox")
            {
                HID.ElbeDex.SetDPIONOFF(5, false, Define.ProfileData, Define.NowProfile);
            }

            APPLYEN(true);
        }

        /// <summary>
        /// Stores a level's slider value and refreshes its label: DPI1Slider to DPI6Slider map to
        /// levels 0 to 5, and DPI1Con to DPI6Con are the labels passed to GetDPICon. These handlers
        /// are attached in the constructor and never detached, so LoadSensitivityPage and
        /// SelectDPIValue, which both set slider values, also run this.
        /// </summary>
        private void DPIValueUpdate(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider Sl = (Slider)sender;

            if (Sl.Name == "DPI1Slider")
            {
                // The slider value is cast to int before it goes to both calls, so the fraction
                // of a dragged position is dropped and levels above 255 keep their high byte.
                HID.ElbeDex.SetDPIValue(0, (int)Sl.Value, Define.ProfileData, Define.NowProfile);
                HID.ElbeDex.GetDPICon(DPI1Con, (int)Sl.Value);
            }
            else if (Sl.Name == "DPI2Slider")
            {
                HID.ElbeDex.SetDPIValue(1, (int)Sl.Value, Define.ProfileData, Define.NowProfile);
                HID.ElbeDex.GetDPICon(DPI2Con, (int)Sl.Value);
            }
            else if (Sl.Name == "DPI3Slider")
            {
                HID.ElbeDex.SetDPIValue(2, (int)Sl.Value, Define.ProfileData, Define.NowProfile);
                HID.ElbeDex.GetDPICon(DPI3Con, (int)Sl.Value);
            }
            else if (Sl.Name == "DPI4Slider")
            {
                HID.ElbeDex.SetDPIValue(3, (int)Sl.Value, Define.ProfileData, Define.NowProfile);
                HID.ElbeDex.GetDPICon(DPI4Con, (int)Sl.Value);
            }
            else if (Sl.Name == "DPI5Slider")
            {
                HID.ElbeDex.SetDPIValue(4, (int)Sl.Value, Define.ProfileData, Define.NowProfile);
                HID.ElbeDex.GetDPICon(DPI5Con, (int)Sl.Value);
            }
            else if (Sl.Name == "DPI6Slider")
            {
                HID.ElbeDex.SetDPIValue(5, (int)Sl.Value, Define.ProfileData, Define.NowProfile);
                HID.ElbeDex.GetDPICon(DPI6Con, (int)Sl.Value);
            }

            APPLYEN(true);
        }

        /// <summary>
        /// Preset buttons. Each radio name is D, then the row digit, then the preset label. The six
        /// blocks below map labels to slider positions: 400 to 8, 800 to 16, 3200 to 64, 7200 to
        /// 144, 12000 to 240 and 16000 to 320, the slider maximum in the markup. Setting Value
        /// raises DPIValueUpdate, which stores the level; if the slider already holds that value,
        /// no event fires and nothing is stored.
        /// </summary>
        private void SelectDPIValue(object sender, RoutedEventArgs e)
        {
            RadioButton RB = (RadioButton)sender;
            // Names are compared whole, so D1400 cannot be confused with D112000 or D116000, and
            // across all six blocks at most one assignment runs.
            if (RB.Name == "D1400") { DPI1Slider.Value = 0x08; }
            else if (RB.Name == "D2400") { DPI2Slider.Value = 0x08; }
            else if (RB.Name == "D3400") { DPI3Slider.Value = 0x08; }
            else if (RB.Name == "D4400") { DPI4Slider.Value = 0x08; }
            else if (RB.Name == "D5400") { DPI5Slider.Value = 0x08; }
            else if (RB.Name == "D6400") { DPI6Slider.Value = 0x08; }

            if (RB.Name == "D1800") { DPI1Slider.Value = 0x10; }
            else if (RB.Name == "D2800") { DPI2Slider.Value = 0x10; }
            else if (RB.Name == "D3800") { DPI3Slider.Value = 0x10; }
            else if (RB.Name == "D4800") { DPI4Slider.Value = 0x10; }
            else if (RB.Name == "D5800") { DPI5Slider.Value = 0x10; }
            else if (RB.Name == "D6800") { DPI6Slider.Value = 0x10; }

            if (RB.Name == "D13200") { DPI1Slider.Value = 0x40; }
            else if (RB.Name == "D23200") { DPI2Slider.Value = 0x40; }
            else if (RB.Name == "D33200") { DPI3Slider.Value = 0x40; }
            else if (RB.Name == "D43200") { DPI4Slider.Value = 0x40; }
            else if (RB.Name == "D53200") { DPI5Slider.Value = 0x40; }
            else if (RB.Name == "D63200") { DPI6Slider.Value = 0x40; }

            if (RB.Name == "D17200") { DPI1Slider.Value = 0x90; }
            else if (RB.Name == "D27200") { DPI2Slider.Value = 0x90; }
            else if (RB.Name == "D37200") { DPI3Slider.Value = 0x90; }
            else if (RB.Name == "D47200") { DPI4Slider.Value = 0x90; }
            else if (RB.Name == "D57200") { DPI5Slider.Value = 0x90; }
            else if (RB.Name == "D67200") { DPI6Slider.Value = 0x90; }

            if (RB.Name == "D112000") { DPI1Slider.Value = 0xF0; }
            else if (RB.Name == "D212000") { DPI2Slider.Value = 0xF0; }
            else if (RB.Name == "D312000") { DPI3Slider.Value = 0xF0; }
            else if (RB.Name == "D412000") { DPI4Slider.Value = 0xF0; }
            else if (RB.Name == "D512000") { DPI5Slider.Value = 0xF0; }
            else if (RB.Name == "D612000") { DPI6Slider.Value = 0xF0; }

            if (RB.Name == "D116000") { DPI1Slider.Value = 0x140; }
            else if (RB.Name == "D216000") { DPI2Slider.Value = 0x140; }
            else if (RB.Name == "D316000") { DPI3Slider.Value = 0x140; }
            else if (RB.Name == "D416000") { DPI4Slider.Value = 0x140; }
            else if (RB.Name == "D516000") { DPI5Slider.Value = 0x140; }
            else if (RB.Name == "D616000") { DPI6Slider.Value = 0x140; }

            APPLYEN(true);
        }

        #endregion

        #region Button Event

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            if (btn.Name == "B1") { }
            else if (btn.Name == "B2") { }
            else if (btn.Name == "B3") { }
            else if (btn.Name == "B4") { }
            else if (btn.Name == "B5") { }
            else if (btn.Name == "B6") { }
            else if (btn.Name == "B7") { }
            else if (btn.Name == "B8") { }
        }

        /// <summary>
        /// Returns the button's leader line and point to the idle look: a grey 3C3C3C stroke with a
        /// 00DFFF point. Button_MouseLeftButtonUp sets the same state, so leaving a button while
        /// pressed also clears the pressed highlight.
        /// </summary>
        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            if (btn.Name == "B1")
            {
                B1Line.Stroke = C3C3C3C;
                B1Point.Stroke = C3C3C3C;
                B1Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B2")
            {
                B2Line.Stroke = C3C3C3C;
                B2Point.Stroke = C3C3C3C;
                B2Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B3")
            {
                B3Line.Stroke = C3C3C3C;
                B3Point.Stroke = C3C3C3C;
                B3Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B4")
            {
                B4Line.Stroke = C3C3C3C;
                B4Point.Stroke = C3C3C3C;
                B4Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B5")
            {
                B5Line.Stroke = C3C3C3C;
                B5Point.Stroke = C3C3C3C;
                B5Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B6")
            {
                B6Line.Stroke = C3C3C3C;
                B6Point.Stroke = C3C3C3C;
                B6Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B7")
            {
                B7Line.Stroke = C3C3C3C;
                B7Point.Stroke = C3C3C3C;
                B7Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B8")
            {
                B8Line.Stroke = C3C3C3C;
                B8Point.Stroke = C3C3C3C;
                B8Point.Fill = C00DFFF;
            }
        }

        /// <summary>
        /// Opens the assignment dialog for the clicked button with the current ButtonData. While it
        /// is open, ButtonPage is non-null and GetHIDRawData forwards reports whose first byte is
        /// 0x00 or 0x01 to it. After an accepted dialog, the button labels are reloaded and APPLY
        /// is updated.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button Bu = ((Button)sender);
            // Mask gets its image before the modal ShowDialog call and loses it right after, since
            // ShowDialog blocks until the dialog closes.
            SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png"));
            ButtonPage = new ButtonAssignment(Bu.Name, ButtonData);
            ButtonPage.Owner = Application.Current.MainWindow;
            ButtonPage.ShowDialog();
            Mask.Background = null;

            // Only a DialogResult of true counts as accepted; a null or false result skips the
            // reload.
            if (ButtonPage != null)
                if (ButtonPage.DialogResult.HasValue)
                    if (ButtonPage.DialogResult.Value)
                    {
                        Bu.Content.ToString();
                        LoadButtonPage();

                        // When ButtonFunction equals language entry 67, the six APPLY buttons and
                        // the host callback WS are enabled without the byte comparison APPLYEN
                        // performs; any other function goes through APPLYEN(true).
                        if (Define.ButtonFunction == HID.Language.LanguageArray[0][67])
                        {
                            APPLY1.IsEnabled = true;
                            APPLY2.IsEnabled = true;
                            APPLY3.IsEnabled = true;
                            APPLY4.IsEnabled = true;
                            APPLY5.IsEnabled = true;
                            APPLY6.IsEnabled = true;
                            WS.Invoke(true);
                        }
                        else
                            APPLYEN(true);
                    }
            // Cleared so that GetHIDRawData stops forwarding button reports once the dialog is
            // gone.
            ButtonPage = null;
        }

        /// <summary>
        /// Preview mouse-down highlights the pressed button's leader line in 00AEC7 with a white
        /// point; the branches cover B1 to B6. The matching up and leave handlers restore the idle
        /// colours.
        /// </summary>
        private void Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Button btn = (Button)sender;
            if (btn.Name == "B1")
            {
                B1Line.Stroke = C00AEC7;
                B1Point.Stroke = C00AEC7;
                B1Point.Fill = CFFFFFF;
            }
            else if (btn.Name == "B2")
            {
                B2Line.Stroke = C00AEC7;
                B2Point.Stroke = C00AEC7;
                B2Point.Fill = CFFFFFF;
            }
            else if (btn.Name == "B3")
            {
                B3Line.Stroke = C00AEC7;
                B3Point.Stroke = C00AEC7;
                B3Point.Fill = CFFFFFF;
            }
            else if (btn.Name == "B4")
            {
                B4Line.Stroke = C00AEC7;
                B4Point.Stroke = C00AEC7;
                B4Point.Fill = CFFFFFF;
            }
            else if (btn.Name == "B5")
            {
                B5Line.Stroke = C00AEC7;
                B5Point.Stroke = C00AEC7;
                B5Point.Fill = CFFFFFF;
            }
            else if (btn.Name == "B6")
            {
                B6Line.Stroke = C00AEC7;
                B6Point.Stroke = C00AEC7;
                B6Point.Fill = CFFFFFF;
            }
        }

        /// <summary>
        /// Preview mouse-up restores the idle colours for any of B1 to B8, exactly as
        /// Button_MouseLeave does.
        /// </summary>
        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Button btn = (Button)sender;
            if (btn.Name == "B1")
            {
                B1Line.Stroke = C3C3C3C;
                B1Point.Stroke = C3C3C3C;
                B1Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B2")
            {
                B2Line.Stroke = C3C3C3C;
                B2Point.Stroke = C3C3C3C;
                B2Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B3")
            {
                B3Line.Stroke = C3C3C3C;
                B3Point.Stroke = C3C3C3C;
                B3Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B4")
            {
                B4Line.Stroke = C3C3C3C;
                B4Point.Stroke = C3C3C3C;
                B4Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B5")
            {
                B5Line.Stroke = C3C3C3C;
                B5Point.Stroke = C3C3C3C;
                B5Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B6")
            {
                B6Line.Stroke = C3C3C3C;
                B6Point.Stroke = C3C3C3C;
                B6Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B7")
            {
                B7Line.Stroke = C3C3C3C;
                B7Point.Stroke = C3C3C3C;
                B7Point.Fill = C00DFFF;
            }
            else if (btn.Name == "B8")
            {
                B8Line.Stroke = C3C3C3C;
                B8Point.Stroke = C3C3C3C;
                B8Point.Fill = C00DFFF;
            }
        }
        #endregion

        #region Reset Button Event
        /// <summary>
        /// Restores the lighting section of the current profile from Define.ProfileDefaultData
        /// through ResetLED, the only reset call that also takes the device path. It then reloads
        /// the effect page so the controls show the restored values. The reset and reload pair runs
        /// twice in a row.
        /// </summary>
        private void ResetLED_Click(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.ResetLED(
                    Define.HIDDEVICE,
                    Define.ProfileDefaultData,
                    Define.ProfileData,
                    Define.NowProfile);
            LoadEffectGroupPage();

            HID.ElbeDex.ResetLED(
                    Define.HIDDEVICE,
                    Define.ProfileDefaultData,
                    Define.ProfileData,
                    Define.NowProfile);
            LoadEffectGroupPage();

            APPLYEN(true);
        }

        /// <summary>
        /// The remaining reset handlers follow one pattern: copy this tab's section from
        /// Define.ProfileDefaultData into the current profile through the matching Reset call,
        /// reload the tab's controls from the profile data, then recompute APPLY.
        /// </summary>
        private void ResetButton(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.ResetButton(
                Define.ProfileDefaultData,
                Define.ProfileData,
                Define.NowProfile);
            LoadButtonPage();
            APPLYEN(true);
        }

        /// <summary>
        /// Reloading the sensitivity page sets the sliders and toggles the check boxes. This runs
        /// DPIValueUpdate and DPILevelON or DPILevelOFF, which send the reset values back through
        /// their setters.
        /// </summary>
        private void ResetSensitivity(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.ResetDPI(
                Define.ProfileDefaultData,
                Define.ProfileData,
                Define.NowProfile);
            LoadSensitivityPage();
            APPLYEN(true);
        }

        private void ResetPollingRate(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.ResetPolling(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile);
            LoadPollingRatePage();
            APPLYEN(true);
        }

        /// <summary>
        /// LoadAngelSnapPage detaches the angle snap handlers while it sets the box, so the reset
        /// value is not sent a second time.
        /// </summary>
        private void ResetAngleSnap(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.ResetAngelSnap(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile);
            LoadAngelSnapPage();
            APPLYEN(true);
        }

        /// <summary>
        /// Loading the calibration page may check CalAuto or CalPres. When a radio's state changes,
        /// this runs CalbrationAuto or PresetSurface through their Checked handlers in the markup.
        /// </summary>
        private void ResetCalbration(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.ResetCalbration(Define.ProfileDefaultData, Define.ProfileData, Define.NowProfile);
            LoadCalbrationPage();
            APPLYEN(true);
        }

        #endregion

        #region TAB RadioButton
        /// <summary>
        /// Tab switcher for the six radios BTab to CTab. Every group is hidden first, then the one
        /// named by the sender is shown, so an unknown name leaves all six hidden. Hidden keeps
        /// each group's layout space, unlike Collapsed. StopAllThreading and first-show setup check
        /// BTab, which runs this.
        /// </summary>
        private void TabRadio(object sender, RoutedEventArgs e)
        {
            RadioButton BTab = (RadioButton)sender;
            ButtonAssGroup.Visibility = Visibility.Hidden;
            EffectGroup.Visibility = Visibility.Hidden;
            SenGroup.Visibility = Visibility.Hidden;
            PollGroup.Visibility = Visibility.Hidden;
            AngleGroup.Visibility = Visibility.Hidden;
            CalGroup.Visibility = Visibility.Hidden;

            if (BTab.Name == "BTab")
                ButtonAssGroup.Visibility = Visibility.Visible;
            else if (BTab.Name == "ETab")
                EffectGroup.Visibility = Visibility.Visible;
            else if (BTab.Name == "STab")
                SenGroup.Visibility = Visibility.Visible;
            else if (BTab.Name == "PTab")
                PollGroup.Visibility = Visibility.Visible;
            else if (BTab.Name == "ATab")
                AngleGroup.Visibility = Visibility.Visible;
            else if (BTab.Name == "CTab")
                CalGroup.Visibility = Visibility.Visible;
        }
        #endregion

        #region Color Button Event

        /// <summary>
        /// Zone change. Every effect item is collapsed first, then the effects valid for the zone
        /// are shown again. Zones 0 and 3 allow all eight; zones 1 and 2 allow items 0, 1, 2, 6 and
        /// 7, the same five that EffectLoad maps for those zones. LoadEffectGroupPage detaches this
        /// handler while it sets the zone, so its own assignment does not arrive here.
        /// </summary>
        private void LightZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int a = 0; LightEffect.Items.Count > a; a++)
            {
                ((ComboBoxItem)LightEffect.Items[a]).Visibility = Visibility.Collapsed;
            }
            switch (LightZone.SelectedIndex)
            {
                case 0:
                    for (int a = 0; LightEffect.Items.Count > a; a++)
                    {
                        ((ComboBoxItem)LightEffect.Items[a]).Visibility = Visibility.Visible;
                    }
                    break;
                case 1:
                case 2:
                    ((ComboBoxItem)LightEffect.Items[0]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)LightEffect.Items[1]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)LightEffect.Items[2]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)LightEffect.Items[6]).Visibility = Visibility.Visible;
                    ((ComboBoxItem)LightEffect.Items[7]).Visibility = Visibility.Visible;
                    break;
                case 3:
                    for (int a = 0; LightEffect.Items.Count > a; a++)
                    {
                        ((ComboBoxItem)LightEffect.Items[a]).Visibility = Visibility.Visible;
                    }
                    break;
                // No zone selected (index -1): return after collapsing every effect item, without
                // loading or sending anything.
                default:
                    return;
            }
            // EffectLoad sets LightEffect, the swatches and both sliders from LEDSetting for the new zone
            // before the zone 0 branch below resends them.
            EffectLoad(LightZone.SelectedIndex);
            System.Windows.Media.SolidColorBrush SCB = new System.Windows.Media.SolidColorBrush();
            for (int a = 0; UserColor.Length > a; a++)
            {
                if (UserColor[a].IsChecked == true)
                {
                    SolidColorBrush COLOR = (SolidColorBrush)UserColor[a].Background;
                }
            }
            for (int a = 0; BasicColor.Length > a; a++)
            {
                if (BasicColor[a].IsChecked == true)
                {
                    SolidColorBrush COLOR = (SolidColorBrush)BasicColor[a].Background;
                }
            }

            if (LightZone.SelectedIndex > -1 && LightEffect.SelectedIndex > -1)
            {
                #region Zone 01
                // Only zone 0 is resent here; zones 1 to 3 end after EffectLoad and the LEDSetting refresh
                // below. The effect name sent is the stored LEDSetting[1], not the combo text.
                if (LightZone.SelectedIndex == 0)
                {
                    // A blank colour slot is filled with 0, 174 and 199, which are 00 AE C7 in
                    // decimal, so Convert.ToByte below has a number to parse.
                    if (LEDSetting[13] == "") { LEDSetting[13] = "0"; LEDSetting[14] = "174"; LEDSetting[15] = "199"; }                 //Effect: BasicMode Fixed Color (R, G, B)
                    if (LEDSetting[16] == "") { LEDSetting[16] = "0"; LEDSetting[17] = "174"; LEDSetting[18] = "199"; }                 //Effect: Breathing Effect Color (R, G, B)

                    // Index 0 sends only the stored fixed colour LEDSetting[13..15]. Index 1 sends the
                    // breathing colour LEDSetting[16..18] plus brightness LEDSetting[2] and speed LEDSetting[3]. Any other
                    // index sends the fixed colour slots with brightness and speed.
                    if (LightEffect.SelectedIndex == 0)
                    {

                        HID.ElbeDex.SetLEDMode(
                            Define.HIDDEVICE,
                            ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                            LEDSetting[1],
                            Define.ProfileData,
                            Define.NowProfile,
                            new byte[] { Convert.ToByte(LEDSetting[13]), Convert.ToByte(LEDSetting[14]), Convert.ToByte(LEDSetting[15]) }
                            );
                    }
                    else if (LightEffect.SelectedIndex == 1)
                    {
                        HID.ElbeDex.SetLEDMode(
                            Define.HIDDEVICE,
                            ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                            LEDSetting[1],
                            Define.ProfileData,
                            Define.NowProfile,
                            new byte[] { Convert.ToByte(LEDSetting[16]), Convert.ToByte(LEDSetting[17]), Convert.ToByte(LEDSetting[18]) }
                            );
                        HID.ElbeDex.SetLEDBrightness(
                            Define.HIDDEVICE,
                            ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                            LEDSetting[1],
                            Convert.ToByte(LEDSetting[2]),
                            Define.ProfileData,
                            Define.NowProfile);
                        // The labels use the slider positions, not LEDSetting[2] and LEDSetting[3]; EffectLoad has
                        // already set the sliders from those values.
                        BPER.Content = "  " +
                            ((int)(BrightnessSlider.Value * 100.0f / BrightnessSlider.Maximum)).ToString() + "%";
                        HID.ElbeDex.SetLEDSpeed(
                            Define.HIDDEVICE,
                            ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                            LEDSetting[1],
                            Convert.ToByte(LEDSetting[3]),
                            Define.ProfileData,
                            Define.NowProfile);
                        SPER.Content = "  " +
                            ((int)(SPEEDSlider.Value * 100.0f / SPEEDSlider.Maximum)).ToString() + "%";
                    }
                    else
                    {
                        HID.ElbeDex.SetLEDMode(
                            Define.HIDDEVICE,
                            ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                            LEDSetting[1],
                            Define.ProfileData,
                            Define.NowProfile,
                            new byte[] { Convert.ToByte(LEDSetting[13]), Convert.ToByte(LEDSetting[14]), Convert.ToByte(LEDSetting[15]) });
                        HID.ElbeDex.SetLEDBrightness(
                            Define.HIDDEVICE,
                            ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                            LEDSetting[1],
                            Convert.ToByte(LEDSetting[2]),
                            Define.ProfileData,
                            Define.NowProfile);
                        BPER.Content = "  " +
                            ((int)(BrightnessSlider.Value * 100.0f / BrightnessSlider.Maximum)).ToString() + "%";
                        HID.ElbeDex.SetLEDSpeed(
                            Define.HIDDEVICE,
                            ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                            LEDSetting[1],
                            Convert.ToByte(LEDSetting[3]),
                            Define.ProfileData,
                            Define.NowProfile);
                        SPER.Content = "  " +
                            ((int)(SPEEDSlider.Value * 100.0f / SPEEDSlider.Maximum)).ToString() + "%";
                    }
                }
                #endregion
            }
            // LEDSetting is reread so that it reflects the values just sent.
            LEDSetting = HID.ElbeDex.GetLEDSetting(Define.ProfileData, Define.NowProfile);

            APPLYEN(true);
        }

        /// <summary>
        /// Swatch click: sends the swatch's RGB as the colour of the selected zone and effect. Both
        /// combo boxes need a selection, because Items[-1] throws. The swatch must carry a
        /// SolidColorBrush, since its Color is read directly.
        /// </summary>
        private void UpdateColor(object sender, RoutedEventArgs e)
        {
            RadioButton RB = (RadioButton)sender;
            System.Windows.Media.SolidColorBrush SCB = new System.Windows.Media.SolidColorBrush();
            SCB = (SolidColorBrush)RB.Background;

            HID.ElbeDex.SetLEDColor(
                        Define.HIDDEVICE,
                        ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                        ((ComboBoxItem)LightEffect.Items[LightEffect.SelectedIndex]).Content.ToString(),
                        Define.ProfileData,
                        Define.NowProfile,
                        new byte[] { SCB.Color.R, SCB.Color.G, SCB.Color.B }
                        );
            // Brightness is locked only for the fixed-colour effect (language entry 78) in exactly
            // 00 AE C7, as with B_1; any other colour or effect unlocks it. EffectLoad applies the
            // same rule when a profile loads.
            if (((ComboBoxItem)LightEffect.Items[LightEffect.SelectedIndex]).Content.ToString() == HID.Language.LanguageArray[0][78])
            {
                if (SCB.Color.R == 0x00 && SCB.Color.G == 0xAE && SCB.Color.B == 0xC7)
                { BrightnessSlider.IsEnabled = false; }
                else { BrightnessSlider.IsEnabled = true; }
            }
            else { BrightnessSlider.IsEnabled = true; }
            // LEDSetting is reread so that ProcessLEDDemoeReport compares against the colour just chosen.
            LEDSetting = HID.ElbeDex.GetLEDSetting(Define.ProfileData, Define.NowProfile);
            APPLYEN(true);
        }

        /// <summary>
        /// Custom colour dialog. It picks a start colour and a target slot among the nine user
        /// swatches, then shows ColorSelect. On OK it either overwrites that slot or pushes the new
        /// colour in at the end. It then saves the user swatches with Functions.WriteUserColor and
        /// sends the colour for the selected zone and effect.
        /// </summary>
        private void MoreColorDialog(object sender, RoutedEventArgs e)
        {
            // COLOR starts as a fresh brush, so with no swatch checked the dialog starts from that
            // brush's default colour. It becomes null only if a checked swatch has no brush.
            SolidColorBrush COLOR = new SolidColorBrush();
            bool r = false; int n = 0;
            for (int a = 0; BasicColor.Length > a; a++)
            {
                if (BasicColor[a].IsChecked.Value)
                {
                    COLOR = (SolidColorBrush)BasicColor[a].Background;
                    break;
                }
            }

            // The target slot is the first user swatch that is checked or disabled; r records that
            // one was found, and n holds its index. Without one, r stays false and the new colour
            // is appended instead.
            for (int a = 0; UserColor.Length > a; a++)
            {
                if (UserColor[a].IsChecked.Value || UserColor[a].IsEnabled == false)
                {
                    r = true; n = a;
                    if (COLOR == null)
                    { break; }
                    else
                    { COLOR = (SolidColorBrush)UserColor[a].Background; break; }
                }
            }

            SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png"));
            ColorSelect CP;
            // A null COLOR makes the dialog start at 00 AE C7.
            if (COLOR == null)
                CP = new ColorSelect(0, 0xAE, 0xC7);
            else
                CP = new ColorSelect(COLOR.Color.R, COLOR.Color.G, COLOR.Color.B);
            CP.Owner = Application.Current.MainWindow;
            CP.ShowDialog();
            Mask.Background = null;
            if (CP == null) { return; }
            if (CP.DialogResult.HasValue == false) { return; }
            if (CP.DialogResult.Value)
            {
                // Slot case: the new brush replaces slot n and the slot is enabled, but its check
                // state is left as it is.
                if (r)
                {
                    UserColor[n].Background = new SolidColorBrush(Color.FromRgb(CP.Red, CP.Green, CP.Blue));
                    UserColor[n].IsEnabled = true;
                }
                else
                {
                    // Append case: every user brush moves one slot left, dropping slot 0, and the
                    // new colour goes into the last slot, which is checked. With nine slots, S_2's
                    // brush ends in S_1, S_9's ends in S_8, and the new colour lands in S_9.
                    for (int b = 1; UserColor.Length > b; b++)
                    {
                        UserColor[b - 1].Background = UserColor[b].Background;
                    }
                    UserColor[UserColor.Length - 1].Background = new SolidColorBrush(Color.FromRgb(CP.Red, CP.Green, CP.Blue));
                    UserColor[UserColor.Length - 1].IsChecked = true;
                }

                Functions.WriteUserColor(UserColor);

                // Requires a zone and an effect to be selected, as in UpdateColor.
                HID.ElbeDex.SetLEDColor(
                    Define.HIDDEVICE,
                    ((ComboBoxItem)LightZone.Items[LightZone.SelectedIndex]).Content.ToString(),
                    ((ComboBoxItem)LightEffect.Items[LightEffect.SelectedIndex]).Content.ToString(),
                    Define.ProfileData,
                    Define.NowProfile,
                    new byte[] { CP.Red, CP.Green, CP.Blue });
            }
            APPLYEN(true);
        }

        #endregion

        #region Sensitivity Color

        /// <summary>
        /// Colour dialog for a sensitivity level's swatch, D1Color to D6Color. The swatch must hold
        /// a SolidColorBrush; with any other brush the as cast gives null, and reading COLOR.Color
        /// throws. On OK the swatch is repainted, and its name, not an index, is passed to
        /// SetDPIColor with the new RGB.
        /// </summary>
        private void SenColorDialog(object sender, RoutedEventArgs e)
        {
            RadioButton RB = (RadioButton)sender;

            SolidColorBrush COLOR = RB.Background as SolidColorBrush;
            SenColorSelect CP = new SenColorSelect(COLOR.Color.R, COLOR.Color.G, COLOR.Color.B);
            SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png"));
            CP.Owner = Application.Current.MainWindow;
            CP.ShowDialog();
            Mask.Background = null;
            if (CP != null)
            {
                if (CP.DialogResult.HasValue == false) { return; }
                if (CP.DialogResult.Value)
                {
                    RB.Background = new SolidColorBrush(Color.FromRgb(CP.Red, CP.Green, CP.Blue));
                    HID.ElbeDex.SetDPIColor(RB.Name, Define.ProfileData, Define.NowProfile, new byte[] { CP.Red, CP.Green, CP.Blue });
                }
            }
            CP = null;
            APPLYEN(true);
        }
        #endregion

        #region Polling Rate Event
        /// <summary>
        /// The radio's name picks the mouse image shown in PMouse and is itself the value handed to
        /// SetPollingRate, so renaming a radio changes what the setter receives. The handler is
        /// bound to Checked in the markup, so checking a radio from code also runs it.
        /// </summary>
        private void PollingRate(object sender, RoutedEventArgs e)
        {
            RadioButton RB = (RadioButton)sender;
            if (RB.Name == "Hz125") { SetBackground.BackGround(PMouse, new Uri("pack://application:,,,/ElbeDex;component/Resources/Hz125.png")); }
            else if (RB.Name == "Hz250") { SetBackground.BackGround(PMouse, new Uri("pack://application:,,,/ElbeDex;component/Resources/Hz250.png")); }
            else if (RB.Name == "Hz500") { SetBackground.BackGround(PMouse, new Uri("pack://application:,,,/ElbeDex;component/Resources/Hz500.png")); }
            else if (RB.Name == "Hz1000") { SetBackground.BackGround(PMouse, new Uri("pack://application:,,,/ElbeDex;component/Resources/Hz1000.png")); }

            HID.ElbeDex.SetPollingRate(RB.Name, Define.ProfileData, Define.NowProfile);
            APPLYEN(true);
        }
        #endregion

        #region Profile Edit Event
        /// <summary>
        /// A left click opens the rename/delete menu that SetProfileEditContextMenu attached to
        /// PEdit in the constructor.
        /// </summary>
        private void PEdit_Click(object sender, RoutedEventArgs e)
        {
            PEdit.ContextMenu.IsOpen = true;
        }
        #endregion

        #region Surface Calibration

        /// <summary>
        /// Auto calibration: when the stored mode byte is above 2, it is replaced with 1, so 0xFF
        /// becomes 1. A stored 0, 1 or 2, the values LoadCalbrationPage handles, is left unchanged
        /// here. LoadCalbrationPage checking CalAuto also runs this.
        /// </summary>
        private void CalbrationAuto(object sender, RoutedEventArgs e)
        {
            if (HID.ElbeDex.GetCalbration(Define.ProfileData, Define.NowProfile)[0] > 2)
            {
                HID.ElbeDex.SetCalMan(1, Define.ProfileData, Define.NowProfile);
            }

            APPLYEN(true);
        }

        /// <summary>
        /// Shows the CalbrationAuto window modally over the mask. Its result is not read, and APPLY
        /// is recomputed afterwards from the profile buffers.
        /// </summary>
        private void LiftOffDistance(object sender, RoutedEventArgs e)
        {
            SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png"));
            new CalbrationAuto()
            {
                Owner = Application.Current.MainWindow
            }.ShowDialog();
            Mask.Background = null;
            APPLYEN(true);
        }

        /// <summary>
        /// Preset surface. Resetting SurfaceList to -1 first makes the following assignment raise
        /// SelectionChanged even when the target index is already selected. Each -1 step also
        /// reaches SurfaceList_SelectionChanged, which sends 255 before the real preset is sent. A
        /// mode byte of 255 selects preset 0.
        /// </summary>
        private void PresetSurface(object sender, RoutedEventArgs e)
        {
            byte[] RET = HID.ElbeDex.GetCalbration(Define.ProfileData, Define.NowProfile);
            if (RET[0] == 255) { SurfaceList.SelectedIndex = -1; SurfaceList.SelectedIndex = 0; }
            else
            {
                SurfaceList.SelectedIndex = -1;

                if (RET[1] > SurfaceList.Items.Count - 1)
                    SurfaceList.SelectedIndex = 0;
                else
                    SurfaceList.SelectedIndex = RET[1];
            }
            APPLYEN(true);
        }

        /// <summary>
        /// Sends the selected index as the preset; an index of -1 becomes 255 through the unchecked
        /// byte cast. This also runs when LoadCalbrationPage or PresetSurface set the index.
        /// </summary>
        private void SurfaceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HID.ElbeDex.SetCalPreset((byte)SurfaceList.SelectedIndex, Define.ProfileData, Define.NowProfile);
            APPLYEN(true);
        }

        /// <summary>
        /// Manual calibration passes the string "Manual" to SetCalMan, whereas CalbrationAuto and
        /// LoadCalbrationPage pass a number.
        /// </summary>
        private void CalbrationManual(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.SetCalMan("Manual", Define.ProfileData, Define.NowProfile);
            APPLYEN(true);
        }

        /// <summary>
        /// Calibration recording: the device is switched to calibration mode, then the manual
        /// calibration window opens modally. CalbrationPage is the reference GetHIDRawData uses to
        /// forward 0x03/0xAB reports, so those reports reach the window while it is open.
        /// </summary>
        private void Calbration(object sender, RoutedEventArgs e)
        {
            HID.ElbeDex.EnterCalibrationMode(Define.HIDDEVICE, Define.HIDDEVICE);
            SetBackground.BackGround(Mask, new Uri("pack://application:,,,/ElbeDex;component/Resources/MaskBG.png"));
            this.CalbrationPage = new CalbrationManual();
            this.CalbrationPage.Owner = Application.Current.MainWindow;
            this.CalbrationPage.ShowDialog();
            Mask.Background = null;

            APPLYEN(true);
        }
        #endregion Surface Calibration

        #region Application Button Add Event
        /// <summary>
        /// Linked-application slot button. A click in the top-right corner of the 34-by-34 button
        /// (x above 26, y at most 7) removes the slot's program and closes the gap. A click
        /// anywhere else opens a file picker and links the chosen program to this slot of the
        /// current profile. Slot numbers 1 to 5 come from the button name and match the slot
        /// argument of GetAPP and writeLinkProgramRegister.
        /// </summary>
        private void AppAddRun(object sender, RoutedEventArgs e)
        {
            Button BU = sender as Button;
            // The position is relative to the button's own top-left corner.
            Point LP = Mouse.GetPosition(BU);
            int a = 0;
            if (BU.Name == "AppIAdd") a = 1;
            else if (BU.Name == "AppIIAdd") a = 2;
            else if (BU.Name == "AppIIIAdd") a = 3;
            else if (BU.Name == "AppIVAdd") a = 4;
            else if (BU.Name == "AppVAdd") a = 5;

            if (LP.X > 26.0F && LP.Y <= 7.0F)
            {
                // Data[profile][slot] is rebuilt from GetAPP for all five profiles, though only
                // the current profile's row is changed and written below.
                string[][][] Data = new string[5][][];
                for (int b = 0; Data.Length > b; b++)
                {
                    Data[b] = new string[5][];
                }
                // Data[0].Length is 5, so the byte counter b runs over profiles 0 to 4.
                for (byte b = 0; Data[0].Length > b; b++)
                {
                    Data[b][0] = HID.ElbeDex.GetAPP(b, 1);
                    Data[b][1] = HID.ElbeDex.GetAPP(b, 2);
                    Data[b][2] = HID.ElbeDex.GetAPP(b, 3);
                    Data[b][3] = HID.ElbeDex.GetAPP(b, 4);
                    Data[b][4] = HID.ElbeDex.GetAPP(b, 5);
                }

                // Shift the slots after the removed one left by one within the current profile.
                // Removing slot 2 from A, B, C, D, E copies C, D and E into slots 2 to 4, leaving
                // A, C, D, E, E in the row. Slot 5 is then written empty, giving A, C, D, E and an
                // empty slot. Removing slot 5 needs no shift.
                switch (a)
                {
                    case 1:
                        {
                            for (int b = 0; 4 > b; b++)
                            {
                                Data[Define.NowProfile][b] = Data[Define.NowProfile][b + 1];
                            }
                            break;
                        }
                    case 2:
                        {
                            for (int b = 1; 4 > b; b++)
                            {
                                Data[Define.NowProfile][b] = Data[Define.NowProfile][b + 1];
                            }
                            break;
                        }
                    case 3:
                        {
                            for (int b = 2; 4 > b; b++)
                            {
                                Data[Define.NowProfile][b] = Data[Define.NowProfile][b + 1];
                            }
                            break;
                        }
                    case 4:
                        {
                            for (int b = 3; 4 > b; b++)
                            {
                                Data[Define.NowProfile][b] = Data[Define.NowProfile][b + 1];
                            }
                            break;
                        }
                    case 5:
                        {
                            break;
                        }
                }
                HID.ElbeDex.writeLinkProgramRegister(Define.NowProfile, 0x01, Data[Define.NowProfile][0]);
                HID.ElbeDex.writeLinkProgramRegister(Define.NowProfile, 0x02, Data[Define.NowProfile][1]);
                HID.ElbeDex.writeLinkProgramRegister(Define.NowProfile, 0x03, Data[Define.NowProfile][2]);
                HID.ElbeDex.writeLinkProgramRegister(Define.NowProfile, 0x04, Data[Define.NowProfile][3]);
                // Slot 5 is always cleared, with a pair of empty strings.
                HID.ElbeDex.writeLinkProgramRegister(Define.NowProfile, 0x05, new string[] { "", "" });
                // AppArray is reloaded before LoadButtonPage, which reads it to redraw the five
                // slot buttons.
                LoadAllProfileApp();
                LoadButtonPage();
            }
            else
            {
                // With an empty first element nothing more happens. Otherwise element 0 becomes
                // the button content and icon source, and element 1 becomes the tooltip and the
                // duplicate key.
                string[] strFolder = HID.ElbeDex.SelectLinkFile(true);
                if (strFolder[0] != "")
                {
                    // The program is rejected if any profile already links it; the first check
                    // runs against element 1 of every loaded slot in AppArray.
                    for (int a1 = 0; AppArray.Length > a1; a1++)
                    {
                        for (int a2 = 0; 5 > a2; a2++)
                        {
                            if (AppArray[a1][a2][1] == strFolder[1])
                            {
                                // The handler returns whether or not the message shows, skipping
                                // the final LoadAllProfileApp.
                                MessageDialog2 Msg = new MessageDialog2("", "The application has been sync. to other profile.", true);
                                Msg.Owner = Application.Current.MainWindow;
                                try
                                {
                                    Msg.ShowDialog();
                                }
                                catch (SystemException e2) { return; }
                                return;
                            }
                        }
                    }
                    // Second check, against the saved profile files. For each *.ElbeDex
                    // file under Define.ProfileFolder and its subfolders, the .txt file with the
                    // same path stem is read, and each of its lines is compared with the picked
                    // program.
                    string[] strProfile = System.IO.Directory.GetFiles(Define.ProfileFolder, "*.ElbeDex", System.IO.SearchOption.AllDirectories);
                    for (int tot = 0; strProfile.Length > tot; tot++)
                    {
                        // The extension is stripped and .txt appended, so p/a.ElbeDex is
                        // checked through p/a.txt; File.ReadAllLines throws if that file does not
                        // exist, and nothing here catches it.
                        strProfile[tot] = strProfile[tot].Replace(".ElbeDex", "");
                        string[] strTmp = System.IO.File.ReadAllLines(strProfile[tot] + ".txt");
                        for (int xxx = 0; strTmp.Length > xxx; xxx++)
                        {
                            if (strTmp[xxx] == strFolder[1])
                            {
                                MessageDialog2 Msg = new MessageDialog2("", "The application has been sync. to other profile.", true);
                                Msg.Owner = Application.Current.MainWindow;
                                try
                                {
                                    Msg.ShowDialog();
                                }
                                catch (SystemException e2) { return; }
                                return;
                            }
                        }
                    }
                    // The button shows the pick straight away, before the slot is written.
                    BU.ToolTip = strFolder[1];
                    BU.Content = strFolder[0];
                    BU.Background = Functions.LoadIcon(strFolder[0]);

                    // The whole picked array goes to slot a of the current profile.
                    HID.ElbeDex.writeLinkProgramRegister(Define.NowProfile, a, strFolder);
                    // Filling a slot reveals the next slot's button; slot 5 has no successor.
                    switch (a)
                    {
                        case 1:
                            AppIIAdd.Visibility = Visibility.Visible;
                            break;
                        case 2:
                            AppIIIAdd.Visibility = Visibility.Visible;
                            break;
                        case 3:
                            AppIVAdd.Visibility = Visibility.Visible;
                            break;
                        case 4:
                            AppVAdd.Visibility = Visibility.Visible;
                            break;
                    }
                }
            }
            // Reload AppArray so that the duplicate check and LoadButtonPage see the new links.
            LoadAllProfileApp();
        }
        #endregion
    }
}
