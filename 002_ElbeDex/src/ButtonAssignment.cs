/*
 * Drives a dialog that assigns one device button to a mouse action, a keyboard key, a macro file
 * or an application, with a single, double or long-press mode. The constructor reads the button's
 * row from the caller's ButtonData table, selects the matching entry in the Function combo box and
 * restores the mode and value. The combo handler then shows only that function's panel and decides
 * whether OK is enabled. While the dialog is open, raw HID reports come in through GetHIDRawData
 * and go either to an open macro editor or to the keyboard key field. The OK handler collects
 * mode, function text and value and saves them through HID.ElbeDex, and two small converters
 * negate a bool or an int for bindings.
 */
#region

using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Label = System.Windows.Controls.Label;

#endregion

namespace ElbeDex
{
	/// <summary>
	/// ButtonAssignment.xaml 的互動邏輯
	/// </summary>
	public partial class ButtonAssignment
	{
		/// <summary>
		/// Set only while ShowMacroEdit has the macro editor open; while it is non-null,
		/// GetHIDRawData passes every report to the editor instead of recording a key here.
		/// </summary>
		private MacroPage       Editor;
		/// <summary>
		/// Key code handed to SetButton on OK; it comes from column 3 of a keyboard row in the
		/// constructor or from the last recorded key-down.
		/// </summary>
		private string          ScanCode;
		private HID.Macro.Macrox KeyData = new HID.Macro.Macrox();

		/// <summary>
		/// Turns a full macro path into the name shown in the list by removing the macro folder
		/// prefix and every ".pmac". For example, MacroFolder + "Test.pmac" becomes "Test". The
		/// same text goes into DataContext and Content, which later code matches against saved
		/// names.
		/// </summary>
		public RadioButton createFileListItem(string Path)
		{
			var Radio = new RadioButton();
			var FunctionStr = Path.Replace("\\\\", "\\").Replace(Define.MacroFolder, "").Replace(".pmac", "");
			Radio.Style = (System.Windows.Style)this.TryFindResource("ButtonAssignRadio");
			Radio.FontSize = 16;
			Radio.Width = 789;
			Radio.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			Radio.DataContext = FunctionStr;
			Radio.Content = FunctionStr;
			return Radio;
		}

		/// <summary>
		/// Rebuilds the macro list from every .pmac file under the macro folder, subfolders
		/// included. If there is exactly one file, or no SelectName is given, the first entry is
		/// checked; after that, an entry whose name equals SelectName replaces that check. When no
		/// files exist and SelectName is null, reading Children[0] throws, and the empty catch
		/// exits with the list left empty.
		/// </summary>
		private void ListingMacroFiles(string SelectName = null)
		{
			try
			{
				MacroList.Children.Clear();
				var files = Directory.GetFiles(Define.MacroFolder, "*.pmac", SearchOption.AllDirectories);
				RadioButton RadioItem;
				for(var i = 0; i < files.Length; i++)
				{
					MacroList.Children.Add(createFileListItem(files[i]));
				}

				if(MacroList.Children.Count == 1)
				{
					((RadioButton)MacroList.Children[0]).IsChecked = true;
				}
				else
				{
					if(SelectName == null)
					{
						((RadioButton)MacroList.Children[0]).IsChecked = true;
					}
				}

				for(var i = 0; MacroList.Children.Count > i; i++)
				{
					RadioItem = (RadioButton)MacroList.Children[i];
					if(RadioItem.DataContext.ToString() == SelectName)
					{
						RadioItem.IsChecked = true;
						break;
					}
				}
			}
			catch(Exception)
			{
			}
		}

		private string NowButton = "";

