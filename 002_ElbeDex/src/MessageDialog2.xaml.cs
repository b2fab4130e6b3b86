/*
 * Modal message box that shows a title and message, switches its icon by the warning flag, and
 * reports whether the user chose OK, Cancel or the close button through DialogResult.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace ElbeDex
{
    /// <summary>
    /// MessageDialog2.xaml 的交互逻辑
    /// </summary>
    public partial class MessageDialog2 : Window
    {
        public MessageDialog2(string Ti, string Message, bool warning)
        {
            InitializeComponent();
            MessageBOX.Text = Message;
            Tit.Text = Ti;
            // When warning is false, the Path shape is shown and i_icon hidden; a warning keeps
            // both icons as the XAML sets them.
            if (!warning)
            {
                Path.Visibility = Visibility.Visible;
                i_icon.Visibility = Visibility.Hidden;
            }
            HID.Language.SetLanguage(this.Main.Children, 1033, HID.Language.Lan);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // A null result lets the caller tell the close button apart from Cancel. Close is
            // still needed because setting DialogResult to null does not end the dialog.
            this.DialogResult = null;
            this.Close();
        }
    }
}
