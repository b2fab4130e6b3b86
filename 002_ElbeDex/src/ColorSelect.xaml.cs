using System.Windows;

namespace ElbeDex
{
    /// <summary>
    /// Colour dialog around a ColorControl that starts at the given colour; on OK, Red, Green and
    /// Blue hold the picked colour.
    /// </summary>
    public partial class ColorSelect : Window
    {
        public byte Red { get { return Picker.Red; } }
        public byte Green { get { return Picker.Green; } }
        public byte Blue { get { return Picker.Blue; } }

        public ColorSelect(byte r, byte g, byte b)
        {
            InitializeComponent();
            Picker.RGB = new byte[] { r, g, b };
            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }

    /// <summary>
    /// The colour dialog for a sensitivity level's colour.
    /// </summary>
    public class SenColorSelect : ColorSelect
    {
        public SenColorSelect(byte r, byte g, byte b) : base(r, g, b)
        {
            Title = "Sensitivity Color";
        }
    }
}