		/// <summary>
		/// Column 0 of a ButtonData row holds the value text, column 1 the function name in the
		/// current language, column 2 the mode code and column 3 a key code. The star cleanup
		/// writes back into the caller's array, so the caller sees the changed value.
		/// </summary>
		public ButtonAssignment(string Button, string[][] ButtonData)
		{
			InitializeComponent();
			singlekey.Checked   += singlekey_Checked;
			doubleKey.Checked   += doubleKey_Checked;
			// Long press uses the same handler as double click, so both limit the mouse choices to
			// the first five.
			longpress.Checked   += doubleKey_Checked;
			NowButton           =  Button;
			var NumButton = HID.ElbeDex.GetButtonBum(Button);
			HID.Macro.initKeyDatax();
			// A lone "*" is left as it is. "KeyPad**" becomes "KeyPad*", and any other value loses
			// all its stars, so "Left*" becomes "Left".
			if(ButtonData[NumButton][0] != "*")
			{
				if(ButtonData[NumButton][0] != "KeyPad**")
				{
					ButtonData[NumButton][0] = ButtonData[NumButton][0].Replace("*", "");
				}
				else
				{
					ButtonData[NumButton][0] = "KeyPad*";
				}
			}

			// The language has to be applied before the comparisons below, because column 1 is
			// checked against the current-language strings to choose the function index, 0 to 3.
			HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);
			if(ButtonData[NumButton][1] == HID.Language.LanguageArray[0][64])
			{
				Function.SelectedIndex = 0;
				var Array = RadioGroup.Children;
				for(var i = 0; Array.Count > i; i++)
				{
					if(((RadioButton)Array[i]).Content.ToString() == ButtonData[NumButton][0])
					{
						((RadioButton)Array[i]).IsChecked = true;
						break;
					}
				}

				// An empty mode code on a mouse row falls back to single click. Mouse and keyboard
				// rows use the codes 255, 2 and 1, while macro rows use 1, 8 and 4 for the same
				// three modes.
				if(ButtonData[NumButton][2] != "")
				{
					if(Convert.ToInt32(ButtonData[NumButton][2]) == 255)
					{
						singlekey.IsChecked = true;
					} //单击	
					else if(Convert.ToInt32(ButtonData[NumButton][2]) == 2)
					{
						doubleKey.IsChecked = true;
					} //双击
					else if(Convert.ToInt32(ButtonData[NumButton][2]) == 1)
					{
						longpress.IsChecked = true;
					} //长按
				}
				else
				{
					singlekey.IsChecked = true;
				}
			}
			else if(ButtonData[NumButton][1] == HID.Language.LanguageArray[0][62])
			{
				Function.SelectedIndex = 1;
				KeyBoardS.Content       = ButtonData[NumButton][0];
				// A keyboard row restores ScanCode only when its mode code is 255, 2 or 1; for any
				// other code ScanCode stays null.
				if(Convert.ToInt32(ButtonData[NumButton][2]) == 255)
				{
					ScanCode            = ButtonData[NumButton][3];
					singlekey.IsChecked = true;
				} //单击	
				else if(Convert.ToInt32(ButtonData[NumButton][2]) == 2)
				{
					ScanCode           = ButtonData[NumButton][3];
					doubleKey.IsChecked = true;
				} //双击
				else if(Convert.ToInt32(ButtonData[NumButton][2]) == 1)
				{
					ScanCode       = ButtonData[NumButton][3];
					longpress.IsChecked = true;
				} //长按
			}
			else if(ButtonData[NumButton][1] == HID.Language.LanguageArray[0][66])
			{
				Function.SelectedIndex = 2;
				if(Convert.ToInt32(ButtonData[NumButton][2]) == 1)
				{
					singlekey.IsChecked = true;
				} //单击	
				else if(Convert.ToInt32(ButtonData[NumButton][2]) == 8)
				{
					doubleKey.IsChecked = true;
				} //双击
				else if(Convert.ToInt32(ButtonData[NumButton][2]) == 4)
				{
					longpress.IsChecked = true;
				} //长按	
				ListingMacroFiles(ButtonData[NumButton][0]);
			}
			else if(ButtonData[NumButton][1] == HID.Language.LanguageArray[0][67])
			{
				Function.SelectedIndex = 3;
				// Element 0 of the saved entry is the application path and element 1 its display
				// name. A null path leaves the fields untouched, and an empty one hides the Open
				// button.
				var Getapp = HID.ElbeDex.GetButtonAPP(Define.NowProfile.ToString(), HID.ElbeDex.GetButtonBum(NowButton).ToString());
				if(Getapp[0] != null)
				{
					if(Getapp[0] != "")
					{
						AppName.Text           = Getapp[1];
						ApplicaText.Text       = Getapp[0];
						AppAdd.Background      = Functions.LoadIcon(Getapp[0]);
						Open.Visibility        = Visibility.Visible;
					}
					else
					{
						Open.Visibility = Visibility.Hidden;
					}
				}
			}
		}

		/// <summary>
		/// Key reports are taken only when byte 1 of the first report equals 0x01 and the keyboard
		/// function is selected. Only a key-down updates ScanCode and the label, but any such
		/// report enables OK.
		/// </summary>
		public void GetHIDRawData(ArrayList[] RawData)
		{
			if(Editor != null)
			{
				Editor.GetHIDRawData(RawData);
			}
			else
			{
				if(Convert.ToByte(RawData[0][1]) == 0x01)
				{
					if(Function.SelectedIndex == 1)
					{
						OK.IsEnabled = true;
						KeyData      = HID.Macro.RecordMacro(RawData);
						if(KeyData.Action == HID.Macro.KeyDown)
						{
							ScanCode       = KeyData.Kcode;
							KeyBoardS.Content = KeyData.Button;
						}
					}
				}
			}
		}

		//按钮取消
		private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DialogResult = false;
		}

		//确定按钮
		private void Button_Click_1(object sender, System.Windows.RoutedEventArgs e)
		{
			// Mode stays empty if no mode radio is checked, and Result stays empty if nothing in
			// the chosen panel is selected.
			var Mode         = "";
			var Result       = "";
			var Function2    = "";
			var BindFileName = "";
			if(singlekey.IsChecked == true)
			{
				Mode = singlekey.Name;
			}
			else if(doubleKey.IsChecked == true)
			{
				Mode = doubleKey.Name;
			}
			else if(longpress.IsChecked == true)
			{
				Mode = longpress.Name;
			}

			switch(Function.SelectedIndex )
			{
				case 0:
					var Array = RadioGroup.Children;
					for(var i = 0; Array.Count > i; i++)
					{
						if((bool)((RadioButton)Array[i]).IsChecked)
						{
							Result = ((RadioButton)Array[i]).Content.ToString();
							break;
						}
					}

					break;
				case 1:
					Result = KeyBoardS.Content.ToString();
					break;
				case 2:
					for(var i = 0; MacroList.Children.Count > i; i++)
					{
						if(((RadioButton)MacroList.Children[i]).IsChecked == true)
						{
							// The bound file path is rebuilt from the shown name, so "Test"
							// becomes MacroFolder + "Test.pmac".
							BindFileName = Define.MacroFolder + ((RadioButton)MacroList.Children[i]).Content + ".pmac";
							break;
						}
					}

					break;
				case 3:
					// The application path and name are written at once here, while the common
					// SetButton call below still stores the button with an empty Result.
					HID.ElbeDex.writeButtonProgramRegister(Define.NowProfile, HID.ElbeDex.GetButtonBum(NowButton),
						                                                     new[]
						                                                     {
							                                                     ApplicaText.Text, AppName.Text
						                                                     });
					break;
			}

			Function2 = ((ComboBoxItem)Function.Items[Function.SelectedIndex]).Content.ToString();
			// Every function goes through SetButton. Only a chosen macro file also gets its mode
			// registered through SetMacroMethed.
			if(BindFileName != "")
			{
				HID.ElbeDex.SetButton(NowButton, Mode, Function2, Result, Define.ProfileData, Define.NowProfile, ScanCode, BindFileName);
				HID.ElbeDex.SetMacroMethed(NowButton, Mode, BindFileName, Define.ProfileData, Define.NowProfile);
			}
			else{ HID.ElbeDex.SetButton(NowButton, Mode, Function2, Result, Define.ProfileData, Define.NowProfile, ScanCode, BindFileName); }

			DialogResult = true;
		}

		private void Button_Click_2(object sender, System.Windows.RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Every panel is hidden and every mode radio shown first, so each case only has to
			// reveal its own panel. Keyboard and application start with OK disabled until a key is
			// recorded or an app is chosen, while macro enables OK only if at least one file is
			// listed.
			Mouse.Visibility    = Visibility.Hidden;
			Keyboard.Visibility = Visibility.Hidden;
			Applica.Visibility  = Visibility.Hidden;
			Macro.Visibility    = Visibility.Hidden;
			singlekey.Visibility = Visibility.Visible;
			doubleKey.Visibility = Visibility.Visible;
			longpress.Visibility = Visibility.Visible;
			var cb = (ComboBox)sender;
			switch(cb.SelectedIndex)
			{
				case 0:
					OK.IsEnabled        = true;
					Mouse.Visibility    = Visibility.Visible;
					Define.ButtonFunction = ((ComboBoxItem)cb.Items[cb.SelectedIndex]).Content.ToString();
					break;
				case 1:
					OK.IsEnabled        = false;
					Keyboard.Visibility = Visibility.Visible;
					Define.ButtonFunction = ((ComboBoxItem)cb.Items[cb.SelectedIndex]).Content.ToString();
					break;
				case 2:
					ListingMacroFiles();
					if(MacroList.Children.Count == 0)
					{
						OK.IsEnabled = false;
					}
					else{ OK.IsEnabled              = true; }
					Macro.Visibility      = Visibility.Visible;
					Define.ButtonFunction = ((ComboBoxItem)cb.Items[cb.SelectedIndex]).Content.ToString();
					break;
				case 3:
					OK.IsEnabled        = false;
					Applica.Visibility  = Visibility.Visible;
					// An application binding has no click mode, so the mode radios are hidden.
					singlekey.Visibility = Visibility.Hidden;
					doubleKey.Visibility = Visibility.Hidden;
					longpress.Visibility = Visibility.Hidden;
					Define.ButtonFunction = ((ComboBoxItem)cb.Items[cb.SelectedIndex]).Content.ToString();
					break;
			}
		}

		private void AppAdd_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			var Point = System.Windows.Input.Mouse.GetPosition(AppAdd);
			// A click more than 40 units from the left and within 7 units of the top of AppAdd
			// clears the chosen application instead of opening the picker.
			if(Point.X > 40 && Point.Y <= 7)
			{
				OK.IsEnabled            = false;
				AppAdd.Background       = System.Windows.Media.Brushes.Transparent;
				ApplicaText.Text           = "";
				AppName.Text            = "";
				Open.Visibility         = Visibility.Hidden;
				return;
			}

			var Getapp = HID.ElbeDex.SelectLinkFile(true);
			// An empty path leaves the previous choice shown; Open and OK are enabled only when
			// there is a choice.
			if(Getapp[0] != "")
			{
				AppName.Text      = Getapp[1];
				ApplicaText.Text  = Getapp[0];
				AppAdd.Background = Functions.LoadIcon(Getapp[0]);
			}

			if(ApplicaText.Text != "")
			{
				Open.Visibility = Visibility.Visible;
				OK.IsEnabled    = true;
			}
		}

		private void OpenApp(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				HID.ElbeDex.RunAPP(ApplicaText.Text);
			}
			catch(Exception)
			{
			}
		}

		private void ShowMacroEdit(object sender, System.Windows.RoutedEventArgs e)
		{
			RadioButton Item;
			for(var i = 0; MacroList.Children.Count > i; i++)
			{
				Item = MacroList.Children[i] as RadioButton;
				if(Item.IsChecked == true)
				{
					Define.MacroSelectName = Item.DataContext.ToString();
					break;
				}
			}

			// The dialog is made invisible while the editor it owns is open; Editor being set is what
			// routes raw reports to the editor.
			Opacity = 0;
			// ShowDialog blocks until the editor closes. If it throws a SystemException, the
			// dialog is made visible again without rebuilding the list.
			Editor  = new MacroPage {Owner             = this};
			try
			{
				Editor.ShowDialog();
			}
			catch(System.SystemException)
			{
				Editor  = null;
				Opacity = 1;
				return;
			}

			Editor = null;
			// Listing without a name checks the first entry; the loop below then moves the check
			// to the entry named in Define.MacroSelectName, if one matches.
			ListingMacroFiles();
			for(var i = 0; MacroList.Children.Count > i; i++)
			{
				Item = MacroList.Children[i] as RadioButton;
				if(Item.Content.ToString() == Define.MacroSelectName)
				{
					Item.IsChecked = true;
					break;
				}
			}

			if(MacroList.Children.Count > 0)
			{
				OK.IsEnabled = true;
			}
			else
			{
				OK.IsEnabled = false;
			}

			Opacity = 1;
		}

		private void singlekey_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			for(var i = 0; RadioGroup.Children.Count > i; i++)
			{
				((RadioButton)RadioGroup.Children[i]).Visibility = Visibility.Visible;
			}

			OK.IsEnabled = true;
		}

		/// <summary>
		/// Collapses all mouse choices and then shows the first five, so RadioGroup needs at least
		/// five children. If a hidden choice after index 4 was checked, the check moves to the
		/// first choice.
		/// </summary>
		private void doubleKey_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			for(var i = 0; RadioGroup.Children.Count > i; i++)
			{
				((RadioButton)RadioGroup.Children[i]).Visibility = Visibility.Collapsed;
			}

			for(var i = 0; 5 > i; i++)
			{
				((RadioButton)RadioGroup.Children[i]).Visibility = Visibility.Visible;
			}

			for(var i = 0; RadioGroup.Children.Count > i; i++)
			{
				if(((RadioButton)RadioGroup.Children[i]).IsChecked == true && i > 4)
				{
					((RadioButton)RadioGroup.Children[0]).IsChecked = true;
					break;
				}
			}

			OK.IsEnabled = true;
		}

		/// <summary>
		/// Each text edit is discarded by emptying the box again.
		/// </summary>
		private void KeyBoardS_TextChanged(object sender, TextChangedEventArgs e)
		{
			((TextBox)sender).Text = "";
		}
	}

	/// <summary>
	/// Inverts the bool in both directions; a value that is not a bool throws an
	/// InvalidCastException.
	/// </summary>
	public class NegateBooleanConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !(bool)value;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !(bool)value;
		}
	}

	/// <summary>
	/// Negates the int in both directions, so 5 becomes -5 and back. Because C# arithmetic is
	/// unchecked by default, int.MinValue maps to itself.
	/// </summary>
	[System.Windows.Data.ValueConversion(typeof(int), typeof(int))]
	public class NegateintConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return 0 - (int)value;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return 0 - (int)value;
		}
	}
}
